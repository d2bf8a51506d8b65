using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTabbedMdi;
using time.track.Construction;

namespace time.track
{
    /// <summary>
    /// What the reasons and school-schedule screens call on the main window (the host ToolBase, their
    /// services, the sections of the window) and their openers (menu entries added by AddReasonsScreensMenu).
    /// </summary>
    public partial class FormMain
    {
        private ToolBase toolBase;
        private Facade facade;
        private ShowReasons showReasons;
        private DetailReasons detailReasons;
        private ShowSchoolSchedules showSchoolSchedules;
        private SchoolSchedulesDetails schoolSchedulesDetails;
        private XtraTabbedMdiManager tabbedMdiManager;

        /// <summary>The section the screens are shown in, and the side bars beside it.</summary>
        public Control LO001_SectionDetails => panelControlMain;
        public PanelControl LO002_SidebarLeft { get; } = new PanelControl { Name = "LO002_SidebarLeft" };
        public PanelControl LO003_SidebarRight { get; } = new PanelControl { Name = "LO003_SidebarRight" };

        /// <summary>The pages of the window; the first is the section of the screens.</summary>
        public XtraTabbedMdiManager xtraTabbedMdiManager1
        {
            get
            {
                if (tabbedMdiManager == null)
                {
                    tabbedMdiManager = new XtraTabbedMdiManager();
                    tabbedMdiManager.Pages.Add(new XtraMdiTabPage(panelControlMain));
                }
                return tabbedMdiManager;
            }
        }

        /// <summary>Which of the window's top controls a screen asked for (save, new, delete, undo, close).</summary>
        public bool[] TopControls { get; private set; } = new bool[5];

        public void setTopControls(bool save, bool add, bool delete, bool undo, bool close)
        {
            TopControls = new[] { save, add, delete, undo, close };
        }

        public ToolBase getToolBaseMain() => toolBase ??= new ToolBase(this);

        public Facade getFacade() => facade ??= new Facade(logic, Parametro.appLogic.DbMethods);

        internal ShowReasons ShowReasonsScreen => Screen(ref showReasons, s => s.setFormMainReference(this));
        internal DetailReasons DetailReasonsScreen => Screen(ref detailReasons, s => s.setFormMainReference(this));
        internal ShowSchoolSchedules ShowSchoolSchedulesScreen => Screen(ref showSchoolSchedules, s => s.setFormMainReference(this));
        internal SchoolSchedulesDetails SchoolSchedulesDetailsScreen => Screen(ref schoolSchedulesDetails, s => s.setFormMainReference(this));

        /// <summary>The reasons list, filled with the stored reasons.</summary>
        public ShowReasons getShowReasons()
        {
            ShowReasonsScreen.LoadReasons();
            return showReasons;
        }

        public DetailReasons getDetailReasons() => DetailReasonsScreen;

        /// <summary>The school schedules list, filled with the stored schedules.</summary>
        public ShowSchoolSchedules getShowSchoolSchedules()
        {
            ShowSchoolSchedulesScreen.LoadSchoolSchedules();
            return showSchoolSchedules;
        }

        public SchoolSchedulesDetails getSchoolSchedulesDetails() => SchoolSchedulesDetailsScreen;

        /// <summary>A screen kept by the window, made again once closed.</summary>
        private static T Screen<T>(ref T screen, System.Action<T> setFormMainReference) where T : Control, new()
        {
            if (screen == null || screen.IsDisposed)
            {
                screen = new T();
                setFormMainReference(screen);
            }
            return screen;
        }

        private void AddReasonsScreensMenu()
        {
            AddMenu("Reasons", () => OpenShowReasons());
            AddMenu("SchoolSchedules", () => OpenShowSchoolSchedules());
        }

        public ShowReasons OpenShowReasons()
        {
            ShowReasons screen = getShowReasons();
            OpenForm(screen, Resources.ResourceManager.GetString("Reasons"), true);
            return screen;
        }

        public ShowSchoolSchedules OpenShowSchoolSchedules()
        {
            ShowSchoolSchedules screen = getShowSchoolSchedules();
            OpenForm(screen, Resources.ResourceManager.GetString("SchoolSchedules"), true);
            return screen;
        }
    }
}

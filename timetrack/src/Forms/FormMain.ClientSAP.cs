using System.Linq;
using System.Windows.Forms;
using track.application.Logic.ImportExport;
using Entities = track.domain.Entities;

namespace time.track
{
    /// <summary>The settings the client SAP screens read, by section and key: the parameter "section.key" of the database, else the default below.</summary>
    public class DesktopSettings
    {
        private readonly global::track.composition.Logic logic;

        public DesktopSettings(global::track.composition.Logic logic)
        {
            this.logic = logic;
        }

        public string GetValue(string section, string key)
        {
            Entities.ParameterDto row = logic.CrudService.GetByColumn<Entities.ParameterDto>(section + "." + key, "name").FirstOrDefault();
            if (row != null)
            {
                return row.Value ?? row.DefaultValue;
            }
            switch (section + "." + key)
            {
                case "timereport.dateformat": return "dd/MM/yyyy";
                case "timereport.entrancetimeformat": return "dd/MM/yyyy";
                case "timereport.timeformat": return "HH:mm";
                default: return null;
            }
        }
    }

    /// <summary>The client SAP screens (Dralaria, Pelbevo) in the SAP host and what they need of the main window.</summary>
    public partial class FormMain
    {
        private DesktopSettings settings;

        public DesktopSettings Settings => settings ??= new DesktopSettings(logic);

        /// <summary>The menu entries of the report screens brought in here (the client SAP screens open in the SAP host).</summary>
        private void AddReportTaskEmployeeMenu()
        {
            AddMenu("ReportTaskEmployee", () => OpenReportTaskEmployee());
        }

        /// <summary>The toggles of the SAP host's client screens (checked while a screen is open).</summary>
        public CheckBox btnMovements = new CheckBox { Appearance = Appearance.Button }, btnAbsences = new CheckBox { Appearance = Appearance.Button },
            btnAbsencesAllocation = new CheckBox { Appearance = Appearance.Button }, btnCostCenter = new CheckBox { Appearance = Appearance.Button };

        /// <summary>Closes a screen: its page when it sits in a host's tab, else the main panel's screen.</summary>
        public void closeDefaultPanel(Control panel)
        {
            if (panel.Parent is TabPage page && page.Parent is TabControl tabs)
            {
                tabs.TabPages.Remove(page);
                page.Dispose();
            }
            else if (CurrentScreen == panel)
            {
                closePaginaPrincipal();
            }
        }
    }

    public partial class Integration_SAP
    {
        public SAPDralariaExportMovements DralariaMovements { get; private set; }
        public SAPPelbevoExportAbsences PelbevoAbsences { get; private set; }
        public SAPPelbevoExportAllocation PelbevoAllocation { get; private set; }

        /// <summary>The client screens' pages, each told its host and captioned by it.</summary>
        private void AddClientPages(FormMain main)
        {
            SAP.Desktop ??= Parametro.appLogic.Logic;
            // The day reports the screens read show the days as the logged user's role may see them.
            var logic = Parametro.appLogic.Logic;
            if (logic.EmployeeDetails?.User == null && Credentials.Current?.userId != null)
            {
                logic.LoadEmployeeDetails("TimeTrack", null, System.Guid.Parse(Credentials.Current.userId));
            }
            DralariaMovements = AddClientPage(new SAPDralariaExportMovements(main), xtraTabMovements, main.btnMovements);
            DralariaMovements.SetPatternFormReference(this);
            DralariaMovements.InitializeLanguageResource();
            PelbevoAbsences = AddClientPage(new SAPPelbevoExportAbsences(main), xtraTabAbsences, main.btnAbsences);
            PelbevoAbsences.SetPatternFormReference(this);
            PelbevoAbsences.InitializeLanguageResource();
            PelbevoAllocation = AddClientPage(new SAPPelbevoExportAllocation(main), xtraTabAllocation, main.btnAbsencesAllocation);
            PelbevoAllocation.SetPatternFormReference(this);
            PelbevoAllocation.InitializeLanguageResource();
        }

        private T AddClientPage<T>(T screen, TabPage page, CheckBox toggle) where T : Control
        {
            screen.Dock = DockStyle.Fill;
            page.Name = "tabPage" + screen.Name;
            page.Controls.Add(screen);
            tabs.TabPages.Add(page);
            toggle.Checked = true;
            return screen;
        }
    }
}

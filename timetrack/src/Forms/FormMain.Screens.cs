using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;

namespace time.track
{
    /// <summary>
    /// What the roles, exceptions, terminal-log and scales screens call on the main window, and their
    /// openers (menu entries added by AddAdministrationScreensMenu).
    /// </summary>
    public partial class FormMain
    {
        private RoleProxy roleProxy;
        private SplashScreenManager splashScreenManagerMain;

        /// <summary>The group the screens put themselves in (their Parent): the main panel.</summary>
        public Control tabbedControlGroupMain => panelControlMain;

        /// <summary>The wait form shown while a screen saves.</summary>
        public SplashScreenManager SplashScreenManagerMain => splashScreenManagerMain ??= new SplashScreenManager(this, typeof(DevExpress.XtraWaitForm.WaitForm), true, true);

        /// <summary>Set while a screen saves or deletes.</summary>
        public bool Processing { get; set; }

        public RoleProxy RoleProxy => roleProxy ??= new RoleProxy(logic, () => credentials.userName);

        private VacationConfigurationProxy vacationConfigurationProxy;
        private VacationEnhancementRuleProxy vacationEnhancementRuleProxy;
        private ConfigurationProxy configurationProxy;
        private ProcessValidator processValidator;

        public VacationConfigurationProxy VacationConfigurationProxy => vacationConfigurationProxy ??= new VacationConfigurationProxy(logic);
        public VacationEnhancementRuleProxy VacationEnhancementRuleProxy => vacationEnhancementRuleProxy ??= new VacationEnhancementRuleProxy(logic);
        public ConfigurationProxy ConfigurationProxy => configurationProxy ??= new ConfigurationProxy(logic);
        public ProcessValidator ProcessValidator => processValidator ??= new ProcessValidator(logic);

        /// <summary>The school edition's mode (fewer colour settings); nothing in the program sets it.</summary>
        public bool Student { get; set; }

        /// <summary>The client mode with vacation enhancement rules; nothing in the program sets it.</summary>
        public bool isCompany24 { get; set; }

        /// <summary>Appends a line to the log file of the program (timetrack.log beside it).</summary>
        public static void WriteMessageToLogFile(string message)
        {
            try
            {
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "timetrack.log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
            }
            catch (IOException)
            {
            }
        }

        /// <summary>Adds the menu entries of these screens (called by InitializeComponent).</summary>
        private void AddAdministrationScreensMenu()
        {
            AddMenu("RolesAdministration", () => OpenRolesAdministration());
            AddMenu("ShowExceptions", () => OpenShowExceptions());
            AddMenu("DeviceLogsSynchronize", () => OpenDeviceLogsSynchronize());
            AddMenu("Scales", () => OpenScales());
            AddMenu("VacationsConfiguration", () => OpenVacationsConfiguration());
            AddMenu("ShowSchedules", () => OpenShowSchedules());
            AddReasonsScreensMenu();
            AddWorkPlanScreensMenu();
            AddMenu("EmployeesDataAssignment", () => OpenEmployeesDataAssignment());
        }

        /// <summary>Writes what an operation did (or its error) to the log file.</summary>
        public void writeToLogOperationStatus(string message, bool isError, bool showMessage, bool toast)
        {
            WriteMessageToLogFile((isError ? "ERROR: " : "") + message);
            if (showMessage)
            {
                XtraMessageBox.Show(message, Text, MessageBoxButtons.OK, isError ? MessageBoxIcon.Error : MessageBoxIcon.Information);
            }
        }

        /// <summary>The terminals loaded by Parametro (Logic.Parameters.AllDevices).</summary>
        public System.Collections.Generic.List<DeviceConnections.DeviceConnection> DevConnections =>
            (logic.Parameters.AllDevices ?? new System.Collections.ArrayList()).OfType<DeviceConnections.DeviceConnection>().ToList();

        /// <summary>The state a screen starts in: filling its host, default cursor.</summary>
        public static void SetInitialFormStatus(Control screen)
        {
            screen.Dock = DockStyle.Fill;
            screen.Cursor = Cursors.Default;
        }

        public DeviceLogsSynchronize OpenDeviceLogsSynchronize()
        {
            var screen = new DeviceLogsSynchronize();
            screen.setFormMainReference(this);
            screen.InitializeLanguageResource();
            OpenForm(screen, Resources.ResourceManager.GetString("DeviceLogsSynchronize"), false);
            return screen;
        }

        public Scales OpenScales()
        {
            var screen = new Scales();
            screen.setFormMainReference(this);
            screen.InitializeLanguageResource();
            OpenForm(screen, Resources.ResourceManager.GetString("Scales"), false);
            return screen;
        }

        public ShowExceptions OpenShowExceptions()
        {
            var screen = new ShowExceptions();
            screen.setFormMainReference(this);
            screen.InitializeLanguageResource();
            OpenForm(screen, Resources.ResourceManager.GetString("ShowExceptions"), true);
            return screen;
        }

        /// <summary>Back to the main page (the departments and their employees): the open screen closes.</summary>
        public void showDepartments()
        {
            closePaginaPrincipal();
        }

        public void showEmployees()
        {
            closePaginaPrincipal();
        }

        /// <summary>What an operation did, written to the log.</summary>
        public void setSuccessMessage(string message, global::track.domain.custom.TrackProduct product)
        {
            writeToLogOperationStatus(message, false, false, true);
        }

        public void setErrorMessage(string message, global::track.domain.custom.TrackProduct product)
        {
            writeToLogOperationStatus(message, true, false, true);
        }

        public ShowSchedules OpenShowSchedules()
        {
            var screen = new ShowSchedules();
            screen.setFormMainReference(this);
            screen.InitializeLanguageResource();
            OpenForm(screen, Resources.ResourceManager.GetString("ShowSchedules"), true);
            return screen;
        }

        public VacationsConfiguration OpenVacationsConfiguration()
        {
            closePaginaPrincipal();
            var screen = new VacationsConfiguration();
            screen.setFormMainReference(this);
            screen.InitializeLanguageResource();
            OpenForm(screen, Resources.CONFIGURATION_VACATIONS, false);
            screen.refreshVacationConfigurations();
            return screen;
        }

        public RolesAdministration OpenRolesAdministration()
        {
            closePaginaPrincipal();
            var screen = new RolesAdministration();
            screen.setFormMainReference(this);
            OpenForm(screen, null, false);
            screen.InitializeLanguageResource();
            screen.refreshRoles();
            return screen;
        }
    }
}

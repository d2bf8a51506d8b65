using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using track.domain;

namespace time.track
{
    /// <summary>The company of the program's database as the employee screens name it: its root department.</summary>
    public partial class CompanyTrack
    {
        public Guid Key { get; set; }
        public string Name { get; set; }
    }

    /// <summary>Where the company's clockings come from (the reader of its integration).</summary>
    public class IntegrationCompanyTrackConfig
    {
        public int ReaderSourceType { get; set; }
    }

    /// <summary>
    /// What the employee data assignment screen calls on the main window, and its opener (menu entry
    /// added by AddAdministrationScreensMenu): the screen opens in a host form (FormDefault), whose popups read
    /// the chosen employees from it.
    /// </summary>
    public partial class FormMain
    {
        public static string BTN_SYNC_TEXT => EmployeesDataAssignmentTexts.Get("Sync");

        private FormDefault interfaceControlPanel;

        /// <summary>The company: the root department, named by the company name setting when there is one.</summary>
        public CompanyTrack currentCompanyTrack
        {
            get
            {
                string name = logic.Parameters.ParametersDto?.CompanyName;
                if (string.IsNullOrEmpty(name))
                {
                    name = logic.CrudService.Get<global::track.domain.Entities.DepartmentDto>(AppIdentifiers.idDepartment)?.Name;
                }
                return new CompanyTrack { Key = AppIdentifiers.idDepartment, Name = name };
            }
        }

        /// <summary>This program reads its clockings from its own terminals: no integration reader.</summary>
        public IntegrationCompanyTrackConfig IntegrationCompanyTrackConfig { get; } = new IntegrationCompanyTrackConfig();

        /// <summary>The icons the screens' buttons take by name; this program ships none, so the collection stays empty.</summary>
        public void LoadImagesToImageCollection(DevExpress.Utils.ImageCollection images)
        {
        }

        public string getCurrentErrorMessageDetails(Exception ex) => Environment.NewLine + ex.Message;

        /// <summary>Closes the screen open in its host form.</summary>
        public void closeInterfaceControlPanel()
        {
            interfaceControlPanel?.Close();
            interfaceControlPanel = null;
        }

        public EmployeesDataAssignment OpenEmployeesDataAssignment(int selectOption = 0)
        {
            closeInterfaceControlPanel();
            var screen = new EmployeesDataAssignment(selectOption);
            var host = new FormDefault { employeesDataAssignment = screen };
            host.setMainParametro(LanguageResource.EmployeesDataAssignment, screen.Width, screen.Height, screen);
            screen.setFormMainReference(this);
            interfaceControlPanel = host;
            host.Show(this);
            screen.LoadData();
            return screen;
        }
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using track.application.Logic.ImportExport;
using track.domain.Entities;
using track.infrastructure.logging;

namespace time.track
{
    /// <summary>One row of the organisation tree the export screens pick employees from: a department (Type "Department") or an employee (Type "Employee") under it.</summary>
    public class OrganizationNode
    {
        public string ID { get; set; }
        public string ParentID { get; set; }
        public string Type { get; set; }
        public string Name { get; set; }
        public string Number { get; set; }
    }

    public partial class FormMain
    {
        /// <summary>The departments and their employees (not deleted), as the export screens' trees show them.</summary>
        public List<OrganizationNode> organization
        {
            get
            {
                var nodes = CatalogResources.Departments.GetAll()
                    .Select(d => new OrganizationNode { ID = d.Id.ToString(), ParentID = d.IdFather?.ToString(), Type = "Department", Name = d.Name, Number = d.Code })
                    .ToList();
                nodes.AddRange(logic.CrudService.GetAll<EmployeeDto>().Where(e => e.DeletedAt == null).OrderBy(e => e.Number)
                    .Select(e => new OrganizationNode { ID = e.IdEmployees.ToString(), ParentID = e.IdDepartment.ToString(), Type = "Employee", Name = e.Name, Number = e.Number.ToString() }));
                return nodes;
            }
        }

        /// <summary>A message of a screen, with its icon.</summary>
        public void CustomMessageBox(MessageBoxIcon icon, string text)
        {
            XtraMessageBox.Show(text, res.GetString("Attention"), MessageBoxButtons.OK, icon);
        }

        /// <summary>Closes the screen open in the main panel (the Close button of the export screens).</summary>
        public void RemovePopout()
        {
            closePaginaPrincipal();
        }
    }

    /// <summary>Checks that an editor of a screen holds a value (a date edit a date, others some text); an empty one is marked.</summary>
    public class ValidationProvider
    {
        private readonly ErrorProvider errors = new ErrorProvider();

        public bool Validate(Control control)
        {
            bool valid = control is DateEdit date ? date.EditValue != null : !string.IsNullOrWhiteSpace(control.Text);
            errors.SetError(control, valid ? string.Empty : Translations.required_field);
            return valid;
        }
    }

    /// <summary>Writes an error of a screen to the program's log.</summary>
    public static class trackWatchDog
    {
        public static void WriteToFile(string message, Enum level, string detail)
        {
            AppLog.Log.Error(level + ": " + message + Environment.NewLine + detail);
        }
    }

    /// <summary>The SAP text files of the desktop, named as the service names them by default, written in the chosen folder through 004's SAP.</summary>
    public class SAPTextExportV2
    {
        private readonly SAP sap = new SAP(Parametro.appLogic.Logic);

        public void ExportAbsences(List<SapViewModel.SapAbsence> data, string folder) => sap.generateFileAbsences(Path.Combine(folder, "3_ausencias.txt"), data);

        public void ExportChangeScale(List<SapViewModel.SapChangeScale> data, string folder) => sap.generateFileChangeScale(Path.Combine(folder, "2_AltHorario.txt"), data);

        public void ExportChangeSchedule(List<SapViewModel.SapChangeSchedule> data, string folder) => sap.generateFileChangeSchedule(Path.Combine(folder, "2_Subst.txt"), data);

        public void ExportExtraHours(List<SapViewModel.SapExtraHour> data, string folder) => sap.generateFileExtraHours(Path.Combine(folder, "6_TrabalhoSuplementar.txt"), data);
    }

    /// <summary>Texts of the export screens' messages.</summary>
    public static class Home
    {
        public static string e5 => IntegrationTexts.Get("Home_e5");
        public static string e5_0__ => IntegrationTexts.Get("Home_e5_0");
        public static string e5_1_ => IntegrationTexts.Get("Home_e5_1");
    }

    public static class Translations
    {
        public static string no_data_to_export => IntegrationTexts.Get("no_data_to_export");
        public static string error_exporting_data => IntegrationTexts.Get("error_exporting_data");
        public static string export_success => IntegrationTexts.Get("export_success");
        public static string required_field => IntegrationTexts.Get("required_field");
    }

    /// <summary>The texts of these screens (Integration.Texts.resx).</summary>
    public static class IntegrationTexts
    {
        private static readonly System.Resources.ResourceManager manager = new System.Resources.ResourceManager("time.track.IntegrationTexts", typeof(IntegrationTexts).Assembly);

        public static string Get(string key) => manager.GetString(key) ?? key;
    }
}

namespace track.time.common
{
    /// <summary>The checked rows of an organisation tree: [0] the departments' ids, [1] the employees' ids.</summary>
    public static class ComboBox_Entities
    {
        public static ArrayList[] GetChecked(TreeList treeList)
        {
            var departments = new ArrayList();
            var employees = new ArrayList();
            foreach (var node in treeList.GetAllCheckedNodes())
            {
                var id = Guid.Parse(node.GetValue("ID").ToString());
                if ((string)node.GetValue("Type") == "Employee")
                {
                    employees.Add(id);
                }
                else
                {
                    departments.Add(id);
                }
            }
            return new[] { departments, employees };
        }
    }
}

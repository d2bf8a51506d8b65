using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using DevExpress.XtraEditors;
using track.domain.Entities;

namespace time.track
{
    /// <summary>The kinds of entity a data table of the integrations relates to.</summary>
    public static class EnumCommonCodes
    {
        public enum DataTableEntityRelationID
        {
            eDataEmployee = 1,
            eDataDepartment = 2
        }
    }

    /// <summary>The queries of the PHC integration over the program's database (002's Logic).</summary>
    public static partial class EmployeesConnector
    {
        public static partial class Queries
        {
            /// <summary>The overtime types.</summary>
            public static List<TypeExtraHourDto> PhcGetTypeExtraHours()
            {
                return Parametro.appLogic.Logic.CrudService.GetAll<TypeExtraHourDto>().ToList();
            }

            /// <summary>The task movements of the employees in the period, mapped to Primavera's tasks (004's Primavera export rows).</summary>
            public static PrimaveraMapSchedulesDto[] PrimaveraGetMapScheduleList(object[] employeeIds, DateTime start, DateTime stop)
            {
                var export = new global::track.application.Logic.ImportExport.PrimaveraTaskManagementPortalExport(Parametro.appLogic.Logic);
                return export.BuildGridRows(employeeIds.Select(id => Guid.Parse(id.ToString())).ToList(), start.Date, stop.Date.AddDays(1).AddSeconds(-1))
                    .Select(r => new PrimaveraMapSchedulesDto
                    {
                        Number = int.TryParse(r.Number, out int number) ? number : 0,
                        Date = DateTime.TryParse(r.Date, out DateTime date) ? date : DateTime.MinValue,
                        MovType = r.MovType,
                        TaskManagementCode = r.Code
                    }).ToArray();
            }

            /// <summary>The ids of the employees (not deleted) of the departments.</summary>
            public static Guid[] PayrollGetEmployeeIdsByDepartmentIds(object[] departmentIds)
            {
                var departments = new HashSet<string>(departmentIds.Select(d => d.ToString()));
                return Parametro.appLogic.Logic.CrudService.GetAll<EmployeeDto>()
                    .Where(e => e.DeletedAt == null && departments.Contains(e.IdDepartment.ToString()))
                    .Select(e => e.IdEmployees).ToArray();
            }
        }
    }

    /// <summary>
    /// Writes a table to an Excel workbook (ClosedXML): the columns as the header row, a row per
    /// row. With saveFilename the user picks the file; otherwise it goes to the user's documents
    /// folder, named by the title and the time. The file written is kept in LastFile.
    /// </summary>
    public class ExportExcelFactory
    {
        public static string LastFile { get; private set; }

        /// <summary>The Primavera task file of the rows (004's layout and name) in the folder.</summary>
        public void CreatePrimaveraMapSchedulesList(PrimaveraMapSchedulesDto[] rows, string folder)
        {
            var lines = (rows ?? new PrimaveraMapSchedulesDto[0]).Select(r => new global::track.application.Models.PrimaveraTaskManagementGridRow
            {
                Number = r.Number.ToString(),
                Date = r.Date.ToString("yyyy-MM-dd HH:mm:ss"),
                MovType = r.MovType,
                Code = r.TaskManagementCode
            });
            LastFile = Path.Combine(folder, global::track.application.Logic.ImportExport.PrimaveraTaskManagementPortalExport.BuildDownloadFileName());
            File.WriteAllBytes(LastFile, global::track.application.Logic.ImportExport.PrimaveraTaskManagementPortalExport.BuildExportFileUtf8(lines));
        }

        public bool Create(string title, DataTable table, bool saveFilename = true)
        {
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), title + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".xlsx");
            if (saveFilename)
            {
                using (var dialog = new SaveFileDialog { Filter = "Excel|*.xlsx", FileName = Path.GetFileName(file) })
                {
                    if (dialog.ShowDialog() != DialogResult.OK)
                    {
                        return false;
                    }
                    file = dialog.FileName;
                }
            }
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            using (var workbook = new XLWorkbook())
            {
                var sheet = workbook.Worksheets.Add(title.Length > 31 ? title.Substring(0, 31) : title);
                sheet.Cell(1, 1).InsertTable(table.Copy(), false);
                workbook.SaveAs(file);
            }
            LastFile = file;
            return true;
        }
    }

    /// <summary>The permission of the logged user to send data to an integration: a user is logged in.</summary>
    public static class Integration
    {
        public static bool CheckPermition() => !string.IsNullOrEmpty(Credentials.Current?.userId);
    }

    /// <summary>The integration folders the user chose last, kept in timetrack.ini beside the program (key=value lines).</summary>
    public class IniFile
    {
        private readonly string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "timetrack.ini");

        public string FolderPathIntegration { get => Get(nameof(FolderPathIntegration)); set => Set(nameof(FolderPathIntegration), value); }
        public string FilePathIntegrationPrimaveraTaskManagement { get => Get(nameof(FilePathIntegrationPrimaveraTaskManagement)); set => Set(nameof(FilePathIntegrationPrimaveraTaskManagement), value); }

        private Dictionary<string, string> Read() => File.Exists(path)
            ? File.ReadAllLines(path).Where(l => l.Contains('=')).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1))
            : new Dictionary<string, string>();

        private string Get(string key) => Read().TryGetValue(key, out string value) ? value : null;

        private void Set(string key, string value)
        {
            var values = Read();
            values[key] = value;
            File.WriteAllLines(path, values.Select(v => v.Key + "=" + v.Value));
        }
    }

    /// <summary>The PHC host: the overtime types of the employees' data and their extra hours.</summary>
    public class Integration_PHC : XtraUserControl
    {
        /// <summary>The kind of data shown (EnumCommonCodes.DataTableEntityRelationID).</summary>
        public int filterType = (int)EnumCommonCodes.DataTableEntityRelationID.eDataEmployee;
        public TabControl tabs = new TabControl { Dock = DockStyle.Fill, Name = "tabs" };

        public Integration_PHC(FormMain main)
        {
            Name = "Integration_PHC";
            Controls.Add(tabs);
            TypeExtraHours = new PhcTypeExtraHours(main) { Dock = DockStyle.Fill };
            TypeExtraHours.SetPatternFormReference(this);
            var page = new TabPage(global::track.resources.Language.cmnTypesOfExtraHours) { Name = "tabPageTypeExtraHours" };
            page.Controls.Add(TypeExtraHours);
            tabs.TabPages.Add(page);
            ExtraHours = new PhcExtraHours(main) { Dock = DockStyle.Fill };
            ExtraHours.SetPatternFormReference(this);
            var extraHoursPage = new TabPage(global::track.resources.Language.cmnExtraHours) { Name = "tabPageExtraHours" };
            extraHoursPage.Controls.Add(ExtraHours);
            tabs.TabPages.Add(extraHoursPage);
        }

        public PhcTypeExtraHours TypeExtraHours { get; }
        public PhcExtraHours ExtraHours { get; }
    }

    public partial class FormMain
    {
        public IniFile iniFile { get; } = new IniFile();

        public Integration_PHC OpenIntegrationPHC()
        {
            var host = new Integration_PHC(this);
            OpenForm(host, Resources.ResourceManager.GetString("Integration_PHC"), false);
            host.TypeExtraHours.Refresh();
            return host;
        }
    }
}

namespace track.presentation
{
    /// <summary>A message of the screens in the program's language (the texts come translated from their resources).</summary>
    public static class SmartLocalizer
    {
        public static string GetString(string text, string caption) => text;
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using track.application.Interfaces;
using track.domain.Entities;
using track.resources.Resources.Localization;
using SapViewModel = track.application.ViewModels.SapViewModel;

namespace track.application.Logic.ImportExport
{
    /// <summary>
    /// The desktop's client SAP screens (Dralaria movements, Pelbevo exports): the organisation tree
    /// they tick (departments and employees under int ids, mapped here to the database's keys), the
    /// rows of the ticked employees through the per-employee readers of this class, and the file or
    /// web-service export of those rows. The web service's address and login are the parameters
    /// integration_sap.url, integration_sap.username and integration_sap.password.
    /// </summary>
    public partial class SAP : IDisposable
    {
        /// <summary>The logic the desktop's screens create this class over (set by the desktop at start).</summary>
        public static ILogicContext Desktop { get; set; }

        private readonly Dictionary<int, Guid> treeDepartments = new Dictionary<int, Guid>();
        private readonly Dictionary<int, Guid> treeEmployees = new Dictionary<int, Guid>();
        private DeviceDto reader;

        public SAP() : this(Desktop)
        {
        }

        /// <summary>The occurrences of the last export (rows not exported and why).</summary>
        public List<string> Issues { get; } = new List<string>();

        /// <summary>Why the last export failed.</summary>
        public string ErrorMessage { get; private set; }

        public void Dispose()
        {
            treeDepartments.Clear();
            treeEmployees.Clear();
        }

        /// <summary>The reader (device by number) whose name the movements carry as their access place.</summary>
        public void LoadReader(int number)
        {
            reader = _logic.CrudService.GetAll<DeviceDto>().FirstOrDefault(d => d.Number == number && d.DeletedAt == null);
        }

        /// <summary>Forgets the occurrences and error of the previous run of a screen.</summary>
        public void ClearLogTable(int screen)
        {
            Issues.Clear();
            ErrorMessage = null;
        }

        public void ClearLocations(int screen) => ClearLogTable(screen);

        public string GetUsername() => GetParameter("integration_sap.username");

        public string GetPassword() => GetParameter("integration_sap.password");

        private string GetParameter(string name)
        {
            var row = _logic.CrudService.GetByColumn<ParameterDto>(name, "name").FirstOrDefault();
            return row == null ? string.Empty : row.Value ?? row.DefaultValue ?? string.Empty;
        }

        /// <summary>
        /// The departments and their employees (not deleted) as a tree table: Id, ParentId, Type
        /// ("department" or "employee"), Name, Number (department code, employee number).
        /// </summary>
        public DataTable LoadEmployeesTreeView()
        {
            treeDepartments.Clear();
            treeEmployees.Clear();
            var table = new DataTable();
            table.Columns.Add("Id", typeof(int));
            table.Columns.Add("ParentId", typeof(int));
            table.Columns.Add("Type", typeof(string));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Number", typeof(string));

            var departments = _logic.CrudService.GetAll<DepartmentDto>().Where(d => d.DeletedAt == null).OrderBy(d => d.Name).ToList();
            var keys = new Dictionary<Guid, int>();
            foreach (var department in departments)
            {
                keys[department.IdDepartment] = keys.Count + 1;
                treeDepartments[keys.Count] = department.IdDepartment;
            }
            foreach (var department in departments)
            {
                int parent = department.IdFather.HasValue && keys.ContainsKey(department.IdFather.Value) ? keys[department.IdFather.Value] : 0;
                table.Rows.Add(keys[department.IdDepartment], parent, "department", department.Name, department.Code);
            }
            int id = keys.Count;
            foreach (var employee in _logic.CrudService.GetAll<EmployeeDto>().Where(e => e.DeletedAt == null && keys.ContainsKey(e.IdDepartment)).OrderBy(e => e.Number))
            {
                treeEmployees[++id] = employee.IdEmployees;
                table.Rows.Add(id, keys[employee.IdDepartment], "employee", employee.Name, employee.Number.ToString());
            }
            return table;
        }

        /// <summary>The employees ticked in the tree: those ticked themselves and those of the ticked departments.</summary>
        private List<EmployeeDto> SelectedEmployees(ArrayList departments, ArrayList employees)
        {
            var ids = new HashSet<Guid>(employees.Cast<object>().Select(Convert.ToInt32).Where(treeEmployees.ContainsKey).Select(i => treeEmployees[i]));
            var departmentIds = new HashSet<Guid>(departments.Cast<object>().Select(Convert.ToInt32).Where(treeDepartments.ContainsKey).Select(i => treeDepartments[i]));
            return _logic.CrudService.GetAll<EmployeeDto>()
                .Where(e => e.DeletedAt == null && (ids.Contains(e.IdEmployees) || departmentIds.Contains(e.IdDepartment)))
                .OrderBy(e => e.Number).ToList();
        }

        /// <summary>
        /// The day rows of the ticked employees in the period (GetDralariaMovementsData), in the
        /// screen's columns: Number, Department, Name, AccessDate, Mov1-Mov4 (the day's entries and
        /// exits as date and time), state, absence, accessPlace (the loaded reader) and error_txt.
        /// </summary>
        public DataTable LoadMovements(ArrayList departments, ArrayList employees, DateTime startDate, DateTime endDate)
        {
            var table = new DataTable();
            table.Columns.Add("Number", typeof(string));
            table.Columns.Add("Department", typeof(string));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("AccessDate", typeof(DateTime));
            foreach (string mov in new[] { "Mov1", "Mov2", "Mov3", "Mov4" })
            {
                table.Columns.Add(mov, typeof(DateTime));
            }
            table.Columns.Add("state", typeof(string));
            table.Columns.Add("absence", typeof(string));
            table.Columns.Add("accessPlace", typeof(string));
            table.Columns.Add("error_txt", typeof(string));

            var departmentNames = _logic.CrudService.GetAll<DepartmentDto>().ToDictionary(d => d.IdDepartment, d => d.Name);
            foreach (var employee in SelectedEmployees(departments, employees))
            {
                departmentNames.TryGetValue(employee.IdDepartment, out string department);
                foreach (DataRow day in GetDralariaMovementsData(employee.IdEmployees.ToString(), startDate.Date, endDate.Date).Rows)
                {
                    DateTime date = Convert.ToDateTime(day["date"]);
                    var row = table.NewRow();
                    row["Number"] = day["number"];
                    row["Department"] = department;
                    row["Name"] = day["name"];
                    row["AccessDate"] = date;
                    for (int i = 1; i <= 4; i++)
                    {
                        if (TimeSpan.TryParse(day["mov" + i].ToString(), out TimeSpan time))
                        {
                            row["Mov" + i] = date.Date.Add(time);
                        }
                    }
                    row["state"] = day["state"];
                    row["absence"] = day["absence"];
                    row["accessPlace"] = reader?.Name ?? day["accessPlace"];
                    table.Rows.Add(row);
                }
            }
            return table;
        }

        /// <summary>
        /// Writes the rows that have a movement to the movements workbook (GenerateFileDralariaMovements)
        /// in the folder under the file name (.xlsx added when it has no extension); the rows
        /// without any movement are listed in Issues.
        /// </summary>
        public bool ExportMovements(DataTable rows, string folderPath, string fileName)
        {
            Issues.Clear();
            ErrorMessage = null;
            if (string.IsNullOrWhiteSpace(fileName))
            {
                ErrorMessage = Resx.FileName;
                return false;
            }
            if (!Directory.Exists(folderPath))
            {
                ErrorMessage = folderPath;
                return false;
            }

            var data = new DataTable();
            foreach (string column in new[] { "number", "name", "date", "mov1", "mov2", "mov3", "mov4", "state", "absence", "accessPlace" })
            {
                data.Columns.Add(column, column == "date" ? typeof(DateTime) : typeof(string));
            }
            foreach (DataRow row in rows.Rows)
            {
                if (row.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                var movements = new[] { "Mov1", "Mov2", "Mov3", "Mov4" }.Select(m => row[m] == DBNull.Value ? string.Empty : Convert.ToDateTime(row[m]).ToString("HH:mm")).ToArray();
                if (movements.All(string.IsNullOrEmpty))
                {
                    Issues.Add(row["Number"] + " " + Convert.ToDateTime(row["AccessDate"]).ToString("yyyy-MM-dd") + ": " + row["state"]);
                    continue;
                }
                data.Rows.Add(row["Number"], row["Name"], row["AccessDate"], movements[0], movements[1], movements[2], movements[3], row["state"], row["absence"], row["accessPlace"]);
            }
            if (data.Rows.Count == 0)
            {
                ErrorMessage = Resx.NoData;
                return false;
            }

            string path = Path.Combine(folderPath, Path.HasExtension(fileName) ? fileName : fileName + ".xlsx");
            GenerateFileDralariaMovements(path, data);
            if (!File.Exists(path))
            {
                ErrorMessage = path;
                return false;
            }
            return true;
        }

        /// <summary>The address of the customer's SAP web service (parameter integration_sap.url).</summary>
        public string GetUrl() => GetParameter("integration_sap.url");

        /// <summary>The absences and vacations of the ticked employees in the period, as the web service takes them (getAbsencesAOPelbevo).</summary>
        public List<SapViewModel.SapAbsencePelbevo> LoadAbsencesPelbevo(ArrayList departments, ArrayList employees, DateTime startDate, DateTime endDate)
        {
            return SelectedEmployees(departments, employees)
                .SelectMany(e => getAbsencesAOPelbevo(e.IdEmployees.ToString(), startDate.Date, endDate.Date.AddDays(1).AddSeconds(-1))).ToList();
        }

        /// <summary>Sends the absences to the web service (ExportToWS) with the login given; refused when there is no web service address or the sending fails.</summary>
        public bool ExportAbsencePelbevo(List<SapViewModel.SapAbsencePelbevo> absences, string folderPath, string percodedoc, string username, string password)
        {
            if (!CanSend(absences?.Count ?? 0))
            {
                return false;
            }
            return ExportToWS(GetUrl(), username, password, absences);
        }

        /// <summary>
        /// The periods of the ticked employees away from their cost centres (GetAllocationPelbevo), in
        /// the screen's columns: Code, Name, Entry Date, End Date, Hours, error_txt.
        /// </summary>
        public DataTable LoadAbsencesAllocationPelbevo(ArrayList departments, ArrayList employees, DateTime startDate, DateTime endDate)
        {
            var table = new DataTable();
            table.Columns.Add("Code", typeof(string));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Entry Date", typeof(DateTime));
            table.Columns.Add("End Date", typeof(DateTime));
            table.Columns.Add("Hours", typeof(string));
            table.Columns.Add("error_txt", typeof(string));
            foreach (var employee in SelectedEmployees(departments, employees))
            {
                foreach (DataRow row in GetAllocationPelbevo(employee.IdEmployees.ToString(), startDate.Date, endDate.Date).Rows)
                {
                    table.Rows.Add(row["number"], row["name"], Convert.ToDateTime(row["startDate"]), Convert.ToDateTime(row["endDate"]), row["quantity"], null);
                }
            }
            return table;
        }

        /// <summary>Sends the allocation periods to the web service (ExportToWSAllocation); refused when there is no web service address or the sending fails.</summary>
        public bool ExportAbsenceAllocationPelbevo(DataTable rows, string folderPath, string username, string password)
        {
            var live = rows.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted).ToList();
            if (!CanSend(live.Count))
            {
                return false;
            }
            var data = new DataTable();
            foreach (string column in new[] { "number", "startDate", "endDate", "quantity" })
            {
                data.Columns.Add(column, typeof(string));
            }
            foreach (DataRow row in live)
            {
                data.Rows.Add(row["Code"], Convert.ToDateTime(row["Entry Date"]).ToString("yyyy-MM-dd"), Convert.ToDateTime(row["End Date"]).ToString("yyyy-MM-dd"), row["Hours"]);
            }
            return ExportToWSAllocation(GetUrl(), username, password, data);
        }

        private bool CanSend(int rows)
        {
            Issues.Clear();
            ErrorMessage = null;
            if (rows == 0)
            {
                ErrorMessage = Resx.NoData;
                return false;
            }
            if (string.IsNullOrWhiteSpace(GetUrl()))
            {
                ErrorMessage = "integration_sap.url";
                return false;
            }
            return true;
        }
    }
}

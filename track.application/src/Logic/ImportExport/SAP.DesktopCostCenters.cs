using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using track.domain.Entities;

namespace track.application.Logic.ImportExport
{
    /// <summary>
    /// The desktop's Pelbevo cost-centre export: the employees with their cost centres (their own, and
    /// the allocation in force), the numbers of the ticked employees, and the sending of the rows
    /// (ExportToWSCostCenterAllocation).
    /// </summary>
    public partial class SAP
    {
        /// <summary>The session the screens read: the client of the desktop's logic.</summary>
        public string SessionPath => _logic.ClientId;

        /// <summary>
        /// The employees (not deleted) joined by the end of the period: number, name, join date, their
        /// own cost centre's code (costCenter1), the code of the allocation in force in the period
        /// (costCenter2, null when none) and the tree key of their department (departmentKey).
        /// </summary>
        public DataTable LoadCostCenterEmployees(DateTime startDate, DateTime endDate)
        {
            var table = new DataTable();
            table.Columns.Add("number", typeof(int));
            table.Columns.Add("name", typeof(string));
            table.Columns.Add("joinDate", typeof(DateTime));
            table.Columns.Add("costCenter1", typeof(string));
            table.Columns.Add("costCenter2", typeof(string));
            table.Columns.Add("departmentKey", typeof(int));
            LoadEmployeesTreeView();
            var keys = treeDepartments.ToDictionary(d => d.Value, d => d.Key);
            var codes = _logic.CrudService.GetAll<CostCenterDto>().ToDictionary(c => c.IdCostCenter, c => c.Code);
            var allocations = _logic.CrudService.GetAll<EmployeeCostCenterAllocationDto>()
                .Where(a => a.DeletedAt == null && a.StartDate.Date <= endDate.Date && (a.EndDate == DateTime.MinValue || a.EndDate.Date >= startDate.Date)).ToList();
            foreach (var employee in _logic.CrudService.GetAll<EmployeeDto>().Where(e => e.DeletedAt == null).OrderBy(e => e.Number))
            {
                DateTime joined = employee.JoinDateDecrypt;
                if (joined.Date > endDate.Date)
                {
                    continue;
                }
                var allocation = allocations.FirstOrDefault(a => a.IdEmployees == employee.IdEmployees);
                string own = employee.IdCostCenter.HasValue && codes.TryGetValue(employee.IdCostCenter.Value, out string code) ? code : null;
                string allocated = allocation != null && codes.TryGetValue(allocation.IdCostCenter, out string other) ? other : null;
                table.Rows.Add(employee.Number, employee.Name, joined, own, allocated, keys.TryGetValue(employee.IdDepartment, out int key) ? key : 0);
            }
            return table;
        }

        /// <summary>The numbers (column number) of the employees ticked in the tree (themselves or by their departments).</summary>
        public DataTable ProcessUnitDataTable(ArrayList departments, ArrayList employees, DateTime startDate, DateTime endDate)
        {
            var table = new DataTable();
            table.Columns.Add("number", typeof(string));
            LoadEmployeesTreeView();
            foreach (var employee in SelectedEmployees(departments, employees))
            {
                table.Rows.Add(employee.Number.ToString());
            }
            return table;
        }

        /// <summary>
        /// Sends the rows (Code, Date, Company, Cost Center, Percentage) to the web service
        /// (ExportToWSCostCenterAllocation), the row's date as start and end; refused when there is no
        /// row or no web service address, or the sending fails. The rows get an empty error_txt
        /// (none failed).
        /// </summary>
        public bool ExportCostCenterAllocationsPelbevo(DataTable rows, string folderPath, string username, string password)
        {
            if (!rows.Columns.Contains("error_txt"))
            {
                rows.Columns.Add("error_txt", typeof(string));
            }
            var live = rows.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted).ToList();
            if (!CanSend(live.Count))
            {
                return false;
            }
            var data = new DataTable();
            foreach (string column in new[] { "number", "startDate", "endDate", "company", "costCenter", "percentage" })
            {
                data.Columns.Add(column, typeof(string));
            }
            foreach (DataRow row in live)
            {
                string date = Convert.ToDateTime(row["Date"]).ToString("yyyy-MM-dd");
                data.Rows.Add(row["Code"], date, date, row["Company"], row["Cost Center"], row["Percentage"]);
            }
            return ExportToWSCostCenterAllocation(GetUrl(), username, password, data);
        }
    }
}

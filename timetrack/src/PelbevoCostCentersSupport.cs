using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using track.application.Logic.ImportExport;

namespace time.track
{
    /// <summary>An employee as the cost-centre export reads it (SAP.LoadCostCenterEmployees).</summary>
    public class Employee
    {
        private readonly int departmentKey;

        internal Employee(DataRow row)
        {
            Number = Convert.ToInt32(row["number"]);
            string name = (row["name"] as string ?? string.Empty).Trim();
            int space = name.LastIndexOf(' ');
            FirstName = space < 0 ? name : name.Substring(0, space);
            LastName = space < 0 ? string.Empty : name.Substring(space + 1);
            AdmissionDate = Convert.ToDateTime(row["joinDate"]);
            CostCenter1 = row["costCenter1"] as string;
            CostCenter2 = row["costCenter2"] as string;
            departmentKey = Convert.ToInt32(row["departmentKey"]);
        }

        public int Number { get; }
        public string FirstName { get; }
        public string LastName { get; }
        public DateTime AdmissionDate { get; }

        /// <summary>The employee's own cost centre (code).</summary>
        public string CostCenter1 { get; }

        /// <summary>The cost centre (code) of the allocation in force in the period read, else null.</summary>
        public string CostCenter2 { get; }

        /// <summary>The employee's situation: the department (its key in the screens' tree).</summary>
        public EmployeeSituation CurrentSituation(DateTime date) => new EmployeeSituation { DepartmentId = departmentKey };
    }

    public class EmployeeSituation
    {
        public int DepartmentId { get; set; }
    }

    /// <summary>The employees of the session (the desktop's SAP logic) by period.</summary>
    public class EmployeeProvider
    {
        private readonly string sessionPath;

        public EmployeeProvider(string sessionPath)
        {
            this.sessionPath = sessionPath;
        }

        /// <summary>The employees (not deleted) joined by the end of the period.</summary>
        public IEnumerable<Employee> GetAllByRangeOfDate(DateTime startDate, DateTime endDate)
        {
            using (var sap = TrackApi.GetSAPData())
            {
                return sap.LoadCostCenterEmployees(startDate, endDate).Rows.Cast<DataRow>().Select(r => new Employee(r)).ToList();
            }
        }
    }

    /// <summary>The report data the older screens read (the numbers of the ticked employees).</summary>
    public class ReportProvider
    {
        public DataTable ProcessUnitDataTable(ArrayList departments, ArrayList employees, DateTime startDate, DateTime endDate)
        {
            using (var sap = TrackApi.GetSAPData())
            {
                return sap.ProcessUnitDataTable(departments, employees, startDate, endDate);
            }
        }
    }
}

namespace time.track
{
    public partial class FormMain
    {
        /// <summary>The report data the older screens read.</summary>
        public ReportProvider ReportProvider() => new ReportProvider();
    }
}

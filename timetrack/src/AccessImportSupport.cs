using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.domain.Entities;

namespace time.track
{
    public partial class Messages
    {
        /// <summary>The texts of the Access import screen (the program's texts, English where they hold none).</summary>
        public static class MessageResources
        {
            public static string Password => Get("Password", "Password");
            public static string Refresh => Get("Refresh", "Refresh");
            public static string Name => Get("Name", "Name");
            public static string Number => Get("Number", "Number");
            public static string Type => Get("Type", "Type");
            public static string Employee => Get("Employee", "Employee");
            public static string path => Get("path", "Path");
            public static string open => Get("open", "Open");
            public static string DONE => Get("DONE", "Done");
            public static string info => Get("Information", "Information");

            private static string Get(string key, string text) => Resources.ResourceManager.GetString(key) ?? text;
        }
    }

    /// <summary>
    /// The organisation the Access import's tree is filled from (AppUtils' fills), read from the
    /// program's database each time: departments, employees, cost centres with their tasks, and
    /// the scale services (top-level rows, parent "-1") with the employees' table of the services' fill.
    /// </summary>
    public static class RequestData
    {
        private static global::track.composition.Logic Logic => Parametro.appLogic.Logic;

        public static List<DepartmentDto> Departments => Logic.CrudService.GetAll<DepartmentDto>().Where(d => d.DeletedAt == null).ToList();

        public static List<EmployeeAggregateDto> Employees => Logic.CrudService.GetAll<EmployeeDto>().Where(e => e.DeletedAt == null)
            .Select(e => new EmployeeAggregateDto { Employee = e }).ToList();

        public static List<CostCenterDto> CostCenters => Logic.CrudService.GetAll<CostCenterDto>().Where(c => c.DeletedAt == null).ToList();

        /// <summary>The tasks: Abbreviation (the code), Name, IDTaskManagement, IDCostCenter.</summary>
        public static DataTable TaskManagement
        {
            get
            {
                var table = Table("Abbreviation", "Name");
                table.Columns.Add("IDTaskManagement", typeof(Guid));
                table.Columns.Add("IDCostCenter", typeof(Guid));
                foreach (TaskManagementDto task in Logic.CrudService.GetAll<TaskManagementDto>().Where(t => t.DeletedAt == null))
                {
                    table.Rows.Add(task.Code ?? string.Empty, task.Name, task.IdTaskManagement, task.IdCostCenter);
                }
                return table;
            }
        }

        /// <summary>The scale services: IDScalesServices, IdScalesAssiduityCards and FatherId (the parent, "-1" at the top), Abbreviation, Name.</summary>
        public static DataTable Services
        {
            get
            {
                var table = Table("IDScalesServices", "IdScalesAssiduityCards", "FatherId", "Abbreviation", "Name");
                foreach (ScaleServiceDto service in Logic.CrudService.GetAll<ScaleServiceDto>().Where(s => s.DeletedAt == null))
                {
                    table.Rows.Add(service.IdScalesServices.ToString(), "-1", "-1", string.Empty, service.Name);
                }
                return table;
            }
        }

        /// <summary>The employees of the services' fill: Abbreviation, Name, IDEmployee (the service), IdEmployee; the employees' records name no service, so it is empty.</summary>
        public static DataTable ScaleEmployees
        {
            get
            {
                var table = Table("Abbreviation", "Name");
                table.Columns.Add("IDEmployee", typeof(Guid));
                table.Columns.Add("IdEmployee", typeof(Guid));
                return table;
            }
        }

        private static DataTable Table(params string[] columns)
        {
            var table = new DataTable();
            foreach (string column in columns)
            {
                table.Columns.Add(column, typeof(string));
            }
            return table;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using track.application.ViewModels.SapViewModel;

namespace track.application.Logic.ImportExport
{
    /// <summary>The desktop's Pelbevo extra hours export: the rows of the employees (getExtraHoursAOPelbevo) and their sending (ExportToWSExtraHours).</summary>
    public partial class SAP
    {
        /// <summary>
        /// The extra hours of the employees (not deleted) in the period, as the web service takes them,
        /// each row carrying its employee's number.
        /// </summary>
        public List<SapExtraHourPelbevo> LoadExtraHoursPelbevo(DateTime startDate, DateTime endDate)
        {
            var rows = new List<SapExtraHourPelbevo>();
            foreach (var employee in _logic.AuxiliarTables.Employees.Where(e => e.DeletedAt == null).OrderBy(e => e.Number).ToList())
            {
                foreach (var row in getExtraHoursAOPelbevo(employee.IdEmployees.ToString(), startDate, endDate))
                {
                    row.employeeNumber = employee.Number;
                    rows.Add(row);
                }
            }
            return rows;
        }

        /// <summary>Sends the extra hours to the web service of the model, or of the parameters where it names none.</summary>
        public Task ExportExtraHoursPelbevo(SAPViewModel service, List<SapExtraHourPelbevo> rows)
        {
            string url = string.IsNullOrEmpty(service.Url) ? GetUrl() : service.Url;
            string username = string.IsNullOrEmpty(service.Username) ? GetUsername() : service.Username;
            string password = string.IsNullOrEmpty(service.Password) ? GetPassword() : service.Password;
            return Task.Run(() => ExportToWSExtraHours(url, username, password, rows));
        }
    }
}

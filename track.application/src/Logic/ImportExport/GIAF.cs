using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using track.application.Interfaces;

namespace track.application.Logic.ImportExport
{
    /// <summary>
    /// The GIAF exchange (used by the service's scheduled GIAF jobs and the portal's GIAF pages).
    /// Employees come in a ';'-separated text file whose first line names the columns (number,
    /// name, admission date and the optional ERP code and weekly hours, as the minimal employee
    /// import reads them); absences, vacations and extra hours go out one ';'-separated line each:
    /// employee number, name, reason code, reason name, date (yyyyMMdd) and quantity in hours.
    /// </summary>
    public class GIAF
    {
        private readonly ILogicContext _logic;

        public GIAF(ILogicContext logic)
        {
            _logic = logic;
        }

        /// <summary>Reads an employees file into a table with the file's header line as column names.</summary>
        public DataTable ImportFileEmployees(string fileName)
        {
            string[] lines = File.ReadAllLines(fileName, Encoding.UTF8).Where(l => l.Trim() != "").ToArray();
            DataTable dt = new DataTable();
            if (lines.Length == 0)
            {
                return dt;
            }

            foreach (string column in lines[0].Split(';'))
            {
                dt.Columns.Add(column.Trim(), typeof(string));
            }

            foreach (string line in lines.Skip(1))
            {
                string[] values = line.Split(';');
                dt.Rows.Add(values.Take(dt.Columns.Count).Select(v => (object)v.Trim()).ToArray());
            }

            return dt;
        }

        /// <summary>Creates or updates the employees of the table; returns how many were saved.</summary>
        public int ImportDataTableEmployees(DataTable dt)
        {
            return dt == null ? 0 : MinimalEmployeeCsvPortalImport.Commit(_logic, dt);
        }

        /// <summary>One employee's absences, vacations and extra hours between the two dates.</summary>
        public DataTable GetAbsencesAndExtraHours(string idEmployee, DateTime startDate, DateTime endDate)
        {
            DataTable dt = new SAP(_logic).GetAllDataToCsv(idEmployee, startDate, endDate);
            dt.Columns.Remove("timespan");
            return dt;
        }

        public void GenerateFileAbsencesAndExtraHours(string fileName, DataTable dt)
        {
            StringBuilder sb = new StringBuilder();
            foreach (DataRow row in dt.Rows)
            {
                sb.AppendLine(string.Join(";", row.ItemArray.Select(v => Convert.ToString(v))));
            }

            File.WriteAllText(fileName, sb.ToString(), Encoding.UTF8);
        }
    }
}

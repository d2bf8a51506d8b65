using System.Data;
using System.Linq;

namespace Data
{
    /// <summary>
    /// Narrows a query to what a user may see. The SQL is text in and text out, so the ids read
    /// from the permission tables are written into it as quoted literals.
    /// </summary>
    public static class Parameters
    {
        /// <summary>
        /// Appends " AND (alias.idDepartment IN (the user's departments) ...)". With
        /// includeOwnAndSubordinates the user's own employee and the employees whose superior it is
        /// pass as well, as when the user has no departments; sqlExtra is added inside the
        /// parentheses, so it widens the same condition.
        /// </summary>
        public static string AddUserDepartmentsPermissions(string sql, DataTable userDepartments, string alias, string idEmployee, bool includeOwnAndSubordinates = true, string sqlExtra = "")
        {
            string prefix = string.IsNullOrEmpty(alias) ? "" : alias + ".";
            string condition = prefix + "idDepartment IN (" + QuotedIds(userDepartments, "idDepartment") + ")";
            if (includeOwnAndSubordinates)
            {
                string id = (idEmployee ?? "").Replace("'", "''");
                condition += $" OR {prefix}idEmployees = '{id}' OR {prefix}idEmployees IN (SELECT idEmployees FROM EmployeeSuperior WHERE deletedAt IS NULL AND idEmployeesSuperior = '{id}')";
            }
            return sql + " AND (" + condition + sqlExtra + ") ";
        }

        /// <summary>
        /// Appends " AND (alias.idCostCenter IN (the user's cost centres))".
        /// </summary>
        public static string AddUserCostCenterPermissions(string sql, DataTable userCostCenters, string alias)
        {
            string prefix = string.IsNullOrEmpty(alias) ? "" : alias + ".";
            return sql + " AND (" + prefix + "idCostCenter IN (" + QuotedIds(userCostCenters, "idCostCenter") + ")) ";
        }

        private static string QuotedIds(DataTable table, string column)
        {
            return string.Join(", ", table.Rows.Cast<DataRow>().Select(row => "'" + row[column].ToString().Replace("'", "''") + "'"));
        }
    }
}

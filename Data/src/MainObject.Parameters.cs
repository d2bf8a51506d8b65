using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Data
{
    /// <summary>
    /// Helpers for SQL whose values travel as parameters.
    /// </summary>
    public partial class MainObject
    {
        /// <summary>
        /// Runs a write whose values travel as parameters. Returns the affected-row count, or -1 on
        /// failure. The cloud queue gets the statement with the values written into it.
        /// </summary>
        protected int ExecuteNonQuery(string strSql, params SqlParameter[] parameters)
        {
            int ret;
            using (SqlCommand command = new SqlCommand(strSql))
            {
                command.Parameters.AddRange(parameters);
                ret = ExecuteNonQuery(command);
                command.Parameters.Clear();
            }
            if (ret >= 0 && _sendToCloud)
            {
                foreach (SqlParameter p in parameters.OrderByDescending(x => x.ParameterName.Length))
                {
                    object v = p.Value;
                    string literal = v == null || v == DBNull.Value ? "NULL"
                        : v is DateTime date ? "'" + date.ToString("yyyy-MM-dd HH:mm:ss.fff") + "'"
                        : v is bool b ? (b ? "1" : "0")
                        : v is byte[] bytes ? "0x" + BitConverter.ToString(bytes).Replace("-", "")
                        : v is string || v is Guid ? "N'" + v.ToString().Replace("'", "''") + "'"
                        : Convert.ToString(v, CultureInfo.InvariantCulture);
                    strSql = Regex.Replace(strSql, p.ParameterName + @"\b", literal.Replace("$", "$$"));
                }
                sendToCloud("SET DATEFORMAT ymd " + strSql);
            }
            return ret;
        }

        /// <summary>
        /// First table of the query, or null on failure.
        /// </summary>
        protected DataTable GetTable(string sql, params SqlParameter[] parameters)
        {
            DataSet ds = GetFromDB(sql, parameters);
            return ds != null && ds.Tables.Count > 0 ? ds.Tables[0] : null;
        }

        protected static SqlParameter Param(string name, object value) => new SqlParameter(name, value ?? DBNull.Value);

        /// <summary>
        /// Turns a comma-separated id list, with items bare or in single quotes, into "@name0, @name1, ..."
        /// and adds one parameter per item. An empty list gives NULL, so IN (NULL) matches nothing.
        /// </summary>
        protected static string InParameters(string list, string name, List<SqlParameter> parameters)
        {
            List<string> names = new List<string>();
            foreach (string part in (list ?? "").Split(','))
            {
                string item = part.Trim().Trim('\'');
                if (item.Length == 0)
                    continue;
                names.Add("@" + name + names.Count);
                parameters.Add(Param(names[names.Count - 1], item));
            }
            return names.Count == 0 ? "NULL" : string.Join(", ", names);
        }
    }
}

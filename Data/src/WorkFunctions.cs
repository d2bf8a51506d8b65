using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using track.domain.Helpers;
using track.infrastructure.logging;

namespace Data
{
    /// <summary>
    /// Work functions data class
    /// Reads, adds and updates work functions and their assignment to employees
    /// </summary>
    public class WorkFunctions : MainObject
    {
        /// <summary>
        /// WorkFunctions constructor 
        /// </summary>
        public WorkFunctions(string conn)
        {
            SetConnection(conn);
        }

        /// <summary>
        /// Escapes a value that is placed inside a quoted SQL literal
        /// </summary>
        /// <param name="value">value to escape</param>
        /// <returns>escaped value</returns>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Check if name already exist 
        /// Name is key element 
        /// Cannot add same name
        /// </summary>
        /// <param name="name">obejct name </param>
        /// <returns>
        /// 0 - not exist
        /// -1 - error 
        /// -2 - exist 
        /// </returns>        
        private int CheckIfNameAlreadyExists(string name)
        {
            string sql_SELECT = string.Format(SQL_SELECT_ALL_WorkFunctionsByName, EscapeSql(name));

            System.Data.DataSet ds;
            System.Data.DataTable dt = new System.Data.DataTable();
            ds = GetFromDB(sql_SELECT);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    dt = ds.Tables[0];
                }
            }

            if (dt == null) return -1;
            else if (dt.Rows.Count > 0) return -2;
            else return 0;
        }

        /// <summary>
        /// Check if name already exist when update 
        /// Name is in use by other obejct 
        /// Cannot add same name
        /// 
        /// </summary>
        /// <param name="idWorkFunctions">WorkFunctions id we are updating </param>
        /// /// <param name="name">WorkFunctions name </param>
        /// <returns>
        /// 0 - not exist
        /// -1 - error 
        /// -2 - exist 
        /// </returns>    
        private int CHECKifNameExistWhenUpdated(string name, string idWorkFunctions)
        {
            string sql_SELECT = string.Format(SQL_CHECKifNameExistWhenUpdated, EscapeSql(name), EscapeSql(idWorkFunctions));

            System.Data.DataSet ds;
            System.Data.DataTable dt = new System.Data.DataTable();
            ds = GetFromDB(sql_SELECT);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    dt = ds.Tables[0];
                }
            }

            if (dt == null) return -1;
            else if (dt.Rows.Count > 0) return -2;
            else return 0;
        }

        /// <summary>
        /// Get all WorkFunctions as list of ids 
        /// </summary>
        /// <returns>list of ids</returns>             
        public System.Collections.Generic.List<string> GetAllList()
        {
            System.Collections.Generic.List<string> retListWorkFunctions = new System.Collections.Generic.List<string>();
            System.Data.DataTable dT = GetAllWorkFunctions();
            if (dT == null || dT.Rows.Count == 0)
            {
                // Return empty list
                return retListWorkFunctions;
            }

            foreach (DataRow row in dT.Rows)
            {
                try
                {
                    // Add all elements 
                	retListWorkFunctions.Add(row["idWorkFunctions"].ToString());
                }
                catch { }
            }
            return retListWorkFunctions;
        }

        /// <summary>
        /// Get all Work Functions by Employee Id as list of ids 
        /// </summary>
        /// /// <param name = "idEmployee">idEmployee</param>
        /// <returns>list of ids</returns>        
        public System.Collections.Generic.List<string> GetEmployeeWorkFunctions(string idEmployee)
        {
            System.Collections.Generic.List<string> retListWorkFunctions = new System.Collections.Generic.List<string>();
            // Get all for the employee
            System.Data.DataTable dT = GetWorkFunctionsByIdEmployee(idEmployee);
            if (dT == null || dT.Rows.Count == 0)
            {
                // Return empty list
                return retListWorkFunctions;
            }

            foreach (DataRow row in dT.Rows)
            {
                try
                {
                    // Add all elements 
                    retListWorkFunctions.Add(row["idWorkFunctions"].ToString());
                }
                catch { }
            }
            return retListWorkFunctions;
        }

        /// <summary>
        /// Add new WorkFunctions
        /// </summary>
        /// /// <param name="name">name</param>
        /// /// <param name="description">description</param>
        /// <returns>
        ///   0 - OK
        ///  -1 - not OK 
        ///  -2 - name already exist 
        /// </returns>   
        public int AddWorkFunctions(string name, string description)
        {
            // Check if name already exists 
            int retCheck = CheckIfNameAlreadyExists(name);

            if (retCheck == -1)
                return -1;
            else if (retCheck == -2) return -2;

            // ID is set here 
            string idWorkFunctions = System.Guid.NewGuid().ToString();
            string SQL_INSERT = string.Format(SQL_ADD_WorkFunctions, idWorkFunctions, EscapeSql(name), EscapeSql(description),
                Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));

            ExecuteScalar(SQL_INSERT, false, false, false);
            return 0;
        }

        /// <summary>
        /// Update WorkFunctions
        /// obejct id and new data comes as input
        /// </summary>
        /// /// <param name="idWorkFunctions">id WorkFunctions</param>
        /// /// <param name="name">name</param>
        /// /// <param name="description">description</param>
        /// <returns>
        ///   0 - OK
        ///  -1 - not OK 
        ///  -2 - name already exist 
        /// </returns>   
        public int UpdateWorkFunctions(string idWorkFunctions, string name, string description)
        {
            int retCheck = CHECKifNameExistWhenUpdated(name, idWorkFunctions);
            if (retCheck == -1)
                return -1;
            else if (retCheck == -2) return -2;

            string SQL_UPDATE = string.Format(SQL_UPDATE_WorkFunctions, EscapeSql(name), EscapeSql(description), EscapeSql(idWorkFunctions),
                Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));

            ExecuteScalar(SQL_UPDATE, false, false, false);
            return 0;
        }


        /// <summary>
        /// Assign WorkFunctions to employee
        /// </summary>
        /// /// <param name="idEmployees">idEmployees</param>
        /// /// <param name="idWorkFunctions">idWorkFunctions</param>
        /// <returns>
        ///   0 - OK
        /// </returns>   
        public int AddEmpWorkFunctions(string idEmployees, string idWorkFunctions)
        {

            // ID is set here 
            string idEmpWorkFunctions = System.Guid.NewGuid().ToString();
            string SQL_INSERT = string.Format(SQL_ADD_EmpWorkFunctions, idEmpWorkFunctions, EscapeSql(idEmployees), EscapeSql(idWorkFunctions),
                Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));

            ExecuteScalar(SQL_INSERT, false, false, false);
            return 0;
        }



        /// <summary>
        /// Update one WorkFunctions assigned to employee, the one that is idOldWorkFunctions now
        /// </summary>
        /// /// <param name="idWorkFunctions">id WorkFunctions</param>
        /// /// <param name="idEmployees">idEmployee</param>
        /// /// <param name="idOldWorkFunctions">id WorkFunctions the assignment has now</param>
        /// <returns>
        ///   0 - OK
        /// </returns>   
        public int UpdateEmpWorkFunctions(string idWorkFunctions, string idEmployees, string idOldWorkFunctions)
        {
            string SQL_UPDATE = string.Format(SQL_UPDATE_EmpWorkFunctions, EscapeSql(idWorkFunctions), EscapeSql(idEmployees),
                Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), EscapeSql(idOldWorkFunctions));

            ExecuteScalar(SQL_UPDATE, false, false, false);
            return 0;
        }



        /// <summary>
        /// Get all WorkFunctions 
        /// 
        /// </summary>
        /// <returns>DataTable with WorkFunctions data</returns>     
        public System.Data.DataTable GetAllWorkFunctions()
        {
            string sql_SELECT = SQL_SELECT_ALL_WorkFunctions;
            System.Data.DataSet ds = GetFromDB(sql_SELECT);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(sql_SELECT);
            AppLog.Log.Error("Error select !", null);
            return null;
        }

        /// <summary>
        /// Get WorkFunctions by Id
        /// </summary>
        /// <param name="idFunctionsSacles">Id WorkFunctions we search for </param>
        /// <returns>DataTable with WorkFunctions data</returns>         
        public System.Data.DataTable GetWorkFunctionsByID(string idFunctionsSacles)
        {
            string sql_SELECT = string.Format(SQL_SELECT_ALL_WorkFunctionsByID, EscapeSql(idFunctionsSacles));
            System.Data.DataSet ds = GetFromDB(sql_SELECT);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(sql_SELECT);
            AppLog.Log.Error("Error select !", null);
            return null;
        }

        /// <summary>
        /// Get WorkFunctions by IdEmployee
        /// </summary>
        /// <param name="IdEmployee">IdEmployee</param>
        /// <returns>DataTable with WorkFunctions data</returns>         
        public System.Data.DataTable GetWorkFunctionsByIdEmployee(string IdEmployee)
        {
            string sql_SELECT = string.Format(SQL_SELECT_ALL_WorkFunctionsByIdEmployee, EscapeSql(IdEmployee));
            System.Data.DataSet ds = GetFromDB(sql_SELECT);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(sql_SELECT);
            AppLog.Log.Error("Error select !", null);
            return null;
        }

        /// <summary>
        /// SQL Constatns
        /// </summary>         
        private static readonly string SQL_ADD_WorkFunctions = " INSERT INTO [WorkFunctions] (idWorkFunctions, [name] ,[description], createdAt) VALUES ('{0}','{1}','{2}', '{3}')";
        private static readonly string SQL_UPDATE_WorkFunctions = " UPDATE [WorkFunctions] SET [name] = '{0}' ,[description] = '{1}', updatedAt = '{3}' WHERE [idWorkFunctions] = '{2}'";

        private static readonly string SQL_SELECT_ALL_WorkFunctions = " SELECT name, description, idWorkFunctions FROM WorkFunctions WHERE deletedAt IS NULL ";
        private static readonly string SQL_SELECT_ALL_WorkFunctionsByID = " SELECT name, description, idWorkFunctions FROM WorkFunctions WHERE deletedAt IS NULL AND idWorkFunctions= '{0}'";
        private static readonly string SQL_SELECT_ALL_WorkFunctionsByName = " SELECT name, description, idWorkFunctions FROM WorkFunctions WHERE deletedAt IS NULL AND name='{0}'";
        private static readonly string SQL_SELECT_ALL_WorkFunctionsByIdEmployee = "  SELECT WorkFunctions.name, WorkFunctions.description, WorkFunctions.idWorkFunctions FROM WorkFunctions, [EmpWorkFunctions] WHERE WorkFunctions.deletedAt IS NULL AND WorkFunctions.idWorkFunctions=[EmpWorkFunctions].idWorkFunctions AND [EmpWorkFunctions].idEmployees='{0}'";
        private static readonly string SQL_CHECKifNameExistWhenUpdated = " SELECT name, description, idWorkFunctions FROM WorkFunctions WHERE deletedAt IS NULL AND name='{0}' AND idWorkFunctions != '{1}'  ";

        private static readonly string SQL_ADD_EmpWorkFunctions = " INSERT INTO [EmpWorkFunctions] (idEmpWorkFunctions, [idEmployees],[idWorkFunctions], createdAt) VALUES ('{0}','{1}','{2}', '{3}')";
        private static readonly string SQL_UPDATE_EmpWorkFunctions = "UPDATE [EmpWorkFunctions] SET [idWorkFunctions]= '{0}', updatedAt = '{2}' WHERE idEmployees='{1}' AND [idWorkFunctions]='{3}'";
    }

}

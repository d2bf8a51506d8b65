/*
 * Reads and maintains skill data: which skills exist, which employees hold them with a
 * recicleDate, and which skills a scales service requires. Each query is built by formatting
 * values that have passed through SqlText into SQL text, then run through the inherited GetFromDB
 * or ExecuteScalar. The select methods return the first table that comes back, or log the SQL and
 * return null. Removal is a soft delete that stamps deletedAt with the current time, and reads
 * filter on deletedAt IS NULL, so the Update methods replace a whole set by stamping the old rows
 * and inserting new ones. The "not working" methods remove employees found in Scale rows from the
 * employees who hold skills.
 */
using System;
using System.Collections.Generic;
using System.Data;
using track.domain.Helpers;
using track.infrastructure.logging;

namespace Data
{
    public class Skills : MainObject
    {

        #region SQL

        /// <summary>
        /// The methods below fill the {0} and {1} placeholders with string.Format; each value lands
        /// inside single quotes in the text, which is why callers pass it through SqlText first.
        /// </summary>
        private readonly string SQL_Get_SkillByEmployee = "SELECT s.idSkill,s.name, empS.recicleDate FROM Skill as s, EmployeeSkill as empS Where s.deletedAt IS NULL AND empS.deletedAt IS NULL AND s.idSkill=empS.idSkill and empS.idEmployee= '{0}'";
        private readonly string SQL_Get_AllSkills = "SELECT s.idSkill,s.name FROM Skill as s WHERE deletedAt IS NULL ";
        private readonly string SQL_Get_SkillsByService = "SELECT s.idSkill,s.name FROM Skill as s, ScalesServicesSkills as sss WHERE s.deletedAt IS NULL AND sss.idSkill=s.idSkill AND sss.id_scalesServices= '{0}'";
        private readonly string SQL_Get_EmployeeBySkill = "SELECT idEmployees,number,name,idDepartment,idProfile,initials,id_ScalesServices,idSuperior FROM Employees e, EmployeeSkill es WHERE es.deletedAt IS NULL AND e.idEmployees=es.idEmployee AND es.idSkill= '{0}'";
        private readonly string SQL_Insert_Skill = "INSERT INTO EmployeeSkill (idSkill,idEmployee,recicleDate, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}')";
        private readonly string SQL_Insert_Skill_Service = "INSERT INTO ScalesServicesSkills ([idSkill],[id_ScalesServices], createdAt) VALUES ('{0}', '{1}', '{2}')";
        /// <summary>
        /// {0} is the owner id and {1} the deletion timestamp; the deletedAt IS NULL condition
        /// means rows already stamped keep their first deletion time.
        /// </summary>
        private readonly string SQL_Del_SkillOfEmployee = "UPDATE EmployeeSkill SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idEmployee='{0}' ";
        private readonly string SQL_Del_SkillOfService = "UPDATE ScalesServicesSkills SET deletedAt = '{1}' WHERE deletedAt IS NULL AND id_ScalesServices='{0}' ";

        #endregion

        #region Init

        /// <summary>
        /// The connection string is handed to SetConnection, so it must be set before any query
        /// method is called.
        /// </summary>
        public Skills(string conn)
        {
            SetConnection(conn);
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal; for example
        /// O'Neil becomes O''Neil. Null stays null, and string.Format then renders it as an empty
        /// string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Replaces the employee's skill set: every current link is soft-deleted first, then one
        /// row is inserted per entry. idSills and recicleDates are read in parallel by index, so
        /// recicleDates must hold at least idSills.Count items. With an empty idSills the employee
        /// is left with no skills. The result is whatever the last call returned, and both helpers
        /// return 0.
        /// </summary>
        public int UpdateEmpSkill(string idEmp, List<string> idSills, List<DateTime>recicleDates)
        {
            int result = DelSkillsOfEmployee(idEmp);

            for (int i = 0; i < idSills.Count; i++)
            {
                result = InsertSkill(idSills[i], idEmp, recicleDates[i]);
            }

            return result;
        }

        /// <summary>
        /// Same replace-by-soft-delete pattern for a service's skill links, with no dates; an empty
        /// list leaves the service with no live links.
        /// </summary>
        public int UpdateServSkill(string idServ, List<string> idSills)
        {
            int result = DelSkillsOfService(idServ);

            for (int i = 0; i < idSills.Count; i++)
            {
                result = InsertSkillService(idSills[i], idServ);
            }

            return result;
        }

        /// <summary>
        /// Collects the skillID column of DBGetRequestedServiceSkills as strings. With all set, the
        /// cross join yields every skill once per link row of the service, so ids can repeat. A
        /// null table gives an empty list rather than null.
        /// </summary>
        public List<string> GetRequestedSkills(string idScalesServices, bool all)
        {
            List<string> skills = new List<string>();

            DataTable dt = DBGetRequestedServiceSkills(idScalesServices, all);


            if (dt == null)
                return skills;

            foreach (DataRow itemRw in dt.Rows)
            {
                skills.Add(itemRw["skillID"].ToString());
            }

            dt.Dispose();

            return skills;
        }

        #endregion

        #region SELECT

        /// <summary>
        /// Employees with a live link to the skill; Employees rows are not filtered on deletedAt,
        /// so only the link row's state counts.
        /// </summary>
        public DataTable GetEmployeeBySkill(string idSkill)
        {
            string sql = string.Format(SQL_Get_EmployeeBySkill, SqlText(idSkill));
            DataSet dataSet = GetFromDB(sql);

            if (dataSet != null)
            {
                if (dataSet.Tables.Count > 0)
                {
                    return dataSet.Tables[0];
                }
            }

            // Reached when no DataSet or no table came back; the SQL is logged at info level ahead
            // of the error line.
            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error select Devices!");
            return null;
        }

        /// <summary>
        /// Employees holding the skill who have no live Scale row whose date equals the given
        /// value. The date is formatted to the second and compared for equality.
        /// </summary>
        public DataTable GetEmployeeBySkillNotWorking(string idSkill, DateTime date)
        {
            string sql = "SELECT distinct(e.idEmployees),number,name,idDepartment,idProfile,initials, e.id_ScalesServices,idSuperior FROM Employees e, EmployeeSkill es WHERE es.deletedAt IS NULL AND e.idEmployees=es.idEmployee AND es.idSkill= '{0}' AND NOT EXISTS (SELECT 1 FROM Scale sc WHERE sc.deletedAt IS NULL AND sc.idEmployees=e.idEmployees AND sc.date = '{1}')";
            sql = string.Format(sql, SqlText(idSkill), Conversions.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss"));
            DataSet dataSet = GetFromDB(sql);

            if (dataSet != null)
            {
                if (dataSet.Tables.Count > 0)
                {
                    return dataSet.Tables[0];
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error select!");
            return null;
        }

        /// <summary>
        /// Builds the same query, with the same result handling, as GetEmployeeBySkillNotWorking.
        /// </summary>
        public DataTable GetEmployeeNotWorkingSkill(string idSkill, DateTime date)
        {
            string sql = "SELECT distinct(e.idEmployees),number,name,idDepartment,idProfile,initials, e.id_ScalesServices,idSuperior FROM Employees e, EmployeeSkill es WHERE es.deletedAt IS NULL AND e.idEmployees=es.idEmployee AND es.idSkill= '{0}' AND NOT EXISTS (SELECT 1 FROM Scale sc WHERE sc.deletedAt IS NULL AND sc.idEmployees=e.idEmployees AND sc.date = '{1}')";
            sql = string.Format(sql, SqlText(idSkill), Conversions.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss"));
            DataSet dataSet = GetFromDB(sql);

            if (dataSet != null)
            {
                if (dataSet.Tables.Count > 0)
                {
                    return dataSet.Tables[0];
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error select!");
            return null;
        }

        /// <summary>
        /// Works out in memory which holders of the skill appear in no live Scale row on any date.
        /// The first query loads the skill holders and the second loads every scheduled employee. A
        /// nested loop then keeps each holder whose idEmployees string matches none of the
        /// scheduled ones, so the cost grows as holders times scheduled employees.
        /// </summary>
        public DataTable GetEmployeeNotWorkingSkillNoDate(string idSkill)
        {
            DataTable employees = new DataTable();
            string sql = "SELECT distinct(e.idEmployees),number,name,idDepartment,idProfile,initials, e.id_ScalesServices,idSuperior FROM Employees e, EmployeeSkill es WHERE es.deletedAt IS NULL AND e.idEmployees=es.idEmployee AND es.idSkill= '{0}'";
            sql = string.Format(sql, SqlText(idSkill));
            DataSet dataSet = GetFromDB(sql);


            if (dataSet != null)
            {
                if (dataSet.Tables.Count > 0)
                {
                    employees = dataSet.Tables[0];
                }
            }

            DataTable empWorking = new DataTable();
            sql = "SELECT distinct(e.idEmployees),number,name,idDepartment,idProfile,initials, e.id_ScalesServices,idSuperior FROM Employees e, Scale sc WHERE sc.deletedAt IS NULL AND sc.idEmployees=e.idEmployees";
            dataSet = GetFromDB(sql);


            if (dataSet != null)
            {
                if (dataSet.Tables.Count > 0)
                {
                    empWorking = dataSet.Tables[0];
                }
            }

            // Clone copies only the column layout of the second query's table, and kept rows are
            // added by value through ItemArray. Both queries select the same eight columns in the
            // same order, which this copy depends on.
            DataTable empNotWorking = empWorking.Clone();

            if (employees != null && empWorking != null)
            {
                for (int i = 0; i < employees.Rows.Count; i++)
                {
                    // Example: holders 5, 7 and 9 against scheduled employees 7 and 12 give a
                    // result of 5 and 9.
                    bool existe = false;
                    for (int j = 0; j < empWorking.Rows.Count; j++)
                    {
                        if (empWorking.Rows[j]["idEmployees"].ToString() == employees.Rows[i]["idEmployees"].ToString())
                        {
                            existe = true;
                            break;
                        }
                    }
                    if (!existe)
                    {
                        empNotWorking.Rows.Add(employees.Rows[i].ItemArray);
                    }
                }
            }

            return empNotWorking;
        }

        /// <summary>
        /// Same subtraction as GetEmployeeNotWorkingSkillNoDate, but the base set is holders of any
        /// live skill and the scheduled set is limited to Scale rows on the given date.
        /// </summary>
        public DataTable GetEmployeeNotWorkingAnySkill(DateTime date)
        {
            DataTable employees = new DataTable();
            string sql = "SELECT distinct(e.idEmployees),number,name,idDepartment,idProfile,initials, e.id_ScalesServices,idSuperior FROM Employees e, EmployeeSkill es WHERE es.deletedAt IS NULL AND e.idEmployees=es.idEmployee";
            DataSet dataSet = GetFromDB(sql);


            if (dataSet != null)
            {
                if (dataSet.Tables.Count > 0)
                {
                    employees = dataSet.Tables[0];
                }
            }

            DataTable empWorking = new DataTable();
            sql = "SELECT distinct(e.idEmployees),number,name,idDepartment,idProfile,initials, e.id_ScalesServices,idSuperior FROM Employees e, Scale sc WHERE sc.deletedAt IS NULL AND sc.idEmployees=e.idEmployees AND sc.date='{0}'";
            sql = String.Format(sql, Conversions.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss"));
            dataSet = GetFromDB(sql);


            if (dataSet != null)
            {
                if (dataSet.Tables.Count > 0)
                {
                    empWorking = dataSet.Tables[0];
                }
            }

            // The result takes its columns from the scheduled table; the rows come from the
            // holders table.
            DataTable empNotWorking = empWorking.Clone();

            if (employees != null && empWorking != null)
            {
                for (int i = 0; i < employees.Rows.Count; i++)
                {
                    bool existe = false;
                    for (int j = 0; j < empWorking.Rows.Count; j++)
                    {
                        if (empWorking.Rows[j]["idEmployees"].ToString() == employees.Rows[i]["idEmployees"].ToString())
                        {
                            existe = true;
                            break;
                        }
                    }
                    if (!existe)
                    {
                        empNotWorking.Rows.Add(employees.Rows[i].ItemArray);
                    }
                }
            }

            return empNotWorking;
        }

        /// <summary>
        /// Every employee with at least one live skill link, listed once through distinct; no Scale
        /// check is made.
        /// </summary>
        public DataTable GetEmployeeNotWorkingAnySkillNoDate()
        {
            string sql = "SELECT distinct(e.idEmployees),number,name,idDepartment,idProfile,initials, e.id_ScalesServices,idSuperior FROM Employees e, EmployeeSkill es WHERE es.deletedAt IS NULL AND e.idEmployees=es.idEmployee";
            DataSet dataSet = GetFromDB(sql);

            if (dataSet != null)
            {
                if (dataSet.Tables.Count > 0)
                {
                    return dataSet.Tables[0];
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error select !");
            return null;
        }

        /// <summary>
        /// Skills of one employee with each link's recicleDate; both the skill and the link must be
        /// live.
        /// </summary>
        public DataTable GetSkillByEmployee(string idEmp)
        {
            string sql = string.Format(SQL_Get_SkillByEmployee, SqlText(idEmp));
            DataSet dataSet = GetFromDB(sql);

            if (dataSet != null)
            {
                if (dataSet.Tables.Count > 0)
                {
                    return dataSet.Tables[0];
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error select !");
            return null;
        }

        /// <summary>
        /// The format string has no placeholders, so string.Format returns it unchanged.
        /// </summary>
        public DataTable GetAllSkills()
        {
            string sql = string.Format(SQL_Get_AllSkills);
            DataSet dataSet = GetFromDB(sql);

            if (dataSet != null)
            {
                if (dataSet.Tables.Count > 0)
                {
                    return dataSet.Tables[0];
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error select !");
            return null;
        }

        /// <summary>
        /// Link rows are joined with no deletedAt condition on ScalesServicesSkills, so only the
        /// skill's own deletedAt is checked.
        /// </summary>
        public DataTable GetAllSkillsByService(string idServ)
        {
            string sql = string.Format(SQL_Get_SkillsByService, SqlText(idServ));
            DataSet dataSet = GetFromDB(sql);

            if (dataSet != null)
            {
                if (dataSet.Tables.Count > 0)
                {
                    return dataSet.Tables[0];
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error select !");
            return null;
        }


        /// <summary>
        /// Maps idSkill to name for a service, using the same query as GetAllSkillsByService.
        /// Dictionary.Add throws if an idSkill comes back twice, which happens when more than one
        /// link row ties that skill to the service. An empty dictionary is returned when no table
        /// comes back.
        /// </summary>
        public Dictionary<string,string> GetSkillsDictByService(string idServ)
        {
            DataTable dataTable = null;
            Dictionary<string,string> skills = new Dictionary<string, string>();

            string sql = string.Format(SQL_Get_SkillsByService, SqlText(idServ));
            DataSet dataSet = GetFromDB(sql);

            if (dataSet != null)
            {
                if (dataSet.Tables.Count > 0)
                {
                    dataTable = dataSet.Tables[0];
                }
            }
            
            if (dataTable != null)
            {
                for (int i = 0; i < dataTable.Rows.Count; i++)
                    skills.Add(dataTable.Rows[i]["idSkill"].ToString(),dataTable.Rows[i]["name"].ToString() );
            }
            

           return skills;




        }
        

        #endregion

        #region INSERT

        /// <summary>
        /// Adds one link row, with the current time as createdAt. The ExecuteScalar result is
        /// discarded and 0 is returned every time.
        /// </summary>
        public int InsertSkill(string idSkill, string idEmployee, DateTime recicleDate)
        {
            string sql = string.Format(SQL_Insert_Skill, SqlText(idSkill), SqlText(idEmployee), Conversions.DateTimeToString(recicleDate, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            ExecuteScalar(sql);

            return 0;
        }

        /// <summary>
        /// Adds one service link stamped with the current time; it returns 0 in every case.
        /// </summary>
        private int InsertSkillService(string idSkill, string idServ)
        {
            string sql = string.Format(SQL_Insert_Skill_Service, SqlText(idSkill), SqlText(idServ), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            ExecuteScalar(sql);

            return 0;
        }

        /// <summary>
        /// With all false, an inner join keeps only the skill each link row points to. With all
        /// true, the cross join pairs every live link row of the service with every skill row,
        /// deleted skills included, so skillID and skillName no longer follow ssk.idSkill. Example:
        /// 2 link rows and 5 skills give 10 rows. The service id is concatenated straight into the
        /// text after SqlText.
        /// </summary>
        public DataTable DBGetRequestedServiceSkills(string idScalesServices, bool all)
        {
            string sql;

            if (all)
                sql = "  SELECT     ssk.idScalesServicesSkills, ssk.idSkill, ssk.id_ScalesServices, s.name AS 'skillName', s.idSkill AS 'skillID' FROM ScalesServicesSkills AS ssk CROSS JOIN Skill AS s WHERE ssk.deletedAt IS NULL AND (ssk.id_ScalesServices = '" + SqlText(idScalesServices) + "')";
            else
                sql = "SELECT     ssk.idScalesServicesSkills, ssk.idSkill, ssk.id_ScalesServices, s.name AS 'skillName', s.idSkill AS 'skillID' FROM ScalesServicesSkills AS ssk JOIN Skill s on(s.idSkill=ssk.idSkill) WHERE ssk.deletedAt IS NULL AND (ssk.id_ScalesServices = '" + SqlText(idScalesServices) + "')";

            DataSet dataSet = GetFromDB(sql);

            if (dataSet != null)
            {
                if (dataSet.Tables.Count > 0)
                {
                    return dataSet.Tables[0];
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error select !");
            return null;
        }
        


        #endregion

        #region DELETE

        /// <summary>
        /// Stamps every live skill link of the employee with the current time; the return value is
        /// 0 whatever the statement did.
        /// </summary>
        public int DelSkillsOfEmployee(string idEmp)
        {
            string sql = string.Format(SQL_Del_SkillOfEmployee, SqlText(idEmp), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            ExecuteScalar(sql);

            return 0;
        }

        /// <summary>
        /// Service counterpart of DelSkillsOfEmployee, called only from UpdateServSkill within this
        /// class.
        /// </summary>
        private int DelSkillsOfService(string idServ)
        {
            string sql = string.Format(SQL_Del_SkillOfService, SqlText(idServ), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            ExecuteScalar(sql);

            return 0;
        }

        #endregion
    }
}

/*
 * Builds and runs SQL text for scale services: the services themselves, their schedules,
 * operational requirements and rules, and which employees are assigned to them, all over the
 * connection handed to MainObject. Each statement is composed with String.Format or concatenation,
 * with text values passed through Literal, and most start with SET DATEFORMAT ymd so the
 * yyyy-MM-dd strings from Conversions are read year-month-day. Removal is a soft delete: a
 * deletedAt timestamp is written, and the reads filter on deletedAt IS NULL. So the replace-style
 * methods first stamp the current rows deleted and only then insert fresh ones; reversing that
 * order would hide the new rows too. Readers return a DataTable or DataSet, several of them null
 * after logging the SQL when no table comes back, while writers return 0 or the ExecuteScalar
 * result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.domain;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using Data;

namespace Data
{
    /// <summary>
    /// Data access for scale services; all queries go through the SetConnection, ExecuteScalar,
    /// GetFromDB and GetFromDBDataTable members of MainObject.
    /// </summary>
    public class scalesServices : MainObject
    {
        /// <summary>
        /// The connection string is stored before any query can run, so every later call uses it.
        /// </summary>
        public scalesServices(string conn)
        {
            this.SetConnection(conn);
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal, for example
        /// O'Neil becomes O''Neil. A null stays null, and String.Format writes a null argument as
        /// an empty string, so it ends up as '' in the SQL. Non-string values such as ids in an
        /// ArrayList are turned to text with ToString first.
        /// </summary>
        private static string Literal(object value)
        {
            return value == null ? null : value.ToString().Replace("'", "''");
        }

        #region RESOURCES
        /// <summary>
        /// Replaces an employee's service list: all of the employee's live rows are soft-deleted,
        /// then one row per id is inserted with a new GUID and percentage 100. The method always
        /// returns 0.
        /// </summary>
        public int SetEmployeeScalesServices(string idEmployee, ArrayList scalesServicesIds)
        {

            // Runs first and on its own, so that the rows inserted below are not caught by this
            // update.
            string updateSql = String.Format(@"SET DATEFORMAT ymd UPDATE EmployeesScalesServices SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idEmployees= '{0}'", Literal(idEmployee), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            this.ExecuteScalar(updateSql);

            string insertSql = "";
            // The foreach casts each ArrayList element to string, so an element of another type
            // throws InvalidCastException before anything is inserted.
            foreach(string scalesService in scalesServicesIds)
            {
                string guid = Guid.NewGuid().ToString();
                // Each insert is appended to one batch with its own SET DATEFORMAT and timestamp;
                // two ids give two INSERT statements separated by semicolons.
                insertSql += String.Format(@"
                SET DATEFORMAT ymd INSERT INTO [EmployeesScalesServices] (idEmployeesScalesServices, [idEmployees],[id_ScalesServices],[percentage], createdAt) VALUES ('{0}' , '{1}', '{2}', 100, '{3}'); ",
                    guid, Literal(idEmployee), Literal(scalesService), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            }
            // The whole batch goes to the database in one call, after the soft delete above.
            this.ExecuteScalar(insertSql);
            return 0;
        }
        /// <summary>
        /// Joins ScalesServices to EmployeesScalesServices so each live service of the employee
        /// comes back with that assignment's start date, end date and id, sorted by service name.
        /// </summary>
        public DataTable GetScalesServicesOfEmployee(string idEmployee)
        {
            string selectSql = String.Format(@"
            SET DATEFORMAT ymd 
            SELECT ss.id_ScalesServices, ss.id_Father, ss.name, ss.unitary, ss.description, 
                    ss.minEmpQuant, ss.maxEmpQuant, ss.switchTimeLimit, ss.preferenceTimeLimit, ss.code, 
                    ss.abbreviation, ss.xmlRules, ss.idDepartment, ss.numberOfHoursPerWorkingDay, ess.startDate, ess.endDate, ess.idEmployeesScalesServices
            FROM ScalesServices ss, EmployeesScalesServices ess 
            WHERE ss.deletedAt IS NULL AND ess.deletedAt IS NULL
            AND ss.id_ScalesServices = ess.id_ScalesServices
            AND (ess.idEmployees = '{0}')
            ORDER BY ss.name  ", Literal(idEmployee));

            return GetFromDBDataTable(selectSql);
        }
        #endregion



        /// <summary>
        /// Returns every live service with its full column set, sorted by name, leaving out the one
        /// service whose id is fixed in the WHERE clause.
        /// </summary>
        public DataTable GetAllscalesServices()
        {
            String sql = @"
            SET DATEFORMAT ymd SELECT id_ScalesServices, id_Father, name, unitary, description, minEmpQuant, maxEmpQuant, switchTimeLimit, preferenceTimeLimit, 
            code, abbreviation, xmlRules, idDepartment, otherText, startDate, endDate, clientName, clientPhone, clientMail, servicePeriod, servType, 
            financeData, contactPerson, inspPeriod, serviceLocal, serviceResp, characterizationPhysicalSpace, deliverReport, reportFrequency, numberOfHoursPerWorkingDay
            FROM [ScalesServices] 
            WHERE deletedAt IS NULL AND id_ScalesServices <> '34ecb278-a5de-463c-b623-f35231f15a07'
            ORDER BY name ";

            return this.GetFromDBDataTable(sql);
        }

        /// <summary>
        /// Soft-deletes one service by stamping deletedAt; rows that are already deleted keep their
        /// first timestamp. Always returns 0.
        /// </summary>
        public int DelScalesServices(string id_ScalesServices)
        {
            string sql = @"SET DATEFORMAT ymd UPDATE ScalesServices SET deletedAt = '{1}' WHERE deletedAt IS NULL AND id_ScalesServices= '{0}'";
            sql = String.Format(sql, Literal(id_ScalesServices), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            this.ExecuteScalar(sql);

            return 0;
        }
        /// <summary>
        /// Inserts a new service and returns the GUID made for it, so the caller can link
        /// schedules, rules or employees to the new row.
        /// </summary>
        public string AddScalesServices(string id_Father, string name, int unitary, string description, int minEmp,
                                    int maxEmp, int switchTimeLim, int prefTimeLim, string code, string abbre,
            string xmlRules, string idDep, string otherText, DateTime init, DateTime end, string clientName, string clientPhone,
            string clientMail, int servicePeriod, string servType, string financeData, string contactPerson, string inspPeriod,
            string serviceLocal, string serviceResp, string characterizationPhysicalSpace, string deliverReport, string reportFrequency, int numberOfHoursPerWorkingDay)
        {
            string idScalesService = Guid.NewGuid().ToString();
            // The abbreviation is cut to its first five characters, for example ABCDEFG is stored
            // as ABCDE; a null abbreviation throws here.
            if (abbre.Length > 5)
            {
                abbre = abbre.Substring(0, 5);
            }
            // Placeholders {0} to {30} follow the argument order below one by one. Numeric values
            // are also written inside quotes, and the start and end dates go through
            // Conversions.DateTimeToString while createdAt uses the current time.
            string sql = String.Format(@"
            SET DATEFORMAT ymd 
            INSERT INTO [ScalesServices] (id_ScalesServices, [id_Father],[name],[unitary],[description],[minEmpQuant],[maxEmpQuant],[switchTimeLimit],[preferenceTimeLimit],[code], 
            [abbreviation],[xmlRules],[idDepartment],[otherText],[startDate],[endDate],[clientName],[clientPhone],[clientMail],[servicePeriod],[servType],  
            [financeData], [contactPerson], [inspPeriod], [serviceLocal], [serviceResp], [characterizationPhysicalSpace], [deliverReport], [reportFrequency], createdAt, numberOfHoursPerWorkingDay) 
            VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}', '{9}', '{10}', '{11}', '{12}', '{13}', '{14}', '{15}', '{16}', '{17}', '{18}', '{19}', '{20}', '{21}', '{22}', 
            '{23}', '{24}', '{25}', '{26}', '{27}', '{28}', '{29}', '{30}') ", 
                idScalesService, Literal(id_Father), Literal(name), unitary, Literal(description), minEmp, maxEmp, switchTimeLim, prefTimeLim, Literal(code), Literal(abbre),
            Literal(xmlRules), Literal(idDep), Literal(otherText), Conversions.DateTimeToString(init), Conversions.DateTimeToString(end), Literal(clientName), 
            Literal(clientPhone), Literal(clientMail), servicePeriod, Literal(servType), Literal(financeData), Literal(contactPerson), Literal(inspPeriod), Literal(serviceLocal), Literal(serviceResp), 
            Literal(characterizationPhysicalSpace), Literal(deliverReport), Literal(reportFrequency), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"), numberOfHoursPerWorkingDay);
            

            this.ExecuteScalar(sql);
            // The id is returned after the insert has been run, not read back from the database.
            return idScalesService;
        }

        /// <summary>
        /// Soft-deletes every live employee assignment that points at the given service, for
        /// example before the service itself is removed. Always returns 0.
        /// </summary>
        public int delEmployeeScalesServices(string ScalesServices)
        {
            string sql = @"SET DATEFORMAT ymd UPDATE EmployeesScalesServices SET deletedAt = '{1}' WHERE deletedAt IS NULL AND id_ScalesServices= '{0}'";
            sql = String.Format(sql, Literal(ScalesServices), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            this.ExecuteScalar(sql);

            return 0;
        }
        /// <summary>
        /// Overwrites all editable columns of one service and sets updatedAt to now. The WHERE
        /// clause has no deletedAt filter, so a soft-deleted service is updated too. Always returns
        /// 0.
        /// </summary>
        public int UpdateScalesServices(string id_ScalesServices, string id_Father, string name,
         int unitary, string description, int minEmp, int maxEmp, int switchTimeLim, int prefTimeLim,
         string code, string abbre, string xmlRules, string idDep, string otherText, DateTime init, DateTime end, string clientName, string clientPhone,
         string clientMail, int servicePeriod, string servType, string financeData, string contactPerson, string inspPeriod,
         string serviceLocal, string serviceResp, string characterizationPhysicalSpace, string deliverReport, string reportFrequency, int numberOfHoursPerWorkingDay)
        {

            // The placeholders are not in SET order: {12} is the service id, which is used only in
            // the WHERE clause, so otherText starts at {13}. Adding a column means keeping the
            // argument list and these indexes in step.
            string sql = String.Format(@"
            SET DATEFORMAT ymd 
            UPDATE [ScalesServices] SET [id_Father] = '{0}', [name] = '{1}', [unitary] = '{2}', [description] = '{3}',
            [minEmpQuant] = '{4}', [maxEmpQuant] = '{5}', [switchTimeLimit] = '{6}', [preferenceTimeLimit] = '{7}', [code] = '{8}',
            [abbreviation] = '{9}', [xmlRules] = '{10}', [idDepartment] = '{11}', [otherText] = '{13}', [startDate] = '{14}', [endDate] = '{15}',
            [clientName] = '{16}', [clientPhone] = '{17}', [clientMail] = '{18}', [servicePeriod] = '{19}', [servType] = '{20}', [financeData] = '{21}',
            [contactPerson] ='{22}', [inspPeriod] = '{23}', [serviceLocal] = '{24}', [serviceResp] = '{25}', [characterizationPhysicalSpace] = '{26}',
            [deliverReport] = '{27}', [reportFrequency] = '{28}', updatedAt = '{29}', numberOfHoursPerWorkingDay = '{30}'
            WHERE id_ScalesServices= '{12}'", 
                Literal(id_Father), Literal(name), unitary, Literal(description), minEmp, maxEmp, switchTimeLim, prefTimeLim, Literal(code), Literal(abbre), Literal(xmlRules), Literal(idDep), 
                Literal(id_ScalesServices), Literal(otherText), Conversions.DateTimeToString(init), Conversions.DateTimeToString(end), Literal(clientName), 
                Literal(clientPhone), Literal(clientMail), servicePeriod, Literal(servType), Literal(financeData), Literal(contactPerson), Literal(inspPeriod), Literal(serviceLocal), 
                Literal(serviceResp), Literal(characterizationPhysicalSpace), Literal(deliverReport), Literal(reportFrequency), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"), numberOfHoursPerWorkingDay);
            this.ExecuteScalar(sql);
            return 0;
        }

        /// <summary>
        /// Reads one live service by id with the same columns as GetAllscalesServices; the result
        /// has one row, or none if the id is unknown or deleted.
        /// </summary>
        public DataTable GetScalesServices(string idScalesServices)
        {
            string sql = String.Format(@"
            SET DATEFORMAT ymd 
            SELECT id_ScalesServices, id_Father, name, unitary, description, minEmpQuant, maxEmpQuant, switchTimeLimit, preferenceTimeLimit, code, abbreviation,  
            xmlRules, idDepartment, otherText, startDate, endDate, clientName, clientPhone, clientMail, servicePeriod, servType, financeData, contactPerson, 
            inspPeriod, serviceLocal, serviceResp, characterizationPhysicalSpace, deliverReport, reportFrequency, numberOfHoursPerWorkingDay
            FROM [ScalesServices] 
            WHERE deletedAt IS NULL AND id_ScalesServices = '{0}' 
            ORDER BY name", Literal(idScalesServices));

            return this.GetFromDBDataTable(sql);
        }
        /// <summary>
        /// Returns every column of the service's live schedule links plus the schedule name as
        /// schedule, sorted by that name.
        /// </summary>
        public DataTable GetScalesServicesSchedulesInfo(string idScalesServices) {
            string sql = String.Format("SET DATEFORMAT ymd SELECT sss.*, s.name as schedule FROM ScalesServicesSchedules sss, Schedules s WHERE sss.deletedAt IS NULL AND s.deletedAt IS NULL AND sss.idSchedules = s.idSchedules AND id_ScalesServices= '{0}' ORDER BY s.name", Literal(idScalesServices));
            return this.GetFromDBDataTable(sql);
        }
        /// <summary>
        /// Joins a service, its schedule links and the schedules, so each row is one live schedule
        /// of the service together with the service fields, the weekday and holiday columns of the
        /// link, and the schedule's hours, colours and limits. Service and schedule columns that
        /// share a name are aliased, for example s.minEmpQuant AS minEmpSchedule.
        /// </summary>
        public DataTable GetScalesServicesSchedules(string idScalesServices)
        {
            string sql = String.Format(@"SET DATEFORMAT ymd
            SELECT ss.id_ScalesServices, ss.id_Father, ss.name, ss.unitary, ss.description, ss.minEmpQuant, ss.maxEmpQuant, ss.switchTimeLimit, 
            ss.preferenceTimeLimit, ss.code,  ss.abbreviation, ss.xmlRules, ss.idDepartment, ss.otherText, ss.startDate, ss.endDate, ss.clientName, ss.clientPhone, 
            ss.clientMail, ss.servicePeriod, ss.servType,  sss.idSchedules, sss.idScalesServicesSchedules, sss.seg, sss.ter, sss.qua, sss.qui, sss.sex, sss.sab, 
            sss.dom, sss.fer, sss.vFer, sss.numberOfEmpl, sss.aFer,  s.isento, s.stopExitHour, s.startExitHour, s.stopEntryHour, s.startEntryHour, s.exitHour, 
            s.entryHour, s.minWorkHours, s.name AS ScheduleName, s.scaleSchedule,   s.color, s.minEmpQuant AS minEmpSchedule, s.maxEmpQuant AS maxEmpSchedule, 
            s.abbreviation AS abbreviationSchedule, s.textColor, sss.numberOfHoursCompensation, ss.numberOfHoursPerWorkingDay, ss.observations

            FROM ScalesServices AS ss, ScalesServicesSchedules AS sss, Schedules AS s

            WHERE ss.deletedAt IS NULL AND sss.deletedAt IS NULL AND s.deletedAt IS NULL 
            AND ss.id_ScalesServices = sss.id_ScalesServices 
            AND sss.idSchedules = s.idSchedules 
            AND ss.id_ScalesServices= '{0}'

            ORDER BY s.name
            ", Literal(idScalesServices));

            return this.GetFromDBDataTable(sql);
        }

        /// <summary>
        /// Lists the scale entries of one service between two dates, joined to the schedule and the
        /// employee, sorted by employee number. Only live rows of enabled employees whose
        /// typeOfApproval is 0, 3 or 4 are kept.
        /// </summary>
        public DataTable GetEmployeeScales(string idScalesService, DateTime startDate, DateTime endDate)
        {
            string sql = @"SET DATEFORMAT ymd 
            SELECT [idScale], s.[idEmployees], s.[id_scalesServices], s.[idSchedules], [date], h.[name] as scheduleName,  
            h.[abbreviation] as ScheduleAbbrev, h.[color] as ScheduleColor, e.[number] as employeeIni, e.[name] as employeeName, h.[textColor] as textColor 
            FROM [Schedules] h, [Scale] s, [Employees] e
            WHERE h.deletedAt IS NULL AND s.deletedAt IS NULL AND e.deletedAt IS NULL AND e.enable = 'True' AND e.typeOfApproval IN (0, 3, 4)
            AND h.[idSchedules] = s.[idSchedules] AND s.[idEmployees] = e.[idEmployees] 
            AND s.[id_scalesServices] = '{0}' 
            AND (date >= '{1}') AND (date <= '{2}')
            ORDER BY e.number ";
            // Both dates are inclusive; a value with a time part includes entries up to that exact
            // time.
            sql = String.Format(sql, Literal(idScalesService), Conversions.DateTimeToString(startDate), Conversions.DateTimeToString(endDate));
            return this.GetFromDBDataTable(sql);
        }


        /// <summary>
        /// Lists the live operational requirements linked to a service, with the requirement name
        /// taken from OperationalRequirements. Returns null and logs the SQL if no table comes
        /// back.
        /// </summary>
        public DataTable getAllOperatRequirementsService(string idService)
        {
            String sql = String.Format(@"SET DATEFORMAT ymd SELECT ors.[idOperatRequirementsService], ors.[idOperationalRequirements], ors.[idService], op.[name] FROM [OperatRequirementsService] as ors INNER JOIN [OperationalRequirements] op ON ors.[idOperationalRequirements] = op.[idOperationalRequirements] WHERE ors.deletedAt IS NULL AND [idService] = '{0}'", Literal(idService));
            DataSet ds = this.GetFromDB(sql);
            // Both checks are needed: GetFromDB may give back no DataSet, or a DataSet with no
            // tables.
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error get GetScaleServiceSkills", null);
            return null;

        }
        /// <summary>
        /// Soft-deletes all live requirement links of a service; addOperatRequirementsService is
        /// then used to insert the new set. Always returns 0.
        /// </summary>
        public int DelOperatRequirementsService(string selectedIdService)
        {
            string sql = String.Format(@"SET DATEFORMAT ymd UPDATE OperatRequirementsService SET deletedAt = '{1}' WHERE deletedAt IS NULL AND [idService]= '{0}'", Literal(selectedIdService), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            this.ExecuteScalar(sql);

            return 0;

        }
        /// <summary>
        /// Inserts one requirement link with a new GUID. The id is not returned, so the caller
        /// cannot address this row afterwards except through a later read.
        /// </summary>
        public int addOperatRequirementsService(string idOperationalRequirements, string idService)
        {
            string idOperatRequirementsService = Guid.NewGuid().ToString();
            string sql = String.Format(@"
            SET DATEFORMAT ymd INSERT INTO [OperatRequirementsService](idOperatRequirementsService, [idOperationalRequirements], [idService], createdAt) VALUES('{0}', '{1}', '{2}', '{3}')", idOperatRequirementsService, Literal(idOperationalRequirements), Literal(idService), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));

            this.ExecuteScalar(sql);
            return 0;
        }
        /// <summary>
        /// Rewrites the requirement and service of one link and sets updatedAt; the WHERE clause
        /// does not look at deletedAt.
        /// </summary>
        public int updateOperatRequirementsService(string idOperatRequirementsService, string idOperationalRequirements, string idService)
        {
            string sql = String.Format(@"
            SET DATEFORMAT ymd UPDATE [OperatRequirementsService]  
            SET [idOperationalRequirements] = '{1}', [idService] = '{2}', updatedAt = '{3}' 
            WHERE idOperatRequirementsService= '{0}'", Literal(idOperatRequirementsService), Literal(idOperationalRequirements), Literal(idService), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            this.ExecuteScalar(sql);
            return 0;
        }

        /// <summary>
        /// Returns the employee's assignments with the employee name, the service name and its
        /// limits, percentage and date range. Returns null and logs the SQL if no table comes back.
        /// </summary>
        public DataTable GetEmployeeScalesServicesByEmployee(string idEmployee)
        {
            String sql = String.Format("SET DATEFORMAT ymd SELECT EmployeesScalesServices.idEmployeesScalesServices, EmployeesScalesServices.idEmployees, EmployeesScalesServices.id_ScalesServices, Employees.name as EmployeeName, ScalesServices.name as ServiceName, ScalesServices.id_Father, ScalesServices.abbreviation,ScalesServices.unitary,ScalesServices.minEmpQuant,ScalesServices.maxEmpQuant, percentage, ScalesServices.numberOfHoursPerWorkingDay, EmployeesScalesServices.startDate, EmployeesScalesServices.endDate FROM EmployeesScalesServices, Employees,ScalesServices WHERE EmployeesScalesServices.deletedAt IS NULL AND EmployeesScalesServices.deletedAt IS NULL AND  EmployeesScalesServices.idEmployees=Employees.idEmployees AND EmployeesScalesServices.id_ScalesServices=ScalesServices.id_ScalesServices AND EmployeesScalesServices.idEmployees = '{0}'", Literal(idEmployee));
            DataSet ds = this.GetFromDB(sql);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }
            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error select !", null);
            return null;
        }
        /// <summary>
        /// Soft-deletes every live assignment of one employee. Always returns 0, which is what
        /// InsertEmployeesScalesServices checks before it inserts.
        /// </summary>
        public int DeleleEmployeesScalesServices(string idEmployee)
        {
            String sql = String.Format(@"SET DATEFORMAT ymd UPDATE EmployeesScalesServices SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idEmployees = '{0}'", Literal(idEmployee), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            this.ExecuteScalar(sql);

            return 0;

        }
        /// <summary>
        /// Replaces an employee's assignments in two steps: first the soft delete, then the
        /// inserts. It returns 0 on success, -1 if the delete step returns nonzero, and -2 if the
        /// insert step returns a negative value.
        /// </summary>
        public int InsertEmployeesScalesServices(string idEmployee, ArrayList ScalesServices)
        {
            int returnValue = this.DeleleEmployeesScalesServices(idEmployee);
            if (returnValue == 0)
            {
                returnValue = this.InsertEmployeesONScalesServices(idEmployee, ScalesServices);
                if (returnValue < 0)
                {
                    return -2;
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Inserts one EmployeesScalesServices row per service id in a single batch. Unlike
        /// SetEmployeeScalesServices, it sets no idEmployeesScalesServices and no percentage.
        /// </summary>
        private int InsertEmployeesONScalesServices(string idEmployee, ArrayList ScaleServies)
        {

            // A null list means there is nothing to insert, and this counts as success (0).
            if (ScaleServies == null)
                return 0;
            else
            {
                string sql = string.Empty;
                // Elements are used through Literal, so each is turned to text with ToString; any
                // element type is accepted.
                foreach (var t in ScaleServies)
                {
                    sql += String.Format(@"SET DATEFORMAT ymd INSERT INTO EmployeesScalesServices (idEmployees, id_ScalesServices, createdAt) VALUES ('{0}', '{1}', '{2}'); ", Literal(idEmployee), Literal(t), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
                }
                this.ExecuteScalar(sql);
                return 0;
            }
        }
        /// <summary>
        /// Collects the live services of a department and of its direct child departments into one
        /// table. Only one level is read: services of grandchildren are not included. Example: a
        /// department with two services and children holding one and zero services gives three
        /// rows.
        /// </summary>
        public DataTable GetScalesServicesByDepTree(string idDepartment)
        {
            DataTable data = new DataTable();
            DataTable internTable = new DataTable();
            DataTable internDepartDt = new DataTable();

            // The same column template is used for the parent and for each child, which is what
            // lets the child rows be added to the parent table by ItemArray position.
            string sqlInternDepartment = @"SET DATEFORMAT ymd SELECT id_ScalesServices, id_Father, name, unitary, description, minEmpQuant, maxEmpQuant, switchTimeLimit, preferenceTimeLimit, code, abbreviation, numberOfHoursPerWorkingDay FROM ScalesServices WHERE deletedAt IS NULL AND idDepartment= '{0}' ORDER BY name ";
            string sqlDepartment = String.Format(sqlInternDepartment, Literal(idDepartment));

            DataSet ds = this.GetFromDB(sqlDepartment);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    data = ds.Tables[0];
                }
            }

            // Finds the live departments whose idFather is the given department.
            string sqlChildDepartments = "SET DATEFORMAT ymd SELECT idDepartment, idFather, name, description FROM Department WHERE deletedAt IS NULL AND idFather= '{0}'";
            string sqlChildren = String.Format(sqlChildDepartments, Literal(idDepartment));

            ds = this.GetFromDB(sqlChildren);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    internDepartDt = ds.Tables[0];
                }
            }
            if (internDepartDt != null)
            {
                // Runs one service query per child department, so the number of database calls
                // grows with the number of children.
                for (int i = 0; i < internDepartDt.Rows.Count; i++)
                {
                    string id = internDepartDt.Rows[i]["idDepartment"].ToString();
                    // The table is cleared before each child. If that child's query returns no
                    // table, the rows of the previous child are then not added a second time.
                    internTable.Clear();
                    sqlDepartment = string.Format(sqlInternDepartment, Literal(id));
                    ds = this.GetFromDB(sqlDepartment);
                    if (ds != null)
                    {
                        if (ds.Tables.Count > 0)
                        {
                            internTable = ds.Tables[0];

                        }
                    }
                    if (internTable != null)
                    {
                        for (int j = 0; j < internTable.Rows.Count; j++)
                        {
                            // Copies values by position into the parent table, which has the same
                            // columns because both come from sqlInternDepartment.
                            data.Rows.Add(internTable.Rows[j].ItemArray);
                        }

                    }
                }
            }
            // The rows keep the parent's name order, followed by each child's rows in the order
            // the children came back; the whole list is not sorted again.
            return data;
        }
        /// <summary>
        /// Reads one live service with a shorter column set than GetScalesServices. Returns null
        /// and logs the SQL if no table comes back.
        /// </summary>
        public DataTable GetScalesServicesByID(string idScalesServices)
        {
            string sql = string.Format(@"SET DATEFORMAT ymd SELECT id_ScalesServices, id_Father, name, unitary, description, minEmpQuant, maxEmpQuant, switchTimeLimit, preferenceTimeLimit, code, abbreviation, idDepartment, numberOfHoursPerWorkingDay FROM ScalesServices WHERE deletedAt IS NULL AND id_ScalesServices = '{0}' ", Literal(idScalesServices));
            DataSet ds = this.GetFromDB(sql);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }
            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error select !", null);
            return null;
        }

        /// <summary>
        /// Replaces a service's schedule links: all current links are soft-deleted, then one link
        /// per schedule id is inserted, in list order. It returns the result of the last call made,
        /// which is the delete result when the list is empty.
        /// </summary>
        public int UpdateScalesServicesSchedules(string idServ, List<string> idSchedules)
        {
            // The delete has to come before the inserts, or the new links would be stamped deleted
            // as well.
            int operation = this.DbDelShedulesOfService(idServ);
            for (int i = 0; i < idSchedules.Count; i++)
            {
                operation = this.InsertScheduleScaleService(idSchedules[i], idServ);
            }
            return operation;
        }
        /// <summary>
        /// Inserts one schedule link without its own id and with createdAt set to now; the weekday
        /// and holiday columns are left to the table's defaults.
        /// </summary>
        private int InsertScheduleScaleService(string idSchedules, string idServ)
        {
            string sql = String.Format(@"SET DATEFORMAT ymd INSERT INTO ScalesServicesSchedules(id_ScalesServices,idSchedules, createdAt) VALUES ('{0}', '{1}', '{2}')", Literal(idServ), Literal(idSchedules), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            this.ExecuteScalar(sql);
            return 0;

        }
        /// <summary>
        /// Stamps deletedAt on all live schedule links of the service, which hides them from the
        /// joins in GetScalesServicesSchedules and GetNumberOfHoursCompensation.
        /// </summary>
        private int DbDelShedulesOfService(string idServ)
        {
            string sql = String.Format(@"SET DATEFORMAT ymd UPDATE ScalesServicesSchedules SET deletedAt = '{1}' WHERE deletedAt IS NULL AND id_ScalesServices = '{0}'", Literal(idServ), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            this.ExecuteScalar(sql);
            return 0;
        }

        /// <summary>
        /// Lists the distinct enabled employees (typeOfApproval 0, 3 or 4) that have a live
        /// assignment to any of the given services, sorted by initials, with contact data and
        /// assignment dates. Returns null for an empty list and also when no table comes back.
        /// </summary>
        public DataTable GetEmployeesIdByScalesServices(ArrayList arrayListScalesServices)
        {
            // The early return is needed: with no ids the Substring below would be called with a
            // length of -1 and throw.
            if (arrayListScalesServices.Count == 0)
            {
                return null;
            }
            string ScalesServices = String.Empty;
            // Builds a quoted, comma-separated list; ids A and B give 'A','B', with a trailing
            // comma.
            foreach (object id in arrayListScalesServices)
            {
                ScalesServices = ScalesServices + "'" + Literal(id) + "',";
            }
            // Drops the trailing comma, so 'A','B', becomes 'A','B' for the IN clause.
            string t = ScalesServices.Substring(0, ScalesServices.Length - 1);

            // DISTINCT is applied to the whole selected row, so an employee with two assignments
            // whose dates differ still comes back twice.
            string sql = String.Format(@"SET DATEFORMAT ymd SELECT DISTINCT(EmployeesScalesServices.idEmployees), Employees.name, Employees.number, Employees.initials, Employees.personalHousePhone, Employees.personalMobilePhone, Employees.personalEmail, Employees.dateBirth, EmployeesScalesServices.startDate, EmployeesScalesServices.endDate FROM EmployeesScalesServices, Employees WHERE EmployeesScalesServices.deletedAt IS NULL AND Employees.enable = 'True' AND (Employees.typeOfApproval = 0 OR Employees.typeOfApproval = 3 OR Employees.typeOfApproval = 4) AND  Employees.idEmployees=EmployeesScalesServices.idEmployees AND EmployeesScalesServices.id_ScalesServices in({0}) ORDER BY  Employees.initials ", t);
            DataSet ds = this.GetFromDB(sql);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }
            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error select !", null);
            return null;
        }

        /// <summary>
        /// Returns all live services with the core columns only. Schedules are not joined in,
        /// whatever the method name suggests.
        /// </summary>
        public DataTable GetAllScalesServicesWithSchedule()
        {
            string sql = @"SET DATEFORMAT ymd SELECT ss.id_ScalesServices, ss.id_Father, ss.name, ss.unitary, ss.description, ss.minEmpQuant, ss.maxEmpQuant, ss.switchTimeLimit, ss.preferenceTimeLimit, ss.code, ss.abbreviation, ss.xmlRules, ss.idDepartment, ss.numberOfHoursPerWorkingDay FROM ScalesServices ss WHERE ss.deletedAt IS NULL ";
            DataSet ds = this.GetFromDB(sql);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }
            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error select !", null);
            return null;
        }

        /// <summary>
        /// Returns every column of the employee's live scale entries on the calendar day of the
        /// given date. Returns null and logs the SQL if no table comes back.
        /// </summary>
        public DataTable GetEmployeeScale(String idEmployees, DateTime date)
        {
            String sql = @"
            SET DATEFORMAT ymd 
            SELECT *
            FROM [Scale] 
            WHERE deletedAt IS NULL AND idEmployees = '{0}' AND date BETWEEN '{1}' AND '{2}'";
            // The time of day is dropped, so a value of 14:30 on some day gives the range 00:00:00
            // to 23:59:59 of that same day, inclusive at both ends.
            sql = string.Format(sql, Literal(idEmployees), Conversions.DateTimeToString(date.Date), Conversions.DateTimeToString(date.Date.AddDays(1).AddSeconds(-1)));
            DataSet ds = this.GetFromDB(sql);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }
            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error getting schedules from enroll number and date.", null);
            return null;

        }

        /// <summary>
        /// Returns the whole DataSet of live scale rules rather than a single table. Returns null
        /// if there are no tables.
        /// </summary>
        public DataSet GetScalesRules()
        {
            String sql = @"
            SET DATEFORMAT ymd 
            SELECT * 
            FROM [ScalesRules] 
            WHERE deletedAt IS NULL ";
            DataSet ds = this.GetFromDB(sql);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }
            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error getting schedules from enroll number and date.", null);
            return null;

        }

        /// <summary>
        /// Joins a service's live rule links to the rule definitions, sorted by rule name, and
        /// returns the whole DataSet.
        /// </summary>
        public DataSet GetScalesServicesRules(string idScalesServices)
        {
            // SELECT * brings the columns of both tables; the constant '' adds an empty
            // description column to each row.
            String sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT *, '' as description
            FROM ScalesServicesRules ssr, ScalesRules sr 
            WHERE ssr.deletedAt IS NULL AND sr.deletedAt IS NULL 
            AND ssr.idScalesRules = sr.idScalesRules 
            AND idScalesServices= '{0}' 
            ORDER BY sr.name", Literal(idScalesServices));
            DataSet ds = this.GetFromDB(sql);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    return ds;
                }
            }
            AppLog.Log.Info(sql);
            AppLog.Log.Error("Error getting schedules from enroll number and date.", null);
            return null;

        }
        /// <summary>
        /// Soft-deletes all live rule links of a service. Always returns 0, and is used before
        /// AddScalesServicesRules to replace the set.
        /// </summary>
        public int DeleteScalesServicesRules(string idScaleServices)
        {
            String sql = string.Format(@"UPDATE ScalesServicesRules SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idScalesServices= '{0}'", Literal(idScaleServices), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            this.ExecuteScalar(sql);

            return 0;
        }

        /// <summary>
        /// Inserts one rule link with a new GUID, the given restrictions text and the two colours.
        /// Always returns 0; the new id is not returned.
        /// </summary>
        public int AddScalesServicesRules(string idScaleServices, string idScalesRules, string restrictions, string textColor, string backColor)
        {
            string idScalesServicesRules = Guid.NewGuid().ToString();
            String sql = string.Format(@"INSERT INTO [ScalesServicesRules] (idScalesServicesRules, [idScalesServices], [idScalesRules], [restrictions], [textColor], [backColor], createdAt)
                                            VALUES('{0}', '{1}','{2}','{3}','{4}','{5}','{6}')", idScalesServicesRules, Literal(idScaleServices), Literal(idScalesRules), Literal(restrictions), Literal(textColor), Literal(backColor), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));

            this.ExecuteScalar(sql);

            return 0;
        }

        /// <summary>
        /// Adds up numberOfHoursCompensation of the schedule links behind each of the employee's
        /// scale entries for the service between the two dates (both inclusive). An entry counts
        /// only if its schedule is still linked, and live, for that same service.
        /// </summary>
        public int GetNumberOfHoursCompensation(string idScalesServices, string idEmployees, DateTime startDate, DateTime endDate)
        {
            String sql = string.Format(@"SET DATEFORMAT ymd 
            SELECT SUM(numberOfHoursCompensation)
            FROM ScalesServicesSchedules sss, Scale s
            WHERE sss.deletedAt IS NULL AND s.deletedAt IS NULL
            AND sss.id_ScalesServices = s.id_scalesServices  AND sss.idSchedules = s.idSchedules
            AND s.id_scalesServices = '{0}'
            AND idEmployees = '{1}' 
            AND s.date BETWEEN '{2}' AND '{3}' ", Literal(idScalesServices), Literal(idEmployees), Conversions.DateTimeToString(startDate), Conversions.DateTimeToString(endDate));

            DataSet ds = this.GetFromDB(sql);
            // SUM returns a single row even when no entry matches, with a null value; that value
            // is handed to Conversions.GetInt. The zero result below is only used when the query
            // gives no rows or no table at all.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return Conversions.GetInt(ds.Tables[0].Rows[0][0]);
                
            }
            else
            {
                AppLog.Log.Info(sql);
                AppLog.Log.Error("GetTaskManagementUpdatedInLastSector!", null);
                return 0;
            }
        }

        /// <summary>
        /// Overwrites only the observations text of one service and sets updatedAt. Always returns
        /// 0.
        /// </summary>
        public int UpdateScalesServicesObservations(string id_ScalesServices, string observations)
        {
            String sql = string.Format(@"
            SET DATEFORMAT ymd 
            UPDATE [ScalesServices] SET [observations] = '{0}', updatedAt = '{2}'
            WHERE id_ScalesServices= '{1}'", Literal(observations), Literal(id_ScalesServices), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            this.ExecuteScalar(sql);

            return 0;
        }

        /// <summary>
        /// Adds one dated assignment of an employee to a service with a new GUID. The value
        /// returned is what ExecuteScalar returns for the INSERT.
        /// </summary>
        public int AddEmployeesScalesServices(string idEmployee, string idScalesServices, DateTime startDate, DateTime endDate)
        {
            string newGuid = Guid.NewGuid().ToString();
            // Built by concatenation rather than String.Format; the ids still pass through
            // Literal, and the dates are formatted by Conversions.
            string sql = "SET DATEFORMAT ymd INSERT INTO [EmployeesScalesServices]" +
                         "(idEmployeesScalesServices, [idEmployees], [id_ScalesServices], [startDate], [endDate], createdAt)" +
                         " VALUES ('" + newGuid + "', '" + Literal(idEmployee) + "','" + Literal(idScalesServices) + "'" +
                         ",'" + Conversions.DateTimeToString(startDate) + "'," +
                         "'" + Conversions.DateTimeToString(endDate) + "', " +
                         "'" + Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + "')";

            return this.ExecuteScalar(sql);
        }

        /// <summary>
        /// Moves an existing assignment to a service and date range and sets updatedAt. The
        /// employee is not changed, and deleted rows are matched too.
        /// </summary>
        public int UpdateEmployeesScalesServices(string idEmployeesScalesServices, string idScalesServices, DateTime startDate, DateTime endDate)
        {
            string sql = "SET DATEFORMAT ymd UPDATE [EmployeesScalesServices] SET [id_ScalesServices] = '" + Literal(idScalesServices) + "', [startDate] = '" + Conversions.DateTimeToString(startDate) + "', [endDate] = '" + Conversions.DateTimeToString(endDate) + "', updatedAt = '" + Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + "' WHERE idEmployeesScalesServices= '" + Literal(idEmployeesScalesServices) + "'";

            return this.ExecuteScalar(sql);
        }
        /// <summary>
        /// Soft-deletes one assignment by its own id. With no deletedAt IS NULL check, an already
        /// deleted row gets a new timestamp.
        /// </summary>
        public int DeleteEmployeesScalesServices(string idEmployeesScalesServices)
        {
            string sql = String.Format(@"SET DATEFORMAT ymd UPDATE [EmployeesScalesServices] SET [deletedAt] = '{1}' WHERE idEmployeesScalesServices= '{0}'", Literal(idEmployeesScalesServices), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));

            return this.ExecuteScalar(sql);
        }

        /// <summary>
        /// Lists the enabled employees (typeOfApproval 0, 3 or 4) whose live assignment to the
        /// service overlaps the date range, with the assignment dates and the employee's current
        /// work city.
        /// </summary>
        public DataTable GetEmployeesScalesServicesByDate(string idScalesServices, DateTime startDate, DateTime endDate)
        {
            // The four OR tests cover every overlap of closed ranges. Example: for an assignment
            // from day 5 to day 20, a range from day 1 to day 10 matches on the start date, and a
            // range from day 8 to day 12 matches because its start lies inside the assignment. The
            // work city is matched against the current time in {1}, not against the range, and
            // falls back to AppIdentifiers.idCity when no EmployeeWorkCity row is active.
            string sql = string.Format(
                @"SET DATEFORMAT ymd 
            SELECT e.idEmployees, e.number, e.name, e.gender, e.dateBirth, e.idDepartment, e.idProfile, 
                    e.fiscalNumber, e.identityTicket, e.identityTicketDate, e.identityTicketCity, e.passportNumber, 
                    e.passportCountry, e.joinDate, e.nationality, e.address, e.postalCode, e.companyMobilePhone, 
                    e.city, e.country, e.personalHousePhone, e.personalMobilePhone, e.personalEmail, e.companyPhone, 
                    e.companyEmail, e.password, e.photo, e.emergencyName1, e.emergencyPhone1, e.emergencyName2, 
                    e.emergencyPhone2, e.bloodType, e.enable, e.oldEmployee, e.notes, e.socialSecurity, 
                    e.idAcademicDegree, e.workType, e.deviceName, e.devicePrivilege, e.minWeekHours, 
                    e.rhEmployeeNumber, e.initials, e.id_ScalesServices, e.idEmployeePreferences, e.idSuperior, 
                    e.activeDirName, e.imported, e.showdata, e.recicleDate, e.quadro, 
                    e.hoursPackage, e.exitDate, ess.startDate, ess.endDate, e.ignoreHolidays, ISNULL(ew.idCity, '{0}') as workCity
            FROM Employees e
            JOIN EmployeesScalesServices ess ON e.idEmployees = ess.idEmployees
            LEFT JOIN EmployeeWorkCity ew ON e.idEmployees = ew.idEmployees AND '{1}' BETWEEN ew.startDate AND ew.endDate
            WHERE e.deletedAt IS NULL AND ess.deletedAt IS NULL AND e.enable = 'True' AND e.typeOfApproval IN (0, 3, 4)
            AND ess.id_ScalesServices = '{2}' 
            AND ((ess.startDate BETWEEN '{3}' AND '{4}')
                OR (ess.endDate BETWEEN '{5}' AND '{6}')
                OR ('{7}' BETWEEN ess.startDate AND ess.endDate)
                OR ('{8}' BETWEEN ess.startDate AND ess.endDate))
            ORDER BY e.number ",
            Literal(AppIdentifiers.idCity), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"), Literal(idScalesServices), Conversions.DateTimeToString(startDate), Conversions.DateTimeToString(endDate), Conversions.DateTimeToString(startDate), Conversions.DateTimeToString(endDate), Conversions.DateTimeToString(startDate), Conversions.DateTimeToString(endDate));
            // An employee with more than one matching assignment, or more than one active work
            // city row, comes back once per combination.
            return this.GetFromDBDataTable(sql);
        }
    }
}

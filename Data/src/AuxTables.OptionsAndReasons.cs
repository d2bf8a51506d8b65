/*
 * Builds T-SQL text by concatenation or String.Format and hands it to the inherited
 * GetFromDBDataTable, GetFromDB or ExecuteScalar. The tables covered are user scale links, canteen
 * plates, menus and reservations, dashboard statistics, alert e-mails, material request options,
 * hours-package reason settings and reasons. Most statements begin with SET DATEFORMAT ymd so that
 * the 'yyyy-MM-dd HH:mm:ss' literals from Conversions are read as year-month-day. Deletes are
 * soft: they stamp deletedAt on rows where it is still null, and the reads filter on deletedAt IS
 * NULL, so a deleted row leaves the results but stays in the table. Reservation export works as a
 * pair: GetCanteenMenuReservationsToPhc reads rows with sendPhc 0, and
 * UpdateCanteenMenuReservationsSendToPhc sets one row to 1 so that later reads skip it.
 */
using Microsoft.ApplicationBlocks.Data;
using System;
using System.Data;
using track.domain.Helpers;
using track.domain.Enums;

namespace Data
{
    public partial class AuxTables : MainObject
    {
        #region UsersScales
        /// <summary>
        /// Links a user to a scale service by inserting a row with a fresh GUID id and the current
        /// time as createdAt. Both ids are placed between quotes exactly as given, so they must
        /// already be in the text form the columns expect. Returns whatever ExecuteScalar yields
        /// for the batch.
        /// </summary>
        public int AddUsersScales(string idUser, string id_ScalesServices)
        {
            string query = String.Format("SET DATEFORMAT ymd INSERT INTO [UsersScales] (id, idUsers, id_ScalesServices, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}')",
                Guid.NewGuid(),
                idUser, id_ScalesServices,
                Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            return ExecuteScalar(query);
        }

        /// <summary>
        /// Soft-deletes every live link of the user at once, not a single link: all UsersScales
        /// rows for idUsers that are not yet deleted get the same deletedAt. Rows already deleted
        /// keep their original timestamp because of the deletedAt IS NULL condition, so a second
        /// call matches nothing.
        /// </summary>
        public int DeleteUsersScales(string idUsers)
        {
            string query = "SET DATEFORMAT ymd UPDATE UsersScales SET deletedAt = '" + Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "' WHERE deletedAt IS NULL AND idUsers = '" + idUsers + "'";
            return ExecuteScalar(query);
        }

        /// <summary>
        /// Uses a comma join that pairs each live link of the user with its ScalesServices row.
        /// Each row holds the user id plus all service columns, sorted by service name.
        /// </summary>
        public DataTable GetUsersScales(string idUsers)
        {
            string query = "SET DATEFORMAT ymd SELECT us.[idUsers], s.* FROM UsersScales us, ScalesServices s WHERE us.deletedAt IS NULL AND us.idUsers = '" + idUsers + "' AND us.id_ScalesServices = s.id_ScalesServices ORDER BY s.name ";
            return GetFromDBDataTable(query);
        }
        #endregion

        #region CanteenPlates
        /// <summary>
        /// Exact-match lookup that returns live plates whose name equals the argument, with the
        /// name of their live plate type as typeName. A plate whose type is deleted drops out
        /// through the join. An empty table means no such name, and several rows mean the name is
        /// repeated.
        /// </summary>
        public DataTable GetCanteenPlatesByName(string name)
        {
            string query = @"SET DATEFORMAT ymd 
            SELECT cp.*, cpt.name as typeName
            FROM CanteenPlates cp, CanteenPlatesType cpt
            WHERE cp.deletedAt IS NULL AND cpt.deletedAt IS NULL AND cp.idCanteenPlatesType = cpt.id
            AND cp.name = '" + EscapeSqlLiteral(name) + @"'
            ORDER BY cp.name ";
            return GetFromDBDataTable(query);
        }
        #endregion

        #region CanteenMenu
        /// <summary>
        /// Returns live menus with exactly this name and appends a constant empty weekDay column to
        /// every row, so the returned table always carries that column.
        /// </summary>
        public DataTable GetCanteenMenuByName(string name)
        {
            string query = @"SET DATEFORMAT ymd 
            SELECT *, '' as weekDay
            FROM CanteenMenu
            WHERE deletedAt IS NULL AND name = '" + EscapeSqlLiteral(name) + @"'
            ORDER BY name ";
            return GetFromDBDataTable(query);
        }
        #endregion
        #region CanteenMenuReservations
        /// <summary>
        /// Reads reservations not yet exported (sendPhc = '0') whose dateReservation falls in the
        /// BETWEEN range, which includes both ends. It joins employee details and the plate name
        /// through CanteenMenuPlates, and a deleted row anywhere in that chain drops the
        /// reservation. The date column uses CONVERT style 23, yyyy-mm-dd, so a reservation at 2
        /// p.m. yields only its day. Rows come back oldest first.
        /// </summary>
        public DataTable GetCanteenMenuReservationsToPhc(string listIdEmployees, DateTime startDate, DateTime endDate)
        {
            // A null or empty list means no employee filter, so every employee's pending
            // reservations come back. Otherwise the string is pasted inside IN (...) unchanged, so
            // it must already be a comma-separated list of quoted ids, e.g. "'a1','b2'".
            string filterEmployees = string.IsNullOrEmpty(listIdEmployees) ? "" : " AND c.idEmployees in (" + listIdEmployees + ")";
            string query = @"SET DATEFORMAT ymd 
            SELECT c.*, e.number, e.name, e.position, e.employeeGroup, e.employeeGroupDescription, cp.name as plate, convert(varchar, c.dateReservation, 23) as date
            FROM CanteenMenuReservations c, Employees e, CanteenMenuPlates cm, CanteenPlates cp
            WHERE c.deletedAt IS NULL AND e.deletedAt IS NULL AND cm.deletedAt IS NULL  AND cp.deletedAt IS NULL 
            AND c.idEmployees = e.idEmployees AND c.idCanteenMenuPlates = cm.id AND cm.idCanteenPlates = cp.id
            AND c.sendPhc = '0' AND c.dateReservation BETWEEN '" + Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss") + @"' AND '" + Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss") + @"'
            " + filterEmployees + @"
            ORDER BY c.dateReservation";
            return GetFromDBDataTable(query);
        }

        /// <summary>
        /// Marks one reservation as exported and stamps updatedAt, after which
        /// GetCanteenMenuReservationsToPhc no longer returns it because that query requires sendPhc
        /// = '0'. A repeated call only refreshes updatedAt, since the current flag is not checked.
        /// </summary>
        public int UpdateCanteenMenuReservationsSendToPhc(string id)
        {
            string query = "SET DATEFORMAT ymd UPDATE CanteenMenuReservations SET sendPhc = 1, updatedAt = '" + Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "' WHERE id = '" + id + "'";
            return ExecuteScalar(query);
        }
        #endregion

        #region Statistics
        /// <summary>
        /// Counts, for each zone name, how many different employees had a movement of one of three
        /// fixed movement types in the inclusive date range. An employee with ten such movements in
        /// one zone counts once for that zone, and also once in every other zone they entered.
        /// Zones with no matching movement are absent from the result rather than shown as zero.
        /// </summary>
        public DataTable GetTotalDistinctEntriesByZones(DateTime startDate, DateTime endDate)
        {
            // String.Format receives no arguments here, so the text must contain no braces or
            // Format throws a FormatException. The dates are concatenated in instead.
            string query = String.Format(@"SET DATEFORMAT ymd 
            SELECT z.name, COUNT(DISTINCT idEmployee) as total
                FROM Moviments m, Zones z
                WHERE m.deletedAt IS NULL AND z.deletedAt IS NULL
                AND m.idZones = z.idZones
                AND m.date BETWEEN '" + Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss") + "' AND '" + Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss") + @"'
                AND (m.movimentType = '47dbbf47-5a16-4c7b-85eb-f85f88e83cce' OR m.movimentType = 'e1129b5a-e175-4e50-8a4c-01a4f89d5a53' OR m.movimentType = 'efbee471-0088-4938-b963-2d3ef7b63a55')
                GROUP BY z.name ");
            // Unlike the other readers, this one goes through GetFromDB and takes the first table
            // itself. It returns null when the data set is null or has no tables, so callers must
            // check for null.
            DataSet ds = GetFromDB(query);
            if (ds != null && ds.Tables.Count > 0)
            {
                return ds.Tables[0];
            }
            return null;
        }

        /// <summary>
        /// Returns, for each device, its newest CountPeople row with typeregister 0 since midnight
        /// today. ROW_NUMBER restarts at 1 for each idDevices, newest registerDate first, and only
        /// rn = 1 is kept. A device with rows at 08:00 and 09:30 yields the 09:30 row, and a device
        /// with nothing today yields no row. The extra rn column is part of the result.
        /// </summary>
        public DataTable GetLastCountPeopleRegisterByDevices()
        {
            return GetFromDBDataTable(String.Format(@"WITH cte AS
            (
               SELECT *,
                     ROW_NUMBER() OVER (PARTITION BY idDevices ORDER BY registerDate DESC) AS rn
               FROM CountPeople 
               WHERE deletedAt IS NULL AND typeregister = 0 AND registerDate >= '{0}'
            )
            SELECT *
            FROM cte
            WHERE rn = 1 ", Conversions.DateTimeToString(DateTime.Now.Date, "yyyy-MM-dd HH:mm:ss")));
        }

        /// <summary>
        /// Works like the parameterless overload but is limited to the listed devices.
        /// listIdDevices is inserted into IN ({0}) as given, so it must be a non-empty,
        /// comma-separated list of quoted ids.
        /// </summary>
        public DataTable GetLastCountPeopleRegisterByDevices(string listIdDevices)
        {
            return GetFromDBDataTable(String.Format(@"WITH cte AS
            (
               SELECT *,
                     ROW_NUMBER() OVER (PARTITION BY idDevices ORDER BY registerDate DESC) AS rn
               FROM CountPeople 
               WHERE deletedAt IS NULL AND typeregister = 0 AND idDevices in ({0}) AND registerDate >= '{1}'
            )
            SELECT *
            FROM cte
            WHERE rn = 1 ", listIdDevices, Conversions.DateTimeToString(DateTime.Now.Date, "yyyy-MM-dd HH:mm:ss")));
        }

        /// <summary>
        /// Returns every live access zone in no defined order, since there is no ORDER BY.
        /// </summary>
        public DataTable GetAllAcessZones()
        {
            return GetFromDBDataTable("SET DATEFORMAT ymd SELECT * FROM AccessZones WHERE deletedAt IS NULL");
        }
        #endregion

        #region AlertsEmail
        /// <summary>
        /// Lists alert e-mails that were actually sent (dateSend not null) within the inclusive
        /// range. It follows AlertsEmail to EmployeesAlerts to Employees to add the employee number
        /// and name. There is no empty-list guard as in the reservation query: listIdEmployees goes
        /// straight into IN (...), so it must hold at least one quoted id. Rows are ordered by
        /// employee number, then by send time.
        /// </summary>
        public DataTable GetEmailsSentByEmployeesAndDate(string listIdEmployees, DateTime startDate, DateTime endDate)
        {
            return GetFromDBDataTable(@"SET DATEFORMAT ymd 
            SELECT ae.emailsToSend, ae.bodyToSend, ae.subjecToSend, ae.dateSend, e.number, e.name
            FROM AlertsEmail ae, EmployeesAlerts ea, Employees e
            WHERE ae.deletedAt IS NULL AND ae.dateSend IS NOT NULL
            AND ae.idEmployeesAlerts = ea.idEmployeesAlerts AND ea.idEmployees = e.idEmployees
            AND e.idEmployees in (" + listIdEmployees + ") AND ae.dateSend BETWEEN '" + Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss") + "' AND '" + Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss") + @"' 
            ORDER BY e.number, ae.dateSend ");
        }
        #endregion

        #region MaterialRequestOptions
        /// <summary>
        /// With the defaults this returns all live options, enabled or not. A list restricts the
        /// result to those ids, and all = false keeps only enable = '1'. Both filters can apply
        /// together: "'x','y'" with all = false appends " AND id in ('x','y')  AND enable = '1' ".
        /// Results are sorted by name.
        /// </summary>
        public DataTable GetAllMaterialRequestOptions(string listIdMaterialRequestOptions = "", bool all = true)
        {
            string filter = string.IsNullOrEmpty(listIdMaterialRequestOptions) ? "" : " AND id in (" + listIdMaterialRequestOptions + ") ";
            filter += all ? "" : " AND enable = '1' ";

            string query = @"SET DATEFORMAT ymd 
            SELECT *
            FROM MaterialRequestOptions
            WHERE deletedAt IS NULL " + filter + @"
            ORDER BY name ";
            return GetFromDBDataTable(query);
        }

        /// <summary>
        /// Returns the live option with this id, or an empty table when the id is soft-deleted or
        /// unknown.
        /// </summary>
        public DataTable GetMaterialRequestOptions(string id)
        {
            string query = @"SET DATEFORMAT ymd 
            SELECT *
            FROM MaterialRequestOptions
            WHERE deletedAt IS NULL AND id = '" + id + "'";
            return GetFromDBDataTable(query);
        }

        /// <summary>
        /// Inserts a new option with a fresh GUID id and the current time. The name goes through
        /// EscapeSqlLiteral, and enable goes through Conversions.BoolToInt before being quoted.
        /// </summary>
        public int AddMaterialRequestOptions(string name, bool enable)
        {
            string query = String.Format("SET DATEFORMAT ymd INSERT INTO MaterialRequestOptions (id, name, enable, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}') ", Guid.NewGuid(), EscapeSqlLiteral(name), Conversions.BoolToInt(enable), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            return ExecuteScalar(query);
        }

        /// <summary>
        /// Overwrites name and enable together and stamps updatedAt. The WHERE clause has no
        /// deletedAt condition, so it also changes a soft-deleted option.
        /// </summary>
        public int UpdateMaterialRequestOptions(string id, string name, bool enable)
        {
            string query = String.Format("SET DATEFORMAT ymd UPDATE MaterialRequestOptions SET name = '{0}', enable = '{1}', updatedAt = '{2}' WHERE id = '{3}'", EscapeSqlLiteral(name), Conversions.BoolToInt(enable), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), id);
            return ExecuteScalar(query);
        }

        /// <summary>
        /// Soft delete; the deletedAt IS NULL condition keeps the first deletion time if the method
        /// is called twice.
        /// </summary>
        public int DeleteMaterialRequestOptions(string id)
        {
            string query = "SET DATEFORMAT ymd UPDATE MaterialRequestOptions SET deletedAt = '" + Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "' WHERE deletedAt IS NULL AND id = '" + id + "'";
            return ExecuteScalar(query);
        }
        #endregion

        #region HoursPackageReasonsConfigurations
        /// <summary>
        /// Combines two sets with UNION. The first joins each live configuration to its live reason
        /// to get the name, skipping rows whose idReasons is Guid.Empty. The second returns live
        /// configurations whose idReasons is Guid.Empty under a fixed label. Both branches must
        /// keep the same column list, UNION also drops exact duplicate rows, and ORDER BY name
        /// sorts the combined result.
        /// </summary>
        public DataTable GetAllHoursPackageReasonsConfigurations()
        {
            // Guid.Empty fills both {0} and {1}, so the exclusion in the first branch and the
            // match in the second use the same id, and no configuration appears in both branches.
            string query = string.Format(@"SET DATEFORMAT ymd 
            SELECT h.*, r.name
            FROM HoursPackageReasonsConfigurations h, Reasons r 
            WHERE h.deletedAt IS NULL AND r.deletedAt IS NULL   
            AND h.idReasons = r.idReasons AND h.idReasons <> '{0}'

            UNION

            SELECT h.*, 'Férias (Sistema)' as name
            FROM HoursPackageReasonsConfigurations h
            WHERE h.deletedAt IS NULL  
            AND h.idReasons = '{1}'

            ORDER BY name ", Guid.Empty, Guid.Empty);
            return GetFromDBDataTable(query);
        }


        /// <summary>
        /// Adds a minute allowance for one reason with a fresh GUID id and the current time.
        /// Nothing here checks for an existing live configuration of the same reason, so two calls
        /// give two rows.
        /// </summary>
        public int AddHoursPackageReasonsConfigurations(string idReasons, int numberMinutes)
        {
            string query = String.Format("SET DATEFORMAT ymd INSERT INTO HoursPackageReasonsConfigurations (id, idReasons, numberMinutes, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}') ", Guid.NewGuid(), idReasons, numberMinutes, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            return ExecuteScalar(query);
        }

        /// <summary>
        /// Changes only numberMinutes and updatedAt. The reason a configuration belongs to cannot
        /// be changed here, so moving it to another reason takes a delete and an add.
        /// </summary>
        public int UpdateHoursPackageReasonsConfigurations(string id, int numberMinutes)
        {
            string query = String.Format("SET DATEFORMAT ymd UPDATE HoursPackageReasonsConfigurations SET numberMinutes = '{0}', updatedAt = '{1}' WHERE id = '{2}'", numberMinutes, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), id);
            return ExecuteScalar(query);
        }

        /// <summary>
        /// Soft delete keyed by the configuration id; an already deleted row keeps its first
        /// deletedAt.
        /// </summary>
        public int DeleteHoursPackageReasonsConfigurations(string id)
        {
            string query = "SET DATEFORMAT ymd UPDATE HoursPackageReasonsConfigurations SET deletedAt = '" + Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "' WHERE deletedAt IS NULL AND id = '" + id + "'";
            return ExecuteScalar(query);
        }
        #endregion

        #region Reasons
        /// <summary>
        /// Rewrites all four text fields at once, so callers must pass the current values for any
        /// field they don't mean to change. updatedAt gets the current time.
        /// </summary>
        public int UpdateReasonsCode(string idReasons, string name, string description, string code, string abbreviation)
        {
            string query = "SET DATEFORMAT ymd UPDATE [Reasons] SET name = '" + EscapeSqlLiteral(name) + "', description = '" + EscapeSqlLiteral(description) + "', code = '" + EscapeSqlLiteral(code) + "', abbreviation = '" + EscapeSqlLiteral(abbreviation) + "', updatedAt = '" + Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "' WHERE idReasons = '" + idReasons + "'";
            return ExecuteScalar(query);
        }

        /// <summary>
        /// Returns all live reasons sorted by Name.
        /// </summary>
        public DataTable GetAllReasons()
        {
            string query = "SET DATEFORMAT ymd SELECT * FROM Reasons WHERE deletedAt IS NULL ORDER BY Name";
            return GetFromDBDataTable(query);
        }

        public int DeleteReason(string idReasons)
        {
            string query = String.Format("SET DATEFORMAT ymd UPDATE Reasons SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idReasons = '{0}'", idReasons, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            // The result of ExecuteScalar is discarded and 0 is returned whatever happened, so
            // callers cannot tell from the return value whether a row changed.
            ExecuteScalar(query);
            return 0;
        }

        /// <summary>
        /// Backup script template. {0} is the disk path and appears twice: once as the BACKUP
        /// target and once in RESTORE VERIFYONLY. Between them the script reads the position of the
        /// newest backup set from msdb..backupset and raises a severity 16 error if none is found.
        /// Verification then checks that file position.
        /// </summary>
        private static readonly string SQL_BACKUP_DATABASE = "SET DATEFORMAT ymd BACKUP DATABASE timeDB TO  DISK = N'{0}' WITH NOFORMAT, NOINIT,  NAME = N'timetrack-Full Database Backup', SKIP, NOREWIND, NOUNLOAD,  STATS = 10 GO declare @backupSetId as int select @backupSetId = position from msdb..backupset where database_name=N'timetrack' and backup_set_id=(select max(backup_set_id) from msdb..backupset where database_name=N'timetrack' ) if @backupSetId is null begin raiserror(N'Verify failed. Backup information for database ''timeytrack'' not found.', 16, 1) end RESTORE VERIFYONLY FROM DISK = N'{0}' WITH  FILE = @backupSetId,  NOUNLOAD,  NOREWIND GO";

        /// <summary>
        /// Insert templates put the new row id in {0}, and the quoted values follow the column list
        /// in order. For BreakType, {3} is defaultDuration and {4} is createdAt.
        /// </summary>
        private static readonly string SQL_INSERT_BreakType = "SET DATEFORMAT ymd INSERT INTO [BreakType] (idBreakType, name, description, defaultDuration, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}', '{4}')";
        private static readonly string SQL_INSERT_City = "SET DATEFORMAT ymd INSERT INTO [City] (idCity, name, createdAt) VALUES ('{0}', '{1}', '{2}')";
        private static readonly string SQL_INSERT_Country = "SET DATEFORMAT ymd INSERT INTO [Country] (idCountry, name, createdAt) VALUES ('{0}', '{1}', '{2}')";
        /// <summary>
        /// Department: {1} is idFather, {4} is createdAt, and code {5} and css {6} come after it.
        /// </summary>
        private static readonly string SQL_INSERT_Department = "SET DATEFORMAT ymd INSERT INTO [Department] (idDepartment, idFather, name, description, createdAt, code, css) VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}') ";
        /// <summary>
        /// system is a placeholder here ({3}), while the Roles insert writes 0 for system directly.
        /// </summary>
        private static readonly string SQL_INSERT_FunctionsRoles = "SET DATEFORMAT ymd INSERT INTO [FunctionsRoles] (idFunctionsRoles, idFunctions, idRoles, system, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}', '{4}');";
        private static readonly string SQL_INSERT_Nationality = "SET DATEFORMAT ymd INSERT INTO [Nationality] (idNationality, name, createdAt) VALUES ('{0}', '{1}', '{2}')";
        /// <summary>
        /// system is fixed at 0, so {3} is createdAt and {4} to {6} are timeRole, accessRole and
        /// onlyIsData.
        /// </summary>
        private static readonly string SQL_INSERT_Roles = "SET DATEFORMAT ymd INSERT INTO [Roles] (idRoles, name, description, system, createdAt, timeRole, accessRole, onlyIsData) VALUES ('{0}', '{1}', '{2}', 0, '{3}', '{4}', '{5}', '{6}')";
        private static readonly string SQL_INSERT_UsersRoles = "SET DATEFORMAT ymd INSERT INTO [UsersRoles] (idUsersRoles, idUsers, idRoles, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}');";
        /// <summary>
        /// Unlike most templates, this one has no SET DATEFORMAT prefix and ends with a semicolon.
        /// </summary>
        private static readonly string SQL_INSERT_UsersFunctions = " INSERT INTO [UsersFunctions] (idUsersFunctions, [idUsers],[idFunctions], createdAt) VALUES ('{0}', '{1}', '{2}', '{3}'); ";
        private static readonly string SQL_INSERT_AcademicDegree = "SET DATEFORMAT ymd INSERT INTO [AcademicDegree] (idAcademicDegree, name, description, createdAt) VALUES ('{0}', '{1}', '{2}', '{3}');";
        private static readonly string SQL_INSERT_Contracts = "SET DATEFORMAT ymd INSERT INTO [Contracts] (idContract, name, createdAt) VALUES ('{0}', '{1}', '{2}');";
        /// <summary>
        /// code is {3}, placed after createdAt in {2}.
        /// </summary>
        private static readonly string SQL_INSERT_CareerFunctions = "SET DATEFORMAT ymd INSERT INTO [CareerFunction] (idCareerFunction, name, createdAt, code) VALUES ('{0}', '{1}', '{2}','{3}');";
        private static readonly string SQL_INSERT_OperationalRequirements = "SET DATEFORMAT ymd INSERT INTO [OperationalRequirements] (idOperationalRequirements, name, createdAt) VALUES ('{0}', '{1}', '{2}');";
        private static readonly string SQL_INSERT_TaskManagementProfile = "SET DATEFORMAT ymd INSERT INTO [TaskManagementProfile] (idTaskManagementProfile, name, createdAt) VALUES ('{0}', '{1}', '{2}');";


        //UPDATE
        private static readonly string SQL_UPDATE_BreakType = "SET DATEFORMAT ymd UPDATE [BreakType] SET name = '{0}', description = '{1}', defaultDuration = '{2}', updatedAt = '{4}' WHERE idBreakType = '{3}'";
        /// <summary>
        /// Update templates put the new values first and number the id and updatedAt after them.
        /// City uses {0} name, {1} id and {2} updatedAt, while BreakType above uses {3} for the id
        /// and {4} for updatedAt.
        /// </summary>
        private static readonly string SQL_UPDATE_City = "SET DATEFORMAT ymd UPDATE [City] SET name = '{0}', updatedAt = '{2}' WHERE idCity = '{1}'";
        private static readonly string SQL_UPDATE_Country = "SET DATEFORMAT ymd UPDATE [Country] SET name = '{0}', updatedAt = '{2}' WHERE idCountry = '{1}'";
        /// <summary>
        /// Placeholders are {0} idFather, {1} name, {2} description, {3} id, {4} updatedAt, {5}
        /// code and {6} css. The id sits in the middle, so the arguments do not follow column
        /// order.
        /// </summary>
        private static readonly string SQL_UPDATE_Department = "SET DATEFORMAT ymd UPDATE [Department] SET idFather = '{0}', name = '{1}', description = '{2}', updatedAt = '{4}', code = '{5}', css = '{6}' WHERE idDepartment = '{3}'";
        /// <summary>
        /// Renames only, leaving idFather, code and css untouched.
        /// </summary>
        private static readonly string SQL_UPDATE_Department_Name = "SET DATEFORMAT ymd UPDATE [Department] SET name = '{0}', updatedAt = '{2}' WHERE idDepartment = '{1}'";
        private static readonly string SQL_UPDATE_Nationality = "SET DATEFORMAT ymd UPDATE [Nationality] SET name = '{0}', updatedAt = '{2}' WHERE idNationality = '{1}'";
        /// <summary>
        /// The match uses LIKE, so % or _ in {1} act as wildcards and one call can update several
        /// parameters.
        /// </summary>
        private static readonly string SQL_UPDATE_ParametersByName = "SET DATEFORMAT ymd UPDATE [Parameters] SET value = '{0}', updatedAt = '{2}' WHERE name like '{1}'";
        /// <summary>
        /// {2} is the role id, {3} is updatedAt, and the three role flags follow in {4} to {6}.
        /// </summary>
        private static readonly string SQL_UPDATE_Roles = "SET DATEFORMAT ymd UPDATE [Roles] SET name = '{0}', description = '{1}', updatedAt = '{3}', timeRole = '{4}', accessRole = '{5}', onlyIsData = '{6}' WHERE idRoles = '{2}'";
        /// <summary>
        /// Any password set through this template also clears changePasswordNextLogin.
        /// </summary>
        private static readonly string SQL_UPDATE_UsersPass = "SET DATEFORMAT ymd UPDATE [Users] SET password = '{0}', updatedAt = '{2}', changePasswordNextLogin = 0  WHERE idUsers = '{1}'";
        /// <summary>
        /// {2} is the id and {3} is updatedAt.
        /// </summary>
        private static readonly string SQL_UPDATE_AcademicDegree = "SET DATEFORMAT ymd UPDATE [AcademicDegree] SET name = '{0}', description = '{1}', updatedAt = '{3}' WHERE idAcademicDegree = '{2}'";
        private static readonly string SQL_UPDATE_Contracts = "SET DATEFORMAT ymd UPDATE [Contracts] SET name = '{0}', updatedAt = '{2}' WHERE idContract = '{1}'";
        private static readonly string SQL_UPDATE_CareerFunctions = "SET DATEFORMAT ymd UPDATE [CareerFunction] SET name = '{0}', updatedAt = '{2}' WHERE idCareerFunction = '{1}'";
        private static readonly string SQL_UPDATE_OperationalRequirements = "SET DATEFORMAT ymd UPDATE [OperationalRequirements] SET name = '{0}', updatedAt = '{2}' WHERE idOperationalRequirements = '{1}'";
        private static readonly string SQL_UPDATE_TaskManagementProfile = "SET DATEFORMAT ymd UPDATE [TaskManagementProfile] SET name = '{0}', updatedAt = '{2}' WHERE idTaskManagementProfile = '{1}'";

        //DEL
        private static readonly string SQL_DEL_BreakType = "SET DATEFORMAT ymd UPDATE Breaktype SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idBreakType = '{0}'";
        /// <summary>
        /// Delete templates take {0} as the id and {1} as the timestamp. Each is a soft delete that
        /// leaves already deleted rows untouched.
        /// </summary>
        private static readonly string SQL_DEL_City = "SET DATEFORMAT ymd UPDATE City SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idCity = '{0}'";
        private static readonly string SQL_DEL_Country = "SET DATEFORMAT ymd UPDATE Country SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idCountry = '{0}'";
        private static readonly string SQL_DEL_Department = "SET DATEFORMAT ymd UPDATE Department SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idDepartment = '{0}'";
        private static readonly string SQL_DEL_Holidays = "SET DATEFORMAT ymd UPDATE Holidays SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idHolidays = '{0}'";
        private static readonly string SQL_DEL_Nationality = "SET DATEFORMAT ymd UPDATE Nationality SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idNationality = '{0}'";
        private static readonly string SQL_DEL_Contracts = "SET DATEFORMAT ymd UPDATE Contracts SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idContract = '{0}'";
        private static readonly string SQL_DEL_CareerFunctions = "SET DATEFORMAT ymd UPDATE CareerFunction SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idCareerFunction = '{0}'";
        private static readonly string SQL_DEL_OperationalRequirements = "SET DATEFORMAT ymd UPDATE OperationalRequirements SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idOperationalRequirements = '{0}'";
        private static readonly string SQL_DEL_TaskManagementProfile = "SET DATEFORMAT ymd UPDATE TaskManagementProfile SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idTaskManagementProfile = '{0}'";
        private static readonly string SQL_DEL_Roles = "SET DATEFORMAT ymd UPDATE Roles SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idRoles = '{0}'";
        private static readonly string SQL_DEL_Users = "SET DATEFORMAT ymd UPDATE Users SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idUsers = '{0}'";
        /// <summary>
        /// Keyed by idUsers rather than by the link id, so one call removes every live role link of
        /// that user. The UsersFunctions template below works the same way.
        /// </summary>
        private static readonly string SQL_DEL_UsersRoles = "SET DATEFORMAT ymd UPDATE UsersRoles SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idUsers = '{0}'";
        private static readonly string SQL_DEL_UsersFunctions = "SET DATEFORMAT ymd UPDATE UsersFunctions SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idUsers = '{0}'";
        private static readonly string SQL_DEL_AcademicDegree = "SET DATEFORMAT ymd UPDATE AcademicDegree SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idAcademicDegree = '{0}'";

        //GET
        private static readonly string SQL_GET_User_IdEmployee = "SET DATEFORMAT ymd SELECT idEmployees FROM Users WHERE deletedAt IS NULL AND idUsers = '{0}'";
        /// <summary>
        /// Lists the functions linked to role {0} whose name contains "Mobile" anywhere, together
        /// with the link id.
        /// </summary>
        private static readonly string SQL_GET_ROLES_FunctionsMobile = "SET DATEFORMAT ymd SELECT fr.idFunctionsRoles, f.idFunctions, f.name, f.description FROM FunctionsRoles as fr, Functions as f WHERE fr.deletedAt IS NULL AND f.deletedAt IS NULL AND fr.idFunctions = f.idFunctions AND f.name LIKE '%Mobile%' AND fr.idRoles = '{0}';";

        //DASHBOARD_STATISTICS
        private static readonly string SQL_GET_Statistics_From_Date = "SET DATEFORMAT ymd SELECT [idStatistics], [date], [employeesIn], [employeesLate], [employeesLateOut], [employeesOnBreak], [employeesFault], [employeesVacation], [employeesAbsences], [employeesExtraHours], [connectedDevices], employeesOthers FROM [Statistics] WHERE deletedAt IS NULL AND date BETWEEN '{0}' AND '{1}' ORDER BY date DESC";

        //USERSFUNCTIONS
        private static readonly string SQL_GET_USER_FUNCTIONS = "SET DATEFORMAT ymd SELECT f.idFunctions, f.name, f.description, idUsersFunctions FROM Functions as f, UsersFunctions as uf WHERE f.deletedAt IS NULL AND uf.deletedAt IS NULL AND uf.idFunctions = f.idFunctions AND uf.idUsers = '{0}'";

        //PRIVILEGE PERSONJOURNEY
        private static readonly string SQL_GET_Profile_WorkType = "SET DATEFORMAT ymd SELECT workType FROM Profile WHERE deletedAt IS NULL AND idProfile = '{0}'";

        //Parameters
        private static readonly string SQL_RESET_Parameters = "SET DATEFORMAT ymd UPDATE [Parameters] SET  value = (SELECT defaultValue FROM [Parameters] WHERE idParameters = '{0}'), updatedAt = '{1}' WHERE idParameters = '{0}'";

        //User
        private static readonly string SQL_INSERT_Users = "SET DATEFORMAT ymd INSERT INTO [Users] (idUsers, name, email, username, password, active, phone, idEmployees, createdAt, usernameAD, automaticApproval, changePasswordNextLogin, adminApproval) VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}', '{9}', '{10}', '{11}', '{12}')";
        #endregion
    }
}

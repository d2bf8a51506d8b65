/*
 * Gives callers one facade over the per-area data classes, all built in the constructor on the
 * same SQL connection string. Most public methods forward their arguments unchanged and, when the
 * data class returns a DataSet, unwrap its first table. A few methods hold their own logic.
 * CheckDatabaseVersion creates or upgrades the schema by chaining AuxTables script sets and then
 * stamps the version. GetNumberOfUsersCloud walks every cloud account and sums the employee
 * counts. The picture methods move employee images between byte arrays, files under
 * PicturesLocation and database rows, and every file name passes through ResolvePicturePath before
 * a file is touched.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Data;
using track.infrastructure.logging;
using track.domain.Enums;
using track.domain.Helpers;

namespace DataLayer
{
    /// <summary>
    /// A facade that holds one data-access object per area, all bound to the same database
    /// connection string.
    /// </summary>
    public partial class DataLayer
    {
        /// <summary>
        /// Root folder for employee pictures, fixed at construction. The two save methods create it
        /// when it is missing. The read methods never create it and return null when the file
        /// cannot be found.
        /// </summary>
        private readonly string PicturesLocation;
        /// <summary>
        /// Employee data access. It backs the employee, absence, vacation, biometric, picture-row,
        /// contingent and hierarchy calls further down.
        /// </summary>
        private readonly Employees dbEmployees;
        private readonly Payroll dbPayroll;
        /// <summary>
        /// Besides many small tables, this object holds the schema work used by
        /// CheckDatabaseVersion: existence check, creation, numbered script sets and the stored
        /// version stamp.
        /// </summary>
        private readonly AuxTables dbAuxTables;
        private readonly Schedules dbSchedules;
        private readonly scalesServices dbScalesServices;
        private readonly Devices dbDevices;
        /// <summary>
        /// Movement data access, used by every moviment read, insert and update in this class.
        /// </summary>
        private readonly Moviments dbMoviments;
        /// <summary>
        /// Hours-package data access. It serves the balance, package, manual-adjustment and
        /// compensatory-break calls.
        /// </summary>
        private readonly HoursPackageRealTime dbHoursPackage;
        private readonly Constructions dbConstructions;
        private readonly CostCenter dbCostCenter;
        private readonly Alarm dbAlarm;
        private readonly Skills dbSkills;
        private readonly WorkFunctions dbWorkFunctions;
        private readonly Users dbUsers;
        /// <summary>
        /// Warnings data access, used only by the two document-warning updates.
        /// </summary>
        private readonly Warnings dbWarnings;
        private readonly TaskManagement dbTaskManagement;
        /// <summary>
        /// Alerts data access for the email, SMS, mailbox and alert-definition calls.
        /// </summary>
        private readonly Alerts dbAlerts;

        /// <summary>
        /// Read-only after construction, so it always matches the string every data object was
        /// built with.
        /// </summary>
        public string ConnectionString { get; }
        /// <summary>
        /// Read only to build the log-line prefix in CheckDatabaseVersion, and only when UseCloud
        /// is set.
        /// </summary>
        private string ClientId { get; }
        /// <summary>
        /// Has a public setter, and GetNumberOfUsersCloud reads it on every call, so a new value
        /// applies from the next count. Only the exact empty string selects the app-setting branch
        /// there; a null value goes to the first branch.
        /// </summary>
        public string CloudConnectionString { get; set; }
        /// <summary>
        /// The setter is private and the constructor is the only writer, so whether log lines get
        /// the tenant prefix is fixed for the life of the instance.
        /// </summary>
        private bool UseCloud { get; set; }

        /// <summary>
        /// All data classes are built from the same ConnectionString. Changing ConnectionString
        /// later would not reach them, because they each receive the value here.
        /// </summary>
        public DataLayer(string clientId, string picturesLocations, string sqlConnectionString, bool useCloud, string cloudConnectionString)
        {
            // The arguments are stored without validation. Problems with a path or connection
            // string show up only when a method first uses them.
            PicturesLocation = picturesLocations;
            ClientId = clientId;
            ConnectionString = sqlConnectionString;
            UseCloud = useCloud;
            CloudConnectionString = cloudConnectionString;
            // Each data object gets the string as a plain argument, and none is passed another
            // object. The order of these constructions therefore carries no dependency.
            dbEmployees = new Employees(ConnectionString);
            dbPayroll = new Payroll(ConnectionString);
            dbConstructions = new Constructions(ConnectionString);
            dbAuxTables = new AuxTables(ConnectionString);
            dbSchedules = new Schedules(ConnectionString);
            dbScalesServices = new scalesServices(ConnectionString);
            dbDevices = new Devices(ConnectionString);
            dbMoviments = new Moviments(ConnectionString);
            dbHoursPackage = new HoursPackageRealTime(ConnectionString);
            dbCostCenter = new CostCenter(ConnectionString);
            dbAlarm = new Alarm(ConnectionString);
            dbSkills = new Skills(ConnectionString);
            dbWorkFunctions = new WorkFunctions(ConnectionString);
            dbUsers = new Users(ConnectionString);
            dbWarnings = new Warnings(ConnectionString);
            dbTaskManagement = new TaskManagement(ConnectionString);
            dbAlerts = new Alerts(ConnectionString);
        }

        /// <summary>
        /// Creates the database when it is missing, or upgrades it when the stored version is older
        /// than appVersion. Every exception is logged and swallowed, so callers never see a failure
        /// here.
        /// </summary>
        public void CheckDatabaseVersion(string path, string language, string appVersion)
        {
            // A single outer try covers every step. A failure after CreateDatabase or any script
            // set stops the chain at that point, and the failure is only logged.
            try { 
                // In cloud mode each log line is prefixed with ClientId, so entries from different
                // tenants can be told apart.
                AppLog.Log.Info((UseCloud ? ClientId : "") + " CheckDatabaseVersion ");
                // This result picks one of two paths: upgrade an existing database, or build a new
                // one from script sets.
                var databaseExists = dbAuxTables.CheckDatabaseExists();
                AppLog.Log.Info((UseCloud ? ClientId : "") + " databaseExists: " + databaseExists);
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " currentVerion: " + appVersion);
                if (databaseExists)
                {
                    // The stored value is first tested against the placeholder and empty cases.
                    // Only otherwise is it parsed as a number.
                    var databaseVersion = dbAuxTables.GetDatabaseVersion();
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " databaseVersion: " + databaseVersion);
                        var needToUpdate = false;
                        // The literal placeholder or an empty version means the schema was never
                        // stamped, so the upgrade is forced without comparing numbers.
                        if (databaseVersion == "VERSION_NUMBER" || databaseVersion == "")
                        {
                            needToUpdate = true;
                        }
                        else if (appVersion != "-1")
                        {
                            // Reached only when the stored version is a real value and appVersion
                            // is not "-1". When appVersion is "-1", the numeric comparison is
                            // skipped and needToUpdate stays false, so only an unstamped database
                            // is upgraded.
                            try
                            {
                                // The version must have at least three dot-separated numeric
                                // parts. A shorter or non-numeric string throws, and the inner
                                // catch logs it and leaves needToUpdate false, so no upgrade runs.
                                string[] currentVersion = appVersion.Split('.');
                                // Each part gets its own weight: major times 10,000,000, minor
                                // times 10,000, patch as is. For example, "2.15.3" gives
                                // 20,150,003. The sum is computed in Int32 and widened only
                                // afterwards, so a major of 215 or more overflows before it
                                // reaches the long.
                                long currentVersionNumber = Int32.Parse(currentVersion[0]) * 10000000 + Int32.Parse(currentVersion[1]) * 10000 + Int32.Parse(currentVersion[2]);

                                // The stored version goes through the same split and weighting.
                                // Parts after the third are ignored on both sides. For example, a
                                // stored "2.14.9" gives 20,140,009, which is less than the
                                // 20,150,003 from app "2.15.3", so the upgrade runs.
                                string[] databaseVersionNumber = databaseVersion.ToString().Split('.');
                                // The weights leave no room for large parts. A patch of 10,000 or
                                // more spills into the minor's weight, so "1.0.10000" and "1.1.0"
                                // both give 10,010,000 and compare as equal.
                                long databaseVersionNumberLong = Int32.Parse(databaseVersionNumber[0]) * 10000000 + Int32.Parse(databaseVersionNumber[1]) * 10000 + Int32.Parse(databaseVersionNumber[2]);

                                // The upgrade runs only when the app is strictly newer. An equal
                                // or older application leaves the schema alone.
                                if (currentVersionNumber > databaseVersionNumberLong)
                                {
                                    needToUpdate = true;
                                }
                            }catch(Exception ex)
                            {
                                // Only the exception is logged, without the ClientId prefix. In
                                // cloud mode this entry cannot be matched to a tenant by its
                                // prefix.
                                AppLog.Log.Error(ex.Message, ex);
                            }
                        }                    
                    // needToUpdate can be true here only for an unstamped database or for a
                    // strictly newer application version.
                    if (needToUpdate)
                    {
                        AppLog.Log.Info((UseCloud ? ClientId : "") + " needToUpdate");
                        // Script set 5 and the version stamp run only if set 3 returns a
                        // non-negative result. The result of set 5 is not checked before the stamp
                        // is written.
                        if (dbAuxTables.RunScripts(3, path, language) >= 0)
                        {
                            dbAuxTables.RunScripts(5, path, language);
                            // This success line is written once set 5 returns, whatever value set
                            // 5 returned.
                            AppLog.Log.Debug((UseCloud ? ClientId : "") + " success run update script");
                            //como não está implementada a funcionalidade de atualizar a base de dados após uma versão. Irá atualizar o número de versão para a nova versão
                            dbAuxTables.UpdateDatabaseVersion(appVersion); ;
                        }
                    }
                }
                else
                {
                    // On a fresh install the steps are chained: create the database, then script
                    // sets 0, 1 and 2 in order. Each step runs only if the one before returned a
                    // non-negative result. The version is stamped only after set 2 succeeds and
                    // set 4 has run, so a failure midway leaves the database unstamped.
                    if (dbAuxTables.CreateDatabase() >= 0)
                    {
                        // A non-negative result from CreateDatabase is the only signal of success.
                        // A negative value skips every script and writes no log line.
                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " success CreateDatabase");
                        // The nesting fixes the order 0, 1, 2. A negative result at any step
                        // leaves the later sets unrun, and no error is logged for it.
                        if (dbAuxTables.RunScripts(0, path, language) >= 0)
                        {
                            AppLog.Log.Debug((UseCloud ? ClientId : "") + " success create tables");
                            if (dbAuxTables.RunScripts(1, path, language) >= 0)
                            {
                                AppLog.Log.Debug((UseCloud ? ClientId : "") + " success insert data");                               
                                if (dbAuxTables.RunScripts(2, path, language) >= 0)
                                {
                                    // The result of set 4 is ignored, and the steps below run
                                    // whatever it returns.
                                    dbAuxTables.RunScripts(4, path, language);
                                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " success insert country data");
                                    // appVersion is stored exactly as given, with no format check,
                                    // so the next call compares against this same text.
                                    dbAuxTables.UpdateDatabaseVersion(appVersion);
                                }
                            }
                        }
                    }
                }
            }catch(Exception ex)
            {
                // The message is empty and carries no tenant prefix, so only the exception text
                // identifies the failure.
                AppLog.Log.Error("", ex);
            }
        }

        /// <summary>
        /// The flag is passed on to every data class held here, so any new data field must be added
        /// to this list as well.
        /// </summary>
        public void SetSendToCloud(bool sendToCloud)
        {
            // The calls are independent and can run in any order. Nothing here catches exceptions,
            // so if one call throws, the objects after it keep their previous flag.
            dbEmployees.SetSendToCloud(sendToCloud);
            dbPayroll.SetSendToCloud(sendToCloud);
            dbConstructions.SetSendToCloud(sendToCloud);
            dbAuxTables.SetSendToCloud(sendToCloud);
            dbSchedules.SetSendToCloud(sendToCloud);
            dbScalesServices.SetSendToCloud(sendToCloud);
            dbDevices.SetSendToCloud(sendToCloud);
            dbMoviments.SetSendToCloud(sendToCloud);
            dbHoursPackage.SetSendToCloud(sendToCloud);
            dbCostCenter.SetSendToCloud(sendToCloud);
            dbAlarm.SetSendToCloud(sendToCloud);
            dbSkills.SetSendToCloud(sendToCloud);
            dbWorkFunctions.SetSendToCloud(sendToCloud);
            dbUsers.SetSendToCloud(sendToCloud);
            dbWarnings.SetSendToCloud(sendToCloud);
            dbTaskManagement.SetSendToCloud(sendToCloud);
            dbAlerts.SetSendToCloud(sendToCloud);
        }

        /// <summary>
        /// Adds up the employees with a non-zero number across every active, unexpired cloud
        /// account database. Any failure is logged, and the total gathered so far is returned,
        /// which is 0 if the failure came before the first count.
        /// </summary>
        public int GetNumberOfUsersCloud()
        {
            // Running total across accounts, added in row order. For example, accounts holding 12
            // and 30 counted employees give 42.
            int numberOfUsersCloud = 0;
            // Used only by the app-setting branch. The other branch opens its connections in using
            // blocks instead.
            System.Data.SqlClient.SqlConnection connCloud = null;
            // The expiry cut-off is the current time formatted as "yyyy-MM-dd HH:mm:ss" and placed
            // directly into the SQL text.
            string strcommand = "SELECT * FROM Accounts WHERE AccountType_id = 'TIMETRACK_CLOUD' AND state > 0 AND ExpirationDate >= '" + Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", true) + "'";
            // When CloudConnectionString is empty, the accounts list is read from the
            // CloudDbConnSQLServer app setting instead.
            if (CloudConnectionString != "")
            {
                // One try spans the account query and the whole loop. A failure on any account
                // stops the remaining accounts from being counted.
                try {
                    DataSet data;
                    // This branch hands the connection to SqlHelper without opening it. The
                    // app-setting branch opens its connection explicitly first.
                    using (var connection = new System.Data.SqlClient.SqlConnection(CloudConnectionString))
                    {
                        data = Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteDataset(connection, CommandType.Text, strcommand);
                    }

                    // All three checks must pass before any row is read. A null dataset, a missing
                    // table or zero accounts each leave this branch contributing 0.
                    if (data != null && data.Tables.Count > 0 && data.Tables[0].Rows.Count > 0)
                    {
                        // Rows are visited in result order, which does not affect the sum.
                        for (var j = 0; j < data.Tables[0].Rows.Count; j++)
                        {
                            // Each account row carries its own connection string, and the employee
                            // count is taken from that database.
                            var cloudConnectionString = data.Tables[0].Rows[j]["ConnectionString"].ToString();
                            // Each account database gets its own connection, disposed before the
                            // next row is read. Only one account database is held open at a time
                            // in this loop.
                            using (var cloudConnection = new System.Data.SqlClient.SqlConnection(cloudConnectionString))
                            {
                                // Employees with number 0 are left out of the count.
                                DataSet dataUsers = Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteDataset(cloudConnection, CommandType.Text, "SELECT COUNT(*) FROM Employees WHERE number <> 0 ");
                                // A COUNT(*) with no GROUP BY yields exactly one row, so these
                                // checks guard the dataset shape, not the count value.
                                if (dataUsers != null && dataUsers.Tables.Count > 0)
                                {
                                    var auxTable = dataUsers.Tables[0];
                                    if (auxTable.Rows.Count > 0)
                                    {
                                        // Each count is added as soon as it is read. The total
                                        // keeps every account counted before a later failure.
                                        numberOfUsersCloud += Convert.ToInt32(auxTable.Rows[0][0]);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    // Logged with an empty message. The partial total gathered before the failure
                    // is still returned below.
                    AppLog.Log.Error("", exception);
                }
            }
            else
            {
                try {
                    // The AppSettings lookup sits inside the try. A missing CloudDbConnSQLServer
                    // setting makes ToString throw, and the catch below leaves the total at 0.
                    connCloud = new System.Data.SqlClient.SqlConnection
                    {
                        ConnectionString = System.Configuration.ConfigurationManager.AppSettings["CloudDbConnSQLServer"].ToString()
                    };
                    // For a freshly created connection this check always passes, so Open always
                    // runs here.
                    if (connCloud.State != ConnectionState.Open)
                    {
                        connCloud.Open();
                    }
                    // Runs the same account query as the other branch, on the connection that is
                    // already open.
                    var dataSetQueryCloud = Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteDataset(connCloud, CommandType.Text, strcommand);

                    // Unlike the branch above, this loop assumes the dataset has at least one
                    // table and does not check for null.
                    for (var j = 0; j < dataSetQueryCloud.Tables[0].Rows.Count; j++)
                    {
                        var cloudConnectionString = dataSetQueryCloud.Tables[0].Rows[j]["ConnectionString"].ToString();
                        // As in the first branch, each account's connection is disposed before the
                        // next row.
                        using (var cloudConnection = new System.Data.SqlClient.SqlConnection(cloudConnectionString))
                        {
                            DataSet dataUsers = Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteDataset(cloudConnection, CommandType.Text, "SELECT COUNT(*) FROM Employees WHERE number <> 0 ");
                            if (dataUsers != null && dataUsers.Tables.Count > 0)
                            {
                                var auxTable = dataUsers.Tables[0];
                                if (auxTable.Rows.Count > 0)
                                {
                                    numberOfUsersCloud += Convert.ToInt32(auxTable.Rows[0][0]);
                                }
                            }
                        }
                    }
                    // Close is reached only on success. On an exception the connection is left for
                    // the garbage collector.
                    connCloud.Close();
                }
                catch (Exception e)
                {
                    // This branch puts the method name in the log message, while the first branch
                    // logs an empty message.
                    AppLog.Log.Error("GetNumberOfUsersCloud: " + e.Message, e);
                }
            }



            // A result of 0 looks the same whether there were no accounts, no counted employees,
            // or a failure before the first count.
            return numberOfUsersCloud;
        }

        /// <summary>
        /// A null result from GetAllExceptionType is read as the database being unreachable.
        /// </summary>
        public bool Ping()
        {
            // Any non-null result, even an empty table, counts as reachable. An exception from
            // GetAllExceptionType is not caught here and reaches the caller instead of producing
            // false.
            if (dbAuxTables.GetAllExceptionType() != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Forwards unchanged to AuxTables. The meaning of the integer result is set there.
        /// </summary>
        public int BackupDB(string pathBKLocation, string dbName)
        {
            return dbAuxTables.BackupDB(pathBKLocation, dbName);
        }

        /// <summary>
        /// Both arguments pass through unchanged. Nothing here checks that pathFile exists before
        /// the data class runs the restore.
        /// </summary>
        public int RestoreDB(string pathFile, string dbName)
        {
            return dbAuxTables.RestoreDB(pathFile, dbName);
        }

        /// <summary>
        /// Runs any script set by number: the sets CheckDatabaseVersion chains (0, 1, 2 and 4 on a
        /// new database, 3 and 5 on an upgrade) or any other. No version comparison and no stamp
        /// happen on this path.
        /// </summary>
        public int RunUpdateScript(int option, string pathToExe, string language)
        {
            return dbAuxTables.RunScripts(option, pathToExe, language);
        }

        //Methods about users
        public DataTable getAllUsers(string idUser)
        {
            // Filtering by idUser happens in AuxTables, and the table is returned as the data
            // class built it.
            return dbAuxTables.GetAllUsers(idUser);
        }
        /// <summary>
        /// The base overload that the Guid overloads below call. Every parameter is forwarded by
        /// position, so adding a field means adding it in the same place here, in each Guid
        /// overload and in the data class.
        /// </summary>
        public string AddOrUpdateEmployee(
            int number,
            string name,
            int gender,
            int deficiency,
            DateTime dateBirth,
            string idDepartment,
            string fiscalNumber,
            string identityTicket,
            DateTime identityTicketDate,
            string identityTicketCity,
            string passportNumber,
            string passportCountry,
            DateTime joinDate,
            string nationality,
            string address,
            string postalCode,
            string companyMobilePhone,
            string city,
            string country,
            string personalHousePhone,
            string personalMobilePhone,
            string personalEmail,
            string companyPhone,
            string companyEmail,
            string password,
            string photo,
            string emergencyName1,
            string emergencyPhone1,
            string emergencyName2,
            string emergencyPhone2,
            string bloodType,
            bool enable,
            string notes,
            string idEmployee,
            bool insert,
            string idProfile,
            string socialSecurity,
            string idAcademicDegree,
            string workType,
            string deviceName,
            int devicePrivilege,
            string minWeekHours,
            string PrimaveraCode,
            string activeDirName,
            int hoursPackage,
            int maritalStat,
            string vigNumber,
            string nib,
            int typeID1,
            int typeID2,
            int dependenceNumber,
            string iniciais,
            int removeLunchHour,
            string price,
            int removeLunchHourWithoutMoviments,
            string nib2,
            string nib3,
            string nib4,
            string workCity,
            bool ignoreHolidays,
            DateTime publicFunctionJoinDate,
            string professionalSituation,
            string numberProfessionalSituation,
            bool ignoreExtraHours,
            bool taskManagementDifferentValue,
            int taskManagementIndexType,
            int taskManagementIndexValue,
            int typeOfApproval,
            bool differentPackageHoursConfigurations,
            bool differentParameters,
            string deviceNumber,
            bool allowAllZones,
            bool allowAllTasks,
            string companyNumber,
            string idCostCenter,
            string pharmaceuticalAssociationRegistrationNumber,
            string pharmaceuticalAssociationProfessionalCard,
            string insuranceType,
            string insuranceCompany,
            string insurancePolicy,
            DateTime insuranceStartDate,
            DateTime insuranceEndDate,
            DateTime exitDate,
            DateTime idCardDueDate,
            bool differentTypeExtraHours,
            bool dislocated,
            string measure,
            string measureDescription,
            string humanResourcesArea,
            string humanResourcesAreaDescription,
            string humanResourcesSubarea,
            string humanResourcesSubareaDescription,
            string employeeGroup,
            string employeeGroupDescription,
            string employeeSubgroup,
            string employeeSubgroupDescription,
            string processingArea,
            string processingAreaDescription,
            string position,
            string positionDescription,
            string profession,
            string professionDescription,
            bool isPensioner,
            bool isDeceased,
            bool needConfirmData=true,
            string syncDatabase="",
            bool allowAllDocumentsType = true,
            bool fixedCostCenter = true,
            string companyName = ""
            )
        {
            // The trailing optional parameters are passed explicitly. The data class's own
            // defaults therefore never apply through this path; only the defaults declared here
            // count.
            return dbEmployees.NewOrUpdateEmployee(
            number,
            name,
            gender,
            deficiency,
            dateBirth,
            idDepartment,
            fiscalNumber,
            identityTicket,
            identityTicketDate,
            identityTicketCity,
            passportNumber,
            passportCountry,
            joinDate,
            nationality,
            address,
            postalCode,
            companyMobilePhone,
            city,
            country,
            personalHousePhone,
            personalMobilePhone,
            personalEmail,
            companyPhone,
            companyEmail,
            password,
            photo,
            emergencyName1,
            emergencyPhone1,
            emergencyName2,
            emergencyPhone2,
            bloodType,
            enable,
            notes,
            idEmployee,
            insert,
            idProfile,
            socialSecurity,
            idAcademicDegree,
            workType,
            deviceName,
            devicePrivilege,
            minWeekHours,
            PrimaveraCode,
            activeDirName,
            hoursPackage,
            maritalStat,
            vigNumber,
            nib,
            typeID1,
            typeID2,
            dependenceNumber,
            iniciais,
            removeLunchHour,
            price,
            removeLunchHourWithoutMoviments,
            nib2,
            nib3,
            nib4,
            workCity,
            ignoreHolidays,
            publicFunctionJoinDate,
            professionalSituation,
            numberProfessionalSituation,
            ignoreExtraHours,
            taskManagementDifferentValue,
            taskManagementIndexType,
            taskManagementIndexValue,
            typeOfApproval,
            differentPackageHoursConfigurations,
            differentParameters,
            deviceNumber,
            allowAllZones,
            allowAllTasks,
            companyNumber,
            idCostCenter,
            pharmaceuticalAssociationRegistrationNumber,
            pharmaceuticalAssociationProfessionalCard,
            insuranceType,
            insuranceCompany,
            insurancePolicy,
            insuranceStartDate,
            insuranceEndDate,
            exitDate,
            idCardDueDate,
            differentTypeExtraHours,
            dislocated,
            measure,
            measureDescription,
            humanResourcesArea,
            humanResourcesAreaDescription,
            humanResourcesSubarea,
            humanResourcesSubareaDescription,
            employeeGroup,
            employeeGroupDescription,
            employeeSubgroup,
            employeeSubgroupDescription,
            processingArea,
            processingAreaDescription,
            position,
            positionDescription,
            profession,
            professionDescription,
            isPensioner,
            isDeceased,
            needConfirmData,
            syncDatabase,
            allowAllDocumentsType,
            fixedCostCenter,
            companyName);
        }

        /// <summary>
        /// Overload resolution picks this version only when all ten Guid-typed positions receive
        /// Guids. Mixing strings into those positions selects one of the mixed overloads below, or
        /// none.
        /// </summary>
        public string AddOrUpdateEmployee(
            int number,
            string name,
            int gender,
            int deficiency,
            DateTime dateBirth,
            Guid idDepartment,
            string fiscalNumber,
            string identityTicket,
            DateTime identityTicketDate,
            Guid identityTicketCity,
            string passportNumber,
            Guid passportCountry,
            DateTime joinDate,
            Guid nationality,
            string address,
            string postalCode,
            string companyMobilePhone,
            Guid city,
            Guid country,
            string personalHousePhone,
            string personalMobilePhone,
            string personalEmail,
            string companyPhone,
            string companyEmail,
            string password,
            string photo,
            string emergencyName1,
            string emergencyPhone1,
            string emergencyName2,
            string emergencyPhone2,
            string bloodType,
            bool enable,
            string notes,
            string idEmployee,
            bool insert,
            Guid idProfile,
            string socialSecurity,
            Guid idAcademicDegree,
            string workType,
            string deviceName,
            int devicePrivilege,
            string minWeekHours,
            string PrimaveraCode,
            string activeDirName,
            int hoursPackage,
            int maritalStat,
            string vigNumber,
            string nib,
            int typeID1,
            int typeID2,
            int dependenceNumber,
            string iniciais,
            int removeLunchHour,
            string price,
            int removeLunchHourWithoutMoviments,
            string nib2,
            string nib3,
            string nib4,
            Guid workCity,
            bool ignoreHolidays,
            DateTime publicFunctionJoinDate,
            string professionalSituation,
            string numberProfessionalSituation,
            bool ignoreExtraHours,
            bool taskManagementDifferentValue,
            int taskManagementIndexType,
            int taskManagementIndexValue,
            int typeOfApproval,
            bool differentPackageHoursConfigurations,
            bool differentParameters,
            string deviceNumber,
            bool allowAllZones,
            bool allowAllTasks,
            string companyNumber,
            Guid idCostCenter,
            string pharmaceuticalAssociationRegistrationNumber,
            string pharmaceuticalAssociationProfessionalCard,
            string insuranceType,
            string insuranceCompany,
            string insurancePolicy,
            DateTime insuranceStartDate,
            DateTime insuranceEndDate,
            DateTime exitDate,
            DateTime idCardDueDate,
            bool differentTypeExtraHours,
            bool dislocated,
            string measure,
            string measureDescription,
            string humanResourcesArea,
            string humanResourcesAreaDescription,
            string humanResourcesSubarea,
            string humanResourcesSubareaDescription,
            string employeeGroup,
            string employeeGroupDescription,
            string employeeSubgroup,
            string employeeSubgroupDescription,
            string processingArea,
            string processingAreaDescription,
            string position,
            string positionDescription,
            string profession,
            string professionDescription,
            bool isPensioner,
            bool isDeceased,
            bool needConfirmData = true,
            string syncDatabase = "",
            bool allowAllDocumentsType = true,
            bool fixedCostCenter = true,
            string companyName = ""
            )
        {
            // Converts the Guid arguments to strings and forwards them to the string overload.
            // Guid.Empty becomes the all-zero text form, not an empty string.
            return AddOrUpdateEmployee(number, name, gender, deficiency, dateBirth, idDepartment.ToString(),
            fiscalNumber, identityTicket, identityTicketDate, identityTicketCity.ToString(),
            passportNumber, passportCountry.ToString(), joinDate, nationality.ToString(), address, postalCode, companyMobilePhone,
            city.ToString(), country.ToString(), personalHousePhone, personalMobilePhone,
            personalEmail, companyPhone, companyEmail, password, photo, emergencyName1,
            emergencyPhone1, emergencyName2, emergencyPhone2, bloodType, enable, notes,
            idEmployee, insert, idProfile.ToString(), socialSecurity, idAcademicDegree.ToString(), workType,
            deviceName, devicePrivilege, minWeekHours, PrimaveraCode, activeDirName, hoursPackage, maritalStat,
            vigNumber, nib, typeID1, typeID2, dependenceNumber, iniciais, removeLunchHour,
            price, removeLunchHourWithoutMoviments, nib2, nib3, nib4,
            workCity.ToString(), ignoreHolidays, publicFunctionJoinDate, professionalSituation, numberProfessionalSituation,
            ignoreExtraHours,
            taskManagementDifferentValue, taskManagementIndexType, taskManagementIndexValue, typeOfApproval,
            differentPackageHoursConfigurations, differentParameters, deviceNumber, allowAllZones,
            allowAllTasks, companyNumber, idCostCenter.ToString(), pharmaceuticalAssociationRegistrationNumber, pharmaceuticalAssociationProfessionalCard,
            insuranceType, insuranceCompany, insurancePolicy, insuranceStartDate, insuranceEndDate, exitDate, idCardDueDate,
            differentTypeExtraHours, dislocated, measure, measureDescription, humanResourcesArea, humanResourcesAreaDescription,
                humanResourcesSubarea, humanResourcesSubareaDescription, employeeGroup, employeeGroupDescription,
                employeeSubgroup, employeeSubgroupDescription, processingArea, processingAreaDescription, position,
                positionDescription, profession, professionDescription, isPensioner, isDeceased, needConfirmData, syncDatabase, allowAllDocumentsType, fixedCostCenter, companyName);
        }

        /// <summary>
        /// For callers that hold the department id as text while the other nine ids are Guids.
        /// Those nine are converted before the base overload runs.
        /// </summary>
        public string AddOrUpdateEmployee(
            int number,
            string name,
            int gender,
            int deficiency,
            DateTime dateBirth,
            string idDepartment,
            string fiscalNumber,
            string identityTicket,
            DateTime identityTicketDate,
            Guid identityTicketCity,
            string passportNumber,
            Guid passportCountry,
            DateTime joinDate,
            Guid nationality,
            string address,
            string postalCode,
            string companyMobilePhone,
            Guid city,
            Guid country,
            string personalHousePhone,
            string personalMobilePhone,
            string personalEmail,
            string companyPhone,
            string companyEmail,
            string password,
            string photo,
            string emergencyName1,
            string emergencyPhone1,
            string emergencyName2,
            string emergencyPhone2,
            string bloodType,
            bool enable,
            string notes,
            string idEmployee,
            bool insert,
            Guid idProfile,
            string socialSecurity,
            Guid idAcademicDegree,
            string workType,
            string deviceName,
            int devicePrivilege,
            string minWeekHours,
            string PrimaveraCode,
            string activeDirName,
            int hoursPackage,
            int maritalStat,
            string vigNumber,
            string nib,
            int typeID1,
            int typeID2,
            int dependenceNumber,
            string iniciais,
            int removeLunchHour,
            string price,
            int removeLunchHourWithoutMoviments,
            string nib2,
            string nib3,
            string nib4,
            Guid workCity,
            bool ignoreHolidays,
            DateTime publicFunctionJoinDate,
            string professionalSituation,
            string numberProfessionalSituation,
            bool ignoreExtraHours,
            bool taskManagementDifferentValue,
            int taskManagementIndexType,
            int taskManagementIndexValue,
            int typeOfApproval,
            bool differentPackageHoursConfigurations,
            bool differentParameters,
            string deviceNumber,
            bool allowAllZones,
            bool allowAllTasks,
            string companyNumber,
            Guid idCostCenter,
            string pharmaceuticalAssociationRegistrationNumber,
            string pharmaceuticalAssociationProfessionalCard,
            string insuranceType,
            string insuranceCompany,
            string insurancePolicy,
            DateTime insuranceStartDate,
            DateTime insuranceEndDate,
            DateTime exitDate,
            DateTime idCardDueDate,
            bool differentTypeExtraHours,
            bool dislocated,
            string measure,
            string measureDescription,
            string humanResourcesArea,
            string humanResourcesAreaDescription,
            string humanResourcesSubarea,
            string humanResourcesSubareaDescription,
            string employeeGroup,
            string employeeGroupDescription,
            string employeeSubgroup,
            string employeeSubgroupDescription,
            string processingArea,
            string processingAreaDescription,
            string position,
            string positionDescription,
            string profession,
            string professionDescription,
            bool isPensioner,
            bool isDeceased,
            bool needConfirmData = true,
            string syncDatabase = "",
            bool allowAllDocumentsType = true,
            bool fixedCostCenter = true,
            string companyName = ""
            )
        {
            // Same as the Guid overload, except that idDepartment is already a string and is
            // passed through unchanged.
            return AddOrUpdateEmployee(number, name, gender, deficiency, dateBirth, idDepartment,
            fiscalNumber, identityTicket, identityTicketDate, identityTicketCity.ToString(),
            passportNumber, passportCountry.ToString(), joinDate, nationality.ToString(), address, postalCode, companyMobilePhone,
            city.ToString(), country.ToString(), personalHousePhone, personalMobilePhone,
            personalEmail, companyPhone, companyEmail, password, photo, emergencyName1,
            emergencyPhone1, emergencyName2, emergencyPhone2, bloodType, enable, notes,
            idEmployee, insert, idProfile.ToString(), socialSecurity, idAcademicDegree.ToString(), workType,
            deviceName, devicePrivilege, minWeekHours, PrimaveraCode, activeDirName, hoursPackage, maritalStat,
            vigNumber, nib, typeID1, typeID2, dependenceNumber, iniciais, removeLunchHour,
            price, removeLunchHourWithoutMoviments, nib2, nib3, nib4,
            workCity.ToString(), ignoreHolidays, publicFunctionJoinDate, professionalSituation, numberProfessionalSituation,
            ignoreExtraHours,
            taskManagementDifferentValue, taskManagementIndexType, taskManagementIndexValue, typeOfApproval,
            differentPackageHoursConfigurations, differentParameters, deviceNumber, allowAllZones,
            allowAllTasks, companyNumber, idCostCenter.ToString(), pharmaceuticalAssociationRegistrationNumber, pharmaceuticalAssociationProfessionalCard,
            insuranceType, insuranceCompany, insurancePolicy, insuranceStartDate, insuranceEndDate, exitDate, idCardDueDate,
            differentTypeExtraHours, dislocated, measure, measureDescription, humanResourcesArea, humanResourcesAreaDescription,
                humanResourcesSubarea, humanResourcesSubareaDescription, employeeGroup, employeeGroupDescription,
                employeeSubgroup, employeeSubgroupDescription, processingArea, processingAreaDescription, position,
                positionDescription, profession, professionDescription, isPensioner, isDeceased, needConfirmData, syncDatabase, allowAllDocumentsType, fixedCostCenter, companyName);
        }

        /// <summary>
        /// For callers that hold the city as text while the other nine ids are Guids. A call with
        /// both idDepartment and city as strings and the remaining ids as Guids matches none of the
        /// four overloads and does not compile.
        /// </summary>
        public string AddOrUpdateEmployee(
            int number,
            string name,
            int gender,
            int deficiency,
            DateTime dateBirth,
            Guid idDepartment,
            string fiscalNumber,
            string identityTicket,
            DateTime identityTicketDate,
            Guid identityTicketCity,
            string passportNumber,
            Guid passportCountry,
            DateTime joinDate,
            Guid nationality,
            string address,
            string postalCode,
            string companyMobilePhone,
            string city,
            Guid country,
            string personalHousePhone,
            string personalMobilePhone,
            string personalEmail,
            string companyPhone,
            string companyEmail,
            string password,
            string photo,
            string emergencyName1,
            string emergencyPhone1,
            string emergencyName2,
            string emergencyPhone2,
            string bloodType,
            bool enable,
            string notes,
            string idEmployee,
            bool insert,
            Guid idProfile,
            string socialSecurity,
            Guid idAcademicDegree,
            string workType,
            string deviceName,
            int devicePrivilege,
            string minWeekHours,
            string PrimaveraCode,
            string activeDirName,
            int hoursPackage,
            int maritalStat,
            string vigNumber,
            string nib,
            int typeID1,
            int typeID2,
            int dependenceNumber,
            string iniciais,
            int removeLunchHour,
            string price,
            int removeLunchHourWithoutMoviments,
            string nib2,
            string nib3,
            string nib4,
            Guid workCity,
            bool ignoreHolidays,
            DateTime publicFunctionJoinDate,
            string professionalSituation,
            string numberProfessionalSituation,
            bool ignoreExtraHours,
            bool taskManagementDifferentValue,
            int taskManagementIndexType,
            int taskManagementIndexValue,
            int typeOfApproval,
            bool differentPackageHoursConfigurations,
            bool differentParameters,
            string deviceNumber,
            bool allowAllZones,
            bool allowAllTasks,
            string companyNumber,
            Guid idCostCenter,
            string pharmaceuticalAssociationRegistrationNumber,
            string pharmaceuticalAssociationProfessionalCard,
            string insuranceType,
            string insuranceCompany,
            string insurancePolicy,
            DateTime insuranceStartDate,
            DateTime insuranceEndDate,
            DateTime exitDate,
            DateTime idCardDueDate,
            bool differentTypeExtraHours,
            bool dislocated,
            string measure,
            string measureDescription,
            string humanResourcesArea,
            string humanResourcesAreaDescription,
            string humanResourcesSubarea,
            string humanResourcesSubareaDescription,
            string employeeGroup,
            string employeeGroupDescription,
            string employeeSubgroup,
            string employeeSubgroupDescription,
            string processingArea,
            string processingAreaDescription,
            string position,
            string positionDescription,
            string profession,
            string professionDescription,
            bool isPensioner,
            bool isDeceased,
            bool needConfirmData = true,
            string syncDatabase = "",
            bool allowAllDocumentsType = true,
            bool fixedCostCenter = true,
            string companyName = ""
            )
        {
            // Same as the Guid overload, except that city is already a string and is passed
            // through unchanged.
            return AddOrUpdateEmployee(number, name, gender, deficiency, dateBirth, idDepartment.ToString(),
            fiscalNumber, identityTicket, identityTicketDate, identityTicketCity.ToString(),
            passportNumber, passportCountry.ToString(), joinDate, nationality.ToString(), address, postalCode, companyMobilePhone,
            city, country.ToString(), personalHousePhone, personalMobilePhone,
            personalEmail, companyPhone, companyEmail, password, photo, emergencyName1,
            emergencyPhone1, emergencyName2, emergencyPhone2, bloodType, enable, notes,
            idEmployee, insert, idProfile.ToString(), socialSecurity, idAcademicDegree.ToString(), workType,
            deviceName, devicePrivilege, minWeekHours, PrimaveraCode, activeDirName, hoursPackage, maritalStat,
            vigNumber, nib, typeID1, typeID2, dependenceNumber, iniciais, removeLunchHour,
            price, removeLunchHourWithoutMoviments, nib2, nib3, nib4,
            workCity.ToString(), ignoreHolidays, publicFunctionJoinDate, professionalSituation, numberProfessionalSituation,
            ignoreExtraHours,
            taskManagementDifferentValue, taskManagementIndexType, taskManagementIndexValue, typeOfApproval,
            differentPackageHoursConfigurations, differentParameters, deviceNumber, allowAllZones,
            allowAllTasks, companyNumber, idCostCenter.ToString(), pharmaceuticalAssociationRegistrationNumber, pharmaceuticalAssociationProfessionalCard,
            insuranceType, insuranceCompany, insurancePolicy, insuranceStartDate, insuranceEndDate, exitDate, idCardDueDate,
            differentTypeExtraHours, dislocated, measure, measureDescription, humanResourcesArea, humanResourcesAreaDescription,
                humanResourcesSubarea, humanResourcesSubareaDescription, employeeGroup, employeeGroupDescription,
                employeeSubgroup, employeeSubgroupDescription, processingArea, processingAreaDescription, position,
                positionDescription, profession, professionDescription, isPensioner, isDeceased, needConfirmData, syncDatabase, allowAllDocumentsType, fixedCostCenter, companyName);
        }

        /// <summary>
        /// Updates number, name, join date and minimum weekly hours. The target row comes from
        /// idEmployee, the last argument, while the overloads below take the id first.
        /// </summary>
        public int UpdateEmployee(int number, string name, DateTime joinDate, string minWeekHours, string idEmployee)
        {
            return dbEmployees.UpdateEmployee(number, name, joinDate, minWeekHours, idEmployee);
        }

        /// <summary>
        /// Contact-details update. The overloads differ only in their parameter lists, so the
        /// arguments chosen decide which columns are written.
        /// </summary>
        public int UpdateEmployee(string idEmployees, int number, string name, string address, string postalCode, string city, string phone, string cellphone, string email, bool enable)
        {
            return dbEmployees.UpdateEmployee(idEmployees, number, name, address, postalCode, city, phone, cellphone, email, enable);
        }

        /// <summary>
        /// The narrowest update: number, name and the enabled flag for one employee.
        /// </summary>
        public int UpdateEmployee(string idEmployees, int number, string name, bool enable)
        {
            return dbEmployees.UpdateEmployee(idEmployees, number, name, enable);
        }

        /// <summary>
        /// Personal-data update that also carries the photo value as text and the department id.
        /// This does not touch the picture files handled by saveEmployeePicture.
        /// </summary>
        public int UpdateEmployee(string idEmployees, int number, string name, int gender, int maritalStatus, DateTime dateBirth, bool isPensioner, bool isDeceased, string photo, string rhEmployeeNumber, string idDepartment)
        {
            return dbEmployees.UpdateEmployee(idEmployees, number, name, gender, maritalStatus, dateBirth, isPensioner, isDeceased, photo, rhEmployeeNumber, idDepartment);
        }

        /// <summary>
        /// Passes only the group, its description and the position. Other employee columns are left
        /// to whatever the data class does with them.
        /// </summary>
        public int UpdateEmployee(string idEmployees, string employeeGroup, string employeeGroupDescription, string position)
        {
            return dbEmployees.UpdateEmployee(idEmployees, employeeGroup, employeeGroupDescription, position);
        }
        /// <summary>
        /// Shaped like the first UpdateEmployee overload, but with a birth date where that one
        /// takes minimum weekly hours.
        /// </summary>
        public int UpdateEmployeeRensanex(int number, string name, DateTime joinDate, DateTime birhtDate, string idEmployee)
        {
            return dbEmployees.UpdateEmployeeRensanex(number, name, joinDate, birhtDate, idEmployee);
        }
        public int getEmployeesCount()
        {
            // Local employee count from this database. GetNumberOfUsersCloud counts across cloud
            // account databases instead.
            return dbEmployees.getEmployeesCount();
        }

        public DataTable GetAllFingerPrints()
        {
            // Returns null when the dataset is null. The ?. operator does not protect against a
            // dataset that has no tables.
            return dbEmployees.GetAllFingerPrints()?.Tables[0];
        }
        /// <summary>
        /// decrypt defaults to false here, but getEmployee below defaults it to true. The two calls
        /// differ in what they return unless the flag is passed explicitly.
        /// </summary>
        public DataTable getAllEmployeesDetails(string idUser, bool disable = false, bool decrypt = false)
        {
            return dbEmployees.getAllEmployeesDetails(idUser, disable, decrypt);
        }

        /// <summary>
        /// The table comes back as the data class returns it. decrypt is true unless the caller
        /// passes false.
        /// </summary>
        public DataTable getEmployee(string idEmployee, bool decrypt = true)
        {
            return dbEmployees.getEmployee(idEmployee, decrypt);
        }

        //vai buscar os dados de 1 visitante
        public DataTable getVisitor(string idVisitors)
        {
            // Only the first table of the returned DataSet is handed back. A null DataSet gives
            // null.
            return dbEmployees.getVisitor(idVisitors)?.Tables[0];
        }

        //vai buscar os movimentos de um visitante
        public DataTable getVisitorMoviments(string idVisitors, DateTime startDate, DateTime stopDate)
        {
            // Unwraps the first table like getVisitor. The two dates are passed on unchanged as
            // the period bounds.
            return dbEmployees.getVisitorMoviments(idVisitors, startDate, stopDate)?.Tables[0];
        }
       

        /// <summary>
        /// decrypt and all both default to false, and both are passed on unchanged.
        /// </summary>
        public DataTable GetEmployeeFromNumber(int number, bool decrypt = false, bool all = false)
        {
            return dbEmployees.GetEmployeeFromNumber(number, decrypt, all);
        }
        /// <summary>
        /// Looks the employee up by the number held on devices rather than the employee number.
        /// decrypt defaults to false.
        /// </summary>
        public DataTable GetEmployeeFromDeviceNumber(int number, bool decrypt = false)
        {
            return dbEmployees.GetEmployeeFromDeviceNumber(number, decrypt);
        }
        /// <summary>
        /// The HR number is taken as a string here, while the two lookups above take an int.
        /// </summary>
        public DataTable GetEmployeeFromRHNumber(string number, bool all = false)
        {
            return dbEmployees.GetEmployeeFromRHNumber(number, all);
        }
        /// <summary>
        /// Searches by the notes text, passed on unchanged.
        /// </summary>
        public DataTable GetEmployeeFromNotes(string notes)
        {
            return dbEmployees.GetEmployeeFromNotes(notes);
        }

        public int getEmployeeLastNumber()
        {
            // The facade name differs from the data method, GetLastEmployeeNumber, so a search for
            // one name will not find the other.
            return dbEmployees.GetLastEmployeeNumber();
        }

        // Get All Profiles on Employee
        public DataTable GetEmployeeAllProfiles(string idEmployee)
        {
            // Returns the table from the data class directly, with no unwrapping.
            return dbEmployees.GetEmployeeAllProfiles(idEmployee);
        }

        public DataTable GetEmployeesProfilesByDate(string listIdEmployees, string listIdProfiles, DateTime startDate, DateTime endDate)
        {
            // Both id lists arrive as single strings. The separator format is whatever the data
            // class parses.
            return dbEmployees.GetEmployeesProfilesByDate(listIdEmployees,listIdProfiles,startDate,endDate);
        }

        // Get All Profiles on Employee
        public DataTable GetEmployeeAllProfilesSAP(string idEmployee)
        {
            // Separate data method from GetEmployeeAllProfiles, with the same single-id argument.
            return dbEmployees.GetEmployeeAllProfilesSAP(idEmployee);
        }

        // Get All Employees on Profile
        public DataTable GetAllProfileEmployees(string idProfile, string idUser, DateTime data)
        {
            // Unwraps the first table of the result. The date argument is passed on unchanged.
            return dbEmployees.GetAllProfileEmployees(idProfile, idUser, data)?.Tables[0];
        }

        /// <summary>
        /// Save the employee picture in a location defined in Config File
        /// </summary>
        /// <param name="picture">The picture to save</param>
        /// <param name="strFileName">The name of the file. In this name would also appear the file extension.</param>
        /// <returns>0 if success and -1 if not</returns>
        public int saveEmployeePicture(byte[] picture, string strFileName)
        {
            try
            {
                // The folder is created on demand, so the first save on a new install does not
                // fail for a missing directory.
                if (!Directory.Exists(PicturesLocation))
                {
                    Directory.CreateDirectory(PicturesLocation);
                }
                // ResolvePicturePath throws if strFileName escapes the pictures folder, for
                // example through "..\". The outer catch turns that into -1.
                var path = ResolvePicturePath(PicturesLocation + @"\", strFileName);
                // Bytes that do not form a valid image make the Bitmap constructor throw. The
                // catch below turns that into -1.
                var imageBitmap = Bytes2Bitmap(picture);
                // Without an explicit format, Bitmap.Save writes the image as PNG, whatever
                // extension strFileName has.
                imageBitmap.Save(path);

                // 0 is returned only after Save completes, so a 0 means the file was written.
                return 0;
            }
            catch (Exception e)
            {
                AppLog.Log.Error("saveEmployeePicture from!", e);
                return -1;
            }
        }

        /// <summary>
        /// Returns 0 on success and -1 on any failure, following the convention of
        /// saveEmployeePicture.
        /// </summary>
        public int saveEmployeeProfilePicture(byte[] picture, string strFileName, string idEmployee)
        {
            try
            {
                // Creates the folder on demand, as saveEmployeePicture does.
                if (!Directory.Exists(PicturesLocation))
                {
                    Directory.CreateDirectory(PicturesLocation);
                }
                // Uses the same path check as saveEmployeePicture. A rejected name fails before
                // any file or database write happens.
                var path = ResolvePicturePath(PicturesLocation + @"\", strFileName);
                // The file on disk is re-encoded by Save, but the database receives the caller's
                // original bytes. getEmployeeProfilePicture therefore returns those original
                // bytes.
                var imageBitmap = Bytes2Bitmap(picture);
                imageBitmap.Save(path);
                // The file is written to disk before the database row. If the database save fails,
                // the method returns -1 but the file stays on disk.
                dbEmployees.savePictureToDatabase(strFileName, picture, idEmployee);
                // Reached only after both the file write and the database save finish without
                // throwing.
                return 0;
            }
            catch (Exception e)
            {
                // The log text is the same as in saveEmployeePicture, so the message alone does
                // not say which method failed.
                AppLog.Log.Error("saveEmployeePicture from!", e);
                return -1;
            }
        }
        /// <summary>
        /// Returns the picture of the employee
        /// </summary>
        /// <param name="strFileName">The file name including the extension.</param>
        /// <returns>The picture in bytes or null if file doesn't exist or happens an error</returns>
        public byte[] getEmployeePicture(string strFileName)
        {
            try
            {
                // A name that escapes the folder throws here, and the catch returns null, the same
                // result as a missing file.
                var filePath = ResolvePicturePath(PicturesLocation + @"\", strFileName);
                // A missing file is a normal null return and is not logged.
                var result = File.Exists(filePath);
                if (result)
                {
                    // Image.FromFile keeps the file locked until the image is disposed, so the
                    // image is disposed once its bytes are read.
                    using (var image = Image.FromFile(filePath))
                    {
                        // An image that loads but is not a Bitmap, such as a metafile, also gives
                        // null.
                        var bitmap = image as Bitmap;
                        // Bitmap2Bytes re-encodes to BMP, so the returned bytes differ from the
                        // file on disk unless that file is already a BMP.
                        if (bitmap != null) return Bitmap2Bytes(bitmap);
                    }
                }
                return null;
            }
            catch (Exception e)
            {
                AppLog.Log.Error("getEmployeePicture from!", e);
                return null;
            }
        }

        /// <summary>
        /// Returns the stored image bytes as they are, but images read from disk are re-encoded as
        /// BMP.
        /// </summary>
        public byte[] getEmployeeProfilePicture(string strFileName,string idEmployee, bool sendNull)
        {
            try
            {
                // The default image names are never looked up in the database. They are always
                // served from disk.
                if (!strFileName.Equals("defaultMen.gif") && !strFileName.Equals("defaultWomen.gif") && !strFileName.Equals("Imagem_default.svg"))
                {
                    // Any other name is looked up by file name together with the employee id. Only
                    // the first matching row is used below.
                    var data = dbEmployees.getPictureFromDatabase(strFileName, idEmployee);
                    if (data != null && data.Rows.Count > 0)
                    {
                        var row = data.Rows[0];
                        // A DBNull in imageBytes makes this cast throw. The catch then returns
                        // null rather than the default image.
                        return (byte[])row["imageBytes"];
                    }
                    else
                    {
                        // When no stored picture exists, the men's default image is used as the
                        // fallback.
                        strFileName = "defaultMen.gif";
                    }
                }

                // With sendNull set, a caller asking for a default image, or for a picture that
                // has no database row, gets null instead of the default image.
                if (sendNull) return null;
                // Every branch below assigns filePath before Image.FromFile reads it.
                string filePath;
                // Imagem_default.svg passes the earlier test but not this one, so it is read
                // straight from PicturesLocation. Image.FromFile cannot decode SVG, so that
                // request ends in the catch and returns null.
                if (strFileName == "defaultMen.gif" || strFileName == "defaultWomen.gif")
                {
                    // The default images live in the first "\Images\" folder found in
                    // PicturesLocation, matched without regard to case. For example,
                    // "C:\App\Images\Emp" resolves to "C:\App\Images\".
                    var imagesIndex = PicturesLocation.IndexOf(@"\Images\", StringComparison.OrdinalIgnoreCase);
                    // When PicturesLocation has no Images segment, the default image is taken from
                    // PicturesLocation itself.
                    if (imagesIndex != -1)
                    {
                        // The cut keeps the trailing backslash of the Images segment in the folder
                        // passed on.
                        var imagesFolder = PicturesLocation.Substring(0, imagesIndex + @"\Images\".Length);
                        filePath = ResolvePicturePath(imagesFolder, strFileName);
                    }
                    else
                    {
                        // Unlike the save methods and getEmployeePicture, these calls pass
                        // PicturesLocation without a trailing backslash. ResolvePicturePath adds
                        // the separator itself, so the resolved path is the same.
                        filePath = ResolvePicturePath(PicturesLocation, strFileName);
                    }
                }
                else
                {
                    filePath = ResolvePicturePath(PicturesLocation, strFileName);
                }
                // The using declaration disposes the image when the method returns, after its
                // bytes are copied, which releases the file lock.
                using var image = Image.FromFile(filePath);
                var bitmap = image as Bitmap;
                if (bitmap != null) return Bitmap2Bytes(bitmap);
                return null;
            }
            catch (Exception e)
            {
                // Any failure, including the path check and a failed decode, comes back as null.
                AppLog.Log.Error("getEmployeePicture from!", e);
                return null;
            }
        }

        // Get employee absences by a period
        public DataTable getEmployeeAbsencesApproved(string idEmployee)
        {
            // Only the first table of the DataSet is returned. A null DataSet gives null.
            return dbEmployees.GetEmployeeAbsencesApproved(idEmployee)?.Tables[0];
        }

        // Get list employee absences approved by a period
        public DataTable getEmployeeAbsencesApprovedByListEmployees(string idEmployees)
        {
            // idEmployees carries several ids in one string, in the format the data class expects.
            return dbEmployees.getEmployeeAbsencesApprovedByListEmployees(idEmployees)?.Tables[0];
        }

        public DataTable GetEmployeeAbsencesApprovedByDate(string idEmployee, DateTime start, DateTime stop)
        {
            // Same unwrapping as above. start and stop are passed on as the period bounds.
            return dbEmployees.GetEmployeeAbsencesApprovedByDate(idEmployee, start, stop)?.Tables[0];
        }

        // Delete employee absences with justication
        public int deleteEmployeeAbsencesWithJustification(string idEmployee, string idAbsences, string justification)
        {
            // Both deletes always run, and the method returns the sum of their results. For
            // example, 1 plus 1 gives 2, so a caller cannot tell which of the two steps failed.
            var resultDelAbsences = dbEmployees.DelEmployeeAbsences(idEmployee, idAbsences);
            // The justification delete runs even if the absence delete returned 0 or a negative
            // value, because neither result is checked before the next step.
            var resultDelAbsencesJustification = dbEmployees.DeleteAbsencesWithJustification(idAbsences, justification);

            // If one step returns -1 and the other 1, the sum is 0, the same as two results of 0.
            return resultDelAbsences + resultDelAbsencesJustification;
        }

        public DataTable GetEmployeesOnAbsencesFromDate(DateTime date, string idUser)
        {
            // The user id lets the data class restrict the rows. The first table is unwrapped.
            return dbEmployees.GetEmployeesOnAbsencesFromDate(date, idUser)?.Tables[0];
        }

        public DataTable GetEmployeeDatePeriodAbsences(string idEmployee, DateTime startDate, DateTime endDate)
        {
            // This and the next three period methods share arguments and unwrapping. They differ
            // only in the data method that builds the rows.
            return dbEmployees.GetEmployeeDatePeriodAbsences(idEmployee, startDate, endDate)?.Tables[0];
        }

        public DataTable GetEmployeeDatePeriodAbsencesWithInclude(string idEmployee, DateTime startDate, DateTime endDate)
        {
            return dbEmployees.GetEmployeeDatePeriodAbsencesWithInclude(idEmployee, startDate, endDate)?.Tables[0];
        }

        public DataTable GetEmployeeDatePeriodAbsencesAll(string idEmployee, DateTime startDate, DateTime endDate, bool onlyToExport)
        {
            // onlyToExport is passed on and is applied in the data class.
            return dbEmployees.GetEmployeeDatePeriodAbsencesAll(idEmployee, startDate, endDate, onlyToExport)?.Tables[0];
        }

        public DataTable GetEmployeeDatePeriodAbsencesByReason(string idEmployee, DateTime startDate, DateTime endDate, string idReason)
        {
            // idReason narrows the period to one reason, passed as a string id.
            return dbEmployees.GetEmployeeDatePeriodAbsencesByReason(idEmployee, startDate, endDate, idReason)?.Tables[0];
        }

        public DataTable GetEmployeeAbsencesFromDate(string idEmployee, DateTime date)
        {
            // This overload takes one date. The overload below adds a period and four flags.
            return dbEmployees.GetEmployeeAbsencesFromDate(idEmployee, date)?.Tables[0];
        }

        public DataTable GetEmployeeAbsencesFromDate(string idEmployee, DateTime startDate, DateTime endDate, DateTime date, bool isento, bool all, bool approved)
        {
            // The arguments go on in this order: period, date, then isento, all and approved. The
            // flags are adjacent bools, so their order matters.
            return dbEmployees.GetEmployeeAbsencesFromDate(idEmployee, startDate, endDate, date, isento, all, approved)?.Tables[0];
        }

        public DataTable GetEmployeeAbsencesToRemove(string idEmployee, DateTime startDate, DateTime endDate, DateTime date, bool isento)
        {
            // Unlike its neighbours, this returns the data class's table directly, without
            // unwrapping a DataSet.
            return dbEmployees.GetEmployeeAbsencesToRemove(idEmployee, startDate, endDate, date, isento);
        }

        public DataTable GetEmployeeAbsencesDiscountVacations(string idEmployee, int year, int month)
        {
            // year and month are passed as separate ints. This one and the next two differ only in
            // their data method.
            return dbEmployees.GetEmployeeAbsencesDiscountVacations(idEmployee, year, month)?.Tables[0];
        }

        public DataTable GetEmployeeAbsencesShowInVacations(string idEmployee, int year, int month)
        {
            return dbEmployees.GetEmployeeAbsencesShowInVacations(idEmployee, year, month)?.Tables[0];
        }

        public DataTable GetEmployeeAbsencesDiscountVacationsNextYear(string idEmployee, int year, int month)
        {
            return dbEmployees.GetEmployeeAbsencesDiscountVacationsNextYear(idEmployee, year, month)?.Tables[0];
        }

        public DataTable getEmployeeVacations(string idEmployee, bool all=false)
        {
            // all defaults to false and is passed through with the id.
            return dbEmployees.GetEmployeeVacations(idEmployee, all)?.Tables[0];
        }

        public DataTable getEmployeeVacationsByPeriodAndListEmployees(string listEmployees,DateTime start, DateTime stop)
        {
            // Returns the table directly, while the single-employee variant below unwraps a
            // DataSet. The two data methods return different shapes.
            return dbEmployees.getEmployeeVacationsByPeriodAndListEmployees(listEmployees, start,stop);
        }

        public DataTable getEmployeeVacationsByPeriod(string idEmployee, DateTime start, DateTime stop)
        {
            return dbEmployees.getEmployeeVacationsByPeriod(idEmployee, start,stop)?.Tables[0];
        }

        public DataTable getEmployeeVacationsByPeriodToPrimavera(string idEmployee, DateTime start, DateTime stop)
        {
            // Unwraps the first table like getEmployeeVacationsByPeriod, with the same three
            // arguments.
            return dbEmployees.getEmployeeVacationsByPeriodToPrimavera(idEmployee, start, stop)?.Tables[0];
        }

        /// <summary>
        /// The two inserts run in order, and the second needs the id returned by the first. The out
        /// parameter is set before the link insert, so the caller holds the new id even when that
        /// insert reports failure.
        /// </summary>
        public int addEmployeeVacations(string idEmployees, DateTime start, DateTime end, double numbDays, string comm, bool approved, string vacationsType, out string idVacations,bool approvedBySuperior)
        {
            //Primeiro insere a informação na tabela Vacations e no final da funções obtém o id do registo inserido
            idVacations = dbEmployees.AddVacation(start, end, numbDays, comm, approved, vacationsType, approvedBySuperior, idEmployees);
            //Depois insere uma nova entrada na tabela EmployeesVacations, com o idVacation obtido e o id do colaborador
            return dbEmployees.AddEmployeeVacations(idEmployees, idVacations);
        }

        public int updateVacationsApproved(string idVacations, string observations,bool approved)
        {
            // Sets the approval flag and observations for one vacation record by its id.
            return dbEmployees.UpdateVacationsApproved(idVacations, observations, approved);
        }


        public DataTable GetEmployeesOnVacationsFromDate(DateTime date, string idUser)
        {
            // The user id lets the data class restrict the result. The first table is unwrapped.
            return dbEmployees.GetEmployeesOnVacationsFromDate(date, idUser)?.Tables[0];
        }

        public DataTable GetEmployeeVacationFromDate(string idEmployee, DateTime date)
        {
            // This overload returns the table directly. The period overload below unwraps a
            // DataSet.
            return dbEmployees.GetEmployeeVacationFromDate(idEmployee, date);
        }

        public DataTable GetEmployeeVacationFromDateWithNotApproved(string idEmployee, DateTime date)
        {
            // Includes unapproved vacations, per the data method it calls. Unwraps the first
            // table.
            return dbEmployees.GetEmployeeVacationFromDateWithNotApproved(idEmployee, date)?.Tables[0];
        }

        public DataTable GetEmployeeVacationFromDate(string idEmployee, DateTime startDate, DateTime endDate)
        {
            // Overload with a period instead of a single date. It unwraps the first table.
            return dbEmployees.GetEmployeeVacationFromDate(idEmployee, startDate, endDate)?.Tables[0];
        }

        public DataTable GetEmployeeDatePeriodVacations(string idEmployee, DateTime startDate, DateTime endDate)
        {
            return dbEmployees.GetEmployeeDatePeriodVacations(idEmployee, startDate, endDate)?.Tables[0];
        }

        public DataTable GetEmployeeAllVacationsResume(string idEmployee)
        {
            // Takes only the employee id, so the period covered is decided in the data class.
            return dbEmployees.GetEmployeeAllVacationsResume(idEmployee)?.Tables[0];
        }

        public DataTable GetEmployeeYearVacationsResumeSAP(string idEmployee, int year)
        {
            // The year is an int passed on unchanged. The first table is unwrapped.
            return dbEmployees.GetEmployeeYearVacationsResumeSAP(idEmployee, year)?.Tables[0];
        }

        public DataTable GetEmployeeFaces(string idEmployee)
        {
            // Face and fingerprint lookups both unwrap the first table of their DataSets.
            return dbEmployees.GetEmployeeFaces(idEmployee)?.Tables[0];
        }

        public DataTable GetEmployeeFingerPrint(string idEmployee)
        {
            return dbEmployees.GetEmployeeFingerPrint(idEmployee)?.Tables[0];
        }

        public DataTable GetRelationShipEmployeesFingerprints(string idEmployee)
        {
            // Same single-id argument and unwrapping as GetEmployeeFingerPrint, but served by a
            // separate data method.
            return dbEmployees.GetRelationShipEmployeesFingerprints(idEmployee)?.Tables[0];
        }

        public int DelFingerPrint(string idFingerPrint)
        {
            // Takes only the fingerprint id, while DelEmployeeFingerPrint below also takes the
            // employee id.
            return dbEmployees.DelFingerPrint(idFingerPrint);
        }

        public int UpdateFingerPrint(string idFingerPrint, int index, string template, bool active,int password, byte[] templateBytes)
        {
            // The text template and templateBytes are passed side by side. This method does not
            // relate one to the other.
            return dbEmployees.UpdateFingerPrint(idFingerPrint, index, template, active,password, templateBytes);
        }

        public int DelEmployeeFingerPrint(string idEmployee, string idFingerPrint)
        {
            // Employee id first, then fingerprint id, in the same order as the data method.
            return dbEmployees.DelEmployeeFingerPrint(idEmployee, idFingerPrint);
        }

        public int DeleteEmployeeFingerPrintAll(string idEmployee)
        {
            // Removes every fingerprint for the employee in one data call.
            return dbEmployees.DeleteEmployeeFingerPrintAll(idEmployee);
        }

        public int DeleteEmployeeFaceAll(string idEmployee)
        {
            // Removes every face record for the employee in one data call.
            return dbEmployees.DeleteEmployeeFaceAll(idEmployee);
        }

        public DataTable GetEmployeeRfidCards(string idEmployee, bool onlyActive)
        {
            // onlyActive is passed on to filter the cards. The first table is unwrapped.
            return dbEmployees.GetEmployeeRfidCards(idEmployee, onlyActive)?.Tables[0];
        }

        public string getEmployeeCardNumber(string idEmployee)
        {
            // Forwards to the data method that returns the card number as a single string.
            return dbEmployees.getEmployeeCardNumberString(idEmployee);
        }

        public DataTable GetAllEmployeeCardNumber(string idEmployee)
        {
            // Returns every card number as a table, whereas getEmployeeCardNumber returns one
            // string.
            return dbEmployees.GetAllEmployeeCardNumber(idEmployee);
        }

        //Methods about EmployeesScales
        //get Employees Scales
        public DataTable GetEmployeeScales(string idScalesService, DateTime startDate, DateTime endDate)
        {
            // Served by the scales-services data object. The period is passed unchanged.
            return dbScalesServices.GetEmployeeScales(idScalesService, startDate, endDate);
        }

        // Get ScalesService Schedules info
        public DataTable GetScalesServicesSchedulesInfo(string idScalesServices)
        {
            // Takes only the scales-service id. Returns the table directly.
            return dbScalesServices.GetScalesServicesSchedulesInfo(idScalesServices);
        }

        // RealHourTypesBalance
        public DataTable GetScalesFromEmployeeBetweenDate(string idEmp, DateTime init, DateTime end)
        {
            // Served by Schedules rather than the scales-services object, even though it sits with
            // the scales calls.
            return dbSchedules.GetScalesFromEmployeeBetweenDate(idEmp, init, end);
        }

        public DataTable GetEmployeeScheduleChangeFromDateSAP(string idEmployee, DateTime date)
        {
            // One date, one employee. Returns the Schedules table directly.
            return dbSchedules.GetEmployeeScheduleChangeFromDateSAP(idEmployee, date);
        }

        public int InsertHourBalanceDate(string idEmployee, string idType, DateTime date, int nMinutes)
        {
            // nMinutes is passed on unchanged as an int, so any conversion from hours has to
            // happen before this call.
            return dbHoursPackage.InsertHourBalanceDate(idEmployee, idType, date, nMinutes);
        }

        public DataTable GetRealHourBalanceByEmployeeBetweenDate(string idEmployee, DateTime startDate, DateTime endDate)
        {
            // Period variant of the real hour balance. The next method takes a single date.
            return dbHoursPackage.GetRealHourBalanceByEmployeeBetweenDate(idEmployee, startDate, endDate);
        }

        public DataTable GetRealHourBalanceByEmployeeDate(string idEmployee, DateTime date)
        {
            // Single-date variant, returned directly.
            return dbHoursPackage.GetRealHourBalanceByEmployeeDate(idEmployee, date);
        }

        /// <summary>
        /// idTypeExtraHours defaults to empty, and that value is passed on as is.
        /// </summary>
        public DataTable GetEmployeeDatePeriodExtraHours(string idEmployees, DateTime startDate, DateTime endDate, string idTypeExtraHours="")
        {
            // Null is passed as the fourth argument of the data-layer call.
            return dbSchedules.GetEmployeeDatePeriodExtraHours(idEmployees, startDate, endDate,null, idTypeExtraHours);
        }

        // the function is replaced by SetMonthScheduleNewProcess
        public int SetMonthScheduleIdScheduleInDay(string idMonthSchedule, int day, string idSchedule)
        {
            // No range check on day happens here. The value goes to Schedules as given.
            return dbSchedules.SetMonthScheduleIdScheduleInDay(idMonthSchedule, day, idSchedule);
        }

        public DataTable GetProfileIdScheduleAndIdMonthScheduleFromDate(string idProfile, DateTime date)
        {
            // Unwraps the first table of the result for one profile and date.
            return dbSchedules.GetProfileIdScheduleAndIdMonthScheduleFromDate(idProfile, date)?.Tables[0];
        }

        // devices
        public DataTable getAllDevices()
        {
            // Returns every device row as the data class builds it.
            return dbDevices.GetAllDevices();
        }

        public DataTable GetEmployeeExceptionFromDate(string idEmployee, DateTime date)
        {
            // Unwraps the first table. The interval variant below takes start and stop instead of
            // one date.
            return dbMoviments.GetEmployeeExceptionFromDate(idEmployee, date)?.Tables[0];
        }

        public DataTable GetEmployeeExceptionFromDateInterval(string idEmployee, DateTime start, DateTime stop)
        {
            return dbMoviments.GetEmployeeExceptionFromDateInterval(idEmployee, start,stop)?.Tables[0];
        }

        public DataTable GetNotTratedExceptions(string idUser)
        {
            // The user id lets the data class restrict which exceptions are returned. The first
            // table is unwrapped.
            return dbMoviments.GetNotTratedExceptions(idUser)?.Tables[0];
        }

        //Adicionar Moviment
        public string addMoviment(DateTime date, string idEmp, string movimentType, string device, string photo, string idUser, string just, string workCode
                    , string latitude, string longitude, bool approved, bool isTimeMoviment, bool isAccessMoviment, bool approvedBySuperior, int insertType, bool manualyClassified, string idZones="")
        {
            // All seventeen arguments go on in declaration order. The string returned by the data
            // class passes straight back.
            return dbMoviments.addMoviment(date, idEmp, movimentType, device, photo, idUser, just, workCode,latitude,longitude, approved, isTimeMoviment, isAccessMoviment, approvedBySuperior, insertType, manualyClassified, idZones);
        }

        public int getMovimentsCount()
        {
            // Count from the movement data class, returned as an int.
            return dbMoviments.getMovimentsCount();
        }
        //Add moviment from TimeTrackMobile
        public string addMovimentFromTimeTrackMobile(DateTime date, string idEmp, string movimentType, string device, string photo, string idUser, string just, string workCode
            , string latitude, string longitude, bool approved, bool approvedBySuperior)
        {
            // The mobile-specific values are fixed here and cannot be chosen by the caller: time
            // moviment true, access moviment false, six empty strings, false, and the mobile
            // movement source.
            return dbMoviments.addMovimentFromTimeTrackMobile(date, idEmp, movimentType, device, photo, idUser, just, workCode, latitude, longitude, approved, true, false, approvedBySuperior,"","","", "", "", "",false,track.domain.Enums.MovementSource.TimetrackMobile);
        }

        public int updateMovimentTypeAndWorkCode(string idMoviment, string idMovimentType, string workCode)
        {
            // Changes type and work code together for one movement, by its id.
            return dbMoviments.updateMovimentTypeAndWorkCode(idMoviment, idMovimentType, workCode);
        }

        //vai buscar os dados de 1 movimento quando se fornece o empregado e a data

        public DataTable GetMoviment(string idEmployee, DateTime date)
        {
            // GetMoviment and GetMovimentInDB take the same arguments and call different data
            // methods. Which rows each returns is decided there.
            return dbMoviments.GetMoviment(idEmployee, date);
        }

        public DataTable GetMovimentInDB(string idEmployee, DateTime date)
        {
            return dbMoviments.GetMovimentInDB(idEmployee, date);
        }

        //vai buscar os movimentos logs aprovados de um colaborador
        public DataTable GetLastEmployeeMovimentsLogsFrominterval(string idEmployee, DateTime start, DateTime end)
        {
            // Reads movement log rows, not the movement table, over the interval.
            return dbMoviments.GetLastEmployeeMovimentsLogsFrominterval(idEmployee, start, end);
        }

        /// <summary>
        /// Returns the data of the last moviment of each employee and the device . The Moviment Numbers must be informed
        /// </summary>
        /// <param name="date">The begin date</param>
        /// <returns>A table of FirstNames, Lastnames Dates and ungrouped Moviments.</returns>
        public DataTable GetLastMovimentFromEachEmployee(DateTime date)
        {
            return dbMoviments.GetLastMovimentFromEachEmployee(date);
        }

        /// <summary>
        /// Returns the last moviments according to the logging user privileges.
        /// </summary>
        /// <param name="numberOfMovs">max length of return table</param>
        /// <param name="idUser">The logging user id.</param>
        /// <param name="startDate">The begining date</param>
        /// <param name="endDate">The final date</param>
        /// <returns> A table of [DataEntrada], [FirstNames],[LastName], [DescTipo],[Device],Nº.</returns>
        public DataTable GetLastMoviments(int numberOfMovs, string idUser, DateTime startDate, DateTime endDate, string idDevices="")
        {
            // idDevices is passed by name, so its position in the data method's parameter list
            // does not matter here.
            return dbMoviments.GetLastMoviments(numberOfMovs, idUser, startDate, endDate, idDevices: idDevices);
        }
        // Get all Last Tasks movements, to be show on Dashboard
        public DataTable GetLastMovimentsTasks(int numberOfMovs, string idUser)
        {
            // The number of rows and the user id are passed on. Any limit is applied in the data
            // class.
            return dbMoviments.GetLastMovimentsTasks(numberOfMovs, idUser);
        }

        // Actually used to get movements records to process
        public DataTable GetLastEmployeeMovimentsFrominterval(string idEmployee, DateTime start, DateTime end, bool onlyApproved = true)
        {
            // onlyApproved defaults to true and is passed on, so callers get the data class's
            // filtered set unless they pass false.
            return dbMoviments.GetLastEmployeeMovimentsFrominterval(idEmployee, start, end, onlyApproved);
        }

        // Get employee's last movement
        public DataTable GetLastEmployeeMovimentsFromCreatedAt(string idEmployee, DateTime date)
        {
            // One date, matched against creation time by the data method it calls.
            return dbMoviments.GetLastEmployeeMovimentsFromCreatedAt(idEmployee, date);
        }

        // Get all movements from interval
        public DataTable GetAllLastEmployeeMovimentsFrominterval(string idEmployee, DateTime start, DateTime end)
        {
            // Same arguments as GetLastEmployeeMovimentsFrominterval, but without the approval
            // flag.
            return dbMoviments.GetAllLastEmployeeMovimentsFrominterval(idEmployee, start, end);
        }

        public DataTable GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(string idEmployee, DateTime start, DateTime end, bool accessMoviments = false)
        {
            // accessMoviments defaults to false and is passed on.
            return dbMoviments.GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(idEmployee, start, end, accessMoviments);
        }

        public DataTable GetLastEmployeeMovimentsWorkCodeFrominterval(string idEmployee, DateTime start, DateTime end)
        {
            return dbMoviments.GetLastEmployeeMovimentsWorkCodeFrominterval(idEmployee, start, end);
        }

        public DataTable GetLastEmployeeMovimentsFromintervalWithWorkCode(string idEmployee, DateTime start, DateTime end, string code)
        {
            // code is a work code string that narrows the interval to movements carrying it.
            return dbMoviments.GetLastEmployeeMovimentsFromintervalWithWorkCode(idEmployee, start, end, code);
        }

        public DataTable GetEmployeeWithWorkCode(string code, DateTime start, DateTime end)
        {
            // Argument order differs from its neighbours: code first, then the period.
            return dbMoviments.GetEmployeeWithWorkCode(code, start, end);
        }

        public DataTable GetEmployeeAllMovimentsFrominterval(string idEmployee, DateTime start, DateTime end)
        {
            // Single-employee variant. The next two take a list of ids in one string.
            return dbMoviments.GetEmployeeAllMovimentsFrominterval(idEmployee, start, end);
        }

        public DataTable GetAccessMovimentsFrominterval(string listIdEmployees, DateTime start, DateTime end)
        {
            return dbMoviments.GetAccessMovimentsFrominterval(listIdEmployees, start, end);
        }

        public DataTable GetEmployeeAllMovimentsByListIdEmployeesAndInterval(string listIdEmployees, DateTime start, DateTime end)
        {
            // Several employees in one string, with the same interval arguments as the
            // single-employee calls.
            return dbMoviments.GetEmployeeAllMovimentsByListIdEmployeesAndInterval(listIdEmployees, start, end);
        }

        public DataTable GetMovimentsFromIntervalByEmp(List<string> idEmpl, DateTime start, DateTime end)
        {
            // Forwards to the data method named GetMovimentsFromIntervalByEmpl. The list is passed
            // as the same object, not copied.
            return dbMoviments.GetMovimentsFromIntervalByEmpl(idEmpl, start, end);
        }
        #region Constructions

        public DataTable getAllConstructions(bool active)
        {
            // active is passed on to choose which constructions are returned.
            return dbConstructions.GetAllConstructions(active);
        }
        #endregion

        public DataTable GetMovimentLog(string idEmployee, DateTime date)
        {
            // Log rows for one employee and date, returned directly.
            return dbMoviments.GetMovimentLog(idEmployee, date);
        }



        public DataTable GetDeviceLastMovimentLog(string idDevice)
        {
            // By device id. The next method reads the movement table rather than the log.
            return dbMoviments.GetDeviceLastMovimentLog(idDevice);
        }

        public DataTable GetDeviceLastMoviment(string idDevice)
        {
            return dbMoviments.GetDeviceLastMoviment(idDevice);
        }

        //Get Employee Skills
        public DataTable GetEmployeeSkills(string idEmployee)
        {
            // Employee skills come from the employee data class, not from the Skills object held
            // above.
            return dbEmployees.GetEmployeeSkills(idEmployee);
        }

        // Get employee operators
        public DataTable GetEmployeeOperationalSkills(string idEmployee)
        {
            // Same single-id shape as GetEmployeeSkills, with a separate data method.
            return dbEmployees.GetEmployeeOperationalSkills(idEmployee);
        }

        // Get employee career fucntion
        public DataTable GetEmployeeCareerFunction(string idEmployee)
        {
            return dbEmployees.GetEmployeeCareerFunction(idEmployee);
        }

        // Get type aptitude exams
        public DataTable getAptitudeExamsByName(string name)
        {
            // Searches exam types by name. It is not scoped to an employee.
            return dbEmployees.getAptitudeExamsByName(name);
        }

        public DataTable getAllAptitudeExamsEmployee(string idEmployee)
        {
            return dbEmployees.getAllAptitudeExamsEmployee(idEmployee);
        }

        // Get Employee documents
        public DataTable GetEmployeeDocuments(string idEmployee, string listIdDocumentsType = "")
        {
            // listIdDocumentsType defaults to empty and is passed on unchanged.
            return dbEmployees.GetEmployeeDocuments(idEmployee, listIdDocumentsType);
        }

        public DataTable GetEmployeeDocumentsById(string idDocuments)
        {
            // Looks up documents by document id rather than employee id.
            return dbEmployees.GetEmployeeDocumentsById(idDocuments);
        }


        /// <summary>
        /// Method to change expiration date of the employee document
        /// </summary>
        public int changeDocuments(string idDocument, DateTime expirationDate, string idDocumentsType)
        {
            // Forwards to updateEmployeeDocuments with the new date and the document type id.
            return dbEmployees.updateEmployeeDocuments(idDocument, expirationDate, idDocumentsType);
        }

        public DataTable getAllTraining(string idEmployee)
        {
            // Training rows for one employee, returned directly.
            return dbEmployees.GetAllTraining(idEmployee);
        }

        #region private helpers

        /// <summary>
        /// Resolves fileName inside baseFolder and throws UnauthorizedAccessException if the result
        /// would fall outside it. A null or empty baseFolder means the current directory.
        /// </summary>
        private static string ResolvePicturePath(string baseFolder, string fileName)
        {
            // Path.GetFullPath resolves dot and dot-dot segments, so the prefix test sees the real
            // target. For example, base C:\Pics\ with ..\x.jpg resolves to C:\x.jpg and is
            // rejected.
            var basePath = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            // The trailing separator stops a sibling folder from passing the prefix check. For
            // example, "C:\Pics2\a.jpg" must not be accepted as inside "C:\Pics".
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            // If fileName is itself a rooted path, Path.Combine returns it as given. An absolute
            // name outside the folder is then caught by the same prefix check.
            var fullPath = Path.GetFullPath(Path.Combine(basePath, fileName));
            // The comparison ignores case to match Windows path semantics.
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
            {
                throw new UnauthorizedAccessException("The picture file name is outside the pictures folder.");
            }
            // The returned path is absolute and normalised. Callers use it directly for file I/O.
            return fullPath;
        }

        /// <summary>
        /// A null array makes the MemoryStream constructor throw ArgumentNullException. Each
        /// picture method's catch turns that into its failure value.
        /// </summary>
        private Bitmap Bytes2Bitmap(byte[] bytes)
        {
            var ms = new MemoryStream(bytes);
            // GDI+ requires the stream to stay open for the whole life of the Bitmap, so the
            // MemoryStream is deliberately not disposed here.
            return new Bitmap(ms);
        }

        /// <summary>
        /// Converts a Bitmap to a arrays of bytes.
        /// </summary>
        /// <param name="bmp">The bitmap to convert.</param>
        /// <returns>The bytes in BMP format.</returns>
        private byte[] Bitmap2Bytes(Bitmap bmp)
        {
            // ToArray copies the whole written buffer, whatever the stream's current position.
            var ms = new MemoryStream();
            // BMP is uncompressed. A 24-bit 100 by 100 image gives 30,000 bytes of pixel data,
            // since each 300-byte row already fits the 4-byte row alignment.
            bmp.Save(ms, ImageFormat.Bmp);
            return ms.ToArray();
        }

        #endregion

        public DataTable GetAllCentrosCusto(string idUser)
        {
            // The facade name uses CentrosCusto, while the data method is GetAllCostCenter.
            return dbCostCenter.GetAllCostCenter(idUser);
        }

        public DataTable getDevicesById(string idDevices)
        {
            // Device lookup by id, returned directly.
            return dbDevices.GetDeviceById(idDevices);
        }

        public DataTable getEmployeesInMobileDevice(string idDevices)
        {
            // Lists employees linked to one mobile device.
            return dbDevices.GetEmployeesInMobileDevice(idDevices);
        }

        public DataTable getAllEmployeesDetailsToMobile(DataTable idEmployees)
        {
            // Takes the employee ids as a DataTable rather than a string list, and unwraps the
            // first table of the result.
            return dbEmployees.getAllEmployeesDetailsToMobile(idEmployees)?.Tables[0];
        }

        public int AddEmployeesInMobile(string idDevices, string idEmployees)
        {
            // Device id first, then employees. AddEmployeesInGPRS below takes them in the reverse
            // order.
            return dbDevices.AddEmployeesInMobile(idDevices, idEmployees);
        }

        public int DelEmployeesInMobile(string idEmployees)
        {
            // Takes only the employee ids, so no device id narrows the removal here.
            return dbDevices.delEmployeesInMobile(idEmployees);
        }

        public DataTable GetMovimentsFromMobile()
        {
            // No arguments. Which movements count as from mobile is decided in the data class.
            return dbMoviments.GetMovimentsFromMobile();
        }

        public DataTable GetVacationsType(string idVacations)
        {
            // Looks up the vacation type for one vacation id.
            return dbEmployees.GetVacationsType(idVacations);
        }

        public int AddEmployeesInGPRS(string idEmployees, string idDevices)
        {
            // Employees first, then device, the reverse of AddEmployeesInMobile. Both are strings,
            // so a swap still compiles.
            return dbDevices.AddEmployeesInGPRS(idEmployees, idDevices);
        }

        public int DelEmployeesInGPRS(string idEmployees, string idDevices)
        {
            // Forwards to the data method named DelEmployeesInGRPS, with employees first.
            return dbDevices.DelEmployeesInGRPS(idEmployees, idDevices);
        }

        public int GetVersionFingerPrint(string idDevices)
        {
            // Returns an int version for one device.
            return dbDevices.GetVersionFingerPrint(idDevices);
        }

        public DataTable GetEmployeesInGPRS(string idDevices)
        {
            // Lists employees linked to one device, returned directly.
            return dbDevices.GetEmployeesInGPRS(idDevices);
        }

        //Buscar tabela resumo do pacote de horas
        public DataTable GetHoursPackageResume(string idEmployee, DateTime startDate, DateTime endDate, bool onlyPackageHours, bool all)
        {
            // onlyPackageHours and all are both required here and are passed on unchanged.
            return dbHoursPackage.GetHoursPackageResume(idEmployee, startDate, endDate, onlyPackageHours, all);
        }

        //Buscar tabela resumo do pacote de horas para aprovar pelo supervisor
        public DataTable GetHoursPackageToApprove(string idEmployee, DateTime startDate, DateTime endDate)
        {
            // Same period arguments as the resume, with a separate data method for rows awaiting
            // approval.
            return dbHoursPackage.GetHoursPackageToApprove(idEmployee, startDate, endDate);
        }

        public DataTable GetHoursPackageToJustificationByEmployee(string idEmployee, DateTime startDate, DateTime endDate)
        {
            // Same period arguments, for rows awaiting justification.
            return dbHoursPackage.GetHoursPackageToJustificationByEmployee(idEmployee, startDate, endDate);
        }

        //Buscar tabela resumo do pacote de horas
        public DataTable GetHoursPackageResumeDay(string idEmployee, DateTime date)
        {
            // Single-day variant of the resume.
            return dbHoursPackage.GetHoursPackageResumeDay(idEmployee, date);
        }

        //Buscar o saldo de um mês completo
        public DataTable GetTotalHoursPackageFromMonthOfEmployee(string idEmployee, int month, int year, int day = -1)
        {
            // day defaults to -1, and that value goes to the data class unchanged.
            return dbHoursPackage.GetTotalHoursPackageFromMonthOfEmployee(idEmployee, month, year, day);
        }

        //Buscar dados do resumo do pacote de horas
        public DataTable GetAllHoursPackageFiltrerByIdEmployeeAndDate(string idEmployee, int month, int year)
        {
            // Month and year as separate ints, returned directly.
            return dbHoursPackage.GetAllHoursPackageFiltrerByIdEmployeeAndDate(idEmployee, month, year);
        }

        //Buscar dados do resumo do pacote de horas
        public DataTable GetAllHoursPackageFiltrerByIdEmployee(string idEmployee)
        {
            // Takes only the employee id, with no date narrowing here.
            return dbHoursPackage.GetAllHoursPackageFiltrerByIdEmployee(idEmployee);
        }

        public DataTable GetAllHoursPackageFiltrerByAllEmployeesMonth(string idEmployees, DateTime startDate, DateTime endDate)
        {
            // Several employees in one string, with a period rather than a month and year.
            return dbHoursPackage.GetAllHoursPackageFiltrerByAllEmployeesMonth(idEmployees, startDate, endDate);
        }

        //Buscar todos os dados do resumo do pacote de horas anteriores a uma data
        public DataTable GetAllHoursPackageFiltrerByIdEmployeeAndBeforeDate(string idEmployee, DateTime date)
        {
            // Returns rows before the given date, per the data method it calls.
            return dbHoursPackage.GetAllHoursPackageFiltrerByIdEmployeeAndBeforeDate(idEmployee, date);
        }

        //Change Alarm
        public string AddOrUpdateAlarm(string oidAlarm, string name, string time, DateTime date, int active, int repeat, string daysToRepeat, int secondsToPlay, bool allDevices, string devicesIds, int relay)
        {
            // time is text while date is a DateTime, and both go on unchanged. The string returned
            // by newOrUpdateAlarm passes straight back.
            return dbAlarm.newOrUpdateAlarm(oidAlarm, name, time, date, active, repeat, daysToRepeat, secondsToPlay, allDevices, devicesIds, relay);
        }

        //List Alarm
        public DataTable getAllAlarms(bool includeDisable)
        {
            // includeDisable is passed on to decide whether disabled alarms are included.
            return dbAlarm.getAllAlarm(includeDisable);
        }
        public DataTable getAlarmByID(string oidAlarm)
        {
            // Single alarm by id, returned directly.
            return dbAlarm.getAlarmById(oidAlarm);
        }

        //get employees automatic ins and outs
        public DataTable GetEmployeesAutomaticInsOuts(string idEmployee)
        {
            // Automatic in and out rows for one employee, returned directly.
            return dbEmployees.GetEmployeesAutomaticInsOuts(idEmployee);
        }
        public DataTable GetEmployeesByDep(string idsDepartment)
        {
            // idsDepartment may hold several ids in one string. The first table is unwrapped.
            return dbEmployees.GetEmployeesByDep(idsDepartment)?.Tables[0];
        }

        public DataTable GetEmployeeAllVacationsYear(string idEmployee, int year)
        {
            // The year is an int. The next variant adds an updatedAt cut-off.
            return dbEmployees.GetEmployeeAllVacationsYear(idEmployee, year);
        }

        public DataTable GetEmployeeAllVacationsYearByUpdatedAt(string idEmployee, int year, DateTime updatedAt)
        {
            // updatedAt is passed on unchanged with the year.
            return dbEmployees.GetEmployeeAllVacationsYearByUpdatedAt(idEmployee, year, updatedAt);
        }

        public DataTable GetAllAbsencesWDetailsDates(DateTime startDate, DateTime endDate)
        {
            // Absences over a period for all employees. The first table is unwrapped.
            return dbEmployees.GetAllAbsencesWDetailsDates(startDate, endDate)?.Tables[0];
        }

        public DataTable GetAllAbsencesWDetailsYear(string year)
        {
            // The year arrives as a string here, while the vacation-by-department call takes an
            // int.
            return dbEmployees.GetAllAbsencesWDetailsYear(year)?.Tables[0];
        }

        public DataTable GetAllVacationsYear(string year)
        {
            // The year is a string, as in GetAllAbsencesWDetailsYear.
            return dbEmployees.GetAllVacationsYear(year);
        }

        public DataTable GetAllVacationsYearByDepartment(int year, string idDepartment)
        {
            // The year is an int and the department id narrows the rows.
            return dbEmployees.GetAllVacationsYearByDepartment(year, idDepartment);
        }

        public DataTable GetEmployeeVacationsResumeYear(string idEmployee, int year)
        {
            // One employee and one year, returned directly.
            return dbEmployees.GetEmployeeVacationsResumeYear(idEmployee, year);
        }

        public DataTable GetEmployeeExpiredContractsByDate(string idEmployee, DateTime startDate, DateTime endDate)
        {
            // Contracts ending inside the period for the given employee id.
            return dbEmployees.GetEmployeeExpiredContractsByDate(idEmployee, startDate, endDate);
        }

        public DataTable getJustificationNameFromDatabase(string idAbsences)
        {
            // Only the justification name, by absence id. The next method returns the
            // justification itself.
            return dbEmployees.getJustificationNameFromDatabase(idAbsences);
        }

        public DataTable getJustificationFromDatabase(string idAbsences)
        {
            // Justification data for one absence id, returned directly.
            return dbEmployees.getJustificationFromDatabase(idAbsences);
        }

        public void saveJustificationToDatabase(string filename, byte[] file, string idEmployees, string idAbsences)
        {
            // Returns nothing. A failed save reaches the caller only as an exception from the data
            // class.
            dbEmployees.saveJustificationToDatabase(filename, file, idEmployees, idAbsences);
        }

        public void deleteJustificationFromDatabase(string idAbsencesJustification)
        {
            // Void like the save, so a failure shows only as an exception.
            dbEmployees.deleteJustificationFromDatabase(idAbsencesJustification);
        }


        #region Production

        public DataTable getAllTaskManagementUnits()
        {
            // Every unit row, returned as AuxTables builds it.
            return dbAuxTables.getAllTaskManagementUnits();
        }

        public int addTaskManagementUnits(string name)
        {
            // Only the name is supplied. The int result comes from AuxTables.
            return dbAuxTables.addTaskManagementUnits(name);
        }

        public string AddOrUpdateTaskManagement(string idTaskManagement, string code, string name,string idTaskManagementProfile,
            int active, string barcodeNumber, string idParent, string idMachine, 
            string idTaskManagementUnits, int minNumberEmployees, int maxNumberEmployees,
            int taskManagementIndexType, double taskManagementIndexValue, string idCostCenter,
            string nameDevice, string observations, DateTime expectedHours, string card,
            string iconName, byte[] iconBytes, string codeAuxiliar, string idEmployees, 
            string codSeccao = "", string codExercicio = "", string numDoc = "", string tipoDoc = "",
            string codSeccao_encomenda = "", string codExercicio_encomenda = "", string numDoc_encomenda = "", string tipoDoc_encomenda = "", bool sendedEticadata=false) //track codigo 6732
        {
            // Thirty-one arguments go on in declaration order. The optional document fields
            // default to empty strings, and the trailing flag defaults to false.
            return dbTaskManagement.newOrUpdateTaskManagement(idTaskManagement, code, name, idTaskManagementProfile, active, barcodeNumber, idParent, idMachine, idTaskManagementUnits,minNumberEmployees,maxNumberEmployees,taskManagementIndexType, taskManagementIndexValue, idCostCenter, nameDevice, observations, expectedHours, card, iconName, iconBytes, codeAuxiliar, idEmployees, codSeccao, codExercicio, numDoc, tipoDoc, codSeccao_encomenda, codExercicio_encomenda,numDoc_encomenda, tipoDoc_encomenda, sendedEticadata);//track codigo 6732
        }



        public DataTable getAllTaskManagement(string listCostCenter, bool showDisable, string idUser, bool sendedEticadata=true, bool onlyNotClosedOnSgm = false, bool onlyNotIgnoreToSgm = false)
        {
            // The three trailing flags default to true, false and false, and are passed on in that
            // order.
            return dbTaskManagement.getAllTaskManagement(listCostCenter, showDisable, idUser, sendedEticadata, onlyNotClosedOnSgm, onlyNotIgnoreToSgm);
        }

        public DataTable GetLastTaskManagementEmployeesOrMachinesMovements(string idTaskManagement, DateTime date)
        {
            // Task id and date are passed on unchanged.
            return dbTaskManagement.GetLastTaskManagementEmployeesOrMachinesMovements(idTaskManagement, date);
        }

        public int UpdateTaskManagementSendedEticadata(string idTaskManagement, bool sendedEticadata)
        {
            // Sets the sent flag for one task by its id.
            return dbTaskManagement.UpdateTaskManagementSendedEticadata(idTaskManagement, sendedEticadata);
        }

        public DataTable GetTaskEmployeesCost(string idTaskManagement, string idEmployees)
        {
            // The employee ids narrow the cost rows for the task.
            return dbTaskManagement.GetTaskEmployeesCost(idTaskManagement, idEmployees);
        }

        public DataTable GetTaskMachinesCost(string idTaskManagement)
        {
            // Machine cost rows for the task, returned directly.
            return dbTaskManagement.GetTaskMachinesCost(idTaskManagement);
        }

        public DataTable GetTaskEmployeesHours(string idTaskManagement)
        {
            // Employee hour rows for the task, returned directly.
            return dbTaskManagement.GetTaskEmployeesHours(idTaskManagement);
        }

        public DataTable getTaskManagementById(string idTaskManagement)
        {
            // Unwraps the first table. A null DataSet gives null.
            return dbTaskManagement.getTaskManagementById(idTaskManagement)?.Tables[0];
        }

        public DataTable getTaskManagementChildrens(string idTaskManagement)
        {
            // Same unwrapping, for the child tasks of one task.
            return dbTaskManagement.getTaskManagementChildrens(idTaskManagement)?.Tables[0];
        }

        public DataTable getTaskManagementByCode(string code)
        {
            // Looks the task up by code instead of id and unwraps the first table.
            return dbTaskManagement.getTaskManagementByCode(code)?.Tables[0];
        }

        public int deleteTaskManagementChildrens(string idTaskManagement)
        {
            // Removes the child tasks of the given task in one data call.
            return dbTaskManagement.deleteTaskManagementChildrens(idTaskManagement);
        }

        // Machines
        public string AddOrUpdateMachines(string idMachines, string code, string name, string price, int active,
            string nameDevice, string card, string serialNumber, string iconName, byte[] iconBytes, bool canWorkWithoutEmployee) // track 6732
        {
            // price arrives as text. The string returned by newOrUpdateMachine passes straight
            // back.
            return dbTaskManagement.newOrUpdateMachine(idMachines, code, name, price, active, nameDevice, card, serialNumber, iconName, iconBytes, canWorkWithoutEmployee); // track 6732
        }


        public DataTable getAllMachines()
        {
            // Every machine. The next call returns only the enabled ones.
            return dbTaskManagement.getAllMachines()?.Tables[0];
        }

        public DataTable getAllMachinesEnabled()
        {
            // Unwraps the first table, like getAllMachines.
            return dbTaskManagement.getAllMachinesEnabled()?.Tables[0];
        }

        // Get machine by Id
        public DataTable getMachineById(string idMachine)
        {
            // The three machine lookups below differ only in the key used: id, code or name.
            return dbTaskManagement.getMachineById(idMachine)?.Tables[0];
        }

        public DataTable getMachineByCode(string code)
        {
            // Looks the machine up by code and unwraps the first table.
            return dbTaskManagement.getMachineByCode(code)?.Tables[0];
        }

        public DataTable getMachineByName(string name)
        {
            // Looks the machine up by name and unwraps the first table.
            return dbTaskManagement.getMachineByName(name)?.Tables[0];
        }

        #endregion

        #region Employee Payroll

        public DataTable GetEmployeePayrollRate(string idEmp)
        {
            // Unwraps the first table for one employee's rate.
            return dbPayroll.GetEmployeePayrollRate(idEmp)?.Tables[0];
        }

        public DataTable GetDataEmployeePayroll(string idEmployee)
        {
            // Forwards to the data method GetEmpPayroll and returns its table directly.
            return dbPayroll.GetEmpPayroll(idEmployee);
        }

        public DataTable GetTaxGuide()
        {
            // No arguments. The tax guide comes from the payroll data class.
            return dbPayroll.GetTaxGuide();
        }

        public string AddManageSS(string code, string description, string companyTax, string employeeTax, bool enable)
        {
            // The tax values are strings, so any numeric parsing happens in the data class.
            return dbPayroll.AddManageSS(code, description, companyTax, employeeTax, enable);
        }

        public int UpdateManageSS(string idManageSS, string code, string description, string companyTax, string employeeTax, bool enable)
        {
            // Same fields as the add, plus the id of the row to change.
            return dbPayroll.UpdateManageSS(idManageSS, code, description, companyTax, employeeTax, enable);
        }

        public DataTable GetAllManageSS()
        {
            // Unwraps the first table of every managed social-security row.
            return dbPayroll.GetAllManageSS()?.Tables[0];
        }

        public DataTable GetAllManageIRSDescription()
        {
            // The next two calls unwrap the first table. This one lists descriptions, and the next
            // filters by one.
            return dbPayroll.GetAllManageIRSDescription()?.Tables[0];
        }

        public DataTable GetAllManageIRS(string description)
        {
            // description selects the set of rows returned.
            return dbPayroll.GetAllManageIRS(description)?.Tables[0];
        }

        public DataTable CalculateIRS(string description, double income, int numDep, int maritalStatus, int holders, int disabledPerson)
        {
            // All six inputs go to the data class, where the calculation happens.
            return dbPayroll.CalculateIRS(description, income, numDep, maritalStatus, holders, disabledPerson);
        }

        public void AddOrUpdateEmployeePayroll(bool statusPayroll, string idEmployee, string dependents, string holders, string grossSalary,
            string valueHour, string foodAllowance, string syndicateRate, string manageSS, int payIRT)
        {
            // Written through the employee data class, not Payroll, although the payroll reads
            // above come from Payroll. It returns nothing, so failures show only as exceptions.
            dbEmployees.AddOrUpdateEmployeePayroll(statusPayroll, idEmployee, dependents, holders, grossSalary, valueHour, foodAllowance, syndicateRate, manageSS, payIRT);
        }

        public DataTable GetTemplatePayroll()
        {
            // The template comes from Payroll. The next call returns the optional template.
            return dbPayroll.GetTemplatePayroll();
        }

        public DataTable GetOptionalTemplatePayroll()
        {
            // Optional template rows, returned directly.
            return dbPayroll.GetOptionalTemplatePayroll();
        }

        public DataTable GetEmployeeMonthSalary(string idEmployee, DateTime startDate, DateTime endDate)
        {
            // Salary rows for one employee over the period.
            return dbPayroll.GetEmployeeMonthSalary(idEmployee, startDate, endDate);
        }

        public DataTable GetEmployeeTemplate(string idEmployee, DateTime startDate, DateTime endDate)
        {
            // The template for one employee over the period. The next method returns it with data.
            return dbPayroll.GetEmployeeTemplate(idEmployee, startDate, endDate);
        }

        // Gets the employee template with data. Used in the Details Form
        public DataTable GetEmployeeTemplateWithData(string idEmployee, DateTime startDate, DateTime endDate)
        {
            // Template rows including values for the period.
            return dbPayroll.GetEmployeeTemplateWithData(idEmployee, startDate, endDate);
        }

        public string AddEmployeeTemplate(string idTemplatePayroll, string idEmployee, DateTime startDate, DateTime endDate,
            string qtd, string unitValue, string allowanceValue, string discountValue, string incidence, string percentage, bool lockValue, bool visible)
        {
            // The amounts are strings. lockValue and visible are the only flags.
            return dbPayroll.AddEmployeeTemplate(idTemplatePayroll, idEmployee, startDate, endDate, qtd, unitValue, allowanceValue, discountValue, incidence, percentage, lockValue, visible);
        }

        public string UpdateEmployeeTemplate(string idEmployeeTemplate, string qtd, string unitValue, string allowanceValue,
            string discountValue, string incidence, string percentage, bool lockValue, bool visible)
        {
            // Keyed by the employee template id. The period is not resupplied.
            return dbPayroll.UpdateEmployeeTemplate(idEmployeeTemplate, qtd, unitValue, allowanceValue, discountValue, incidence, percentage, lockValue, visible);
        }

        public string AddEmployeeMonthSalary(string idEmployee, DateTime startDate, DateTime endDate, string loan, string transporteAllowance,
            string vacationsAllowance, string christmasAllowance, string faultsReal, string faults, string vacationsReal, string vacations,
            string extraHoursReal, string extraHours, string workingDaysReal, string workingDays, string paymentMethod, string nib, string baseSalary,
            string totalGross, string totalDiscount, string totalNet, bool lockValue)
        {
            // Twenty-two arguments go on in declaration order. All amounts are strings, so a
            // swapped pair still compiles.
            return dbPayroll.AddEmployeeMonthSalary(idEmployee, startDate, endDate, loan, transporteAllowance, vacationsAllowance, christmasAllowance,
            faultsReal, faults, vacationsReal, vacations, extraHoursReal, extraHours, workingDaysReal, workingDays, paymentMethod, nib, baseSalary,
            totalGross, totalDiscount, totalNet, lockValue);
        }

        public string UpdateEmployeeMonthSalary(string idEmployeeMonthSalary, string loan, string transporteAllowance,
            string vacationsAllowance, string christmasAllowance, string faultsReal, string faults, string vacationsReal, string vacations,
            string extraHoursReal, string extraHours, string workingDaysReal, string workingDays, string paymentMethod, string nib, string baseSalary,
            string totalGross, string totalDiscount, string totalNet, bool lockValue)
        {
            // Twenty arguments, with the row id replacing the employee id and the two dates of the
            // add.
            return dbPayroll.UpdateEmployeeMonthSalary(idEmployeeMonthSalary, loan, transporteAllowance, vacationsAllowance, christmasAllowance,
            faultsReal, faults, vacationsReal, vacations, extraHoursReal, extraHours, workingDaysReal, workingDays, paymentMethod, nib, baseSalary,
            totalGross, totalDiscount, totalNet, lockValue);
        }



        #endregion


        #region Hierarchical Levels
        public int updateEmployeeSuperior(string idEmployeeSuperior, string idEmployee, string idEmployeesSuperior, int nivel, string typeOfLevel)
        {
            // idEmployeeSuperior and idEmployeesSuperior differ by one letter and are both
            // strings, so swapping them compiles. They go to the data class in this order.
            return dbEmployees.updateEmployeeSuperior(idEmployeeSuperior, idEmployee, idEmployeesSuperior, nivel, typeOfLevel);
        }

        public DataTable GetEmployeeSuperior(string idEmployee)
        {
            // Superior rows for one employee. The next method goes the other way, to descendants.
            return dbEmployees.GetEmployeeSuperior(idEmployee);
        }

        public DataTable GetEmployeeDescendants(string idEmployee)
        {
            // Descendant rows for one employee, returned directly.
            return dbEmployees.GetEmployeeDescendants(idEmployee);
        }

        public DataTable GetAllEmployeeSuperior(string listIdEmployees)
        {
            // Several employee ids in one string.
            return dbEmployees.GetAllEmployeeSuperior(listIdEmployees);
        }

        public DataTable GetAllEmployeeWithoutSuperior(string query)
        {
            // The single argument is named query and is passed on as is.
            return dbEmployees.GetAllEmployeeWithoutSuperior(query);
        }

        public int DeleteEmployeeSuperiorById(string idEmployeeSuperior)
        {
            // Forwards to the data method deleteEmployeeSuperiorById, by link id.
            return dbEmployees.deleteEmployeeSuperiorById(idEmployeeSuperior);
        }
        #endregion

        #region Alerts Methods
        /** ALERTS EMAIL **/
        public int AddAlertsEmail(string idEmployeesAlerts, string emailsToSend, string subjecToSend, string bodyToSend, string attachPath, bool checkOnlyEmail, bool checkEmailSendOnDate, bool mergeEmailsIntoOne)
        {
            // Three adjacent bools close the list, so their order matters when calling.
            return dbAlerts.AddAlertsEmail(idEmployeesAlerts, emailsToSend, subjecToSend, bodyToSend, attachPath, checkOnlyEmail, checkEmailSendOnDate, mergeEmailsIntoOne);
        }

        public int deleteEmployeesAlerts(string idEmployeesAlerts)
        {
            // Removes one employee-alert link by its id.
            return dbAlerts.deleteEmployeesAlerts(idEmployeesAlerts);
        }

        public DataTable getAlertsById(string idAlerts)
        {
            // Single alert by id, returned directly.
            return dbAlerts.getAlertsById(idAlerts);
        }

        public DataTable getAlertsByLastProcess(DateTime lastProcess, bool processSpecific)
        {
            // processSpecific is passed on with the last-process date.
            return dbAlerts.getAlertsByLastProcess(lastProcess, processSpecific);
        }

        public DataTable getAllAlerts()
        {
            // Every alert, returned directly.
            return dbAlerts.getAllAlerts();
        }

        public DataTable getAllAlertsType()
        {
            // Alert types, returned directly.
            return dbAlerts.getAllAlertsType();
        }

        public DataTable getAllAlertsEmailTemplates()
        {
            // Email templates, returned directly.
            return dbAlerts.getAllAlertsEmailTemplates();
        }

        public DataTable getEmailsToSend()
        {
            // Queued emails, returned directly.
            return dbAlerts.getEmailsToSend();
        }



        public DataTable getEmployeesAlertsByAlerts(string idAlerts)
        {
            // Employee links for one alert id.
            return dbAlerts.getEmployeesAlertsByAlerts(idAlerts);
        }

        public DataTable getEmployeesAlertsByLastProcess(DateTime lastProcess)
        {
            // Employee alert links by last-process date.
            return dbAlerts.getEmployeesAlertsByLastProcess(lastProcess);
        }

        public DataTable getVisitorsAlertsByLastProcess(DateTime lastProcess)
        {
            // Visitor alert links by last-process date.
            return dbAlerts.getVisitorsAlertsByLastProcess(lastProcess);
        }

        public string newOrUpdateAlerts(string idAlerts, string idAlertType, string name, string time, DateTime date, int active,
            int repeat, string daysToRepeat, bool sendToEmployees, string employeesSubjectTemplate, string employeesBodyTemplate, bool sendToSuperior,
            string superiorSubjectTemplate, string superiorBodyTemplate, bool oneTimePerMonth, int dayOfMonth, string properties,
            DateTime lastProcess,
            string sendToSpecificEmail,
            string sendToSpecificSMS,
            bool sendToEmployeesSMS,
            bool sendToSuperiorSMS,
            bool associateWithNewEmployees,
            bool onlySendIfEmployeeHasFingerPrint,
            bool onlySendOnScheduledTime,
            bool mergeEmailsIntoOne)
        {
            // Twenty-six arguments go on in declaration order. The last six are adjacent bools, so
            // a swapped pair still compiles.
            return dbAlerts.newOrUpdateAlerts(idAlerts, idAlertType, name, time, date, active,
            repeat, daysToRepeat, sendToEmployees, employeesSubjectTemplate, employeesBodyTemplate, sendToSuperior,
            superiorSubjectTemplate, superiorBodyTemplate, oneTimePerMonth, dayOfMonth, properties, lastProcess, sendToSpecificEmail, sendToSpecificSMS, sendToEmployeesSMS, sendToSuperiorSMS, associateWithNewEmployees, onlySendIfEmployeeHasFingerPrint, onlySendOnScheduledTime, mergeEmailsIntoOne);
        }

        public int UpdateAlertsEmail(string idAlertsEmail, DateTime dateSend)
        {
            // Records the send date for one queued email.
            return dbAlerts.UpdateAlertsEmail(idAlertsEmail, dateSend);
        }

        public int UpdateEmployeesAlertsLastProcess(string idEmployeesAlerts, DateTime lastProcess)
        {
            // Moves one employee link's last-process date forward.
            return dbAlerts.UpdateEmployeesAlertsLastProcess(idEmployeesAlerts, lastProcess);
        }

        public int UpdateVisitorsAlertsLastProcess(string idVisitorsAlerts, DateTime lastProcess)
        {
            // The visitor counterpart of the call above.
            return dbAlerts.UpdateVisitorsAlertsLastProcess(idVisitorsAlerts, lastProcess);
        }

        #endregion

        #region User

        public int UpdateInactiveUsersInAccess() {
            // No arguments. Which users count as inactive is decided in the data class.
            return dbEmployees.UpdateInactiveUsersInAccess();
        }

        #endregion

        #region Tracking Request Methods

        public DataTable getTrackingRequestsCompleteByEmployeeAndDate(string queryEmployees, DateTime startDate, DateTime endDate, bool searchByOccurenceDate)
        {
            // searchByOccurenceDate is passed on with the period, which lets the data class choose
            // which date the range applies to.
            return dbEmployees.getTrackingRequestsCompleteByEmployeeAndDate(queryEmployees, startDate, endDate, searchByOccurenceDate);
        }

        public DataTable GetMovimentsNotTrated()
        {
            // Takes no arguments and returns the data class's table directly.
            return dbMoviments.GetMovimentsNotTrated();
        }

        public int ClearHoursPackage(string idEmployee)
        {
            // Takes only an employee id, so no date range narrows the clear here.
            return dbHoursPackage.ClearHoursPackage(idEmployee);
        }

        public int InsertHoursPackageManualAdjustments(string idEmployees, int month, int year, int balance)
        {
            // month, year and balance are all ints passed on unchanged.
            return dbHoursPackage.InsertHoursPackageManualAdjustments(idEmployees, month, year, balance);
        }

        public DataTable GetHoursPackageManualAdjustments(string idEmployee)
        {
            // Manual adjustments for one employee, returned directly.
            return dbHoursPackage.GetHoursPackageManualAdjustments(idEmployee);
        }
        #endregion

        #region AdminValidate Methods

        public DataTable GetLastEmployeeMovimentsFromintervalToApproveAdmin(string idEmployee, DateTime start, DateTime end, string listIdEmployees = "")
        {
            // listIdEmployees defaults to empty and is passed on with the single id.
            return dbMoviments.GetLastEmployeeMovimentsFromintervalToApproveAdmin(idEmployee, start, end, listIdEmployees);
        }

        public DataTable GetAbsencesToApproveAdmin(string idEmployees)
        {
            // Absences awaiting approval for the given employees. The next variant adds a period.
            return dbEmployees.GetAbsencesToApproveAdmin(idEmployees);
        }

        public DataTable GetAbsencesToApproveAdminByDate(string idEmployees, DateTime startTime, DateTime endTime)
        {
            // Same as above with start and end times.
            return dbEmployees.GetAbsencesToApproveAdminByDate(idEmployees, startTime, endTime);
        }

        public DataTable GetVacationsToApproveAdmin(string idEmployees)
        {
            // Vacations awaiting approval. The next variant adds a single date.
            return dbEmployees.GetVacationsToApproveAdmin(idEmployees);
        }

        public DataTable GetVacationsToApproveAdminByDate(string idEmployees, DateTime date)
        {
            // One date, not a period, narrows the vacations.
            return dbEmployees.GetVacationsToApproveAdminByDate(idEmployees, date);
        }

        #endregion

        #region Service Methods
        /** SERVICES **/
        // track codigo 6732
        public string AddOrUpdateService(string idCloudService, string idCloudServiceType, string name, string time, DateTime date, bool active, bool repeat, string daysToRepeat, int numberDaysBack,
                                bool repeatTime, string timeToRepeat, string repeatDuration, bool allEmployees, string companyCode, bool onlyFromLastExport,
                                string fileName, string sqlInstance, string sqlDatabase, string sqlLogin, string sqlPass, string apiUrl,
                                bool oneTimePerMonth, int dayOfMonth)
        {
            // Twenty-three arguments go on in declaration order. The string returned by AuxTables
            // passes straight back.
            return dbAuxTables.AddOrUpdateService(idCloudService, idCloudServiceType, name, time, date, active, repeat, daysToRepeat, numberDaysBack, repeatTime, timeToRepeat, repeatDuration, allEmployees, companyCode, onlyFromLastExport, fileName,
            sqlInstance, sqlDatabase, sqlLogin, sqlPass, apiUrl, oneTimePerMonth, dayOfMonth); // Track Codigo 6732
        }

        public DataTable getAllService()
        {
            // Every service, returned directly.
            return dbAuxTables.getAllService();
        }

        public DataTable GetServicesToRun()
        {
            // Services due to run, per the data method it calls.
            return dbAuxTables.GetServicesToRun();
        }

        public DataTable getServiceType()
        {
            // Service types, returned directly.
            return dbAuxTables.getServiceType();
        }

        public DataTable getServiceByID(string idCloudService)
        {
            // Unwraps the first table for one service id.
            return dbAuxTables.getServiceByID(idCloudService)?.Tables[0];
        }
        #endregion

        public DataTable getEmployeesDataChanged(bool approved, bool deleted, string order)
        {
            // order is passed on as text with the two flags. The first table is unwrapped.
            return dbEmployees.getEmployeesDataChanged(approved,deleted, order)?.Tables[0];
        }

        public int deleteEmployeesDataChanged(string idEmployeesDataChanged)
        {
            // Removes one change record by its id.
            return dbEmployees.deleteEmployeesDataChanged(idEmployeesDataChanged);
        }


        // Get Task Management production by Dates and id Employees
        public DataTable getTaskManagementProductionByDateAndIdEmployees(DateTime startDate, DateTime endDate, string idEmployees)
        {
            // Unwraps the first table for the period and employees.
            return dbAuxTables.getTaskManagementProductionByDateAndIdEmployees(startDate, endDate, idEmployees)?.Tables[0];
        }

        // Get Task Management production accumulated by Date and id Employees
        public double getTaskManagementProductionAccumulatedByDateAndIdEmployees(DateTime date, string idEmployees)
        {
            // Returns a double straight from AuxTables.
            return dbAuxTables.getTaskManagementProductionAccumulatedByDateAndIdEmployees(date, idEmployees);
        }

        public DataTable getTaskManagementProductionByDateAndTaskManagementList(DateTime startDate, DateTime endDate, string idTaskManagement)
        {
            // Task-list variant of the production read. It unwraps the first table.
            return dbAuxTables.getTaskManagementProductionByDateAndTaskManagementList(startDate, endDate, idTaskManagement)?.Tables[0];
        }

        public DataTable getAllTaskManagementProductionUnfinished()
        {
            // Unfinished production rows. The first table is unwrapped.
            return dbAuxTables.getAllTaskManagementProductionUnfinished()?.Tables[0];
        }

        public string addTaskManagementProduction(string idTaskManagement, string idTaskManagementUnits, string idEmployees, DateTime startDate, DateTime endDate,
                                double quantity, double average, double numberMinutes,
                                double indexProduction, double packageHours, double waste, bool countToPackageHours, string observations)
        {
            // Thirteen arguments go on in order. Six adjacent doubles run from quantity to waste,
            // so their order matters when calling.
            return dbAuxTables.addTaskManagementProduction(idTaskManagement, idTaskManagementUnits, idEmployees, startDate, endDate,
                quantity, average, numberMinutes, indexProduction, packageHours, waste, countToPackageHours, observations);
        }

        public string addTaskManagementProductionUnfinished(string idTaskManagement, string idTaskManagementUnits, string idEmployees,
                               double quantity, string startDate, string endDate, string units, string taskManagementName, string name, string number, string parent, int pause, double waste)
        {
            // The dates travel as strings here, unlike addTaskManagementProduction, which takes
            // DateTime values.
            return dbAuxTables.addTaskManagementProductionUnfinished(idTaskManagement, idTaskManagementUnits, idEmployees,
                quantity, startDate, endDate, units, taskManagementName, name, number, parent, pause, waste);
        }

        public int changeTaskManagementProduction(string idTaskManagementProduction, double indexProduction, double packageHours)
        {
            // Only the index and package hours change for the given row.
            return dbAuxTables.changeTaskManagementProduction(idTaskManagementProduction, indexProduction, packageHours);
        }

        public int changeTaskManagementProductionUnfinished(string idTaskManagementProductionUnfinished, string idEmployees, double quantity, string endDate, int pause, double waste)
        {
            // endDate is a string, as in the unfinished insert.
            return dbAuxTables.changeTaskManagementProductionUnfinished(idTaskManagementProductionUnfinished, idEmployees, quantity, endDate, pause, waste);
        }

        public int deleteTaskManagementProduction(string idTaskManagementProduction)
        {
            // Removes one finished production row by its id.
            return dbAuxTables.deleteTaskManagementProduction(idTaskManagementProduction);
        }

        public int deleteTaskManagementProductionUnfinished(string idTaskManagementProductionUnfinished)
        {
            // Removes one unfinished production row by its id.
            return dbAuxTables.deleteTaskManagementProductionUnfinished(idTaskManagementProductionUnfinished);
        }
        #region Encrypt the Database
        public bool isDatabaseEncrypted()
        {
            // Returns a bool from AuxTables with no further checks here.
            return dbAuxTables.isDatabaseEncrypted();
        }

        public DataTable GetEmployeesToEncrypt()
        {
            // Employee rows selected for encryption, returned directly.
            return dbEmployees.GetEmployeesToEncrypt();
        }

        public DataTable GetVisitorsToEncrypt()
        {
            // Visitor rows selected for encryption, returned directly.
            return dbEmployees.GetVisitorsToEncrypt();
        }

        public int insertDatabaseEncypted()
        {
            // Records the encrypted state through AuxTables.
            return dbAuxTables.insertDatabaseEncypted();
        }
        #endregion

        /* Methods to visitors */

        public string UpdateVisitor(int number, string name, string company, string observations, string idDocuments, 
            string docNumber, string password, string template, bool allowAcess, bool insert, string idUsers, bool active, int gender, 
            string idVisitors, string idCardProfile, int master, DateTime dateBirth, string profession, string address,
            string fiscalNumber, string maritalStatus, string phone, string cellphone, string email, string protocol, string package, string family,
            DateTime dateRegistration, string healthObservations, string emergencyName, string emergencyPhone, string weight,
            string goals, string preferences, string personalTrainerName, string personalTrainerSchedule, DateTime lastPayment,
            DateTime annuity, DateTime monthlyPayment, bool allowNegativeBalance)
        {
            // Always passes an empty string in the position just before allowNegativeBalance. The
            // insert flag goes on to the data method, and its string result passes straight back.
            return dbAuxTables.AddOrUpdateVisitor(number, name, company, observations, idDocuments, docNumber, password, template, allowAcess,
                insert, idUsers, active, gender, idVisitors, idCardProfile, master, dateBirth, profession, address, fiscalNumber, maritalStatus,
                phone, cellphone, email, protocol, package, family, dateRegistration, healthObservations, emergencyName, emergencyPhone, weight, 
                goals, preferences, personalTrainerName, personalTrainerSchedule, lastPayment, annuity, monthlyPayment, "", allowNegativeBalance);
        }

        public DataTable GetMovimentDetailsByID(string idMoviment)
        {
            // Single movement by id, returned directly.
            return dbMoviments.GetMovimentDetailsByID(idMoviment);
        }

        public DataTable GetSystemAuditByDate(DateTime startDate, DateTime endDate, string listEmployees, int numberOfRegisters = 0)
        {
            // numberOfRegisters defaults to 0 and is passed on unchanged.
            return dbAuxTables.GetSystemAuditByDate(startDate, endDate, listEmployees, numberOfRegisters);
        }

        public string addEmployeeContingentValues(string idEmployeesContingent, string idEmployees, string idContingent, DateTime startDate, DateTime endDate, int balanceDays, double balanceHours, int usedDays, double usedHours, int manual)
        {
            // manual is an int, not a bool. The string returned by the data class passes straight
            // back.
            return dbEmployees.addEmployeeContingentValues(idEmployeesContingent, idEmployees, idContingent, startDate, endDate, balanceDays, balanceHours, usedDays, usedHours, manual);
        }
        public int deleteEmployeeContingentValues(string idEmployeesContingentValues)
        {
            // Forwards to the data method deleteEmployeesContingentValues, by value id.
            return dbEmployees.deleteEmployeesContingentValues(idEmployeesContingentValues);
        }

        public int deleteEmployeesContingentValuesByIdEmployeesContingent(string idEmployeesContingent, string idEmployees)
        {
            // Deletes by contingent id and employee id together.
            return dbEmployees.deleteEmployeesContingentValuesByIdEmployeesContingent(idEmployeesContingent, idEmployees);
        }

        public DataTable getEmployeeContingentValues(string idEmployee)
        {
            // Contingent values for one employee, returned directly.
            return dbEmployees.getEmployeeContingentValues(idEmployee);
        }

        public int addTaskManagementProductionUnfinishedTime(string idTaskManagementProductionUnfinished, string startDate, string endDate, string finished)
        {
            // Dates and the finished value all travel as strings.
            return dbAuxTables.addTaskManagementProductionUnfinishedTime(idTaskManagementProductionUnfinished, startDate, endDate, finished);
        }

        public int updateTaskManagementProductionUnfinishedTime(string idTaskManagementProductionUnfinished, string endDate, string finished)
        {
            // The same string arguments, without a start date.
            return dbAuxTables.updateTaskManagementProductionUnfinishedTime(idTaskManagementProductionUnfinished, endDate, finished);
        }

        public DataTable getTaskManagementProductionUnfinishedTime(string idTaskManagementProductionUnfinished)
        {
            // Unwraps the first table for one unfinished row.
            return dbAuxTables.getTaskManagementProductionUnfinishedTime(idTaskManagementProductionUnfinished)?.Tables[0];
        }

        //Employees Task Management Index

        public DataTable getEmployeesTaskManagementIndex(string idEmployee)
        {
            // Per-employee task index rows, returned directly.
            return dbEmployees.getEmployeesTaskManagementIndex(idEmployee);
        }

        public string addEmployeesTaskManagementIndex(string idEmployees, string idTaskManagement, int taskManagementIndexType, double taskManagementIndexValue)
        {
            // The index type is an int and the value a double. The new id comes back as a string.
            return dbEmployees.addEmployeesTaskManagementIndex(idEmployees, idTaskManagement, taskManagementIndexType, taskManagementIndexValue);
        }

        public int updateEmployeesTaskManagementIndex(string idEmployeesTaskManagementIndex, string idEmployees, string idTaskManagement, int taskManagementIndexType, double taskManagementIndexValue)
        {
            // Same fields as the add, plus the row id.
            return dbEmployees.updateEmployeesTaskManagementIndex(idEmployeesTaskManagementIndex, idEmployees, idTaskManagement, taskManagementIndexType, taskManagementIndexValue);
        }

        public int deleteEmployeesTaskManagementIndex(string idEmployeesTaskManagementIndex)
        {
            // Removes one index row by its id.
            return dbEmployees.deleteEmployeesTaskManagementIndex(idEmployeesTaskManagementIndex);
        }

        public DataTable GetAllChanges(string listIdEmployees, DateTime startDate, DateTime endDate)
        {
            // Several employees in one string, over the period.
            return dbEmployees.GetAllChanges(listIdEmployees, startDate, endDate);
        }

        public DataTable GetApprovalsById(string idGeneral)
        {
            // Approvals by the general id, returned directly.
            return dbEmployees.GetApprovalsById(idGeneral);
        }

        public int DeleteApprovals(string idApprovals)
        {
            // Removes one approval by its id.
            return dbEmployees.DeleteApprovals(idApprovals);
        }


        public DataTable getEmployeesToApprove()
        {
            // Unwraps the first table. A null DataSet gives null.
            return dbEmployees.getEmployeesToApprove()?.Tables[0];
        }


        /**
         * Insert a user in a Device. Used in Simulador Inbio
         **/
        public int AddUserToDevice(string PIN, string Name, string Pri, string Password, string Card, string Grp, string Tz, string serialNumber, string idDevice, string idUser)
        {
            // All ten arguments go on unchanged. serialNumber and idDevice identify the device.
            return dbAuxTables.AddUserToDevice(PIN, Name, Pri, Password, Card, Grp, Tz, serialNumber, idDevice, idUser);
        }

        /**
         * Delete a user from a Device. Used in Simulador Inbio
         **/
        public int DelUserFromDevice(string PIN, string serialNumber, string idDevice, string idUser)
        {
            // Removes one user by PIN from the device.
            return dbAuxTables.DelUserFromDevice(PIN, serialNumber, idDevice, idUser);
        }

        /**
         * Delete a user FP from a Device. Used in Simulador Inbio
         **/
        public int DelUserFPFromDevice(string PIN, string FPID, string serialNumber, string idDevice, string idUser)
        {
            // idDevice and idUser are accepted but not passed on to the data layer.
            return dbAuxTables.DelUserFPFromDevice(PIN, FPID, serialNumber);
        }

        /**
        * Insert a user FP in a Device. Used in Simulador Inbio
        **/
        public int AddUserFPToDevice(string PIN, string FPID, string Valid, string TMP, string serialNumber, string idDevice, string idUser)
        {
            // idDevice and idUser are accepted but not passed on to the data layer.
            return dbAuxTables.AddUserFPToDevice(PIN, FPID, Valid, TMP, serialNumber);
        }

        /**
         * Insert a user Face in a Device. Used in Simulador Inbio
         **/
        public int AddUserFaceToDevice(string PIN, string FID, string Valid, string TMP, string serialNumber, string idDevice, string idUser)
        {
            // Unlike the two fingerprint calls above, the face call passes idDevice and idUser on.
            return dbAuxTables.AddUserFaceToDevice(PIN, FID, Valid, TMP, serialNumber, idDevice, idUser);
        }

        /**
         * Insert a user command execute. Used in Simulador Inbio
         **/
        public int AddCommand(string command, string serialNumber, string idDevice, string idUser)
        {
            // Queues the command text for the device, with the device and user ids.
            return dbAuxTables.AddCommand(command, serialNumber, idDevice, idUser);
        }


        /**
         * Get total employees extra hours from interval of time. Used in Simulador Inbio
        **/
        public int GetTotalWorkResumeExtraHours(string listIdEmployees, DateTime startDate, DateTime endDate)
        {
            // Returns an int total from Schedules.
            return dbSchedules.GetTotalWorkResumeExtraHours(listIdEmployees, startDate, endDate);
        }

        /**
        * Get employees absences by report configuration
        **/
        public DataTable GetEmployeesAbsencesByList(string listEmployees, DateTime startDate, DateTime endDate, bool onlyToExport)
        {
            // onlyToExport is passed on with the period.
            return dbEmployees.GetEmployeesAbsencesByList(listEmployees, startDate, endDate, onlyToExport);
        }

        public string addEmployeesComplaints(string idEmployees, DateTime date, double value)
        {
            // value is a double. The new id comes back as a string.
            return dbEmployees.addEmployeesComplaints(idEmployees, date, value);
        }

        public DataTable getEmployeesComplaints(string idEmployee)
        {
            // Complaint rows for one employee, returned directly.
            return dbEmployees.getEmployeesComplaints(idEmployee);
        }

        public int deleteEmployeesComplaints(string idEmployeesComplaints)
        {
            // Removes one complaint by its id.
            return dbEmployees.deleteEmployeesComplaints(idEmployeesComplaints);
        }

        //Get employee's presence on task
        public DataTable getEmployeesDoingTaskManagementsInDate(string code, DateTime date)
        {
            // The task code and date are passed on unchanged.
            return dbEmployees.getEmployeesDoingTaskManagementsInDate(code, date);
        }

        /**Scheduling Tasks**/
        public DataTable GetAllSchedulingTasks()
        {
            // Every scheduling row, returned directly.
            return dbAuxTables.GetAllSchedulingTasks();
        }

        public DataTable GetAllSchedulingTasksByDate(DateTime date)
        {
            // Scheduling rows for one date.
            return dbAuxTables.GetAllSchedulingTasksByDate(date);
        }

        public int addSchedulingTasks(string idDevices, DateTime startDate, DateTime endDate, string mondayTasks, string tuesdayTasks, string wednesdayTasks, string thursdayTasks, string fridayTasks, string saturdayTasks, string sundayTasks)
        {
            // Seven per-weekday task lists are passed as strings in Monday-to-Sunday order.
            return dbAuxTables.addSchedulingTasks(idDevices, startDate, endDate, mondayTasks, tuesdayTasks, wednesdayTasks, thursdayTasks, fridayTasks, saturdayTasks, sundayTasks);
        }

        public int deleteSchedulingTasks(string idSchedulingTasks)
        {
            // Removes one scheduling row by its id.
            return dbAuxTables.deleteSchedulingTasks(idSchedulingTasks);
        }

        /**SchoolSchedules**/

        //Get All
        public DataTable GetAllSchoolSchedules()
        {
            // Every school schedule, returned directly.
            return dbAuxTables.GetAllSchoolSchedules();
        }

        //Get 1 row
        public DataTable GetSchoolSchedulesById(string idSchoolSchedules)
        {
            // Single school schedule by id.
            return dbAuxTables.GetSchoolSchedulesById(idSchoolSchedules);
        }

        //Insert row
        public string addSchoolSchedules(string idCostCenter, string number, string name, string courseNumber, string academicGroup, string matter, DateTime startTime, DateTime endTime, string classSection, string model, string course)
        {
            // Eleven arguments go on in declaration order. The string returned by AuxTables passes
            // straight back.
            return dbAuxTables.addSchoolSchedules(idCostCenter, number, name, courseNumber, academicGroup, matter, startTime, endTime, classSection, model, course);
        }

        //Update row
        public int changeSchoolSchedules(string idSchoolSchedules, string idCostCenter, string number, string name, string courseNumber, string academicGroup, string matter, DateTime startTime, DateTime endTime, string classSection, string model, string course)
        {
            // Twelve arguments, with the row id added in front of the insert's eleven.
            return dbAuxTables.changeSchoolSchedules(idSchoolSchedules, idCostCenter, number, name, courseNumber, academicGroup, matter, startTime, endTime, classSection, model, course);
        }

        //Delete row
        public int deleteSchoolSchedules(string idSchoolSchedules)
        {
            // Removes one school schedule by its id.
            return dbAuxTables.deleteSchoolSchedules(idSchoolSchedules);
        }


        /**SchoolSchedulesScales**/

        //Get All
        public DataTable GetAllSchoolSchedulesScales()
        {
            // Every school-schedule scale, returned directly.
            return dbAuxTables.GetAllSchoolSchedulesScales();
        }

        //GetSchoolSchedulesScalesByListEmployeeAndPeriod
        public DataTable GetSchoolSchedulesScalesByListEmployeeAndPeriod(string listIdEmployees, DateTime startDate, DateTime endDate)
        {
            // Several employees in one string, over the period.
            return dbAuxTables.GetSchoolSchedulesScalesByListEmployeeAndPeriod(listIdEmployees, startDate, endDate);
        }

        //Insert row
        public string addSchoolSchedulesScales(string idEmployees, DateTime startDate, DateTime endDate, string mondaySchoolSchedules, string tuesdaySchoolSchedules, string wednesdaySchoolSchedules, string thursdaySchoolSchedules, string fridaySchoolSchedules, string saturdaySchoolSchedules, string sundaySchoolSchedules)
        {
            // Seven weekday lists in Monday-to-Sunday order, as in addSchedulingTasks.
            return dbAuxTables.addSchoolSchedulesScales(idEmployees, startDate, endDate, mondaySchoolSchedules, tuesdaySchoolSchedules, wednesdaySchoolSchedules, thursdaySchoolSchedules, fridaySchoolSchedules, saturdaySchoolSchedules, sundaySchoolSchedules);
        }

        //Delete row
        public int deleteSchoolSchedulesScales(string idSchoolSchedulesScales)
        {
            // Removes one scale by its id.
            return dbAuxTables.deleteSchoolSchedulesScales(idSchoolSchedulesScales);
        }


        /**EmployeesPalm**/
        public DataTable GetEmployeesPalm(string idEmployee)
        {
            // Palm records for one employee, returned directly.
            return dbEmployees.GetEmployeesPalm(idEmployee);
        }


        /**EmployeesPackageHours**/
        public DataTable getEmployeesPackageHours(string idEmployee)
        {
            // Package-hours rows for one employee, returned directly.
            return dbEmployees.getEmployeesPackageHours(idEmployee);
        }

        /**Get Movements Details **/
        public DataTable GetMovimentsFromDevice(string idDevices, bool onlyNotImported, bool filterByDate, DateTime startDate, DateTime endDate)
        {
            // The three flags and dates are passed on. The first table is unwrapped.
            return dbMoviments.GetMovimentsFromDevice(idDevices, onlyNotImported, filterByDate, startDate, endDate)?.Tables[0];
        }

        public DataTable GetMovimentsFromDeviceReport(string listIdDevices, bool all, DateTime startDate, DateTime endDate)
        {
            // Report variant. all replaces the two flags above, and the first table is unwrapped.
            return dbMoviments.GetMovimentsFromDeviceReport(listIdDevices, all, startDate, endDate)?.Tables[0];
        }

        /// <summary>
        /// Runs arbitrary SQL text. With ignoreSendToCloud set, the send-to-cloud behaviour in
        /// AuxTables is skipped for this call.
        /// </summary>
        public int ExecuteQueries(string strSql, bool ignoreSendToCloud=false)
        {
            return dbAuxTables.ExecuteQueries(strSql, ignoreSendToCloud);
        }

        public int AddWorkCodeToDevice(string code, string name, string serialNumber, string idDevice, string idUser)
        {
            // Device and user ids go on with the work code and name.
            return dbAuxTables.AddWorkCodeToDevice(code, name, serialNumber, idDevice, idUser);
        }

        public int DeleteWorkCodeFromDevice(string code, string serialNumber, string idDevice, string idUser)
        {
            // The delete counterpart, keyed by code.
            return dbAuxTables.DeleteWorkCodeFromDevice(code, serialNumber, idDevice, idUser);
        }

        public int GetTotalHoursPackageFromEmployeeAndDate(string idEmployee, DateTime startDate, DateTime endDate, int option, bool includeManual)
        {
            // Returns an int, while the compensatory-break total below returns a double.
            return dbHoursPackage.GetTotalHoursPackageFromEmployeeAndDate(idEmployee, startDate, endDate, option, includeManual);
        }

        public DataTable GetCareerFunctionByListOfEmployeesAndDate(string listIdEmployees, DateTime date)
        {
            // Several employees in one string, at one date.
            return dbEmployees.GetCareerFunctionByListOfEmployeesAndDate(listIdEmployees, date);
        }

        public DataTable GetBirthdaysOfMonth(string idUser, int month)
        {
            // month is an int, passed on with the user id.
            return dbEmployees.GetBirthdaysOfMonth(idUser, month);
        }

        /**
        * Get employees training records accumulated per year.
        **/
        public DataTable GetTrainingAccumulatedByYear(string listIdEmployees, int year)
        {
            // Several employees in one string for one year.
            return dbEmployees.GetTrainingAccumulatedByYear(listIdEmployees, year);
        }

        #region EmployeesSalary
        public DataTable getSalaryType()
        {
            // Salary types, returned directly.
            return dbEmployees.getSalaryType();
        }

        public string AddEmployeesSalary(string idSalaryType, string idEmployees, DateTime date, double value, string fileName, byte[] fileBytes)
        {
            // fileBytes and fileName go on with the salary value. The new id comes back as a
            // string.
            return dbEmployees.AddEmployeesSalary(idSalaryType, idEmployees, date, value, fileName, fileBytes);
        }

        public DataTable GetEmployeesSalary(string idEmployee)
        {
            // Salary rows for one employee.
            return dbEmployees.GetEmployeesSalary(idEmployee);
        }

        public int DeleteEmployeesSalary(string idEmployeesSalary)
        {
            // Removes one salary row by its id.
            return dbEmployees.DeleteEmployeesSalary(idEmployeesSalary);
        }

        /**
        * Get employees salary records accumulated per month.
        **/
        public DataTable GetSalaryAccumulatedByMonth(string listIdEmployees, int month, int year)
        {
            // month and year are separate ints.
            return dbEmployees.GetSalaryAccumulatedByMonth(listIdEmployees, month, year);
        }
        #endregion


        /**
        * Zonas e Geofences
        **/

        public DataTable GetZones(string idZones, bool onlyEnable = true)
        {
            // onlyEnable defaults to true and is passed on.
            return dbAuxTables.GetZones(idZones, onlyEnable);
        }

        public string AddZones(string name, DateTime startHour, DateTime endHour, string idEmployees)
        {
            // The start and end hours are DateTime values. The new zone id comes back as a string.
            return dbAuxTables.AddZones(name, startHour, endHour, idEmployees);
        }

        public int AddGeofences(string idPolygons, string idZones, string type, string radius, string coordinates)
        {
            // radius and coordinates arrive as strings.
            return dbAuxTables.AddGeofences(idPolygons, idZones, type, radius, coordinates);
        }

        public DataTable GetTaskMoviments(int option, string idUser)
        {
            // option and user id are passed on. The first table is unwrapped.
            return dbMoviments.GetTaskMoviments(option, idUser)?.Tables[0];
        }



        /** Get Employee using the card number to search*/
        public DataTable GetEmployeeFromCardNumber(string cardNumber)
        {
            // Looks the employee up by card number string.
            return dbEmployees.GetEmployeeFromCardNumber(cardNumber);
        }

        /**Get Deny Moviments**/
        public DataTable GetMovimentsDenied(DateTime start, DateTime end)
        {
            // Denied movements over the period, returned directly.
            return dbMoviments.GetMovimentsDenied(start, end);
        }

        /**Get INBIO Door Name**/
        public DataTable GetInbioDoorName(string idDevice, int doorID)
        {
            // doorID is an int passed with the device id.
            return dbMoviments.GetInbioDoorName(idDevice, doorID);
        }

        /**Get Visitors Deny Moviments**/
        public DataTable GetMovimentsVisitorsDenied(DateTime start, DateTime end)
        {
            // The visitor counterpart of GetMovimentsDenied.
            return dbMoviments.GetMovimentsVisitorsDenied(start, end);
        }

        //Manual Compensatory Break Balances
        public DataTable GetCompensatoryBreakManualAdjustments(string idEmployee)
        {
            // Manual adjustment rows for one employee.
            return dbHoursPackage.GetCompensatoryBreakManualAdjustments(idEmployee);
        }

        //Get total tempo de pausa compensatória do man package para o sgm usar na marcacao automatica de tarefas
        //Gestao de tempos compensatórios
        public double GetTotalCompensatoryBreakFromEmployeeAndDate(string idEmployee, DateTime startDate, DateTime endDate, int option, bool includeManual, bool onlyManual)
        {
            // Returns a double, unlike the int hours-package total, and takes two flags:
            // includeManual and onlyManual.
            return dbHoursPackage.GetTotalCompensatoryBreakFromEmployeeAndDate(idEmployee, startDate, endDate, option, includeManual, onlyManual);
        }

        //Table MailBox
        public DataTable GetMailBox(string idEmployees, bool all, int numberOfRegisters)
        {
            // numberOfRegisters and all are passed on to size the result.
            return dbAlerts.GetMailBox(idEmployees, all, numberOfRegisters);
        }

        public DataTable GetEmployeesNotAllowVacations(string idEmployees)
        {
            // Employees that may not take vacations, per the data method it calls.
            return dbEmployees.GetEmployeesNotAllowVacations(idEmployees);
        }

        public DataTable GetEmployeesParameters(string idEmployee)
        {
            // Parameter rows for one employee.
            return dbEmployees.GetEmployeesParameters(idEmployee);
        }

        #region Alerts SMS Methods

        /** ALERTS SMS **/
        public int AddAlertsSMS(string idEmployeesAlerts, string numberToSend, string messageToSend, bool checkSMSSendOnDate)
        {
            // checkSMSSendOnDate is passed on with the number and message.
            return dbAlerts.AddAlertsSMS(idEmployeesAlerts, numberToSend, messageToSend, checkSMSSendOnDate);
        }

        public int UpdateAlertsSMS(string idAlertsSMS, DateTime dateSend)
        {
            // Records the send date for one SMS.
            return dbAlerts.UpdateAlertsSMS(idAlertsSMS, dateSend);
        }

        public int DeleteAlertsSMS(string idAlertsSMS)
        {
            // Removes one SMS by its id.
            return dbAlerts.DeleteAlertsSMS(idAlertsSMS);
        }

        public DataTable GetSMSToSend()
        {
            // Queued SMS messages, returned directly.
            return dbAlerts.GetSMSToSend();
        }

        public int GetTotalOfSMSSended() {
            // Returns an int count from the alerts data class.
            return dbAlerts.GetTotalOfSMSSended();
        }


        #endregion

        public DataTable GetVisitorsToNotify()
        {
            // Visitors awaiting notification, returned directly.
            return dbEmployees.GetVisitorsToNotify();
        }

        public int UpdateVisitorsNotification(string idVisitorsNotification)
        {
            // Marks one notification by its id.
            return dbEmployees.UpdateVisitorsNotification(idVisitorsNotification);
        }

        public int UpdateLastEmailSend(string idDevices)
        {
            // Updates one device's last-email record.
            return dbDevices.UpdateLastEmailSend(idDevices);
        }

        public DataTable GetTeleworkPictures(string listEmployees, DateTime startDate, DateTime endDate)
        {
            // Several employees in one string, over the period.
            return dbEmployees.GetTeleworkPictures(listEmployees, startDate, endDate);
        }

        public DataTable GetTeleworkPicturesByMovement(string idMoviments, int option)//0-idMoviments;1-idMovimentsLogs
        {
            return dbEmployees.GetTeleworkPicturesByMovement(idMoviments, option);
        }

        public DataTable GetLastEmployeeMovimentsTelework(string idEmployee, int numberOfMovs)
        {
            // numberOfMovs is passed on. The first table is unwrapped.
            return dbMoviments.GetLastEmployeeMovimentsTelework(idEmployee, numberOfMovs)?.Tables[0];
        }

        public DataTable GetLastMovimentsTelework(int numberOfMovs, string idUser, DateTime startDate, DateTime endDate)
        {
            // The user id restricts the rows in the data class. The first table is unwrapped.
            return dbMoviments.GetLastMovimentsTelework(numberOfMovs, idUser, startDate, endDate)?.Tables[0];
        }

        public DataTable GetMovimentsTeleworkIdEmployees(string idsEmployees, DateTime startDate, DateTime endDate)
        {
            // Several employees in one string. The first table is unwrapped.
            return dbMoviments.GetMovimentsTeleworkIdEmployees(idsEmployees, startDate, endDate)?.Tables[0];
        }

        /** Get users and last time to verify who is online by ActiveTelework **/
        public int GetTelewrokUsersOnline()
        {
            // Returns an int count straight from the movement data class.
            return dbMoviments.GetTelewrokUsersOnline();
        }

        public DataTable GetCommands(int option, DateTime startDate = default(DateTime), DateTime endDate = default(DateTime), string idDevices = "", string idUsers = "", bool byUpdatedAt = false, string listIdDevices="", string order = "")
        {
            // Every filter but option is optional. The date defaults are DateTime.MinValue and the
            // string defaults are empty, and all are passed on as they are.
            return dbAuxTables.GetCommands(option, startDate, endDate, idDevices, idUsers, byUpdatedAt, listIdDevices, order);
        }

        public int DeleteCommand(string idCommandsDevices, int done, string lastMessage, string logMessage)
        {
            // done is an int, passed with the two message strings.
            return dbAuxTables.DeleteCommand(idCommandsDevices, done, lastMessage, logMessage);
        }

        public DataTable GetUsersInDevice(string idDevice,int doorsInbio)
        {
            // doorsInbio is an int passed with the device id.
            return dbDevices.GetUsersInDevice(idDevice,doorsInbio);
        }

        public DataTable GetVisitorsInDevice(string idDevice,int doorsInbio)
        {
            // The visitor counterpart of GetUsersInDevice.
            return dbDevices.GetVisitorsInDevice(idDevice,doorsInbio);
        }

        public DataTable GetTemperatureRecord(int type, DateTime startDate, DateTime endDate)
        {
            // type is an int passed with the period.
            return dbAuxTables.GetTemperatureRecord(type, startDate, endDate);
        }

        public int UpdateEmployee(string idEmployees, int number, string name, DateTime dateBirth, bool enable, string rhEmployeeNumber, int gender)
        {
            // Another UpdateEmployee overload, declared apart from the others, that writes number,
            // name, birth date, enabled flag, rhEmployeeNumber and gender.
            return dbEmployees.UpdateEmployee(idEmployees, number, name, dateBirth, enable, rhEmployeeNumber, gender);
        }


        public DataTable GetOlderVacationsToApprove(string idEmployees, int year)
        {
            // Unwraps the first table for the employees and year.
            return dbEmployees.GetOlderVacationsToApprove(idEmployees, year)?.Tables[0];
        }

        public int AddZonesTaskManagement(string idZones, string idTaskManagement)
        {
            // Links one zone to one task.
            return dbAuxTables.AddZonesTaskManagement(idZones, idTaskManagement);
        }

        public int UpdateZonesEmployees(string idZones, string idEmployees)
        {
            // Replaces or sets the employees of a zone through AuxTables.
            return dbAuxTables.UpdateZonesEmployees(idZones, idEmployees);
        }

        public DataTable GetZonesOfTaskManagement(string idTaskManagement)
        {
            // Zones linked to one task, returned directly.
            return dbAuxTables.GetZonesOfTaskManagement(idTaskManagement);
        }

        public DataTable GetAllEmployeeMovimentsWithoutWorkCodeFrominterval(string idEmployee, DateTime start, DateTime end, bool accessMoviments = false)
        {
            // accessMoviments defaults to false. The first table is unwrapped.
            return dbMoviments.GetAllEmployeeMovimentsWithoutWorkCodeFrominterval(idEmployee, start, end, accessMoviments)?.Tables[0];
        }

        public DataTable GetEmployeesTaskManagement(string idEmployees)
        {
            // Task rows for the given employees.
            return dbAuxTables.GetEmployeesTaskManagement(idEmployees);
        }

        //Delete employee's photofaces with unchecked visible light
        public int DeleteEmployeeFaceVisibleLightAll(string idEmployee)
        {
            // Removes only the face records with visible light unchecked, per the data method it
            // calls.
            return dbEmployees.DeleteEmployeeFaceVisibleLightAll(idEmployee);
        }

        //Delete employee's BioPhoto (webclient)
        public int DeleteEmployeeBioPhotoAll(string idEmployee)
        {
            // Removes every bio photo for the employee.
            return dbEmployees.DeleteEmployeeBioPhotoAll(idEmployee);
        }

        //Delete employee's palm
        public int DeleteEmployeePalmAll(string idEmployee)
        {
            // Removes every palm record for the employee.
            return dbEmployees.DeleteEmployeePalmAll(idEmployee);
        }


        /**
        ** Get Employees Details Access
        **/
        public DataTable GetEmployeesDetailAccess()
        {
            // No arguments, returned directly.
            return dbEmployees.GetEmployeesDetailAccess();
        }

        //Ver horas extraordinárias aprovadas a partir do resumo
        public DataTable GetWorkResumeExtraHoursDetailsWithEmployee(string idWorkResume)
        {
            // Looks rows up by work-resume id rather than by employee.
            return dbEmployees.GetWorkResumeExtraHoursDetailsWithEmployee(idWorkResume);
        }

        //Ver horas extraordinárias aprovadas e horas de trabalho por aprovar
        public DataTable GetWorkResumeExtraHoursDetails(string listIdEmployees, DateTime startDate, DateTime endDate, bool onlyApproved)
        {
            // onlyApproved is passed on with the list and period.
            return dbEmployees.GetWorkResumeExtraHoursDetails(listIdEmployees, startDate, endDate, onlyApproved);
        }

        /** Get Employees Month Balance of Hours **/
        public DataTable GetEmployeesMonthBalanceByMonthAndYear(string idEmployees, int month, int year)
        {
            // month and year are separate ints.
            return dbEmployees.GetEmployeesMonthBalanceByMonthAndYear(idEmployees, month, year);
        }

        /**Get Employee Moviments Without WorkCode filter by devices ids**/
        public DataTable GetEmployeesMovimentsWithoutWorkCodeFromintervalAndFilterByDevices(string listIdEmployees, string listIdDevices, DateTime start, DateTime end, bool accessMoviments = false)
        {
            // Employee and device lists both arrive as strings. The first table is unwrapped.
            return dbMoviments.GetEmployeesMovimentsWithoutWorkCodeFromintervalAndFilterByDevices(listIdEmployees, listIdDevices, start, end, accessMoviments)?.Tables[0];
        }

        // Get watchman combat employee's movements Web
        public DataTable GetEmployeesMovimentsWithoutWorkCodeFrominterval(string listIdEmployees, DateTime start, DateTime end, bool accessMoviments = false)
        {
            // Same as the call above without the device filter.
            return dbMoviments.GetEmployeesMovimentsWithoutWorkCodeFrominterval(listIdEmployees, start, end, accessMoviments)?.Tables[0];
        }

        /**PatrolPoints**/
        public DataTable GetPatrolPoints(string idPatrolPoints)
        {
            // Patrol points by id, returned directly.
            return dbAuxTables.GetPatrolPoints(idPatrolPoints);
        }

        public int AddPatrolPoints(string name, string card)
        {
            // Returns an int, while AddPatrolRoute below returns the new id as a string.
            return dbAuxTables.AddPatrolPoints(name, card);
        }

        public int ChangePatrolPoints(string idPatrolPoints, string name, string card)
        {
            // Same fields as the add, plus the point id.
            return dbAuxTables.ChangePatrolPoints(idPatrolPoints, name, card);
        }

        public int DeletePatrolPoints(string idPatrolPoints)
        {
            // Removes one point by its id.
            return dbAuxTables.DeletePatrolPoints(idPatrolPoints);
        }

        /**PatrolEvents**/
        public DataTable GetPatrolEvents(string idPatrolEvents)
        {
            // Patrol events by id, returned directly.
            return dbAuxTables.GetPatrolEvents(idPatrolEvents);
        }

        public int AddPatrolEvents(string name, string card)
        {
            // Same shape as AddPatrolPoints.
            return dbAuxTables.AddPatrolEvents(name, card);
        }

        public int ChangePatrolEvents(string idPatrolEvents, string name, string card)
        {
            // Same fields as the add, plus the event id.
            return dbAuxTables.ChangePatrolEvents(idPatrolEvents, name, card);
        }

        public int DeletePatrolEvents(string idPatrolEvents)
        {
            // Removes one event by its id.
            return dbAuxTables.DeletePatrolEvents(idPatrolEvents);
        }


        /**PatrolRoute**/
        public DataTable GetPatrolRoute(string idPatrolRoute)
        {
            // Patrol routes by id, returned directly.
            return dbAuxTables.GetPatrolRoute(idPatrolRoute);
        }

        public string AddPatrolRoute(string name)
        {
            // Returns the new route id as a string, for use in the route-point and route-event
            // links.
            return dbAuxTables.AddPatrolRoute(name);
        }

        public int ChangePatrolRoute(string idPatrolRoute, string name)
        {
            // Only the name changes.
            return dbAuxTables.ChangePatrolRoute(idPatrolRoute, name);
        }

        public int DeletePatrolRoute(string idPatrolRoute)
        {
            // Removes one route by its id.
            return dbAuxTables.DeletePatrolRoute(idPatrolRoute);
        }


        /**PatrolRoutePoints**/

        public DataTable GetPatrolRoutePoints(string idPatrolRoute)
        {
            // Points of one route, returned directly.
            return dbAuxTables.GetPatrolRoutePoints(idPatrolRoute);
        }

        public int AddPatrolRoutePoints(string idPatrolRoute, string idPatrolPoints)
        {
            // Links one point to one route.
            return dbAuxTables.AddPatrolRoutePoints(idPatrolRoute, idPatrolPoints);
        }

        public int DeletePatrolRoutePointsByPatrolRoute(string idPatrolRoute)
        {
            // Removes every point link of the route in one call.
            return dbAuxTables.DeletePatrolRoutePointsByPatrolRoute(idPatrolRoute);
        }


        /**PatrolRouteEvents**/

        public DataTable GetPatrolRouteEvents(string idPatrolRoute)
        {
            // Events of one route, returned directly.
            return dbAuxTables.GetPatrolRouteEvents(idPatrolRoute);
        }

        public int AddPatrolRouteEvents(string idPatrolRoute, string idPatrolEvents)
        {
            // Links one event to one route.
            return dbAuxTables.AddPatrolRouteEvents(idPatrolRoute, idPatrolEvents);
        }

        public int DeletePatrolRouteEventsByPatrolRoute(string idPatrolRoute)
        {
            // Removes every event link of the route in one call.
            return dbAuxTables.DeletePatrolRouteEventsByPatrolRoute(idPatrolRoute);
        }

        /**PatrolLogs**/
        public DataTable CheckDuplicatePatrolLogs(string idEmployees, DateTime date)
        {
            // A separate call from AddPatrolLogs. Nothing here runs this check before an insert.
            return dbAuxTables.CheckDuplicatePatrolLogs(idEmployees, date);
        }

        public int AddPatrolLogs(string idEmployees, string idPatrolPoints, string idPatrolEvents, string idPatrolRoute, DateTime date)
        {
            // Employee, point, event and route ids go on with the date.
            return dbAuxTables.AddPatrolLogs(idEmployees, idPatrolPoints, idPatrolEvents, idPatrolRoute, date);
        }
        public DataTable GetPatrolRoutePointsByIdPoint(string idPatrolPoints)
        {
            // Route-point links looked up by point id.
            return dbAuxTables.GetPatrolRoutePointsByIdPoint(idPatrolPoints);
        }

        public DataTable GetPatrolRouteEventsByIdEvent(string idPatrolEvents)
        {
            // Route-event links looked up by event id.
            return dbAuxTables.GetPatrolRouteEventsByIdEvent(idPatrolEvents);
        }

        public DataTable GetPatrolLogs(string listIdEmployees)
        {
            // Several employees in one string.
            return dbAuxTables.GetPatrolLogs(listIdEmployees);
        }

        /** GET AND DELETE SINCRONIZAÇÃO EMPLOYEES **/

        public int DeleteCloudServiceEmployees(string idCloudService)
        {
            // Removes every employee link of one cloud service.
            return dbAuxTables.DeleteCloudServiceEmployees(idCloudService);
        }

        public DataTable GetCloudServiceEmployees(string idCloudService)
        {
            // Employee links of one cloud service, returned directly.
            return dbAuxTables.GetCloudServiceEmployees(idCloudService);
        }

        public DataTable GetCloudServiceTaskByName(string name)
        {
            // Looks the task up by name.
            return dbAuxTables.GetCloudServiceTaskByName(name);
        }

        public DataTable GetSectors(string idSectors, int number = -1)
        {
            // number defaults to -1 and is passed on unchanged.
            return dbTaskManagement.GetSectors(idSectors, number);
        }

        public DataTable GetSectorsByCode(string code)
        {
            // Looks sectors up by code.
            return dbTaskManagement.GetSectorsByCode(code);
        }

        public DataTable GetSectorsMachines(string idSectors)
        {
            // Machines of one sector.
            return dbTaskManagement.GetSectorsMachines(idSectors);
        }

        public string AddOrUpdateSectors(string idSectors, int number, string name, bool active, bool lastSector, string codeEticadata)
        {
            // The string returned by the data class passes straight back.
            return dbTaskManagement.AddOrUpdateSectors(idSectors, number, name, active, lastSector, codeEticadata);
        }

        public int AddSectorsMachines(string idSectors, string idMachines)
        {
            // Links one machine to one sector.
            return dbTaskManagement.AddSectorsMachines(idSectors, idMachines);
        }

        public int DeleteSectorsMachines(string idSectors)
        {
            // Takes only the sector id, so every machine link of that sector goes in one call.
            return dbTaskManagement.DeleteSectorsMachines(idSectors);
        }

        public DataTable GetMachinesNotInSectors(string idSectors)
        {
            // Unwraps the first table of machines outside the sector.
            return dbTaskManagement.GetMachinesNotInSectors(idSectors)?.Tables[0];
        }

        public DataTable GetMovimentsFromIntervalByCreatedAt(List<string> idEmpl, DateTime start, DateTime end)
        {
            // The list is passed on as the same object. Rows are matched by creation time.
            return dbMoviments.GetMovimentsFromIntervalByCreatedAt(idEmpl, start, end);
        }

        public DataTable GetSectorsDependent(string idSectors)
        {
            // Dependent sectors of one sector.
            return dbTaskManagement.GetSectorsDependent(idSectors);
        }

        public int AddSectorsDependent(string idSectorsMain, string idSectorsSecondary)
        {
            // Main sector first, then secondary. Both are strings, so a swap still compiles.
            return dbTaskManagement.AddSectorsDependent(idSectorsMain, idSectorsSecondary);
        }

        public int DeleteSectorsDependent(string idSectors)
        {
            // Removes the dependency links of one sector.
            return dbTaskManagement.DeleteSectorsDependent(idSectors);
        }

        public DataTable GetSectorsNotDependent(string idSectors)
        {
            // Sectors not dependent on the given one.
            return dbTaskManagement.GetSectorsNotDependent(idSectors);
        }

        public int AddTaskManagementSectors(string idTaskManagement, string idSectors, int orderSectors, bool done, bool isAvailable)
        {
            // orderSectors, done and isAvailable go on with the two ids.
            return dbTaskManagement.AddTaskManagementSectors(idTaskManagement, idSectors, orderSectors, done, isAvailable);
        }

        public DataTable GetTaskManagementSectors(string idTaskManagement)
        {
            // Sector links of one task.
            return dbTaskManagement.GetTaskManagementSectors(idTaskManagement);
        }

        public DataTable GetTaskDetailsWithSectors(string listIdTaskManagement, DateTime startDate, DateTime endDate)
        {
            // startDate and endDate are accepted but not used in the query.
            return dbTaskManagement.GetTaskDetailsWithSectors(listIdTaskManagement);
        }

        public DataTable GetEmployeeSector(string listIdEmployees, DateTime startDate, DateTime endDate)
        {
            // Several employees in one string, over the period.
            return dbTaskManagement.GetEmployeeSector(listIdEmployees, startDate, endDate);
        }

        public DataTable GetMachinesSector(string listIdMachines, DateTime startDate, DateTime endDate)
        {
            // Several machines in one string, over the period.
            return dbTaskManagement.GetMachinesSector(listIdMachines, startDate, endDate);
        }

        public DataTable GetSectorTime(string listIdSectors, DateTime startDate, DateTime endDate, bool justNotCompleted)
        {
            // justNotCompleted is passed on with the sector list and period.
            return dbTaskManagement.GetSectorTime(listIdSectors, startDate, endDate, justNotCompleted);
        }

        public int UpdateTaskManagementActive(string idTaskManagement, bool active)
        {
            // Sets the active flag of one task.
            return dbTaskManagement.UpdateTaskManagementActive(idTaskManagement, active);
        }

        public DataTable GetTaskManagementUpdatedInLastSector(DateTime date)
        {
            // Tasks updated in the last sector since the given date.
            return dbTaskManagement.GetTaskManagementUpdatedInLastSector(date);
        }

        public DataTable GetTimeZonesOfEmployeeForDate(string idEmployees, DateTime date)
        {
            // Time zones of the employee for one date.
            return dbSchedules.GetTimeZonesOfEmployeeForDate(idEmployees, date);
        }

        public DataTable GetCostCenterByName(string name)
        {
            // Looks the cost center up by name. GetCostCenterByCode below uses the code.
            return dbCostCenter.GetCostCenterByName(name);
        }

        public DataTable GetLastMovimentsExclusiveOfTaskdevices(int numberOfMovs, DateTime startDate, DateTime endDate)
        {
            // Unwraps the first table for the count and period.
            return dbMoviments.GetLastMovimentsExclusiveOfTaskdevices(numberOfMovs, startDate, endDate)?.Tables[0];
        }

        public int GetMaxEmployeeSuperior()
        {
            // Returns an int from the employee data class.
            return dbEmployees.GetMaxEmployeeSuperior();
        }

        public void AddEmployeesQRCode(string text, byte[] picture, string idEmployee)
        {
            // Returns nothing, so a failed insert shows only as an exception.
            dbEmployees.AddEmployeesQRCode(text, picture, idEmployee);
        }

        #region Alerts SMS
        public DataTable GetManualSMSToSend()
        {
            // Manual SMS messages queued for sending.
            return dbAlerts.GetManualSMSToSend();
        }

        public DataTable GetManualSMSPendingConfirmation()
        {
            // Manual SMS messages awaiting confirmation.
            return dbAlerts.GetManualSMSPendingConfirmation();
        }

        //Alerts SMS
        public DataTable GetAlertsSMSPendingConfirmation()
        {
            // Alert SMS messages awaiting confirmation.
            return dbAlerts.GetAlertsSMSPendingConfirmation();
        }


        public int UpdateManualSMS(string idAlertsSMS, DateTime dateSend, int id)
        {
            // The extra int id goes on with the send date.
            return dbAlerts.UpdateManualSMS(idAlertsSMS, dateSend, id);
        }

        public int UpdateManualSMSConfirmation(string idAlertsSMS, DateTime date)
        {
            // Records the confirmation date of one manual SMS.
            return dbAlerts.UpdateManualSMSConfirmation(idAlertsSMS, date);
        }

        // Alerts SMS
        public int UpdateAlertsSMSConfirmation(string idAlertsSMS, DateTime date)
        {
            // Records the confirmation date of one alert SMS.
            return dbAlerts.UpdateAlertsSMSConfirmation(idAlertsSMS, date);
        }

        public DataTable GetManualSMSByNumber(string number)
        {
            // Looks manual SMS messages up by number.
            return dbAlerts.GetManualSMSByNumber(number);
        }

        public int AddManualSMSResponses(string idManualSMS, string number, string message, DateTime dateReceived)
        {
            // Stores one response with its received date.
            return dbAlerts.AddManualSMSResponses(idManualSMS, number, message, dateReceived);
        }
        #endregion

        public DataTable GetAllEmployeesToExport(string idUser, bool decrypt = true) {
            // decrypt defaults to true, as in getEmployee.
            return dbEmployees.GetAllEmployeesToExport(idUser, decrypt);
        }

        // track 6732
        public DataTable GetEmployeesScalesServicesByDate(string idScalesServices, DateTime startDate, DateTime endDate)
        {
            // Employees of one scales service over the period.
            return dbScalesServices.GetEmployeesScalesServicesByDate(idScalesServices, startDate, endDate);
        }

        public int DeleteTaskManagementSectors(string idTaskManagement, string idSectors)
        {
            // Removes the link of one sector from one task.
            return dbTaskManagement.DeleteTaskManagementSectors(idTaskManagement, idSectors);
        }

        public DataTable GetTaskManagementEmployeesOrMachinesMovementsBySectorsAndTask(string listIdSectors, string listIdTasks, DateTime startDate, DateTime endDate, bool onlyOpen = false)
        {
            // onlyOpen defaults to false and is passed on.
            return dbTaskManagement.GetTaskManagementEmployeesOrMachinesMovementsBySectorsAndTask(listIdSectors, listIdTasks, startDate, endDate, onlyOpen);
        }

        public int DeleteManualSMS(string idManualSMS)
        {
            // Removes one manual SMS by its id.
            return dbAlerts.DeleteManualSMS(idManualSMS);
        }

        public DataTable GetTaskManagementEmployeesOrMachinesMovementsDetails(string idTaskManagementEmployeesOrMachinesMovements)
        {
            // Details of one movement row by its id.
            return dbTaskManagement.GetTaskManagementEmployeesOrMachinesMovementsDetails(idTaskManagementEmployeesOrMachinesMovements);
        }

        public DataTable GetTaskManagementSectorsDetails(string listIdTaskManagement)
        {
            // Several tasks in one string.
            return dbTaskManagement.GetTaskManagementSectorsDetails(listIdTaskManagement);
        }

        public DataTable GetTaskManagementSectorsGridInformation(string idSectors, string listDepartments, string idEmployees, bool showMovementsDone, bool showTasksDone)
        {
            // Two adjacent bools close the list, so their order matters when calling.
            return dbTaskManagement.GetTaskManagementSectorsGridInformation(idSectors, listDepartments, idEmployees, showMovementsDone, showTasksDone);
        }

        public DataTable GetMachinesBySectorAvailable(string idSectors)
        {
            // Machines available in one sector.
            return dbTaskManagement.GetMachinesBySectorAvailable(idSectors);
        }

        public DataTable GetEmployeesBySectorAvailable(string listDepartments, string idEmployees)
        {
            // Department list and employee ids go on unchanged.
            return dbTaskManagement.GetEmployeesBySectorAvailable(listDepartments, idEmployees);
        }

        //NewOrUpdateTaskManagementMoviment
        public string NewOrUpdateTaskManagementMoviment(string idTaskManagementEmployeesOrMachinesMovements, string idTaskManagement, string idEmployees, string idMachines, string idSectors, string idEmployeesThatStarted, string idEmployeesThatFinished, DateTime startDate, DateTime endDate, string done, bool onBreak, bool approved, DateTime extraHours, DateTime breakHours, DateTime driveHours, string observations)
        {
            // Sixteen arguments go on in declaration order. The string returned by the data class
            // passes straight back.
            return dbTaskManagement.NewOrUpdateTaskManagementMoviment(idTaskManagementEmployeesOrMachinesMovements, idTaskManagement, idEmployees, idMachines, idSectors, idEmployeesThatStarted, idEmployeesThatFinished, startDate, endDate, done, onBreak, approved, extraHours, breakHours, driveHours, observations);
        }

        public string UpdateTaskManagementEmployeesOrMachinesMovementsDone(string idTaskManagementEmployeesOrMachinesMovements, string idEmployeesThatFinished, DateTime endDate, bool onBreak)
        {
            // Closes one movement with the finishing employee and end date.
            return dbTaskManagement.UpdateTaskManagementEmployeesOrMachinesMovementsDone(idTaskManagementEmployeesOrMachinesMovements, idEmployeesThatFinished, endDate, onBreak);
        }

        public bool CheckIfTaskHasOpenMovements(string idSectors, string idTaskManagement)
        {
            // Returns a bool for the sector and task.
            return dbTaskManagement.CheckIfTaskHasOpenMovements(idSectors, idTaskManagement);
        }

        public string FinishTaskManagementSectors(string idTaskManagement, string idSectors)
        {
            // The string returned by the data class passes straight back.
            return dbTaskManagement.FinishTaskManagementSectors(idTaskManagement, idSectors);
        }

        public DataTable GetCostCenterByCode(string code)
        {
            // Looks the cost center up by code.
            return dbCostCenter.GetCostCenterByCode(code);
        }

        //Get Employees Reasons
        public DataTable GetEmployeesDatePeriodAbsencesByReasons(string listIdEmplyees, DateTime startDate, DateTime endDate, string listIdReasons, int filterOption)
        {
            // filterOption is an int passed with the lists and period.
            return dbEmployees.GetEmployeesDatePeriodAbsencesByReasons(listIdEmplyees, startDate, endDate, listIdReasons, filterOption);
        }

        //Get Users Sectors
        public DataTable GetUsersSectors(string idUsers)
        {
            // Unwraps the first table for one user.
            return dbAuxTables.GetUsersSectors(idUsers)?.Tables[0];
        }

        //non-processed instructations exports to xml sage erp
        public DataTable GetEmployeesWithNewExitTaskMovsOnPeriod(string code, DateTime start, DateTime end, bool byCreated = false, bool onlyNotSent = false, string listCodes = "")
        {
            // byCreated and onlyNotSent default to false, and listCodes to empty.
            return dbMoviments.GetEmployeesWithNewExitTaskMovsOnPeriod(code, start, end, byCreated, onlyNotSent, listCodes);
        }

        public int UpdateTaskManagementClosedOnSgm(string idTaskManagement, bool closedOnSgm)
        {
            // Sets the closed flag of one task.
            return dbTaskManagement.UpdateTaskManagementClosedOnSgm(idTaskManagement, closedOnSgm);
        }

        #region Canteen
        //Canteen Plates Type

        public int AddCanteenPlatesType(string idFather, string name)
        {
            // Parent id first, then name.
            return dbAuxTables.AddCanteenPlatesType(idFather, name);
        }

        public int EditCanteenPlatesType(string id, string idFather, string name)
        {
            // Same fields as the add, plus the type id.
            return dbAuxTables.EditCanteenPlatesType(id, idFather, name);
        }

        public int DeleteCanteenPlatesType(string id)
        {
            // Removes one plate type by its id.
            return dbAuxTables.DeleteCanteenPlatesType(id);
        }

        public DataTable GetCanteenPlatesType(string id = "")
        {
            // id defaults to empty and is passed on.
            return dbAuxTables.GetCanteenPlatesType(id);
        }

        //Canteen Plates
        public int AddCanteenPlates(string idCanteenPlatesType, string name)
        {
            // Plate type id first, then name.
            return dbAuxTables.AddCanteenPlates(idCanteenPlatesType, name);
        }

        public int EditCanteenPlates(string id, string idCanteenPlatesType, string name)
        {
            // Same fields as the add, plus the plate id.
            return dbAuxTables.EditCanteenPlates(id, idCanteenPlatesType, name);
        }

        public int DeleteCanteenPlates(string id)
        {
            // Removes one plate by its id.
            return dbAuxTables.DeleteCanteenPlates(id);
        }

        public DataTable GetCanteenPlates(string id = "", string listIdCanteenPlatesType = "")
        {
            // Both filters default to empty and are passed on.
            return dbAuxTables.GetCanteenPlates(id, listIdCanteenPlatesType);
        }
        #endregion

        // Get Employees Work resume
        public DataTable GetWorkResume(DateTime startDate, DateTime endDate, string idEmployee = "", string listIdEmployees = "", bool onlyWithErrors = false, bool orderDesc = false, bool onlyExtraHoursApproved = false, bool onlyExtraHoursGreaterThan0 = false, bool errorsAndNotApproved = false, bool onlyValidated = false)
        {
            // Ten arguments, all optional except the dates. Six adjacent bools close the list, so
            // named arguments keep them apart.
            return dbSchedules.GetWorkResume(startDate, endDate, idEmployee, listIdEmployees, onlyWithErrors, orderDesc, onlyExtraHoursApproved, onlyExtraHoursGreaterThan0, errorsAndNotApproved, onlyValidated);
        }

        // Update Moviments to mark manually classified as true
        public int UpdateMovimentsManualyClassifiedByEmployeeAndDate(string idEmployees, bool manualyClassified, DateTime startDate, DateTime endDate)
        {
            // The flag and period go on with the employee ids.
            return dbMoviments.UpdateMovimentsManualyClassifiedByEmployeeAndDate(idEmployees, manualyClassified, startDate, endDate);
        }

        #region CanteenMenu

        public int AddCanteenMenu(string name, bool onlyOnePlateType, bool allowSelectIndividualPlates, DateTime startTime, DateTime endTime, bool reservationsNeedToBeInWeekBefore, int dayOfWeekUntilAllowReservation, int minNumberDaysToMakeReservation, int minNumberOfDaysToCancel)
        {
            // Nine arguments go on in order. The reservation rules are stored with the menu.
            return dbAuxTables.AddCanteenMenu(name, onlyOnePlateType, allowSelectIndividualPlates, startTime, endTime, reservationsNeedToBeInWeekBefore, dayOfWeekUntilAllowReservation, minNumberDaysToMakeReservation, minNumberOfDaysToCancel);
        }

        public int EditCanteenMenu(string id, string name, bool onlyOnePlateType, bool allowSelectIndividualPlates, DateTime startTime, DateTime endTime, bool reservationsNeedToBeInWeekBefore, int dayOfWeekUntilAllowReservation, int minNumberDaysToMakeReservation, int minNumberOfDaysToCancel)
        {
            // Same fields as the add, plus the menu id.
            return dbAuxTables.EditCanteenMenu(id, name, onlyOnePlateType, allowSelectIndividualPlates, startTime, endTime, reservationsNeedToBeInWeekBefore, dayOfWeekUntilAllowReservation, minNumberDaysToMakeReservation, minNumberOfDaysToCancel);
        }

        public int DeleteCanteenMenu(string id)
        {
            // Removes one menu by its id.
            return dbAuxTables.DeleteCanteenMenu(id);
        }

        public DataTable GetCanteenMenu(string id = "")
        {
            // id defaults to empty and is passed on.
            return dbAuxTables.GetCanteenMenu(id);
        }

        public DataTable GetCanteenMenuPlates(string idCanteenMenu, DateTime startDate, DateTime endDate)
        {
            // Plates of one menu over the period.
            return dbAuxTables.GetCanteenMenuPlates(idCanteenMenu, startDate, endDate);
        }

        public int AddCanteenMenuPlates(string idCanteenMenu, List<string> idCanteenPlates, DateTime date, int submenuNumber)
        {
            // The plate ids come as a list, with the date and submenu number.
            return dbAuxTables.AddCanteenMenuPlates(idCanteenMenu, idCanteenPlates, date, submenuNumber);
        }

        public int DeleteCanteenMenuPlates(string listIds)
        {
            // Several ids in one string.
            return dbAuxTables.DeleteCanteenMenuPlates(listIds);
        }

        public DataTable GetCanteenMenuReservations(string idCanteenMenu, string idEmployees, DateTime startDate, DateTime endDate)
        {
            // Reservations of the employees for one menu over the period.
            return dbAuxTables.GetCanteenMenuReservations(idCanteenMenu, idEmployees, startDate, endDate);
        }

        public int MakeCanteenMenuReservations(string idEmployees, string idCanteenMenuPlates, DateTime dateReservation, bool onlyOnePlateType, bool allowSelectIndividualPlates, bool reservationsNeedToBeInWeekBefore, int dayOfWeekUntilAllowReservation, int minNumberDaysToMakeReservation, DateTime startTime)
        {
            // The menu's reservation rules are passed with each call rather than read here.
            return dbAuxTables.MakeCanteenMenuReservations(idEmployees, idCanteenMenuPlates, dateReservation, onlyOnePlateType, allowSelectIndividualPlates, reservationsNeedToBeInWeekBefore, dayOfWeekUntilAllowReservation, minNumberDaysToMakeReservation, startTime);
        }

        public int DeleteCanteenMenuReservations(string listIds, DateTime dateReservation, bool reservationsNeedToBeInWeekBefore, int dayOfWeekUntilAllowReservation, int minNumberOfDaysToCancel, DateTime startTime)
        {
            // The cancellation rules are likewise passed per call.
            return dbAuxTables.DeleteCanteenMenuReservations(listIds, dateReservation, reservationsNeedToBeInWeekBefore, dayOfWeekUntilAllowReservation, minNumberOfDaysToCancel, startTime);
        }

        public DataTable GetListCanteenMenuReservations(string idCanteenMenu, DateTime startDate, DateTime endDate, int option)
        {
            // option is an int passed with the period.
            return dbAuxTables.GetListCanteenMenuReservations(idCanteenMenu, startDate, endDate, option);
        }
        public DataTable GetCanteenMenuReservationsPlates(string idCanteenMenu, DateTime startDate, DateTime endDate, int option)
        {
            // Same arguments as the list above, for plate rows.
            return dbAuxTables.GetCanteenMenuReservationsPlates(idCanteenMenu, startDate, endDate, option);
        }

        #endregion

        public DataTable GetSectorsTasksAndMovements(string listIdSectors, DateTime startDate, DateTime endDate, bool showAllTasks, string idEmployees)
        {
            // showAllTasks and the employee ids go on with the period.
            return dbTaskManagement.GetSectorsTasksAndMovements(listIdSectors, startDate, endDate, showAllTasks, idEmployees);
        }
        public DataTable GetTaskManagementEmployeesOrMachinesMovements(string idEmployees, string idMachines, string idTaskManagement, string idSectors)
        {
            // Four ids narrow the movements.
            return dbTaskManagement.GetTaskManagementEmployeesOrMachinesMovements(idEmployees, idMachines, idTaskManagement, idSectors);
        }

        //Get ALL Task Moviments not yet sent to ETICADATA
        public DataTable GetTaskMovementsNotSentToEticadata()
        {
            // Task movements not yet sent, returned directly.
            return dbMoviments.GetTaskMovementsNotSentToEticadata();
        }

        public int UpdateMovimentsSentToEticadata(string listIdMoviments)
        {
            // Marks the listed movements as sent.
            return dbMoviments.UpdateMovimentsSentToEticadata(listIdMoviments);
        }

        public DataTable GetMachinesOnBreakByEmployees(string idEmployees, string idTaskManagement, string idSectors)
        {
            // Machines on break for the employees, task and sector.
            return dbTaskManagement.GetMachinesOnBreakByEmployees(idEmployees, idTaskManagement, idSectors);
        }

        public DataTable GetMachinesStartedByEmployees(string idEmployees, string idTaskManagement, string idSectors)
        {
            // Machines started by the employees, with the same arguments.
            return dbTaskManagement.GetMachinesStartedByEmployees(idEmployees, idTaskManagement, idSectors);
        }

        public DataTable GetSectorsByUserAndTask(string idUsers, string idTaskManagement)
        {
            // Sectors for one user and task.
            return dbTaskManagement.GetSectorsByUserAndTask(idUsers, idTaskManagement);
        }

        public DataTable GetAllEmployeesByUserAndSector(string idUser, string idSectors, bool filterEmployees)
        {
            // filterEmployees is passed on with the user and sector.
            return dbEmployees.GetAllEmployeesByUserAndSector(idUser, idSectors, filterEmployees);
        }

        public DataTable GetTaskManagementMovementsToApprove(string idEmployees, DateTime date)
        {
            // Movements awaiting approval for the employees at one date.
            return dbTaskManagement.GetTaskManagementMovementsToApprove(idEmployees,date);
        }

        //Get Employee meal allowance accumulated            
        public DataTable GetWorkResumeMealAllowanceTotal(string listIdEmployees, DateTime startDate, DateTime endDate)
        {
            // Several employees in one string, over the period.
            return dbSchedules.GetWorkResumeMealAllowanceTotal(listIdEmployees, startDate, endDate);
        }

        public int UpdateTaskManagementName(string idTaskManagement, string name, string idEmployees)
        {
            // The employee ids go on with the new name.
            return dbTaskManagement.UpdateTaskManagementName(idTaskManagement, name, idEmployees);
        }

        public int UpdateTaskManagementActiveByCreatedAt(bool active, DateTime date)
        {
            // Sets the active flag for tasks matched by creation date.
            return dbTaskManagement.UpdateTaskManagementActiveByCreatedAt(active, date);
        }

        #region Warnings
        // Update Document Employees warnings to download
        public int UpdateWarningsDocumentsEmployeesDownload(string id)
        {
            // Marks one warning as downloaded.
            return dbWarnings.UpdateWarningsDocumentsEmployeesDownload(id);
        }

        // Update Document Employees warnings Readed
        public int UpdateWarningsDocumentsEmployeesReaded(string id)
        {
            // Marks one warning as read.
            return dbWarnings.UpdateWarningsDocumentsEmployeesReaded(id);
        }

        #region Proof of Life

        public DataTable GetEmployeesProofOfLife(string idEmployees)
        {
            // This overload takes employee ids. The next one filters by status, period and
            // departments.
            return dbEmployees.GetEmployeesProofOfLife(idEmployees);
        }

        public DataTable GetEmployeesProofOfLife(int status, DateTime startDate, DateTime endDate, string listDepartments)
        {
            // status is an int passed with the period and department list.
            return dbEmployees.GetEmployeesProofOfLife(status, startDate, endDate, listDepartments);
        }

        public DataTable GetEmployeesProofOfLifeApprochingDate(DateTime dateNextProofOfLife, string idEmployees)
        {
            // Employees whose next proof date is approaching, per the data method it calls.
            return dbEmployees.GetEmployeesProofOfLifeApprochingDate(dateNextProofOfLife, idEmployees);
        }

        // Call DataLayer Function to gett Proof of Life Total By Day
        public DataTable GetEmployeesProofOfLifeTotalByDay(DateTime startDate, DateTime endDate, string listDepartments)
        {
            // Totals per day for the departments over the period.
            return dbEmployees.GetEmployeesProofOfLifeTotalByDay(startDate, endDate, listDepartments);
        }

        // Get Total Proof of life by year
        public DataTable GetEmployeesProofOfLifeByYear(string listDepartments)
        {
            // Totals per year for the departments.
            return dbEmployees.GetEmployeesProofOfLifeByYear(listDepartments);
        }

        // Get Proof of life report statistics
        public DataTable GetProofOfLifeReportStatistics(DateTime startDate, DateTime endDate, string listDepartments, bool groupByDay)
        {
            // groupByDay is passed on with the period and departments.
            return dbEmployees.GetProofOfLifeReportStatistics(startDate, endDate, listDepartments, groupByDay);
        }

        // Get Proof of life report
        public DataTable GetProofOfLifeReport(DateTime startDate, DateTime endDate, string listDepartments)
        {
            // Report rows for the departments over the period.
            return dbEmployees.GetProofOfLifeReport(startDate, endDate, listDepartments);
        }

        //Get proof of life report Show not Done button
        public DataTable GetProofOfLifeReportEmployees(DateTime startDate, DateTime endDate, int status, string listDepartments, bool showNotDone)
        {
            // status and showNotDone go on with the period and departments.
            return dbEmployees.GetProofOfLifeReportEmployees(startDate, endDate, status, listDepartments, showNotDone);
        }
        #endregion

        #region Document types

        // Get All Documents type from database,to get all document types filter by (listIdDocumentsType) 
        public DataTable GetAllDocumentsType(string listIdDocumentsType = "")
        {
            // The optional list defaults to empty and is passed on.
            return dbAuxTables.GetAllDocumentsType(listIdDocumentsType);
        }

        public string GetListOfIdsEmployeesDocumentsType(string idEmployees)
        {
            // Returns the ids as one string, not a table.
            return dbEmployees.GetListOfIdsEmployeesDocumentsType(idEmployees);
        }

        public DataTable GetEmployeesCostCenter(string idEmployees)
        {
            // Cost center rows for the employees.
            return dbEmployees.GetEmployeesCostCenter(idEmployees);
        }

        #endregion

        #endregion

        #region Webclocking Geolocation
        //Webclocking Geolocation - SGM
        public DataTable GetDeviceMovementsLocation(string idEmployees, DateTime startDate, DateTime endDate)
        {
            // Location rows of the employees' movements over the period.
            return dbMoviments.GetDeviceMovementsLocation(idEmployees, startDate, endDate);
        }
        #endregion

        #region Canteen

        // Get 01.Type, 02.Plates, and 03.Menu by name from database (mainly name is used to import canteen data from phc)
        public DataTable GetCanteenPlatesByName(string name)
        {
            // Looks plates up by name.
            return dbAuxTables.GetCanteenPlatesByName(name);
        }

        public DataTable GetCanteenMenuByName(string name)
        {
            // Looks menus up by name.
            return dbAuxTables.GetCanteenMenuByName(name);
        }

        /* Track 8086 - Regras Gerais Webservice PHC
                * Get Canteen Menu Reservation by list of employees and period of date to export, 
                * to be imported in PHC
               */
        public DataTable GetCanteenMenuReservationsToPhc(string listIdEmployees, DateTime startDate, DateTime endDate)
        {
            // Reservations of the listed employees over the period, returned directly.
            return dbAuxTables.GetCanteenMenuReservationsToPhc(listIdEmployees, startDate, endDate);
        }

        // Update the Canteen Menu Reservation when export it to PHC software
        public int UpdateCanteenMenuReservationsSendToPhc(string id)
        {
            // Marks one reservation as sent.
            return dbAuxTables.UpdateCanteenMenuReservationsSendToPhc(id);
        }


        #endregion


        #region Contingents

        // Get total employee's travel break by date 
        public DataTable GetEmployeeContingentValuesTravelBreakByDate(string idEmployee, DateTime date )
        {
            // Travel-break contingent rows for one employee and date.
            return dbEmployees.GetEmployeeContingentValuesTravelBreakByDate(idEmployee, date);
        }


        // Get total employee's travel break by date 
        public DataTable GetAbsencesEmployeeContingentValuesTravelBreakByDate(string idEmployee, DateTime date)
        {
            // Absence-side counterpart of the call above.
            return dbEmployees.GetAbsencesEmployeeContingentValuesTravelBreakByDate(idEmployee, date);
        }

        #endregion

        #region Proceder Captura de Movimentos em Lote / Sincronia Dados Peritagem
        public int UpdateTaskManagementNameAndDevice(string idTaskManagement, string name, string nameDevice)
        {
            // Updates name and device name together.
            return dbTaskManagement.UpdateTaskManagementNameAndDevice(idTaskManagement, name, nameDevice);
        }

        // get movements from employees in an interval
        public DataTable GetEmployeesMovimentsFromInterval(string listIdEmployees, DateTime start, DateTime end)
        {
            // Several employees in one string, over the interval.
            return dbMoviments.GetEmployeesMovimentsFromInterval(listIdEmployees, start, end);
        }
        #endregion

        #region Moviments Exportation
        public DataTable GetMovementsNotExported(string listIdEmployees)
        {
            // Movements of the listed employees not yet exported.
            return dbMoviments.GetMovementsNotExported(listIdEmployees);
        }

        public int UpdateMovimentsExported(string listIdMoviments)
        {
            // Marks the listed movements as exported.
            return dbMoviments.UpdateMovimentsExported(listIdMoviments);
        }
        #endregion

        public DataTable GetTaskManagementMovements(string listIdEmployees, DateTime startDate, DateTime endDate)
        {
            // Task movements of the listed employees over the period.
            return dbMoviments.GetTaskManagementMovements(listIdEmployees, startDate, endDate);
        }

        // get all access zones
        public DataTable GetAllAcessZones()
        {
            // Every access zone, returned directly.
            return dbAuxTables.GetAllAcessZones();
        }

        // get all devices of the access zone
        public DataTable GetAllAccessZonesDevices(string idAccessZones)
        {
            // Devices of one access zone.
            return dbAuxTables.GetAllAccessZonesDevices(idAccessZones);
        }

        public DataTable GetLastCountPeopleRegisterByDevices(string listIdDevices)
        {
            // Last count rows for the listed devices.
            return dbAuxTables.GetLastCountPeopleRegisterByDevices(listIdDevices);
        }

        public DataTable GetAlertsEmailByAlert(string idAlerts)
        {
            // Queued emails of one alert.
            return dbAlerts.GetAlertsEmailByAlert(idAlerts);
        }

        public DataTable GetEmployeesDependencies(string idEmployeesChild)
        {
            // Dependencies of one child employee id.
            return dbEmployees.GetEmployeesDependencies(idEmployeesChild);
        }

        // Gets the tasks in current active sector
        public DataTable GetTasksInSector(string idSectors)
        {
            // Tasks in one sector.
            return dbTaskManagement.GetTasksInSector(idSectors);
        }

        // gets all movements from certain taskmanagement fro FilterWeb
        public DataTable GetTaskManagementEmployeesOrMachinesMovements(string idTaskManagementList, DateTime startDate, DateTime endDate)
        {
            // This overload takes a task list and a period. The next one adds two approval flags.
            return dbTaskManagement.GetTaskManagementEmployeesOrMachinesMovements(idTaskManagementList, startDate, endDate);
        }

        // gets all movements from certain idsectors
        public DataTable GetTaskManagementEmployeesOrMachinesMovements(string idTaskManagement, bool showApproved, bool showAll, DateTime startDate, DateTime endDate)
        {
            // showApproved and showAll go on with the task id and period.
            return dbTaskManagement.GetTaskManagementEmployeesOrMachinesMovements(idTaskManagement, showApproved, showAll, startDate, endDate);
        }

        // Insert Task moviment that came from external import to task management
        public int InsertTaskManagementEmployeesOrMachinesMovements(
            string idTaskManagement,
            string idEmployees,
            string idMachines,
            string idSectors,
            string idEmployeesThatStarted,
            string idEmployeesThatFinished,
            DateTime startDate,
            DateTime endDate,
            string done,
            bool onBreak,
            bool approved,
            DateTime extraHours,
            DateTime breakHours,
            DateTime driveHours,
            string observations)
        {
            // Fifteen arguments go on in declaration order. The int returned by the data class
            // passes straight back.
            return dbTaskManagement.InsertTaskManagementEmployeesOrMachinesMovements(
                        idTaskManagement,
                        idEmployees,
                        idMachines,
                         idSectors,
                         idEmployeesThatStarted,
                         idEmployeesThatFinished,
                         startDate,
                         endDate,
                         done,
                         onBreak,
                         approved,
                         extraHours,
                         breakHours,
                         driveHours,
                         observations);
        }

        //Get All sectors to validate
        public DataTable GetTaskManagementSectorsValidation(bool showApproved, bool showAll)
        {
            // showApproved and showAll are passed on unchanged.
            return dbTaskManagement.GetTaskManagementSectorsValidation(showApproved, showAll);
        }

        public int UpdateTaskManagementEmployeesOrMachinesMovementsNormalHours(string idTaskManagementEmployeesOrMachinesMovements, DateTime normalHours)
        {
            // Sets the normal hours of one movement row.
            return dbTaskManagement.UpdateTaskManagementEmployeesOrMachinesMovementsNormalHours(idTaskManagementEmployeesOrMachinesMovements, normalHours);
        }

        //DetailsWS GET
        public DataTable GetAllEmployeesAbsences(string listIdEmployees, DateTime startDate, DateTime endDate, bool onlyApproved)
        {
            // onlyApproved is passed on with the list and period.
            return dbEmployees.GetAllEmployeesAbsences(listIdEmployees, startDate, endDate, onlyApproved);
        }

        public DataTable GetAllEmployeesVacations(string listIdEmployees, DateTime startDate, DateTime endDate)
        {
            // Vacations of the listed employees over the period.
            return dbEmployees.GetAllEmployeesVacations(listIdEmployees, startDate, endDate);
        }

        public DataTable GetAllEmployeesMovements(string listIdEmployees, DateTime startDate, DateTime endDate)
        {
            // Movements of the listed employees, read through the employee data class.
            return dbEmployees.GetAllEmployeesMovements(listIdEmployees, startDate, endDate);
        }

        //Get Employees Cost Center Allocation
        public DataTable GetEmployeesCostCenterAllocation(string listIdEmployees, DateTime startDate, DateTime endDate)
        {
            // Cost center allocation of the listed employees over the period.
            return dbEmployees.GetEmployeesCostCenterAllocation(listIdEmployees, startDate, endDate);
        }

        public DataTable GetSchedulesChangesRequests(string listIdEmployees, DateTime startDate, DateTime endDate, int status, int statusSuperior)
        {
            // Two int status filters go on with the list and period.
            return dbSchedules.GetSchedulesChangesRequests(listIdEmployees, startDate, endDate, status, statusSuperior);
        }

        #region Centros de Custo
        public string AddCentrosCusto(string idFather, string name, string description, string code)
        {
            // Parent id first, then name, description and code. The new id comes back as a string.
            return dbCostCenter.AddCostCenter(idFather, name, description, code);
        }

        #endregion

    }
}

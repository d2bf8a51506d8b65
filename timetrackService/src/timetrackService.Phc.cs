/*
 * Runs the service's scheduled jobs: it imports canteen menus, machines, sectors, tasks and cost
 * centers from an external SQL Server database, pushes scheduled tasks and clock time to devices,
 * clears device logs, backs up the local database and dispatches file exports. The three import
 * methods share one pattern: they read four connection fields from the service row and return when
 * any is blank, run one query through SqlHelper into a DataSet, then look each record up through
 * DbMethods and insert it when absent or update it when found. The device jobs walk
 * Logic.Parameters.AllDevices, connect over Ethernet when not connected, act, then disconnect.
 * Most jobs catch every exception, log it, and log start and finish lines prefixed with ClientId
 * when UseCloud is set.
 */
using System;
using System.Configuration.Install;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.ServiceProcess;
using Microsoft.ApplicationBlocks.Data;
using track.application;
using track.application.Helpers;
using track.composition;
using track.domain;
using time.track.framework;
using track.infrastructure.export.Helpers;
using DataLayer;
using System.Collections.Generic;
using System.Web.Services;
using track.infrastructure.licensing;
using track.infrastructure.logging;

namespace time.track {
    using DeviceConnections;

    partial class timetrackService : ServiceBase {

        #region PHC CANTEEN

        /// <summary>
        /// Copies entries from the external canteen procedure into one local menu named "Menu -
        /// PHC". It creates that menu, and any plate missing by name, before use, and links each
        /// plate to the menu for the record's day unless that link already exists. Records dated 14
        /// days or more before now are skipped. An error on one record is logged and the loop moves
        /// on to the next record, while an error outside the loop ends the whole import.
        /// </summary>
        void ImportPhcCanteen(DataRow serviceRow) {
            try {
                var sqlInstance = serviceRow["sqlInstance"].ToString();
                var sqlDatabase = serviceRow["sqlDatabase"].ToString();
                var sqlLogin = serviceRow["sqlLogin"].ToString();
                var sqlPass = serviceRow["sqlPass"].ToString();


                // All four connection fields are required. This return still passes through
                // finally, so a Finish line is logged with no Start line before it.
                if (string.IsNullOrEmpty(sqlInstance) || string.IsNullOrEmpty(sqlDatabase) ||
                    string.IsNullOrEmpty(sqlLogin) || string.IsNullOrEmpty(sqlPass)) {
                    return;
                }

                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Start import PHC canteen " +
                                 DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                // SQL Server authentication with login and password; there is no Integrated
                // Security keyword, so these fields alone authenticate.
                var connectionString = string.Format("Data Source= {0};Initial Catalog= {1};User ID= {2};Password= {3}",
                    sqlInstance,
                    sqlDatabase,
                    sqlLogin,
                    sqlPass);
				
		// The procedure is called by its three-part name, so it runs in the cantina database
		// whatever Initial Catalog is set to.
		string sql = "exec cantina.[dbo].[sp_cantina_ementas] ''";			

                // The using block disposes the connection when the block ends, including when an
                // exception leaves it.
                using (var cn = new SqlConnection(connectionString)) {
                    //IMPORT ARTICLES
                    var result = SqlHelper.ExecuteDataset(cn, CommandType.Text, sql);
                    // Only the first result table is read; a missing table or an empty one means
                    // nothing is written.
                    if (result != null && result.Tables.Count > 0) {
                        var dtRecords = result.Tables[0];
                        if (dtRecords.Rows.Count > 0) {
                            // Get-or-create by name: when the lookup returns an empty table the
                            // menu is added, then fetched again to obtain its id.
                            var dtMenu = DbMethods.GetCanteenMenuByName("Menu - PHC");

                            if(dtMenu!=null && dtMenu.Rows.Count==0) {
                                // The new menu spans today only, from D 00:00:00 to D 23:59:59,
                                // because one day is added to midnight and one second is taken
                                // off.
                                DbMethods.AddCanteenMenu("Menu - PHC", false, true, DateTime.Now.Date, DateTime.Now.Date.AddDays(1).AddSeconds(-1),false,0,0,0);

                                dtMenu = DbMethods.GetCanteenMenuByName("Menu - PHC");
                            }

                            // A null table from either lookup skips the whole import without
                            // logging; if several menus share the name, only the first row's id is
                            // used.
                            if (dtMenu != null && dtMenu.Rows.Count > 0) {
                                var idMenu = dtMenu.Rows[0]["id"].ToString();
                                foreach (DataRow record in dtRecords.Rows) {
                                    try {
                                        // Convert.ToDateTime throws on a DBNull or unparsable
                                        // value; the per-record catch logs it and the next record
                                        // proceeds.
                                        var dtElem = Convert.ToDateTime(record["data"]);
                                        
                                        // The cutoff is the current time minus 14 days, not a
                                        // midnight. At 10:00 on day D the cutoff is D-14 10:00, so
                                        // a record at D-14 00:00 is skipped and one at D-13 00:00
                                        // is kept; future-dated records are kept too.
                                        if (dtElem > DateTime.Now.AddDays(-14)) {
                                            var u_ementa = record["u_ementa"].ToString();

                                            // Plates are matched by the u_ementa text, so records
                                            // with the same text reuse one plate; the
                                            // get-or-create follows the same steps as the menu.
                                            var dtPlates = DbMethods.GetCanteenPlatesByName(u_ementa);
                                            if(dtPlates!=null && dtPlates.Rows.Count == 0) {
                                                DbMethods.AddCanteenPlates(AppIdentifiers.idCanteenPlatesType.ToString(), u_ementa);
                                                dtPlates = DbMethods.GetCanteenPlatesByName(u_ementa);

                                            }
                                            if(dtPlates != null && dtPlates.Rows.Count > 0) {
                                                var idCanteenPlates = dtPlates.Rows[0]["id"].ToString();

                                                // Reads the menu's plate links for the record's
                                                // whole calendar day, from 00:00:00 to 23:59:59.
                                                var dtExistingRecords = DbMethods.GetCanteenMenuPlates(idMenu, dtElem.Date, dtElem.Date.AddDays(1).AddSeconds(-1));

                                                if (dtExistingRecords != null && dtExistingRecords.Rows.Count > 0) {
                                                    // A link to the same plate on that day means the
                                                    // record was already imported, so it is skipped.
                                                    var rows = dtExistingRecords.Select("idCanteenPlates = '" + idCanteenPlates + "'");
                                                    if (rows.Length > 0) {
                                                        //ENCONTROU
                                                        continue;
                                                    }
                                                }

                                                var lstPlates = new List<string>();
                                                lstPlates.Add(idCanteenPlates);
                                                // The last argument places the new link one past the
                                                // count already on that day: two existing links give
                                                // position 3. The full record datetime, not only its
                                                // date, is passed.
                                                DbMethods.AddCanteenMenuPlates(idMenu, lstPlates, dtElem, dtExistingRecords.Rows.Count+1);
                                            }
                                        }
                                    }
                                    catch (Exception ex) {
                                        // Logged with an empty message and without the ClientId
                                        // prefix.
                                        AppLog.Log.Error("", ex);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex) {
                // Catches connection, query and lookup failures from outside the per-record loop,
                // and logs ex.Message with them.
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error " + ex.Message, ex);
            }
            finally {
                // Runs on every exit path, including the early return for blank connection fields.
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Finish import PHC canteen " +
                                 DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        #endregion

        #region PHC MACHINES

        /// <summary>
        /// Reads the whole artigos table and routes each row by its trimmed familia value:
        /// OTIPOOPMAQ rows become machines and OTIPOTAREFA rows become sectors, each keyed by the
        /// trimmed ref as code, and rows of any other family are ignored. Only the name is taken
        /// from the external row. For existing records the local price, active state, device name,
        /// card, serial number, number and last-sector flag are read back and passed unchanged.
        /// There is no per-row catch, so one failing row stops every row after it.
        /// </summary>
        void ImportPhcMachines(DataRow serviceRow) {
            try {
                var sqlInstance = serviceRow["sqlInstance"].ToString();
                var sqlDatabase = serviceRow["sqlDatabase"].ToString();
                var sqlLogin = serviceRow["sqlLogin"].ToString();
                var sqlPass = serviceRow["sqlPass"].ToString();


                if (string.IsNullOrEmpty(sqlInstance) || string.IsNullOrEmpty(sqlDatabase) ||
                    string.IsNullOrEmpty(sqlLogin) || string.IsNullOrEmpty(sqlPass)) {
                    return;
                }

                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Start import PHC machines sectors " +
                                 DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                var connectionString = string.Format("Data Source= {0};Initial Catalog= {1};User ID= {2};Password= {3}",
                    sqlInstance,
                    sqlDatabase,
                    sqlLogin,
                    sqlPass);
                // SET DATEFORMAT ymd runs in the same batch as the SELECT, before it, so it
                // applies to that session.
                const string sql = @"SET DATEFORMAT ymd SELECT * FROM artigos ORDER BY ref";

                using (var cn = new SqlConnection(connectionString)) {
                    //IMPORT ARTICLES
                    var result = SqlHelper.ExecuteDataset(cn, CommandType.Text, sql);
                    if (result != null && result.Tables.Count > 0) {
                        var dtRecords = result.Tables[0];
                        if (dtRecords.Rows.Count > 0) {
                            foreach (DataRow record in dtRecords.Rows) {
                                var familia = record["familia"].ToString().Trim();
                                var code = record["ref"].ToString().Trim();
                                var name = record["design"].ToString().Trim();
                                if (familia == "OTIPOOPMAQ") {
                                    // Stays -1 when no machine has this code and takes the found
                                    // idMachines otherwise; AddOrUpdateMachines receives either
                                    // value.
                                    var idMachines = "-1";
                                    //MAQUINAS
                                    var priceMachines = "0";
                                    var activeMachines = 1;
                                    // Defaults for a new machine: price 0, active 1, device name
                                    // equal to the article name, and empty card and serial number.
                                    var nameDeviceMachines = name;
                                    var cardMachines = "";
                                    var serialNumberMachines = "";
                                    var dtMachines = DbMethods.getMachineByCode(code);
                                    if (dtMachines != null && dtMachines.Rows.Count > 0) {
                                        idMachines = dtMachines.Rows[0]["idMachines"].ToString();
                                        priceMachines = dtMachines.Rows[0]["price"].ToString();
                                        // Convert.ToInt32 throws on a DBNull active value, which
                                        // ends the whole import through the outer catch.
                                        activeMachines = Convert.ToInt32(dtMachines.Rows[0]["active"]);
                                        nameDeviceMachines = dtMachines.Rows[0]["nameDevice"].ToString();
                                        cardMachines = dtMachines.Rows[0]["card"].ToString();
                                        serialNumberMachines = dtMachines.Rows[0]["serialNumber"].ToString();
                                    }

                                    // The name argument takes the external design text in every
                                    // case, while nameDevice keeps the local value for an existing
                                    // machine.
                                    DbMethods.AddOrUpdateMachines(idMachines, code, name, priceMachines, activeMachines,
                                        nameDeviceMachines, cardMachines, serialNumberMachines, "", null, false);
                                }
                                else if (familia == "OTIPOTAREFA") {
                                    var idSectors = "-1";
                                    // Has no initial value; both branches below assign it before
                                    // AddOrUpdateSectors reads it.
                                    int number;
                                    bool active = true;
                                    bool lastSector = false;
                                    var dtSectors = DbMethods.GetSectorsByCode(code);
                                    if (dtSectors != null && dtSectors.Rows.Count > 0) {
                                        idSectors = dtSectors.Rows[0]["idSectors"].ToString();
                                        number = Convert.ToInt32(dtSectors.Rows[0]["number"]);
                                        active = Convert.ToBoolean(dtSectors.Rows[0]["active"]);
                                        lastSector = Convert.ToBoolean(dtSectors.Rows[0]["lastSector"]);
                                    }
                                    else {
                                        // A new sector is numbered one past the number of rows
                                        // GetSectors returns for these arguments: 7 rows give
                                        // number 8.
                                        number = DbMethods.GetSectors("", -1).Rows.Count + 1;
                                    }

                                    // An existing sector keeps its number, active and lastSector
                                    // values; a new one is active and has lastSector false.
                                    DbMethods.AddOrUpdateSectors(idSectors, number, name, active, lastSector, code);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex) {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error " + ex.Message, ex);
            }
            finally {
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Finish import PHC machines sectors " +
                                 DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        /// <summary>
        /// Reads the rows of obras where inactivo is '0' and turns each into a task tied to a cost
        /// center. The cost center is found by u_no or created from u_nome. The task is then looked
        /// up in a list loaded once before the loop: a match gets its name and device name set to
        /// nmfref, and a new task is added otherwise. For a new task whose fref is longer than 10
        /// characters, a second cost center keyed by fref without its last two characters is found
        /// or created and attached instead.
        /// </summary>
        void ImportPhcTasks(DataRow serviceRow) {
            try {
                var sqlInstance = serviceRow["sqlInstance"].ToString();
                var sqlDatabase = serviceRow["sqlDatabase"].ToString();
                var sqlLogin = serviceRow["sqlLogin"].ToString();
                var sqlPass = serviceRow["sqlPass"].ToString();


                if (string.IsNullOrEmpty(sqlInstance) || string.IsNullOrEmpty(sqlDatabase) ||
                    string.IsNullOrEmpty(sqlLogin) || string.IsNullOrEmpty(sqlPass)) {
                    return;
                }

                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Start import PHC tasks " +
                                 DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                var connectionString = string.Format("Data Source= {0};Initial Catalog= {1};User ID= {2};Password= {3}",
                    sqlInstance,
                    sqlDatabase,
                    sqlLogin,
                    sqlPass);
                // Only rows with inactivo equal to '0' are read, ordered by fref.
                const string sql = @"SET DATEFORMAT ymd SELECT * FROM obras WHERE inactivo = '0' ORDER BY fref";

                using (var cn = new SqlConnection(connectionString)) {
                    //IMPORT ARTICLES
                    var result = SqlHelper.ExecuteDataset(cn, CommandType.Text, sql);
                    if (result != null && result.Tables.Count > 0) {
                        var dtRecords = result.Tables[0];
                        if (dtRecords.Rows.Count > 0) {
                            //TAREFAS
                            var dtTasks = DbMethods.getAllTaskManagement("", true, AppIdentifiers.idUsers.ToString(), false, false, false);
                            foreach (DataRow record in dtRecords.Rows) {
                                var u_nos = record["u_nos"].ToString().Trim();
                                var fref = record["fref"].ToString().Trim();
                                // Single quotes are removed from nmfref, u_nome and u_desc; the
                                // other fields are only trimmed.
                                var nmfref = record["nmfref"].ToString().Trim().Replace("'", "");
                                var u_nome = record["u_nome"].ToString().Trim().Replace("'", "");
                                var u_no = record["u_no"].ToString().Trim();
                                var u_desc = record["u_desc"].ToString().Trim().Replace("'", "");

                                // A blank, "0" or "." u_nos falls back to fref, so the code used
                                // for matching and for new tasks comes from fref in those cases.
                                if (string.IsNullOrEmpty(u_nos) || u_nos == "0" || u_nos == ".") {
                                    u_nos = fref;
                                }

                                string idCostCenter;

                                // Get-or-create by the u_no code; a new cost center gets
                                // AppIdentifiers.idCostCenter as its first argument, u_nome as its
                                // name and u_no as its code.
                                var dtcostCenter = DbMethods.GetCostCenterByCode(u_no);
                                if (dtcostCenter != null && dtcostCenter.Rows.Count > 0) {
                                    idCostCenter = dtcostCenter.Rows[0]["idCostCenter"].ToString();
                                }
                                else {
                                    idCostCenter = DbMethods.AddCentrosCusto(AppIdentifiers.idCostCenter.ToString(),
                                        u_nome, "", u_no);
                                }

                                // When AddCentrosCusto returns "-1", the row is skipped and no
                                // task is touched.
                                if (idCostCenter != "-1") {
                                    // A task matches when its code equals u_nos or fref, or its
                                    // codeAuxiliar equals fref; only the first matching row is
                                    // updated.
                                    var dtTask = dtTasks.Select("code = '" + u_nos + "' OR code = '" + fref + "' OR codeAuxiliar = '" + fref + "'");
                                    if (dtTask.Length > 0) {
                                        // Only the task id and nmfref, passed twice, are sent, so
                                        // nothing else is passed for an existing task.
                                        DbMethods.UpdateTaskManagementNameAndDevice(
                                            dtTask[0]["idTaskManagement"].ToString(), nmfref, nmfref);
                                    }
                                    else {
                                        // A 12-character fref such as ABCDEFGHIJ12 gives newRef
                                        // ABCDEFGHIJ; a fref of 10 characters or fewer keeps the
                                        // u_no cost center.
                                        if (fref.Length > 10) {
                                            var newRef = fref.Substring(0, fref.Length - 2);
                                            dtcostCenter = DbMethods.GetCostCenterByCode(newRef);
                                            if (dtcostCenter != null && dtcostCenter.Rows.Count > 0) {
                                                idCostCenter = dtcostCenter.Rows[0]["idCostCenter"].ToString();
                                            }
                                            else {
                                                // The first argument is the id of the u_no cost
                                                // center found or created above, and newRef serves
                                                // as both name and code.
                                                var resNewCostCenter = DbMethods.AddCentrosCusto(idCostCenter, newRef, "",
                                                    newRef);
                                                idCostCenter = resNewCostCenter;
                                            }
                                        }

                                        // New task: id "-1", u_nos in two positions, nmfref in
                                        // two, fref in one, today's date at midnight, and the
                                        // chosen cost center.
                                        DbMethods.AddOrUpdateTaskManagement(
                                            "-1", u_nos, nmfref, AppIdentifiers.idTaskManagementProfileTask.ToString(),
                                            0, u_nos, "", "", Guid.Empty.ToString(), 0, 0,
                                            0, 0, idCostCenter, nmfref, "", DateTime.Now.Date, "", "", null,
                                            fref, "", "","","",
                                            "","","","","", false);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex) {
                // One failing row ends the remaining rows, since there is no per-row catch.
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error " + ex.Message, ex);
            }
            finally {
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Finish import PHC tasks " +
                                 DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        #endregion

        #region SEND TASKS

        // enviar tarefas para os equipamentos
        void SendTasksToDevices() {
            // Loads all tasks and the scheduling rows for today, then for each scheduling row
            // finds the enabled devices of seven listed types with the same id. Each such device
            // is connected, its work codes are deleted, every scheduled task is sent, and then it
            // is disconnected.
            try {
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Start send task to devices " +
                                 DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                //TAREFAS
                var dtTasks = DbMethods.getAllTaskManagement("", false, "", true, false, false);
                //TAREFAS AGENDADAS POR EQUIPAMENTO E DIA DE SEMANA
                var dtSchTasks = DbMethods.GetAllSchedulingTasksByDate(DateTime.Now);

                // Each scheduling row holds one device id and weekday columns of comma-separated
                // task ids.
                foreach (DataRow rdevice in dtSchTasks.Rows) {
                    var idDevice = rdevice["idDevices"].ToString();
                    // All devices are scanned for each scheduling row; a device listed in two rows
                    // is handled twice.
                    foreach (DeviceConnection dev in Logic.Parameters.AllDevices) {
                        if (dev.IdDevice == idDevice && dev.Enable && (dev.TimeTrackDeviceType==DeviceConnection.TimeTrackDevicesType.saturno || dev.TimeTrackDeviceType==DeviceConnection.TimeTrackDevicesType.infoprocessamento3 || dev.TimeTrackDeviceType==DeviceConnection.TimeTrackDevicesType.vitaCloud || dev.TimeTrackDeviceType==DeviceConnection.TimeTrackDevicesType.solo || dev.TimeTrackDeviceType==DeviceConnection.TimeTrackDevicesType.safe || dev.TimeTrackDeviceType==DeviceConnection.TimeTrackDevicesType.vitaPro || dev.TimeTrackDeviceType==DeviceConnection.TimeTrackDevicesType.jetty)) {
                            
                            // A device that still isn't connected after this attempt is skipped
                            // without any log line.
                            if (!dev.Connected) {
                                dev.ConnectEthernet();
                            }

                            if (dev.Connected) {

                                //Remove tasks
                                dev.deleteWorkCode("-1");

                                // Every weekday column present on the row is sent, not only
                                // today's: tasks under mondayTasks and fridayTasks are both pushed
                                // in one pass. Column names are the lowercase English day name
                                // followed by Tasks, such as sundayTasks.
                                foreach (DayOfWeek day in Enum.GetValues(typeof(DayOfWeek))) {
                                    var columnName = day.ToString().ToLower() + "Tasks";
                                    if (dtSchTasks.Columns.Contains(columnName)) {
                                        if (!string.IsNullOrEmpty(rdevice[columnName].ToString())) {
                                            // Each id is trimmed before lookup, so spaces after
                                            // commas are tolerated; ids not found in dtTasks are
                                            // skipped silently.
                                            var tasks = rdevice[columnName].ToString().Split(',');
                                            foreach (var task in tasks) {
                                                var rows = dtTasks.Select("idTaskManagement = '" + task.Trim() + "'");
                                                if (rows.Length > 0) {
                                                    string result;
                                                    // In this mode the task is written as a user whose
                                                    // number is the task code, so a non-numeric code
                                                    // makes Convert.ToInt32 throw and ends the whole job
                                                    // through the outer catch.
                                                    if (Logic.Parameters.ParametersDto.TasksAreExportedAsEmployees) {
                                                        if (dev.SetUserInfo(
                                                            Convert.ToInt32(rows[0]["code"]),
                                                            rows[0]["name"].ToString(), "", 0, true, rows[0]["card"].ToString(), "", ""))
                                                        {
                                                            result = "ok";
                                                        }
                                                        else {
                                                            result = "nok";
                                                        }
                                                    }
                                                    else {
                                                        // setWorkCode returns a string, which is logged as
                                                        // the result unchanged.
                                                        result = dev.setWorkCode(rows[0]["code"].ToString(),
                                                            rows[0]["name"].ToString());
                                                    }

                                                    AppLog.Log.Debug(string.Format("{0} Send code: {1}, to device. Result: {2}",
                                                        UseCloud ? ClientId : "", rows[0]["code"], result));

                                                    // A 200 ms pause follows each sent task, so a device
                                                    // with 10 tasks takes at least 2 seconds.
                                                    System.Threading.Thread.Sleep(200);
                                                }
                                            }
                                        }
                                    }
                                }

                                // Reached only while the device was connected above.
                                dev.Disconnect();
                            }
                        }
                    }
                }
            }
            catch (Exception ex) {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error " + ex.Message, ex);
            }
            finally {
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Finish send task to devices " +
                                 DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        #endregion

        #region BACKUP DB

        // efectua backup à base de dados
        void BackupDatabase() {
            // Writes a timestamped .bak file into PathSaveBackupFiles, zips it beside itself and
            // deletes the .bak; nothing happens when that folder doesn't exist. The database name
            // is the text after the first = in the second semicolon-separated part of
            // SqlConnectionString: "Data Source=x;Initial Catalog=timetrack" gives timetrack, so
            // that keyword has to come second.
            try {
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Start backup database " +
                                 DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                var pathSaveBackupFiles = PathSaveBackupFiles;
                if (Directory.Exists(pathSaveBackupFiles)) {
                    // Adds a trailing backslash so the file name joins onto the folder path.
                    if (!pathSaveBackupFiles.EndsWith(@"\")) {
                        pathSaveBackupFiles += @"\";
                    }

                    // Produces a name such as timetrackDB_yyyyMMdd_HHmmss.bak; two backups in the
                    // same second get the same name.
                    pathSaveBackupFiles += string.Format(@"timetrackDB_{0}.bak", DateTime.Now.ToString("yyyyMMdd_HHmmss"));

                    var result = DbMethods.BackupDB(pathSaveBackupFiles,
                        SqlConnectionString.Split(';')[1].Split('=')[1]);
                    // A non-negative result counts as success, and the file must also exist at
                    // that path before it is zipped.
                    if (result >= 0) {
                        if (File.Exists(pathSaveBackupFiles)) {
                            // The zip path is the backup path with .bak replaced by .zip.
                            ZipHelper.ZipPack(pathSaveBackupFiles,
                                pathSaveBackupFiles.Replace(".bak", ".zip"));

                            // If ZipPack throws, the catch skips this delete and the .bak stays in
                            // the folder.
                            File.Delete(pathSaveBackupFiles);
                        }
                    }
                }
            }
            catch (Exception ex) {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error " + ex.Message, ex);
            }
            finally {
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Finish backup database " +
                                 DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        #endregion

        #region SYNC DEVICES TIME

        void SyncDevicesTime() {
            // Sets the clock on every device that isn't ADMS, whether enabled or not, connecting
            // when needed and disconnecting after. An exception on one device ends the loop for
            // all remaining devices.
            try {
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Start SyncTime " +
                                 DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                for (var i = 0; i < Logic.Parameters.AllDevices.Count; i++) {
                    var dev = (DeviceConnection) Logic.Parameters.AllDevices[i];

                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " dev.name: " + dev.Name);

                    if (dev.IsAdms == false) {
                        if (!dev.Connected) {
                            AppLog.Log.Debug((UseCloud ? ClientId : "") +
                                             " device not connected, try to connect");
                            dev.ConnectEthernet();
                        }

                        if (dev.Connected) {
                            AppLog.Log.Debug((UseCloud ? ClientId : "") + " device connected, sync time");
                            // The value 99 is passed as it stands, and the result is only logged.
                            var resultSync = dev.SetDeviceTime(99);
                            AppLog.Log.Debug((UseCloud ? ClientId : "") + " resultSync: " + resultSync);

                            dev.Disconnect();
                        }
                    }
                }
            }
            catch (Exception ex) {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error SyncTime ", ex);
            }
            finally {
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Finish SyncTime " +
                                 DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        #endregion

        #region DELETE LOGS DEVICES

        void DeleteDeviceMovements() {
            // Clears the logs on enabled, non-ADMS devices unless UseMonitor is set.
            // OnlyTimeDevices restricts the work to time devices, and CheckPing skips devices that
            // don't answer a ping before any connection is tried.
            try {
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Start delete moviments " +
                                 DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                if (Logic.Parameters.ParametersDto.UseMonitor) {
                    AppLog.Log.Debug((UseCloud ? ClientId : "") +
                                     " Use of monitor is active, ignore delete of moviments");
                }
                else {
                    for (var i = 0; i < Logic.Parameters.AllDevices.Count; i++) {
                        var dev = (DeviceConnection) Logic.Parameters.AllDevices[i];
                        if (dev.Enable && !dev.IsAdms) {
                            // With OnlyTimeDevices set, non-time devices are skipped.
                            if (OnlyTimeDevices && !dev.IsTimeDevice) {
                                AppLog.Log.Debug((UseCloud ? ClientId : "") + "Not time device");
                                continue;
                            }

                            if (CheckPing) {
                                // No connection is attempted for a device that doesn't answer the
                                // ping.
                                if (!NetworkHelper.PingHost(dev.Ip)) {
                                    AppLog.Log.Debug((UseCloud ? ClientId : "") + "device not ping, ignore");
                                    continue;
                                }
                            }
                            else {
                                AppLog.Log.Debug((UseCloud ? ClientId : "") +
                                                 "ignore ping to devices, connect anyway");
                            }

                            if (!dev.Connected) {
                                dev.ConnectEthernet();
                            }

                            if (dev.Connected) {
                                // Reads the same list item as dev again.
                                var devConnection = (DeviceConnection) Logic.Parameters.AllDevices[i];
                                // Passes false and the current time as both bounds.
                                devConnection.ClearLog(false, DateTime.Now, DateTime.Now);
                            }

                            // Called even when the connection attempt failed.
                            dev.Disconnect();
                        }
                    }
                }
            }
            catch (Exception ex) {
                // An exception ends the loop for all remaining devices and is logged with no
                // message or ClientId.
                AppLog.Log.Error("", ex);
            }
            finally {
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Finish delete moviments " +
                                 DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        #endregion

        #region EXPORT FILES

        // exporta ficheiros para SAP, Drarilin, Primavera e Infos
        void ProcessExportFiles(DataRow serviceRow) {
            // Runs up to four exporters in the order SAP, Drarilin, Primavera, Infos, each only
            // when its folder setting isn't empty. There is no try here, so an exception raised in
            // this method, such as a non-numeric numberDaysBack or a GetEmployees failure for the
            // Primavera call, reaches the caller and the Infos export does not run.
            if (FolderSAPOut != "")
                ProcessExportFilesSap(serviceRow);

	   if (FolderDrarilinExport != "")
                ProcessExportFilesDrarilin(serviceRow);
		
            if (PrimaveraFolderLocation != "")
                ProcessPrimaveraFiles(Convert.ToInt32(serviceRow["numberDaysBack"]), GetEmployees(serviceRow));

            if (InfosMULTIFolderLocation != "")
                ProcessExportFilesInfos(serviceRow);
        }

        void ProcessExportFilesSap(DataRow serviceRow) {
            // Exports files into FolderSAPOut, first mapping the share with the stored login,
            // domain and password when NeedNetworkCredentials is set. If that mapping returns
            // false, nothing is exported and nothing is logged about it; the using block disposes
            // the access object in either case.
            try {
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Start export files " +
                                 DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                if (NeedNetworkCredentials) {
                    using (var access = new UNCAccessWithCredentials.UNCAccessWithCredentials()) {
                        if (access.NetUseWithCredentials(FolderSAPOut, NetworkCredentialsLogin,
                            NetworkCredentialsDomain, NetworkCredentialsPassword))
                            ProcessOutFiles(FolderSAPOut, GetEmployees(serviceRow));
                    }
                }
                else {
                    ProcessOutFiles(FolderSAPOut, GetEmployees(serviceRow));
                }

                // Logged only on success, because it sits inside the try and not in a finally.
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Finish export files " +
                                 DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            catch (Exception ex) {
                // Logged with an empty message and without the ClientId prefix, so no Finish line
                // follows an error.
                AppLog.Log.Error("", ex);
            }
        }

        #endregion
    }
}

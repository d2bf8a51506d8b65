/*
 * Runs scheduled service tasks and imports attendance records from clock devices.
 * ShouldExecuteService checks a task row's date, weekday and time fields against the current
 * minute, and ExecuteServiceTask sends a due row to the handler for its idCloudServiceType. For
 * the movement import, ImportMovements walks every configured device and calls VerifyNewMovsDevice
 * on each. That method reads the device log, stores new rows in MovimentsFromDevice in batches,
 * passes each stored row to Logic.Core.NewMoviment and marks the accepted ones as imported. The
 * alarm methods unlock one or both relays on supported devices, and most entry points catch and
 * log their own exceptions so one failing task or device doesn't stop the caller.
 */
using DataLayer;
using DeviceConnections;
using System;
using System.Collections;
using System.Data;
using track.application.Helpers;
using track.domain;
using time.track.framework;
using track.composition;
using track.domain.Entities;
using track.infrastructure.logging;

namespace time.track
{
    partial class timetrackService
    {
        #region alarm

        /// <summary>
        /// Get device and play alarm (using relay)
        /// </summary>
        /// <param name="dev"></param>
        /// <param name="delay"></param>
        /// <param name="relayToPlay"></param>
        private void PlayAlarmOnDevice(DeviceConnection dev, int delay, int relayToPlay)
        {
            // Any exception from reconnecting, unlocking or disconnecting is logged and swallowed,
            // so a failed alarm never reaches the caller.
            try
            {
                // In cloud mode log lines are prefixed with ClientId; in local mode the prefix is
                // an empty string, and the same pattern repeats throughout.
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " TimeTrackDeviceType: " + dev.TimeTrackDeviceType);

                if (IsSupportedDevice(dev))
                {
                    // The reconnect result is discarded, so the unlock is still attempted after a
                    // failed reconnect and its failure shows up only in the logged result.
                    if (!dev.Connected) //if device was disconnect, reconnect
                    {
                        _ = dev.ConnectEthernet();
                    }

                    // relayToPlay of 1 or 2 pulses just that relay; any other value, such as 0,
                    // pulses both relays.
                    bool res = UnlockDeviceDoor(dev, delay, relayToPlay);
                    AppLog.Log.Debug(res ? (UseCloud ? ClientId : "") + " Open relay success" : (UseCloud ? ClientId : "") + " Open relay failed");


                    // Only the device types matched by IsZkDevice are disconnected after the
                    // alarm; ZK and ZK_DLL devices are left connected.
                    if (IsZkDevice(dev))
                    {
                        dev.Disconnect(); //zk device, disconnect
                    }
                }
                else
                {
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " device not supported!");
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error playing alarm on device: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// True for ZK, ZK_DLL or any of the six types IsZkDevice matches; every other type is
        /// logged as not supported and no connection is made.
        /// </summary>
        private bool IsSupportedDevice(DeviceConnection dev)
        {
            return (dev.TimeTrackDeviceType == DeviceConnection.TimeTrackDevicesType.ZK || dev.TimeTrackDeviceType == DeviceConnection.TimeTrackDevicesType.ZK_DLL) || IsZkDevice(dev);
        }

        /// <summary>
        /// Matches six enum values (ZK_COM, ZK_DLL_COM, ZK_COM_WEB, ZK_SDK_COM_WEB, ZK_COM_OLD,
        /// ZK_UNIVERSAL_COM); PlayAlarmOnDevice disconnects these once the alarm has run.
        /// </summary>
        private bool IsZkDevice(DeviceConnection dev)
        {
            return (dev.TimeTrackDeviceType == DeviceConnection.TimeTrackDevicesType.ZK_COM || dev.TimeTrackDeviceType == DeviceConnection.TimeTrackDevicesType.ZK_DLL_COM || dev.TimeTrackDeviceType == DeviceConnection.TimeTrackDevicesType.ZK_COM_WEB ||
                 dev.TimeTrackDeviceType == DeviceConnection.TimeTrackDevicesType.ZK_SDK_COM_WEB || dev.TimeTrackDeviceType == DeviceConnection.TimeTrackDevicesType.ZK_COM_OLD) || dev.TimeTrackDeviceType == DeviceConnection.TimeTrackDevicesType.ZK_UNIVERSAL_COM;
        }

        private bool UnlockDeviceDoor(DeviceConnection dev, int delay, int relayToPlay)
        {
            // Relay numbers 1 and 2 are the only ones passed to the device; any other value falls
            // through to the branch that pulses both.
            if (relayToPlay == 1 || relayToPlay == 2) //play specific relay
            {
                return dev.UnlockDoor(delay, relayToPlay);
            }
            else //play all relay
            {
                // The && short-circuits, so if relay 1 fails, relay 2 is never pulsed and false is
                // returned; the delay is passed unchanged to both calls.
                return dev.UnlockDoor(delay, 1) && dev.UnlockDoor(delay, 2);
            }
        }
        #endregion


        /// <summary>
        /// Determines whether the specified service row should execute.
        /// </summary>
        /// <param name="serviceRow">The service row.</param>
        /// <returns>
        ///   <c>true</c> if [should execute service] [the specified service row]; otherwise, <c>false</c>.
        /// </returns>
        bool ShouldExecuteService(DataRow serviceRow)
        {
            // ret stays false unless the date or weekday gate passes and either the exact start
            // time or one of the repeat slots falls in the current hour and minute.
            bool ret = false;


            // The "date" column is converted even for repeating tasks, where only daysToRepeat
            // decides the day, so it must still hold a convertible value.
            DateTime serviceDate = Convert.ToDateTime(serviceRow["date"]);

            // A one-shot task matches only on its calendar date. A repeating task matches when
            // daysToRepeat contains the weekday as a digit from 1 to 7, because DayOfWeek counts
            // Sunday as 0; on a Wednesday DayOfWeek is 3, so the code looks for "4". This is a
            // substring test, so any separator between the digits works.
            if (!Convert.ToBoolean(serviceRow["repeat"]) ? serviceDate.Date == DateTime.Now.Date : serviceRow["daysToRepeat"].ToString().Contains(((int)DateTime.Now.DayOfWeek + 1).ToString()))
            {
                string serviceTime = serviceRow["time"].ToString();
                bool repeatTime = Convert.ToBoolean(serviceRow["repeatTime"]);
                string timeRepeat = serviceRow["timeToRepeat"].ToString();
                string repeatDuration = serviceRow["repeatDuration"].ToString();


                // dateNow is taken once here, and both minute comparisons below use it.
                DateTime dateNow = DateTime.Now; //used dateNow for seconds

                //verifing if time is in (or * 60) seconds later
                TimeSpan serviceHour = global::track.domain.Helpers.Conversions.GetTimeSpanFromString(serviceTime);
                // Matching ignores seconds, so a task counts as due on every check within its
                // start minute, and the caller must check at least once a minute or the slot is
                // missed.
                if (serviceHour.Hours == dateNow.Hour && serviceHour.Minutes == dateNow.Minute)
                {
                    ret = true;
                }
                else if (repeatTime)
                {
                    //verifing if in between a period should execute
                    DateTime dateStartSevice = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd") + " " + serviceTime);

                    // If today's start time is still ahead, the running window began yesterday;
                    // for example, with a start of 20:00 checked at 01:00, the window counts from
                    // 20:00 the previous day.
                    if (dateStartSevice > DateTime.Now) //say start service 20h, but now is 1h it mean 1h is next day
                    {
                        dateStartSevice = dateStartSevice.AddDays(-1);
                    }

                    // timeToRepeat and repeatDuration are time-of-day strings parsed on today's
                    // date, and only their hour, minute and second parts are used below as offsets
                    // from the start.
                    DateTime dateRepeatHour = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd") + " " + timeRepeat);
                    DateTime dateEndSevice = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd") + " " + repeatDuration);

                    // The first slot checked is start plus one interval, and the window ends at
                    // start plus the duration; start 08:00, interval 02:00 and duration 10:00 give
                    // slots 10:00, 12:00, 14:00, 16:00 and 18:00, the last being equal to the end
                    // and so included.
                    DateTime dateStartSeviceSeconds = dateStartSevice.AddHours(dateRepeatHour.Hour).AddMinutes(dateRepeatHour.Minute).AddSeconds(dateRepeatHour.Second);
                    DateTime dateEndSeviceSeconds = dateStartSevice.AddHours(dateEndSevice.Hour).AddMinutes(dateEndSevice.Minute).AddSeconds(dateEndSevice.Second);

                    //if user not set repeat timeToRepeat, put in loop will never end, because now is always > then dateStartSeviceSeconds
                    //logically he set a time to repeat but if not add at least every hour is a better solution then go in endless loop
                    if (dateRepeatHour.Hour == 0 && dateRepeatHour.Minute == 0)
                    {
                        // An interval with zero hours and zero minutes is replaced by one hour, so
                        // the increment at the bottom of the loop is never below an hour.
                        dateRepeatHour = new DateTime(dateRepeatHour.Year, dateRepeatHour.Month, dateRepeatHour.Day, 1, 0, 0);
                    }

                    // Slots are compared by hour and minute only and the date is ignored, so a
                    // slot that falls on the next day still matches when the clock shows the same
                    // hour and minute.
                    while (dateStartSeviceSeconds <= dateEndSeviceSeconds)
                    {
                        if (dateStartSeviceSeconds.Hour == dateNow.Hour && dateStartSeviceSeconds.Minute == dateNow.Minute)
                        {
                            ret = true;
                            break;
                        }
                        // Each pass adds the same interval again, so the slots stay evenly spaced
                        // from the adjusted start until they pass the window end.
                        dateStartSeviceSeconds = dateStartSeviceSeconds.AddHours(dateRepeatHour.Hour).AddMinutes(dateRepeatHour.Minute).AddSeconds(dateRepeatHour.Second);
                    }
                }
            }



            return ret;
        }

        void ExecuteServiceTask(DataRow serviceRow)
        {

            // A bad type id, a missing column or a failing handler is logged with
            // idCloudServiceTask and swallowed, so the caller can go on to its other tasks.
            try
            {
                // Guid.Parse throws on a value that is empty or not a GUID, which ends up in the
                // catch below.
                Guid idCloudServiceType = Guid.Parse(serviceRow["idCloudServiceType"].ToString());
                string name = serviceRow["name"].ToString();


                // If a type id matches no branch below, or is one of the restart, employee-sync or
                // reservation ids whose branch is empty, nothing happens beyond this log line.
                AppLog.Log.Info(String.Format("{0} Execute task {1}, type {2}, database ", UseCloud ? ClientId : "", name, idCloudServiceType));

                if (idCloudServiceType == AppIdentifiers.idCloudServiceTypeRecalcStatistics)
                {
                    Logic.Core.DateToday = DateTime.Now;
                    Logic.Core.calcStatistics();
                }
                else if (idCloudServiceType == AppIdentifiers.idCloudServiceTypeSyncTime)
                {
                    SyncDevicesTime();
                }
                else if (idCloudServiceType == AppIdentifiers.idCloudServiceTypeImportMoviments)
                {
                    // numberDaysBack must convert to an int; VerifyNewMovsDevice uses it as a read
                    // window only for ZK_UNIVERSAL devices.
                    ImportMovements(Convert.ToInt32(serviceRow["numberDaysBack"]));
                }
                else if (idCloudServiceType == AppIdentifiers.idCloudServiceTypeRecalcData)
                {
                    // The same numberDaysBack column sets how far back the recalculation starts,
                    // and GetEmployees picks which employees are recalculated.
                    RecalcData(Convert.ToInt32(serviceRow["numberDaysBack"]), GetEmployees(serviceRow));
                }
                else if (idCloudServiceType == AppIdentifiers.idCloudServiceTypeExportFiles)
                {
                    ProcessExportFiles(serviceRow);
                }
                else if (idCloudServiceType == AppIdentifiers.idCloudServiceTypeAlerts)
                {
                    ProcessAlertsSAP();
                }
                else if (idCloudServiceType == AppIdentifiers.idCloudServiceTypeRecalcMovimets)
                {
                    // This type id is still recognised but only logged, so its rows stop short of
                    // the unknown-type fallthrough.
                    AppLog.Log.Info((UseCloud ? ClientId : "") + " Task Recalc Movements is no longer available ");
                }
                else if (idCloudServiceType == AppIdentifiers.idCloudServiceTypeBackupDatabase)
                {
                    BackupDatabase();
                }
                else if (idCloudServiceType == AppIdentifiers.idCloudServiceTypeSendTaskToDevices)
                {
                    SendTasksToDevices();
                }
                else if (idCloudServiceType == AppIdentifiers.idCloudServiceTypeRestartDevices || idCloudServiceType == AppIdentifiers.idCloudServiceTypeSyncEmployeesData
                    || idCloudServiceType == AppIdentifiers.idCloudServiceTypeSyncReservations)
                {

                }
                else if (idCloudServiceType == AppIdentifiers.idCloudServiceTypeImportPhcTaks)
                {
                    ImportPhcTasks(serviceRow);
                }
                else if (idCloudServiceType == AppIdentifiers.idCloudServiceTypeExportTasksSGM)
                {
                    ExportTasksSgm(serviceRow);
                }
                else if (idCloudServiceType == AppIdentifiers.idCloudServiceTypeImportPhcCanteen)
                {
                    ImportPhcCanteen(serviceRow);
                }
                else if (idCloudServiceType == AppIdentifiers.idCloudServiceTypeExportPhcCanteen)
                {
                    ExportPhcCanteen(serviceRow);
                }
                else if (idCloudServiceType == AppIdentifiers.idCloudServiceTypeImportPhcEmployeesCanteen)
                {
                    ImportPhcEmployeesCanteen(serviceRow);
                }
                else if (idCloudServiceType == AppIdentifiers.idCloudServiceTypeDeleteDeviceMovements)
                {
                    DeleteDeviceMovements();
                }
                else if (idCloudServiceType == AppIdentifiers.idCloudServiceTypeImportPhcMachinesSectors)
                {
                    ImportPhcMachines(serviceRow);
                }
                else if (idCloudServiceType == AppIdentifiers.idCloudServiceTypeExportMovementsCSV)
                {
                    ExportMovementsCSV(serviceRow);
                }
                else if (idCloudServiceType == AppIdentifiers.idCloudServiceTypeImportEmployeesTalentia)
                {
                    ImportEmployeesTalentia(serviceRow);
                }
                else if (idCloudServiceType == AppIdentifiers.idCloudServiceTypeExportMovementsTalentia)
                {
                    ExportMovementsTalentia(serviceRow);
                }
                else if (idCloudServiceType == AppIdentifiers.idCloudServiceTypeImportEmployeesGiaf)
                {
                    ImportEmployeesGiaf(serviceRow);
                }
                else if (idCloudServiceType == AppIdentifiers.idCloudServiceTypeExportAbsencesExtraHoursGiaf)
                {
                    ExportAbsencesExtraHoursGiaf(serviceRow);
                }
                else if (idCloudServiceType == AppIdentifiers.idCloudServiceTypeImportEmployeesuMan)
                {
                    ImportEmployeesuMan(serviceRow);
                }
                else if (idCloudServiceType == AppIdentifiers.idCloudServiceTypeExportMovementsuMan)
                {
                    ExportMovementsuMan(serviceRow);
                }
            }
            catch (Exception ex)
            {
                // Only the task id is logged with the exception, not the type or name logged on
                // entry.
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error process task: " + serviceRow["idCloudServiceTask"], ex);
            }

        }

        /// <summary>
        /// When allEmployees is false, the employees linked to this row's idCloudService are
        /// returned; when true, all employee details under AppIdentifiers.idUsers are returned.
        /// </summary>
        private DataTable GetEmployees(DataRow serviceRow)
        {
            if (!Convert.ToBoolean(serviceRow["allEmployees"]))
            {
                return DbMethods.GetCloudServiceEmployees(serviceRow["idCloudService"].ToString());
            }
            else
            {
                return DbMethods.getAllEmployeesDetails(AppIdentifiers.idUsers.ToString(), false, false);
            }
        }

        private void RecalcData(int daysBack, DataTable dtEmployees)
        {
            // Failures are logged and swallowed, and the finally block still writes the finish
            // line.
            try
            {
                AppLog.Log.Info((UseCloud ? ClientId : "") + " Start Recalc data " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                //start recalc data of employees
                DateTime startDate = DateTime.Now.Date.AddDays(-daysBack);
                // The window runs from midnight daysBack days ago to 23:59:59 yesterday, so today
                // is left out; daysBack 3 on the 10th gives the 7th at 00:00:00 to the 9th at
                // 23:59:59, and daysBack 0 gives a start later than the stop.
                DateTime stopDate = DateTime.Now.Date.AddSeconds(-1);


                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Total employees: " + dtEmployees.Rows.Count);


                AppLog.Log.Debug((UseCloud ? ClientId : "") + " startDate: " + startDate);
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " stopDate: " + stopDate);


                Logic.Core.RecalcData(dtEmployees, "", startDate, stopDate, true);

            }
            catch (Exception ex)
            {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error recalc data: " + ex.Message, ex);
            }
            finally
            {
                AppLog.Log.Info((UseCloud ? ClientId : "") + " Finish Recalc data " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        protected void ImportMovements(int daysBack)
        {
            try
            {
                AppLog.Log.Info((UseCloud ? ClientId : "") + " Start Import moviments " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                // With the monitor enabled, no device is read; the return still passes through the
                // finally block, so the finish line is logged.
                if (Logic.Parameters.ParametersDto.UseMonitor)
                {
                    AppLog.Log.Info((UseCloud ? ClientId : "") + " Use of monitor is active, ignore import of moviments");
                    return;
                }

                int cont;
                // AutomaticRecalcData is switched off for the whole device loop and put back
                // afterwards. Per-device errors are caught inside the loop, so they don't skip the
                // restore line.
                bool saveAutomaticRecalcData = Logic.Parameters.ParametersDto.AutomaticRecalcData;
                Logic.Parameters.ParametersDto.AutomaticRecalcData = false;

                cont = 0;
                // Count is read again on each pass, and devices are visited in list order, one at
                // a time.
                while (cont < Logic.Parameters.AllDevices.Count)
                {

                    try
                    {


                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " _logic.Parameters.AllDevices [" + cont + "]");

                        // Each entry is cast to DeviceConnection; a cast or import failure is
                        // logged for that index and the loop moves on to the next device.
                        VerifyNewMovsDevice((DeviceConnection)Logic.Parameters.AllDevices[cont], daysBack);

                        AppLog.Log.Debug(String.Format("{0} FormMain: after VerifyNewMovsDevice({1} )", UseCloud ? ClientId : "", cont));
                    }
                    catch (Exception ex)
                    {
                        AppLog.Log.Error((UseCloud ? ClientId : "")
                                                                  + " Error trying to verify new movs in device id " + ((DeviceConnection)Logic.Parameters.AllDevices[cont]).IdDevice + " name : " + ((DeviceConnection)Logic.Parameters.AllDevices[cont]).Name, ex);
                    }

                    cont++;
                }

                Logic.Parameters.ParametersDto.AutomaticRecalcData = saveAutomaticRecalcData;
            }
            catch (Exception ex)
            {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error import moviments, thread: " + ex.Message, ex);
            }
            finally
            {
                AppLog.Log.Info((UseCloud ? ClientId : "") + " Finish Import moviments " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }

        }


 

        /// <summary>
        /// Gets everything we need to start on the final hashtable
        /// </summary>
        public Hashtable LoadHashtableEmployeesTime()
        {
            // Maps rhEmployeeNumber to idEmployees, both as strings; rows with an empty
            // rhEmployeeNumber are left out, and for duplicate numbers the first row read wins.
            Hashtable hashtableAssiduityEmployee = new Hashtable();

            // This query runs outside the try, so an exception from it reaches the caller instead
            // of being logged here.
            DataTable allEmployees = DbMethods.getAllEmployeesDetails(AppIdentifiers.idUsers.ToString(), false, false);

            try
            {
                if (allEmployees == null)
                {
                    // A null table returns the empty map before the Dispose call below.
                    return hashtableAssiduityEmployee;
                }

                AppLog.Log.Debug((UseCloud ? ClientId : "") + " dtAllEmployees: " + allEmployees.Rows.Count);

                foreach (DataRow row in allEmployees.Rows)
                {
                    try
                    {
                        string rhEmployeeNumber = row["rhEmployeeNumber"].ToString();
                        if (rhEmployeeNumber != "") //only employees that not have rhEmployeeNumber if fill then sync time not work
                        {
                            //inserts into hashtableAG (hashtable for the devices) (in this moment not used ) 
                            if (!hashtableAssiduityEmployee.ContainsKey(rhEmployeeNumber))
                            {
                                hashtableAssiduityEmployee.Add(rhEmployeeNumber, row["idEmployees"].ToString());
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A bad row is logged and skipped, and the rest of the rows are still
                        // added.
                        AppLog.Log.Error((UseCloud ? ClientId : "") + " Error: " + ex.Message, ex);
                    }
                }


            }
            catch (Exception ex)
            {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error Loading HashtableAssiduityEmployees in form Main! " + ex.Message, ex);
            }

            // Dispose runs after both the normal and the logged-error path of the try block.
            allEmployees.Dispose();

            return hashtableAssiduityEmployee;
        }


        /// <summary>
        /// Import (to the DB) the new logs by retrieving them from de terminal since the last log on the DB
        /// </summary>
        /// <param name="device"></param>
        public void VerifyNewMovsDevice(DeviceConnection device, int daysBack)
        {
            // In cloud demo mode, import stops once the stored movement count exceeds
            // CloudDemoMovsLimit; a count of -1 is treated as unknown and lets the import go
            // ahead.
            if (UseCloud && Licence.CloudDemo)
            {

                int countMov = DbMethods.getMovimentsCount();
                if (countMov != -1)
                {
                    if (countMov > Licence.CloudDemoMovsLimit)
                    {
                        AppLog.Log.Warn((UseCloud ? ClientId : "") + "Service in cloud demo mode, movement limit reached: " + Licence.CloudDemoMovsLimit);
                        return;
                    }
                }
            }

            AppLog.Log.Info((UseCloud ? ClientId : "") + "(VerifyNewMovsDevice) Verifing new logs in device:" + device.Name);

            // USB, USB_NV and SUPREMA_BIOTIME devices, non-time devices when OnlyTimeDevices is
            // set, ADMS devices, disabled devices and, with CheckPing on, hosts that don't answer
            // all return here before any connection, so the final Disconnect is also skipped for
            // them.
            if (device.TimeTrackDeviceType == DeviceConnection.TimeTrackDevicesType.USB || device.TimeTrackDeviceType == DeviceConnection.TimeTrackDevicesType.USB_NV || device.TimeTrackDeviceType == DeviceConnection.TimeTrackDevicesType.SUPREMA_BIOTIME)
            {
                AppLog.Log.Info((UseCloud ? ClientId : "") + "USB device, not process");
                return;
            }

            if (OnlyTimeDevices && !device.IsTimeDevice)
            {
                AppLog.Log.Info((UseCloud ? ClientId : "") + "Not time device");
                return;
            }


            if (device.IsAdms)
            {

                AppLog.Log.Info((UseCloud ? ClientId : "") + "Device is ADMS, ignore import");
                return;
            }

            if (!device.Enable)
            {

                AppLog.Log.Info((UseCloud ? ClientId : "") + "Device is disable, ignore import");
                return;
            }

            if (CheckPing)
            {

                if (!NetworkHelper.PingHost(device.Ip)) //when connecting using Dlls not need to verify ping
                {
                    AppLog.Log.Info((UseCloud ? ClientId : "") + "device not ping, ignore");
                    return; //jump devices without connection
                }
            }
            else
            {
                AppLog.Log.Debug((UseCloud ? ClientId : "") + "ignore ping to devices, connect anyway");
            }

            try
            {
                // The connect result is only logged; Connected is checked again below to decide
                // whether anything is read.
                if (!device.Connected)
                {

                    AppLog.Log.Debug((UseCloud ? ClientId : "") + "Device not connected, try to connect");
                    bool retorno = device.ConnectEthernet(); //some device only connected after read or send and operation
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " result of the connect: " + retorno);

                }

                if (device.Connected)
                {

                    DataTable deviceMovs = new DataTable();
                    int countMovs = 0;

                    // A count of zero disconnects and returns without reading; any other value,
                    // including a negative one, goes on to read the log.
                    countMovs = device.GetDeviceStatus((int)DeviceConnection.TimeTrackStatusDevice.LOG_COUNT);

                    bool UseLogDateLimit = false;
                    DateTime startLogDate = DateTime.Now;
                    DateTime stopLogDate = DateTime.Now;

                    //devices with 0 movs like ZK UAI certicate need continue
                    if (countMovs != 0)
                    {

                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " countMovs: " + countMovs);

                        // ZK_Q devices wait three seconds and then use GetNewRecords instead of
                        // the general log read.
                        if (device.TimeTrackDeviceType == DeviceConnection.TimeTrackDevicesType.ZK_Q)
                        {
                            System.Threading.Thread.Sleep(3000);
                            deviceMovs = device.GetNewRecords();
                        }
                        else
                        {
                            if (device.TimeTrackDeviceType == DeviceConnection.TimeTrackDevicesType.ZK_UNIVERSAL)
                            {
                                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Device is ZK Universal");

                                // Only ZK_UNIVERSAL with daysBack above zero reads a window from
                                // midnight daysBack days ago to now; every other type passes
                                // UseLogDateLimit false, and the same flag and dates are later
                                // given to ClearLog.
                                if (daysBack > 0)
                                {
                                    UseLogDateLimit = true;
                                    startLogDate = DateTime.Now;
                                    startLogDate = startLogDate.AddDays(-daysBack);
                                    startLogDate = startLogDate.Date;
                                    stopLogDate = DateTime.Now;

                                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " get moviments per period, number days back: " + daysBack);
                                }

                            }

                            deviceMovs = device.GetGeneralLogData(UseLogDateLimit, startLogDate, stopLogDate); //get all records since beginning.
                        }
                    }
                    else
                    {
                        device.Disconnect();
                        return; //jump devices without error
                    }



                    //Grava o log do arquivo no banco pelo importMoviment
                    try
                    {
                        // 2000-01-01 is the floor when the device has no stored rows; otherwise
                        // the dwDate of the last returned row replaces it, so the query's row
                        // order decides which date is used.
                        DateTime lastLogDate = new DateTime(2000, 1, 1);

                        DataTable dtFromDevice = DbMethods.GetMovimentsFromDevice(device.IdDevice, false, false, lastLogDate, lastLogDate);

                        if (dtFromDevice != null && dtFromDevice.Rows.Count > 0)
                        {
                            try
                            {
                                lastLogDate = Convert.ToDateTime(dtFromDevice.Rows[dtFromDevice.Rows.Count - 1]["dwDate"]);
                            }
                            catch (Exception ex)
                            {
                                AppLog.Log.Error((UseCloud ? ClientId : "") + " ", ex); //ex error, can be one of he date next is error or end de if
                            }
                        }

                        // A stored date in the future is clamped to now so that records read from
                        // the device are still compared against a reachable cutoff.
                        if (lastLogDate > DateTime.Now)
                        {
                            lastLogDate = DateTime.Now;
                        }

                        //jump to pick up any moviments not captured before or added in the past
                        lastLogDate = lastLogDate.AddDays(-Logic.Parameters.ParametersDto.TimeToCheckOnStart);


                        // The cutoff has already been moved back TimeToCheckOnStart days; a last
                        // stored record on day 10 with a setting of 2 filters from day 8 at the
                        // same time of day, and the check inside the loop compares each row to the
                        // same cutoff again.
                        DataRow[] resultRows = deviceMovs.Select($"dwDate > '{DateTimeHelper.DateTimeToString(lastLogDate)}'");

                        // Statements are grouped into scripts of up to 100 inserts, each starting
                        // with SET DATEFORMAT ymd so the date literals parse as year-month-day.
                        // Each insert is guarded by an existence check on all nine columns, so
                        // reading an overlapping window again adds no duplicate rows.
                        string itens = "SET DATEFORMAT ymd ";
                        int cont = 0;
                        bool batchFailed = false;
                        foreach (DataRow row in resultRows)
                        {
                            if (Convert.ToDateTime(row["dwDate"]) > lastLogDate)
                            {
                                AppLog.Log.Debug(String.Format("{0} dwEnrollNumber: {1}, dwVerifyMode: {2}, dwInOUTMode: {3}, dwWorkCode: {4}, dwDate: {5:yyyy-MM-dd HH:mm:ss.fff}, doorID: {6}, tnaEvent: {7}, eventType: {8} ",
                                UseCloud ? ClientId : "",
                                row["dwEnrollNumber"],
                                row["dwVerifyMode"],
                                row["dwInOUTMode"],
                                row["dwWorkCode"],
                                Convert.ToDateTime(row["dwDate"]),
                                row["doorID"],
                                row["tnaEvent"],
                                row["eventType"]));

                                // Text values pass through EscapeSql, which doubles single quotes,
                                // and new rows are stored with imported set to the Pending status.
                                itens += $@"
                                if not exists (select * from MovimentsFromDevice WHERE [idDevices] = '{device.IdDevice}' AND dwEnrollNumber = '{EscapeSql(row["dwEnrollNumber"])}' AND dwVerifyMode = '{EscapeSql(row["dwVerifyMode"])}' AND dwInOUTMode = '{EscapeSql(row["dwInOUTMode"])}' AND dwWorkCode = '{EscapeSql(row["dwWorkCode"])}' AND dwDate = '{DateTimeHelper.DateTimeToString(Convert.ToDateTime(row["dwDate"]))}' AND doorID = '{EscapeSql(row["doorID"])}' AND tnaEvent = '{EscapeSql(row["tnaEvent"])}' AND eventType = '{EscapeSql(row["eventType"])}')
                                INSERT INTO [MovimentsFromDevice] (idDevices, dwEnrollNumber, dwVerifyMode, dwInOUTMode, dwWorkCode, dwDate, doorID, tnaEvent, eventType, imported, createdAt) 
                                VALUES ('{device.IdDevice}', '{EscapeSql(row["dwEnrollNumber"])}', '{EscapeSql(row["dwVerifyMode"])}', '{EscapeSql(row["dwInOUTMode"])}', '{EscapeSql(row["dwWorkCode"])}', '{DateTimeHelper.DateTimeToString(Convert.ToDateTime(row["dwDate"]))}', '{EscapeSql(row["doorID"])}', '{EscapeSql(row["tnaEvent"])}', '{EscapeSql(row["eventType"])}', '{(int)DeviceConnection.TimeTrackStatusImport.Pending}', '{DateTimeHelper.DateTimeNowToString()}');
                                ";
                                cont++;
                                if (cont >= 100)
                                {
                                    // A negative result marks batchFailed, but later batches still
                                    // run; the flag only blocks the log clearing after the loop.
                                    if (DbMethods.ExecuteQueries(itens, true) < 0)
                                        batchFailed = true;
                                    cont = 0;
                                    itens = "SET DATEFORMAT ymd ";
                                }
                            }
                        }


                        // The final flush may hold only the SET DATEFORMAT prefix when the row
                        // count is a multiple of 100 or nothing was new; the device log is cleared
                        // only when this last batch and every earlier one return a non-negative result.
                        if (DbMethods.ExecuteQueries(itens, true) >= 0 && !batchFailed)
                        {
                            // ClearLog gets the same window flag and dates used for the read, so a
                            // ZK_UNIVERSAL read limited by daysBack passes that window along.
                            if (device.DeleteMovimentsAfterImport)
                            {
                                device.ClearLog(UseLogDateLimit, startLogDate, stopLogDate);
                            }
                        }

                        // deviceMovs is replaced with the stored rows this query returns for the
                        // device; if anything above throws first, deviceMovs keeps the rows read
                        // from the device.
                        deviceMovs = DbMethods.GetMovimentsFromDevice(device.IdDevice, true, false, lastLogDate, lastLogDate);

                    }
                    catch (Exception ex)
                    {
                        AppLog.Log.Error((UseCloud ? ClientId : "") + " ", ex);
                    }



                    // A default DateTime marks "no last movement", which skips the date filter
                    // below and leaves deviceMovs as it is.
                    DataTable dt = DbMethods.GetDeviceLastMoviment(device.IdDevice);

                    DateTime lastMovimentDate = new DateTime();


                    if (dt != null)
                    {
                        if (dt.Rows.Count != 0)
                        {
                            try
                            {
                                lastMovimentDate = Convert.ToDateTime(dt.Rows[0]["date"]);
                            }
                            catch (Exception ex)
                            {
                                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error converting last log moviment date:" + dt.Rows[0]["date"], ex);
                            }
                        }
                        else
                        {
                            AppLog.Log.Error((UseCloud ? ClientId : "") + " Not exist any moviment for the device");
                        }
                    }
                    else
                    {
                        AppLog.Log.Error((UseCloud ? ClientId : "") + " Error selecting last device moviment.");

                    }



                    if (lastMovimentDate != new DateTime())
                    {
                        if (lastMovimentDate > DateTime.Now)
                        {
                            lastMovimentDate = DateTime.Now;
                        }

                        //jump to pick up any moviments not captured before or added in the past
                        lastMovimentDate = lastMovimentDate.AddDays(-Logic.Parameters.ParametersDto.TimeToCheckOnStart);

                        string strWhere = "dwDate > '{0}'";
                        string strSQL = string.Format(strWhere, lastMovimentDate.AddDays(-Logic.Parameters.ParametersDto.TimeToCheckOnStart).ToString("yyyy-MM-dd HH:mm:ss"));

                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " strSQL to verifyNewMovsDevices : " + strSQL);

                        if (deviceMovs != null && deviceMovs.Rows.Count > 0)
                        {
                            AppLog.Log.Debug((UseCloud ? ClientId : "") + " deviceMovs.Count : " + deviceMovs.Rows.Count);
                            AppLog.Log.Debug((UseCloud ? ClientId : "") + " dwDate : " + deviceMovs.Rows[deviceMovs.Rows.Count - 1]["dwDate"]);

                            // When a last movement date exists, only rows after the cutoff in
                            // strSQL are kept, copied into a table with the same columns.
                            DataRow[] result = deviceMovs.Select(strSQL);
                            deviceMovs = ConvertDataRowToTable(result, deviceMovs);
                            AppLog.Log.Debug((UseCloud ? ClientId : "") + " deviceMovs.Count : " + deviceMovs.Rows.Count);
                        }
                        else
                        {
                            AppLog.Log.Error((UseCloud ? ClientId : "") + " deviceMovs = dev.GetGeneralLogData() has return null or not have movs!");
                        }
                    }

                    // Each row goes to Logic.Core.NewMoviment; for each row it accepts, an UPDATE
                    // setting imported = 1, matched on device, enroll number and date, is added to
                    // one script that runs after the loop.
                    string itensAfter = "SET DATEFORMAT ymd ";
                    for (int i = 0; i < deviceMovs.Rows.Count; i++)
                    {
                        try
                        {
                            

                            // tnaEvent stays -1 when the column is missing or its value isn't an
                            // integer, and the row is still processed.
                            int tnaEvent = -1;
                            try
                            {
                                tnaEvent = Convert.ToInt32(deviceMovs.Rows[i]["tnaEvent"]); //this is a fix for the ZK device 2013 that doesn´t have the tnaEvent column, some devices return string comment for this case
                            }
                            catch { }



                            // A row whose other columns fail to convert throws before NewMoviment
                            // is called; it is logged and skipped, and no update is added for it.
                            if (Logic.Core.NewMoviment(device.IdDevice,
                                                            Convert.ToInt32(deviceMovs.Rows[i]["dwVerifyMode"]),
                                                            Convert.ToDateTime(deviceMovs.Rows[i]["dwDate"]),
                                                            Convert.ToInt32(deviceMovs.Rows[i]["dwEnrollNumber"]),
                                                            Convert.ToInt32(deviceMovs.Rows[i]["dwInOUTMode"]),
                                                            true,
                                                            deviceMovs.Rows[i]["dwWorkCode"].ToString(),
                                                            false,
                                                            tnaEvent))
                            {
                                itensAfter += $"UPDATE [MovimentsFromDevice] SET imported = 1, description = '{"Movimento importado com sucesso"}', updatedAt = '{DateTimeHelper.DateTimeNowToString()}' WHERE idDevices = '{device.IdDevice}' AND dwEnrollNumber = '{EscapeSql(deviceMovs.Rows[i]["dwEnrollNumber"])}' AND dwDate = '{DateTimeHelper.DateTimeToString(Convert.ToDateTime(deviceMovs.Rows[i]["dwDate"]))}';\n";
                            }
                        }
                        catch (Exception ex)
                        {
                            AppLog.Log.Error((UseCloud ? ClientId : "") + " Error loading mov from device.", ex);
                        }
                    }
                    // The result of the update script is not checked, so rows that fail to update
                    // stay marked as not imported.
                    DbMethods.ExecuteQueries(itensAfter, true);
                }
                else
                {
                    AppLog.Log.Info("The device " + device.Name + " is not connected and cant be syncronized.");
                }

            }
            catch (Exception ex)
            {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error VerifyNewMovsDevice: " + ex.Message, ex);
            }
            // After success or failure of the import, the device is disconnected and Connected is
            // forced to false so the next call starts with a fresh connect.
            try
            {
                device.Disconnect();
                device.Connected = false;
            }
            catch (Exception ex)
            {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " ", ex);

            }

        }

        /// <summary>
        /// Escapes a value to be written inside a quoted SQL literal
        /// </summary>
        private static string EscapeSql(object value)
        {
            // A null value returns null, which an interpolated string writes as nothing, so the
            // SQL ends up with an empty quoted literal.
            return value?.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Converts a list of dataRows to DataTable
        /// </summary>
        /// <param name="rows">list of dataRows</param>
        /// <returns></returns>
        private DataTable ConvertDataRowToTable(DataRow[] rows, DataTable orig)
        {
            try
            {
                // Clone copies the column schema but no rows, so ImportRow keeps the original
                // columns; on any failure null is returned instead of a table.
                DataTable dt = orig.Clone();

                foreach (DataRow row in rows)
                {
                    dt.ImportRow(row);
                }
                return dt;

            }
            catch (Exception ex)
            {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error converting ConvertDataRowToTable on Verify new movs!!!!!", ex);
                return null;
            }
        }

        private void ExportMovementsTalentia(DataRow serviceRow)
        {
            try
            {
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Start export movements Talentia" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                // The URL and credentials come from the apiUrl, sqlLogin and sqlPass columns; if
                // any of them is empty the export is skipped after a debug log line.
                string apiURL = serviceRow["apiUrl"].ToString();
                string apiLogin = serviceRow["sqlLogin"].ToString();
                string apiPass = serviceRow["sqlPass"].ToString();

                if (apiURL == "" || apiLogin == "" || apiPass == "")
                {
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " Employees Talentia: url, login or password invalid ");
                    return;
                }

                // GetEmployees picks the employees exactly as it does for RecalcData, using the
                // row's allEmployees flag.
                TalentiaExportMovements(apiURL, apiLogin, apiPass, GetEmployees(serviceRow));

            }
            catch (Exception ex)
            {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error " + ex.Message, ex);
            }
            finally
            {
                // The finish line is logged even when the export is skipped or fails.
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Finish export movements Talentia " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

    }
}

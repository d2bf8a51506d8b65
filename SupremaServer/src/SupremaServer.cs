/*
 * Runs a listening server for networked fingerprint and card terminals through the BSSDK native
 * library, and offers per-terminal operations addressed by IP address. startService registers
 * managed callbacks and then starts listening. The connect and request-start callbacks record each
 * terminal's handle, type and ID in a dictionary keyed by IP, and each public operation turns its
 * IP back into a handle through getHandle, giving up when the handle is -1. The log callback
 * decodes attendance records and raises OnLogEvent. The other methods enroll, read and delete
 * users, read logs, set clocks, schedules and access groups, control doors and read or write
 * network settings, choosing the native structure and call from the stored device type.
 * Configuration reads cache the decoded structures in fields that the configuration write later
 * edits and sends back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Timers;
using AccessUtils;
using DayScheduleBlock = track.application.Models.ZkDayScheduleBlock;
using DayScheduleBlockCollection = track.application.Models.ZkDayScheduleBlockCollection;



namespace SupremaServer
{
    /// <summary>
    /// All state is per instance: the IP-to-device table, the native callback delegates, the
    /// pending relock timers and the last configuration blocks read from terminals.
    /// </summary>
    public class SupremaServer
    {

        // Making a Suprema server to listen for
        // enrollment devices, and for user verification
        private int m_Port = 1471;
        /// <summary>
        /// Passed as the lock flag to every callback registration in startService; the constructor
        /// sets it to false.
        /// </summary>
        private bool m_UseFunctionLock;
        /// <summary>
        /// Passed as the auto-response flag to those registrations that take one; the constructor
        /// sets it to true.
        /// </summary>
        private bool m_UseAutoResponse;
        /// <summary>
        /// Passed to BS_SetSynchronousOperation in startService before the server starts.
        /// </summary>
        private bool m_UseLock;
        /// <summary>
        /// Maximum connection count handed to BS_StartServerApp.
        /// </summary>
        private int m_Connections = 128;

        /// <summary>
        /// Bytes in one fingerprint scan template. A finger block on the device takes TEMPLATE_SIZE
        /// * NUMBER_OF_SCANS = 768 bytes, and the template buffers and offsets in this class are
        /// built from that block size.
        /// </summary>
        private const int TEMPLATE_SIZE = 384;
        /// <summary>
        /// Scans per finger. It is also the cap on the finger count in PerformSetUserInfo and the
        /// number of captures taken by StartEnroll.
        /// </summary>
        private const int NUMBER_OF_SCANS = 2;

        /// <summary>
        /// Terminals currently known, keyed by IP address. ConnectedProc and RequestStartProc write
        /// it, and a new connection from the same IP replaces the entry. DisconnectedProc prunes
        /// it, and getHandle, checkConnect and getIp read it.
        /// </summary>
        private Dictionary<string, DevicesValues> devicesConnected = new Dictionary<string, DevicesValues>();

        /// <summary>
        /// The callback delegates are kept in fields so they stay reachable while the native
        /// library holds pointers to them. A delegate referenced only by a local variable could be
        /// collected by the garbage collector while the library still calls it.
        /// </summary>
        private BSSDK.BS_ConnectionProc fnCallbackConnected = null;
        private BSSDK.BS_DisconnectedProc fnCallbackDisconnected = null;
        private BSSDK.BS_RequestStartProc fnCallbackRequestStart = null;
        private BSSDK.BS_LogProc fnCallbackLog = null;
        private BSSDK.BS_ImageLogProc fnCallbackImageLog = null;
        private BSSDK.BS_RequestMatchingProc fnCallbackRequestMatching = null;
        private BSSDK.BS_RequestUserInfoProc fnCallbackRequestUserInfo = null;

        // The name prefix of the Access group
        const String ACCESS_GROUP_NAME = "AccessGroup";
        // The name prefix of the Access time zone 
        const String ACCESS_TZ_NAME = "AccessTZ";

        /// <summary>
        /// Raised by LogProc for each accepted real-time record and by UserVerify. It carries the
        /// device ID, IP, user ID, event type, event time and tnaEvent value.
        /// </summary>
        public event LogEventHandler OnLogEvent;
        /// <summary>
        /// Pending relocks: each running timer started by UnlockDoor maps to the handle and door it
        /// must close. Every access takes a lock on the dictionary, because timer Elapsed handlers
        /// run on thread-pool threads.
        /// </summary>
        private Dictionary<System.Timers.Timer, (int handle, int door)> _timerHandles = new Dictionary<System.Timers.Timer, (int handle, int door)>();

        /// <summary>
        /// Supremo configs
        /// </summary>
        BSSDK.BESysInfoData     m_SysInfoBEPlus;
        /// <summary>
        /// These fields cache the last configuration and system-info blocks read from a terminal,
        /// one pair per structure family. BEPlus serves device types 1, 3, 7, 11 and 12, BLN serves
        /// type 2, and BST serves types 0, 4, 5, 6 and 10. ReadSystemInfo and ReadConfig fill them,
        /// and SetConfigurations edits them and writes them back.
        /// </summary>
        BSSDK.BEConfigData      m_ConfigBEPlus;

        BSSDK.BESysInfoDataBLN  m_SysInfoBLN;
        BSSDK.BEConfigDataBLN   m_ConfigBLN;

        BSSDK.BSSysInfoConfig   m_SysInfoBST;
        BSSDK.BSIPConfig        m_ConfigBST;

        /// <summary>
        /// Set to true only when BS_StartServerApp succeeds. It goes back to false on a failed
        /// start or in stopService.
        /// </summary>
        public bool startServer = false;

        /// <summary>
        /// Fixes the flags that startService passes on: no function lock, auto-response on, and
        /// synchronous operation off.
        /// </summary>
        public SupremaServer()
        {
            m_UseFunctionLock = false;
            m_UseAutoResponse = true;
            m_UseLock = false;
        }

        /// <summary>
        /// Forwards an event to the OnLogEvent subscribers, keeping the caller's sender instead of
        /// this server.
        /// </summary>
        protected void UserVerify(object sender, LogEventArgs events)
        {
            OnLogEvent(sender, events);
        }
        #region LogMessageConfiguration
        /// <summary>
        /// Registers all seven native callbacks, sets synchronous mode from m_UseLock, then starts
        /// listening on m_Port with room for m_Connections terminals. Registration comes first so
        /// that a terminal connecting right after the start already finds its handlers. On
        /// BS_SUCCESS the method sets startServer and returns true; any other code is logged and
        /// the method returns false.
        /// </summary>
        public bool startService()
        {
                fnCallbackConnected = new BSSDK.BS_ConnectionProc(ConnectedProc);
                // Each registration pairs a delegate field with its setter. Replacing a field
                // later without registering it again would leave the library calling the old
                // delegate.
                BSSDK.BS_SetConnectedCallback(fnCallbackConnected, m_UseFunctionLock, m_UseAutoResponse);

                fnCallbackDisconnected = new BSSDK.BS_DisconnectedProc(DisconnectedProc);
                BSSDK.BS_SetDisconnectedCallback(fnCallbackDisconnected, m_UseFunctionLock);

                fnCallbackRequestStart = new BSSDK.BS_RequestStartProc(RequestStartProc);
                BSSDK.BS_SetRequestStartedCallback(fnCallbackRequestStart, m_UseFunctionLock, m_UseAutoResponse);

                fnCallbackLog = new BSSDK.BS_LogProc(LogProc);
                BSSDK.BS_SetLogCallback(fnCallbackLog, m_UseFunctionLock, m_UseAutoResponse);

                fnCallbackImageLog = new BSSDK.BS_ImageLogProc(ImageLogProc);
                BSSDK.BS_SetImageLogCallback(fnCallbackImageLog, m_UseFunctionLock, m_UseAutoResponse);

                fnCallbackRequestUserInfo = new BSSDK.BS_RequestUserInfoProc(RequestUserInfoProc);
                BSSDK.BS_SetRequestUserInfoCallback(fnCallbackRequestUserInfo, m_UseFunctionLock);

                fnCallbackRequestMatching = new BSSDK.BS_RequestMatchingProc(RequestMatchingProc);
                BSSDK.BS_SetRequestMatchingCallback(fnCallbackRequestMatching, m_UseFunctionLock);

                // The synchronous setting is applied before the server starts, so it already holds
                // for the first connection.
                BSSDK.BS_SetSynchronousOperation(m_UseLock);

                LogMessage("Start service in port: " + m_Port.ToString());

                int result = BSSDK.BS_StartServerApp(m_Port, m_Connections, "C:\\OpenSSL\\bin\\openssl.exe", "12345678", 100);
                // Only the returned code decides success; the server does not try again here.
                if (result == BSSDK.BS_SUCCESS)
                {
                    LogMessage("Start service success");
                    this.startServer = true;
                    return true;
                }
                else
                {
                    LogMessage("Start service error: " + result.ToString());
                    this.startServer = false;
                    return false;
                }
        }
        /// <summary>
        /// Clears the running flag and then stops the native server. stopService itself leaves
        /// devicesConnected as it is.
        /// </summary>
        public void stopService()
        {
            startServer = false;
            BSSDK.BS_StopServerApp();
        }
        /// <summary>
        /// Native callback for a new terminal connection. It records or replaces the entry for the
        /// IP with the new handle, type and ID, then calls BS_StartRequest on that handle with the
        /// server port. It returns 0 to the library.
        /// </summary>
        public int ConnectedProc(int handle, uint deviceID, int deviceType, int connectionType, int functionType, string ipAddress)
        {
            LogMessage("New device connected, ipAddress: " + ipAddress + ", deviceID: " + deviceID.ToString() + ", deviceType: " + deviceType.ToString() + ", handle: " + handle.ToString());

            // A terminal that reconnects from the same IP arrives with a new handle, so the old
            // entry is overwritten; Add alone would throw on the duplicate key.
            if (devicesConnected.ContainsKey(ipAddress))
            {
                devicesConnected[ipAddress] = new DevicesValues(handle, deviceType, deviceID);
            }
            else
            {
                devicesConnected.Add(ipAddress, new DevicesValues(handle, deviceType, deviceID));
            }

            // The entry is stored before this call, so callbacks raised by the request already
            // find the IP through getIp.
            BSSDK.BS_StartRequest(handle, deviceType, m_Port);

            return 0;
        }
        /// <summary>
        /// Removes the IP's entry only when the stored handle matches. If a terminal reconnected
        /// before the old connection's disconnect arrived, the entry already holds the newer handle
        /// and is kept.
        /// </summary>
        public int DisconnectedProc(int handle, uint deviceID, int deviceType, int connectionType, int functionType, string ipAddress)
        {
            LogMessage("Device disconnected, ipAddress: " + ipAddress + ", deviceID: " + deviceID.ToString() + ", deviceType: " + deviceType.ToString() + ", handle: " + handle.ToString());

            if (devicesConnected.ContainsKey(ipAddress))
            {
                if (devicesConnected[ipAddress].handle == handle)
                {
                    devicesConnected.Remove(ipAddress);
                }
            }

            return 0;
        }
        /// <summary>
        /// Native callback when a terminal starts its request session. It stores the entry the same
        /// way ConnectedProc does, then sets the terminal's clock.
        /// </summary>
        public int RequestStartProc(int handle, uint deviceID, int deviceType, int connectionType, int functionType, string ipAddress)
        {
            LogMessage("Request start proc, ipAddress: " + ipAddress + ", deviceID: " + deviceID.ToString() + ", deviceType: " + deviceType.ToString() + ", handle: " + handle.ToString());

            if (devicesConnected.ContainsKey(ipAddress))
            {
                devicesConnected[ipAddress] = new DevicesValues(handle, deviceType, deviceID);
            }
            else
            {
                devicesConnected.Add(ipAddress, new DevicesValues(handle, deviceType, deviceID));
            }
            // The value 99 lies outside -12..12, so SetDeviceTime sends the server's local clock
            // without any shift.
            SetDeviceTime(ipAddress, 99);
            return 0;
        }
        /// <summary>
        /// Native callback for one real-time log record. The record layout depends on the device
        /// type: types 4, 5, 6 and 10 use BSLogRecordEx, and all other types use BSLogRecord. The
        /// IP comes from a reverse lookup on handle and type, so it is "-1" when the terminal is
        /// missing from devicesConnected.
        /// </summary>
        public int LogProc(int handle, uint deviceID, int deviceType, int connectionType, IntPtr data)
        {
            switch (deviceType)
            {
                case 4:
                case 5:
                case 6:
                case 10:
                    {
                        // The record is copied out of native memory at once; the library owns the
                        // pointer, and it is read only here.
                        BSSDK.BSLogRecordEx record = (BSSDK.BSLogRecordEx)Marshal.PtrToStructure(data, typeof(BSSDK.BSLogRecordEx));

                        string ipClient = getIp(new DevicesValues(handle, deviceType, deviceID));
                        // eventTime counts seconds since 1970-01-01 and is added to that date with
                        // no zone conversion. For example, 86400 gives 1970-01-02 00:00.
                        DateTime eventTime = new DateTime(1970, 1, 1).AddSeconds(record.eventTime);


                        // For the extended record, only event type 55 raises OnLogEvent, and
                        // userID is not checked.
                        if (Convert.ToInt32(record.eventType) == 55)
                        {

                            OnLogEvent(this, new LogEventArgs(deviceID, ipClient, Convert.ToInt32(record.userID), Convert.ToInt32(record.eventType), eventTime, record.tnaEvent));
                        }
                        break;
                    }
                default:
                    {
                        BSSDK.BSLogRecord record = (BSSDK.BSLogRecord)Marshal.PtrToStructure(data, typeof(BSSDK.BSLogRecord));
                        string ipClient = getIp(new DevicesValues(handle, deviceType, deviceID));
                        DateTime eventTime = new DateTime(1970, 1, 1).AddSeconds(record.eventTime);

                        // For the other device types, the event is raised only when userID is
                        // above zero and the event type is one of 55, 109, 99, 39, 110, 98 or 120.
                        // GetGeneralLogData filters stored records with the same set.
                        if (record.userID > 0 
                            && ( (Convert.ToInt32(record.eventType) == 55 
                            || Convert.ToInt32(record.eventType) == 109 
                            || Convert.ToInt32(record.eventType) == 99 
                            || Convert.ToInt32(record.eventType) == 39 
                            || Convert.ToInt32(record.eventType) == 110 
                            || Convert.ToInt32(record.eventType) == 98 )
                            || Convert.ToInt32(record.eventType) == 120 )
                            )
                        {
                            LogMessage("Log event " + Convert.ToInt32(record.eventType ).ToString() + ": ip: " + ipClient + ", userID: " + record.userID.ToString() + ", eventType: " + record.eventType.ToString() + ", eventTime: " + eventTime.ToString("yyyy-MM-dd HH:mm:ss") + ", tnaEvent:" + record.tnaEvent.ToString() + ", subEvent:" + record.subEvent.ToString());
                            OnLogEvent(this, new LogEventArgs(deviceID, ipClient, Convert.ToInt32(record.userID), Convert.ToInt32(record.eventType), eventTime, record.tnaEvent));
                        }

                        break;
                    }
            }
            return 0;
        }

        /// <summary>
        /// Native callback for a log record that carries an image; it acts only for device types 4,
        /// 5, 6 and 10. The buffer holds a BSImageLogHdr followed by imageSize bytes of image data.
        /// The image is written to a JPEG file named from the header's device ID, event type and
        /// event time.
        /// </summary>
        public int ImageLogProc(int handle, uint deviceID, int deviceType, int connectionType, IntPtr data, int dataLen)
        {
            LogMessage("Image Log proc, deviceID: " + deviceID.ToString() + ", deviceType: " + deviceType.ToString() + ", handle: " + handle.ToString());

            switch (deviceType)
            {
                case 4:
                case 5:
                case 6:
                case 10:
                    {
                        try
                        {
                            int headerSize = Marshal.SizeOf(typeof(BSSDK.BSImageLogHdr));
                            // Rejects a null pointer, or a buffer shorter than one header, before
                            // anything is copied.
                            if (data == IntPtr.Zero || dataLen < headerSize)
                            {
                                LogMessage("Image log data too short, dataLen: " + dataLen.ToString());
                                break;
                            }

                            // The whole buffer is first copied into managed memory, so every later
                            // read stays within dataLen.
                            byte[] dataArr = new byte[dataLen];
                            Marshal.Copy(data, dataArr, 0, dataLen);

                            // The header bytes are copied into a separate unmanaged block because
                            // PtrToStructure reads from a pointer.
                            IntPtr headerPtr = Marshal.AllocHGlobal(headerSize);
                            Marshal.Copy(dataArr, 0, headerPtr, headerSize);

                            BSSDK.BSImageLogHdr headerData = (BSSDK.BSImageLogHdr)Marshal.PtrToStructure(headerPtr, typeof(BSSDK.BSImageLogHdr));

                            long imageSize = (long)headerData.imageSize;
                            // imageSize must fit in the bytes after the header. For example, with
                            // dataLen 1000 and a header of 64 bytes, at most 936 bytes of image
                            // are accepted.
                            if (imageSize < 0 || imageSize > (long)dataLen - headerSize)
                            {
                                LogMessage("Image log size does not match data, imageSize: " + imageSize.ToString() + ", dataLen: " + dataLen.ToString());
                                Marshal.FreeHGlobal(headerPtr);
                                break;
                            }

                            IntPtr imgPtr = Marshal.AllocHGlobal((int)headerData.imageSize);
                            Marshal.Copy(dataArr, Marshal.SizeOf(typeof(BSSDK.BSImageLogHdr)), imgPtr, (int)headerData.imageSize);

                            string imageFile = "c:\\temp\\";
                            // The file name is deviceID_eventType_eventTime.jpg, so two records
                            // share a name only when all three values match.
                            imageFile += headerData.deviceID.ToString() + "_" + headerData.eventType.ToString() + "_" + headerData.eventTime.ToString() + ".jpg";
                            // FileMode.CreateNew throws IOException when a file of that name
                            // already exists. A second record with the same device, event type and
                            // time then ends in the catch below and does not overwrite the first
                            // file.
                            FileStream fs = new FileStream(imageFile, FileMode.CreateNew, FileAccess.Write, FileShare.None);
                            byte[] imageByte = new byte[headerData.imageSize];
                            Marshal.Copy(imgPtr, imageByte, 0, (int)headerData.imageSize);

                            // Exactly imageSize bytes are written, the length already checked
                            // against dataLen above.
                            fs.Write(imageByte, 0, (int)headerData.imageSize);
                            fs.Close();

                            Marshal.FreeHGlobal(headerPtr);
                            Marshal.FreeHGlobal(imgPtr);
                        }
                        catch (IOException ex)
                        {
                            ex.ToString();
                        }
                        break;
                    }
                default:
                    break;
            }

            return 0;
        }

        public int RequestUserInfoProc(int handle, uint deviceID, int deviceType, int connectionType, int idType, uint ID, uint customID, IntPtr userHdr)
        {
            LogMessage("RequestUserInfoProc, deviceID: " + deviceID.ToString() + ", deviceType: " + deviceType.ToString() + ", handle: " + handle.ToString());

            return 0;
        }

        public int RequestMatchingProc(int handle, uint deviceID, int deviceType, int connectionType, int matchingType, uint ID, IntPtr templateData, IntPtr userHdr, ref int isDuress)
        {
            LogMessage("RequestMatchingProc, deviceID: " + deviceID.ToString() + ", deviceType: " + deviceType.ToString() + ", handle: " + handle.ToString());

            return 0;
        }

        #endregion

        #region LogMessage
        /// <summary>
        /// Both overloads write to the shared AccessUtils logger: the one with an exception at
        /// Error level, the one without at Debug level.
        /// </summary>
        protected void LogMessage(string message, Exception ex)
        {
            AccessUtils.AccessUtils.Log.Error(message, ex);
        }
        protected void LogMessage(string message)
        {
            AccessUtils.AccessUtils.Log.Debug(message);
        }
        #endregion

        /// <summary>
        /// True when the IP has an entry in devicesConnected; it does not contact the terminal.
        /// </summary>
        public bool checkConnect( string ip )
        {
            if( devicesConnected.ContainsKey(ip))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Looks up the entry for an IP. An unknown IP yields a sentinel with handle -1 and type
        /// -1, and the callers check that sentinel before using the native library.
        /// </summary>
        public DevicesValues getHandle( string ip )
        {
            if (devicesConnected.ContainsKey(ip))
            {
                return devicesConnected[ip];
            }
            return new DevicesValues(-1, -1, 0);
        }
        /// <summary>
        /// Reverse lookup from handle and device type to IP; the device ID is not compared. It
        /// walks the table in enumeration order, returns the first match, and returns "-1" when
        /// nothing matches.
        /// </summary>
        public string getIp( DevicesValues values )
        {
            foreach (System.Collections.Generic.KeyValuePair<string, DevicesValues> entry in devicesConnected)
            {
                string key = entry.Key;
                DevicesValues vlrs = (DevicesValues)entry.Value;

                if( vlrs.handle == values.handle && vlrs.deviceType == values.deviceType)
                {
                    return key;
                }
            }
            return "-1";
        }

        /// <summary>
        /// clear all events
        /// </summary>
        public bool ClearLog(string ip)
        {
            // Deletes the terminal's stored log through BS_DeleteLog. It returns false for an
            // unknown IP, a failing result code or any exception.
            try
            {
                DevicesValues dVALUES = getHandle(ip);
                int handle = dVALUES.handle;

                if (handle == -1)
                {
                    return false;
                }

                int totalCount = 0;
                int result = BSSDK.BS_DeleteLog(handle, 0, ref totalCount);
                if (result != BSSDK.BS_SUCCESS)
                {
                    LogMessage("Error BS_DeleteLog, result: " + result.ToString());
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                LogMessage("Error clear log, ip: " + ip, e);
                return false;
            }
        }

        /// <summary>
        /// delete all events and all users and user fingers
        /// </summary>
        public bool ClearAllData(string ip)
        {
            // Deletes the log first and the users second, stopping at the first failure. The users
            // are therefore kept whenever the log deletion fails, and true means both calls
            // succeeded.
            try
            {
                DevicesValues dVALUES = getHandle(ip);
                int handle = dVALUES.handle;

                if (handle == -1)
                {
                    return false;
                }

                int totalCount = 0;
                int result = BSSDK.BS_DeleteLog(handle, 0, ref totalCount);
                if (result != BSSDK.BS_SUCCESS)
                {
                    LogMessage("Error BS_DeleteLog, result: " + result.ToString());
                    return false;
                }

                result = BSSDK.BS_DeleteAllUser(handle);
                if (result != BSSDK.BS_SUCCESS)
                {
                    LogMessage("Error BS_DeleteAllUser, result: " + result.ToString());
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                LogMessage("Error ClearAllData, ip:" + ip, e);
                return false;
            }
        }


        /// <summary>
        /// 设定设备的时间值
        /// </summary>
        /// <param name="timeZoneGMT"></param>
        /// <returns></returns>
        public bool SetDeviceTime(string ip, int timeZoneGMT)
        {
            // Sends the terminal a clock value as seconds since 1970-01-01. A timeZoneGMT outside
            // -12..12 sends the server's local clock as it is. A value inside that range shifts
            // the local time by timeZoneGMT minus the whole hours of the local standard offset.
            try
            {
                DevicesValues dVALUES = getHandle(ip);
                int handle = dVALUES.handle;

                if (handle == -1)
                {
                    return false;
                }

                int nowTime;
                if (timeZoneGMT > 12 || timeZoneGMT < -12)
                {
                    // The local wall-clock time is counted as if it were seconds since the epoch,
                    // with no zone applied.
                    nowTime = (int)((DateTime.Now.Ticks - new DateTime(1970, 1, 1).Ticks) / TimeSpan.TicksPerSecond);
                }
                else
                {
                    // BaseUtcOffset is the standard offset and ignores daylight saving.
                    // offset.Hours keeps only the whole hours, so an offset of +5:30 counts as 5.
                    TimeSpan offset = TimeZoneInfo.Local.BaseUtcOffset;

                    // Rebuilding the date from its parts drops fractions of a second.
                    DateTime serverTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
                    // Example: with a local standard offset of +1 and timeZoneGMT -3, the shift is
                    // -3 - 1 = -4 hours, so 12:00 local is sent as 08:00.
                    serverTime = serverTime.AddHours(timeZoneGMT - offset.Hours);

                    nowTime = (int)((serverTime.Ticks - new DateTime(1970, 1, 1).Ticks) / TimeSpan.TicksPerSecond);
                }

                // The seconds value is cast to int, so the time sent must fit in the int range.
                int result = BSSDK.BS_SetTime(handle, nowTime);
                if (result != BSSDK.BS_SUCCESS)
                {
                    LogMessage("Error BS_SetTime, result: " + result.ToString());
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                LogMessage("Error SetDeviceTime, ip: " + ip, e);
                return false;
            }
        }
        /// <summary>
        /// Enrolls one user with password, card and fingerprint templates on the device
        /// </summary>
        public bool PerformSetUserInfo(string ip, int enrollNumber, string name, int password, bool enabled, int privilege, uint RFIDCardnumber, int numberOfFingers, byte[] templates, int cardCustomID, int scheduleGroup)
        {
            // Enrolls or overwrites one user. Templates are laid out finger by finger in 768-byte
            // blocks, two 384-byte scans each, and each finger's checksum is the low 16 bits of
            // the byte sum over its block. Device types 1, 2, 3, 7, 11 and 12 use BEUserHdr with
            // BS_EnrollUserBEPlus, and type 0 uses BSUserHdrEx with BS_EnrollUserEx. The method
            // returns false for an unknown IP, a failing result or any exception, including a null
            // templates array.
            try
            {
                DevicesValues dVALUES = getHandle(ip);
                int handle = dVALUES.handle;
                int deviceType = dVALUES.deviceType;
                if (handle == -1 || deviceType == -1)
                {
                    return false;
                }

                int result = -1;

                int checksum = 0;

                // At most NUMBER_OF_SCANS fingers are sent, matching the two checksum slots
                // allocated for BEUserHdr.
                if (numberOfFingers > NUMBER_OF_SCANS)
                {
                    numberOfFingers = NUMBER_OF_SCANS;
                }

                // An empty template array is replaced by 768 zero bytes, the size of one finger
                // block, so the native call always receives a buffer.
                if (templates.Length == 0)
                {
                    templates = new byte[TEMPLATE_SIZE * NUMBER_OF_SCANS];
                }

                switch (deviceType)
                {
                    case 1:
                    case 2:
                    case 3:
                    case 7:
                    case 11:
                    case 12:
                        {
                            BSSDK.BEUserHdr newUser = new BSSDK.BEUserHdr();
                            newUser.fingerChecksum = new ushort[NUMBER_OF_SCANS];
                            newUser.isDuress = new byte[NUMBER_OF_SCANS];
                            newUser.numOfFinger = (ushort)numberOfFingers;

                            IntPtr userPtr;

                            for (int i = 0; i < numberOfFingers; i++)
                            {
                                checksum = 0;
                                // Finger i covers bytes i*768 through (i+1)*768-1; finger 1, for
                                // example, covers 768..1535. The bound on templates.Length stops
                                // early when fewer bytes were supplied. The sum is truncated to
                                // ushort, so a sum of 70000 is stored as 70000 - 65536 = 4464.
                                for (int x = (i * TEMPLATE_SIZE * NUMBER_OF_SCANS); x < ((i + 1) * TEMPLATE_SIZE * NUMBER_OF_SCANS) && x < templates.Length; x++)
                                {
                                    checksum += templates[x];
                                }
                                newUser.fingerChecksum[i] = (ushort)checksum;
                            }

                            try
                            {
                                // The PIN is stored as its decimal text, zero-padded in a 17-byte
                                // field. For example, 1234 becomes the four digit characters
                                // followed by zero bytes.
                                newUser.password = new byte[17];
                                byte[] arrPASSWORD = System.Text.Encoding.Default.GetBytes((password).ToString());
                                System.Buffer.BlockCopy(arrPASSWORD, 0, newUser.password, 0, arrPASSWORD.Length);
                            }
                            catch (Exception e)
                            {
                                LogMessage("Error converting password!", e);
                                newUser.password = new byte[0];
                            }
                            newUser.userID = (uint)enrollNumber;

                            LogMessage("Privilege: " + privilege.ToString());

                            // In this family, privilege is stored directly as adminLevel, while
                            // the type 0 branch below maps it to other values.
                            newUser.adminLevel = (ushort)privilege;

                            newUser.securityLevel = 260;
                            newUser.cardFlag = 1;
                            newUser.isDuress = new byte[NUMBER_OF_SCANS];
                            newUser.opMode = 0;

                            try
                            {
                                newUser.cardID = RFIDCardnumber;
                            }
                            catch (Exception)
                            {
                                newUser.cardID = 0;
                            }
                            newUser.cardCustomID = 0;
                            try
                            {
                                // Convert.ToByte throws OverflowException outside 0..255. The
                                // fallback here is 1, while the type 0 branch falls back to 0.
                                newUser.cardCustomID = Convert.ToByte(cardCustomID);
                            }
                            catch (Exception e)
                            {
                                LogMessage("Error converting cardCustomID!", e);
                                newUser.cardCustomID = 1;
                            }
                            newUser.cardVersion = 0x13;
                            newUser.disabled = 0;
                            newUser.dualMode = 0;
                            // The mask keeps its top three bytes all ones and puts scheduleGroup
                            // in the low byte, so group 3 gives 0xFFFFFF03. The type 0 branch and
                            // SetUserGroup use the same pattern.
                            newUser.accessGroupMask = 0xFFFFFF00;

                            newUser.accessGroupMask += (uint)scheduleGroup;
                            // The header is marshalled into unmanaged memory only for the native
                            // call and freed as soon as the call returns.
                            userPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BSSDK.BEUserHdr)));
                            Marshal.StructureToPtr(newUser, userPtr, true);

                            result = BSSDK.BS_EnrollUserBEPlus(handle, userPtr, templates);
                            Marshal.FreeHGlobal(userPtr);
                            break;
                        }
                    case 0:
                        {
                            BSSDK.BSUserHdrEx User = new BSSDK.BSUserHdrEx();
                            // Five checksum slots are allocated for type 0, but at most two are
                            // filled because the finger count was capped above.
                            User.checksum = new ushort[5];
                            User.name = new byte[33];
                            User.department = new byte[33];
                            User.password = new byte[17];
                            User.authLimitCount = 0;
                            User.timedAntiPassback = 0;
                            User.disabled = 0;

                            User.numOfFinger = (ushort)numberOfFingers;

                            for (int i = 0; i < numberOfFingers; i++)
                            {
                                checksum = 0;
                                for (int x = (i * TEMPLATE_SIZE * NUMBER_OF_SCANS); x < ((i + 1) * TEMPLATE_SIZE * NUMBER_OF_SCANS) && x < templates.Length; x++)
                                {
                                    checksum += templates[x];
                                }
                                User.checksum[i] = (ushort)checksum;
                            }

                            String strName = name;
                            // The name is copied as ASCII into a 33-byte field. A name longer than
                            // 33 bytes makes BlockCopy throw, and the outer catch turns that into
                            // false.
                            byte[] arrName = System.Text.Encoding.ASCII.GetBytes(strName);
                            System.Buffer.BlockCopy(arrName, 0, User.name, 0, arrName.Length);


                            String strPassword = (password).ToString();
                            User.password = new byte[17];
                            byte[] arrPASSWORD = System.Text.Encoding.ASCII.GetBytes(strPassword);
                            System.Buffer.BlockCopy(arrPASSWORD, 0, User.password, 0, arrPASSWORD.Length);

                            User.ID = (uint)enrollNumber;
                            // Privilege 0 maps to adminLevel 241, and 1, 2, 3 or 14 map to 240;
                            // any other privilege leaves adminLevel at its default.
                            // BuildAllUserInfoTable maps 241 and 240 back to 0 and 1.
                            if (privilege == 0)
                            {
                                User.adminLevel = 241;
                            }
                            else
                            {
                                switch (privilege)
                                {
                                    case 1:
                                    case 2:
                                    case 3:
                                    case 14: User.adminLevel = 240; break;
                                }
                            }

                            User.securityLevel = 260;
                            User.bypassCard = 0;
                            User.duressMask = 0;
                            User.authMode = 0;

                            try
                            {
                                User.cardID = RFIDCardnumber;
                            }
                            catch (Exception)
                            {
                                User.cardID = 0;
                            }
                            try
                            {
                                User.customID = Convert.ToByte(cardCustomID);
                            }
                            catch (Exception)
                            {
                                User.customID = 0;
                            }
                            User.version = 0x13;
                            try
                            {
                                User.accessGroupMask = 0xFFFFFF00;

                                User.accessGroupMask += (uint)scheduleGroup;
                            }
                            catch (Exception)
                            {
                                User.accessGroupMask = uint.MaxValue;
                            }

                            IntPtr userPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BSSDK.BSUserHdrEx)));
                            Marshal.StructureToPtr(User, userPtr, true);

                            // The template array goes to the native call as it is, so its length
                            // must cover numOfFinger blocks of 768 bytes.
                            result = BSSDK.BS_EnrollUserEx(handle, userPtr, templates);
                            Marshal.FreeHGlobal(userPtr);
                            break;
                        }
                    case 4:
                    case 5:
                    case 6:
                    case 10:
                        {
                            break;
                        }
                }

                if (result != BSSDK.BS_SUCCESS)
                {
                    LogMessage("Error BS_EnrollUserBEPlus, result: " + result.ToString());
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                LogMessage("Error PerformSetUserInfo, ip: " + ip, e);
                return false;
            }
        }
        /// <summary>
        /// Get all user information on the device
        /// </summary>
        /// <returns></returns>
        public DataTable BuildAllUserInfoTable(string ip, bool getFingerPrints)
        {
            // Reads every user header from a BEPlus-family terminal into one row per user; other
            // device types return the empty table. With getFingerPrints set, each user's templates
            // are fetched by GetUserTemplates and attached as a nested table. An unknown IP or a
            // failing count or read yields an empty table, and only an exception reaching the
            // outer catch yields null, so callers must handle both.
            try
            {
                DataTable UserInformation = AccessUtils.AccessUtils.GenerateUserInformationTable();
                DataTable templateData = new DataTable();

                DevicesValues dVALUES = getHandle(ip);
                int handle = dVALUES.handle;
                int deviceType = dVALUES.deviceType;
                if (handle == -1 || deviceType == -1)
                {
                    return UserInformation;
                }

                int result = -1;

                switch (deviceType)
                {
                    case 1:
                    case 2:
                    case 3:
                    case 7:
                    case 11:
                    case 12:
                        {
                            int nNumUser = 0;
                            int nNumTemplate = 0;

                            // The user count sizes the buffer for BS_GetAllUserInfoBEPlus, which
                            // then reports through nNumUser how many headers it filled.
                            result = BSSDK.BS_GetUserDBInfo(handle, ref nNumUser, ref nNumTemplate);
                            if (result != BSSDK.BS_SUCCESS)
                            {
                                LogMessage("Error BS_GetUserDBInfo, result: " + result.ToString()); 
                                return UserInformation;
                            }

                            LogMessage("Error BS_GetUserDBInfo, numUser: " + nNumUser.ToString() + ", numTemplate: " + nNumTemplate.ToString()); 

                            BSSDK.BEUserHdr[] allUsers = new BSSDK.BEUserHdr[nNumUser];

                            // One contiguous block holds nNumUser headers back to back; it is
                            // freed on both the error path and the normal path below.
                            IntPtr userPtr = Marshal.AllocHGlobal(nNumUser * Marshal.SizeOf(typeof(BSSDK.BEUserHdr)));
                            result = BSSDK.BS_GetAllUserInfoBEPlus(handle, userPtr, ref nNumUser);
                            // A result of -306 is accepted alongside BS_SUCCESS, and the headers
                            // returned with it are still processed.
                            if (result != BSSDK.BS_SUCCESS && result != -306)
                            {
                                Marshal.FreeHGlobal(userPtr);
                                LogMessage("Error BS_GetAllUserInfoBEPlus, result: " + result.ToString());
                                return UserInformation;
                            }

                            try
                            {
                            for (int i = 0; i < nNumUser; i++)
                            {
                                // Header i sits at userPtr + i * sizeof(BEUserHdr).
                                allUsers[i] = (BSSDK.BEUserHdr)Marshal.PtrToStructure(new IntPtr(userPtr.ToInt64() + (i * Marshal.SizeOf(typeof(BSSDK.BEUserHdr)))), typeof(BSSDK.BEUserHdr));
                                
                                if (getFingerPrints)
                                {
                                    // templateData keeps its last value from one user to the next.
                                    // Without getFingerPrints it stays the column-less table
                                    // created at the start. A null from GetUserTemplates is
                                    // replaced by an empty finger table.
                                    templateData = GetUserTemplates(handle, deviceType, allUsers[i].userID, allUsers[i].numOfFinger) ?? AccessUtils.AccessUtils.GenerateFingerTable();
                                }
                                
                                int dataPrivilege = allUsers[i].adminLevel;
                                // The privilege is taken from adminLevel: 241 gives 0, 240
                                // gives 1, and any other value is reported as stored.
                                if (allUsers[i].adminLevel == 241)
                                {
                                    dataPrivilege = 0;
                                }
                                else if (allUsers[i].adminLevel == 240)
                                {
                                    dataPrivilege = 1;
                                }

                                int cardCustomID = 1;
                                try
                                {
                                    cardCustomID = Convert.ToInt32(allUsers[i].cardCustomID);
                                }
                                catch
                                {
                                    cardCustomID = 1;
                                }
                                // The password bytes are decoded as UTF-8 and the zero padding
                                // removed, so a stored 1234 comes back as the text 1234.
                                string finalpassword = Encoding.UTF8.GetString(allUsers[i].password);

                                finalpassword = finalpassword.Replace("\0", string.Empty);
                                    // templateData.Copy() gives each row its own table, so
                                    // fetching later users' templates does not change rows already
                                    // added.
                                    UserInformation.Rows.Add(
                                            allUsers[i].userID, "", finalpassword,
                                            dataPrivilege,
                                            !Convert.ToBoolean(allUsers[i].disabled),
                                            allUsers[i].cardID.ToString(), templateData.Copy(), true, cardCustomID, new DataTable());
                            }
                            }
                            catch (Exception ijErr)
                            {
                                // A failure while decoding rows is logged, and the rows added so
                                // far stay in the table; the buffer is still freed below.
                                LogMessage("BuildAllUserInfoTable error: " + ijErr.Message, ijErr);
                            }

                            Marshal.FreeHGlobal(userPtr);
                            break;
                        }
                    case 0:
                        {
                            break;
                        }
                    case 4:
                    case 5:
                    case 6:
                    case 10:
                        {
                            break;
                        }
                }
                return UserInformation;
            }
            catch (Exception e)
            {
                LogMessage("Error BuildAllUserInfoTable, ip: " + ip, e);
                return null;
            }
        }
        /// <summary>
        /// Fetches one user's templates with BS_GetUserBEPlus into a buffer of numberOfFingers *
        /// 768 bytes and splits it into one row per finger: index, empty name, 768, bytes. It
        /// returns null when the native call fails, and an empty finger table for device types
        /// outside the BEPlus family.
        /// </summary>
        private DataTable GetUserTemplates(int handle, int deviceType, uint ID, ushort numberOfFingers)
        {
            int result = -1;
            DataTable templateData = AccessUtils.AccessUtils.GenerateFingerTable();

            // With numberOfFingers 2 the buffer is 384 * 2 * 2 = 1536 bytes, two finger blocks.
            byte[] bDataTemplate = new byte[TEMPLATE_SIZE * numberOfFingers * NUMBER_OF_SCANS];
            byte[] bDataTemplateFormatted = new byte[TEMPLATE_SIZE * NUMBER_OF_SCANS];
            switch (deviceType)
            {
                case 1:
                case 2:
                case 3:
                case 7:
                case 11:
                case 12:
                    {
                        IntPtr userPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BSSDK.BEUserHdr)));

                        result = BSSDK.BS_GetUserBEPlus(handle, ID, userPtr, bDataTemplate);
                        if (result != BSSDK.BS_SUCCESS)
                        {
                            Marshal.FreeHGlobal(userPtr);
                            LogMessage("Error BS_GetUserBEPlus, result: " + result.ToString());
                            return null;
                        }

                        for (int i = 0; i < numberOfFingers; i++)
                        {
                            //Buffer handle template for the scans:
                            System.Buffer.BlockCopy(bDataTemplate, i * (TEMPLATE_SIZE * NUMBER_OF_SCANS), bDataTemplateFormatted, 0, (TEMPLATE_SIZE * NUMBER_OF_SCANS));

                            // Clone gives each row its own array. The staging buffer is
                            // overwritten for the next finger, so adding it directly would leave
                            // every row holding the last finger's bytes.
                            templateData.Rows.Add(i, string.Empty, (TEMPLATE_SIZE * NUMBER_OF_SCANS), bDataTemplateFormatted.Clone());
                        }

                        Marshal.FreeHGlobal(userPtr);
                        break;
                    }
                case 0:
                    {
                        break;
                    }
                case 4:
                case 5:
                case 6:
                case 10:
                    {
                        break;
                    }
            }
            return templateData;
        }
        /// <summary>
        /// Reads one user and its templates from a BEPlus-family terminal into a single-row table;
        /// other device types and failures return the empty table. The template buffer has room for
        /// five 768-byte finger blocks, 3840 bytes in all. The finger count is taken from the
        /// header returned together with the templates.
        /// </summary>
        public DataTable ReadUser(string ip, uint ID)
        {
            DataTable UserInformation = AccessUtils.AccessUtils.GenerateUserInformationTable();
            DataTable templateData = AccessUtils.AccessUtils.GenerateFingerTable();

            DevicesValues dVALUES = getHandle(ip);
            int handle = dVALUES.handle;
            int deviceType = dVALUES.deviceType;
            if (handle == -1 || deviceType == -1)
            {
                return UserInformation;
            }

            switch (deviceType)
            {
                case 1:
                case 2:
                case 3:
                case 7:
                case 11:
                case 12:
                    {
                        byte[] bDataTemplate = new byte[NUMBER_OF_SCANS*(TEMPLATE_SIZE * 5)];

                        IntPtr userPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BSSDK.BEUserHdr)));

                        int result = BSSDK.BS_GetUserBEPlus(handle, ID, userPtr, bDataTemplate);
                        if (result != BSSDK.BS_SUCCESS)
                        {
                            Marshal.FreeHGlobal(userPtr);
                            LogMessage("Error BS_GetUserBEPlus, result: " + result.ToString());
                            return UserInformation;
                        }

                        // The header is copied out before its unmanaged block is freed on the next
                        // line.
                        BSSDK.BEUserHdr user = (BSSDK.BEUserHdr)Marshal.PtrToStructure(userPtr, typeof(BSSDK.BEUserHdr));
                        Marshal.FreeHGlobal(userPtr);
                        byte[] bDataTemplateFormatted = new byte[TEMPLATE_SIZE * NUMBER_OF_SCANS];

                        for (int i = 0; i < user.numOfFinger; i++)
                        {
                            //Buffer handle template for the scans:
                            System.Buffer.BlockCopy(bDataTemplate, i * (TEMPLATE_SIZE * NUMBER_OF_SCANS), bDataTemplateFormatted, 0, (TEMPLATE_SIZE * NUMBER_OF_SCANS));

                            templateData.Rows.Add(i, string.Empty, (TEMPLATE_SIZE * NUMBER_OF_SCANS), bDataTemplateFormatted.Clone());
                        }

                        // Same cardCustomID fallback of 1 as in BuildAllUserInfoTable.
                        int cardCustomID = 1;
                        try
                        {
                            cardCustomID = Convert.ToInt32(user.cardCustomID);
                        }
                        catch
                        {
                            cardCustomID = 1;
                        }
                        UserInformation.Rows.Add(user.userID, "", "",
                            (int)user.securityLevel,
                            true, user.cardID.ToString(), templateData.Copy(), true, cardCustomID, new DataTable(), new DataTable());
                        break;
                    }
                case 0:
                    {
                        break;
                    }
                case 4:
                case 5:
                case 6:
                case 10:
                    {
                        break;
                    }
            }
            return UserInformation;
        }
        /// <summary>
        /// get the firmware version
        /// </summary>
        /// <returns></returns>
        public string FirmwareVersion(string ip)
        {
            try
            {
                String versionNumber = String.Empty;

                IntPtr devInfo = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BSSDK.BSSysInfoConfig)));
                BSSDK.BSSysInfoConfig sysInfoConfig = new BSSDK.BSSysInfoConfig();

                sysInfoConfig = (BSSDK.BSSysInfoConfig)Marshal.PtrToStructure(devInfo, typeof(BSSDK.BSSysInfoConfig));
                Marshal.FreeHGlobal(devInfo);

                return versionNumber;
            }
            catch (Exception e)
            {
                LogMessage("Error FirmwareVersion, ip: " + ip, e);
                return String.Empty;
            }
        }

        /// <summary>
        /// Reads the whole stored log in pages. A record becomes a row when its user ID lies
        /// between 1 and int.MaxValue - 1, its eventTime is set and its event type is one of 55,
        /// 39, 109, 99, 110, 98 or 120. An unknown IP or a failing native call yields an empty
        /// table, and an exception yields null.
        /// </summary>
        public DataTable GetGeneralLogData(string ip, int addHoursInDaylightSavings)
        {
            try
            {

                int totalCount = 0;
                int readCount = 0;
                int count = 0;

                DataTable generalLogData = AccessUtils.AccessUtils.GenerateGeneralLogTable();
                DevicesValues dVALUES = getHandle(ip);
                int handle = dVALUES.handle;
                if (handle == -1)
                {
                    return generalLogData;
                }

                int result = BSSDK.BS_GetLogCount(handle, ref totalCount);
                if (result != BSSDK.BS_SUCCESS)
                {
                    LogMessage("Error BS_GetLogCount, result: " + result.ToString()); 
                    return generalLogData;
                }

                // Records per read: 32768 for device type 0 and 8192 for the others. A page
                // shorter than this marks the end of the log.
                int BS_READ_LOG_MAX = 0;
                if (dVALUES.deviceType == 0)
                    BS_READ_LOG_MAX = 32768;
                else
                    BS_READ_LOG_MAX = 8192;

                // The buffer holds the counted records plus one full page, and each page is
                // written at the offset after the records already read. A page is only read while
                // it still fits in the buffer.
                int bufferCount = totalCount + BS_READ_LOG_MAX;
                IntPtr logPtr = Marshal.AllocHGlobal(bufferCount * Marshal.SizeOf(typeof(BSSDK.BSLogRecord)));

                do
                {
                    // Each page lands right after the records already read. The BSLogRecord size
                    // is used for every device type in this method.
                    IntPtr target = new IntPtr(logPtr.ToInt64() + (readCount * Marshal.SizeOf(typeof(BSSDK.BSLogRecord))));

                    // The first page uses BS_ReadLog and every later page uses BS_ReadNextLog.
                    if (readCount == 0)
                    {
                        result = BSSDK.BS_ReadLog(handle, 0, 0, ref count, target);
                    }
                    else
                    {
                        result = BSSDK.BS_ReadNextLog(handle, 0, 0, ref count, target);
                    }
                    // Any failed page discards all records read so far and returns the empty
                    // table.
                    if (result != BSSDK.BS_SUCCESS)
                    {
                        LogMessage("Error BS_ReadLog or BS_ReadNextLog: " + result.ToString());
                        Marshal.FreeHGlobal(logPtr);
                        return generalLogData;
                    }

                    // Example with 10000 stored records and 8192-record pages: the buffer holds
                    // 18192 records. The first read returns 8192, and since 8192 + 8192 <= 18192 a
                    // second read at offset 8192 returns 1808, making readCount 10000. That page
                    // is short, so the loop ends.
                    readCount += count;
                } while (count == BS_READ_LOG_MAX && readCount + BS_READ_LOG_MAX <= bufferCount);

                for (int i = 0; i < readCount; i++)
                {
                    BSSDK.BSLogRecord record = (BSSDK.BSLogRecord)Marshal.PtrToStructure(new IntPtr(logPtr.ToInt64() + (i * Marshal.SizeOf(typeof(BSSDK.BSLogRecord)))), typeof(BSSDK.BSLogRecord));

                    // userID 0 and int.MaxValue are both skipped.
                    if (record.userID > 0 && record.userID < 2147483647)//Int.MAX
                    {
                        DateTime eventTime = new DateTime(1970, 1, 1).AddSeconds(record.eventTime);
                        // When addHoursInDaylightSavings is nonzero and the server's local zone
                        // treats the event time as daylight time, the hours are added; a value of
                        // 1 turns 14:00 into 15:00. The check uses the server's zone, not the
                        // terminal's.
                        if (addHoursInDaylightSavings != 0 )
                        {
                            if (TimeZoneInfo.Local.IsDaylightSavingTime(eventTime))
                            {
                                eventTime = eventTime.AddHours(addHoursInDaylightSavings);
                            }
                        }
                        // Records with eventTime -1 are skipped along with event types outside the
                        // accepted set.
                        if ( record.eventTime != -1 
                            && ((Convert.ToInt32(record.eventType) == 55
                            || Convert.ToInt32(record.eventType) == 39
                            || Convert.ToInt32(record.eventType) == 109 
                            || Convert.ToInt32(record.eventType) == 99
                            || Convert.ToInt32(record.eventType) == 110
                            || Convert.ToInt32(record.eventType) == 98)
                            || Convert.ToInt32(record.eventType) == 120))
                        {
                            // Row columns: the user ID as text, three zeros, the event time, "-1"
                            // and the tnaEvent value.
                            generalLogData.Rows.Add(record.userID.ToString(), 0, 0, 0, eventTime, "-1", Convert.ToInt32(record.tnaEvent));
                        }
                    }
                }
                Marshal.FreeHGlobal(logPtr);
                return generalLogData;
            }
            catch (Exception e)
            {
                LogMessage("Error GetGeneralLogData, ip: " + ip, e);
                return null;
            }
        }

        /// <summary>
        /// Opens a door and schedules its relock. With a positive delay, the door is opened now and
        /// a timer of delay seconds is recorded in _timerHandles, and delayTime_Elapsed later
        /// closes the door. With a delay of zero or less, no door call is made and true is
        /// returned. An unknown IP or a failed open returns false.
        /// </summary>
        public bool UnlockDoor(string ip, int delay, int doorNumber)
        {
            DevicesValues dVALUES = getHandle(ip);
            int handle = dVALUES.handle;
            if (handle == -1)
            {
                return false;
            }
            else if (delay > 0)
            {
                // The delay is in seconds and Timer takes milliseconds, so 5 becomes 5000.
                System.Timers.Timer delayTime = new System.Timers.Timer(delay * 1000);
                delayTime.Elapsed += new ElapsedEventHandler(delayTime_Elapsed);
                // Each timer keeps the handle and door it relocks, so overlapping unlocks on
                // different devices each relock their own door.
                try
                {
                    // The door is opened before the timer is recorded. If opening fails, no timer
                    // is stored or started.
                    int result = BSSDK.BS_DoorControl(handle, doorNumber, true);
                    if (result != BSSDK.BS_SUCCESS)
                    {
                        LogMessage("Error BS_RelayControlEx or BS_ReadNextLog: " + result.ToString());
                        return false;
                    }

                    // The timer is stored before Start so that the Elapsed handler always finds
                    // its entry.
                    lock (_timerHandles)
                    {
                        _timerHandles[delayTime] = (handle, doorNumber);
                    }
                    delayTime.Start();
                    return true;
                }
                catch (Exception e)
                {
                    LogMessage("Error UnlockDoor, ip: " + ip, e);
                    return false;
                }

            }

            return true;
        }
        /// <summary>
        /// Timer callback, run on a pool thread. It stops the timer, takes and removes the timer's
        /// entry under the lock, and closes that door. Because the entry is gone, a second Elapsed
        /// from the same auto-reset timer finds nothing and does not touch the door again.
        /// </summary>
        void delayTime_Elapsed(object sender, ElapsedEventArgs e)
        {
            System.Timers.Timer delayTime = (System.Timers.Timer)sender;

            delayTime.Stop();

            (int handle, int door) timerHandle = (-1, 0);
            lock (_timerHandles)
            {
                if (_timerHandles.TryGetValue(delayTime, out timerHandle))
                {
                    _timerHandles.Remove(delayTime);
                }
                else
                {
                    timerHandle = (-1, 0);
                }
            }

            // A value of -1 means no relock is pending for this timer.
            if (timerHandle.handle != -1)
            {
                // The door is closed with the handle recorded at unlock time; the current entry in
                // devicesConnected is not consulted.
                int result = BSSDK.BS_DoorControl(timerHandle.handle, timerHandle.door, false);
                if (result != BSSDK.BS_SUCCESS)
                {
                    LogMessage("Error BS_RelayControlEx or BS_ReadNextLog: " + result.ToString());
                }
            }
        }
        /// <summary>
        /// Replaces time schedule timeZoneNumber on the terminal. It deletes the old schedule,
        /// builds a BSTimeScheduleEx named AccessTZ_&lt;n&gt; from weekTimeZone and adds it. It
        /// then creates an access group with the same number that holds just this schedule.
        /// weekTimeZone maps each DayOfWeek to a collection of up to five start/stop blocks; more
        /// than five throws, and the method returns false.
        /// </summary>
        public bool SetTZInfo(string ip, int timeZoneNumber, Hashtable weekTimeZone, uint serialNumber)
        {
            try
            {
                DevicesValues dVALUES = getHandle(ip);
                int handle = dVALUES.handle;
                if (handle == -1)
                {
                    return false;
                }

                // The add call below overwrites the delete result, so deleting a schedule that
                // does not exist does not stop the rebuild.
                int result = BSSDK.BS_DeleteTimeScheduleEx(handle, timeZoneNumber);

                BSSDK.BSTimeScheduleEx timeZone = new BSSDK.BSTimeScheduleEx();

                //Declare time schedule byte structures:
                timeZone.name = new byte[32];
                timeZone.holiday = new int[2];

                // Nine day slots with five blocks each. The DayOfWeek value 0..6 selects the slot,
                // so Sunday is slot 0 and slots 7 and 8 stay zero.
                timeZone.timeCode = new BSSDK.BSTimeCodeEx[9];
                for (int x = 0; x < 9; x++)
                {
                    timeZone.timeCode[x].codeElement = new BSSDK.BSTimeCodeElemEx[5];
                }

                timeZone.reserved = new int[2];

                timeZone.scheduleID = timeZoneNumber;
                // The name is encoded with the default code page into a 32-byte field; SetGroupTZ
                // encodes its name as UTF-16 instead.
                byte[] arrName = System.Text.Encoding.Default.GetBytes(ACCESS_TZ_NAME + "_" + timeZoneNumber.ToString());
                System.Buffer.BlockCopy(arrName, 0, timeZone.name, 0, arrName.Length);

                DayScheduleBlock timeBlock = new DayScheduleBlock();
                int weekDay = -1;

                foreach (DayOfWeek day in weekTimeZone.Keys)
                {
                    weekDay = (int)day;
                    // Each value must be a DayScheduleBlockCollection; any other type throws
                    // InvalidCastException, and the method returns false.
                    DayScheduleBlockCollection timBl = (DayScheduleBlockCollection)weekTimeZone[day];
                    if (timBl.Count > 5)
                    {
                        throw new Exception();
                    }
                    for (int x = 0; x < timBl.Count; x++)
                    {
                        timeBlock = timBl[x];
                        // Times are minutes since midnight: 08:30 gives 8 * 60 + 30 = 510, and
                        // 17:45 gives 1065. Days missing from weekTimeZone keep all zeros.
                        timeZone.timeCode[weekDay].codeElement[x].startTime = (ushort)(timeBlock.StartHour.Hour * 60 + timeBlock.StartHour.Minute);
                        timeZone.timeCode[weekDay].codeElement[x].endTime = (ushort)(timeBlock.StopHour.Hour * 60 + timeBlock.StopHour.Minute);
                    }
                }

                // The whole schedule structure is marshalled into one block, handed to the add
                // call, then freed.
                IntPtr tzPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BSSDK.BSTimeScheduleEx)));
                Marshal.StructureToPtr(timeZone, tzPtr, true);
                result = BSSDK.BS_AddTimeScheduleEx(handle, tzPtr);
                Marshal.FreeHGlobal(tzPtr);
                if (result != BSSDK.BS_SUCCESS)
                {
                    LogMessage("Error BS_AddTimeScheduleEx: " + result.ToString());
                    return false;
                }

                ArrayList timeZoneIds = new ArrayList();
                timeZoneIds.Add(timeZoneNumber);
                // The access group reuses the schedule number as its group ID. The return value of
                // SetGroupTZ does not affect this method's result.
                SetGroupTZ(ip, timeZoneNumber, timeZoneIds, serialNumber);
                return true;
            }
            catch (Exception e)
            {
                LogMessage("Error SetTZInfo, ip: " + ip, e);
                return false;
            }
        }
        /// <summary>
        /// Replaces access group groupId with a group that lists one reader and up to 32 schedule
        /// IDs. The old group is deleted first and that result is overwritten. The reader is the
        /// serial number stored for the terminal when it is nonzero, and otherwise the serialNumber
        /// argument.
        /// </summary>
        public bool SetGroupTZ(string ip, int groupId, ArrayList timeZoneIds, uint serialNumber)
        {
            try
            {
                DevicesValues dVALUES = getHandle(ip);
                int handle = dVALUES.handle;
                if (handle == -1)
                {
                    return false;
                }

                int result = BSSDK.BS_DeleteAccessGroupEx(handle, groupId);

                // More than 32 IDs would not fit in scheduleID, so the method throws into its own
                // catch and returns false.
                if (timeZoneIds.Count > 32)
                {
                    throw new Exception();
                }

                BSSDK.BSAccessGroupEx nacInfo = new BSSDK.BSAccessGroupEx();

                //Declare NacInfo byte structures:
                nacInfo.name = new byte[32];
                nacInfo.readerID = new uint[32];
                nacInfo.scheduleID = new int[32];
                nacInfo.reserved = new int[2];

                nacInfo.groupID = groupId;
                // UTF-16 uses two bytes per character, so AccessGroup_ plus the ID fits the
                // 32-byte field only up to 16 characters, which means group IDs of at most four
                // digits. A longer name makes BlockCopy throw, and the call returns false.
                byte[] arrName = System.Text.Encoding.Unicode.GetBytes(ACCESS_GROUP_NAME + "_" + groupId.ToString());
                System.Buffer.BlockCopy(arrName, 0, nacInfo.name, 0, arrName.Length);
                // Exactly one reader entry is filled; the other 31 readerID slots stay zero.
                nacInfo.numOfReader = 1;
                if (dVALUES.serialNumber != 0)
                {
                    nacInfo.readerID[0] = dVALUES.serialNumber;
                }
                else
                {
                    nacInfo.readerID[0] = serialNumber;
                }
                for (int i = 0; i < timeZoneIds.Count; i++)
                {
                    // Each element must be a boxed int; any other type throws
                    // InvalidCastException, and the call returns false.
                    nacInfo.scheduleID[i] = (int)timeZoneIds[i];
                }

                IntPtr nacPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BSSDK.BSAccessGroupEx)));
                Marshal.StructureToPtr(nacInfo, nacPtr, true);
                result = BSSDK.BS_AddAccessGroupEx(handle, nacPtr);
                Marshal.FreeHGlobal(nacPtr);
                if (result != BSSDK.BS_SUCCESS)
                {
                    LogMessage("Error BS_AddAccessGroupEx: " + result.ToString());
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                LogMessage("Error SetGroupTZ, ip: " + ip, e);
                return false;
            }
        }
        /// <summary>
        /// Changes one user's access group on a BEPlus-family terminal. It reads the user together
        /// with the templates, sets accessGroupMask to 0xFFFFFF00 + group, and enrolls the same
        /// header and templates again. Other device types return true without calling the terminal.
        /// </summary>
        public bool SetUserGroup(string ip, int enrollNumber, string idGroup, int group)
        {
            try
            {
                DevicesValues dVALUES = getHandle(ip);
                int handle = dVALUES.handle;
                int deviceType = dVALUES.deviceType;
                if (handle == -1 || deviceType == -1)
                {
                    return false;
                }

                switch (deviceType)
                {
                    case 1:
                    case 2:
                    case 3:
                    case 7:
                    case 11:
                    case 12:
                        {
                            // Room for five 768-byte finger blocks, as in ReadUser; the same
                            // buffer is sent back unchanged when the user is enrolled again.
                            byte[] bDataTemplate = new byte[2 * (TEMPLATE_SIZE * 5)];
                            IntPtr userPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BSSDK.BEUserHdr)));

                            int result = BSSDK.BS_GetUserBEPlus(handle, (uint)enrollNumber, userPtr, bDataTemplate);
                            if (result != BSSDK.BS_SUCCESS)
                            {
                                Marshal.FreeHGlobal(userPtr);
                                LogMessage("Error BS_GetUserBEPlus: " + result.ToString());
                                return false;
                            }

                            BSSDK.BEUserHdr user = (BSSDK.BEUserHdr)Marshal.PtrToStructure(userPtr, typeof(BSSDK.BEUserHdr));
                            user.accessGroupMask = 0xFFFFFF00;
                            user.accessGroupMask += (uint) group;
                            // The header is copied out before its block is freed, and a fresh
                            // block is allocated for the write.
                            Marshal.FreeHGlobal(userPtr);

                            IntPtr tempPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BSSDK.BEUserHdr)));
                            Marshal.StructureToPtr(user, tempPtr, true);

                            // Enrolling again under the same ID overwrites the stored user, so
                            // every field other than the mask keeps the value just read.
                            result = BSSDK.BS_EnrollUserBEPlus(handle, tempPtr, bDataTemplate);
                            Marshal.FreeHGlobal(tempPtr);
                            if (result != BSSDK.BS_SUCCESS)
                            {
                                LogMessage("Error BS_EnrollUserBEPlus: " + result.ToString());
                                return false;
                            }

                            break;
                        }
                    case 0:
                        {
                            break;
                        }
                    case 4:
                    case 5:
                    case 6:
                    case 10:
                        {
                            break;
                        }
                }
                return true;
            }
            catch (Exception e)
            {
                LogMessage("Error SetGroupTZ, ip: " + ip, e);
                return false;
            }
        }
        /// <summary>
        /// Asks the terminal to read a card and returns "cardId;isCSN", for example "123456;0" for
        /// a card ID or "123456;1" for a card serial number. A failure or an unknown IP gives "-1".
        /// </summary>
        public string ReadCard(string ip)
        {
            try
            {
                DevicesValues dVALUES = getHandle(ip);
                int handle = dVALUES.handle;

                if (handle == -1)
                {
                    return "-1";
                }

                uint cardId = 0;
                int result = 0;
                int isCSN = 0;//0 means card id, 1 mean card serial number (CSN)

                result = BSSDK.BS_ReadCardIDEx(handle, ref cardId, ref isCSN);
                if (result != BSSDK.BS_SUCCESS)
                {
                    LogMessage("Error BS_EnrollUserBEPlus: " + result.ToString());
                    return "-1";
                }

                return cardId.ToString() + ";" + isCSN.ToString();
            }
            catch (Exception e)
            {
                LogMessage("Error SetGroupTZ, ip: " + ip, e);
                return "-1";
            }
        }
        /// <summary>
        /// Deletes one user by ID, treating result -306 as success along with BS_SUCCESS. A
        /// negative enroll number makes Convert.ToUInt32 throw, and since this method has no catch,
        /// that exception reaches the caller.
        /// </summary>
        public bool DeleteEnrollData(string ip, int dwEnrollnumber, int dwBackupNumber)
        {
            DevicesValues dVALUES = getHandle(ip);
            int handle = dVALUES.handle;
            if (handle == -1)
            {
                return false;
            }
            int result = BSSDK.BS_DeleteUser(handle, Convert.ToUInt32(dwEnrollnumber));
            if (result != BSSDK.BS_SUCCESS && result != -306)
            {
                LogMessage("Error BS_EnrollUserBEPlus: " + result.ToString());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Captures NUMBER_OF_SCANS templates from the terminal's sensor and joins them into one
        /// 768-byte finger block, the per-finger layout that PerformSetUserInfo expects. The method
        /// returns null if any scan fails, and an earlier successful scan is then discarded.
        /// </summary>
        public byte[] StartEnroll(string ip, int userId, int  fingerID)
        {
            try
            {
                DevicesValues dVALUES = getHandle(ip);
                int handle = dVALUES.handle;
                if (handle == -1)
                {
                    return null;
                }

                String myString = String.Empty;
                byte[] bDataInscription = new byte[TEMPLATE_SIZE];
                byte[] bDataHuella = new byte[TEMPLATE_SIZE * NUMBER_OF_SCANS];

                int error = 0;

                for (int i = 0; i < NUMBER_OF_SCANS; i++)
                {

                    // The same 384-byte buffer is reused for each scan, so each result is copied
                    // out before the next scan.
                    error = BSSDK.BS_ScanTemplate(handle, bDataInscription);
                    if (error != BSSDK.BS_SUCCESS)
                    {
                        LogMessage("Suprema BioEntry, read fingerprint error, result: " + error.ToString()); 
                        return null;
                    }

                    // Scan 0 lands at offset 0 and scan 1 at offset 384.
                    System.Buffer.BlockCopy(bDataInscription, 0, bDataHuella, i * (TEMPLATE_SIZE), TEMPLATE_SIZE);
                }

                return bDataHuella;
            }
            catch (Exception e)
            {
                LogMessage("Error StartEnroll, ip: " + ip, e);
                return null;
            }
        }
        /// <summary>
        /// Resets the terminal through BS_Reset. It returns false for an unknown IP, a failing code
        /// or an exception.
        /// </summary>
        public bool Restart(string ip)
        {
            try
            {
                DevicesValues dVALUES = getHandle(ip);
                int handle = dVALUES.handle;
                if (handle == -1)
                {
                    return false;
                }
                int result = BSSDK.BS_Reset(handle);
                if (result != BSSDK.BS_SUCCESS)
                {
                    LogMessage("Suprema BS_Reset result: " + result.ToString());
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                LogMessage("Error StartEnroll, ip: " + ip, e);
                return false;
            }
        }

        #region SupremaConfig

        ////////////////////////////////////////////////
        // system info/configuration functions
        public string ReadSystemInfo( string ip )
        {
            // Reads the system-info block for the terminal's structure family, caches it in the
            // matching m_SysInfo field and returns "ID;MAC;firmware". The BEPlus and BLN families
            // print the six MAC bytes as hex pairs, such as 0A:1B:2C:3D:4E:5F, while the BST
            // family decodes its MAC field as ASCII text. An unknown IP, a failure or an unlisted
            // device type returns an empty string.
            DevicesValues dVALUES = getHandle(ip);
            int handle = dVALUES.handle;
            int deviceType = dVALUES.deviceType;
            if (handle == -1 )
            {
                return "";
            }

            int readConfigSize = 0;

            switch (deviceType)
            {
                case 1:
                case 3:
                case 7:
                case 11:
                case 12:
                    {
                        // The buffer is sized from the cached structure, and the read result
                        // replaces that cache below.
                        IntPtr  devInfo = Marshal.AllocHGlobal(Marshal.SizeOf<BSSDK.BESysInfoData>(m_SysInfoBEPlus));
                        int nRetCode = BSSDK.BS_ReadConfig(handle, 81, ref readConfigSize, devInfo);
                        if (nRetCode != BSSDK.BS_SUCCESS)
                        {
                            LogMessage("Suprema BS_ReadConfig result: " + nRetCode.ToString());
                            Marshal.FreeHGlobal(devInfo);
                            return "";
                        }

                        m_SysInfoBEPlus = (BSSDK.BESysInfoData)Marshal.PtrToStructure(devInfo, typeof(BSSDK.BESysInfoData));
                        Marshal.FreeHGlobal(devInfo);

                        String sysInfo = "";
                        sysInfo += m_SysInfoBEPlus.ID.ToString() + ";";
                        for (int i=0; i<5;i++)
                        {
                            // The first five bytes are each followed by a colon and the sixth by
                            // the field separator.
                            sysInfo += m_SysInfoBEPlus.macAddr[i].ToString("X2") + ":";
                        }
                        sysInfo += m_SysInfoBEPlus.macAddr[5].ToString("X2") + ";";

                        // firmwareVer is decoded as ASCII without trimming, so any zero padding
                        // stays in the returned string.
                        sysInfo += System.Text.Encoding.ASCII.GetString(m_SysInfoBEPlus.firmwareVer);

                        return sysInfo;
                    }

                case 2:
                    {
                        IntPtr devInfo = Marshal.AllocHGlobal(Marshal.SizeOf<BSSDK.BESysInfoDataBLN>(m_SysInfoBLN));
                        // The BLN branch passes the buffer size in readConfigSize before reading;
                        // the other branches start from 0.
                        readConfigSize = Marshal.SizeOf<BSSDK.BESysInfoDataBLN>(m_SysInfoBLN);

                        int nRetCode = BSSDK.BS_ReadConfig(handle, 113, ref readConfigSize, devInfo);
                        if (nRetCode != BSSDK.BS_SUCCESS)
                        {
                            LogMessage("Suprema BS_ReadConfig result: " + nRetCode.ToString());
                            Marshal.FreeHGlobal(devInfo);
                            return "";
                        }

                        m_SysInfoBLN = (BSSDK.BESysInfoDataBLN)Marshal.PtrToStructure(devInfo, typeof(BSSDK.BESysInfoDataBLN));
                        Marshal.FreeHGlobal(devInfo);

                        String sysInfo = "";
                        sysInfo += m_SysInfoBLN.ID.ToString() + ";";
                        for (int i = 0; i < 5; i++)
                        {
                            sysInfo += m_SysInfoBLN.macAddr[i].ToString("X2") + ":";
                        }
                        sysInfo += m_SysInfoBLN.macAddr[5].ToString("X2") + ";";

                        sysInfo += System.Text.Encoding.ASCII.GetString(m_SysInfoBLN.firmwareVer);

                        return sysInfo;
                    }
                case 0:
                case 4:
                case 5:
                case 6:
                case 10:
                    {
                        IntPtr devInfo = Marshal.AllocHGlobal(Marshal.SizeOf<BSSDK.BSSysInfoConfig>(m_SysInfoBST));

                        int nRetCode = BSSDK.BS_ReadConfig(handle, 65, ref readConfigSize, devInfo);
                        if (nRetCode != BSSDK.BS_SUCCESS)
                        {
                            LogMessage("Suprema BS_ReadConfig result: " + nRetCode.ToString());
                            Marshal.FreeHGlobal(devInfo);
                            return "";
                        }

                        m_SysInfoBST = (BSSDK.BSSysInfoConfig)Marshal.PtrToStructure(devInfo, typeof(BSSDK.BSSysInfoConfig));
                        Marshal.FreeHGlobal(devInfo);

                        String sysInfo = "";
                        sysInfo += m_SysInfoBST.ID.ToString() + ";";
                        sysInfo += System.Text.Encoding.ASCII.GetString(m_SysInfoBST.macAddr) + ";";

                        sysInfo += System.Text.Encoding.ASCII.GetString(m_SysInfoBST.firmwareVer);

                        return sysInfo;
                    }
            }

            return "";
        }

        /// <summary>
        /// Reads the network configuration for the terminal's structure family and caches it in
        /// m_ConfigBEPlus, m_ConfigBLN or m_ConfigBST. It returns the fields joined by semicolons:
        /// DHCP, server mode, time sync, IP, gateway, subnet mask, server IP and port, with the
        /// server port added for the BST family. The cached structure is the base that
        /// SetConfigurations edits.
        /// </summary>
        public string ReadConfig(string ip)
        {
            DevicesValues dVALUES = getHandle(ip);
            int handle = dVALUES.handle;
            int deviceType = dVALUES.deviceType;
            if (handle == -1)
            {
                return "";
            }

            int readConfigSize = 0;

            switch (deviceType)
            {
                case 1:
                case 3:
                case 7:
                case 11:
                case 12:
                    {
                        IntPtr conf = Marshal.AllocHGlobal(Marshal.SizeOf<BSSDK.BEConfigData>(m_ConfigBEPlus));
                        int nRetCode = BSSDK.BS_ReadConfig(handle, 80, ref readConfigSize, conf);
                        if (nRetCode != BSSDK.BS_SUCCESS)
                        {
                            LogMessage("Suprema BS_ReadConfig result: " + nRetCode.ToString());
                            Marshal.FreeHGlobal(conf);
                            return "";
                        }

                        m_ConfigBEPlus = (BSSDK.BEConfigData)Marshal.PtrToStructure(conf, typeof(BSSDK.BEConfigData));
                        Marshal.FreeHGlobal(conf);

                        String config = "";
                        config += m_ConfigBEPlus.useDHCP.ToString() + ";";
                        config += m_ConfigBEPlus.useServer.ToString() + ";";
                        config += m_ConfigBEPlus.synchTime.ToString() + ";";
                        // In the BEPlus and BLN families, addresses are printed as their 32-bit
                        // numbers, not in dotted form.
                        config += m_ConfigBEPlus.ipAddr.ToString() + ";";
                        config += m_ConfigBEPlus.gateway.ToString() + ";";
                        config += m_ConfigBEPlus.subnetMask.ToString() + ";";
                        config += m_ConfigBEPlus.serverIpAddr.ToString() + ";";
                        config += m_ConfigBEPlus.port.ToString();

                        return config;
                    }
                case 2:
                    {
                        IntPtr conf = Marshal.AllocHGlobal(Marshal.SizeOf<BSSDK.BEConfigDataBLN>(m_ConfigBLN));
                        readConfigSize = Marshal.SizeOf<BSSDK.BEConfigDataBLN>(m_ConfigBLN);
                        int nRetCode = BSSDK.BS_ReadConfig(handle, 112, ref readConfigSize, conf);
                        if (nRetCode != BSSDK.BS_SUCCESS)
                        {
                            LogMessage("Suprema BS_ReadConfig result: " + nRetCode.ToString());
                            Marshal.FreeHGlobal(conf);
                            return "";
                        }

                        m_ConfigBLN = (BSSDK.BEConfigDataBLN)Marshal.PtrToStructure(conf, typeof(BSSDK.BEConfigDataBLN));
                        Marshal.FreeHGlobal(conf);

                        String config = "";
                        config += m_ConfigBLN.useDHCP.ToString() + ";";
                        config += m_ConfigBLN.useServer.ToString() + ";";
                        config += m_ConfigBLN.synchTime.ToString() + ";";
                        config += m_ConfigBLN.ipAddr.ToString() + ";";
                        config += m_ConfigBLN.gateway.ToString() + ";";
                        config += m_ConfigBLN.subnetMask.ToString() + ";";
                        config += m_ConfigBLN.serverIpAddr.ToString() + ";";
                        config += m_ConfigBLN.port.ToString();
                        return config;
                    }
                case 0:
                case 4:
                case 5:
                case 6:
                case 10:
                    {
                        IntPtr conf = Marshal.AllocHGlobal(Marshal.SizeOf<BSSDK.BSIPConfig>(m_ConfigBST));

                        int nRetCode = BSSDK.BS_ReadConfig(handle, 16, ref readConfigSize, conf);
                        if (nRetCode != BSSDK.BS_SUCCESS)
                        {
                            LogMessage("Suprema BS_ReadConfig result: " + nRetCode.ToString());
                            Marshal.FreeHGlobal(conf);
                            return "";
                        }

                        m_ConfigBST = (BSSDK.BSIPConfig)Marshal.PtrToStructure(conf, typeof(BSSDK.BSIPConfig));
                        Marshal.FreeHGlobal(conf);

                        String config = "";
                        // In the BST family the fields are printed with their own ToString, and
                        // the port and server port are listed separately.
                        config += m_ConfigBST.useDHCP.ToString() + ";";
                        config += m_ConfigBST.useServer.ToString() + ";";
                        config += m_ConfigBST.syncTimeWithServer.ToString() + ";";
                        config += m_ConfigBST.ipAddr.ToString() + ";";
                        config += m_ConfigBST.gateway.ToString() + ";";
                        config += m_ConfigBST.subnetMask.ToString() + ";";
                        config += m_ConfigBST.serverIP.ToString() + ";";
                        config += m_ConfigBST.port.ToString() + ";";
                        config += m_ConfigBST.serverPort.ToString();
                        return config;
                    }
            }

            return "";
        }


        /// <summary>
        /// Writes network settings to the terminal by editing the cached configuration structure
        /// for its family and sending the whole structure back. Fields not passed as parameters
        /// keep whatever the last ReadConfig for that family left in the cache, so ReadConfig
        /// should run for the same terminal first; without it those fields hold default values. A
        /// parse error in an address or the port throws into the catch and returns false.
        /// </summary>
        public bool SetConfigurations(string ip, bool dhcp, bool useServer, bool syncTime, string ipAddress, string gateway, string subnetMask, string serverIP, string port)
        {

            try
            {
                DevicesValues dVALUES = getHandle(ip);
                int handle = dVALUES.handle;
                int deviceType = dVALUES.deviceType;
                if (handle == -1)
                {
                    return false;
                }

                int writeConfigSize = 0;

                switch (deviceType)
                {
                    case 1:
                    case 3:
                    case 7:
                    case 11:
                    case 12:
                        {
                            m_ConfigBEPlus.useDHCP = dhcp;
                            m_ConfigBEPlus.useServer = useServer;
                            m_ConfigBEPlus.synchTime = syncTime;
                            // IPAddress.Address gives an IPv4 address as its 32-bit value, the
                            // same number ReadConfig prints; for an IPv6 address it throws.
                            IPAddress netIP = IPAddress.Parse(ipAddress);
                            m_ConfigBEPlus.ipAddr = (uint)netIP.Address;
                            netIP = IPAddress.Parse(gateway);
                            m_ConfigBEPlus.gateway = (uint)netIP.Address;
                            netIP = IPAddress.Parse(subnetMask);
                            m_ConfigBEPlus.subnetMask = (uint)netIP.Address;
                            netIP = IPAddress.Parse(serverIP);
                            m_ConfigBEPlus.serverIpAddr = (uint)netIP.Address;
                            // int.Parse throws on non-numeric text, which ends in the catch.
                            m_ConfigBEPlus.port = int.Parse(port);

                            writeConfigSize = Marshal.SizeOf<BSSDK.BEConfigData>(m_ConfigBEPlus);
                            IntPtr conf = Marshal.AllocHGlobal(writeConfigSize);
                            Marshal.StructureToPtr(m_ConfigBEPlus, conf, true);

                            // The full structure is written with its marshalled size, so every
                            // field in the cache reaches the terminal.
                            int nRetCode = BSSDK.BS_WriteConfig(handle, 80, writeConfigSize, conf);

                            Marshal.FreeHGlobal(conf);

                            if (nRetCode != BSSDK.BS_SUCCESS)
                            {
                                LogMessage("Cannot write the configuration");
                                return false;
                            }
                        }
                        break;
                    case 2:
                        {
                            m_ConfigBLN.useDHCP = dhcp;
                            m_ConfigBLN.useServer = useServer;
                            m_ConfigBLN.synchTime = syncTime;
                            IPAddress netIP = IPAddress.Parse(ipAddress);
                            m_ConfigBLN.ipAddr = (uint)netIP.Address;
                            netIP = IPAddress.Parse(gateway);
                            m_ConfigBLN.gateway = (uint)netIP.Address;
                            netIP = IPAddress.Parse(subnetMask);
                            m_ConfigBLN.subnetMask = (uint)netIP.Address;
                            netIP = IPAddress.Parse(serverIP);
                            m_ConfigBLN.serverIpAddr = (uint)netIP.Address;
                            m_ConfigBLN.port = int.Parse(port);

                            writeConfigSize = Marshal.SizeOf<BSSDK.BEConfigDataBLN>(m_ConfigBLN);
                            IntPtr conf = Marshal.AllocHGlobal(writeConfigSize);
                            Marshal.StructureToPtr(m_ConfigBLN, conf, true);

                            int nRetCode = BSSDK.BS_WriteConfig(handle, 112, writeConfigSize, conf);

                            Marshal.FreeHGlobal(conf);

                            if (nRetCode != BSSDK.BS_SUCCESS)
                            {
                                LogMessage("Cannot write the configuration");
                                return false;
                            }
                        }
                        break;
                    case 0:
                    case 4:
                    case 5:
                    case 6:
                    case 10:
                        {
                            m_ConfigBST.useDHCP = dhcp;
                            m_ConfigBST.useServer = useServer;
                            m_ConfigBST.syncTimeWithServer = syncTime;

                            // The BST family stores addresses as ASCII text. These arrays exist
                            // only after ReadConfig has filled m_ConfigBST; before that they are
                            // null, and the call returns false through the catch.
                            byte[] StrIp = System.Text.Encoding.ASCII.GetBytes(ipAddress);
                            // Each array is cleared before the copy so that a shorter address
                            // leaves no trailing characters from the previous one. Text longer
                            // than the array makes BlockCopy throw.
                            Array.Clear(m_ConfigBST.ipAddr, 0, m_ConfigBST.ipAddr.Length);
                            Buffer.BlockCopy(StrIp, 0, m_ConfigBST.ipAddr,0, StrIp.Length);

                            StrIp = System.Text.Encoding.ASCII.GetBytes(gateway);
                            Array.Clear(m_ConfigBST.gateway, 0, m_ConfigBST.gateway.Length);
                            Buffer.BlockCopy(StrIp, 0, m_ConfigBST.gateway, 0, StrIp.Length);

                            StrIp = System.Text.Encoding.ASCII.GetBytes(subnetMask);
                            Array.Clear(m_ConfigBST.subnetMask, 0, m_ConfigBST.subnetMask.Length);
                            Buffer.BlockCopy(StrIp, 0, m_ConfigBST.subnetMask, 0, StrIp.Length);

                            StrIp = System.Text.Encoding.ASCII.GetBytes(serverIP);
                            Array.Clear(m_ConfigBST.serverIP, 0, m_ConfigBST.serverIP.Length);
                            Buffer.BlockCopy(StrIp, 0, m_ConfigBST.serverIP, 0, StrIp.Length);

                            // The single port argument goes to serverPort when server mode is on
                            // and to port otherwise; the other field keeps its cached value.
                            if (useServer)
                            {
                                m_ConfigBST.serverPort = uint.Parse(port);
                            }
                            else
                            {
                                m_ConfigBST.port = uint.Parse(port);
                            }
                            writeConfigSize = Marshal.SizeOf<BSSDK.BSIPConfig>(m_ConfigBST);
                            IntPtr conf = Marshal.AllocHGlobal(writeConfigSize);
                            Marshal.StructureToPtr(m_ConfigBST, conf, true);

                            int nRetCode = BSSDK.BS_WriteConfig(handle, 16, writeConfigSize, conf);

                            Marshal.FreeHGlobal(conf);

                            if (nRetCode != BSSDK.BS_SUCCESS)
                            {
                                LogMessage("Cannot write the configuration");
                                return false;
                            }
                        }
                        break;
                }

                return true;
            }
            catch (Exception e)
            {
                LogMessage("Error SetDeviceTime, ip: " + ip, e);
                return false;
            }

        }

        //////////////////////////////////////////////////////
        #endregion

    }
}

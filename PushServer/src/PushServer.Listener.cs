using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;
using AccessUtils;
using track.domain;

namespace PushServer
{
    /// <summary>
    /// The listener of the push server and what the request handlers of PushServer.cs and
    /// PushServer.Ec16Commands.cs call: terminals call it over HTTP (registry, getrequest, devicecmd, cdata),
    /// each request on its own connection, answered and closed.
    /// </summary>
    public partial class PushServer
    {
        /// <summary>The port the server listens on and that it sets on terminals (WebServerPort).</summary>
        public const int DefaultPort = 8084;

        /// <summary>Raised for each attendance record a terminal posts.</summary>
        public event PushEventHandler OnPushEvent;

        private readonly Queries queries;
        private Socket listener;
        private Thread listenerThread;

        // Terminals told to move to another server (ipToSet:portToSet) on their next check-in.
        List<string> devicesToReconfigure = new List<string>();
        string ipToSet = "";
        string portToSet = "";
        // The cached device row and the database of each serial number seen.
        Dictionary<string, DataTable> dictionaryDeviceInformation = new Dictionary<string, DataTable>();
        // Commands held back for a later check-in, as "command|recordId".
        Dictionary<string, List<string>> dictionaryPendingCommands = new Dictionary<string, List<string>>();
        int _commandCount;
        // The reboot time(s) ("HH:mm") and the serial numbers they apply to.
        string rebootTime = "";
        string serialNumberDevice = "";
        // When the log pull of a device that deletes its log after import was requested.
        Dictionary<string, DateTime> dictionaryDeviceDeleteLogs = new Dictionary<string, DateTime>();
        // When each version-3 device was last sent the clock.
        Dictionary<string, DateTime> dictionarySyncDate = new Dictionary<string, DateTime>();

        public PushServer(string connectionString)
        {
            queries = new Queries(connectionString);
            dictionaryDeviceDatabase = new Dictionary<string, Queries>();
            listSerialNumbers = "";
        }

        #region Listener

        /// <summary>Starts listening on all addresses and serving the terminals on a thread of its own.</summary>
        public void Start(int port = DefaultPort)
        {
            Working = true;
            listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            listener.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Bind(new IPEndPoint(IPAddress.Any, port));
            listener.Listen(100);
            AccessUtils.AccessUtils.LogPush.Info("Push server listening on port " + port);
            listenerThread = new Thread(StartListen) { IsBackground = true, Name = "PushServer" };
            listenerThread.Start();
        }

        public void Stop()
        {
            Working = false;
            listener?.Close();
            listenerThread?.Join(5000);
        }

        /// <summary>The accept loop: one request at a time, so the per-device state needs no locks.</summary>
        private void StartListen()
        {
            while (Working)
            {
                Socket remoteSocket;
                try
                {
                    remoteSocket = listener.Accept();
                }
                catch (Exception ex)
                {
                    if (Working)
                        AccessUtils.AccessUtils.LogPush.Error("Accept: " + ex.Message, ex);
                    continue;
                }
                try
                {
                    remoteSocket.ReceiveTimeout = 10000;
                    ProcessRequest(ref remoteSocket);
                }
                catch (Exception ex)
                {
                    AccessUtils.AccessUtils.LogPush.Error("ProcessRequest: " + ex.Message, ex);
                }
                finally
                {
                    remoteSocket.Close();
                }
            }
        }

        /// <summary>Reads the request line, the headers and the body (Content-Length bytes).</summary>
        private static string ReadRequest(Socket remoteSocket)
        {
            List<byte> received = new List<byte>();
            byte[] buffer = new byte[8192];
            int headerEnd = -1;
            int contentLength = 0;
            while (true)
            {
                if (headerEnd >= 0 && received.Count >= headerEnd + 4 + contentLength)
                    break;
                int read = remoteSocket.Receive(buffer);
                if (read <= 0)
                    break;
                for (int i = 0; i < read; i++)
                    received.Add(buffer[i]);
                if (headerEnd < 0)
                {
                    string text = Encoding.ASCII.GetString(received.ToArray());
                    headerEnd = text.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                    if (headerEnd >= 0)
                    {
                        foreach (string line in text.Substring(0, headerEnd).Split(new[] { "\r\n" }, StringSplitOptions.None))
                        {
                            if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                                int.TryParse(line.Substring(15).Trim(), out contentLength);
                        }
                    }
                }
            }
            return Encoding.GetEncoding("gb2312").GetString(received.ToArray());
        }

        /// <summary>
        /// Hands a request to its handler by the path: registry, getrequest, devicecmd and cdata.
        /// A serial number with no device row is answered by ProccessDevicesToIgnore.
        /// </summary>
        private void ProcessRequest(ref Socket remoteSocket)
        {
            string strReceive = ReadRequest(remoteSocket);
            int lineEnd = strReceive.IndexOf("\r\n", StringComparison.Ordinal);
            if (lineEnd < 0)
                return;
            string[] requestLine = strReceive.Substring(0, lineEnd).Split(' ');
            if (requestLine.Length < 3)
                return;
            string method = requestLine[0];
            string url = requestLine[1];
            string sHttpVersion = requestLine[2];
            string sMimeType1 = "text/plain";
            int bodyStart = strReceive.IndexOf("\r\n\r\n", StringComparison.Ordinal);
            string body = bodyStart >= 0 ? strReceive.Substring(bodyStart + 4) : "";
            int queryStart = url.IndexOf('?');
            string path = (queryStart >= 0 ? url.Substring(0, queryStart) : url).ToLowerInvariant();
            var query = HttpUtility.ParseQueryString(queryStart >= 0 ? url.Substring(queryStart + 1) : "");
            string serialNumber = query["SN"] ?? "";
            AccessUtils.AccessUtils.LogPush.Debug("receive from " + serialNumber + ": " + method + " " + url);

            if (!LoadDevice(serialNumber))
            {
                ProccessDevicesToIgnore(strReceive, serialNumber, sHttpVersion, sMimeType1, ref remoteSocket);
                return;
            }
            DataRow device = dictionaryDeviceInformation[serialNumber].Rows[0];
            bool pushVersionEqualOrGreaterTo3 = device["pushVersion"] != DBNull.Value && Convert.ToInt32(device["pushVersion"]) >= 3;

            if (path.EndsWith("/registry"))
            {
                RegisterDevice(sHttpVersion, sMimeType1, ref remoteSocket, serialNumber, DateTime.Now);
            }
            else if (path.EndsWith("/getrequest"))
            {
                getrequestProcess(sHttpVersion, sMimeType1, ref remoteSocket, serialNumber, pushVersionEqualOrGreaterTo3, DateTime.Now);
            }
            else if (path.EndsWith("/devicecmd"))
            {
                ProcessDeviceCommandAnswers(serialNumber, body);
                SendText(serialNumber, sHttpVersion, sMimeType1, "OK", ref remoteSocket);
            }
            else if (path.EndsWith("/cdata") && method == "GET")
            {
                // The terminal's first call: the options that make it upload its records.
                string options = string.Format("GET OPTION FROM: {0}\nATTLOGStamp=None\nOPERLOGStamp=9999\nATTPHOTOStamp=None\nErrorDelay=30\nDelay=10\nTransTimes=00:00;14:05\nTransInterval=1\nTransFlag=TransData AttLog\tOpLog\tEnrollFP\nRealtime=1\nEncrypt=None\n", serialNumber);
                SendText(serialNumber, sHttpVersion, sMimeType1, options, ref remoteSocket);
            }
            else if (path.EndsWith("/cdata"))
            {
                int count = ProcessData(serialNumber, device, query["table"] ?? "", body);
                SendText(serialNumber, sHttpVersion, sMimeType1, "OK:" + count, ref remoteSocket);
            }
            else
            {
                SendText(serialNumber, sHttpVersion, sMimeType1, "OK", ref remoteSocket);
            }
        }

        /// <summary>Caches the device row of a serial number the first time it calls; false when no device has it.</summary>
        private bool LoadDevice(string serialNumber)
        {
            if (serialNumber == "")
                return false;
            if (dictionaryDeviceDatabase.ContainsKey(serialNumber))
                return true;
            DataTable device = queries.GetDevicesBySerialNumber(serialNumber);
            if (device == null || device.Rows.Count == 0)
                return false;
            AccessUtils.AccessUtils.LogPush.Debug("Add device information for device: " + serialNumber);
            dictionaryDeviceDatabase[serialNumber] = queries;
            dictionaryDeviceInformation[serialNumber] = device;
            return true;
        }

        /// <summary>
        /// A posted table: each ATTLOG line (PIN, date, state, verify mode, work code, tab
        /// separated) raises OnPushEvent; each fingerprint of an OPERLOG post ("FP PIN=..\tFID=..
        /// \tTMP=..") is stored. Returns the lines taken.
        /// </summary>
        private int ProcessData(string serialNumber, DataRow device, string table, string body)
        {
            int count = 0;
            foreach (string line in body.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string record = line.TrimEnd('\r');
                if (record == "")
                    continue;
                try
                {
                    if (table.Equals("ATTLOG", StringComparison.OrdinalIgnoreCase))
                    {
                        string[] fields = record.Split('\t');
                        DateTime date = DateTime.ParseExact(fields[1], "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                        int inOutMode = fields.Length > 2 && int.TryParse(fields[2], out int state) ? state : 0;
                        int verifyMode = fields.Length > 3 && int.TryParse(fields[3], out int verify) ? verify : 0;
                        string workCode = fields.Length > 4 ? fields[4] : "0";
                        OnPushEvent?.Invoke(this, new PushEventArgs(serialNumber, device["idDevices"].ToString(), fields[0].Trim(), date, inOutMode, verifyMode, workCode));
                        count++;
                    }
                    else if (table.Equals("OPERLOG", StringComparison.OrdinalIgnoreCase) && record.StartsWith("FP ", StringComparison.Ordinal))
                    {
                        Dictionary<string, string> values = ParseValues(record.Substring(3));
                        values.TryGetValue("PIN", out string pin);
                        values.TryGetValue("FID", out string fid);
                        values.TryGetValue("TMP", out string template);
                        ProcessEmployeeFingerPrint(serialNumber, pin, fid, template, false);
                        count++;
                    }
                    else
                    {
                        count++;
                    }
                }
                catch (Exception ex)
                {
                    AccessUtils.AccessUtils.LogPush.Error(serialNumber + ": record not taken: " + record + " " + ex.Message, ex);
                }
            }
            return count;
        }

        /// <summary>"KEY=value" pairs separated by tabs.</summary>
        private static Dictionary<string, string> ParseValues(string text)
        {
            Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string pair in text.Split('\t'))
            {
                int equals = pair.IndexOf('=');
                if (equals > 0)
                    values[pair.Substring(0, equals).Trim()] = pair.Substring(equals + 1);
            }
            return values;
        }

        /// <summary>
        /// The terminal's answers ("ID=..&amp;Return=..&amp;CMD=..", a line each): the command
        /// record sent under that id is marked done with the return code.
        /// </summary>
        private void ProcessDeviceCommandAnswers(string serialNumber, string body)
        {
            foreach (string line in body.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var answer = HttpUtility.ParseQueryString(line.TrimEnd('\r'));
                string id = answer["ID"];
                if (string.IsNullOrEmpty(id))
                    continue;
                string returnValue = answer["Return"] ?? "";
                foreach (string sent in _commandSendToDevice.FindAll(x => x.StartsWith(id + ":", StringComparison.Ordinal)))
                {
                    string idRecord = sent.Substring(id.Length + 1);
                    if (Guid.TryParse(idRecord, out _))
                        dictionaryDeviceDatabase[serialNumber].SetCommandDone(idRecord, returnValue);
                    _commandSendToDevice.Remove(sent);
                }
                AccessUtils.AccessUtils.LogPush.Debug(serialNumber + ": command " + id + " returned " + returnValue);
            }
        }

        #endregion

        #region Replies

        private void SendHeader(string serialNumber, string sHttpVersion, string sMIMEHeader, int iTotBytes, string sStatusCode, DateTime dateNow, ref Socket remoteSocket)
        {
            // Terminals take their clock from the Date header, so it is the server's time in GMT.
            string header = sHttpVersion + sStatusCode + "\r\n"
                + "Server: PushServer\r\n"
                + "Content-Type: " + sMIMEHeader + "\r\n"
                + "Accept-Ranges: bytes\r\n"
                + "Date: " + dateNow.ToUniversalTime().ToString("r") + "\r\n"
                + "Content-Length: " + iTotBytes + "\r\n"
                + "Connection: close\r\n\r\n";
            SendToBrowser(serialNumber, Encoding.ASCII.GetBytes(header), ref remoteSocket);
        }

        private void SendToBrowser(string serialNumber, byte[] bSendData, ref Socket remoteSocket)
        {
            try
            {
                if (remoteSocket.Connected)
                    remoteSocket.Send(bSendData, bSendData.Length, SocketFlags.None);
            }
            catch (Exception ex)
            {
                AccessUtils.AccessUtils.LogPush.Error(serialNumber + ": send: " + ex.Message, ex);
            }
        }

        private void SendText(string serialNumber, string sHttpVersion, string sMimeType, string text, ref Socket remoteSocket)
        {
            byte[] data = Encoding.GetEncoding("gb2312").GetBytes(text);
            SendHeader(serialNumber, sHttpVersion, sMimeType, data.Length, " 200 OK", DateTime.Now, ref remoteSocket);
            SendToBrowser(serialNumber, data, ref remoteSocket);
            remoteSocket.Close();
        }

        /// <summary>One command line of a reply: "C:id:command".</summary>
        private string FormatToCommand(int commandId, string command)
        {
            return string.Format("C:{0}:{1}\n", commandId, command);
        }

        /// <summary>
        /// The answer to a version-3 terminal's registration: the registry code it sends back on
        /// its later calls, derived from its serial number.
        /// </summary>
        private void RegisterDevice(string sHttpVersion, string sMimeType1, ref Socket remoteSocket, string serialNumber, DateTime dateNow)
        {
            string registryCode;
            using (MD5 md5 = MD5.Create())
            {
                registryCode = BitConverter.ToString(md5.ComputeHash(Encoding.ASCII.GetBytes(serialNumber))).Replace("-", "").Substring(0, 10);
            }
            byte[] data = Encoding.GetEncoding("gb2312").GetBytes("RegistryCode=" + registryCode);
            AccessUtils.AccessUtils.LogPush.Debug("registry " + serialNumber + ": " + registryCode);
            SendHeader(serialNumber, sHttpVersion, sMimeType1, data.Length, " 200 OK", dateNow, ref remoteSocket);
            SendToBrowser(serialNumber, data, ref remoteSocket);
            remoteSocket.Close();
        }

        #endregion

        #region Commands

        private string GetRebootCommand(bool pushVersionEqualOrGreaterTo3)
        {
            return pushVersionEqualOrGreaterTo3 ? "CONTROL DEVICE 03000000" : "REBOOT";
        }

        /// <summary>The request for the attendance log.</summary>
        private string GetAttLogCommand(bool pushVersionEqualOrGreaterTo3)
        {
            return pushVersionEqualOrGreaterTo3 ? "DATA QUERY tablename=transaction,fielddesc=*,filter=*" : "CHECK";
        }

        private string GetDeleteLogCommand(bool pushVersionEqualOrGreaterTo3)
        {
            return pushVersionEqualOrGreaterTo3 ? "DATA DELETE transaction *" : "CLEAR LOG";
        }

        /// <summary>
        /// The date as version-3 terminals take it: seconds counted in months of 31 days and years
        /// of 12 such months from 2000-01-01.
        /// </summary>
        private string GetDateToDevice(DateTime date)
        {
            long value = ((long)(date.Year - 2000) * 12 * 31 + (date.Month - 1) * 31 + (date.Day - 1)) * 24 * 60 * 60
                + date.Hour * 60 * 60 + date.Minute * 60 + date.Second;
            return value.ToString();
        }

        /// <summary>
        /// The device commands of one CommandsDevices row, by its type; a type these terminals
        /// have no command for gives none.
        /// </summary>
        private List<string> ProcessCommandToDevices(bool pushVersionEqualOrGreaterTo3, DataRow commandRow, string serialNumber)
        {
            List<string> commands = new List<string>();
            Guid.TryParse(commandRow["idCommandsDevicesType"].ToString(), out Guid type);
            string command = commandRow["command"]?.ToString() ?? "";
            string[] values = command.Split('|');
            DataRow device = dictionaryDeviceInformation[serialNumber].Rows[0];
            string idDevices = device["idDevices"].ToString();
            int deviceNumber = device["number"] == DBNull.Value ? 1 : Convert.ToInt32(device["number"]);
            bool v3 = pushVersionEqualOrGreaterTo3 || AccessUtils.AccessUtils.IsZkInBioFamily(device["type"].ToString());

            if (type == AppIdentifiers.idCommandsSendUser)
            {
                commands.AddRange(GetSendUserCommands(v3, values, serialNumber, idDevices, deviceNumber));
            }
            else if (type == AppIdentifiers.idCommandsDeleteUsers)
            {
                commands.Add(v3 ? "DATA DELETE user Pin=" + values[0] : "DATA DELETE USERINFO PIN=" + values[0]);
            }
            else if (type == AppIdentifiers.idCommandsGetUsers)
            {
                commands.Add(v3 ? "DATA QUERY tablename=user,fielddesc=*,filter=*" : "DATA QUERY USERINFO");
            }
            else if (type == AppIdentifiers.idCommandsRestart)
            {
                commands.Add(GetRebootCommand(pushVersionEqualOrGreaterTo3));
            }
            else if (type == AppIdentifiers.idCommandsSetClockTime)
            {
                commands.Add("SET OPTIONS DateTime=" + GetDateToDevice(DateTime.Now));
            }
            else if (type == AppIdentifiers.idCommandsGetMovements)
            {
                commands.Add(GetAttLogCommand(pushVersionEqualOrGreaterTo3));
            }
            else if (type == AppIdentifiers.idCommandsDeleteMovements)
            {
                commands.Add(GetDeleteLogCommand(pushVersionEqualOrGreaterTo3));
            }
            else if (type == AppIdentifiers.idCommandsDeleteAllData)
            {
                commands.Add("CLEAR DATA");
            }
            else if (type == AppIdentifiers.idCommandsSendWorkCode)
            {
                commands.Add(string.Format("DATA UPDATE WORKCODE CODE={0}\tNAME={1}", values[0], values.Length > 1 ? values[1] : ""));
            }
            else if (type == AppIdentifiers.idCommandsDeleteWorkCode)
            {
                commands.Add("DATA DELETE WORKCODE CODE=" + values[0]);
            }
            else if (type == AppIdentifiers.idCommandsSetParameters)
            {
                commands.Add("SET OPTIONS " + command);
            }
            else if (type == AppIdentifiers.idCommandsDefaultInbioSettings)
            {
                commands.AddRange(GetEc16DefaultSettingsCommands(serialNumber, device["ipAddress"].ToString(), idDevices, deviceNumber));
            }
            else if (type == AppIdentifiers.idCommandsSyncEc16FloorParameters)
            {
                commands.Add("DATA DELETE DoorParameters *");
                commands.AddRange(GetEc16DoorParametersCommandsFromDevice(idDevices, serialNumber, deviceNumber));
            }
            else
            {
                AccessUtils.AccessUtils.LogPush.Debug(serialNumber + ": no push command for type " + type);
            }
            return commands;
        }

        /// <summary>
        /// A "Send user" row ("number|hasPassword|hasCard|hasFingerPrint|...|privilege|doorsInBio|..."):
        /// the user with its card, and on older terminals its time zones on the terminal and its
        /// fingerprints when hasFingerPrint. Version-3 terminals take the user, extuser and
        /// mulcarduser rows and the floor grants. A number no employee has is a visitor's, sent
        /// with the card it holds.
        /// </summary>
        private List<string> GetSendUserCommands(bool v3, string[] values, string serialNumber, string idDevices, int deviceNumber)
        {
            List<string> commands = new List<string>();
            Queries database = dictionaryDeviceDatabase[serialNumber];
            DataTable employee = database.GetEmployeeFromNumber(values[0], false);
            DataTable visitor = employee == null || employee.Rows.Count == 0 ? database.GetVisitorFromNumber(values[0]) : null;
            DataTable person = visitor ?? employee;
            if (person == null || person.Rows.Count == 0)
                return commands;
            string idEmployees = person.Rows[0][visitor == null ? "idEmployees" : "idVisitors"].ToString();
            string name = person.Rows[0]["name"].ToString();
            int enrollNumber = Convert.ToInt32(values[0]);
            string privilege = values.Length > 6 ? values[6] : "0";
            // The doors the user may pass (15: all four); 0 is a terminal without doors
            // (Core.DoorsInBioForZkSend), granted whole as its users page sends it (15).
            int doorsInBio = values.Length > 7 && int.TryParse(values[7], out int doors) && doors > 0 ? doors : 15;
            bool sendFingerPrints = values.Length > 3 && values[3].Equals("True", StringComparison.OrdinalIgnoreCase);
            DataTable cards = visitor ?? database.GetEmployeeRfidCards(idEmployees);
            string card = cards != null && cards.Rows.Count > 0 ? cards.Rows[0][visitor == null ? "number" : "cardNumber"].ToString() : "";

            if (v3)
            {
                commands.AddRange(GetEc16SendUserDataCommands(enrollNumber, card == "" ? "" : FormatEc16CardNumber(card), "", "0", "0", "0", name));
                List<string> grants = new List<string>();
                AddEc16UserEleAuthorizeCommands(grants, enrollNumber, database.GetEmployeeTimeZonesSchedules(idEmployees, idDevices), doorsInBio,
                    dictionaryDeviceInformation[serialNumber], serialNumber, deviceNumber);
                commands.AddRange(grants);
            }
            else
            {
                // TZ: 0001 (the user's own time zones, not the group's), then up to three time zone
                // numbers of four digits; 0000000000000000 (the group's) when it has none here.
                List<string> timeZones = new List<string>();
                foreach (DataRow schedule in database.GetEmployeeTimeZonesSchedules(idEmployees, idDevices)?.Rows ?? new DataTable().Rows)
                {
                    DataTable timeZone = database.GetTimeZones(schedule["idTimeZones"].ToString());
                    string number = timeZone != null && timeZone.Rows.Count > 0 ? Convert.ToInt32(timeZone.Rows[0]["number"]).ToString("D4") : null;
                    if (number != null && !timeZones.Contains(number) && timeZones.Count < 3)
                        timeZones.Add(number);
                }
                string tz = timeZones.Count == 0 ? "0000000000000000" : ("0001" + string.Concat(timeZones)).PadRight(16, '0');
                commands.Add(string.Format("DATA UPDATE USERINFO PIN={0}\tName={1}\tPri={2}\tPasswd=\tCard={3}\tGrp=1\tTZ={4}", enrollNumber, name, privilege,
                    card == "" ? "" : "[" + FormatEc16CardNumber(card) + "]", tz));
                if (sendFingerPrints)
                {
                    DataTable fingerPrints = database.GetEmployeeFingerPrint(idEmployees, -1, true);
                    foreach (DataRow finger in fingerPrints?.Rows ?? new DataTable().Rows)
                    {
                        string template = finger["template"].ToString();
                        commands.Add(string.Format("DATA UPDATE FINGERTMP PIN={0}\tFID={1}\tSize={2}\tValid=1\tTMP={3}", enrollNumber, finger["index"], template.Length, template));
                    }
                }
            }
            return commands;
        }

        /// <summary>
        /// The DoorParameters rows of an EC16 controller from its floor configurations: each
        /// floor's lock driver time and, when it has one, the time zone that keeps it open.
        /// idDevices empty: the device of the serial number.
        /// </summary>
        private List<string> GetEc16DoorParametersCommandsFromDevice(string idDevices, string serialNumber, int deviceNumber)
        {
            List<string> commands = new List<string>();
            Queries database = dictionaryDeviceDatabase[serialNumber];
            if (idDevices == "")
            {
                DataTable device = database.GetDevicesBySerialNumber(serialNumber);
                if (device == null || device.Rows.Count == 0)
                    return commands;
                idDevices = device.Rows[0]["idDevices"].ToString();
            }
            DataTable floors = database.GetEc16FloorConfigurations(idDevices);
            if (floors == null)
                return commands;
            foreach (DataRow floor in floors.Rows)
            {
                int floorNumber = Convert.ToInt32(floor["floorNumber"]);
                commands.Add($"DATA UPDATE DoorParameters ID={floorNumber}\tName=Door{floorNumber}Drivertime\tValue={floor["DoorDriverTime"]}\tDevID={deviceNumber}");
                string keepOpenTimeZone = "0";
                DataTable timeZone = floor["IdTimeZones"] == DBNull.Value ? null : database.GetTimeZones(floor["IdTimeZones"].ToString());
                if (timeZone != null && timeZone.Rows.Count > 0)
                    keepOpenTimeZone = timeZone.Rows[0]["number"].ToString();
                commands.Add($"DATA UPDATE DoorParameters ID={floorNumber}\tName=Door{floorNumber}KeepOpenTimeZone\tValue={keepOpenTimeZone}\tDevID={deviceNumber}");
            }
            return commands;
        }

        #endregion

        #region Users and fingerprints

        /// <summary>
        /// Creates the employee a terminal knows by pin (insert) or updates its name; privilege
        /// "-1" leaves the device privilege as it is.
        /// </summary>
        private void CreateUpdateUser(string pin, string name, string serialNumber, bool insert, string privilege)
        {
            Queries database = dictionaryDeviceDatabase[serialNumber];
            int.TryParse(privilege, out int devicePrivilege);
            if (insert)
            {
                database.AddEmployee(pin, name, devicePrivilege);
                return;
            }
            DataTable employee = database.GetEmployeeFromNumber(pin, false);
            if (employee != null && employee.Rows.Count > 0)
                database.UpdateEmployee(employee.Rows[0]["idEmployees"].ToString(), name, devicePrivilege);
        }

        /// <summary>
        /// What the employee has on this terminal: password, card, fingerprint, face, visible-light
        /// face, palm, bio photo, doors (InBio) and whether the user is in the device; -1 leaves a
        /// value as it is. pin names the user in the log.
        /// </summary>
        private void UpsertUsersInDeviceFlags(string serialNumber, string idEmployee, string pin, int hasPassword, int hasCard, int hasFingerPrint, int hasFace,
            int hasFaceVisibleLight, int hasPalm, int hasBiophoto, int doorsInBio, int inDevice)
        {
            string idDevices = dictionaryDeviceInformation[serialNumber].Rows[0]["idDevices"].ToString();
            AccessUtils.AccessUtils.LogPush.Debug(serialNumber + ": user " + pin + " flags in device");
            dictionaryDeviceDatabase[serialNumber].UpsertUsersInDevice(idDevices, idEmployee, hasPassword, hasCard, hasFingerPrint, hasFace, hasFaceVisibleLight,
                hasPalm, hasBiophoto, doorsInBio, inDevice);
        }

        /// <summary>
        /// What one terminal enrols goes to the other push terminals: a "Send user" command for
        /// each, with the fingerprints (biometric 0), so they get it on their next check-in.
        /// </summary>
        private void CheckSendToOthersDevice(string serialNumber, string pin, int biometric)
        {
            Queries database = dictionaryDeviceDatabase[serialNumber];
            DataTable others = database.GetOtherPushDevices(serialNumber);
            if (others == null)
                return;
            string command = string.Format("{0}|False|True|{1}|{2}|True|0|1|False", pin, biometric == 0, biometric == 1);
            foreach (DataRow other in others.Rows)
            {
                database.CreateCommand(other["idDevices"].ToString(), AppIdentifiers.idCommandsSendUser.ToString(), command, AppIdentifiers.idUsers.ToString(),
                    $"Enviar utilizador número {pin} para o terminal");
            }
        }

        #endregion
    }
}

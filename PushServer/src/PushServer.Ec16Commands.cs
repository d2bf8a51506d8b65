/*
 * Builds the text commands sent to EC16-type controllers and answers requests from devices on a
 * serial-number list. Default settings come out as one ordered list in which each table is first
 * emptied with DATA DELETE and then refilled with DATA UPDATE or SET OPTIONS lines. A user becomes
 * four user-table commands, plus floor authorisations that merge schedule rows into one floor
 * bitmask per timezone number. Card numbers go through a formatting step chosen by two app-setting
 * flags. The fields hold the per-serial database lookup, the record of sent command ids and the
 * list of serials to redirect.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Text;
using DataLayer;
using AccessUtils;


namespace PushServer
{
    public delegate void PushEventHandler(object sender, PushEventArgs e);

    public delegate void PushEventVisitorsHandler(object sender, PushEventVisitorsArgs e);


    public partial class PushServer
    {



        /// <summary>
        /// Keyed by device serial number; the indexer in AddEc16UserEleAuthorizeCommands throws
        /// KeyNotFoundException if the serial has no entry.
        /// </summary>
        Dictionary<string, Queries> dictionaryDeviceDatabase;
        /// <summary>
        /// Gets the id prefix ("399:", "223:") of each command written in ProccessDevicesToIgnore.
        /// </summary>
        List<string> _commandSendToDevice = new List<string>();
        /// <summary>
        /// A single string, so the Contains checks in ProccessDevicesToIgnore are substring
        /// searches, not list membership.
        /// </summary>
        string listSerialNumbers;

        private static bool Working = true;


        /// <summary>
        /// True whenever the key exists, whatever its value, so even "false" or an empty value
        /// turns it on; it takes precedence over InvertCardInHexa in FormatEc16CardNumber.
        /// </summary>
        public bool SendCardInHexa
        {
            get
            {
                if (ConfigurationManager.AppSettings["SendCardInHexa"] != null)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Like SendCardInHexa, only the key's presence counts; it is consulted only when
        /// SendCardInHexa is false.
        /// </summary>
        public bool InvertCardInHexa
        {
            get
            {
                if (ConfigurationManager.AppSettings["InvertCardInHexa"] != null)
                {
                    return true;
                }

                return false;
            }
        }




        #region EC16 Detection Logic
        /// <summary>
        /// A deviceNumber of zero or below becomes 1, and that value fills every DevID and
        /// DevProperty ID below. Each table is cleared before it is written, so after the list runs
        /// in order the device holds only these rows.
        /// </summary>
        private List<string> GetEc16DefaultSettingsCommands(string serialNumber, string ipAddress, string idDevices, int deviceNumber = 1)
        {
            int devNum = deviceNumber > 0 ? deviceNumber : 1;
            List<string> commands = new List<string>();

            commands.Add("DATA DELETE extboardproperty *");
            commands.Add("DATA DELETE extboardrelationlist *");

            // 1. Identificación básica
            commands.Add("DATA DELETE DevProperty *");
            commands.Add($"DATA UPDATE DevProperty ID={devNum}\tType=0\tBusType=0\tMachineType=420\tAddress=0\tMac=\tIPAddress={ipAddress}\tSN={serialNumber}\tIsMaster=0");

            // 2. Parámetros de dispositivo
            commands.Add("DATA DELETE DevParameters *");
            commands.Add("SET OPTIONS EleNegativeFloorCount=0");

            // 3. Configuración de puertas (1-16) por DevID
            commands.Add("DATA DELETE DoorProperty *");
            // Creates doors 1 to 16, each with Address equal to its ID and tied to the same DevID.
            for (int i = 1; i <= 16; i++)
            {
                commands.Add($"DATA UPDATE DoorProperty ID={i}\tDevID={devNum}\tAddress={i}\tDisable=0");
            }

            commands.Add("DATA DELETE DoorParameters *");

            // Both branches make the same call; a null idDevices is passed on as an empty string.
            if (!string.IsNullOrEmpty(idDevices))
            {
                commands.AddRange(GetEc16DoorParametersCommandsFromDevice(idDevices, serialNumber, devNum));
            }
            else
            {
                commands.AddRange(GetEc16DoorParametersCommandsFromDevice(string.Empty, serialNumber, devNum));
            }

            // 4. Zonas horarias por defecto
            commands.Add("DATA DELETE timezone *");
            commands.Add("DATA UPDATE timezone TimezoneId=1\tSunTime1=2359\tSunTime2=0\tSunTime3=0\tMonTime1=2359\tMonTime2=0\tMonTime3=0\tTueTime1=2359\tTueTime2=0\tTueTime3=0\tWedTime1=2359\tWedTime2=0\tWedTime3=0\tThuTime1=2359\tThuTime2=0\tThuTime3=0\tFriTime1=2359\tFriTime2=0\tFriTime3=0\tSatTime1=2359\tSatTime2=0\tSatTime3=0\tHol1Time1=2359\tHol1Time2=0\tHol1Time3=0\tHol2Time1=2359\tHol2Time2=0\tHol2Time3=0\tHol3Time1=2359\tHol3Time2=0\tHol3Time3=0");

            // 5. Festivos y formatos de tarjeta
            commands.Add("DATA DELETE holiday *");
            commands.Add("DATA DELETE ReaderWGFormat *");
            commands.Add("SET OPTIONS WGFmtWithSitecodeOn=1"); // Valor numerico 1 para habilitar
            commands.Add("DATA DELETE DefaultWGFormat *");
            commands.Add("DATA UPDATE DefaultWGFormat ID=2\tCardBit=26\tSiteCode=0\tFormatName=Wiegand Format26\tCardFormat=pccccccccccccccccccccccccp:eeeeeeeeeeeeeooooooooooooo");
            commands.Add("DATA UPDATE DefaultWGFormat ID=4\tCardBit=34\tSiteCode=0\tFormatName=Wiegand Format34\tCardFormat=pccccccccccccccccccccccccccccccccp:eeeeeeeeeeeeeeeeeooooooooooooooooo");
            commands.Add("DATA UPDATE DefaultWGFormat ID=6\tCardBit=36\tSiteCode=0\tFormatName=Wiegand Format36\tCardFormat=pssssssssssssssssccccccccccccccccccp:oooooooooooooooeeeeeeeeeeeeeeeeeeeee");
            commands.Add("DATA UPDATE DefaultWGFormat ID=7\tCardBit=37\tSiteCode=0\tFormatName=Wiegand Format37\tCardFormat=psssssssssssssssscccccccccccccccccccp:eeeeeeeeeeeeeeeeeeboooooooooooooooooo");
            commands.Add("DATA UPDATE DefaultWGFormat ID=9\tCardBit=50\tSiteCode=0\tFormatName=Wiegand Format50\tCardFormat=pssssssssssssssssccccccccccccccccccccccccccccccccp:eeeeeeeeeeeeeeeeeeeeeeeeeooooooooooooooooooooooooo");
            commands.Add("DATA UPDATE DefaultWGFormat ID=10\tCardBit=66\tSiteCode=0\tFormatName=Wiegand Format66\tCardFormat=pccccccccccccccccccccccccccccccccccccccccccccccccccccccccccccccccp:eeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeooooooooooooooooooooooooooooooooo");
            commands.Add("DATA DELETE WGFormat *");
            commands.Add("DATA UPDATE WGFormat ID=2\tCardBit=26\tSiteCode=0\tFormatName=Wiegand Format26\tCardFormat=pccccccccccccccccccccccccp:eeeeeeeeeeeeeooooooooooooo");
            commands.Add("DATA UPDATE WGFormat ID=3\tCardBit=26\tSiteCode=0\tFormatName=Wiegand Format26a\tCardFormat=pssssssssccccccccccccccccp:eeeeeeeeeeeeeooooooooooooo");
            commands.Add("DATA UPDATE WGFormat ID=4\tCardBit=34\tSiteCode=0\tFormatName=Wiegand Format34\tCardFormat=pccccccccccccccccccccccccccccccccp:eeeeeeeeeeeeeeeeeooooooooooooooooo");
            commands.Add("DATA UPDATE WGFormat ID=5\tCardBit=34\tSiteCode=0\tFormatName=Wiegand Format34a\tCardFormat=pssssssssssssssssccccccccccccccccp:eeeeeeeeeeeeeeeeeooooooooooooooooo");
            commands.Add("DATA UPDATE WGFormat ID=6\tCardBit=36\tSiteCode=0\tFormatName=Wiegand Format36\tCardFormat=pssssssssssssssssccccccccccccccccccp:oooooooooooooooeeeeeeeeeeeeeeeeeeeee");
            commands.Add("DATA UPDATE WGFormat ID=7\tCardBit=37\tSiteCode=0\tFormatName=Wiegand Format37\tCardFormat=psssssssssssssssscccccccccccccccccccp:eeeeeeeeeeeeeeeeeeboooooooooooooooooo");
            commands.Add("DATA UPDATE WGFormat ID=8\tCardBit=37\tSiteCode=0\tFormatName=Wiegand Format37a\tCardFormat=pmmmmsssssssssssscccccccccccccccccccp:eeeeeeeeeeeeeeeeeeooooooooooooooooooo");
            commands.Add("DATA UPDATE WGFormat ID=9\tCardBit=50\tSiteCode=0\tFormatName=Wiegand Format50\tCardFormat=pssssssssssssssssccccccccccccccccccccccccccccccccp:eeeeeeeeeeeeeeeeeeeeeeeeeooooooooooooooooooooooooo");
            commands.Add("DATA UPDATE WGFormat ID=10\tCardBit=66\tSiteCode=0\tFormatName=Wiegand Format66\tCardFormat=pccccccccccccccccccccccccccccccccccccccccccccccccccccccccccccccccp:eeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeooooooooooooooooooooooooooooooooo");

            // 6. Propiedades y parametros de lectores
            commands.Add("DATA DELETE ReaderProperty *");
            commands.Add("DATA DELETE ReaderParameters *");

            commands.Add($"DATA DELETE ReaderWGFormat ReaderID=1\tDevID={devNum}");
            commands.Add($"DATA DELETE ReaderWGFormat ReaderID=2\tDevID={devNum}");

            // Readers 1 and 2 get the same four parameters.
            commands.Add($"DATA UPDATE ReaderParameters ID=1\tName=ReaderWGFmtAutoMatch\tValue=1\tDevID={devNum}");
            commands.Add($"DATA UPDATE ReaderParameters ID=1\tName=ReaderSwipCardInterval\tValue=2\tDevID={devNum}");
            commands.Add($"DATA UPDATE ReaderParameters ID=1\tName=ReaderVerifyType\tValue=0000101000010000\tDevID={devNum}");
            commands.Add($"DATA UPDATE ReaderParameters ID=1\tName=IsSupportInfoReveal\tValue=0\tDevID={devNum}");

            commands.Add($"DATA UPDATE ReaderParameters ID=2\tName=ReaderWGFmtAutoMatch\tValue=1\tDevID={devNum}");
            commands.Add($"DATA UPDATE ReaderParameters ID=2\tName=ReaderSwipCardInterval\tValue=2\tDevID={devNum}");
            commands.Add($"DATA UPDATE ReaderParameters ID=2\tName=ReaderVerifyType\tValue=0000101000010000\tDevID={devNum}");
            commands.Add($"DATA UPDATE ReaderParameters ID=2\tName=IsSupportInfoReveal\tValue=0\tDevID={devNum}");

            // Both readers sit on door 1 and differ only in Address and InOut (0 for reader 1, 1
            // for reader 2).
            commands.Add($"DATA UPDATE ReaderProperty ID=1\tDoorID=1\tType=3\tAddress=1\tIPAddress=\tPort=4376\tMAC=\tInOut=0\tDisable=0\tVerifyType=0\tMulticast=\tDevID={devNum}");
            commands.Add($"DATA UPDATE ReaderProperty ID=2\tDoorID=1\tType=3\tAddress=2\tIPAddress=\tPort=4376\tMAC=\tInOut=1\tDisable=0\tVerifyType=0\tMulticast=\tDevID={devNum}");

            // 7. Parametros extra de seguridad
            commands.Add($"DATA UPDATE DevParameters ID={devNum}\tName=IsSupportReaderEncrypt\tValue=0");
            commands.Add($"DATA UPDATE DevParameters ID={devNum}\tName=Reader485CommType\tValue=1");

            return commands;
        }

        /// <summary>
        /// Returns the input lowercased when neither flag is set. With SendCardInHexa a decimal
        /// string becomes hex, e.g. "255" gives "FF" and then "ff"; text that long.TryParse rejects
        /// comes back unchanged apart from lowercasing.
        /// </summary>
        private string FormatEc16CardNumber(string cardNumber)
        {
            string formattedCard = cardNumber;
            if (SendCardInHexa)
            {
                if (!long.TryParse(cardNumber, out long cardNumberValue))
                {
                    cardNumberValue = 0;
                }
                else
                {
                    formattedCard = cardNumberValue.ToString("X");
                }
            }
            else if (InvertCardInHexa)
            {
                // Unlike the branch above, long.Parse throws on non-numeric or empty input.
                long cardNumberValue = long.Parse(cardNumber);
                string hexValue = cardNumberValue.ToString("x");
                string result = "";
                // Reverses the byte order of the hex value, taking two digits at a time from the
                // right. For example, 291 is "123": "23" is taken first, then the lone "1" is
                // padded to "01", giving "2301".
                while (hexValue.Length > 0)
                {
                    if (hexValue.Length == 1)
                    {
                        hexValue = "0" + hexValue;
                    }
                    result += hexValue.Substring(hexValue.Length - 2, 2);
                    hexValue = hexValue.Substring(0, hexValue.Length - 2);
                }
                formattedCard = result;
            }
            return formattedCard.ToLower();
        }

        /// <summary>
        /// Returns four commands. The card goes into mulcarduser while the user row's CardNo stays
        /// empty, and both SuperAuthorize=0 and the SuperAuthorize delete clear super rights for
        /// the pin.
        /// </summary>
        private List<string> GetEc16SendUserDataCommands(int enrollNumber, string card, string password, string group, string startTime, string endTime, string name)
        {
            List<string> result = new List<string>();
            result.Add($"DATA UPDATE user CardNo=\tPin={enrollNumber}\tPassword={password}\tGroup={group}\tStartTime={startTime}\tEndTime={endTime}\tName={name}\tSuperAuthorize=0");
            result.Add($"DATA UPDATE extuser Pin={enrollNumber}\tFunSwitch=0\tFirstName={name}\tLastName=");
            result.Add($"DATA UPDATE mulcarduser Pin={enrollNumber}\tCardNo={card}\tLossCardFlag=0\tCardType=0");
            result.Add($"DATA DELETE SuperAuthorize Pin={enrollNumber}");
            return result;
        }

        /// <summary>
        /// Appends to the caller's list, always starting with a delete of the pin's existing
        /// authorisations, so a user whose case adds nothing ends up with none. The devNum rule
        /// matches GetEc16DefaultSettingsCommands.
        /// </summary>
        private void AddEc16UserEleAuthorizeCommands(List<string> result, int enrollNumber, System.Data.DataTable dtSchedules, int doorsInBio, System.Data.DataTable dtDevices, string serialNumber, int deviceNumber = 1)
        {
            int devNum = deviceNumber > 0 ? deviceNumber : 1;
            result.Add($"DATA DELETE usereleauthorize Pin={enrollNumber}");
            Dictionary<string, int> dictionaryTzFloors = new Dictionary<string, int>();

            if (dtSchedules != null && dtSchedules.Rows.Count > 0)
            {
                foreach (System.Data.DataRow schedRow in dtSchedules.Rows)
                {
                    // Each schedule row points to a timezone by its idTimeZones value. The
                    // device's number for it is taken from the first returned row, and a row whose
                    // timezone is not found is skipped.
                    string tzGuid = schedRow["idTimeZones"].ToString();
                    System.Data.DataTable dtTz = this.dictionaryDeviceDatabase[serialNumber].GetTimeZones(tzGuid);
                    if (dtTz == null || dtTz.Rows.Count == 0) continue;

                    string tzNumber = dtTz.Rows[0]["number"].ToString();
                    int floorValue = 0;
                    // floorsInEc16 is used only when the column exists and holds a value. Below 1
                    // it falls back to doorsInBio, and the row is dropped if that is also 0 or
                    // less.
                    if (schedRow.Table.Columns.Contains("floorsInEc16") && schedRow["floorsInEc16"] != DBNull.Value)
                    {
                        floorValue = Convert.ToInt32(schedRow["floorsInEc16"]);
                    }
                    if (floorValue < 1) floorValue = doorsInBio;
                    if (floorValue <= 0) continue;

                    // Rows sharing a timezone number have their floor bits merged, e.g. floors 1
                    // and 4 give 5, and 10 and 6 give 14.
                    if (dictionaryTzFloors.ContainsKey(tzNumber))
                        dictionaryTzFloors[tzNumber] |= floorValue; // combinación de plantas (bitwise OR)
                    else
                        dictionaryTzFloors[tzNumber] = floorValue;
                }
            }
            else if (dtDevices != null && dtDevices.Rows.Count > 0)
            {
                // Reached only when there are no schedule rows; only the first device row is read.
                string defaultTz = dtDevices.Rows[0]["defaultTimeZones"].ToString();
                if (defaultTz != "")
                {
                    System.Data.DataTable dtTz = this.dictionaryDeviceDatabase[serialNumber].GetTimeZones(defaultTz);
                    if (dtTz != null && dtTz.Rows.Count > 0)
                    {
                        // With a default timezone, all of doorsInBio's floors (or floor value 1 if
                        // doorsInBio is not positive) go on that timezone.
                        int floorVal = doorsInBio > 0 ? doorsInBio : 1;
                        dictionaryTzFloors[dtTz.Rows[0]["number"].ToString()] = floorVal;
                    }
                }
                else if (Convert.ToBoolean(dtDevices.Rows[0]["isTimeDevice"]) && !Convert.ToBoolean(dtDevices.Rows[0]["isAccessDevice"]))
                {
                    int floorVal = doorsInBio > 0 ? doorsInBio : 1;
                    dictionaryTzFloors["1"] = floorVal;
                }
            }

            // One UPDATE per timezone number, with the merged floor value written in uppercase
            // hex, so 14 is sent as "E".
            foreach (KeyValuePair<string, int> pair in dictionaryTzFloors)
            {
                result.Add($"DATA UPDATE usereleauthorize Pin={enrollNumber}\tAuthorizeTimezoneId={pair.Key}\tAuthorizeFloorId=0\tAuthorizeFloors={pair.Value:X}\tDevID={devNum}\tStartTime=0\tEndTime=0");
            }
        }

        /// <summary>
        /// The IndexOfEx results must be greater than 0, so a marker at the very start of
        /// strReceive does not match. Only serials found in listSerialNumbers take the first two
        /// branches; every other request gets a plain "OK".
        /// </summary>
        private void ProccessDevicesToIgnore(string strReceive, string serialNumber, string sHttpVersion, string sMimeType1, ref System.Net.Sockets.Socket remoteSocket)
        {
            if (strReceive.IndexOfEx("getrequest?", 0, StringComparison.OrdinalIgnoreCase) > 0 && this.listSerialNumbers.Contains(serialNumber))
            {
                AccessUtils.AccessUtils.LogPush.Debug("SerialNumber to change settings. Ignore device: " + serialNumber);
                // Two commands go into one body, ids 399 and 223: the web server port set to
                // DefaultPort, and a CONTROL DEVICE command.
                string str = this.FormatToCommand(399, "SET OPTIONS WebServerPort=" + DefaultPort);
                _commandSendToDevice.Add("399:");
                str += this.FormatToCommand(223, "CONTROL DEVICE 03000000");
                _commandSendToDevice.Add("223:");
                AccessUtils.AccessUtils.LogPush.Debug("send to " + serialNumber + " cmdstring: " + str);
                // The body is encoded as gb2312 before the header is sent, so the content length
                // is the byte count, not the character count.
                byte[] bLen = Encoding.GetEncoding("gb2312").GetBytes(str);
                int length = bLen.Length;
                this.SendHeader(serialNumber, sHttpVersion, sMimeType1, length, " 200 OK", DateTime.Now, ref remoteSocket);
                this.SendToBrowser(serialNumber, bLen, ref remoteSocket);
                // The socket is closed here after the reply, unlike the registry branch, which
                // hands the socket to RegisterDevice without closing it.
                remoteSocket.Close();
            }
            else if (strReceive.IndexOfEx("registry?", 0, StringComparison.OrdinalIgnoreCase) > 0 && this.listSerialNumbers.Contains(serialNumber))
            {
                AccessUtils.AccessUtils.LogPush.Debug("SerialNumber to change settings. registry: " + serialNumber);
                this.RegisterDevice(sHttpVersion, sMimeType1, ref remoteSocket, serialNumber, DateTime.Now);
            }
            else
            {
                byte[] bLen = Encoding.GetEncoding("gb2312").GetBytes("OK");
                int length = bLen.Length;
                // The empty serial passed here means the reply is not tied to any device.
                this.SendHeader("", sHttpVersion, sMimeType1, length, " 200 OK", DateTime.Now, ref remoteSocket);
                this.SendToBrowser("", bLen, ref remoteSocket);
                remoteSocket.Close();
            }
        }
        #endregion
    }
}

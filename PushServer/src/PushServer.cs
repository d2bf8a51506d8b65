/*
 * Handles two parts of a device's push exchange: storing a fingerprint template reported for a
 * user, and building the reply to a device's command poll. ProcessEmployeeFingerPrint resolves a
 * PIN to an employee, creating one if needed, then inserts or updates the fingerprint row, flags
 * the user for the device and may forward the user to other devices. getrequestProcess fills one
 * text buffer with commands in a fixed priority: server reconfiguration, scheduled reboot, daily
 * log pull, pending or stored commands, clock sync, delayed log delete, a configured default, and
 * finally "OK". It encodes the buffer as gb2312, sends headers and then the body, and closes the
 * socket. Both methods share per-serial-number dictionaries and the _commandCount counter, whose
 * values go into _commandSendToDevice as "id:commandId" pairs.
 */
using AccessUtils;
using DataLayer;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Timers;
using System.Web;

namespace PushServer
{
    public partial class PushServer
    {

        /// <summary>
        /// Each database call goes through the DataLayer object cached for this serial number. Any
        /// exception along the way is logged and not rethrown, so the caller never sees a failure
        /// here.
        /// </summary>
        private void ProcessEmployeeFingerPrint(string serialNumber, string pin, string fid, string template, bool isQuery)
        {
            try
            {
                DataTable dataUser = dictionaryDeviceDatabase[serialNumber].GetEmployeeFromDeviceNumber(pin, false);
                // The fallback lookups only run when a query succeeded with zero rows. A null
                // table skips every later step, and nothing is stored.
                if (dataUser != null && dataUser.Rows.Count == 0)
                {
                    dataUser = dictionaryDeviceDatabase[serialNumber].GetEmployeeFromNumber(pin, false);
                }
                if (dataUser != null && dataUser.Rows.Count == 0)
                {
                    // Reaching here means neither the device-number lookup nor the employee-number
                    // lookup found the PIN.
                    AccessUtils.AccessUtils.LogPush.Debug(serialNumber + ": user does not exist, insert to apply fingerprint");
                    // Creates a user keyed by the PIN so the template has an owner, then re-reads
                    // the user by employee number only. The device-number lookup is not retried.
                    CreateUpdateUser(pin, "", serialNumber, true, "-1");
                    dataUser = dictionaryDeviceDatabase[serialNumber].GetEmployeeFromNumber(pin, false);
                }
                if (dataUser != null && dataUser.Rows.Count > 0)
                {
                    // Only the first matching employee row is used when several match.
                    string idEmployee = dataUser.Rows[0]["idEmployees"].ToString();
                    int fingerId = -1;
                    // A non-numeric fid becomes -1 for the existing-template lookup and for the
                    // update call.
                    if (!int.TryParse(fid, out fingerId))
                        fingerId = -1;
                    DataTable dataFingerPrint = dictionaryDeviceDatabase[serialNumber].GetEmployeeFingerPrint(idEmployee, fingerId, true);
                    if (dataFingerPrint == null || dataFingerPrint.Rows.Count == 0)
                    {
                        // On insert the finger id is parsed with Convert.ToInt32. A non-numeric
                        // fid therefore throws here and ends in the catch block with no row
                        // written.
                        dictionaryDeviceDatabase[serialNumber].AddFingerPrint(idEmployee, Convert.ToInt32(fid), template, true, 0, "9db46876-3e0e-4546-9180-c02a9e4c9180", new byte[0]);
                    }
                    else
                    {
                        // An existing template is overwritten in place through the id of the first
                        // matching row, so repeated uploads for the same finger do not add rows.
                        dictionaryDeviceDatabase[serialNumber].UpdateFingerPrint(dataFingerPrint.Rows[0]["idFingerPrint"].ToString(), fingerId, template);
                    }
                    // Runs after either the insert or the update, so the user's flag row for this
                    // device is refreshed on every successful store.
                    UpsertUsersInDeviceFlags(serialNumber, idEmployee, pin, -1, -1, 1, -1, -1, -1, -1, -1, 1);
                    // Forwarding to other devices happens only when isQuery is false. Templates
                    // received with isQuery set are stored without being propagated.
                    if (!isQuery)
                        CheckSendToOthersDevice(serialNumber, pin, 0);
                }
            }
            catch (Exception ex)
            {
                AccessUtils.AccessUtils.LogPush.Error("ProcessEmployeeFingerPrint: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Builds exactly one reply per poll. Both branches encode the buffer, send the header with
        /// the encoded byte count, send the body and close remoteSocket, in that order.
        /// </summary>
        private void getrequestProcess(string sHttpVersion, string sMimeType1, ref Socket remoteSocket, string serialNumber, bool pushVersionEqualOrGreaterTo3, DateTime dateNow)
        {
            var totalBytes = 0;
            // sBuffer collects every command line for this reply. Several later steps check
            // whether it is still empty before adding their own work.
            string sBuffer = "";

            // sBuffer is always empty at this point, so only the reconfiguration set and the two
            // target settings decide this branch. When it is taken, the reply carries only
            // reconfiguration commands and none of the normal work below.
            if (sBuffer == "" && devicesToReconfigure.Contains(serialNumber) && !string.IsNullOrEmpty(ipToSet) && !string.IsNullOrEmpty(portToSet))
            {
                // Default type identifier, used when no cached device row is available.
                string deviceType = "ef7d0dac-8a14-409a-9ea6-55cbafc80aa2";
                if (dictionaryDeviceInformation.ContainsKey(serialNumber))
                {
                    DataTable deviceInformation = dictionaryDeviceInformation[serialNumber];
                    if (deviceInformation != null && deviceInformation.Rows.Count > 0)
                    {
                        deviceType = deviceInformation.Rows[0]["type"].ToString();
                    }
                }

                // Devices of this family get one command per reply, spread over two polls. Trace:
                // on poll one no CONTROL DEVICE is queued, so with counter 8 the reply is "C:8:SET
                // OPTIONS ...", "8:399" is recorded and the control command is queued. On poll two
                // it is found, removed and sent as "C:9:CONTROL DEVICE 03000000", and "9:223" is
                // recorded. If the serial number is still in the set on a third poll, the cycle
                // starts again.
                if (AccessUtils.AccessUtils.IsZkInBioFamily(deviceType))
                {
                    bool controlDeviceAlreadyQueued = false;
                    if (dictionaryPendingCommands.ContainsKey(serialNumber))
                    {
                        // Scanning from the end keeps RemoveAt from shifting entries not yet
                        // visited. The break means only the most recently queued control command
                        // is removed.
                        for (int index = dictionaryPendingCommands[serialNumber].Count - 1; index >= 0; index--)
                        {
                            string pendingCommand = dictionaryPendingCommands[serialNumber][index];
                            if (pendingCommand.StartsWith("CONTROL DEVICE", StringComparison.Ordinal))
                            {
                                controlDeviceAlreadyQueued = true;
                                dictionaryPendingCommands[serialNumber].RemoveAt(index);

                                // Drops the key once its list is empty, so a later ContainsKey
                                // check finds no entry for this device.
                                if (dictionaryPendingCommands[serialNumber].Count == 0)
                                {
                                    dictionaryPendingCommands.Remove(serialNumber);
                                }

                                break;
                            }
                        }
                    }

                    // One increment serves whichever of the two commands below is sent.
                    _commandCount++;

                    if (controlDeviceAlreadyQueued)
                    {
                        sBuffer = string.Format("C:{0}:{1}\t\r\n", _commandCount, "CONTROL DEVICE 03000000");
                        _commandSendToDevice.Add(_commandCount + ":223");
                    }
                    else
                    {
                        // SET OPTIONS is written without the "\t\r\n" terminator, the same way SET
                        // OPTIONS commands are appended elsewhere in this method.
                        sBuffer = string.Format("C:{0}:SET OPTIONS WebServerIP={1},WebServerPort={2}", _commandCount, ipToSet, portToSet);
                        _commandSendToDevice.Add(_commandCount + ":399");

                        // Pending entries are stored as "command|commandId". The pending-command
                        // loop further down splits on '|' to recover both parts.
                        var deferredControlCommand = string.Format("{0}|{1}", "CONTROL DEVICE 03000000", "223");
                        if (dictionaryPendingCommands.ContainsKey(serialNumber))
                        {
                            dictionaryPendingCommands[serialNumber].Add(deferredControlCommand);
                        }
                        else
                        {
                            dictionaryPendingCommands.Add(serialNumber, new List<string> { deferredControlCommand });
                        }
                    }
                }
                else
                {
                    // Other device types get both commands in a single reply. FormatToCommand uses
                    // the fixed ids 399 and 223 instead of the counter, and the records "399:" and
                    // "223:" carry no command id after the colon.
                    sBuffer += FormatToCommand(399, "SET OPTIONS WebServerIP=" + ipToSet + ",WebServerPort=" + portToSet);
                    _commandSendToDevice.Add("399:");
                    sBuffer += FormatToCommand(223, "CONTROL DEVICE 03000000");
                    _commandSendToDevice.Add("223:");
                }
            
                AccessUtils.AccessUtils.LogPush.Debug("send to " + serialNumber + " cmdstring: " + sBuffer);
                // The byte count is taken from the encoded bytes, not from the string length, so
                // the header's length matches what SendToBrowser writes.
                byte[] bSendData = System.Text.Encoding.GetEncoding("gb2312").GetBytes(sBuffer);
                totalBytes = bSendData.Length;
                SendHeader(serialNumber,
                    sHttpVersion,
                    sMimeType1,
                    totalBytes,
                    " 200 OK", dateNow, ref remoteSocket);
                SendToBrowser(serialNumber, bSendData, ref remoteSocket);
                // The connection is closed after each reply, so every poll arrives on a fresh
                // socket.
                remoteSocket.Close();
                sBuffer = "";
            }
            else
            {
                // hasEmployeesToSendToDevice becomes true only on the once-per-day refresh below,
                // and it switches the reply to a log pull.
                bool hasEmployeesToSendToDevice = false;
                bool deleteLogOnImport = false;
                DataTable deviceToSeeUpdate = dictionaryDeviceInformation[serialNumber];
                // Same default type identifier as above, replaced by the cached row's type when
                // that row exists.
                string deviceType = "ef7d0dac-8a14-409a-9ea6-55cbafc80aa2";
                if (deviceToSeeUpdate != null && deviceToSeeUpdate.Rows.Count > 0)
                {
                    deviceType = deviceToSeeUpdate.Rows[0]["type"].ToString();
                }
                if (dictionaryDeviceInformation.ContainsKey(serialNumber))
                {
                    DataTable deviceInformation = dictionaryDeviceInformation[serialNumber];
                    if (deviceInformation != null && deviceInformation.Rows.Count > 0)
                    {
                        // Read before the date check so the delete-after-import setting is known
                        // when the log pull is queued.
                        deleteLogOnImport = Convert.ToBoolean(deviceInformation.Rows[0]["deleteMovimentsAfterImport"]);
                        // An empty updatedAt means the device was never stamped. It is treated
                        // like a stamp from an earlier day: the stamp is rewritten, a log pull is
                        // requested and the cached row is reloaded.
                        if (deviceInformation.Rows[0]["updatedAt"].ToString() == "")
                        {
                            dictionaryDeviceDatabase[serialNumber].UpdateDevicesUpdateAt(serialNumber);
                            hasEmployeesToSendToDevice = true;
                            // The cache is replaced only when the reload returns rows. If the
                            // reload fails, the old row with its old updatedAt stays cached, and
                            // the refresh triggers again on the next poll.
                            DataTable deviceInfo = dictionaryDeviceDatabase[serialNumber].GetDevicesBySerialNumber(serialNumber);
                            if (deviceInfo != null && deviceInfo.Rows.Count > 0)
                            {
                                AccessUtils.AccessUtils.LogPush.Debug("Add device information for device: " + serialNumber);
                                dictionaryDeviceInformation[serialNumber] = deviceInfo;
                            }
                        }
                        else
                        {
                            // Only calendar days are compared. A stamp of yesterday 23:59 gives
                            // yesterday's date, which is earlier than today, so the first poll
                            // after midnight triggers the refresh.
                            DateTime updatedAt = Convert.ToDateTime(deviceInformation.Rows[0]["updatedAt"]).Date;
                            DateTime dateNowDay = DateTime.Now;
                            if (updatedAt < dateNowDay.Date)
                            {
                                dictionaryDeviceDatabase[serialNumber].UpdateDevicesUpdateAt(serialNumber);
                                hasEmployeesToSendToDevice = true;
                                DataTable deviceInfo = dictionaryDeviceDatabase[serialNumber].GetDevicesBySerialNumber(serialNumber);
                                if (deviceInfo != null && deviceInfo.Rows.Count > 0)
                                {
                                    AccessUtils.AccessUtils.LogPush.Debug("Add device information for device: " + serialNumber);
                                    dictionaryDeviceInformation[serialNumber] = deviceInfo;
                                }
                            }
                        }
                    }
                }
                // Set only when the reboot command was built without an exception.
                bool rebootQueued = false;

                // Matching on "HH:mm" means the reboot is sent on every check-in during that
                // minute. A reboot replaces all other work for the reply, because rebootQueued
                // bypasses both the log pull and the command queue.
                if (rebootTime != "")
                {
                    // rebootTime is searched as a substring, so it can hold several times. At
                    // 03:15, a rebootTime containing "03:15" matches for every poll during that
                    // minute, but only for devices listed in serialNumberDevice.
                    if (rebootTime.Contains(DateTime.Now.ToString("HH:mm")) && serialNumberDevice.Contains(serialNumber))
                    {
                        // If building the reboot command throws, rebootQueued stays false and the
                        // normal work below runs instead.
                        try
                        {
                            string RebootCommand = GetRebootCommand(pushVersionEqualOrGreaterTo3);
                            _commandCount++;
                            sBuffer += FormatToCommand(_commandCount, RebootCommand);
                            rebootQueued = true;
                        }
                        catch (Exception ex)
                        {
                            AccessUtils.AccessUtils.LogPush.Error("getrequest: " + ex.Message, ex);
                        }
                    }
                }
                if (!rebootQueued)
                {
                    // On the daily refresh the reply is a log pull. The command queue is not read
                    // on that poll.
                    if (hasEmployeesToSendToDevice)
                    {
                        try
                        {
                            string AttLogCommand =GetAttLogCommand(pushVersionEqualOrGreaterTo3);
                            _commandCount++;
                            sBuffer += FormatToCommand(_commandCount, AttLogCommand);
                            // ContainsKey keeps the timestamp of the first pull. The delete step
                            // near the end waits 30 minutes from that time before acting.
                            if (deleteLogOnImport && !dictionaryDeviceDeleteLogs.ContainsKey(serialNumber))
                            {
                                dictionaryDeviceDeleteLogs.Add(serialNumber, DateTime.Now);
                            }
                        }
                        catch (Exception ex)
                        {
                            AccessUtils.AccessUtils.LogPush.Error("getrequest: " + ex.Message, ex);
                        }
                    }
                    else
                    {
                        bool hadDataCommand = false;
                        int numberCommands = 0;
                        // Stored commands for this serial number are fetched on every poll. If the
                        // result is null, both command paths are skipped, hadDataCommand stays
                        // false and the older-protocol fallback below can still run.
                        DataTable commandsTable = dictionaryDeviceDatabase[serialNumber].GetCommands(10, new DateTime(), new DateTime(), "", "", false, serialNumber, "", "", 600, 0);
                        if (commandsTable != null)
                        {
                            // For this device family, pending commands left from earlier polls
                            // take priority. In that case the stored rows fetched above are not
                            // processed on this poll.
                            if (AccessUtils.AccessUtils.IsZkInBioFamily(deviceType) && dictionaryPendingCommands.ContainsKey(serialNumber) && dictionaryPendingCommands[serialNumber].Count > 0)
                            {
                                AccessUtils.AccessUtils.LogPush.Debug("type C3/inbio, have pending commands " + serialNumber);
                                List<string> pendingCommands = dictionaryPendingCommands[serialNumber];
                                // Entries are removed from this copy while the loop walks the
                                // original list. The copy then replaces the list, so only entries
                                // that were not sent remain pending.
                                List<string> newPendingCommands = new List<string>();
                                newPendingCommands.AddRange(pendingCommands);
                                foreach (string pendingUserCommand in pendingCommands)
                                {
                                    string[] stringCommand = pendingUserCommand.Split('|');
                                    string commandString = stringCommand[0];
                                    string idCommandToDevice = stringCommand[1];
                                    // A door-parameters command is sent on its own line with a new
                                    // counter, and it ends pending processing for this reply.
                                    if (AccessUtils.AccessUtils.IsDoorParametersDataCommand(commandString))
                                    {
                                        // At most one DoorParameters update goes into a reply. Any
                                        // further ones stay pending.
                                        if (sBuffer.IndexOf("DATA UPDATE DoorParameters", StringComparison.OrdinalIgnoreCase) >= 0)
                                        {
                                            continue;
                                        }

                                        _commandCount++;
                                        sBuffer += string.Format("C:{0}:{1}\t\r\n", _commandCount, commandString);
                                        AccessUtils.AccessUtils.LogPush.Debug(serialNumber + ": Add command to send (pending) - " + _commandCount + ":" + idCommandToDevice);
                                        _commandSendToDevice.Add(_commandCount + ":" + idCommandToDevice);
                                        newPendingCommands.Remove(pendingUserCommand);
                                        break;
                                    }

                                    // Commands are batched under one header. The first command
                                    // opens "C:n:" and is appended whole. Later commands of the
                                    // same kind are appended as their last word only. Example:
                                    // with "C:5:DATA UPDATE user Pin=1" in the buffer, "DATA
                                    // UPDATE user Pin=2" splits into four words, " user " is
                                    // found, and "Pin=2" is appended. A command for a different
                                    // table is skipped and stays pending.
                                    if (!sBuffer.Contains("C:"))
                                    {
                                        _commandCount++;
                                        sBuffer += string.Format("C:{0}:", _commandCount);
                                    }
                                    else
                                    {
                                        if (sBuffer.Contains("DATA UPDATE"))
                                        {
                                            if (!commandString.Contains("DATA UPDATE"))
                                            {
                                                continue;
                                            }
                                            string[] splitSbufer = commandString.Split(' ');
                                            // The third word, the table name, must appear with a
                                            // space on each side in the buffer for the command to
                                            // join the batch.
                                            if (!sBuffer.Contains(" " + splitSbufer[2] + " "))
                                            {
                                                continue;
                                            }
                                            else
                                            {
                                                // Only the last space-separated token is appended,
                                                // because the header and table name are already in
                                                // the buffer.
                                                commandString = splitSbufer[splitSbufer.Length - 1];
                                            }
                                        }
                                        else if (sBuffer.Contains("DATA DELETE"))
                                        {
                                            if (!commandString.Contains("DATA DELETE"))
                                            {
                                                continue;
                                            }
                                            string[] splitSbufer = commandString.Split(' ');
                                            if (!sBuffer.Contains(" " + splitSbufer[2] + " "))
                                            {
                                                continue;
                                            }
                                            else
                                            {
                                                commandString = splitSbufer[splitSbufer.Length - 1];
                                            }
                                        }
                                        else if (sBuffer.Contains("DATA QUERY"))
                                        {
                                            // Query batching does not check the table name. Any
                                            // DATA QUERY joins, contributing only its last token.
                                            if (!commandString.Contains("DATA QUERY"))
                                            {
                                                continue;
                                            }
                                            string[] splitSbufer = commandString.Split(' ');
                                            commandString = splitSbufer[splitSbufer.Length - 1];
                                        }
                                        else if (sBuffer.Contains("SET OPTIONS"))
                                        {
                                            // A buffer holding SET OPTIONS accepts nothing else,
                                            // so every remaining pending command waits for a later
                                            // poll.
                                            continue;
                                        }
                                    }
                                    // SET OPTIONS lines get no terminator, and other lines end
                                    // with "\t\r\n".
                                    if (commandString.Contains("SET OPTIONS"))
                                    {
                                        sBuffer += string.Format("{0}", commandString);
                                    }
                                    else
                                    {
                                        sBuffer += string.Format("{0}\t\r\n", commandString);
                                    }
                                    // Every command appended under the same header is recorded
                                    // with the same counter value, paired with its own command id.
                                    newPendingCommands.Remove(pendingUserCommand);
                                    AccessUtils.AccessUtils.LogPush.Debug(serialNumber + ": Add command to send - " + _commandCount + ":" + idCommandToDevice);
                                    _commandSendToDevice.Add(_commandCount + ":" + idCommandToDevice);
                                }
                                // Commands that were skipped keep their original order in the new
                                // list.
                                dictionaryPendingCommands[serialNumber] = newPendingCommands;
                            }
                            else
                            {
                                // needStopAndSend ends the row loop once a command cannot join the
                                // current batch, so the buffer is sent as it stands.
                                bool needStopAndSend = false;
                                for (int i = 0; i < commandsTable.Rows.Count; i++)
                                {
                                    hadDataCommand = true;
                                    string idCommandToDevice = commandsTable.Rows[i]["idCommandsDevices"].ToString();
                                    // One stored row can expand into several command strings. All
                                    // of them are recorded with that row's idCommandsDevices
                                    // value.
                                    List<string> commandsToDevice = ProcessCommandToDevices(pushVersionEqualOrGreaterTo3, commandsTable.Rows[i], serialNumber);
                                    foreach (string commandToSend in commandsToDevice)
                                    {
                                        if (AccessUtils.AccessUtils.IsZkInBioFamily(deviceType))
                                        {
                                            string sendCommand = commandToSend;
                                            if (AccessUtils.AccessUtils.IsDoorParametersDataCommand(sendCommand))
                                            {
                                                // A second DoorParameters update in the same reply
                                                // is moved to the pending list instead. That list is
                                                // served first on the next poll.
                                                if (sBuffer.IndexOf("DATA UPDATE DoorParameters", StringComparison.OrdinalIgnoreCase) >= 0)
                                                {
                                                    if (dictionaryPendingCommands.ContainsKey(serialNumber))
                                                    {
                                                        dictionaryPendingCommands[serialNumber].Add(sendCommand + "|" + idCommandToDevice);
                                                    }
                                                    else
                                                    {
                                                        dictionaryPendingCommands.Add(serialNumber, new List<string> { sendCommand + "|" + idCommandToDevice });
                                                    }
                                                    continue;
                                                }

                                                _commandCount++;
                                                sBuffer += string.Format("C:{0}:{1}\t\r\n", _commandCount, sendCommand);
                                                AccessUtils.AccessUtils.LogPush.Debug(serialNumber + ": Add command to send - " + _commandCount + ":" + idCommandToDevice);
                                                _commandSendToDevice.Add(_commandCount + ":" + idCommandToDevice);
                                                // Counted here because the continue skips the shared
                                                // counter increment at the end of the loop.
                                                numberCommands++;
                                                continue;
                                            }

                                            if (!sBuffer.Contains("C:"))
                                            {
                                                _commandCount++;
                                                sBuffer += string.Format("C:{0}:", _commandCount);
                                            }
                                            else
                                            {
                                                if (sBuffer.Contains("DATA UPDATE"))
                                                {
                                                    // A command of a different kind than the open batch
                                                    // breaks out of this row and, through
                                                    // needStopAndSend, out of the row loop. That command
                                                    // is not added to the pending list.
                                                    if (!sendCommand.Contains("DATA UPDATE"))
                                                    {
                                                        needStopAndSend = true;
                                                        break;
                                                    }
                                                    string[] splitSendCommand = sendCommand.Split(' ');
                                                    // A command of the same kind but for a different
                                                    // table is deferred to the pending list, and
                                                    // processing goes on with the next command.
                                                    if (!sBuffer.Contains(" " + splitSendCommand[2] + " "))
                                                    {
                                                        if (dictionaryPendingCommands.ContainsKey(serialNumber))
                                                        {
                                                            dictionaryPendingCommands[serialNumber].Add(sendCommand + "|" + idCommandToDevice);
                                                        }
                                                        else
                                                        {
                                                            List<string> pendingCommands = new List<string>();
                                                            pendingCommands.Add(sendCommand + "|" + idCommandToDevice);
                                                            dictionaryPendingCommands.Add(serialNumber, pendingCommands);
                                                        }
                                                        continue;
                                                    }
                                                    else
                                                    {
                                                        sendCommand = splitSendCommand[splitSendCommand.Length - 1];
                                                    }
                                                }
                                                else if (sBuffer.Contains("DATA DELETE"))
                                                {
                                                    if (!sendCommand.Contains("DATA DELETE"))
                                                    {
                                                        needStopAndSend = true;
                                                        break;
                                                    }
                                                    string[] splitSendCommand = sendCommand.Split(' ');
                                                    if (!sBuffer.Contains(" " + splitSendCommand[2] + " "))
                                                    {
                                                        if (dictionaryPendingCommands.ContainsKey(serialNumber))
                                                        {
                                                            dictionaryPendingCommands[serialNumber].Add(sendCommand + "|" + idCommandToDevice);
                                                        }
                                                        else
                                                        {
                                                            List<string> pendingCommands = new List<string>();
                                                            pendingCommands.Add(sendCommand + "|" + idCommandToDevice);
                                                            dictionaryPendingCommands.Add(serialNumber, pendingCommands);
                                                        }
                                                        continue;
                                                    }
                                                    else
                                                    {
                                                        sendCommand = splitSendCommand[splitSendCommand.Length - 1];
                                                    }
                                                }
                                                else if (sBuffer.Contains("DATA QUERY"))
                                                {
                                                    if (!sendCommand.Contains("DATA QUERY"))
                                                    {
                                                        needStopAndSend = true;
                                                        break;
                                                    }
                                                    string[] splitSendCommand = sendCommand.Split(' ');
                                                    sendCommand = splitSendCommand[splitSendCommand.Length - 1];
                                                }
                                                else if (sBuffer.Contains("SET OPTIONS"))
                                                {
                                                    // While a SET OPTIONS batch is open, this command
                                                    // and every later command of the row are deferred.
                                                    // needStopAndSend then stops the row loop once the
                                                    // row is finished.
                                                    if (dictionaryPendingCommands.ContainsKey(serialNumber))
                                                    {
                                                        dictionaryPendingCommands[serialNumber].Add(sendCommand + "|" + idCommandToDevice);
                                                    }
                                                    else
                                                    {
                                                        List<string> pendingCommands = new List<string>();
                                                        pendingCommands.Add(sendCommand + "|" + idCommandToDevice);
                                                        dictionaryPendingCommands.Add(serialNumber, pendingCommands);
                                                    }
                                                    needStopAndSend = true;
                                                    continue;
                                                }
                                            }
                                            // Same terminator rule as in the pending path: SET
                                            // OPTIONS lines are appended bare.
                                            if (sendCommand.Contains("SET OPTIONS"))
                                            {
                                                sBuffer += string.Format("{0}", sendCommand);
                                            }
                                            else
                                            {
                                                sBuffer += string.Format("{0}\t\r\n", sendCommand);
                                            }
                                            AccessUtils.AccessUtils.LogPush.Debug(serialNumber + ": Add command to send - " + _commandCount + ":" + idCommandToDevice);
                                            _commandSendToDevice.Add(_commandCount + ":" + idCommandToDevice);
                                        }
                                        else
                                        {
                                            // Other device types get each command on its own line
                                            // with a new counter. Example: counter 7 gives
                                            // "C:7:cmd" on push version 3 or later, and
                                            // "C:ID607:cmd" otherwise. D2 pads to at least two
                                            // digits, so counter 123 gives "ID6123".
                                            _commandCount++;
                                            string deviceId;
                                            if (pushVersionEqualOrGreaterTo3)
                                            {
                                                deviceId = string.Format("{0}", _commandCount);
                                            }
                                            else
                                            {
                                                deviceId = string.Format("ID6{0}", _commandCount.ToString("D2"));
                                            }
                                            sBuffer += string.Format("C:{0}:{1}\n", deviceId, commandToSend);
                                            AccessUtils.AccessUtils.LogPush.Debug(serialNumber + ": Add command to send - " + deviceId + ":" + idCommandToDevice);
                                            _commandSendToDevice.Add(deviceId + ":" + idCommandToDevice);
                                        }
                                        // Counts each command sent, not each row.
                                        numberCommands++;
                                    }
                                    // The limit is checked only after a whole row is processed. At
                                    // 19 commands, a row that expands to 3 more brings the reply
                                    // to 22 before the loop stops.
                                    if (numberCommands >= 20 | needStopAndSend)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                        // Older-protocol devices fall back to a second command table when no
                        // stored row was processed on this poll.
                        if (!hadDataCommand && !pushVersionEqualOrGreaterTo3)
                        {
                            commandsTable = dictionaryDeviceDatabase[serialNumber].getCommandsToExecute(serialNumber);
                            if (commandsTable != null)
                            {
                                for (int i = 0; i < commandsTable.Rows.Count; i++)
                                {
                                    // A null Command column becomes an empty string, so the
                                    // Contains check below cannot throw.
                                    string commandToSend = commandsTable.Rows[i]["Command"]?.ToString() ?? "";
                                    string idCommandToDevice = commandsTable.Rows[i]["idCommandsGRPS"].ToString();
                                    // Entries that already hold the "C:20:CHECK" header are
                                    // appended verbatim and recorded under id 20, without using
                                    // the counter.
                                    if (commandToSend.Contains("C:20:CHECK"))
                                    {
                                        sBuffer += commandToSend;
                                        AccessUtils.AccessUtils.LogPush.Debug(serialNumber + ": Add command to send - " + 20 + ":" + idCommandToDevice);
                                        _commandSendToDevice.Add(20 + ":" + idCommandToDevice);
                                    }
                                    else
                                    {
                                        _commandCount++;
                                        string deviceId = string.Format("ID6{0}", _commandCount.ToString("D2"));
                                        sBuffer += string.Format("C:{0}:{1}\n", deviceId, commandToSend);
                                        AccessUtils.AccessUtils.LogPush.Debug(serialNumber + ": Add request to send - " + deviceId + ":" + idCommandToDevice);
                                        _commandSendToDevice.Add(deviceId + ":" + idCommandToDevice);
                                    }
                                    // The check runs after the row is added, so the loop stops
                                    // once the row at index 21 is added, after at most 22 rows.
                                    if (i > 20)
                                        break;
                                }
                            }
                        }
                    }
                }
                // A clock sync is added only when nothing else was queued and the device uses push
                // version 3 or later. It is sent on the first such poll for the serial number,
                // then again once more than 30 minutes have passed.
                if (sBuffer == "" & pushVersionEqualOrGreaterTo3)
                {
                    if (!dictionarySyncDate.ContainsKey(serialNumber))
                    {
                        _commandCount++;
                        // The device is set from dateNow, the request time, while the sync
                        // timestamp stored next uses DateTime.Now.
                        sBuffer += FormatToCommand(_commandCount, "SET OPTIONS DateTime=" + GetDateToDevice(dateNow));
                        dictionarySyncDate.Add(serialNumber, DateTime.Now);
                    }
                    else
                    {
                        if (DateTime.Now > dictionarySyncDate[serialNumber].AddMinutes(30))
                        {
                            _commandCount++;
                            sBuffer += FormatToCommand(_commandCount, "SET OPTIONS DateTime=" + GetDateToDevice(dateNow));
                            dictionarySyncDate[serialNumber] = DateTime.Now;
                        }
                    }
                }
                // Fallbacks for an empty reply, tried in order. Any exception among them yields
                // "OK", so the device always gets a body.
                if (sBuffer == "")
                {
                    try
                    {
                        // Applies only after 30 minutes from the log pull recorded during the
                        // daily refresh. Example: a pull stamped 10:00 qualifies on the first
                        // empty-buffer poll after 10:30. The entry is removed, so this runs once
                        // per recorded pull.
                        if (dictionaryDeviceDeleteLogs.ContainsKey(serialNumber) && dictionaryDeviceDeleteLogs[serialNumber] < DateTime.Now.AddMinutes(-30))
                        {
                            _commandCount++;
                            sBuffer += FormatToCommand(_commandCount, GetAttLogCommand(pushVersionEqualOrGreaterTo3));
                            _commandCount++;
                            sBuffer = FormatToCommand(_commandCount, GetDeleteLogCommand(pushVersionEqualOrGreaterTo3));
                            dictionaryDeviceDeleteLogs.Remove(serialNumber);
                        }
                        else if (System.Configuration.ConfigurationManager.AppSettings["commandsToGet"] != null)
                        {
                            // A configured commandsToGet value is sent as is when it already
                            // contains "C:". Otherwise it is wrapped in a "C:n:" header with a new
                            // counter.
                            sBuffer = System.Configuration.ConfigurationManager.AppSettings["commandsToGet"].ToString();
                            if (!sBuffer.Contains("C:"))
                            {
                                _commandCount++;
                                sBuffer = string.Format("C:{0}:{1}", _commandCount, sBuffer);
                            }
                        }
                        else
                        {
                            // "OK" is the reply when no other source produced anything.
                            sBuffer = "OK";
                        }
                    }
                    catch (Exception ex) { AccessUtils.AccessUtils.Log.Error("", ex); sBuffer = "OK"; }
                }

                AccessUtils.AccessUtils.LogPush.Debug("send to " + serialNumber + " cmdstring: " + sBuffer);
                // Same sequence as the reconfiguration branch: gb2312 bytes, a header with their
                // length, the body, then the socket is closed.
                byte[] bSendData = System.Text.Encoding.GetEncoding("gb2312").GetBytes(sBuffer);
                totalBytes = bSendData.Length;
                SendHeader(serialNumber,
                    sHttpVersion,
                    sMimeType1,
                    totalBytes,
                    " 200 OK", dateNow, ref remoteSocket);
                SendToBrowser(serialNumber, bSendData, ref remoteSocket);
                remoteSocket.Close();
                sBuffer = "";
            }
        }
    }
}

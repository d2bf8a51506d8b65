/*
 * Runs a time-tracking service's periodic work: ProcessService is the per-tick entry point that
 * reloads parameters when the date changes, may start a background demo seed, plays due alarms,
 * starts one background thread per due cloud service row, and either starts or times out a single
 * worker thread running the fixed ExecuteTasks sequence. LoadDevices turns each device record into
 * a connection object chosen by its Type Guid and stores them in Logic.Parameters.AllDevices,
 * which StartAlarm reads right after calling it. Shared state includes RunningServices (so a
 * service is not started twice), a recalc gate capping parallel recalc services, the
 * _demoSeedRunning flag, and m_shutdownEvent, which ExecuteTasks sets when its pass ends so the
 * next tick can start another. The static CheckCloud and GetAccounts read an encoded settings file
 * and an accounts table to list cloud clients.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Reflection;
using System.Security.Cryptography;
using track.domain.Helpers;
using track.domain.Entities;
using track.domain.Constants;
using System.Linq;
using Microsoft.ApplicationBlocks.Data;
using System.Collections.Generic;
using track.domain;
using track.application;
using track.composition;
using DeviceConnections;
using track.infrastructure.logging;
using RestSharp;
using track.application.Helpers;

namespace time.track
{
    partial class timetrackService
    {
        /// <summary>
        /// Builds one DeviceConnection per device record through the SuportedDevices factory that
        /// matches the record's Type Guid; records of types handled elsewhere, unknown types, and
        /// records whose construction throws yield no driver, so AllDevices can hold fewer entries
        /// than Logic.AuxiliarTables.Devices. Code that iterates AllDevices, such as StartAlarm,
        /// needs this to have run first.
        /// </summary>
        public void LoadDevices()
        {
            // A fresh ArrayList replaces the previous one on every call, so repeated calls do not
            // accumulate duplicate drivers, and any code still holding the old list reference
            // keeps seeing the old drivers.
            Logic.Parameters.AllDevices = new ArrayList();

            // Shared by every branch that calls InitSDK, so only the first device of any of those
            // types in this call triggers it; being local, it starts false again on the next
            // LoadDevices call, so InitSDK can run once more each time devices are reloaded.
            bool isUsed = false;
            foreach (DeviceDto device in Logic.AuxiliarTables.Devices)
            {
                // The try sits inside the loop so a failure on one record, such as an
                // unconvertible serial number, is logged and the loop moves on to the next record
                // instead of abandoning the rest.
                try
                {
                    DeviceConnection driver = null;
                    String id = device.IdDevices.ToString();
                    // The record whose id equals AppIdentifiers.idDevices is skipped before any
                    // other field is read and never gets a driver.
                    if (id == AppIdentifiers.idDevices.ToString())
                    {
                        continue;
                    }

                    String nm = device.Name;
                    Boolean eth = device.Ethernet;
                    Int32 psw = device.Password;
                    String ip = device.IpAddress;
                    Int32 prt = device.Port;
                    Guid tp = device.Type;
                    Int32 no = device.Number;
                    Boolean ab = device.Enable;
                    string localion = device.Location;
                    int gprsPort = device.GprsPort;
                    Boolean isgprs = device.IsGPRS;
                    int timerInterval = device.TimerInterval;
                    // Nullable; the branches that pass it substitute 0 when it has no value.
                    int?portnumber = device.PortNumber;


                    string SerialNumber = device.SerialNumber;
                    string Code = device.Code;
                    string login = device.CommunicationLogin;
                    string password = device.CommunicationPassword;

                    // The time-zone and summer-time values are handed unchanged to every factory;
                    // this method does no time conversion itself.
                    int deviceTimeZone = device.DeviceTimeZone;
                    int aHoraVoranoAdicionarSummer = device.ValueAddInSummerTime;
                    int anvizMode = device.AnvizMode;
                    int supremaMode = device.SupremaMode;
                    bool isTimeDevice = device.IsTimeDevice;
                    bool isAccessDevice = device.IsAccessDevice;
                    bool isAdms = device.IsAdms;
                    bool deleteMovimentsAfterImport = device.DeleteMovimentsAfterImport;
                    DateTime lastCommunication = device.LastCommunication ?? AppConstants.GetMinimunDate();
                    bool isIntegrated = device.IsIntegrated;
                    bool needCardConversion = device.NeedCardConversion;
                    bool needSentTwoCards = device.NeedSentTwoCards;
                    int numberToAddTwoCards = device.NumberToAddTwoCards;
                    Boolean useGroups = device.UseGroups;
                    int addhours = device.AddHoursInDaylightSavings;
                    bool TimeAndAccessMovementDefinedInDevice = device.TimeAndAccessMovementDefinedInDevice;
                    bool ExclusiveTaskDevice = device.ExclusiveTaskDevice;

                    // Each branch compares the record's Type Guid with one AppIdentifiers constant
                    // and calls the matching factory; most factories share the same trailing group
                    // of options from deleteMovimentsAfterImport onward, while the connection
                    // arguments before them differ by type (IP and port, serial number, server
                    // address, code or login).
                    if (tp == AppIdentifiers.idDevicesTypeZKRFID)
                    {
                        driver = SuportedDevices.ZkRfidDevice(id, nm, localion, psw,
                            ip, prt, ab, no, isTimeDevice, isAccessDevice, isAdms, null, SerialNumber, deleteMovimentsAfterImport, isIntegrated, needCardConversion, needSentTwoCards, numberToAddTwoCards, useGroups, addhours, deviceTimeZone, aHoraVoranoAdicionarSummer, TimeAndAccessMovementDefinedInDevice, ExclusiveTaskDevice, 0, false);
                        // Enable is set on the returned driver after construction even though the
                        // factory already received the same value; every branch that builds a
                        // driver repeats this.
                        driver.Enable = ab;
                    }
                    else if (tp == AppIdentifiers.idDevicesTypeZKBio)
                    {
                        driver = SuportedDevices.ZkBioDevice(id, nm, localion, psw,
                            ip, prt, ab, no, isTimeDevice, isAccessDevice, isAdms, null, SerialNumber, deleteMovimentsAfterImport, isIntegrated, needCardConversion, needSentTwoCards, numberToAddTwoCards, useGroups, addhours, deviceTimeZone, aHoraVoranoAdicionarSummer, TimeAndAccessMovementDefinedInDevice, ExclusiveTaskDevice, 0, false);
                        driver.Enable = ab;
                    }
                    else if (tp == AppIdentifiers.idDevicesTypeZKBioRFID)
                    {
                        driver = SuportedDevices.ZkBioDevice(id, nm, localion, psw,
                            ip, prt, ab, no, isTimeDevice, isAccessDevice, isAdms, null, SerialNumber, deleteMovimentsAfterImport, isIntegrated, needCardConversion, needSentTwoCards, numberToAddTwoCards, useGroups, addhours, deviceTimeZone, aHoraVoranoAdicionarSummer, TimeAndAccessMovementDefinedInDevice, ExclusiveTaskDevice, 0, false);
                        driver.Enable = ab;
                    }
                    else if (tp == AppIdentifiers.idDevicesTypeZKiClock)
                    {
                        driver = SuportedDevices.ZkIClockDevice(id, nm, localion, psw,
                            ip, prt, ab, no, isTimeDevice, isAccessDevice, isAdms, null, SerialNumber, deleteMovimentsAfterImport, isIntegrated, needCardConversion, needSentTwoCards, numberToAddTwoCards, useGroups, addhours, deviceTimeZone, aHoraVoranoAdicionarSummer, TimeAndAccessMovementDefinedInDevice, ExclusiveTaskDevice, 0, false);
                        driver.Enable = ab;
                    }
                    else if (tp == AppIdentifiers.idDevicesTypeZKiClockWorkCode)
                    {
                        driver = SuportedDevices.ZkIClockWorkCodeDevice(id, nm, localion, psw,
                            ip, prt, ab, no, isTimeDevice, isAccessDevice, isAdms, null, SerialNumber, deleteMovimentsAfterImport, isIntegrated, needCardConversion, needSentTwoCards, numberToAddTwoCards, useGroups, addhours, deviceTimeZone, aHoraVoranoAdicionarSummer, TimeAndAccessMovementDefinedInDevice, ExclusiveTaskDevice, 0, false);
                        driver.Enable = ab;
                    }
                    else if (tp == AppIdentifiers.idDevicesTypeZKUSBv9)
                    {
                        driver = SuportedDevices.ZkUSBBioDevice(id, nm, localion, psw,
                            ip, prt, ab, no, isTimeDevice, isAccessDevice, deleteMovimentsAfterImport, isIntegrated, needCardConversion, needSentTwoCards, numberToAddTwoCards, useGroups, addhours, deviceTimeZone, aHoraVoranoAdicionarSummer, TimeAndAccessMovementDefinedInDevice, ExclusiveTaskDevice, 0, false);
                        driver.Enable = ab;
                    }
                    else if (tp == AppIdentifiers.idDevicesTypeAnviz)
                    {
                        // The serial number is passed as an Int32 through Convert.ToInt32, so an
                        // empty or non-numeric value throws FormatException here, the per-record
                        // catch logs it, and the device is left out; a null PortNumber becomes 0,
                        // and the server address comes from the loaded parameters.
                        driver = SuportedDevices.AnvizConnector(id, nm, localion, psw,
                            ip, Logic.Parameters.ParametersDto.IpServer, portnumber ?? 0, Convert.ToInt32(SerialNumber), timerInterval, anvizMode,
                            isTimeDevice, isAccessDevice, deleteMovimentsAfterImport, isIntegrated, needCardConversion, needSentTwoCards, numberToAddTwoCards, useGroups, addhours, deviceTimeZone, aHoraVoranoAdicionarSummer, TimeAndAccessMovementDefinedInDevice, ExclusiveTaskDevice, 0, false);
                        driver.Enable = ab;

                        // The serial-to-id relation map is created on first use and kept on
                        // Logic.Parameters, so it outlives this call and keeps entries from
                        // earlier loads.
                        if (Logic.Parameters.AnvizSerialRelations == null)
                        {
                            Logic.Parameters.AnvizSerialRelations = new Dictionary<string, string>();
                        }
                        // The ContainsKey guard keeps Add from throwing on a repeated serial: if
                        // two records share serial 1234, only the first one's id is stored, and a
                        // later reload where that serial has a different id leaves the stored
                        // mapping as it was.
                        if (!Logic.Parameters.AnvizSerialRelations.ContainsKey(SerialNumber.ToString()))
                        {
                            Logic.Parameters.AnvizSerialRelations.Add(SerialNumber.ToString(), id);
                        }
                    }
                    else if (tp == AppIdentifiers.idDevicesTypeAnvizT50)
                    {
                        // Unlike the branch above, this one passes no (taken from device.Number)
                        // where that branch passed the converted serial number, and it does not
                        // touch the serial relation map.
                        driver = SuportedDevices.AnvizConnectorT50(id, nm, localion, psw,
                            ip, Logic.Parameters.ParametersDto.IpServer, portnumber ?? 0, no, timerInterval, anvizMode,
                            isTimeDevice, isAccessDevice, deleteMovimentsAfterImport, isIntegrated, needCardConversion, needSentTwoCards, numberToAddTwoCards, useGroups, addhours, deviceTimeZone, aHoraVoranoAdicionarSummer, TimeAndAccessMovementDefinedInDevice, ExclusiveTaskDevice, 0, false);
                        driver.Enable = ab;
                    }
                    else if (tp == AppIdentifiers.idDevicesTypeSupremaUSB)
                    {
                        // This factory takes no address, port or password, only the identity
                        // fields and the shared option group.
                        driver = SuportedDevices.SupremaUSBConnector(id, nm, localion,
                            isTimeDevice, isAccessDevice, deleteMovimentsAfterImport, isIntegrated, needCardConversion, needSentTwoCards, numberToAddTwoCards, useGroups, addhours, deviceTimeZone, aHoraVoranoAdicionarSummer, TimeAndAccessMovementDefinedInDevice, ExclusiveTaskDevice, 0, false);
                        driver.Enable = ab;
                    }
                    else if (tp == AppIdentifiers.idDevicesTypeSupremaBiostation)
                    {
                        // The serial number goes through Convert.ToUInt32, so an empty or
                        // non-numeric value (FormatException) or a negative one
                        // (OverflowException) throws and the device is skipped by the catch below;
                        // each of these branches creates a new server instance for its own driver.
                        driver = SuportedDevices.SupremaConnector(id, nm, localion, Convert.ToUInt32(SerialNumber), ip, prt, timerInterval, supremaMode, new SupremaServer.SupremaServer(),
                            isTimeDevice, isAccessDevice, deleteMovimentsAfterImport, isIntegrated, needCardConversion, needSentTwoCards, numberToAddTwoCards, useGroups, addhours, deviceTimeZone, aHoraVoranoAdicionarSummer, TimeAndAccessMovementDefinedInDevice, ExclusiveTaskDevice, 0, false);
                        driver.Enable = ab;
                    }
                    else if (tp == AppIdentifiers.idDevicesTypeSupremaBiolite)
                    {
                        driver = SuportedDevices.SupremaBioLiteConnector(id, nm, localion, Convert.ToUInt32(SerialNumber), ip, prt, timerInterval, supremaMode, new SupremaServer.SupremaServer(),
                            isTimeDevice, isAccessDevice, deleteMovimentsAfterImport, isIntegrated, needCardConversion, needSentTwoCards, numberToAddTwoCards, useGroups, addhours, deviceTimeZone, aHoraVoranoAdicionarSummer, TimeAndAccessMovementDefinedInDevice, ExclusiveTaskDevice, 0, false);
                        driver.Enable = ab;

                        // Only the first driver of this group in the current call runs InitSDK;
                        // later devices of this or any other type that checks isUsed skip it.
                        if (!isUsed)
                        {
                            driver.InitSDK();
                            isUsed = true;
                        }
                    }
                    else if (tp == AppIdentifiers.idDevicesTypePC)
                    {
                        // Takes the record's Code in place of a port and password.
                        driver = SuportedDevices.PCConnector(id, nm, localion, ip, Code,
                            isTimeDevice, isAccessDevice, deleteMovimentsAfterImport, isIntegrated, needCardConversion, needSentTwoCards, numberToAddTwoCards, useGroups, addhours, deviceTimeZone, aHoraVoranoAdicionarSummer, TimeAndAccessMovementDefinedInDevice, ExclusiveTaskDevice, 0, false);
                        driver.Enable = ab;
                    }
                    else if (tp == AppIdentifiers.idDevicesTypeZKWorkCode)
                    {
                        driver = SuportedDevices.ZkNewDevice(id, nm, localion, psw,
                            ip, prt, ab, no, isTimeDevice, isAccessDevice, isAdms, null, SerialNumber, deleteMovimentsAfterImport, isIntegrated, needCardConversion, needSentTwoCards, numberToAddTwoCards, useGroups, addhours, deviceTimeZone, aHoraVoranoAdicionarSummer, TimeAndAccessMovementDefinedInDevice, ExclusiveTaskDevice, 0, false);
                        driver.Enable = ab;
                    }
                    else if (tp == AppIdentifiers.idDevicesTypeT58)
                    {
                        driver = SuportedDevices.FKT58TConnector(id, nm, localion, psw,
                            ip, prt, ab, no, isTimeDevice, isAccessDevice, deleteMovimentsAfterImport, isIntegrated, needCardConversion, needSentTwoCards, numberToAddTwoCards, useGroups, addhours, deviceTimeZone, aHoraVoranoAdicionarSummer, TimeAndAccessMovementDefinedInDevice, ExclusiveTaskDevice, 0, false);
                        driver.Enable = ab;
                    }
                    else if (tp == AppIdentifiers.idDevicesTypeZKiFace)
                    {
                        driver = SuportedDevices.ZKiFaceConnector(id, nm, localion, psw,
                            ip, prt, ab, no, isTimeDevice, isAccessDevice, isAdms, null, SerialNumber, deleteMovimentsAfterImport, isIntegrated, needCardConversion, needSentTwoCards, numberToAddTwoCards, useGroups, addhours, deviceTimeZone, aHoraVoranoAdicionarSummer, TimeAndAccessMovementDefinedInDevice, ExclusiveTaskDevice, 0, false);
                        driver.Enable = ab;
                    }
                    else if (tp == AppIdentifiers.idDevicesTypeSupremaBioEntry)
                    {
                        // Passes literal true in the two positions where the other connectors of
                        // this family pass isTimeDevice and isAccessDevice, so the record's own
                        // values for those flags do not reach this driver; this branch also does
                        // not take part in the InitSDK call.
                        driver = SuportedDevices.SupremaBioEntryConnector(id, nm, localion, Convert.ToUInt32(SerialNumber), ip, prt, timerInterval, supremaMode, new SupremaServer.SupremaServer(), true, true,
                            deleteMovimentsAfterImport, isIntegrated, needCardConversion, needSentTwoCards, numberToAddTwoCards, useGroups, addhours, deviceTimeZone, aHoraVoranoAdicionarSummer, TimeAndAccessMovementDefinedInDevice, ExclusiveTaskDevice, 0, false);
                        driver.Enable = ab;
                    }
                    else if (tp == AppIdentifiers.idDevicesTypeSupremaXPass)
                    {
                        driver = SuportedDevices.SupremaXpassConnector(id, nm, localion, Convert.ToUInt32(SerialNumber), ip, prt, timerInterval, supremaMode, new SupremaServer.SupremaServer(),
                            isTimeDevice, isAccessDevice, deleteMovimentsAfterImport, isIntegrated, needCardConversion, needSentTwoCards, numberToAddTwoCards, useGroups, addhours, deviceTimeZone, aHoraVoranoAdicionarSummer, TimeAndAccessMovementDefinedInDevice, ExclusiveTaskDevice, 0, false);
                        driver.Enable = ab;
                        if (!isUsed)
                        {
                            driver.InitSDK();
                            isUsed = true;
                        }
                    }
                    else if (tp == AppIdentifiers.idDevicesTypeZKUSBv10)
                    {
                        driver = SuportedDevices.ZkUSB_v10_Connector(id, nm, localion, psw,
                            ip, prt, ab, no, isTimeDevice, isAccessDevice, deleteMovimentsAfterImport, isIntegrated, needCardConversion, needSentTwoCards, numberToAddTwoCards, useGroups, addhours, deviceTimeZone, aHoraVoranoAdicionarSummer, TimeAndAccessMovementDefinedInDevice, ExclusiveTaskDevice, 0, false);
                        driver.Enable = ab;
                    }
                    else if (tp == AppIdentifiers.idDevicesTypeMobile)
                    {
                        driver = SuportedDevices.MobileConnector(id, nm, localion, ip, Code,
                            isTimeDevice, isAccessDevice, deleteMovimentsAfterImport, isIntegrated, needCardConversion, needSentTwoCards, numberToAddTwoCards, useGroups, addhours, deviceTimeZone, aHoraVoranoAdicionarSummer, TimeAndAccessMovementDefinedInDevice, ExclusiveTaskDevice, 0, false);
                        driver.Enable = ab;
                    }
                    else if (tp == AppIdentifiers.idDevicesTypeSupremaBioEntryW)
                    {
                        // Same factory as the earlier branch that passes literal true values, but
                        // here with the record's own time and access flags, and this branch joins
                        // the one-time InitSDK call.
                        driver = SuportedDevices.SupremaBioEntryConnector(id, nm, localion, Convert.ToUInt32(SerialNumber), ip, prt, timerInterval, supremaMode, new SupremaServer.SupremaServer(),
                            isTimeDevice, isAccessDevice, deleteMovimentsAfterImport, isIntegrated, needCardConversion, needSentTwoCards, numberToAddTwoCards, useGroups, addhours, deviceTimeZone, aHoraVoranoAdicionarSummer, TimeAndAccessMovementDefinedInDevice, ExclusiveTaskDevice, 0, false);
                        driver.Enable = ab;
                        if (!isUsed)
                        {
                            driver.InitSDK();
                            isUsed = true;
                        }
                    }
                    else if (tp == AppIdentifiers.idDevicesTypeSupremaXPassSlim)
                    {
                        // Same factory call as an earlier branch under a different type constant,
                        // so both type constants get their drivers built the same way.
                        driver = SuportedDevices.SupremaXpassConnector(id, nm, localion, Convert.ToUInt32(SerialNumber), ip, prt, timerInterval, supremaMode, new SupremaServer.SupremaServer(),
                            isTimeDevice, isAccessDevice, deleteMovimentsAfterImport, isIntegrated, needCardConversion, needSentTwoCards, numberToAddTwoCards, useGroups, addhours, deviceTimeZone, aHoraVoranoAdicionarSummer, TimeAndAccessMovementDefinedInDevice, ExclusiveTaskDevice, 0, false);
                        driver.Enable = ab;
                        if (!isUsed)
                        {
                            driver.InitSDK();
                            isUsed = true;
                        }
                    }
                    else if (tp == AppIdentifiers.idDevicesTypeSupremaBiostation2)
                    {
                        driver = SuportedDevices.SupremaBiostation2Connector(id, nm, localion, Convert.ToUInt32(SerialNumber), ip, prt, timerInterval, supremaMode, new SupremaServer.SupremaServer(),
                            isTimeDevice, isAccessDevice, deleteMovimentsAfterImport, isIntegrated, needCardConversion, needSentTwoCards, numberToAddTwoCards, useGroups, addhours, deviceTimeZone, aHoraVoranoAdicionarSummer, TimeAndAccessMovementDefinedInDevice, ExclusiveTaskDevice, 0, false);
                        driver.Enable = ab;
                        if (!isUsed)
                        {
                            driver.InitSDK();
                            isUsed = true;
                        }
                    }
                    else if (tp == AppIdentifiers.idDevicesTypeZKInbio)
                    {
                        // This factory receives extra literal arguments (an empty string, false,
                        // null and 0) in positions the record fields do not fill, and it is not
                        // given the serial number.
                        driver = SuportedDevices.ZKInBioConnector(id, nm, localion, psw,
                            ip, prt, ab, no, "", false, isTimeDevice, isAccessDevice, isAdms, null, deleteMovimentsAfterImport, 
                            0, isIntegrated, needCardConversion, needSentTwoCards, numberToAddTwoCards, useGroups, addhours, deviceTimeZone, aHoraVoranoAdicionarSummer, TimeAndAccessMovementDefinedInDevice, ExclusiveTaskDevice, 0, false);
                        driver.Enable = ab;
                    }
                    else if (tp == AppIdentifiers.idDevicesTypeKMTronic)
                    {
                        // Login and password come from the record's communication credentials
                        // rather than the numeric password used by other branches.
                        driver = SuportedDevices.KMTronicConector(id, nm, localion, ip, prt,
                            ab, login, password, isTimeDevice, isAccessDevice, deleteMovimentsAfterImport, isIntegrated, needCardConversion, needSentTwoCards, numberToAddTwoCards, useGroups, addhours, deviceTimeZone, aHoraVoranoAdicionarSummer, TimeAndAccessMovementDefinedInDevice, ExclusiveTaskDevice, 0, false);
                        driver.Enable = ab;
                    }
                    else if (tp == AppIdentifiers.idDevicesTypeShelly)
                    {
                        driver = SuportedDevices.ShellyConector(id, nm, localion, ip, prt,
                            ab, login, password, isTimeDevice, isAccessDevice, deleteMovimentsAfterImport, isIntegrated, needCardConversion, needSentTwoCards, numberToAddTwoCards, useGroups, addhours, deviceTimeZone, aHoraVoranoAdicionarSummer, TimeAndAccessMovementDefinedInDevice, ExclusiveTaskDevice, 0, false);
                        driver.Enable = ab;
                    }
                    else if (tp == AppIdentifiers.idDevicesTypeSuprema2)
                    {
                        // Passes an extra false right after the server instance, an argument the
                        // other connectors of this family do not take.
                        driver = SuportedDevices.SupremaFirmware2Connector(id, nm, localion, Convert.ToUInt32(SerialNumber), ip, prt, timerInterval, supremaMode, new SupremaServer.SupremaServer(), false,
                            isTimeDevice, isAccessDevice, deleteMovimentsAfterImport, isIntegrated, needCardConversion, needSentTwoCards, numberToAddTwoCards, useGroups, addhours, deviceTimeZone, aHoraVoranoAdicionarSummer, TimeAndAccessMovementDefinedInDevice, ExclusiveTaskDevice, 0, false);
                        driver.Enable = ab;
                        if (!isUsed)
                        {
                            driver.InitSDK();
                            isUsed = true;
                        }
                    }
                    else if (tp == AppIdentifiers.idDevicesTypeZkUniversal)
                    {
                        driver = SuportedDevices.ZkUniversalConnector(id, nm, localion, psw,
                            ip, prt, ab, no, isTimeDevice, isAccessDevice, isAdms, null, SerialNumber, deleteMovimentsAfterImport, isIntegrated, needCardConversion, needSentTwoCards, numberToAddTwoCards, useGroups, addhours, deviceTimeZone, aHoraVoranoAdicionarSummer, TimeAndAccessMovementDefinedInDevice, ExclusiveTaskDevice, 0, false);
                        driver.Enable = ab;
                    }
                    else if (tp == AppIdentifiers.idDevicesTypeSupremaFacestation)
                    {
                        driver = SuportedDevices.SupremaFaceStationConnector(id, nm, localion, Convert.ToUInt32(SerialNumber), ip, prt, timerInterval, supremaMode, new SupremaServer.SupremaServer(),
                            isTimeDevice, isAccessDevice, deleteMovimentsAfterImport, isIntegrated, needCardConversion, needSentTwoCards, numberToAddTwoCards, useGroups, addhours, deviceTimeZone, aHoraVoranoAdicionarSummer, TimeAndAccessMovementDefinedInDevice, ExclusiveTaskDevice, 0, false);
                        driver.Enable = ab;
                        if (!isUsed)
                        {
                            driver.InitSDK();
                            isUsed = true;
                        }
                    }
                    else if (tp == AppIdentifiers.idDevicesType || tp == AppIdentifiers.idDevicesTypeZKC3 || tp == AppIdentifiers.idDevicesTypeRaspberry || tp == AppIdentifiers.idDevicesTypeNG)
                    {
                        //Not for this service
                    }
                    else if (tp == AppIdentifiers.idDevicesTypeTimmyteco || 
                            tp == AppIdentifiers.idDevicesTypeHikvision ||
                            tp == AppIdentifiers.idDevicesTypeDahua ||
                            tp == AppIdentifiers.idDevicesTypeUniView ||
                            tp == AppIdentifiers.idDevicesTypeSafire)
                    {
                        //Monitor devices are push-only, so no driver is registered
                        AppLog.Log.Info((this.UseCloud ? ClientId : "") + " Parameters LoadDevices -> Monitor PUSH-only device, skipped. deviceType : " + tp);
                    }
                    else
                    {
                        // An unrecognised type Guid is logged as a warning and leaves driver null,
                        // whereas the type groups just above are skipped either silently or with
                        // an Info line.
                        AppLog.Log.Warn((this.UseCloud ? ClientId : "") + " Parameters LoadDevices -> Unable to identify device type! deviceType : " + tp);
                    }

                    // Only a constructed driver is listed; a type that matched no factory, or
                    // matched one of the skipped groups, leaves driver null and adds nothing.
                    if (driver != null)
                    {
                        Logic.Parameters.AllDevices.Add(driver);
                    }
                }
                catch (Exception ex)
                {
                    // Catches any failure while reading the record or building its driver,
                    // including serial-number conversion errors; the record is dropped for this
                    // load and the loop continues, so one bad row cannot empty the device list.
                    AppLog.Log.Error((this.UseCloud ? ClientId : "") + " DEVICE - ERROR on parameters! ", ex);
                    continue;
                }
            }
        }

        /// <summary>
        /// Reads MaxConcurrentRecalcTasks from App.config and builds the gate that caps how many
        /// recalc cloud services run at once; the value is trimmed and must parse to a positive
        /// integer, so " 8 " gives 8, while "0", "-3", "abc", whitespace or a missing key keep the
        /// default of 20.
        /// </summary>
        private static RecalcConcurrencyGate CreateRecalcGate()
        {
            const int defaultMax = 20;
            int max = defaultMax;
            try
            {
                string s = ConfigurationManager.AppSettings["MaxConcurrentRecalcTasks"];
                if (!string.IsNullOrWhiteSpace(s) && int.TryParse(s.Trim(), out int parsed) && parsed > 0)
                {
                    max = parsed;
                }
            }
            catch (Exception ex)
            {
                // A failure reading the configuration is logged and does not stop the gate from
                // being built with the default.
                AppLog.Log.Error("Error reading MaxConcurrentRecalcTasks from App.config.", ex);
            }

            return new RecalcConcurrencyGate(max);
        }

        /// <summary>
        /// Starts at most one background seeding run for the demo portal: it returns early when
        /// parameters are not loaded, when PortalUseDemo is off, when a run is already in progress,
        /// or when the seeder's stored window date already equals today, and otherwise hands the
        /// work to a background thread with its own Logic instance.
        /// </summary>
        private void StartPortalDemoSeedIfNeeded()
        {
            try
            {
                // The null-conditional chain covers a missing Logic, Parameters or ParametersDto,
                // so a call before parameters are loaded just returns.
                if (this.Logic?.Parameters?.ParametersDto == null)
                {
                    return;
                }

                if (!this.Logic.Parameters.ParametersDto.PortalUseDemo)
                {
                    return;
                }

                // Atomically flips _demoSeedRunning from 0 to 1; a nonzero result means another
                // caller or the seed thread already holds the flag, so this call leaves without
                // starting a second run. Every exit after this point resets the flag: the today
                // check, the thread's finally and the outer catch.
                if (Interlocked.CompareExchange(ref _demoSeedRunning, 1, 0) != 0)
                {
                    return;
                }

                // Today's date as yyyy-MM-dd is compared ordinally with the value the seeder
                // reports; a match means no new run for today, and the flag is released before
                // returning because no thread was started.
                string today = DateTime.Today.ToString("yyyy-MM-dd");
                if (string.Equals(global::track.application.Demo.PortalDemoSeeder.ReadWindowDate(this.Logic), today, StringComparison.Ordinal))
                {
                    Interlocked.Exchange(ref _demoSeedRunning, 0);
                    return;
                }

                // Instance settings are copied into locals before the thread starts, so the seed
                // thread builds its Logic from the values as they were at this moment and does not
                // reread them from the service while it runs.
                string clientId = this.ClientId;
                string connectionString = this.SqlConnectionString;
                bool useCloud = this.UseCloud;
                string pathDirectory = this.PathDirectory;
                string language = this.Language;
                string version = Assembly.GetExecutingAssembly().GetName().Version?.ToString() ?? string.Empty;

                Thread seedThread = new Thread(() =>
                {
                    try
                    {
                        using (AppLog.PushClienteContext(clientId))
                        {
                            // A separate Logic instance, built with checkDatabase set, keeps the
                            // seed's work apart from the Logic used by ProcessService; it loads
                            // its parameters first and only then is handed to the seeder.
                            Logic seedLogic = new Logic(
                                clientId,
                                string.Empty,
                                connectionString,
                                useCloud,
                                pathDirectory,
                                language,
                                version,
                                checkDatabase: true);

                            seedLogic.LoadParameters(string.Empty, false);
                            global::track.application.Demo.PortalDemoSeeder.Ensure(seedLogic, false);
                        }
                    }
                    catch (Exception ex)
                    {
                        AppLog.Log.Error("Portal demo seed failed.", ex);
                    }
                    finally
                    {
                        // The flag is released whether seeding succeeded or threw, so a later tick
                        // can try again.
                        Interlocked.Exchange(ref _demoSeedRunning, 0);
                    }
                });

                // As a background thread it does not keep the process alive when the service
                // stops.
                seedThread.IsBackground = true;
                seedThread.Start();
            }
            catch (Exception ex)
            {
                // Resets the flag when starting fails, so a failed start does not block every
                // later attempt.
                Interlocked.Exchange(ref _demoSeedRunning, 0);
                AppLog.Log.Error("Portal demo seed could not start.", ex);
            }
        }

        /// <summary>
        /// Each call performs one scheduler pass without waiting for the work it starts; the alarm
        /// and service sections each catch and log their own errors, so a failure there does not
        /// prevent the worker-thread handling at the end.
        /// </summary>
        public void ProcessService()
        {
            //se mudou o dia é preciso recarregar
            if (runningDate != DateTime.Now.Date)
            {
                // Parameters are reloaded on the first call after the local date changes;
                // runningDate is updated only after LoadParameters returns, so if it throws the
                // exception leaves this method and the next call tries again.
                LoadParameters();
                runningDate = DateTime.Now.Date;
            }

            // Called on every tick; the method itself returns at once when a seed is running or
            // not needed.
            this.StartPortalDemoSeedIfNeeded();

            //se a thread ainda está a correr nao iniciá-la outra vez
            AppLog.Log.Debug("CheckChanges begin at " + (this.UseCloud ? ClientId : ""));

            try
            {
                // Alarms are checked on every tick while NeedToProcessPlayAlarm is set, because
                // StartAlarm fires only on an exact hour-and-minute match.
                if (NeedToProcessPlayAlarm)
                {
                    ProcessAlarms();
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error((this.UseCloud ? ClientId : "") + " Error processing alarm: " + ex.Message, ex);
            }

            //se têm que ser executadas tarefas mesmo sem ter de correr a thread
            try
            {
                AppLog.Log.Debug((this.UseCloud ? ClientId : "") + " Check services");
                // Each returned row describes one cloud service and its columns are read by name;
                // a missing column makes the row access throw, which lands in the outer catch and
                // ends the loop for this tick.
                DataTable dt = DbMethods.GetServicesToRun();
                //agendar tarefas
                foreach (DataRow serviceRow in dt.Rows)
                {
                    string idCloudService = serviceRow["idCloudService"].ToString();
                    // A service whose id is already in RunningServices is skipped, so it is not
                    // started a second time while its earlier thread is still registered.
                    if (RunningServices.Contains(idCloudService))
                    {
                        continue;
                    }
                    // A row with no nextRun is only scheduled: the next run date is computed from
                    // the row's repeat settings and saved, and the loop continues without
                    // executing the service in this pass.
                    if (String.IsNullOrEmpty(serviceRow["nextRun"].ToString()))
                    {
                        CloudServiceDto cloudServiceDto = Logic.CrudService.Get<CloudServiceDto>(Guid.Parse(idCloudService));
                        if (cloudServiceDto != null)
                        {
                            cloudServiceDto.NextRun = DomainLogicHelper.GetNextRunDate(
                                Conversions.GetBoolFromString(serviceRow["repeat"].ToString(), true),
                                Convert.ToDateTime(serviceRow["date"]), serviceRow["daysToRepeat"].ToString(),
                                serviceRow["time"].ToString(), Conversions.GetBoolFromString(serviceRow["repeatTime"].ToString(), true),
                                serviceRow["timeToRepeat"].ToString(), serviceRow["repeatDuration"].ToString(),
                                Conversions.GetBool(serviceRow["oneTimePerMonth"], false), Conversions.GetInt(serviceRow["dayOfMonth"], 1));
                            Logic.CrudService.Update(cloudServiceDto);
                        }
                        continue;
                    }

                    bool enteredRecalcSlot = false;
                    // Only rows whose idCloudServiceType parses as a Guid and is classed as recalc
                    // by RecalcConcurrencyGate take a slot; any other service, including one with
                    // an unparsable type, starts without the gate.
                    if (Guid.TryParse(Convert.ToString(serviceRow["idCloudServiceType"]), out Guid cloudTipo)
                        && RecalcConcurrencyGate.IsRecalcCloudService(cloudTipo))
                    {
                        // When TryEnter refuses, the row is skipped for this pass with an Info log
                        // showing Active and MaxConcurrent, rather than blocking the loop until a
                        // slot frees up.
                        if (!RecalcGate.TryEnter())
                        {
                            AppLog.Log.Info($"{(this.UseCloud ? ClientId : "")} Deferring recalc '{serviceRow["name"]}' ({RecalcGate.Active}/{RecalcGate.MaxConcurrent} running).");
                            continue;
                        }

                        // From here the slot must be released exactly once: by the worker's
                        // finally after it ends, or by the catch below if the thread never starts.
                        enteredRecalcSlot = true;
                    }

                    // Copied into a local so the worker thread tags its log context with the
                    // client id as it was when the thread was created.
                    string threadClientId = this.ClientId;
                    try
                    {
                        // This local workerThread hides the field of the same name, so per-service
                        // threads are not stored in the field and are not reached by the timeout
                        // and abort handling at the end of this method.
                        Thread workerThread = new Thread(() =>
                        {
                            try
                            {
                                using (AppLog.PushClienteContext(threadClientId))
                                {
                                    // The id is added from inside the new thread rather than
                                    // before Start, and the finally removes it whether the task
                                    // completed or threw.
                                    RunningServices.Add(idCloudService);//adicionar à lista a correr 

                                    // LastRun is stamped before the task runs, so it records the
                                    // start time even if ExecuteServiceTask later throws.
                                    CloudServiceDto startCloudDto = Logic.CrudService.Get<CloudServiceDto>(Guid.Parse(idCloudService));
                                    if (startCloudDto != null)
                                    {
                                        startCloudDto.LastRun = DateTime.Now;
                                        Logic.CrudService.Update(startCloudDto);
                                    }

                                    this.ExecuteServiceTask(serviceRow);

                                    // NextRun is recomputed after the task returns, from the row
                                    // values read at scheduling time rather than reloaded ones; if
                                    // ExecuteServiceTask throws, the catch skips this update.
                                    CloudServiceDto endCloudDto = Logic.CrudService.Get<CloudServiceDto>(Guid.Parse(idCloudService));
                                    if (endCloudDto != null)
                                    {
                                        endCloudDto.NextRun = DomainLogicHelper.GetNextRunDate(
                                            Conversions.GetBoolFromString(serviceRow["repeat"].ToString(), true),
                                            Convert.ToDateTime(serviceRow["date"]), serviceRow["daysToRepeat"].ToString(),
                                            serviceRow["time"].ToString(), Conversions.GetBoolFromString(serviceRow["repeatTime"].ToString(), true),
                                            serviceRow["timeToRepeat"].ToString(), serviceRow["repeatDuration"].ToString(),
                                            Conversions.GetBool(serviceRow["oneTimePerMonth"], false), Conversions.GetInt(serviceRow["dayOfMonth"], 1));
                                        Logic.CrudService.Update(endCloudDto);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // The task's exception is logged, with the client id only in cloud
                                // mode, and is not rethrown out of the thread.
                                AppLog.Log.Error((this.UseCloud ? threadClientId : "") + " Error running scheduled task: " + ex.Message, ex);
                            }
                            finally
                            {
                                RunningServices.Remove(idCloudService);//remover da lista porque já terminou
                                if (enteredRecalcSlot)
                                {
                                    RecalcGate.Exit();
                                }
                            }
                        });

                        workerThread.IsBackground = true;

                        workerThread.Start();
                    }
                    catch (Exception ex)
                    {
                        // Releases the slot when creating or starting the thread fails, because no
                        // worker finally will run for a thread that never started.
                        if (enteredRecalcSlot)
                        {
                            RecalcGate.Exit();
                        }
                        AppLog.Log.Error((this.UseCloud ? ClientId : "") + " Error starting scheduled task thread: " + ex.Message, ex);
                    }
                }
            }
            catch (Exception e)
            {
                AppLog.Log.Error((this.UseCloud ? ClientId : "") + " Error processing if task need to run: " + e.Message, e);
            }

            // ExecuteTasks sets m_shutdownEvent when its pass ends, so polling it with a zero
            // timeout tells without blocking whether the previous pass is still running; a null
            // event means no pass has been started yet.
            if (m_shutdownEvent != null && !m_shutdownEvent.WaitOne(TimeSpan.Zero, true))
            {
                //Se já passou muito tempo desde setar a thread kill a thread
                if (threadStarted.Year > 2010 && TimeToKillThread > 0 && threadStarted.AddMinutes(TimeToKillThread) < DateTime.Now)
                {
                    // The timeout applies only once threadStarted has been set (a default DateTime
                    // has year 1 and fails the Year check) and TimeToKillThread is positive.
                    // Example: with TimeToKillThread 30 and a pass started at 10:00, a call at
                    // 10:31 finds 10:30 earlier than now and forces termination.
                    AppLog.Log.Debug((this.UseCloud ? ClientId : "") + " the thread has been running for a long time, forcing thread to terminate");
                    // Setting the event marks the pass as finished even if the thread is still
                    // running, so the next call starts a new pass; Join waits at most one second,
                    // and Abort is attempted only when ForceAbort is set.
                    m_shutdownEvent.Set();
                    workerThread.Join(1000);
                    if (ForceAbort)
                    {
                        workerThread.Abort();
                    }
                }
                else
                {
                    // Otherwise this tick leaves the running pass alone and starts nothing.
                    AppLog.Log.Info((this.UseCloud ? ClientId : "") + " Another thread is running, not check if are task to execute");
                }
            }
            else
            {
                // A new unsignaled event is created before the thread starts, so ExecuteTasks can
                // set it at its end and a later call sees that pass as done.
                m_shutdownEvent = new ManualResetEvent(false);
                string threadClientId = this.ClientId;
                workerThread = new Thread(() =>
                {
                    using (AppLog.PushClienteContext(threadClientId))
                    {
                        ExecuteTasks();
                    }
                });

                workerThread.IsBackground = true;

                workerThread.Start();
                // Recorded after Start; the timeout check above measures elapsed minutes from this
                // value.
                threadStarted = DateTime.Now;
            }
        }

        //procura info na DB e executa as tarefas
        private void ExecuteTasks()
        {
            //criar ficheiros no modo fabricacao
            CheckFolderSAP();

            //Levantar Alertas
            CheckAlerts();

            //Enviar Emails
            CheckEmails();

            //Enviar Sms
            CheckSMS();

            //Processar colaboradores marcados pa eliminar
            CheckEmployeesDeleted();

            //Processar movimentos nao tratados
            this.CheckNotTratedMovements();

            //Gerar excel
            CheckRensanexExcel();

            //Marcações automáticas
            CheckAutomaticInsOuts();

            //SapWs
            this.CheckSapWS();

            //processar movimentos de tarefas não tratados
            this.CheckNotTratedTaskMovements();

            //aprovacào 
            this.CheckAutomaticalyAppovedTaskMovements();

            //importacao Eticadata
            this.CheckImportEticadata();

            // exportacao ocorrencias para SGM - webservice
            CheckExportTaksSGM();

            //Check if there are new performance survey assignments to send via e-mail
            CheckPerformanceSurveyAssignments();

            // The checks above run one after another on this single worker thread in a fixed
            // order; setting m_shutdownEvent afterwards is what lets ProcessService start the next
            // pass instead of reporting a running thread.
            m_shutdownEvent.Set();

            AppLog.Log.Debug((this.UseCloud ? ClientId : "") + " End running thread: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        }

        /// <summary>
        /// Verifica se existem contas de cloud
        /// </summary>
        /// <param name="clients"></param>
        /// <returns></returns>
        public static bool CheckCloud(out List<string> clients)
        {
            // Same as the two-output overload, discarding the cloud connection string.
            return CheckCloud(out clients, out _);
        }

        public static bool CheckCloud(out List<string> clients, out string cloudConnectionString)
        {
            // Outputs start empty and isCloud false, so a missing settings file returns false with
            // an empty client list and connection string.
            clients = new List<string>();
            cloudConnectionString = string.Empty;
            bool isCloud = false;
            try
            {
                //vai buscar o diretorio corrente onde esta o ficheiro de settings
                string pathDirectory = System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                string cloudConnect = "";

                // AppSettings.txt is looked up in the entry assembly's directory; without it
                // isCloud stays false and no accounts are read.
                if (File.Exists(pathDirectory + "\\AppSettings.txt"))
                {
                    string encodedText = File.ReadAllText(pathDirectory + "\\AppSettings.txt");
                    // The file content is passed to Globals.Decode with the directory and split on
                    // '|'; the third field becomes the cloud connection string and the fourth the
                    // cloud flag. With three fields or fewer the flag stays false, and a fourth
                    // field that is not a boolean string throws FormatException, which the catch
                    // turns into false.
                    string[] ssParams = global::track.application.Logic.Globals.Decode(encodedText, pathDirectory).Split('|');

                    cloudConnect = ssParams.Length > 2 ? ssParams[2] : "";
                    isCloud = ssParams.Length > 3 ? Convert.ToBoolean(ssParams[3]) : false;
                }

                if (isCloud)
                {
                    cloudConnectionString = cloudConnect;
                    // GetAccounts logs its own query errors and returns an empty table, so a
                    // failed account query still leaves this method returning true with no
                    // clients.
                    DataTable clientes = GetAccounts(cloudConnect);

                    for (int i = 0; i < clientes.Rows.Count; i++)
                    {
                        // Each client entry is the account id and its ModuleService joined by '|'.
                        clients.Add(clientes.Rows[i]["Account_id"].ToString() + "|" + clientes.Rows[i]["ModuleService"].ToString());
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, including one from the client loop, forces false, although
                // cloudConnectionString and any entries already added to clients are left as they
                // were.
                isCloud = false;
                AppLog.Log.Error("", e);
            }

            return isCloud;
        }

        /// <summary>
        /// Método que retorna todas as contas activas para o cloud
        /// </summary>
        /// <param name="connectionString">connection String</param>
        /// <returns></returns>
        public static DataTable GetAccounts(string connectionString)
        {
            // Starts as an empty table with no columns; it is returned unchanged when the
            // connection string is empty, the query fails, or no account matches.
            DataTable dt = new DataTable();

            //buscar contas activas
            string query = "select * from Accounts where state > 0 AND AccountType_id = 'TIMETRACK_CLOUD' AND ExpirationDate >= '{0}' ";
            // The cutoff is today's date at midnight, so an account whose ExpirationDate falls at
            // any time today still matches, while one that expired before midnight does not.
            string sql = string.Format(query, DateTime.Now.Date.ToString("yyyy-MM-dd HH:mm:ss"));

            try
            {
                if (connectionString != "")
                {
                    try
                    {
                        DataSet ds;
                        using (SqlConnection conn = new SqlConnection(connectionString))
                        {
                            // The using block disposes the connection once the dataset is filled;
                            // the DataSet keeps its data after the connection is closed.
                            ds = SqlHelper.ExecuteDataset(conn, CommandType.Text, sql);
                        }

                        // Only a non-empty first table replaces dt, so callers get a column-less
                        // table when the query returns no rows.
                        if (ds != null)
                            if (ds.Tables.Count > 0)
                                if (ds.Tables[0].Rows.Count > 0)
                                {
                                    dt = ds.Tables[0];
                                }

                    }
                    catch (Exception e)
                    {
                        // Query errors are logged here and the empty table is returned; the outer
                        // catch only covers failures outside this inner block.
                        AppLog.Log.Error("", e);
                    }

                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("GetAccounts: " + ex.Message, ex);
            }

            return dt;
        }

        /// <summary>
        /// Método que processa os alarmes activos
        /// </summary>
        private void ProcessAlarms()
        {
            try
            {
                // Reads the alarm rows and, for each active one, checks the day rule and then
                // StartAlarm's minute match. The try wraps the whole loop, so an exception on one
                // row, such as a malformed time, ends processing of the remaining rows for this
                // tick.
                var dtALarms = DbMethods.getAllAlarms(false);
                if (dtALarms == null || dtALarms.Rows.Count == 0)
                {
                    return;
                }

                foreach (DataRow dtrow in dtALarms.Rows)
                {
                    // Inactive rows are skipped before any other column is read; a DBNull in
                    // active makes Convert.ToBoolean throw and ends the loop.
                    if (Convert.ToBoolean(dtrow["active"]))
                    {
                        if (ShouldStartAlarm(dtrow))
                        {
                            StartAlarm(dtrow);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error((this.UseCloud ? ClientId : "") + " timerStartAlarm_Tick error", ex);
            }
        }

        /// <summary>
        /// Verifica se um alarme deve ser iniciado baseado nos seus dias de repeticao
        /// </summary>
        private bool ShouldStartAlarm(DataRow row)
        {
            // Decides only whether today qualifies; the time of day is checked later in
            // StartAlarm.
            bool shouldStart = false;
            bool repeat = Convert.ToBoolean(row["repeat"]);

            if (repeat)
            {
                string daysToRepeat = row["daysToRepeat"].ToString();
                // Day numbers run 1 to 7 from Sunday: Sunday (0) gives "1", Wednesday (3) gives
                // "4", Saturday (6) gives "7".
                string currentDay = (((int)DateTime.Now.DayOfWeek)+1).ToString();
                
                // A plain substring test on daysToRepeat: with "2,4,6" a Wednesday ("4") matches
                // and a Tuesday ("3") does not; the separator does not matter because every day
                // number is a single digit.
                if (daysToRepeat.Contains(currentDay))
                {
                    shouldStart = true;
                }
            }
            else
            {
                // A one-time alarm qualifies on its calendar date only; the time part of the
                // stored date is ignored.
                DateTime alarmDate = Convert.ToDateTime(row["date"]);
                DateTime currentDate = DateTime.Now;
                if (alarmDate.Date == currentDate.Date)
                {
                    shouldStart = true;
                }
            }

            return shouldStart;
        }

        /// <summary>
        /// Inicia um alarme para os dispositivos configurados
        /// </summary>
        private void StartAlarm(DataRow row)
        {
            // Hours and minutes come from the first two ':'-separated parts and seconds are fixed
            // at 0, so "07:30:45" plays at 07:30; a value with no ':' throws
            // IndexOutOfRangeException, which ProcessAlarms catches.
            string alarmTime = row["time"].ToString();
            // Falls back to 10 seconds when secondsToPlay cannot be converted.
            int delaySeconds = GetDelay(row);
            int relayNumber = Convert.ToInt32(row["relay"]);
            bool allDevices = Convert.ToBoolean(row["allDevices"]);
            // Lowercased so the id match below ignores case.
            string deviceIds = row["devicesIds"].ToString().ToLower();

            DateTime currentDateTime = DateTime.Now;
            string[] timeParts = alarmTime.Split(':');
            DateTime playAlarmTime = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, Convert.ToInt32(timeParts[0]), Convert.ToInt32(timeParts[1]), 0);

            // Fires only when the current hour and minute equal the alarm's, so the alarm plays
            // only if a tick lands inside that minute, and every tick inside that minute plays it
            // again.
            if (playAlarmTime.Hour == currentDateTime.Hour && playAlarmTime.Minute == currentDateTime.Minute)
            {
                //Carrega os dispositivos
                LoadDevices();

                // Devices were reloaded just before this, so AllDevices reflects the current
                // device records and InitSDK may run again for this firing.
                AppLog.Log.Debug((this.UseCloud ? ClientId : "") + " Play Alarm at " + (this.UseCloud ? ClientId : "") + ": " + playAlarmTime.ToString("HH:mm:ss"));

                foreach (DeviceConnection dev in Logic.Parameters.AllDevices)
                {
                    // With allDevices set every loaded driver plays; otherwise the driver's
                    // lowercased id must appear as a substring of devicesIds, which was lowercased
                    // above.
                    if (allDevices || deviceIds.Contains(dev.IdDevice.ToLower()))
                    {
                        PlayAlarmOnDevice(dev, delaySeconds, relayNumber);
                    }
                }
            }
        }

        /// <summary>
        /// Obtém o delay configurado para o alarme
        /// </summary>
        private int GetDelay(DataRow row)
        {
            try
            {
                // A DBNull or non-numeric secondsToPlay makes Convert throw and the catch returns
                // 10; for example DBNull raises InvalidCastException and gives 10, while "15"
                // gives 15.
                return Convert.ToInt32(row["secondsToPlay"]);
            }
            catch
            {
                return 10;
            }
        }

    }
}

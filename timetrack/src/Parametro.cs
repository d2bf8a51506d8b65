/*
 * Holds the application's shared state in two static properties: appParameters, which the
 * constructor makes, and appLogic, which LoadParameters builds from those parameters and ClientID.
 * The expected order is to construct an instance, set ClientID, call LoadParameters, then call
 * LoadParametro and LoadDevices, which use appLogic without checking it for null. LoadDevices
 * reads the device rows through the logic's CrudService and turns them into connection objects
 * through two factory tables keyed by device-type Guid. GetDevice then finds one of those
 * connections by id. The remaining static helpers convert values and show message boxes.
 */
using DataLayer;
using DevExpress.XtraEditors;
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using track.composition;
using track.domain.Entities;

namespace time.track
{
    public class Parametro
    {
        /// <summary>
        /// Main form reference, set only through SetMainReference.
        /// </summary>
        private FormMain fMain;
        /// <summary>
        /// Read by LoadParameters, so it must be set before that call; a null value is passed on as
        /// an empty string.
        /// </summary>
        public string ClientID;
        /// <summary>
        /// Shared by every instance. It stays null until LoadParameters succeeds, and it is set
        /// back to null if that call fails; GetDevice is the only reader here that tolerates null.
        /// </summary>
        public static AppLogic appLogic
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// Static, so it is replaced each time any Parametro is constructed.
        /// </summary>
        public static time.track.Core.AppParameters appParameters
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Parametro()
        {
            // Because the property is static, a second instance throws away whatever was set on
            // the parameters of the first.
            appParameters = new time.track.Core.AppParameters();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadParameters()
        {
            // A failure leaves appLogic null, which Main checks before going on.
            try
            {
                // PicturesLocattion, ClientID and Language fall back to empty strings when null,
                // while SqlConnectionString and PathToExe are passed as they are. Language goes to
                // AppLogic here; the UI culture comes from the separate AppLanguage property.
                appLogic = new AppLogic(ClientID ?? "", appParameters.PicturesLocattion ?? "", appParameters.SqlConnectionString, appParameters.UseCloud, appParameters.PathToExe, appParameters.Language ?? "");
            }
            catch (Exception ex)
            {
                global::track.infrastructure.logging.AppLog.Log.Error("LoadParameters", ex);
                // This also clears a logic object built by an earlier successful call, so a failed
                // reload never leaves the old instance in place.
                appLogic = null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InitializeLanguageResource()
        {
            // A null or empty AppLanguage leaves the thread's UI culture unchanged.
            if (!string.IsNullOrEmpty(appParameters.AppLanguage))
            {
                // This affects only the calling thread, so only resources looked up on it
                // afterwards. An unknown culture name makes CultureInfo throw, and nothing here
                // catches it.
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(appParameters.AppLanguage);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetMainReference(FormMain fMainRef)
        {
            fMain = fMainRef;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool LoadParametro()
        {
            try
            {
                // This needs a successful LoadParameters first; if appLogic is null, the
                // NullReferenceException lands in the catch below.
                appLogic.Logic.LoadParameters(appParameters.PicturesLocattion ?? "");
                return true;
            }
            catch (Exception ex)
            {
                global::track.infrastructure.logging.AppLog.Log.Error("LoadParametro", ex);
                // Any exception, including a missing appLogic, is reported as false after it is
                // logged.
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LoadEmployees()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckValue(string value)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadDevices(bool loader, bool initSDKs)
        {
            // The terminals of the database as connections (Logic.Parameters.AllDevices), made as the
            // service makes them; the list is replaced on every call. The ZK-family and Suprema terminals
            // are made here (the Suprema SDK initialised once, on the first); a device of another type is
            // left out of the list.
            var allDevices = new System.Collections.ArrayList();
            // Limits InitSDK to one call for each LoadDevices run, no matter how many Suprema rows
            // there are.
            bool supremaInitialised = false;
            foreach (DeviceDto device in appLogic.Logic.CrudService.GetAll<DeviceDto>())
            {
                // Soft-deleted rows and the row whose id equals AppIdentifiers.idDevices are never
                // turned into connections.
                if (device.DeletedAt != null || device.IdDevices == global::track.domain.AppIdentifiers.idDevices)
                {
                    continue;
                }
                DeviceConnections.DeviceConnection driver;
                // The type Guid is looked up in ZkFamily first and in SupremaFamily only when it
                // is not found there.
                if (ZkFamily.TryGetValue(device.Type, out ZkFactory factory))
                {
                    // The context argument is null, and the two trailing arguments are fixed at 0
                    // and false.
                    driver = factory(device.IdDevices.ToString(), device.Name, device.Location, device.Password,
                        device.IpAddress, device.Port, device.Enable, device.Number, device.IsTimeDevice, device.IsAccessDevice, device.IsAdms, null, device.SerialNumber,
                        device.DeleteMovimentsAfterImport, device.IsIntegrated, device.NeedCardConversion, device.NeedSentTwoCards, device.NumberToAddTwoCards, device.UseGroups,
                        device.AddHoursInDaylightSavings, device.DeviceTimeZone, device.ValueAddInSummerTime, device.TimeAndAccessMovementDefinedInDevice, device.ExclusiveTaskDevice, 0, false);
                }
                else if (SupremaFamily.TryGetValue(device.Type, out SupremaFactory supremaFactory))
                {
                    // Convert.ToUInt32 throws on a serial number that is non-numeric or out of
                    // range. That exception is not caught, so it ends the whole call before
                    // AllDevices is assigned and the previous list stays. Each driver gets its own
                    // new SupremaServer.
                    driver = supremaFactory(device.IdDevices.ToString(), device.Name, device.Location, Convert.ToUInt32(device.SerialNumber), device.IpAddress, device.Port,
                        device.TimerInterval, device.SupremaMode, new SupremaServer.SupremaServer(), device.IsTimeDevice, device.IsAccessDevice,
                        device.DeleteMovimentsAfterImport, device.IsIntegrated, device.NeedCardConversion, device.NeedSentTwoCards, device.NumberToAddTwoCards, device.UseGroups,
                        device.AddHoursInDaylightSavings, device.DeviceTimeZone, device.ValueAddInSummerTime, device.TimeAndAccessMovementDefinedInDevice, device.ExclusiveTaskDevice, 0, false);
                    if (initSDKs && !supremaInitialised)
                    {
                        // Example: with three Suprema rows and initSDKs true, only the first
                        // driver made calls InitSDK; with initSDKs false, none does.
                        driver.InitSDK();
                        supremaInitialised = true;
                    }
                }
                else
                {
                    continue;
                }
                // The Suprema factory takes no enable argument, so this line gives both kinds of
                // driver the database flag.
                driver.Enable = device.Enable;
                allDevices.Add(driver);
            }
            // The list is assigned only after every row has been handled, so readers never see a
            // half-built list.
            appLogic.Logic.Parameters.AllDevices = allDevices;
        }

        /// <summary>
        /// The parameter order must match the connector methods listed in ZkFamily, because they
        /// are bound to this delegate as method groups.
        /// </summary>
        private delegate DeviceConnections.DeviceConnection ZkFactory(string id, string name, string location, int password, string ip, int port, bool enable, int number,
            bool isTimeDevice, bool isAccessDevice, bool isAdms, object context, string serialNumber, bool deleteMovimentsAfterImport, bool isIntegrated, bool needCardConversion,
            bool needSentTwoCards, int numberToAddTwoCards, bool useGroups, int addHoursInDaylightSavings, int deviceTimeZone, int valueAddInSummerTime,
            bool timeAndAccessMovementDefinedInDevice, bool exclusiveTaskDevice, int reserved, bool reservedFlag);

        /// <summary>
        /// Same as ZkFactory for the Suprema connectors, except that it takes a numeric serial, the
        /// timer and mode values and a server object, and it has no password or enable flag.
        /// </summary>
        private delegate DeviceConnections.DeviceConnection SupremaFactory(string id, string name, string location, uint serialNumber, string ip, int port, int timerInterval,
            int supremaMode, SupremaServer.SupremaServer server, bool isTimeDevice, bool isAccessDevice, bool deleteMovimentsAfterImport, bool isIntegrated, bool needCardConversion,
            bool needSentTwoCards, int numberToAddTwoCards, bool useGroups, int addHoursInDaylightSavings, int deviceTimeZone, int valueAddInSummerTime,
            bool timeAndAccessMovementDefinedInDevice, bool exclusiveTaskDevice, int reserved, bool reservedFlag);

        /// <summary>The Suprema device types and the connector each is made with (as in the service).</summary>
        private static readonly System.Collections.Generic.Dictionary<Guid, SupremaFactory> SupremaFamily = new System.Collections.Generic.Dictionary<Guid, SupremaFactory>
        {
            { global::track.domain.AppIdentifiers.idDevicesTypeSupremaBiostation, DeviceConnections.SuportedDevices.SupremaConnector },
            { global::track.domain.AppIdentifiers.idDevicesTypeSupremaBiolite, DeviceConnections.SuportedDevices.SupremaBioLiteConnector },
            { global::track.domain.AppIdentifiers.idDevicesTypeSupremaBioEntry, DeviceConnections.SuportedDevices.SupremaBioEntryConnector },
            { global::track.domain.AppIdentifiers.idDevicesTypeSupremaBioEntryW, DeviceConnections.SuportedDevices.SupremaBioEntryConnector },
            { global::track.domain.AppIdentifiers.idDevicesTypeSupremaXPass, DeviceConnections.SuportedDevices.SupremaXpassConnector },
            { global::track.domain.AppIdentifiers.idDevicesTypeSupremaXPassSlim, DeviceConnections.SuportedDevices.SupremaXpassConnector },
            { global::track.domain.AppIdentifiers.idDevicesTypeSupremaBiostation2, DeviceConnections.SuportedDevices.SupremaBiostation2Connector },
            { global::track.domain.AppIdentifiers.idDevicesTypeSupremaFacestation, DeviceConnections.SuportedDevices.SupremaFaceStationConnector },
        };

        /// <summary>The device types of the ZK family and the connector each is made with (as in the service).</summary>
        private static readonly System.Collections.Generic.Dictionary<Guid, ZkFactory> ZkFamily = new System.Collections.Generic.Dictionary<Guid, ZkFactory>
        {
            { global::track.domain.AppIdentifiers.idDevicesTypeZKRFID, DeviceConnections.SuportedDevices.ZkRfidDevice },
            { global::track.domain.AppIdentifiers.idDevicesTypeZKBio, DeviceConnections.SuportedDevices.ZkBioDevice },
            { global::track.domain.AppIdentifiers.idDevicesTypeZKBioRFID, DeviceConnections.SuportedDevices.ZkBioDevice },
            { global::track.domain.AppIdentifiers.idDevicesTypeZKiClock, DeviceConnections.SuportedDevices.ZkIClockDevice },
            { global::track.domain.AppIdentifiers.idDevicesTypeZKiClockWorkCode, DeviceConnections.SuportedDevices.ZkIClockWorkCodeDevice },
            { global::track.domain.AppIdentifiers.idDevicesTypeZKWorkCode, DeviceConnections.SuportedDevices.ZkNewDevice },
            { global::track.domain.AppIdentifiers.idDevicesTypeZKiFace, DeviceConnections.SuportedDevices.ZKiFaceConnector },
            { global::track.domain.AppIdentifiers.idDevicesTypeZkUniversal, DeviceConnections.SuportedDevices.ZkUniversalConnector },
        };

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool HasAlreadySupremaDevLoaded()
        {
            return true;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadUsersFingerPrints(DeviceConnections.DeviceConnection tmp)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int BoolToInt(bool value)
        {
            return value ? 1 : 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DeviceConnections.DeviceConnection GetDevice(string idDevice)
        {
            // This gives null when appLogic or its AllDevices list is missing, and GetDevice then
            // returns null.
            var allDevices = appLogic?.Logic.Parameters.AllDevices;
            // Entries that are not DeviceConnection are skipped, and the first id match wins. Ids
            // come from Guid.ToString, which is lower case, so the case-insensitive compare lets
            // an upper-case Guid string such as "3F2A..." still match.
            return allDevices?.OfType<DeviceConnections.DeviceConnection>().FirstOrDefault(d => string.Equals(d.IdDevice, idDevice, StringComparison.OrdinalIgnoreCase));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int ConvertToInt32(object integrer, int exReturnValue)
        {
            try
            {
                // Convert.ToInt32 returns 0 for null rather than the fallback, and it rounds
                // fractions to even, so 2.5 gives 2. Text such as "abc" throws FormatException,
                // and the catch turns that into exReturnValue.
                return Convert.ToInt32(integrer);
            }
            catch
            {
                return exReturnValue;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Windows.Forms.DialogResult ShowMessage(string text, string caption, System.Windows.Forms.MessageBoxButtons buttons, System.Windows.Forms.MessageBoxIcon icon)
        {
            // Returns the button the user pressed, as the DialogResult the caller branches on.
            return XtraMessageBox.Show(text, caption, buttons, icon);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CalcDataPayroll(string idEmployees, string nib, DateTime startDateMonth, DateTime endDateMonth,
            string loanEdit, string transportEdit, string subChristmasEdit, string subVacationsEdit, string faultsEdit, string vacationsEdit, string extraHoursEdit, string workDaysEdit)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Color GetColorForCell(string cellText, bool backColor)
        {
            return default(Color);
        }
    }
}

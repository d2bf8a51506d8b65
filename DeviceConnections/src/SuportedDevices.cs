/*
 * Turns the settings of one configured device into a DeviceConnection by choosing which connector
 * class to build and, for TerminalConnection, which TimeTrackDevicesType value to stamp on it.
 * Each method holds no state and builds a fresh object on every call, so two calls for the same
 * device yield two separate connectors. Only id, name, ip or code, isTimeDevice,
 * deleteMovimentsAfterImport, addHoursInDaylightSavings and, where the method has them, isAdms and
 * server reach the result; isAccessDevice, enable and number are never forwarded. The
 * TerminalConnection methods differ only in the enum value, the string in the fifth constructor
 * slot and whether isAdms is forwarded or fixed to false, while the seven Suprema methods all
 * forward the same seven values to SupremaConnection.
 */
namespace DeviceConnections
{
    /// <summary>
    /// The connector of each supported device type, created from the device's settings as the
    /// service's LoadDevices passes them. The ZK, Anviz and FK terminals, the PC/mobile clocks and
    /// the relay boxes reach their terminal through stubs/Devices; the Suprema family hands on to
    /// the SupremaServer it is given.
    /// Settings the connectors make no use of (those the service passes as null, "", 0 or false,
    /// card conversion, groups, time zones) are taken and left unread.
    /// </summary>
    public static class SuportedDevices
    {
        /// <summary>
        /// Builds the connector tagged ZK; isAdms is forwarded exactly as the caller gives it, and
        /// of the eleven settings after serialNumber only deleteMovimentsAfterImport and
        /// addHoursInDaylightSavings are used.
        /// </summary>
        public static DeviceConnection ZkRfidDevice(string id, string name, string location, int password, string ip, int port, bool enable, int number, bool isTimeDevice, bool isAccessDevice, bool isAdms, object context, string serialNumber, bool deleteMovimentsAfterImport, bool isIntegrated, bool needCardConversion, bool needSentTwoCards, int numberToAddTwoCards, bool useGroups, int addHoursInDaylightSavings, int deviceTimeZone, int valueAddInSummerTime, bool timeAndAccessMovementDefinedInDevice, bool exclusiveTaskDevice, int reserved, bool reservedFlag)
        {
            // TerminalConnection takes its arguments by position as type, id, name, ip, a fifth
            // string, isTimeDevice, isAdms, deleteMovimentsAfterImport, addHoursInDaylightSavings;
            // here the fifth slot is ip again, and changing what a slot means requires editing
            // every sibling call in this class.
            return new TerminalConnection(DeviceConnection.TimeTrackDevicesType.ZK, id, name, ip, ip, isTimeDevice, isAdms, deleteMovimentsAfterImport, addHoursInDaylightSavings);
        }

        /// <summary>
        /// Same parameter list and forwarding as ZkRfidDevice; the only difference in the result is
        /// the ZK_COM tag, which is what later code can use to tell this device family apart.
        /// </summary>
        public static DeviceConnection ZkBioDevice(string id, string name, string location, int password, string ip, int port, bool enable, int number, bool isTimeDevice, bool isAccessDevice, bool isAdms, object context, string serialNumber, bool deleteMovimentsAfterImport, bool isIntegrated, bool needCardConversion, bool needSentTwoCards, int numberToAddTwoCards, bool useGroups, int addHoursInDaylightSavings, int deviceTimeZone, int valueAddInSummerTime, bool timeAndAccessMovementDefinedInDevice, bool exclusiveTaskDevice, int reserved, bool reservedFlag)
        {
            // ip fills both string slots, as in every ZK method with an ip parameter, so the
            // connector has no separate second address to use.
            return new TerminalConnection(DeviceConnection.TimeTrackDevicesType.ZK_COM, id, name, ip, ip, isTimeDevice, isAdms, deleteMovimentsAfterImport, addHoursInDaylightSavings);
        }

        /// <summary>
        /// Identical to ZkBioDevice except for the ZK_COM_WEB tag; password, port and context are
        /// accepted for the shared signature but do not reach the connector.
        /// </summary>
        public static DeviceConnection ZkIClockDevice(string id, string name, string location, int password, string ip, int port, bool enable, int number, bool isTimeDevice, bool isAccessDevice, bool isAdms, object context, string serialNumber, bool deleteMovimentsAfterImport, bool isIntegrated, bool needCardConversion, bool needSentTwoCards, int numberToAddTwoCards, bool useGroups, int addHoursInDaylightSavings, int deviceTimeZone, int valueAddInSummerTime, bool timeAndAccessMovementDefinedInDevice, bool exclusiveTaskDevice, int reserved, bool reservedFlag)
        {
            return new TerminalConnection(DeviceConnection.TimeTrackDevicesType.ZK_COM_WEB, id, name, ip, ip, isTimeDevice, isAdms, deleteMovimentsAfterImport, addHoursInDaylightSavings);
        }

        /// <summary>
        /// Differs from ZkIClockDevice only by returning the ZK_SDK_COM_WEB tag; nothing about work
        /// codes is set up here, so any work-code behaviour must come from the connector itself.
        /// </summary>
        public static DeviceConnection ZkIClockWorkCodeDevice(string id, string name, string location, int password, string ip, int port, bool enable, int number, bool isTimeDevice, bool isAccessDevice, bool isAdms, object context, string serialNumber, bool deleteMovimentsAfterImport, bool isIntegrated, bool needCardConversion, bool needSentTwoCards, int numberToAddTwoCards, bool useGroups, int addHoursInDaylightSavings, int deviceTimeZone, int valueAddInSummerTime, bool timeAndAccessMovementDefinedInDevice, bool exclusiveTaskDevice, int reserved, bool reservedFlag)
        {
            return new TerminalConnection(DeviceConnection.TimeTrackDevicesType.ZK_SDK_COM_WEB, id, name, ip, ip, isTimeDevice, isAdms, deleteMovimentsAfterImport, addHoursInDaylightSavings);
        }

        /// <summary>
        /// Returns the connector tagged ZK_DLL_COM with the same forwarding as the other network ZK
        /// methods, isAdms included.
        /// </summary>
        public static DeviceConnection ZkNewDevice(string id, string name, string location, int password, string ip, int port, bool enable, int number, bool isTimeDevice, bool isAccessDevice, bool isAdms, object context, string serialNumber, bool deleteMovimentsAfterImport, bool isIntegrated, bool needCardConversion, bool needSentTwoCards, int numberToAddTwoCards, bool useGroups, int addHoursInDaylightSavings, int deviceTimeZone, int valueAddInSummerTime, bool timeAndAccessMovementDefinedInDevice, bool exclusiveTaskDevice, int reserved, bool reservedFlag)
        {
            return new TerminalConnection(DeviceConnection.TimeTrackDevicesType.ZK_DLL_COM, id, name, ip, ip, isTimeDevice, isAdms, deleteMovimentsAfterImport, addHoursInDaylightSavings);
        }

        /// <summary>
        /// Returns the connector tagged ZK_DLL; like the methods above it has the full ZK parameter
        /// list, so callers can switch between these factories without reordering arguments.
        /// </summary>
        public static DeviceConnection ZKiFaceConnector(string id, string name, string location, int password, string ip, int port, bool enable, int number, bool isTimeDevice, bool isAccessDevice, bool isAdms, object context, string serialNumber, bool deleteMovimentsAfterImport, bool isIntegrated, bool needCardConversion, bool needSentTwoCards, int numberToAddTwoCards, bool useGroups, int addHoursInDaylightSavings, int deviceTimeZone, int valueAddInSummerTime, bool timeAndAccessMovementDefinedInDevice, bool exclusiveTaskDevice, int reserved, bool reservedFlag)
        {
            return new TerminalConnection(DeviceConnection.TimeTrackDevicesType.ZK_DLL, id, name, ip, ip, isTimeDevice, isAdms, deleteMovimentsAfterImport, addHoursInDaylightSavings);
        }

        /// <summary>
        /// Returns the connector tagged ZK_UNIVERSAL, with the same forwarding as ZkRfidDevice.
        /// </summary>
        public static DeviceConnection ZkUniversalConnector(string id, string name, string location, int password, string ip, int port, bool enable, int number, bool isTimeDevice, bool isAccessDevice, bool isAdms, object context, string serialNumber, bool deleteMovimentsAfterImport, bool isIntegrated, bool needCardConversion, bool needSentTwoCards, int numberToAddTwoCards, bool useGroups, int addHoursInDaylightSavings, int deviceTimeZone, int valueAddInSummerTime, bool timeAndAccessMovementDefinedInDevice, bool exclusiveTaskDevice, int reserved, bool reservedFlag)
        {
            return new TerminalConnection(DeviceConnection.TimeTrackDevicesType.ZK_UNIVERSAL, id, name, ip, ip, isTimeDevice, isAdms, deleteMovimentsAfterImport, addHoursInDaylightSavings);
        }

        /// <summary>
        /// Lacks the isAdms, context and serialNumber parameters of the network ZK methods, so
        /// isAdms is fixed to false and deleteMovimentsAfterImport moves up to the eleventh
        /// position; the result is tagged USB.
        /// </summary>
        public static DeviceConnection ZkUSBBioDevice(string id, string name, string location, int password, string ip, int port, bool enable, int number, bool isTimeDevice, bool isAccessDevice, bool deleteMovimentsAfterImport, bool isIntegrated, bool needCardConversion, bool needSentTwoCards, int numberToAddTwoCards, bool useGroups, int addHoursInDaylightSavings, int deviceTimeZone, int valueAddInSummerTime, bool timeAndAccessMovementDefinedInDevice, bool exclusiveTaskDevice, int reserved, bool reservedFlag)
        {
            return new TerminalConnection(DeviceConnection.TimeTrackDevicesType.USB, id, name, ip, ip, isTimeDevice, false, deleteMovimentsAfterImport, addHoursInDaylightSavings);
        }

        /// <summary>
        /// Same parameter list and body as ZkUSBBioDevice except for the USB_NV tag; isAdms is
        /// again fixed to false.
        /// </summary>
        public static DeviceConnection ZkUSB_v10_Connector(string id, string name, string location, int password, string ip, int port, bool enable, int number, bool isTimeDevice, bool isAccessDevice, bool deleteMovimentsAfterImport, bool isIntegrated, bool needCardConversion, bool needSentTwoCards, int numberToAddTwoCards, bool useGroups, int addHoursInDaylightSavings, int deviceTimeZone, int valueAddInSummerTime, bool timeAndAccessMovementDefinedInDevice, bool exclusiveTaskDevice, int reserved, bool reservedFlag)
        {
            return new TerminalConnection(DeviceConnection.TimeTrackDevicesType.USB_NV, id, name, ip, ip, isTimeDevice, false, deleteMovimentsAfterImport, addHoursInDaylightSavings);
        }

        /// <summary>
        /// Shares the USB methods' parameter list and forwards the same values, tagging the
        /// connector FK with isAdms false.
        /// </summary>
        public static DeviceConnection FKT58TConnector(string id, string name, string location, int password, string ip, int port, bool enable, int number, bool isTimeDevice, bool isAccessDevice, bool deleteMovimentsAfterImport, bool isIntegrated, bool needCardConversion, bool needSentTwoCards, int numberToAddTwoCards, bool useGroups, int addHoursInDaylightSavings, int deviceTimeZone, int valueAddInSummerTime, bool timeAndAccessMovementDefinedInDevice, bool exclusiveTaskDevice, int reserved, bool reservedFlag)
        {
            return new TerminalConnection(DeviceConnection.TimeTrackDevicesType.FK, id, name, ip, ip, isTimeDevice, false, deleteMovimentsAfterImport, addHoursInDaylightSavings);
        }

        /// <summary>
        /// Its parameters are ordered differently from the other ZK methods, so positional callers
        /// must follow this list: doorsConfiguration and reservedFlag2 sit before isTimeDevice and
        /// reserved2 follows deleteMovimentsAfterImport, which here is the fifteenth argument
        /// against the fourteenth in ZkRfidDevice. Only isAdms among the extra values is forwarded,
        /// under the ZK_Q tag.
        /// </summary>
        public static DeviceConnection ZKInBioConnector(string id, string name, string location, int password, string ip, int port, bool enable, int number, string doorsConfiguration, bool reservedFlag2, bool isTimeDevice, bool isAccessDevice, bool isAdms, object context, bool deleteMovimentsAfterImport, int reserved2, bool isIntegrated, bool needCardConversion, bool needSentTwoCards, int numberToAddTwoCards, bool useGroups, int addHoursInDaylightSavings, int deviceTimeZone, int valueAddInSummerTime, bool timeAndAccessMovementDefinedInDevice, bool exclusiveTaskDevice, int reserved, bool reservedFlag)
        {
            return new TerminalConnection(DeviceConnection.TimeTrackDevicesType.ZK_Q, id, name, ip, ip, isTimeDevice, isAdms, deleteMovimentsAfterImport, addHoursInDaylightSavings);
        }

        /// <summary>
        /// Forwards ip but not ipServer, and serialNumber, timerInterval and anvizMode do not reach
        /// the connector; isAdms is fixed to false and the tag is ANVIZ.
        /// </summary>
        public static DeviceConnection AnvizConnector(string id, string name, string location, int password, string ip, string ipServer, int port, int serialNumber, int timerInterval, int anvizMode, bool isTimeDevice, bool isAccessDevice, bool deleteMovimentsAfterImport, bool isIntegrated, bool needCardConversion, bool needSentTwoCards, int numberToAddTwoCards, bool useGroups, int addHoursInDaylightSavings, int deviceTimeZone, int valueAddInSummerTime, bool timeAndAccessMovementDefinedInDevice, bool exclusiveTaskDevice, int reserved, bool reservedFlag)
        {
            return new TerminalConnection(DeviceConnection.TimeTrackDevicesType.ANVIZ, id, name, ip, ip, isTimeDevice, false, deleteMovimentsAfterImport, addHoursInDaylightSavings);
        }

        /// <summary>
        /// Body is identical to AnvizConnector, so the two results carry the same ANVIZ tag and
        /// cannot be told apart by TimeTrackDeviceType.
        /// </summary>
        public static DeviceConnection AnvizConnectorT50(string id, string name, string location, int password, string ip, string ipServer, int port, int serialNumber, int timerInterval, int anvizMode, bool isTimeDevice, bool isAccessDevice, bool deleteMovimentsAfterImport, bool isIntegrated, bool needCardConversion, bool needSentTwoCards, int numberToAddTwoCards, bool useGroups, int addHoursInDaylightSavings, int deviceTimeZone, int valueAddInSummerTime, bool timeAndAccessMovementDefinedInDevice, bool exclusiveTaskDevice, int reserved, bool reservedFlag)
        {
            return new TerminalConnection(DeviceConnection.TimeTrackDevicesType.ANVIZ, id, name, ip, ip, isTimeDevice, false, deleteMovimentsAfterImport, addHoursInDaylightSavings);
        }

        /// <summary>
        /// Has no ip or server parameter, so it passes an empty string as ip and the device id in
        /// the fifth slot; unlike the other Suprema methods it builds a TerminalConnection tagged
        /// SUPREMA_BIOTIME, with isAdms false.
        /// </summary>
        public static DeviceConnection SupremaUSBConnector(string id, string name, string location, bool isTimeDevice, bool isAccessDevice, bool deleteMovimentsAfterImport, bool isIntegrated, bool needCardConversion, bool needSentTwoCards, int numberToAddTwoCards, bool useGroups, int addHoursInDaylightSavings, int deviceTimeZone, int valueAddInSummerTime, bool timeAndAccessMovementDefinedInDevice, bool exclusiveTaskDevice, int reserved, bool reservedFlag)
        {
            return new TerminalConnection(DeviceConnection.TimeTrackDevicesType.SUPREMA_BIOTIME, id, name, "", id, isTimeDevice, false, deleteMovimentsAfterImport, addHoursInDaylightSavings);
        }

        /// <summary>
        /// Hands the caller's server on to SupremaConnection together with id, name, ip,
        /// isTimeDevice, deleteMovimentsAfterImport and addHoursInDaylightSavings; no device type
        /// or isAdms value is passed, and serialNumber, port, timerInterval and supremaMode are not
        /// forwarded.
        /// </summary>
        public static DeviceConnection SupremaConnector(string id, string name, string location, uint serialNumber, string ip, int port, int timerInterval, int supremaMode, SupremaServer.SupremaServer server, bool isTimeDevice, bool isAccessDevice, bool deleteMovimentsAfterImport, bool isIntegrated, bool needCardConversion, bool needSentTwoCards, int numberToAddTwoCards, bool useGroups, int addHoursInDaylightSavings, int deviceTimeZone, int valueAddInSummerTime, bool timeAndAccessMovementDefinedInDevice, bool exclusiveTaskDevice, int reserved, bool reservedFlag)
        {
            return new SupremaConnection(id, name, ip, server, isTimeDevice, deleteMovimentsAfterImport, addHoursInDaylightSavings);
        }

        /// <summary>
        /// Body matches SupremaConnector argument for argument, so choosing this method over it
        /// changes nothing in the returned connector.
        /// </summary>
        public static DeviceConnection SupremaBioLiteConnector(string id, string name, string location, uint serialNumber, string ip, int port, int timerInterval, int supremaMode, SupremaServer.SupremaServer server, bool isTimeDevice, bool isAccessDevice, bool deleteMovimentsAfterImport, bool isIntegrated, bool needCardConversion, bool needSentTwoCards, int numberToAddTwoCards, bool useGroups, int addHoursInDaylightSavings, int deviceTimeZone, int valueAddInSummerTime, bool timeAndAccessMovementDefinedInDevice, bool exclusiveTaskDevice, int reserved, bool reservedFlag)
        {
            return new SupremaConnection(id, name, ip, server, isTimeDevice, deleteMovimentsAfterImport, addHoursInDaylightSavings);
        }

        /// <summary>
        /// Same forwarding to SupremaConnection as SupremaConnector; the parameter order is also
        /// the same, so these factories can be swapped without reordering arguments.
        /// </summary>
        public static DeviceConnection SupremaBioEntryConnector(string id, string name, string location, uint serialNumber, string ip, int port, int timerInterval, int supremaMode, SupremaServer.SupremaServer server, bool isTimeDevice, bool isAccessDevice, bool deleteMovimentsAfterImport, bool isIntegrated, bool needCardConversion, bool needSentTwoCards, int numberToAddTwoCards, bool useGroups, int addHoursInDaylightSavings, int deviceTimeZone, int valueAddInSummerTime, bool timeAndAccessMovementDefinedInDevice, bool exclusiveTaskDevice, int reserved, bool reservedFlag)
        {
            return new SupremaConnection(id, name, ip, server, isTimeDevice, deleteMovimentsAfterImport, addHoursInDaylightSavings);
        }

        /// <summary>
        /// Returns a SupremaConnection built from exactly the same seven values as the other
        /// Suprema methods.
        /// </summary>
        public static DeviceConnection SupremaXpassConnector(string id, string name, string location, uint serialNumber, string ip, int port, int timerInterval, int supremaMode, SupremaServer.SupremaServer server, bool isTimeDevice, bool isAccessDevice, bool deleteMovimentsAfterImport, bool isIntegrated, bool needCardConversion, bool needSentTwoCards, int numberToAddTwoCards, bool useGroups, int addHoursInDaylightSavings, int deviceTimeZone, int valueAddInSummerTime, bool timeAndAccessMovementDefinedInDevice, bool exclusiveTaskDevice, int reserved, bool reservedFlag)
        {
            return new SupremaConnection(id, name, ip, server, isTimeDevice, deleteMovimentsAfterImport, addHoursInDaylightSavings);
        }

        /// <summary>
        /// Identical body to SupremaConnector, forwarding the same seven values including server.
        /// </summary>
        public static DeviceConnection SupremaBiostation2Connector(string id, string name, string location, uint serialNumber, string ip, int port, int timerInterval, int supremaMode, SupremaServer.SupremaServer server, bool isTimeDevice, bool isAccessDevice, bool deleteMovimentsAfterImport, bool isIntegrated, bool needCardConversion, bool needSentTwoCards, int numberToAddTwoCards, bool useGroups, int addHoursInDaylightSavings, int deviceTimeZone, int valueAddInSummerTime, bool timeAndAccessMovementDefinedInDevice, bool exclusiveTaskDevice, int reserved, bool reservedFlag)
        {
            return new SupremaConnection(id, name, ip, server, isTimeDevice, deleteMovimentsAfterImport, addHoursInDaylightSavings);
        }

        /// <summary>
        /// Identical body to SupremaConnector; the name of the method has no effect on the
        /// connector it returns.
        /// </summary>
        public static DeviceConnection SupremaFaceStationConnector(string id, string name, string location, uint serialNumber, string ip, int port, int timerInterval, int supremaMode, SupremaServer.SupremaServer server, bool isTimeDevice, bool isAccessDevice, bool deleteMovimentsAfterImport, bool isIntegrated, bool needCardConversion, bool needSentTwoCards, int numberToAddTwoCards, bool useGroups, int addHoursInDaylightSavings, int deviceTimeZone, int valueAddInSummerTime, bool timeAndAccessMovementDefinedInDevice, bool exclusiveTaskDevice, int reserved, bool reservedFlag)
        {
            return new SupremaConnection(id, name, ip, server, isTimeDevice, deleteMovimentsAfterImport, addHoursInDaylightSavings);
        }

        /// <summary>
        /// The extra firmware2Flag sits before isTimeDevice, which shifts every later argument one
        /// place to the right compared with SupremaConnector; the flag itself is not forwarded.
        /// </summary>
        public static DeviceConnection SupremaFirmware2Connector(string id, string name, string location, uint serialNumber, string ip, int port, int timerInterval, int supremaMode, SupremaServer.SupremaServer server, bool firmware2Flag, bool isTimeDevice, bool isAccessDevice, bool deleteMovimentsAfterImport, bool isIntegrated, bool needCardConversion, bool needSentTwoCards, int numberToAddTwoCards, bool useGroups, int addHoursInDaylightSavings, int deviceTimeZone, int valueAddInSummerTime, bool timeAndAccessMovementDefinedInDevice, bool exclusiveTaskDevice, int reserved, bool reservedFlag)
        {
            return new SupremaConnection(id, name, ip, server, isTimeDevice, deleteMovimentsAfterImport, addHoursInDaylightSavings);
        }

        /// <summary>
        /// Passes code, not ip, in the fifth slot, the only difference in argument wiring from the
        /// ZK methods besides isAdms being fixed to false; the tag is PC.
        /// </summary>
        public static DeviceConnection PCConnector(string id, string name, string location, string ip, string code, bool isTimeDevice, bool isAccessDevice, bool deleteMovimentsAfterImport, bool isIntegrated, bool needCardConversion, bool needSentTwoCards, int numberToAddTwoCards, bool useGroups, int addHoursInDaylightSavings, int deviceTimeZone, int valueAddInSummerTime, bool timeAndAccessMovementDefinedInDevice, bool exclusiveTaskDevice, int reserved, bool reservedFlag)
        {
            return new TerminalConnection(DeviceConnection.TimeTrackDevicesType.PC, id, name, ip, code, isTimeDevice, false, deleteMovimentsAfterImport, addHoursInDaylightSavings);
        }

        /// <summary>
        /// Same parameters and forwarding as PCConnector, including code in the fifth slot, but
        /// tagged MOBILE.
        /// </summary>
        public static DeviceConnection MobileConnector(string id, string name, string location, string ip, string code, bool isTimeDevice, bool isAccessDevice, bool deleteMovimentsAfterImport, bool isIntegrated, bool needCardConversion, bool needSentTwoCards, int numberToAddTwoCards, bool useGroups, int addHoursInDaylightSavings, int deviceTimeZone, int valueAddInSummerTime, bool timeAndAccessMovementDefinedInDevice, bool exclusiveTaskDevice, int reserved, bool reservedFlag)
        {
            return new TerminalConnection(DeviceConnection.TimeTrackDevicesType.MOBILE, id, name, ip, code, isTimeDevice, false, deleteMovimentsAfterImport, addHoursInDaylightSavings);
        }

        /// <summary>
        /// login and password are accepted but not forwarded, so the connector receives only the ip
        /// in both string slots and the RELAY tag, with isAdms false.
        /// </summary>
        public static DeviceConnection KMTronicConector(string id, string name, string location, string ip, int port, bool enable, string login, string password, bool isTimeDevice, bool isAccessDevice, bool deleteMovimentsAfterImport, bool isIntegrated, bool needCardConversion, bool needSentTwoCards, int numberToAddTwoCards, bool useGroups, int addHoursInDaylightSavings, int deviceTimeZone, int valueAddInSummerTime, bool timeAndAccessMovementDefinedInDevice, bool exclusiveTaskDevice, int reserved, bool reservedFlag)
        {
            return new TerminalConnection(DeviceConnection.TimeTrackDevicesType.RELAY, id, name, ip, ip, isTimeDevice, false, deleteMovimentsAfterImport, addHoursInDaylightSavings);
        }

        /// <summary>
        /// Body matches KMTronicConector exactly, so both relay factories yield connectors tagged
        /// RELAY that TimeTrackDeviceType cannot distinguish.
        /// </summary>
        public static DeviceConnection ShellyConector(string id, string name, string location, string ip, int port, bool enable, string login, string password, bool isTimeDevice, bool isAccessDevice, bool deleteMovimentsAfterImport, bool isIntegrated, bool needCardConversion, bool needSentTwoCards, int numberToAddTwoCards, bool useGroups, int addHoursInDaylightSavings, int deviceTimeZone, int valueAddInSummerTime, bool timeAndAccessMovementDefinedInDevice, bool exclusiveTaskDevice, int reserved, bool reservedFlag)
        {
            return new TerminalConnection(DeviceConnection.TimeTrackDevicesType.RELAY, id, name, ip, ip, isTimeDevice, false, deleteMovimentsAfterImport, addHoursInDaylightSavings);
        }
    }
}

// Stands in for the Suprema SDK's C# wrapper (BSSDK over the native BS_SDK.dll), with the members
// and structures SupremaServer (012) calls. The terminals are the files of Terminal.cs: each
// folder with a suprema.txt is a Suprema terminal that connects to the server when it starts,
// under a handle of its own. Structure layouts are this stand-in's own.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Devices;

/// <summary>
/// Imitates the Suprema SDK over the folders of Devices.Terminal. BS_StartServerApp gives each
/// Suprema terminal it finds a handle in Handles and calls the connected callback for it. Every
/// later call turns its handle back into a Terminal and fails with BS_ERR_NO_DEVICE after
/// BS_StopServerApp or for an unknown handle. Log reads copy the terminal's punches into caller
/// memory as BSLogRecord structures, and LogCursor remembers for each handle how far BS_ReadNextLog
/// has got. Users, access lines and configuration blocks are stored in the terminal's own files,
/// and templates are counted as TEMPLATE_BYTES_PER_FINGER bytes a finger. Only the connected and
/// disconnected callbacks are kept; the other callback setters store nothing.
/// </summary>
public static class BSSDK
{
    public const int BS_SUCCESS = 0;
    private const int BS_ERR_NOT_FOUND = -306;
    private const int BS_ERR_NO_DEVICE = -1;
    private const int BS_ERR_UNSUPPORTED = -2;
    private const int TEMPLATE_BYTES_PER_FINGER = 768;
    private const int VerifiedPunch = 55;

    private static readonly object Sync = new object();
    private static readonly Dictionary<int, string> Handles = new Dictionary<int, string>();
    private static readonly Dictionary<int, int> LogCursor = new Dictionary<int, int>();
    private static BS_ConnectionProc _connected;
    private static BS_DisconnectedProc _disconnected;
    private static bool _running;

    public delegate int BS_ConnectionProc(int handle, uint deviceID, int deviceType, int connectionType, int functionType, string ipAddress);
    public delegate int BS_DisconnectedProc(int handle, uint deviceID, int deviceType, int connectionType, int functionType, string ipAddress);
    public delegate int BS_RequestStartProc(int handle, uint deviceID, int deviceType, int connectionType, int functionType, string ipAddress);
    public delegate int BS_LogProc(int handle, uint deviceID, int deviceType, int connectionType, IntPtr data);
    public delegate int BS_ImageLogProc(int handle, uint deviceID, int deviceType, int connectionType, IntPtr data, int dataLen);
    public delegate int BS_RequestUserInfoProc(int handle, uint deviceID, int deviceType, int connectionType, int idType, uint ID, uint customID, IntPtr userHdr);
    public delegate int BS_RequestMatchingProc(int handle, uint deviceID, int deviceType, int connectionType, int matchingType, uint ID, IntPtr templateData, IntPtr userHdr, ref int isDuress);

    [StructLayout(LayoutKind.Sequential)]
    public struct BSLogRecord
    {
        public byte eventType;
        public byte subEvent;
        public ushort tnaEvent;
        public int eventTime;
        public uint userID;
        public uint reserved;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct BSLogRecordEx
    {
        public byte eventType;
        public byte subEvent;
        public ushort tnaEvent;
        public int eventTime;
        public uint userID;
        public uint deviceID;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct BSImageLogHdr
    {
        public uint deviceID;
        public byte eventType;
        public int eventTime;
        public uint imageSize;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct BEUserHdr
    {
        public uint userID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 17)] public byte[] password;
        public ushort adminLevel;
        public ushort securityLevel;
        public ushort numOfFinger;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)] public ushort[] fingerChecksum;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)] public byte[] isDuress;
        public byte cardFlag;
        public byte opMode;
        public uint cardID;
        public byte cardCustomID;
        public byte cardVersion;
        public byte disabled;
        public byte dualMode;
        public uint accessGroupMask;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct BSUserHdrEx
    {
        public uint ID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)] public byte[] name;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)] public byte[] department;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 17)] public byte[] password;
        public ushort numOfFinger;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)] public ushort[] checksum;
        public ushort adminLevel;
        public ushort securityLevel;
        public ushort authMode;
        public ushort authLimitCount;
        public ushort timedAntiPassback;
        public byte disabled;
        public byte bypassCard;
        public byte duressMask;
        public uint cardID;
        public byte customID;
        public byte version;
        public uint accessGroupMask;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct BESysInfoData
    {
        public uint ID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)] public byte[] macAddr;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)] public byte[] firmwareVer;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct BESysInfoDataBLN
    {
        public uint ID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)] public byte[] macAddr;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)] public byte[] firmwareVer;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct BSSysInfoConfig
    {
        public uint ID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)] public byte[] macAddr;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)] public byte[] firmwareVer;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct BEConfigData
    {
        public bool useDHCP;
        public bool useServer;
        public bool synchTime;
        public uint ipAddr;
        public uint gateway;
        public uint subnetMask;
        public uint serverIpAddr;
        public int port;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct BEConfigDataBLN
    {
        public bool useDHCP;
        public bool useServer;
        public bool synchTime;
        public uint ipAddr;
        public uint gateway;
        public uint subnetMask;
        public uint serverIpAddr;
        public int port;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct BSIPConfig
    {
        public bool useDHCP;
        public bool useServer;
        public bool syncTimeWithServer;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)] public byte[] ipAddr;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)] public byte[] gateway;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)] public byte[] subnetMask;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)] public byte[] serverIP;
        public uint port;
        public uint serverPort;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct BSTimeCodeElemEx
    {
        public ushort startTime;
        public ushort endTime;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct BSTimeCodeEx
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)] public BSTimeCodeElemEx[] codeElement;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct BSTimeScheduleEx
    {
        public int scheduleID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)] public byte[] name;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)] public int[] holiday;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)] public BSTimeCodeEx[] timeCode;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)] public int[] reserved;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct BSAccessGroupEx
    {
        public int groupID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)] public byte[] name;
        public int numOfReader;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)] public uint[] readerID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)] public int[] scheduleID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)] public int[] reserved;
    }

    // ---- server ----

    /// <summary>
    /// Starts the server: every Suprema terminal of the folder connects under its handle and the
    /// connected callback hears of it. A second start announces them again to the callbacks set last.
    /// </summary>
    public static int BS_StartServerApp(int port, int maxConnection, string sslPath, string sslPassword, int connCheckDuration)
    {
        List<Tuple<string, uint, int>> terminals;
        lock (Sync)
        {
            // The port, sslPath, sslPassword and connCheckDuration arguments are ignored and no
            // socket is opened here, unlike the Suprema server, which listens for terminals on the
            // given port. Handles are numbered from 1 in the order terminals are first seen and
            // are kept across restarts.
            _running = true;
            terminals = Devices.Terminal.SupremaTerminals().Take(maxConnection).ToList();
            foreach (var t in terminals)
            {
                if (!Handles.ContainsValue(t.Item1))
                {
                    Handles[Handles.Count + 1] = t.Item1;
                }
            }
        }

        foreach (var t in terminals)
        {
            _connected?.Invoke(HandleOf(t.Item1), t.Item2, t.Item3, 0, 0, t.Item1);
        }

        return BS_SUCCESS;
    }

    public static int BS_StopServerApp()
    {
        List<KeyValuePair<int, string>> connected;
        lock (Sync)
        {
            _running = false;
            connected = Handles.ToList();
        }

        foreach (var h in connected)
        {
            var info = Info(h.Value);
            _disconnected?.Invoke(h.Key, info.Item1, info.Item2, 0, 0, h.Value);
        }

        return BS_SUCCESS;
    }

    public static int BS_StartRequest(int handle, int deviceType, int port) => Terminal(handle) == null ? BS_ERR_NO_DEVICE : BS_SUCCESS;

    public static int BS_SetConnectedCallback(BS_ConnectionProc proc, bool useFunctionLock, bool autoResponse)
    {
        _connected = proc;
        return BS_SUCCESS;
    }

    public static int BS_SetDisconnectedCallback(BS_DisconnectedProc proc, bool useFunctionLock)
    {
        _disconnected = proc;
        return BS_SUCCESS;
    }

    // A stand-in terminal raises no live events or requests: its punches are read from the log.
    public static int BS_SetRequestStartedCallback(BS_RequestStartProc proc, bool useFunctionLock, bool autoResponse) => BS_SUCCESS;

    public static int BS_SetLogCallback(BS_LogProc proc, bool useFunctionLock, bool autoResponse) => BS_SUCCESS;

    public static int BS_SetImageLogCallback(BS_ImageLogProc proc, bool useFunctionLock, bool autoResponse) => BS_SUCCESS;

    public static int BS_SetRequestUserInfoCallback(BS_RequestUserInfoProc proc, bool useFunctionLock) => BS_SUCCESS;

    public static int BS_SetRequestMatchingCallback(BS_RequestMatchingProc proc, bool useFunctionLock) => BS_SUCCESS;

    public static int BS_SetSynchronousOperation(bool synchronous) => BS_SUCCESS;

    // ---- log ----

    public static int BS_GetLogCount(int handle, ref int count)
    {
        var t = Terminal(handle);
        if (t == null)
        {
            return BS_ERR_NO_DEVICE;
        }

        count = t.ReadPunches().Count;
        return BS_SUCCESS;
    }

    public static int BS_ReadLog(int handle, int startTime, int endTime, ref int count, IntPtr logRecord)
    {
        lock (Sync)
        {
            LogCursor[handle] = 0;
        }

        return BS_ReadNextLog(handle, startTime, endTime, ref count, logRecord);
    }

    /// <summary>Writes the next page of records (32768 for device type 0, else 8192) from the cursor.</summary>
    public static int BS_ReadNextLog(int handle, int startTime, int endTime, ref int count, IntPtr logRecord)
    {
        var t = Terminal(handle);
        if (t == null)
        {
            return BS_ERR_NO_DEVICE;
        }

        int cursor;
        lock (Sync)
        {
            LogCursor.TryGetValue(handle, out cursor);
        }

        var page = Info(t.Address).Item2 == 0 ? 32768 : 8192;
        // The startTime and endTime arguments are ignored here, so every stored punch is paged
        // out, whereas the SDK reads only the records inside that time range.
        var punches = t.ReadPunches().Skip(cursor).Take(page).ToList();
        var size = Marshal.SizeOf(typeof(BSLogRecord));
        for (var i = 0; i < punches.Count; i++)
        {
            var p = punches[i];
            var record = new BSLogRecord
            {
                eventType = (byte)(p.EventType != 0 ? p.EventType : VerifiedPunch),
                tnaEvent = (ushort)p.TnaEvent,
                eventTime = (int)(p.Date - new DateTime(1970, 1, 1)).TotalSeconds,
                userID = uint.TryParse(p.Enroll, out var id) ? id : 0,
            };
            Marshal.StructureToPtr(record, new IntPtr(logRecord.ToInt64() + (long)i * size), false);
        }

        count = punches.Count;
        lock (Sync)
        {
            LogCursor[handle] = cursor + count;
        }

        return BS_SUCCESS;
    }

    /// <summary>numOfLog 0 deletes the whole log.</summary>
    public static int BS_DeleteLog(int handle, int numOfLog, ref int deletedCount)
    {
        var t = Terminal(handle);
        if (t == null)
        {
            return BS_ERR_NO_DEVICE;
        }

        if (numOfLog == 0)
        {
            deletedCount = t.ClearPunches(false, DateTime.MinValue, DateTime.MaxValue);
        }
        else
        {
            var punches = t.ReadPunches();
            deletedCount = Math.Min(numOfLog, punches.Count);
            t.ClearPunches(false, DateTime.MinValue, DateTime.MaxValue);
            punches.Skip(deletedCount).ToList().ForEach(t.AddPunch);
        }

        return BS_SUCCESS;
    }

    // ---- users ----

    public static int BS_GetUserDBInfo(int handle, ref int numOfUser, ref int numOfTemplate)
    {
        var t = Terminal(handle);
        if (t == null)
        {
            return BS_ERR_NO_DEVICE;
        }

        var users = t.ReadUsers();
        numOfUser = users.Count;
        numOfTemplate = users.Sum(u => u.Templates.Length / TEMPLATE_BYTES_PER_FINGER);
        return BS_SUCCESS;
    }

    public static int BS_GetAllUserInfoBEPlus(int handle, IntPtr userHdr, ref int numOfUser)
    {
        var t = Terminal(handle);
        if (t == null)
        {
            return BS_ERR_NO_DEVICE;
        }

        var users = t.ReadUsers().Take(numOfUser).ToList();
        var size = Marshal.SizeOf(typeof(BEUserHdr));
        for (var i = 0; i < users.Count; i++)
        {
            Marshal.StructureToPtr(ToHeader(users[i]), new IntPtr(userHdr.ToInt64() + (long)i * size), false);
        }

        numOfUser = users.Count;
        return BS_SUCCESS;
    }

    public static int BS_GetUserBEPlus(int handle, uint userID, IntPtr userHdr, byte[] templateData)
    {
        var t = Terminal(handle);
        if (t == null)
        {
            return BS_ERR_NO_DEVICE;
        }

        var user = t.ReadUsers().FirstOrDefault(u => u.Enroll == userID.ToString(CultureInfo.InvariantCulture));
        if (user == null)
        {
            return BS_ERR_NOT_FOUND;
        }

        Marshal.StructureToPtr(ToHeader(user), userHdr, false);
        Buffer.BlockCopy(user.Templates, 0, templateData, 0, Math.Min(user.Templates.Length, templateData.Length));
        return BS_SUCCESS;
    }

    public static int BS_EnrollUserBEPlus(int handle, IntPtr userHdr, byte[] templateData)
    {
        var t = Terminal(handle);
        if (t == null)
        {
            return BS_ERR_NO_DEVICE;
        }

        var h = (BEUserHdr)Marshal.PtrToStructure(userHdr, typeof(BEUserHdr));
        var old = t.ReadUsers().FirstOrDefault(u => u.Enroll == h.userID.ToString(CultureInfo.InvariantCulture));
        t.SaveUser(new TerminalUser
        {
            Enroll = h.userID.ToString(CultureInfo.InvariantCulture),
            Name = old?.Name ?? "",
            Password = Text(h.password),
            Privilege = h.adminLevel,
            Enabled = h.disabled == 0,
            Card = h.cardID.ToString(CultureInfo.InvariantCulture),
            Templates = Templates(templateData, h.numOfFinger),
        });
        return BS_SUCCESS;
    }

    public static int BS_EnrollUserEx(int handle, IntPtr userHdr, byte[] templateData)
    {
        var t = Terminal(handle);
        if (t == null)
        {
            return BS_ERR_NO_DEVICE;
        }

        var h = (BSUserHdrEx)Marshal.PtrToStructure(userHdr, typeof(BSUserHdrEx));
        t.SaveUser(new TerminalUser
        {
            Enroll = h.ID.ToString(CultureInfo.InvariantCulture),
            Name = Text(h.name),
            Password = Text(h.password),
            Privilege = h.adminLevel,
            Enabled = h.disabled == 0,
            Card = h.cardID.ToString(CultureInfo.InvariantCulture),
            Templates = Templates(templateData, h.numOfFinger),
        });
        return BS_SUCCESS;
    }

    public static int BS_DeleteUser(int handle, uint userID)
    {
        var t = Terminal(handle);
        if (t == null)
        {
            return BS_ERR_NO_DEVICE;
        }

        return t.DeleteUser(userID.ToString(CultureInfo.InvariantCulture)) ? BS_SUCCESS : BS_ERR_NOT_FOUND;
    }

    public static int BS_DeleteAllUser(int handle)
    {
        var t = Terminal(handle);
        if (t == null)
        {
            return BS_ERR_NO_DEVICE;
        }

        t.DeleteUser(null);
        return BS_SUCCESS;
    }

    // A file terminal has no finger scanner and no card reader.
    public static int BS_ScanTemplate(int handle, byte[] templateData) => Terminal(handle) == null ? BS_ERR_NO_DEVICE : BS_ERR_UNSUPPORTED;

    public static int BS_ReadCardIDEx(int handle, ref uint cardID, ref int isCSN) => Terminal(handle) == null ? BS_ERR_NO_DEVICE : BS_ERR_UNSUPPORTED;

    // ---- device ----

    /// <summary>timeVal counts seconds from 1970-01-01 on the terminal's wall clock.</summary>
    public static int BS_SetTime(int handle, int timeVal)
    {
        var t = Terminal(handle);
        if (t == null)
        {
            return BS_ERR_NO_DEVICE;
        }

        t.SetClock(new DateTime(1970, 1, 1).AddSeconds(timeVal));
        return BS_SUCCESS;
    }

    public static int BS_DoorControl(int handle, int door, bool open)
    {
        var t = Terminal(handle);
        if (t == null)
        {
            return BS_ERR_NO_DEVICE;
        }

        // No door is driven here: the call only records an unlock or lock line on the terminal,
        // whereas the SDK sends the door command to the device.
        t.Record(open ? "unlock" : "lock", door, 0);
        return BS_SUCCESS;
    }

    public static int BS_Reset(int handle)
    {
        var t = Terminal(handle);
        if (t == null)
        {
            return BS_ERR_NO_DEVICE;
        }

        // The call only records a reset line here. The terminal is not restarted and keeps its
        // handle, whereas the SDK's call resets the device.
        t.Record("reset", 0, 0);
        return BS_SUCCESS;
    }

    // ---- schedules and access groups ----

    public static int BS_AddTimeScheduleEx(int handle, IntPtr schedule) =>
        AddAccess(handle, "schedule", ((BSTimeScheduleEx)Marshal.PtrToStructure(schedule, typeof(BSTimeScheduleEx))).scheduleID);

    public static int BS_DeleteTimeScheduleEx(int handle, int scheduleID) => DeleteAccess(handle, "schedule", scheduleID);

    public static int BS_AddAccessGroupEx(int handle, IntPtr group) =>
        AddAccess(handle, "group", ((BSAccessGroupEx)Marshal.PtrToStructure(group, typeof(BSAccessGroupEx))).groupID);

    public static int BS_DeleteAccessGroupEx(int handle, int groupID) => DeleteAccess(handle, "group", groupID);

    // ---- configuration ----

    /// <summary>
    /// Blocks 65, 81 and 113 are the system information (id from suprema.txt); the others give
    /// what BS_WriteConfig last stored, or zeros.
    /// </summary>
    public static int BS_ReadConfig(int handle, int configType, ref int size, IntPtr data)
    {
        var t = Terminal(handle);
        if (t == null)
        {
            return BS_ERR_NO_DEVICE;
        }

        var id = Info(t.Address).Item1;
        switch (configType)
        {
            case 65:
                Marshal.StructureToPtr(new BSSysInfoConfig { ID = id, macAddr = Fixed("00:00:00:00:00:00", 32), firmwareVer = Fixed("standin", 32) }, data, false);
                size = Marshal.SizeOf(typeof(BSSysInfoConfig));
                return BS_SUCCESS;
            case 81:
            case 113:
                Marshal.StructureToPtr(new BESysInfoData { ID = id, macAddr = new byte[6], firmwareVer = Fixed("standin", 16) }, data, false);
                size = Marshal.SizeOf(typeof(BESysInfoData));
                return BS_SUCCESS;
        }

        var length = configType == 16 ? Marshal.SizeOf(typeof(BSIPConfig)) : Marshal.SizeOf(typeof(BEConfigData));
        var file = Path.Combine(t.Folder, "config-" + configType.ToString(CultureInfo.InvariantCulture) + ".bin");
        var bytes = File.Exists(file) ? File.ReadAllBytes(file) : new byte[0];
        Array.Resize(ref bytes, length);
        Marshal.Copy(bytes, 0, data, length);
        size = length;
        return BS_SUCCESS;
    }

    public static int BS_WriteConfig(int handle, int configType, int size, IntPtr data)
    {
        var t = Terminal(handle);
        if (t == null)
        {
            return BS_ERR_NO_DEVICE;
        }

        var bytes = new byte[size];
        Marshal.Copy(data, bytes, 0, size);
        File.WriteAllBytes(Path.Combine(t.Folder, "config-" + configType.ToString(CultureInfo.InvariantCulture) + ".bin"), bytes);
        return BS_SUCCESS;
    }

    // ---- helpers ----

    private static int HandleOf(string address)
    {
        lock (Sync)
        {
            return Handles.First(h => h.Value == address).Key;
        }
    }

    private static Terminal Terminal(int handle)
    {
        string address;
        lock (Sync)
        {
            if (!_running || !Handles.TryGetValue(handle, out address))
            {
                return null;
            }
        }

        return Devices.Terminal.Open(address);
    }

    private static Tuple<uint, int> Info(string address)
    {
        var t = Devices.Terminal.SupremaTerminals().FirstOrDefault(s => s.Item1 == address);
        return t == null ? Tuple.Create(0u, -1) : Tuple.Create(t.Item2, t.Item3);
    }

    private static int AddAccess(int handle, string kind, int id)
    {
        var t = Terminal(handle);
        if (t == null)
        {
            return BS_ERR_NO_DEVICE;
        }

        var line = kind + "|" + id.ToString(CultureInfo.InvariantCulture);
        t.WriteLines("access.txt", t.ReadLines("access.txt").Where(l => l != line).Concat(new[] { line }));
        return BS_SUCCESS;
    }

    private static int DeleteAccess(int handle, string kind, int id)
    {
        var t = Terminal(handle);
        if (t == null)
        {
            return BS_ERR_NO_DEVICE;
        }

        var line = kind + "|" + id.ToString(CultureInfo.InvariantCulture);
        var lines = t.ReadLines("access.txt");
        t.WriteLines("access.txt", lines.Where(l => l != line));
        return lines.Contains(line) ? BS_SUCCESS : BS_ERR_NOT_FOUND;
    }

    private static BEUserHdr ToHeader(TerminalUser u)
    {
        return new BEUserHdr
        {
            userID = uint.TryParse(u.Enroll, out var id) ? id : 0,
            password = Fixed(u.Password, 17),
            adminLevel = (ushort)u.Privilege,
            securityLevel = (ushort)(u.Privilege > 0 ? 240 : 241),
            numOfFinger = (ushort)(u.Templates.Length / TEMPLATE_BYTES_PER_FINGER),
            fingerChecksum = new ushort[2],
            isDuress = new byte[2],
            cardID = uint.TryParse(u.Card, out var card) ? card : 0,
            cardCustomID = 1,
            disabled = (byte)(u.Enabled ? 0 : 1),
            accessGroupMask = 0xFFFFFFFF,
        };
    }

    private static byte[] Templates(byte[] data, int fingers)
    {
        var length = Math.Min(data?.Length ?? 0, fingers * TEMPLATE_BYTES_PER_FINGER);
        var bytes = new byte[length];
        if (length > 0)
        {
            Buffer.BlockCopy(data, 0, bytes, 0, length);
        }

        return bytes;
    }

    private static string Text(byte[] bytes) => bytes == null ? "" : Encoding.ASCII.GetString(bytes).Replace("\0", string.Empty);

    private static byte[] Fixed(string text, int size)
    {
        var bytes = new byte[size];
        var source = Encoding.ASCII.GetBytes(text ?? "");
        Buffer.BlockCopy(source, 0, bytes, 0, Math.Min(source.Length, size));
        return bytes;
    }
}

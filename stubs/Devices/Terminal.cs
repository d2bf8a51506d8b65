// Stands in for an attendance terminal or relay box and the vendor SDKs that reach it (ZK, Anviz,
// FK, KMTronic/Shelly relays, and Suprema through BSSDK.cs). A terminal is a folder of plain text
// files on this machine, so a try puts a punch on a terminal by writing a line.
//
// Root folder: the environment variable DEVICES_STANDIN_DIR, else the appSetting
// "DevicesStandinDir", else "Devices" beside the program. One folder per terminal address (its IP
// address, e.g. Devices/192.168.1.201/; a PC or mobile clock without one: its code; a Suprema USB
// reader: its device id); a terminal whose folder is missing does not answer.
// Files (UTF-8, one record a line, fields separated by '|', trailing fields may be left out):
//   punches.txt   enroll|yyyy-MM-dd HH:mm:ss|verifyMode|inOutMode|workCode|doorID|eventType|tnaEvent
//                 e.g. "7|2026-12-13 08:00:00" (defaults 1|0|0|-1|0|0)
//   users.txt     enroll|name|password|privilege|enabled(1/0)|card|templates(base64)
//   clock.txt     the terminal clock's offset from this machine's clock, in seconds
//   workcodes.txt code|name
//   events.txt    door/relay events written by the terminal: yyyy-MM-dd HH:mm:ss|unlock|relay|seconds
//                 (also lock and reset)
//   suprema.txt   only on Suprema terminals: deviceID|deviceType (BSSDK device type, e.g. 1); a
//                 punch's eventType 0 reads there as 55, a verified punch
//   access.txt    Suprema schedules and access groups: schedule|id or group|id
//   config-N.bin  a Suprema configuration block N as the server last wrote it
//   read.txt      how many punches were already handed out as new records
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Devices
{
    public sealed class Punch
    {
        public string Enroll;
        public DateTime Date;
        public int VerifyMode = 1;
        public int InOutMode;
        public int WorkCode;
        public string DoorId = "-1";
        public int EventType;
        public int TnaEvent;
    }

    public sealed class TerminalUser
    {
        public string Enroll;
        public string Name = "";
        public string Password = "";
        public int Privilege;
        public bool Enabled = true;
        public string Card = "";
        public byte[] Templates = new byte[0];
    }

    public sealed class Terminal
    {
        private const string DateFormat = "yyyy-MM-dd HH:mm:ss";
        private static readonly object Sync = new object();

        private Terminal(string address, string folder)
        {
            Address = address;
            Folder = folder;
        }

        public string Address { get; }

        public string Folder { get; }

        public static string Root
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("DEVICES_STANDIN_DIR");
                if (string.IsNullOrEmpty(dir))
                {
                    dir = ConfigurationManager.AppSettings["DevicesStandinDir"];
                }

                return string.IsNullOrEmpty(dir) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Devices") : dir;
            }
        }

        /// <summary>The terminal at this address, or null when it does not answer.</summary>
        public static Terminal Open(string address)
        {
            if (string.IsNullOrWhiteSpace(address))
            {
                return null;
            }

            var folder = Path.Combine(Root, address.Trim());
            return Directory.Exists(folder) ? new Terminal(address.Trim(), folder) : null;
        }

        /// <summary>The terminals that have a suprema.txt: address, device id and device type.</summary>
        public static List<Tuple<string, uint, int>> SupremaTerminals()
        {
            var list = new List<Tuple<string, uint, int>>();
            if (!Directory.Exists(Root))
            {
                return list;
            }

            foreach (var folder in Directory.GetDirectories(Root).OrderBy(f => f, StringComparer.Ordinal))
            {
                var file = Path.Combine(folder, "suprema.txt");
                if (File.Exists(file))
                {
                    var f = Fields(File.ReadAllLines(file).FirstOrDefault(l => l.Trim().Length > 0) ?? "");
                    list.Add(Tuple.Create(Path.GetFileName(folder), UInt(f, 0), Int(f, 1, 0)));
                }
            }

            return list;
        }

        public List<Punch> ReadPunches()
        {
            return Lines("punches.txt").Select(l =>
            {
                var f = Fields(l);
                return new Punch
                {
                    Enroll = f[0],
                    Date = DateTime.ParseExact(f[1], DateFormat, CultureInfo.InvariantCulture),
                    VerifyMode = Int(f, 2, 1),
                    InOutMode = Int(f, 3, 0),
                    WorkCode = Int(f, 4, 0),
                    DoorId = f.Length > 5 && f[5] != "" ? f[5] : "-1",
                    EventType = Int(f, 6, 0),
                    TnaEvent = Int(f, 7, 0),
                };
            }).ToList();
        }

        /// <summary>The punches not yet handed out by an earlier call.</summary>
        public List<Punch> ReadNewPunches()
        {
            lock (Sync)
            {
                var all = ReadPunches();
                var read = Math.Min(Int(Lines("read.txt").ToArray(), 0, 0), all.Count);
                Write("read.txt", new[] { all.Count.ToString(CultureInfo.InvariantCulture) });
                return all.Skip(read).ToList();
            }
        }

        public void AddPunch(Punch p)
        {
            Append("punches.txt", string.Join("|", p.Enroll, p.Date.ToString(DateFormat, CultureInfo.InvariantCulture), p.VerifyMode, p.InOutMode, p.WorkCode, p.DoorId, p.EventType, p.TnaEvent));
        }

        /// <summary>Deletes the punches dated from start to stop, or all of them; gives how many went.</summary>
        public int ClearPunches(bool useDateLimit, DateTime start, DateTime stop)
        {
            lock (Sync)
            {
                var all = ReadPunches();
                var keep = useDateLimit ? all.Where(p => p.Date < start || p.Date > stop).ToList() : new List<Punch>();
                Write("punches.txt", new string[0]);
                Write("read.txt", new string[0]);
                keep.ForEach(AddPunch);
                return all.Count - keep.Count;
            }
        }

        public List<TerminalUser> ReadUsers()
        {
            return Lines("users.txt").Select(l =>
            {
                var f = Fields(l);
                return new TerminalUser
                {
                    Enroll = f[0],
                    Name = f.Length > 1 ? f[1] : "",
                    Password = f.Length > 2 ? f[2] : "",
                    Privilege = Int(f, 3, 0),
                    Enabled = f.Length <= 4 || f[4] != "0",
                    Card = f.Length > 5 ? f[5] : "",
                    Templates = f.Length > 6 && f[6] != "" ? Convert.FromBase64String(f[6]) : new byte[0],
                };
            }).ToList();
        }

        /// <summary>Adds the user or replaces the one with the same enroll number.</summary>
        public void SaveUser(TerminalUser user)
        {
            lock (Sync)
            {
                var users = ReadUsers().Where(u => u.Enroll != user.Enroll).ToList();
                users.Add(user);
                WriteUsers(users);
            }
        }

        /// <summary>Deletes one user, or every user when enroll is null; false when none went.</summary>
        public bool DeleteUser(string enroll)
        {
            lock (Sync)
            {
                var users = ReadUsers();
                var keep = enroll == null ? new List<TerminalUser>() : users.Where(u => u.Enroll != enroll).ToList();
                WriteUsers(keep);
                return keep.Count < users.Count;
            }
        }

        /// <summary>The terminal's clock.</summary>
        public DateTime Now => DateTime.Now.AddSeconds(Int(Lines("clock.txt").ToArray(), 0, 0));

        public void SetClock(DateTime deviceTime)
        {
            Write("clock.txt", new[] { ((long)(deviceTime - DateTime.Now).TotalSeconds).ToString(CultureInfo.InvariantCulture) });
        }

        public List<KeyValuePair<string, string>> ReadWorkCodes()
        {
            return Lines("workcodes.txt").Select(l => Fields(l)).Select(f => new KeyValuePair<string, string>(f[0], f.Length > 1 ? f[1] : "")).ToList();
        }

        public void SetWorkCode(string code, string name)
        {
            lock (Sync)
            {
                var codes = ReadWorkCodes().Where(c => c.Key != code).Select(c => c.Key + "|" + c.Value).ToList();
                codes.Add(code + "|" + Clean(name));
                Write("workcodes.txt", codes);
            }
        }

        /// <summary>Deletes one work code, or all of them when code is null.</summary>
        public void DeleteWorkCode(string code)
        {
            lock (Sync)
            {
                Write("workcodes.txt", code == null ? new List<string>() : ReadWorkCodes().Where(c => c.Key != code).Select(c => c.Key + "|" + c.Value).ToList());
            }
        }

        /// <summary>Opens a door or closes a relay for some seconds, as the terminal records it.</summary>
        public void Unlock(int relay, int seconds)
        {
            Record("unlock", relay, seconds);
        }

        /// <summary>Writes one door, relay or device event (unlock, lock, reset) to events.txt.</summary>
        public void Record(string what, int relay, int seconds)
        {
            Append("events.txt", string.Join("|", Now.ToString(DateFormat, CultureInfo.InvariantCulture), what, relay, seconds));
        }

        /// <summary>The lines of one of the terminal's files (see the layout above).</summary>
        public List<string> ReadLines(string file)
        {
            return Lines(file).ToList();
        }

        public void WriteLines(string file, IEnumerable<string> lines)
        {
            Write(file, lines);
        }

        private void WriteUsers(List<TerminalUser> users)
        {
            Write("users.txt", users.Select(u => string.Join("|", u.Enroll, Clean(u.Name), Clean(u.Password), u.Privilege, u.Enabled ? 1 : 0, Clean(u.Card), Convert.ToBase64String(u.Templates ?? new byte[0]))));
        }

        private IEnumerable<string> Lines(string file)
        {
            var path = Path.Combine(Folder, file);
            lock (Sync)
            {
                return File.Exists(path) ? File.ReadAllLines(path).Where(l => l.Trim().Length > 0).ToList() : new List<string>();
            }
        }

        private void Write(string file, IEnumerable<string> lines)
        {
            lock (Sync)
            {
                File.WriteAllLines(Path.Combine(Folder, file), lines);
            }
        }

        private void Append(string file, string line)
        {
            lock (Sync)
            {
                File.AppendAllText(Path.Combine(Folder, file), line + Environment.NewLine);
            }
        }

        private static string Clean(string value) => (value ?? "").Replace("|", " ").Replace("\r", " ").Replace("\n", " ");

        private static string[] Fields(string line) => line.Trim().Split('|').Select(s => s.Trim()).ToArray();

        private static int Int(string[] f, int i, int fallback) =>
            f.Length > i && int.TryParse(f[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : fallback;

        private static uint UInt(string[] f, int i) =>
            f.Length > i && uint.TryParse(f[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : 0;
    }
}

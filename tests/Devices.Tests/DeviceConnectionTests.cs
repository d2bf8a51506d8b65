using System;
using System.Data;
using System.IO;
using System.Linq;
using DeviceConnections;
using Xunit;

namespace Devices.Tests
{
    /// <summary>
    /// The connectors the service creates through SuportedDevices, over stand-in terminals kept as
    /// files in a folder of the test's own (DEVICES_STANDIN_DIR).
    /// </summary>
    public class DeviceConnectionTests : IDisposable
    {
        /// <summary>
        /// A new Guid per instance; xUnit builds one instance per test, so every test gets its own
        /// empty root.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "devices-tests-" + Guid.NewGuid().ToString("N"));

        public DeviceConnectionTests()
        {
            Directory.CreateDirectory(_root);
            // Set for the whole process, so connectors created later find terminals under this
            // root.
            Environment.SetEnvironmentVariable("DEVICES_STANDIN_DIR", _root);
        }

        public void Dispose()
        {
            // The recursive delete removes every terminal folder the test created.
            Directory.Delete(_root, true);
        }

        /// <summary>
        /// Creates one terminal's folder and writes its punches.txt, one line per punch; with no
        /// punches the file exists but is empty. The folder is returned so tests can read what the
        /// connector wrote.
        /// </summary>
        private string Terminal(string ip, params string[] punches)
        {
            var folder = Path.Combine(_root, ip);
            Directory.CreateDirectory(folder);
            File.WriteAllLines(Path.Combine(folder, "punches.txt"), punches);
            return folder;
        }

        /// <summary>
        /// Builds a ZkBioDevice at the given IP on port 4370 with serial SN1. The positional flags
        /// and zeros are the same in every test.
        /// </summary>
        private static DeviceConnection Zk(string ip)
        {
            var device = SuportedDevices.ZkBioDevice("11111111-1111-1111-1111-111111111111", "Entrance", "Hall", 0, ip, 4370, true, 1, true, false, false, null, "SN1",
                true, false, false, false, 0, false, 0, 0, 0, false, false, 0, false);
            device.Enable = true;
            return device;
        }

        [Fact]
        public void ZkConnectorReadsThePunchesOfItsTerminal()
        {
            // The first line has five fields, and its last, 3, comes back as dwWorkCode; the
            // second line has only an enroll number and a time.
            Terminal("10.0.0.5", "7|2026-12-13 08:01:02|1|0|3", "8|2026-12-13 17:30:00");
            var device = Zk("10.0.0.5");

            Assert.True(device.ConnectEthernet());
            // LOG_COUNT must report both punches.
            Assert.Equal(2, device.GetDeviceStatus((int)DeviceConnection.TimeTrackStatusDevice.LOG_COUNT));
            DataTable log = device.GetGeneralLogData(false, DateTime.Now, DateTime.Now);

            Assert.Equal(2, log.Rows.Count);
            Assert.Equal("7", log.Rows[0]["dwEnrollNumber"]);
            Assert.Equal(new DateTime(2026, 12, 13, 8, 1, 2), log.Rows[0]["dwDate"]);
            Assert.Equal(3, log.Rows[0]["dwWorkCode"]);
            Assert.Equal("8", log.Rows[1]["dwEnrollNumber"]);
            // A punch line without a door field yields the string -1 in doorID.
            Assert.Equal("-1", log.Rows[1]["doorID"]);
        }

        [Fact]
        public void ZkConnectorDoesNotConnectToATerminalThatDoesNotAnswer()
        {
            // No folder exists for this IP, which is how a terminal that does not answer is
            // represented.
            var device = Zk("10.0.0.99");

            Assert.False(device.ConnectEthernet());
            // After a failed connect, the read returns null rather than an empty table.
            Assert.Null(device.GetGeneralLogData(false, DateTime.Now, DateTime.Now));
        }

        [Fact]
        public void ClearLogEmptiesTheTerminalOrOnlyTheDatesAsked()
        {
            Terminal("10.0.0.6", "7|2026-12-10 08:00:00", "7|2026-12-13 08:00:00");
            var device = Zk("10.0.0.6");
            device.ConnectEthernet();

            // With the flag true, only punches between the two dates are removed: the punch three
            // days before the start survives, and the one inside the window goes.
            device.ClearLog(true, new DateTime(2026, 12, 12), new DateTime(2026, 12, 14));
            Assert.Equal(new DateTime(2026, 12, 10, 8, 0, 0), device.GetGeneralLogData(false, DateTime.Now, DateTime.Now).Rows.Cast<DataRow>().Single()["dwDate"]);

            // With the flag false the dates are not used and the whole log is cleared, which
            // LOG_COUNT then reports as 0.
            Assert.True(device.ClearLog(false, DateTime.Now, DateTime.Now));
            Assert.Equal(0, device.GetDeviceStatus((int)DeviceConnection.TimeTrackStatusDevice.LOG_COUNT));
        }

        [Fact]
        public void SetUserInfoStoresTheUserOnTheTerminal()
        {
            var folder = Terminal("10.0.0.7");
            var device = Zk("10.0.0.7");
            device.ConnectEthernet();

            Assert.True(device.SetUserInfo(42, "Ana Silva", "1234", 0, true, "998877", "", ""));
            // Storing the same enroll number again replaces its line instead of adding one, so the
            // file ends with a single line holding the new name.
            Assert.True(device.SetUserInfo(42, "Ana M. Silva", "1234", 0, true, "998877", "", ""));

            // The fields are number, name, password, the 0 argument, the true flag written as 1,
            // card, and one empty trailing field for the two empty arguments.
            Assert.Equal(new[] { "42|Ana M. Silva|1234|0|1|998877|" }, File.ReadAllLines(Path.Combine(folder, "users.txt")));
            // The delete succeeds once; a second delete of the same user returns false.
            Assert.True(device.DeleteEnrollData(42, 12));
            Assert.False(device.DeleteEnrollData(42, 12));
        }

        [Fact]
        public void SupremaConnectorReadsAPunchThroughSupremaServer()
        {
            // The line with enroll number 0 is not returned, so only the first punch comes back.
            var folder = Terminal("10.0.0.8", "1001|2026-12-13 09:15:00", "0|2026-12-13 09:16:00");
            // suprema.txt carries 5501, the same id passed to SupremaBioLiteConnector below.
            File.WriteAllText(Path.Combine(folder, "suprema.txt"), "5501|1");
            var device = SuportedDevices.SupremaBioLiteConnector("22222222-2222-2222-2222-222222222222", "Gate", "Hall", 5501, "10.0.0.8", 1471, 0, 0,
                new SupremaServer.SupremaServer(), true, true, false, false, false, false, 0, false, 0, 0, 0, false, false, 0, false);
            // InitSDK runs before the connect.
            device.InitSDK();

            Assert.True(device.ConnectEthernet());
            DataTable log = device.GetGeneralLogData(false, DateTime.Now, DateTime.Now);

            DataRow punch = log.Rows.Cast<DataRow>().Single();
            Assert.Equal("1001", punch["dwEnrollNumber"]);
            Assert.Equal(new DateTime(2026, 12, 13, 9, 15, 0), punch["dwDate"]);
        }

        [Fact]
        public void SupremaConnectorEnrollsAUserThroughSupremaServer()
        {
            var folder = Terminal("10.0.0.9");
            File.WriteAllText(Path.Combine(folder, "suprema.txt"), "5502|1");
            var server = new SupremaServer.SupremaServer();
            var device = SuportedDevices.SupremaXpassConnector("33333333-3333-3333-3333-333333333333", "Door", "Hall", 5502, "10.0.0.9", 1471, 0, 0,
                server, true, true, false, false, false, false, 0, false, 0, 0, 0, false, false, 0, false);
            // The connector gets the same server instance the test later reads users from, so the
            // enrolment can be checked through it.
            device.ConnectEthernet();

            Assert.True(device.SetUserInfo(42, "Ana Silva", "1234", 0, true, "998877", "", ""));

            // Exactly one user row must come back for that IP, with the number, password and card
            // passed to SetUserInfo.
            DataRow user = server.BuildAllUserInfoTable("10.0.0.9", false).Rows.Cast<DataRow>().Single();
            Assert.Equal("42", user["dwEnrollNumber"]);
            Assert.Equal("1234", user["password"]);
            Assert.Equal("998877", user["card"]);
            Assert.True(device.DeleteEnrollData(42, 12));
            // After the delete, users.txt still exists and is empty.
            Assert.Empty(File.ReadAllLines(Path.Combine(folder, "users.txt")));
        }

        [Fact]
        public void SupremaServerRelocksTheDoorOfEachOverlappingUnlock()
        {
            var first = Terminal("10.0.0.10");
            var second = Terminal("10.0.0.11");
            File.WriteAllText(Path.Combine(first, "suprema.txt"), "5503|1");
            File.WriteAllText(Path.Combine(second, "suprema.txt"), "5504|1");
            var server = new SupremaServer.SupremaServer();
            server.startService();

            // Two unlocks in a row on two terminals, with the third argument as the door, 0 and
            // then 1, so the two unlocks overlap in time.
            Assert.True(server.UnlockDoor("10.0.0.10", 1, 0));
            Assert.True(server.UnlockDoor("10.0.0.11", 1, 1));
            // The 2.5-second wait gives the server time to relock both doors.
            System.Threading.Thread.Sleep(2500);

            // Each terminal opens and then locks again the door asked for.
            Assert.Equal(new[] { "unlock|0", "lock|0" }, File.ReadAllLines(Path.Combine(first, "events.txt")).Select(l => string.Join("|", l.Split('|').Skip(1).Take(2))));
            Assert.Equal(new[] { "unlock|1", "lock|1" }, File.ReadAllLines(Path.Combine(second, "events.txt")).Select(l => string.Join("|", l.Split('|').Skip(1).Take(2))));
        }
    }
}

/*
 * Drives the push server over HTTP the way a terminal does, then checks both the reply text and
 * the rows the server leaves in the database. A class fixture creates a fresh database through
 * Logic, inserts a terminal and an employee, starts the server and stops it when disposed. xUnit
 * builds that fixture once for the whole class, so every test shares the same server, database and
 * terminal TEST001. Rows that one test inserts stay in place for later tests. A command is queued
 * by inserting a CommandsDevices row, handed out by a poll of getrequest, and marked done by a
 * post to devicecmd carrying its id.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using track.composition;
using track.domain;
using track.infrastructure.migration;
using Xunit;

namespace PushServer.Tests
{
    /// <summary>
    /// The push server as its Main starts it (Program.Start), over a database Logic created on the
    /// SQL Server stand-in (127.0.0.1, port SQLSERVER_PORT or 1433) with a push terminal TEST001
    /// (device number 1, push version below 3) and an employee number 5; the tests call it as a
    /// terminal does, on port PUSHSERVER_TEST_PORT (default 18084).
    /// </summary>
    public class PushServerFixture : IDisposable
    {
        public readonly Logic Logic;
        public readonly PushServer Server;
        public readonly string Url;
        /// <summary>
        /// Fresh keys for each fixture: they go into the inserts below, and the tests use them as
        /// filters when they query the rows the server writes.
        /// </summary>
        public readonly string IdDevice = Guid.NewGuid().ToString();
        public readonly string IdEmployee = Guid.NewGuid().ToString();

        public PushServerFixture()
        {
            string port = Environment.GetEnvironmentVariable("SQLSERVER_PORT") ?? "1433";
            // The "N" format gives 32 hex digits without hyphens, so each fixture gets its own
            // database with a plain identifier name.
            string connectionString = $"Server=127.0.0.1,{port};Database=pushtests{Guid.NewGuid():N};User Id=sa;Password=x";
            Logic = new Logic("", "", connectionString, false, AppDomain.CurrentDomain.BaseDirectory, "pt-PT", MigrationRunner.Version, true);
            // Checked in today: the day's attendance-log pull is not due, so a poll gets the queue.
            Logic.ExecuteCustom($@"INSERT INTO Devices (idDevices, name, serialNumber, number, enable, IsAdms, IsTimeDevice, pushVersion, DeleteMovimentsAfterImport, updatedAt)
                VALUES ('{IdDevice}', 'Push', 'TEST001', 1, 1, 1, 1, 0, 0, '{DateTime.Now:yyyy-MM-dd HH:mm:ss}')");
            // Employee number 5 and deviceNumber '5' are the values that the attendance post (PIN
            // 5) and the queued send-user commands ("5") must resolve to.
            Logic.ExecuteCustom($@"INSERT INTO Employees (idEmployees, number, deviceNumber, name, enable, typeOfApproval, createdAt)
                VALUES ('{IdEmployee}', 5, '5', 'Ana', 1, 0, '{DateTime.Now:yyyy-MM-dd HH:mm:ss}')");
            string serverPort = Environment.GetEnvironmentVariable("PUSHSERVER_TEST_PORT") ?? "18084";
            // The server starts only after the device and employee rows exist. int.Parse throws on
            // a non-numeric PUSHSERVER_TEST_PORT, which fails the fixture and so every test in the
            // class.
            Server = Program.Start(connectionString, int.Parse(serverPort));
            // The trailing slash lets the helpers append bare paths such as
            // "getrequest?SN=TEST001".
            Url = $"http://127.0.0.1:{serverPort}/iclock/";
        }

        public void Dispose()
        {
            // Called once, after the last test of the class.
            Server.Stop();
        }
    }

    /// <summary>
    /// Every test receives the same PushServerFixture instance, so queued commands and inserted
    /// rows are shared across tests.
    /// </summary>
    public class PushServerTests : IClassFixture<PushServerFixture>
    {
        private readonly PushServerFixture fixture;

        public PushServerTests(PushServerFixture fixture)
        {
            this.fixture = fixture;
        }

        private string Get(string path)
        {
            // GetStringAsync throws on a non-success status, and .Result wraps that in an
            // AggregateException, so an error reply fails the test instead of returning text.
            using (HttpClient client = new HttpClient())
                return client.GetStringAsync(fixture.Url + path).Result;
        }

        private string Post(string path, string body)
        {
            // Unlike Get, this returns the body whatever the status. Encoding.ASCII turns any
            // non-ASCII character into '?', which is why the bodies used here are plain ASCII.
            using (HttpClient client = new HttpClient())
                return client.PostAsync(fixture.Url + path, new StringContent(body, Encoding.ASCII, "text/plain")).Result.Content.ReadAsStringAsync().Result;
        }

        [Fact]
        public void The_command_poll_returns_the_commands_queued_for_the_terminal_and_its_answer_marks_them_done()
        {
            string idRestart = Guid.NewGuid().ToString();
            string idDelete = Guid.NewGuid().ToString();
            // The two createdAt values are two and one minutes ago, which makes the restart the
            // older row; the test expects it as the first line.
            fixture.Logic.ExecuteCustom($@"INSERT INTO CommandsDevices (idCommandsDevices, idDevices, idCommandsDevicesType, command, done, createdAt, idUsers, description) VALUES
                ('{idRestart}', '{fixture.IdDevice}', '{AppIdentifiers.idCommandsRestart}', '', 0, '{DateTime.Now.AddMinutes(-2):yyyy-MM-dd HH:mm:ss}', '{AppIdentifiers.idUsers}', 'Restart'),
                ('{idDelete}', '{fixture.IdDevice}', '{AppIdentifiers.idCommandsDeleteUsers}', '7', 0, '{DateTime.Now.AddMinutes(-1):yyyy-MM-dd HH:mm:ss}', '{AppIdentifiers.idUsers}', 'Delete 7')");

            // RemoveEmptyEntries drops the empty piece after the trailing newline, so the reply
            // must hold exactly two command lines.
            string[] lines = Get("getrequest?SN=TEST001").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);

            Assert.Equal(2, lines.Length);
            Assert.Matches("^C:ID6[0-9]{2,}:REBOOT$", lines[0]);
            Assert.Matches("^C:ID6[0-9]{2,}:DATA DELETE USERINFO PIN=7$", lines[1]);
            // Handed out, the commands wait for the terminal's answer instead of going out again.
            Assert.Equal("OK", Get("getrequest?SN=TEST001"));

            // Traced: "C:ID600:REBOOT".Split(':') gives ["C", "ID600", "REBOOT"], so index 1
            // ("ID600") is what goes into the ID field of the answer.
            string id = lines[0].Split(':')[1];
            Assert.Equal("OK", Post("devicecmd?SN=TEST001", $"ID={id}&Return=0&CMD=REBOOT\n"));
            // The CAST turns the uniqueidentifier into text for the string property. The
            // comparisons below ignore case because SQL Server prints the id in upper case, while
            // Guid.ToString gives lower case.
            var done = fixture.Logic.QueryCustom<CommandRow>($"SELECT CAST(idCommandsDevices AS nvarchar(50)) AS id, done FROM CommandsDevices WHERE idDevices = '{fixture.IdDevice}' ORDER BY createdAt").ToList();
            Assert.True(done.Single(x => x.id.Equals(idRestart, StringComparison.OrdinalIgnoreCase)).done);
            // The delete command was handed out but got no answer, so it keeps done = 0.
            Assert.False(done.Single(x => x.id.Equals(idDelete, StringComparison.OrdinalIgnoreCase)).done);
        }

        [Fact]
        public void A_posted_attendance_record_becomes_the_employee_s_movement()
        {
            // Today at 08:03:00. The seconds are zero, so the formatted text equals the stored
            // datetime in the queries below.
            DateTime date = DateTime.Today.AddHours(8).AddMinutes(3);

            // One record per line: PIN 5, the timestamp and five more tab-separated fields, ending
            // in a newline.
            string answer = Post("cdata?SN=TEST001&table=ATTLOG&Stamp=9999", $"5\t{date:yyyy-MM-dd HH:mm:ss}\t0\t1\t0\t0\t0\n");

            Assert.Equal("OK:1", answer);
            // deletedAt IS NULL counts only live movements. The match is on this employee and the
            // exact posted time.
            Assert.Equal(1, fixture.Logic.QueryCustom<CountRow>($"SELECT COUNT(*) AS n FROM Moviments WHERE deletedAt IS NULL AND idEmployee = '{fixture.IdEmployee}' AND date = '{date:yyyy-MM-dd HH:mm:ss}'").Single().n);
            // The raw record keeps the PIN as text and is flagged imported once the movement
            // exists.
            Assert.Equal(1, fixture.Logic.QueryCustom<CountRow>($"SELECT COUNT(*) AS n FROM MovimentsFromDevice WHERE idDevices = '{fixture.IdDevice}' AND dwEnrollNumber = '5' AND imported = '1'").Single().n);
        }

        /// <summary>A "Send user" row queued for the device, as the portal's Core.SendUsersCommand writes it.</summary>
        private string Queue(string idDevice, string number, int privilege, int doorsInBio)
        {
            string id = Guid.NewGuid().ToString();
            // The command is 16 pipe-separated fields: number, five True, privilege, doorsInBio,
            // then eight True. For example, Queue(d, "901", 99, 15) writes
            // "901|True|True|True|True|True|99|15|True|…".
            fixture.Logic.ExecuteCustom($@"INSERT INTO CommandsDevices (idCommandsDevices, idDevices, idCommandsDevicesType, command, done, createdAt, idUsers, description) VALUES
                ('{id}', '{idDevice}', '{AppIdentifiers.idCommandsSendUser}', '{number}|True|True|True|True|True|{privilege}|{doorsInBio}|True|True|True|True|True|True|True|True', 0, '{DateTime.Now:yyyy-MM-dd HH:mm:ss}', '{AppIdentifiers.idUsers}', 'Send {number}')");
            // Returned so the caller can look the row up later and check its done flag.
            return id;
        }

        /// <summary>A time zone (numbered as it is stored) given to employee 5 on the device; its number.</summary>
        private int GiveTimeZone(string idDevice, string name)
        {
            string idTimeZones = Guid.NewGuid().ToString();
            // Number is left out of the insert; the database assigns it, and it is read back on
            // the last line.
            fixture.Logic.ExecuteCustom($"INSERT INTO TimeZones (idTimeZones, name, Active) VALUES ('{idTimeZones}', '{name}', 1)");
            // The schedule runs from today to a year ahead, so today falls inside it. doorsInBio
            // and floorsInEc16 are both 0.
            fixture.Logic.ExecuteCustom($@"INSERT INTO TimeZonesEmployeesSchedules (idTimeZonesEmployeesSchedules, idTimeZones, idEmployees, idDevices, startDate, endDate, doorsInBio, floorsInEc16)
                VALUES (NEWID(), '{idTimeZones}', '{fixture.IdEmployee}', '{idDevice}', '{DateTime.Today:yyyy-MM-dd}', '{DateTime.Today.AddYears(1):yyyy-MM-dd}', 0, 0)");
            // CountRow is reused here only because the alias n maps onto its int property.
            return fixture.Logic.QueryCustom<CountRow>($"SELECT Number AS n FROM TimeZones WHERE idTimeZones = '{idTimeZones}'").Single().n;
        }

        [Fact]
        public void An_older_protocol_terminal_gets_the_user_with_its_time_zone_on_the_terminal()
        {
            int number = GiveTimeZone(fixture.IdDevice, "Office hours");
            Queue(fixture.IdDevice, "5", 0, 0);

            // Traced for a time zone numbered 12: {number:D4} gives "0012", so the expected field
            // is TZ=0001001200000000. The \t and \n are real characters and match literally. The
            // pattern has no anchors, so it may match anywhere in the reply.
            Assert.Matches($"C:ID6[0-9]+:DATA UPDATE USERINFO PIN=5\tName=Ana\tPri=0\tPasswd=\tCard=\tGrp=1\tTZ=0001{number:D4}00000000\n", Get("getrequest?SN=TEST001"));
        }

        [Fact]
        public void A_version_3_terminal_gets_the_grant_of_a_user_saved_and_synced_on_a_terminal_without_doors()
        {
            string idDevice = Guid.NewGuid().ToString();
            // A second terminal, number 3 with pushVersion 3, so its poll is separate from
            // TEST001's queue. DevID=3 in the expected line is this device number.
            fixture.Logic.ExecuteCustom($@"INSERT INTO Devices (idDevices, name, serialNumber, number, enable, IsAdms, IsTimeDevice, pushVersion, DeleteMovimentsAfterImport, updatedAt)
                VALUES ('{idDevice}', 'Push 3', 'TEST003', 3, 1, 1, 1, 3, 0, '{DateTime.Now:yyyy-MM-dd HH:mm:ss}')");
            int number = GiveTimeZone(idDevice, "Night hours");
            Queue(idDevice, "5", 0, 0);

            // Here the time zone number appears unpadded, unlike the four-digit form in the older
            // protocol's TZ field.
            Assert.Contains($"DATA UPDATE usereleauthorize Pin=5\tAuthorizeTimezoneId={number}\tAuthorizeFloorId=0\tAuthorizeFloors=F\tDevID=3", Get("getrequest?SN=TEST003"));
        }

        [Fact]
        public void A_visitors_row_sends_the_visitor_with_its_card_and_the_answer_marks_it_done()
        {
            string idVisitors = Guid.NewGuid().ToString();
            // Visitor number 901 is the number that the queued command names.
            fixture.Logic.ExecuteCustom($"INSERT INTO Visitors (idVisitors, number, name, active) VALUES ('{idVisitors}', 901, 'Vera', 1)");
            fixture.Logic.ExecuteCustom($"INSERT INTO VisitorCardRequisition (idVisitorCardRequisition, idVisitor, cardNumber, requisitionDate) VALUES (NEWID(), '{idVisitors}', '7654321', '{DateTime.Now:yyyy-MM-dd}')");
            // Privilege 99 comes back as Pri=99 in the expected line.
            string idCommand = Queue(fixture.IdDevice, "901", 99, 15);

            string line = Get("getrequest?SN=TEST001");
            // Anchored with ^ and $, so the whole poll reply must be this single line. The card
            // brackets are escaped for the regex, and TZ is all zeros because no time zone is
            // given to this visitor.
            Assert.Matches("^C:ID6[0-9]+:DATA UPDATE USERINFO PIN=901\tName=Vera\tPri=99\tPasswd=\tCard=\\[7654321\\]\tGrp=1\tTZ=0000000000000000\n$", line);
            // The reply is ignored; the outcome is checked through the done flag in the database.
            Post("devicecmd?SN=TEST001", $"ID={line.Split(':')[1]}&Return=0&CMD=DATA\n");
            Assert.True(fixture.Logic.QueryCustom<CommandRow>($"SELECT CAST(idCommandsDevices AS nvarchar(50)) AS id, done FROM CommandsDevices WHERE idCommandsDevices = '{idCommand}'").Single().done);
        }

        [Fact]
        public void A_terminal_with_no_device_row_is_answered_OK_and_sent_nothing()
        {
            // UNKNOWN9 matches no Devices row.
            Assert.Equal("OK", Get("getrequest?SN=UNKNOWN9"));
        }

        /// <summary>
        /// The property names match the SQL aliases id, done and n used in the queries.
        /// </summary>
        public class CommandRow
        {
            public string id { get; set; }
            public bool done { get; set; }
        }

        public class CountRow
        {
            public int n { get; set; }
        }
    }
}

using System;
using System.IO;
using System.Linq;
using track.domain;
using Xunit;

namespace Service.Tests
{
    /// <summary>
    /// The scheduled jobs through the service as its host runs it: the punches of a stand-in
    /// terminal (stubs/Devices) imported and the day recomputed, after one tick.
    /// </summary>
    public class DeviceImportTests
    {
        private static DateTime Time(int hour) => new DateTime(1900, 1, 1, hour, 0, 0);

        [Fact]
        public void One_tick_imports_a_terminals_two_punches_as_movements_and_recomputes_their_day()
        {
            DateTime day = DateTime.Today.AddDays(-1);
            string terminals = Path.Combine(Path.GetTempPath(), "svc-terminals-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(terminals, "10.0.0.7"));
            File.WriteAllLines(Path.Combine(terminals, "10.0.0.7", "punches.txt"), new[] { $"7|{day:yyyy-MM-dd} 09:00:00", $"7|{day:yyyy-MM-dd} 17:00:00" });
            Environment.SetEnvironmentVariable("DEVICES_STANDIN_DIR", terminals);

            using (var service = new ServiceTry())
            {
                Guid employee = Guid.NewGuid();
                service.Execute("INSERT INTO Employees (idEmployees, number, name, enable, createdAt) VALUES (@Id, 7, 'Ana Silva', 1, @Now)", new { Id = employee, Now = DateTime.Now });
                service.Execute(@"INSERT INTO Devices (idDevices, name, Enable, Ethernet, ipAddress, Port, number, type, IsTimeDevice)
                    VALUES (NEWID(), 'Entrance', 1, 1, '10.0.0.7', 4370, 1, @Type, 1)", new { Type = AppIdentifiers.idDevicesTypeZKBio });
                service.AddDueService(AppIdentifiers.idCloudServiceTypeImportMoviments, "A import", numberDaysBack: 3);
                service.Start();

                service.Tick();

                Assert.Equal(2, service.Scalar<int>("SELECT COUNT(*) FROM Moviments WHERE idEmployee = @Id AND deletedAt IS NULL", new { Id = employee }));
                Assert.Equal(0, service.Scalar<int>("SELECT COUNT(*) FROM MovimentsFromDevice WHERE imported <> 1"));

                // The recalculation job of the next tick: the days back to yesterday.
                service.AddDueService(AppIdentifiers.idCloudServiceTypeRecalcData, "B recalc", numberDaysBack: 3);
                service.Tick();

                Assert.Equal(1, service.Scalar<int>("SELECT COUNT(*) FROM WorkResume WHERE idEmployee = @Id AND date = @Day AND deletedAt IS NULL", new { Id = employee, Day = day }));
            }
        }

        /// <summary>A terminal that deletes its log after each import keeps it when a batch before the last one fails to be stored
        /// (here the 150 punches' first batch, refused by a unique index as a timeout would fail it), so those punches are read again.</summary>
        [Fact]
        public void A_failed_batch_before_the_last_keeps_the_terminals_log()
        {
            DateTime day = DateTime.Today.AddDays(-1);
            string terminals = Path.Combine(Path.GetTempPath(), "svc-terminals-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(terminals, "10.0.0.8"));
            string punches = Path.Combine(terminals, "10.0.0.8", "punches.txt");
            File.WriteAllLines(punches, new[] { $"7|{day.AddMinutes(10):yyyy-MM-dd HH:mm:ss}|4" }
                .Concat(Enumerable.Range(0, 150).Select(i => $"7|{day.AddMinutes(i):yyyy-MM-dd HH:mm:ss}")));
            Environment.SetEnvironmentVariable("DEVICES_STANDIN_DIR", terminals);

            using (var service = new ServiceTry())
            {
                service.Execute(@"INSERT INTO Devices (idDevices, name, Enable, Ethernet, ipAddress, Port, number, type, IsTimeDevice, DeleteMovimentsAfterImport)
                    VALUES (NEWID(), 'Entrance', 1, 1, '10.0.0.8', 4370, 1, @Type, 1, 1)", new { Type = AppIdentifiers.idDevicesTypeZKBio });
                service.Execute("CREATE UNIQUE INDEX IX_OnePunchASecond ON MovimentsFromDevice (idDevices, dwEnrollNumber, dwDate)");
                service.AddDueService(AppIdentifiers.idCloudServiceTypeImportMoviments, "A import", numberDaysBack: 3);
                service.Start();

                service.Tick();

                Assert.Equal(151, File.ReadAllLines(punches).Length);
            }
        }

        /// <summary>An entry rule at 08:30 and an exit rule at 17:30 on every day give yesterday's entry at 08:30 and exit at 17:30, with
        /// UseLocalTime on (README's service try); off, the time engine stamps these live movements with the time they are added.</summary>
        [Fact]
        public void Automatic_ins_and_outs_give_the_entry_and_exit_at_their_rules_times()
        {
            DateTime day = DateTime.Today.AddDays(-1);
            using (var service = new ServiceTry())
            {
                Guid employee = Guid.NewGuid();
                service.Execute("INSERT INTO Employees (idEmployees, number, name, enable, createdAt) VALUES (@Id, 7, 'Ana Silva', 1, @Now)", new { Id = employee, Now = DateTime.Now });
                foreach (var (time, type) in new[] { ("08:30:00", AppIdentifiers.idMovimentsTypeEntryWork), ("17:30:00", AppIdentifiers.idMovimentsTypeExitWork) })
                {
                    service.Execute(@"INSERT INTO EmployeesAutomaticInsOuts (idEmployeesAutomaticInsOuts, AccordingToSchedule, active, BeginDate, EndDate, lastRun, DaysToRepeat, idEmployee, MovimentType, time, RandomTime)
                        VALUES (NEWID(), 0, 1, @Day, @End, @Last, '1;2;3;4;5;6;7', @Employee, @Type, @Time, @Zero)",
                        new { Day = day, End = day.AddDays(1).AddSeconds(-1), Last = day.AddDays(-1), Employee = employee, Type = type, Time = time, Zero = Time(0) });
                }
                service.SetParameter("UseLocalTime", "True");
                service.Start();

                service.CheckAutomaticInsOuts();

                var movements = service.Logic.MovementRepository.GetList(new System.Collections.Generic.List<Guid> { employee }, day, DateTime.Now.AddMinutes(1));
                Assert.Equal(new[] { (day.AddHours(8.5), AppIdentifiers.idMovimentsTypeEntryWork), (day.AddHours(17.5), AppIdentifiers.idMovimentsTypeExitWork) },
                    movements.Select(m => (m.Date, m.MovimentType)));
            }
        }
    }
}

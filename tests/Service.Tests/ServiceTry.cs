using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Threading;

using track.application.Logic;
using track.composition;
using track.infrastructure.migration;

namespace Service.Tests
{
    /// <summary>
    /// A try of the service as its host runs it: a new database on the SQL Server stand-in made by
    /// Logic, an AppSettings.txt beside timetrackService.exe encoded with Globals.Encode and the
    /// key file, and timetrackService created the way OnStart creates it, in an application domain
    /// whose entry assembly is timetrackService.exe (its Main run there returns at once outside
    /// mono-service), so the constructor finds its settings beside the exe.
    /// </summary>
    internal sealed class ServiceTry : IDisposable
    {
        internal static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;
        private AppDomain _domain;
        private ServiceRunner _runner;

        internal ServiceTry()
        {
            string port = Environment.GetEnvironmentVariable("SQLSERVER_PORT") ?? "1433";
            ConnectionString = $"Server=127.0.0.1,{port};Database=svc_{Guid.NewGuid():N};User Id=sa;Password=x";
            Logic = new Logic("", "", ConnectionString, false, Folder, "pt-PT", MigrationRunner.Version, true);
            Logic.LoadParameters("", false);
        }

        internal string ConnectionString { get; }

        /// <summary>The database as another program (the portal) sees it.</summary>
        internal Logic Logic { get; }

        /// <summary>Writes the settings (fields by position, as 008 writes them) and creates the service.</summary>
        internal void Start(params (int Field, string Value)[] settings)
        {
            string[] fields = new string[75];
            for (int i = 0; i < fields.Length; i++) fields[i] = "";
            fields[0] = "PT"; fields[1] = "False"; fields[2] = ConnectionString; fields[3] = "False";
            fields[6] = Path.Combine(Folder, "Images"); fields[7] = Path.Combine(Folder, "BD"); fields[8] = Path.Combine(Folder, "ServiceReports");
            fields[10] = "True"; fields[12] = "False"; fields[13] = "10"; fields[14] = "False"; fields[15] = "False"; fields[16] = "False"; fields[17] = "False";
            fields[18] = "True"; fields[19] = "False"; fields[20] = "False"; fields[21] = "30"; fields[22] = "True"; fields[23] = "False"; fields[24] = "False";
            fields[41] = "False"; fields[42] = "False"; fields[47] = "False"; fields[63] = "False";
            foreach (var (field, value) in settings) fields[field] = value;
            File.WriteAllText(Path.Combine(Folder, "AppSettings.txt"), Globals.Encode(string.Join("|", fields), Folder));

            // The service's appSettings (its timetrackService.exe.config) point at the stand-ins.
            string config = Path.Combine(Folder, "timetrackService.exe.config");
            File.WriteAllText(config, "<?xml version=\"1.0\"?><configuration><appSettings>" +
                $"<add key=\"SmsGatewayUrl\" value=\"{Environment.GetEnvironmentVariable("SMS_STANDIN_URL") ?? "http://127.0.0.1:5093/"}\" />" +
                $"<add key=\"timetrackService_TalrirelSAP_ZWS_HR_EMPLOYEE\" value=\"{(Environment.GetEnvironmentVariable("HR_STANDIN_URL") ?? "http://127.0.0.1:5091/").TrimEnd('/')}/sap/\" />" +
                "</appSettings></configuration>");
            _domain = AppDomain.CreateDomain("service " + Guid.NewGuid(), null, new AppDomainSetup { ApplicationBase = Folder, ConfigurationFile = config });
            _domain.ExecuteAssembly(Path.Combine(Folder, "timetrackService.exe"));
            _runner = (ServiceRunner)_domain.CreateInstanceAndUnwrap(typeof(ServiceRunner).Assembly.FullName, typeof(ServiceRunner).FullName);
            _runner.Create();
        }

        /// <summary>One tick of the host (ProcessService), then waits for the maintenance pass and the scheduled rows it started.</summary>
        internal void Tick() => _runner.Tick();

        /// <summary>The manual SMS to send, sent as CheckSMS sends them once the licence grants SMS (the licence server grants none).</summary>
        internal void SendManualSmsBehindTheLicence() => _runner.SendManualSmsBehindTheLicence();

        /// <summary>What the service runs for its automatic ins and outs (from 03:00 to 07:59): every employee's rules, through its own Logic.</summary>
        internal void CheckAutomaticInsOuts() => _runner.CheckAutomaticInsOuts();

        internal T Scalar<T>(string sql, object parameters = null) => Logic.GenericRepository.QueryScalar<T>(sql, parameters);

        internal void Execute(string sql, object parameters = null) => Logic.GenericRepository.ExecuteCustom(sql, parameters);

        /// <summary>A row of the Parameters table, as the portal's configuration pages save it.</summary>
        internal void SetParameter(string name, string value) => Execute("UPDATE Parameters SET value = @Value WHERE name = @Name", new { Name = name, Value = value });

        /// <summary>A scheduled service row of the given type, due now.</summary>
        internal Guid AddDueService(Guid type, string name, int numberDaysBack = 0, string fileName = "", string apiUrl = "", string login = "", string pass = "")
        {
            Guid id = Guid.NewGuid();
            Execute(@"INSERT INTO CloudService (idCloudService, active, allEmployees, idCloudServiceType, name, repeat, date, daysToRepeat, time, repeatTime,
                    timeToRepeat, repeatDuration, numberDaysBack, fileName, apiUrl, sqlLogin, sqlPass, nextRun, createdAt)
                VALUES (@Id, 1, 1, @Type, @Name, 1, @Date, '1234567', '03:00', 0, '', '', @Days, @File, @Api, @Login, @Pass, @Due, @Date)",
                new { Id = id, Type = type, Name = name, Date = DateTime.Now.Date.AddDays(-1), Days = numberDaysBack, File = fileName, Api = apiUrl, Login = login, Pass = pass, Due = DateTime.Now.AddMinutes(-1) });
            return id;
        }

        public void Dispose()
        {
            if (_domain != null) AppDomain.Unload(_domain);
        }
    }

    /// <summary>The service inside its application domain.</summary>
    public sealed class ServiceRunner : MarshalByRefObject
    {
        private time.track.timetrackService _service;

        public void Create()
        {
            _service = new time.track.timetrackService("", false);
        }

        public void CheckAutomaticInsOuts()
        {
            var logic = (global::track.composition.Logic)typeof(time.track.timetrackService).GetField("Logic", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_service);
            logic.Core.CheckAutomaticInsOuts(null);
        }

        public void Tick()
        {
            _service.ProcessService();
            var shutdown = (ManualResetEvent)typeof(time.track.timetrackService).GetField("m_shutdownEvent", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_service);
            shutdown?.WaitOne(TimeSpan.FromMinutes(3));
            var running = (System.Collections.Generic.List<string>)typeof(time.track.timetrackService).GetField("RunningServices", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_service);
            // The scheduled rows run on threads of their own; each is in RunningServices while it runs.
            for (int i = 0; i < 1800 && (running.Count > 0 || i < 10); i++) Thread.Sleep(100);
        }

        /// <summary>CheckSMS's manual SMS step after its licence steps: each sent through the gateway, its send date and the gateway's id stored.</summary>
        public void SendManualSmsBehindTheLicence()
        {
            var db = (DataLayer.DataLayer)typeof(time.track.timetrackService).GetField("DbMethods", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_service);
            int id = 0;
            foreach (DataRow row in db.GetManualSMSToSend().Rows)
                if (time.track.SmsService.SendSMS(row["number"].ToString(), row["message"].ToString(), _service.ClientSMS, ref id))
                    db.UpdateManualSMS(row["idManualSMS"].ToString(), DateTime.Now, id);
        }
    }
}

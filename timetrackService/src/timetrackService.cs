/*
 * Builds and starts one client's background time-tracking service. The constructor first reads a
 * pipe-separated settings file into the public properties, then creates the shared Logic and
 * DataLayer objects from those values. It then loads runtime parameters, records this machine's
 * service version in the database and stores the licence permissions. Last, it resets the
 * scheduling timestamps used to throttle periodic jobs. The steps run in a fixed order, and a
 * failure in the settings stage stops construction early and leaves every later field unset.
 */
using DataLayer;
using ExcelDataReader.Exceptions;
using SupremaServer;
using System;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.ServiceProcess;
using System.Threading;
using System.Web.Services.Description;
using track.application.Logic;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Logic.ImportExport;
using track.composition;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;

namespace time.track
{
    partial class timetrackService
    {
        /// <summary>
        /// Every public property below is filled positionally by LoadAppParameters from the decoded
        /// settings file, and a default applies when the file has too few fields for a position.
        /// </summary>
        public bool UseSQLLite { get; set; }
        public string SqlConnectionString { get; set; }
        public bool UseCloud { get; set; }
        /// <summary>
        /// The true initializer holds only until LoadAppParameters runs. Once the settings file is
        /// read, a file with 18 or fewer fields sets this to false.
        /// </summary>
        public bool CloseDays { get; set; } = true;
        /// <summary>
        /// DataTables kept as instance state for report building; nothing here fills them, so they
        /// stay null after construction.
        /// </summary>
        DataTable _dtEmployeesReport;
        DataTable _dtAccessReport;
        DataTable _dtEmployeesMissingSchedule;

        /// <summary>
        /// Folder of the entry assembly, set once in the constructor and used as the base for the
        /// settings file, the executable path and the default folders.
        /// </summary>
        readonly string PathDirectory;
        public string PathToExe { get; set; }
        public string Language { get; set; }
        public string TimetrackPortalURL { get; set; }
        public string Pictures { get; set; }
        public string PathSaveBackupFiles { get; set; }
        public string SaveReportsFiles { get; set; }
        public bool SendAttachEmails { get; set; }
        public bool ForceAbort { get; set; }
        public int TimeToKillThread { get; set; }
        public bool CheckPing { get; set; }
        public bool OnlyTimeDevices { get; set; }
        public bool NeedToProcessPlayAlarm { get; set; }
        public bool NeedToProcessEmployeesDeleted { get; set; }
        public bool NeedToProcessNotTratedMoviments { get; set; }
        public bool NeedToProcessNotTratedTaskMoviments { get; set; }
        public int ToleranceToSendSMS { get; set; }
        public bool MovimentsWithouTreatment { get; set; }
        public bool MovimentsByCreatedAt { get; set; }
        public bool NeedToProcessSAPWS { get; set; }
        public string FolderSAPIn { get; set; }
        public string FolderSAPOut { get; set; }
        public string NameFileAbsences { get; set; }
        public string NameFileChangeScale { get; set; }
        public string NameFileChangeSchedules { get; set; }
        public string NameFileExtraHours { get; set; }
        public string NameFileIDs { get; set; }
        public string NameFileMoviments { get; set; }
        public string NameFileNightWork { get; set; }
        public string NameFilePresences { get; set; }
        public string NameFileVacations { get; set; }
        public string PrimaveraFolderLocation { get; set; }
        public string PrimaveraFilename { get; set; }
        public string ExcelLocation { get; set; }
        public string FolderDrarilinExport { get; set; }
        public string NameFileDrarilin { get; set; }
        public bool ConvertCardDrarilin { get; set; }
        public bool NeedNetworkCredentials { get; set; }
        public string ClientId { get; set; }
        public string InfosMULTIFolderLocation { get; set; }
        public string NetworkCredentialsLogin { get; set; }
        public string NetworkCredentialsPassword { get; set; }
        public string NetworkCredentialsDomain { get; set; }
        public bool ImportMovementsBeforeExport { get; set; }

        public string URLLogin { get; set; }
        public string URLLogout { get; set; }
        public string URLOpenCompany { get; set; }
        public string URLGetTasks { get; set; }
        public string URLGetTasksByID { get; set; }
        public string URLUpdateState { get; set; }
        public string URLFinish { get; set; }
        public string EticadataLogin { get; set; }
        public string EticadataPassword { get; set; }
        public string EticadataLanguage { get; set; }
        public string EticadataServer { get; set; }
        public string EticadataSystem { get; set; }
        public string EticadataCompany { get; set; }
        public string EticadataExercise { get; set; }
        public string EticadataSection { get; set; }

        public bool ProccessReceivedSMS { get; set; }
        public string ClientSMS { get; set; }

        public string URLGop { get; set; }
        public string URLGopEmployees { get; set; }
        public string URLEmployees { get; set; }
        public string URLSgmApi { get; set; }

        public string HydraSgmServer { get; set; }
        public string HydraSgmDatabase { get; set; }
        public string HydraSgmLogin { get; set; }
        public string HydraSgmPassword { get; set; }

        public string NameFileAbsencesSapAO { get; set; }
        public string NameFileExtraHoursSapAO { get; set; }

        /// <summary>
        /// Each step reads values set by the one before it. Settings must load before Logic exists,
        /// Logic before DataLayer, and parameters before the version row and licence. When the
        /// settings fail to load, the method returns at once and Logic, DbMethods, Licence and
        /// every later field stay null, so callers must not use the instance.
        /// </summary>
        public timetrackService(string clientId, bool onlyCheckDatabase)
        {
            ClientId = clientId;
            // Assembly.GetEntryAssembly is used, so the folder is that of the process's main
            // executable, not necessarily this class's assembly.
            PathDirectory = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);

            global::track.infrastructure.logging.AppLog.Log.Info("timetrackService work: " + clientId);

            // LoadAppParameters logs its own error; this second log line adds the client id so the
            // failing client can be told apart.
            if (!LoadAppParameters())
            {
                global::track.infrastructure.logging.AppLog.Log.Error("Error loading app parameters. Check configuration " + clientId, null);
                return;
            }

            Licence = new time.track.framework.Licence();
            // The version string passed in is this assembly's version, the same value later
            // written to the AppVersion row.
            Logic = new global::track.composition.Logic(ClientId, "", SqlConnectionString, UseCloud ? true : false, PathDirectory, Language, Assembly.GetExecutingAssembly().GetName().Version.ToString(), true);
            // DataLayer takes the connection strings that Logic resolved (Logic.ConnectionString
            // and Logic.CloudConnectionString), not the raw SqlConnectionString read from the
            // settings file.
            DbMethods = new DataLayer.DataLayer(ClientId, "", Logic.ConnectionString, UseCloud ? true : false, Logic.CloudConnectionString);

            // With onlyCheckDatabase set, construction stops once the database objects exist. No
            // version row is written, and sap, drarilin, primavera, the licence permissions and
            // the start timestamps stay unset.
            if (onlyCheckDatabase)
                return;

            sap = new global::track.application.Logic.ImportExport.SAP(Logic);
            drarilin = new global::track.application.Logic.ImportExport.Drarilin(Logic);
            primavera = new global::track.application.Logic.ImportExport.Primavera();

            // LoadParameters must run before the version row is written and before licence
            // permissions are assigned, because both go through Logic.CrudService and
            // Logic.Parameters.
            LoadParameters();

            // Looks up the version row keyed by app name "Service" plus this machine's hardware
            // id. Only the first match is used, so each machine keeps at most one row in practice:
            // update when found, insert when not.
            var appVersion = Logic.CrudService.GetByColumns<global::track.domain.Entities.AppVersionDto>(new Dictionary<string, object>
            {
                { "App", "Service" },
                { "HardwareID", time.track.framework.Licence.GetHardwareID() }
            }).FirstOrDefault();

            // Version and local IP are read once and written in both branches, so the stored row
            // always reflects the current run.
            var version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            var ipAddress = NetworkHelper.LocalIPAddress();

            if (appVersion == null)
            {
                Logic.CrudService.Add<global::track.domain.Entities.AppVersionDto>(new global::track.domain.Entities.AppVersionDto()
                {
                    App = "Service",
                    Version = version,
                    HardwareID = time.track.framework.Licence.GetHardwareID(),
                    Ip = ipAddress,
                    Port = 8220
                });
            }
            else
            {
                // The update branch overwrites only Version, Ip and Port; other columns of the
                // existing row keep their values.
                appVersion.Version = version;
                appVersion.Ip = ipAddress;
                appVersion.Port = 8220;
                Logic.CrudService.Update<global::track.domain.Entities.AppVersionDto>(appVersion);
            }

            // The local licence result is always computed. In cloud mode it is replaced by the
            // cloud lookup for this client, so only one of the two results is kept.
            Logic.Parameters.TimeTrackPermitions = Licence.GetLicenceInfo("Service");

            if (UseCloud)
                Logic.Parameters.TimeTrackPermitions = Licence.GetLicenceInfoCloud(ClientId, Logic, "Service");

            // Runs last, so every newly constructed instance restarts all job timers from the
            // current time, including the static ones shared across instances.
            LoadStartParameters();

            global::track.infrastructure.logging.AppLog.Log.Info("timetrackService working: " + clientId);
        }

        /// <summary>
        /// Returns false, without throwing, when the settings file is missing or any field fails to
        /// convert. In both cases the properties already assigned keep their values and the rest
        /// keep their defaults.
        /// </summary>
        bool LoadAppParameters()
        {
            try
            {
                var parentDir = Directory.GetParent(PathDirectory).ToString();
                var exeFileName = "timetrackService.exe";

                // Path.Combine with the fixed executable name gives the service binary's full path
                // inside PathDirectory.
                PathToExe = Path.Combine(PathDirectory, exeFileName);

                AppLog.Log.Debug("CurrentDirectory: " + Environment.CurrentDirectory);
                AppLog.Log.Debug("BaseDirectory: " + AppDomain.CurrentDomain.BaseDirectory);

                // Setting the process working directory to the application base folder makes later
                // relative file paths resolve next to the executable, whatever directory the
                // process started in.
                Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;

                var sFileContent = Path.Combine(PathDirectory, "AppSettings.txt");

                // A missing file is treated as "not configured yet" and fails the load, rather
                // than running on built-in defaults.
                if (File.Exists(sFileContent))
                {
                    string fileParameters = File.ReadAllText(sFileContent);
                    // The decoded text is split on '|' and each index maps to one property.
                    // Indexes 4, 9 and 11 are not read. A file with 22 fields, for example, sets
                    // values up to index 21 (ToleranceToSendSMS), and every later property takes
                    // its default.
                    string[] parameters = Globals.Decode(fileParameters, PathDirectory).Split('|');

                    // Every line below follows one pattern. The Length check comes first, so a
                    // short file never indexes past the end of the array.
                    Language = parameters.Length > 0 ? parameters[0] : "PT";
                    // The && short-circuits, so a missing position yields false. Present text must
                    // be "True" or "False" (any case); other text makes Convert.ToBoolean throw
                    // FormatException, which aborts the whole load through the catch below.
                    UseSQLLite = parameters.Length > 1 && Convert.ToBoolean(parameters[1]);
                    SqlConnectionString = parameters.Length > 2 ? parameters[2] : "";
                    UseCloud = parameters.Length > 3 && Convert.ToBoolean(parameters[3]);

                    TimetrackPortalURL = parameters.Length > 5 ? parameters[5] : "";
                    // Folder defaults are built by appending a subfolder to PathDirectory with a
                    // backslash, giving Windows-style paths.
                    Pictures = parameters.Length > 6 ? parameters[6] : PathDirectory + @"\Images";
                    PathSaveBackupFiles = parameters.Length > 7 ? parameters[7] : PathDirectory + @"\BD";
                    SaveReportsFiles = parameters.Length > 8 ? parameters[8] : PathDirectory + @"\ServiceReports";
                    // Unlike the && lines, these ternary flags default to true when their position
                    // is absent.
                    SendAttachEmails = parameters.Length > 10 ? Convert.ToBoolean(parameters[10]) : true;
                    ForceAbort = parameters.Length > 12 && Convert.ToBoolean(parameters[12]);
                    // Non-numeric text makes Convert.ToInt32 throw and fails the load. When the
                    // field is absent the value is 9999.
                    TimeToKillThread = parameters.Length > 13 ? Convert.ToInt32(parameters[13]) : 9999;
                    CheckPing = parameters.Length > 14 ? Convert.ToBoolean(parameters[14]) : true;
                    OnlyTimeDevices = parameters.Length > 15 && Convert.ToBoolean(parameters[15]);
                    NeedToProcessPlayAlarm = parameters.Length > 16 && Convert.ToBoolean(parameters[16]);
                    NeedToProcessEmployeesDeleted = parameters.Length > 17 && Convert.ToBoolean(parameters[17]);
                    // This is the line that overrides the property initializer of true, so an
                    // older, shorter settings file turns day closing off.
                    CloseDays = parameters.Length > 18 && Convert.ToBoolean(parameters[18]);
                    NeedToProcessNotTratedMoviments = parameters.Length > 19 ? Convert.ToBoolean(parameters[19]) : true;
                    NeedToProcessNotTratedTaskMoviments = parameters.Length > 20 ? Convert.ToBoolean(parameters[20]) : true;
                    // Absent field gives 30. A present value is taken as written, with no range
                    // check.
                    ToleranceToSendSMS = parameters.Length > 21 ? Convert.ToInt32(parameters[21]) : 30;
                    MovimentsWithouTreatment = parameters.Length > 22 ? Convert.ToBoolean(parameters[22]) : true;
                    MovimentsByCreatedAt = parameters.Length > 23 && Convert.ToBoolean(parameters[23]);
                    NeedToProcessSAPWS = parameters.Length > 24 && Convert.ToBoolean(parameters[24]);
                    FolderSAPIn = parameters.Length > 25 ? parameters[25] : "";
                    FolderSAPOut = parameters.Length > 26 ? parameters[26] : "";
                    // The SAP file-name positions default to fixed file names, so only a custom
                    // name has to be stored in the file.
                    NameFileAbsences = parameters.Length > 27 ? parameters[27] : "3_ausencias.txt";
                    NameFileChangeScale = parameters.Length > 28 ? parameters[28] : "2_AltHorario.txt";
                    NameFileChangeSchedules = parameters.Length > 29 ? parameters[29] : "2_Subst.txt";
                    NameFileExtraHours = parameters.Length > 30 ? parameters[30] : "6_TrabalhoSuplementar.txt";
                    NameFileIDs = parameters.Length > 31 ? parameters[31] : "9_IDs.txt";
                    NameFileMoviments = parameters.Length > 32 ? parameters[32] : "8_marcacoes.txt";
                    NameFileNightWork = parameters.Length > 33 ? parameters[33] : "7_TrabalhoNocturno.txt";
                    NameFilePresences = parameters.Length > 34 ? parameters[34] : "4_presencas.txt";
                    NameFileVacations = parameters.Length > 35 ? parameters[35] : "5_contingentes.txt";
                    PrimaveraFolderLocation = parameters.Length > 36 ? parameters[36] : "";
                    PrimaveraFilename = parameters.Length > 37 ? parameters[37] : "";
                    ExcelLocation = parameters.Length > 38 ? parameters[38] : "";
                    FolderDrarilinExport = parameters.Length > 39 ? parameters[39] : "";
                    NameFileDrarilin = parameters.Length > 40 ? parameters[40] : "Drarilin.txt";
                    ConvertCardDrarilin = parameters.Length > 41 && Convert.ToBoolean(parameters[41]);
                    NeedNetworkCredentials = parameters.Length > 42 && Convert.ToBoolean(parameters[42]);
                    InfosMULTIFolderLocation = parameters.Length > 43 ? parameters[43] : "";
                    NetworkCredentialsLogin = parameters.Length > 44 ? parameters[44] : "";
                    NetworkCredentialsPassword = parameters.Length > 45 ? parameters[45] : "";
                    NetworkCredentialsDomain = parameters.Length > 46 ? parameters[46] : "";
                    ImportMovementsBeforeExport = parameters.Length > 47 && Convert.ToBoolean(parameters[47]);
                    URLLogin = parameters.Length > 48 ? parameters[48] : "";
                    URLOpenCompany = parameters.Length > 49 ? parameters[49] : "";
                    URLGetTasks = parameters.Length > 50 ? parameters[50] : "";
                    URLGetTasksByID = parameters.Length > 51 ? parameters[51] : "";
                    URLUpdateState = parameters.Length > 52 ? parameters[52] : "";
                    URLFinish = parameters.Length > 53 ? parameters[53] : "";
                    EticadataLogin = parameters.Length > 54 ? parameters[54] : "";
                    EticadataPassword = parameters.Length > 55 ? parameters[55] : "";
                    EticadataLanguage = parameters.Length > 56 ? parameters[56] : "";
                    EticadataServer = parameters.Length > 57 ? parameters[57] : "";
                    EticadataSystem = parameters.Length > 58 ? parameters[58] : "";
                    EticadataCompany = parameters.Length > 59 ? parameters[59] : "";
                    EticadataExercise = parameters.Length > 60 ? parameters[60] : "";
                    EticadataSection = parameters.Length > 61 ? parameters[61] : "";
                    URLLogout = parameters.Length > 62 ? parameters[62] : "";
                    ProccessReceivedSMS = parameters.Length > 63 && Convert.ToBoolean(parameters[63]);
                    ClientSMS = parameters.Length > 64 ? parameters[64] : "";
                    URLGop = parameters.Length > 65 ? parameters[65] : "";
                    URLGopEmployees = parameters.Length > 66 ? parameters[66] : "";
                    URLEmployees = parameters.Length > 67 ? parameters[67] : "";
                    URLSgmApi = parameters.Length > 68 ? parameters[68] : "";
                    HydraSgmServer = parameters.Length > 69 ? parameters[69] : "";
                    HydraSgmDatabase = parameters.Length > 70 ? parameters[70] : "";
                    HydraSgmLogin = parameters.Length > 71 ? parameters[71] : "";
                    HydraSgmPassword = parameters.Length > 72 ? parameters[72] : "";
                    NameFileAbsencesSapAO = parameters.Length > 73 ? parameters[73] : "";
                    NameFileExtraHoursSapAO = parameters.Length > 74 ? parameters[74] : "";
                }
                else
                {
                    // UseCloud is still at its default when this runs, so this message carries no
                    // client id unless UseCloud was set before loading.
                    global::track.infrastructure.logging.AppLog.Log.Error((UseCloud ? ClientId : "") + " App Settings does not exist, run service configuration first!", null);
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Catches conversion and I/O failures alike; ex.Message is appended directly after
                // the text with no separator.
                global::track.infrastructure.logging.AppLog.Log.Error((UseCloud ? ClientId : "") + " Error processing App Settings, run service configuration first!" + ex.Message, ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Event handle for signalling shutdown; it starts null and is not created here.
        /// </summary>
        protected ManualResetEvent m_shutdownEvent = null;
        /// <summary>
        /// ThreadStatic gives each thread its own copy of the two fields below, so a value set on
        /// one thread is not visible from another.
        /// </summary>
        [ThreadStatic]
        static Thread workerThread = null;
        [ThreadStatic]
        static DateTime threadStarted;

        DateTime runningDate;
        DateTime lastTemperatureNotificationCheck;
        DateTime lastImmediateWhenMovementsOutsideSchedule;
        DateTime lastEntryExitDependencies;
        /// <summary>
        /// The static timestamps are shared by every instance in the process, so constructing a
        /// second instance resets the timers of the first.
        /// </summary>
        static DateTime lastImportMovements;
        static DateTime lastEticadataUpdate;
        static DateTime lastEticadataLogin;
        static DateTime lastEticadataImport;
        static DateTime lastEticadataImportEmployees;
        DateTime lastApproveTaskManagementMovementsAfterXDays;
        static DateTime lastUpdateTaskDisable;
        static DateTime lastSgmSend;
        static DateTime lastSgmImportEmployees;

        /// <summary>
        /// Readonly fields can only be assigned in the constructor, so an early return there leaves
        /// them null for the life of the instance.
        /// </summary>
        readonly SAP sap;
        readonly Drarilin drarilin;
        readonly Primavera primavera;
        readonly global::track.composition.Logic Logic;
        readonly DataLayer.DataLayer DbMethods;
        readonly time.track.framework.Licence Licence;
        /// <summary>
        /// Starts as an empty list in LoadStartParameters and stays null when the constructor
        /// returns early.
        /// </summary>
        List<string> RunningServices;

        private int _demoSeedRunning;

        /// <summary>
        /// Sets each job's "last run" marker. Markers set to DateTime.Now.Date count from midnight
        /// today, and markers set to DateTime.Now count from construction time.
        /// </summary>
        private void LoadStartParameters()
        {
            // Today's date at midnight, kept as the day the service is considered to be running
            // in.
            runningDate = DateTime.Now.Date;
            RunningServices = new List<string>();

            lastTemperatureNotificationCheck = DateTime.Now;
            lastImmediateWhenMovementsOutsideSchedule = DateTime.Now;
            lastEntryExitDependencies = DateTime.Now;
            // Using the date part means a job checked against this marker counts its interval from
            // the start of the day, not from when the service started.
            lastImportMovements = DateTime.Now.Date;
            lastEticadataUpdate = DateTime.Now.Date;
            lastEticadataLogin = DateTime.Now.Date;
            lastEticadataImport = DateTime.Now.Date;
            lastEticadataImportEmployees = DateTime.Now.Date;
            lastApproveTaskManagementMovementsAfterXDays = DateTime.Now.Date;
            lastUpdateTaskDisable = DateTime.Now;
            // Starts one week back at midnight, so the first send covers the previous seven days.
            lastSgmSend = DateTime.Now.AddDays(-7).Date;
            lastSgmImportEmployees = DateTime.Now.Date;

            // Clamps the start of the send window to a fixed earliest date, so a week back never
            // reaches before it.
            if (lastSgmSend < new DateTime(2023, 06, 01))
                lastSgmSend = new DateTime(2023, 06, 01);

            // When the licence's EticadataProcess flag is false, every integration endpoint,
            // credential and SAP AO file name is cleared to an empty string. Values read from the
            // settings file are then discarded until the next construction.
            if (!Licence.EticadataProcess)
            {
                URLLogin = "";
                URLOpenCompany = "";
                URLGetTasks = "";
                URLGetTasksByID = "";
                URLUpdateState = "";
                URLFinish = "";
                EticadataLogin = "";
                EticadataPassword = "";
                EticadataLanguage = "";
                EticadataServer = "";
                EticadataSystem = "";
                EticadataCompany = "";
                EticadataExercise = "";
                EticadataSection = "";
                URLLogout = "";
                URLGop = "";
                URLGopEmployees = "";
                URLEmployees = "";
                URLSgmApi = "";
                HydraSgmServer = "";
                HydraSgmDatabase = "";
                HydraSgmLogin = "";
                HydraSgmPassword = "";
                NameFileAbsencesSapAO = "";
                NameFileExtraHoursSapAO = "";
            }
        }

        /// <summary>
        /// Public and callable again. Logic.LoadParameters reruns on every call, while employee
        /// details and devices load only while they are still null, so repeat calls do not reload
        /// them.
        /// </summary>
        public void LoadParameters()
        {
            // The empty string is passed straight through to Logic.LoadParameters.
            Logic.LoadParameters("");

            // The two calls run together and only when EmployeeDetails is missing.
            // LoadEmployeeDetails comes first, under the "Service" identity, before LoadDetails.
            if (Logic.EmployeeDetails == null)
            {
                Logic.LoadEmployeeDetails("Service", null, AppIdentifiers.idUsers);
                Logic.LoadDetails();
            }

            // The culture name comes from the language stored in Logic.Parameters. An unknown name
            // makes the CultureInfo constructor throw CultureNotFoundException. The culture is
            // applied to the calling thread only, so other threads keep their own.
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(Logic.Parameters.GetStringLanguage(Logic.Parameters.Language));
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;

            // Runs after the main parameters are loaded, since it works on the same
            // Logic.Parameters object.
            Logic.Parameters.LoadAuxiliarParameters();

            // The device list loads only once. A list already present, even an empty one, is kept
            // as is.
            if (Logic.Parameters.AllDevices == null)
                LoadDevices();
        }
    }
}

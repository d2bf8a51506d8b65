using DevExpress.XtraBars.Alerter;
using System.Linq;
using System.Diagnostics;

namespace time.track.Core
{
    /// <summary>
    /// Main Auto Properties for application parameters
    /// </summary>
    public class AppParameters
    {
        #region Variables

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // DEBUGGER DONT SHOW
        
        string _picturesLocattion;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // DEBUGGER DONT SHOW
        
        string _reports;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // DEBUGGER DONT SHOW
        
        string _defaultLookAndFeel;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // DEBUGGER DONT SHOW
        
        string _appLanguage;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // DEBUGGER DONT SHOW
        
        string _login;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // DEBUGGER DONT SHOW
        
        string _password; 

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private bool _autoHide;
        
        #region SPY
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private string _syncDatabaseServerName;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private string _syncDatabaseServerLogin;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private string _syncDatabaseServerPassword;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private string _syncDatabaseServerDatabase;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private string _appInstanceName; 
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private string _manualPath;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private bool _connectToAll;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private string _idDevicesToSync;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private bool _ignoreStatistics;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private int _firstDayOfWeek;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private string _reportPath;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _timetrackPortalUrl;  
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _passwordRegex;        

        #endregion
        
        #region Softwares

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private bool _secGes;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private bool _tsr;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private bool _phc;  
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private bool _primavera;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _primaveraWs;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _primaveraTask;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _twoSoft;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _kamaeGest;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _sirHus;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _meta4;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _medidata;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _microsoftAccess;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _infos;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _WinGsl;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _caso;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _minimal;
              
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _airc;
              
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _microsoftExcel;
              
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _sendysImport;
              
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _sendysExport;
              
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _sage;

        /// <summary>
        /// Sage Pastel Payroll
        /// </summary>
        public bool SagePastelPayroll;
                      
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _sageRH;
                      
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _dynamics;
                      
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _SAP;
                      
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _drarilin;
                      
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _eticadata;
                      
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _eticadataSQL;
                      
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _customExcel;
                      
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _GeRHuPAbsences;
                      
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _GeRHuPPresences;
                      
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _scalesExcel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _calvafen;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _renvelin;        

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _tasks;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _cezanneHR;        

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _filosoft;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _freesoft;        
        #endregion

        #region Alert
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _showWindowsToast;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        AlertFormLocation _alertLocation;
        #endregion

        #region Live


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _absencesChooseOptionOneByOne;

        #endregion
        
        #region V8

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _sageForAccountants;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _artsoft;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _toconline;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _sgm;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _movementsExcel;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _giaf;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _wintouch;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _talentia;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _powerGest;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _centralGest;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _uMan;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _macwin;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _prirerel;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _sqlConnectionString;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _useCloud;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _pathToExe;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _language;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _rootFolder;

        #endregion

        #region Logic and Branding

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _brandConfig;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _pathBrandHELP;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _pathBrandINIAPP;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _pathBrandLOGIN;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _pathBrandLICENSE;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _pathBrandLOGO;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _pathBrandSPLASH;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _pathBrandABOUT;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _pathBrandICO;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _pathBrandRIBBONICO;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _logicPhoneBrand;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _logicFaxBrand;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _logicEmailBrand;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _logicWebSiteBrand;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _helpBrand;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _licenceBrand;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _brandAppName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _brandName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _brandNameLong;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _productName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _brandFormLicence;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _brandFormLicence2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _brandAppGuid;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _assemblyVersion;

        #endregion
        #endregion

        #region Paths

        #region Uploads

        /// <summary>
        /// User Pictures Path
        /// </summary>
        /// <value>The pictures location.</value>
        
        public string PicturesLocattion { get => _picturesLocattion; set => _picturesLocattion = value; }
        
        /// <summary>
        /// Reports Path
        /// </summary>
        /// <value>The reports path.</value>        
        
        public string Reports { get => _reports; set => _reports = value; }
        
        /// <summary>
        /// Report Path
        /// </summary>
        /// <value>The report path.</value>
        
        public string ReportPath { get => _reportPath; set => _reportPath = value; }

        #endregion

        #region Login

        /// <summary>
        /// Default Appearance
        /// </summary>
        /// <value>
        /// The default appearance.
        /// </value>        
        
        public string DefaultLookAndFeel { get => _defaultLookAndFeel; set => _defaultLookAndFeel = value; }

        /// <summary>
        /// App Language: pt-PT, en-EN
        /// </summary>
        /// <value>The app language.</value>        
        
        public string AppLanguage { get => _appLanguage; set => _appLanguage = value; }
        
        /// <summary>
        /// Login caching
        /// </summary>
        /// <value>The login.</value>        
        
        public string Login { get => _login; set => _login = value; }
        
        /// <summary>
        /// Password Caching
        /// </summary>
        /// <value>The password.</value>        
        
        public string Password { get => _password; set => _password = value; }

        #endregion

        #endregion

        #region Application

        #region Notifcations
        
        /// <summary>
        /// Auto Hide of Notify
        /// </summary>
        /// <value><c>true</c> if [automatic hide]; otherwise, <c>false</c>.</value>
        
        public bool AutoHide { get => _autoHide; set => _autoHide = value; }

        #endregion
        
      
        #region Spy        
        
        /// <summary>
        /// Auto Connect To all configured Access Control Devices (Do not edit this - Use SPY interface to config)
        /// </summary>
        /// <value><c>true</c> if [connect to all]; otherwise, <c>false</c>.</value>
        
        public bool ConnectToAll { get => _connectToAll; set => _connectToAll = value; }
        
        /// <summary>
        /// IdDevices comma separated to connect if not connectToAll
        /// </summary>
        /// <value>
        /// The device ids to sync.
        /// </value>
        
        public string IdDevicesToSync { get => _idDevicesToSync; set => _idDevicesToSync = value; }
        
        /// <summary>
        /// Ignore statistics response from points to save time
        /// </summary>
        /// <value><c>true</c> if [ignore statistics]; otherwise, <c>false</c>.</value>
        
        public bool IgnoreStatistics { get => _ignoreStatistics; set => _ignoreStatistics = value; }        

        #endregion        
      
        /// <summary>
        /// First Day Of Week
        /// </summary>
        /// <value>
        /// The first day of week.
        /// </value>
        public int FirstDayOfWeek { get => _firstDayOfWeek; set => _firstDayOfWeek = value; }

        /// <summary>
        /// TTPortal URL address to be configured on login
        /// </summary>
        /// <value>The portal URL.</value>
        
        public string TimetrackPortalURL { get => _timetrackPortalUrl; set => _timetrackPortalUrl = value; }

        /// <summary>
        /// App Password Regex for validation
        /// </summary>
        /// <value>The password regex.</value>
        
        public string PasswordRegex { get => _passwordRegex; set => _passwordRegex = value; }

        #endregion

        #region Modules and Partners

        #region ERP/Payroll
        /// <summary>
        /// TSR
        /// </summary>
        /// <value><c>true</c> if [tsr]; otherwise, <c>false</c>.</value>
        
        public bool TSR { get => _tsr; set => _tsr = value; }
        
        /// <summary>
        /// PHC
        /// </summary>
        /// <value><c>true</c> if [phc]; otherwise, <c>false</c>.</value>
        
        public bool PHC { get => _phc; set => _phc = value; }
        
        /// <summary>
        /// Primavera
        /// </summary>
        /// <value><c>true</c> if [primavera]; otherwise, <c>false</c>.</value>
        
        public bool Primavera { get => _primavera; set => _primavera = value; }
        
        /// <summary>
        /// PrimaveraWS
        /// </summary>
        /// <value><c>true</c> if [primaveraWS]; otherwise, <c>false</c>.</value>
        
        public bool PrimaveraWS { get => _primaveraWs; set => _primaveraWs = value; }
        
        /// <summary>
        /// PrimaveraTask
        /// </summary>
        /// <value><c>true</c> if [primaveraTask]; otherwise, <c>false</c>.</value>
        
        public bool PrimaveraTask { get => _primaveraTask; set => _primaveraTask = value; }
        
        /// <summary>
        /// 2Soft
        /// </summary>
        /// <value><c>true</c> if [two soft]; otherwise, <c>false</c>.</value>
        
        public bool TwoSoft { get => _twoSoft; set => _twoSoft = value; }         
        
        /// <summary>
        /// KamaeGest
        /// </summary>
        /// <value><c>true</c> if [kamae gest]; otherwise, <c>false</c>.</value>
        
        public bool KamaeGest { get => _kamaeGest; set => _kamaeGest = value; }
        
        /// <summary>
        /// SiRHus
        /// </summary>
        /// <value><c>true</c> if [sir hus]; otherwise, <c>false</c>.</value>
        
        public bool SiRHus { get => _sirHus; set => _sirHus = value; }
        
        /// <summary>
        /// META4
        /// </summary>
        /// <value><c>true</c> if [me TA4]; otherwise, <c>false</c>.</value>
        
        public bool META4 { get => _meta4; set => _meta4 = value; }
        
        /// <summary>
        /// Medidata
        /// </summary>
        /// <value><c>true</c> if [medidata]; otherwise, <c>false</c>.</value>
        
        public bool MEDIDATA { get => _medidata; set => _medidata = value; }
        
        /// <summary>
        /// Microsoft Access
        /// </summary>
        /// <value><c>true</c> if [microsoft access]; otherwise, <c>false</c>.</value>
        
        public bool MicrosoftAccess { get => _microsoftAccess; set => _microsoftAccess = value; }
        
        /// <summary>
        /// Infos Multivalor
        /// </summary>
        /// <value><c>true</c> if [info multi]; otherwise, <c>false</c>.</value>
        
        public bool INFOSMulti { get => _infos; set => _infos = value; }
        
        /// <summary>
        /// WinGSL
        /// </summary>
        /// <value><c>true</c> if [win G S L]; otherwise, <c>false</c>.</value>
        
        public bool WinGSL { get => _WinGsl; set => _WinGsl = value; }
        
        /// <summary>
        /// Caso
        /// </summary>
        /// <value><c>true</c> if [caso]; otherwise, <c>false</c>.</value>
        
        public bool CASO { get => _caso; set => _caso = value; }        

        /// <summary>
        /// Minimal
        /// </summary>
        /// <value><c>true</c> if [minimal]; otherwise, <c>false</c>.</value>
        
        public bool MINIMAL { get => _minimal; set => _minimal = value; }

        /// <summary>
        /// AIRC
        /// </summary>
        /// <value><c>true</c> if [AIRC]; otherwise, <c>false</c>.</value>
        
        public bool AIRC { get => _airc; set => _airc = value; }

        #endregion

        #region Integrations

        /// <summary>
        /// Excel Integration
        /// </summary>
        /// <value><c>true</c> if [microsoft excel]; otherwise, <c>false</c>.</value>
        
        public bool MicrosoftExcel { get => _microsoftExcel; set => _microsoftExcel = value; }
        
        /// <summary>
        /// Sendys Import
        /// </summary>
        /// <value><c>true</c> if [sendys import employees]; otherwise, <c>false</c>.</value>
        
        public bool SendysImportEmployees { get => _sendysImport; set => _sendysImport = value; }
        
        /// <summary>
        /// Sendys Export
        /// </summary>
        /// <value><c>true</c> if [sendys export employees]; otherwise, <c>false</c>.</value>
        
        public bool SendysExportEmployees { get => _sendysExport; set => _sendysExport = value; }

        /// <summary>
        /// Sage
        /// </summary>
        /// <value><c>true</c> if [sage]; otherwise, <c>false</c>.</value>
        
        public bool Sage { get => _sage; set => _sage = value; }

        /// <summary>
        /// Sage RH
        /// </summary>
        /// <value><c>true</c> if [sage RH]; otherwise, <c>false</c>.</value>
        
        public bool SageRH { get => _sageRH; set => _sageRH = value; }

        /// <summary>
        /// Dynamics
        /// </summary>
        /// <value><c>true</c> if [Dynamics]; otherwise, <c>false</c>.</value>
        
        public bool Dynamics { get => _dynamics; set => _dynamics = value; }

        /// <summary>
        /// SAP
        /// </summary>
        /// <value><c>true</c> if [SAP]; otherwise, <c>false</c>.</value>
        
        public bool SAP { get => _SAP; set => _SAP = value; }

        /// <summary>
        /// Drarilin
        /// </summary>
        /// <value><c>true</c> if [drarilin]; otherwise, <c>false</c>.</value>
        
        public bool Drarilin { get => _drarilin; set => _drarilin = value; }

        /// <summary>
        /// Eticadata
        /// </summary>
        /// <value><c>true</c> if [eticadata]; otherwise, <c>false</c>.</value>
        
        public bool Eticadata { get => _eticadata; set => _eticadata = value; }

        /// <summary>
        /// EticadataSQL
        /// </summary>
        /// <value><c>true</c> if [eticadataSQL]; otherwise, <c>false</c>.</value>
        
        public bool EticadataSQL { get => _eticadataSQL; set => _eticadataSQL = value; }

        /// <summary>
        /// CustomExcel
        /// </summary>
        /// <value><c>true</c> if [customExcel]; otherwise, <c>false</c>.</value>
        
        public bool CustomExcel { get => _customExcel; set => _customExcel = value; }

        /// <summary>
        /// GeRHuP Absences
        /// </summary>
        /// <value><c>true</c> if [GeRHuP_Absences]; otherwise, <c>false</c>.</value>
        
        public bool GeRHuPAbsences { get => _GeRHuPAbsences; set => _GeRHuPAbsences = value; }

        /// <summary>
        /// GeRHuP Presences
        /// </summary>
        /// <value><c>true</c> if [GeRHuP_Presences]; otherwise, <c>false</c>.</value>
        
        public bool GeRHuPPresences { get => _GeRHuPPresences; set => _GeRHuPPresences = value; }

        /// <summary>
        /// Scales Excel
        /// </summary>
        /// <value><c>true</c> if [scales_Excel]; otherwise, <c>false</c>.</value>
        
        public bool ScalesExcel { get => _scalesExcel; set => _scalesExcel = value; }

        /// <summary>
        /// Calvafen
        /// </summary>
        /// <value><c>true</c> if [Calvafen]; otherwise, <c>false</c>.</value>
        
        public bool Calvafen { get => _calvafen; set => _calvafen = value; }

        /// <summary>
        /// Renvelin
        /// </summary>
        /// <value><c>true</c> if [renvelin]; otherwise, <c>false</c>.</value>
        
        public bool Renvelin { get => _renvelin; set => _renvelin = value; }

        /// <summary>
        /// Tasks
        /// </summary>
        /// <value><c>true</c> if [tasks]; otherwise, <c>false</c>.</value>
        
        public bool Tasks { get => _tasks; set => _tasks = value; }

        /// <summary>
        /// CezanneHR
        /// </summary>
        /// <value><c>true</c> if [cezanneHR]; otherwise, <c>false</c>.</value>
        
        public bool CezanneHR { get => _cezanneHR; set => _cezanneHR = value; }

        /// <summary>
        /// Filosoft
        /// </summary>
        /// <value><c>true</c> if [filosoft]; otherwise, <c>false</c>.</value>
        
        public bool Filosoft { get => _filosoft; set => _filosoft = value; }

        /// <summary>
        /// Freesoft
        /// </summary>
        /// <value><c>true</c> if [freesoft]; otherwise, <c>false</c>.</value>
        
        public bool Freesoft { get => _freesoft; set => _freesoft = value; }
        #endregion

        #endregion

        #region Alert

        #region Alert
                
        // Toast Windows
        
        public bool ShowWindowsToast { get => _showWindowsToast; set => _showWindowsToast = value; }

        
        // Alert Position
        
        public AlertFormLocation AlertLocation { get => _alertLocation; set => _alertLocation = value; }
        #endregion
        #endregion

        #region Live

        #region Live

        #region Absences
        
        // Absence
        
        public bool AbsencesChooseOptionOneByOne { get => _absencesChooseOptionOneByOne; set => _absencesChooseOptionOneByOne = value; }
        #endregion        
        #endregion

        #endregion        
        
        #region V8

        #region Database        
        
        /// <summary>
        /// Server Name
        /// </summary>
        /// <value></value>
        
        public string SyncDatabaseServerName { get => _syncDatabaseServerName; set => _syncDatabaseServerName = value; }
        
        /// <summary>
        /// Server Login
        /// </summary>
        /// <value></value>
        
        public string SyncDatabaseServerLogin { get => _syncDatabaseServerLogin; set => _syncDatabaseServerLogin = value; }
        
        /// <summary>
        /// Server password
        /// </summary>
        /// <value></value>
        
        public string SyncDatabaseServerPassword { get => _syncDatabaseServerPassword; set => _syncDatabaseServerPassword = value; }

        
        /// <summary>
        /// Database name
        /// </summary>
        /// <value></value>
        public string SyncDatabaseServerDatabase { get => _syncDatabaseServerDatabase; set => _syncDatabaseServerDatabase = value; }

        
        /// <summary>
        /// Instance Name
        /// </summary>
        /// <value></value>        
        public string AppInstanceName { get => _appInstanceName; set => _appInstanceName = value; }
        
        /// <summary>
        /// Path for manual upload
        /// </summary>
        /// <value></value>        
        public string ManualPath { get => _manualPath; set => _manualPath = value; }

        
        /// <summary>
        /// Sage for accountants
        /// </summary>
        /// <value></value>
        public bool SageForAccountants { get => _sageForAccountants; set => _sageForAccountants = value; }

        
        /// <summary>
        /// Artsoft
        /// </summary>
        /// <value></value>
        public bool Artsoft { get => _artsoft; set => _artsoft = value; }

        
        /// <summary>
        /// TOConline
        /// </summary>
        /// <value></value>
        public bool TOConline { get => _toconline; set => _toconline = value; }

        
        /// <summary>
        /// Geo Permutations
        /// </summary>
        /// <value></value>
        public bool SGM { get => _sgm; set => _sgm = value; }

        
        /// <summary>
        /// Movements Excel
        /// </summary>
        /// <value></value>
        public bool MovementsExcel { get => _movementsExcel; set => _movementsExcel = value; }

        #endregion

        #region GIAF

        /// <summary>
        /// Giaf
        /// </summary>
        /// <value>
        /// The giaf.
        /// </value>
        public bool GIAF { get => _giaf; set => _giaf = value; }

        #endregion

        #region Wintouch

        /// <summary>
        /// Wintouch
        /// </summary>
        /// <value>
        /// The wintouch.
        /// </value>
        public bool Wintouch { get => _wintouch; set => _wintouch = value; }

        #endregion

        #region Talentia

        /// <summary>
        /// Talentia
        /// </summary>
        /// <value>
        /// The talentia.
        /// </value>
        public bool Talentia { get => _talentia; set => _talentia = value; }
        #endregion

        #region PowerGest

        /// <summary>
        /// PowerGest
        /// </summary>
        /// <value>
        /// The powergest.
        /// </value>
        public bool PowerGest { get => _powerGest; set => _powerGest = value; }

        #endregion
        #region CentralGest

        /// <summary>
        /// CentralGest
        /// </summary>
        /// <value>
        /// The centralgest.
        /// </value>
        public bool CentralGest { get => _centralGest; set => _centralGest = value; }

        #endregion
        #region uMan

        /// <summary>
        /// uMan
        /// </summary>
        /// <value>
        /// The uman.
        /// </value>
        public bool uMan { get => _uMan; set => _uMan = value; }

        #endregion
        #region Macwin

        /// <summary>
        /// Macwin
        /// </summary>
        /// <value>
        /// The macwin.
        /// </value>
        public bool Macwin { get => _macwin; set => _macwin = value; }

        #endregion

        #region Prirerel

        /// <summary>
        /// Prirerel
        /// </summary>
        /// <value>
        /// The prirerel.
        /// </value>
        public bool Prirerel { get => _prirerel; set => _prirerel = value; }

        #endregion

        #region V10 
        
        /// <summary>
        /// The sql connection string
        /// </summary>
        public string SqlConnectionString { get => _sqlConnectionString; set => _sqlConnectionString = value; }

        /// <summary>
        /// Gets or sets whether the cloud is used.
        /// </summary>
        /// <value>
        /// <c>true</c> if [use cloud]; otherwise, <c>false</c>.
        /// </value>
        public bool UseCloud { get => _useCloud; set => _useCloud = value; }
        /// <summary>
        /// Gets or sets the path to exe.
        /// </summary>
        /// <value>
        /// The path to exe.
        /// </value>
        public string PathToExe { get => _pathToExe; set => _pathToExe = value; }
        /// <summary>
        /// Gets or sets the language.
        /// </summary>
        /// <value>
        /// The language.
        /// </value>
        public string Language { get => _language; set => _language = value; }
        /// <summary>
        /// Gets or sets the root folder.
        /// </summary>
        /// <value>
        /// The root folder.
        /// </value>
        public string RootFolder { get => _rootFolder; set => _rootFolder = value; }

        #region Logics and Branding

        #region Logics

        /// <summary>
        /// Branding Enabled
        /// </summary>
        /// <value>
        ///   <c>true</c> if [brand configuration]; otherwise, <c>false</c>.
        /// </value>
        public bool BrandConfig { get => _brandConfig; set => _brandConfig = value; }

        #endregion
        #region Branding

        /// <summary>
        /// Default Help Image Path
        /// </summary>
        /// <value>
        /// The path brand help.
        /// </value>
        
        public string PathBrandHelp { get => _pathBrandHELP; set => _pathBrandHELP = value; }


        /// <summary>
        /// Default Branding Path
        /// </summary>
        /// <value>
        /// The path brand iniapp.
        /// </value>
        
        public string PathBrandIniapp { get => _pathBrandINIAPP; set => _pathBrandINIAPP = value; }


        /// <summary>
        /// Default Branding Path
        /// </summary>
        /// <value>
        /// The path brand login.
        /// </value>
        
        public string PathBrandLogin { get => _pathBrandLOGIN; set => _pathBrandLOGIN = value; }


        /// <summary>
        /// Paths the brand license.
        /// </summary>
        /// <value>
        /// The path brand license.
        /// </value>
        
        public string PathBrandLicense { get => _pathBrandLICENSE; set => _pathBrandLICENSE = value; }


        /// <summary>
        /// Paths the brand logo.
        /// </summary>
        /// <value>
        /// The path brand logo.
        /// </value>
        
        public string PathBrandLogo { get => _pathBrandLOGO; set => _pathBrandLOGO = value; }


        /// <summary>
        /// Paths the brand splash.
        /// </summary>
        /// <value>
        /// The path brand splash.
        /// </value>
        
        public string PathBrandSplash { get => _pathBrandSPLASH; set => _pathBrandSPLASH = value; }


        /// <summary>
        /// Gets or sets the path brand about.
        /// </summary>
        /// <value>
        /// The path brand about.
        /// </value>
        
        public string PathBrandAbout { get => _pathBrandABOUT; set => _pathBrandABOUT = value; }


        /// <summary>
        /// Gets or sets the path brand icon.
        /// </summary>
        /// <value>
        /// The path brand icon.
        /// </value>
        
        public string PathBrandIco { get => _pathBrandICO; set => _pathBrandICO = value; }


        /// <summary>
        /// Gets or sets the path brand ribbon icon.
        /// </summary>
        /// <value>
        /// The path brand ribbon icon.
        /// </value>
        
        public string PathBrandRibbonIco { get => _pathBrandRIBBONICO; set => _pathBrandRIBBONICO = value; }


        /// <summary>
        /// Gets or sets the logic phone brand.
        /// </summary>
        /// <value>
        /// The logic phone brand.
        /// </value>
        
        public string LogicPhoneBrand { get => _logicPhoneBrand; set => _logicPhoneBrand = value; }


        /// <summary>
        /// Gets or sets the logic fax brand.
        /// </summary>
        /// <value>
        /// The logic fax brand.
        /// </value>
        
        public string LogicFaxBrand { get => _logicFaxBrand; set => _logicFaxBrand = value; }


        /// <summary>
        /// Gets or sets the logic email brand.
        /// </summary>
        /// <value>
        /// The logic email brand.
        /// </value>
        
        public string LogicEmailBrand { get => _logicEmailBrand; set => _logicEmailBrand = value; }


        /// <summary>
        /// Gets or sets the logic web site brand.
        /// </summary>
        /// <value>
        /// The logic web site brand.
        /// </value>
        
        public string LogicWebSiteBrand { get => _logicWebSiteBrand; set => _logicWebSiteBrand = value; }


        /// <summary>
        /// Gets or sets the help brand.
        /// </summary>
        /// <value>
        /// The help brand.
        /// </value>
        
        public string HelpBrand { get => _helpBrand; set => _helpBrand = value; }


        /// <summary>
        /// Gets or sets the licence brand.
        /// </summary>
        /// <value>
        /// The licence brand.
        /// </value>
        
        public string LicenceBrand { get => _licenceBrand; set => _licenceBrand = value; }


        /// <summary>
        /// Gets or sets the name of the brand app.
        /// </summary>
        /// <value>
        /// The name of the brand app.
        /// </value>
        
        public string BrandAppName { get => _brandAppName; set => _brandAppName = value; }


        /// <summary>
        /// Gets or sets the name of the brand.
        /// </summary>
        /// <value>
        /// The name of the brand.
        /// </value>
        
        public string BrandName { get => _brandName; set => _brandName = value; }


        /// <summary>
        /// Gets or sets the name of the brand long.
        /// </summary>
        /// <value>
        /// The name of the brand long.
        /// </value>
        
        public string BrandNameLong { get => _brandNameLong; set => _brandNameLong = value; }


        /// <summary>
        /// Gets or sets the name of the product.
        /// </summary>
        /// <value>
        /// The name of the product.
        /// </value>
        
        public string ProductName { get => _productName; set => _productName = value; }


        /// <summary>
        /// Form Licence Name
        /// </summary>
        /// <value>
        /// The brand form licence.
        /// </value>
        
        public string BrandFormLicence { get => _brandFormLicence; set => _brandFormLicence = value; }


        /// <summary>
        /// Form Licence Name2
        /// </summary>
        /// <value>
        /// The brand form licence2.
        /// </value>
        
        public string BrandFormLicence2 { get => _brandFormLicence2; set => _brandFormLicence2 = value; }


        /// <summary>
        /// Gets or sets the brand app unique identifier.
        /// </summary>
        /// <value>
        /// The brand app unique identifier.
        /// </value>
        
        public string BrandAppGuid { get => _brandAppGuid; set => _brandAppGuid = value; }


        /// <summary>
        /// Gets or sets the assembly version.
        /// </summary>
        /// <value>
        /// The assembly version.
        /// </value>
        
        public string AssemblyVersion { get => _assemblyVersion; set => _assemblyVersion = value; }

        #endregion
        #endregion
        #endregion
        #endregion
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public AppParameters()
        {
            // The program's settings (appSettings of timetrack.exe.config), each under its
            // property's name; a property with no setting keeps its default.
            _appLanguage = "";
            _defaultLookAndFeel = "";
            _appInstanceName = "timetrack";
            _assemblyVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            _pathToExe = System.AppDomain.CurrentDomain.BaseDirectory;
            _rootFolder = _pathToExe;
            _showWindowsToast = true;
            foreach (var property in GetType().GetProperties())
            {
                string value = System.Configuration.ConfigurationManager.AppSettings[property.Name];
                if (value != null && property.CanWrite)
                {
                    property.SetValue(this, System.Convert.ChangeType(value, property.PropertyType, System.Globalization.CultureInfo.InvariantCulture));
                }
            }
        }


        /// <summary>
        /// Save AppParameters
        /// </summary>
        public void SaveAppParameters()
        {            
        }

        /// <summary>
        /// Save Database Parameters
        /// </summary>
        public void SaveDatabaseParameters()
        {
        }
    } 
}

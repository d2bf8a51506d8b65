/*
 * Lists zones in a DevExpress grid and edits, inserts and deletes them through CrudService, next
 * to the TimeTrack class that holds a client's runtime setup. ZoneList keeps the zone rows in
 * session: the first load queries and sorts them, later postbacks and callbacks rebind from that
 * copy, and each grid change cancels the grid's own data operation, writes through CrudService and
 * reloads. The TimeTrack constructor derives per-client folders and URLs, picks branding from
 * marker files in the site folder, then builds Logic and the data layer from the database
 * settings. LoadParameters must run on a built instance before employee data or photo URLs are
 * used.
 */
using DevExpress.Web;
using DevExpress.Web.Data;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;

public partial class ZoneList : BasePageExtended
{
    /// <summary>
    /// Cached zone rows kept in session under a fixed key, so postbacks and grid callbacks can
    /// rebind without another query; only LoadData refreshes it, and because the key is fixed every
    /// ZoneList page in the same session shares the same list.
    /// </summary>
    public List<ZoneDto> ZoneDtoList
    {
        get { return GetSessionValue<List<ZoneDto>>("ZoneDtoList"); }
        set { SetSessionValue("ZoneDtoList", value); }
    }
    /// <summary>
    /// Runs on every request, grid callbacks included: texts and client properties are set each
    /// time, while the query and the audit entry happen only on a load that is neither a postback
    /// nor a callback.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Without read permission the method returns before anything is bound, so the grid
            // stays empty and no audit entry is written.
            if (!ValidateUserAccess(track.domain.AppIdentifiers.idFunctionstimetrackPortalZonesRead))
                return;

            loadLanguageResources();
            // Postbacks and callbacks take the else branch and reuse the session list, which gives
            // the grid its rows before its row events run without querying the database again.
            if (!IsCallback && !IsPostBack)
            {
                 this.AddViewPageAudit("Zones", "");
                LoadData();
                // The New button is hidden when the create function is not present for the current
                // setup.
                if (!TimeTrackLogic.Logic.FunctionExists(track.domain.AppIdentifiers.idFunctionstimetrackPortalZonesCreate))
                    ButtonNew.Visible = false;
            }
            else
            {
                BindGridView();
            }
        }
        catch (Exception ex)
        {
            // Errors are logged and swallowed, so the page still renders with whatever state was
            // reached before the failure.
            track.infrastructure.logging.AppLog.Log.Error(ex.Message, ex);
        }
    }

    private void loadLanguageResources()
    {

        // Client-side properties of a DevExpress grid must start with cp; this one carries the
        // details page URL ending in the idZones query name, so a zone key can be appended to it.
        ASPxGridView1.JSProperties["cpEditRedirectUrl"] = "ZoneDetails.aspx?idZones=";

        UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.Settings, track.resources.Resources.Localization.Resx.Zones);
        SetActiveMenuItems("ParentSettings", "Zones");

        PageHeaderLabel.Text = track.resources.Resources.Localization.Resx.Zones;
        ButtonNew.Text = track.resources.Resources.Localization.Resx.New;
        ASPxButtonConsult.Text = track.resources.Resources.Localization.Resx.Consult;

        ConfigureGridResources(ASPxGridView1,
                             track.domain.AppIdentifiers.idFunctionstimetrackPortalZonesUpdate,
                             track.domain.AppIdentifiers.idFunctionstimetrackPortalZonesDelete);
    }

    /// <summary>
    /// Binds from the session copy only and never queries, so after a data change LoadData has to
    /// run for the grid to show it.
    /// </summary>
    private void BindGridView()
    {
        ASPxGridView1.DataSource = ZoneDtoList;
        ASPxGridView1.DataBind();
    }
    private void LoadData()
    {
        // Reads every zone, sorts by Name ascending and stores the result in session before
        // binding, e.g. zones named B, A and C are shown as A, B, C.
        ZoneDtoList = TimeTrackLogic.Logic.CrudService.GetAll<ZoneDto>().OrderBy(x => x.Name).ToList();
        BindGridView();
    }

    #region botões
    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        // No idZones query value is passed, unlike the grid's edit URL prefix, so the details page
        // receives no zone key from this button.
        Page.Response.Redirect("~/Zones/ZoneDetails.aspx");
    }
    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("~/Zones/ZoneConsult.aspx");
    }
    #endregion
    #region GridView
    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // Cancelling stops the grid from deleting through a data source of its own; the row is
        // removed by the CrudService calls below followed by the list reload.
        e.Cancel = true;

        Guid id;
        // A key that does not parse as a Guid falls through silently: nothing is deleted, no alert
        // properties are set and the list is not reloaded.
        if (Guid.TryParse(e.Keys["IdZones"].ToString(), out id))
        {
            // Geofences are removed only after the zone itself; if the zone delete fails, its
            // geofences are kept.
            if (TimeTrackLogic.Logic.CrudService.Delete<ZoneDto>(id))
            {
                // Geofence rows are matched on their idZones column, so every geofence of the zone
                // goes in a single call; its result is not checked.
                TimeTrackLogic.Logic.CrudService.DeleteByColumn<ZoneGeofenceDto>(id, "idZones");
                // cpAlertIcon and cpAlertMessage travel to client script with the callback result;
                // this icon code pairs with the success message, the other branch pairs its code
                // with the error message.
                ASPxGridView1.JSProperties["cpAlertIcon"] = "s";
                ASPxGridView1.JSProperties["cpAlertMessage"] = track.resources.Resources.Localization.Resx.ZonesDeleteSuccess;
                // Reloading refreshes the session list, so the deleted zone disappears from the
                // grid within the same callback.
                LoadData();
            }
            else
            {
                ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
                ASPxGridView1.JSProperties["cpAlertMessage"] = track.resources.Resources.Localization.Resx.ZonesDeleteError;
            }
        }
    }
    /// <summary>
    /// Writes through CrudService and then cancels, like the other row handlers, so the grid's own
    /// update never runs; fields that arrive as null keep the stored value.
    /// </summary>
    protected void ASPxGridView1_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        // Direct cast: the grid key must already be a Guid here, unlike RowDeleting, which parses
        // its string form.
        Guid idZones = (Guid)e.Keys["IdZones"];
        var zones = TimeTrackLogic.Logic.CrudService.Get<ZoneDto>(idZones);
        // When the zone no longer exists nothing is saved, but the edit form is still closed and
        // the list reloaded below.
        if (zones != null)
        {
            // Name is declared required in RowValidating, which is why it is read without a null
            // check.
            zones.Name = e.NewValues["Name"].ToString();
            // StartHour changes only when its text parses as a date, e.g. an unparseable value
            // leaves the stored start hour untouched; the parsed value is not used, Conversions
            // converts the raw value instead.
            if (e.NewValues["StartHour"] != null && DateTime.TryParse(e.NewValues["StartHour"].ToString(), out DateTime startHour))
                zones.StartHour = Conversions.GetDateTime(e.NewValues["StartHour"], false);
            // Unlike StartHour, EndHour has no parse check: any non-null value goes to Conversions
            // together with an end-of-day value built from the current date.
            if (e.NewValues["EndHour"] != null)
                zones.EndHour = Conversions.GetDateTime(e.NewValues["EndHour"], AppConstants.GetEndDay(DateTime.Now), false);
            // Active changes only when the grid sends a value; true is passed to Conversions
            // alongside it.
            if (e.NewValues["Active"] != null)
                zones.Active = Conversions.GetBool(e.NewValues["Active"], true);
            TimeTrackLogic.Logic.CrudService.Update(zones);
        }

        // Cancel plus CancelEdit closes the edit form without the grid attempting its own update,
        // and LoadData then rebinds with the saved values.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        LoadData();
    }

    protected void ASPxGridView1_RowValidating(object sender, ASPxDataValidationEventArgs e)
    {
        // Only Name is checked, and its message is a fixed literal rather than a localized
        // resource like the page's other texts.
        ValidateRequiredFields(((ASPxGridView)sender), e, new string[] { "Name" }, "Campo obrigatório");
    }
    protected void ASPxGridView1_RowInserting(object sender, ASPxDataInsertingEventArgs e)
    {
        // A new zone is built from the edit form values; no IdZones value is set in this handler.
        ZoneDto zones = new ZoneDto
        {
            Name = e.NewValues["Name"].ToString()
        };
        // Same field mapping as RowUpdating, except that StartHour reaches Conversions without a
        // parse check first.
        if (e.NewValues["StartHour"] != null)
            zones.StartHour = Conversions.GetDateTime(e.NewValues["StartHour"], false);
        if (e.NewValues["EndHour"] != null)
            zones.EndHour = Conversions.GetDateTime(e.NewValues["EndHour"], AppConstants.GetEndDay(DateTime.Now), false);
        if (e.NewValues["Active"] != null)
            zones.Active = Conversions.GetBool(e.NewValues["Active"], true);

        TimeTrackLogic.Logic.CrudService.Add(zones);
        // As in the other handlers, cancelling keeps the grid from inserting through its own data
        // source; the reload shows the new zone in name order.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        LoadData();

    }

    /// <summary>
    /// Defaults for a new row: active, with start and end hours from AppConstants, which
    /// RowInserting then converts like any value typed by the user.
    /// </summary>
    protected void ASPxGridView1_InitNewRow(object sender, ASPxDataInitNewRowEventArgs e)
    {
        e.NewValues["Active"] = true;
        e.NewValues["StartHour"] = AppConstants.GetMinimunDate();
        e.NewValues["EndHour"] = AppConstants.GetMinimunDateEndDay();
    }

    #endregion
}
namespace TimeLogic
{
    /// <summary>
    /// Holds one client's runtime setup, namely derived paths and URLs, branding flags and texts,
    /// and the business Logic and data layer; pages reach the session instance through the static
    /// TimeTrackLogic property.
    /// </summary>
    public class TimeTrack
    {
        #region FLicences
        /// <summary>
        /// Initialized here and assigned again in the constructor, which a get-only auto-property
        /// allows.
        /// </summary>
        public time.track.framework.Licence fLicence { get; } = new time.track.framework.Licence();
        #endregion
        #region Properties
        /// <summary>
        /// Null when the constructor failed or the database settings came back null;
        /// LoadParameters, LoadPhotosUrls, LoggedIdEmployees and the photo lookup all dereference
        /// it.
        /// </summary>
        public track.composition.Logic Logic { get; set; }
        /// <summary>
        /// Built after Logic and from Logic's own connection strings, so it is null whenever Logic
        /// is.
        /// </summary>
        public DataLayer.DataLayer DbMethods { get; set; }
        public bool AccessBrand { get; set; }
        public bool NexusBrand { get; set; }
        public bool SeltelinBrand { get; set; }
        // The Seltelin brand is the Casulo Software one (its company site).
        public bool CasuloBrand => SeltelinBrand;
        public TimeTrackApp App { get; } = new TimeTrackApp();
        /// <summary>The session object of the current request, for static page methods.</summary>
        public static TimeTrack TimeTrackLogic => System.Web.HttpContext.Current?.Session?["timeTrackLogic"] as TimeTrack;
        public string PortalUrl { get; set; }
        public string PicturesPath { get; set; }
        public string PicturesUrl { get; set; }
        public string ExcelPath { get; set; }
        public string ExcelUrl { get; set; }
        public string DownloadsPath { get; set; }
        public string DownloadsUrl { get; set; }
        public string TeleworkPath { get; set; }
        public string TeleworkUrl { get; set; }
        public string TempPath { get; set; }
        public string TempUrl { get; set; }
        public string IconsPath { get; set; }
        public string IconsUrl { get; set; }
        public string CertificatesPath { get; set; }
        public string TitleApplication { get; set; }
        public string FooterApplication { get; set; }
        public bool BrandConfig { get; set; }
        public bool UseCloud { get; set; }
        public string CompanySite { get; set; }
        public string SolutionSite { get; set; }
        public string SolutionSiteAccess { get; set; }
        public string HelpdeskSite { get; set; }
        public string AppStoreUrl { get; set; } = "https://apps.apple.com/us/app/clock-mobile/id0000000001";
        public string GooglePlayUrl { get; set; } = "https://play.google.com/store/apps/details?id=com.clock.example.mobile";
        public string AppStoreAccessUrl { get; set; } = "https://apps.apple.com/us/app/clock-mobile/id0000000001";
        public string GooglePlayAccesssUrl { get; set; } = "https://play.google.com/store/apps/details?id=com.clock.example.mobile";
        public string ClientId { get; set; }
        public System.Data.DataTable GridDataTable { get; set; }
        /// <summary>
        /// Throws when Logic or its current employee details have not been loaded yet, since there
        /// is no null guard.
        /// </summary>
        public Guid LoggedIdEmployees { get { return Logic.EmployeeDetails.Employee.IdEmployees; } }
        #endregion
        #region Constructor
        /// <summary>
        /// Constructor for the TimeTrack
        /// </summary>
        /// <param name="serverPath">Server path</param>
        /// <param name="appVersion">Application version</param>
        /// <param name="clientId">Client ID</param>
        public TimeTrack(string serverPath, string appVersion, string clientId, bool checkDatabase = true)
        {
            // Every failure inside the constructor body is caught and logged, so construction
            // itself does not throw from here; properties set before the failing step keep their
            // values and the rest stay at defaults, e.g. a missing HttpContext with no PortalURL
            // setting leaves Logic null.
            try
            {
                ClientId = clientId;
                // Verifica se o caminho termina com "\\" e, se não, adiciona-o
                if (!serverPath.EndsWith("\\")) serverPath += "\\";
                // Define o diretório de trabalho atual para o diretório base da aplicação
                System.Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
                fLicence = new time.track.framework.Licence();
                // Caminhos específicos do cliente usam ClientId
                PicturesPath = Path.Combine(serverPath, "Content", "Public", "Images", "Pictures", ClientId);
                // Each physical folder ends in the ClientId segment, e.g. serverPath C:\site\ and
                // ClientId C1 give C:\site\Content\Public\Downloads\Excel\C1; a null ClientId
                // makes Path.Combine throw, which lands in the catch.
                ExcelPath = Path.Combine(serverPath, "Content", "Public", "Downloads", "Excel", ClientId);
                DownloadsPath = Path.Combine(serverPath, "Content", "Public", "Downloads", ClientId);
                TempPath = Path.Combine(serverPath, "Content", "Public", "Temp", ClientId);
                TeleworkPath = Path.Combine(serverPath, "Content", "Public", "Images", "Telework", ClientId);
                IconsPath = Path.Combine(serverPath, "Content", "Public", "Images", "Icons", ClientId);
                CertificatesPath = Path.Combine(serverPath, "Content", "Public", "Certificates", ClientId);
                // Adicionado para definir PortalUrl corretamente
                // Verifica o https
                track.application.Logic.AppDatabaseSettings appDatabaseSettings = null;
                // A non-empty PortalURL app setting wins; otherwise the URL is rebuilt from the
                // current request, which requires an HttpContext.
                if (ConfigurationManager.AppSettings["PortalURL"] != null && !string.IsNullOrEmpty(ConfigurationManager.AppSettings["PortalURL"]))
                {
                    PortalUrl = ConfigurationManager.AppSettings["PortalURL"].ToString();
                }
                else
                {
                    // Known hosting hosts are forced to https and reduced to the bare host, which
                    // drops any port; longer host names are tested before the shorter ones they
                    // contain, because Contains would otherwise let the shorter branch match
                    // first. Any other host keeps the request's scheme and port.
                    var request = HttpContext.Current.Request;
                    // Obtém o path da aplicação (ex.: /MyApp)
                    string appPath = HttpRuntime.AppDomainAppVirtualPath;
                    // Obtém a autoridade, que inclui o host e a porta (ex.: www.site.example:7448)
                    string authority = request.Url.Authority;
                    // Obtém o scheme (http ou https)
                    string scheme = request.Url.Scheme;
                    // Verifica se o host de teste da cloud está na autoridade
                    if (authority.Contains("test.cloud.clock.example"))
                    {
                        scheme = "https"; // Define o scheme como https
                        authority = "test.cloud.clock.example"; // Define a autoridade específica
                    }
                    else if (authority.Contains("cloud.clock.example"))
                    {
                        scheme = "https"; // Define o scheme como https
                        authority = "cloud.clock.example"; // Define a autoridade específica
                    }
                    else if (authority.Contains("testapp.clock.example"))
                    {
                        scheme = "https"; // Define o scheme como https
                        authority = "testapp.clock.example"; // Define a autoridade específica
                    }
                    else if (authority.Contains("test.app.clock.example"))
                    {
                        scheme = "https"; // Define o scheme como https
                        authority = "test.app.clock.example"; // Define a autoridade específica
                    }
                    else if (authority.Contains("app.clock.example"))
                    {
                        scheme = "https"; // Define o scheme como https
                        authority = "app.clock.example"; // Define a autoridade específica
                    }
                    else if (authority.Contains("testapp.gate.example"))
                    {
                        scheme = "https"; // Define o scheme como https
                        authority = "testapp.gate.example"; // Define a autoridade específica
                    }
                    else if (authority.Contains("test.app.gate.example"))
                    {
                        scheme = "https"; // Define o scheme como https
                        authority = "test.app.gate.example"; // Define a autoridade específica
                    }
                    else if (authority.Contains("app.gate.example"))
                    {
                        scheme = "https"; // Define o scheme como https
                        authority = "app.gate.example"; // Define a autoridade específica
                    }
                    PortalUrl = $"{scheme}://{authority}{appPath}";
                }
                // URLs públicas também incluem ClientId
                if (!PortalUrl.EndsWith("/"))
                {
                    // The URL properties below append straight onto PortalUrl and rely on this
                    // trailing slash.
                    PortalUrl += "/";
                }
                // An empty ClientId drops the client segment rather than leaving a double slash,
                // e.g. ClientId C1 yields PortalUrl plus Content/Public/Downloads/C1/, an empty
                // one PortalUrl plus Content/Public/Downloads/.
                DownloadsUrl = PortalUrl + "Content/Public/Downloads/" + (string.IsNullOrEmpty(ClientId) ? string.Empty : ClientId + "/");
                ExcelUrl = PortalUrl + "Content/Public/Downloads/Excel/" + (string.IsNullOrEmpty(ClientId) ? string.Empty : ClientId + "/");
                TempUrl = PortalUrl + "Content/Public/Temp/" + (string.IsNullOrEmpty(ClientId) ? string.Empty : ClientId + "/");
                // Picture, icon and telework URLs are relative, one folder up, rather than built
                // on PortalUrl, so they resolve as intended from pages one folder below the
                // application root.
                PicturesUrl = "../Content/Public/Images/Pictures/" + (string.IsNullOrEmpty(ClientId) ? string.Empty : ClientId + "/");
                IconsUrl = "../Content/Public/Images/Icons/" + (string.IsNullOrEmpty(ClientId) ? string.Empty : ClientId + "/");
                TeleworkUrl = "../Content/Public/Images/Telework/" + (string.IsNullOrEmpty(ClientId) ? string.Empty : ClientId + "/");
                // Branding comes from whichever marker file exists in the site folder; the first
                // match in this chain wins, and no marker leads to the default branding with
                // BrandConfig false. The plain concatenation relies on the trailing backslash
                // added to serverPath at the start.
                if (File.Exists(serverPath + "DordeBex.txt"))
                {
                    BrandConfig = true;
                    NexusBrand = true;
                    TitleApplication = "ELREVAN Group";
                    FooterApplication = "DordeBex Time";
                    CompanySite = "https://www.elrevan.group";
                    SolutionSite = "https://dordebex.eu";
                    HelpdeskSite = "https://helpdesk.dordebex.eu";
                    AppStoreUrl = "https://apps.apple.com/us/app/dordebextime/id0000000003";
                    GooglePlayUrl = " https://play.google.com/store/apps/details?id=com.DordeBexTime.v6&hl=pt_PT&pli=1";
                }
                else if (File.Exists(serverPath + "Obvatec.txt"))
                {
                    BrandConfig = true;
                    TitleApplication = "Obvatec";
                    FooterApplication = "PartnerTwo";
                    CompanySite = "http://www.obvatec.pt/";
                    SolutionSite = "";
                    HelpdeskSite = "";
                }
                else if (File.Exists(serverPath + "lormelin.txt"))
                {
                    BrandConfig = true;
                    TitleApplication = "Dordenia";
                    FooterApplication = "lormelin";
                    CompanySite = "http://www.dordenia.pt/";
                    SolutionSite = "";
                    HelpdeskSite = "";
                }
                else if (File.Exists(serverPath + "advancetime.txt"))
                {
                    BrandConfig = true;
                    TitleApplication = "Partner Four";
                    FooterApplication = "PartnerFour";
                    CompanySite = "";
                    SolutionSite = "";
                    HelpdeskSite = "";
                }
                else if (File.Exists(serverPath + "seltelin.txt"))
                {
                    BrandConfig = true;
                    SeltelinBrand = true;
                    TitleApplication = "Seltelin Software";
                    FooterApplication = "PartnerFive";
                    CompanySite = "https://www.casulosoftware.pt";
                    SolutionSite = "https://hr.partnerfive.example";
                    HelpdeskSite = "https://www.casulosoftware.pt";
                    AppStoreUrl = "https://apps.apple.com/us/app/clock-mobile/id0000000001";
                    GooglePlayUrl = "https://play.google.com/store/apps/details?id=com.clock.example.mobile";
                }
                else
                {
                    // Only this default branch sets SolutionSiteAccess and the access-app store
                    // URLs; under a marker branding they keep their initializer values or stay
                    // null.
                    BrandConfig = false;
                    TitleApplication = "Dalbevia Technologies";
                    FooterApplication = AccessBrand ? "access.track" : "time.track";
                    CompanySite = "https://www.dalbevia.com";
                    SolutionSite = "https://clock.example";
                    HelpdeskSite = "https://helpdesk.dalbevia.com";
                    AppStoreUrl = "https://apps.apple.com/us/app/clock-mobile/id0000000001";
                    GooglePlayUrl = "https://play.google.com/store/apps/details?id=com.clock.example.mobile";
                    AppStoreAccessUrl = "https://apps.apple.com/us/app/gate-mobile/id0000000002";
                    GooglePlayAccesssUrl = "https://play.google.com/store/apps/details?id=com.gate.example.mobile";
                    SolutionSiteAccess = "https://gate.example";
                }
                // Database settings are read only after paths, URLs and branding are set, so those
                // stay usable if this step fails; a null result leaves Logic and DbMethods null
                // with nothing logged.
                appDatabaseSettings = track.application.Logic.AppDatabaseReader.Read(serverPath);
                if (appDatabaseSettings != null)
                {
                    // get database path
                    string connectionString = appDatabaseSettings.ConnectionString;
                    UseCloud = appDatabaseSettings.UseCloud;
                    string language = appDatabaseSettings.Language;
                    // init business logic
                    Logic = new track.composition.Logic(clientId, PicturesPath, connectionString, UseCloud, serverPath, language, appVersion, checkDatabase);
 
                    // init database methods
                    DbMethods = new DataLayer.DataLayer(clientId, PicturesPath, Logic.ConnectionString, UseCloud, Logic.CloudConnectionString);
                }
            }
            catch (Exception ex)
            {
                // The error is logged and swallowed; callers can only notice it through null
                // members such as Logic.
                track.infrastructure.logging.AppLog.Log.Error("Error create TimeTrack logic instance!!!!", ex);

            }

        }
        #endregion
        #region Methods

        /// <summary>
        /// Ensures that all required directories for the client exist
        /// </summary>
        public void EnsureClientDirectories()
        {
            // Usa o método full do FileHelper que cria todos os diretórios necessários
            track.application.Helpers.FileHelper.EnsureDirectoryExists(PicturesPath);
            // These paths come from the constructor and are null if it failed before setting them;
            // each carries the ClientId segment, so every client gets its own set of folders.
            track.application.Helpers.FileHelper.EnsureDirectoryExists(ExcelPath);
            track.application.Helpers.FileHelper.EnsureDirectoryExists(DownloadsPath);
            track.application.Helpers.FileHelper.EnsureDirectoryExists(TempPath);
            track.application.Helpers.FileHelper.EnsureDirectoryExists(TeleworkPath);
            track.application.Helpers.FileHelper.EnsureDirectoryExists(IconsPath);
            track.application.Helpers.FileHelper.EnsureDirectoryExists(CertificatesPath);
        }

        /// <summary>
        /// Load parameters
        /// </summary>
        public void LoadParameters(bool loadUrls = false)
        {
            // Order matters: parameters load first, then details with the module dictionary from
            // fLicence, then the auxiliary parameters of Logic.Parameters; photo URLs come last
            // because they walk the employee list.
            Logic.LoadParameters(PicturesPath, true);
            Logic.LoadDetails(true, fLicence.GetModuleDictionary());
            Logic.Parameters.LoadAuxiliarParameters();
            if (loadUrls)
            {
                LoadPhotosUrls();
            }
        }

        public void LoadPhotosUrls()
        {
            // Overwrites PhotoUrl on every employee in the list with one GetEmployeePhotoUrl call
            // each, which can query the database and write files for photos missing on disk.
            foreach (var item in Logic.EmployeeDetails.EmployeeList)
                item.Employee.PhotoUrl = GetEmployeePhotoUrl(item.Employee);
        }
        #region IsCloud
        /// <summary>
        /// Get if is cloud
        /// </summary>
        public bool IsCloud() => UseCloud;
        #endregion

        /// <summary>
        /// Resolves a photo URL in three steps: the file under PicturesPath, else the first stored
        /// picture row for the employee, written to disk so the next call finds the file, else the
        /// default image under PortalUrl.
        /// </summary>
        public string GetEmployeePhotoUrl(EmployeeDto employee)
        {
            string defaultEmployeePhotoUrl = PortalUrl + "Content/Images/svg/Imagem_default.svg";

            // A null employee, an empty Photo value or one of the three stock image names goes
            // straight to the default URL without touching disk or database.
            if (employee != null && //if employee exists
                !string.IsNullOrEmpty(employee.Photo) && //if the name exists
                employee.Photo != "defaultWomen.gif" && //if employee photo is not default photo
                employee.Photo != "defaultMen.gif" && //if employee photo is not default photo
                employee.Photo != "Imagem_default.svg") //if employee photo is not default photo
            {
                try
                {
                    // Example: Photo a.jpg with ClientId C1 looks for a.jpg under PicturesPath
                    // and, when found, returns ../Content/Public/Images/Pictures/C1/a.jpg.
                    var photoPath1 = Path.Combine(PicturesPath, employee.Photo);
                    if (File.Exists(photoPath1))
                    {
                        return PicturesUrl + employee.Photo;
                    }
                    else
                    {
                        //check if exists in database
                        var photoEF = Logic.CrudService.GetByColumn<track.domain.Entities.EmployeePictureDto>(employee.IdEmployees, "idEmployee").FirstOrDefault();
                        // A missing row or an empty byte array falls through to the default URL;
                        // only the first row returned is considered.
                        if (photoEF?.ImageBytes != null && photoEF.ImageBytes.Length > 0)
                        {
                            using (var bmp = track.infrastructure.export.Helpers.ImageHelper.Bytes2Bitmap(photoEF.ImageBytes))
                            {
                                if (bmp != null)
                                {
                                    // Saving under the Photo name makes the next lookup take the
                                    // disk branch; a bitmap that cannot be built also ends at the
                                    // default URL.
                                    bmp.Save(photoPath1);
                                    return PicturesUrl + employee.Photo;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any disk or database error during the lookup is logged and the default image
                    // URL is returned instead.
                    track.infrastructure.logging.AppLog.Log.Error($"Error creating pictures directory or save file!", ex);
                }
            }
            return defaultEmployeePhotoUrl;
        }
        #endregion
    }

    /// <summary>Application run-time switches of the portal; debug modes are off.</summary>
    public class TimeTrackApp
    {
        public bool DebugClosedSourceMode { get; set; }
    }
}

/*
 * Serves the home dashboard page. On every request it checks access and redirects to another
 * dashboard when the brand flag is set. It then fills the localized titles, texts and
 * widget-visibility flags and renders the active news items into a div. The news list is loaded
 * from the data service only on the first request and kept in session, so postbacks render again
 * from that copy. Static page methods called from client script turn the widgets' string
 * parameters into dates and numbers, using current-year defaults, and hand them to
 * DashboardSource. Other page methods mark documents, warnings and mailbox items as downloaded or
 * read.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using time.track_portal.Common;
using track.domain.Entities;
using track.resources.Resources.Localization;
using track.domain.Helpers;
using TimeTrackLogic = TimeLogic.TimeTrack;

public class Common_DashboardStack : BasePageExtended
{
    /// <summary>
    /// Localized widget titles. They are assigned in loadLanguageResources on every load, and are
    /// protected so the page's markup class can read them.
    /// </summary>
    protected string titleMoviments;
    protected string titleMonthlyResume;
    protected string titleWeeklySchedule;
    protected string titleVacation;
    protected string titleBithdays;
    protected string titleStatistics;
    protected string titlePerformanceIndicators;
    protected string titleAlerts;
    protected string titleNews;
    protected string titleMail;
    protected string titleComms;
    protected string titleDevices;
    protected string titleExceptions;
    protected string titleOccupationDevice;
    protected string titleAudit;
    protected string titleOccupationZones;
    protected string titleContingents;

    /// <summary>
    /// Localized labels for the widgets: day and month names, column headers, pull-to-refresh texts
    /// and confirmation prompts. They are filled together with the titles.
    /// </summary>
    protected string textMore;
    protected string textNoData;
    protected string textLoading;
    protected string textRelease;
    protected string textPull;
    protected string textRefresh;
    protected string textHours;
    protected string textBirthdate;
    protected string textAge;
    protected string textTitleName;
    protected string textTitleStartDate;
    protected string textTitleEndDate;
    protected string textTitleBalance;
    protected string textTitleBalanceUsed;
    protected string textLastCommunication;
    protected string textDescription;
    protected string textDate;
    protected string textUser;
    protected string textApp;
    protected string textDevice;
    protected string textRequestDate;
    protected string textConclusionDate;
    protected string textIPAddress;
    protected string textSunday;
    protected string textMonday;
    protected string textTuesday;
    protected string textWednesday;
    protected string textThursday;
    protected string textFriday;
    protected string textSaturday;
    protected string textJanuary;
    protected string textFebruary;
    protected string textMarch;
    protected string textApril;
    protected string textMay;
    protected string textJune;
    protected string textJuly;
    protected string textAugust;
    protected string textSeptember;
    protected string textOctober;
    protected string textNovember;
    protected string textDecember;
    protected string textOf;
    protected string textSelectEmployee;
    protected string textRead;
    protected string textForRading;
    protected string textConfirmRestore;
    protected string textYes;
    protected string textNo;

    /// <summary>
    /// Widget visibility flags copied from the portal parameters on every load. They are not kept
    /// between requests.
    /// </summary>
    protected bool showWidgetAlerts;
    protected bool showWidgetNews;
    protected bool showWidgetMoviments;
    protected bool showWidgetOccupation;
    protected bool showWidgetContingents;
    protected bool showWidgetDevices;
    protected bool showWidgetMail;
    protected bool showWidgetAudit;
    protected bool showWidgetComms;
    protected bool showWidgetOccupationDevice;
    protected bool showWidgetExceptions;
    protected bool showWidgetOccupationZones;
    protected bool showWidgetMonthResume;
    protected bool showWidgetVacations;
    protected bool showWidgetWeekSchedule;
    protected bool showWidgetPerformance;
    protected bool showWidgetBirthdays;

    /// <summary>
    /// Server-side div whose InnerHtml is rebuilt from DashboardNewList at the end of each
    /// Page_Load.
    /// </summary>
    protected HtmlGenericControl newsDiv;
    protected UpdatePanel UpdatePanel1;

    /// <summary>
    /// Session-backed under the key "DashboardNewList", so the list loaded on the first request
    /// survives postbacks and callbacks. Any page in the same session using that key shares it.
    /// </summary>
    public List<NewDto> DashboardNewList
    {
        get { return GetSessionValue<List<NewDto>>("DashboardNewList"); }
        set { SetSessionValue("DashboardNewList", value); }
    }

    /// <summary>
    /// Order matters: access check, brand redirect, resources, one-time news load, then news
    /// rendering. The rendering needs the session list the earlier step filled.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // When access validation fails, nothing else is prepared or rendered.
        if (!ValidateUserAccess())
            return;

        // When the brand flag is set, the user goes to DashboardAccess.aspx and none of this
        // page's fields or news are prepared.
        if (TimeTrackLogic.TimeTrackLogic.AccessBrand)
        {
            Page.Response.Redirect("DashboardAccess.aspx");
            return;
        }

        // Runs on postbacks and callbacks too, because plain protected fields are not preserved
        // between requests.
        loadLanguageResources();

        // Only the initial GET audits the view and queries news. Later requests reuse the session
        // copy.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Home");
            // Keeps items whose window includes the current moment, with both ends inclusive. An
            // item whose Stop is already past is dropped. A null result from GetAll becomes an
            // empty list, and the items are sorted by Name.
            DashboardNewList = CrudService.GetAll<NewDto>()?
                .Where(x => x.Start <= DateTime.Now && DateTime.Now <= x.Stop)
                .OrderBy(x => x.Name)
                .ToList() ?? new List<NewDto>();




            foreach (NewDto newDto in DashboardNewList)
            {
                // Resolves the display category from the auxiliary news types. An IdNewsType with
                // no match gets an empty string instead of failing. The change is made on the
                // objects held in session.
                newDto.NewTypeName = AuxiliarTables.NewTypes.FirstOrDefault(x => x.IdNewsType == newDto.IdNewsType)?.Name ?? string.Empty;
            }


        }

        // Null only when the session holds no list, for example on a postback after the session
        // was lost. The div is then left as it was.
        if (DashboardNewList != null)
        {
            // Cleared first so that repeated renders on postbacks do not append a second copy.
            newsDiv.InnerHtml = "";

            newsDiv.InnerHtml += "<div class=\"news_container\">";

            foreach (var item in DashboardNewList)
            {

                newsDiv.InnerHtml += "<div class=\"news_item\">";
                newsDiv.InnerHtml += "<div class=\"news_header\">";
                newsDiv.InnerHtml += "<div class=\"news_header_left\">";
                newsDiv.InnerHtml += "<div class=\"newsDivCategoryTitle\">" + Resx.Category + ":</div>";
                // Category and title are HTML-encoded, while the description on the next lines is
                // appended as-is, so any markup it contains is rendered.
                newsDiv.InnerHtml += "<div class=\"newsDivCategory\">" + HttpUtility.HtmlEncode(item.NewTypeName) + "</div>";
                newsDiv.InnerHtml += "</div>";
                newsDiv.InnerHtml += "<div class=\"news_header_right\">";
                newsDiv.InnerHtml += "<div class=\"newsDivDateTitle\">" + Resx.PublicationDate + ":</div>";
                // A fixed custom format, so the date reads the same whatever the culture. An item
                // starting on the 5th of March 2024 would show as 2024-03-05.
                newsDiv.InnerHtml += "<div class=\"newsDivDate\">" + item.Start.ToString("yyyy-MM-dd") + "</div>";
                newsDiv.InnerHtml += "</div>";
                newsDiv.InnerHtml += "</div>";
                newsDiv.InnerHtml += "<div class=\"newsDivTitle\">" + HttpUtility.HtmlEncode(item.Name) + "</div>";
                newsDiv.InnerHtml += "<div class=\"newsDivHTML\">" + item.Description + "</div>";
                newsDiv.InnerHtml += "</div>";


            }

            newsDiv.InnerHtml += "</div>";
        }

    }

    /// <summary>
    /// Sets breadcrumb and menu state and copies every resource string and widget flag into the
    /// page fields. The strings follow the current UI culture of the Resx class.
    /// </summary>
    private void loadLanguageResources()
    {
        // Empty breadcrumb texts; the Home menu entry is marked active.
        UpdateBreadcrumbText("", "");
        SetActiveMenuItems("Home", "Home");

        titleMoviments = Resx.Movements;
        titleMonthlyResume = Resx.MonthlySummary;
        titleWeeklySchedule = Resx.WeeklySchedule;
        titleVacation = Resx.Vacations;
        titleBithdays = Resx.Birthdays;
        titleStatistics = Resx.Occupation;
        titlePerformanceIndicators = Resx.PerformanceIndicators;
        titleAlerts = Resx.Alerts;
        titleNews = Resx.News;
        titleMail = Resx.MailBox;
        titleComms = Resx.Comms;
        titleDevices = Resx.Devices;
        titleExceptions = Resx.Exceptions;
        titleOccupationDevice = Resx.DeviceOccupancy;
        titleAudit = Resx.Audit;
        titleOccupationZones = Resx.OccupationZones;
        titleContingents = Resx.Contingents;

        textMore = Resx.More;
        textNoData = Resx.NoData;
        textLoading = Resx.Loading;
        textRelease = Resx.ReleaseToRefresh;
        textPull = Resx.PullToRefresh;
        textRefresh = Resx.Refresh;
        textHours = Resx.Hours;
        textBirthdate = Resx.Birthdate;
        textAge = Resx.Age;
        textTitleName = Resx.Name;
        textTitleStartDate = Resx.StartDate;
        textTitleEndDate = Resx.EndDate;
        textTitleBalance = Resx.Balance;
        textTitleBalanceUsed = Resx.BalanceUsed;
        textLastCommunication = Resx.LastCommunication;
        textDescription = Resx.Description;
        textDate = Resx.Date;
        textUser = Resx.User;
        textApp = Resx.Application;
        textDevice = Resx.Device;
        textRequestDate = Resx.RequisitionDate;
        textConclusionDate = Resx.ConclusionDate;
        textIPAddress = Resx.IpAddress;
        textSunday = Resx.Sunday;
        textMonday = Resx.Monday;
        textTuesday = Resx.Tuesday;
        textWednesday = Resx.Wednesday;
        textThursday = Resx.Thursday;
        textFriday = Resx.Friday;
        textSaturday = Resx.Saturday;
        textJanuary = Resx.January;
        textFebruary = Resx.February;
        textMarch = Resx.March;
        textApril = Resx.April;
        textMay = Resx.May;
        textJune = Resx.June;
        textJuly = Resx.July;
        textAugust = Resx.August;
        textSeptember = Resx.September;
        textOctober = Resx.October;
        textNovember = Resx.November;
        textDecember = Resx.December;
        textOf = Resx.Of;
        textSelectEmployee = Resx.SelectAnEmployee;
        textRead = Resx.Seen;
        textForRading = Resx.ForReading;
        textConfirmRestore = Resx.AreYouSureYouWantToRestoreTheOriginalData;
        textYes = Resx.Yes;
        textNo = Resx.No;

        // Each flag reads the matching PortalShowWidget parameter, so turning a widget off in the
        // parameters hides it on the next load.
        showWidgetAlerts = TimeTrackLogic.TimeTrackLogic.Logic.Parameters.ParametersDto.PortalShowWidgetAlerts;
        showWidgetNews = TimeTrackLogic.TimeTrackLogic.Logic.Parameters.ParametersDto.PortalShowWidgetNews;
        showWidgetMoviments = TimeTrackLogic.TimeTrackLogic.Logic.Parameters.ParametersDto.PortalShowWidgetMoviments;
        showWidgetOccupation = TimeTrackLogic.TimeTrackLogic.Logic.Parameters.ParametersDto.PortalShowWidgetOccupation;
        showWidgetContingents = TimeTrackLogic.TimeTrackLogic.Logic.Parameters.ParametersDto.PortalShowWidgetContingents;
        showWidgetDevices = TimeTrackLogic.TimeTrackLogic.Logic.Parameters.ParametersDto.PortalShowWidgetDevices;
        showWidgetMail = TimeTrackLogic.TimeTrackLogic.Logic.Parameters.ParametersDto.PortalShowWidgetMail;
        showWidgetAudit = TimeTrackLogic.TimeTrackLogic.Logic.Parameters.ParametersDto.PortalShowWidgetAudit;
        showWidgetComms = TimeTrackLogic.TimeTrackLogic.Logic.Parameters.ParametersDto.PortalShowWidgetComms;
        showWidgetOccupationDevice = TimeTrackLogic.TimeTrackLogic.Logic.Parameters.ParametersDto.PortalShowWidgetOccupationDevice;
        showWidgetExceptions = TimeTrackLogic.TimeTrackLogic.Logic.Parameters.ParametersDto.PortalShowWidgetExceptions;
        showWidgetOccupationZones = TimeTrackLogic.TimeTrackLogic.Logic.Parameters.ParametersDto.PortalShowWidgetOccupationZones;
        showWidgetMonthResume = TimeTrackLogic.TimeTrackLogic.Logic.Parameters.ParametersDto.PortalShowWidgetMonthResume;
        showWidgetVacations = TimeTrackLogic.TimeTrackLogic.Logic.Parameters.ParametersDto.PortalShowWidgetVacations;
        showWidgetWeekSchedule = TimeTrackLogic.TimeTrackLogic.Logic.Parameters.ParametersDto.PortalShowWidgetWeekSchedule;
        showWidgetPerformance = TimeTrackLogic.TimeTrackLogic.Logic.Parameters.ParametersDto.PortalShowWidgetPerformance;
        showWidgetBirthdays = TimeTrackLogic.TimeTrackLogic.Logic.Parameters.ParametersDto.PortalShowWidgetBirthdays;
    }

    /// <summary>
    /// Loads all widgets in one call. Each optional number falls back to the current year, or to 0
    /// for the week, when its string is null or empty. A non-empty string that int.TryParse
    /// rejects, such as "abc", sets the value to 0 rather than the default.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static object GetDashboardData(
        string selectedDateResumeMonth,
        string selectedYearVacation,
        string selectedWeekWeeklyReport,
        string selectedYearWeeklyReport,
        string selectedDatePerformanceIndicators,
        string selectedYearPerformanceChart,
        string selectedEmployeeId = null)
    {
        // Not checked for empty. Convert.ToDateTime returns DateTime.MinValue for null, throws
        // FormatException for an empty or unreadable string, and parses with the server's current
        // culture.
        var dateResumeMonth = Convert.ToDateTime(selectedDateResumeMonth);

        int yearVacation = DateTime.Now.Year;
        if (!string.IsNullOrEmpty(selectedYearVacation))
            int.TryParse(selectedYearVacation, out yearVacation);

        // Week 0 is what DashboardSource receives when no week is sent.
        int weekWeeklyReport = 0;
        if (!string.IsNullOrEmpty(selectedWeekWeeklyReport))
            int.TryParse(selectedWeekWeeklyReport, out weekWeeklyReport);

        int yearWeeklyReport = DateTime.Now.Year;
        if (!string.IsNullOrEmpty(selectedYearWeeklyReport))
            int.TryParse(selectedYearWeeklyReport, out yearWeeklyReport);

        // Unlike the month date, this one falls back to the current moment when empty.
        DateTime datePerformanceIndicators = DateTime.Now;
        if (!string.IsNullOrEmpty(selectedDatePerformanceIndicators))
            datePerformanceIndicators = Convert.ToDateTime(selectedDatePerformanceIndicators);

        int yearPerformanceChart = DateTime.Now.Year;
        if (!string.IsNullOrEmpty(selectedYearPerformanceChart))
            int.TryParse(selectedYearPerformanceChart, out yearPerformanceChart);

        // A new source object is created on each call; nothing is shared between calls.
        var oDashboardSource = new DashboardSource();
        return oDashboardSource.GetData(
            dateResumeMonth,
            yearVacation,
            weekWeeklyReport,
            yearWeeklyReport,
            datePerformanceIndicators,
            yearPerformanceChart,
            selectedEmployeeId);
    }

    /// <summary>
    /// A static page method has no page instance, so it builds one to reach the instance helper.
    /// Type 0 records a download, and the id is returned unchanged so the client can match the
    /// reply.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static string DocDownloadClicked(string id)
    {
        Common_DashboardStack stack = new Common_DashboardStack();
        stack.UpdateDocumentoRead(id, 0);
        return id;
    }

    /// <summary>
    /// Same pattern as the download call, with type 1, which marks the document read.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static string DocReadedClicked(string id)
    {
        Common_DashboardStack stack = new Common_DashboardStack();
        stack.UpdateDocumentoRead(id, 1);
        return id;
    }

    /// <summary>
    /// Type 2 marks an employee warning, not a document, as read.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static string WarningReadedClicked(string id)
    {
        Common_DashboardStack stack = new Common_DashboardStack();
        stack.UpdateDocumentoRead(id, 2);
        return id;
    }

    /// <summary>
    /// An empty id or one that is not a GUID is ignored. Types 0 and 1 load a
    /// WarningDocumentEmployeeDto and type 2 loads an EmployeeWarningDto; any other type does
    /// nothing. The lookup goes through the global logic's CrudService, the save through the page's
    /// CrudService.
    /// </summary>
    public void UpdateDocumentoRead(string id, int type)
    {
        //type : 0- "download",  1- "readed" , 2- "warning"
        Guid idEmployeeWarningDocument;
        if (!string.IsNullOrEmpty(id) && Guid.TryParse(id, out idEmployeeWarningDocument))
        {
            if (type == 0 || type == 1) //type : 0- "download",  1- "readed" 
            {
                WarningDocumentEmployeeDto warningDocumentEmployee = TimeTrackLogic.TimeTrackLogic.Logic.CrudService.Get<WarningDocumentEmployeeDto>(idEmployeeWarningDocument);
                // Only records assigned to the signed-in employee are changed. A missing record or
                // one owned by someone else is left alone, and the client still gets the id back.
                if (warningDocumentEmployee != null && warningDocumentEmployee.IdEmployees == TimeTrackLogic.TimeTrackLogic.Logic.EmployeeDetails.IdEmployee)
                {
                    switch (type)
                    {
                        case 0:
                            // Each action sets its flag together with a timestamp of the current
                            // local time. The flag and date for the other action stay untouched.
                            warningDocumentEmployee.Download = true;
                            warningDocumentEmployee.DateDownload = DateTime.Now;
                            break;
                        case 1:
                            warningDocumentEmployee.Readed = true;
                            warningDocumentEmployee.DateReaded = DateTime.Now;
                            break;
                        default:
                            break;
                    }
                    CrudService.Update(warningDocumentEmployee);
                }
            }
            else if (type == 2) //type : "warning"
            {
                EmployeeWarningDto employeeWarning = TimeTrackLogic.TimeTrackLogic.Logic.CrudService.Get<EmployeeWarningDto>(idEmployeeWarningDocument);
                if (employeeWarning != null && employeeWarning.IdEmployees == TimeTrackLogic.TimeTrackLogic.Logic.EmployeeDetails.IdEmployee)
                {
                    // The warning gets the same read flag and timestamp as a document, saved
                    // through the page's CrudService.
                    employeeWarning.Readed = true;
                    employeeWarning.DateReaded = DateTime.Now;
                    CrudService.Update(employeeWarning);
                }
            }
        }
    }

    /// <summary>
    /// Marks the mailbox item read and echoes the id to the client.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static string MailApproveClicked(string id)
    {
        Common_DashboardStack stack = new Common_DashboardStack();
        stack.UpdateMailBoxReaded(id);

        return id;
    }

    /// <summary>
    /// The id must parse as a GUID and the record must exist, otherwise nothing happens. Readed is
    /// set to the number 1 here, where the document flags above are booleans.
    /// </summary>
    private void UpdateMailBoxReaded(string idMailBox)
    {
        Guid mailBoxId;
        if (Guid.TryParse(idMailBox, out mailBoxId))
        {
            MailBoxDto mailBoxDto = TimeTrackLogic.TimeTrackLogic.Logic.CrudService.Get<MailBoxDto>(mailBoxId);
            if (mailBoxDto != null)
            {
                mailBoxDto.Readed = 1;
                CrudService.Update(mailBoxDto);
            }
        }
    }


    /// <summary>
    /// Refreshes only the monthly summary widget. The date is parsed the same way as in
    /// GetDashboardData, so an empty string throws.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static object GetMonthlyResumeData(
        string selectedDateResumeMonth)
    {

        var dateResumeMonth = Convert.ToDateTime(selectedDateResumeMonth);

        var oDashboardSource = new DashboardSource();

        return oDashboardSource.GetMonthlyResumeData(dateResumeMonth);
    }

    /// <summary>
    /// Refreshes only the performance widget. Here the date is parsed unconditionally with no
    /// fallback to now, while the year defaults as in GetDashboardData.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static object GetPerformanceIndicatorsData(
        string selectedDatePerformanceIndicators,
        string selectedYearPerformanceChart)
    {
        DateTime datePerformanceIndicators = Convert.ToDateTime(selectedDatePerformanceIndicators);

        int yearPerformanceChart = DateTime.Now.Year;
        if (!string.IsNullOrEmpty(selectedYearPerformanceChart))
            int.TryParse(selectedYearPerformanceChart, out yearPerformanceChart);

        var oDashboardSource = new DashboardSource();
        return oDashboardSource.GetPerformanceIndicatorsData(datePerformanceIndicators, yearPerformanceChart);
    }

    /// <summary>
    /// Same year rule as the full load: the current year when empty, 0 when the text does not
    /// parse.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static object GetVacationData(string selectedYearVacation)
    {
        int yearVacation = DateTime.Now.Year;
        if (!string.IsNullOrEmpty(selectedYearVacation))
            int.TryParse(selectedYearVacation, out yearVacation);

        var oDashboardSource = new DashboardSource();
        return oDashboardSource.GetVacationData(yearVacation);
    }

    /// <summary>
    /// Week defaults to 0 and year to the current year. An unparsable non-empty value also gives 0.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static object GetWeeklyReportData(
        string selectedWeekWeeklyReport,
        string selectedYearWeeklyReport)
    {
        int weekWeeklyReport = 0;
        if (!string.IsNullOrEmpty(selectedWeekWeeklyReport))
            int.TryParse(selectedWeekWeeklyReport, out weekWeeklyReport);

        int yearWeeklyReport = DateTime.Now.Year;
        if (!string.IsNullOrEmpty(selectedYearWeeklyReport))
            int.TryParse(selectedYearWeeklyReport, out yearWeeklyReport);

        var oDashboardSource = new DashboardSource();
        return oDashboardSource.GetWeeklyReportData(weekWeeklyReport, yearWeeklyReport);
    }
}

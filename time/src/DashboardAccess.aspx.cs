/*
 * Builds the home dashboard page and serves the AJAX endpoints its widgets call. On each request
 * Page_Load checks access, fills the protected caption strings the markup reads, and renders the
 * currently active news items as HTML into newsDiv. On the first GET only, it loads and caches
 * that news list in session. The static web methods turn client strings into dates and numbers and
 * pass them to a new DashboardSource, or mark a document, warning or mailbox entry as downloaded
 * or read. The document and warning updates only take effect when the record belongs to the
 * current employee.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using time.track_portal.Common;
using track.domain.Entities;
using track.resources.Resources;
using Convert = System.Convert;
using track.resources.Resources.Localization;

#endregion

public partial class Common_DashboardAccess : BasePageExtended
{
    /// <summary>
    /// Session-backed cache of the news shown on the dashboard, stored under the key
    /// "DashboardNewList". It is filled once on the initial GET so that postbacks redraw the same
    /// list without querying again.
    /// </summary>
    public List<NewDto> DashboardNewList
    {
        get => GetSessionValue<List<NewDto>>(nameof(DashboardNewList));
        set => SetSessionValue(nameof(DashboardNewList), value);
    }

    #region "Atributos"
    /// <summary>
    /// Localized widget titles, reassigned by loadLanguageResources on every request because page
    /// fields do not survive between requests; they are protected so the page markup can read them.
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
    /// Localized labels, day names and month names for the client-side widgets, filled the same way
    /// as the titles above.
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
    /// Container whose InnerHtml Page_Load replaces with the rendered news items.
    /// </summary>
    protected HtmlGenericControl newsDiv;
    protected UpdatePanel UpdatePanel1;
    #endregion

    #region "Eventos"
    protected void Page_Load(object sender, EventArgs e)
    {
        #region ValidateAccessUser
        // On failed access validation nothing else runs: no captions are loaded and no news HTML
        // is produced.
        if (!ValidateUserAccess())
        {
            return;
        }
        #endregion

        // Runs before the postback check so the captions are set on postbacks too, not only on the
        // first load.
        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Home");

            // Keeps only news whose window includes the current moment, with both ends inclusive
            // (Start <= now <= Stop), sorted by name. A null result from GetAll becomes an empty
            // list, so the rendering below always has a list to walk.
            DashboardNewList = CrudService.GetAll<NewDto>()?
                .Where(x => x.Start <= DateTime.Now && DateTime.Now <= x.Stop)
                .OrderBy(x => x.Name)
                .ToList() ?? new List<NewDto>();

            // Resolves each item's type name from AuxiliarTables.NewTypes by IdNewsType; when no
            // type matches, the name is an empty string rather than null, so the encoded category
            // cell is just blank.
            foreach (var item in DashboardNewList)
            {
                item.NewTypeName = AuxiliarTables.NewTypes
                    .FirstOrDefault(x => x.IdNewsType == item.IdNewsType)
                    ?.Name ?? string.Empty;
            }
        }

        // Rendering runs on every load, postbacks included, using the session list built on the
        // first GET.
        if (DashboardNewList != null)
        {
            // Clearing first is needed because the lines below only append; without it the markup
            // would pile up on repeated loads.
            newsDiv.InnerHtml = "";

            newsDiv.InnerHtml += "<div class=\"news_container\">";

            foreach (var item in DashboardNewList)
            {
                // Each item becomes a news_item block holding a header (category left, publication
                // date right) and a body (title, then description).
                newsDiv.InnerHtml += "<div class=\"news_item\">";

                //Header
                newsDiv.InnerHtml += "<div class=\"news_header\">";

                newsDiv.InnerHtml += "<div class=\"news_header_left\">";
                newsDiv.InnerHtml += "<div class=\"newsDivCategoryTitle\">" + Resx.Category + ":</div>";
                // Category and title are HTML-encoded, so any markup in them shows as literal
                // text.
                newsDiv.InnerHtml += "<div class=\"newsDivCategory\">" + System.Web.HttpUtility.HtmlEncode(item.NewTypeName) + "</div>";
                newsDiv.InnerHtml += "</div>";

                newsDiv.InnerHtml += "<div class=\"news_header_right\">";
                newsDiv.InnerHtml += "<div class=\"newsDivDateTitle\">" + Resx.PublicationDate + ":</div>";
                // Only the start date is shown, formatted as year-month-day whatever the culture.
                newsDiv.InnerHtml += "<div class=\"newsDivDate\">" + item.Start.ToString("yyyy-MM-dd") + "</div>";
                newsDiv.InnerHtml += "</div>";

                newsDiv.InnerHtml += "</div>";

                //Body
                newsDiv.InnerHtml += "<div class=\"newsDivTitle\">" + System.Web.HttpUtility.HtmlEncode(item.Name) + "</div>";
                // Description is appended without encoding, so any markup it holds renders as
                // HTML.
                newsDiv.InnerHtml += "<div class=\"newsDivHTML\">" + item.Description + "</div>";

                newsDiv.InnerHtml += "</div>";
            }

            newsDiv.InnerHtml += "</div>"; //news_container
        }
    }

    /// <summary>
    /// Single call that loads the data for every widget at once. Empty year arguments fall back to
    /// the current year, an empty week to 0, and an empty performance date to now. When a given
    /// value does not parse, TryParse sets the result to 0; for example, a year argument of "abc"
    /// yields 0, not the current year.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static object GetDashboardData(string selectedDateResumeMonth, string selectedYearVacation, string selectedWeekWeeklyReport, string selectedYearWeeklyReport, string selectedDatePerformanceIndicators, string selectedYearPerformanceChart, string selectedEmployeeId = null)
    {
        #region Converter Valores

        DateTime dateResume;
        var yearVacation = DateTime.Now.Year;
        int weekWeeklyReport;
        var yearWeeklyReport = DateTime.Now.Year;
        DateTime datePerformanceIndicators;
        var yearPerformanceChart = DateTime.Now.Year;

        // The summary month has no fallback: a non-empty string that is not a date throws
        // FormatException, while a null string yields DateTime.MinValue.
        dateResume = Convert.ToDateTime(selectedDateResumeMonth);
        if (!String.IsNullOrEmpty(selectedYearVacation))
        {
            Int32.TryParse(selectedYearVacation, out yearVacation);
        }

        weekWeeklyReport = 0;
        if (!String.IsNullOrEmpty(selectedWeekWeeklyReport))
        {
            Int32.TryParse(selectedWeekWeeklyReport, out weekWeeklyReport);
        }

        yearWeeklyReport = DateTime.Now.Year;
        if (!String.IsNullOrEmpty(selectedYearWeeklyReport))
        {
            Int32.TryParse(selectedYearWeeklyReport, out yearWeeklyReport);
        }

        datePerformanceIndicators = DateTime.Now;
        if (!String.IsNullOrEmpty(selectedDatePerformanceIndicators))
        {
            // Unlike the integer arguments, a non-empty date that is not valid throws here instead
            // of falling back to a default.
            datePerformanceIndicators = Convert.ToDateTime(selectedDatePerformanceIndicators);
        }

        yearPerformanceChart = DateTime.Now.Year;
        if (!String.IsNullOrEmpty(selectedYearPerformanceChart))
        {
            Int32.TryParse(selectedYearPerformanceChart, out yearPerformanceChart);
        }

        #endregion

        DashboardSource dashboardSource = new DashboardSource();
        return dashboardSource.GetData(dateResume, yearVacation, weekWeeklyReport, yearWeeklyReport, datePerformanceIndicators, yearPerformanceChart, selectedEmployeeId);
    }

    /// <summary>
    /// Records that the current employee downloaded a document (type 0). It uses a fresh page
    /// instance because web methods are static and have no page of their own. The id is echoed back
    /// unchanged whatever the outcome.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static string DocDownloadClicked(string id)
    {
        Common_DashboardAccess ca = new Common_DashboardAccess();

        ca.UpdateDocumentoRead(id, 0);

        return id;
    }

    /// <summary>
    /// Records that a document was read (type 1); the id is returned unchanged.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static string DocReadedClicked(string id)
    {
        Common_DashboardAccess ca = new Common_DashboardAccess();

        ca.UpdateDocumentoRead(id, 1);

        return id;
    }

    /// <summary>
    /// Records that a warning was read (type 2); the id is returned unchanged.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static string WarningReadedClicked(string id)
    {
        Common_DashboardAccess ca = new Common_DashboardAccess();

        ca.UpdateDocumentoRead(id, 2);

        return id;
    }

    /// <summary>
    /// Updates the read state behind the three click endpoints. Types 0 and 1 update a
    /// WarningDocumentEmployeeDto and type 2 updates an EmployeeWarningDto; any other type does
    /// nothing. An empty id, an id that is not a GUID, a missing record or a record for another
    /// employee all return quietly, so callers cannot tell whether the update happened.
    /// </summary>
    public void UpdateDocumentoRead(string id, int type)
    {
        Guid guid;
        if (String.IsNullOrEmpty(id) || !Guid.TryParse(id, out guid))
        {
            return;
        }

        if (type == 0 || type == 1)
        {
            var doc = TimeTrackLogic.Logic.CrudService.Get<WarningDocumentEmployeeDto>(guid);

            // Ownership rule: the record's IdEmployees must match the logged-in employee's
            // IdEmployee before anything changes.
            if (doc == null || doc.IdEmployees != TimeTrackLogic.Logic.EmployeeDetails.IdEmployee)
            {
                return;
            }

            // Each case sets its flag and stamps the current local time; repeated clicks overwrite
            // the earlier stamp.
            switch (type)
            {
                case 0: //Download
                    doc.Download = true;
                    doc.DateDownload = System.DateTime.Now;
                    break;
                case 1: //Read
                    doc.Readed = true;
                    doc.DateReaded = System.DateTime.Now;
                    break;
            }

            // The record is read through TimeTrackLogic.Logic.CrudService but saved through the
            // page's CrudService.
            CrudService.Update(doc);
        }
        else if (type == 2)
        {
            var reg = TimeTrackLogic.Logic.CrudService.Get<EmployeeWarningDto>(guid);

            // Same ownership rule as for documents; when it fails, nothing is saved.
            if (reg != null && reg.IdEmployees == TimeTrackLogic.Logic.EmployeeDetails.IdEmployee)
            {
                reg.Readed = true;
                reg.DateReaded = DateTime.Now;

                CrudService.Update(reg);
            }
        }
    }

    /// <summary>
    /// Marks a mailbox entry as read and echoes the id back.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static string MailApproveClicked(string id)
    {
        Common_DashboardAccess ca = new Common_DashboardAccess();

        ca.UpdateMailBoxReaded(id);

        return id;
    }

    /// <summary>
    /// Sets Readed to 1 (an integer flag here, not a bool) when the id parses as a GUID and the
    /// record exists; otherwise it does nothing. It does not compare the record with the current
    /// employee.
    /// </summary>
    private void UpdateMailBoxReaded(string idMailBox)
    {
        Guid guid;
        if (Guid.TryParse(idMailBox, out guid))
        {
            var reg = TimeTrackLogic.Logic.CrudService.Get<MailBoxDto>(guid);
            if (reg != null)
            {
                reg.Readed = 1;
                CrudService.Update(reg);
            }
        }
    }

    #endregion

    #region "Métodos"
    /// <summary>
    /// Also sets the breadcrumb and marks "Home" as the active menu item before filling the caption
    /// fields from Resx in the current UI culture.
    /// </summary>
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText();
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
    }

    /// <summary>
    /// Refreshes only the monthly summary. The date has no fallback, so an unparsable non-empty
    /// string throws.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static object GetMonthlyResumeData(string selectedDateResumeMonth)
    {
        DateTime dateResume = Convert.ToDateTime(selectedDateResumeMonth);
        DashboardSource dashboardSource = new DashboardSource();
        return dashboardSource.GetMonthlyResumeData(dateResume);
    }

    /// <summary>
    /// Refreshes only the performance indicators. The date has no fallback and throws on unparsable
    /// text. The chart year follows the same rules as in GetDashboardData: the current year when
    /// empty, 0 when it does not parse.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static object GetPerformanceIndicatorsData(string selectedDatePerformanceIndicators, string selectedYearPerformanceChart)
    {
        DateTime datePerformanceIndicators = Convert.ToDateTime(selectedDatePerformanceIndicators);
        var yearPerformanceChart = DateTime.Now.Year;
        if (!string.IsNullOrEmpty(selectedYearPerformanceChart))
        {
            int.TryParse(selectedYearPerformanceChart, out yearPerformanceChart);
        }

        DashboardSource dashboardSource = new DashboardSource();
        return dashboardSource.GetPerformanceIndicatorsData(datePerformanceIndicators, yearPerformanceChart);
    }

    /// <summary>
    /// Refreshes only the vacation widget: the current year when the argument is empty, 0 when it
    /// does not parse.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static object GetVacationData(string selectedYearVacation)
    {
        var yearVacation = DateTime.Now.Year;
        if (!string.IsNullOrEmpty(selectedYearVacation))
        {
            int.TryParse(selectedYearVacation, out yearVacation);
        }

        DashboardSource dashboardSource = new DashboardSource();
        return dashboardSource.GetVacationData(yearVacation);
    }

    /// <summary>
    /// Refreshes only the weekly report: the week defaults to 0 and the year to the current year. A
    /// value that does not parse also becomes 0.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static object GetWeeklyReportData(string selectedWeekWeeklyReport, string selectedYearWeeklyReport)
    {
        var weekWeeklyReport = 0;
        if (!string.IsNullOrEmpty(selectedWeekWeeklyReport))
        {
            int.TryParse(selectedWeekWeeklyReport, out weekWeeklyReport);
        }

        var yearWeeklyReport = DateTime.Now.Year;
        if (!string.IsNullOrEmpty(selectedYearWeeklyReport))
        {
            int.TryParse(selectedYearWeeklyReport, out yearWeeklyReport);
        }

        DashboardSource dashboardSource = new DashboardSource();
        return dashboardSource.GetWeeklyReportData(weekWeeklyReport, yearWeeklyReport);
    }
    #endregion
}

/*
 * Shows a capacity report for one enabled access zone over a date range. On the first load the
 * page sets default dates and fills the zone combo box from the enabled zones, sorted by name,
 * keeping that list in session. The button handler checks the dates and the zone choice, asks the
 * report repository for rows and stores them in session. It then calls GenerateReport, which reads
 * that stored list back, builds the report and opens it in the web document viewer. When there are
 * no rows, the viewer is hidden and an info alert is shown instead.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.Dtos.Helpers;
using track.application.Helpers;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.infrastructure.logging;
using track.infrastructure.reporting.XtraReports;
using track.resources.Resources.Localization;

public partial class ReportAccessZonesCapacity : BasePageExtended
{
    #region Properties

    /// <summary>
    /// Backed by session through the base page's helpers, so the bound zone list outlives the
    /// request that filled it.
    /// </summary>
    public List<AccessZoneDto> AccessZoneList
    {
        get { return GetSessionValue<List<AccessZoneDto>>("AccessZoneList"); }
        set { SetSessionValue("AccessZoneList", value); }
    }

    /// <summary>
    /// Written by the button handler and read back by GenerateReport within the same request, under
    /// its own session key.
    /// </summary>
    public List<ReportAccessZonesCapacityDto> ReportAccessZonesCapacityList
    {
        get { return GetSessionValue<List<ReportAccessZonesCapacityDto>>("ReportAccessZonesCapacityList"); }
        set { SetSessionValue("ReportAccessZonesCapacityList", value); }
    }

    #endregion

    #region Page Events

    private void Page_Load(object sender, EventArgs e)
    {
        // Access is checked on every request; when it fails the method returns before any labels,
        // dates or bindings are set up.
        if (!ValidateUserAccess(AppIdentifiers.idFunctionsPortalAccessCountPeopleReportAccessZonesCapacity))
        {
            return;
        }

        loadLanguageResources();

        // Defaults and the zone binding are applied only on the first GET, so postbacks and
        // callbacks keep the dates and zone the user picked.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("EmployeesList");

            Session["ReportAccessZonesCapacity"] = null;

            // The range defaults to the first day of the current month up to now, e.g. on 15 March
            // at 14:30 it runs from 1 March 00:00 to 15 March 14:30.
            ASPxDateEditStart.Date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            ASPxDateEditEnd.Date = DateTime.Now;

            InitData();
        }
    }

    #endregion

    #region Methodes

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.PeopleCounting, Resx.LotationControl);
        SetActiveMenuItems("ParentCountPeople", "ReportAccessZonesCapacity");

        Label28.Text = Resx.LotationControl;

        ASPxLabelStart.Text = Resx.StartDate + ":";
        ASPxLabelEnd.Text = Resx.EndDate + ":";
        ASPxButtonReport.Text = Resx.GenerateReport;
    }

    private void InitData()
    {
        AccessZoneList = CrudService.GetAll<AccessZoneDto>()
                                            .Where(x => x.Enable)
                                            .OrderBy(x => x.Name)
                                            .ToList();
        ASPxComboBoxAccessZones.DataSource = AccessZoneList;
        ASPxComboBoxAccessZones.ValueField = "IdAccessZones";
        ASPxComboBoxAccessZones.TextField = "Name";
        ASPxComboBoxAccessZones.DataBind();
    }

    private void GenerateReport()
    {
        if (ReportAccessZonesCapacityList == null || ReportAccessZonesCapacityList.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }

        var report = new XtraReportAccessZonesCapacity(TimeTrackLogic.Logic);
        // The period label joins both picker dates as date-only strings with " - " between them.
        report.addReportData(ReportAccessZonesCapacityList, $"{DateTimeHelper.DateTimeToStringOnlyDate(ASPxDateEditStart.Date)} - {DateTimeHelper.DateTimeToStringOnlyDate(ASPxDateEditEnd.Date)}", TimeTrackLogic.BrandConfig);

        ASPxWebDocumentViewer1.Visible = true;

        DevExpress.XtraReports.Web.CachedReportSourceWeb rs = new DevExpress.XtraReports.Web.CachedReportSourceWeb(report);

        ASPxWebDocumentViewer1.OpenReport(rs);
    }

    #endregion

    #region Events

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // Full date-time values are compared, so a start on the same day but with a later time
        // than the end is also rejected.
        if (ASPxDateEditStart.Date > ASPxDateEditEnd.Date)
        {
            ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }

        if (ASPxComboBoxAccessZones.SelectedItem is null)
        {
            ShowAlertBox("Tem de escolher uma zona", "Error");
            return;
        }

        try
        {
            DateTime fromDate = ASPxDateEditStart.Date.Date;
            // The upper bound is midnight after the chosen end day, e.g. an end of 15 March 14:30
            // gives 16 March 00:00, so the range reaches the start of the next day.
            DateTime toDate = ASPxDateEditEnd.Date.Date.AddDays(1);

            // The selected combo value is parsed as a Guid and wrapped in a one-element list,
            // because the repository call takes a list of ids.
            ReportAccessZonesCapacityList = TimeTrackLogic.Logic.ReportRepository
                                            .GetReportAccessZonesCapacityListDto( new List<Guid> { Guid.Parse(ASPxComboBoxAccessZones.SelectedItem.Value.ToString())} ,fromDate, toDate);

            GenerateReport();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("", ex);
        }
    }

    #endregion
}

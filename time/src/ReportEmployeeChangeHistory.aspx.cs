/*
 * Builds an employee change history report for a date range and shows it in a DevExpress document
 * viewer. Page_Load checks access and applies localized texts on every request, and only on the
 * first request does it record the audit and set the filters. The Generate button queries the
 * change history for the selected employees, or for the user's own ids when the role is
 * restricted. It stores the result in session, fills an XtraReport with it and opens the report in
 * the viewer. When there is no data, the viewer is hidden and an info alert is shown instead.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.Interfaces;
using track.application.Models;
using track.domain.Constants;
using track.application.Dtos.Aggregates;
using track.infrastructure.logging;

using System;
using System.Collections.Generic;

using track.application.Models;
using track.domain.Constants;
using track.application.Dtos.Aggregates;
using track.infrastructure.logging;

using track.application.ViewModels;

using track.resources.Resources.Localization;


using track.application.Helpers;

using time.track.framework;
using track.time.track_portal;
using track.infrastructure.reporting.XtraReports;
using DevExpress.XtraReports.Web;

using track.domain;
using track.infrastructure.export;

public partial class ReportEmployeeChangeHistory : BasePageExtended
{
    #region properties

    /// <summary>
    /// Session-backed, so the last generated result outlives the request that produced it.
    /// </summary>
    public List<EmployeeChangeHistory> EmployeeChangeHistoryList { get => GetSessionValue<List<EmployeeChangeHistory>>("EmployeeChangeHistoryList"); set => SetSessionValue("EmployeeChangeHistoryList", value); }

    #endregion

    #region Loads

    private void Page_Load(object sender, EventArgs e)
    {
        #region Permissões

        if (!ValidateUserAccess()) return;

        #endregion

        //load language resources for this page
        loadLanguageResources();


        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("EmployeeChangeHistory", "");
            //init data
            InitData();



        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Employees, Resx.EmployeeChangeHistory);
        SetActiveMenuItems("ParentEmployees", "EmployeeChangeHistory");

        PageHeaderLabel.Text = Resx.EmployeeChangeHistory;
        ASPxLabel1.Text = $"{Resx.Employees}:";
        ASPxLabelStartDate.Text = $"{Resx.StartDate}:";
        ASPxLabelEndDate.Text = $"{Resx.EndDate}:";
        ASPxButtonReport.Text = Resx.GenerateReport;
    }
    #endregion


    #region Events

    private void InitData()
    {
        // Restricted users see neither the tree nor its label, because report generation uses
        // their own employee id list.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;

            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;

            ASPxLabel1.Visible = false;
        }

        // Both filters start at the current date, so the default range covers one day.
        ASPxDateEditStartDate.Date = DateTime.Now;
        ASPxDateEditEndDate.Date = DateTime.Now;
    }

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        try
        {
            //load change history data
            EmployeeChangeHistoryList = TimeTrackLogic.Logic.ReportRepository.GetEmployeeChangeHistoryDto(TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? TimeTrackLogic.Logic.EmployeeDetails.IdEmployeeList : SelectionTree.GetSelectedEmployees(), ASPxDateEditStartDate.Date.Date, AppConstants.GetEndDay(ASPxDateEditEndDate.Date));
            //check if data is empty and show text if is empty
            if (EmployeeChangeHistoryList.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info", string.Empty);
                return;
            }
            XtraReportEmployeeChangeHistory report = new XtraReportEmployeeChangeHistory(TimeTrackLogic.Logic);

            // Builds the range label passed to the report, for example "<start> to <end>" with
            // both dates formatted for display and the "to" text in lower case.
            string dates = $"{ASPxDateEditStartDate.Date.DateTimeToStringToShowToUser()} {Resx.To.ToLower()} {ASPxDateEditEndDate.Date.DateTimeToStringToShowToUser()}";
            report.addReportData(EmployeeChangeHistoryList, dates, Resx.EmployeeChangeHistory, TimeTrackLogic.BrandConfig);


            //show report viewer
            ASPxWebDocumentViewer1.Visible = true;
            // The report is wrapped in a cached source before the viewer opens it, and the viewer
            // is made visible first.
            CachedReportSourceWeb source = new CachedReportSourceWeb(report);

            ASPxWebDocumentViewer1.OpenReport(source);
        }
        catch (Exception ex)
        {
            // Failures are only logged, with no alert, so the viewer keeps whatever state it was
            // in.
            AppLog.Log.Error("", ex);
        }

    }

    #endregion
}

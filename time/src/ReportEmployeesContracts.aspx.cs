/*
 * Runs an employee contracts report page driven by one end date. Page_Load checks access and sets
 * labels on every request. On the first non-postback, non-callback request it also logs the view
 * and calls InitData, which hides the employee tree for users whose role has OnlyIsDataBool and
 * sets the end date to now. The click handler rejects end dates before the current moment, loads
 * rows for the user's own employee ids or the tree's selected employees, and stores them in
 * session. It then alerts when there is no data, or opens an EmployeeContractsXtraReport titled
 * with a "now to end date" period.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using track.application.Helpers;
using track.application.ReportViewModel;
using track.resources.Resources.Localization;

public partial class ReportEmployeesContracts : BasePageExtended
{
    #region Session Param

    /// <summary>
    /// Session-backed under the key ReportEmployeesContractsList; each click past the date check
    /// replaces it with the latest fetch.
    /// </summary>
    public List<EmployeesContractsReportViewModel> ReportEmployeesContractsList
    {
        get { return GetSessionValue<List<EmployeesContractsReportViewModel>>("ReportEmployeesContractsList"); }
        set { SetSessionValue("ReportEmployeesContractsList", value); }
    }

    #endregion

    #region Events

    #region Page_Load

    /// <summary>
    /// A failed access check returns at once, so no labels, audit or defaults are applied.
    /// </summary>
    private void Page_Load(object sender, EventArgs e)
    {
        // Validate page access
        if (!ValidateUserAccess(track.domain.AppIdentifiers.idFunctionstimetrackPortalReportsMoviments))
            return;

        loadLanguageResources();

        // Only the first plain request logs the view and sets defaults; postbacks keep the user's
        // chosen end date.
        if (!IsCallback && !IsPostBack)
        {
            // Do logic for add Access to PageView
            AddViewPageAudit("Contracts");

            InitData();
        }
    }

    #endregion

    #endregion

    #region Methods

    /// <summary>
    /// Loads all labels and field names according with the current language.
    /// </summary>
    private void loadLanguageResources()
    {
        // Set breadcrumb text
        UpdateBreadcrumbText(Resx.Employees, Resx.Contracts);
        SetActiveMenuItems("ParentEmployees", "Contracts");
        PageHeaderLabel.Text = Resx.Contracts;
        ASPxLabel1.Text = Resx.Employees + ":";
        ASPxLabel3.Text = Resx.EndDate + ":";
        ASPxButtonReport.Text = Resx.GenerateReport;
    }

    /// <summary>
    /// Initial data for UI
    /// </summary>
    private void InitData()
    {
        // Restricted users lose the picker; the click handler then reads
        // EmployeeDetails.IdEmployeeList instead.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible = false;
        }

        ASPxDateEdit1.Date = DateTime.Now;
    }

    /// <summary>
    /// ButtonGenerateReport_Click
    /// </summary>
    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // The comparison includes time of day, so a value of today can still be rejected: with the
        // clock at 14:30, a date of today at 00:00 gives 00:00 < 14:30 and the warning appears
        // without any fetch.
        if (ASPxDateEdit1.Date < DateTime.Now)
        {
            ShowAlertBox(Resx.TheEndDateOfTheTimePeriodMustBeGreaterThanTheCurrentDate, "Warning");
            return;
        }

        // Employee ids follow the same role flag used in InitData, and the end date is passed as
        // picked.
        ReportEmployeesContractsList = TimeTrackLogic.Logic.ReportRepository.GetEmployeesContractsReportViewModelList(
            TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? EmployeeDetails.IdEmployeeList : SelectionTree.GetSelectedEmployees(),
            ASPxDateEdit1.Date);

        // Null and empty lists both hide the viewer, so no stale report from an earlier click
        // remains.
        if (ReportEmployeesContractsList == null || ReportEmployeesContractsList.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");

            return;
        }

        track.infrastructure.reporting.XtraReports.EmployeeContractsXtraReport xtraReport = new track.infrastructure.reporting.XtraReports.EmployeeContractsXtraReport(TimeTrackLogic.Logic);

        // The period text joins the current date and the end date, each formatted by
        // DateTimeHelper, with the localized "to" in lower case between them, giving "<today> to
        // <end date>".
        string _daysSpan = DateTimeHelper.DateTimeToStringToShowToUser(DateTime.Now) + " " + Resx.To.ToLower() + " " + DateTimeHelper.DateTimeToStringToShowToUser(ASPxDateEdit1.Date);
        // Unlike a date argument, AddData here gets the period text and the localized Contracts
        // title.
        xtraReport.AddData(ReportEmployeesContractsList, _daysSpan, Resx.Contracts, TimeTrackLogic.BrandConfig);

        ASPxWebDocumentViewer1.Visible = true;
        // The report is wrapped in a CachedReportSourceWeb and opened in the viewer made visible
        // just above.
        DevExpress.XtraReports.Web.CachedReportSourceWeb cachedReportSource = new DevExpress.XtraReports.Web.CachedReportSourceWeb(xtraReport);
        ASPxWebDocumentViewer1.OpenReport(cachedReportSource);
    }

    #endregion

}

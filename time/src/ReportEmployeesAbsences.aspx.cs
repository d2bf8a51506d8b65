/*
 * Produces an absences report for employees over a date range. Page_Load checks access for the
 * absences function, sets the labels and, on the first request, hides the selection controls for
 * data-only users and seeds the dates from the stored filters. Button1_Click stores the dates and
 * fills the ReportEmployeesAbsencesList session value from the absence query. GenerateReport then
 * renders that list through one of two report classes, chosen by a parameter. Changing the start
 * date moves the end date so that the range stays within one month's length.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.Reporting;
using track.application.ReportViewModel;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.infrastructure.export;
using track.infrastructure.logging;
using track.infrastructure.reporting.XtraReports;
using track.resources.Resources.Localization;
using DevExpress.Web;
using DevExpress.XtraReports.Web;

public class ReportEmployeesAbsences : BasePageExtended
{
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButtonReport;
    protected ASPxLabel ASPxLabelDep;
    protected SelectionTree SelectionTree;
    protected ASPxLabel ASPxLabel2;
    protected ASPxDateEdit ASPxDateEdit1;
    protected ASPxLabel ASPxLabel1;
    protected ASPxDateEdit ASPxDateEdit2;
    protected ASPxWebDocumentViewer ASPxWebDocumentViewer1;

    #region Properties
    /// <summary>
    /// Stored under a fixed key through the session helpers. Button1_Click replaces it on each
    /// click, and GenerateReport reads it right after.
    /// </summary>
    public List<AbsenceReportViewModel> ReportEmployeesAbsencesList
    {
        get { return this.GetSessionValue<List<AbsenceReportViewModel>>("ReportEmployeesAbsencesList"); }
        set { this.SetSessionValue("ReportEmployeesAbsencesList", value); }
    }

    #endregion Properties

    #region PageLoad

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalReportsAbsences))
        {
            return;
        }

        this.loadLanguageResources();
        if (!this.IsCallback && !this.IsPostBack)
        {
            this.AddViewPageAudit("Faults");
            this.InitData();
        }
    }

    #endregion PageLoad

    private void loadLanguageResources()
    {
        this.UpdateBreadcrumbText(Resx.AbsencesVacations, Resx.Faults);
        this.SetActiveMenuItems("ParentAbsencesVacations", "Faults");
        this.PageHeaderLabel.Text = Resx.Faults;
        this.ASPxLabel1.Text = Resx.EndDate + ":";
        this.ASPxLabel2.Text = Resx.StartDate + ":";

        this.ASPxLabelDep.Text = Resx.Employees + ":";
        this.ASPxButtonReport.Text = Resx.SeeReport;
    }

    private void GenerateReport()
    {
        // The empty catch discards any exception raised while building or opening the report, with
        // no log and no alert.
        try
        {
            // A null or empty list hides the viewer and shows an info alert.
            if (ReportEmployeesAbsencesList == null || this.ReportEmployeesAbsencesList.Count == 0)
            {
                this.ASPxWebDocumentViewer1.Visible = false;
                this.ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
            }
            else
            {
                // The parameter only chooses the report class (with or without a department
                // column); both branches pass the same data, dates, title and brand configuration.
                if (TimeTrackLogic.Logic.Parameters.ParametersDto.ShowEmployeesDepartmentInAllReports)
                {
                    EmployeesAbsencesWithDepartmentXtraReport report = new EmployeesAbsencesWithDepartmentXtraReport(TimeTrackLogic.Logic);
                    report.AddData(this.ReportEmployeesAbsencesList, this.ASPxDateEdit1.Date, this.ASPxDateEdit2.Date, Resx.Faults, TimeTrackLogic.BrandConfig);

                    this.ASPxWebDocumentViewer1.Visible = true;
                    CachedReportSourceWeb rptSource = new CachedReportSourceWeb(report);
                    this.ASPxWebDocumentViewer1.OpenReport(rptSource);
                }
                else
                {
                    EmployeesAbsencesXtraReport report = new EmployeesAbsencesXtraReport(TimeTrackLogic.Logic);
                    report.AddData(this.ReportEmployeesAbsencesList, this.ASPxDateEdit1.Date, this.ASPxDateEdit2.Date, Resx.Faults, TimeTrackLogic.BrandConfig);

                    this.ASPxWebDocumentViewer1.Visible = true;
                    CachedReportSourceWeb rptSource = new CachedReportSourceWeb(report);
                    this.ASPxWebDocumentViewer1.OpenReport(rptSource);
                }
            }
        }
        catch
        {
        }
    }

    private void InitData()
    {
        // Data-only users get their own EmployeeReportList in Button1_Click, so the tree, its
        // dropdown and the label are hidden.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            this.SelectionTree.TreeDeps.Enabled = false;
            this.SelectionTree.TreeDeps.Visible = false;
            this.ASPxLabelDep.Visible = false;
            this.SelectionTree.DdNodes.Visible = false;
        }

        // Seeded from the filters that every report page shares.
        this.ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        this.ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
    }

    #region EVENTS

    #region ClickButton

    protected void Button1_Click(object sender, EventArgs e)
    {
        // The dates are stored and queried without comparing start and end here. Only
        // ASPxDateEdit1_DateChanged adjusts the end date, and only when the start date changes.
        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = this.ASPxDateEdit1.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = this.ASPxDateEdit2.Date;

        // Data-only users query their own report list; other users query the nodes selected in the
        // tree.
        this.ReportEmployeesAbsencesList = ReportsManager.Absence.GetAbsenceReport(TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? this.EmployeeDetails.EmployeeReportList : this.SelectionTree.GetSelectedNodesReport(), this.ASPxDateEdit1.Date, this.ASPxDateEdit2.Date);

        this.GenerateReport();
    }
    #endregion ClickButton

    #region ASPxDateEdit
    protected void ASPxDateEdit1_DateChanged(object sender, EventArgs e)
    {
        // AddDay is the start month's day count minus one, for example 29 for a 30-day month. A
        // range of start to start plus AddDay therefore spans one month's worth of days.
        int AddDay = DateTime.DaysInMonth(this.ASPxDateEdit1.Date.Year, this.ASPxDateEdit1.Date.Month) - 1;

        // When the new start is after the end, the end is moved to start plus AddDay. For a start
        // on the 10th of a 30-day month, the end becomes 29 days later.
        if (this.ASPxDateEdit1.Date.CompareTo(this.ASPxDateEdit2.Date) > 0)
        {
            this.ASPxDateEdit2.Date = this.ASPxDateEdit1.Date.AddDays(AddDay);
        }
        else
        {
            // Otherwise the end is kept, unless it lies beyond start plus AddDay; then it is
            // pulled back to that limit. An end date inside the limit is left as it is.
            DateTime seven = this.ASPxDateEdit1.Date.AddDays(AddDay);
            if (seven.CompareTo(this.ASPxDateEdit2.Date) < 0)
            {
                this.ASPxDateEdit2.Date = this.ASPxDateEdit1.Date.AddDays(AddDay);
            }
        }
    }
    #endregion ASPxDateEdit
    #endregion EVENTS
}

/*
 * Produces the accumulated package-hours report. The user picks employees and a start and end
 * month, and the button widens those to whole months, loads hours-package rows through DbMethods
 * and opens XtraReportAccumulatedPackageHours in the document viewer. The click handler fills
 * result and then calls GenerateReport, which reads it; both date editors start on the current
 * month.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DevExpress.Web;
using track.infrastructure.reporting.XtraReports;
using track.domain.Helpers;
using track.resources.Resources.Localization;
using track.application.Reporting;
using track.domain;
using track.infrastructure.logging;
using Resources = track.resources.Resources;

public class EmployeeAccumulatedPackageHours : BasePageExtended
{
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected DevExpress.Web.ASPxImage PageHeaderImage;
    protected DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected DevExpress.Web.ASPxButton ASPxButtonReport;
    protected DevExpress.Web.ASPxLabel ASPxLabel1;
    protected SelectionTree SelectionTree;
    protected DevExpress.Web.ASPxLabel ASPxLabelStartDate;
    protected DevExpress.Web.ASPxDateEdit ASPxDateEditStartDate;
    protected DevExpress.Web.ASPxLabel ASPxLabelEndDate;
    protected DevExpress.Web.ASPxDateEdit ASPxDateEditEndDate;
    protected DevExpress.XtraReports.Web.ASPxWebDocumentViewer ASPxWebDocumentViewer1;

    protected void Page_Load(object sender, EventArgs e)
    {

        // Without this report's function the load stops before labels or default dates are set.
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalReportEmployeeAccumulatedPackageHours)) return;

        #region POST

        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("AccumulatedPackageHours", "");
            // Both editors default to now, so an untouched form covers only the current month.
            ASPxDateEditStartDate.Date = DateTime.Now;
            ASPxDateEditEndDate.Date = DateTime.Now;
            InitData();
        }

        #endregion
    }
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Time, Resources.Localization.Resx.AccumulatedPackageHours);
        SetActiveMenuItems("ParentTime", "AccumulatedPackageHours");

        PageHeaderLabel.Text = Resources.Localization.Resx.AccumulatedPackageHours;
        ASPxLabel1.Text = Resources.Localization.Resx.Employees + ":";
        ASPxLabelStartDate.Text = Resources.Localization.Resx.StartDate + ":";
        ASPxLabelEndDate.Text = Resources.Localization.Resx.EndDate + ":";
        ASPxButtonReport.Text = Resources.Localization.Resx.GenerateReport;
    }
    
    private void InitData()
    {
        // When this role flag is set the tree and its label are hidden, and the click handler
        // queries only the signed-in employee.
        if (Logic.EmployeeDetails.Role.OnlyIsDataBool == true)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible = false;
        }
    }
    private void GenerateReport()
    {
        // A null or empty result hides the viewer and shows the no-data message instead of an
        // empty report.
        if (result == null || result.Rows.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info", "");
            return;
        }
        
        var reportEDD = new track.infrastructure.reporting.XtraReports.XtraReportAccumulatedPackageHours(Logic);
        // The subtitle shows the month range; for example, a start in March and an end in May give
        // "03-yyyy -> 05-yyyy" with the years filled in.
        reportEDD.addData(result, ASPxDateEditStartDate.Date.ToString("MM-yyyy") +" -> "+ ASPxDateEditEndDate.Date.ToString("MM-yyyy"),
             Logic.Parameters.ParametersDto.CompanyName, "", TimeTrackLogic.BrandConfig);

        ASPxWebDocumentViewer1.Visible = true;

        DevExpress.XtraReports.Web.CachedReportSourceWeb source = new DevExpress.XtraReports.Web.CachedReportSourceWeb(reportEDD);
        ASPxWebDocumentViewer1.OpenReport(source);

    }
    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        try
        {
            // Only the year and month of each editor are used. The start becomes the 1st at
            // midnight and the end becomes the last second of its month: for an end in a 30-day
            // month, the 1st plus one month minus one second is the 30th at 23:59:59.
            var dateStartIni = new DateTime(ASPxDateEditStartDate.Date.Year, ASPxDateEditStartDate.Date.Month, 1);
            var dateEndIni = new DateTime(ASPxDateEditEndDate.Date.Year, ASPxDateEditEndDate.Date.Month, 1);
            var dateEnd = dateEndIni.AddMonths(1).AddSeconds(-1);

            // The signed-in employee's id is sent wrapped in single quotes. In the other branch
            // the tree supplies the id list as one string, and an empty string means nothing was
            // selected.
            if (Logic.EmployeeDetails.Role.OnlyIsDataBool == true)            
                result = DbMethods.GetAllHoursPackageFiltrerByAllEmployeesMonth("'" + Logic.EmployeeDetails.Employee.IdEmployees.ToString() + "'",
                    dateStartIni, dateEnd);
            else
            {
                string selectedEmp = SelectionTree.GetSelectedIdEmployeesList();
                if (selectedEmp == "")
                {
                    ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning", "");
                    return;
                }

                result = DbMethods.GetAllHoursPackageFiltrerByAllEmployeesMonth(selectedEmp,
                    dateStartIni, dateEnd);
            }
            GenerateReport();
        }
        catch (Exception ex)
        {
            // Errors are only logged here; no alert is shown, and the viewer keeps whatever it
            // showed before.
            AppLog.Log.Error("", ex);
        }
    }
 
}

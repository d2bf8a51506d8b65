/*
 * Builds an evacuation report for a fixed recent time window rather than user-chosen dates.
 * Page_Load checks access, localizes the labels, and on the first request only it audits the view
 * and binds the device list. On the button click, the handler reads the chosen devices, the
 * employees and the include-visitors flag. It queries the repository, stores the result in session
 * and shows it through the report viewer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.domain;
using DevExpress.XtraReports.Web;
using track.infrastructure.logging;
using track.infrastructure.reporting.XtraReports;
using DevExpress.Web;
using track.application.Dtos.Reports;
using track.resources.Resources.Localization;

public partial class ReportAccessEvacuation : BasePageExtended {

    #region memorypersist
    /// <summary>
    /// Session-backed list of evacuation rows; it is overwritten on every click that passes the
    /// device check, even when the query returns nothing.
    /// </summary>
    public List<ReportAccessEvacuationDto> ReportAccessEvacuationList {
        get { return GetSessionValue<List<ReportAccessEvacuationDto>>("ReportAccessEvacuationList"); }
        set { SetSessionValue("ReportAccessEvacuationList", value); }
    }
    #endregion


    #region events

    private void Page_Load(object sender, EventArgs e) {
        if (!ValidateUserAccess(AppIdentifiers.idFunctionsPortalAccessReportsDevicessAccess))
            return;
        loadLanguageResources();
        if (!IsCallback && !IsPostBack) {

            this.AddViewPageAudit("IndividualDetails");

            InitData();
        }
    }

    #endregion

    #region events

    private void loadLanguageResources() {

        //labels
        PageHeaderLabel.Text = Resx.Evacuation;
        base.UpdateBreadcrumbText(Resx.Reports, PageHeaderLabel.Text);
        this.SetActiveMenuItems("ParentReports","ReportAccessEvacuation");
        ASPxLabelDevices.Text = Resx.Devices + ":";
        ASPxLabelEmployee.Text = Resx.Employees + ":";
        ASPxButtonReport.Text = Resx.SeeReport;
    }

    /// <summary>
    /// Only the device list is initialised here; this page has no date editors.
    /// </summary>
    private void InitData() {
        ASPxListBox ListBoxDevices = ((ASPxListBox)ASPxDropDownEdit1.FindControl("listBox"));
        ListBoxDevices.Items.Clear();

        ListBoxDevices.DataSource = Logic.EmployeeDetails.DeviceEnabledList;
        ListBoxDevices.DataBind();
    }


    protected void ButtonGenerateReport_Click(object sender, EventArgs e) {
        try {
            ASPxListBox ListBoxDevices = ((ASPxListBox)ASPxDropDownEdit1.FindControl("listBox"));
            // No device selected means a warning and an early return, leaving the session list
            // untouched.
            if (ListBoxDevices.SelectedItems.Count == 0) { ShowAlertBox(Resx.YouMustSelectADevice, "Warning"); return; }

            List<Guid> list = ListBoxDevices.SelectedItems.Cast<ListEditItem>().Select(i => Guid.Parse(i.Value.ToString())).ToList();
            //valores por defecto
            DateTime dtProcessStartDay = DateTime.Now.AddDays(-Logic.Parameters.ParametersDto.NumberOfDaysToCalcCapacity).Date;
            DateTime dtProcessEndDay = DateTime.Now;

            // The result is assigned to session before the emptiness check, so an empty query
            // replaces the previous list.
            ReportAccessEvacuationList = Logic.ReportRepository.GetReportAccessEvacuationListDto(
              Logic.EmployeeDetails.Role.OnlyIsDataBool ? Logic.EmployeeDetails.IdEmployeeList : SelectionTree.GetSelectedEmployees(),
              dtProcessStartDay, dtProcessEndDay, list, ASPxCheckBoxIncludeVisitors.Checked);

            if (ReportAccessEvacuationList.Count == 0) { ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Warning"); return; }

            XtraReportEvacuation report = new XtraReportEvacuation(Logic);
            report.addReportData(ReportAccessEvacuationList, BrandConfig);
            ASPxWebDocumentViewer1.Visible = true;
            CachedReportSourceWeb source = new CachedReportSourceWeb(report);
            // Any exception in the handler is logged with an empty message, and the user gets no
            // alert.
            ASPxWebDocumentViewer1.OpenReport(source);
        }
        catch (Exception ex) { AppLog.Log.Error("", ex); }
    }
    #endregion

}

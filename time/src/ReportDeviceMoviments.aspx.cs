/*
 * Serves a page where a user picks one or more enabled devices and a date range, then sees their
 * movements as a DevExpress report in the web document viewer. Page_Load checks access and
 * localises labels. On the first request only, it fills the date editors from the filters held in
 * EmployeeDetails and binds the device list. A click on the report button audits the request,
 * validates the input, writes the dates back into those filters and queries movements into
 * dtResultReportDeviceMoviments. It then hands that table to GenerateReport, which opens a cached
 * report source, or hides the viewer and shows an alert when there are no rows.
 */
using DevExpress.Web;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web;
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.Interfaces;
using track.application.Logic;
using track.domain;
using track.infrastructure.export;
using track.infrastructure.logging;
using track.infrastructure.reporting.XtraReports;
using track.resources;
using Resources = track.resources.Resources;

public class ReportDeviceMoviments : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButtonReport;
    protected ASPxLabel ASPxLabel1;
    protected ASPxDropDownEdit ASPxDropDownEdit1;
    protected ASPxLabel ASPxLabel3;
    protected ASPxDateEdit ASPxDateEdit1;
    protected ASPxLabel ASPxLabel2;
    protected ASPxDateEdit ASPxDateEdit2;
    protected ASPxWebDocumentViewer ASPxWebDocumentViewer1;

    /// <summary>
    /// When ValidateUserAccess returns false, nothing else on the page is set up.
    /// </summary>
    void Page_Load(object sender, EventArgs e)
    {
        // Access is checked against the device movements report function.
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalReportsDevicesMovements))
            return;

        // Labels are reset on every request, postbacks and callbacks included. The defaults below
        // are applied only on a request that is neither a postback nor a callback, so a user's
        // edits are not overwritten.
        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ReportDeviceMoviments");

            // Start and end dates come from filters kept in EmployeeDetails, and the click handler
            // writes them back there when a report is generated.
            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            InitData();
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Devices, Resources.Localization.Resx.DevicesMovements);
        SetActiveMenuItems("ParentDevices", "DevicesMovements");

        PageHeaderLabel.Text = Resources.Localization.Resx.DevicesMovements;

        ASPxLabel1.Text = Resources.Localization.Resx.Devices + ":";

        ASPxLabel3.Text = Resources.Localization.Resx.StartDate + ":";
        ASPxLabel2.Text = Resources.Localization.Resx.EndDate + ":";

        ASPxButtonReport.Text = Resources.Localization.Resx.GenerateReport;
    }

    /// <summary>
    /// Resets the result table and binds the drop-down's inner list box, found by the ID listBox,
    /// to the enabled devices, with IdDevices as the item value and name as the text; the click
    /// handler later reads the selections from this same list box.
    /// </summary>
    private void InitData()
    {
        dtResultReportDeviceMoviments = new DataTable();

        ASPxListBox ldGroups = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
        ldGroups.Items.Clear();
        ((ASPxListBox)ldGroups).DataSource = TimeTrackLogic.Logic.EmployeeDetails.DeviceEnabledWithoutSystemList;
        ((ASPxListBox)ldGroups).ValueField = "IdDevices";
        ((ASPxListBox)ldGroups).TextField = "name";
        ((ASPxListBox)ldGroups).DataBind();
    }

    private void GenerateReport()
    {
        // A null or empty result hides the viewer, so a report from an earlier click is no longer
        // shown, and then alerts the user.
        if (dtResultReportDeviceMoviments == null || dtResultReportDeviceMoviments.Rows.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info", "");
            return;
        }

        // The report receives the rows together with the selected dates and the brand
        // configuration.
        XtraReportDeviceMoviments report = new XtraReportDeviceMoviments(TimeTrackLogic.Logic);
        report.addData(dtResultReportDeviceMoviments, ASPxDateEdit1.Date, ASPxDateEdit2.Date, TimeTrackLogic.BrandConfig);

        ASPxWebDocumentViewer1.Visible = true;
        // The report is wrapped in CachedReportSourceWeb before the viewer opens it.
        CachedReportSourceWeb Source = new CachedReportSourceWeb(report);
        ASPxWebDocumentViewer1.OpenReport(Source);
    }

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // The audit text is built in four languages from the ConsultReport template, filled with
        // the report name, the drop-down text and the two date texts. It is recorded before
        // validation, so clicks that are rejected below are audited too.
        string descriptionPT = string.Format(Shared.Rm_GetString("ConsultReport", "PT"), Shared.Rm_GetString("ReportDeviceMoviments", "PT"), ASPxDropDownEdit1.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
        string descriptionEN = string.Format(Shared.Rm_GetString("ConsultReport", "EN"), Shared.Rm_GetString("ReportDeviceMoviments", "EN"), ASPxDropDownEdit1.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
        string descriptionFR = string.Format(Shared.Rm_GetString("ConsultReport", "FR"), Shared.Rm_GetString("ReportDeviceMoviments", "FR"), ASPxDropDownEdit1.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
        string descriptionES = string.Format(Shared.Rm_GetString("ConsultReport", "ES"), Shared.Rm_GetString("ReportDeviceMoviments", "ES"), ASPxDropDownEdit1.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
        TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, descriptionPT, descriptionEN, descriptionFR, descriptionES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

        // Equal dates pass; only a start later than the end is rejected.
        if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
        {
            ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Warning");
            return;
        }

        try
        {
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            // Selections come from the list box bound in InitData; with none selected, the handler
            // stops before querying.
            ASPxListBox ldGroups = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
            if (ldGroups.SelectedItems.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.YouMustSelectADevice, "Warning");
                return;
            }

            dtResultReportDeviceMoviments = new DataTable();
            DateTime start = ASPxDateEdit1.Date;
            DateTime end = ASPxDateEdit2.Date;
            // Dates are widened to whole days: a start picked at 14:30 becomes 00:00:00 of that
            // day, and the end becomes 23:59:59 of its day, so movements on the last day are
            // included.
            start = new DateTime(start.Year, start.Month, start.Day, 0, 0, 0);
            end = new DateTime(end.Year, end.Month, end.Day, 23, 59, 59);
            string deviceIDs = "";
            // Builds a comma-separated list of quoted GUIDs: for example, two selected devices g1
            // and g2 give 'g1', 'g2'. Items whose value does not parse as a GUID, or is
            // Guid.Empty, are left out.
            for (int i = 0; i < ldGroups.SelectedItems.Count; i++)
            {
                Guid deviceId;
                if (Guid.TryParse(ldGroups.SelectedItems[i].Value.ToString(), out deviceId) && deviceId != Guid.Empty)
                {
                    if (deviceIDs != "")
                        deviceIDs += ", ";
                    deviceIDs += string.Format("'{0}'", deviceId);
                }
            }
            // If every item was skipped, the string stays empty and is still passed to the query.
            dtResultReportDeviceMoviments = TimeTrackLogic.DbMethods.GetMovimentsFromDeviceReport(deviceIDs, true, start, end);

            GenerateReport();
        }
        catch (Exception ex)
        {
            // Exceptions from the query or the report build are logged with an empty message, and
            // no alert is shown.
            AppLog.Log.Error("", ex);
        }
    }
}

/*
 * Builds a temperature report for a chosen filter and date range once the access check on the
 * temperature licence module passes. The generate button records a four-language audit entry and
 * calls GenerateReport. GenerateReport validates the dates, loads matching records into
 * dtReportTemperature, and either hides the viewer with a message when nothing is found or hands
 * the table to loadReport. loadReport wraps a totals report built from that table in a cached
 * source and opens it in the web document viewer, so it must run only after the table is filled.
 */
using System;
using System.Web.UI;
using DevExpress.Web;
using DevExpress.XtraReports.Web;
using track.application.Logic;
using track.resources;
using track.resources.Resources.Localization;
using Log = track.infrastructure.logging.AppLog;
using track.domain;
using track.infrastructure.reporting.XtraReports;
using Resources = track.resources.Resources;

public class TemperatureReport : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButtonReport;
    protected ASPxLabel ASPxLabel1;
    protected ASPxRadioButtonList ASPxRadioButtonList;
    protected ASPxLabel ASPxLabel3;
    protected ASPxDateEdit ASPxDateEditStart;
    protected ASPxLabel ASPxLabel2;
    protected ASPxDateEdit ASPxDateEditStop;
    protected ASPxWebDocumentViewer ASPxWebDocumentViewer1;

    private void Page_Load(object sender, EventArgs e)
    {
        if (ValidateUserAccess(null, TimeTrackLogic?.fLicence?.ModuleTemperature))
        {
            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("TemperatureReport", "");

                // Both date pickers default to the current moment on first load only and are not
                // reset on postbacks.
                ASPxDateEditStart.Date = DateTime.Now;
                ASPxDateEditStop.Date = DateTime.Now;
            }
        }
    }

    private void loadReport()
    {
        XtraReportTotalsTemperature xrt = new XtraReportTotalsTemperature(TimeTrackLogic.Logic);

        // The report is rebuilt from dtReportTemperature and BrandConfig on every generation, so
        // it always reflects the latest query.
        xrt.addData(dtReportTemperature, TimeTrackLogic.BrandConfig);

        ASPxWebDocumentViewer1.Visible = true;

        CachedReportSourceWeb source = new CachedReportSourceWeb(xrt);
        ASPxWebDocumentViewer1.OpenReport(source);
    }

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // The ConsultReport pattern takes four values: the report name, the selected filter text
        // and the two date texts as displayed. A filter item must be selected, because
        // SelectedItem is read without a null check.
        string cWebLogMsg = string.Format(Shared.Rm_GetString("ConsultReport", "PT"),
            Shared.Rm_GetString("TemperatureReport", "PT"), ASPxRadioButtonList.SelectedItem.Text, ASPxDateEditStart.Text, ASPxDateEditStop.Text);
        string cWebLogMsgEn = string.Format(Shared.Rm_GetString("ConsultReport", "EN"),
            Shared.Rm_GetString("TemperatureReport", "EN"), ASPxRadioButtonList.SelectedItem.Text, ASPxDateEditStart.Text, ASPxDateEditStop.Text);
        string cWebLogMsgFr = string.Format(Shared.Rm_GetString("ConsultReport", "FR"),
            Shared.Rm_GetString("TemperatureReport", "FR"), ASPxRadioButtonList.SelectedItem.Text, ASPxDateEditStart.Text, ASPxDateEditStop.Text);
        string cWebLogMsgEs = string.Format(Shared.Rm_GetString("ConsultReport", "ES"),
            Shared.Rm_GetString("TemperatureReport", "ES"), ASPxRadioButtonList.SelectedItem.Text, ASPxDateEditStart.Text, ASPxDateEditStop.Text);

        TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, cWebLogMsg, cWebLogMsgEn, cWebLogMsgFr, cWebLogMsgEs,
            TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

        GenerateReport();
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Temperature, Resources.Localization.Resx.TemperatureReport);
        SetActiveMenuItems("ParentTemperature", "TemperatureReport");

        PageHeaderLabel.Text = Resources.Localization.Resx.TemperatureReport;

        ASPxLabel1.Text = Resources.Localization.Resx.Filter + ":";

        ASPxLabel3.Text = Resources.Localization.Resx.StartDate + ":";
        ASPxLabel2.Text = Resources.Localization.Resx.EndDate + ":";

        ASPxButtonReport.Text = Resources.Localization.Resx.GenerateReport;

        // This page's filter items use the values "3", "4" and "5" for all, elevated and normal,
        // and GenerateReport passes these integers unchanged as the record filter code.
        for (int i = 0; i < ASPxRadioButtonList.Items.Count; i++)
        {
            if (Equals(ASPxRadioButtonList.Items[i].Value, "3"))
                ASPxRadioButtonList.Items[i].Text = Resources.Localization.Resx.AllM;
            else if (Equals(ASPxRadioButtonList.Items[i].Value, "4"))
                ASPxRadioButtonList.Items[i].Text = Resources.Localization.Resx.ElevatedTemperature;
            else if (Equals(ASPxRadioButtonList.Items[i].Value, "5"))
                ASPxRadioButtonList.Items[i].Text = Resources.Localization.Resx.NormalTemperature;
        }

    }

    private void GenerateReport()
    {
        // The comparison includes the time of day. For example, a start at 10:00 and a stop at
        // 09:00 on the same day are rejected, even though both would cover the same day once
        // expanded.
        if (ASPxDateEditStart.Date > ASPxDateEditStop.Date)
        {
            ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }

        try
        {
            // When the role flag OnlyIsDataBool is set, both bounds are the same fixed constant
            // date, so the pickers do not affect the query.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                dtReportTemperature = TimeTrackLogic.DbMethods.GetTemperatureRecord(Convert.ToInt32(ASPxRadioButtonList.Value),
                    new DateTime(1999, 1, 1), new DateTime(1999, 1, 1));
            }
            else
            {
                // The bounds cover whole days: the start at its midnight and the stop at 23:59:59
                // of its day. Picking the same day in both gives 00:00:00 to 23:59:59 of that day.
                dtReportTemperature = TimeTrackLogic.DbMethods.GetTemperatureRecord(Convert.ToInt32(ASPxRadioButtonList.Value),
                    ASPxDateEditStart.Date.Date, ASPxDateEditStop.Date.Date.AddDays(1).AddSeconds(-1));
            }

            // A null or empty result hides the viewer, so a previously opened report is not left
            // showing beside the message.
            if (dtReportTemperature == null || dtReportTemperature.Rows.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
            }
            else
            {
                loadReport();
            }
        }
        catch (Exception eL)
        {
            // Errors from the query or the report build are logged with an empty message, and the
            // viewer keeps its previous state.
            Log.Log.Error("", eL);
        }
    }

    protected void ASPxRadioButtonList1_SelectedIndexChanged(object sender, EventArgs e)
    {
    }
}

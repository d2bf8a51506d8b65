/*
 * Shows a device movement report for the devices a user picks in a date range. Page_Load validates
 * access and applies localized labels each time. On the first non-callback, non-postback request
 * it also writes a view audit and loads the date defaults and enabled devices from the employee
 * details. The button handler checks the selection and parses device Guids. It then fetches
 * movement rows into session and passes them to an XtraReport shown through a cached source in the
 * document viewer.
 */
using DevExpress.Web;
using DevExpress.XtraReports.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using TimeLogic;
using track.application.Dtos.Reports;
using track.domain.Constants;
using track.infrastructure.logging;
using track.infrastructure.reporting.XtraReports;
using track.resources.Resources.Localization;

public partial class ReportAccessDeviceMovements : BasePageExtended
{
    /// <summary>
    /// The list is kept in session under a fixed key and is overwritten on every button click.
    /// </summary>
    public List<ReportAccessDeviceMovementsDto> ReportAccessDeviceMovementsList
    {
        get { return GetSessionValue<List<ReportAccessDeviceMovementsDto>>("ReportAccessDeviceMovementsList"); }
        set { SetSessionValue("ReportAccessDeviceMovementsList", value); }
    }

    private void Page_Load(object sender, EventArgs e)
    {
        // Verifica se o usuário tem acesso à página
        if (!ValidateUserAccess(track.domain.AppIdentifiers.idFunctionsPortalAccessReportsDevicessAccess))
            return;

        // Continua com o comportamento atual
        loadLanguageResources();
        // Running InitData on postbacks would reset the dates and clear the device list the user
        // is working with.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("IndividualDetails", "");
            InitData();
        }
    }

    private void loadLanguageResources()
    {
        PageHeaderLabel.Text = Resx.DevicesAccesses;
        UpdateBreadcrumbText(Resx.Reports, PageHeaderLabel.Text);
        SetActiveMenuItems("ParentReports", "ReportAccessDeviceMovements");

        ASPxLabelDevices.Text = Resx.Devices + ":";
        ASPxButtonReport.Text = Resx.SeeReport;
    }

    private void InitData()
    {
        ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

        // The list box is a child of the drop-down edit's template and is found by its ID.
        ASPxListBox listBox = ((ASPxListBox)ASPxDropDownEdit1.FindControl("listBox"));
        listBox.Items.Clear();
        listBox.DataSource = TimeTrackLogic.Logic.EmployeeDetails.DeviceEnabledList;
        listBox.DataBind();
    }

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        try
        {
            ASPxListBox listBox = ((ASPxListBox)ASPxDropDownEdit1.FindControl("listBox"));

            // With no device selected, the handler stops before any query runs.
            if (listBox.SelectedItems.Count == 0)
            {
                ShowAlertBox(Resx.YouMustSelectADevice, "Warning");
                return;
            }

            // A value that is not a Guid string makes Guid.Parse throw, which ends in the catch
            // with only a log entry.
            List<Guid> devices = listBox.SelectedItems.Cast<DevExpress.Web.ListEditItem>().Select(i => Guid.Parse(i.Value.ToString())).ToList();
            // The start date drops its time part, and the end goes through GetEndDay before both
            // reach the repository.
            DateTime intialDate = ASPxDateEditStartDate.Date.Date;
            DateTime finalDate = AppConstants.GetEndDay(ASPxDateEditEndDate.Date);

            ReportAccessDeviceMovementsList = TimeTrackLogic.Logic.ReportRepository.GetReportAccessDeviceMovementsListDto(devices, intialDate, finalDate);

            // The empty check comes before the report is built, so the viewer is not shown for an
            // empty result.
            if (ReportAccessDeviceMovementsList.Count == 0)
            {
                ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Warning");
                return;
            }
            
            XtraReportAccessDeviceMovements objeto = new XtraReportAccessDeviceMovements(TimeTrackLogic.Logic);
            objeto.addReportData(ReportAccessDeviceMovementsList, intialDate.ToString("yyyy-MM-dd") + " - " + finalDate.ToString("yyyy-MM-dd"), TimeTrackLogic.BrandConfig);
            
            ASPxWebDocumentViewer1.Visible = true;

            CachedReportSourceWeb CachedReportSource = new CachedReportSourceWeb(objeto);
            ASPxWebDocumentViewer1.OpenReport(CachedReportSource);
        }
        catch (Exception ex)
        {
            // Exceptions are logged with an empty message, and the user sees no alert.
            AppLog.Log.Error("", ex);
        }

    }
}

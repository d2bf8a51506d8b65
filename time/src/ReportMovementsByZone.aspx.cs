/*
 * Lets the user pick zones and a date range and shows a zone-movements report in a web document
 * viewer. The first request prepares everything: it pre-fills the dates from the employee's saved
 * filters and fills the zone list box, with an "all" row first. Clicking the button does the work.
 * It writes an audit entry, checks the input, queries the movements for the chosen zones and sorts
 * them by date. It then hands the result tables, which are held in fields, to GenerateReport.
 */
using DevExpress.Utils;
using DevExpress.Web;
using DevExpress.XtraReports.Web;
using System;
using System.Data;
using System.Collections;

using System.Web.UI.WebControls;
using System.Web.UI;
using track.domain;
using track.infrastructure.reporting.XtraReports;
using track.resources.Resources.Localization;
using track.infrastructure.logging;
using track.application.Reporting;
using track.domain.Helpers;
using track.domain.Constants;

public partial class ReportMovementsByZone : BasePageExtended
{
    #region Load Page

    /// <summary>
    /// The access check runs first, so a user without rights gets no labels and no data. Labels are
    /// localized on every request, but the dates and zone list are loaded only on the first
    /// non-callback, non-postback request.
    /// </summary>
    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalReportsMovementsByZone))
            return;

        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            
            AddViewPageAudit("ReportMovementsByZone", "");

            // These filters are written back by ButtonGenerateReport_Click, so the page reopens
            // with the last range the user asked for.
            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            InitData();
        }
    }
   
    private void loadLanguageResources()

    {

        UpdateBreadcrumbText(Resx.Reports, Resx.MovementsByZone);
        SetActiveMenuItems("ParentReports", "MovementsByZone");
        PageHeaderLabel.Text = Resx.MovementsByZone;
        ASPxLabel1.Text = Resx.Zones + ":";
        ASPxLabel3.Text = Resx.StartDate + ":";
        ASPxLabel2.Text = Resx.EndDate + ":";
        ASPxButtonReport.Text = Resx.GenerateReport;
    }
    #endregion
    #region Methods
    /// <summary>
    /// Resets both result tables and fills the list box that sits inside the dropdown's template,
    /// found by the ID "listBox". Item values come from "idZones" and item text from "name".
    /// </summary>
    private void InitData()
    {

        dtResultMovementsZones = new DataTable();
        selectedZones = new DataTable();
        ASPxListBox CheckBoxList = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
        GetZones();
        CheckBoxList.Items.Clear();
        CheckBoxList.DataSource = dtZones;
        CheckBoxList.ValueField = "idZones";
        CheckBoxList.TextField = "name";
        CheckBoxList.DataBind();
    }
    /// <summary>
    /// GetZones must run before binding because it fills dtZones, which InitData uses as the list's
    /// data source.
    /// </summary>
    private void GetZones()
    {
        dtZones = TimeTrackLogic.DbMethods.GetZones("",true);
        DataRow rTodososOS = dtZones.NewRow();
        rTodososOS["idZones"] = AppConstants.EMPTY_ID;
        rTodososOS["name"] = Resx.AllM;
        // Inserting at index 0 makes the "all" entry the first item in the list box.
        dtZones.Rows.InsertAt(rTodososOS, 0);
        
    }


    /// <summary>
    /// With a null or empty result the viewer is hidden and an info alert is shown instead of an
    /// empty report.
    /// </summary>
    private void GenerateReport()
    {
        if (dtResultMovementsZones == null || dtResultMovementsZones.Rows.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }
      

        XtraReportMovementsByZone report = new XtraReportMovementsByZone(TimeTrackLogic.Logic);
        report.addData(selectedZones, dtResultMovementsZones, ASPxDateEdit1.Date, ASPxDateEdit2.Date, TimeTrackLogic.BrandConfig);
        ASPxWebDocumentViewer1.Visible = true;
        DevExpress.XtraReports.Web.CachedReportSourceWeb reportSourceWeb = new DevExpress.XtraReports.Web.CachedReportSourceWeb(report);
        ASPxWebDocumentViewer1.OpenReport(reportSourceWeb);
    }


    #endregion 

    #region Events

    protected void ButtonGenerateReport_Click(object sender, System.EventArgs e)
    {

        // The same audit message is built four times from the "ConsultReport" template, in PT, EN,
        // FR and ES. Each one names the report, the dropdown's text and both date texts.
        string ReportSchedulesMonthWithTotalsLogMessage = string.Format(track.application.Logic.Shared.Rm_GetString("ConsultReport", "PT"), track.application.Logic.Shared.Rm_GetString("ReportMovementsByZone", "PT"), ASPxDropDownEdit1.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
        string ReportSchedulesMonthWithTotalsLogMessage_In = string.Format(track.application.Logic.Shared.Rm_GetString("ConsultReport", "EN"), track.application.Logic.Shared.Rm_GetString("ReportMovementsByZone", "EN"), ASPxDropDownEdit1.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
        string ReportSchedulesMonthWithTotalsLogMessage_Fr = string.Format(track.application.Logic.Shared.Rm_GetString("ConsultReport", "FR"), track.application.Logic.Shared.Rm_GetString("ReportMovementsByZone", "FR"), ASPxDropDownEdit1.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
        string ReportSchedulesMonthWithTotalsLogMessage_Esp = string.Format(track.application.Logic.Shared.Rm_GetString("ConsultReport", "ES"), track.application.Logic.Shared.Rm_GetString("ReportMovementsByZone", "ES"), ASPxDropDownEdit1.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
        TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, ReportSchedulesMonthWithTotalsLogMessage, ReportSchedulesMonthWithTotalsLogMessage_In, ReportSchedulesMonthWithTotalsLogMessage_Fr, ReportSchedulesMonthWithTotalsLogMessage_Esp, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
        // The audit entry above has already been written at this point, so a rejected date range
        // is still recorded.
        if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
        {
            ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Warning");
            return;
        }


        try
        {
            // The range is saved before the zone check, so it is kept even when no zone is
            // selected.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;
            ASPxListBox CheckBoxList = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
            if (CheckBoxList.SelectedItems.Count == 0)
            {
                ShowAlertBox(Resx.YouMustSelectADevice, "Warning");
                return;

            }
            dtResultMovementsZones = new DataTable();
            selectedZones = new DataTable();
            DateTime StartDate = ASPxDateEdit1.Date;
            DateTime EndDate = ASPxDateEdit2.Date;

            // Widens the range to whole days. For example, 3 Mar 14:20 to 5 Mar 09:00 becomes 3
            // Mar 00:00:00 to 5 Mar 23:59:59.
            StartDate = new DateTime(StartDate.Year, StartDate.Month, StartDate.Day,0,0,0);
            EndDate = new DateTime(EndDate.Year, EndDate.Month, EndDate.Day,23,59,59);


            var SelectedZones = new ArrayList();
            foreach (ListEditItem Item in CheckBoxList.SelectedItems)
            {
                // Items whose value equals the empty Guid are left out. If that is the only item
                // selected, the list stays empty and no report or alert is produced.
                if (Item.Value.ToString() != Guid.Empty.ToString())
                {

                    SelectedZones.Add(Item.Value.ToString());

                }
            }
            if ( SelectedZones.Count > 0)
            {
                DataTable dtResultMovementsZones01 = new DataTable();
                DataTable selectedZones01 = new DataTable();
                // ConsultData fills the movement rows and the selected-zone table through its two
                // ref parameters.
                track.application.Reporting.logicReportMovementsByZone.ConsultData(TimeTrackLogic.Logic,SelectedZones,dtZones, StartDate, EndDate,ref dtResultMovementsZones01, ref selectedZones01);
                try
                {
                    // Sorts by the "date" column, oldest first. If the sort throws, for example
                    // because there is no "date" column, the unsorted table is kept.
                    DataView dv = dtResultMovementsZones01.DefaultView;
                    dv.Sort = "date asc";
                    dtResultMovementsZones01 = dv.ToTable();
                }
                catch
                {


                }
                
                dtResultMovementsZones = dtResultMovementsZones01;
                selectedZones = selectedZones01;
                GenerateReport();
            }



        }
        catch (Exception ex)
        {
            // Other failures are only logged, with an empty message, and the user sees no alert.
            AppLog.Log.Error("", ex);
        }



    }
    #endregion
}

/*
 * Builds a report of hours per selected task, employee and department and shows it in a DevExpress
 * web document viewer. On the first load Page_Load sets the date pickers from the EmployeeDetails
 * filters and InitData loads the user's task list into dtTasks. ButtonGenerateReport_Click uses
 * that table to keep only selected tree nodes that are listed tasks, gathers employees and their
 * departments, stores the query result in HoursByDepartmentReportModel and calls GenerateReport,
 * which renders it from session. The picked dates are written back to EmployeeDetails, so the
 * other report pages open with them.
 */
using DevExpress.Web;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web;
using System;
using System.Data;
using System.Linq;
using track.application;
using track.application.Interfaces;
using track.application.ReportViewModel;
using track.infrastructure.logging;
using track.infrastructure.reporting.XtraReports;
using track.resources.Resources.Localization;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Data.SqlClient;

using DevExpress.XtraPrinting;
using System.Net.NetworkInformation;
using System.Web.UI.WebControls;
using track.infrastructure.notifications;
using track.domain.Enums;
using track.application.Dtos;
using track.application.Dtos.Helpers;
using track.application.Dtos.Aggregates;
using track.domain.Constants;
using Newtonsoft.Json;
using Resources = track.resources.Resources.Localization.Resx;
using track.domain.Entities;

public partial class ReportTaskManagementByDepartment : BasePageExtended
{
    /// <summary>
    /// Backed by session state under a fixed key; GenerateReport reads it back from there.
    /// </summary>
    public TaskManagementHoursByDepartmentReportViewModel HoursByDepartmentReportModel
    {
        get { return GetSessionValue<TaskManagementHoursByDepartmentReportViewModel>("HoursByDepartmentReportModel"); }
        set { SetSessionValue("HoursByDepartmentReportModel", value); }
    }
    private void Page_Load(object sender, EventArgs e)
    {
        bool? hasLicence = TimeTrackLogic?.fLicence?.ModuleTaskManagement;
        if (!ValidateUserAccess(module: hasLicence)) return;

        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            // The audit name, breadcrumb, header and report title on this page are literal text,
            // not localized resources.
            AddViewPageAudit("Horas por funcionário/ departamento/ centro de custo");
            // Set only on the first load, so postbacks keep the dates the user picked.
            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            InitData();
        }

    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.TaskManagement, "Horas por funcionário/ departamento/ centro de custo");
        SetActiveMenuItems("ParentTaskManagement", "ReportTaskManagementByDepartment");

        PageHeaderLabel.Text = "Horas por funcionário/ departamento/ centro de custo";
        ASPxLabel3.Text = Resources.StartDate + ":";
        ASPxLabelCostCenter.Text = Resources.Task + ":";
        ASPxLabel2.Text = Resources.EndDate + ":";
        ASPxButtonReport.Text = Resources.SeeReport;
    }

    private void InitData()
    {
        // Runs only on the first load, yet ButtonGenerateReport_Click reads dtTasks on a later
        // postback, so dtTasks has to keep this table between requests.
        dtTasks = TimeTrackLogic.DbMethods.getAllTaskManagement("", false, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), true, false, false);
    }

    /// <summary>
    /// Reads the model from session, so it must run after ButtonGenerateReport_Click has stored a
    /// result; a null or empty model hides the viewer and shows a notice.
    /// </summary>
    private void GenerateReport()
    {
        if (HoursByDepartmentReportModel == null || HoursByDepartmentReportModel.Rows.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resources.ThereArentDataToGenerateTheReport, "Info");
            return;
        }

        // AddData receives the picker dates as they are and a fixed title for the report heading.
        XtraReportTaskManagementByDepartment report = new XtraReportTaskManagementByDepartment(TimeTrackLogic.Logic);
        report.AddData(HoursByDepartmentReportModel, ASPxDateEdit1.Date, ASPxDateEdit2.Date, "Horas por funcionário/departamento/centro de custo", TimeTrackLogic.BrandConfig);

        ASPxWebDocumentViewer1.Visible = true;
        var reportSourceWeb = new CachedReportSourceWeb(report);
        ASPxWebDocumentViewer1.OpenReport(reportSourceWeb);
    }

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
        {
            ShowAlertBox(Resources.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }

        // Saved before any check or query, so the chosen range becomes the default for other
        // report pages even when generation fails below.
        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;
        try
        {
            List<Guid> costCenterIds = new List<Guid>();
            foreach (DevExpress.Web.ASPxTreeList.TreeListNode node in SelectionTree.TreeDeps.GetSelectedNodes())
            {
                TreeDto tmpCostCenterDto = (TreeDto)node.DataItem;

                // Keeps a selected node only when its Id matches an idTaskManagement row in
                // dtTasks; for example, selecting one node that is not a listed task plus two
                // listed tasks yields two ids.
                if (dtTasks.Select(string.Format("idTaskManagement = '{0}'", tmpCostCenterDto.Id)).Length > 0)
                {
                    costCenterIds.Add(tmpCostCenterDto.Id);
                }
            }
            if (costCenterIds.Count == 0)
            {
                ShowAlertBox(Resources.YouHaveToChooseATask, "Error");
                return;
            }

            List<Guid> idsEmployees = new List<Guid>();
            List<Guid> idsDepartments = new List<Guid>();
            // With the OnlyIsDataBool flag, only the current employee and that employee's
            // department are used, and SelectionTree1 is ignored.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                idsEmployees.Add(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees);
                idsDepartments.Add(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdDepartment);
            }
            else
            {
                foreach (EmployeeReportDto tmpEmployeeDto in this.SelectionTree1.GetSelectedNodesReport())
                {
                    idsEmployees.Add(tmpEmployeeDto.IdEmployees);
                    // Departments are de-duplicated: three selected employees in two departments
                    // give three employee ids and two department ids.
                    if (!idsDepartments.Contains(tmpEmployeeDto.IdDepartment))
                        idsDepartments.Add(tmpEmployeeDto.IdDepartment);
                }
            }
            if (idsEmployees.Count == 0)
            {
                ShowAlertBox(Resources.YouMustSelectAtLeastOneEmployee, "Error");
                return;
            }
            // The start date is passed exactly as picked, while the end goes through
            // AppConstants.GetEndDay.
            HoursByDepartmentReportModel = ReportsManager.TaskManagement.GetHoursByDepartmentReport(costCenterIds, idsEmployees, idsDepartments, ASPxDateEdit1.Date, AppConstants.GetEndDay(ASPxDateEdit2.Date));
            GenerateReport();
        }
        catch (Exception ex)
        {
            
            // Any failure, such as an unset dtTasks or an error in the report query, is logged and
            // shown as a generic error alert.
            AppLog.Log.Error("ReportTaskManagementByDepartment.ButtonGenerateReport_Click", ex);
            ShowAlertBox(Resources.Error, "Error");
        }
    }
}

/*
 * Shows a day-by-day work summary for the employees picked in the selection tree and a chosen date
 * range, and lets the user close or reopen each day, both overall and for employees. On the first
 * load, Page_Load restores the saved date filters and calls InitData, which builds an empty result
 * table. ButtonRefreshData_Click validates the range and calls refreshData, which saves the
 * filters, rebuilds the table from the repository aggregate and binds the grid. Each row's image
 * buttons send "id;x;y" command arguments to the state-change methods. Those methods check the id
 * against the loaded rows with IsListedWorkResume, update the record and reload.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.WebControls;
using track.application.Logic;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;

public partial class EmployeeWorkResumeNew : BasePageExtended
{
    private void Page_Load(object sender, EventArgs e)
    {
        // Stop here if access validation fails, before any labels, audit or grid work happens.
        if (!ValidateUserAccess())
        {
            return;
        }
        loadLanguageResources();
        // Only the first GET initializes the filters and table; callbacks and postbacks skip this
        // so the user's edited dates are not overwritten.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("SummaryEmployee", "");
            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            InitData();
        }
        // Rebinding on every request when a table exists keeps the grid's rows available to its
        // own callbacks and row events.
        if (result != null)
        {
            ASPxGridView1.DataSource = result;
            // The grid keys rows by employee, but one employee has a row per day, so the key is
            // not unique per row; row state is read by visible index instead.
            ASPxGridView1.KeyFieldName = "idEmployee";
            ASPxGridView1.DataBind();
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.Time, track.resources.Resources.Localization.Resx.WorkSummary);
        SetActiveMenuItems("ParentTime", "WorkSummary");
        ConfigureGridResources(ASPxGridView1);
        PageHeaderLabel.Text = track.resources.Resources.Localization.Resx.WorkSummary;
        ASPxLabel1.Text = track.resources.Resources.Localization.Resx.Employees + ":";
        ASPxLabel3.Text = track.resources.Resources.Localization.Resx.StartDate + ":";
        ASPxLabel2.Text = track.resources.Resources.Localization.Resx.EndDate + ":";
        ASPxButtonConsult.Text = track.resources.Resources.Localization.Resx.Consult;
        ASPxButtonRecalcData.Text = track.resources.Resources.Localization.Resx.Recalculate;

    }

    #region Methods

    private void InitData()
    {
        // Users whose role is limited to their own data lose the department tree, node dropdown,
        // employees label and recalculate button.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible = false;
            ASPxButtonRecalcData.Visible = false;
        }
        // A fresh table on every call means refreshData never appends to rows from an earlier
        // load. Its column order must match the positional values in refreshData's Rows.Add.
        result = new DataTable();
        result.Columns.Add("idEmployee", typeof(string));
        result.Columns.Add("idWorkResume", typeof(string));
        result.Columns.Add("name", typeof(string));
        result.Columns.Add("date", typeof(string));
        result.Columns.Add("isOnVacancies", typeof(Boolean));
        result.Columns.Add("isOnAbsences", typeof(Boolean));
        result.Columns.Add("changedSchedule", typeof(Boolean));
        result.Columns.Add("isento", typeof(Boolean));
        result.Columns.Add("minWorkHours", typeof(string));
        result.Columns.Add("efectiveWorkHours", typeof(string));
        result.Columns.Add("extraHours", typeof(string));
        result.Columns.Add("late", typeof(Boolean));
        result.Columns.Add("lateTime", typeof(string));
        result.Columns.Add("fault", typeof(Boolean));
        result.Columns.Add("expectedBreakHours", typeof(string));
        result.Columns.Add("breakHours", typeof(string));
        result.Columns.Add("notTratedExceptions", typeof(Boolean));
        result.Columns.Add("closed", typeof(Boolean));
        result.Columns.Add("closedToEmployees", typeof(Boolean));
        // Built alongside result, but nothing in this class reads it after creation.
        selectedEmployees = new DataTable();
        selectedEmployees.Columns.Add("idEmployee", typeof(string));
        selectedEmployees.Columns.Add("number", typeof(string));
        selectedEmployees.Columns.Add("name", typeof(string));
        selectedEmployees.Columns.Add("depName", typeof(string));
    }

    private void refreshData()
    {
        // Saving the dates into the session-level employee details lets the next first load of the
        // page start from the same range.
        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;
        InitData();

        // The selection is filtered by role. If it is empty, the method returns before touching
        // the repository, leaving result as the empty table InitData just created.
        List<Guid> employees = SelectionTree.GetSelectedEmployeesByRole();
        if (employees.Count == 0)
        {
            ShowAlertBox(track.resources.Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            return;
        }
        // The start is truncated to midnight, while the end date goes through
        // AppConstants.GetEndDay. The seven false flags are passed unchanged to the aggregate
        // query.
        var wrlist = TimeTrackLogic.Logic.WorkResumeRepository.GetWorkResumeAggregate(employees, ASPxDateEdit1.Date.Date, AppConstants.GetEndDay(ASPxDateEdit2.Date), false, false, false, false, false, false, false);
        foreach (var w in wrlist)
        {
            // Values are added by position: the date as "yyyy-MM-dd" text and each duration field
            // as "HH:mm" text, so the grid shows strings rather than sortable times.
            result.Rows.Add(w.WorkResume.IdEmployee.ToString(), w.WorkResume.IdWorkResume.ToString(), w.Employee.Name, w.WorkResume.Date.ToString("yyyy-MM-dd"), w.WorkResume.IsOnVacancies, w.WorkResume.IsOnAbsences, w.WorkResume.ChangedSchedule, w.WorkResume.Isento, w.WorkResume.MinWorkHours.ToString("HH:mm"), w.WorkResume.EfectiveWorkHours.ToString("HH:mm"), w.WorkResume.ExtraHours.ToString("HH:mm"), w.WorkResume.Late, w.WorkResume.LateTime.ToString("HH:mm"), w.WorkResume.Fault, w.WorkResume.ExpectedBreakHours.ToString("HH:mm"), w.WorkResume.BreakHours.ToString("HH:mm"), w.WorkResume.NotTratedExceptions, w.WorkResume.Closed, w.WorkResume.ClosedToEmployees);
        }

        ASPxGridView1.DataSource = result;
        ASPxGridView1.KeyFieldName = "idEmployee";
        ASPxGridView1.DataBind();

        // An empty result after a successful query gets an informational alert instead of a silent
        // empty grid.
        if (result.Rows.Count == 0)
        {
            ShowAlertBox(track.resources.Resources.Localization.Resx.DontExistDataForSelectedEmployeesAndInterval, "Info");
        }
    }
    #endregion

    #region Controls Events
    protected void ButtonRefreshData_Click(object sender, EventArgs e)
    {

        // The consult action is audited in four languages, each built from the same format with
        // the node text and both raw date texts.
        string descPT = string.Format(Shared.Rm_GetString("ConsultMoviments", "PT"), Shared.Rm_GetString("SummaryEmployee", "PT"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
        string descEN = string.Format(Shared.Rm_GetString("ConsultMoviments", "EN"), Shared.Rm_GetString("SummaryEmployee", "EN"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
        string descFR = string.Format(Shared.Rm_GetString("ConsultMoviments", "FR"), Shared.Rm_GetString("SummaryEmployee", "FR"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
        string descES = string.Format(Shared.Rm_GetString("ConsultMoviments", "ES"), Shared.Rm_GetString("SummaryEmployee", "ES"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
        TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, descPT, descEN, descFR, descES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

        // The audit above is written before this check, so a rejected range is still logged as a
        // consultation.
        if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
        {
            ShowAlertBox(track.resources.Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }

        refreshData();
    }

    protected void ASPxGridView1_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        try
        {
            // Header, footer and group rows have no template images, so only data rows continue.
            if (e.RowType != GridViewRowType.Data || TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
            {
                return;
            }

            ASPxGridView gridView = sender as ASPxGridView;
            System.Web.UI.WebControls.Image ibRegActive = gridView.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageButtonApp") as System.Web.UI.WebControls.Image;
            System.Web.UI.WebControls.Image ibRegDesActive = gridView.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageButtonNotApp") as System.Web.UI.WebControls.Image;
            System.Web.UI.WebControls.Image ibRegActiveToEmp = gridView.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageButtonclosedToEmployees") as System.Web.UI.WebControls.Image;
            System.Web.UI.WebControls.Image ibRegDesActiveToEmp = gridView.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageButtonNotclosedToEmployees") as System.Web.UI.WebControls.Image;


            // All four images start hidden, then exactly one of each pair is shown. Each pair's
            // visible button is the one whose command flips the stored flag.
            ibRegActive.Visible = false;
            ibRegDesActive.Visible = false;
            ibRegActiveToEmp.Visible = false;
            ibRegDesActiveToEmp.Visible = false;
            // When closed is true, the "NotApp" image appears, and its command passes false to
            // reopen the day. Otherwise "App" appears and passes true. A null or unreadable value
            // counts as false.
            if (gridView.GetRowValues(e.VisibleIndex, "closed").GetBool(false))
            {
                ibRegDesActive.Visible = true;
            }
            else
            {
                ibRegActive.Visible = true;
            }

            if (gridView.GetRowValues(e.VisibleIndex, "closedToEmployees").GetBool(false))
            {
                ibRegDesActiveToEmp.Visible = true;
            }
            else
            {
                ibRegActiveToEmp.Visible = true;
            }

        }
        catch (Exception ex)
        {
            AppLog.Log.Error("error in ASPxGridView1_HtmlRowCreated:  " + ex.Message, ex);
        }
    }

    protected void ImageButtonNotApp_Command(object sender, CommandEventArgs e)
    {

        // The command argument is split on ';'. Index 0 must be a work-resume Guid, and indexes 1
        // and 2 are used only as audit text.
        changeWorkResumeState(e.CommandArgument.ToString().Split(';'), false);
    }

    protected void ImageButtonApp_Command(object sender, CommandEventArgs e)
    {

        changeWorkResumeState(e.CommandArgument.ToString().Split(';'), true);
    }

    /// <summary>
    /// Sets the overall closed flag of one work resume. The audit is written first, then the update
    /// runs only if the id belongs to a row currently listed for the user's filters. The grid is
    /// always reloaded, even when nothing changed.
    /// </summary>
    private void changeWorkResumeState(string[] arg, bool closedState)
    {
        string descPT = string.Format(Shared.Rm_GetString("ValidatedEmployee0WorkSummaryOnDate1", "PT"), arg[1], arg[2]);
        string descEN = string.Format(Shared.Rm_GetString("ValidatedEmployee0WorkSummaryOnDate1", "EN"), arg[1], arg[2]);
        string descFR = string.Format(Shared.Rm_GetString("ValidatedEmployee0WorkSummaryOnDate1", "FR"), arg[1], arg[2]);
        string descES = string.Format(Shared.Rm_GetString("ValidatedEmployee0WorkSummaryOnDate1", "ES"), arg[1], arg[2]);
        TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, descPT, descEN, descFR, descES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

        // Guid.Parse throws on a malformed id, and that happens after the audit entry has already
        // been written.
        Guid idWorkResume = Guid.Parse(arg[0]);
        // Gating the load on IsListedWorkResume limits changes to days returned by the current
        // selection and range, not any id placed in the command argument.
        WorkResumeDto w = IsListedWorkResume(idWorkResume) ? TimeTrackLogic.Logic.CrudService.Get<WorkResumeDto>(idWorkResume) : null;
        if (w != null)
        {
            w.Closed = closedState;
            TimeTrackLogic.Logic.CrudService.Update(w);
        }
        // Reloading rebuilds result, so the toggled image pair reflects the stored state.
        refreshData();
    }
    protected void ButtonRecalcData_Click(object sender, EventArgs e)
    {
        // Recalculation uses the unfiltered tree selection and the raw date values, with no
        // start-before-end check and no grid reload afterwards.
        TimeTrackLogic.Logic.Core.RecalcData(SelectionTree.GetSelectedEmployees(), ASPxDateEdit1.Date, ASPxDateEdit2.Date, true);
    }

    protected void ImageButtonclosedToEmployees_Command(object sender, CommandEventArgs e)
    {
        ChangeWorkResumeClosedToEmployeesState(e.CommandArgument.ToString().Split(';'), true);
    }

    protected void ImageButtonNotclosedToEmployees_Command(object sender, CommandEventArgs e)
    {
        ChangeWorkResumeClosedToEmployeesState(e.CommandArgument.ToString().Split(';'), false); 
    }

    /// <summary>
    /// Mirrors changeWorkResumeState, but flips ClosedToEmployees instead of Closed. It writes the
    /// same audit message resource, so both kinds of change read alike in the audit log.
    /// </summary>
    private void ChangeWorkResumeClosedToEmployeesState(string[] arg, bool closedState)
    {
        string descPT = string.Format(Shared.Rm_GetString("ValidatedEmployee0WorkSummaryOnDate1", "PT"), arg[1], arg[2]);
        string descEN = string.Format(Shared.Rm_GetString("ValidatedEmployee0WorkSummaryOnDate1", "EN"), arg[1], arg[2]);
        string descFR = string.Format(Shared.Rm_GetString("ValidatedEmployee0WorkSummaryOnDate1", "FR"), arg[1], arg[2]);
        string descES = string.Format(Shared.Rm_GetString("ValidatedEmployee0WorkSummaryOnDate1", "ES"), arg[1], arg[2]);
        TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, descPT, descEN, descFR, descES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

        Guid idWorkResume = Guid.Parse(arg[0]);
        WorkResumeDto w = IsListedWorkResume(idWorkResume) ? TimeTrackLogic.Logic.CrudService.Get<WorkResumeDto>(idWorkResume) : null;
        if (w != null)
        {
            w.ClosedToEmployees = closedState;
            TimeTrackLogic.Logic.CrudService.Update(w);
        }
        refreshData();
    }

    /// <summary>
    /// A linear scan over the loaded rows; when nothing has been loaded in this request the rows
    /// are first loaded from the current filters.
    /// </summary>
    private bool IsListedWorkResume(Guid idWorkResume)
    {
        if (result == null)
        {
            refreshData();
        }
        // Row ids are stored as Guid text, so each is parsed back and compared as a Guid rather
        // than as a string. Rows with empty or invalid ids are simply skipped.
        foreach (DataRow row in result.Rows)
        {
            Guid rowId;
            if (Guid.TryParse(Convert.ToString(row["idWorkResume"]), out rowId) && rowId == idWorkResume)
            {
                return true;
            }
        }
        return false;
    }
    #endregion
}

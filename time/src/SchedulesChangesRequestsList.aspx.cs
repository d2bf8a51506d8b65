/*
 * Lists schedule change requests between employees over a date range and lets users set their two
 * approval states. Page_Load checks access, shows the delete column only to admins, and rebinds
 * the grid from DtSchedulesChangesRequestsList on every request. GetTable runs the query for the
 * chosen employees and dates and saves the dates back as the user's filters. HtmlRowCreated shows,
 * per row, the icon and buttons that match the status and statusSuperior values, where 0, 1 and 2
 * mean pending, approved and refused. Each command handler loads the request by the Guid in its
 * CommandArgument, changes one status, stamps UpdatedAt, saves, then calls GetTable to refresh the
 * grid.
 */
using DevExpress.Web;
using System;
using System.Data;
using time.track.framework;
using track.application.Dtos;
using track.application.Dtos.Helpers;
using track.domain;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.infrastructure.reporting;
using track.resources;
using track.resources.Resources;
using GridViewDataColumn = DevExpress.Web.GridViewDataColumn;
using Localization = track.resources.Resources.Localization;

public partial class SchedulesChangesRequestsList : BasePageExtended
{
    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(track.domain.AppIdentifiers.idFunctionstimetrackPortalSchedulesChangesRequests)) return;

        // Check if current user is admin - if yes, show delete column
        ASPxGridView1.Columns["deleteColumn"].Visible = TimeTrackLogic.Logic.EmployeeDetails.Role.IsAdmin;

        loadLanguageResources();

        // The setup below runs only on the first plain load, not on postbacks or callbacks.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("SchedulesChanges");

            // Cleared so the grid starts empty until the user presses Consult.
            DtSchedulesChangesRequestsList = null;

            // Restores the range that GetTable last saved into EmployeeDetails.
            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

            
            InitData();
        }

        // Rebinding on every request gives the grid its rows and template controls on postbacks,
        // which the row event and the command buttons rely on.
        ASPxGridView1.KeyFieldName = "id";
        ASPxGridView1.DataSource = DtSchedulesChangesRequestsList;
        ASPxGridView1.DataBind();
    }


    private void loadLanguageResources()
    {
        // The breadcrumb and header use a fixed literal rather than a resource, so they are not
        // translated.
        UpdateBreadcrumbText(Localization.Resx.Schedules, "Consulta de trocas entre funcionários");

        SetActiveMenuItems("ParentSchedules", "SchedulesChangesRequestsList");

        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = "Consulta de trocas entre funcionários";
        ASPxLabel3.Text = Localization.Resx.Departments + ":";
        ASPxLabel000.Text = Localization.Resx.StartDate + ":";
        ASPxLabel1.Text = Localization.Resx.EndDate + ":";
        ASPxButtonConsult.Text = Localization.Resx.Consult;
    }

    private void GetTable()
    {
        // Saved first so a later first load of this page reuses the same range.
        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

        DtSchedulesChangesRequestsList = new DataTable();

        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            // The user's own id is wrapped in single quotes to form a one-item list. The end
            // becomes its last second: an end date D is sent as D 23:59:59. The radio list value
            // is converted to an int and passed as a filter.
            DtSchedulesChangesRequestsList = TimeTrackLogic.DbMethods.GetSchedulesChangesRequests($"'{TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees}'", ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), Convert.ToInt32(ASPxRadioButtonList.Value), 0);
        }
        else
        {
            var employees = "";

            // With no department nodes selected it warns and stops; the table has already been
            // replaced by an empty one, so the next request's rebind shows no rows.
            if (SelectionTree.TreeDeps.GetSelectedNodes().Count == 0)
            {
                ShowAlertBox(Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            employees = SelectionTree.GetSelectedIdEmployeesList();

            DtSchedulesChangesRequestsList = TimeTrackLogic.DbMethods.GetSchedulesChangesRequests(employees, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), Convert.ToInt32(ASPxRadioButtonList.Value), 0);
        }

        // Only informs the user; the empty table is still bound below.
        if (DtSchedulesChangesRequestsList.Rows.Count == 0)
            ShowAlertBox(Localization.Resx.DontExistDataForSelectedEmployeesAndInterval, "Info");

        ASPxGridView1.DataSource = DtSchedulesChangesRequestsList;
        ASPxGridView1.KeyFieldName = "id";
        ASPxGridView1.DataBind();
    }

    private void InitData()
    {
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            ASPxLabel3.Visible = false;
            SelectionTree.DdNodes.Visible = false;
        }
    }

    protected void ASPxGridView1_HtmlRowCreated(object sender, DevExpress.Web.ASPxGridViewTableRowEventArgs e)
    {
        try
        {
            // Header, footer and group rows are skipped, as are requests without employee details.
            if (e.RowType == DevExpress.Web.GridViewRowType.Data && TimeTrackLogic != null && TimeTrackLogic.Logic != null && TimeTrackLogic.Logic.EmployeeDetails != null)
            {
                ASPxGridView grid = sender as ASPxGridView;

                // Status images are searched in any column (null column), while the buttons below
                // are looked up in the "aceitar" and "aprovar" columns.
                var approved = (System.Web.UI.WebControls.Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageNotApproved");

                var approved3 = (System.Web.UI.WebControls.Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageApproved");

                var approved2 = (System.Web.UI.WebControls.Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImagePending");

                var approvedSuperior = (System.Web.UI.WebControls.Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageNotApprovedSuperior");

                var approved3Superior = (System.Web.UI.WebControls.Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageApprovedSuperior");

                var approved2Superior = (System.Web.UI.WebControls.Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImagePendingSuperior");



                var buttonApproval = (System.Web.UI.WebControls.ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, (GridViewDataColumn)ASPxGridView1.Columns["aceitar"], "ButtonAprovar");

                var buttonDisapproval = (System.Web.UI.WebControls.ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, (GridViewDataColumn)ASPxGridView1.Columns["aceitar"], "ButtonRecusar");

                var buttonDisapprove = (System.Web.UI.WebControls.ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, (GridViewDataColumn)ASPxGridView1.Columns["aceitar"], "ImageButtonDisapprove");




                var buttonApprovalSuperior = (System.Web.UI.WebControls.ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, (GridViewDataColumn)ASPxGridView1.Columns["aprovar"], "ButtonAprovarSuperior");

                var buttonDisapprovalSuperior = (System.Web.UI.WebControls.ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, (GridViewDataColumn)ASPxGridView1.Columns["aprovar"], "ButtonRecusarSuperior");

                var buttonDisapproveSuperior = (System.Web.UI.WebControls.ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, (GridViewDataColumn)ASPxGridView1.Columns["aprovar"], "ImageButtonDisapproveSuperior");



                // Everything is hidden first and then only the controls for the current values are
                // shown, so a status outside 0 to 2 leaves the row with no icon and no buttons.
                approved2.Visible = false;
                approved.Visible = false;
                approved3.Visible = false;
                approved2Superior.Visible = false;
                approvedSuperior.Visible = false;
                approved3Superior.Visible = false;

                buttonApproval.Visible = false;
                buttonDisapproval.Visible = false;
                buttonDisapprove.Visible = false;
                buttonApprovalSuperior.Visible = false;
                buttonDisapprovalSuperior.Visible = false;
                buttonDisapproveSuperior.Visible = false;

                if (e.RowType != DevExpress.Web.GridViewRowType.Data || TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null) return;

                // A null value converts to 0 (pending); a DBNull throws, which the catch below
                // logs.
                var fieldValue = Convert.ToInt32(e.GetValue("status"));

                var fieldValue2 = Convert.ToInt32(e.GetValue("statusSuperior"));

                // Pending rows show the approve and refuse buttons to every role.
                if (fieldValue == 0)
                {
                    approved2.Visible = true;

                    buttonApproval.Visible = true;

                    buttonDisapproval.Visible = true;
                }
                else if (fieldValue == 1)
                {
                    approved3.Visible = true;
                }
                else if (fieldValue == 2)
                {
                    approved.Visible = true;
                }



                // Superior approve and refuse buttons stay hidden for users limited to their own
                // data.
                if (fieldValue2 == 0)
                {
                    approved2Superior.Visible = true;

                    buttonApprovalSuperior.Visible = !TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool;

                    buttonDisapprovalSuperior.Visible = !TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool;
                }
                else if (fieldValue2 == 1)
                {
                    approved3Superior.Visible = true;
                }
                else if (fieldValue2 == 2)
                {
                    approvedSuperior.Visible = true;
                }
            }
        }
        catch (Exception ex)
        {
            // Failures are only logged; the row renders with whatever visibility had been set when
            // the exception occurred.
            AppLog.Log.Error("error in ASPxGridView1_HtmlRowCreated:  " + ex.Message, ex);
        }
    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        // Compares the full date values; equal start and end dates are accepted.
        if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
        {
            ShowAlertBox(Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }

        GetTable();
    }

    protected void ButtonAprovar_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        var id = e.CommandArgument.ToString();

        // Guid.Parse throws on a malformed argument; a missing record is skipped, but the table is
        // still refreshed.
        var dto = TimeTrackLogic.Logic.CrudService.Get<ScheduleChangeRequestDto>(Guid.Parse(id));

        if (dto != null)
        {
            dto.Status = 1; // Aprovado

            dto.UpdatedAt = DateTime.Now;

            TimeTrackLogic.Logic.CrudService.Update(dto);
        }

        GetTable();
    }

    protected void ButtonRecusar_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        var id = e.CommandArgument.ToString();

        var dto = TimeTrackLogic.Logic.CrudService.Get<ScheduleChangeRequestDto>(Guid.Parse(id));

        if (dto != null)
        {
            dto.Status = 2; // Recusado

            dto.UpdatedAt = DateTime.Now;

            TimeTrackLogic.Logic.CrudService.Update(dto);
        }

        GetTable();
    }

    protected void ImageButtonDisapprove_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        var id = e.CommandArgument.ToString();

        var dto = TimeTrackLogic.Logic.CrudService.Get<ScheduleChangeRequestDto>(Guid.Parse(id));

        if (dto != null)
        {
            // Puts the request back to pending, which brings back the approve and refuse buttons.
            dto.Status = 0; // Pendente

            dto.UpdatedAt = DateTime.Now;

            TimeTrackLogic.Logic.CrudService.Update(dto);
        }

        GetTable();
    }

    protected void ImageButtonDisapproveSuperior_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        // Repeats on the server the role rule that hides the superior buttons, so a postback for
        // this command from a restricted user changes nothing.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            return;
        }

        var id = e.CommandArgument.ToString();

        var dto = TimeTrackLogic.Logic.CrudService.Get<ScheduleChangeRequestDto>(Guid.Parse(id));

        if (dto != null)
        {
            dto.StatusSuperior = 0; // Pendente

            dto.UpdatedAt = DateTime.Now;

            TimeTrackLogic.Logic.CrudService.Update(dto);
        }

        GetTable();
    }

    protected void ButtonRecusarSuperior_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        // Same server-side role check as the other superior commands.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            return;
        }

        var id = e.CommandArgument.ToString();

        var dto = TimeTrackLogic.Logic.CrudService.Get<ScheduleChangeRequestDto>(Guid.Parse(id));

        if (dto != null)
        {
            dto.StatusSuperior = 2; // Recusado

            dto.UpdatedAt = DateTime.Now;

            TimeTrackLogic.Logic.CrudService.Update(dto);
        }

        GetTable();
    }

    protected void ButtonAprovarSuperior_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        // Same server-side role check as the other superior commands.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            return;
        }

        var id = e.CommandArgument.ToString();

        var dto = TimeTrackLogic.Logic.CrudService.Get<ScheduleChangeRequestDto>(Guid.Parse(id));

        if (dto != null)
        {
            dto.StatusSuperior = 1; // Aprovado

            dto.UpdatedAt = DateTime.Now;

            TimeTrackLogic.Logic.CrudService.Update(dto);
        }

        GetTable();
    }

    protected void ButtonDelete_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        // Only admin can delete - server-side validation
        if (!TimeTrackLogic.Logic.EmployeeDetails.Role.IsAdmin)
        {
            return;
        }

        var ids = e.CommandArgument.ToString();
        // Guid.Parse throws on a malformed argument before anything is deleted.
        var id = Guid.Parse(ids);

        // Hard delete the request
        TimeTrackLogic.Logic.CrudService.Delete<ScheduleChangeRequestDto>(id);

        // Requeries so the deleted row disappears from the grid.
        GetTable();
    }
}

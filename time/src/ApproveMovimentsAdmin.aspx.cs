/*
 * Loads the movements of the employees picked in the selection tree into a grid, where an
 * administrator approves or rejects them one at a time or in bulk. The loaded list is kept in
 * session, so later postbacks and callbacks rebind the grid from that copy instead of querying
 * again. Only Consult and each approval or rejection rebuild it from the repository. Every
 * approval or rejection goes through ApproveMovementAdmin, which checks the day lock, persists the
 * change, optionally recalculates, updates tracking requests, sends alerts and then reloads the
 * grid. While rows render, HtmlRowPrepared hides the per-row buttons based on approval state and
 * the user's role.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.ViewModels;
using track.domain.Entities;
using track.domain.Helpers;

public partial class ApproveMovimentsAdmin : BasePageExtended
{
    /// <summary>
    /// Keeps this default until LoadLanguageResources sets the localized movements text, which
    /// happens on every request that passes the access check.
    /// </summary>
    protected string textMoviments = "Movimentos";

    // Sets
    public List<MovementsViewModel> ApproveMovimentsAdminList
    {
        // Stored in session under the property name, so the grid can be rebound on postbacks and
        // callbacks without a new query; the approve paths read it through ?. in case it is null.
        get => GetSessionValue<List<MovementsViewModel>>(nameof(ApproveMovimentsAdminList));
        set => SetSessionValue(nameof(ApproveMovimentsAdminList), value);
    }

    private void Page_Load(object sender, EventArgs e)
    {
        // Returns before any resource or data loading when access is denied, so nothing else on
        // the page is prepared.
        if (!ValidateUserAccess(track.domain.AppIdentifiers.idFunctionstimetrackPortalApproveMovimentsAdmin)) return;

        LoadLanguageResources();

        // The first GET only starts an empty list; every postback or callback rebinds from session
        // so grid callbacks and GetSelectedFieldValues have rows to work on.
        if (!IsCallback && !IsPostBack)
        {
            LoadInitialData();
        }
        else
        {
            BindGridView();
        }
    }

    private void LoadInitialData()
    {
        AddViewPageAudit("ApproveMovementsAdministrator");
        // Starts with an empty list so the grid shows nothing until Consult is clicked, and
        // discards any list an earlier visit left in session.
        ApproveMovimentsAdminList = [];
    }

    private void LoadLanguageResources()
    {
        UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.Time, track.resources.Resources.Localization.Resx.ApproveMovementsAdministrator);

        SetActiveMenuItems("ParentTime", "ApproveMovementsAdministrator");

        // Grid
        ConfigureGridResources(ASPxGridView1);

        // Labels
        PageHeaderLabel.Text = track.resources.Resources.Localization.Resx.ApproveMovementsAdministrator;

        ASPxLabelEmployees.Text = track.resources.Resources.Localization.Resx.Employees + ":";

        // Buttons
        ASPxButtonConsult.Text = track.resources.Resources.Localization.Resx.Consult;


        textMoviments = track.resources.Resources.Localization.Resx.Movements;

        ASPxButtonApproveSelected.Text = track.resources.Resources.Localization.Resx.ApproveSelected;
        ASPxButtonDeleteSelected.Text = track.resources.Resources.Localization.Resx.DeleteSelected;
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = ApproveMovimentsAdminList;
        ASPxGridView1.DataBind();
    }

    protected void ASPxGridView1_HtmlRowPrepared(object sender, ASPxGridViewTableRowEventArgs e)
    {
        try
        {
            // Only data rows are handled; when the logic or employee details are missing, the
            // buttons keep their default visibility.
            if (e.RowType != GridViewRowType.Data || TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null) return;

            // Both buttons come from the template of the "alterarEstado" column; if either is not
            // found, the row is left unchanged.
            var aspxButtonApprove = (ASPxButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, ASPxGridView1.Columns["alterarEstado"] as GridViewDataColumn, "ASPxButtonApprove");
            var aspxButtonRefuse = (ASPxButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, ASPxGridView1.Columns["alterarEstado"] as GridViewDataColumn, "ASPxButtonRefuse");

            if (aspxButtonApprove == null || aspxButtonRefuse == null) return;

            // AlreadyApproved is filled by LoadGrid from the approvals lookup; it hides both
            // buttons and skips the role checks, while Approved hides both but still runs them,
            // which can only hide the approve button again.
            if (e.GetValue("AlreadyApproved").GetBool())
            {
                aspxButtonApprove.Visible = false;
                aspxButtonRefuse.Visible = false;
                return;
            }
            else
            {
                // Verifica se já foi aprovado
                if (e.GetValue("Approved").GetBool())
                {
                    aspxButtonApprove.Visible = false;
                    aspxButtonRefuse.Visible = false;
                }
            }

            // Verifica se tem permissão para editar só os seus
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                // A role limited to its own data never sees the approve button; the refuse button
                // keeps whatever visibility the approval checks left.
                aspxButtonApprove.Visible = false;
            }
            else
            {
                // Example: if the logged-in employee's IdEmployees equals this row's IdEmployee
                // and AutomaticApproval is false, only the approve button is hidden and refuse
                // stays available.
                Guid idEmployee = e.GetValue("IdEmployee").GetGuid();

                // Verifica se tem permissões para editar os seus
                if (!TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval && TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees == idEmployee)
                {
                    aspxButtonApprove.Visible = false;
                }
            }
        }
        catch (Exception ex)
        {
            // Exceptions are logged and the row renders with whatever visibility was set before
            // the failure.
            TimeTrackLogic?.Logic?.LogExceptions("", ex, MethodBase.GetCurrentMethod().Name);
        }
    }

    private void ApproveMovementAdmin(Guid idMoviments, bool approve)
    {
        // The movement is looked up in the session list, not the repository, so an id missing from
        // the loaded list is ignored silently.
        var originalMovement = ApproveMovimentsAdminList?.FirstOrDefault(x => x.IdMoviments == idMoviments);
        if (originalMovement == null) return;

        var idEmployee = originalMovement.IdEmployee;
        var date = originalMovement.Date;

        // A locked day stops here with a warning: nothing is persisted and the grid is not
        // reloaded.
        if (Core.CheckIfDayIsLocked((WorkResumeDto)null, idEmployee, date))
        {
            ShowAlertBox(track.resources.Resources.Localization.Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning");
            return;
        }

        if (approve)
        {
            // Both flags are set on the list entry before its Movement is persisted; the
            // recalculation that follows runs only when the AutomaticRecalcData parameter is on.
            originalMovement.Approved = true;
            originalMovement.ApprovedBySuperior = true;
            CrudService.Update(originalMovement.Movement);

            if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData) Core.RecalcData(idEmployee, date, true);

            // Aprovar o pedido do rastreia
            Core.CheckTrackingRequests(idMoviments, "moviments", idEmployee, true, false, EmployeeDetails.Employee.IdEmployees);

            // Envia email
            TimeTrackLogic.Logic.Core.NeedToSendAlert(idEmployee, track.domain.AppIdentifiers.idAlertsTypeApprovedRejectedInfo, date, "", "", "", "", "", idMoviments, track.resources.Resources.Localization.Resx.Approved, "Attendance/EmployeeMovements.aspx?idEmployee=" + idEmployee + "&date=" + date.ToString("yyyy-MM-dd"),
                                                                                                timetrackPortalURL: TimeTrackLogic.PortalUrl, absencesVacationsMovements: track.resources.Resources.Localization.Resx.Movement);

            // Envia notificação
            TimeTrackLogic.Logic.Core.NeedToSendAlert(idEmployee, track.domain.AppIdentifiers.idAlertsTypeApproveMoviments, date, "", "", "", "", "", idMoviments, track.resources.Resources.Localization.Resx.Approved, "Attendance/EmployeeMovements.aspx?idEmployee=" + idEmployee + "&date=" + date.ToString("yyyy-MM-dd"),
                                                                                                timetrackPortalURL: TimeTrackLogic.PortalUrl, absencesVacationsMovements: track.resources.Resources.Localization.Resx.Movement);
        }
        else
        {
            // Rejection marks the movement Ignored and persists it; the following check receives
            // every loaded Movement so it can handle a movement created to compensate one outside
            // the schedule.
            originalMovement.Ignored = true;
            CrudService.Update(originalMovement.Movement);

            // Verifica se está rejeitar um movimento que foi criado para compensar o exterior e elimina o movimento em questão
            Core.CheckRejectedMovementsOutsideScheduleCreateMovementOnSchedule(idEmployee, idMoviments, ApproveMovimentsAdminList.Select(m => m.Movement).ToList());

            if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData) Core.RecalcData(idEmployee, date, true);

            // Rejeitar o pedido do rastreia
            Core.CheckTrackingRequests(idMoviments, "moviments", idEmployee, false, true, EmployeeDetails.Employee.IdEmployees);

            // Envia email
            TimeTrackLogic.Logic.Core.NeedToSendAlert(idEmployee, track.domain.AppIdentifiers.idAlertsTypeApprovedRejectedInfo, date, "", "", "", "", "", idMoviments, track.resources.Resources.Localization.Resx.Disapproved, "Attendance/EmployeeMovements.aspx?idEmployee=" + idEmployee + "&date=" + date.ToString("yyyy-MM-dd"), 
                                                                                                    timetrackPortalURL: TimeTrackLogic.PortalUrl, absencesVacationsMovements: track.resources.Resources.Localization.Resx.Movement);

            // Envia notificação
            TimeTrackLogic.Logic.Core.NeedToSendAlert(idEmployee, track.domain.AppIdentifiers.idAlertsTypeApproveMoviments, date, "", "", "", "", "", idMoviments, track.resources.Resources.Localization.Resx.Disapproved, "Attendance/EmployeeMovements.aspx?idEmployee=" + idEmployee + "&date=" + date.ToString("yyyy-MM-dd"),
                                                                                                    timetrackPortalURL: TimeTrackLogic.PortalUrl, absencesVacationsMovements: track.resources.Resources.Localization.Resx.Movement);
        }

        // LoadGrid replaces the session list, so in the bulk loops each later id is looked up in
        // the freshly loaded list. If no employee is selected in the tree, a warning is shown and
        // the old list stays.
        LoadGrid();
    }

    protected void ButtonApprove_Command(object sender, CommandEventArgs e)
    {
        try
        {
            // A bad CommandArgument throws here and is only logged, so the user gets no message.
            Guid idMoviments = e.CommandArgument.GetGuid();

            ApproveMovementAdmin(idMoviments, true);
        }
        catch (Exception ex)
        {
            track.infrastructure.logging.AppLog.Log.Error("Error approve moviments", ex);
        }
    }

    protected void ButtonReject_Command(object sender, CommandEventArgs e)
    {
        try
        {
            Guid idMoviments = e.CommandArgument.GetGuid();

            ApproveMovementAdmin(idMoviments, false);
        }
        catch (Exception ex)
        {
            track.infrastructure.logging.AppLog.Log.Error("Error refuse moviments", ex);
        }
    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        LoadGrid();
    }

    private void LoadGrid()
    {
        // When the tree returns null or no employees, the query is skipped and the previous list
        // and grid stay as they were.
        var employees = SelectionTree.GetSelectedEmployeesByRole();

        if (employees == null || employees.Count == 0)
        {
            ShowAlertBox(track.resources.Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            return;
        }

        var changedMoviments = TimeTrackLogic.Logic.MovementRepository.GetList(employees, null, null, true, false, 2, false);
        // Replaces the session list with view models built from the repository result; display
        // info from the employee list is merged in next.
        ApproveMovimentsAdminList = track.application.ViewModels.ViewModelFactory.CreateMany(changedMoviments);

        track.application.ViewModels.EmployeeInfoMerger.MergeEmployeeDisplayInfo(ApproveMovimentsAdminList, TimeTrackLogic.Logic.EmployeeDetails.EmployeeList);

        // Buscar todos os IDs dos movimentos de uma vez
        var movementIds = ApproveMovimentsAdminList.Select(x => x.IdMoviments).Distinct().ToList();
        // A single call for all movements; Distinct keeps each id once in the request.
        var approvalInfoDict = Core.GetApprovalsInfoByIdGeneralList(movementIds);

        // Preencher os campos de "WhoApproved" e a zona
        foreach (var movement in ApproveMovimentsAdminList)
        {
            // Movements without an approval entry keep their default WhoApproved and
            // AlreadyApproved values, so their buttons are decided only by Approved and the role
            // checks.
            if (approvalInfoDict.TryGetValue(movement.IdMoviments, out var approvalInfo))
            {
                movement.WhoApproved = approvalInfo.ApprovedByNames;
                movement.AlreadyApproved = approvalInfo.HasApproved;
            }

            // The employee is matched by IdEmployee in AuxiliarTables.Employees and may be null
            // when none matches.
            movement.Zone = Core.GetZoneName(movement.Movement, AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == movement.IdEmployee));
        }

        BindGridView();

        // The grid is bound even when the list is empty, which clears earlier rows, before the
        // info alert is shown.
        if (ApproveMovimentsAdminList.Count == 0)
            ShowAlertBox(track.resources.Resources.Localization.Resx.NoDataForEmployeesSelected, "Info");
    }

    protected void ASPxButtonApproveSelected_Click(object sender, EventArgs e)
    {
        try
        {
            // Only rows whose IdMoviments is a Guid survive OfType; when nothing is selected, the
            // same warning used for an empty employee selection is shown.
            List<Guid> list = ASPxGridView1.GetSelectedFieldValues("IdMoviments").OfType<Guid>().ToList(); // OfType -> Remove nulls

            if (list.Count == 0)
            {
                ShowAlertBox(track.resources.Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            // Each id is checked again on the server because hidden buttons do not stop a selected
            // row from reaching this loop.
            foreach (Guid id in list)
            {
                var originalMovement = ApproveMovimentsAdminList?.FirstOrDefault(x => x.IdMoviments == id);

                // Repeats the row rules of the grid on the server: a role limited to its own data
                // approves nothing, a user without automatic approval cannot approve their own
                // movements, and rows already approved are skipped.
                if (originalMovement == null || TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ||
                        (!TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval && TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees == originalMovement.IdEmployee) ||
                        originalMovement.Approved) continue;

                ApproveMovementAdmin(id, true);
            }
        }
        catch (Exception ex)
        {
            track.infrastructure.logging.AppLog.Log.Error("", ex);
        }
    }

    protected void ASPxButtonDeleteSelected_Click(object sender, EventArgs e)
    {
        try
        {
            List<Guid> list = ASPxGridView1.GetSelectedFieldValues("IdMoviments").OfType<Guid>().ToList(); // OfType -> Remove nulls

            if (list.Count == 0)
            {
                ShowAlertBox(track.resources.Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            foreach (Guid id in list)
            {
                // Unlike the approve loop, rejection applies no per-row role or ownership filter;
                // each selected id still goes through the lookup and day-lock check in
                // ApproveMovementAdmin.
                ApproveMovementAdmin(id, false);
            }
        }
        catch (Exception ex)
        {
            // A failure partway through leaves earlier rejections persisted and only logs the
            // exception.
            track.infrastructure.logging.AppLog.Log.Error("", ex);
        }
    }

    protected void ImageButtonEditPanel_Command(object sender, CommandEventArgs e)
    {
        // Guid.Parse throws on a malformed argument, and nothing in this handler catches it; the
        // startup script then opens the client-side edit panel.
        IdMovimentsToPanel = Guid.Parse(e.CommandArgument.ToString());

        ScriptManager.RegisterStartupScript(this, GetType(), "showPanelNew", "showPanelNew();", true);
    }

    protected void ASPxButtonNew_Click(object sender, EventArgs e)
    {
        // Sets the date to now and the id to Guid.Empty before the script opens the add panel.
        DateMovimentToPanel = DateTime.Now;
        IdMovimentsToPanel = Guid.Empty;
        ScriptManager.RegisterStartupScript(this, GetType(), "showPanelAddMovements", "showPanelAddMovements();", true);
    }
}

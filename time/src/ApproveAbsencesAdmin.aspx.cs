/*
 * Lets an approver list the absences of employees picked in a selection tree, then approve or
 * delete them one at a time from row buttons, or in bulk from the grid's selection. LoadGrid
 * queries the absences, merges in employee display data and approver names, and keeps the result
 * in session; BindGridView feeds that list to the grid on every postback and callback.
 * ApproveDeleteAbsence handles a single absence: it refuses locked days, updates or deletes the
 * absence, may recalculate, updates tracking requests, passes the change to NeedToSendAlert for
 * two alert types and reloads the grid. The row preparation handler and the bulk loop apply the
 * same rule on who may approve.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.ViewModels;
using track.domain;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources;

public partial class ApproveAbsencesAdmin : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected DevExpress.Web.ASPxImage PageHeaderImage;
    protected DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected DevExpress.Web.ASPxButton ASPxButton2;
    protected DevExpress.Web.ASPxLabel ASPxLabelDepartamento;
    protected SelectionTree SelectionTree;
    protected DevExpress.Web.ASPxGridView ASPxGridView1;
    protected GenericExport btnExport;
    protected DevExpress.Web.ASPxButton ASPxButtonApproveSelected;
    protected DevExpress.Web.ASPxButton ASPxButtonDeleteSelected;

    /// <summary>
    /// Session-backed list of the absences on screen. It lasts across requests, so postbacks,
    /// callbacks and the approve and delete handlers can find a row by id without querying again.
    /// It stays unset until the first consult.
    /// </summary>
    public List<AbsencesViewModel> ApproveAbsencesAdminList
    {
        get { return GetSessionValue<List<AbsencesViewModel>>("ApproveAbsencesAdminList"); }
        set { SetSessionValue("ApproveAbsencesAdminList", value); }
    }

    private void Page_Load(object sender, System.EventArgs e)
    {
        // On failed access the page skips all resource loading and binding.
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalApproveAbsences))
        {
            return;
        }

        LoadLanguageResources();
        // A first visit only records the audit entry, and the grid stays empty until Consult is
        // pressed. Every later request rebinds from the session list so the grid can resolve its
        // rows, selection and template controls.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ApproveAbsencesAdministrator", "");
        }
        else
        {
            BindGridView();
        }
    }

    private void LoadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.AbsencesVacations, Resources.Localization.Resx.ApproveAbsencesAdministrator);
        SetActiveMenuItems("ParentAbsencesVacations", "ApproveAbsencesAdministrator");

        ConfigureGridResources(ASPxGridView1);
        PageHeaderLabel.Text = Resources.Localization.Resx.ApproveAbsencesAdministrator;
        ASPxLabelDepartamento.Text = Resources.Localization.Resx.Employees + ":";
        ASPxButton2.Text = Resources.Localization.Resx.Consult;
        ASPxButtonApproveSelected.Text = Resources.Localization.Resx.ApproveSelected;
        ASPxButtonDeleteSelected.Text = Resources.Localization.Resx.DeleteSelected;
    }

    /// <summary>
    /// Rebuilds the session list from scratch. With no employee chosen it warns and leaves the
    /// previous list and grid as they are.
    /// </summary>
    private void LoadGrid()
    {
        var allEmployees = this.SelectionTree.GetSelectedEmployeesByRole();
        if (allEmployees.Count == 0)
        {
            ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            return;
        }

        var absences = TimeTrackLogic.Logic.AbsenceRepository.GetAbsencesWithReasonListDto(allEmployees, null, null, null, 0, 2);

        ApproveAbsencesAdminList = ViewModelFactory.CreateMany(absences);
        EmployeeInfoMerger.MergeEmployeeDisplayInfo(ApproveAbsencesAdminList, TimeTrackLogic.Logic.EmployeeDetails.EmployeeList);

        // Fetch approval info in a single batch call
        var allAbsenceIds = ApproveAbsencesAdminList.Select(x => x.IdAbsences).Distinct().ToList();
        var approvalInfoDict = Core.GetApprovalsInfoByIdGeneralList(allAbsenceIds);

        // Absences with no entry in the approval dictionary keep whatever WhoApproved value the
        // factory gave them.
        foreach (var item in ApproveAbsencesAdminList)
        {
            if (approvalInfoDict.TryGetValue(item.IdAbsences, out var approvalInfo))
            {
                item.WhoApproved = approvalInfo.ApprovedByNames;
            }
        }

        BindGridView();
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = ApproveAbsencesAdminList;
        ASPxGridView1.DataBind();
    }

    /// <summary>
    /// Hides the approve button, but never the refuse button, when the user's role is data-only, or
    /// when the row is the user's own absence and the user lacks automatic approval. Header, footer
    /// and group rows return early, as do rows whose template lacks either button. Any exception is
    /// logged and the row renders with both buttons.
    /// </summary>
    protected void ASPxGridView1_HtmlRowPrepared(object sender, ASPxGridViewTableRowEventArgs e)
    {
        try
        {
            if (e.RowType != GridViewRowType.Data || TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
            {
                return;
            }

            var atualizarButton = (ASPxButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, (GridViewDataColumn)ASPxGridView1.Columns["AlterarEstado"], "ASPxButtonApprove");
            var clonarButton = (ASPxButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, (GridViewDataColumn)ASPxGridView1.Columns["AlterarEstado"], "ASPxButtonRefuse");
            if (atualizarButton == null || clonarButton == null)
            {
                return;
            }

            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                atualizarButton.Visible = false;
            }
            else
            {
                Guid idEmployee = e.GetValue("IdEmployee").GetGuid();
                if (!TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval
                    && TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees == idEmployee)
                {
                    atualizarButton.Visible = false;
                }
            }
        }
        catch (Exception exception)
        {
            TimeTrackLogic.Logic.LogExceptions("", exception, MethodBase.GetCurrentMethod().Name);
        }
    }

    /// <summary>
    /// Acts only on absences in the session list; an unknown id is ignored without a message. A
    /// locked day for that employee on the absence's processing date stops the change with a
    /// warning before anything is written.
    /// </summary>
    private void ApproveDeleteAbsence(Guid idAbsence, bool approve)
    {
        var absence = ApproveAbsencesAdminList.FirstOrDefault(x => x.IdAbsences == idAbsence);
        if (absence != null)
        {
            var dateAbsence = absence.AbsenceWithReason.Absence.DateOfProccess;
            if (Core.CheckIfDayIsLocked(null, absence.IdEmployee, dateAbsence))
            {
                ShowAlertBox(Resources.Localization.Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning");
                return;
            }

            // Approval sets both approval flags and fills an empty comment with the approver's
            // name and the current time; refusal deletes the absence record by id.
            if (approve)
            {
                absence.Approved = true;
                absence.ApprovedBySuperior = true;
                if (string.IsNullOrWhiteSpace(absence.Comments))
                {
                    absence.Comments = $"Aprovada por {EmployeeDetails.Employee.Name} em {DateTime.Now:yyyy-MM-dd HH:mm:ss} ";
                }

                CrudService.Update(absence.AbsenceWithReason.Absence);
            }
            else
            {
                CrudService.Delete<AbsenceDto>(idAbsence);
            }

            // Recalculation, the tracking-request update and both alerts run for either outcome,
            // using the date read before any delete. The two alert calls differ only in alert type
            // and carry a link back to the consult page for that employee and date.
            if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
            {
                Core.RecalcData(absence.IdEmployee, dateAbsence);
            }

            TimeTrackLogic.Logic.Core.CheckTrackingRequests(absence.IdAbsences, "absences", absence.IdEmployee, approve, !approve, EmployeeDetails.Employee.IdEmployees);

            TimeTrackLogic.Logic.Core.NeedToSendAlert(absence.IdEmployee, AppIdentifiers.idAlertsTypeApprovedRejectedInfo, dateAbsence, "", "", "", "", "", absence.IdAbsences,
                approve ? Resources.Localization.Resx.Approved : Resources.Localization.Resx.Disapproved, "AbsencesVacations/FormConsultAbsences.aspx?idEmployee=" + absence.IdEmployee.ToString() + "&date=" + dateAbsence.ToString("yyyy-MM-dd"), "", TimeTrackLogic.PortalUrl,
                Resources.Localization.Resx.Absence, absence.ReasonName);
            TimeTrackLogic.Logic.Core.NeedToSendAlert(absence.IdEmployee, AppIdentifiers.idAlertsTypeApproveAbences, dateAbsence, "", "", "", "", "", absence.IdAbsences,
                approve ? Resources.Localization.Resx.Approved : Resources.Localization.Resx.Disapproved, "AbsencesVacations/FormConsultAbsences.aspx?idEmployee=" + absence.IdEmployee.ToString() + "&date=" + dateAbsence.ToString("yyyy-MM-dd"), "", TimeTrackLogic.PortalUrl,
                Resources.Localization.Resx.Absence, absence.ReasonName);
            // Reloading replaces the session list, so a later lookup in a bulk run reads the
            // refreshed data.
            LoadGrid();
        }
    }

    protected void ButtonAprovar_Command(object sender, CommandEventArgs e)
    {
        // The command argument must be the absence id as a Guid string; Guid.Parse throws
        // otherwise.
        ApproveDeleteAbsence(Guid.Parse(e.CommandArgument.ToString()), true);
        LoadGrid();
    }

    protected void ButtonRecusar_Command(object sender, CommandEventArgs e)
    {
        // Same path as approval, with false so the absence is deleted.
        ApproveDeleteAbsence(Guid.Parse(e.CommandArgument.ToString()), false);
        LoadGrid();
    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        LoadGrid();
    }

    /// <summary>
    /// Takes the ids from the grid's selected rows, which come from the grid bound in Page_Load.
    /// Delete processes every selected id; approve skips those rows for which the row rule hides
    /// the approve button. An id missing from the session list is still passed on, and
    /// ApproveDeleteAbsence ignores it.
    /// </summary>
    private void ApprovedDeleteSelected(bool approve)
    {
        // OfType<Guid> drops any selected value that is not a Guid.
        var listIdsAbsences = ASPxGridView1.GetSelectedFieldValues("IdAbsences").OfType<Guid>().ToList();
        if (listIdsAbsences.Count == 0)
        {
            ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            return;
        }

        foreach (var idAbsences in listIdsAbsences)
        {
            // Approving follows the row rules of the grid: not for a data-only role, nor for the
            // user's own absences without automatic approval.
            var absence = ApproveAbsencesAdminList.FirstOrDefault(x => x.IdAbsences == idAbsences);
            if (approve && absence != null && (EmployeeDetails.Role.OnlyIsDataBool || (!EmployeeDetails.User.AutomaticApproval && EmployeeDetails.Employee.IdEmployees == absence.IdEmployee)))
                continue;
            ApproveDeleteAbsence(idAbsences, approve);
        }

        LoadGrid();
    }

    protected void ASPxButtonApproveSelected_Click(object sender, EventArgs e)
    {
        ApprovedDeleteSelected(true);
    }

    protected void ASPxButtonDeleteSelected_Click(object sender, EventArgs e)
    {
        ApprovedDeleteSelected(false);
    }
}

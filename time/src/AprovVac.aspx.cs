/*
 * Lists one vacation-summary row per selected employee for a chosen year and lets the user approve
 * or reject all of that employee's vacations for the year in one action. LoadGrid builds the rows
 * from the per-year vacation resume and the individual vacation records, stores them in the
 * session and binds them. Postbacks and callbacks rebind from that session list instead of
 * querying again. Each approve, reject or recalc action changes the data and then calls LoadGrid,
 * so the grid always reflects the new state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.domain;
using track.domain.Entities;
using track.application.Dtos.Aggregates;
using track.application.ViewModels;
using track.domain.Helpers;
using Resources = track.resources.Resources;
using track.application.Models;

public partial class WorkFlow_AprovVac : BasePageExtended
{
    /// <summary>
    /// Session-backed grid source; it survives postbacks, so BindGridView can rebind without a new
    /// query.
    /// </summary>
    public List<VacationApprovalSummaryViewModel> VacationApprovalSummaryList
    {
        get { return GetSessionValue<List<VacationApprovalSummaryViewModel>>("VacationApprovalSummaryList"); }
        set { SetSessionValue("VacationApprovalSummaryList", value); }
    }

    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalVacationsApproveGroup))
            return;

        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ApproveVacation");
            InitData();

            // A stored employee and year selection, when present and not "0", overrides the
            // current-year default set by InitData. It is then reset to "0" and 0 so it is applied
            // only once.
            if (!string.IsNullOrEmpty(idEmpVacSel) && idEmpVacSel != "0")
            {
                ASPxComboBoxYear.Value = yearVacSel;
                idEmpVacSel = "0";
                yearVacSel = 0;
            }
        }
        else
        {
            // On postbacks and callbacks the grid is rebound from the session list, so row events
            // and commands find the rows built by the last LoadGrid.
            BindGridView();
        }
    }

    #region Load

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.AbsencesVacations, Resources.Localization.Resx.ApproveVacation);
        SetActiveMenuItems("ParentAbsencesVacations", "ApproveVacation");
        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = Resources.Localization.Resx.ApproveVacation;
        ASPxLabelDepartamento.Text = Resources.Localization.Resx.Employees + ":";
        ASPxLabelYear.Text = Resources.Localization.Resx.Year + ":";
        ASPxButtonConsult.Text = Resources.Localization.Resx.Consult;
    }

    private void InitData()
    {
        // The year list covers 2010 to 2050 and defaults to the current year.
        ASPxComboBoxYear.DataSource = track.domain.Entities.YearDto.GetData(2010, 2050);
        ASPxComboBoxYear.DataBind();
        ASPxComboBoxYear.Value = DateTime.Now.Year;

        // Users whose role has OnlyIsDataBool set get no employee/department selector; the tree
        // then supplies their own selection.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Visible = false;
            ASPxLabelDepartamento.Visible = false;
            SelectionTree.DdNodes.Visible = false;
        }
        else
        {
            SelectionTree.TreeDeps.Visible = true;
            ASPxLabelDepartamento.Visible = true;
            SelectionTree.DdNodes.Visible = true;
        }
    }

    private void LoadGrid()
    {
        List<Guid> employeeList = SelectionTree.GetSelectedEmployeesByRole();

        // Returning here leaves the session list and grid as they were from the previous load.
        if (employeeList == null || employeeList.Count == 0)
        {
            ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            return;
        }

        // Falls back to the current year when the combo value cannot be converted to an int.
        int year = track.domain.Helpers.Conversions.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year);

        List<VacationApprovalSummaryViewModel> resultList = new List<VacationApprovalSummaryViewModel>();

        // Two bulk reads cover all selected employees: the year's resume rows, and every vacation
        // between 1 January and 31 December 23:59:59. Each employee's share is then picked out in
        // memory inside the loop.
        List<VacationResumeDto> vacationList = CrudService
            .GetByFilters<VacationResumeDto>(
                track.application.Models.CrudFilter.In("IdEmployee", employeeList),
                track.application.Models.CrudFilter.Equal("Year", year))
            .ToList();

        DateTime dt1 = new DateTime(year, 1, 1);
        DateTime dt2 = new DateTime(year, 12, 31, 23, 59, 59);
        List<VacationDto> allVacations = TimeTrackLogic.Logic.VacationRepository.GetVacationListDto(employeeList, dt1, dt2, 0);

        foreach (Guid idEmployee in employeeList)
        {
            // The logged-in user's own row is skipped unless their user has AutomaticApproval, so
            // they cannot act on their own vacations otherwise.
            if (TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees == idEmployee && !TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval)
                continue;

            VacationResumeDto resume = vacationList.FirstOrDefault(x => x.IdEmployee == idEmployee);

            // Employees with no resume for the year get no row at all, even if they have vacation
            // records.
            if (resume == null)
                continue;

            // Carried-over days count only when approved. Example: Total 22, Older 3,
            // OlderApproved true gives 25; with OlderApproved false it gives 22.
            float totalVacationDays = resume.Total + (resume.OlderApproved ? resume.Older : 0);

            var employeeVacations = allVacations.Where(x => x.IdEmployees == idEmployee);
            // A vacation counts as approved only when both Approved and ApprovedBySuperior are
            // true; every other vacation is pending. Example: three 1-day vacations, two with both
            // flags and one with only Approved, give approved 2, pending 1 and IsFullyApproved
            // false. An employee with no vacations has pending 0, so they show as fully approved.
            float approvedVacationDays = employeeVacations.Where(v => v.Approved && v.ApprovedBySuperior).Sum(v => v.NumberDays);
            float pendingVacationDays = employeeVacations.Where(v => !(v.Approved && v.ApprovedBySuperior)).Sum(v => v.NumberDays);
            bool isFullyApproved = (pendingVacationDays == 0);

            resultList.Add(new VacationApprovalSummaryViewModel
            {
                IdEmployee = idEmployee,
                TotalVacationDays = totalVacationDays,
                ApprovedVacationDays = approvedVacationDays,
                PendingVacationDays = pendingVacationDays,
                IsFullyApproved = isFullyApproved
            });
        }

        // The list is stored first; the display-info merge then runs on the list read back through
        // the session property before binding.
        VacationApprovalSummaryList = resultList;

        // Aplicar display info às ViewModels
        EmployeeInfoMerger.MergeEmployeeDisplayInfo(
            VacationApprovalSummaryList,
            TimeTrackLogic.Logic.EmployeeDetails.EmployeeList);

        BindGridView();
        // The alert is raised after binding, so the grid is already shown empty.
        if (VacationApprovalSummaryList.Count == 0)
        {
            ShowAlertBox(Resources.Localization.Resx.NoDataForEmployeesSelected, "Info");
        }
    }

    private void BindGridView()
    {
        // The key field matches the view model's IdEmployee property.
        ASPxGridView1.KeyFieldName = "IdEmployee";
        ASPxGridView1.DataSource = VacationApprovalSummaryList;
        ASPxGridView1.DataBind();
    }

    #endregion

    #region GridView Events

    protected void ASPxGridView1_HtmlRowCreated(object sender, DevExpress.Web.ASPxGridViewTableRowEventArgs e)
    {
        try
        {
            // Only data rows are handled, and only when the logic context is loaded. Any exception
            // below is caught, so rendering of the row continues.
            if (e.RowType != DevExpress.Web.GridViewRowType.Data || TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
                return;

            DevExpress.Web.ASPxGridView gridView = sender as DevExpress.Web.ASPxGridView;

            // Both buttons live in the template of the "val/app" column; if either is not found,
            // the row is left untouched.
            DevExpress.Web.ASPxButton lnkApprove = (DevExpress.Web.ASPxButton)gridView.FindRowCellTemplateControl(e.VisibleIndex, (DevExpress.Web.GridViewDataColumn)gridView.Columns["val/app"], "ASPxButtonApp");
            DevExpress.Web.ASPxButton lnkDisapprove = (DevExpress.Web.ASPxButton)gridView.FindRowCellTemplateControl(e.VisibleIndex, (DevExpress.Web.GridViewDataColumn)gridView.Columns["val/app"], "ASPxButtonNotApp");

            if (lnkApprove == null || lnkDisapprove == null)
                return;

            bool isFullyApproved = Conversions.GetBool(gridView.GetRowValues(e.VisibleIndex, "IsFullyApproved"), false);

            // Exactly one of the two buttons is shown: Approve while pending days remain,
            // Disapprove once the employee is fully approved.
            lnkApprove.Visible = !isFullyApproved;
            lnkDisapprove.Visible = isFullyApproved;
        }
        catch { }
    }

    /// <summary>
    /// Reloads the employee's vacations for the whole year and updates each one individually.
    /// Vacations whose process day is locked are skipped. Approved is always set to the given
    /// value, but ApprovedBySuperior is only written when approvedBySuperior is true, so a reject
    /// leaves that flag as it was. After each update the day is recalculated when
    /// AutomaticRecalcData is on, and tracking requests are updated with the current user's
    /// employee id.
    /// </summary>
    private void ApproveVacationsForEmployee(Guid idEmployee, int year, bool approved, bool approvedBySuperior)
    {
        DateTime dt1 = new DateTime(year, 1, 1);
        DateTime dt2 = new DateTime(year, 12, 31, 23, 59, 59);

        var vacationList = TimeTrackLogic.Logic.VacationRepository.GetVacationListDto(new List<Guid> { idEmployee }, dt1, dt2, 0);

        foreach (VacationDto vac in vacationList)
        {
            DateTime dateOfProcess = vac.DateOfProccess;
            if (Core.CheckIfDayIsLocked(null, idEmployee, dateOfProcess))
                continue;

            vac.Approved = approved;

            if (approvedBySuperior)
                vac.ApprovedBySuperior = approvedBySuperior;

            CrudService.Update(vac);

            if (ParametersDto.AutomaticRecalcData)
                Core.RecalcData(idEmployee, dateOfProcess, false);

            TimeTrackLogic.Logic.Core.CheckTrackingRequests(vac.IdVacations, "vacations", idEmployee, approved, !approved, EmployeeDetails.Employee.IdEmployees);
        }
    }

    protected void ButtonApprove_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        Guid idEmployee = Conversions.GetGuid(e.CommandArgument);
        int year = Conversions.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year);

        // Approving sets both flags to true, so the employee's vacations then count as approved in
        // LoadGrid.
        ApproveVacationsForEmployee(idEmployee, year, true, true);

        DateTime dtActual = DateTime.Now;
        // Two alerts are sent, both linking to the employee's vacation page for the selected year.
        TimeTrackLogic.Logic.Core.NeedToSendAlert(idEmployee, AppIdentifiers.idAlertsTypeApprovedRejectedInfo, dtActual, "", "", "", "", "", Guid.Empty, Resources.Localization.Resx.Approved, "AbsencesVacations/Vacations.aspx?idEmployee=" + idEmployee.ToString() + "&year=" + year.ToString(), "", TimeTrackLogic.PortalUrl, Resources.Localization.Resx.Vacations);
        TimeTrackLogic.Logic.Core.NeedToSendAlert(idEmployee, AppIdentifiers.idAlertsTypeApproveVacations, dtActual, "", "", "", "", "", Guid.Empty, Resources.Localization.Resx.Approved, "AbsencesVacations/Vacations.aspx?idEmployee=" + idEmployee.ToString() + "&year=" + year.ToString(), "", TimeTrackLogic.PortalUrl, Resources.Localization.Resx.Vacations);

        // Reloading recomputes the totals, which flips the row's Approve/Disapprove button.
        LoadGrid();
    }

    protected void ButtonReject_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        Guid idEmployee = Conversions.GetGuid(e.CommandArgument);
        int year = Conversions.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year);

        // Only Approved is cleared here; ApprovedBySuperior keeps its previous value.
        ApproveVacationsForEmployee(idEmployee, year, false, false);

        DateTime dtActual = DateTime.Now;
        TimeTrackLogic.Logic.Core.NeedToSendAlert(idEmployee, AppIdentifiers.idAlertsTypeApprovedRejectedInfo, dtActual, "", "", "", "", "", Guid.Empty, Resources.Localization.Resx.Disapproved, "AbsencesVacations/Vacations.aspx?idEmployee=" + idEmployee.ToString() + "&year=" + year.ToString(), "", TimeTrackLogic.PortalUrl, Resources.Localization.Resx.Vacations);
        TimeTrackLogic.Logic.Core.NeedToSendAlert(idEmployee, AppIdentifiers.idAlertsTypeApproveVacations, dtActual, "", "", "", "", "", Guid.Empty, Resources.Localization.Resx.Disapproved, "AbsencesVacations/Vacations.aspx?idEmployee=" + idEmployee.ToString() + "&year=" + year.ToString(), "", TimeTrackLogic.PortalUrl, Resources.Localization.Resx.Vacations);
        // Rejection also sends the unmark-vacations alert in addition to the two alerts sent on
        // approval.
        TimeTrackLogic.Logic.Core.NeedToSendAlert(idEmployee, AppIdentifiers.idAlertsTypeUnmarkVacations, dtActual, "", "", "", "", "", Guid.Empty, Resources.Localization.Resx.Disapproved, "AbsencesVacations/Vacations.aspx?idEmployee=" + idEmployee.ToString() + "&year=" + year.ToString(), "", TimeTrackLogic.PortalUrl, Resources.Localization.Resx.Vacations);

        LoadGrid();
    }

    protected void ButtonDetails_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        string idEmployee = e.CommandArgument.ToString();
        int year = Conversions.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year);

        // The selection is kept in shared state before the redirect, so the next page load can
        // read it, as Page_Load here does.
        idEmpVacSel = idEmployee;
        yearVacSel = year;
        this.Page.Response.Redirect("../AbsencesVacations/Vacations.aspx");
    }

    protected void ASPxComboBoxYear_SelectedIndexChanged(object sender, EventArgs e)
    {
        LoadGrid();
    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        // This checks only that tree nodes are selected; LoadGrid then checks that the selection
        // resolves to employees.
        if (SelectionTree.TreeDeps.GetSelectedNodes().Count == 0)
        {
            ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            return;
        }

        LoadGrid();
    }

    protected void ASPxButtonRecalc_Click(object sender, EventArgs e)
    {
        List<Guid> employeeList = SelectionTree.GetSelectedEmployeesByRole();

        if (employeeList == null || employeeList.Count == 0)
        {
            ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            return;
        }

        int year = Conversions.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year);

        // For each selected employee the resume is calculated and then refreshed for the year
        // before the grid is rebuilt from it.
        foreach (Guid idEmployee in employeeList)
        {
            TimeTrackLogic.Logic.Core.CalcVacationsResume(idEmployee, year);
            TimeTrackLogic.Logic.Core.RefreshVacationsResume(idEmployee, year, "-1");
        }

        LoadGrid();
    }

    #endregion
}

/*
 * Lets an administrator review the vacations of the employees picked in the selection tree and
 * approve or delete them, either per row or for all checked rows. LoadGrid reads the vacations
 * from the repository, wraps them in view models, adds employee display info and approver names,
 * stores the list in session and binds the grid. Postbacks and callbacks rebind from that session
 * list, and the row actions look vacations up in it. Each approval or deletion is blocked when the
 * vacation's day is locked. Otherwise it saves the change, may recalculate data, updates tracking
 * requests, raises alerts and reloads the grid.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.Constants;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.application.ViewModels;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.domain.Entities;

    public partial class ApproveVacationsAdmin : BasePageExtended
    {
        protected UpdatePanel UpdatePanel1;
        protected ASPxImage PageHeaderImage;
        protected ASPxLabel PageHeaderLabel;
        protected ASPxButton ASPxButton2;
        protected ASPxLabel ASPxLabelDepartamento;
        protected SelectionTree SelectionTree;
        protected ASPxGridView ASPxGridView1;
        protected GenericExport btnExport;
        protected ASPxButton ASPxButtonApproveSelected;
        protected ASPxButton ASPxButtonDeleteSelected;



        /// <summary>
        /// Stored in session under a fixed key so the list survives postbacks; it stays empty until
        /// LoadGrid first runs in the session.
        /// </summary>
        public List<VacationViewModel> ApproveVacationsAdminList
        {
            get { return GetSessionValue<List<VacationViewModel>>("ApproveVacationsAdminList"); ; }
            set { SetSessionValue("ApproveVacationsAdminList", value); }
        }


        private void Page_Load(object sender, EventArgs e)
        {
            // Without access to this function the whole load stops, so the grid is not rebound
            // either.
            if (!ValidateUserAccess(track.domain.AppIdentifiers.idFunctionstimetrackPortalApproveVacationsAdmin))
                return;
            LoadLanguageResources();
            // On the first request the page only audits the visit; the grid stays empty until
            // Consult is clicked.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("ApproveVacationsAdministrator", "");
            }
            else
            {
                // Postbacks and callbacks rebind from the session list so that selection and row
                // commands find the rows that were rendered before.
                BindGridView();
            }
        }


        private void LoadLanguageResources()
        {
            UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.AbsencesVacations,
                track.resources.Resources.Localization.Resx.ApproveVacationsAdministrator);
            SetActiveMenuItems("ParentAbsencesVacations", "ApproveVacationsAdministrator");
            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = track.resources.Resources.Localization.Resx.ApproveVacationsAdministrator;
            ASPxLabelDepartamento.Text = track.resources.Resources.Localization.Resx.Employees + ":";
            ASPxButton2.Text = track.resources.Resources.Localization.Resx.Consult;
            ASPxButtonApproveSelected.Text = track.resources.Resources.Localization.Resx.ApproveSelected;
            ASPxButtonDeleteSelected.Text = track.resources.Resources.Localization.Resx.DeleteSelected;
            
          }

        

        private void LoadGrid()
        {
            List<Guid> idEmployees = SelectionTree.GetSelectedEmployeesByRole();
            if (idEmployees.Count == 0)
            {
                ShowAlertBox(track.resources.Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }


            // This replaces the session list with a fresh repository read for the selected
            // employees, then merges in their display info from the current user's employee list.
            ApproveVacationsAdminList = ViewModelFactory.CreateMany(TimeTrackLogic.Logic.VacationRepository.GetVacationListDto(idEmployees, null, null, 2));

            
            EmployeeInfoMerger.MergeEmployeeDisplayInfo(ApproveVacationsAdminList, TimeTrackLogic.Logic.EmployeeDetails.EmployeeList);
            
            
            // Approver names come from one batched lookup over the distinct vacation ids. A row
            // with no entry in the returned dictionary keeps whatever WhoApproved value the view
            // model already had.
            List<Guid> idVacationsList = ApproveVacationsAdminList.Select(x => x.IdVacations).Distinct().ToList();
            Dictionary<Guid, ApprovalInfoDto> approvalsDict = Core.GetApprovalsInfoByIdGeneralList(idVacationsList);
            foreach (var item in ApproveVacationsAdminList)
            {
                if (approvalsDict.TryGetValue(item.IdVacations, out var info))
                {
                    item.WhoApproved = info.ApprovedByNames;
                }
            }


            BindGridView();
        }

        private void BindGridView()
        {
            ASPxGridView1.DataSource = ApproveVacationsAdminList;
            ASPxGridView1.DataBind();

            // Because this check sits in BindGridView, the no-data alert also fires on every
            // postback or callback rebind while the session list is empty.
            if (ApproveVacationsAdminList != null && ApproveVacationsAdminList.Count == 0)
                ShowAlertBox(track.resources.Resources.Localization.Resx.NoDataForEmployeesSelected, "Info");
        }


        /// <summary>
        /// For each data row, both the approve and refuse buttons are hidden for data-only roles,
        /// and also on the user's own row when the user lacks automatic approval. Exceptions are
        /// logged rather than thrown, so the other rows still render.
        /// </summary>
        protected void ASPxGridView1_HtmlRowPrepared(object sender, ASPxGridViewTableRowEventArgs e)
        {
            try
            {

                if (e.RowType == GridViewRowType.Data)
                {
                    if (TimeTrackLogic == null)
                        return;
                    if (TimeTrackLogic.Logic == null)
                        return;
                    if (TimeTrackLogic.Logic.EmployeeDetails == null)
                        return;
                    ASPxButton ASPxButtonApprove = (ASPxButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, ASPxGridView1.Columns["AlterarEstado"] as GridViewDataColumn, "ASPxButtonApprove");
                    ASPxButton ASPxButtonRefuse = (ASPxButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, ASPxGridView1.Columns["AlterarEstado"] as GridViewDataColumn, "ASPxButtonRefuse");
                    // Both template buttons must exist; if either one is missing, the row keeps
                    // its buttons as they are.
                    if (ASPxButtonApprove == null || ASPxButtonRefuse == null)
                        return;

                    if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                    {
                        ASPxButtonApprove.Visible = false;
                        ASPxButtonRefuse.Visible = false;
                        return;
                    }

                    Guid idEmployee = Conversions.GetGuid(e.GetValue("IdEmployee"));

                    if (!TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval && TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees == idEmployee)
                    {
                        ASPxButtonApprove.Visible = false;
                        ASPxButtonRefuse.Visible = false;
                        return;
                    }

                }
            }
            catch (Exception ex)
            {
                TimeTrackLogic.Logic.LogExceptions("", ex, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }

        }

        /// <summary>
        /// Works on the session copy, so an id that is not in the list does nothing. The approve
        /// flag selects between saving an approval and deleting the vacation, and both paths share
        /// the lock check, the recalculation, the tracking update, the alerts and the reload.
        /// </summary>
        private void ApproveDeleteVacation(Guid idVacation, bool approve)
        {
            VacationViewModel vacation = ApproveVacationsAdminList.FirstOrDefault(x => x.IdVacations == idVacation);
            if (vacation != null)
            {
                var date = vacation.DateOfProccess;
                // A locked day on the vacation's processing date stops the action with a warning,
                // before anything is saved or deleted.
                bool dayIsLocked = Core.CheckIfDayIsLocked(null, vacation.IdEmployee, date);
                if (dayIsLocked)
                {
                    ShowAlertBox(track.resources.Resources.Localization.Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning");
                    return;
                }

                // Approval sets both approval flags through the view model and then saves
                // vacation.Vacation; refusal instead deletes the vacation through the repository.
                if (approve)
                {
                    vacation.Approved = true;
                    vacation.ApprovedBySuperior = true;
                    CrudService.Update(vacation.Vacation);
                }
                else
                {
                    TimeTrackLogic.Logic.VacationRepository.DeleteVacation(vacation.IdEmployee, vacation.IdVacations);
                }


                // Recalculation for this employee and date runs only when the AutomaticRecalcData
                // parameter is on.
                if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
                    Core.RecalcData(vacation.IdEmployee, date);

                // The two flags passed are approve and its negation, so exactly one of them is
                // true; the current user's employee id is passed as well.
                TimeTrackLogic.Logic.Core.CheckTrackingRequests(vacation.IdVacations, "vacations", vacation.IdEmployee, approve, !approve, EmployeeDetails.Employee.IdEmployees);

                // Both alerts link back to the employee's vacations page for the year of
                // DateOfProccess and carry a localized Approved or Disapproved text that matches
                // the action.
                TimeTrackLogic.Logic.Core.NeedToSendAlert(vacation.IdEmployee, track.domain.AppIdentifiers.idAlertsTypeApprovedRejectedInfo, date, "", "", "", "", "", vacation.IdVacations, approve ? track.resources.Resources.Localization.Resx.Approved : track.resources.Resources.Localization.Resx.Disapproved, "AbsencesVacations/Vacations.aspx?idEmployee=" + vacation.IdEmployee + "&year=" + date.Year.ToString(), "", TimeTrackLogic.PortalUrl, track.resources.Resources.Localization.Resx.Vacations, "");
                TimeTrackLogic.Logic.Core.NeedToSendAlert(vacation.IdEmployee, track.domain.AppIdentifiers.idAlertsTypeApproveVacations, date, "", "", "", "", "", vacation.IdVacations, approve ? track.resources.Resources.Localization.Resx.Approved : track.resources.Resources.Localization.Resx.Disapproved, "AbsencesVacations/Vacations.aspx?idEmployee=" + vacation.IdEmployee + "&year=" + date.Year.ToString(), "", TimeTrackLogic.PortalUrl, track.resources.Resources.Localization.Resx.Vacations, "");
                // A refusal raises a third alert, of the unmark-vacations type.
                if(!approve)
                    TimeTrackLogic.Logic.Core.NeedToSendAlert(vacation.IdEmployee, track.domain.AppIdentifiers.idAlertsTypeUnmarkVacations, date, "", "", "", "", "", vacation.IdVacations, track.resources.Resources.Localization.Resx.Disapproved, "AbsencesVacations/Vacations.aspx?idEmployee=" + vacation.IdEmployee + "&year=" + date.Year.ToString(), "", TimeTrackLogic.PortalUrl, track.resources.Resources.Localization.Resx.Vacations, "");

                // Reloading re-reads the repository, so an approved row shows its new state and a
                // deleted row disappears.
                LoadGrid();

            }
        }


        protected void ButtonAprovar_Command(object sender, CommandEventArgs e)
        {
            // The command argument must parse as a Guid; Guid.Parse throws otherwise.
            ApproveDeleteVacation(Guid.Parse(e.CommandArgument.ToString()), true);
        }

        protected void ButtonRecusar_Command(object sender, CommandEventArgs e)
        {
            ApproveDeleteVacation(Guid.Parse(e.CommandArgument.ToString()), false);
        }



        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
            LoadGrid();
        }

        

        /// <summary>
        /// Applies approve or delete to every checked row. Data-only users get no action at all,
        /// and rows belonging to the user's own employee are skipped unless the user has automatic
        /// approval. Each ApproveDeleteVacation call reloads the grid, and a final LoadGrid runs
        /// after the loop.
        /// </summary>
        private void ApprovedDeleteSelected(bool approve)
        {
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                return;

            // OfType keeps only the Guid values among the checked rows' ids.
            List<Guid> listIds = ASPxGridView1.GetSelectedFieldValues("IdVacations").OfType<Guid>().ToList();
            if (listIds.Count == 0)
            {
                ShowAlertBox(track.resources.Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            foreach (Guid id in listIds)
            {
                // The lookup uses the current session list, which the reload in an earlier
                // iteration may have replaced.
                VacationViewModel vacation = ApproveVacationsAdminList.FirstOrDefault(x => x.IdVacations == id);
                if (vacation != null)
                {
                    if (TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval || !(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees == vacation.IdEmployee))
                    {
                        ApproveDeleteVacation(id, approve);
                    }
                }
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

/*
 * Lists, for the employees picked in the selection tree and the chosen year, the vacation
 * summaries that still have older days awaiting approval, and lets the user approve them one at a
 * time or in bulk. A Consult click runs LoadGrid, which queries the summaries, keeps only those
 * still pending, wraps them in view models, stores them in session and binds the grid. Every later
 * postback or callback rebinds the grid from that session list. Approvals look their rows up in
 * that list rather than in the database, and each approval ends by running LoadGrid again, so
 * approved rows drop out of the grid.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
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
using track.application.Models;

    public partial class ApproveOlderVacations : BasePageExtended
    {
        protected UpdatePanel UpdatePanel1;
        protected ASPxImage PageHeaderImage;
        protected ASPxLabel PageHeaderLabel;
        protected ASPxButton ASPxButton2;
        protected ASPxLabel ASPxLabelDepartamento;
        protected SelectionTree SelectionTree;
        protected ASPxLabel ASPxLabelYear;
        protected ASPxComboBox ASPxComboBoxYear;
        protected ASPxGridView ASPxGridView1;
        protected GenericExport btnExport;
        protected ASPxButton ASPxButtonApproveSelected;



        /// <summary>
        /// Stored in session under a fixed key so the list survives postbacks; it stays empty until
        /// LoadGrid first runs in the session.
        /// </summary>
        public List<VacationResumeViewModel> ApproveOlderVacationsList
        {
            get { return GetSessionValue<List<VacationResumeViewModel>>("ApproveOlderVacationsList"); ; }
            set { SetSessionValue("ApproveOlderVacationsList", value); }
        }


        private void Page_Load(object sender, EventArgs e)
        {
            // Without access to this function the whole load stops, so the grid is not rebound
            // either.
            if (!ValidateUserAccess(track.domain.AppIdentifiers.idFunctionstimetrackPortalApproveOlderVacations))
                return;
            LoadLanguageResources();
            // On the first request the page only audits the visit and fills the year combo; the
            // grid stays empty until Consult is clicked.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("ApproveOlderVacations", "");
                ASPxComboBoxYear.DataSource = YearDto.GetData(2010, 2050);
                ASPxComboBoxYear.DataBind();
                ASPxComboBoxYear.Value = DateTime.Now.Year;
            }
            else
            {
                // Postbacks and callbacks rebind from the session list so that paging, selection
                // and row commands find the rows that were rendered before.
                BindGridView();
            }
        }


        private void LoadLanguageResources()
        {
            UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.AbsencesVacations,
                track.resources.Resources.Localization.Resx.ApproveOlderVacations);
            SetActiveMenuItems("ParentAbsencesVacations", "ApproveOlderVacations");
            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = track.resources.Resources.Localization.Resx.ApproveOlderVacations;
            ASPxLabelDepartamento.Text = track.resources.Resources.Localization.Resx.Employees + ":";
            ASPxButton2.Text = track.resources.Resources.Localization.Resx.Consult;
            ASPxButtonApproveSelected.Text = track.resources.Resources.Localization.Resx.ApproveSelected;
            
            ASPxLabelYear.Text = track.resources.Resources.Localization.Resx.Year + ":";
        }



        private void LoadGrid()
        {
            List<Guid> idEmployees = SelectionTree.GetSelectedEmployeesByRole();
            if (idEmployees.Count == 0)
            {
                ShowAlertBox(track.resources.Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            // The current year is passed as the default, used when the combo value cannot be read
            // as an int.
            int year = Conversions.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year);

            // The employee and year filters run in the query, while the Older > 0 and
            // !OlderApproved test runs in memory afterwards. For example, a summary with Older 3
            // and OlderApproved false stays, while one with Older 0, or one already approved, is
            // dropped.
            var vacationlist = CrudService.GetByFilters<track.domain.Entities.VacationResumeDto>(
                track.application.Models.CrudFilter.In("IdEmployee", idEmployees),
                track.application.Models.CrudFilter.Equal("Year", year)
            ).Where(x => x.Older > 0 && !x.OlderApproved).ToList();
            
          // This replaces the session list, then fills in the employee display fields from the
          // current user's employee list before binding.
          ApproveOlderVacationsList = ViewModelFactory.CreateMany(vacationlist);
          EmployeeInfoMerger.MergeEmployeeDisplayInfo(ApproveOlderVacationsList, TimeTrackLogic.Logic.EmployeeDetails.EmployeeList);

            BindGridView();

            // An empty result still binds the empty grid first and then tells the user that
            // nothing matched.
            if (ApproveOlderVacationsList != null && ApproveOlderVacationsList.Count == 0)
                ShowAlertBox(track.resources.Resources.Localization.Resx.NoDataForEmployeesSelected, "Info");
        }

        private void BindGridView()
        {
            ASPxGridView1.DataSource = ApproveOlderVacationsList;
            ASPxGridView1.DataBind();

        }


        /// <summary>
        /// For each data row, the approve button is hidden for data-only roles, and also on the
        /// user's own row when the user lacks automatic approval. A missing logic context or a
        /// missing button leaves the row as it is, and exceptions are logged rather than thrown, so
        /// the other rows still render.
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
                    if (ASPxButtonApprove == null)
                        return;

                    if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                    {
                        ASPxButtonApprove.Visible = false;
                        return;
                    }

                    Guid idEmployee = Conversions.GetGuid(e.GetValue("IdEmployee"));

                    if (!TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval && TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees == idEmployee)
                    {
                        ASPxButtonApprove.Visible = false;
                        return;
                    }

                }
            }
            catch (Exception ex)
            {
                TimeTrackLogic.Logic.LogExceptions("", ex, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }

        }


        protected void ButtonAprovar_Command(object sender, CommandEventArgs e)
        {

            try
            {
                // The command argument carries the summary id. Errors are only logged and are not
                // shown to the user.
                Guid idVacationsResume = Conversions.GetGuid(e.CommandArgument);
                ApproveOlderVacation(idVacationsResume);
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error aprove absence", ex);
            }          
        }



        /// <summary>
        /// A summary is approved only if it is in the session list and passes the same role and
        /// self-approval checks that the row buttons use; otherwise the method returns silently.
        /// The flag is set on the cached entity, the entity is saved, and LoadGrid reloads; because
        /// the filter excludes approved rows, the summary leaves the grid.
        /// </summary>
        private void ApproveOlderVacation(Guid idVacationsResume)
        {
            var resume = ApproveOlderVacationsList?.FirstOrDefault(x => x.IdVacationsResume == idVacationsResume);
            if (resume == null) return;

            var details = TimeTrackLogic.Logic.EmployeeDetails;
            if (details.Role.OnlyIsDataBool) return;
            if (!details.User.AutomaticApproval && details.Employee.IdEmployees == Conversions.GetGuid(resume.VacationResume.IdEmployee)) return;
            
            resume.VacationResume.OlderApproved = true;
            CrudService.Update(resume.VacationResume);
            
            LoadGrid();
        }





        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
            LoadGrid();
        }

        protected void ASPxButtonApproveSelected_Click(object sender, EventArgs e)
        {
            try
            {
                // Reads the ids of the checked rows; OfType drops any value that is not a Guid.
                List<Guid> listIds = ASPxGridView1.GetSelectedFieldValues("IdVacationsResume")
                    .OfType<Guid>()
                    .ToList();

                if (listIds.Count == 0)
                {
                    ShowAlertBox(track.resources.Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                    return;
                }

                // Each call reloads the grid and replaces the session list. Later ids are still
                // found there while the selection is unchanged, because summaries that are not yet
                // approved stay in the reloaded list.
                foreach (Guid id in listIds)
                {
                    ApproveOlderVacation(id);
                }

                // This success alert is shown after the loop even when the checks skipped some of
                // the ids.
                ShowAlertBox(track.resources.Resources.Localization.Resx.SuccessfullyApproved, "Success");
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("", ex);
            }
        }
    }

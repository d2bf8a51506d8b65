/*
 * Lists the daily work records of the selected employees, with their clock movements over a chosen
 * date range, and lets the user set or clear each record's validated-for-export flag, either one
 * row at a time or for the selected grid rows. loadGrid reads the date editors and the employee
 * selection, matches aggregate work records with a movements table, and builds a DataTable that it
 * stores in session and binds to the grid. Page_Load takes that table back from session on
 * postbacks and callbacks so the grid keeps its rows between requests. Every action that sets or
 * clears the flag saves through CrudService and then calls loadGrid, so the grid and the session
 * copy show the saved state.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI.WebControls;
using track.domain.Entities;
using track.domain;
using track.application.Dtos.Aggregates;
using track.domain.Constants;

namespace time.track.Portal
{
    public partial class TaskManagementMovementsValidation : BasePageExtended
    {
        /// <summary>
        /// Localized prompt text, filled by loadLanguageResources on every request that passes the
        /// access check.
        /// </summary>
        public string refuse;

        public string delete;

        public string yes;

        public string no;

        /// <summary>
        /// Runs the access check, sets the texts, fills the date editors on the first visit and
        /// rebinds the grid from the stored table.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            // Without the required function access the method returns at once, before any text is
            // set or any grid is bound.
            if (!ValidateUserAccess((Guid?)global::track.domain.AppIdentifiers.idFunctionstimetrackPortalTaskManagementValidatedForExport))
            {
                return;
            }

            loadLanguageResources();

            if (!IsCallback && !IsPostBack) //First Time
            {
                // The date range comes from filters kept on EmployeeDetails, which loadGrid writes
                // back on each query, so the last range used is shown again.
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

                // Users with the OnlyIsDataBool role get no employee chooser and no bulk buttons;
                // loadGrid then queries movements for their own employee id only.
                if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                {
                    SelectionTree.DdNodes.Visible = false;
                    ASPxLabelDepartamento.Visible = false;
                    ASPxButtonApproveSelected.Visible = false;
                    ASPxButtonDeleteSelected.Visible = false;
                }
            }

            // On postbacks and callbacks the table built by the last loadGrid is taken from the
            // session, so the grid can be rebound for paging, sorting and selection.
            if (IsPostBack || IsCallback)
            {
                dtTaskManagementMovementsValidation = Session["dtTaskManagementMovementsValidation"] as DataTable;
            }
            // Still null on a first visit, or when the session holds no table yet, so the grid is
            // only bound once a query has run.
            if (dtTaskManagementMovementsValidation != null)
            {
                ASPxGridView1.KeyFieldName = "idWorkResume";
                ASPxGridView1.DataSource = dtTaskManagementMovementsValidation;
                ASPxGridView1.DataBind();
            }
        }

        /// <summary>
        /// Runs on every request, postbacks included, so labels and prompt strings are set again
        /// each time.
        /// </summary>
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(global::track.resources.Resources.Localization.Resx.TaskManagement, "Validar movimentos para exportação");
            SetActiveMenuItems("ParentTaskManagement", "ValidatedForExport");

            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = "Validar movimentos para exportação";
            ASPxLabelDepartamento.Text = global::track.resources.Resources.Localization.Resx.Employees + ":";
            ASPxButton2.Text = global::track.resources.Resources.Localization.Resx.Consult;
            ASPxLabel3.Text = global::track.resources.Resources.Localization.Resx.StartDate + ":";
            ASPxLabel2.Text = global::track.resources.Resources.Localization.Resx.EndDate + ":";
        
            delete = global::track.resources.Resources.Localization.Resx.DeleteQuestion;
            refuse = global::track.resources.Resources.Localization.Resx.YouWillFailTheRequestForMissingIntendsToContinue;
            yes = global::track.resources.Resources.Localization.Resx.Confirm;
            no = global::track.resources.Resources.Localization.Resx.Cancel;
        }

        /// <summary>
        /// Shows exactly one of the two template buttons in each data row, chosen by that row's
        /// validatedForExport value.
        /// </summary>
        protected void ASPxGridView1_HtmlRowPrepared(object sender, ASPxGridViewTableRowEventArgs e)
        {
            ImageButton imgBtnAprovar = (ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, (GridViewDataColumn)ASPxGridView1.Columns["Validate"], "ButtonAprovar");
            ImageButton imgBtnRecusar = (ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, (GridViewDataColumn)ASPxGridView1.Columns["Validate"], "ButtonRecusar");

            if (e.RowType != GridViewRowType.Data || TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null) return;

            // A true flag shows only the refuse button and a false flag only the approve button,
            // so each row offers the opposite of its current state.
            if (!string.IsNullOrEmpty(e.GetValue("validatedForExport").ToString()) && Convert.ToBoolean(e.GetValue("validatedForExport")))
            {
                imgBtnAprovar.Visible = false;
                imgBtnRecusar.Visible = true;
            }
            else
            {
                imgBtnAprovar.Visible = true;
                imgBtnRecusar.Visible = false;
            }
        }

        /// <summary>
        /// The command argument is parsed as the work record Guid; the record's flag is set to true
        /// and saved, then the grid is rebuilt from fresh data.
        /// </summary>
        protected void ButtonAprovar_Command(object sender, CommandEventArgs e)
        {
            WorkResumeDto findWorkResume = TimeTrackLogic.Logic.CrudService.Get<WorkResumeDto>(Guid.Parse(e.CommandArgument.ToString()));

            if (findWorkResume != null)
            {
                findWorkResume.ValidatedForExport = true;
                TimeTrackLogic.Logic.CrudService.Update<WorkResumeDto>(findWorkResume);
            }

            loadGrid();
        }

        /// <summary>
        /// Same steps as the approve command, but the flag is set to false.
        /// </summary>
        protected void ButtonRecusar_Command(object sender, CommandEventArgs e)
        {
            WorkResumeDto findWorkResume = TimeTrackLogic.Logic.CrudService.Get<WorkResumeDto>(Guid.Parse(e.CommandArgument.ToString()));

            if (findWorkResume != null)
            {
                findWorkResume.ValidatedForExport = false;
                TimeTrackLogic.Logic.CrudService.Update<WorkResumeDto>(findWorkResume);
            }

            loadGrid();
        }

        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
            loadGrid();
        }

        /// <summary>
        /// Holds the table shown in the grid; it is rebuilt by loadGrid or restored from session in
        /// Page_Load.
        /// </summary>
        DataTable dtTaskManagementMovementsValidation = null;
        private void loadGrid()
        {
            // Saving the editor dates here lets Page_Load restore them on a later first visit.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            // A new table on each call; the column order must match the value order passed to
            // Rows.Add below, and only validatedForExport is typed as bool.
            dtTaskManagementMovementsValidation = new DataTable();

            dtTaskManagementMovementsValidation.Columns.Add("idWorkResume", typeof(string));
            dtTaskManagementMovementsValidation.Columns.Add("idEmployees", typeof(string));
            dtTaskManagementMovementsValidation.Columns.Add("number", typeof(string));
            dtTaskManagementMovementsValidation.Columns.Add("name", typeof(string));
            dtTaskManagementMovementsValidation.Columns.Add("department", typeof(string));
            dtTaskManagementMovementsValidation.Columns.Add("date", typeof(string));
            dtTaskManagementMovementsValidation.Columns.Add("mov1", typeof(string));
            dtTaskManagementMovementsValidation.Columns.Add("mov2", typeof(string));
            dtTaskManagementMovementsValidation.Columns.Add("mov3", typeof(string));
            dtTaskManagementMovementsValidation.Columns.Add("mov4", typeof(string));
            dtTaskManagementMovementsValidation.Columns.Add("mov5", typeof(string));
            dtTaskManagementMovementsValidation.Columns.Add("mov6", typeof(string));
            dtTaskManagementMovementsValidation.Columns.Add("mov7", typeof(string));
            dtTaskManagementMovementsValidation.Columns.Add("mov8", typeof(string));
            dtTaskManagementMovementsValidation.Columns.Add("mov9", typeof(string));
            dtTaskManagementMovementsValidation.Columns.Add("mov10", typeof(string));
            dtTaskManagementMovementsValidation.Columns.Add("tasks", typeof(string));
            dtTaskManagementMovementsValidation.Columns.Add("total", typeof(string));
            dtTaskManagementMovementsValidation.Columns.Add("validatedForExport", typeof(bool));

            List<Guid> empsList = SelectionTree.GetSelectedEmployeesByRole();
            // With no employee selected the method returns before the session copy and the grid
            // binding change, so the previously stored result stays in place.
            if (empsList.Count == 0)
            {
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            DateTime startDate = ASPxDateEdit1.Date.Date;
            DateTime endDate = AppConstants.GetEndDay(ASPxDateEdit2.Date);

            List<WorkResumeAggregateDto> wraList = TimeTrackLogic.Logic.WorkResumeRepository.GetWorkResumeAggregate(empsList, startDate, endDate);

            if (wraList != null && wraList.Count > 0)
            {
                string idEmployeesList = "";
                if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                {
                    idEmployeesList = "'" + TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString() + "'";
                }
                else
                {
                    idEmployeesList = SelectionTree.GetSelectedIdEmployeesList();
                }

                // The movements window ends one second before the next midnight, so an end date at
                // 00:00 becomes 23:59:59 of that same day.
                DataTable dtMovements = TimeTrackLogic.DbMethods.GetTaskManagementMovements(idEmployeesList, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));

                foreach (WorkResumeAggregateDto wra in wraList)
                {
                    DateTime workStartDate = wra.WorkResume.StartOfDay;
                    DateTime workEndDate = wra.WorkResume.EndOfDay;

                    // Picks this employee's movements that fall between the record's StartOfDay
                    // and EndOfDay, with both bounds written as quoted yyyy-MM-dd HH:mm:ss text
                    // inside the filter expression.
                    DataRow[] movSlots = dtMovements.Select(string.Format("idEmployees = '{0}' AND date >= '{1:yyyy-MM-dd HH:mm:ss}' AND date <= '{2:yyyy-MM-dd HH:mm:ss}'", wra.WorkResume.IdEmployee, workStartDate, workEndDate));

                    var movSlot = new string[10];
                    var workTasks = "";
                    var workHours = new TimeSpan(0, 0, 0);
                    var startMovement = new DateTime();

                    // Only the first ten matching movements fill the ten slot columns; any further
                    // ones are ignored for the slots, the tasks and the total.
                    for (int i = 0; i < movSlots.Length && i < 10; i++)
                    {
                        var endMovement = Convert.ToDateTime(movSlots[i]["date"]);
                        // A movement that is not approved gets a " (P)" suffix after its HH:mm
                        // time.
                        var notApproved = Convert.ToBoolean(movSlots[i]["approved"]) ? "" : " (P)";
                        movSlot[i] = endMovement.ToString("HH:mm") + notApproved;

                        // The check is a substring test on the joined text, so a task name already
                        // found inside that text is not added again; the names are joined with " |
                        // ".
                        if (!workTasks.Contains(movSlots[i]["task"].ToString()))
                        {
                            workTasks += String.IsNullOrEmpty(workTasks) ? movSlots[i]["task"].ToString() : " | " + movSlots[i]["task"].ToString();
                        }

                        // Movements pair up in row order: each even index opens a period and the
                        // next odd index closes it. For example, 08:00, 12:00, 13:00 and 17:30
                        // give 4:00 plus 4:30, shown as 08:30. A last unpaired movement adds
                        // nothing.
                        if (i % 2 == 1)
                        {
                            workHours = workHours.Add(endMovement - startMovement);
                        }
                        else
                        {
                            startMovement = endMovement;
                        }
                    }

                    // One grid row per work record; slots beyond the movements found stay null.
                    dtTaskManagementMovementsValidation.Rows.Add(
                        wra.WorkResume.IdWorkResume.ToString(),
                        wra.WorkResume.IdEmployee.ToString(),
                        wra.Employee.Number,
                        wra.Employee.Name,
                        wra.Department.Name,
                        wra.WorkResume.Date.ToString("yyyy-MM-dd"),
                        movSlot[0],
                        movSlot[1],
                        movSlot[2],
                        movSlot[3],
                        movSlot[4],
                        movSlot[5],
                        movSlot[6],
                        movSlot[7],
                        movSlot[8],
                        movSlot[9],
                        workTasks,
                        workHours.ToString("hh\\:mm"),
                        wra.WorkResume.ValidatedForExport
                        );
                }
            }

            // The session copy is what Page_Load rebinds on later postbacks and callbacks, so it
            // must be refreshed whenever the table is rebuilt.
            Session["dtTaskManagementMovementsValidation"] = dtTaskManagementMovementsValidation;

            //Finally we must load the grid with the data
            ASPxGridView1.DataSource = dtTaskManagementMovementsValidation;
            ASPxGridView1.KeyFieldName = "idWorkResume";
            ASPxGridView1.DataBind();
        }

        protected void ASPxButtonApproveSelected_Click(object sender, EventArgs e)
        {
            try
            {
                // The key values are strings because idWorkResume is a string column, which is why
                // the loop below can cast each value to string.
                List<Object> keyFieldValues = ASPxGridView1.GetSelectedFieldValues(new string[] { "idWorkResume" });
                if (keyFieldValues.Count == 0)
                {
                    ShowAlertBox(global::track.resources.Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                    return;
                }

                // Each selected record is fetched, has its flag set to true and is saved; records
                // that are not found are skipped.
                foreach (string workId in keyFieldValues)
                {
                    WorkResumeDto findWorkResume = TimeTrackLogic.Logic.CrudService.Get<WorkResumeDto>(Guid.Parse(workId));

                    if (findWorkResume != null)
                    {
                        findWorkResume.ValidatedForExport = true;
                        TimeTrackLogic.Logic.CrudService.Update<WorkResumeDto>(findWorkResume);
                    }
                }

                loadGrid();
            }
            catch (Exception ex)
            {
                // Any exception, including one from parsing a key, is logged and loadGrid is not
                // reached; records already saved before the failure keep their new flag.
                global::track.infrastructure.logging.AppLog.Log.Error("", ex);
            }
        }

        /// <summary>
        /// Despite its name, this does not remove records: it clears the validated-for-export flag
        /// on each selected record, then rebuilds the grid.
        /// </summary>
        protected void ASPxButtonDeleteSelected_Click(object sender, EventArgs e)
        {
            try
            {
                List<Object> keyFieldValues = ASPxGridView1.GetSelectedFieldValues(new string[] { "idWorkResume" });
                if (keyFieldValues.Count == 0)
                {
                    ShowAlertBox(global::track.resources.Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                    return;
                }

                foreach (string workId in keyFieldValues)
                {
                    WorkResumeDto findWorkResume = TimeTrackLogic.Logic.CrudService.Get<WorkResumeDto>(Guid.Parse(workId));

                    if (findWorkResume != null)
                    {
                        findWorkResume.ValidatedForExport = false;
                        TimeTrackLogic.Logic.CrudService.Update<WorkResumeDto>(findWorkResume);
                    }
                }

                loadGrid();
            }
            catch (Exception ex)
            {
                // As in the approve handler, a failure leaves the earlier updates saved and the
                // grid as it was.
                global::track.infrastructure.logging.AppLog.Log.Error("", ex);
            }
        }


    }
}

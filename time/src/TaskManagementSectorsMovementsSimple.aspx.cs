/*
 * Shows today's task movements for the sectors the user picks and lets the user start, pause,
 * leave or finish a task in a sector from buttons on each grid row. On first load the page fills a
 * multi-select sector list, selects every sector and calls refreshData; on later requests it binds
 * the grid again from the table that refreshData last stored. The row command handlers read a
 * ';'-separated command argument, record, update or delete movements through TimeTrackLogic, and
 * then call refreshData so the grid shows the change. ASPxGridView1_HtmlRowCreated uses each row's
 * "type" value to choose which buttons it shows and how it is coloured.
 */
using DevExpress.Web;
using System;
using System.Data;
using System.Web.UI.WebControls;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using track.domain.Constants;

public partial class TaskManagement_TaskManagementSectorsMovementsSimple : BasePageExtended
{
    protected System.Web.UI.UpdatePanel UpdatePanel1;

    protected DevExpress.Web.ASPxImage PageHeaderImage;

    protected DevExpress.Web.ASPxLabel PageHeaderLabel;

    protected DevExpress.Web.ASPxButton ASPxButtonConsult;

    protected DevExpress.Web.ASPxLabel ASPxLabelSectors;

    protected DevExpress.Web.ASPxDropDownEdit ASPxDropDownEdit1;

    protected DevExpress.Web.ASPxLabel ASPxLabelobservations;

    protected DevExpress.Web.ASPxMemo ASPxMemoobservations;

    protected DevExpress.Web.ASPxGridView ASPxGridView1;

    protected GenericExport btnExport;


    /// <summary>
    /// Default texts for this request; loadLanguageResources replaces them with localized values on
    /// every request, except delete, which keeps the same literal.
    /// </summary>
    protected string textMoviments = "Movimentos";
    public string delete = "Tem a certeza que pretende finalizar a tarefa neste setor?";
    public string yes = "Sim";
    public string no = "Não";

    protected void Page_Load(object sender, EventArgs e)
    {
        // If access is refused, the method stops here and nothing is loaded or bound.
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalTaskManagementSectorsMovementsSimple, TimeTrackLogic?.fLicence?.ModuleTaskManagement))
            return;

        loadLanguageResources();

        EditTask = true;

        // Only the first GET does the audit and the full load. A postback or callback binds the
        // grid again from the stored table, so the grid has its rows back before its events and
        // row templates run. If nothing was stored, the grid is left unbound.
        if (IsCallback == false && IsPostBack == false)
        {
            AddViewPageAudit("Dashboard movimentos de setores", "");

            // Clears any table kept from an earlier visit, so a postback can only bind data that
            // this visit loaded.
            dtTaskManagementSectorsMovementsSimple = null;

            LoadInitialData();
        }
        else
        {
            if(dtTaskManagementSectorsMovementsSimple != null)
            {
                ASPxGridView1.DataSource = dtTaskManagementSectorsMovementsSimple;
                ASPxGridView1.DataBind();
            }
        }
    }

    /// <summary>
    /// Runs on every request, before any data work, so the header, breadcrumb, menu state and grid
    /// texts are set on postbacks too.
    /// </summary>
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.TaskManagement, "Dashboard movimentos de setores");

        SetActiveMenuItems("ParentTaskManagement", "TaskManagementSectorsMovementsSimple");

        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = "Dashboard movimentos de setores";
        ASPxButtonConsult.Text = track.resources.Resources.Localization.Resx.Consult;

        textMoviments = track.resources.Resources.Localization.Resx.Movements;

        delete = "Tem a certeza que pretende finalizar a tarefa neste setor?";
        yes = track.resources.Resources.Localization.Resx.Confirm;
        no = track.resources.Resources.Localization.Resx.Cancel;
    }

    /// <summary>
    /// The sector list is a list box templated inside ASPxDropDownEdit1 and found by its id
    /// "listBox". It is filled, fully selected, and its names are written into the drop-down's text
    /// before the first query runs.
    /// </summary>
    private void LoadInitialData()
    {
        ASPxListBox listBoxSectors = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");

        GetSectors();

        listBoxSectors.Items.Clear();
        listBoxSectors.DataSource = _dtSectors;
        listBoxSectors.ValueField = "idSectors";
        listBoxSectors.TextField = "name";
        listBoxSectors.DataBind();
        // With every sector selected, the first refreshData has a non-empty selection and does not
        // show the "select a sector" warning.
        listBoxSectors.SelectAll();
        
        // Builds the text shown in the closed drop-down: names joined by ';' with no leading
        // separator. For example, rows "A" and "B" give "A;B". Rows whose id equals
        // AppConstants.EMPTY_ID are still selected in the list box but are left out of this text.
        string strBoardsCost = "";
        for (int i = 0; i < _dtSectors.Rows.Count; i++)
        {
            if (_dtSectors.Rows[i]["idSectors"].ToString() != AppConstants.EMPTY_ID)
            {
                strBoardsCost += strBoardsCost == "" ? (_dtSectors.Rows[i]["name"].ToString()) : (";" + _dtSectors.Rows[i]["name"].ToString());
            }
        }

        ASPxDropDownEdit1.Text = strBoardsCost;

        refreshData();
    }

    /// <summary>
    /// Fills _dtSectors: users with AllSectorsAvailable get every sector from GetSectors("", -1),
    /// and others get only the sectors linked to their user id.
    /// </summary>
    private void GetSectors()
    {
        if (TimeTrackLogic.Logic.EmployeeDetails.User.AllSectorsAvailable)
            _dtSectors = TimeTrackLogic.DbMethods.GetSectors("", -1);
        else
            _dtSectors = TimeTrackLogic.DbMethods.GetUsersSectors(TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString());
    }

    protected void ButtonConsult_Click(object sender, EventArgs e)
    {
        refreshData();
    }

    /// <summary>
    /// Loads movements for the selected sectors over today only, from 00:00:00 to 23:59:59. For
    /// example, a call at 14:30 covers midnight through 23:59:59 of that day. The result is stored
    /// in dtTaskManagementSectorsMovementsSimple and bound to the grid.
    /// </summary>
    public void refreshData()
    {
        try
        {
            // Clears the stored movement id each time the data is reloaded.
            idTaskManagementEmployeesOrMachinesMovements = "";

            DateTime start = DateTime.Now.Date;
            DateTime end = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
            string idsSectors = "";

            ASPxListBox listBox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");

            // With no sector selected, the user sees a warning and the grid keeps whatever it
            // showed before.
            if (listBox.SelectedItems.Count == 0)
            {
                ShowAlertBox(track.resources.Resources.Localization.Resx.PleaseSelectASector, "Warning", "");
                return;
            }

            // Builds a quoted, comma-separated id list for the query, for example "'x', 'y'", and
            // escapes each id with ToSqlLiteral.
            foreach (ListEditItem item in listBox.SelectedItems)
            {
                idsSectors += idsSectors == "" ? ToSqlLiteral(item.Value.ToString()) : ", " + ToSqlLiteral(item.Value.ToString());
            }

            dtTaskManagementSectorsMovementsSimple = TimeTrackLogic.DbMethods.GetSectorsTasksAndMovements(idsSectors, start, end, TimeTrackLogic.Logic.EmployeeDetails.User.ShowAllTasks, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());

            ASPxGridView1.DataSource = dtTaskManagementSectorsMovementsSimple;
            ASPxGridView1.DataBind();
        }
        catch (System.Exception ex)
        {
            AppLog.Log.Error("Error loadData TaskManagementSectorsMovementsSimple: " + ex.Message, ex);
        }
    }

    /// <summary>
    /// Sets, for each data row, which of the four buttons in the "Editar" column are visible and
    /// how the row is styled. Header, footer and group rows, rows with no session, and rows with a
    /// negative visible index are skipped.
    /// </summary>
    protected void ASPxGridView1_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType != DevExpress.Web.GridViewRowType.Data)
            return;

        if (!IsSessionReady())
            return;

        if (e.VisibleIndex < 0)
            return;

        ImageButton imgBtnEntryMovements = (ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, (GridViewDataColumn)ASPxGridView1.Columns["Editar"], "ImageButtonEntryMovement");
        ImageButton imgBtnExitMovements = (ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, (GridViewDataColumn)ASPxGridView1.Columns["Editar"], "ImageButtonExitMovement");
        ImageButton imgBtnBreakMovements = (ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, (GridViewDataColumn)ASPxGridView1.Columns["Editar"], "ImageButtonBreakMovement");
        ImageButton imgBtnEndTask = (ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, (GridViewDataColumn)ASPxGridView1.Columns["Editar"], "ImageButtonEndTask");

        // Only the entry button is checked for null. When it is found, the code assumes the other
        // three buttons exist in the same template.
        if (imgBtnEntryMovements == null)
            return;

        // Users without AllowCloseTasks never see the end-task button. The type branches below can
        // hide it as well, but none of them makes it visible again.
        if (EmployeeDetails.User != null && !EmployeeDetails.User.AllowCloseTasks)
        {
            imgBtnEndTask.Visible = false;
        }

        int type = Convert.ToInt32(e.GetValue("type"));
        // Type 0 hides entry and end-task, leaving exit and break. Type 1 hides exit, break and
        // end-task, leaving only entry. Any other type hides exit and break, leaving entry and, if
        // allowed, end-task.
        if (type == 0)
        {
            imgBtnEntryMovements.Visible = false;
            imgBtnEndTask.Visible = false;

            for (int i = 0; i < e.Row.Cells.Count; i++)
            {
                //A cor das fontes
                e.Row.Cells[i].Style.Add("color", System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.Black));

                //A cor de fundo das restantes células
                e.Row.Cells[i].Style.Add("background-color", "#fdf5a9");

                //Alinhamento das fontes das células
                e.Row.Cells[i].Style.Add("text-align", "center");
            }
        }
        else if(type == 1)
        {
            imgBtnExitMovements.Visible = false;
            imgBtnBreakMovements.Visible = false;
            imgBtnEndTask.Visible = false;


            for (int i = 0; i < e.Row.Cells.Count; i++)
            {
                e.Row.Cells[i].Style.Add("color", System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.Black)); //A cor das fontes

                e.Row.Cells[i].Style.Add("background-color", "#f3dcc7"); //A cor de fundo das restantes células


                e.Row.Cells[i].Style.Add("text-align", "center"); //Alinhamento das fontes das células
            }
        }
        else
        {
            imgBtnExitMovements.Visible = false;
            imgBtnBreakMovements.Visible = false;


            for (int i = 0; i < e.Row.Cells.Count; i++)
            {
                e.Row.Cells[i].Style.Add("color", System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.Black)); //A cor das fontes

                // In the default branch the background depends on totalMovs. A value above 0 gives
                // the same background as type 1, and 0 or less gives a different one.
                if (Convert.ToInt32(e.GetValue("totalMovs")) > 0)
                {
                    e.Row.Cells[i].Style.Add("background-color", "#f3dcc7"); //A cor de fundo das restantes células
                }
                else
                {
                    e.Row.Cells[i].Style.Add("background-color", "#e9f4db"); //A cor de fundo das restantes células
                }

                e.Row.Cells[i].Style.Add("text-align", "center"); //Alinhamento das fontes das células
            }
        }
    }

    /// <summary>
    /// Command argument fields, by how they are used: [0] goes to the sector lookups, [1] to the
    /// task lookups, [2] is the movement Guid, and [4] equal to "1" chooses the resume path. Any
    /// exception, including a bad Guid or a missing field, is logged with an empty message and the
    /// user sees no alert.
    /// </summary>
    protected void ImageButtonEntryMovement_Command(object sender, CommandEventArgs e)
    {
        try
        {
            string[] arg = e.CommandArgument.ToString().Split(';');

            // Resume path: clears OnBreak on the movement in arg[2]. It then records new entries
            // for the employee and for any machines the employee had on break in this task and
            // sector.
            if (arg[4] == "1")
            {
                DataTable dtEmployeeOnBreak = TimeTrackLogic.DbMethods.GetMachinesOnBreakByEmployees(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(),  arg[1], arg[0]);

                TaskManagementEmployeeOrMachineMovementDto dtoMovs = TimeTrackLogic.Logic.CrudService.Get<TaskManagementEmployeeOrMachineMovementDto>(Guid.Parse(arg[2]));

                if(dtoMovs != null)
                {
                    dtoMovs.OnBreak = false;
                    TimeTrackLogic.Logic.CrudService.Update(dtoMovs);
                }

                DateTime current = DateTime.Now;

                // If exactly one machine is on break and it cannot work without an employee, a
                // single movement is recorded that holds both the employee and that machine.
                // Otherwise the employee's movement is recorded with no machine, and each machine
                // on break gets its own movement.
                if (dtEmployeeOnBreak != null && dtEmployeeOnBreak.Rows.Count == 1 && !Convert.ToBoolean(dtEmployeeOnBreak.Rows[0]["canWorkWithoutEmployee"]))
                {
                    // The employee's entry is stamped one second before current, while the machine
                    // entries below use current itself. This puts the employee's movement first in
                    // time. The negation of NeedTaskManagementSectorsMovementsApproval is passed
                    // on every call in this page.
                    TimeTrackLogic.DbMethods.NewOrUpdateTaskManagementMoviment("-1", arg[1], TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), dtEmployeeOnBreak.Rows[0]["idMachines"].ToString(), arg[0], TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), current.AddSeconds(-1), current.AddSeconds(-1), "false", false, !TimeTrackLogic.Logic.Parameters.ParametersDto.NeedTaskManagementSectorsMovementsApproval, DateTime.Now.Date, DateTime.Now.Date, DateTime.Now.Date, ASPxMemoobservations.Text);
                }
                else
                {

                    TimeTrackLogic.DbMethods.NewOrUpdateTaskManagementMoviment("-1", arg[1], TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), "", arg[0], TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), current.AddSeconds(-1), current.AddSeconds(-1), "false", false, !TimeTrackLogic.Logic.Parameters.ParametersDto.NeedTaskManagementSectorsMovementsApproval, DateTime.Now.Date, DateTime.Now.Date, DateTime.Now.Date, ASPxMemoobservations.Text);

                    if (dtEmployeeOnBreak != null && dtEmployeeOnBreak.Rows.Count > 0 )
                    {
                        foreach(DataRow rowOnBreak in dtEmployeeOnBreak.Rows)
                        {
                            dtoMovs = TimeTrackLogic.Logic.CrudService.Get<TaskManagementEmployeeOrMachineMovementDto>(Guid.Parse(rowOnBreak["idTaskManagementEmployeesOrMachinesMovements"].ToString()));

                            if (dtoMovs != null)
                            {
                                dtoMovs.OnBreak = false;
                                TimeTrackLogic.Logic.CrudService.Update(dtoMovs);
                            }

                            // Machine-only movements: the employee argument is empty, and the
                            // logged-in employee is passed only in the two later id parameters.
                            TimeTrackLogic.DbMethods.NewOrUpdateTaskManagementMoviment("-1", arg[1], "", rowOnBreak["idMachines"].ToString(), arg[0], TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), current, current, "false", false, !TimeTrackLogic.Logic.Parameters.ParametersDto.NeedTaskManagementSectorsMovementsApproval, DateTime.Now.Date, DateTime.Now.Date, DateTime.Now.Date, ASPxMemoobservations.Text);
                        }
                    }
                }

                ShowAlertBox("Movimento adicionado com sucesso!", "Success", "");

                refreshData();
            }
            else
            {
                // New-entry path. If the sector has available machines, the two ids are stored and
                // the browser is asked to run showPanel() once the response loads. Nothing is
                // recorded in that branch.
                if (TimeTrackLogic.DbMethods.GetMachinesBySectorAvailable(arg[0]).Rows.Count > 0)
                {
                    idSectorsMovements = arg[0];
                    idTaskManagementSectors = arg[1];
                    System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "showPanel", "showPanel();", true);
                }
                else
                {
                    DataTable dt = TimeTrackLogic.DbMethods.GetTaskManagementEmployeesOrMachinesMovements(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), "", arg[1], arg[0]);

                    // Only one movement is allowed per employee, task and sector. When
                    // GetTaskManagementEmployeesOrMachinesMovements returns any row, the user is
                    // warned instead.
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        ShowAlertBox("Já tem um movimento para esta tarefa, neste setor!", "Warning", "");
                    }
                    else
                    {
                        TimeTrackLogic.DbMethods.NewOrUpdateTaskManagementMoviment("-1", arg[1], TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), "", arg[0], TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), DateTime.Now, DateTime.Now, "false", false, !TimeTrackLogic.Logic.Parameters.ParametersDto.NeedTaskManagementSectorsMovementsApproval, DateTime.Now.Date, DateTime.Now.Date, DateTime.Now.Date, ASPxMemoobservations.Text);

                        ShowAlertBox("Movimento adicionado com sucesso!", "Success", "");

                        refreshData();
                    }
                }
            }
        }
        catch(Exception ex)
        {
            AppLog.Log.Error("", ex);
        }
    }

    protected void ImageButtonExitMovement_Command(object sender, CommandEventArgs e)
    {
        BreakOrExitMovement(e.CommandArgument.ToString().Split(';'), false);
    }

    protected void ImageButtonBreakMovement_Command(object sender, CommandEventArgs e)
    {
        BreakOrExitMovement(e.CommandArgument.ToString().Split(';'), true);

    }

    /// <summary>
    /// Shared by exit (onBreak false) and break (onBreak true). arg[4] is read as the movement's
    /// start time. arg[2] names the movement to update, and arg[3] is passed through as the third
    /// argument.
    /// </summary>
    private void BreakOrExitMovement(string[] arg, bool onBreak)
    {
        // Tolerance rule, active only when TimeIgnoreTaskMovs is above 0. A movement that ends
        // within that many minutes of its start is deleted instead of closed. Example: with a
        // tolerance of 5, a start at 10:00 and a click at 10:03, 10:05 is later than 10:03, so the
        // movement is deleted.
        if (TimeTrackLogic.Logic.Parameters.ParametersDto.TimeIgnoreTaskMovs > 0)
        {
            DateTime start = Convert.ToDateTime(arg[4]);

            if (start.AddMinutes(TimeTrackLogic.Logic.Parameters.ParametersDto.TimeIgnoreTaskMovs) > DateTime.Now)
            {
                TimeTrackLogic.Logic.CrudService.Delete<TaskManagementEmployeeOrMachineMovementDto>(Guid.Parse(arg[2]));

                // Machine movements started by this employee on the same task and sector are
                // checked one by one. Only those whose own startDate is still inside the tolerance
                // are deleted.
                DataTable dtEmpMovs = TimeTrackLogic.DbMethods.GetMachinesStartedByEmployees(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), arg[1], arg[0]);

                if (dtEmpMovs != null && dtEmpMovs.Rows.Count > 0)
                {
                    foreach(DataRow row in dtEmpMovs.Rows)
                    {
                        if (Convert.ToDateTime(row["startDate"].ToString()).AddMinutes(TimeTrackLogic.Logic.Parameters.ParametersDto.TimeIgnoreTaskMovs) > DateTime.Now)
                        {
                            TimeTrackLogic.Logic.CrudService.Delete<TaskManagementEmployeeOrMachineMovementDto>(Guid.Parse(row["idTaskManagementEmployeesOrMachinesMovements"].ToString()));
                        }
                    }
                }

                ShowAlertBox("Movimentos dentro do período da tolerância, foram ignorados!", "Warning", "");

                refreshData();
                return;
            }
        }

        // Outside the tolerance, the existing movement is updated with the current time, the
        // "true" flag and the break state. It is updated, not deleted.
        TimeTrackLogic.DbMethods.NewOrUpdateTaskManagementMoviment(arg[2], arg[1], arg[3], "", arg[0], TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), DateTime.Now, DateTime.Now, "true", onBreak, !TimeTrackLogic.Logic.Parameters.ParametersDto.NeedTaskManagementSectorsMovementsApproval, DateTime.Now.Date, DateTime.Now.Date, DateTime.Now.Date, ASPxMemoobservations.Text);

        ShowAlertBox("Movimento adicionado com sucesso!", "Success", "");

        refreshData();
    }

    /// <summary>
    /// Finishes a task in a sector. arg[0] and arg[1] are the sector and task values used in the
    /// open-movements query, and arg[2] is the Guid of the TaskManagementSectorDto to close.
    /// </summary>
    protected void ImageButtonEndTask_Command(object sender, CommandEventArgs e)
    {
        string[] arg = e.CommandArgument.ToString().Split(';');

        try
        {
            // Looks back ten years from now for movements matching this sector and task, using the
            // query's true flag.
            DataTable dtEmpMovs = TimeTrackLogic.DbMethods.GetTaskManagementEmployeesOrMachinesMovementsBySectorsAndTask(ToSqlLiteral(arg[0]), ToSqlLiteral(arg[1]), DateTime.Now.AddYears(-10),DateTime.Now, true);

            // The task is closed only when the query returns a table with zero rows. A null table
            // falls through to the "open movements" warning.
            if (dtEmpMovs != null && dtEmpMovs.Rows.Count == 0)
            {
                TaskManagementSectorDto tasksDto = TimeTrackLogic.Logic.CrudService.Get<TaskManagementSectorDto>(Guid.Parse(arg[2]));

                bool flag = false;

                if (tasksDto != null)
                {
                    tasksDto.Done = true;
                    tasksDto.IsAvailable = false;
                    // Marks the task done and no longer available. Success depends only on what
                    // CrudService.Update returns, and a missing DTO leaves flag false, which shows
                    // the error alert.
                    flag = TimeTrackLogic.Logic.CrudService.Update(tasksDto);
                }

                if (flag)
                {
                    ShowAlertBox("Tarefa finalizada com sucesso!", "Success", "");

                    refreshData();
                }
                else
                {
                    ShowAlertBox("Erro ao finalizar tarefa!", "Error", "");
                }
            }
            else
            {
                ShowAlertBox("Ainda existem movimentos abertos nesta tarefa, para este setor!", "Warning", "");
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete alert: " + ex.Message, ex);
        }
    }

    /// <summary>
    /// Wraps a value in single quotes and doubles any quotes inside it, so "a'b" becomes "'a''b'".
    /// Null becomes "''".
    /// </summary>
    private static string ToSqlLiteral(string value)
    {
        return "'" + (value ?? "").Replace("'", "''") + "'";
    }
}

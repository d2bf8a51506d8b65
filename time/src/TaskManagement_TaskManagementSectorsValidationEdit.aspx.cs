/*
 * Shows the movements recorded against one sector sheet, named by the id query string, for a date
 * range, and lets permitted users edit, approve or delete them. RefreshData saves the chosen dates
 * as the employee's filters, loads the rows into dtTaskManagementSectorsValidationEdit and binds
 * the grid. Row edits, single deletes, bulk actions and filter changes all end by calling
 * RefreshData again. The row update handler cancels the grid's own update and writes through
 * CrudService instead, and permissions are checked inside the handlers as well as by hiding
 * controls in LoadInitialData.
 */
using DevExpress.Web;
using DevExpress.Web.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Web;
using System.Web.UI;
using track.application.Logic;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

public partial class TaskManagementSectorsValidationEdit : BasePageExtended
{
    /// <summary>
    /// Localized confirmation texts, assigned in loadLanguageResources on every request.
    /// </summary>
    public string delete;
    public string yes;
    public string no;
    #region Eventos da pagina

    protected void Page_Load(object sender, EventArgs e)
    {
        // Verificamos o acesso a esta página
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalTaskManagementTaskManagementSectorsValidationEdit, TimeTrackLogic?.fLicence?.ModuleTaskManagement))
            return;

        loadLanguageResources();

        EditTask = false;

        if (!IsCallback && !IsPostBack)
        {
            // Escrevemos os dados de auditoria nas trilhas
            AddViewPageAudit("Folha de Aprovação de Tarefas", "");

            // Verificamos se existe algum imtem selecionado
            idTaskManagementSectorsValidationEdit = string.Empty;
            // Without an id the user is sent back to the sector list; Response.Redirect with one
            // argument ends the response, so LoadInitialData and RefreshData do not run for that
            // request.
            if (Request.QueryString["id"] != null)
                idTaskManagementSectorsValidationEdit = Request.QueryString["id"].ToString();

            if (string.IsNullOrEmpty(idTaskManagementSectorsValidationEdit))
            {
                // Redirecionamos o utilizador para a lista...
                Response.Redirect("~/TaskManagement/TaskManagementSectorsValidation.aspx");
            }

            LoadInitialData();

            RefreshData();
        }

        // On postbacks and callbacks the grid is rebound to the table held in
        // dtTaskManagementSectorsValidationEdit, so editing, selection and row events have rows to
        // work with.
        if (IsCallback || IsPostBack)
        {
            gridExceptionList.DataSource = dtTaskManagementSectorsValidationEdit;
            gridExceptionList.DataBind();
        }
    }

    private void loadLanguageResources()
    {
        // Actualizamos os Breadcrumbs
        UpdateBreadcrumbText(Resx.TaskManagement, "Folha de Aprovação de Tarefas");

        // Definimos a página activa no Menu
        SetActiveMenuItems("ParentTaskManagement", "TaskManagementSectorsValidation");

        // As opções de edição
        ConfigureGridResources(gridExceptionList, AppIdentifiers.idFunctionstimetrackPortalTaskManagementTaskManagementSectorsValidationEditEdit, AppIdentifiers.idFunctionstimetrackPortalTaskManagementTaskManagementSectorsValidationEditDelete, null, null);

        PageHeaderLabel.Text = "Folha de Aprovação de Tarefas";

        //Mensagens
        questionApprove = Resx.WantApproveSelectedRecords;
        questionDelete = Resx.WantDeleteSelectedRecords;

        delete = Resx.DeleteQuestion;
        yes = Resx.Confirm;
        no = Resx.Cancel;
    }

    private void LoadInitialData()
    {
        // Opções
        if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalTaskManagementTaskManagementSectorsValidationEditOptions))
        {
            // Without the options function, both filter checkboxes are hidden.
            ASPxCheckBoxShowApproved.Visible = false;
            ASPxCheckBoxShowAll.Visible = false;
        }

        // Each action button is hidden when its function is missing, and the server-side handlers
        // check the same function ids again.
        if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalTaskManagementTaskManagementSectorsValidationEditEdit))
            ASPxButtonApproveSelected.Visible = false;

        if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalTaskManagementTaskManagementSectorsValidationEditDelete))
            ASPxButtonDeleteSelected.Visible = false;

        ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
        // Starts from an empty table, so if the query in RefreshData throws, later rebinding uses
        // this table instead of a null source.
        dtTaskManagementSectorsValidationEdit = new DataTable();
    }

    #endregion Eventos da pagina

    #region DataControllers

    protected void RefreshData()
    {
        try
        {
            // The filter dates are written back to the employee details before querying, so the
            // same range is preselected the next time a page reads StartDateFilters and
            // EndDateFilters.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;

            // Obtemos os Dados
            dtTaskManagementSectorsValidationEdit = TimeTrackLogic.DbMethods.GetTaskManagementEmployeesOrMachinesMovements(idTaskManagementSectorsValidationEdit, ASPxCheckBoxShowApproved.Checked, ASPxCheckBoxShowAll.Checked, ASPxDateEditStartDate.Date, ASPxDateEditEndDate.Date);

            // Indicamos os dados a serem apresentados na tabela
            gridExceptionList.Visible = true;
            gridExceptionList.DataSource = dtTaskManagementSectorsValidationEdit;
            gridExceptionList.DataBind();

            // In demo mode the rows are still shown, with an informational notice that they may
            // not match the filters.
            if (TimeTrackLogic.Logic.Parameters.ParametersDto.PortalUseDemo)
            {
                ShowAlertBox(Resx.PortalInDemoModeTheDataPresentedMayNotComplyWithTheFiltersApplied, "Info", "");
            }
        }
        catch (Exception ex)
        {
            // A failure is only logged; the grid keeps whatever was last bound to it.
            AppLog.Log.Error("", ex);
        }
    }

    protected void gridExceptionList_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        // Only data rows with a real visible index are styled; header, footer and group rows are
        // skipped.
        if (e.RowType != DevExpress.Web.GridViewRowType.Data || e.VisibleIndex < 0)
            return;

        try
        {
            DataRow dataRow = (sender as ASPxGridView)?.GetDataRow(e.VisibleIndex);

            if (dataRow == null)
                return;

            // A row whose normalHours value parses as a date-time with an hour below 8 gets red
            // text in every cell; for example 07:59 is red and 08:00 is not. A value that does not
            // parse leaves the row unstyled.
            if (DateTime.TryParse(dataRow["normalHours"]?.ToString(), out DateTime normalHours))
            {
                if (normalHours.Hour < 8)
                {
                    string colorHex = ColorTranslator.ToHtml(Color.Red);
                    foreach (var cell in e.Row.Cells)
                        ((System.Web.UI.WebControls.WebControl)cell).Style["color"] = colorHex;
                }
            }
        }
        catch (Exception ex)
        {
            // Logs the source line of the top stack frame of the exception, which is 0 when debug
            // symbols are not available, together with the row's visible index.
            AppLog.Log.Error($"{new StackTrace(ex, true).GetFrame(0).GetFileLineNumber()} {e.VisibleIndex}", ex);
        }
    }

    #endregion DataControllers

    #region Eventos da Tabela

    protected void gridExceptionList_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        // The edit form is closed and the grid's own update is cancelled first. Even a refused or
        // failed update therefore leaves the grid out of edit mode, and the grid's data source
        // writes nothing.
        gridExceptionList.CancelEdit();
        e.Cancel = true;

        // Without the edit function the update is dropped with no message.
        if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalTaskManagementTaskManagementSectorsValidationEditEdit))
            return;

        try
        {
            string id = e.Keys["idTaskManagementEmployeesOrMachinesMovements"].ToString();

            // Encontrar o registo
            DataRow[] taskManagementSectorsValidationEditRows = dtTaskManagementSectorsValidationEdit.Select(string.Format("idTaskManagementEmployeesOrMachinesMovements = '{0}'", id));
            // The key is looked up in the rows of the last load; a key not in that table is
            // ignored and nothing is saved.
            if (taskManagementSectorsValidationEditRows?.Length > 0)
            {
                // Each time field keeps its stored date and takes only the new time of day from
                // the edit form, through UpdateDateTimeField.
                DataRow taskManagementSectorsValidationEditRow = taskManagementSectorsValidationEditRows[0];

                // Atualizar os dados com os novos valores
                DateTime startDate = UpdateDateTimeField(Convert.ToDateTime(taskManagementSectorsValidationEditRow["startDate"]), "startTime", e);
                DateTime endDate = UpdateDateTimeField(Convert.ToDateTime(taskManagementSectorsValidationEditRow["endDate"]), "endTime", e);
                DateTime extraHours = UpdateDateTimeField(Convert.ToDateTime(taskManagementSectorsValidationEditRow["extraHours"]), "extraHoursTime", e);
                DateTime breakHours = UpdateDateTimeField(Convert.ToDateTime(taskManagementSectorsValidationEditRow["breakHours"]), "breakHoursTime", e);
                DateTime driveHours = UpdateDateTimeField(Convert.ToDateTime(taskManagementSectorsValidationEditRow["driveHours"]), "driveHoursTime", e);
                string observations = taskManagementSectorsValidationEditRow["observations"].ToString();
                // The stored flag is converted from its text form, which Convert.ToBoolean accepts
                // only as True or False in any letter case; any other text throws and is logged by
                // the catch below.
                bool approved = Convert.ToBoolean(taskManagementSectorsValidationEditRow["approved"].ToString());

                // Atualizar os campos observations e approved, se necessário
                if (e.NewValues["observations"] == null)
                    e.NewValues["observations"] = "";

                // A null new observations value was replaced by an empty string just above, so
                // this text comparison does not throw when the field is cleared. Only a changed
                // value replaces the stored text.
                if (e.OldValues["observations"].ToString() != e.NewValues["observations"].ToString())
                    observations = e.NewValues["observations"].ToString();

                // The old and new values are compared as text, and only a change overrides the
                // stored approval flag.
                if (e.OldValues["approved"].ToString() != e.NewValues["approved"].ToString())
                    approved = Convert.ToBoolean(e.NewValues["approved"]);

                // Calcular a diferença de tempo
                TimeSpan timeSpan = endDate - startDate;
                // Normal hours are the span from start to end minus the extra and break values,
                // each read as a time of day. For example, 08:00 to 18:00 with 01:00 extra and
                // 00:30 break gives 8 h 30 min.
                timeSpan = timeSpan
                    .Subtract(new TimeSpan(extraHours.Hour, extraHours.Minute, extraHours.Second))
                    .Subtract(new TimeSpan(breakHours.Hour, breakHours.Minute, breakHours.Second));

                // A negative result, as when the end is before the start, is clamped to zero.
                if (timeSpan.TotalHours < 0)
                    timeSpan = new TimeSpan();

                // The span is stored as a time of day on a fixed date, so 8 h 30 min becomes
                // 08:30:00.
                DateTime normalHours = new DateTime(2000, 1, 1, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);

                // Atualizar o objeto TaskManagementEmployeeOrMachineMovementDto
                TaskManagementEmployeeOrMachineMovementDto workedHour = TimeTrackLogic.Logic.CrudService.Get<TaskManagementEmployeeOrMachineMovementDto>(Guid.Parse(id));
                // The record is fetched again by id and every edited field is written back in one
                // update. A record that no longer exists is skipped, but the grid is still
                // refreshed.
                if (workedHour != null)
                {
                    workedHour.StartDate = startDate;
                    workedHour.EndDate = endDate;
                    workedHour.NormalHours = normalHours;
                    workedHour.ExtraHours = extraHours;
                    workedHour.BreakHours = breakHours;
                    workedHour.DriveHours = driveHours;
                    workedHour.Observations = observations;
                    workedHour.Approved = approved;
                    TimeTrackLogic.Logic.CrudService.Update<TaskManagementEmployeeOrMachineMovementDto>(workedHour);
                }

                // Atualizar a tabela com os novos dados
                RefreshData();
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error($"{new StackTrace(ex, true).GetFrame(0).GetFileLineNumber()} gridExceptionList_RowUpdating: {ex.Message}", ex);
        }
    }

    /// <summary>
    /// Returns originalDate unless the field's text changed and the new text parses as a TimeSpan.
    /// In that case the date part is kept and hours, minutes and seconds come from the new value.
    /// For example, a stored day at 09:00 edited to 10:30 becomes that day at 10:30, while
    /// unparsable input keeps 09:00.
    /// </summary>
    private DateTime UpdateDateTimeField(DateTime originalDate, string fieldName, ASPxDataUpdatingEventArgs e)
    {
        // Verificar se o campo foi alterado e converter o valor para TimeSpan
        if (e.OldValues[fieldName].ToString() != e.NewValues[fieldName].ToString() &&
            TimeSpan.TryParse(e.NewValues[fieldName].ToString(), out TimeSpan newTimeSpan))
        {

            return new DateTime(originalDate.Year, originalDate.Month, originalDate.Day,
                               newTimeSpan.Hours, newTimeSpan.Minutes, newTimeSpan.Seconds);
        }

        return originalDate;
    }

    /// <summary>
    /// Both filter checkboxes reload the grid at once with the new criteria.
    /// </summary>
    protected void ASPxCheckBoxShowApproved_CheckedChanged(object sender, EventArgs e)
    {
        RefreshData();
    }

    protected void ASPxCheckBoxShowAll_CheckedChanged(object sender, EventArgs e)
    {
        RefreshData();
    }

    protected void ImageButtonDelete_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        // Delete permission is checked on the server as well as by hiding the button.
        if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalTaskManagementTaskManagementSectorsValidationEditDelete))
            return;

        // Guid.Parse throws on an argument that is not a GUID, and that exception leaves this
        // handler. A valid id is deleted only if it belongs to a row of the current sheet.
        Guid idMovement = Guid.Parse(e.CommandArgument.ToString());

        // Apenas registos presentes na folha do setor
        if (!MovementIsListed(idMovement))
            return;

        // Actualizamos o state da ocorrencia
        TimeTrackLogic.Logic.CrudService.Delete<TaskManagementEmployeeOrMachineMovementDto>(idMovement);

        // Recarregamos os dados
        RefreshData();
    }

    /// <summary>
    /// Returns true when the id matches a row of the last loaded table. It returns false when the
    /// table is null, lacks the id column or has no matching row. Rows whose id text is not a GUID
    /// are skipped, and the scan goes row by row.
    /// </summary>
    private bool MovementIsListed(Guid idMovement)
    {
        if (dtTaskManagementSectorsValidationEdit == null || !dtTaskManagementSectorsValidationEdit.Columns.Contains("idTaskManagementEmployeesOrMachinesMovements"))
            return false;

        foreach (DataRow row in dtTaskManagementSectorsValidationEdit.Rows)
        {
            if (Guid.TryParse(row["idTaskManagementEmployeesOrMachinesMovements"]?.ToString(), out Guid rowId) && rowId == idMovement)
                return true;
        }

        return false;
    }

    protected void ASPxButtonDeleteSelected_Click(object sender, EventArgs e)
    {
        ApproveOrDelete(true);
    }

    protected void ASPxButtonApproveSelected_Click(object sender, EventArgs e)
    {
        ApproveOrDelete(false);
    }

    private void ApproveOrDelete(bool delete)
    {
        // The required function depends on the mode: the delete function for deletion, the edit
        // function for approval.
        if (!TimeTrackLogic.Logic.FunctionExists(delete ? AppIdentifiers.idFunctionstimetrackPortalTaskManagementTaskManagementSectorsValidationEditDelete : AppIdentifiers.idFunctionstimetrackPortalTaskManagementTaskManagementSectorsValidationEditEdit))
            return;

        // Indicar qual linha(s) foram selecionadas
        List<object> fieldValues = gridExceptionList.GetSelectedFieldValues("idTaskManagementEmployeesOrMachinesMovements");

        // Verificar se não foi selecionado nenhum registo
        if (fieldValues.Count == 0)
        {
            ShowAlertBox(Resx.PleaseSelectAtLeastOneLine, "Warning", "");
            return;
        }

        // Each selected key is handled in turn. Deletion passes the key straight to CrudService.
        // Approval loads the record and sets only Approved, and skips a key whose record no longer
        // exists.
        foreach (object value in fieldValues)
        {
            if (delete == true)
            {
                // Actualizamos o state da ocorrencia
                TimeTrackLogic.Logic.CrudService.Delete<TaskManagementEmployeeOrMachineMovementDto>(Guid.Parse(value.ToString()));
            }
            else
            {
                // Actualizamos o state da ocorrencia
                TaskManagementEmployeeOrMachineMovementDto workedHour = TimeTrackLogic.Logic.CrudService.Get<TaskManagementEmployeeOrMachineMovementDto>(Guid.Parse(value.ToString()));
                if (workedHour != null)
                {
                    workedHour.Approved = true;
                    TimeTrackLogic.Logic.CrudService.Update<TaskManagementEmployeeOrMachineMovementDto>(workedHour);
                }
            }
        }

        // Recarregamos os dados
        RefreshData();
    }

    /// <summary>
    /// Shared by the date editors; RefreshData saves the new dates as filters before querying.
    /// </summary>
    protected void ASPxDateEdit_DateChanged(object sender, EventArgs e)
    {
        RefreshData();
    }

    #endregion Eventos da Tabela

    #region Adicionar / Editar um item
    /// <summary>
    /// Localized question texts, assigned in loadLanguageResources.
    /// </summary>
    protected string questionApprove = "";
    protected string questionDelete = "";
    #endregion Adicionar / Editar um item
}

/*
 * Handles the edit, delete and callback events of three grids on the employee details page: manual
 * hour-package adjustments, the employee's contingent assignments, and the contingent values. Each
 * handler finds the row in the matching list on EmployeeAggregate, saves the change through
 * CrudService, and updates that in-memory list. It then cancels the grid's own data operation and
 * rebinds the grid from the list. Inserting or updating an assignment silently recalculates the
 * contingent values and sets a client flag. The values grid works out its days-or-hours columns by
 * looking up the DaysOrHours setting of each row's contingent.
 */
using System;
using System.Text.Json;
using System.Collections.Generic;
using DevExpress.XtraPrinting;
using DevExpress.Web;
using DevExpress.XtraReports.UI;
using track.application.Dtos.Helpers;
using track.resources.Resources.Localization;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.domain.Entities;
using track.infrastructure.logging;

public partial class EmployeeDetails : BasePageExtended
{
    #region HourPackageManualAdjustment CRUD

    /// <summary>
    /// Deletes one adjustment from the store first and removes it from the in-memory list only when
    /// CrudService.Delete returns true, so a failed delete leaves the row visible after rebinding.
    /// An id that is not in the list is ignored and nothing is deleted.
    /// </summary>
    protected void ASPxGridViewHourPackageManualAdjustment_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdHoursPackageManualAdjustments"];
        HourPackageManualAdjustmentDto dto = EmployeeAggregate.HourPackageManualAdjustmentList.FirstOrDefault(x => x.IdHoursPackageManualAdjustments == id);
        if (dto != null)
        {
            if (CrudService.Delete<HourPackageManualAdjustmentDto>(id))
                EmployeeAggregate.HourPackageManualAdjustmentList.Remove(dto);
        }
        // Cancelling stops the grid from running its own delete against a data source, because the
        // handler has already done the work on the list and the store.
        e.Cancel = true;
        BindHourPackageManualAdjustment();
    }

    /// <summary>
    /// Changes the adjustment object in the aggregate list in place, so the list holds the new
    /// values even before rebinding. If the id is not found, nothing is saved, but the edit form is
    /// still closed and the grid rebound.
    /// </summary>
    protected void ASPxGridViewHourPackageManualAdjustment_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdHoursPackageManualAdjustments"];
        HourPackageManualAdjustmentDto dto = EmployeeAggregate.HourPackageManualAdjustmentList.FirstOrDefault(x => x.IdHoursPackageManualAdjustments == id);
        if (dto != null)
        {
            // The ToString call relies on RowValidating having rejected a null BalanceHoursFormat.
            // Month and Year are not checked there, and they are unboxed directly, so the editors
            // must supply boxed int values.
            dto.BalanceHoursFormat = e.NewValues["BalanceHoursFormat"].ToString();
            dto.Month = (int)e.NewValues["Month"];
            dto.Year = (int)e.NewValues["Year"];
            CrudService.Update(dto);
        }
        e.Cancel = true;
        // With Cancel set, the grid would keep the edit form open, so CancelEdit closes it
        // explicitly before the rebind.
        ASPxGridViewHourPackageManualAdjustment.CancelEdit();
        BindHourPackageManualAdjustment();
    }

    /// <summary>
    /// Only BalanceHoursFormat is required. Setting the cell error marks the column, and a
    /// non-empty RowError stops the grid from raising RowUpdating, so nothing is saved.
    /// </summary>
    protected void ASPxGridViewHourPackageManualAdjustment_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        if (e.NewValues["BalanceHoursFormat"] == null)
        {
            e.Errors[ASPxGridViewHourPackageManualAdjustment.Columns["BalanceHoursFormat"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewHourPackageManualAdjustment.Columns["BalanceHoursFormat"].Caption + "' é obrigatório. ";
        }
    }

    /// <summary>
    /// New rows start at the current month and year with a zero balance written in the same
    /// hours:minutes text form that RowUpdating stores.
    /// </summary>
    protected void ASPxGridViewHourPackageManualAdjustment_InitNewRow(object sender, DevExpress.Web.Data.ASPxDataInitNewRowEventArgs e)
    {
        e.NewValues["Month"] = DateTime.Now.Month;
        e.NewValues["Year"] = DateTime.Now.Year;
        e.NewValues["BalanceHoursFormat"] = "00:00";
    }

    /// <summary>
    /// Deletes every row selected in the adjustment grid. An id whose store delete fails stays in
    /// the list and suppresses the success alert. An id missing from the list is skipped without
    /// affecting the result. If any exception is thrown, it is only logged: no alert is shown and
    /// the grid is not rebound.
    /// </summary>
    protected void ASPxButtonDeleteHourPackageManualAdjustment_Click(object sender, EventArgs e)
    {
        try
        {
            List<object> SelectedFields = ASPxGridViewHourPackageManualAdjustment.GetSelectedFieldValues("IdHoursPackageManualAdjustments");
            if (SelectedFields.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning", "");
                return;
            }
            var allDeleted = true;

            foreach (object obj in SelectedFields)
            {
                // Parsing the key's string form gives a Guid whether the grid returns the key as a
                // Guid or as text.
                Guid idToDelete = Guid.Parse(obj.ToString());
                HourPackageManualAdjustmentDto dto = EmployeeAggregate.HourPackageManualAdjustmentList.FirstOrDefault(x => x.IdHoursPackageManualAdjustments == idToDelete);
                if (dto != null)
                {
                    if (CrudService.Delete<HourPackageManualAdjustmentDto>(idToDelete))
                        EmployeeAggregate.HourPackageManualAdjustmentList.Remove(dto);
                    else
                        allDeleted = false;
                }
            }
            if (allDeleted)
                ShowAlertBox(string.Format(Resx.DeletedSuccessfullyPersonalized, Resx.CityOfWork), "Success", "");
            BindHourPackageManualAdjustment();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete HourPackageManualAdjustment! ", ex);
        }
    }
    #endregion

    #region EmployeeContingent CRUD

    /// <summary>
    /// Builds a new assignment from the edit form for the current employee, saves it, and appends
    /// it to the aggregate list. The casts rely on RowValidating having rejected null fields.
    /// FixedValue is unboxed as float, so the editor must supply exactly that type.
    /// </summary>
    protected void ASPxGridViewEmployeeContingent_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        EmployeeContingentDto dto = new EmployeeContingentDto
        {
            IdEmployees = EmployeeAggregate.Employee.IdEmployees,
            IdContingent = (Guid)e.NewValues["IdContingent"],
            StartDate = (DateTime)e.NewValues["StartDate"],
            EndDate = (DateTime)e.NewValues["EndDate"],
            CalcValues = (int)e.NewValues["CalcValues"],
            FixedValue = (float)e.NewValues["FixedValue"],
            Period = (int)e.NewValues["Period"],
            DaysOrHours = (int)e.NewValues["DaysOrHours"]
        };
        CrudService.Add(dto);
        EmployeeAggregate.EmployeeContingentList.Add(dto);
        e.Cancel = true;
        ASPxGridViewEmployeeContingent.CancelEdit();
        BindEmployeeContingent();
        RecalculateAndBindEmployeeContingentValues(false); // Recalculate after insert (silent - no alert box)
        ASPxGridViewEmployeeContingent.JSProperties["cpRefreshContingentValues"] = true; // Also signal grid refresh
    }

    /// <summary>
    /// Removes the assignment from the list only when the store delete succeeds, then rebinds.
    /// Unlike insert and update, this handler does not recalculate contingent values or set
    /// cpRefreshContingentValues.
    /// </summary>
    protected void ASPxGridViewEmployeeContingent_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdEmployeesContingent"];
        EmployeeContingentDto dto = EmployeeAggregate.EmployeeContingentList.FirstOrDefault(x => x.IdEmployeesContingent == id);
        if (dto != null)
        {
            if (CrudService.Delete<EmployeeContingentDto>(id))
                EmployeeAggregate.EmployeeContingentList.Remove(dto);
        }
        e.Cancel = true;
        BindEmployeeContingent();
    }

    /// <summary>
    /// Copies every editable field onto the existing assignment object in the list and saves it.
    /// After closing the editor, it recalculates values silently in the same order as RowInserting.
    /// </summary>
    protected void ASPxGridViewEmployeeContingent_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdEmployeesContingent"];
        EmployeeContingentDto dto = EmployeeAggregate.EmployeeContingentList.FirstOrDefault(x => x.IdEmployeesContingent == id);
        if (dto != null)
        {
            dto.IdContingent = (Guid)e.NewValues["IdContingent"];
            dto.StartDate = (DateTime)e.NewValues["StartDate"];
            dto.EndDate = (DateTime)e.NewValues["EndDate"];
            dto.CalcValues = (int)e.NewValues["CalcValues"];
            dto.FixedValue = (float)e.NewValues["FixedValue"];
            dto.Period = (int)e.NewValues["Period"];
            dto.DaysOrHours = (int)e.NewValues["DaysOrHours"];
            CrudService.Update(dto);
        }
        e.Cancel = true;
        ASPxGridViewEmployeeContingent.CancelEdit();
        BindEmployeeContingent();
        RecalculateAndBindEmployeeContingentValues(false); // Recalculate after update (silent - no alert box)
        ASPxGridViewEmployeeContingent.JSProperties["cpRefreshContingentValues"] = true; // Also signal grid refresh
    }

    /// <summary>
    /// All seven fields are required. Each missing one appends its own message to RowError, so
    /// several missing fields are reported together in one row error.
    /// </summary>
    protected void ASPxGridViewEmployeeContingent_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        if (e.NewValues["StartDate"] == null)
        {
            e.Errors[ASPxGridViewEmployeeContingent.Columns["StartDate"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewEmployeeContingent.Columns["StartDate"].Caption + "' é obrigatório. ";
        }
        if (e.NewValues["EndDate"] == null)
        {
            e.Errors[ASPxGridViewEmployeeContingent.Columns["EndDate"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewEmployeeContingent.Columns["EndDate"].Caption + "' é obrigatório. ";
        }
        if (e.NewValues["CalcValues"] == null)
        {
            e.Errors[ASPxGridViewEmployeeContingent.Columns["CalcValues"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewEmployeeContingent.Columns["CalcValues"].Caption + "' é obrigatório. ";
        }
        if (e.NewValues["FixedValue"] == null)
        {
            e.Errors[ASPxGridViewEmployeeContingent.Columns["FixedValue"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewEmployeeContingent.Columns["FixedValue"].Caption + "' é obrigatório. ";
        }
        if (e.NewValues["Period"] == null)
        {
            e.Errors[ASPxGridViewEmployeeContingent.Columns["Period"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewEmployeeContingent.Columns["Period"].Caption + "' é obrigatório. ";
        }
        if (e.NewValues["DaysOrHours"] == null)
        {
            e.Errors[ASPxGridViewEmployeeContingent.Columns["DaysOrHours"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewEmployeeContingent.Columns["DaysOrHours"].Caption + "' é obrigatório. ";
        }
        if (e.NewValues["IdContingent"] == null)
        {
            e.Errors[ASPxGridViewEmployeeContingent.Columns["IdContingent"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewEmployeeContingent.Columns["IdContingent"].Caption + "' é obrigatório. ";
        }
    }

    /// <summary>
    /// New assignments start today and end at a fixed far-future date. The calculation fields are
    /// left empty so that the contingent callback can fill them.
    /// </summary>
    protected void ASPxGridViewEmployeeContingent_InitNewRow(object sender, DevExpress.Web.Data.ASPxDataInitNewRowEventArgs e)
    {
        e.NewValues["StartDate"] = DateTime.Now.Date;
        e.NewValues["EndDate"] = new DateTime(2100, 12, 31);
    }

    /// <summary>
    /// Bulk delete of selected assignments, following the same rules as the adjustment bulk delete.
    /// Like the single-row delete, it does not trigger a recalculation.
    /// </summary>
    protected void ASPxButtonDeleteEmployeeContingent_Click(object sender, EventArgs e)
    {
        try
        {
            List<object> SelectedFields = ASPxGridViewEmployeeContingent.GetSelectedFieldValues("IdEmployeesContingent");
            if (SelectedFields.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning", "");
                return;
            }
            var allDeleted = true;

            foreach (object obj in SelectedFields)
            {
                Guid idToDelete = Guid.Parse(obj.ToString());
                EmployeeContingentDto dto = EmployeeAggregate.EmployeeContingentList.FirstOrDefault(x => x.IdEmployeesContingent == idToDelete);
                if (dto != null)
                {
                    if (CrudService.Delete<EmployeeContingentDto>(idToDelete))
                        EmployeeAggregate.EmployeeContingentList.Remove(dto);
                    else
                        allDeleted = false;
                }
            }
            if (allDeleted)
                ShowAlertBox(string.Format(Resx.DeletedSuccessfullyPersonalized, Resx.CityOfWork), "Success", "");
            BindEmployeeContingent();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete EmployeeContingent! ", ex);
        }
    }

    protected void ASPxGridViewEmployeeContingent_CellEditorInitialize(object sender, DevExpress.Web.ASPxGridViewEditorEventArgs e)
    {
        // Add ValueChanged event to IdContingent dropdown
        if (e.Column.FieldName == "IdContingent")
        {
            // The 'as' cast yields null when the editor is not a combo box, and in that case no
            // client handler is attached.
            DevExpress.Web.ASPxComboBox comboBox = e.Editor as DevExpress.Web.ASPxComboBox;
            if (comboBox != null)
            {
                // Only the client function name is set here. The browser-side OnContingentChanged
                // is expected to start this grid's custom callback.
                comboBox.ClientSideEvents.ValueChanged = "OnContingentChanged";
            }
        }
    }

    /// <summary>
    /// Looks up the chosen contingent in the shared auxiliary Contingents table. It sends back that
    /// contingent's default CalcValues, FixedValue, Period and DaysOrHours, together with the dates
    /// unchanged, as a JSON string in cpContingentData. If the id is unknown, cpContingentData is
    /// not set.
    /// </summary>
    protected void ASPxGridViewEmployeeContingent_CustomCallback(object sender, DevExpress.Web.ASPxGridViewCustomCallbackEventArgs e)
    {
        // JsonSerializer.Deserialize returns null for the JSON literal null, and the next lines
        // read its properties without a check, so the client must always send an object.
        ASPxGridView grid = sender as ASPxGridView;

        // Parse JSON parameters: contingentId, startDate, endDate
        EmployeeContingentCallbackDto parameters = JsonSerializer.Deserialize<EmployeeContingentCallbackDto>(e.Parameters);

        var newContingentId = parameters.ContingentId;
        var startDate = parameters.StartDate;
        var endDate = parameters.EndDate;

        // Find the selected contingent
        ContingentDto selectedContingent = TimeTrackLogic.Logic.AuxiliarTables.Contingents.FirstOrDefault(c => c.IdContingent == newContingentId);

        if (selectedContingent != null)
        {
            // Send back the new contingent data
            var newContingentData = JsonSerializer.Serialize(new
            {
                ContingentId = newContingentId,
                StartDate = startDate,
                EndDate = endDate,
                CalcValues = selectedContingent.CalcValues,
                FixedValue = selectedContingent.FixedValue,
                Period = selectedContingent.Period,
                DaysOrHours = selectedContingent.DaysOrHours
            });

            grid.JSProperties["cpContingentData"] = newContingentData;
        }
    }
    #endregion

    #region EmployeeContingentValue CRUD

    /// <summary>
    /// A value can only be added for a contingent that the employee already has an assignment for.
    /// The first assignment with that IdContingent is used for IdEmployeesContingent.
    /// </summary>
    protected void ASPxGridViewEmployeeContingentValue_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        Guid idContingent = (Guid)e.NewValues["IdContingent"];
        EmployeeContingentDto contingentDto = EmployeeAggregate.EmployeeContingentList.FirstOrDefault(x => x.IdContingent == idContingent);
        // Cancelling here returns before CancelEdit and the rebind, so nothing is saved and the
        // edit form stays as it was, with no message.
        if (contingentDto == null) { e.Cancel = true; return; }

        // Convert.ToSingle accepts any numeric type the editor returns, unlike the direct unboxing
        // casts used for the dates.
        float dynamicBalance = Convert.ToSingle(e.NewValues["DynamicBalance"]);
        // The single DynamicBalance entry is written to both BalanceDays and BalanceHours, so the
        // days-or-hours display shows the same figure whichever unit the contingent uses. Manual
        // is set to 1.
        EmployeeContingentValueDto dto = new EmployeeContingentValueDto
        {
            IdEmployees = EmployeeAggregate.Employee.IdEmployees,
            IdContingent = idContingent,
            IdEmployeesContingent = contingentDto.IdEmployeesContingent,
            StartDate = (DateTime)e.NewValues["StartDate"],
            EndDate = (DateTime)e.NewValues["EndDate"],
            BalanceDays = dynamicBalance,
            BalanceHours = dynamicBalance,
            Manual = 1
        };
        CrudService.Add(dto);
        EmployeeAggregate.EmployeeContingentValueList.Add(dto);
        e.Cancel = true;
        ASPxGridViewEmployeeContingentValue.CancelEdit();
        BindEmployeeContingentValue();
    }

    /// <summary>
    /// Single-row delete of a value. The list entry is removed only when the store delete succeeds.
    /// </summary>
    protected void ASPxGridViewEmployeeContingentValue_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdEmployeesContingentValues"];
        EmployeeContingentValueDto dto = EmployeeAggregate.EmployeeContingentValueList.FirstOrDefault(x => x.IdEmployeesContingentValues == id);
        if (dto != null)
        {
            if (CrudService.Delete<EmployeeContingentValueDto>(id))
                EmployeeAggregate.EmployeeContingentValueList.Remove(dto);
        }
        e.Cancel = true;
        BindEmployeeContingentValue();
    }

    protected void ASPxGridViewEmployeeContingentValue_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdEmployeesContingentValues"];
        EmployeeContingentValueDto dto = EmployeeAggregate.EmployeeContingentValueList.FirstOrDefault(x => x.IdEmployeesContingentValues == id);
        if (dto != null)
        {
            // Switching the contingent while editing also moves the value to that contingent's
            // employee assignment. If the employee has none, the update is cancelled without
            // saving.
            Guid idContingent = (Guid)e.NewValues["IdContingent"];
            EmployeeContingentDto contingentDto = EmployeeAggregate.EmployeeContingentList.FirstOrDefault(x => x.IdContingent == idContingent);
            if (contingentDto == null) { e.Cancel = true; return; }

            // As on insert, the entered balance overwrites both the day and hour balances, and
            // Manual is set to 1 on every update.
            float dynamicBalance = Convert.ToSingle(e.NewValues["DynamicBalance"]);
            dto.IdContingent = idContingent;
            dto.IdEmployeesContingent = contingentDto.IdEmployeesContingent;
            dto.StartDate = (DateTime)e.NewValues["StartDate"];
            dto.EndDate = (DateTime)e.NewValues["EndDate"];
            dto.BalanceDays = dynamicBalance;
            dto.BalanceHours = dynamicBalance;
            dto.Manual = 1;
            CrudService.Update(dto);
        }
        e.Cancel = true;
        ASPxGridViewEmployeeContingentValue.CancelEdit();
        BindEmployeeContingentValue();
    }

    /// <summary>
    /// DynamicBalance is required here, although it is an unbound column, because insert and update
    /// read it from NewValues to set both stored balances.
    /// </summary>
    protected void ASPxGridViewEmployeeContingentValue_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        if (e.NewValues["StartDate"] == null)
        {
            e.Errors[ASPxGridViewEmployeeContingentValue.Columns["StartDate"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewEmployeeContingentValue.Columns["StartDate"].Caption + "' é obrigatório. ";
        }
        if (e.NewValues["EndDate"] == null)
        {
            e.Errors[ASPxGridViewEmployeeContingentValue.Columns["EndDate"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewEmployeeContingentValue.Columns["EndDate"].Caption + "' é obrigatório. ";
        }
        if (e.NewValues["DynamicBalance"] == null)
        {
            e.Errors[ASPxGridViewEmployeeContingentValue.Columns["DynamicBalance"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewEmployeeContingentValue.Columns["DynamicBalance"].Caption + "' é obrigatório. ";
        }
        if (e.NewValues["IdContingent"] == null)
        {
            e.Errors[ASPxGridViewEmployeeContingentValue.Columns["IdContingent"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewEmployeeContingentValue.Columns["IdContingent"].Caption + "' é obrigatório. ";
        }
    }

    /// <summary>
    /// Same start defaults as a new assignment: today and a fixed far-future end date.
    /// </summary>
    protected void ASPxGridViewEmployeeContingentValue_InitNewRow(object sender, DevExpress.Web.Data.ASPxDataInitNewRowEventArgs e)
    {
        e.NewValues["StartDate"] = DateTime.Now.Date;
        e.NewValues["EndDate"] = new DateTime(2100, 12, 31);
    }

    /// <summary>
    /// Bulk delete of selected values, following the same rules as the other bulk deletes.
    /// </summary>
    protected void ASPxButtonDeleteEmployeeContingentValue_Click(object sender, EventArgs e)
    {
        try
        {
            List<object> SelectedFields = ASPxGridViewEmployeeContingentValue.GetSelectedFieldValues("IdEmployeesContingentValues");
            if (SelectedFields.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning", "");
                return;
            }
            var allDeleted = true;

            foreach (object obj in SelectedFields)
            {
                Guid idToDelete = Guid.Parse(obj.ToString());
                EmployeeContingentValueDto dto = EmployeeAggregate.EmployeeContingentValueList.FirstOrDefault(x => x.IdEmployeesContingentValues == idToDelete);
                if (dto != null)
                {
                    if (CrudService.Delete<EmployeeContingentValueDto>(idToDelete))
                        EmployeeAggregate.EmployeeContingentValueList.Remove(dto);
                    else
                        allDeleted = false;
                }
            }
            if (allDeleted)
                ShowAlertBox(string.Format(Resx.DeletedSuccessfullyPersonalized, Resx.CityOfWork), "Success", "");
            BindEmployeeContingentValue();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete EmployeeContingentValue! ", ex);
        }
    }

    /// <summary>
    /// Supplies the three unbound columns from the bound fields of each row. Requests that are not
    /// reads are ignored. For example, a contingent with DaysOrHours 2, BalanceHours 16 and
    /// UsedHours 4.5 shows DynamicBalance 16, DynamicUsed 4.5 and DynamicAvailable 11.5.
    /// </summary>
    protected void ASPxGridViewEmployeeContingentValue_CustomUnboundColumnData(object sender, DevExpress.Web.ASPxGridViewColumnDataEventArgs e)
    {
        if (!e.IsGetData) return;

        // Get IdContingent from the row
        Guid idContingent = (Guid)e.GetListSourceFieldValue("IdContingent");

        // The float casts unbox the row's fields, so the data source must hold them as float.
        if (e.Column.FieldName == "DynamicBalance")
        {
            // Search EmployeeContingentList by IdContingent to find DaysOrHours for this contingent instance
            float value = GetEmployeeContingentDisplayAmount(
                idContingent,
                (float)e.GetListSourceFieldValue("BalanceDays"),
                (float)e.GetListSourceFieldValue("BalanceHours"));
            e.Value = value;
        }
        else if (e.Column.FieldName == "DynamicUsed")
        {
            float value = GetEmployeeContingentDisplayAmount(
                idContingent,
                (float)e.GetListSourceFieldValue("UsedDays"),
                (float)e.GetListSourceFieldValue("UsedHours"));
            e.Value = value;
        }
        else if (e.Column.FieldName == "DynamicAvailable")
        {
            float balance = GetEmployeeContingentDisplayAmount(
                idContingent,
                (float)e.GetListSourceFieldValue("BalanceDays"),
                (float)e.GetListSourceFieldValue("BalanceHours"));
            float used = GetEmployeeContingentDisplayAmount(
                idContingent,
                (float)e.GetListSourceFieldValue("UsedDays"),
                (float)e.GetListSourceFieldValue("UsedHours"));

            // The available amount is computed only after both figures are in the same unit,
            // because each one goes through the same days-or-hours choice.
            float value = balance - used;
            e.Value = value;
        }
    }

    /// <summary>
    /// Chooses which of the two figures to show. DaysOrHours comes from the employee's first
    /// assignment for this contingent, then from the auxiliary Contingents table, and is 1 when
    /// neither has it. For example, with no assignment and the table giving 2, a row with 3 days
    /// and 24 hours shows 24.
    /// </summary>
    private float GetEmployeeContingentDisplayAmount(Guid idContingent, float daysValue, float hoursValue)
    {
        EmployeeContingentDto employeeContingent = EmployeeAggregate?.EmployeeContingentList?.FirstOrDefault(x => x.IdContingent == idContingent);
        int daysOrHours = employeeContingent?.DaysOrHours ??
            TimeTrackLogic.Logic.AuxiliarTables.Contingents.FirstOrDefault(c => c.IdContingent == idContingent)?.DaysOrHours ?? 1;

        // 1 = Days, 2 = Hours
        return daysOrHours == 2 ? hoursValue : daysValue;
    }

    /// <summary>
    /// Manual recalculation button. Unlike the silent recalculations after insert and update, this
    /// one passes true so that the alert box is shown.
    /// </summary>
    protected void ASPxButtonRecalculateContingentValues_Click(object sender, EventArgs e)
    {
        RecalculateAndBindEmployeeContingentValues(true); // Recalculate with alert box
    }

    #endregion

}

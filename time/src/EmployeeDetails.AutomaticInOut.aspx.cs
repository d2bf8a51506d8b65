/*
 * Code-behind handlers for an employee details page that edit four employee-linked lists in grids
 * (scheduled automatic entries and exits, work regimes, zones and task assignments) and recompute
 * contingent values. Every insert, update and delete follows one path: it reads the edited values,
 * writes the record through CrudService, mirrors the change in the matching EmployeeAggregate
 * list, cancels the grid's own data operation and rebinds the grid from that list.
 * EmployeeAggregate is the shared in-memory state, so the lists and storage only stay in step
 * while each handler updates both. The grid runs each RowValidating handler before insert or
 * update, and that handler must reject nulls that the direct casts there cannot take; InitNewRow
 * handlers fill the defaults that a new row starts with.
 */
using DevExpress.Web;
using DevExpress.Web.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.Dtos.Aggregates;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;

public partial class EmployeeDetails : BasePageExtended
{

    /// <summary>
    /// Recomputes contingents for the current employee, refreshes the value list from the
    /// repository and rebinds its grid; showSuccessAlert only controls whether a confirmation box
    /// follows a run that finished without error.
    /// </summary>
    private void RecalculateAndBindEmployeeContingentValues(bool showSuccessAlert)
    {
        try
        {
            // With no employee or no contingent list there is nothing to compute, so the method
            // exits without rebinding or alerting.
            if (EmployeeAggregate?.Employee == null || EmployeeAggregate.EmployeeContingentList == null)
                return;

            // The contingent list is passed as a new list built by ToList, so the calculation gets
            // its own list and cannot add to or remove from the aggregate's collection.
            Core.CalcEmployeeContingent(EmployeeAggregate.Employee, EmployeeAggregate.EmployeeContingentList.ToList(), DateTime.Now);

            // Second pass: for each contingent, every reason linked to it through the idContingent
            // column triggers one value recalculation for this employee, so two contingents with
            // three reasons each give six calls.
            foreach (var contingent in EmployeeAggregate.EmployeeContingentList)
            {
                var reasons = CrudService.GetByColumn<ReasonContingentDto>(contingent.IdContingent, "idContingent").ToList();
                if (reasons != null && reasons.Count > 0)
                {
                    foreach (var reason in reasons)
                    {
                        Core.RecalcEmployeeContingentValues(
                            EmployeeAggregate.Employee.IdEmployees,
                            DateTime.Now,
                            reason.IdReasons);
                    }
                }
            }

            // The value list is replaced by a fresh read from the repository rather than patched,
            // so the grid shows what the recalculation stored.
            EmployeeAggregate.EmployeeContingentValueList = new System.ComponentModel.BindingList<EmployeeContingentValueDto>(
                Logic.EmployeeRepository.GetEmployeeContingentValueListDto(new List<Guid> { EmployeeAggregate.Employee.IdEmployees }));

            BindEmployeeContingentValue();

            if (showSuccessAlert)
                ShowAlertBox(string.Format(track.resources.Resources.Localization.Resx.RecalculationCompletedSuccessfully), "Success", "");
        }
        catch (Exception ex)
        {
            // Any exception is logged and swallowed, so a failure part-way leaves earlier
            // recalculations in place, skips the rebind and shows no alert.
            AppLog.Log.Error("Error RecalculateAndBindEmployeeContingentValues! ", ex);
        }
    }

    /// <summary>
    /// Builds a new automatic entry from the edit form, stores it, and adds it to the aggregate
    /// list that the grid is bound to.
    /// </summary>
    protected void ASPxGridViewEmployeeAutomaticInOut_RowInserting(object sender, ASPxDataInsertingEventArgs e)
    {
        // Time keeps only the text after the first space in the value's string form, so a value
        // printed as a date, a space and 08:30:00 yields 08:30:00; a string without a space makes
        // the index throw. LastRun starts at BeginDate, and DaysToRepeat comes from the list box
        // in the edit template, not from NewValues.
        var newEntry = new EmployeeAutomaticInOutDto
        {
            IdEmployee = EmployeeAggregate.Employee.IdEmployees,
            AccordingToSchedule = Convert.ToInt32(e.NewValues["AccordingToSchedule"]),
            MovimentType = (Guid)e.NewValues["MovimentType"],
            BeginDate = (DateTime)e.NewValues["BeginDate"],
            EndDate = (DateTime)e.NewValues["EndDate"],
            Time = e.NewValues["Time"].ToString().Split(' ')[1],
            Active = Convert.ToInt32(e.NewValues["Active"]),
            DaysToRepeat = GetDaysToRepeat(sender),
            LastRun = (DateTime)e.NewValues["BeginDate"],
            OnlyAddIfHaveMovements = Convert.ToBoolean(e.NewValues["OnlyAddIfHaveMovements"]),
            RandomTime = (DateTime)e.NewValues["RandomTime"],
            AddEntryExitMovements = Convert.ToBoolean(e.NewValues["AddEntryExitMovements"]),
            AddBreakMovements = Convert.ToBoolean(e.NewValues["AddBreakMovements"])
        };

        // The result of Add is not checked, so the row goes into the aggregate list even if
        // storage rejected it.
        CrudService.Add(newEntry);
        EmployeeAggregate.EmployeeAutomaticInOutList.Add(newEntry);

        // Cancelling stops the grid from running its own insert on a row that CrudService has
        // already stored; CancelEdit then closes the edit form and the rebind shows the updated
        // aggregate list.
        e.Cancel = true;
        ASPxGridViewEmployeeAutomaticInOut.CancelEdit();
        BindEmployeeAutomaticInOut();
    }

    /// <summary>
    /// Removes the row from storage first, then from the aggregate only if that succeeded. An id
    /// not found in the aggregate is ignored, and nothing is deleted from storage either.
    /// </summary>
    protected void ASPxGridViewEmployeeAutomaticInOut_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdEmployeesAutomaticInsOuts"];
        var entity = EmployeeAggregate.EmployeeAutomaticInOutList.FirstOrDefault(x => x.IdEmployeesAutomaticInsOuts == id);
        if (entity != null)
        {
            if (CrudService.Delete<EmployeeAutomaticInOutDto>(id))
                EmployeeAggregate.EmployeeAutomaticInOutList.Remove(entity);
        }

        // Cancelled whether or not the delete worked, so the grid never deletes on its own; the
        // rebind shows whatever the aggregate list now holds.
        e.Cancel = true;
        BindEmployeeAutomaticInOut();
    }

    /// <summary>
    /// Changes the aggregate's instance in place and then saves it, so the grid and storage see the
    /// same object. If the key is not in the aggregate list, nothing is saved but the edit form
    /// still closes.
    /// </summary>
    protected void ASPxGridViewEmployeeAutomaticInOut_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        Guid idToUpdate = (Guid)e.Keys["IdEmployeesAutomaticInsOuts"];
        var entity = EmployeeAggregate.EmployeeAutomaticInOutList.FirstOrDefault(x => x.IdEmployeesAutomaticInsOuts == idToUpdate);

        if (entity != null)
        {
            entity.AccordingToSchedule = Convert.ToInt32(e.NewValues["AccordingToSchedule"]);
            entity.MovimentType = (Guid)e.NewValues["MovimentType"];
            entity.BeginDate = (DateTime)e.NewValues["BeginDate"];
            entity.EndDate = (DateTime)e.NewValues["EndDate"];
            // Same rule as on insert: the token after the first space of the value's string form
            // becomes the stored time.
            entity.Time = e.NewValues["Time"].ToString().Split(' ')[1];
            entity.Active = Convert.ToInt32(e.NewValues["Active"]);
            entity.DaysToRepeat = GetDaysToRepeat(sender);
            // Every update resets LastRun to BeginDate, just as the reset button does.
            entity.LastRun = (DateTime)e.NewValues["BeginDate"];
            entity.OnlyAddIfHaveMovements = Convert.ToBoolean(e.NewValues["OnlyAddIfHaveMovements"]);
            entity.RandomTime = (DateTime)e.NewValues["RandomTime"];
            entity.AddEntryExitMovements = Convert.ToBoolean(e.NewValues["AddEntryExitMovements"]);
            entity.AddBreakMovements = Convert.ToBoolean(e.NewValues["AddBreakMovements"]);

            CrudService.Update(entity);
        }

        e.Cancel = true;
        ASPxGridViewEmployeeAutomaticInOut.CancelEdit();
        BindEmployeeAutomaticInOut();
    }

    /// <summary>
    /// EndDate, MovimentType, BeginDate, Time and RandomTime are checked here, because the direct
    /// casts in insert and update throw if these values are null.
    /// </summary>
    protected void ASPxGridViewEmployeeAutomaticInOut_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        // Filling Errors with a column key marks that editor and stops the grid from committing,
        // so RowUpdating and RowInserting never see a null here. RowError builds up one sentence
        // per missing field.
        if (e.NewValues["EndDate"] == null)
        {
            e.Errors[ASPxGridViewEmployeeAutomaticInOut.Columns["EndDate"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewEmployeeAutomaticInOut.Columns["EndDate"].Caption + "' é obrigatório. ";
        }
        // Active, AccordingToSchedule and the boolean flags are not checked because Convert maps
        // null to 0 or false rather than throwing.
        foreach (var field in new[] { "MovimentType", "BeginDate", "Time", "RandomTime" })
        {
            if (e.NewValues[field] == null)
            {
                e.Errors[ASPxGridViewEmployeeAutomaticInOut.Columns[field]] = "Campo obrigatório";
                e.RowError += "O campo '" + ASPxGridViewEmployeeAutomaticInOut.Columns[field].Caption + "' é obrigatório. ";
            }
        }
    }

    /// <summary>
    /// Defaults for a new automatic entry: it starts today, runs until a far-off end date, is
    /// active and has both movement kinds on.
    /// </summary>
    protected void ASPxGridViewEmployeeAutomaticInOut_InitNewRow(object sender, DevExpress.Web.Data.ASPxDataInitNewRowEventArgs e)
    {
        e.NewValues["AccordingToSchedule"] = 1;
        e.NewValues["MovimentType"] = AppIdentifiers.idMovimentsTypeEntryWork;
        e.NewValues["Time"] = "00:00";
        e.NewValues["BeginDate"] = DateTime.Now.Date;
        e.NewValues["EndDate"] = new DateTime(2100, 12, 31);
        e.NewValues["Active"] = 1;
        // This default string uses semicolons, while GetDaysToRepeat joins selected days with
        // commas.
        e.NewValues["DaysToRepeat"] = "1;2;3;4;5;6;7;";
        e.NewValues["OnlyAddIfHaveMovements"] = false;
        e.NewValues["RandomTime"] = DateTime.Now.Date;
        e.NewValues["AddEntryExitMovements"] = true;
        e.NewValues["AddBreakMovements"] = true;
    }

    /// <summary>
    /// Bulk delete of the selected automatic entries; each selected id is removed from storage,
    /// then from the aggregate list if storage reported success.
    /// </summary>
    protected void ASPxButtonDeleteEmployeeAutomaticInOut_Click(object sender, EventArgs e)
    {
        try
        {
            var selectedIds = ASPxGridViewEmployeeAutomaticInOut.GetSelectedFieldValues("IdEmployeesAutomaticInsOuts");
            // With no selection, only a warning is shown and the grid is not rebound.
            if (selectedIds.Count == 0)
            {
                ShowAlertBox(track.resources.Resources.Localization.Resx.YouHaveToChooseALineToDelete, "Warning", "");
                return;
            }

            var allDeleted = true;

            foreach (var id in selectedIds)
            {
                // Selected ids not found in the aggregate list are skipped without clearing
                // allDeleted, so they do not block the success message.
                Guid idToDelete = Guid.Parse(id.ToString());
                var entity = EmployeeAggregate.EmployeeAutomaticInOutList.FirstOrDefault(x => x.IdEmployeesAutomaticInsOuts == idToDelete);
                if (entity != null)
                {
                    if (CrudService.Delete<EmployeeAutomaticInOutDto>(idToDelete))
                        EmployeeAggregate.EmployeeAutomaticInOutList.Remove(entity);
                    else
                        allDeleted = false;
                    
                }
            }

            // The success box appears only when no Delete call returned false; the grid is rebound
            // in both cases so that rows already removed disappear.
            if (allDeleted)
                ShowAlertBox(string.Format(track.resources.Resources.Localization.Resx.DeletedSuccessfullyPersonalized, track.resources.Resources.Localization.Resx.AutomaticInsAndOuts), "Success", "");
            BindEmployeeAutomaticInOut();
        }
        catch (Exception ex)
        {
            // An exception, such as a selected value that Guid.Parse rejects, ends the loop: rows
            // deleted before it stay deleted, but the grid is not rebound.
            AppLog.Log.Error("Error delete EmployeeAutomaticInOut! ", ex);
        }
    }

    /// <summary>
    /// Sets LastRun back to BeginDate on the selected automatic entries and saves each one, so
    /// processing counts from the start date again.
    /// </summary>
    protected void ASPxButtonResetAuto_Click(object sender, EventArgs e)
    {
        try
        {
            var selectedIds = ASPxGridViewEmployeeAutomaticInOut.GetSelectedFieldValues("IdEmployeesAutomaticInsOuts");

            if (selectedIds.Count == 0)
            {
                ShowAlertBox(track.resources.Resources.Localization.Resx.YouMustChooseTheLineToRestart, "Warning", "");
                return;
            }

            foreach (var item in selectedIds)
            {
                // Guid.Parse runs inside the predicate, so a selected value that is not a GUID
                // throws here and the catch below handles it.
                var entity = EmployeeAggregate.EmployeeAutomaticInOutList.FirstOrDefault(x => x.IdEmployeesAutomaticInsOuts == Guid.Parse(item.ToString()));

                if (entity != null)
                {
                    entity.LastRun = entity.BeginDate;
                    CrudService.Update(entity);
                }
            }

            // Shown after the loop even when none of the selected ids matched an entry; the grid
            // is not rebound.
            ShowAlertBox(string.Format(track.resources.Resources.Localization.Resx.UpdatedSuccessfullyPersonalized, track.resources.Resources.Localization.Resx.AutomaticInsAndOuts), "Success", "");
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("", ex);
        }
    }

    /// <summary>
    /// Reads the days chosen in the edit row's list box and joins them with commas, so selected
    /// values "1", "3" and "5" give "1,3,5".
    /// </summary>
    private string GetDaysToRepeat(object sender)
    {
        ASPxGridView grid = (ASPxGridView)sender;
        GridViewDataColumn daysToRepeatColumn = grid.Columns["DaysToRepeatString"] as GridViewDataColumn;
        // An empty string is returned when the column is missing or not a data column, and
        // likewise when the template holds no list box, so insert and update then store no days.
        if (daysToRepeatColumn == null)
            return string.Empty;

        ASPxListBox listBox = grid.FindEditRowCellTemplateControl(daysToRepeatColumn, "ASPxListBoxDaysToRepeat") as DevExpress.Web.ASPxListBox;

        if (listBox == null)
            return string.Empty;

        // Cast<string> throws if any selected value is not a string.
        var selectedValues = listBox.SelectedValues.Cast<string>().ToList();
        return string.Join(",", selectedValues);
    }

    /// <summary>
    /// Restores a row's saved days into the list box each time that box is bound inside the grid's
    /// edit template.
    /// </summary>
    protected void ASPxListBoxDaysToRepeat_DataBound(object sender, EventArgs e)
    {
        DevExpress.Web.ASPxListBox listBox = (DevExpress.Web.ASPxListBox)sender;
        // Clearing first keeps a selection from a previously edited row from carrying over; a new
        // row has no key yet, so its box stays empty.
        listBox.UnselectAll();

        if (listBox.NamingContainer is GridViewEditItemTemplateContainer container)
        {
            var visibleIndex = container.VisibleIndex;
            var currentGrid = container.Grid;

            if (container.Grid.GetRowValues(visibleIndex, currentGrid.KeyFieldName) != null)
            {
                Guid rowKey = Guid.Parse(container.Grid.GetRowValues(visibleIndex, currentGrid.KeyFieldName).ToString());

                var entity = EmployeeAggregate.EmployeeAutomaticInOutList.FirstOrDefault(x => x.IdEmployeesAutomaticInsOuts == rowKey);
                if (entity != null)
                {
                    // The aggregate list, not storage, supplies the saved days, so it must already
                    // hold the row being edited.
                    SetValuesToDevExpressListBox(listBox, entity.DaysToRepeat);
                }
            }
        }
    }

    /// <summary>
    /// Runs automatic entry and exit processing for this employee only; nothing is rebound
    /// afterwards, and exceptions are not caught here.
    /// </summary>
    protected void ASPxButtonProcess_Click(object sender, EventArgs e)
    {
        Core.CheckAutomaticInsOuts(EmployeeAggregate.Employee.IdEmployees);
    }

    // Employee Work Regime GridView Methods
    protected void ASPxGridViewEmployeeWorkRegime_RowInserting(object sender, ASPxDataInsertingEventArgs e)
    {
        // EndDate uses a nullable cast, so an empty end date is stored as null and the regime
        // stays open-ended.
        var newEntry = new EmployeeWorkRegimeDto
        {
            IdEmployee = EmployeeAggregate.Employee.IdEmployees,
            StartDate = (DateTime)e.NewValues["StartDate"],
            EndDate = (DateTime?)e.NewValues["EndDate"],
            NumberDays = Convert.ToInt32(e.NewValues["NumberDays"]),
            PeriodType = Convert.ToInt32(e.NewValues["PeriodType"]),
            IsActive = Convert.ToBoolean(e.NewValues["IsActive"])
        };

        // As with the other grids, the aggregate list gets the new row whatever Add did in
        // storage.
        CrudService.Add(newEntry);
        EmployeeAggregate.EmployeeWorkRegimeList.Add(newEntry);

        // Cancelling keeps the grid from repeating an insert that CrudService has already done;
        // the rebind draws from the aggregate list.
        e.Cancel = true;
        ASPxGridViewEmployeeWorkRegime.CancelEdit();
        BindEmployeeWorkRegime();
    }

    /// <summary>
    /// Deletes from storage first and drops the row from the aggregate only if that succeeded; an
    /// unknown id changes nothing.
    /// </summary>
    protected void ASPxGridViewEmployeeWorkRegime_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        Guid id = (Guid)e.Keys["Id"];
        var entity = EmployeeAggregate.EmployeeWorkRegimeList.FirstOrDefault(x => x.Id == id);
        if (entity != null)
        {
            if (CrudService.Delete<EmployeeWorkRegimeDto>(id))
                EmployeeAggregate.EmployeeWorkRegimeList.Remove(entity);
        }

        e.Cancel = true;
        BindEmployeeWorkRegime();
    }

    /// <summary>
    /// Updates the aggregate's instance in place and saves it; an unknown key skips the save but
    /// still closes the editor.
    /// </summary>
    protected void ASPxGridViewEmployeeWorkRegime_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        Guid id = (Guid)e.Keys["Id"];
        var entity = EmployeeAggregate.EmployeeWorkRegimeList.FirstOrDefault(x => x.Id == id);

        if (entity != null)
        {
            entity.StartDate = (DateTime)e.NewValues["StartDate"];
            // A cleared end date arrives as null and is kept as null, since the cast is to a
            // nullable DateTime.
            entity.EndDate = (DateTime?)e.NewValues["EndDate"];
            entity.NumberDays = Convert.ToInt32(e.NewValues["NumberDays"]);
            entity.PeriodType = Convert.ToInt32(e.NewValues["PeriodType"]);
            entity.IsActive = Convert.ToBoolean(e.NewValues["IsActive"]);

            CrudService.Update(entity);
        }

        e.Cancel = true;
        ASPxGridViewEmployeeWorkRegime.CancelEdit();
        BindEmployeeWorkRegime();
    }

    /// <summary>
    /// StartDate is checked because the cast on insert and update throws on null; EndDate may stay
    /// empty.
    /// </summary>
    protected void ASPxGridViewEmployeeWorkRegime_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        if (e.NewValues["StartDate"] == null)
        {
            e.Errors[ASPxGridViewEmployeeWorkRegime.Columns["StartDate"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewEmployeeWorkRegime.Columns["StartDate"].Caption + "' é obrigatório. ";
        }
        // NumberDays must be a positive whole number, so 0 or an empty value is rejected. A value
        // that Convert.ToInt32 cannot parse throws instead of adding an error.
        if (e.NewValues["NumberDays"] == null || Convert.ToInt32(e.NewValues["NumberDays"]) <= 0)
        {
            e.Errors[ASPxGridViewEmployeeWorkRegime.Columns["NumberDays"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewEmployeeWorkRegime.Columns["NumberDays"].Caption + "' é obrigatório. ";
        }
    }

    /// <summary>
    /// New regimes start today with no end date and are active.
    /// </summary>
    protected void ASPxGridViewEmployeeWorkRegime_InitNewRow(object sender, DevExpress.Web.Data.ASPxDataInitNewRowEventArgs e)
    {
        e.NewValues["StartDate"] = DateTime.Now.Date;
        e.NewValues["EndDate"] = null;
        // NumberDays starts at 0, which the validation rejects, so the user must enter a positive
        // value before the row can be saved.
        e.NewValues["NumberDays"] = 0;
        e.NewValues["PeriodType"] = 0;
        e.NewValues["IsActive"] = true;
    }

    /// <summary>
    /// Bulk delete of the selected work regimes; ids missing from the aggregate are skipped, and a
    /// failed storage delete only blocks the success box.
    /// </summary>
    protected void ASPxButtonDeleteEmployeeWorkRegime_Click(object sender, EventArgs e)
    {
        try
        {
            var selectedIds = ASPxGridViewEmployeeWorkRegime.GetSelectedFieldValues("Id");
            if (selectedIds.Count == 0)
            {
                ShowAlertBox(track.resources.Resources.Localization.Resx.YouHaveToChooseALineToDelete, "Warning", "");
                return;
            }

            var allDeleted = true;

            foreach (var id in selectedIds)
            {
                Guid idToDelete = Guid.Parse(id.ToString());
                var entity = EmployeeAggregate.EmployeeWorkRegimeList.FirstOrDefault(x => x.Id == idToDelete);
                if (entity != null)
                {
                    if (CrudService.Delete<EmployeeWorkRegimeDto>(idToDelete))
                        EmployeeAggregate.EmployeeWorkRegimeList.Remove(entity);
                    else
                        allDeleted = false;
                }
            }

            // The label in this message is a fixed literal, not a resource entry.
            if (allDeleted)
                ShowAlertBox(string.Format(track.resources.Resources.Localization.Resx.DeletedSuccessfullyPersonalized, "Grupo de regime"), "Success", "");
            BindEmployeeWorkRegime();
        }
        catch (Exception ex)
        {
            // An exception ends the loop; earlier deletions stand, but the grid is not rebound.
            AppLog.Log.Error("Error delete EmployeeWorkRegime! ", ex);
        }
    }

    // Employee Zone GridView Methods
    protected void ASPxGridViewEmployeeZone_RowInserting(object sender, ASPxDataInsertingEventArgs e)
    {
        // A zone link holds only the employee and the chosen zone id; the cast relies on
        // RowValidating having rejected a null zone.
        var newEntry = new EmployeeZoneDto
        {
            IdEmployees = EmployeeAggregate.Employee.IdEmployees,
            IdZones = (Guid)e.NewValues["IdZones"],
        };

        // Stored, then mirrored in the aggregate list, whose contents the grid shows after the
        // rebind.
        CrudService.Add(newEntry);
        EmployeeAggregate.EmployeeZoneList.Add(newEntry);

        e.Cancel = true;
        ASPxGridViewEmployeeZone.CancelEdit();
        BindEmployeeZone();
    }

    /// <summary>
    /// Same order as the other deletes: storage first, then the aggregate, and an unknown key is
    /// ignored.
    /// </summary>
    protected void ASPxGridViewEmployeeZone_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdEmployeesZones"];
        var entity = EmployeeAggregate.EmployeeZoneList.FirstOrDefault(x => x.IdEmployeesZones == id);
        if (entity != null)
        {
            if (CrudService.Delete<EmployeeZoneDto>(id))
                EmployeeAggregate.EmployeeZoneList.Remove(entity);
        }

        e.Cancel = true;
        BindEmployeeZone();
    }

    /// <summary>
    /// The zone is the only field a zone link has, so it is the only value that must be present.
    /// </summary>
    protected void ASPxGridViewEmployeeZone_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {

        if (e.NewValues["IdZones"] == null)
        {
            e.Errors[ASPxGridViewEmployeeZone.Columns["IdZones"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewEmployeeZone.Columns["IdZones"].Caption + "' é obrigatório. ";
        }
    }

    /// <summary>
    /// Bulk delete of the selected zone links. It follows the same rules as the other delete
    /// buttons: an empty selection only warns, and a failed Delete only blocks the success message.
    /// </summary>
    protected void ASPxButtonDeleteEmployeeZone_Click(object sender, EventArgs e)
    {
        try
        {
            var selectedIds = ASPxGridViewEmployeeZone.GetSelectedFieldValues("IdEmployeesZones");
            if (selectedIds.Count == 0)
            {
                ShowAlertBox(track.resources.Resources.Localization.Resx.YouHaveToChooseALineToDelete, "Warning", "");
                return;
            }

            var allDeleted = true;

            foreach (var id in selectedIds)
            {
                // Guid.Parse throws on a value it cannot read, which ends the loop in the catch
                // below without a rebind.
                Guid idToDelete = Guid.Parse(id.ToString());
                var entity = EmployeeAggregate.EmployeeZoneList.FirstOrDefault(x => x.IdEmployeesZones == idToDelete);
                if (entity != null)
                {
                    if (CrudService.Delete<EmployeeZoneDto>(idToDelete))
                        EmployeeAggregate.EmployeeZoneList.Remove(entity);
                    else
                        allDeleted = false;
                }
            }

            if (allDeleted)
                ShowAlertBox(string.Format(track.resources.Resources.Localization.Resx.DeletedSuccessfullyPersonalized, track.resources.Resources.Localization.Resx.CityOfWork), "Success", "");
            BindEmployeeZone();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete EmployeeZone! ", ex);
        }
    }

    #region Employee Task Management GridView Events

    /// <summary>
    /// A task link holds only the employee and the chosen task id; RowValidating keeps the cast
    /// from seeing null.
    /// </summary>
    protected void ASPxGridViewEmployeeTaskManagement_RowInserting(object sender, ASPxDataInsertingEventArgs e)
    {
        var newEntry = new EmployeeTaskManagementDto
        {
            IdEmployees = EmployeeAggregate.Employee.IdEmployees,
            IdTaskManagement = (Guid)e.NewValues["IdTaskManagement"],
        };

        // Add is not checked, so the aggregate list gains the row even if storage did not.
        CrudService.Add(newEntry);
        EmployeeAggregate.EmployeeTaskManagementList.Add(newEntry);

        // Cancelling stops the grid's own insert; CancelEdit closes the editor and the rebind
        // shows the aggregate list.
        e.Cancel = true;
        ASPxGridViewEmployeeTaskManagement.CancelEdit();
        BindEmployeeTaskManagement();
    }

    /// <summary>
    /// Removes the task link from storage and then from the aggregate list, but only if storage
    /// reports success; an unknown key changes nothing.
    /// </summary>
    protected void ASPxGridViewEmployeeTaskManagement_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdEmployeesTaskManagement"];
        var entity = EmployeeAggregate.EmployeeTaskManagementList.FirstOrDefault(x => x.IdEmployeesTaskManagement == id);
        if (entity != null)
        {
            if (CrudService.Delete<EmployeeTaskManagementDto>(id))
                EmployeeAggregate.EmployeeTaskManagementList.Remove(entity);
        }

        // The grid's own delete is always cancelled; the rebind shows the aggregate list as it now
        // stands.
        e.Cancel = true;
        BindEmployeeTaskManagement();
    }

    protected void ASPxGridViewEmployeeTaskManagement_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {

        // A missing task id is flagged on its column, so the grid does not commit and RowInserting
        // never casts a null.
        if (e.NewValues["IdTaskManagement"] == null)
        {
            e.Errors[ASPxGridViewEmployeeTaskManagement.Columns["IdTaskManagement"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewEmployeeTaskManagement.Columns["IdTaskManagement"].Caption + "' é obrigatório. ";
        }
    }

    #endregion
}

/*
 * Handles the editing events of five DevExpress grids on the employee details page: aptitude
 * exams, career functions, operational skills, skills and trainings. The career function,
 * operational skill, skill and training grids follow one cycle. InitNewRow seeds default values,
 * RowValidating flags required fields, and RowInserting, RowUpdating and RowDeleting write through
 * CrudService, mirror the change in the matching list on EmployeeAggregate, then call the grid's
 * Bind method. Those data events set e.Cancel, so the grid never runs its own data-source
 * operation. The delete buttons remove every selected row of their grid in one postback.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DevExpress.Web.Data;

using track.application.Dtos.Aggregates;
using track.domain.Entities;


using track.infrastructure.logging;
using track.domain.Helpers;
using track.resources.Resources.Localization;


public partial class EmployeeDetails : BasePageExtended
{
    #region AptitudeExamEmployee
    /// <summary>
    /// Runs before the grid accepts an edited row. Each missing value marks its column with an
    /// error and appends the column caption to RowError. Any non-empty RowError makes the grid keep
    /// the edit form open and shows the errors. With all three fields missing, RowError holds three
    /// sentences, one per column in the order checked.
    /// </summary>
    protected void ASPxGridViewAptitudeExamEmployee_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        // A null check only: an empty selection fails here, but any non-null value passes.
        if (e.NewValues["IdAptitudeExam"] == null)
        {
            e.Errors[ASPxGridViewAptitudeExamEmployee.Columns["IdAptitudeExam"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewAptitudeExamEmployee.Columns["IdAptitudeExam"].Caption + "' é obrigatório. ";
        }

        if (e.NewValues["ExameDate"] == null)
        {
            e.Errors[ASPxGridViewAptitudeExamEmployee.Columns["ExameDate"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewAptitudeExamEmployee.Columns["ExameDate"].Caption + "' é obrigatório. ";
        }

        if (e.NewValues["ExpirationDate"] == null)
        {
            e.Errors[ASPxGridViewAptitudeExamEmployee.Columns["ExpirationDate"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewAptitudeExamEmployee.Columns["ExpirationDate"].Caption + "' é obrigatório. ";
        }
    }

    /// <summary>
    /// Both dates start as today's date with no time part, so a new row passes the required-date
    /// checks unless the user clears them. The expiration date is not pushed past the exam date.
    /// </summary>
    protected void ASPxGridViewAptitudeExamEmployee_InitNewRow(object sender, DevExpress.Web.Data.ASPxDataInitNewRowEventArgs e)
    {
        e.NewValues["ExameDate"] = DateTime.Now.Date;
        e.NewValues["ExpirationDate"] = DateTime.Now.Date;
    }

    /// <summary>
    /// Deletes every row ticked in the aptitude exam grid, one service call per key. The in-memory
    /// list is only updated for rows the service reports as deleted.
    /// </summary>
    protected void ASPxButtonDeleteAptitudeExamEmployee_Click(object sender, EventArgs e)
    {

        try
        {
            // Returns the key value of each selected row, whether or not that row is on the
            // current page.
            List<object> keys = ASPxGridViewAptitudeExamEmployee.GetSelectedFieldValues("IdAptitudeExamsEmployee");


            // An empty selection shows a warning and stops before any service call or rebind.
            if (keys.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning", "");
                return;
            }
            // Only a Delete call that returns false clears this flag. A key with no matching item
            // in the aptitude exam list is skipped and leaves the flag as it is.
            var allDeleted = true;

            foreach (var key in keys)
            {
                // Parsing the string form accepts the key whether the grid hands it over as a Guid
                // or as a string. A value that is not a Guid throws and lands in the catch below.
                Guid idToDelete = Guid.Parse(key.ToString());

                var itemToRemove = EmployeeAggregate.AptitudeExamEmployeeList.FirstOrDefault(x => x.IdAptitudeExamsEmployee == idToDelete);
                // The service is only called for keys that exist in the aggregate list, so stale
                // selections never reach CrudService.
                if (itemToRemove != null)
                {
                    // The item leaves the list only after the service confirms the delete, which
                    // keeps the list in step with what was stored.
                    if (CrudService.Delete<AptitudeExamEmployeeDto>(idToDelete))
                        EmployeeAggregate.AptitudeExamEmployeeList.Remove(itemToRemove);
                    else
                        allDeleted = false;
                }

            }

            // A failed delete shows no alert at all. Rows removed earlier in the same loop stay
            // removed.
            if (allDeleted)
                ShowAlertBox(String.Format(Resx.DeletedSuccessfullyPersonalized, Resx.CityOfWork), "Success", "");

            // Runs after the loop so the grid is bound once to the list with all removals applied.
            // When an exception is thrown, the catch skips this call.
            BindAptitudeExamEmployee();
        }
        catch (Exception exc)
        {
            // Errors are only logged. The user sees no message, and items deleted before the
            // failure stay out of the list.
            AppLog.Log.Error("Error delete AptitudeExamEmployee! ", exc);
        }
    }
    #endregion

    #region EmployeeCareerFunction

    /// <summary>
    /// RowValidating has already rejected a null function or date, so the direct casts below can
    /// rely on those three values being present.
    /// </summary>
    protected void ASPxGridViewEmployeeCareerFunction_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        // The employee id comes from the loaded aggregate, not from the grid, so a new row always
        // belongs to the employee on this page.
        var itemToInsert = new EmployeeCareerFunctionDto()
        {
            IdEmployee = EmployeeAggregate.Employee.IdEmployees,
            IdCareerFunction = (System.Guid)e.NewValues["IdCareerFunction"],
            StartDate = (System.DateTime)e.NewValues["StartDate"],
            EndDate = (System.DateTime)e.NewValues["EndDate"],
        };

        // The service result is not checked. The item is added to the aggregate list whatever the
        // outcome.
        CrudService.Add<EmployeeCareerFunctionDto>(itemToInsert);
        EmployeeAggregate.EmployeeCareerFunctionList.Add(itemToInsert);

        // Cancelling stops the grid's own insert, which would otherwise run against its data
        // source. CancelEdit then closes the edit form that the cancelled insert would leave open.
        e.Cancel = true;
        ASPxGridViewEmployeeCareerFunction.CancelEdit();

        BindEmployeeCareerFunction();
    }

    /// <summary>
    /// Deletes the single row whose delete command was clicked in the grid.
    /// </summary>
    protected void ASPxGridViewEmployeeCareerFunction_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // The key is cast directly, so the grid's key field must hold a Guid.
        Guid id = (Guid)e.Keys["IdEmployeeCareerFunction"];

        var itemToDelete = EmployeeAggregate.EmployeeCareerFunctionList.FirstOrDefault(x => x.IdEmployeeCareerFunction == id);
        if (itemToDelete != null)
        {
            // If the service returns false, the item stays in the list and the row keeps showing
            // after the rebind. No message is shown.
            if (CrudService.Delete<EmployeeCareerFunctionDto>(id))
                EmployeeAggregate.EmployeeCareerFunctionList.Remove(itemToDelete);
        }

        // No CancelEdit here, because a row delete does not open an edit form.
        e.Cancel = true;
        BindEmployeeCareerFunction();
    }

    /// <summary>
    /// Changes the tracked DTO in place, then saves it. Because the list holds that same object,
    /// the aggregate list shows the new values without any re-add.
    /// </summary>
    protected void ASPxGridViewEmployeeCareerFunction_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdEmployeeCareerFunction"];
        var itemToUpdate = EmployeeAggregate.EmployeeCareerFunctionList.FirstOrDefault(x => x.IdEmployeeCareerFunction == id);
        // An id missing from the list saves nothing, but the edit is still cancelled and the form
        // closed.
        if (itemToUpdate != null)
        {
            itemToUpdate.IdCareerFunction = (Guid)e.NewValues["IdCareerFunction"];
            itemToUpdate.StartDate = (System.DateTime)e.NewValues["StartDate"];
            itemToUpdate.EndDate = (System.DateTime)e.NewValues["EndDate"];
            // The service result is not checked. The in-memory values are already changed even if
            // the save fails.
            CrudService.Update<EmployeeCareerFunctionDto>(itemToUpdate);
        }
        e.Cancel = true;
        ASPxGridViewEmployeeCareerFunction.CancelEdit();

        BindEmployeeCareerFunction();
    }

    /// <summary>
    /// Same required-field pattern as the aptitude exam grid. It keeps the Guid and DateTime casts
    /// in RowInserting and RowUpdating from meeting null, since those events only run after
    /// validation passes.
    /// </summary>
    protected void ASPxGridViewEmployeeCareerFunction_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        if (e.NewValues["IdCareerFunction"] == null)
        {
            e.Errors[ASPxGridViewEmployeeCareerFunction.Columns["IdCareerFunction"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewEmployeeCareerFunction.Columns["IdCareerFunction"].Caption + "' é obrigatório. ";
        }

        if (e.NewValues["StartDate"] == null)
        {
            e.Errors[ASPxGridViewEmployeeCareerFunction.Columns["StartDate"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewEmployeeCareerFunction.Columns["StartDate"].Caption + "' é obrigatório. ";
        }

        if (e.NewValues["EndDate"] == null)
        {
            e.Errors[ASPxGridViewEmployeeCareerFunction.Columns["EndDate"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewEmployeeCareerFunction.Columns["EndDate"].Caption + "' é obrigatório. ";
        }
    }

    /// <summary>
    /// Start and end both default to today, so the new row passes validation at once. The grid
    /// allows an end date equal to the start date.
    /// </summary>
    protected void ASPxGridViewEmployeeCareerFunction_InitNewRow(object sender, DevExpress.Web.Data.ASPxDataInitNewRowEventArgs e)
    {
        e.NewValues["StartDate"] = DateTime.Now.Date;
        e.NewValues["EndDate"] = DateTime.Now.Date;
    }

    /// <summary>
    /// Same bulk delete as the aptitude exam button, applied to the career function list and grid.
    /// </summary>
    protected void ASPxButtonDeleteEmployeeCareerFunction_Click(object sender, EventArgs e)
    {

        try
        {
            List<object> keys = ASPxGridViewEmployeeCareerFunction.GetSelectedFieldValues("IdEmployeeCareerFunction");


            if (keys.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning", "");
                return;
            }
            // Stays true when a selected key is not in the list. It only turns false on a service
            // refusal.
            var allDeleted = true;

            foreach (var key in keys)
            {
                // The parsed key is matched against IdEmployeeCareerFunction, the same field read
                // from the selection above.
                Guid idToDelete = Guid.Parse(key.ToString());

                var itemToRemove = EmployeeAggregate.EmployeeCareerFunctionList.FirstOrDefault(x => x.IdEmployeeCareerFunction == idToDelete);
                if (itemToRemove != null)
                {
                    if (CrudService.Delete<EmployeeCareerFunctionDto>(idToDelete))
                        EmployeeAggregate.EmployeeCareerFunctionList.Remove(itemToRemove);
                    else
                        allDeleted = false;
                }

            }

            // The success message is built from the same resource arguments as in the aptitude
            // exam handler.
            if (allDeleted)
                ShowAlertBox(String.Format(Resx.DeletedSuccessfullyPersonalized, Resx.CityOfWork), "Success", "");

            // Skipped when an exception is thrown, because control jumps to the catch.
            BindEmployeeCareerFunction();
        }
        catch (Exception exc)
        {
            AppLog.Log.Error("Error delete EmployeeCareerFunction! ", exc);
        }
    }
    #endregion

    #region EmployeeOperationalSkill
    /// <summary>
    /// Validation guarantees IdOperationalRequirements and DateEnd are non-null, which the casts
    /// below need. The DTO uses IdEmployees rather than IdEmployee for the owner key.
    /// </summary>
    protected void ASPxGridViewEmployeeOperationalSkill_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        var itemToInsert = new EmployeeOperationalSkillDto()
        {
            IdEmployees = EmployeeAggregate.Employee.IdEmployees,
            IdOperationalRequirements = (System.Guid)e.NewValues["IdOperationalRequirements"],
            DateEnd = (System.DateTime)e.NewValues["DateEnd"],
        };

        // The item enters the aggregate list right after the add, whatever the service returns.
        CrudService.Add<EmployeeOperationalSkillDto>(itemToInsert);
        EmployeeAggregate.EmployeeOperationalSkillList.Add(itemToInsert);

        // Stops the grid's own insert and closes the edit form. The grid then shows what the Bind
        // call below provides.
        e.Cancel = true;
        ASPxGridViewEmployeeOperationalSkill.CancelEdit();

        BindEmployeeOperationalSkill();
    }

    /// <summary>
    /// The key field is IdEmployeeOperationalSkill, and its value must be a Guid for the cast to
    /// succeed.
    /// </summary>
    protected void ASPxGridViewEmployeeOperationalSkill_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdEmployeeOperationalSkill"];

        var itemToDelete = EmployeeAggregate.EmployeeOperationalSkillList.FirstOrDefault(x => x.IdEmployeeOperationalSkill == id);
        if (itemToDelete != null)
        {
            // Only a confirmed delete removes the item from the list. A refusal leaves the row in
            // place with no message.
            if (CrudService.Delete<EmployeeOperationalSkillDto>(id))
                EmployeeAggregate.EmployeeOperationalSkillList.Remove(itemToDelete);
        }

        e.Cancel = true;
        BindEmployeeOperationalSkill();
    }

    /// <summary>
    /// Copies both editable values onto the tracked DTO, then saves it. The list and the grid share
    /// that object, so no re-lookup is needed.
    /// </summary>
    protected void ASPxGridViewEmployeeOperationalSkill_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdEmployeeOperationalSkill"];
        var itemToUpdate = EmployeeAggregate.EmployeeOperationalSkillList.FirstOrDefault(x => x.IdEmployeeOperationalSkill == id);
        if (itemToUpdate != null)
        {
            itemToUpdate.IdOperationalRequirements = (Guid)e.NewValues["IdOperationalRequirements"];
            itemToUpdate.DateEnd = (System.DateTime)e.NewValues["DateEnd"];
            CrudService.Update<EmployeeOperationalSkillDto>(itemToUpdate);
        }
        e.Cancel = true;
        ASPxGridViewEmployeeOperationalSkill.CancelEdit();
        BindEmployeeOperationalSkill();
    }

    /// <summary>
    /// Only two fields are required here, matching the two values RowInserting and RowUpdating
    /// cast.
    /// </summary>
    protected void ASPxGridViewEmployeeOperationalSkill_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        if (e.NewValues["IdOperationalRequirements"] == null)
        {
            e.Errors[ASPxGridViewEmployeeOperationalSkill.Columns["IdOperationalRequirements"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewEmployeeOperationalSkill.Columns["IdOperationalRequirements"].Caption + "' é obrigatório. ";
        }

        if (e.NewValues["DateEnd"] == null)
        {
            e.Errors[ASPxGridViewEmployeeOperationalSkill.Columns["DateEnd"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewEmployeeOperationalSkill.Columns["DateEnd"].Caption + "' é obrigatório. ";
        }
    }

    /// <summary>
    /// Only DateEnd gets a default. IdOperationalRequirements starts empty, so the user must pick
    /// one before validation passes.
    /// </summary>
    protected void ASPxGridViewEmployeeOperationalSkill_InitNewRow(object sender, DevExpress.Web.Data.ASPxDataInitNewRowEventArgs e)
    {
        e.NewValues["DateEnd"] = DateTime.Now.Date;
    }

    /// <summary>
    /// Bulk delete for the operational skill grid, with the same flow as the other delete buttons:
    /// warn on empty selection, delete each known key, alert only if no delete was refused, then
    /// rebind.
    /// </summary>
    protected void ASPxButtonDeleteEmployeeOperationalSkill_Click(object sender, EventArgs e)
    {

        try
        {
            List<object> keys = ASPxGridViewEmployeeOperationalSkill.GetSelectedFieldValues("IdEmployeeOperationalSkill");


            if (keys.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning", "");
                return;
            }
            var allDeleted = true;

            foreach (var key in keys)
            {
                // A key the list does not contain is skipped without a service call and without
                // clearing allDeleted.
                Guid idToDelete = Guid.Parse(key.ToString());

                var itemToRemove = EmployeeAggregate.EmployeeOperationalSkillList.FirstOrDefault(x => x.IdEmployeeOperationalSkill == idToDelete);
                if (itemToRemove != null)
                {
                    if (CrudService.Delete<EmployeeOperationalSkillDto>(idToDelete))
                        EmployeeAggregate.EmployeeOperationalSkillList.Remove(itemToRemove);
                    else
                        allDeleted = false;
                }

            }

            // When some deletes are refused, no alert is shown, and the rebind below shows which
            // rows remain.
            if (allDeleted)
                ShowAlertBox(String.Format(Resx.DeletedSuccessfullyPersonalized, Resx.CityOfWork), "Success", "");

            BindEmployeeOperationalSkill();
        }
        catch (Exception exc)
        {
            AppLog.Log.Error("Error delete EmployeeOperationalSkill! ", exc);
        }
    }
    #endregion

    #region EmployeeSkill
    /// <summary>
    /// The skill id and end date are cast directly. RowValidating runs first and blocks null values
    /// for both.
    /// </summary>
    protected void ASPxGridViewEmployeeSkill_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        var itemToInsert = new EmployeeSkillDto()
        {
            IdEmployee = EmployeeAggregate.Employee.IdEmployees,
            IdSkill = (System.Guid)e.NewValues["IdSkill"],
            DateEnd = (System.DateTime)e.NewValues["DateEnd"],
        };

        // The list is updated after the add without checking its result, so the grid always shows
        // the new row.
        CrudService.Add<EmployeeSkillDto>(itemToInsert);
        EmployeeAggregate.EmployeeSkillList.Add(itemToInsert);

        // Prevents the grid's built-in insert and closes the edit form, leaving the Bind call as
        // the only refresh.
        e.Cancel = true;
        ASPxGridViewEmployeeSkill.CancelEdit();

        BindEmployeeSkill();
    }

    /// <summary>
    /// Single-row delete from the skill grid's command column, keyed by IdEmployeeSkill.
    /// </summary>
    protected void ASPxGridViewEmployeeSkill_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdEmployeeSkill"];

        var itemToDelete = EmployeeAggregate.EmployeeSkillList.FirstOrDefault(x => x.IdEmployeeSkill == id);
        if (itemToDelete != null)
        {
            // The service has to confirm the delete before the item leaves the list. Otherwise the
            // row stays visible after the rebind.
            if (CrudService.Delete<EmployeeSkillDto>(id))
                EmployeeAggregate.EmployeeSkillList.Remove(itemToDelete);
        }

        e.Cancel = true;
        BindEmployeeSkill();
    }

    /// <summary>
    /// If the id is not found, nothing is saved and the form still closes, so the user's edits are
    /// dropped without notice.
    /// </summary>
    protected void ASPxGridViewEmployeeSkill_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdEmployeeSkill"];
        var itemToUpdate = EmployeeAggregate.EmployeeSkillList.FirstOrDefault(x => x.IdEmployeeSkill == id);
        if (itemToUpdate != null)
        {
            // Both values are changed on the object held in the list before Update is called, so
            // the list reflects them even if the save fails.
            itemToUpdate.IdSkill = (Guid)e.NewValues["IdSkill"];
            itemToUpdate.DateEnd = (System.DateTime)e.NewValues["DateEnd"];
            CrudService.Update<EmployeeSkillDto>(itemToUpdate);
        }
        e.Cancel = true;
        ASPxGridViewEmployeeSkill.CancelEdit();
        BindEmployeeSkill();
    }

    /// <summary>
    /// Rejects a null skill or end date, which keeps the casts in the insert and update handlers
    /// away from null.
    /// </summary>
    protected void ASPxGridViewEmployeeSkill_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        if (e.NewValues["IdSkill"] == null)
        {
            e.Errors[ASPxGridViewEmployeeSkill.Columns["IdSkill"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewEmployeeSkill.Columns["IdSkill"].Caption + "' é obrigatório. ";
        }

        if (e.NewValues["DateEnd"] == null)
        {
            e.Errors[ASPxGridViewEmployeeSkill.Columns["DateEnd"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewEmployeeSkill.Columns["DateEnd"].Caption + "' é obrigatório. ";
        }
    }

    /// <summary>
    /// Only the end date is preset, to today's date with no time part.
    /// </summary>
    protected void ASPxGridViewEmployeeSkill_InitNewRow(object sender, DevExpress.Web.Data.ASPxDataInitNewRowEventArgs e)
    {
        e.NewValues["DateEnd"] = DateTime.Now.Date;
    }

    /// <summary>
    /// Bulk delete for the skill grid, deleting each selected key in order.
    /// </summary>
    protected void ASPxButtonDeleteEmployeeSkill_Click(object sender, EventArgs e)
    {

        try
        {
            List<object> keys = ASPxGridViewEmployeeSkill.GetSelectedFieldValues("IdEmployeeSkill");


            if (keys.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning", "");
                return;
            }
            var allDeleted = true;

            foreach (var key in keys)
            {
                // A value that does not parse as a Guid throws and ends the whole loop in the
                // catch. Keys before it stay deleted.
                Guid idToDelete = Guid.Parse(key.ToString());

                var itemToRemove = EmployeeAggregate.EmployeeSkillList.FirstOrDefault(x => x.IdEmployeeSkill == idToDelete);
                if (itemToRemove != null)
                {
                    if (CrudService.Delete<EmployeeSkillDto>(idToDelete))
                        EmployeeAggregate.EmployeeSkillList.Remove(itemToRemove);
                    else
                        allDeleted = false;
                }

            }

            // The success alert uses the same resource arguments as in the other delete handlers.
            if (allDeleted)
                ShowAlertBox(String.Format(Resx.DeletedSuccessfullyPersonalized, Resx.CityOfWork), "Success", "");

            BindEmployeeSkill();
        }
        catch (Exception exc)
        {
            AppLog.Log.Error("Error delete EmployeeSkill! ", exc);
        }
    }
    #endregion

    #region Training
    /// <summary>
    /// Every text field maps null to string.Empty, so those DTO properties never hold null after an
    /// insert. Only DateTraining is cast directly, which is why validation requires it.
    /// </summary>
    protected void ASPxGridViewTraining_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        var itemToInsert = new TrainingDto()
        {
            IdEmployee = EmployeeAggregate.Employee.IdEmployees,
            Name = e.NewValues["Name"] == null ? string.Empty : e.NewValues["Name"].ToString(),
            DateTraining = (System.DateTime)e.NewValues["DateTraining"],
            Description = e.NewValues["Description"] == null ? string.Empty : e.NewValues["Description"].ToString(),
            NumberOfHours = Conversions.GetInt(e.NewValues["NumberOfHours"], 0),            
            Presence = Convert.ToBoolean(e.NewValues["Presence"]),
            Efficiency = Convert.ToBoolean(e.NewValues["Efficiency"]),            
            Area = e.NewValues["Area"] == null ? string.Empty : e.NewValues["Area"].ToString(),
            Initiative = e.NewValues["Initiative"] == null ? string.Empty : e.NewValues["Initiative"].ToString(),
            Schedule = e.NewValues["Schedule"] == null ? string.Empty : e.NewValues["Schedule"].ToString(),
            Entity = e.NewValues["Entity"] == null ? string.Empty : e.NewValues["Entity"].ToString(),
            Certified = e.NewValues["Certified"] == null ? string.Empty : e.NewValues["Certified"].ToString(),
            Theme = e.NewValues["Theme"] == null ? string.Empty : e.NewValues["Theme"].ToString(),
            EntityName = e.NewValues["EntityName"] == null ? string.Empty : e.NewValues["EntityName"].ToString(),
            ValueTraining = e.NewValues["ValueTraining"] == null ? string.Empty : e.NewValues["ValueTraining"].ToString(),
        };

        // The item joins the aggregate list after the add, whatever the service returns.
        CrudService.Add<TrainingDto>(itemToInsert);
        EmployeeAggregate.TrainingList.Add(itemToInsert);
        
        // Stops the grid's own insert and closes its edit form. The Bind call then refreshes the
        // grid from the aggregate list.
        e.Cancel = true;
        ASPxGridViewTraining.CancelEdit();

        BindTraining();
    }

    /// <summary>
    /// Single-row delete for the training grid, keyed by IdTraining. The key must be a Guid for the
    /// cast.
    /// </summary>
    protected void ASPxGridViewTraining_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdTraining"];

        var itemToDelete = EmployeeAggregate.TrainingList.FirstOrDefault(x => x.IdTraining == id);
        if (itemToDelete != null)
        {
            // On a refused delete the item stays in the list, so the row reappears after the
            // rebind.
            if (CrudService.Delete<TrainingDto>(id))
                EmployeeAggregate.TrainingList.Remove(itemToDelete);
        }

        e.Cancel = true;
        BindTraining();
    }

    /// <summary>
    /// Overwrites every editable field of the tracked training with the same null-to-empty and
    /// boolean rules as the insert handler, so an insert and an update with the same input give the
    /// same values.
    /// </summary>
    protected void ASPxGridViewTraining_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdTraining"];
        var itemToUpdate = EmployeeAggregate.TrainingList.FirstOrDefault(x => x.IdTraining == id);
        if (itemToUpdate != null)
        {

            // Direct cast. It relies on RowValidating having blocked a null DateTraining.
            itemToUpdate.DateTraining = (System.DateTime)e.NewValues["DateTraining"];
            itemToUpdate.Name = e.NewValues["Name"] == null ? string.Empty : e.NewValues["Name"].ToString();
            itemToUpdate.Description = e.NewValues["Description"] == null ? string.Empty : e.NewValues["Description"].ToString();
            // The same Conversions.GetInt call as in the insert handler, with 0 as the second
            // argument.
            itemToUpdate.NumberOfHours = Conversions.GetInt(e.NewValues["NumberOfHours"], 0);            
            itemToUpdate.Presence = Convert.ToBoolean(e.NewValues["Presence"]);
            itemToUpdate.Efficiency = Convert.ToBoolean(e.NewValues["Efficiency"]);
            itemToUpdate.Area = e.NewValues["Area"] == null ? string.Empty : e.NewValues["Area"].ToString();
            itemToUpdate.Initiative = e.NewValues["Initiative"] == null ? string.Empty : e.NewValues["Initiative"].ToString();
            itemToUpdate.Schedule = e.NewValues["Schedule"] == null ? string.Empty : e.NewValues["Schedule"].ToString();
            itemToUpdate.Entity = e.NewValues["Entity"] == null ? string.Empty : e.NewValues["Entity"].ToString();
            itemToUpdate.Certified = e.NewValues["Certified"] == null ? string.Empty : e.NewValues["Certified"].ToString();
            itemToUpdate.Theme = e.NewValues["Theme"] == null ? string.Empty : e.NewValues["Theme"].ToString();
            itemToUpdate.EntityName = e.NewValues["EntityName"] == null ? string.Empty : e.NewValues["EntityName"].ToString();
            itemToUpdate.ValueTraining = e.NewValues["ValueTraining"] == null ? string.Empty : e.NewValues["ValueTraining"].ToString();

            // Saves the object already changed in the list. The service result is not checked.
            CrudService.Update<TrainingDto>(itemToUpdate);
        }
        e.Cancel = true;
        ASPxGridViewTraining.CancelEdit();
        BindTraining();
    }

    /// <summary>
    /// Only DateTraining, Name and NumberOfHours are required. The other text fields may be null,
    /// and the insert and update handlers turn them into empty strings.
    /// </summary>
    protected void ASPxGridViewTraining_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        if (e.NewValues["DateTraining"] == null)
        {
            e.Errors[ASPxGridViewTraining.Columns["DateTraining"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewTraining.Columns["DateTraining"].Caption + "' é obrigatório. ";
        }

        // Checks for null only. An empty string typed into Name counts as present here.
        if (e.NewValues["Name"] == null)
        {
            e.Errors[ASPxGridViewTraining.Columns["Name"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewTraining.Columns["Name"].Caption + "' é obrigatório. ";
        }

        if (e.NewValues["NumberOfHours"] == null)
        {
            e.Errors[ASPxGridViewTraining.Columns["NumberOfHours"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewTraining.Columns["NumberOfHours"].Caption + "' é obrigatório. ";
        }        
    }

    /// <summary>
    /// A new training starts dated today, with zero hours and both Presence and Efficiency ticked.
    /// NumberOfHours is non-null from the start, so it passes the required check unless cleared.
    /// </summary>
    protected void ASPxGridViewTraining_InitNewRow(object sender, DevExpress.Web.Data.ASPxDataInitNewRowEventArgs e)
    {
        e.NewValues["DateTraining"] = DateTime.Now.Date;
        e.NewValues["NumberOfHours"] = 0;
        e.NewValues["NumberOfHours"] = 0;
        e.NewValues["Presence"] = true;
        e.NewValues["Efficiency"] = true;
    }
    #endregion          
}

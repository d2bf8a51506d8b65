/*
 * Code-behind handlers for an employee details page that edit per-employee lists shown in
 * DevExpress grids: vacation summaries, periods when vacation is not allowed, profile assignments,
 * scale-service assignments, hour packages and manual hour adjustments. Most handlers read row
 * keys or new values from a grid, write through TimeTrackLogic.Logic.CrudService, mirror the
 * change in the matching list on EmployeeAggregate, and call the matching Bind method so the grid
 * redraws from that list. Grid row events set e.Cancel so the grid does not apply the change to
 * its own data source. Validating handlers run before the inserting and updating handlers and
 * guard the casts those handlers make. Recalculation and bulk-delete buttons call into the logic
 * layer and then reload the whole list from storage instead of patching it.
 */
using DevExpress.Data;
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.Dtos.Aggregates;
using track.application.Models;
using track.domain.Entities;
using track.resources.Resources.Localization;
using static System.DateTime;

    public partial class EmployeeDetails : BasePageExtended
    {
        #region Vacation Resume

        /// <summary>
        /// Deletes every selected vacation summary row. An empty selection only shows a warning and
        /// skips the rebind, and a selected id that is not in EmployeeAggregate.VacationResumeList
        /// is skipped without any message.
        /// </summary>
        protected void ASPxButtonDeleteVacationResume_Click(object sender, EventArgs e)
        {
            try
            {
                // The key column is read for each selected row and parsed back to a Guid in the
                // loop, so values come back boxed and are turned into text first.
                var selectedLines = ASPxGridViewVacationResume.GetSelectedFieldValues("IdVacationsResume");
                if (selectedLines.Count == 0)
                {
                    ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning", "");
                }
                else
                {
                    foreach (var line in selectedLines)
                    {
                        var idToDelete = Guid.Parse(line.ToString());
                        var itemToDelete =
                            EmployeeAggregate.VacationResumeList.FirstOrDefault(x => x.IdVacationsResume == idToDelete);
                        if (itemToDelete != null)
                        {
                            // Storage is deleted first. If Delete fails, the item stays in the
                            // in-memory list; if it throws, the catch only logs, so earlier ids in
                            // the loop stay deleted while later ones are not attempted.
                            if (TimeTrackLogic.Logic.CrudService.Delete<VacationResumeDto>(idToDelete))
                                EmployeeAggregate.VacationResumeList.Remove(itemToDelete);
                        }
                    }

                    // One rebind after the loop is enough to show the list with every removed item
                    // gone.
                    BindVacationResume();
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a Guid.Parse failure on a malformed key, is only
                // logged. BindVacationResume is not reached then, so the grid keeps showing its
                // previous rows.
                track.infrastructure.logging.AppLog.Log.Error("Error delete VacationResume! ", ex);
            }
        }
        /// <summary>
        /// Recalculates the vacation summary for each selected row's year, then reloads the whole
        /// list from storage.
        /// </summary>
        protected void ASPxButtonRecalc_Click(object sender, EventArgs e)
        {
            // The Year column is read instead of the row key because the core calls below work per
            // employee and year, not per row.
            var selectedLines = ASPxGridViewVacationResume.GetSelectedFieldValues("Year");
            if (selectedLines.Count == 0)
            {
                ShowAlertBox(Resx.YouMustChooseLineToEdit, "Warning", "");
            }
            else
            {
                foreach (var line in selectedLines)
                {
                    // Convert.ToInt32 accepts the boxed grid value whether it holds an int or
                    // another numeric type.
                    var year = Convert.ToInt32(line);
                    // CalcVacationsResume runs before RefreshVacationsResume for the same year,
                    // and both run once per selected row. The "-1" argument is passed as it
                    // stands.
                    TimeTrackLogic.Logic.Core.CalcVacationsResume(EmployeeAggregate.Employee.IdEmployees, year);
                    TimeTrackLogic.Logic.Core.RefreshVacationsResume(EmployeeAggregate.IdEmployees, year, "-1");
                }

                ShowAlertBox(Resx.OperationCompleted, "Success", "");

                // The list is replaced with a fresh read filtered to this employee and ordered by
                // Year, because the core calls change stored rows that the in-memory list does not
                // track.
                EmployeeAggregate.VacationResumeList = new BindingList<VacationResumeDto>(TimeTrackLogic.Logic.CrudService.GetByFilter<VacationResumeDto>(
                    CrudFilter.In<Guid>("idEmployee", new List<Guid> { EmployeeAggregate.Employee.IdEmployees }),
                    CrudOrderBy.Ascending("Year")
                ));

                BindVacationResume();
            }
        }

        #endregion

        #region Employee Not Allow Vacation
        /// <summary>
        /// Builds the new period from the edit form values, stores it, then appends it to the
        /// in-memory list. The DateTime casts depend on RowValidating having rejected null dates.
        /// </summary>
        protected void ASPxGridViewEmployeeNotAllowVacation_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
        {
            EmployeeNotAllowVacationDto employeeNotAllowVacationDto = new EmployeeNotAllowVacationDto
            {
                IdEmployees = EmployeeAggregate.Employee.IdEmployees,
                StartDate = (DateTime)e.NewValues["StartDate"],
                EndDate = (DateTime)e.NewValues["EndDate"]
            };

            TimeTrackLogic.Logic.CrudService.Add(employeeNotAllowVacationDto);
            EmployeeAggregate.EmployeeNotAllowVacationList.Add(employeeNotAllowVacationDto);

            // Setting e.Cancel tells the grid the insert was handled here, so it does not write to
            // its own data source. CancelEdit then closes the edit form.
            e.Cancel = true;
            ASPxGridViewEmployeeNotAllowVacation.CancelEdit();
            // Rebinding from EmployeeNotAllowVacationList makes the new row appear.
            BindEmployeeNotAllowVacation();
        }

        /// <summary>
        /// Handles the grid's own delete command for one row. Storage is deleted first, and the
        /// list item is removed only when Delete returns true, so a failed delete leaves the row
        /// visible after the rebind.
        /// </summary>
        protected void ASPxGridViewEmployeeNotAllowVacation_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
        {
            Guid idToDelete = (Guid)e.Keys["IdEmployeesNotAllowVacations"];
            var itemToDelete = EmployeeAggregate.EmployeeNotAllowVacationList.FirstOrDefault(x => x.IdEmployeesNotAllowVacations == idToDelete);

            if (itemToDelete != null)
            {
                if (TimeTrackLogic.Logic.CrudService.Delete<EmployeeNotAllowVacationDto>(idToDelete))
                    EmployeeAggregate.EmployeeNotAllowVacationList.Remove(itemToDelete);
            }

            // No CancelEdit here, since a delete does not open an edit form.
            e.Cancel = true;
            BindEmployeeNotAllowVacation();
        }

        /// <summary>
        /// Changes the list item in place and then persists it, so the list and storage agree once
        /// Update succeeds. If the key is not found, nothing is saved but the edit form still
        /// closes.
        /// </summary>
        protected void ASPxGridViewEmployeeNotAllowVacation_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
        {
            Guid idToUpdate = (Guid)e.Keys["IdEmployeesNotAllowVacations"];
            var itemToUpdate = EmployeeAggregate.EmployeeNotAllowVacationList.FirstOrDefault(x => x.IdEmployeesNotAllowVacations == idToUpdate);

            if (itemToUpdate != null)
            {
                itemToUpdate.StartDate = (DateTime)e.NewValues["StartDate"];
                itemToUpdate.EndDate = (DateTime)e.NewValues["EndDate"];

                TimeTrackLogic.Logic.CrudService.Update(itemToUpdate);
            }

            e.Cancel = true;
            ASPxGridViewEmployeeNotAllowVacation.CancelEdit();
            BindEmployeeNotAllowVacation();
        }

        /// <summary>
        /// Adds an error to each empty column and appends to RowError. While any error is set, the
        /// grid keeps the edit form open and does not raise RowInserting or RowUpdating, so the
        /// casts there only see non-null values. Only presence is checked. StartDate and EndDate
        /// are not compared with each other, and the message text is literal rather than taken from
        /// Resx.
        /// </summary>
        protected void ASPxGridViewEmployeeNotAllowVacation_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
        {
            if (e.NewValues["StartDate"] == null)
            {
                e.Errors[ASPxGridViewEmployeeNotAllowVacation.Columns["StartDate"]] = "Campo obrigatório";
                e.RowError += $"O campo '{ASPxGridViewEmployeeNotAllowVacation.Columns["StartDate"].Caption}' é obrigatório. ";
            }

            if (e.NewValues["EndDate"] == null)
            {
                e.Errors[ASPxGridViewEmployeeNotAllowVacation.Columns["EndDate"]] = "Campo obrigatório";
                e.RowError += $"O campo '{ASPxGridViewEmployeeNotAllowVacation.Columns["EndDate"].Caption}' é obrigatório. ";
            }
        }

        /// <summary>
        /// Bulk delete of the selected not-allowed periods. It follows the same steps as the
        /// vacation summary delete: warning on empty selection, storage delete per id, list removal
        /// only on success, one rebind, and a logged exception.
        /// </summary>
        protected void ASPxButtonDeleteEmployeeNotAllowVacation_Click(object sender, EventArgs e)
        {
            try
            {
                var selectedLines = ASPxGridViewEmployeeNotAllowVacation.GetSelectedFieldValues("IdEmployeesNotAllowVacations");
                if (selectedLines.Count == 0)
                {
                    ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning", "");
                }
                else
                {
                    foreach (var line in selectedLines)
                    {
                        var idToDelete = Guid.Parse(line.ToString());
                        var itemToDelete =
                            EmployeeAggregate.EmployeeNotAllowVacationList.FirstOrDefault(x => x.IdEmployeesNotAllowVacations == idToDelete);
                        if (itemToDelete != null)
                        {
                            if (TimeTrackLogic.Logic.CrudService.Delete<EmployeeNotAllowVacationDto>(idToDelete))
                                EmployeeAggregate.EmployeeNotAllowVacationList.Remove(itemToDelete);
                        }
                    }

                    BindEmployeeNotAllowVacation();
                }
            }
            catch (Exception ex)
            {
                track.infrastructure.logging.AppLog.Log.Error("Error delete EmployeeNotAllowVacation! ", ex);
            }
        }
        #endregion

        #region Employee Profile

        protected void ASPxGridViewEmployeeProfile_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
        {
            // IdProfile and both dates are required for the casts to succeed. All three are
            // checked in validation.
            EmployeeProfileDto employeeProfileDto = new EmployeeProfileDto
            {
                IdEmployee = EmployeeAggregate.Employee.IdEmployees,
                IdProfile = (Guid)e.NewValues["IdProfile"],
                DataInit = (DateTime)e.NewValues["DataInit"],
                DataEnd = (DateTime)e.NewValues["DataEnd"]
            };

            // Storage is written before the list is appended, so a throwing Add leaves the list
            // unchanged.
            TimeTrackLogic.Logic.CrudService.Add(employeeProfileDto);
            EmployeeAggregate.EmployeeProfileList.Add(employeeProfileDto); 

            // Cancelling and closing the form here keeps the grid from processing the insert a
            // second time.
            e.Cancel = true;
            ASPxGridViewEmployeeProfile.CancelEdit();
            BindEmployeeProfile();
        }


        protected void ASPxGridViewEmployeeProfile_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
        {
            Guid idToDelete = (Guid)e.Keys["IdEmployeeProfile"];
            var itemToDelete = EmployeeAggregate.EmployeeProfileList.FirstOrDefault(x => x.IdEmployeeProfile == idToDelete);

            if (itemToDelete != null)
            {

                // The profile is deleted from storage and, once deleted, dropped from the list so
                // the rebind no longer shows it.
                if (TimeTrackLogic.Logic.CrudService.Delete<EmployeeProfileDto>(idToDelete))
                    EmployeeAggregate.EmployeeProfileList.Remove(itemToDelete);
            }

            // The rebind runs even when the key was not found or Delete returned false, so the
            // grid simply redraws the unchanged list.
            e.Cancel = true;
            BindEmployeeProfile();
        }

        /// <summary>
        /// Unlike the other update handlers on this page, this one also stamps UpdatedAt with local
        /// Now before persisting.
        /// </summary>
        protected void ASPxGridViewEmployeeProfile_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
        {
            Guid idToUpdate = (Guid)e.Keys["IdEmployeeProfile"];
            var itemToUpdate = EmployeeAggregate.EmployeeProfileList.FirstOrDefault(x => x.IdEmployeeProfile == idToUpdate);

            if (itemToUpdate != null)
            {
                itemToUpdate.IdProfile = (Guid)e.NewValues["IdProfile"];
                itemToUpdate.DataInit = (DateTime)e.NewValues["DataInit"];
                itemToUpdate.DataEnd = (DateTime)e.NewValues["DataEnd"];
                itemToUpdate.UpdatedAt = Now;
                TimeTrackLogic.Logic.CrudService.Update(itemToUpdate);
            }

            e.Cancel = true;
            ASPxGridViewEmployeeProfile.CancelEdit();
            BindEmployeeProfile();
        }

        /// <summary>
        /// The three required fields are checked independently, so RowError can list all three
        /// captions at once.
        /// </summary>
        protected void ASPxGridViewEmployeeProfile_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
        {
            if (e.NewValues["DataInit"] == null)
            {
                e.Errors[ASPxGridViewEmployeeProfile.Columns["DataInit"]] = "Campo obrigatório";
                e.RowError += $"O campo '{ASPxGridViewEmployeeProfile.Columns["DataInit"].Caption}' é obrigatório. ";
            }

            if (e.NewValues["DataEnd"] == null)
            {
                e.Errors[ASPxGridViewEmployeeProfile.Columns["DataEnd"]] = "Campo obrigatório";
                e.RowError += $"O campo '{ASPxGridViewEmployeeProfile.Columns["DataEnd"].Caption}' é obrigatório. ";
            }

            if (e.NewValues["IdProfile"] == null)
            {
                e.Errors[ASPxGridViewEmployeeProfile.Columns["IdProfile"]] = "Campo obrigatório";
                e.RowError += $"O campo '{ASPxGridViewEmployeeProfile.Columns["IdProfile"].Caption}' é obrigatório. ";
            }
        }

        /// <summary>
        /// Prefills a new profile row. The start is today's date with the time of day stripped, and
        /// the end is a fixed far-off date, so a new profile stays open-ended unless the user
        /// changes it.
        /// </summary>
        protected void ASPxGridViewEmployeeProfile_InitNewRow(object sender, DevExpress.Web.Data.ASPxDataInitNewRowEventArgs e)
        {
            e.NewValues["DataInit"] = Now.Date;
            e.NewValues["DataEnd"] = new DateTime(2100, 12, 31);
        }
        /// <summary>
        /// Bulk delete of the selected profile rows, following the same steps as the other delete
        /// buttons on this page.
        /// </summary>
        protected void ASPxButtonDeleteEmployeeProfile_Click(object sender, EventArgs e)
        {
            try
            {
                var selectedLines = ASPxGridViewEmployeeProfile.GetSelectedFieldValues("IdEmployeeProfile");
                if (selectedLines.Count == 0)
                {
                    ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning", "");
                }
                else
                {
                    foreach (var line in selectedLines)
                    {
                        var idToDelete = Guid.Parse(line.ToString());
                        var itemToDelete =
                            EmployeeAggregate.EmployeeProfileList.FirstOrDefault(x => x.IdEmployeeProfile == idToDelete);
                        if (itemToDelete != null)
                        {
                            if (TimeTrackLogic.Logic.CrudService.Delete<EmployeeProfileDto>(idToDelete))
                                EmployeeAggregate.EmployeeProfileList.Remove(itemToDelete);
                        }
                    }

                    BindEmployeeProfile();
                }
            }
            catch (Exception ex)
            {
                track.infrastructure.logging.AppLog.Log.Error("Error delete EmployeeProfile! ", ex);
            }
        }
        #endregion
        #region Employee Scale Service

        protected void ASPxGridViewEmployeeScaleService_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
        {
            // Id_ScalesServices is checked for null in validation, so it is supplied by the grid
            // editor when this runs.
            EmployeeScaleServiceDto employeeScaleServiceDto = new EmployeeScaleServiceDto
            {
                IdEmployees = EmployeeAggregate.Employee.IdEmployees,
                Id_ScalesServices = (Guid)e.NewValues["Id_ScalesServices"],
                StartDate = (DateTime)e.NewValues["StartDate"],
                EndDate = (DateTime)e.NewValues["EndDate"]
            };

            // Storage is written before the in-memory list, and the grid is rebound from the list
            // afterwards.
            TimeTrackLogic.Logic.CrudService.Add(employeeScaleServiceDto);
            EmployeeAggregate.EmployeeScaleServiceList.Add(employeeScaleServiceDto);

            e.Cancel = true;
            ASPxGridViewEmployeeScaleService.CancelEdit();
            BindEmployeeScaleService();
        }

        /// <summary>
        /// Single-row delete from the grid command. The list item is removed only when the storage
        /// delete reports success.
        /// </summary>
        protected void ASPxGridViewEmployeeScaleService_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
        {
            Guid idToDelete = (Guid)e.Keys["IdEmployeesScalesServices"];
            var itemToDelete = EmployeeAggregate.EmployeeScaleServiceList.FirstOrDefault(x => x.IdEmployeesScalesServices == idToDelete);

            if (itemToDelete != null)
            {
                if (TimeTrackLogic.Logic.CrudService.Delete<EmployeeScaleServiceDto>(idToDelete))
                    EmployeeAggregate.EmployeeScaleServiceList.Remove(itemToDelete);
            }

            e.Cancel = true;
            BindEmployeeScaleService();
        }

        /// <summary>
        /// Changes the scale service and both dates on the list item, then persists the same
        /// object.
        /// </summary>
        protected void ASPxGridViewEmployeeScaleService_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
        {
            Guid idToUpdate = (Guid)e.Keys["IdEmployeesScalesServices"];
            var itemToUpdate = EmployeeAggregate.EmployeeScaleServiceList.FirstOrDefault(x => x.IdEmployeesScalesServices == idToUpdate);

            if (itemToUpdate != null)
            {
                itemToUpdate.Id_ScalesServices = (Guid)e.NewValues["Id_ScalesServices"];
                itemToUpdate.StartDate = (DateTime)e.NewValues["StartDate"];
                itemToUpdate.EndDate = (DateTime)e.NewValues["EndDate"];
                TimeTrackLogic.Logic.CrudService.Update(itemToUpdate);
            }

            e.Cancel = true;
            ASPxGridViewEmployeeScaleService.CancelEdit();
            BindEmployeeScaleService();
        }

        /// <summary>
        /// Same required-field rule as the profile grid: both dates and Id_ScalesServices must be
        /// present before insert or update runs.
        /// </summary>
        protected void ASPxGridViewEmployeeScaleService_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
        {
            if (e.NewValues["StartDate"] == null)
            {
                e.Errors[ASPxGridViewEmployeeScaleService.Columns["StartDate"]] = "Campo obrigatório";
                e.RowError += $"O campo '{ASPxGridViewEmployeeScaleService.Columns["StartDate"].Caption}' é obrigatório. ";
            }

            if (e.NewValues["EndDate"] == null)
            {
                e.Errors[ASPxGridViewEmployeeScaleService.Columns["EndDate"]] = "Campo obrigatório";
                e.RowError += $"O campo '{ASPxGridViewEmployeeScaleService.Columns["EndDate"].Caption}' é obrigatório. ";
            }

            if (e.NewValues["Id_ScalesServices"] == null)
            {
                e.Errors[ASPxGridViewEmployeeScaleService.Columns["Id_ScalesServices"]] = "Campo obrigatório";
                e.RowError += $"O campo '{ASPxGridViewEmployeeScaleService.Columns["Id_ScalesServices"].Caption}' é obrigatório. ";
            }
        }

        /// <summary>
        /// Same defaults as new profile rows: today's date as the start and the fixed far-off date
        /// as the end.
        /// </summary>
        protected void ASPxGridViewEmployeeScaleService_InitNewRow(object sender, DevExpress.Web.Data.ASPxDataInitNewRowEventArgs e)
        {
            e.NewValues["StartDate"] = Now.Date;
            e.NewValues["EndDate"] = new DateTime(2100, 12, 31);
        }
        /// <summary>
        /// Bulk delete of the selected scale-service rows, with the same empty-selection warning
        /// and logged exception as the other delete buttons.
        /// </summary>
        protected void ASPxButtonDeleteEmployeeScaleService_Click(object sender, EventArgs e)
        {
            try
            {
                var selectedLines = ASPxGridViewEmployeeScaleService.GetSelectedFieldValues("IdEmployeesScalesServices");
                if (selectedLines.Count == 0)
                {
                    ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning", "");
                }
                else
                {
                    foreach (var line in selectedLines)
                    {
                        var idToDelete = Guid.Parse(line.ToString());
                        var itemToDelete =
                            EmployeeAggregate.EmployeeScaleServiceList.FirstOrDefault(x => x.IdEmployeesScalesServices == idToDelete);
                        if (itemToDelete != null)
                        {
                            if (TimeTrackLogic.Logic.CrudService.Delete<EmployeeScaleServiceDto>(idToDelete))
                                EmployeeAggregate.EmployeeScaleServiceList.Remove(itemToDelete);
                        }
                    }

                    BindEmployeeScaleService();
                }
            }
            catch (Exception ex)
            {
                track.infrastructure.logging.AppLog.Log.Error("Error delete EmployeeScaleService! ", ex);
            }
        }
        #endregion

        #region Hours Package
        /// <summary>
        /// Recalculates hours for the span of months covered by the selected hour packages, then
        /// reloads the package list from storage.
        /// </summary>
        protected void ASPxButtonRecalculatePackageHours_Click(object sender, EventArgs e)
        {
            try
            {
                var months = ASPxGridViewHourPackage.GetSelectedFieldValues("Month");
                var years = ASPxGridViewHourPackage.GetSelectedFieldValues("Year");
                var idHourPackages = ASPxGridViewHourPackage.GetSelectedFieldValues("IdHoursPackage");

                // Only the key column decides whether anything is selected.
                if (idHourPackages.Count == 0)
                {
                    ShowAlertBox(Resx.YouMustChooseLineToEdit, "Warning", "");
                }
                else
                {
                    // Each selected package found in HourPackageList adds the first day of its
                    // month. Ids not found add nothing.
                    List<DateTime> dates = new List<DateTime>();
                    foreach (var idHourPackage in idHourPackages)
                    {
                        var item = EmployeeAggregate.HourPackageList.FirstOrDefault(x => x.IdHoursPackage == Guid.Parse(idHourPackage.ToString()));
                        // If no selected id matches, dates stays empty and dates.First() throws.
                        // The catch logs it, and neither the reload nor the success alert happens.
                        if(item != null)
                            dates.Add(new DateTime(item.Year, item.Month, 1));
                    }
                    // Sorting makes First the earliest and Last the latest month, whatever order
                    // the rows were selected in.
                    dates.Sort((x, y) => x.Date.CompareTo(y.Date));
                    // Passa a data que deve servir para o recalculo, seja ela data inicio ou fim.
                    var start = dates.First(); 
                    var end = dates.Last();

                    // Moves end to the last day of its month. Selecting March and January rows
                    // gives a start of 1 January and an end of 1 March, then 1 April, then 31
                    // March. A single selected month gives its first and last day.
                    end = end.AddMonths(1);
                    end = end.AddDays(-1);

                    // The end is capped at the present moment, time of day included, so a span
                    // that reaches the current month is recalculated only up to now.
                    if (end > Now)
                    {
                        end = Now;
                    }

                    // Recalculates the employee over the start-to-end span. The false argument is
                    // passed as it stands.
                    Core.RecalcData(EmployeeAggregate.Employee.IdEmployees, start, end, false); 

                    // Reloads the employee's packages ordered by IdEmployee and then Date
                    // descending, so the newest come first.
                    EmployeeAggregate.HourPackageList = new BindingList<HourPackageDto>(
                        TimeTrackLogic.Logic.CrudService.GetByFilter<HourPackageDto>(
                         CrudFilter.In("IdEmployee", new List<Guid> { EmployeeAggregate.Employee.IdEmployees }),
                         CrudOrderBy.Ascending("IdEmployee"),
                         CrudOrderBy.Desc("Date")
                     ));

                    BindHourPackage();

                    // string.Format with no arguments gives back the resource text as it stands.
                    ShowAlertBox(string.Format(Resx.RecalculationCompletedSuccessfully), "Success", "");
                }
            }

            catch (Exception ex)
            {
                track.infrastructure.logging.AppLog.Log.Error("", ex);
            }
        }
        /// <summary>
        /// Deletes every stored hour package and hour package resume for this employee. No
        /// confirmation or selection is asked for here, and the list is reloaded so the grid shows
        /// whatever remains in storage.
        /// </summary>
        protected void ASPxButtonClearPackageHours_Click(object sender, EventArgs e)
        {
            try
            {
                // The two deletes are separate calls. If the second one throws, the first stays
                // done, and the catch skips the reload and the alert.
                TimeTrackLogic.Logic.CrudService.DeleteByColumn<HourPackageDto>(EmployeeAggregate.IdEmployees, "idEmployee");
                TimeTrackLogic.Logic.CrudService.DeleteByColumn<HourPackageResumeDto>(EmployeeAggregate.IdEmployees, "idEmployee");

                EmployeeAggregate.HourPackageList = new BindingList<HourPackageDto>(
                         TimeTrackLogic.Logic.CrudService.GetByFilter<HourPackageDto>(
                             CrudFilter.In("IdEmployee", new List<Guid> { EmployeeAggregate.Employee.IdEmployees }),
                             CrudOrderBy.Ascending("IdEmployee"),
                             CrudOrderBy.Desc("Date")
                         ));

                BindHourPackage();

                // Resx.PackageHours is placed into the DeletedSuccessfullyPersonalized message.
                ShowAlertBox(string.Format(Resx.DeletedSuccessfullyPersonalized, Resx.PackageHours), "Success", "");
            }
            catch (Exception ex)
            {
                track.infrastructure.logging.AppLog.Log.Error("", ex);
            }
        }
        /// <summary>
        /// The three spin editors are kept mutually exclusive. A positive value in one sets the
        /// other two to 0. For example, entering 10 here clears the package-hours and percent
        /// editors.
        /// </summary>
        protected void ASPxSpinEditHourPackageFirstToExtraHours_ValueChanged(object sender, EventArgs e)
        {
            // Convert.ToInt32 turns a null value into 0 and rounds a decimal such as 0.4 to 0, so
            // clearing this editor or entering a small fraction leaves the other two unchanged.
            if (Convert.ToInt32(ASPxSpinEditHourPackageFirstToExtraHours.Value) > 0)
            {
                ASPxSpinEditHourPackageFirstToPackageHours.Value = 0;
                ASPxSpinEditHoursPackagePercent.Value = 0;
            }
        }
        /// <summary>
        /// A positive percent clears both first-to editors.
        /// </summary>
        protected void ASPxSpinEditHoursPackagePercent_ValueChanged(object sender, EventArgs e)
        {
            if (Convert.ToInt32(ASPxSpinEditHoursPackagePercent.Value) > 0)
            {
                ASPxSpinEditHourPackageFirstToExtraHours.Value = 0;
                ASPxSpinEditHourPackageFirstToPackageHours.Value = 0;
            }
        }
        /// <summary>
        /// A positive first-to-package value clears the extra-hours and percent editors.
        /// </summary>
        protected void ASPxSpinEditHourPackageFirstToPackageHours_ValueChanged(object sender, EventArgs e)
        {
            if (Convert.ToInt32(ASPxSpinEditHourPackageFirstToPackageHours.Value) > 0)
            {
                ASPxSpinEditHourPackageFirstToExtraHours.Value = 0;
                ASPxSpinEditHoursPackagePercent.Value = 0;
            }
        }
        /// <summary>
        /// Deletes the selected hour packages from storage only. The list is then replaced by a
        /// fresh read, so no per-item removal is needed and Delete's return value does not affect
        /// what the grid shows.
        /// </summary>
        protected void ASPxButtonRemovePackageHoursMonth_Click(object sender, EventArgs e)
        {
            try
            {
                var idHourPackages = ASPxGridViewHourPackage.GetSelectedFieldValues("IdHoursPackage");

                if (idHourPackages.Count == 0)
                {
                    ShowAlertBox(Resx.YouMustChooseTheLineToDelete, "Warning", "");
                }
                else
                {
                    foreach (var idHourPackage in idHourPackages)
                    {
                        var item = EmployeeAggregate.HourPackageList.FirstOrDefault(x => x.IdHoursPackage == Guid.Parse(idHourPackage.ToString()));
                        if (item != null)
                            TimeTrackLogic.Logic.CrudService.Delete<HourPackageDto>(item.IdHoursPackage);
                    }
                    // The reload uses the same filter and order as the recalculation handler, so
                    // the grid looks the same after either action.
                    EmployeeAggregate.HourPackageList = new BindingList<HourPackageDto>(
                         TimeTrackLogic.Logic.CrudService.GetByFilter<HourPackageDto>(
                             CrudFilter.In("IdEmployee", new List<Guid> { EmployeeAggregate.Employee.IdEmployees }),
                             CrudOrderBy.Ascending("IdEmployee"),
                             CrudOrderBy.Desc("Date")
                         ));

                    BindHourPackage();

                    ShowAlertBox(string.Format(Resx.DeletedSuccessfullyPersonalized, Resx.PackageHours), "Success", "");
                }
            }
            catch (Exception ex)
            {
                track.infrastructure.logging.AppLog.Log.Error("", ex);
            }
        }
        #endregion

        #region ASPxGridViewHourPackageManualAdjustment
        /// <summary>
        /// Inserts a manual adjustment for this employee. BalanceHoursFormat is stored as the text
        /// of the editor value. Month and Year are unboxed with an int cast, so the editor must
        /// supply boxed ints; a boxed decimal or long would throw InvalidCastException.
        /// </summary>
        protected void ASPxGridViewHourPackageManualAdjustment_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
        {
            HourPackageManualAdjustmentDto obj = new HourPackageManualAdjustmentDto()
            {
                IdEmployees = EmployeeAggregate.Employee.IdEmployees,
                BalanceHoursFormat = e.NewValues["BalanceHoursFormat"].ToString(),             
                Month = (int)e.NewValues["Month"],
                Year = (int)e.NewValues["Year"]
            };

            // The adjustment is stored first and then appended to HourPackageManualAdjustmentList,
            // which the rebind below reads from.
            TimeTrackLogic.Logic.CrudService.Add(obj);
            EmployeeAggregate.HourPackageManualAdjustmentList.Add(obj);   

            // As with the other grids, cancelling keeps the grid from applying the insert itself,
            // and CancelEdit closes the form before the rebind.
            e.Cancel = true;
            ASPxGridViewHourPackageManualAdjustment.CancelEdit();
            BindHourPackageManualAdjustment();

        }
        #endregion
    }

/*
 * Handles the employee page's grid events for two lists, allowed schedules and extra-hour types.
 * Each insert, update and delete changes an item in a list held on EmployeeAggregate and saves it
 * through CrudService. The handler then sets e.Cancel so the grid does not run its own data
 * operation, and rebinds the grid from the list. Validation handlers reject empty required fields
 * before the update and insert handlers run. CellEditorInitialize locks some fields on existing
 * extra-hour rows based on their values.
 */
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


using DevExpress.Web;
using track.infrastructure.logging;
using track.domain;
using track.domain.Helpers;
using track.domain.Constants;
using System.Data.SqlClient;
using track.resources.Resources.Localization;
using DevExpress.DataAccess.Sql;
using track.application.Dtos.Aggregates;
using track.infrastructure.migration;
using track.domain.Entities;

public partial class EmployeeDetails : BasePageExtended
{
        protected void ASPxGridViewAiEmployeeAllowedSchedule_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
        {
            // The key is unboxed straight to Guid, so a key of any other type throws here rather
            // than being skipped.
            var id = (Guid)e.Keys["Id"];
            // When no list item has this key, nothing is saved, but the edit form is still closed
            // and the grid rebound below.
            var item = EmployeeAggregate.AiEmployeeAllowedScheduleList.FirstOrDefault(x => x.Id == id);
            if (item != null)
            {
                item.IdSchedule = (Guid)e.NewValues["IdSchedule"];
                item.StartDate = (DateTime)e.NewValues["StartDate"];
                item.EndDate = (DateTime?)e.NewValues["EndDate"];
                // A null checkbox value counts as false instead of reaching Convert.ToBoolean.
                item.IsBaseSchedule = e.NewValues["IsBaseSchedule"] != null && Convert.ToBoolean(e.NewValues["IsBaseSchedule"]);
                item.UpdatedAt = DateTime.Now;
                // This is called after the new values are set and before Update, so Update stores
                // the item in whatever state this call leaves it.
                ApplyAiAllowedScheduleBaseFlag(EmployeeAggregate.Employee.IdEmployees, item);
                TimeTrackLogic.Logic.CrudService.Update(item);
            }

            // Cancelling stops the grid from pushing the edit to its own data source, since the
            // item was already saved above. CancelEdit closes the form, and the rebind shows the
            // changed list.
            e.Cancel = true;
            ASPxGridViewAiEmployeeAllowedSchedule.CancelEdit();
            BindAiEmployeeAllowedSchedule();
        }

        protected void ASPxGridViewAiEmployeeAllowedSchedule_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
        {
            // EndDate must be filled here even though the update handler reads it as a nullable
            // DateTime.
            ValidateRequiredFields((ASPxGridView)sender, e, new[] { "IdSchedule", "StartDate", "EndDate" }, "Campo obrigatório");
        }

        protected void ASPxGridViewAiEmployeeAllowedSchedule_InitNewRow(object sender, DevExpress.Web.Data.ASPxDataInitNewRowEventArgs e)
        {
            // A new row starts today at midnight and ends on a far-future date, so by default it
            // has no practical end.
            e.NewValues["StartDate"] = DateTime.Now.Date;
            e.NewValues["EndDate"] = new DateTime(2100, 12, 31);
        }

        protected void ASPxButtonDeleteAiEmployeeAllowedSchedule_Click(object sender, EventArgs e)
        {
            try
            {
                // The keys come from the rows the user selected, not from the row being edited, so
                // the button can delete several rows at once.
                var selectedKeys = ASPxGridViewAiEmployeeAllowedSchedule.GetSelectedFieldValues("Id");
                if (selectedKeys.Count == 0)
                {
                    ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning", "");
                    return;
                }

                foreach (var key in selectedKeys)
                {
                    // A key that does not parse throws into the catch below. Rows deleted before
                    // it stay deleted, and the grid is not rebound.
                    var idToDelete = Guid.Parse(key.ToString());
                    var foundItem = EmployeeAggregate.AiEmployeeAllowedScheduleList.FirstOrDefault(x => x.Id == idToDelete);
                    if (foundItem != null)
                    {
                        // Each row is deleted in storage first and, only when that succeeds,
                        // removed from the in-memory list, so the grid rebind no longer shows it.
                        // Keys not in the list are skipped.
                        if (TimeTrackLogic.Logic.CrudService.Delete<AiEmployeeAllowedScheduleDto>(idToDelete))
                            EmployeeAggregate.AiEmployeeAllowedScheduleList.Remove(foundItem);
                    }
                }
                BindAiEmployeeAllowedSchedule();
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error delete AiEmployeeAllowedSchedule! ", ex);
            }
        }

        protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
        {
            // The edit form is closed and the grid operation cancelled before the save. The grid
            // shows the list as it stands after the save because the rebind comes last.
            ASPxGridViewEmployeeTypeExtraHour.CancelEdit();
            e.Cancel = true;

            // The key is read as a string and parsed, unlike the Guid unboxing used in the other
            // handlers.
            var item = EmployeeAggregate.EmployeeTypeExtraHourList.FirstOrDefault(x => x.IdEmployeesTypeExtraHours == Guid.Parse(e.Keys["IdEmployeesTypeExtraHours"].ToString()));
            if (item != null)
            {
                // Factor and NumberHours are unboxed directly, so a null or a value of another
                // numeric type throws. RowValidating checks only that Factor is filled.
                item.Factor = (decimal)e.NewValues["Factor"];
                // ToString throws on a null Description, and only Description and Factor
                // are checked in RowValidating.
                item.Code = Convert.ToString(e.NewValues["Code"]);
                item.Description = e.NewValues["Description"].ToString();
                item.NumberHours = (int)e.NewValues["NumberHours"];
                item.IsByPeriod = Conversions.GetBool(e.NewValues["IsByPeriod"], true);
                item.StartTime = Conversions.GetDateTime(e.NewValues["StartTime"], false);
                item.EndTime = Conversions.GetDateTime(e.NewValues["EndTime"], false);
                item.UpdatedAt = DateTime.Now;
                TimeTrackLogic.Logic.CrudService.Update(item);
            }

            BindEmployeeTypeExtraHour();
        }

        protected void ASPxGridViewEmployeeTypeExtraHour_BeforeGetCallbackResult(object sender, EventArgs e)
        {

        }

        protected void ASPxGridViewEmployeeTypeExtraHour_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
        {
            // The row is deleted in storage first and removed from the list only if Delete reports
            // success. Otherwise it stays and reappears on rebind.
            var id = (Guid)e.Keys["IdEmployeesTypeExtraHours"];
            var item = EmployeeAggregate.EmployeeTypeExtraHourList.FirstOrDefault(x => x.IdEmployeesTypeExtraHours == id);
            if (item != null)
            {
                if (TimeTrackLogic.Logic.CrudService.Delete<EmployeeTypeExtraHourDto>(id))
                    EmployeeAggregate.EmployeeTypeExtraHourList.Remove(item);
            }
            e.Cancel = true;
            BindEmployeeTypeExtraHour();
        }

        protected void ASPxGridViewEmployeeTypeExtraHour_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
        {
            ValidateRequiredFields((ASPxGridView)sender, e, new[] { "Description", "Factor" }, "Campo obrigatório");
        }

        protected void ASPxGridViewEmployeeTypeExtraHour_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
        {
            var item = new EmployeeTypeExtraHourDto();
            if (item != null)
            {
                // A new extra-hour type always belongs to the employee currently loaded in the
                // aggregate.
                item.IdEmployees = EmployeeAggregate.Employee.IdEmployees;
                item.Factor = (decimal)e.NewValues["Factor"];
                item.Code = Convert.ToString(e.NewValues["Code"]);
                item.Description = e.NewValues["Description"].ToString();
                item.NumberHours = (int)e.NewValues["NumberHours"];
                item.IsByPeriod = Conversions.GetBool(e.NewValues["IsByPeriod"], true);
                item.StartTime = Conversions.GetDateTime(e.NewValues["StartTime"], false);
                item.EndTime = Conversions.GetDateTime(e.NewValues["EndTime"], false);
                item.UpdatedAt = DateTime.Now;
                TimeTrackLogic.Logic.CrudService.Add(item);
                // The item is appended to the in-memory list right after Add, so the rebind shows
                // it without reloading.
                EmployeeAggregate.EmployeeTypeExtraHourList.Add(item);
            }

            e.Cancel = true;
            ASPxGridViewEmployeeTypeExtraHour.CancelEdit();
            BindEmployeeTypeExtraHour();
        }

        protected void ASPxGridViewEmployeeTypeExtraHour_InitNewRow(object sender, DevExpress.Web.Data.ASPxDataInitNewRowEventArgs e)
        {
            e.NewValues["IsByPeriod"] = true;
            // StartTime and EndTime default to values from AppConstants. EndTime is 59 seconds
            // before the end-of-day value it returns.
            e.NewValues["StartTime"] = AppConstants.GetMinimunDate();
            e.NewValues["EndTime"] = AppConstants.GetMinimunDateEndDay().AddSeconds(-59);
            // NumberHours starts at 0 and cannot be edited on a new row, because
            // CellEditorInitialize makes it read-only there.
            e.NewValues["NumberHours"] = 0;
            e.NewValues["Factor"] = 0.00m;
        }

        protected void ASPxGridViewEmployeeTypeExtraHour_CustomButtonInitialize(object sender, ASPxGridViewCustomButtonEventArgs e)
        {
            // Only the delete button is handled, and only when the session check passes. Any other
            // button, or a failed check, keeps the visibility the grid gave it.
            if (e.ButtonID != "deleteTypeExtraHours" || !EnsureSessionForGridCustomButton(e))
                return;

            var grid = sender as ASPxGridView;
            if (grid == null)
            {
                e.Visible = DevExpress.Utils.DefaultBoolean.True;
                return;
            }

            // Convert.ToBoolean turns a null value into false, so such a row shows the delete
            // button. For rows where IsByPeriod is true, the handler leaves visibility untouched.
            var isByPeriod = Convert.ToBoolean(grid.GetRowValues(e.VisibleIndex, "IsByPeriod"));
            if (!isByPeriod)
            {
                e.Visible = DevExpress.Utils.DefaultBoolean.True;
                return;
            }
        }

        protected void ASPxGridViewEmployeeTypeExtraHour_CellEditorInitialize(object sender, ASPxGridViewEditorEventArgs e)
        {
            var grid = (ASPxGridView)sender;

            // On an existing row these three fields can be edited only when the row's IsByPeriod
            // is true. On a new row they can always be edited.
            if (e.Column.FieldName == "Description" || e.Column.FieldName == "StartTime" || e.Column.FieldName == "EndTime")
            {
                if (grid.IsNewRowEditing)
                {
                    e.Editor.ReadOnly = false;
                    return;
                }
                var isByPeriod = Convert.ToBoolean(grid.GetRowValues(e.VisibleIndex, "IsByPeriod"));
                e.Editor.ReadOnly = !isByPeriod;
            }
            else if (e.Column.FieldName == "NumberHours")
            {
                if (grid.IsNewRowEditing)
                {
                    e.Editor.ReadOnly = true;
                    return;
                }

                // The value is unboxed to Guid, so a row without an IdTypeExtraHours value throws
                // here.
                var idTypeExtraHours = (Guid)grid.GetRowValues(e.VisibleIndex, "IdTypeExtraHours");
                var isSpecialRow = idTypeExtraHours == AppIdentifiers.idTypeExtraHoursUntilLimit ||
                                   idTypeExtraHours == AppIdentifiers.idTypeExtraHoursAfterLimit;

                // NumberHours can be edited only on rows whose type is one of the two limit
                // identifiers. Every other existing row shows it read-only.
                e.Editor.ReadOnly = !isSpecialRow;
            }
        }
}

/*
 * Handles the hour-package and vacation-enhancement-rule parts of a configuration page.
 * updateFields turns dependent controls on or off from the master package-hours checkbox and two
 * sub-options. Checkbox and spin-edit handlers keep groups of options mutually exclusive. Grid row
 * events for reason configurations and vacation rules write each change through CrudService and
 * mirror it in HourPackageReasonConfigurationList or VacationEnhancementRuleList. They then cancel
 * the grid's own data operation and rebind through BindGridView, and the bulk-delete buttons work
 * the same way on the grid's selected Id values.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Runtime.InteropServices;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using track.domain.Entities;
using track.infrastructure.logging;
using System.Web.Script;
using System.Data.SqlClient;
using track.resources.Resources.Localization;

public partial class Configuration : BasePageExtended
{
    /// <summary>
    /// HTML help text listing the placeholder pairs that templates accept, such as %b%XXX%b2% for
    /// bold. XXX marks where the formatted text goes, and the entries are separated by &lt;br/&gt;
    /// tags.
    /// </summary>
    public string infoTemplates = "%br% - Quebra de linha <br/>" +
        "%b%XXX%b2%  - Negrito <br/>" +
        "%i%XXX%i2% - Itálico <br/>" +
        "%u%XXX%u2% - Sublinhado";
    /// <summary>
    /// Atualiza os campos para ativar os desativar conforme algumas regras de negócio
    /// </summary>
    private void updateFields()
    {
        // Any exception while toggling controls is logged rather than thrown, so a failure here
        // leaves the page rendering with whatever Enabled states were already set.
        try
        {
            // The master switch works in two steps: when it is checked, every package control is
            // enabled first, and then the Sunday and rounding sub-switches narrow their own nested
            // controls. Only Enabled is changed, never Checked or Value, so earlier choices
            // survive when the master switch is turned off and back on.
            if (ASPxCheckBoxUsePackageHours.Checked)
            {                
                ASPxCheckBoxAutomaticallyUsePackageHoursDelays.Enabled = true;
                ASPxCheckBoxAutomaticallyUsePackageHoursAbsences.Enabled = true;
                ASPxCheckBoxShowExtraHours.Enabled = true;
                ASPxCheckBoxPermitDiscountFullDayOfAbsence.Enabled = true;
                ASPxDropDownEdit1.Enabled = true;
                ASPxCheckBoxAutomaticallyUsePackageHoursAbsences.Enabled = true;
                ASPxCheckBoxSundayDiferent.Enabled = true;
                ASPxCheckBoxHourPackagePermitDiscountEffectiveWorkLessThanExpectedWork.Enabled = true;
                ASPxCheckBoxUseRoundValues.Enabled = true;
                ASPxCheckBoxAutomaticallyApproved.Enabled = true;
                ASPxCheckBoxNegativeValues.Enabled = true;
                ASPxSpinEditHourPackageMinDayMinutes.Enabled = true;
                ASPxSpinEditHourPackageMaxDayMinutes.Enabled = true;
                ASPxSpinEditHourPackageMaxMonthMinutes.Enabled = true;
                ASPxSpinEditHourPackageMaxMonthPass.Enabled = true;
                ASPxSpinEditHourPackageMaxQuarterPass.Enabled = true;
                ASPxCheckBoxHolidayFullDay.Enabled = true;
                ASPxCheckBoxHourPackageNotCountNightWork.Enabled = true;
                ASPxSpinEditHourPackageFirstToExtraHours.Enabled = true;
                ASPxSpinEditHourPackageFirstToPackageHours.Enabled = true;
                ASPxSpinEditHoursPackagePercent.Enabled = true;
                ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Enabled = true;
                ASPxCheckBoxHourPackageOnlyUnroundedTimeOfExtraHoursCounts.Enabled = true;
                ASPxSpinEditHourPackageMaxDayMinutesNegative.Enabled = true;
                ASPxSpinEditHourPackageMaxMonthMinutesNegative.Enabled = true;
                ASPxSpinEditHourPackageFirstHourPercentage.Enabled = true;
                ASPxSpinEditHourPackageSecondHourPercentage.Enabled = true;
                ASPxSpinEditHourPackageThirdHourPercentage.Enabled = true;
                ASPxSpinEditHourPackageSaturdayPercentage.Enabled = true;
                ASPxSpinEditHourPackageSundayPercentage.Enabled = true;
                ASPxSpinEditHourPackageHolidayPercentage.Enabled = true;
                ASPxCheckBoxHourPackageNeedEmployeeJustification.Enabled = true;
                ASPxSpinEditHourPackageHolidayFixedValue.Enabled = true;
                ASPxSpinEditHourPackageHolidayMinTimeToUseFixedValue.Enabled = true;


                // Full day, half day and fixed value for Sundays are usable only while the
                // Sunday-different option is checked. The fixed-value spin edit also needs its own
                // checkbox. For example, with Sunday-different checked and fixed value unchecked,
                // the three checkboxes are enabled and the spin edit stays disabled.
                if (ASPxCheckBoxSundayDiferent.Checked)
                {
                    ASPxCheckBoxSundayFullDay.Enabled = true;
                    ASPxCheckBoxSundayHalfDay.Enabled = true;
                    ASPxCheckBoxSundayFixedValue.Enabled = true;

                    if (ASPxCheckBoxSundayFixedValue.Checked)
                    {
                        ASPxSpinEditSundayFixedValue.Enabled = true;
                    }
                    else
                    {
                        ASPxSpinEditSundayFixedValue.Enabled = false;
                    }
                }
                else
                {
                    ASPxCheckBoxSundayFullDay.Enabled = false;
                    ASPxCheckBoxSundayHalfDay.Enabled = false;
                    ASPxCheckBoxSundayFixedValue.Enabled = false;
                    ASPxSpinEditSundayFixedValue.Enabled = false;
                }

                // The three rounding-direction checkboxes and the minutes combo box follow the
                // use-round-values checkbox.
                if (ASPxCheckBoxUseRoundValues.Checked)
                {
                    ASPxCheckBoxRoundLower.Enabled = true;
                    ASPxCheckBoxRoundHigher.Enabled = true;
                    ASPxCheckBoxhourPackageRoundUp.Enabled = true;
                    ASPxComboBoxRoundMinutes.Enabled = true;
                }
                else
                {
                    ASPxCheckBoxRoundLower.Enabled = false;
                    ASPxCheckBoxRoundHigher.Enabled = false;
                    ASPxCheckBoxhourPackageRoundUp.Enabled = false;
                    ASPxComboBoxRoundMinutes.Enabled = false;
                }

            }
            else
            {
                // With the master switch off, every control is disabled, including the nested
                // Sunday and rounding ones, regardless of the sub-switch states.
                ASPxDropDownEdit1.Enabled = false;
                ASPxCheckBoxAutomaticallyUsePackageHoursAbsences.Enabled = false;
                ASPxCheckBoxSundayDiferent.Enabled = false;
                ASPxCheckBoxSundayFullDay.Enabled = false;
                ASPxCheckBoxSundayHalfDay.Enabled = false;
                ASPxCheckBoxSundayFixedValue.Enabled = false;
                ASPxCheckBoxUseRoundValues.Enabled = false;
                ASPxCheckBoxHourPackagePermitDiscountEffectiveWorkLessThanExpectedWork.Enabled = false;
                ASPxCheckBoxPermitDiscountFullDayOfAbsence.Enabled = false;
                ASPxCheckBoxAutomaticallyApproved.Enabled = false;
                ASPxCheckBoxNegativeValues.Enabled = false;
                ASPxCheckBoxRoundLower.Enabled = false;
                ASPxCheckBoxRoundHigher.Enabled = false;
                ASPxCheckBoxhourPackageRoundUp.Enabled = false;
                ASPxSpinEditSundayFixedValue.Enabled = false;
                ASPxSpinEditHourPackageMinDayMinutes.Enabled = false;
                ASPxSpinEditHourPackageMaxDayMinutes.Enabled = false;
                ASPxSpinEditHourPackageMaxMonthMinutes.Enabled = false;
                ASPxSpinEditHourPackageMaxMonthPass.Enabled = false;
                ASPxSpinEditHourPackageMaxQuarterPass.Enabled = false;
                ASPxComboBoxRoundMinutes.Enabled = false;
                ASPxCheckBoxAutomaticallyUsePackageHoursDelays.Enabled = false;
                ASPxCheckBoxAutomaticallyUsePackageHoursAbsences.Enabled = false;
                ASPxCheckBoxShowExtraHours.Enabled = false;
                ASPxCheckBoxHolidayFullDay.Enabled = false;
                ASPxCheckBoxHourPackageNotCountNightWork.Enabled = false;
                ASPxSpinEditHourPackageFirstToExtraHours.Enabled = false;
                ASPxSpinEditHourPackageFirstToPackageHours.Enabled = false;
                ASPxSpinEditHoursPackagePercent.Enabled = false;
                ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Enabled = false;
                ASPxCheckBoxHourPackageOnlyUnroundedTimeOfExtraHoursCounts.Enabled = false;
                ASPxSpinEditHourPackageMaxDayMinutesNegative.Enabled = false;
                ASPxSpinEditHourPackageMaxMonthMinutesNegative.Enabled = false;
                ASPxSpinEditHourPackageFirstHourPercentage.Enabled = false;
                ASPxSpinEditHourPackageSecondHourPercentage.Enabled = false;
                ASPxSpinEditHourPackageThirdHourPercentage.Enabled = false;
                ASPxSpinEditHourPackageSaturdayPercentage.Enabled = false;
                ASPxSpinEditHourPackageSundayPercentage.Enabled = false;
                ASPxSpinEditHourPackageHolidayPercentage.Enabled = false;
                ASPxCheckBoxHourPackageNeedEmployeeJustification.Enabled = false;
                ASPxSpinEditHourPackageHolidayFixedValue.Enabled = false;
                ASPxSpinEditHourPackageHolidayMinTimeToUseFixedValue.Enabled = false;


            }
        }
        catch (Exception ex)
        {
            // Logged with an empty message, so only the exception itself identifies the failure.
            AppLog.Log.Error("",ex);
        }
    }

    /// <summary>
    /// Refreshes Enabled states on every toggle, but calls buildListBox only when the option is
    /// being turned on.
    /// </summary>
    protected void ASPxCheckBoxUsePackageHours_CheckedChanged(object sender, EventArgs e)
    {
        updateFields();

        if (ASPxCheckBoxUsePackageHours.Checked)
        {
            buildListBox();
        }
    }

    

    /// <summary>
    /// Runs updateFields so the Sunday sub-options follow the new state.
    /// </summary>
    protected void ASPxCheckBoxSundayDiferent_CheckedChanged(object sender, EventArgs e)
    {
        updateFields();
    }
    /// <summary>
    /// Full day, half day and fixed value behave as a radio group: checking one clears the other
    /// two and recomputes Enabled states. Unchecking one runs nothing in this handler.
    /// </summary>
    protected void ASPxCheckBoxSundayFullDay_CheckedChanged(object sender, EventArgs e)
    {
        if (ASPxCheckBoxSundayFullDay.Checked)
        {
            ASPxCheckBoxSundayHalfDay.Checked = false;
            ASPxCheckBoxSundayFixedValue.Checked = false;

            updateFields();
        }
    }

    /// <summary>
    /// Same radio-group rule; here updateFields also enables the Sunday fixed-value spin edit,
    /// because this checkbox is now checked.
    /// </summary>
    protected void ASPxCheckBoxSundayFixedValue_CheckedChanged(object sender, EventArgs e)
    {
        if (ASPxCheckBoxSundayFixedValue.Checked)
        {
            ASPxCheckBoxSundayFullDay.Checked = false;
            ASPxCheckBoxSundayHalfDay.Checked = false;
            updateFields();
        }
    }

    /// <summary>
    /// Same radio-group rule as the full-day and fixed-value handlers.
    /// </summary>
    protected void ASPxCheckBoxSundayHalfDay_CheckedChanged(object sender, EventArgs e)
    {
        if (ASPxCheckBoxSundayHalfDay.Checked)
        {
            ASPxCheckBoxSundayFullDay.Checked = false;
            ASPxCheckBoxSundayFixedValue.Checked = false;
            updateFields();
        }
    }

    /// <summary>
    /// Runs updateFields so the rounding controls follow the new state.
    /// </summary>
    protected void ASPxCheckBoxUseRoundValues_CheckedChanged(object sender, EventArgs e)
    {
        updateFields();
    }

    /// <summary>
    /// Round lower, round higher and round up form a radio group: checking one clears the other
    /// two. updateFields is not needed, because these boxes do not govern any control's Enabled
    /// state.
    /// </summary>
    protected void ASPxCheckBoxRoundLower_CheckedChanged(object sender, EventArgs e)
    {
        if (ASPxCheckBoxRoundLower.Checked)
        {
            ASPxCheckBoxRoundHigher.Checked = false;
            ASPxCheckBoxhourPackageRoundUp.Checked = false;
        }
    }

    /// <summary>
    /// Same rule as round lower.
    /// </summary>
    protected void ASPxCheckBoxRoundHigher_CheckedChanged(object sender, EventArgs e)
    {
        if (ASPxCheckBoxRoundHigher.Checked)
        {
            ASPxCheckBoxRoundLower.Checked = false;
            ASPxCheckBoxhourPackageRoundUp.Checked = false;
        }
    }

    /// <summary>
    /// Same rule as round lower.
    /// </summary>
    protected void ASPxCheckBoxhourPackageRoundUp_CheckedChanged(object sender, EventArgs e)
    {
        if (ASPxCheckBoxhourPackageRoundUp.Checked)
        {
            ASPxCheckBoxRoundHigher.Checked = false;
            ASPxCheckBoxRoundLower.Checked = false;
        }
    }

    /// <summary>
    /// Relies on RowValidating having rejected null fields, because calling ToString on a null
    /// NewValues entry would throw. NumberMinutes goes through ToString and Convert.ToInt32, so a
    /// non-integer text throws FormatException.
    /// </summary>
    protected void ASPxGridViewReasons_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        var configurationReasons = new HourPackageReasonConfigurationDto();
        configurationReasons.IdReasons = (Guid)e.NewValues["IdReasons"];
        configurationReasons.NumberMinutes = Convert.ToInt32(e.NewValues["NumberMinutes"].ToString());

        CrudService.Add<HourPackageReasonConfigurationDto>(configurationReasons);

        // The in-memory list is updated alongside the stored data so that later lookups by Id in
        // the update and delete handlers can find this row.
        HourPackageReasonConfigurationList.Add(configurationReasons);

        // Cancelling stops the grid from running its own insert against its data source.
        // CancelEdit then closes the edit form, which would otherwise stay open after a cancelled
        // insert, and BindGridView redraws from the lists.
        e.Cancel = true;
        ASPxGridViewReasons.CancelEdit();
        BindGridView();
    }

    /// <summary>
    /// An Id missing from the in-memory list causes no service call. The grid is still cancelled
    /// and rebound, so the row simply reappears as before.
    /// </summary>
    protected void ASPxGridViewReasons_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        var idToRemove = (Guid)e.Keys["Id"];
        var itemToRemove = HourPackageReasonConfigurationList.FirstOrDefault(x => x.Id == idToRemove);
        if (itemToRemove != null)
        {
            CrudService.Delete<HourPackageReasonConfigurationDto>(idToRemove);

            HourPackageReasonConfigurationList.Remove(itemToRemove);
        }

        e.Cancel = true;
        BindGridView();
    }

    /// <summary>
    /// Changes the list item in place and then persists it, so the list and the stored data stay in
    /// step. If the Id is not in the list, nothing is saved but the edit form still closes.
    /// </summary>
    protected void ASPxGridViewReasons_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        var idToUpdate = (Guid)e.Keys["Id"];
        var itemToUpdate = HourPackageReasonConfigurationList.FirstOrDefault(x => x.Id == idToUpdate);

        if (itemToUpdate != null)
        {
            itemToUpdate.IdReasons = (Guid)e.NewValues["IdReasons"];
            itemToUpdate.NumberMinutes = Convert.ToInt32(e.NewValues["NumberMinutes"].ToString());

            CrudService.Update<HourPackageReasonConfigurationDto>(itemToUpdate);
        }

        e.Cancel = true;
        ASPxGridViewReasons.CancelEdit();
        BindGridView();
    }

    /// <summary>
    /// Both fields are required. Each missing one marks its column with an error and appends a
    /// sentence to the row error, so when both are null the row message holds two sentences.
    /// </summary>
    protected void ASPxGridViewReasons_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        if (e.NewValues["IdReasons"] == null)
        {
            e.Errors[ASPxGridViewReasons.Columns["IdReasons"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewReasons.Columns["IdReasons"].Caption + "' é obrigatório. ";
        }
        if (e.NewValues["NumberMinutes"] == null)
        {
            e.Errors[ASPxGridViewReasons.Columns["NumberMinutes"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridViewReasons.Columns["NumberMinutes"].Caption + "' é obrigatório. ";
        }
    }

    /// <summary>
    /// Reads the Id of every selected row and parses each one from its string form. Ids not found
    /// in the list are skipped silently, and the success alert is shown even when none of them
    /// matched.
    /// </summary>
    protected void ASPxButtonReasonsDelete_Click(object sender, EventArgs e)
    {
        try
        {
            List<object> fieldValues = ASPxGridViewReasons.GetSelectedFieldValues(new string[] { "Id" });
            if (fieldValues.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning", "");
                return;
            }

            foreach (var itemGet in fieldValues)
            {
                var idToDelete = Guid.Parse(itemGet.ToString());

                var itemToRemove = HourPackageReasonConfigurationList.FirstOrDefault(x => x.Id == idToDelete);

                if (itemToRemove != null)
                {
                    CrudService.Delete<HourPackageReasonConfigurationDto>(idToDelete);

                    HourPackageReasonConfigurationList.Remove(itemToRemove);
                }

            }

            ShowAlertBox(Resx.SuccessfullyDeleted, "Success", "");

            BindGridView();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete Training! ", ex);
        }
    }

    /// <summary>
    /// The duration text box and the four accumulation spin edits are mutually exclusive: a
    /// positive duration here resets all four spin edits to zero.
    /// </summary>
    protected void ASPxTextBoxHourPackageExtraHoursForOnePackageHour_TextChanged(object sender, EventArgs e)
    {
        int totalMinutes = ParseHourPackageDurationTextToMinutes(ASPxTextBoxHourPackageExtraHoursForOnePackageHour.Text);

        if (totalMinutes > 0)
        {
            ClearHourPackageAccumulationSpinEdits();
        }
    }

    /// <summary>
    /// Each of the four spin edits follows the same rule: a positive value zeroes the other three
    /// and resets the duration text to "0:00". A null Value converts to 0 and so clears nothing.
    /// </summary>
    protected void ASPxSpinEditHourPackageFirstToExtraHours_ValueChanged(object sender, EventArgs e)
    {
        if (Convert.ToInt32(ASPxSpinEditHourPackageFirstToExtraHours.Value) > 0)
        {
            ASPxSpinEditHourPackageFirstToPackageHours.Value = 0;
            ASPxSpinEditHoursPackagePercent.Value = 0;
            ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Value = 0;
            ClearHourPackageExtraHoursForOnePackageHourText();
        }
    }

    /// <summary>
    /// Same exclusivity rule, with the percentage as the value kept.
    /// </summary>
    protected void ASPxSpinEditHoursPackagePercent_ValueChanged(object sender, EventArgs e)
    {
        if (Convert.ToInt32(ASPxSpinEditHoursPackagePercent.Value) > 0)
        {
            ASPxSpinEditHourPackageFirstToExtraHours.Value = 0;
            ASPxSpinEditHourPackageFirstToPackageHours.Value = 0;
            ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Value = 0;
            ClearHourPackageExtraHoursForOnePackageHourText();
        }
    }

    /// <summary>
    /// Same exclusivity rule, with this spin edit as the value kept.
    /// </summary>
    protected void ASPxSpinEditHourPackageFirstToPackageHours_ValueChanged(object sender, EventArgs e)
    {
        if (Convert.ToInt32(ASPxSpinEditHourPackageFirstToPackageHours.Value) > 0)
        {
            ASPxSpinEditHourPackageFirstToExtraHours.Value = 0;
            ASPxSpinEditHoursPackagePercent.Value = 0;
            ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Value = 0;
            ClearHourPackageExtraHoursForOnePackageHourText();
        }
    }

    /// <summary>
    /// Same exclusivity rule, with the minutes-per-extra-hour value kept.
    /// </summary>
    protected void ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours_ValueChanged(object sender, EventArgs e)
    {
        if (Convert.ToInt32(ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Value) > 0)
        {
            ASPxSpinEditHourPackageFirstToExtraHours.Value = 0;
            ASPxSpinEditHourPackageFirstToPackageHours.Value = 0;
            ASPxSpinEditHoursPackagePercent.Value = 0;
            ClearHourPackageExtraHoursForOnePackageHourText();
        }
    }

    /// <summary>
    /// Used when the duration text takes over. It writes zeros, which the spin-edit handlers treat
    /// as "not set".
    /// </summary>
    private void ClearHourPackageAccumulationSpinEdits()
    {
        ASPxSpinEditHourPackageFirstToExtraHours.Value = 0;
        ASPxSpinEditHourPackageFirstToPackageHours.Value = 0;
        ASPxSpinEditHoursPackagePercent.Value = 0;
        ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Value = 0;
    }

    /// <summary>
    /// "0:00" parses to 0 minutes, so the text box then counts as unset under the exclusivity rule.
    /// </summary>
    private void ClearHourPackageExtraHoursForOnePackageHourText()
    {
        ASPxTextBoxHourPackageExtraHoursForOnePackageHour.Text = "0:00";
    }

    /// <summary>
    /// Converts "h:mm" text to total minutes. For example, "1:30" gives 1 * 60 + 30 = 90. Anything
    /// that does not split into exactly two integers returns 0, such as "90" or "1:30:00". Minutes
    /// are not limited to 0 to 59, so "0:90" also gives 90.
    /// </summary>
    private static int ParseHourPackageDurationTextToMinutes(string text)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            return 0;
        }

        string[] parts = text.Split(':');
        int hours;
        int minutes;

        if (parts.Length == 2 &&
            int.TryParse(parts[0], out hours) &&
            int.TryParse(parts[1], out minutes))
        {
            return hours * 60 + minutes;
        }

        return 0;
    }

    #region "VacationEnhancementRule"
    /// <summary>
    /// MaxAbsences goes through decimal and is then cast to int, which drops any fraction: a value
    /// of 3.7 becomes 3. IsActive is parsed from the text "True" or "False", which InitNewRow makes
    /// sure is present on new rows.
    /// </summary>
    protected void ASPxGridViewVacationsnhancementRule_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        var vacationEnhancementRule = new VacationEnhancementRuleDto();
        vacationEnhancementRule.MaxAbsences = (int)Convert.ToDecimal(e.NewValues["MaxAbsences"].ToString());
        vacationEnhancementRule.NumberDaysToAdd = Convert.ToInt32(e.NewValues["NumberDaysToAdd"].ToString());
        vacationEnhancementRule.IsActive = Convert.ToBoolean(e.NewValues["IsActive"].ToString());

        CrudService.Add<VacationEnhancementRuleDto>(vacationEnhancementRule);

        VacationEnhancementRuleList.Add(vacationEnhancementRule);

        // As with the reasons grid, cancelling stops the grid's own insert and CancelEdit closes
        // the edit form before the rebind.
        e.Cancel = true;
        ASPxGridViewVacationsnhancementRule.CancelEdit();
        BindGridView();
    }

    /// <summary>
    /// An Id missing from the list causes no service call, but the grid is still cancelled and
    /// rebound.
    /// </summary>
    protected void ASPxGridViewVacationsnhancementRule_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        var idToRemove = (Guid)e.Keys["Id"];
        var itemToRemove = VacationEnhancementRuleList.FirstOrDefault(x => x.Id == idToRemove);
        if (itemToRemove != null)
        {
            CrudService.Delete<VacationEnhancementRuleDto>(idToRemove);

            VacationEnhancementRuleList.Remove(itemToRemove);
        }

        e.Cancel = true;
        BindGridView();
    }

    /// <summary>
    /// Applies the same conversions as insertion to the list item in place and then persists it. If
    /// the Id is unknown, nothing is saved.
    /// </summary>
    protected void ASPxGridViewVacationsnhancementRule_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        var idToUpdate = (Guid)e.Keys["Id"];
        var itemToUpdate = VacationEnhancementRuleList.FirstOrDefault(x => x.Id == idToUpdate);

        if (itemToUpdate != null)
        {
            itemToUpdate.MaxAbsences = (int)Convert.ToDecimal(e.NewValues["MaxAbsences"].ToString());
            itemToUpdate.NumberDaysToAdd = Convert.ToInt32(e.NewValues["NumberDaysToAdd"].ToString());
            itemToUpdate.IsActive = Convert.ToBoolean(e.NewValues["IsActive"].ToString());

            CrudService.Update<VacationEnhancementRuleDto>(itemToUpdate);
        }

        e.Cancel = true;
        ASPxGridViewVacationsnhancementRule.CancelEdit();
        BindGridView();
    }

    /// <summary>
    /// Unlike the reasons grid, this grid hands its three required field names and the message to
    /// the shared ValidateRequiredFields helper.
    /// </summary>
    protected void ASPxGridViewVacationsnhancementRule_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        ValidateRequiredFields((ASPxGridView)sender, e, new string[] { "MaxAbsences", "NumberDaysToAdd", "IsActive" }, "Campo obrigatório");
    }

    /// <summary>
    /// Bulk delete for vacation rules, following the same steps and error handling as the reasons
    /// delete button.
    /// </summary>
    protected void ASPxButtonVacationsnhancementRule_Click(object sender, EventArgs e)
    {
        try
        {
            List<object> fieldValues = ASPxGridViewVacationsnhancementRule.GetSelectedFieldValues(new string[] { "Id" });
            if (fieldValues.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning", "");
                return;
            }

            foreach (var itemGet in fieldValues)
            {
                var idToDelete = Guid.Parse(itemGet.ToString());

                var itemToRemove = VacationEnhancementRuleList.FirstOrDefault(x => x.Id == idToDelete);

                if (itemToRemove != null)
                {
                    CrudService.Delete<VacationEnhancementRuleDto>(idToDelete);

                    VacationEnhancementRuleList.Remove(itemToRemove);
                }

            }

            ShowAlertBox(Resx.SuccessfullyDeleted, "Success", "");

            BindGridView();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete! ", ex);
        }
    }

    /// <summary>
    /// New rules start as active, so the IsActive field has a value when the row is first saved.
    /// </summary>
    protected void ASPxGridViewVacationsnhancementRule_InitNewRow(object sender, DevExpress.Web.Data.ASPxDataInitNewRowEventArgs e)
    {
        e.NewValues["IsActive"] = true;
    }

    #endregion "VacationEnhancementRule"
}

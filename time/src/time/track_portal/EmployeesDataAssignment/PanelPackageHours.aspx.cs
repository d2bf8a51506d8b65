/*
 * Applies one set of package-hours settings to every employee selected elsewhere in the employees
 * data assignment flow. On the first request, after the access check and localization, it records
 * a view audit, fills three weekday-and-holiday list boxes with every entry selected, and enables
 * or disables the editors according to the "different configurations" checkbox. Saving walks
 * EmployeesDataAssignmentIdsSelected, stores that checkbox as a byte flag on each employee, then
 * copies every editor into the employee's parameter settings and saves them. Three spin editors
 * act as alternative modes: a positive value in any one of them zeroes the other two on the
 * server.
 */
namespace time.track_portal.EmployeesDataAssignment
{
	using System;
	using System.Linq;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using System.Web.UI.WebControls.WebParts;
	using DevExpress.Web;
	using global::track.application;
	using global::track.application.Dtos.Helpers;
	using global::track.resources.Resources.Localization;
	using global::track.domain.Helpers;
	using global::track.domain.Entities;

	/// <summary>
	/// Painel Pacote de Horas
	/// </summary>
	public partial class PanelPackageHours : BasePageExtended
	{
		/// <summary>
		/// Runs on every request, including postbacks and callbacks, and always runs before the
		/// click and value-changed handlers further down.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{
			// When ValidateUserAccess returns false, the page does no localization, no audit and
			// no list building.
			if (!ValidateUserAccess()) return;
			// Localization runs on every request that passes the access check, not only on the
			// first one.
			loadLanguageResources();
			if (!IsCallback && !IsPostBack)
			{
				// The audit entry is written only on the initial request, so postbacks from saving
				// or toggling do not add more view records.
				AddViewPageAudit("DataAtribs", "PackageHours");
                // Kept out of postbacks on purpose: BuildListBox clears the items and selects all
                // of them, so running it before ButtonSave_Click would throw away the days the
                // user picked.
                BuildListBox();
                // Applies the checkbox's initial state; when it starts checked, this calls
                // BuildListBox a second time, and the list boxes end up in the same all-selected
                // state.
                UpdatePackageHoursConfigurations();
            }
		}

		/// <summary>
		/// Carrega os recursos da linguagem.
		/// </summary>
		private void loadLanguageResources()
		{
			ASPxCheckBoxDifferentPackageHoursConfigurations.Text = Resx.difPackageHours;
			ButtonSave.Text = Resx.Confirm;

			//-------- Pacote de Horas
			ASPxCheckBoxAutomaticallyApproved.Text = Resx.ApprovePackageHoursAutomatically;
			ASPxCheckBoxNegativeValues.Text = Resx.AllowNegativeTotalValues;
			// Label captions get a trailing ":" appended to the resource text; tooltips and
			// checkbox texts are used as they come from the resources.
			ASPxLabelDaysToUsePackageHours.Text = Resx.DaysUsingPackageHoursPositive + ":";
			ASPxLabelDaysToUsePackageHoursNegative.Text = Resx.DaysUsingPackageHoursNegative + ":";
			ASPxCheckBoxHourPackagePermitDiscountEffectiveWorkLessThanExpectedWork.Text = Resx.DiscountPackageHoursIfEffectiveWorkLessExpected;
			ASPxCheckBoxAutomaticallyUsePackageHoursAbsences.Text = Resx.AutomaticallyDeductPackageHoursInFaults;
			ASPxCheckBoxAutomaticallyUsePackageHoursDelays.Text = Resx.AutomaticallyDeductPackageHoursInDelays;
			ASPxCheckBoxPermitDiscountFullDayOfAbsence.Text = Resx.AllowDiscountIfTheEmployeeLacksAFullDay;
			ASPxCheckBoxHolidayFullDay.Text = Resx.WorkOnHolidaysFullDayWorkAccountForPackageHours;
			ASPxLabelMinDayMinutes.Text = Resx.TimeMinToCountPerDayMinutes + ":";
			ASPxLabelMaxDayMinutes.Text = Resx.MaximumTimeToCountPerDayMinutes + ":";
            ASPxLabelMaxMonthMinutes.Text = Resx.MaximumAmountPerMonthMinutes + ":";
            ASPxLabelMaxMonthPass.Text = Resx.MinutesThatGoToNextMonth + ":";
            ASPxLabelHourPackageMaxQuarterPass.Text = Resx.HourPackageMaxQuarterPass + ":";
            // The spin editors that take values with less obvious effects also get an explanatory
            // tooltip from an "...Info" resource.
            ASPxSpinEditHourPackageMaxQuarterPass.ToolTip = Resx.HourPackageMaxQuarterPassInfo;
            ASPxCheckBoxHourPackageNotCountNightWork.Text = Resx.HourPackageNotCountNightWork;
            ASPxLabelHourPackageFirstToExtraHours.Text = Resx.HourPackageFirstToExtraHours + ":";
            ASPxSpinEditHourPackageFirstToExtraHours.ToolTip = Resx.HourPackageFirstToExtraHoursInfo;
            ASPxLabelHourPackageFirstToPackageHours.Text = Resx.HourPackageFirstToPackageHours + ":";
            ASPxSpinEditHourPackageFirstToPackageHours.ToolTip = Resx.HourPackageFirstToPackageHoursInfo;
            ASPxLabelHoursPackagePercent.Text = Resx.HoursPackagePercent + ":";
            ASPxSpinEditHoursPackagePercent.ToolTip = Resx.HoursPackagePercentInfo;
            ASPxLabelHourPackageMaxDayMinutesNegative.Text = Resx.MaximumTimeToCountPerDayMinutesNegative + ":";
            ASPxLabelHourPackageMaxMonthMinutesNegative.Text = Resx.MaximumAmountPerMonthMinutesNegative + ":";

            // This label is the only one in the group without the ":" suffix.
            ASPxLabelHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Text = Resx.NumberOfMinutesToAccumulateForEachOvertime;
            ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours.ToolTip = Resx.NumberOfMinutesToAccumulateForEachOvertimeInfo;
            ASPxLabelHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Text = Resx.DaysWhereTheParameterNumberOfMinutesToAccumulateForEachOvertimeIsUsed + ":";

            ASPxCheckBoxHourPackageOnlyUnroundedTimeOfExtraHoursCounts.Text = Resx.OnlyTheUnroundedTimeOfOvertimeCountsForTheHourlyPool;
            ASPxCheckBoxHourPackageOnlyUnroundedTimeOfExtraHoursCounts.ToolTip = Resx.OnlyTheUnroundedTimeOfOvertimeCountsForTheHourlyPoolInfo;

            // The percentage labels append " (%):" so the unit shows next to each editor.
            ASPxLabelHourPackageFirstHourPercentage.Text = Resx.PercentageOfFirstHour + " (%):";
            ASPxLabelHourPackageSecondHourPercentage.Text = Resx.PercentageOfSecondHour + " (%):";
            ASPxLabelHourPackageThirdHourPercentage.Text = Resx.PercentageOfThirdHour + " (%):";
            ASPxLabelHourPackageSaturdayPercentage.Text = Resx.PercentageOfHoursWorkedOnSaturdays + " (%):";
            ASPxLabelHourPackageSundayPercentage.Text = Resx.PercentageOfHoursWorkedOnSundays + " (%):";
            ASPxLabelHourPackageHolidayPercentage.Text = Resx.PercentageOfHoursWorkedOnHolidays + " (%):";

            ASPxCheckBoxHourPackageNeedEmployeeJustification.Text = Resx.JustificationByTheEmployeeBeforeGoingToApproval;

            // The holiday fixed-value captions are used as they come from the resources, with no
            // suffix.
            ASPxLabelHourPackageHolidayFixedValue.Text = Resx.hourPackageHolidayFixedValue;
            ASPxSpinEditHourPackageHolidayFixedValue.ToolTip = Resx.hourPackageHolidayFixedValueInfo;
            ASPxLabelHourPackageHolidayMinTimeToUseFixedValue.Text = Resx.hourPackageHolidayMinTimeToUseFixedValue;
            ASPxSpinEditHourPackageHolidayMinTimeToUseFixedValue.ToolTip = Resx.hourPackageHolidayMinTimeToUseFixedValueInfo;
        }

        /// <summary>
        /// Limpa e constrói os comboBox.
        /// </summary>
        private void BuildListBox()
        {
            // Each list box lives inside a drop-down editor and is found by ID, so the null check
            // skips a box whose ID is missing from the markup or whose control is not an
            // ASPxListBox.
            ASPxListBox listBoxDaysToUsePackageHours = GetListBoxDaysToUsePackageHours();
            if (listBoxDaysToUsePackageHours != null)
			{
                listBoxDaysToUsePackageHours.Items.Clear();
                // All three boxes bind the same WeekDayDto.GetDataWithHoliday data, so they offer
                // the same choices and, after SelectAll, start with every day and the holiday
                // entry chosen.
                listBoxDaysToUsePackageHours.DataSource = WeekDayDto.GetDataWithHoliday();
                listBoxDaysToUsePackageHours.DataBind();

                listBoxDaysToUsePackageHours.SelectAll();
            }

			// Same clear, bind and select-all sequence as above, for the negative-balance days.
			ASPxListBox listBoxDaysToUsePackageHoursNegative = GetListBoxDaysToUsePackageHoursNegative();
			if (listBoxDaysToUsePackageHoursNegative != null)
			{
                listBoxDaysToUsePackageHoursNegative.Items.Clear();
                listBoxDaysToUsePackageHoursNegative.DataSource = WeekDayDto.GetDataWithHoliday();
                listBoxDaysToUsePackageHoursNegative.DataBind();

                listBoxDaysToUsePackageHoursNegative.SelectAll();
            }

            // Same sequence again, for the days on which the minutes-per-overtime setting applies.
            ASPxListBox listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours = GetListBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours();
            if (listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours != null)
            {
                listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Items.Clear();
                listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.DataSource = WeekDayDto.GetDataWithHoliday();
                listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.DataBind();

                listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.SelectAll();
            }

            // The drop-down text is set by hand to match the all-selected state: localized day
            // names in Sunday-to-Saturday order plus Holiday, each followed by ";", e.g.
            // "Sunday;Monday;Tuesday;Wednesday;Thursday;Friday;Saturday;Holiday;" in English.
            ASPxDropDownEditPackagePos.Text = Resx.Sunday + ";" + Resx.Monday + ";" + Resx.Tuesday + ";" + Resx.Wednesday + ";" + Resx.Thursday + ";" + Resx.Friday + ";" + Resx.Saturday + ";" + Resx.Holiday + ";";
            ASPxDropDownEditDaysToUsePackageHoursNegative.Text = Resx.Sunday + ";" + Resx.Monday + ";" + Resx.Tuesday + ";" + Resx.Wednesday + ";" + Resx.Thursday + ";" + Resx.Friday + ";" + Resx.Saturday + ";" + Resx.Holiday + ";";
            ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Text = Resx.Sunday + ";" + Resx.Monday + ";" + Resx.Tuesday + ";" + Resx.Wednesday + ";" + Resx.Thursday + ";" + Resx.Friday + ";" + Resx.Saturday + ";" + Resx.Holiday + ";";

        }

        /// <summary>
        /// Recupera o ListBoxDaysToUsePackageHours.
        /// </summary>
        /// <returns></returns>
        private ASPxListBox GetListBoxDaysToUsePackageHours()
        {
            // The "packagePos" ID must match the list box ID in the markup; a mismatch makes this
            // return null and the list box silently stays empty.
            return ASPxDropDownEditPackagePos.FindControl("packagePos") as ASPxListBox;
        }

        /// <summary>
        /// Recupera o GetListBoxDaysToUsePackageHoursNegative.
        /// </summary>
        /// <returns></returns>
        private ASPxListBox GetListBoxDaysToUsePackageHoursNegative()
        {
            // Returns null when the nested control is absent or not an ASPxListBox, the same as
            // the other two finders.
            return ASPxDropDownEditDaysToUsePackageHoursNegative.FindControl("listBoxDaysToUsePackageHoursNegative") as ASPxListBox;
        }

        /// <summary>
        /// Recupera o ListBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.
        /// </summary>
        /// <returns></returns>
        private ASPxListBox GetListBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours()
        {
            // Used both when building the list and when saving, so both read the same nested
            // control.
            return ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.FindControl("listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours") as ASPxListBox;
        }

        /// <summary>
        /// Guarda as configurações do pacote de horas nos colaboradores selecionados.
        /// </summary>
        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            // Employees are processed one by one, with no transaction across them; an empty
            // selection skips the loop but still shows the success alert.
            foreach (Guid idEmployee in EmployeesDataAssignmentIdsSelected)
            {
                // IDs with no match in AuxiliarTables.Employees are skipped without any message.
                EmployeeDto Employees = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployee);
                if (Employees != null)
                {
                    // The flag is stored as byte 1 or 0 and written through CrudService before the
                    // parameter settings are read from this same employee object.
                    Employees.DifferentPackageHoursConfigurations = ASPxCheckBoxDifferentPackageHoursConfigurations.Checked ? (byte)1 : (byte)0;
                    CrudService.Update(Employees);

                    // The current settings are fetched first, so any setting this page does not
                    // assign keeps its stored value when saved.
                    EmployeeParameterSettings employeeDto = Core.GetEmployeeParametersDto(Employees);

                    //-------- Pacote de Horas
                    employeeDto.HoursPackageAutomaticallyApproved = ASPxCheckBoxAutomaticallyApproved.Checked;
                    employeeDto.HoursPackageNegativeValues = ASPxCheckBoxNegativeValues.Checked;

                    employeeDto.HourPackageNeedEmployeeJustification = ASPxCheckBoxHourPackageNeedEmployeeJustification.Checked;

                    // Each list box's selected values are joined with ";"; the drop-down text is
                    // not read, so clearing it in UpdatePackageHoursConfigurations does not change
                    // what is saved here.
                    employeeDto.HourPackageDayToUse = GetListBoxSelectedValues(GetListBoxDaysToUsePackageHours(), ";");
                    employeeDto.HourPackageDayToUseNegative = GetListBoxSelectedValues(GetListBoxDaysToUsePackageHoursNegative(), ";");
                    employeeDto.HourPackageOnlyUnroundedTimeOfExtraHoursCounts = ASPxCheckBoxHourPackageOnlyUnroundedTimeOfExtraHoursCounts.Checked;
                    employeeDto.HourPackagePermitDiscountEffectiveWorkLessThanExpectedWork = ASPxCheckBoxHourPackagePermitDiscountEffectiveWorkLessThanExpectedWork.Checked;
                    employeeDto.HourPackageFullDayHoliday = ASPxCheckBoxHolidayFullDay.Checked;
                    employeeDto.HourPackageNotCountNightWork = ASPxCheckBoxHourPackageNotCountNightWork.Checked;
                    employeeDto.HourPackageUseAutomaticallyAbsences = ASPxCheckBoxAutomaticallyUsePackageHoursAbsences.Checked;
                    employeeDto.HourPackageUseAutomaticallyDelays = ASPxCheckBoxAutomaticallyUsePackageHoursDelays.Checked;
                    employeeDto.HourPackagePermitDiscountFullDayOfAbsence = ASPxCheckBoxPermitDiscountFullDayOfAbsence.Checked;

                    // Every value is copied whether or not its editor is enabled, so when the
                    // panel is disabled the saved values are whatever the disabled editors still
                    // hold.
                    employeeDto.HourPackageMinDayMinutes = Conversions.GetInt(ASPxSpinEditMinDayMinutes.Value, 0);
                    employeeDto.HourPackageMaxDayMinutes = Conversions.GetInt(ASPxSpinEditMaxDayMinutes.Value, 0);
                    employeeDto.HourPackageMaxDayMinutesNegative = Conversions.GetInt(ASPxSpinEditHourPackageMaxDayMinutesNegative.Value, 0);
                    employeeDto.HourPackageMaxMonthMinutes = Conversions.GetInt(ASPxSpinEditMaxMonthMinutes.Value, 0);
                    employeeDto.HourPackageMaxMonthMinutesNegative = Conversions.GetInt(ASPxSpinEditHourPackageMaxMonthMinutesNegative.Value, 0);
                    employeeDto.HourPackageMaxMonthPass = Conversions.GetInt(ASPxSpinEditMaxMonthPass.Value, 0);
                    employeeDto.HourPackageMaxQuarterPass = Conversions.GetInt(ASPxSpinEditHourPackageMaxQuarterPass.Value, 0);
                    // These three values come from the mutually exclusive editors, and each is
                    // saved as it stands; the zeroing only takes place when their value-changed
                    // handlers run.
                    employeeDto.HourPackageFirstToExtraHours = Conversions.GetInt(ASPxSpinEditHourPackageFirstToExtraHours.Value, 0);
                    employeeDto.HourPackageFirstToPackageHours = Conversions.GetInt(ASPxSpinEditHourPackageFirstToPackageHours.Value, 0);
                    employeeDto.HoursPackagePercent = Conversions.GetInt(ASPxSpinEditHoursPackagePercent.Value, 0);
                    employeeDto.HourPackageNumberOfMinutesToAccumulateForEachExtraHours = Conversions.GetInt(ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Value, 0);
                    // Uses the same ";" separator as the other two day lists.
                    employeeDto.HourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours = GetListBoxSelectedValues(GetListBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours(), ";");

                    // The percentage fields are copied as integers with no range check on this
                    // page.
                    employeeDto.HourPackageFirstHourPercentage = Conversions.GetInt(ASPxSpinEditHourPackageFirstHourPercentage.Value, 0);
                    employeeDto.HourPackageSecondHourPercentage = Conversions.GetInt(ASPxSpinEditHourPackageSecondHourPercentage.Value, 0);
                    employeeDto.HourPackageThirdHourPercentage = Conversions.GetInt(ASPxSpinEditHourPackageThirdHourPercentage.Value, 0);
                    employeeDto.HourPackageSaturdayPercentage = Conversions.GetInt(ASPxSpinEditHourPackageSaturdayPercentage.Value, 0);
                    employeeDto.HourPackageSundayPercentage = Conversions.GetInt(ASPxSpinEditHourPackageSundayPercentage.Value, 0);
                    employeeDto.HourPackageHolidayPercentage = Conversions.GetInt(ASPxSpinEditHourPackageHolidayPercentage.Value, 0);

                    employeeDto.HourPackageHolidayFixedValue = Conversions.GetInt(ASPxSpinEditHourPackageHolidayFixedValue.Value, 0);
                    employeeDto.HourPackageHolidayMinTimeToUseFixedValue = Conversions.GetInt(ASPxSpinEditHourPackageHolidayMinTimeToUseFixedValue.Value, 0);

                    // One save per employee, using the settings object fetched for that same
                    // employee.
                    Core.SaveEmployeeParametersDto(employeeDto, Employees);
                }
            }
            
            // Shown after the loop no matter how many employees were found or saved.
            ShowAlertBox(Resx.PackageHoursSuccess, "Success", "");
        }

        /// <summary>
        /// Reapplies the enabled state each time the checkbox changes; when it becomes checked, the
        /// list boxes are rebuilt, which resets every day to selected.
        /// </summary>
        protected void ASPxCheckBoxDifferentPackageHoursConfigurations_CheckedChanged(object sender, EventArgs e)
        {
            UpdatePackageHoursConfigurations();
        }

        /// <summary>
        /// Atualiza se habilita o painel ou não.
        /// </summary>
        private void UpdatePackageHoursConfigurations()
        {
            try
			{
				// Both branches cover the same set of editors, so every editor the checked branch
				// enables is disabled again in the other branch.
				if (ASPxCheckBoxDifferentPackageHoursConfigurations.Checked)
				{
                    ASPxCheckBoxAutomaticallyUsePackageHoursDelays.Enabled = true;
                    ASPxCheckBoxPermitDiscountFullDayOfAbsence.Enabled = true;
                    ASPxCheckBoxHolidayFullDay.Enabled = true;
                    ASPxDropDownEditPackagePos.Enabled = true;
                    ASPxDropDownEditDaysToUsePackageHoursNegative.Enabled = true;
                    ASPxCheckBoxAutomaticallyUsePackageHoursAbsences.Enabled = true;
                    ASPxCheckBoxHourPackagePermitDiscountEffectiveWorkLessThanExpectedWork.Enabled = true;
                    ASPxCheckBoxAutomaticallyApproved.Enabled = true;
                    ASPxCheckBoxNegativeValues.Enabled = true;
                    ASPxSpinEditMinDayMinutes.Enabled = true;
                    ASPxSpinEditMaxDayMinutes.Enabled = true;
                    ASPxSpinEditMaxMonthMinutes.Enabled = true;
                    ASPxSpinEditMaxMonthPass.Enabled = true;
                    ASPxSpinEditHourPackageMaxQuarterPass.Enabled = true;
                    ASPxCheckBoxHourPackageNotCountNightWork.Enabled = true;
                    ASPxSpinEditHourPackageFirstToExtraHours.Enabled = true;
                    ASPxSpinEditHourPackageFirstToPackageHours.Enabled = true;
                    ASPxSpinEditHoursPackagePercent.Enabled = true;
                    ASPxSpinEditHourPackageMaxDayMinutesNegative.Enabled = true;
                    ASPxSpinEditHourPackageMaxMonthMinutesNegative.Enabled = true;
                    ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Enabled = true;
                    ASPxCheckBoxHourPackageOnlyUnroundedTimeOfExtraHoursCounts.Enabled = true;
                    ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Enabled = true;
                    ASPxSpinEditHourPackageFirstHourPercentage.Enabled = true;
                    ASPxSpinEditHourPackageSecondHourPercentage.Enabled = true;
                    ASPxSpinEditHourPackageThirdHourPercentage.Enabled = true;
                    ASPxSpinEditHourPackageSaturdayPercentage.Enabled = true;
                    ASPxSpinEditHourPackageSundayPercentage.Enabled = true;
                    ASPxSpinEditHourPackageHolidayPercentage.Enabled = true;
                    ASPxCheckBoxHourPackageNeedEmployeeJustification.Enabled = true;
                    ASPxSpinEditHourPackageHolidayFixedValue.Enabled = true;
                    ASPxSpinEditHourPackageHolidayMinTimeToUseFixedValue.Enabled = true;

                    // Rebuilding here replaces any earlier day choices with all days selected and
                    // restores the drop-down text cleared by the other branch.
                    BuildListBox();
				}
				else
				{
                    // Disabling leaves the list box selections and spin values in place; only the
                    // text of the three day drop-downs is cleared.
                    ASPxDropDownEditPackagePos.Enabled = false;
                    ASPxDropDownEditDaysToUsePackageHoursNegative.Enabled = false;
                    ASPxCheckBoxAutomaticallyUsePackageHoursAbsences.Enabled = false;
                    ASPxCheckBoxHourPackagePermitDiscountEffectiveWorkLessThanExpectedWork.Enabled = false;
                    ASPxCheckBoxAutomaticallyApproved.Enabled = false;
                    ASPxCheckBoxNegativeValues.Enabled = false;
                    ASPxSpinEditMinDayMinutes.Enabled = false;
                    ASPxSpinEditMaxDayMinutes.Enabled = false;
                    ASPxSpinEditMaxMonthMinutes.Enabled = false;
                    ASPxSpinEditMaxMonthPass.Enabled = false;
                    ASPxSpinEditHourPackageMaxQuarterPass.Enabled = false;
                    ASPxCheckBoxAutomaticallyUsePackageHoursDelays.Enabled = false;
                    ASPxCheckBoxPermitDiscountFullDayOfAbsence.Enabled = false;
                    ASPxCheckBoxHolidayFullDay.Enabled = false;
                    ASPxCheckBoxHourPackageNotCountNightWork.Enabled = false;

                    // Clearing the text changes only what the drop-down displays; the nested list
                    // boxes keep their selected items.
                    ASPxDropDownEditPackagePos.Text = "";
                    ASPxDropDownEditDaysToUsePackageHoursNegative.Text = "";

                    ASPxSpinEditHourPackageFirstToExtraHours.Enabled = false;
                    ASPxSpinEditHourPackageFirstToPackageHours.Enabled = false;
                    ASPxSpinEditHoursPackagePercent.Enabled = false;
                    ASPxSpinEditHourPackageMaxDayMinutesNegative.Enabled = false;
                    ASPxSpinEditHourPackageMaxMonthMinutesNegative.Enabled = false;
                    ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Enabled = false;
                    ASPxCheckBoxHourPackageOnlyUnroundedTimeOfExtraHoursCounts.Enabled = false;
                    ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Enabled = false;

                    // The third day drop-down is cleared in the same way as the two above.
                    ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Text = "";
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
				// Any exception is logged with an empty message and swallowed, so editors handled
				// before the failure keep their new state and the rest keep their old one.
				global::track.infrastructure.logging.AppLog.Log.Error("", ex);
			}
		}

        /// <summary>
        /// Convert.ToInt32 turns an empty (null) value into 0, so clearing this editor leaves the
        /// other two as they are. A positive value such as 30 sets FirstToPackageHours and
        /// HoursPackagePercent to 0, and zero or a negative value changes nothing.
        /// </summary>
        protected void ASPxSpinEditHourPackageFirstToExtraHours_ValueChanged(object sender, EventArgs e)
        {
            if (Convert.ToInt32(ASPxSpinEditHourPackageFirstToExtraHours.Value) > 0)
            {
                ASPxSpinEditHourPackageFirstToPackageHours.Value = 0;
                ASPxSpinEditHoursPackagePercent.Value = 0;
            }
        }

        /// <summary>
        /// Together with the two sibling handlers, this keeps the most recently set positive mode
        /// as the only non-zero one; e.g. entering 50 here zeroes FirstToExtraHours and
        /// FirstToPackageHours.
        /// </summary>
        protected void ASPxSpinEditHoursPackagePercent_ValueChanged(object sender, EventArgs e)
        {
            // Whenever the percent is positive, the other two modes are reset to 0.
            if (Convert.ToInt32(ASPxSpinEditHoursPackagePercent.Value) > 0)
            {
                ASPxSpinEditHourPackageFirstToExtraHours.Value = 0;
                ASPxSpinEditHourPackageFirstToPackageHours.Value = 0;
            }
        }

        /// <summary>
        /// Like the other two handlers, this only changes the server-side values, so the reset
        /// takes effect when this event is raised on a postback or callback.
        /// </summary>
        protected void ASPxSpinEditHourPackageFirstToPackageHours_ValueChanged(object sender, EventArgs e)
        {
            // Whenever the first-to-package-hours value is positive, the other two modes are reset
            // to 0.
            if (Convert.ToInt32(ASPxSpinEditHourPackageFirstToPackageHours.Value) > 0)
            {
                ASPxSpinEditHourPackageFirstToExtraHours.Value = 0;
                ASPxSpinEditHoursPackagePercent.Value = 0;
            }
        }
    }
}

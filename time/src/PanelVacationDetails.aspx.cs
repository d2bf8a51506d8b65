/*
 * Backs a page for creating or editing one employee vacation. On the first load it binds vacation
 * types and fixes the employee selector to the selected employee. It fills the dates from a saved
 * vacation or sets both to the selected day. ButtonAdd_Click sends a range from midnight of the
 * start day through the end of the end day to Core.CheckVacationsToAddOrEdit and shows the result
 * as an alert. Both date-change handlers enable the type box only when the start is not earlier in
 * the year than the end.
 */
using DevExpress.Web;
using System;
using System.Linq;
using System.Web.UI;
using track.application.Dtos.Helpers;
using track.domain.Constants;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using track.domain.Entities;

public partial class PanelVacationDetails : BasePageExtended
{
	protected UpdatePanel UpdatePanel1;
	protected ASPxLabel ASPxLabelEmployees;
	protected SelectionTree SelectionTree;
	protected ASPxLabel ASPxLabelDateStart;
	protected ASPxDateEdit ASPxDateEditStartDate;
	protected ASPxLabel ASPxLabelDateEnd;
	protected ASPxDateEdit ASPxDateEditEndDate;
	protected ASPxLabel ASPxLabelType;
	protected ASPxComboBox ASPxComboBoxType;
	protected ASPxLabel ASPxLabelObservations;
	protected ASPxTextBox ASPxTextBoxObservations;
	protected ASPxButton ButtonSave;

	protected void Page_Load(object sender, EventArgs e)
	{
		try
		{
			if (!ValidateUserAccess(null))
			{
				return;
			}

			loadLanguageResources();

			// Initial values are set only on the first request so that postbacks keep what the
			// user entered.
			if (!IsCallback && !IsPostBack)
			{
				AddViewPageAudit("Vacations");
				LoadInitialData();

				var employee = TimeTrackLogic.Logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == EmployeeTreatmentViewModelSelected.IdEmployee);
				if (employee != null)
				{
					SelectionTree.SetCustomSelection(new System.Collections.Generic.List<TreeDto> { new TreeDto { Id = employee.IdEmployees, Name = employee.Name } });
				}
				SelectionTree.TreeDeps.Enabled = false;

				if (PanelVacationVacationSelected != null && !PanelVacationVacationSelected.Vacation.IsNew)
				{
					BindDetails();
				}
				else
				{
					ASPxDateEditStartDate.Date = EmployeeTreatmentViewModelSelected.Date;
					ASPxDateEditEndDate.Date = EmployeeTreatmentViewModelSelected.Date;
				}
			}
		}
		catch (Exception ex)
		{
			AppLog.Log.Error(ex.Message, ex);
		}
	}

	private void LoadInitialData()
	{
		// The type combo is filled from AuxiliarTables.VacationTypes, and its selected value is
		// converted with Conversions.GetGuid on save.
		ASPxComboBoxType.DataSource = AuxiliarTables.VacationTypes;
		ASPxComboBoxType.DataBind();
	}

	private void BindDetails()
	{
		ASPxDateEditStartDate.Date = PanelVacationVacationSelected.StartDate;
		ASPxDateEditEndDate.Date = PanelVacationVacationSelected.EndDate;
		ASPxTextBoxObservations.Text = PanelVacationVacationSelected.Observations;
		ASPxComboBoxType.Value = PanelVacationVacationSelected.TypeVacation;
	}

	private void loadLanguageResources()
	{
		ASPxLabelEmployees.Text = "*" + Resx.Employees + ":";
		ASPxLabelObservations.Text = Resx.Description + ":";
		ButtonSave.Text = Resx.Save;
		ASPxLabelDateStart.Text = Resx.StartDate + ":";
		ASPxLabelDateEnd.Text = Resx.EndDate + ":";
		ASPxLabelType.Text = Resx.VacationsType + ":";
	}

	protected void ButtonAdd_Click(object sender, EventArgs e)
	{
		if (ASPxComboBoxType.SelectedItem == null)
		{
			ShowAlertBox(Resx.PleaseIntroduceTheAbsencesReasean, "Error", "");
			return;
		}

		Guid idReason = Conversions.GetGuid(ASPxComboBoxType.Value, null);
		// The range covers whole days: 3 May to 5 May becomes 3 May 00:00 through the end of 5
		// May, as returned by GetEndDay.
		DateTime startDateTime = ASPxDateEditStartDate.Date.Date;
		DateTime stopDateTime = ASPxDateEditEndDate.Date.GetEndDay();
		string comments = ASPxTextBoxObservations.Text;

		try
		{
			var results = Core.CheckVacationsToAddOrEdit(PanelVacationVacationSelected.Vacation, EmployeeTreatmentViewModelSelected.IdEmployee, startDateTime, stopDateTime, idReason, comments, TimeTrackLogic.PortalUrl);
			if (!results.Success)
			{
				var alertType = "Warning";
				// Save and validation failures show as errors; other failure types show as
				// warnings.
				if (results.ErrorType == track.domain.Enums.ErrorType.SaveError || results.ErrorType == track.domain.Enums.ErrorType.ValidationError)
				{
					alertType = "Error";
				}

				ShowAlertBox(results.ErrorMessage, alertType, "");
				return;
			}
			ShowAlertBox($"{Resx.TheVacationsOfTheEmployeeWithTheNumber} {EmployeeTreatmentViewModelSelected.Number.ToString()} - {EmployeeTreatmentViewModelSelected.Name} {Resx.ThereWhereAddedF}", "Success", "");
		}
		catch (Exception ex)
		{
			AppLog.Log.Error("Error: ", ex);
			ShowAlertBox(Resx.Error, "Error", "");
		}
	}

	/// <summary>
	/// Compares only the day of the year: a start of 10 March and an end of 12 March disable the
	/// type box, while equal days or a start later in the year enable it.
	/// </summary>
	protected void ASPxDateEdit2_DateChanged(object sender, EventArgs e)
	{
		if (ASPxDateEditStartDate.Date.DayOfYear < ASPxDateEditEndDate.Date.DayOfYear)
		{
			ASPxComboBoxType.Enabled = false;
		}
		else
		{
			ASPxComboBoxType.Enabled = true;
		}
	}

	/// <summary>
	/// Runs the same check as the end-date handler, so changing either date gives the same result.
	/// </summary>
	protected void ASPxDateEdit1_DateChanged(object sender, EventArgs e)
	{
		if (ASPxDateEditStartDate.Date.DayOfYear < ASPxDateEditEndDate.Date.DayOfYear)
		{
			ASPxComboBoxType.Enabled = false;
		}
		else
		{
			ASPxComboBoxType.Enabled = true;
		}
	}
}

/*
 * Lets the user edit overtime types in a grid and copy them to every employee selected for data
 * assignment. On first load the result of DeepClone on AuxiliarTables.TypeExtraHours is kept in
 * session. Grid row edits change only that session list, and nothing is saved until
 * ButtonSave_Click runs. Save sets each employee's DifferentTypeExtraHours flag and, when it is
 * on, adds or updates one employee record per overtime type from the session list.
 */
using DevExpress.Web;
using DevExpress.Web.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Helpers;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources;

namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelEmployeesTypeExtraHours : BasePageExtended
    {        
		/// <summary>
		/// Held in session so the edited values survive the postbacks and grid callbacks between
		/// page load and save.
		/// </summary>
		private List<TypeExtraHourDto> PanelEmployeesTypeExtraHoursList
		{
			get => GetSessionValue<List<TypeExtraHourDto>>("PanelEmployeesTypeExtraHoursList");
			set => SetSessionValue("PanelEmployeesTypeExtraHoursList", value);
		}

		protected void Page_Load(object sender, EventArgs e)
		{
			if (!ValidateUserAccess())
				return;

			loadLanguageResources();

			if (!IsCallback && !IsPostBack)
			{
				AddViewPageAudit(Resources.Localization.Groups.DataAtribs, Resources.Localization.Pages.OvertimesType);

				PanelEmployeesTypeExtraHoursList = AuxiliarTables.TypeExtraHours.DeepClone();
			}

			// Bound on every request, outside the first-load block, so the grid also has its data
			// source on callbacks.
			BindGridView();
		}

		private void loadLanguageResources()
		{
			ButtonSave.Text = Resx.Confirm;
		}

		private void BindGridView()
		{
			ASPxGridViewEmployeesTypeExtraHours.DataSource = PanelEmployeesTypeExtraHoursList;
			ASPxGridViewEmployeesTypeExtraHours.DataBind();
		}

		protected void ButtonSave_Click(object sender, EventArgs e)
		{
			List<EmployeeTypeExtraHourDto> auxOriginalList = TimeTrackLogic.Logic.EmployeeRepository.GetEmployeeTypeExtraHourListDto(EmployeesDataAssignmentIdsSelected);
			// If the session value is gone, the unedited types from AuxiliarTables are used
			// instead.
			List<TypeExtraHourDto> auxTypeExtraHours = PanelEmployeesTypeExtraHoursList ?? AuxiliarTables.TypeExtraHours;

			foreach (Guid idEmployee in EmployeesDataAssignmentIdsSelected)
			{
				EmployeeDto auxEmployee = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployee);

				if (auxEmployee != null)
				{
					auxEmployee.DifferentTypeExtraHours = ASPxCheckBoxDifferentTypeExtraHours.Checked;
					CrudService.Update(auxEmployee);

					// With the flag off, the employee's existing per-type records are left
					// untouched.
					if (ASPxCheckBoxDifferentTypeExtraHours.Checked)
					{
						var auxList = auxOriginalList.Where(x => x.IdEmployees == idEmployee).ToList();
						foreach (var typeExtraHours in auxTypeExtraHours)
						{
							EmployeeTypeExtraHourDto auxEmployeeTypeExtraHour = auxList.FirstOrDefault(x => x.IdTypeExtraHours == typeExtraHours.IdTypeExtraHours);

							if (auxEmployeeTypeExtraHour == null)
							{
								// New records get every field, including IsByPeriod, StartTime and
								// EndTime.
								CrudService.Add(new EmployeeTypeExtraHourDto
								{
									IdTypeExtraHours = typeExtraHours.IdTypeExtraHours,
									IdEmployees = idEmployee,
									Code = typeExtraHours.Code,
									Factor = typeExtraHours.Factor,
									Description = typeExtraHours.Description,
									NumberHours = typeExtraHours.NumberHours,
									IsByPeriod = typeExtraHours.IsByPeriod,
									StartTime = typeExtraHours.StartTime,
									EndTime = typeExtraHours.EndTime
								});
							}
							else
							{
								// Existing records refresh only Code, Factor, Description and
								// NumberHours, so their period flag and start and end times keep
								// their stored values.
								auxEmployeeTypeExtraHour.Code = typeExtraHours.Code;
								auxEmployeeTypeExtraHour.Factor = typeExtraHours.Factor;
								auxEmployeeTypeExtraHour.Description = typeExtraHours.Description;
								auxEmployeeTypeExtraHour.NumberHours = typeExtraHours.NumberHours;
								CrudService.Update(auxEmployeeTypeExtraHour);
							}
						}
					}
				}
			}

			ShowAlertBox(Resx.ParametersUpdated, AppConstants.Success, "");
		}
		protected void ASPxGridViewEmployeesTypeExtraHours_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
		{
			// The edit is ended and the update cancelled so the grid does not write to its data
			// source itself; the new values go only into the session list below.
			ASPxGridViewEmployeesTypeExtraHours.CancelEdit();
			e.Cancel = true;

			Guid idTypeExtraHours = Conversions.GetGuid(e.Keys["IdTypeExtraHours"]);

			TypeExtraHourDto auxTypeExtraHourOld = PanelEmployeesTypeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == idTypeExtraHours);
			if (auxTypeExtraHourOld != null)
			{			
				// A null code becomes an empty string, and Factor and NumberHours are converted
				// with 0 passed as the fallback.
				auxTypeExtraHourOld.Code = e.NewValues["Code"] == null ? string.Empty : e.NewValues["Code"].ToString();
                auxTypeExtraHourOld.Factor = Conversions.GetDecimal(e.NewValues["Factor"], 0);
                auxTypeExtraHourOld.NumberHours = Conversions.GetInt(e.NewValues["NumberHours"], 0);                
            }
		}
	}
}

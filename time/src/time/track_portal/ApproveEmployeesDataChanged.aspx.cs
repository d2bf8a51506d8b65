/*
 * Lists pending changes to employees' personal data for administrators and lets each change be
 * approved or refused. Page_Load checks access and localizes the labels. On the first request it
 * builds the list through GetTable, while postbacks and callbacks rebind the list kept in session
 * without querying again. GetTable loads the change records, wraps them as view models, merges
 * employee display info and binds the grid. Approve and refuse find the clicked row in that
 * session list by its id, persist the outcome, update tracking requests and call GetTable again so
 * the grid and the session list match storage.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using time.track.framework;
using track.application.ViewModels;
using track.domain;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
namespace time.track_portal
{
	public partial class ApproveEmployeesDataChanged : BasePageExtended
	{
		/// <summary>
		/// Kept in session so that command handlers on later postbacks can find the clicked row
		/// without a query; GetTable is the only place in this page that replaces it.
		/// </summary>
		public List<ApproveEmployeesDataChangedViewModel> ApproveEmployeesDataChangedList
		{
			get
			{
				return GetSessionValue<List<ApproveEmployeesDataChangedViewModel>>("ApproveEmployeesDataChangedList");
			}
			set
			{
				SetSessionValue("ApproveEmployeesDataChangedList", value);
			}
		}
		private void Page_Load(object sender, EventArgs e)
		{
			if (ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalApprovePersonalInfoAdministrator))
			{
				LoadLanguageResources();
				// The grid is bound in code, so it needs its data again on each round trip; the
				// session copy spares a repository query each time.
				if (!base.IsCallback && !base.IsPostBack)
				{
					AddViewPageAudit("ApproveEmployeeChanges", "");
					GetTable();
				}
				else
				{
					BindGridView();
				}
			}
		}
		private void LoadLanguageResources()
		{
			UpdateBreadcrumbText(Resx.Employees, Resx.ApproveEmployeeChanges);
			SetActiveMenuItems("ParentEmployees", "ApproveEmployeeChanges");
			ConfigureGridResources(ASPxGridView1, null, null, null, null);
			PageHeaderLabel.Text = Resx.ApproveEmployeeChanges;
		}
		private void BindGridView()
		{
			ASPxGridView1.DataSource = ApproveEmployeesDataChangedList;
			ASPxGridView1.DataBind();
		}
		public void GetTable()
		{
			ApproveEmployeesDataChangedList = ViewModelFactory.CreateMany(TimeTrackLogic.Logic.EmployeeRepository.GetEmployeeDataChangedListDto());
			EmployeeInfoMerger.MergeEmployeeDisplayInfo(ApproveEmployeesDataChangedList, TimeTrackLogic.Logic.EmployeeDetails.EmployeeList);
			BindGridView();
		}
		protected void ButtonAprovar_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
		{
			try
			{
				// Guid.Parse throws on a malformed argument; that and any persistence failure are
				// only logged, with no message to the user and no reload of the grid.
				Guid idAprove = Guid.Parse(e.CommandArgument.ToString());
				ApproveEmployeesDataChangedViewModel appDataChanged = ApproveEmployeesDataChangedList.FirstOrDefault(x => x.IdEmployeesDataChanged == idAprove);
				if (appDataChanged != null)
				{
					// The stored change record is marked approved rather than removed;
					// CheckTrackingRequests gets true, false here, where refusal passes false,
					// true.
					appDataChanged.EmployeeDataChanged.Approved = true;
					TimeTrackLogic.Logic.CrudService.Update(appDataChanged.EmployeeDataChanged);
					TimeTrackLogic.Logic.Core.CheckTrackingRequests(appDataChanged.IdEmployee, "editEmployee", appDataChanged.IdEmployee, true, false, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees);
					GetTable();
				}
			}
			catch (Exception ex)
			{
				AppLog.Log.Error("Error aprove", ex);
			}
		}
		protected void ButtonRecusar_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
		{
			try
			{
				Guid idRecusar = Guid.Parse(e.CommandArgument.ToString());
				ApproveEmployeesDataChangedViewModel appDataChanged = ApproveEmployeesDataChangedList.FirstOrDefault(x => x.IdEmployeesDataChanged == idRecusar);
				if (appDataChanged != null)
				{
					// Refusal deletes the change record first, then writes its Value into the
					// matching employee's property by name, ignoring case; if no employee matches,
					// only the delete happens, but GetTable still runs.
					TimeTrackLogic.Logic.CrudService.Delete<EmployeeDataChangedDto>(appDataChanged.IdEmployeesDataChanged);
					EmployeeDto employee = TimeTrackLogic.Logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == appDataChanged.IdEmployee);
					if (employee != null)
					{
						string name = appDataChanged.EmployeeDataChanged.Name;
						// The change name numberOfChilds is written to the employee property
						// vigilantNumber; every other name is used unchanged as the property name.
						if (name == "numberOfChilds")
						{
							name = "vigilantNumber";
						}
						Conversions.SetPropertyValueIgnoreCase(employee, name, appDataChanged.EmployeeDataChanged.Value);
						TimeTrackLogic.Logic.CrudService.Update(employee);
						TimeTrackLogic.Logic.Core.CheckTrackingRequests(employee.IdEmployees, "editEmployee", employee.IdEmployees, false, true, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees);
						RefreshEmployeesDepartmentsData(true, false);
					}
					GetTable();
				}
			}
			catch (Exception ex)
			{
				AppLog.Log.Error("Error refuse", ex);
			}
		}
		protected void ASPxButtonConsult_Click(object sender, System.EventArgs e)
		{
			GetTable();
		}
		/// <summary>
		/// Maps a change's field name to its localized label, matching exactly and
		/// case-sensitively; null or unknown names give an empty string. Emergency entries add
		/// their slot number, e.g. emergencyPhone2 gives the contact-number label followed by " 2".
		/// </summary>
		protected string GetNameTypeText(object value)
		{
			if (value == null)
			{
				return string.Empty;
			}
			string name = value.ToString();
			if (name != null)
			{
				switch (name)
				{
				case "dateBirth":
					return Resx.Birthdate;
				case "gender":
					return Resx.Gender;
				case "maritalStatus":
					return Resx.MaritalStatus;
				case "identityTicket":
					return Resx.IdentityTicket;
				case "identityTicketDate":
					return Resx.DateOfIssue;
				case "identityTicketCity":
					return Resx.LocalEmission;
				case "fiscalNumber":
					return Resx.FiscalNumber;
				case "socialSecurity":
					return Resx.SocialSecurity;
				case "passportNumber":
					return Resx.Passport;
				case "dependenceNumber":
					return Resx.DependenceNumber;
				case "numberOfChilds":
					return Resx.NumberOfChildren;
				case "nationality":
					return Resx.Nationality;
				case "idAcademicDegree":
					return Resx.LiteraryAbilities;
				case "nib":
					return Resx.NIB;
				case "address":
					return Resx.Address;
				case "postalCode":
					return Resx.PostalCode;
				case "city":
					return Resx.City;
				case "personalHousePhone":
					return Resx.PersonalPhone;
				case "personalMobilePhone":
					return Resx.PersonalMobilePhone;
				case "personalEmail":
					return Resx.PersonalEmail;
				case "emergencyName1":
					return Resx.EmergencyContactName + " 1";
				case "emergencyPhone1":
					return Resx.EmergencyContactNumber + " 1";
				case "emergencyName2":
					return Resx.EmergencyContactName + " 2";
				case "emergencyPhone2":
					return Resx.EmergencyContactNumber + " 2";
				}
			}
			return string.Empty;
		}
	}
}

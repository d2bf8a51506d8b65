/*
 * Shows movement records for the employees picked in the selection tree and lets a user approve or
 * reject them one at a time or in bulk. The loaded rows live in a session list: LoadGrid fills it
 * from the repository, adds approver names, approval state and zone, and binds it, while postbacks
 * and callbacks only rebind it. Every approve or reject action goes through ApproveMovement. It
 * checks the day lock, records the approval or marks the movement ignored, recalculates and sends
 * alerts as the parameters allow, then calls LoadGrid. HtmlRowPrepared hides the per-row buttons
 * by approval state, role and ownership.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.framework;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.application.ViewModels;
using track.domain;
using track.domain.Entities;
using track.domain.Helpers;
using track.resources.Resources.Localization;
namespace time.track_portal
{
	public partial class ApproveMoviments : BasePageExtended
	{
		/// <summary>
		/// Replaced with the localized text whenever LoadLanguageResources runs, which is on every
		/// request that passes the access check.
		/// </summary>
		protected string textMoviments = "Movimentos";
		public List<MovementsViewModel> ApproveMovimentsList
		{
			get
			{
				return GetSessionValue<List<MovementsViewModel>>("ApproveMovimentsList");
			}
			set
			{
				SetSessionValue("ApproveMovimentsList", value);
			}
		}
		private void Page_Load(object sender, EventArgs e)
		{
			if (ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalApproveMoviments))
			{
				LoadLanguageResources();
				if (!base.IsCallback && !base.IsPostBack)
				{
					AddViewPageAudit("ApproveMovements", "");
					Guid idEmployee;
					// On the first request the grid loads only when the role is not OnlyIsDataBool
					// and the query string carries a parsable idEmployee found in EmployeeList;
					// that employee becomes the tree's custom selection. Otherwise the grid stays
					// empty until Consult is clicked.
					if (!TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool && Request.QueryString["idEmployee"] != null && Guid.TryParse(Request.QueryString["idEmployee"], out idEmployee))
					{
						EmployeeAggregateDto emp = EmployeeDetails.EmployeeList.FirstOrDefault(x => x.IdEmployees == idEmployee);
						if (emp != null)
						{
							SelectionTree.SetCustomSelection(new List<TreeDto> { new TreeDto
							{
								Id = idEmployee,
								Name = emp.Name
							} });
							LoadGrid();
						}
					}
				}
				else
				{
					BindGridView();
				}
			}
		}
		private void LoadLanguageResources()
		{
			UpdateBreadcrumbText(Resx.Time, Resx.ApproveMovements);
			SetActiveMenuItems("ParentTime", "ApproveMovements");
			ConfigureGridResources(ASPxGridView1, null, null, null, null);
			PageHeaderLabel.Text = Resx.ApproveMovements;
			ASPxLabelDepartamento.Text = Resx.Employees + ":";
			ASPxButton2.Text = Resx.Consult;
			ASPxButtonApproveSelected.Text = Resx.ApproveSelected;
			ASPxButtonDeleteSelected.Text = Resx.DeleteSelected;
			textMoviments = Resx.Movements;
		}
		private void LoadGrid()
		{
			List<Guid> auxList = SelectionTree.GetSelectedEmployeesByRole();
			// A null or empty selection warns and returns before the session list is touched, so
			// the rows from the last load remain.
			if (auxList == null || auxList.Count == 0)
			{
				ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning", "");
				return;
			}
			List<MovementDto> res = TimeTrackLogic.Logic.MovementRepository.GetList(auxList, null, null, true, false, 2);
			ApproveMovimentsList = ViewModelFactory.CreateMany(res);
			EmployeeInfoMerger.MergeEmployeeDisplayInfo(ApproveMovimentsList, TimeTrackLogic.Logic.EmployeeDetails.EmployeeList);
			// Approval info is fetched once for all distinct movement ids, not per row; rows with
			// no dictionary entry keep the WhoApproved and AlreadyApproved values the view model
			// already had.
			List<Guid> idGeneralList = ApproveMovimentsList.Select(x => x.IdMoviments).Distinct().ToList();
			Dictionary<Guid, ApprovalInfoDto> approvalDict = Core.GetApprovalsInfoByIdGeneralList(idGeneralList);
			foreach (MovementsViewModel movement in ApproveMovimentsList)
			{
				if (approvalDict.TryGetValue(movement.IdMoviments, out var info))
				{
					movement.WhoApproved = info.ApprovedByNames;
					movement.AlreadyApproved = info.HasApproved;
				}
				// The employee is looked up in AuxiliarTables for the zone, and FirstOrDefault
				// yields null when that employee is absent there.
				movement.Zone = Core.GetZoneName(movement.Movement, AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == movement.IdEmployee));
			}
			BindGridView();
			// The info alert comes after binding, so an empty result still clears the grid.
			if (ApproveMovimentsList.Count == 0)
			{
				ShowAlertBox(Resx.NoDataForEmployeesSelected, "Info", "");
			}
		}
		private void BindGridView()
		{
			ASPxGridView1.DataSource = ApproveMovimentsList;
			ASPxGridView1.DataBind();
		}
		protected void ASPxGridView1_HtmlRowPrepared(object sender, ASPxGridViewTableRowEventArgs e)
		{
			try
			{
				// Only data rows are handled, and only when the logic and its employee details
				// exist; any exception is logged and leaves the buttons as they were.
				if (e.RowType == GridViewRowType.Data && TimeTrackLogic != null && TimeTrackLogic.Logic != null && TimeTrackLogic.Logic.EmployeeDetails != null)
				{
					ASPxButton btnAprove = (ASPxButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, ASPxGridView1.Columns["alterarEstado"] as GridViewDataColumn, "ASPxButtonApprove");
					ASPxButton btnRefuse = (ASPxButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, ASPxGridView1.Columns["alterarEstado"] as GridViewDataColumn, "ASPxButtonRefuse");
					if (btnAprove != null && btnRefuse != null)
					{
						// Example: for a row that is neither AlreadyApproved nor Approved, a user
						// whose role is not OnlyIsDataBool, who has no AutomaticApproval and whose
						// own employee id equals IdEmployee keeps Refuse but loses Approve.
						if (Conversions.GetBool(e.GetValue("AlreadyApproved"), false))
						{
							btnAprove.Visible = false;
							btnRefuse.Visible = false;
						}
						else
						{
							if (Conversions.GetBool(e.GetValue("Approved"), false))
							{
								btnAprove.Visible = false;
								btnRefuse.Visible = false;
							}
							if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
							{
								btnAprove.Visible = false;
							}
							else
							{
								Guid idEmp = Conversions.GetGuid(e.GetValue("IdEmployee"), null);
								if (!TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval && TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees == idEmp)
								{
									btnAprove.Visible = false;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				TimeTrackLogic.Logic.LogExceptions("", ex, System.Reflection.MethodBase.GetCurrentMethod().Name);
			}
		}
		private void ApproveMovement(Guid idMoviments, bool approve)
		{
			// The movement is taken from the session list, so an id not in the current list
			// returns silently; a locked day stops both approval and rejection with a warning.
			MovementsViewModel movement = ApproveMovimentsList.FirstOrDefault(x => x.IdMoviments == idMoviments);
			if (movement == null)
			{
				return;
			}
			Guid idEmployee = movement.IdEmployee;
			DateTime date = movement.Date;
			if (Core.CheckIfDayIsLocked(null, idEmployee, date))
			{
				ShowAlertBox(Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning", "");
				return;
			}
			if (approve)
			{
				// CheckApprovedOrNot decides whether this approval makes the movement definitive;
				// AddOrUpdateApprovals records it either way, and a result of -2 ends with the
				// already-approved warning before anything else is saved.
				bool approved = Core.CheckApprovedOrNot("moviments", idMoviments, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees, idEmployee, TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval, false, true, null);
				int resApproved = Core.AddOrUpdateApprovals("moviments", idMoviments, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees, idEmployee, approved, true, null);
				if (resApproved == -2)
				{
					ShowAlertBox(Resx.YouHaveAlreadyApprovedThisRegistryThisIsStillPendingBecauseItNeedsOtherApprovals, "Warning", "");
					return;
				}
				// Not yet definitive: the movement entity is left unchanged. With approval by
				// levels, its movement setting and level-up all enabled, two alerts go out linking
				// back to this page with the employee id and the date formatted yyyy-MM-dd.
				if (!approved)
				{
					ShowAlertBox(Resx.RegistrationHasBeenApprovedSuccessfullyHoweverItStillNeedsOtherApprovalsToStayDefinitive, "Info", "");
					if (TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalByLevels && TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalByLevelsMoviments && TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalLevelUp)
					{
						TimeTrackLogic.Logic.Core.NeedToSendAlert(idEmployee, global::track.domain.AppIdentifiers.idAlertsTypeEmployeesVacationsFaults, date, "", "", "", "", "", idMoviments, "", "Attendance/ApproveMovements?idEmployee=" + idEmployee.ToString() + "&date=" + date.ToString("yyyy-MM-dd"), "", TimeTrackLogic.PortalUrl, Resx.Movement, "", -1);
						TimeTrackLogic.Logic.Core.NeedToSendAlert(idEmployee, global::track.domain.AppIdentifiers.idAlertsTypeMarkMoviments, date, "", "", "", "", "", idMoviments, "", "Attendance/ApproveMovements?idEmployee=" + idEmployee.ToString() + "&date=" + date.ToString("yyyy-MM-dd"), "", TimeTrackLogic.PortalUrl, Resx.Movement, "", -1);
					}
				}
				else
				{
					// Definitive approval sets Approved, and also ApprovedBySuperior when the
					// parameter requires it and the user has admin approval, then saves the
					// underlying movement entity.
					movement.Approved = true;
					if (TimeTrackLogic.Logic.Parameters.ParametersDto.NeedApprovedBySuperior && TimeTrackLogic.Logic.EmployeeDetails.User.AdminApprovalBool)
					{
						movement.ApprovedBySuperior = true;
					}
					CrudService.Update(movement.Movement);
					if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
					{
						Core.RecalcData(idEmployee, date, true);
					}
					TimeTrackLogic.Logic.Core.CheckTrackingRequests(idMoviments, "moviments", idEmployee, approved, false, EmployeeDetails.Employee.IdEmployees);
					TimeTrackLogic.Logic.Core.NeedToSendAlert(idEmployee, global::track.domain.AppIdentifiers.idAlertsTypeApprovedRejectedInfo, date, "", "", "", "", "", idMoviments, global::track.resources.Resources.Localization.Resx.Approved, "Attendance/EmployeeMovements.aspx?idEmployee=" + idEmployee.ToString() + "&date=" + date.ToString("yyyy-MM-dd"), "", TimeTrackLogic.PortalUrl, Resx.Movement, "", -1);
					TimeTrackLogic.Logic.Core.NeedToSendAlert(idEmployee, global::track.domain.AppIdentifiers.idAlertsTypeApproveMoviments, date, "", "", "", "", "", idMoviments, global::track.resources.Resources.Localization.Resx.Approved, "Attendance/EmployeeMovements.aspx?idEmployee=" + idEmployee.ToString() + "&date=" + date.ToString("yyyy-MM-dd"), "", TimeTrackLogic.PortalUrl, Resx.Movement, "", -1);
				}
			}
			else
			{
				// Rejection does not delete: it sets Ignored, saves, and passes the rejected id
				// with every movement currently in the session list to
				// CheckRejectedMovementsOutsideScheduleCreateMovementOnSchedule.
				movement.Ignored = true;
				CrudService.Update(movement.Movement);
				Core.CheckRejectedMovementsOutsideScheduleCreateMovementOnSchedule(idEmployee, idMoviments, ApproveMovimentsList.Select((MovementsViewModel m) => m.Movement).ToList());
				if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
				{
					Core.RecalcData(idEmployee, date, true);
				}
				TimeTrackLogic.Logic.Core.CheckTrackingRequests(idMoviments, "moviments", idEmployee, false, true, EmployeeDetails.Employee.IdEmployees);
				TimeTrackLogic.Logic.Core.NeedToSendAlert(idEmployee, global::track.domain.AppIdentifiers.idAlertsTypeApprovedRejectedInfo, date, "", "", "", "", "", idMoviments, global::track.resources.Resources.Localization.Resx.Disapproved, "Attendance/EmployeeMovements.aspx?idEmployee=" + idEmployee.ToString() + "&date=" + date.ToString("yyyy-MM-dd"), "", TimeTrackLogic.PortalUrl, Resx.Movement, "", -1);
				TimeTrackLogic.Logic.Core.NeedToSendAlert(idEmployee, global::track.domain.AppIdentifiers.idAlertsTypeApproveMoviments, date, "", "", "", "", "", idMoviments, global::track.resources.Resources.Localization.Resx.Disapproved, "Attendance/EmployeeMovements.aspx?idEmployee=" + idEmployee.ToString() + "&date=" + date.ToString("yyyy-MM-dd"), "", TimeTrackLogic.PortalUrl, Resx.Movement, "", -1);
			}
			// Reloading after each action replaces the session list, so in the bulk loops each
			// later id is looked up in fresh data; if the tree selection is empty by then,
			// LoadGrid warns and the old list stays.
			LoadGrid();
		}
		protected void ButtonApprove_Command(object sender, CommandEventArgs e)
		{
			Guid idMoviments = Conversions.GetGuid(e.CommandArgument, null);
			ApproveMovement(idMoviments, approve: true);
		}
		protected void ButtonReject_Command(object sender, CommandEventArgs e)
		{
			Guid idMoviments = Conversions.GetGuid(e.CommandArgument, null);
			ApproveMovement(idMoviments, approve: false);
		}
		protected void ASPxButtonConsult_Click(object sender, EventArgs e)
		{
			LoadGrid();
		}
		protected void ASPxButtonApproveSelected_Click(object sender, EventArgs e)
		{
			// Only selected values that unbox as Guid are kept, and the empty-selection warning
			// reuses the employee-selection message.
			List<Guid> idsSelected = ASPxGridView1.GetSelectedFieldValues("IdMoviments").OfType<Guid>().ToList();
			if (idsSelected.Count == 0)
			{
				ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning", "");
				return;
			}
			foreach (Guid idg in idsSelected)
			{
				MovementsViewModel movement = ApproveMovimentsList.FirstOrDefault(x => x.IdMoviments == idg);
				// Applies the same rules as the hidden buttons: a role limited to its own data
				// approves nothing, own entries are skipped without AutomaticApproval, and rows that
				// are already Approved are skipped. Each item can still show its own alert.
				if (movement != null && !TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool && (TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval || !(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees == movement.IdEmployee)) && !movement.Approved)
				{
					ApproveMovement(idg, approve: true);
				}
			}
		}
		protected void ASPxButtonDeleteSelected_Click(object sender, EventArgs e)
		{
			List<Guid> idsSelected = ASPxGridView1.GetSelectedFieldValues("IdMoviments").OfType<Guid>().ToList();
			if (idsSelected.Count == 0)
			{
				ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning", "");
				return;
			}
			foreach (Guid idg in idsSelected)
			{
				// Every selected row is rejected with no role or ownership check, in contrast to
				// the approve-selected loop.
				ApproveMovement(idg, approve: false);
			}
		}
		protected void ImageButtonEditPanel_Command(object sender, CommandEventArgs e)
		{
			// Guid.Parse throws on a malformed argument; the registered startup script opens the
			// edit panel on the client once the response arrives.
			IdMovimentsToPanel = Guid.Parse(e.CommandArgument.ToString());
			ScriptManager.RegisterStartupScript(this, GetType(), "showPanelNew", "showPanelNew();", addScriptTags: true);
		}
		protected void ASPxButtonNew_Click(object sender, EventArgs e)
		{
			// The panel values are reset to the current server time and Guid.Empty before the
			// client script opens the add panel.
			DateMovimentToPanel = DateTime.Now;
			IdMovimentsToPanel = Guid.Empty;
			ScriptManager.RegisterStartupScript(this, GetType(), "showPanelAddMovements", "showPanelAddMovements();", addScriptTags: true);
		}
	}
}

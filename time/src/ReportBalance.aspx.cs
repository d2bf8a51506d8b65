/*
 * Serves the balance report page, which passes the selected employees to its query as one quoted,
 * comma-separated string. On first load it seeds the date pickers from the stored filters, hides
 * the department tree for users limited to their own data and prepares empty result tables. The
 * button handler checks the date order. GenerateData then stores the dates, builds the id string,
 * calls logicReportBalance.ConsultData with the ASPxCheckBoxUseFilterDate state and keeps the
 * returned tables. GenerateReport binds them to an XtraReportBalances shown in the web document
 * viewer.
 */
using DevExpress.Web;
using DevExpress.XtraReports.Web;
using System;
using System.Collections.Generic;
using System.Data;
using time.track_portal;
using track.application;
using track.application.Reporting;
using track.domain;
using track.infrastructure.logging;
using track.infrastructure.reporting.XtraReports;
using track.resources;
using Resources = track.resources.Resources;


public partial class ReportBalance : BasePageExtended
{
	private void Page_Load(object sender, EventArgs e)
	{
		// A failed access check ends the handler, so nothing else on the page is set up.
		if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalReportsBalance)) { return; }

		loadLanguageResources();
		// Only the first GET seeds the pickers and tables; later postbacks keep what the controls
		// and the click handler set.
		if (!IsCallback && !IsPostBack)
		{
			AddViewPageAudit("ReportBalance", "");
			ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
			ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
			InitData();
		}
	}

	private void loadLanguageResources()
	{
		UpdateBreadcrumbText(Resources.Localization.Resx.Reports, Resources.Localization.Resx.ReportBalance);
		SetActiveMenuItems("ParentReports", "ReportBalance");

		PageHeaderLabel.Text = Resources.Localization.Resx.ReportBalance;

		ASPxLabel1.Text = Resources.Localization.Resx.Employees + ":";
		ASPxLabel3.Text = Resources.Localization.Resx.StartDate + ":";
		ASPxLabel2.Text = Resources.Localization.Resx.EndDate + ":";
		ASPxButtonReport.Text = Resources.Localization.Resx.SeeReport;
	}

	#region InitData
	private void InitData()
	{
		// Users limited to their own data get no department tree and no employee label;
		// GenerateData then uses only their own id.
		if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
		{
			this.SelectionTree.TreeDeps.Enabled = false;
			this.SelectionTree.TreeDeps.Visible = false;
			this.SelectionTree.DdNodes.Visible = false;
			ASPxLabel1.Visible = false;
		}
		
		// This is the same empty schema GenerateData builds, so GenerateReport finds a non-null
		// table before any query.
		this.result = new DataTable();
		result.Columns.Add("idEmployee", typeof(String));
		result.Columns.Add("number", typeof(int));
		result.Columns.Add("name", typeof(String));
		result.Columns.Add("depName", typeof(String));

		result.Columns.Add("date", typeof(String));
		result.Columns.Add("weekDayName", typeof(String));
		result.Columns.Add("weekCalc", typeof(int));

		result.Columns.Add("movEntry1", typeof(String));
		result.Columns.Add("movExit1", typeof(String));
		result.Columns.Add("movEntry2", typeof(String));
		result.Columns.Add("movExit2", typeof(String));
		result.Columns.Add("movEntry3", typeof(String));
		result.Columns.Add("movExit3", typeof(String));
		result.Columns.Add("movEntry4", typeof(String));
		result.Columns.Add("movExit4", typeof(String));		
		result.Columns.Add("movEntry5", typeof(String));
		result.Columns.Add("movExit5", typeof(String));

		result.Columns.Add("expectedHours", typeof(String));
		result.Columns.Add("efectiveHours", typeof(String));
		result.Columns.Add("extraHours", typeof(String));
		result.Columns.Add("late", typeof(String));
		result.Columns.Add("extraInfo", typeof(String));
		result.Columns.Add("absenceInfo", typeof(String));

		result.Columns.Add("hasErrors", typeof(String));

		result.Columns.Add("HoursExpectedWork", typeof(float));
		result.Columns.Add("HoursEfectiveWork", typeof(float));
		result.Columns.Add("HoursLateTime", typeof(float));
		result.Columns.Add("HoursExtra", typeof(float));

		//selected employees
		this.selectedEmployees = new DataTable();
		selectedEmployees.Columns.Add("idEmployee", typeof(String));
		selectedEmployees.Columns.Add("number", typeof(String));
		selectedEmployees.Columns.Add("name", typeof(String));
		selectedEmployees.Columns.Add("depName", typeof(String));
	}
	#endregion

	#region GenerateData
	private void GenerateData()
	{
		try
		{
			// The dates are stored before any check, so they become the next defaults even when no
			// employee is selected.
			TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
			TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

			//employees movements
			this.result = new DataTable();
			result.Columns.Add("idEmployee", typeof(String));
			result.Columns.Add("number", typeof(int));
			result.Columns.Add("name", typeof(String));
			result.Columns.Add("depName", typeof(String));

			result.Columns.Add("date", typeof(String));
			result.Columns.Add("weekDayName", typeof(String));
			result.Columns.Add("weekCalc", typeof(int));

			result.Columns.Add("movEntry1", typeof(String));
			result.Columns.Add("movExit1", typeof(String));
			result.Columns.Add("movEntry2", typeof(String));
			result.Columns.Add("movExit2", typeof(String));
			result.Columns.Add("movEntry3", typeof(String));
			result.Columns.Add("movExit3", typeof(String));
			result.Columns.Add("movEntry4", typeof(String));
			result.Columns.Add("movExit4", typeof(String));
			result.Columns.Add("movEntry5", typeof(String));
			result.Columns.Add("movExit5", typeof(String));

			result.Columns.Add("expectedHours", typeof(String));
			result.Columns.Add("efectiveHours", typeof(String));
			result.Columns.Add("extraHours", typeof(String));
			result.Columns.Add("late", typeof(String));
			result.Columns.Add("extraInfo", typeof(String));
			result.Columns.Add("absenceInfo", typeof(String));

			result.Columns.Add("hasErrors", typeof(String));

			result.Columns.Add("HoursExpectedWork", typeof(float));
			result.Columns.Add("HoursEfectiveWork", typeof(float));
			result.Columns.Add("HoursLateTime", typeof(float));
			result.Columns.Add("HoursExtra", typeof(float));

			//selected employees
			this.selectedEmployees = new DataTable();
			selectedEmployees.Columns.Add("idEmployee", typeof(String));
			selectedEmployees.Columns.Add("number", typeof(String));
			selectedEmployees.Columns.Add("name", typeof(String));
			selectedEmployees.Columns.Add("depName", typeof(String));

			DateTime dtStart = ASPxDateEdit1.Date;
			DateTime dtEnd = ASPxDateEdit2.Date;
			// Start becomes 00:00:00 and end 23:59:59, so both picked days are included in full.
			dtStart = new DateTime(dtStart.Year, dtStart.Month, dtStart.Day, 0, 0, 0);
			dtEnd = new DateTime(dtEnd.Year, dtEnd.Month, dtEnd.Day, 23, 59, 59);

			String idEmployees = string.Empty;
			if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
			{
				// A single id is wrapped in single quotes, matching the format of the list built
				// below.
				idEmployees = string.Format("'{0}'", TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());
			}
			else
			{
				List<Guid> selectedEmployeesList = this.SelectionTree.GetSelectedEmployees();
				if (selectedEmployeesList.Count == 0)
				{
					ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning", "");
					return;
				}
				foreach (Guid employeeId in selectedEmployeesList)
				{
					// The first id is added without a separator and later ones after ", "; e.g.
					// two ids A and B give 'A', 'B'.
					idEmployees += (idEmployees == "") ? string.Format("'{0}'", employeeId.ToString()) : String.Format(", '{0}'", employeeId.ToString());
				}
			}	

			// This is always non-empty here, since each branch above either sets at least one
			// quoted id or returns.
			if (idEmployees != "")
			{
				DataTable dtMovementsResult = new DataTable();
				DataTable dtselectedEmployees = new DataTable();


				// The two true flags and the checkbox state go straight to ConsultData; the tables
				// it leaves in the ref arguments replace the prepared ones.
				logicReportBalance.ConsultData(TimeTrackLogic.Logic, idEmployees, dtStart, dtEnd, true, true, ref dtMovementsResult, ref dtselectedEmployees, ASPxCheckBoxUseFilterDate.Checked);					

				this.result = dtMovementsResult;
				this.selectedEmployees = dtselectedEmployees;

				// In demo mode an info alert warns that rows may not match the filters; the data
				// is still shown.
				if (TimeTrackLogic.Logic.Parameters.ParametersDto.PortalUseDemo)
				{
					ShowAlertBox(Resources.Localization.Resx.PortalInDemoModeTheDataPresentedMayNotComplyWithTheFiltersApplied, "Info", "");
				}
			}
		}
		catch (Exception ex)
		{
			// Errors are only logged; the user sees no alert from this catch.
			AppLog.Log.Error(string.Empty, ex);
		}
	}
	#endregion

	#region GenerateReport
	private void GenerateReport()
	{
		// A null or empty result hides the viewer, so an older report does not stay visible.
		if (this.result == null || this.result.Rows.Count == 0)
		{
			ASPxWebDocumentViewer1.Visible = false;
			ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info", "");
			return;
		}

		XtraReportBalances report = new XtraReportBalances(TimeTrackLogic.Logic);
		// The sixth argument is an empty string; the dates are the raw picker values, not the
		// normalised query range.
		report.addData(this.selectedEmployees, this.result, ASPxDateEdit1.Date, ASPxDateEdit2.Date, TimeTrackLogic.Logic.Parameters.ParametersDto.CompanyName, "", TimeTrackLogic.BrandConfig);

		ASPxWebDocumentViewer1.Visible = true;
		CachedReportSourceWeb crs = new CachedReportSourceWeb(report);
		ASPxWebDocumentViewer1.OpenReport(crs);
	}
	#endregion

	protected void ButtonGenerateReport_Click(object sender, EventArgs e)
	{
		// Equal dates pass; only a start after the end is rejected.
		if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
		{
			ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
			return;
		}

		GenerateData();
		// This runs after GenerateData returns for any reason, so an empty selection also produces
		// the no-data alert.
		GenerateReport();
	}
}

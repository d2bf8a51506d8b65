/*
 * Serves the per-zone accumulated report page. After the access check and label setup, the first
 * load seeds the date pickers from the stored filters and fills the zone list box inside
 * ASPxDropDownEdit1 from GetZones, with an extra first row for all zones. The button handler
 * checks the dates, stores them as filters and turns the selected list items into zone ids. It
 * passes these with dtZones to logicReportAccumulatedPerZone.ConsultData. GenerateReport then
 * binds the returned movement and employee tables to an XtraReportAccumulatedPerZone and shows it
 * in the viewer.
 */
using DevExpress.Web;
using DevExpress.XtraReports.Web;
using System;
using System.Collections;
using System.Data;
using time.track_portal;
using track.application;
using track.application.Reporting;
using track.domain;
using track.infrastructure.export;
using track.infrastructure.logging;
using track.infrastructure.reporting.XtraReports;
using track.resources;
using Resources = track.resources.Resources;
using track.domain.Constants;


public partial class ReportAccumulatedPerZone : BasePageExtended
{
	private void Page_Load(object sender, EventArgs e)
	{
		// A failed access check ends the handler before labels or the zone list are set.
		if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalReportAccumulatedPerZone)) { return; }

		loadLanguageResources();
		if (!IsCallback && !IsPostBack)
		{
			AddViewPageAudit("MovementsByZone", "");
			ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
			ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
			InitData();
		}
	}

	private void loadLanguageResources()
	{
		UpdateBreadcrumbText(Resources.Localization.Resx.Reports, Resources.Localization.Resx.ReportAccumulatedPerZone);
		SetActiveMenuItems("ParentReports", "ReportAccumulatedPerZone");

		PageHeaderLabel.Text = Resources.Localization.Resx.ReportAccumulatedPerZone;

		ASPxLabel1.Text = Resources.Localization.Resx.Zones + ":";
		ASPxLabel3.Text = Resources.Localization.Resx.StartDate + ":";
		ASPxLabel2.Text = Resources.Localization.Resx.EndDate + ":";
		ASPxButtonReport.Text = Resources.Localization.Resx.GenerateReport;
	}

	#region InitData
	private void InitData()
	{
		dtResultMovementsZones = new DataTable();
		selectedZones = new DataTable();

		//inicializar filtros controles de selección de zonas
		ASPxListBox _listBoxZones = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
		GetZones();
		// Existing items are cleared before binding, so each item comes from dtZones, with idZones
		// as its value and name as its text.
		_listBoxZones.Items.Clear();
		_listBoxZones.DataSource = dtZones;
		_listBoxZones.ValueField = "idZones";
		_listBoxZones.TextField = "name";
		_listBoxZones.DataBind();
	}
	#endregion

	#region GetZones
	/// <summary>
	/// Consultar las zonas
	/// </summary>
	private void GetZones()
	{
		//trae informacion de todas las zonas
		dtZones = TimeTrackLogic.DbMethods.GetZones(string.Empty, true);
		//Agregar la opcion para todos en la cabecera de la tabla
		DataRow dtrowAll = dtZones.NewRow();
		// The added row takes AppConstants.EMPTY_ID as its id and is inserted at index 0, so it is
		// the first item in the list.
		dtrowAll["idZones"] = AppConstants.EMPTY_ID;
		dtrowAll["name"] = Resources.Localization.Resx.AllM;
		dtZones.Rows.InsertAt(dtrowAll, 0);
	}
	#endregion

	#region GenerateReport
	private void GenerateReport()
	{
		// With no rows, the viewer is hidden and an alert is shown instead.
		if (this.dtResultMovementsZones == null || this.dtResultMovementsZones.Rows.Count == 0)
		{
			ASPxWebDocumentViewer1.Visible = false;
			ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info", "");
			return;
		}

		XtraReportAccumulatedPerZone report = new XtraReportAccumulatedPerZone(TimeTrackLogic.Logic);
		// The report receives selectedEmployees rather than selectedZones, the raw picker dates
		// and the page title resource.
		report.addData(this.selectedEmployees, this.dtResultMovementsZones, ASPxDateEdit1.Date, ASPxDateEdit2.Date, Resources.Localization.Resx.ReportAccumulatedPerZone, TimeTrackLogic.BrandConfig);

		ASPxWebDocumentViewer1.Visible = true;
		CachedReportSourceWeb crs = new CachedReportSourceWeb(report);
		ASPxWebDocumentViewer1.OpenReport(crs);
	}
	#endregion

	protected void ButtonGenerateReport_Click(object sender, EventArgs e)
	{
		if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
		{
			ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Warning", "");
			return;
		}

		try
		{
			TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
			TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

			//consulta las zonas de la lista seleccionada
			ASPxListBox listBox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");

			// An empty selection stops here with an alert, before the tables are reset.
			if (listBox.SelectedItems.Count == 0)
			{
				ShowAlertBox(Resources.Localization.Resx.YouMustSelectADevice, "Warning", "");
				return;
			}
			dtResultMovementsZones = new DataTable();
			selectedZones = new DataTable();

			DateTime dtStart = ASPxDateEdit1.Date;
			DateTime dtEnd = ASPxDateEdit2.Date;
			// The range is normalised to whole days: the start at 00:00:00 and the end at
			// 23:59:59.
			dtStart = new DateTime(dtStart.Year, dtStart.Month, dtStart.Day, 0, 0, 0);
			dtEnd = new DateTime(dtEnd.Year, dtEnd.Month, dtEnd.Day, 23, 59, 59);

			//seleccion de zonas
			ArrayList arrayListIdZones = new ArrayList();
			foreach (ListEditItem item in listBox.SelectedItems)
			{
				// Items whose value equals the empty Guid's text are skipped; if those are the
				// only picks, arrayListIdZones stays empty and the handler ends without querying
				// or alerting.
				if (item.Value.ToString() != Guid.Empty.ToString())
				{
					arrayListIdZones.Add(item.Value.ToString());
				}
			}

			if (arrayListIdZones.Count > 0)
			{
				DataTable dtMovementsResult = new DataTable();
				DataTable dtselectedZones = new DataTable();
				DataTable dtselectedEmployees = new DataTable();

				logicReportAccumulatedPerZone.ConsultData(TimeTrackLogic.Logic, arrayListIdZones, dtZones, dtStart, dtEnd, ref dtMovementsResult, ref dtselectedZones, ref dtselectedEmployees);

				this.dtResultMovementsZones = dtMovementsResult;
				this.selectedZones = dtselectedZones;
				this.selectedEmployees = dtselectedEmployees;

				// GenerateReport runs only inside this branch, so nothing new is shown when no
				// usable zone was picked.
				GenerateReport();
			}
		}
		catch (Exception ex)
		{
			// Exceptions, including any from GenerateReport, are only logged, with no alert to the
			// user.
			AppLog.Log.Error(string.Empty, ex);
		}
	}
}

using DevExpress.Web;
using DevExpress.XtraReports.Parameters;
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.ViewModels;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

public partial class SchedulesChangesList : BasePageExtended
{
    public List<ScheduleChangeViewModel> ScheduleChangeViewModelList
    {
        get => GetSessionValue<List<ScheduleChangeViewModel>>("ScheduleChangeViewModelList");
        set => SetSessionValue("ScheduleChangeViewModelList", value);
    }
    /// <summary>
    /// Handles page load event.
    /// </summary>
    /// 
    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalSchedulesChangesList))
        {
            return;
        }
        ASPxGridView1.Columns["deleteColumn"].Visible = TimeTrackLogic.Logic.EmployeeDetails.Role.IsAdmin;
        LoadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ExchangeConsultation", "");
			InitData();
		}
		else
		{
			BindGridView();
		}
    }
	private void BindGridView()
	{
		ASPxGridView1.DataSource = ScheduleChangeViewModelList;
		ASPxGridView1.DataBind();
	}
	/// <summary>
	/// Loads language resources and configures UI elements.
	/// </summary>
	private void LoadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Schedules, Resx.ExchangeConsultation);
        SetActiveMenuItems("ParentSchedules", "SchedulesChanges");
        ConfigureGridResources(ASPxGridView1);
        PageHeaderLabel.Text = Resx.ExchangeConsultation;
        ASPxLabelEmployees.Text = Resx.Employees + ":";
        ASPxLabelStartDate.Text = Resx.StartDate + ":";
        ASPxLabelEndDate.Text = Resx.EndDate + ":";
        ASPxButtonConsult.Text = Resx.Consult;
    }

    /// <summary>
    /// Fills the grid with appropriate data.
    /// </summary>
    private void GetTable()
    {
        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = this.ASPxDateEditStartDate.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = this.ASPxDateEditEndDate.Date;

        // Get the list of selected employee IDs
        var selectedEmployees = this.SelectionTree.GetSelectedEmployeesByRole();
        if (selectedEmployees.Count == 0)
        {
            this.ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            return;
        }

        ScheduleChangeViewModelList = TimeTrackLogic.Logic.ScheduleChangeRepository.GetScheduleChangeViewModel(
                selectedEmployees,
                ASPxDateEditStartDate.Date.Date,  // Ensures start of the day
                AppConstants.GetEndDay(this.ASPxDateEditEndDate.Date)      // Ensures end of the day
           );

        // Se for admimistrador faz um merge para misturar os funcionários antigos com os novos
        this.MergeEmployee<ScheduleChangeViewModel>(this.ScheduleChangeViewModelList);

        if (this.ScheduleChangeViewModelList.Count == 0)
        {
            this.ShowAlertBox(Resx.DontExistDataForSelectedEmployeesAndInterval, "Info");
        }
        BindGridView();
    }

    private void InitData()
    {
		if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
		{
			SelectionTree.TreeDeps.Enabled = false;
			SelectionTree.TreeDeps.Visible = false;
			ASPxLabelEmployees.Visible = false;
			SelectionTree.DdNodes.Visible = false;
		}
		ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
		ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
	}

	protected void ASPxGridView1_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
	{
		try
		{
			if (e.RowType != GridViewRowType.Data || TimeTrackLogic == null ||
				TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
				return;

			ASPxGridView grid = sender as ASPxGridView;

			var img_na = (System.Web.UI.WebControls.Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageNotApproved");
			var img_ap = (System.Web.UI.WebControls.Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageApproved");
			var img_pe = (System.Web.UI.WebControls.Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImagePending");
			var btnAprovar = (System.Web.UI.WebControls.ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, (GridViewDataColumn)ASPxGridView1.Columns["alterarEstado"], "ButtonAprovar");
			var btnRecusar = (System.Web.UI.WebControls.ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, (GridViewDataColumn)ASPxGridView1.Columns["alterarEstado"], "ButtonRecusar");
			var btnDesaprovar = (System.Web.UI.WebControls.ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, (GridViewDataColumn)ASPxGridView1.Columns["alterarEstado"], "ImageButtonDisapprove");

			img_pe.Visible = false;
			img_na.Visible = false;
			img_ap.Visible = false;
			btnAprovar.Visible = false;
			btnRecusar.Visible = false;
			btnDesaprovar.Visible = false;

			if (e.RowType != GridViewRowType.Data || TimeTrackLogic == null ||
				TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
				return;

			int status = Convert.ToInt32(e.GetValue("Status"));

			if (status == 0)
			{
				img_pe.Visible = true;
				btnAprovar.Visible = true;
				btnRecusar.Visible = true;
			}
			else if (status == 1)
			{
				img_ap.Visible = true;
			}
			else if (status == 2)
			{
				img_na.Visible = true;
			}
		}
		catch (Exception ex)
		{
			AppLog.Log.Error("error in ASPxGridView1_HtmlRowCreated:  " + ex.Message, ex);
		}
	}

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
        {
            ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }
        GetTable();

    }

	protected void ButtonAprovar_Command(object sender, CommandEventArgs e)
	{
		if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool) return;
		string changeId = e.CommandArgument.ToString();
		ScheduleChangeDto changeToUpdate = TimeTrackLogic.Logic.CrudService.Get<ScheduleChangeDto>(Guid.Parse(changeId));
		if (changeToUpdate != null)
		{
			changeToUpdate.Status = 1;
			changeToUpdate.UpdatedAt = DateTime.Now;
			TimeTrackLogic.Logic.CrudService.Update(changeToUpdate);
		} 
			
		GetTable();
	}

	protected void ButtonRecusar_Command(object sender, CommandEventArgs e)
	{
		if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool) return;
		string changeId = e.CommandArgument.ToString();
		ScheduleChangeDto changeToUpdate = TimeTrackLogic.Logic.CrudService.Get<ScheduleChangeDto>(Guid.Parse(changeId));
		if (changeToUpdate != null)
		{
			changeToUpdate.Status = 2;
			changeToUpdate.UpdatedAt = DateTime.Now;
			TimeTrackLogic.Logic.CrudService.Update(changeToUpdate);
		}

		GetTable();
	}

	protected void ImageButtonDisapprove_Command(object sender, CommandEventArgs e)
	{
		if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool) return;
		string changeId = e.CommandArgument.ToString();
		ScheduleChangeDto changeToUpdate = TimeTrackLogic.Logic.CrudService.Get<ScheduleChangeDto>(Guid.Parse(changeId));
		if (changeToUpdate != null)
		{
			changeToUpdate.Status = 0;
			changeToUpdate.UpdatedAt = DateTime.Now;
			TimeTrackLogic.Logic.CrudService.Update(changeToUpdate);
		}

		GetTable();
	}

	protected void ButtonDelete_Command(object sender, CommandEventArgs e)
	{
		if (!TimeTrackLogic.Logic.EmployeeDetails.Role.IsAdmin) return;
		string changeId = e.CommandArgument.ToString();
		TimeTrackLogic.Logic.CrudService.Delete<ScheduleChangeDto>(Guid.Parse(changeId));
		GetTable();
	}
}

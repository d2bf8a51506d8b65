/*
 * Reports rows from the report repository for the warnings picked in a dropdown list, a date range
 * and the employees in scope. InitData fills the date filters and the warning list on the first
 * load. The consult button runs the query and stores the rows in session, and every later request
 * rebinds the grid from there. A data-only role gets no employee tree and is limited to
 * EmployeeDetails.IdEmployeeList.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.ReportViewModel;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources;

public partial class ReportWarningsDocumentsEmployees : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected DevExpress.Web.ASPxImage PageHeaderImage;
    protected DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected DevExpress.Web.ASPxButton ASPxButtonReport;
    protected DevExpress.Web.ASPxLabel ASPxLabelDep;
    protected DevExpress.Web.ASPxDropDownEdit ASPxDropDownEdit1;
    protected DevExpress.Web.ASPxLabel ASPxLabel1;
    protected SelectionTree SelectionTree;
    protected DevExpress.Web.ASPxLabel ASPxLabel3;
    protected DevExpress.Web.ASPxDateEdit ASPxDateEdit1;
    protected DevExpress.Web.ASPxLabel ASPxLabel2;
    protected DevExpress.Web.ASPxDateEdit ASPxDateEdit2;
    protected DevExpress.Web.ASPxGridView ASPxGridView1;
    protected GenericExport btnExport;

    /// <summary>
    /// Session-backed report rows. InitData sets them to an empty list so the grid binds without
    /// data before the first report.
    /// </summary>
    public List<WarningDocumentEmployeeReportViewModel> WarningDocumentEmployeeReportViewModelList
    {
        get { return GetSessionValue<List<WarningDocumentEmployeeReportViewModel>>("WarningDocumentEmployeeReportViewModelList"); }
        set { SetSessionValue("WarningDocumentEmployeeReportViewModelList", value); }
    }

    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalWarningsRead))
        {
            return;
        }

        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("NoticeReadingConfirmation", "");

            InitData();
        }
        else
        {
            BindGridView();
        }
    }

    private void loadLanguageResources()
    {
        PageHeaderLabel.Text = Resources.Localization.Resx.NoticeReadingConfirmation;
        UpdateBreadcrumbText(Resources.Localization.Resx.Messages, PageHeaderLabel.Text);
        SetActiveMenuItems("ParentMessages", "ReportWarningsDocumentsEmployees");
        ASPxLabelDep.Text = Resources.Localization.Resx.Warning + ":";
        ASPxButtonReport.Text = Resources.Localization.Resx.Consult;

        ConfigureGridResources(ASPxGridView1);
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = WarningDocumentEmployeeReportViewModelList;
        ASPxGridView1.DataBind();
    }

    private void InitData()
    {
        // A data-only role hides and disables the department tree and its dropdown, since the
        // report then uses EmployeeDetails.IdEmployeeList instead of the tree selection.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible = false;
        }

        // The dates start from the filter values kept on EmployeeDetails, which
        // ButtonGenerateReport writes back, so the last range used is offered again.
        ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
        WarningDocumentEmployeeReportViewModelList = new List<WarningDocumentEmployeeReportViewModel>();
        BindGridView();

        var listBox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
        List<WarningDto> warningDtos;

        // When the parameter limits warnings and the user is not an admin, only the warnings
        // returned for the current employee are listed; otherwise every warning is.
        if (TimeTrackLogic.Logic.Parameters.ParametersDto.OnlyAppearWarningsCreatedAndSentToEmployee && !TimeTrackLogic.Logic.EmployeeDetails.Role.IsAdmin)
        {
            warningDtos = TimeTrackLogic.Logic.AlertRepository.GetWarningListDtoByEmployee(EmployeeDetails.Employee.IdEmployees);
        }
        else
        {
            warningDtos = CrudService.GetAll<WarningDto>().ToList();
        }

        listBox.DataSource = warningDtos;
        listBox.DataBind();
    }

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        try
        {
            var listBox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
            // Without a selected warning the query does not run and the grid keeps its current
            // rows.
            if (listBox.SelectedItems.Count == 0)
            {
                ShowAlertBox("Escolha um aviso!", "Warning");
                return;
            }

            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            // Each item's value must be a Guid string. Guid.Parse throws otherwise, and the catch
            // below logs it without changing the grid.
            List<Guid> idWarnings = listBox.SelectedItems.Cast<ListEditItem>().Select(i => Guid.Parse(i.Value.ToString())).ToList();

            // The start date is cut to midnight with .Date; the end date goes through
            // AppConstants.GetEndDay instead of being used as picked.
            WarningDocumentEmployeeReportViewModelList = TimeTrackLogic.Logic.ReportRepository.GetWarningsDocumentsEmployeesByWarnings(
                idWarnings,
                TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? TimeTrackLogic.Logic.EmployeeDetails.IdEmployeeList : SelectionTree.GetSelectedEmployees(),
                ASPxDateEdit1.Date.Date,
                AppConstants.GetEndDay(ASPxDateEdit2.Date)
            );
            BindGridView();
        }
        catch (Exception ex)
        {
            // Errors are only logged: the user sees no message and the previous rows stay in
            // session.
            AppLog.Log.Error("", ex);
        }
    }
}

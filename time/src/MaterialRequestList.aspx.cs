/*
 * Lists material requests for a date range and a set of employees, and lets the user approve,
 * reject or reset each one from the grid. Consult runs the query through GetTable, which builds
 * view models, keeps them in session and binds the grid. Later postbacks and grid callbacks rebind
 * from that session list instead of querying again. The status buttons in each row change one
 * request's status, save it, then rerun GetTable with the filters currently on the page, so the
 * grid reflects what was stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using track.application.ViewModels;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using track.domain;


public class MaterialRequestList : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButtonNew;
    protected ASPxButton ASPxButtonConsult;
    protected ASPxLabel ASPxLabel3;
    protected SelectionTree SelectionTree;
    protected ASPxLabel ASPxLabel000;
    protected ASPxDateEdit ASPxDateEdit1;
    protected ASPxLabel ASPxLabel1;
    protected ASPxDateEdit ASPxDateEdit2;
    protected ASPxLabel ASPxLabelFilter;
    protected ASPxRadioButtonList ASPxRadioButtonList;
    protected ASPxGridView ASPxGridView1;
    protected GridViewCommandColumnCustomButton editButton;
    protected GenericExport btnExport;

    /// <summary>
    /// Session-backed list shared by the grid binding and the status commands; it is empty until
    /// the first Consult and is replaced on every query.
    /// </summary>
    public List<MaterialRequestViewModel> MaterialRequestViewModel
    {
        get => GetSessionValue<List<MaterialRequestViewModel>>("MaterialRequestViewModel");
        set => SetSessionValue("MaterialRequestViewModel", value);
    }

    /// <summary>
    /// The first load only restores the filters and does not bind, so the grid stays empty until
    /// Consult; every postback or callback rebinds from session so paging, sorting and row commands
    /// still find their data.
    /// </summary>
    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalMaterialRequisition)) return;
        
        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("MaterialRequest", "");
            InitData();
        }
        else
        {
            BindGridView();
        }
    }

    private void loadLanguageResources()
    {

        // The query string ends at idMaterialRequest= so the client side can append the clicked
        // row's id when opening the details page.
        ASPxGridView1.JSProperties["cpEditRedirectUrl"] = "MaterialRequestDetails.aspx?idMaterialRequest=";

        UpdateBreadcrumbText(Resx.Employees, Resx.MaterialRequest);
        SetActiveMenuItems("ParentEmployees", "MaterialRequest");

        ConfigureGridResources(ASPxGridView1, 
            AppIdentifiers.idFunctionstimetrackPortalMaterialRequisitionUpdate, 
            null, null, 
            AppIdentifiers.idFunctionstimetrackPortalMaterialRequisitionApprove);

        PageHeaderLabel.Text = Resx.MaterialRequest;

        ASPxLabel3.Text = Resx.Departments + ":";
        ASPxLabel000.Text = Resx.StartDate + ":";
        ASPxLabel1.Text = Resx.EndDate + ":";
        ASPxButtonConsult.Text = Resx.Consult;
        ASPxButtonNew.Text = Resx.New;

        ASPxLabelFilter.Text = Resx.Filter;
        // Indexes assume the markup declares at least four items in the order All, Pending,
        // Approved, Rejected; the selected item's value is later passed to the repository as an
        // int.
        ASPxRadioButtonList.Items[0].Text = Resx.All;
        ASPxRadioButtonList.Items[1].Text = Resx.Pending;
        ASPxRadioButtonList.Items[2].Text = Resx.Approved;
        ASPxRadioButtonList.Items[3].Text = Resx.Rejected;
    }
    
    private void BindGridView()
    {
        // The options column is looked up by field name and given its list on every bind; if the
        // markup has no such column, the grid is still bound.
        var comboBoxType = ASPxGridView1.Columns.OfType<GridViewDataComboBoxColumn>()
            .FirstOrDefault(c => c.FieldName == "IdMaterialRequestOptions");
        if (comboBoxType != null)
        {
            comboBoxType.PropertiesComboBox.DataSource = TimeTrackLogic.Logic.AuxiliarTables.MaterialRequestOptions;
        }
        ASPxGridView1.DataSource = MaterialRequestViewModel;
        ASPxGridView1.DataBind();
    }

    private void GetTable()
    {
        // Both checks stop before any query, so a failed check leaves the previous session list
        // and grid unchanged.
        if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
        {
            ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }
        if (!TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool && SelectionTree.TreeDeps.GetSelectedNodes().Count == 0)
        {
            ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            return;
        }
        // The chosen dates are written back to the shared employee details, and InitData reads
        // them from there, so the next visit to this page opens with the same range.
        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

        // Users whose role flag OnlyIsDataBool is set are queried by their own IdEmployeeList and
        // skip the tree check above; others use the employees selected in the tree. The end date
        // is widened to its last second: an end of day D becomes D 00:00 plus one day minus one
        // second, which is D 23:59:59, so requests made on the last day are included.
        var materialRequestListDto = TimeTrackLogic.Logic.ExpenseRepository.GetMaterialRequestListDtoByEmployees(
                TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? TimeTrackLogic.Logic.EmployeeDetails.IdEmployeeList : SelectionTree.GetSelectedEmployees(),
                ASPxDateEdit1.Date.Date,
                ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1),
                Convert.ToInt32(ASPxRadioButtonList.Value));
        
        MaterialRequestViewModel = ViewModelFactory.CreateMany(materialRequestListDto);
        
        // Employee display data is merged into the freshly built models before binding, so the
        // grid shows it on the first bind.
        EmployeeInfoMerger.MergeEmployeeDisplayInfo(MaterialRequestViewModel, TimeTrackLogic.Logic.EmployeeDetails.EmployeeList);
        
        if (MaterialRequestViewModel.Count == 0)
        {
            ShowAlertBox(Resx.DontExistDataForSelectedEmployeesAndInterval, "Info");
        }
        BindGridView();
    }

    /// <summary>
    /// INIT DATA
    /// </summary>
    private void InitData()
    {
        ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

        // The tree, its label and its node dropdown are hidden for the same role flag that makes
        // GetTable ignore the tree selection.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            ASPxLabel3.Visible = false;
            SelectionTree.DdNodes.Visible = false;
        }
        
        if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalMaterialRequisitionCreate))
            ASPxButtonNew.Visible = false;
    }

    /// <summary>
    /// Decides, per data row, which status icon and which action buttons are shown. Every control
    /// is hidden first, so only status 0 (pending icon with approve and refuse), 1 (approved icon
    /// with disapprove) and 2 (rejected icon with disapprove) reveal anything; any other status
    /// leaves the row with no icon and no buttons. Exceptions are logged and not rethrown, so
    /// rendering continues with the following rows.
    /// </summary>
    protected void ASPxGridView1_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        try
        {
            if (e.RowType != GridViewRowType.Data || TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null) return;

            var gridView = sender as ASPxGridView;
            var notApprovedImage = (Image)gridView.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageNotApproved");
            var approvedImage = (Image)gridView.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageApproved");
            var pendingImage = (Image)gridView.FindRowCellTemplateControl(e.VisibleIndex, null, "ImagePending");
            // The three action buttons live in the template of the column keyed alterarEstado,
            // while the images are searched without a column.
            var approveButton = (ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, (GridViewDataColumn)ASPxGridView1.Columns["alterarEstado"], "ButtonAprovar");
            var refuseButton = (ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, (GridViewDataColumn)ASPxGridView1.Columns["alterarEstado"], "ButtonRecusar");
            var disapproveButton = (ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, (GridViewDataColumn)ASPxGridView1.Columns["alterarEstado"], "ImageButtonDisapprove");

            pendingImage.Visible = false;
            notApprovedImage.Visible = false;
            approvedImage.Visible = false;
            approveButton.Visible = false;
            refuseButton.Visible = false;
            disapproveButton.Visible = false;

            if (e.RowType != GridViewRowType.Data) return;
            if (TimeTrackLogic == null) return;
            if (TimeTrackLogic.Logic == null ) return;
            if (TimeTrackLogic.Logic.EmployeeDetails == null) return;

            var status = Convert.ToInt32(e.GetValue("Status"));

            if (status == 0) // pending
            {
                pendingImage.Visible = true;
                approveButton.Visible = true;
                refuseButton.Visible = true;
            }
            else if (status == 1) // approved
            {
                approvedImage.Visible = true;
                disapproveButton.Visible = true;
            }
            else if (status == 2) // rejected
            {
                notApprovedImage.Visible = true;
                disapproveButton.Visible = true;
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("error in ASPxGridView1_HtmlRowCreated:  " + ex.Message, ex);
        }
    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        GetTable();
    }

    protected void ASPxButtonNew_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("MaterialRequestDetails.aspx");
    }

    /// <summary>
    /// Sets the view model's Status, passes its MaterialRequest to CrudService.Update, and then
    /// reruns GetTable. The request is looked up in the session list, so an id that is not in the
    /// last query's results changes nothing. Because GetTable validates again, the grid is
    /// refreshed only if the current dates and tree selection still pass its checks.
    /// </summary>
    private void UpdateMaterialRequest(Guid id,int status)
    {
        var materialRequest = MaterialRequestViewModel.FirstOrDefault(x=> x.IdMaterialRequest == id);
        if (materialRequest != null)
        {
            materialRequest.Status = status;
            TimeTrackLogic.Logic.CrudService.Update(materialRequest.MaterialRequest);
            GetTable();
        }
    }

    /// <summary>
    /// Each command's argument must be the request's Guid; Guid.Parse throws on any other text.
    /// Approve sets status 1.
    /// </summary>
    protected void ButtonAprovar_Command(object sender, CommandEventArgs e)
    {
        UpdateMaterialRequest(Guid.Parse(e.CommandArgument.ToString()), 1);
    }

    /// <summary>
    /// Refuse sets status 2, the rejected state.
    /// </summary>
    protected void ButtonRecusar_Command(object sender, CommandEventArgs e)
    {
        UpdateMaterialRequest(Guid.Parse(e.CommandArgument.ToString()), 2);
    }

    /// <summary>
    /// Disapprove sets status 0, returning an approved or rejected request to pending.
    /// </summary>
    protected void ImageButtonDisapprove_Command(object sender, CommandEventArgs e)
    {
        UpdateMaterialRequest(Guid.Parse(e.CommandArgument.ToString()), 0);
    }
}

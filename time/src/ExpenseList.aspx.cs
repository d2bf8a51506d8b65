/*
 * Lists expenses for a chosen set of employees and date range, and lets users approve, reject and
 * edit payment details of each expense. The Consult button validates the dates and calls GetTable,
 * which queries the repository and caches the result in session; every request rebinds the grid
 * from that cached list. Row creation decides from status, role and subordinate level whether
 * approve and reject buttons show. Approving or rejecting goes through UpdateStatus, which writes
 * the expense and an approval record and then re-runs GetTable so the cached list and grid reflect
 * the new state.
 */
using DevExpress.Web;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using System.Web.UI;
using track.application.Dtos.Aggregates;
using track.domain;
using track.domain.Entities;
using track.domain.Constants;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources;


public partial class ExpenseList : BasePageExtended
{
    /// <summary>
    /// Cached in session so the grid can rebind on postbacks and callbacks without re-querying; it
    /// is filled only by GetTable, so it holds whatever the last consult returned.
    /// </summary>
    public List<ExpenseWithApprovalsDto> ExpenseWithApprovalsList
    {
        get { return GetSessionValue<List<ExpenseWithApprovalsDto>>("ExpenseWithApprovalsList"); }
        set { SetSessionValue("ExpenseWithApprovalsList", value); }
    }

    /// <summary>
    /// Access is checked on every request; the grid is rebound on every request too, because the
    /// grid needs its data source for callbacks, while the header texts and filter defaults are set
    /// only on the first load.
    /// </summary>
    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalExpensesList)) return;

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Expenses", "");
            loadLanguageResources();
            if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalExpensesCreate))
                ASPxButtonNew.Visible = false;
            InitData();
        }
        BindGridView();
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Employees, "Despesas");
        
        SetActiveMenuItems("ParentEmployees", "Expenses");
        
        PageHeaderLabel.Text = "Despesas";
        ASPxLabel3.Text = Resources.Localization.Resx.Departments + ":";
        ASPxLabelStartDate.Text = Resources.Localization.Resx.StartDate + ":";
        ASPxLabelEndDate.Text = Resources.Localization.Resx.EndDate + ":";
        ASPxButtonConsult.Text = Resources.Localization.Resx.Consult;


        // Passes the update and approve function ids so the shared grid setup can apply
        // permissions for those operations.
        ConfigureGridResources(ASPxGridView1, AppIdentifiers.idFunctionstimetrackPortalExpensesUpdate, null, null, AppIdentifiers.idFunctionstimetrackPortalExpensesApprove);
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = ExpenseWithApprovalsList;
        ASPxGridView1.DataBind();
    }

    /// <summary>
    /// Stores the chosen dates on the employee details so InitData restores them the next time the
    /// page opens.
    /// </summary>
    private void GetTable()
    {
        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;

        // Users whose role has OnlyIsDataBool set are limited to their own employee id list;
        // everyone else uses the tree selection, which InitData hides for the former.
        List<Guid> IdEmployeeList = TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? TimeTrackLogic.Logic.EmployeeDetails.IdEmployeeList : 
            SelectionTree.GetSelectedEmployees();

        // An empty selection stops here, leaving the cached list and grid as they were.
        if (IdEmployeeList.Count == 0)
        {
            ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            return;
        }

        // The start date is cut to midnight and the end date goes through GetEndDay; the radio
        // list value is converted to an int and sent as a further filter.
        ExpenseWithApprovalsList = TimeTrackLogic.Logic.ExpenseRepository.GetExpenseListDto(IdEmployeeList,
            ASPxDateEditStartDate.Date.Date, AppConstants.GetEndDay(ASPxDateEditEndDate.Date), Convert.ToInt32(ASPxRadioButtonList.Value));

        if (ExpenseWithApprovalsList.Count == 0)
        {
            ShowAlertBox(Resources.Localization.Resx.DontExistDataForSelectedEmployeesAndInterval, "Info");
        }

        BindGridView();
    }

    private void InitData()
    {
        // Hides the department tree and its label for users limited to their own data, matching
        // the employee source chosen in GetTable.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            ASPxLabel3.Visible = false;
            SelectionTree.DdNodes.Visible = false;
        }

        ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
    }

    /// <summary>
    /// Runs per grid row and decides which status icon and whether the approve and reject buttons
    /// show; any exception is logged and swallowed so one bad row does not break rendering.
    /// </summary>
    protected void ASPxGridView1_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        try
        {
            if (TimeTrackLogic == null)
            {
                return;
            }

            if (e.RowType != GridViewRowType.Data)
            {
                return;
            }

            ASPxGridView grid = sender as ASPxGridView;

            Image imgNotApproved = (Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageNotApproved");
            Image imgApproved = (Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageApproved");
            Image imgPending = (Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImagePending");
            ImageButton btnAprovar = (ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex,
            ASPxGridView1.Columns["ApproveReject"] as GridViewDataColumn, "ButtonAprovar");
            ImageButton btnRecusar = (ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex,
            ASPxGridView1.Columns["ApproveReject"] as GridViewDataColumn, "ButtonRecusar");

            // All icons start hidden and approval starts denied, so a status other than 0, 1 or 2
            // shows no icon and no buttons.
            bool canApproval = false;
            imgPending.Visible = false;
            imgNotApproved.Visible = false;
            imgApproved.Visible = false;

            if (e.RowType != GridViewRowType.Data || TimeTrackLogic == null || TimeTrackLogic.Logic == null ||
                TimeTrackLogic.Logic.EmployeeDetails == null)
            {
                return;
            }

            int status = Convert.ToInt32(e.GetValue("Status"));
            // Only pending rows can be approved; admins always can, and other users only when the
            // expense owner is their subordinate with a level type containing "3" and a level
            // above the expense's current ApprovalLevel, e.g. subordinate Level 2 against
            // ApprovalLevel 1 shows the buttons, against ApprovalLevel 2 hides them.
            if (status == 0)
            {
                imgPending.Visible = true;
                Guid idEmployees = Guid.Parse(e.GetValue("IdEmployees").ToString());
                int approvalLevel = Convert.ToInt32(e.GetValue("ApprovalLevel"));

                if (TimeTrackLogic.Logic.EmployeeDetails.Role.IsAdmin)
                {
                    canApproval = true;
                }
                else if (!TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                {
                    var subordinate = TimeTrackLogic.Logic.EmployeeDetails.EmployeeSubordinatesList.FirstOrDefault(x =>
                          x.IdEmployees == idEmployees);
                    if (subordinate != null && subordinate.TypeOfLevel.Contains("3") && subordinate.Level > approvalLevel) {
                        canApproval = true;
                    }
                }
            }
            else if (status == 1)
            {
                imgApproved.Visible = true;
            }
            else if (status == 2)
            {
                imgNotApproved.Visible = true;
            }
            
            if (btnAprovar != null)
            {
                btnAprovar.Visible = canApproval;
            }

            if (btnRecusar != null)
            {
                btnRecusar.Visible = canApproval;
            }
        }
        catch (Exception exception)
        {
            AppLog.Log.Error("error in ASPxGridView1_HtmlRowCreated:  " + exception.Message, exception);
            
        }
    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        // Rejects a start date later than the end date before any query runs.
        if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
        {
            ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }

        GetTable();
    }

    protected void ASPxButtonNew_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("ExpenseDetails.aspx");
    }

    protected void ImageButtonEdit_Command(object sender, CommandEventArgs e)
    {
        string guid = e.CommandArgument.ToString();
        // The expense id from the row's command argument goes into the query string of the details
        // page.
        Response.Redirect($"ExpenseDetails.aspx?id={guid}");
    }

    protected void ButtonAprovar_Command(object sender, CommandEventArgs e)
    {
        UpdateStatus(Guid.Parse(e.CommandArgument.ToString()), 1);
    }

    protected void ButtonRecusar_Command(object sender, CommandEventArgs e)
    {
        UpdateStatus(Guid.Parse(e.CommandArgument.ToString()), 2);
    }

    /// <summary>
    /// Status 1 approves, any other value rejects; after the expense is written an approval record
    /// is added, and GetTable then reloads the session list and rebinds the grid.
    /// </summary>
    private void UpdateStatus(Guid id, int status)
    {
        var expense = TimeTrackLogic.Logic.CrudService.Get<ExpenseDto>(id);
        
        
        if (expense != null)
        {
            // AddOrUpdateApprovals receives whether the expense was already approved before this
            // call, since Status is only changed further down.
            if (status == 1)
            {
                //add approvals activities
                TimeTrackLogic.Logic.Core.AddOrUpdateApprovals("expenses", expense.Id.ToString(), 
                    TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), expense.IdEmployees.ToString(), 
                    expense.Status == 1, true);

                // An admin approval is final: the ApprovalLevel becomes the level of the last
                // superior of type "3", or 1 when there is none.
                if (TimeTrackLogic.Logic.EmployeeDetails.Role.IsAdmin)
                {
                    int levelAux = 1;
                    var lastSuperior =
                        TimeTrackLogic.Logic.EmployeeRepository.GetEmployeeSuperiorListDtoByEmployeeAndType(expense.IdEmployees, "3")
                            .LastOrDefault();
                    if (lastSuperior != null)
                    {
                        levelAux = lastSuperior.Level;
                    }
                    expense.Status = 1;
                    expense.ApprovalLevel = levelAux;
                    TimeTrackLogic.Logic.CrudService.Update(expense);
                    TimeTrackLogic.Logic.Core.NeedToSendAlert(expense.IdEmployees, AppIdentifiers.idAlertsTypeExpensesApprovedRejected, DateTime.Now,
                        "", "", "", "", "", expense.Id, Resources.Localization.Resx.Approved, "", "", 
                        TimeTrackLogic.PortalUrl);

                }
                else
                {
                    // For other approvers the expense takes the approver's level for this
                    // subordinate; it is only approved when the last type "3" superior's level is
                    // not above it, e.g. approver level 2 and last superior level 3 keeps it
                    // pending at level 2 and sends a request alert carrying that level instead.
                    var subordinate = TimeTrackLogic.Logic.EmployeeDetails.EmployeeSubordinatesList.FirstOrDefault(x =>
                        x.IdEmployees == expense.IdEmployees);
                    if (subordinate != null && subordinate.TypeOfLevel.Contains("3"))
                    {
                        expense.ApprovalLevel = subordinate.Level;
                        var lastSuperior =
                            TimeTrackLogic.Logic.EmployeeRepository.GetEmployeeSuperiorListDtoByEmployeeAndType(expense.IdEmployees, "3")
                                .LastOrDefault();
                        if (lastSuperior != null)
                        {
                            if (lastSuperior.Level <= subordinate.Level)
                            {
                                expense.Status = 1;
                                TimeTrackLogic.Logic.Core.NeedToSendAlert(expense.IdEmployees, AppIdentifiers.idAlertsTypeExpensesApprovedRejected, DateTime.Now,
                                   "", "", "", "", "", expense.Id, Resources.Localization.Resx.Approved, "", "", 
                                   TimeTrackLogic.PortalUrl);
                            }
                            else 
                            {
                                TimeTrackLogic.Logic.Core.NeedToSendAlert(expense.IdEmployees, AppIdentifiers.idAlertsTypeExpensesRequest, DateTime.Now,
                               "", "", "", "", "", expense.Id, Resources.Localization.Resx.Approved, "", "", 
                               TimeTrackLogic.PortalUrl, "", "", expense.ApprovalLevel);
                            }
                        }
                        
                        // The expense is saved only in the subordinate branch; when no matching
                        // type "3" subordinate is found nothing about the expense is written here.
                        TimeTrackLogic.Logic.CrudService.Update(expense);
                    }
                }
            }
            else
            {
                // A rejection is final at once, whatever the approver's level.
                expense.Status = 2;
                TimeTrackLogic.Logic.CrudService.Update(expense);
                TimeTrackLogic.Logic.Core.NeedToSendAlert(expense.IdEmployees, AppIdentifiers.idAlertsTypeExpensesApprovedRejected, DateTime.Now,
                        "", "", "", "", "", expense.Id, Resources.Localization.Resx.Rejected, "", "", 
                        TimeTrackLogic.PortalUrl);
            }
            //add approvals
            var approval = new ExpenseApprovalDto()
            {
                IdExpenses = expense.Id,
                IdEmployees = TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees,
                ApprovalStatus = status == 1,
                ApprovalDate = DateTime.Now,
                ApprovalLevel = expense.ApprovalLevel,
            };
            TimeTrackLogic.Logic.CrudService.Add(approval);
        }
        GetTable();
    }

    /// <summary>
    /// Compares each edited value with the cached row and writes to storage only when at least one
    /// differs; a null new value keeps the old one.
    /// </summary>
    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        //get expenses
        var id = Guid.Parse(e.Keys["IdExpenses"].ToString());
        var item = ExpenseWithApprovalsList.FirstOrDefault(x => x.IdExpenses == id);

        if (item != null)
        {
            bool updated = false;
            decimal approvedValue = item.ApprovedValue;
            DateTime? expectedPaymentDate = item.ExpectedPaymentDate;
            bool paid = item.Paid;

            if (e.NewValues["ApprovedValue"] != null)
            {
                decimal approvedValueAux = Convert.ToDecimal(e.NewValues["ApprovedValue"]);
                if (approvedValueAux != approvedValue)
                {
                    updated = true;
                    approvedValue = approvedValueAux;
                }
            }

            if (e.NewValues["ExpectedPaymentDate"] != null)
            {
                DateTime expectedPaymentDateAux = Convert.ToDateTime(e.NewValues["ExpectedPaymentDate"]);
                if (expectedPaymentDateAux != expectedPaymentDate)
                {
                    updated = true;
                    expectedPaymentDate = expectedPaymentDateAux;
                }
            }

            if (e.NewValues["Paid"] != null)
            {
                bool paidAux = Convert.ToBoolean(e.NewValues["Paid"]);
                if (paidAux != paid)
                {
                    updated = true;
                    paid = paidAux;
                }
            }

            if (updated)
            {
                // Reloads the stored expense so only these three fields change, then mirrors them
                // into the cached row so the grid shows them without a new query.
                var expense = TimeTrackLogic.Logic.CrudService.Get<ExpenseDto>(id);
                expense.ExpectedPaymentDate = expectedPaymentDate;
                expense.ApprovedValue = approvedValue;
                expense.Paid = paid;
                TimeTrackLogic.Logic.CrudService.Update(expense);
                item.ApprovedValue = approvedValue;
                item.ExpectedPaymentDate = expectedPaymentDate;
                item.Paid = paid;
            }
        }

        // Cancelling stops the grid from applying its own update to the data source, since the
        // write already happened above, and CancelEdit closes the edit form.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
    }

    protected void ASPxGridView1_StartRowEditing(object sender, DevExpress.Web.Data.ASPxStartRowEditingEventArgs e)
    {
        //not editable if rejected
        var status = (sender as ASPxGridView).GetRowValuesByKeyValue(e.EditingKeyValue, "Status");
        // Status 2 marks a rejected expense, whose row cannot enter edit mode.
        if (status != null && status.ToString() == "2")
        {
            e.Cancel = true;
        }
    }

    protected void ASPxGridView1_HtmlDataCellPrepared(object sender, ASPxGridViewTableDataCellEventArgs e)
    {
        if (e.DataColumn.FieldName == "Approvals")
        {
            // The approvals text uses line breaks, which become HTML breaks so each approval shows
            // on its own line.
            e.Cell.Text = e.CellValue.ToString().Replace("\n", "<br>");
        }
    }
}

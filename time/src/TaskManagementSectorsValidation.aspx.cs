/*
 * Lists task sectors for validation in a grid, marks each row as approved or awaiting approval,
 * and sets a client-side URL prefix for opening a row's edit page. The first load and each change
 * of the two filter checkboxes query the data again and store the result. Other postbacks and
 * callbacks bind the grid again from that stored table.
 */
using System;
using System.Web.UI.WebControls;
using track.domain;
using track.infrastructure.logging;

public partial class TaskManagement_TaskManagementSectorsValidation : BasePageExtended
{
    public string delete;
    public string yes;
    public string no;

    protected System.Web.UI.UpdatePanel UpdatePanel1;

    protected DevExpress.Web.ASPxImage PageHeaderImage;

    protected DevExpress.Web.ASPxLabel PageHeaderLabel;

    protected DevExpress.Web.ASPxCheckBox ASPxCheckBoxShowApproved;

    protected DevExpress.Web.ASPxCheckBox ASPxCheckBoxShowAll;

    protected DevExpress.Web.ASPxGridView ASPxGridView1;

    protected DevExpress.Web.GridViewCommandColumnCustomButton editButton;

    protected GenericExport btnExport;

    /// <summary>
    /// Errors anywhere in loading, including in access checks and binding, are only logged.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalTaskManagementTaskManagementSectorsValidation, TimeTrackLogic?.fLicence?.ModuleTaskManagement))
                return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Folha Validação de Tarefas", "");

                LoadInitData();
            }
            else
            {
                if (sessionDataTableTaskManagement != null)
                {
                    ASPxGridView1.DataSource = sessionDataTableTaskManagement;
                    ASPxGridView1.DataBind();
                }
            }

            // Set on every request, so the URL prefix reaches the browser with each grid callback.
            // Client script can then append a row id to open
            // TaskManagementSectorsValidationEdit.aspx.
            ASPxGridView1.JSProperties["cpEditRedirectUrl"] = "TaskManagementSectorsValidationEdit.aspx?id=";
        }
        catch (Exception ex)
        {
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.TaskManagement, "Folha Validação de Tarefas");

        SetActiveMenuItems("ParentTaskManagement", "TaskManagementSectorsValidation");

        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = "Folha Validação de Tarefas";

        delete = track.resources.Resources.Localization.Resx.DeleteQuestion;
        yes = track.resources.Resources.Localization.Resx.Confirm;
        no = track.resources.Resources.Localization.Resx.Cancel;
    }

    /// <summary>
    /// Users without the validation-options function get both filter checkboxes hidden. Their
    /// current Checked values are still passed to the query.
    /// </summary>
    private void LoadInitData()
    {
        if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalTaskManagementTaskManagementSectorsValidationOptions))
        {
            ASPxCheckBoxShowApproved.Visible = false;
            ASPxCheckBoxShowAll.Visible = false;
        }

        sessionDataTableTaskManagement = TimeTrackLogic.DbMethods.GetTaskManagementSectorsValidation(ASPxCheckBoxShowApproved.Checked, ASPxCheckBoxShowAll.Checked);

        ASPxGridView1.DataSource = sessionDataTableTaskManagement;
        ASPxGridView1.DataBind();
    }

    /// <summary>
    /// Both checkbox handlers reload and store the data, so the stored table always matches the
    /// current filters.
    /// </summary>
    protected void ASPxCheckBoxShowApproved_CheckedChanged(object sender, EventArgs e)
    {
        LoadInitData();
    }

    protected void ASPxCheckBoxShowAll_CheckedChanged(object sender, EventArgs e)
    {
        LoadInitData();
    }

    /// <summary>
    /// Shows exactly one of the two template images per data row: "ImageApproved" when
    /// hasTasksToApprove is false, and "ImageNotApproved" otherwise. No column is given when
    /// looking up the template controls.
    /// </summary>
    protected void ASPxGridView1_HtmlRowPrepared(object sender, DevExpress.Web.ASPxGridViewTableRowEventArgs e)
    {
        DevExpress.Web.ASPxGridView grid = sender as DevExpress.Web.ASPxGridView;

        if (e.RowType != DevExpress.Web.GridViewRowType.Data)
            return;

        // Rows are left as rendered when the logic layer or the employee details are not
        // available.
        if (TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
            return;

        Image imageNotApproved = (Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageNotApproved");
        Image imageApproved = (Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageApproved");

        if (!Convert.ToBoolean(e.GetValue("hasTasksToApprove")))
        {
            imageNotApproved.Visible = false;
            imageApproved.Visible = true;
        }
        else
        {
            imageNotApproved.Visible = true;
            imageApproved.Visible = false;
        }
    }
}

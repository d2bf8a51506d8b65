/*
 * Lists task management records in a DevExpress grid, lets the user switch a task between active
 * and inactive, and re-queries when the checkbox changes. On the first request it fetches the
 * table into sessionDataTableTaskManagement, adds two display columns and binds the grid. On later
 * postbacks and callbacks it rebinds from that stored table without querying again. The enable and
 * disable handlers update the task through CrudService, reload the table, write one audit entry
 * with texts in four languages, then call RefreshCostCenterTasksData. The row-created handler
 * shows one of two template images per row, depending on the row's active value.
 */
using System;
using System.Web;
using System.Web.UI;
using track.domain.Entities;
using track.infrastructure.logging;
using System.Web.UI.WebControls;
using track.domain;
using track.application.Dtos;
using track.application.Logic;
using track.resources.Resources.Localization;
using DevExpress.Web;
using DevExpress.XtraReports.UI;
using track.infrastructure.export;
using track.infrastructure.reporting;
using DevExpress.XtraPrinting;
using track.application.Dtos.Helpers;
using Resources = track.resources.Resources;

public partial class TaskManagement_TaskManagementList : BasePageExtended
{

    /// <summary>
    /// Set on every request by loadLanguageResources to the localized delete-confirmation text; yes
    /// and no get the confirm and cancel labels the same way.
    /// </summary>
    public string delete;

    public string yes;

    public string no;

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Null-conditional access: if TimeTrackLogic or fLicence is null, a null module flag
            // is passed on to ValidateUserAccess.
            var hasTaskManagementModule = TimeTrackLogic?.fLicence?.ModuleTaskManagement;

            // On failed access the method returns before any resources are loaded or the grid is
            // bound.
            if (!ValidateUserAccess(null, hasTaskManagementModule))
                return;

            // Runs on postbacks too, so labels and confirmation strings are set again on each
            // request.
            loadLanguageResources();

            if (!IsCallback && !IsPostBack) // first time load
            {
                // Audited only on the first request, not on each postback or callback.
                AddViewPageAudit("Task", "");
                LoadInitData();
            }
            else
            {
                // Rebinds from the stored table so the grid has data during callbacks; if nothing
                // is stored, the grid stays unbound.
                if (sessionDataTableTaskManagement != null)
                {
                    ASPxGridView1.DataSource = sessionDataTableTaskManagement;
                    ASPxGridView1.DataBind();
                }
            }

            // The URL ends with an empty idTaskManagement parameter and is exposed to client
            // script through the grid's JS properties.
            ASPxGridView1.JSProperties["cpEditRedirectUrl"] = "TaskManagementDetails.aspx?idTaskManagement=";
        }
        catch (Exception ex)
        {
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.TaskManagement, Resources.Localization.Resx.Tasks);
        SetActiveMenuItems("ParentTaskManagement", "Tasks");
        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = Resources.Localization.Resx.Tasks;
        ButtonNew.Text = Resources.Localization.Resx.New;

        delete = Resources.Localization.Resx.DeleteQuestion;
        yes = Resources.Localization.Resx.Confirm;
        no = Resources.Localization.Resx.Cancel;
    }

    private void LoadInitData()
    {
        // Replaces the stored table on each call, passing the checkbox state and the current
        // user's id; the other flags are fixed.
        sessionDataTableTaskManagement = TimeTrackLogic.DbMethods.getAllTaskManagement("", ASPxCheckBoxDisable.Checked, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), true, false, false);

        // DataColumnCollection.Add throws DuplicateNameException if the returned table already has
        // a column with either name.
        sessionDataTableTaskManagement.Columns.Add("activeText");
        sessionDataTableTaskManagement.Columns.Add("indexName");

        for (int i = 0; i < sessionDataTableTaskManagement.Rows.Count; i++)
        {
            // Compared as text, so an active value of 1 gives "Sim" and anything else, DBNull
            // included, gives "Não". These are fixed labels, not resource strings.
            if (sessionDataTableTaskManagement.Rows[i]["active"].ToString() == "1")
                sessionDataTableTaskManagement.Rows[i]["activeText"] = "Sim";
            else
                sessionDataTableTaskManagement.Rows[i]["activeText"] = "Não";


            // Index types 0, 1 and 2 map to fixed labels; any other value, or null, leaves
            // indexName empty.
            if (sessionDataTableTaskManagement.Rows[i]["taskManagementIndexType"].ToString() == "0")
                sessionDataTableTaskManagement.Rows[i]["indexName"] = "Manual";
            else if (sessionDataTableTaskManagement.Rows[i]["taskManagementIndexType"].ToString() == "1")
                sessionDataTableTaskManagement.Rows[i]["indexName"] = "Dias";
            else if (sessionDataTableTaskManagement.Rows[i]["taskManagementIndexType"].ToString() == "2")
                sessionDataTableTaskManagement.Rows[i]["indexName"] = "Meses anteriores";
            else
                sessionDataTableTaskManagement.Rows[i]["indexName"] = "";
        }

        ASPxGridView1.DataSource = sessionDataTableTaskManagement;
        ASPxGridView1.DataBind();
    }


    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("~/TaskManagement/TaskManagementDetails.aspx");
    }

    protected void ImageButtonEnable_Command(object sender, CommandEventArgs e)
    {
        // The argument is expected as "idTaskManagement;id". The split happens outside the try, so
        // a missing separator throws unhandled. A bad Guid is caught below and logged.
        var commandArgument = e.CommandArgument.ToString().Split(';');
        var idTaskManagement = commandArgument[0];
        var id = commandArgument[1];

        try
        {
            var task = TimeTrackLogic.Logic.CrudService.Get<TaskManagementDto>(Guid.Parse(idTaskManagement));
            // Stays -1 when no task is found, which routes to the error log instead of the reload
            // and audit.
            int result = -1;

            if (task != null)
            {
                task.Active = 1;
                TimeTrackLogic.Logic.CrudService.Update(task);
                result = 1;
            }

            if (result >= 0)
            {
                // Reloaded before auditing so the grid shows the new active state.
                LoadInitData();

                // Builds the same message in PT, EN, FR and ES: the localized "Task" word, the id,
                // then the "ActiveF" text.
                string auditOld = string.Format(Shared.Rm_GetString("Task", "PT") + " {0} {1}", id, Shared.Rm_GetString("ActiveF", "PT"));
                string auditEn = string.Format(Shared.Rm_GetString("Task", "EN") + " {0} {1}", id, Shared.Rm_GetString("ActiveF", "EN"));
                string auditFr = string.Format(Shared.Rm_GetString("Task", "FR") + " {0} {1}", id, Shared.Rm_GetString("ActiveF", "FR"));
                string auditEs = string.Format(Shared.Rm_GetString("Task", "ES") + " {0} {1}", id, Shared.Rm_GetString("ActiveF", "ES"));

                TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeUpdate, auditOld, auditEn, auditFr, auditEs, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
                RefreshCostCenterTasksData(true, false);
            }
            else
            {
                AppLog.Log.Error("Error enable task " + result.ToString(), null);
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error enable task: " + id, ex);
        }
    }

    protected void ImageButtonDisable_Command(object sender, CommandEventArgs e)
    {
        // Mirrors the enable handler, but sets Active to 0 and uses the "DisableF" text in the
        // audit.
        var commandArgument = e.CommandArgument.ToString().Split(';');
        var idTaskManagement = commandArgument[0];
        var id = commandArgument[1];

        try
        {
            var task = TimeTrackLogic.Logic.CrudService.Get<TaskManagementDto>(Guid.Parse(idTaskManagement));
            int result = -1;

            if (task != null)
            {
                task.Active = 0;
                TimeTrackLogic.Logic.CrudService.Update(task);
                result = 1;
            }

            if (result >= 0)
            {
                LoadInitData();

                string auditOld = string.Format(Shared.Rm_GetString("Task", "PT") + " {0} {1}", id, Shared.Rm_GetString("DisableF", "PT"));
                string auditEn = string.Format(Shared.Rm_GetString("Task", "EN") + " {0} {1}", id, Shared.Rm_GetString("DisableF", "EN"));
                string auditFr = string.Format(Shared.Rm_GetString("Task", "FR") + " {0} {1}", id, Shared.Rm_GetString("DisableF", "FR"));
                string auditEs = string.Format(Shared.Rm_GetString("Task", "ES") + " {0} {1}", id, Shared.Rm_GetString("DisableF", "ES"));

                TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeUpdate, auditOld, auditEn, auditFr, auditEs, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
                RefreshCostCenterTasksData(true, false);
            }
            else
            {
                AppLog.Log.Error("Error disable task " + result.ToString(), null);
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error disable task: " + id, ex);
        }
    }

    protected void ASPxGridView1_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        // Header, footer and other non-data rows are skipped, as is any request where the logic or
        // employee details are missing.
        if (e.RowType != GridViewRowType.Data || TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
        {
            return;
        }

        var navAux = ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageEnable") as System.Web.UI.WebControls.Image;
        var navAux2 = ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageDisable") as System.Web.UI.WebControls.Image;

        // Both images are hidden first so exactly one ends up visible: ImageEnable when active is
        // 1, ImageDisable otherwise.
        navAux.Visible = false;
        navAux2.Visible = false;

        // The unboxing cast needs the active column to hold an int; a different type or DBNull
        // throws.
        if ((int)ASPxGridView1.GetRowValues(e.VisibleIndex, "active") == 1)
        {
            navAux.Visible = true;
            return;
        }
        else
        {
            navAux2.Visible = true;
            return;
        }
    }
    protected void ASPxCheckBoxDisable_CheckedChanged(object sender, EventArgs e)
    {
        // Re-queries using the new checkbox value and replaces the stored table.
        LoadInitData();
    }
    
}

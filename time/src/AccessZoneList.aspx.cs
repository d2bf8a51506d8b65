/*
 * Lists all access zones in a grid, where they can be deleted or partly edited inline. Page_Load
 * checks the rights for the section picked by option. On the first request it loads the zones into
 * session through GetData, while postbacks and callbacks rebind the grid from that session copy.
 * Both delete and inline update cancel the grid's own data operation, call CrudService directly
 * and reload through GetData, so the session list and the grid match the store. The grid's
 * cpEditRedirectUrl gives client script a details URL that already carries the option and ends in
 * "&id=".
 */
using DevExpress.Web;
using DevExpress.Web.Data;
using System;
using track.domain;
using track.domain.Entities;
using System.Collections.Generic;
using System.Linq;

public partial class AccessZoneList : BasePageExtended
{
    private string option;

    /// <summary>
    /// Keeps the zone list in session state under the property's name, so later requests can rebind
    /// the grid and find rows without reloading from the store.
    /// </summary>
    public List<AccessZoneDto> AccessZoneListDto
    {
        get => GetSessionValue<List<AccessZoneDto>>(nameof(AccessZoneListDto));
        set => SetSessionValue(nameof(AccessZoneListDto), value);
    }

    private void Page_Load(object sender, EventArgs e)
    {
        option = Request.QueryString["option"] != null? Request.QueryString["option"].ToString() : "0";

        Guid idFunction = option == "1" ? AppIdentifiers.idFunctionsPortalAccessVisitorAccessZone : option == "2" ? AppIdentifiers.idFunctionsPortalAccessSportAccessZone : AppIdentifiers.idFunctionsPortalAccessAccessControlAccessZone;
        bool licence = option == "1" ? TimeTrackLogic?.fLicence?.ModuleVisitors ?? false : option == "2" ? TimeTrackLogic?.fLicence?.ModuleSport ?? false : true;

        if (!ValidateUserAccess(idFunction, licence))
        {
            return;
        }

        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("AccessZone", "");
            GetData();
        }
        else
        {
            // The grid's DataSource does not carry over between requests, so every postback and
            // callback binds it again from the session list.
            BindGridView();
        }

        ASPxGridView1.JSProperties["cpEditRedirectUrl"] = "AccessZoneDetails.aspx?option=" + option + "&id=";
    }

    /// <summary>
    /// Reloads all zones, sorted by name, into session and rebinds the grid. It runs on the first
    /// load and after each delete or update.
    /// </summary>
    private void GetData()
    {
        AccessZoneListDto = TimeTrackLogic.Logic.CrudService.GetAll<AccessZoneDto>().OrderBy(x => x.Name).ToList();
        BindGridView();
    }

    private void loadLanguageResources()
    {
        PageHeaderLabel.Text = track.resources.Resources.Localization.Resx.AccessZone;

        if (option == "1")
        {
            UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.Visitors, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentVisitors", "VisitorsAccessZone");
        }
        else if (option == "2")
        {
            UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.Sport, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentSport", "SportAccessZone");
        }
        else
        {
            UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.AccessManagement, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentAccessControl", "AccessZone");
        }

        ButtonNew.Text = track.resources.Resources.Localization.Resx.New;
        ConfigureGridResources(ASPxGridView1);
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = AccessZoneListDto;
        ASPxGridView1.DataBind();
    }

    protected void ASPxGridView1_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        // The grid's own delete is cancelled, and the row is removed through CrudService instead.
        e.Cancel = true;

        try
        {
            if (Guid.TryParse(e.Keys["IdAccessZones"].ToString(), out Guid id))
            {
                TimeTrackLogic.Logic.CrudService.Delete<AccessZoneDto>(id);

                // cpAlertIcon ("s" or "e") and cpAlertMessage are passed to client script to
                // report the result.
                ASPxGridView1.JSProperties["cpAlertIcon"] = "s";
                ASPxGridView1.JSProperties["cpAlertMessage"] = track.resources.Resources.Localization.Resx.SuccessfullyDeleted;

                GetData();
            }
            else
            {
                ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
                ASPxGridView1.JSProperties["cpAlertMessage"] = track.resources.Resources.Localization.Resx.ErrorDeleting;
            }
        }
        catch (Exception ex)
        {
            // Any exception is logged and reported as a delete error, so the callback still
            // returns normally.
            track.infrastructure.logging.AppLog.Log.Error("Error delete: " + ex.Message, ex);
            ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
            ASPxGridView1.JSProperties["cpAlertMessage"] = track.resources.Resources.Localization.Resx.ErrorDeleting;
        }
    }

    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        // The option is passed on, so the details page opens under the same section, menu and
        // rights as this list.
        Response.Redirect("~/AccessControl/AccessZoneDetails.aspx?option=" + option);
    }

    /// <summary>
    /// Changes the session copy of the row and saves it. Only name, code, description, enable and
    /// capacity come from the grid; the other fields keep their loaded values. A missing code or
    /// description becomes an empty string, and true and 0 are passed as the conversion defaults.
    /// </summary>
    protected void ASPxGridView1_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdAccessZones"];
        var currentItem = AccessZoneListDto.FirstOrDefault(x => x.IdAccessZones == id);

        if (currentItem != null)
        {
            currentItem.Name = e.NewValues["Name"].ToString();
            currentItem.Code = e.NewValues["Code"]?.ToString() ?? string.Empty;
            currentItem.Description = e.NewValues["Description"]?.ToString() ?? string.Empty;
            currentItem.Enable = track.domain.Helpers.Conversions.GetBool(e.NewValues["Enable"], true);
            currentItem.MaxCapacity = track.domain.Helpers.Conversions.GetInt(e.NewValues["MaxCapacity"], 0);
            
            TimeTrackLogic.Logic.CrudService.Update<AccessZoneDto>(currentItem);
        }

        // The edit is cancelled and closed after saving, and the reload shows the stored values.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        GetData();
    }

    /// <summary>
    /// Name, Enable and MaxCapacity must be filled before RowUpdating runs, and the given message
    /// is shown for each empty field.
    /// </summary>
    protected void ASPxGridView1_RowValidating(object sender, ASPxDataValidationEventArgs e)
    {
        // Validar campos obrigatórios
        ValidateRequiredFields((ASPxGridView)sender, e, new[] { "Name", "Enable", "MaxCapacity" }, "Campo obrigatório");

    }
}

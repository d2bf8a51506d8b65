/*
 * Lists the daily plans from TimeTrackLogic.Logic.EmployeeDetails.ScheduleList in a DevExpress
 * grid and deletes plans from it. The plan whose id equals AppIdentifiers.idSchedules is left out.
 * Page_Load checks read access, applies the localized texts and rebinds the grid on every request,
 * callbacks included. Only the first request writes the page audit and may hide the New button. A
 * successful delete removes the plan from the database and from two in-memory lists and then
 * rebinds; failures reach the client through the grid's JS properties. Each colorPreview cell is
 * painted in its plan's colours and labelled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;

using DevExpress.Web;

using track.application.Logic;

using track.domain.Entities;

using track.infrastructure.logging;

using track.resources.Resources;

using domain = track.domain;
using Resources = track.resources.Resources;

public partial class ScheduleList : BasePageExtended
{
    /// <summary>
    /// Controlo de navegação na página
    /// </summary>
    private void Page_Load(object sender, EventArgs e)
    {
        // When ValidateUserAccess returns false the rest of the handler is skipped, so neither
        // texts nor grid data are set up.
        if (!ValidateUserAccess(domain.AppIdentifiers.idFunctionstimetrackPortalSchedulesRead))
            return;

        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ConsultPlanDaily", "");

            //Validate new button
            if (!TimeTrackLogic.Logic.FunctionExists(domain.AppIdentifiers.idFunctionstimetrackPortalSchedulesCreate))
            {
                // Creating plans is offered only when FunctionExists reports the create function,
                // and this check runs on the first request only.
                ButtonNew.Visible = false;
            }
        }

        // Binding sits outside the first-load branch because the grid needs its data source again
        // on every postback and callback. The redirect URL set next ends with the bare idSchedule=
        // parameter, and DevExpress only passes JS properties whose names start with cp.
        BindGridView();

        ((Dictionary<string, object>)ASPxGridView1.JSProperties)["cpEditRedirectUrl"] = "ScheduleDetails.aspx?idSchedule=";
    }

    /// <summary>
    /// Load language resources
    /// </summary>
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Schedules, Resources.Localization.Resx.DailyPlans);
        SetActiveMenuItems("ParentSchedules", "DailyPlans");

        ConfigureGridResources(ASPxGridView1, domain.AppIdentifiers.idFunctionstimetrackPortalSchedulesUpdate, domain.AppIdentifiers.idFunctionstimetrackPortalSchedulesDelete);

        PageHeaderLabel.Text = Resources.Localization.Resx.DailyPlans;
        ButtonNew.Text = Resources.Localization.Resx.New;
    }

    private void BindGridView()
    {
        // ToList builds a new list from the cached ScheduleList, so items removed from that cache
        // after binding disappear only when this runs again.
        ASPxGridView1.DataSource = TimeTrackLogic.Logic.EmployeeDetails.ScheduleList.Where(x => x.IdSchedules != domain.AppIdentifiers.idSchedules).ToList();
        ASPxGridView1.DataBind();
    }

    /// <summary>
    /// Delete Schedule
    /// </summary>
    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // Cancelling stops the grid from running its own delete; the removal below is done by hand
        // and the grid is rebound explicitly.
        e.Cancel = true;

        // The key is parsed before the try, so a key that is not a GUID is not handled by the
        // catch below.
        Guid idSchedules = Guid.Parse(e.Keys["IdSchedules"].ToString());

        try
        {
            // The plan is deleted first and its breaks only once it is gone, so a plan that cannot be
            // deleted keeps them; a plan without breaks is deleted as well.
            if (TimeTrackLogic.Logic.CrudService.Delete<ScheduleDto>(idSchedules))
            {
                // Breaks are matched on their idSchedules column, so every break of this plan goes
                // in one call.
                TimeTrackLogic.Logic.CrudService.DeleteByColumn<BreakDto>(idSchedules, "idSchedules");

                //Sync Scheduled break static data
                TimeTrackLogic.Logic.AuxiliarTables.Schedules.RemoveAll(x => x.IdSchedules == idSchedules);

                //Refresh data
                TimeTrackLogic.Logic.EmployeeDetails.ScheduleList.RemoveAll(x => x.IdSchedules == idSchedules);

                // Both caches were trimmed just above, so the rebound grid drops the row without
                // reading plans from the database again.
                BindGridView();
            }
            else
            {
                ((Dictionary<string, object>)ASPxGridView1.JSProperties)["cpAlertIcon"] = "e";
                ((Dictionary<string, object>)ASPxGridView1.JSProperties)["cpAlertMessage"] = Resources.Localization.Resx.TheDailyPlanThatYouWantedToDeleteIsBeingUseAndThereforeCantBeDeleted;
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete schedule: " + idSchedules, ex);

            ((Dictionary<string, object>)ASPxGridView1.JSProperties)["cpAlertIcon"] = "e";
            ((Dictionary<string, object>)ASPxGridView1.JSProperties)["cpAlertMessage"] = Resources.Localization.Resx.ErrorDeleting;
        }

    }

    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        // No idSchedule is passed, so the details page opens with no plan to edit.
        Response.Redirect("~/Schedules/ScheduleDetails.aspx");
    }

    protected void ASPxGridView1_HtmlDataCellPrepared(object sender, ASPxGridViewTableDataCellEventArgs e)
    {
        if (e.VisibleIndex >= 0 && e.DataColumn.Name == "colorPreview")
        {

            try
            {
                if (!(sender is DevExpress.Web.ASPxGridView grid))
                    return;

                // GetRow returns the bound item, a ScheduleDto from the list set in BindGridView;
                // any other item leaves the cell as rendered.
                if (!(grid.GetRow(e.VisibleIndex) is ScheduleDto row))
                    return;


                if (row != null)
                {
                    // FromHtml throws on a colour string it cannot read, which sends the cell to
                    // the black-on-white fallback in the catch.
                    e.Cell.BackColor = System.Drawing.ColorTranslator.FromHtml(row.BackColorAsColor);
                    e.Cell.ForeColor = System.Drawing.ColorTranslator.FromHtml(row.TextColorAsColor);

                    //Text to display
                    string displayText = "";
                    // For example, Abbreviation "M" with Name "Morning" gives "M - Morning". "M"
                    // alone gives "M " with a trailing space, "Morning" alone gives "Morning", and
                    // neither leaves the cell empty.
                    if (!string.IsNullOrEmpty(row.Abbreviation) && !string.IsNullOrEmpty(row.Name))
                    {
                        displayText = row.Abbreviation + " - " + row.Name;
                    }
                    else if (!string.IsNullOrEmpty(row.Abbreviation))
                    {
                        displayText = row.Abbreviation + " ";
                    }
                    else if (!string.IsNullOrEmpty(row.Name))
                    {
                        displayText = (row.Name ?? "");
                    }

                    e.Cell.Text = displayText;
                }

            }
            catch (Exception ex)
            {
                track.infrastructure.logging.AppLog.Log.Error("Error in ASPxGridViewRules_HtmlDataCellPrepared: " + ex.Message, ex);
                e.Cell.BackColor = System.Drawing.Color.White;
                e.Cell.ForeColor = System.Drawing.Color.Black;
                e.Cell.Text = "Erro ao carregar preview";
            }
        }
    }



}

/*
 * Lists the reasons for absence in a DevExpress grid bound straight to the cached
 * EmployeeDetails.ReasonList, and rebinds on every request, the first load included. Deletes and
 * updates go through CrudService and then adjust the cached lists, so the grid matches the store
 * without a reload. Reasons flagged as system faults cannot be deleted. A cell-prepared handler
 * paints a preview column in each reason's colours, showing its abbreviation and name.
 */
using DevExpress.Web;
using System;
using System.Linq;
using System.Web.UI;
using track.application.Helpers;
using track.domain;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.export;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources;

public partial class ReasonList : BasePageExtended
{
    private void Page_Load(object sender, EventArgs e)
    {
        // Without the list function the method returns before the grid is labelled or bound.
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalConfigurationsReasonList))
            return;

        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {

            AddViewPageAudit("ReasonsForAbsence", "");
            if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsReasonListNew))
                ButtonNew.Visible = false;
        }
        // Binding runs on the first load and on every postback or callback, because no session
        // copy of the rows is kept.
        BindGridView();
        ASPxGridView1.JSProperties["cpEditRedirectUrl"] = ("ReasonDetails.aspx?idReasons=");
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Settings, Resources.Localization.Resx.ReasonsForAbsence);
        SetActiveMenuItems("ParentSettings", "ReasonList");

        PageHeaderLabel.Text = Resx.ReasonsForAbsence;
        ButtonNew.Text = Resx.New;
        ConfigureGridResources(ASPxGridView1, AppIdentifiers.idFunctionstimetrackPortalConfigurationsReasonListUpdate, AppIdentifiers.idFunctionstimetrackPortalConfigurationsReasonListDelete);
        
    }


    private void BindGridView()
    {
        ASPxGridView1.DataSource = TimeTrackLogic.Logic.EmployeeDetails.ReasonList;
        ASPxGridView1.DataBind();
    }
    //Metodo de update e delete na lista
    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // The grid's own delete is always cancelled, so removal happens only through CrudService
        // and the two cached lists.
        e.Cancel = true;
        var keyValue = e.Keys["IdReasons"].ToString();

        try
        {
            // Guid.Parse throws on a malformed key, and the catch turns that into an error alert
            // and a log entry.
            var id = Guid.Parse(keyValue);
            // A system-fault reason is refused before anything is deleted, which leaves the store
            // and both caches untouched.
            if (id.IsSystemFault())
            {
                ASPxGridView1.JSProperties["cpAlertIcon"] = "w";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resources.Localization.Resx.YouCannotRuleOutReasonsForSystemFailure;
                return;
            }

            // Both cached lists are pruned after Delete returns, so the grid and the auxiliary
            // table stop showing the reason before the rebind below.
            TimeTrackLogic.Logic.CrudService.Delete<ReasonDto>(id);
            TimeTrackLogic.Logic.EmployeeDetails.ReasonList.RemoveAll(x => x.IdReasons == id);
            TimeTrackLogic.Logic.AuxiliarTables.Reasons.RemoveAll(x => x.IdReasons == id);

            ASPxGridView1.JSProperties["cpAlertIcon"] = "s";
            ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.SuccessfullyDeleted;

            BindGridView();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete: " + ex.Message, ex);
            ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
            ASPxGridView1.JSProperties["cpAlertMessage"] = Resources.Localization.Resx.ErrorDeleting;
        }
    }

    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        var id = (Guid)e.Keys["IdReasons"];

        // The row is looked up in the cached list rather than read from the store, so its starting
        // values are the ones the grid shows.
        var itemDto = EmployeeDetails.ReasonList.FirstOrDefault(x => x.IdReasons == id);

        if (itemDto != null)
        {
            itemDto.Name = e.NewValues["Name"].ToString();
            // Optional text fields fall back to an empty string when the editor sends null, while
            // Name is required by RowValidating.
            itemDto.Abbreviation = e.NewValues["Abbreviation"]?.ToString() ?? string.Empty;
            itemDto.Code = e.NewValues["Code"]?.ToString() ?? string.Empty;
            itemDto.Description = e.NewValues["Description"]?.ToString() ?? string.Empty;
            itemDto.WorkDays = e.NewValues["WorkDays"].GetBool(true) == true ? 1 : 0;
            // WorkDays and CalendarDays always end as one 1 and one 0. If WorkDays is true,
            // CalendarDays is forced to 0, and if both come out false, WorkDays is set to 1. For
            // example, WorkDays false with CalendarDays true gives 0 and 1, and both false gives 1
            // and 0.
            itemDto.CalendarDays = itemDto.WorkDays == 1 ? 0 : e.NewValues["CalendarDays"].GetBool(true) == true ? 1 : 0;
            if ( itemDto.WorkDays == 0 &&  itemDto.CalendarDays == 0)
                itemDto.WorkDays = 1;

            TimeTrackLogic.Logic.CrudService.Update<ReasonDto>(itemDto);

            // The matching auxiliary entry is replaced at the same index by a DeepClone of the
            // updated item rather than by the item itself. When there is no match, nothing is
            // added.
            var auxiliarItem = AuxiliarTables.Reasons.FirstOrDefault(r => r.IdReasons == itemDto.IdReasons);

            if (auxiliarItem != null)
            {
                var auxiliarTableReasons = itemDto.DeepClone();
                AuxiliarTables.Reasons[AuxiliarTables.Reasons.IndexOf(auxiliarItem)] = auxiliarTableReasons;
            }
        }

        // The store is already updated, so the grid's update is cancelled and the editor is closed
        // before rebinding.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        ValidateRequiredFields((ASPxGridView)sender, e, new[] { "Name" });        
    }

    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/Configurations/ReasonDetails.aspx");
    }

    protected void ASPxGridViewRules_HtmlDataCellPrepared(object sender, ASPxGridViewTableDataCellEventArgs e)
    {
        // Only rows with a non-negative visible index are painted, and only in the colorPreview
        // column.
        if (e.VisibleIndex >= 0)
        {
            if (e.DataColumn.Name == "colorPreview") 
            {
                try
                {
                    // The row's key is looked up in the cached ReasonList, so the preview follows
                    // the row whatever order the grid shows.
                    var keyId = (Guid)e.KeyValue;
                    var item = TimeTrackLogic.Logic.EmployeeDetails.ReasonList.FirstOrDefault(x => x.IdReasons == keyId);
                    if (item != null)
                    {
                        // The colour strings are parsed as HTML colours. A value that FromHtml
                        // cannot parse throws and is handled by the catch below.
                        e.Cell.BackColor = System.Drawing.ColorTranslator.FromHtml(item.BackColorAsColor);
                        e.Cell.ForeColor = System.Drawing.ColorTranslator.FromHtml(item.TextColorAsColor);

                        // Texto para mostrar na célula
                        string cellText = "";

                        // Primeiro verificar se tem abreviação E nome, mostrar "abreviação - nome"
                        if (!string.IsNullOrEmpty(item.Abbreviation) && !string.IsNullOrEmpty(item.Name))
                        {
                            cellText = item.Abbreviation + " - " + item.Name;
                        }
                        // Se só tem abreviação, mostrar apenas a abreviação
                        else if (!string.IsNullOrEmpty(item.Abbreviation))
                        {
                            cellText = item.Abbreviation + " ";
                        }
                        // Se só tem nome, mostrar apenas o nome
                        else if (!string.IsNullOrEmpty(item.Name))
                        {
                            cellText = item.Name ?? "";
                        }

                        // With Abbreviation "AB" and Name "Sick" the cell reads "AB - Sick". With
                        // only "AB" it reads "AB" followed by a space, and with neither the cell
                        // is left empty.
                        e.Cell.Text = cellText;
                    }
                }
                catch (Exception ex)
                {
                    AppLog.Log.Error("Error in ASPxGridViewRules_HtmlDataCellPrepared: " + ex.Message, ex);
                    // On any failure the cell falls back to black text on white with a fixed
                    // message, so the row still renders.
                    e.Cell.BackColor = System.Drawing.Color.White;
                    e.Cell.ForeColor = System.Drawing.Color.Black;
                    e.Cell.Text = "Erro ao carregar preview";
                }
            }
        }
    }
}

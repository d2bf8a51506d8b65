/*
 * Creates a news item or edits an existing one, chosen by whether the idNews query parameter is
 * present. The first load checks the create or update permission for that mode, fills the type
 * list, defaults both dates to now and, in edit mode, overwrites the fields from the stored item.
 * Saving validates the fields, checks the permission again, copies the fields onto a new or
 * freshly loaded item and adds or updates it through CrudService. A successful save redirects to
 * the news list; a failure stays on the page with an error alert.
 */
using System;
using System.Web.UI;
using DevExpress.Web;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using track.domain;


public class NewDetails : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ButtonBack;
    protected ASPxButton ButtonSave;
    protected ASPxLabel ASPxLabel1;
    protected ASPxTextBox ASPxTextBoxName;
    protected ASPxLabel ASPxLabel3;
    protected ASPxDateEdit ASPxDateEditStart;
    protected ASPxLabel ASPxLabelType;
    protected ASPxComboBox ASPxComboBoxType;
    protected ASPxLabel ASPxLabel4;
    protected ASPxDateEdit ASPxDateEditStop;
    protected ASPxLabel ASPxLabelNewsBody;
    protected DevExpress.Web.ASPxHtmlEditor.ASPxHtmlEditor DemoHtmlEditor;

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Any exception in the load is logged and swallowed, so the page still renders with
            // whatever was set before it.
            if (!ValidateUserAccess()) return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("News", "");

                // Insert mode means only that the parameter is missing; a parameter that is
                // present but not a Guid selects edit mode and ends in the invalid-id alert
                // further down.
                bool IsInsert = Request.QueryString["idNews"] == null;

                if ((!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalNewsCreate) && IsInsert) || (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalNewsUpdate) && !IsInsert))
                {
                    ShowAlertBox(track.resources.Resources.Localization.Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
                    return;
                }

                ASPxComboBoxType.DataSource = AuxiliarTables.NewTypes;
                ASPxComboBoxType.DataBind();

                // Both dates default to now and are replaced by the stored values only when an
                // existing item is found.
                ASPxDateEditStart.Date = DateTime.Now;
                ASPxDateEditStop.Date = DateTime.Now;

                if (!IsInsert)
                {
                    if (Guid.TryParse(Request.QueryString["idNews"], out Guid idNews))
                    {
                        var result = TimeTrackLogic.Logic.CrudService.Get<NewDto>(idNews);
                        if (result == null)
                        {
                            ShowAlertBox(Resx.New + " " + Resx.NotFoundF, "Warning", "NewList.aspx");
                            return;
                        }

                        BindDetails(result);
                    }
                    else
                    {
                        ShowAlertBox(Resx.TheIdIsNotValid, "Warning", "NewList.aspx");
                    }
                }
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    private void BindDetails(NewDto newDto)
    {
        ASPxTextBoxName.Text = newDto.Name;
        DemoHtmlEditor.Html = newDto.Description;
        ASPxDateEditStart.Date = newDto.Start;
        ASPxDateEditStop.Date = newDto.Stop;
        ASPxComboBoxType.Value = newDto.IdNewsType;
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Messages, Resx.News);
        SetActiveMenuItems("ParentMessages", "News");

        PageHeaderLabel.Text = Resx.News;

        ASPxLabel1.Text = "*" + Resx.Name + ":";
        ASPxLabel3.Text = Resx.StartDate + ":";
        ASPxLabelType.Text = Resx.Type + ":";
        ASPxLabel4.Text = Resx.EndDate + ":";
        ButtonSave.Text = Resx.Save;
        ButtonBack.Text = Resx.Back;
        ASPxLabelNewsBody.Text = Resx.NewsBody + ":";
    }

    protected void ButtonAdd_Click(object sender, EventArgs e)
    {

        // The name must not be exactly empty; whitespace alone passes this check.
        if (ASPxTextBoxName.Text.CompareTo(string.Empty) == 0)
        {
            ShowAlertBox(Resx.PleaseFillOutTheFieldOfAssignmentName, "Warning");
            return;
        }

        if (ASPxComboBoxType.Value == null)
        {
            ShowAlertBox(Resx.PleaseFillOutTheFieldOfAssignmentType, "Warning");
            return;
        }

        // The permission for the current mode is checked again on save because the click arrives
        // as a postback and does not repeat the first-load check.
        var IsInsert = Request.QueryString["idNews"] == null;
        if ((!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalNewsCreate) && IsInsert) || (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalNewsUpdate) && !IsInsert))
        {
            ShowAlertBox(track.resources.Resources.Localization.Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
            return;
        }
        var idNews = Conversions.GetGuid(Request.QueryString["idNews"]);

        // In edit mode the item is reloaded from storage and not taken from the page, so only the
        // five fields set below change.
        var dto = (IsInsert) ? new NewDto() : TimeTrackLogic.Logic.CrudService.Get<NewDto>(idNews);

        dto.Name = ASPxTextBoxName.Text;
        dto.Description = DemoHtmlEditor.Html;
        // Start keeps only the date part, so it becomes midnight of the chosen day, while Stop is
        // computed by AppConstants.GetEndDay from the chosen date.
        dto.Start = ASPxDateEditStart.Date.Date;
        dto.Stop = AppConstants.GetEndDay(ASPxDateEditStop.Date);
        dto.IdNewsType = (Guid)Conversions.GetGuid(ASPxComboBoxType.Value);

        bool res = false;

        if (IsInsert)
        {
            res = TimeTrackLogic.Logic.CrudService.Add(dto);
        }
        else
        {
            res = TimeTrackLogic.Logic.CrudService.Update(dto);
        }

        // Success alerts carry NewList.aspx as their target, so the user returns to the list; on
        // failure no target is given and the form stays filled.
        if (res)
        {
            if (IsInsert)
            {
                ShowAlertBox(Resx.NewsAddedSuccessfully, "Success", "NewList.aspx");
            }
            else
            {
                ShowAlertBox(Resx.NewsChangedSuccessfully, "Success", "NewList.aspx");
            }
        }
        else
        {
            if (IsInsert)
            {
                ShowAlertBox(Resx.ErrorAddingNews, "Error");
            }
            else
            {
                ShowAlertBox(Resx.ErrorWhileChangingNews, "Error");
            }
        }

    }

    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("~/News/NewList.aspx");
    }
}

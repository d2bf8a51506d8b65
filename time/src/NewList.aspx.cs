/*
 * Shows all news items sorted by name in a grid, with inline name editing, deletion and links to
 * the details page. The list is loaded once per first visit and after each successful delete, and
 * kept in session. Every postback and callback rebinds the grid from that session list. Create,
 * update, delete and read permissions decide which actions are available.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using DevExpress.Web;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using track.domain;


public class NewList : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ButtonNew;
    protected ASPxGridView ASPxGridView1;
    protected GridViewCommandColumnCustomButton seeButton;
    protected GridViewCommandColumnCustomButton gridEditButton;
    protected GridViewCommandColumnCustomButton deleteButton;
    protected GenericExport btnExport;

    /// <summary>
    /// Session copy of the items shown in the grid; inline edits change its entries in place, and a
    /// successful delete reloads it.
    /// </summary>
    public List<NewDto> NewListDto
    {
        get => GetSessionValue<List<NewDto>>("NewListDto");
        set => SetSessionValue("NewListDto", value);
    }

    protected void Page_Load(object sender, EventArgs e)
    {

        try
        {
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalNewsRead)) return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("News", "");
                LoadInitData();

                if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalNewsCreate))
                    ButtonNew.Visible = false;
            }
            else
            {
                BindGridView();
            }

            // Set on every request, outside the first-load branch; the query string ends at
            // idNews= so the client side can append the row's id.
            ASPxGridView1.JSProperties["cpEditRedirectUrl"] = "NewDetails.aspx?idNews=";

        }
        catch (Exception ex)
        {
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    /// <summary>
    /// Cancelling first stops the grid's own delete, so the item is removed only through
    /// CrudService. The outcome reaches the client through cpAlertIcon ("s" or "w") and
    /// cpAlertMessage. A key that is not a Guid sets neither property.
    /// </summary>
    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        e.Cancel = true;
        Guid IdNews;
        if (Guid.TryParse(e.Keys["IdNews"].ToString(), out IdNews))
        {
            if (TimeTrackLogic.Logic.CrudService.Delete<NewDto>(IdNews))
            {
                ASPxGridView1.JSProperties["cpAlertIcon"] = "s";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.NewsSuccessfullyDeleted;
                // Reloading after a delete drops the removed item from the session list and sorts
                // the rest by name again.
                LoadInitData();
            }
            else
            { 
                ASPxGridView1.JSProperties["cpAlertIcon"] = "w";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.ErrorWhileDeletingNews;
            }
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Messages, Resx.News);
        SetActiveMenuItems("ParentMessages", "News");

        ConfigureGridResources(ASPxGridView1, AppIdentifiers.idFunctionstimetrackPortalNewsUpdate, AppIdentifiers.idFunctionstimetrackPortalNewsDelete);

        PageHeaderLabel.Text = Resx.News;
        ButtonNew.Text = Resx.New;
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = NewListDto;
        ASPxGridView1.DataBind();
    }

    private void LoadInitData()
    {
        NewListDto = CrudService.GetAll<NewDto>().OrderBy(x => x.Name).ToList();
        BindGridView();
    }

    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("~/News/NewDetails.aspx");
    }

    /// <summary>
    /// Only the Name value is taken from the editor and written to the session item before saving.
    /// Cancelling and closing the editor keeps the grid from running its own update, and the rebind
    /// shows the changed name straight from the session list without reloading. If the key is not
    /// in the session list, nothing is saved, but the editor is still closed.
    /// </summary>
    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        var IdNews = (Guid)e.Keys["IdNews"];
        var newDto = NewListDto.FirstOrDefault(x => x.IdNews == IdNews);
        if (newDto != null)
        {
            newDto.Name = e.NewValues["Name"].ToString();
            TimeTrackLogic.Logic.CrudService.Update(newDto);
        }

        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        // Name is the only required field; the given message is shown when it is left empty.
        ValidateRequiredFields((ASPxGridView)sender, e, new string[] { "Name" }, "Campo obrigatório");
    }
}

/*
 * Lists canteen menus in a grid and handles their deletion. The first request loads the menus,
 * writes each row's localized reservation weekday into its weekDay column and binds the grid.
 * Later postbacks and callbacks rebind the table held in dtCanteenMenu so the grid has data for
 * its operations. A delete goes through DeleteCanteenMenu and reports back to the client through
 * grid JS properties, while New and edit lead to the create/edit page.
 */
using System;
using System.Data;
using DevExpress.Web;
using DevExpress.Web.Data;
using track.application.Dtos.Helpers;
using track.application.Logic;
using track.domain;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

public partial class CanteenMenuList : BasePageExtended
{
    #region Default

    #region Page Load

    protected void Page_Load(object sender, EventArgs e)
        {
        try
        {
            if (!ValidateUserAccess(module: TimeTrackLogic?.fLicence?.ModuleCanteen))
            {
                return;
            }
            
            loadLanguageResources();

            // Data is fetched only on the first request; the branch below rebinds the held table
            // on every postback or callback.
            if (IsCallback == false && IsPostBack == false)
            {
                AddViewPageAudit("Menu");
                LoadInitData();
            }

            if (IsCallback || IsPostBack)
                {
                if (dtCanteenMenu != null)
                {
                        ASPxGridView1.DataSource = dtCanteenMenu;
                        ASPxGridView1.DataBind();
                }
                }

            // Sent to the client on every request; the value ends in "?id=" so a row id can be
            // appended to open that menu for editing.
            ASPxGridView1.JSProperties["cpEditRedirectUrl"] = "CanteenMenuCreateEdit.aspx?id=";
            }
        catch (Exception ex)
        {
            AppLog.Log.Error(ex.Message, ex);
        }
        }

    #endregion

    #region Load Resources

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Canteen, "Menu");
        SetActiveMenuItems("ParentCanteen", "CanteenMenu");
        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = "Menu";
        ButtonNew.Text = Resx.New;
        }

    /// <summary>
    /// Rebuilds dtCanteenMenu from the database and binds it; the delete handler calls it again
    /// after a successful delete.
    /// </summary>
    private void LoadInitData()
        {
        dtCanteenMenu = TimeTrackLogic.DbMethods.GetCanteenMenu("");
        if (dtCanteenMenu != null)
            {
            foreach (DataRow row in dtCanteenMenu.Rows)
                {
                int day = Convert.ToInt32(row["dayOfWeekUntilAllowReservation"]);
                // Numbering runs from 1 for Sunday to 7 for Saturday. Any other value leaves
                // weekDay as the query returned it; for example, 0 changes nothing.
                switch (day)
                {
                    case 1:
                        row["weekDay"] = Resx.Sunday;
                        break;
                        case 2:
                        row["weekDay"] = Resx.Monday;
                            break;
                        case 3:
                        row["weekDay"] = Resx.Tuesday;
                            break;
                        case 4:
                        row["weekDay"] = Resx.Wednesday;
                            break;
                        case 5:
                        row["weekDay"] = Resx.Thursday;
                            break;
                        case 6:
                        row["weekDay"] = Resx.Friday;
                            break;
                        case 7:
                        row["weekDay"] = Resx.Saturday;
                            break;
                        default:
                            break;
                    }
                }
        }
        
        // Binding happens even when the query returned null, which leaves the grid without rows.
        ASPxGridView1.DataSource = dtCanteenMenu;
        ASPxGridView1.DataBind();
    }

    #endregion

    #endregion

    #region Buttons

    #region New Button

    protected void ButtonNew_Click(object sender, EventArgs e)
        {
        this.Page.Response.Redirect("~/Canteen/CanteenMenuCreateEdit.aspx");
    }

    #endregion

    #endregion

    #region Grid Events

    #region Delete

    protected void ASPxGridView1_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        // Cancelling stops the grid's own delete, so removal happens only through
        // DeleteCanteenMenu below.
        e.Cancel = true;
        var idLocal = e.Keys["id"].ToString();
        try
        {
            // Zero or more is success: the client gets icon "s" and the list is reloaded so the
            // removed row disappears. Otherwise it gets icon "e" and the grid keeps its rows.
            if (TimeTrackLogic.DbMethods.DeleteCanteenMenu(idLocal) >= 0)
            {
                ASPxGridView1.JSProperties["cpAlertIcon"] = "s";
                ASPxGridView1.JSProperties["cpAlertMessage"] = "Menu eliminado com sucesso!";
                LoadInitData();
            }
            else
            {
                ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
                ASPxGridView1.JSProperties["cpAlertMessage"] = "Erro ao eliminar menu!";
            }
        }
        catch (Exception ex)
        {
            // Exceptions are only logged; no alert property is set in that case.
            AppLog.Log.Error("Error delete cost center: " + idLocal, ex);
        }
    }

    #endregion

    #endregion
}

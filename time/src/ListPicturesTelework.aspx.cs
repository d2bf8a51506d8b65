/*
 * Lists the pictures attached to one telework movement, which is chosen by the idMovementTelework
 * query value on first load. RefreshData queries the rows for that movement and the selected
 * search option. It writes each picture's bytes to a JPEG under the site's images/Telework folder,
 * in a client subfolder in cloud mode, unless the file already exists. It then fills each row's
 * url and portalURL columns and binds the grid. The table is kept in dtTeleworkPictures so
 * postbacks rebind it without a new query, and the consult button writes a four-language audit
 * entry before refreshing.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using track.domain;
using track.application.Logic;
using track.resources;
using track.resources.Resources.Localization;
using System.IO;
using track.infrastructure.logging;
using track.infrastructure.export.Helpers;
using Resources = track.resources.Resources;

public class Telework_ListPicturesTelework : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButtonBack;
    protected ASPxButton ASPxButtonConsult;
    protected ASPxLabel ASPxLabel1;
    protected ASPxRadioButtonList ASPxRadioButtonList1;
    protected ASPxGridView gridList;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (ValidateUserAccess(null, TimeTrackLogic?.fLicence?.ModuleTelework))
        {
            loadLanguageResources();

            // Only the first request reads the movement id from the query string; later requests
            // reuse dtTeleworkPictures instead.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Telework", "");

                try
                {
                    if (Request.QueryString["idMovementTelework"] != null)
                    {
                        idMovementTelework = Request.QueryString["idMovementTelework"].ToString();
                    }

                }
                catch (Exception eL)
                {
                    AppLog.Log.Error("Error getting idEmployee to add data to form: ", eL);
                }

                RefreshData();
            }
            else
            {
                // Rebinding on each postback gives the grid its rows again without a database
                // query. If no refresh has run yet, the grid binds whatever dtTeleworkPictures
                // holds.
                gridList.DataSource = dtTeleworkPictures;
                gridList.DataBind();
            }
        }
    }

    protected string textMoviments = "Movimentos";

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Telework, Resources.Localization.Resx.Telework);
        SetActiveMenuItems("ParentTelework", "Telework");
        ConfigureGridResources(gridList, null, null, null, null);

        PageHeaderLabel.Text = Resources.Localization.Resx.Telework;
        ASPxButtonConsult.Text = Resources.Localization.Resx.Consult;
        ASPxLabel1.Text = Resources.Localization.Resx.SearchFor + ":";
        textMoviments = Resources.Localization.Resx.Movements;
    }

    protected void ASPxRadioButtonList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        RefreshData();
    }
    protected void ButtonRefreshData_Click(object sender, EventArgs e)
    {
        // Each message is the ConsultContacts pattern in one language, filled with the Telework
        // label and the selected option's text. An option must be selected, because SelectedItem
        // is read without a null check.
        string cWebLogMsg = string.Format(Shared.Rm_GetString("ConsultContacts", "PT"), Shared.Rm_GetString("Telework", "PT"), ASPxRadioButtonList1.SelectedItem.Text);
        string cWebLogMsgEn = string.Format(Shared.Rm_GetString("ConsultContacts", "EN"), Shared.Rm_GetString("Telework", "EN"), ASPxRadioButtonList1.SelectedItem.Text);
        string cWebLogMsgFr = string.Format(Shared.Rm_GetString("ConsultContacts", "FR"), Shared.Rm_GetString("Telework", "FR"), ASPxRadioButtonList1.SelectedItem.Text);
        string cWebLogMsgEs = string.Format(Shared.Rm_GetString("ConsultContacts", "ES"), Shared.Rm_GetString("Telework", "ES"), ASPxRadioButtonList1.SelectedItem.Text);

        TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, cWebLogMsg, cWebLogMsgEn, cWebLogMsgFr, cWebLogMsgEs, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

        RefreshData();
    }

    private void RefreshData()
    {
        try
        {
            // Without a movement id nothing is queried or bound, so the grid keeps its current
            // content.
            if (idMovementTelework == null || idMovementTelework == "")
                return;

            // The option's position, not its value, is passed as the search mode, so the order of
            // the items in markup matters.
            dtTeleworkPictures = TimeTrackLogic.DbMethods.GetTeleworkPicturesByMovement(idMovementTelework, ASPxRadioButtonList1.SelectedIndex);

            string cPath = TimeTrackLogic.PicturesPath + @"Telework\";
            cPath = Server.MapPath("~/images/Telework/"); // where the pictures' URLs (../images/Telework/) point

            if (!Directory.Exists(cPath))
                Directory.CreateDirectory(cPath);

            // In cloud mode each client gets its own subfolder named by ClientId, and the URL
            // built below adds the same segment, so files of different clients stay apart.
            if (TimeTrackLogic.IsCloud())
            {
                cPath = cPath + TimeTrackLogic.Logic.ClientId + @"\";
                if (!Directory.Exists(cPath))
                    Directory.CreateDirectory(cPath);
            }

            if (dtTeleworkPictures != null && dtTeleworkPictures.Rows.Count > 0)
            {
                foreach (DataRow rw in dtTeleworkPictures.Rows)
                {
                    // For example, a row with number 12 and imageName front becomes its
                    // yyyyMMddHHmmss timestamp followed by _12_front.jpg. The file is written only
                    // when absent, so a row that maps to an existing name reuses that file.
                    string cFileName = Convert.ToDateTime(rw["date"]).ToString("yyyyMMddHHmmss") + "_" + rw["number"].ToString() + "_" + rw["imageName"].ToString() + ".jpg";
                    string cFullPath = cPath + cFileName;

                    if (!File.Exists(cFullPath))
                    {
                        Bitmap image = ImageHelper.Bytes2Bitmap((byte[])rw["imageBytes"]);
                        image.Save(cFullPath);
                    }

                    // A new GUID is 16 bytes, which Base64 turns into 24 characters ending in ==.
                    // Dropping = and + leaves at most 22 characters, and the value differs on
                    // every refresh, so each picture URL gets a new query string.
                    Guid g = Guid.NewGuid();
                    string GuidString = Convert.ToBase64String(g.ToByteArray());

                    GuidString = GuidString.Replace("=", "");
                    GuidString = GuidString.Replace("+", "");


                    string cURL = "../images/Telework/" + cFileName + "?r=" + GuidString;

                    if (TimeTrackLogic.IsCloud())
                        cURL = "../images/Telework/" + TimeTrackLogic.Logic.ClientId + "/" + cFileName + "?r=" + GuidString;

                    rw["url"] = cURL;
                    // Removing ../ turns the relative URL into images/Telework/... with the same r
                    // value, which is then appended to PortalUrl.
                    rw["portalURL"] = TimeTrackLogic.PortalUrl + cURL.Replace("../", "");
                }
            }

            gridList.DataSource = dtTeleworkPictures;
            gridList.DataBind();
        }
        catch (Exception eL)
        {
            // Any failure, such as a missing or unconvertible image column, is logged with an
            // empty message, and the grid is not bound for this refresh.
            AppLog.Log.Error("", eL);
        }
    }
    protected void ASPxCheckBox_AllEmployee_CheckedChanged(object sender, EventArgs e)
    {

    }
    protected void ASPxButtonBack_Click(object sender, EventArgs e)
    {
        try
        {
            // Whether the query id is present decides which page the back button returns to.
            if (Request.QueryString["idMovementTelework"] != null)
                Response.Redirect("~/Telework/DashTelework.aspx");
            else
                Response.Redirect("~/Telework/ListMovementsTelework.aspx");
        }
        catch (Exception eL)
        {
            AppLog.Log.Error("Error getting idEmployee to add data to form: ", eL);
        }
    }
    protected void ImageButtonEdit_Command(object sender, CommandEventArgs e)
    {
        // Opens the command argument in a new browser tab through a script that runs after the
        // response loads; a null argument becomes an empty string.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow", "window.open('" + e.CommandArgument?.ToString() + "','_blank');", true);
    }
}

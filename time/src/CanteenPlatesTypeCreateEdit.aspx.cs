/*
 * Creates or edits a canteen plate type, which is a name plus a parent type picked in a tree.
 * Page_Load checks the canteen licence module and reads the id from the query string. On the first
 * request it fills the form through BindDetails, which also resolves the parent's name for the
 * tree caption. ButtonAdd_Click validates the name and takes the focused tree node as the parent.
 * It then calls AddCanteenPlatesType or EditCanteenPlatesType according to whether id is "-1".
 */
using DevExpress.XtraReports.Parameters;

using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using track.application;
using track.application.Dtos.Helpers;
using track.domain;
using track.infrastructure;
using track.infrastructure.logging;

using DevExpress.Web.ASPxTreeList;
using track.infrastructure.export;
using track.domain.Entities;
using track.application.Logic;

public partial class CanteenPlatesTypeCreateEdit : BasePageExtended
{
    // Accessible design objects by VS
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;

    protected global::DevExpress.Web.ASPxImage PageHeaderImage;

    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;

    protected global::DevExpress.Web.ASPxButton ButtonBack;

    protected global::DevExpress.Web.ASPxButton ButtonSave;

    protected global::DevExpress.Web.ASPxLabel ASPxLabelName;

    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxName;

    protected global::DevExpress.Web.ASPxLabel ASPxLabelFather;

    protected global::SelectionTree SelectionTree;

    /// <summary>
    /// "-1" means a new type, and any other value is the key from the query string. It is read
    /// again on each request before click handlers run, so ButtonAdd_Click knows the mode on
    /// postback.
    /// </summary>
    public string id = "-1";

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // License validation with module check
            if (!ValidateUserAccess(null,
                TimeTrackLogic?.fLicence?.ModuleCanteen))
                return;

            loadLanguageResources();


            // Get id from URL
            try
            {
                if (Request.QueryString["id"] != null)
                    this.id = Request.QueryString["id"].ToString();
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error getting id to add data to form: ", ex);
                // A failing query string read drops the page into create mode.
                this.id = "-1";
            }

            // Binding only on the first request keeps values the user has typed from being
            // overwritten on postbacks.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Tipos de prato", "");

                if (id != "-1")
                    BindDetails(this.id);
            }
        }

        catch (Exception ex)
        {
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    /// <summary>
    /// Reads the type by id and does nothing if no row comes back. Otherwise it writes a read audit
    /// entry in four languages, then fills the name and the parent shown in the tree.
    /// </summary>
    private void BindDetails(string id)
    {
        dtCanteenPlatesTypeDetails = TimeTrackLogic.DbMethods.GetCanteenPlatesType(id);

        if ((dtCanteenPlatesTypeDetails != null) && (dtCanteenPlatesTypeDetails.Rows.Count > 0))
        {
            // Audit
            string valuesPT = string.Format(Shared.Rm_GetString("Department", "PT") + " {0}", dtCanteenPlatesTypeDetails.Rows[0]["name"]);
            string valuesEN = string.Format(Shared.Rm_GetString("Department", "EN") + " {0}", dtCanteenPlatesTypeDetails.Rows[0]["name"]);
            string valuesFR = string.Format(Shared.Rm_GetString("Department", "FR") + " {0}", dtCanteenPlatesTypeDetails.Rows[0]["name"]);
            string valuesES = string.Format(Shared.Rm_GetString("Department", "ES") + " {0}", dtCanteenPlatesTypeDetails.Rows[0]["name"]);
            TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeRead, valuesPT, valuesEN, valuesFR, valuesES,
                                                      TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            //Bind details
            string cfatherCaption = track.resources.Resources.Localization.Resx.AllM;//"Todos"
            this.ASPxTextBoxName.Text = dtCanteenPlatesTypeDetails.Rows[0]["name"].ToString();

            // The parent caption defaults to the localized "all" text, which is kept when the
            // parent is the root plate type.
            string idFather = dtCanteenPlatesTypeDetails.Rows[0]["idFather"].ToString();
            // For any other parent, a second lookup fetches its name; if that lookup returns no
            // row, the default caption stays.
            if (idFather != AppIdentifiers.idCanteenPlatesType.ToString())
            {
                DataTable temp = TimeTrackLogic.DbMethods.GetCanteenPlatesType(idFather);
                if ((temp != null) && (temp.Rows.Count > 0))
                    cfatherCaption = temp.Rows[0]["name"].ToString();
            }
            // Guid.Parse throws on a parent key that is not a GUID. Page_Load catches and logs it,
            // and the name box is already filled at that point.
            this.SelectionTree.SetFocusedNode(Guid.Parse(idFather), cfatherCaption);
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.Canteen, "Tipos de prato");

        SetActiveMenuItems("ParentCanteen", "PlatesTypes");

        this.PageHeaderLabel.Text = "Tipos de pratos";

        this.ButtonSave.Text = track.resources.Resources.Localization.Resx.Save;
        this.ButtonBack.Text = track.resources.Resources.Localization.Resx.Return;
    }
    protected void ButtonAdd_Click(object sender, EventArgs e)
    {
        // Only an exactly empty name is refused, with a warning; a name of spaces passes.
        if (this.ASPxTextBoxName.Text.CompareTo(string.Empty) == 0)
        {
            this.ShowAlertBox(track.resources.Resources.Localization.Resx.PleaseFillOutTheFieldOfAssignmentName, "Warning", "");
            return;
        }

        string guiOfParentNode;

        // With no node focused, the new or edited type hangs directly under the root plate type.
        guiOfParentNode = AppIdentifiers.idCanteenPlatesType.ToString();// Default Father - Canteen Plates Type

        // Change the default guiOfParentNode if the user select other

        TreeDto selectedTreeNode = SelectionTree.GetFocusedNode();
        if (selectedTreeNode != null)
            guiOfParentNode = selectedTreeNode.Id.ToString();


        if (this.id == "-1")
        {
            // Aqui é para adicionar
            if (TimeTrackLogic.DbMethods.AddCanteenPlatesType(guiOfParentNode, this.ASPxTextBoxName.Text) >= 0)
            {
                // A result of zero or more counts as success. The form stays in create mode with
                // the name cleared for the next entry.
                this.ShowAlertBox("Tipo de prato adicionado com sucesso!", "Success", "");
                this.ASPxTextBoxName.Text = "";

                // Cleared after a successful add so that a later read does not reuse the type list
                // held before the new type existed.
                TimeTrackLogic.Logic.EmployeeDetails.TreeCanteenPlatesTypeList = null;
            }
            else
                this.ShowAlertBox("Erro ao adicionar tipo de prato!", "Error", "");
        }
        else
        {
            // On edit, the id from the query string selects the row and both the parent and the
            // name are written. On success the list page is passed to the alert.
            if (TimeTrackLogic.DbMethods.EditCanteenPlatesType(id, guiOfParentNode, this.ASPxTextBoxName.Text) >= 0)
                this.ShowAlertBox("Tipo de prato editado com sucesso!", "Success", "CanteenPlatesTypeList.aspx");
            else
                this.ShowAlertBox("Erro ao editar tipo de prato", "Error", "");
        }
    }

    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        // Returns to the list without saving.
        this.Page.Response.Redirect("~/Canteen/CanteenPlatesTypeList.aspx");
    }
}

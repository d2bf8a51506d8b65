/*
 * Lets a user create a canteen plate or edit an existing one by giving it a name and choosing its
 * type from a tree. Page_Load checks the canteen licence module and the create or update right,
 * and reads the id from the query string into the id field. On the first request it loads an
 * existing plate into the form through BindDetails. ButtonAdd_Click repeats the right check and
 * validates the name, then calls AddCanteenPlates or EditCanteenPlates depending on whether id is
 * still "-1".
 */
using DevExpress.Web;

using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using track.application;
using track.application.Dtos.Helpers;
using track.domain;

using track.infrastructure;
using track.infrastructure.logging;

using track.resources;
using track.domain.Entities;
using track.application.Logic;

public partial class CanteenPlatesCreateEdit : BasePageExtended
{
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
    /// "-1" marks create mode, and any other value is the plate key from the query string.
    /// Page_Load reassigns it on every request before postback click handlers run, so
    /// ButtonAdd_Click sees the id the page was opened with.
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

            // Get id from URL for edit mode
            try
            {
                if (Request.QueryString["id"] != null)
                    this.id = Request.QueryString["id"].ToString();
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error getting id to add data to form: ", ex);
                // A failure while reading the query string falls back to create mode, so the page
                // still opens as an empty form.
                this.id = "-1";
            }

            loadLanguageResources();

            // Permission check
            if ((!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesNationalitiesCreate) && (this.id == "-1"))
                || (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesNationalitiesUpdate) && (this.id != "-1")))
            {
                // The right needed depends on the mode: create when id is "-1", update otherwise.
                // Without it the alert points the user to their home page and loading stops.
                this.ShowAlertBox(track.resources.Resources.Localization.Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
                return;
            }

            // Audit and binding run only on the first request, so rebinding cannot overwrite
            // values the user has typed when the page posts back.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Pratos", "");

                if (this.id != "-1")
                    BindDetails(this.id);
            }
        }
        catch (Exception ex)
        {
            // Any exception while loading is logged, including a type key that is not a GUID in
            // BindDetails, and the page renders with whatever was set so far.
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    /// <summary>
    /// Reads the plate by id and leaves the form empty when no row comes back. Otherwise it writes
    /// a read audit entry in four languages, each built as the localized label followed by the
    /// plate name.
    /// </summary>
    private void BindDetails(string id)
    {
        this.dtCanteenPlatesCreateEdit = TimeTrackLogic.DbMethods.GetCanteenPlates(id);

        if ((this.dtCanteenPlatesCreateEdit != null) && (this.dtCanteenPlatesCreateEdit.Rows.Count > 0))
        {
            // Audit
            string valuesPT = string.Format(Shared.Rm_GetString("Nationality", "PT") + " {0}", dtCanteenPlatesCreateEdit.Rows[0]["name"].ToString());
            string valuesEN = string.Format(Shared.Rm_GetString("Nationality", "EN") + " {0}", dtCanteenPlatesCreateEdit.Rows[0]["name"].ToString());
            string valuesFR = string.Format(Shared.Rm_GetString("Nationality", "FR") + " {0}", dtCanteenPlatesCreateEdit.Rows[0]["name"].ToString());
            string valuesES = string.Format(Shared.Rm_GetString("Nationality", "ES") + " {0}", dtCanteenPlatesCreateEdit.Rows[0]["name"].ToString());
            TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeRead, valuesPT, valuesEN, valuesFR, valuesES,
                                                      TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            // Bind details
            this.ASPxTextBoxName.Text = dtCanteenPlatesCreateEdit.Rows[0]["name"].ToString();
            // Guid.Parse throws a FormatException if idCanteenPlatesType is not a GUID, and
            // Page_Load catches and logs it. The name box has already been filled by then.
            this.SelectionTree.SetFocusedNode(Guid.Parse(dtCanteenPlatesCreateEdit.Rows[0]["idCanteenPlatesType"].ToString()));
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.Canteen, "Pratos");

        SetActiveMenuItems("ParentCanteen", "Plates");

        this.PageHeaderLabel.Text = "Pratos";
        // The asterisk marks the name as required, matching the empty check in ButtonAdd_Click.
        this.ASPxLabelName.Text = "*" + track.resources.Resources.Localization.Resx.Name + ":";
        
        
        this.ButtonSave.Text = track.resources.Resources.Localization.Resx.Save;
        this.ButtonBack.Text = track.resources.Resources.Localization.Resx.Return;
    }

    protected void ButtonAdd_Click(object sender, EventArgs e)
    {
        if ((!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesNationalitiesCreate) && (this.id == "-1"))
            || (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesNationalitiesUpdate) && (this.id != "-1")))
        {
            this.ShowAlertBox(track.resources.Resources.Localization.Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
            return;
        }

        // Only an exactly empty string is rejected, so a name made of spaces still reaches the
        // database call.
        if (this.ASPxTextBoxName.Text.CompareTo(string.Empty) == 0)
        {
            this.ShowAlertBox(track.resources.Resources.Localization.Resx.PleaseFillOutTheFieldOfAssignmentName, "Error", "");
            return;
        }

        string selectedType;
        // When no node is focused in the tree, the plate is filed under the root plate type.
        selectedType = AppIdentifiers.idCanteenPlatesType.ToString();//default variable - Plates

        TreeDto selectedTreeNode = SelectionTree.GetFocusedNode();
        if (selectedTreeNode != null)
            selectedType = selectedTreeNode.Id.ToString();

        if (this.id == "-1")
        {
            // Aqui é para adicionar
            if (TimeTrackLogic.DbMethods.AddCanteenPlates(selectedType, this.ASPxTextBoxName.Text) >= 0)
            {
                // A result of zero or more counts as success. After an add the form stays in
                // create mode and the name box is cleared, so another plate can be entered at
                // once.
                this.ShowAlertBox("Prato adicionado com sucesso!", "Success", "");
                this.ASPxTextBoxName.Text = "";
            }
            else
                this.ShowAlertBox("Erro ao adicionar prato!", "Error", "");
        }
        else
        {
            // A successful edit passes the list page as the alert's third argument, whereas an add
            // passes an empty one and stays on the form.
            if (TimeTrackLogic.DbMethods.EditCanteenPlates(id , selectedType, this.ASPxTextBoxName.Text) >= 0)
                this.ShowAlertBox("Prato editado com sucesso!", "Success", "CanteenPlatesList.aspx");
            else
                this.ShowAlertBox("Erro ao editar prato!", "Error", "");
        }
    }

    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        // Leaves without saving, so nothing typed in the form is kept.
        this.Page.Response.Redirect("~/Canteen/CanteenPlatesList.aspx");
    }
}

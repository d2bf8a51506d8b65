/*
 * Edits a single sector record, or creates one, on a page gated by the task-management licence
 * module. Page_Load reads the sector id from the query string, labels the controls, and on the
 * first request either fills the form through BindDetails or prefills defaults for a new record.
 * ButtonSave_Click validates the name and sends all fields in one call that both adds and updates,
 * choosing by idSectors.
 */
using DevExpress.Web;
using System;
using System.Data;
using track.domain;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

namespace time.track_portal.TaskManagement
{
    /// <summary>
    /// A sector's details, opened by the sector list (new, or ?idSectors= to edit): number, name,
    /// active, last sector and Eticadata code, saved with the data layer's AddOrUpdateSectors
    /// ("-1" adds one). A new sector is offered the number after the list's last one.
    /// </summary>
    public class SectorsDetails : BasePageExtended
    {
        protected System.Web.UI.UpdatePanel UpdatePanel1;
        protected ASPxImage PageHeaderImage;
        protected ASPxLabel PageHeaderLabel;
        protected ASPxButton ButtonBack;
        protected ASPxButton ButtonSave;
        protected ASPxLabel ASPxLabelNumber;
        protected ASPxSpinEdit ASPxSpinEditNumber;
        protected ASPxLabel ASPxLabelName;
        protected ASPxTextBox ASPxTextBoxName;
        protected ASPxLabel ASPxLabelCode;
        protected ASPxTextBox ASPxTextBoxCode;
        protected ASPxCheckBox ASPxCheckBoxActive;
        protected ASPxCheckBox ASPxCheckBoxLastSector;

        /// <summary>
        /// Holds "-1", the marker for a new sector, unless the query string supplies a non-empty
        /// id; every later branch compares against this marker.
        /// </summary>
        private string idSectors = "-1";

        protected void Page_Load(object sender, EventArgs e)
        {
            // When access is refused the page stops here, before the id is read or any label is
            // set.
            if (!ValidateUserAccess(null, TimeTrackLogic?.fLicence?.ModuleTaskManagement))
                return;

            if (!string.IsNullOrEmpty(Request.QueryString["idSectors"]))
                idSectors = Request.QueryString["idSectors"];

            loadLanguageResources();

            // Fields are filled only on the first plain request, so postbacks keep what the user
            // typed rather than reloading stored values.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Sectors", "");

                if (idSectors != "-1")
                {
                    BindDetails();
                }
                else
                {
                    // A new sector gets lastNumber plus one, for example 7 when lastNumber is 6,
                    // and starts out active.
                    ASPxSpinEditNumber.Value = lastNumber + 1;
                    ASPxCheckBoxActive.Checked = true;
                }
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.TaskManagement, Resx.Sector);
            SetActiveMenuItems("ParentTaskManagement", "Sectors");

            PageHeaderLabel.Text = Resx.Sector;
            ASPxLabelNumber.Text = Resx.Number + ":";
            ASPxLabelName.Text = Resx.Name + ":";
            ASPxLabelCode.Text = Resx.Code + ":";
            ASPxCheckBoxActive.Text = Resx.Active;
        }

        private void BindDetails()
        {
            DataTable dt = TimeTrackLogic.DbMethods.GetSectors(idSectors, -1);
            if (dt == null || dt.Rows.Count == 0)
                return;

            DataRow row = dt.Rows[0];
            ASPxSpinEditNumber.Value = Convert.ToInt32(row["number"]);
            ASPxTextBoxName.Text = row["name"].ToString();
            ASPxTextBoxCode.Text = row["codeEticadata"].ToString();
            // The flags are compared with the text "True", so a DBNull value reads as unchecked.
            ASPxCheckBoxActive.Checked = row["active"].ToString() == "True";
            ASPxCheckBoxLastSector.Checked = row["lastSector"].ToString() == "True";
        }

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(ASPxTextBoxName.Text))
            {
                ShowAlertBox(Resx.PleaseFillOutTheFieldOfAssignmentName, "Warning", "");
                return;
            }

            try
            {
                // Number is a decimal, and Convert.ToInt32 rounds it to the nearest integer, with
                // halves going to the even neighbour (2.5 becomes 2).
                string result = TimeTrackLogic.DbMethods.AddOrUpdateSectors(idSectors, Convert.ToInt32(ASPxSpinEditNumber.Number), ASPxTextBoxName.Text.Trim(),
                    ASPxCheckBoxActive.Checked, ASPxCheckBoxLastSector.Checked, ASPxTextBoxCode.Text.Trim());

                // Only on an add is a result beginning with "-" treated as failure; an update's
                // result is not inspected.
                if (idSectors == "-1" && result.StartsWith("-"))
                {
                    ShowAlertBox(Resx.ErrorAddingData, "Error", "");
                    return;
                }

                // Success passes the list page as the third argument, while the warning and error
                // alerts pass an empty one.
                ShowAlertBox(idSectors == "-1" ? Resx.SuccessfullyAdded : Resx.DataUpdatedSuccessfully, "Success", "Sectors.aspx");
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error saving sector " + idSectors, ex);
                ShowAlertBox(Resx.ErrorAddingData, "Error", "");
            }
        }

        protected void ButtonBack_Click(object sender, EventArgs e)
        {
            // Leaves without saving any edits.
            Response.Redirect("~/TaskManagement/Sectors.aspx");
        }
    }
}

/*
 * Sets one marital status on the employees chosen for bulk data assignment. Page_Load checks
 * access, localizes the label, button and radio items, and logs a view audit only on the first
 * plain request. On save, an empty radio selection raises an error alert; otherwise each selected
 * id found in the auxiliary employee table gets the selected index as its marital status and is
 * updated, then a success alert is shown.
 */
namespace time.track_portal.EmployeesDataAssignment
{
    using System;
    using System.Linq;

    public partial class PanelMaritalStatus : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Access is checked first, so a denied user triggers no localization or audit.
            if (!ValidateUserAccess()) { return; }

            // Runs on every request, postbacks included, before the first-request check.
            loadLanguageResources();

            // Only the first non-postback, non-callback request is audited, so clicking save does
            // not log another view.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("DataAtribs", "MaritalStatus");
            }
        }

        private void loadLanguageResources()
        {
            this.ASPxLabelMaritalStatus.Text = global::track.resources.Resources.Localization.Resx.MaritalStatus + ":";
            this.ButtonSave.Text = global::track.resources.Resources.Localization.Resx.Confirm;

            // Item texts are keyed by value "0" to "5"; other values keep their markup text.
            for (int i = 0; i < this.ASPxRadioButtonListMaritalStatus.Items.Count; i++)
            {
                if (this.ASPxRadioButtonListMaritalStatus.Items[i].Value.ToString().Equals("0")) { this.ASPxRadioButtonListMaritalStatus.Items[i].Text = global::track.resources.Resources.Localization.Resx.Single; }
                else if (this.ASPxRadioButtonListMaritalStatus.Items[i].Value.ToString().Equals("1")) { this.ASPxRadioButtonListMaritalStatus.Items[i].Text = global::track.resources.Resources.Localization.Resx.Married; }
                else if (this.ASPxRadioButtonListMaritalStatus.Items[i].Value.ToString().Equals("2")) { this.ASPxRadioButtonListMaritalStatus.Items[i].Text = global::track.resources.Resources.Localization.Resx.Divorced; }
                else if (this.ASPxRadioButtonListMaritalStatus.Items[i].Value.ToString().Equals("3")) { this.ASPxRadioButtonListMaritalStatus.Items[i].Text = global::track.resources.Resources.Localization.Resx.Widowed; }
                else if (this.ASPxRadioButtonListMaritalStatus.Items[i].Value.ToString().Equals("4")) { this.ASPxRadioButtonListMaritalStatus.Items[i].Text = global::track.resources.Resources.Localization.Resx.UnmarriedPartners; }
                else if (this.ASPxRadioButtonListMaritalStatus.Items[i].Value.ToString().Equals("5")) { this.ASPxRadioButtonListMaritalStatus.Items[i].Text = global::track.resources.Resources.Localization.Resx.Separate; }
            }
        }

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when no radio item is chosen; that case alerts and writes
            // nothing.
            if (this.ASPxRadioButtonListMaritalStatus.SelectedIndex < 0)
            {
                this.ShowAlertBox(global::track.resources.Resources.Localization.Resx.RequiredFields + ": " + global::track.resources.Resources.Localization.Resx.MaritalStatus, "Error");
                return;
            }

            // With no employees selected, nothing is written but the success alert still appears.
            foreach (var idEmployee in EmployeesDataAssignmentIdsSelected)
            {
                // Employees not found in the auxiliary table are skipped with no message.
                var employee = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployee);
                if (employee != null)
                {
                    // The stored status is the selected position, not the item's Value, so the
                    // list order must match the values "0" to "5".
                    employee.MaritalStatus = this.ASPxRadioButtonListMaritalStatus.SelectedIndex;

                    // One Update call per found employee, so three matching ids give three
                    // separate updates.
                    CrudService.Update(employee);
                }
            }

            // Also shown when none of the selected ids matched an auxiliary record, so it does not
            // prove that anything was written.
            this.ShowAlertBox(global::track.resources.Resources.Localization.Resx.MaritalStatusSuccess, "Success");
        }
    }
}

/*
 * Sets the gender of every employee selected for data assignment. On each request the radio items
 * are captioned according to their values. ButtonSave_Click requires a choice, then saves the
 * selected index as the Gender of each employee found and updates it through CrudService.
 */
using DevExpress.Web;
using System;
using System.Linq;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources;

namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelGender : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess())
                return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit(Resources.Localization.Groups.DataAtribs, Resources.Localization.Pages.Gender);
            }
        }

        private void loadLanguageResources()
        {
            ASPxLabelGender.Text = Resx.Gender + ":";
            ButtonSave.Text = Resx.Confirm;

            // Items are matched by value, not by position, and an item whose value is neither 0
            // nor 1 keeps the text from the markup.
            for (int i = 0; i < ASPxRadioButtonListGender.Items.Count; i++)
            {
                if (ASPxRadioButtonListGender.Items[i].Value.ToString().Equals("0"))
                {
                    ASPxRadioButtonListGender.Items[i].Text = Resx.Male;
                }
                else if (ASPxRadioButtonListGender.Items[i].Value.ToString().Equals("1"))
                {
                    ASPxRadioButtonListGender.Items[i].Text = Resx.Female;
                }
            }
        }

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            // An index below zero means that no option is selected.
            if (ASPxRadioButtonListGender.SelectedIndex < 0)
            {
                ShowAlertBox(Resx.RequiredFields + ": " + Resx.Gender, AppConstants.Error, "");
                return;
            }

            foreach (Guid idEmployee in EmployeesDataAssignmentIdsSelected)
            {
                // Ids missing from AuxiliarTables.Employees are skipped without a message, and the
                // success message is shown in either case.
                EmployeeDto auxEmployee = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployee);

                if (auxEmployee != null)
                {
                    // The selected index is stored, not the item value, so item order must stay 0
                    // = Male, 1 = Female.
                    auxEmployee.Gender = ASPxRadioButtonListGender.SelectedIndex;
                    
                    CrudService.Update(auxEmployee);
                }
            }

            ShowAlertBox(Resx.GenderSuccess, AppConstants.Success, "");
        }
    }
}

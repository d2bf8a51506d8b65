/*
 * Overwrites the vacation summary of each selected employee for one chosen year. Page_Load fills
 * the year list with 2010 to 2050 and selects the current year on first load. ButtonSave_Click
 * reads the year, code and notes once, then fetches each employee's existing VacationResumeDto
 * through Core.GetVacationResumeDto. It overwrites the day counts, code and notes on that record,
 * marks it ManualyClassified and updates it.
 */
using track.application.Dtos.Helpers;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.resources.Resources.Localization;
using track.domain.Helpers;
using track.domain.Entities;

namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelVacations : BasePageExtended
    {
        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess()) return;
            loadLanguageResources();
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("DataAtribs", "Vacations");

                ASPxComboBoxYear.DataSource = YearDto.GetData(2010, 2050);
                ASPxComboBoxYear.DataBind();
                // Selecting the current year here gives the save handler a selected item to read.
                ASPxComboBoxYear.Value = DateTime.Now.Year;
            }
        }

        #endregion Events

        #region Aux methods

        private void loadLanguageResources()
        {
            ButtonSave.Text = Resx.Confirm;
            ASPxLabelYear.Text = Resx.Year + ":";
            ASPxLabelOlder.Text = Resx.NoOfDaysNotUsedInThePreviousYear + ":";
            ASPxLabelNumberDaysActual.Text = Resx.NoDaysToUseInTheCurrentYear + ":";
            ASPxLabelCode.Text = Resx.Code + ":";
            ASPxLabelNotes.Text = Resx.Notes + ":";
        }

        #endregion Aux methods

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            // Relies on the year list having a selected item.
            int year = Convert.ToInt32(ASPxComboBoxYear.SelectedItem.Value);
            string code = ASPxTextBoxCode.Text;
            string notes = ASPxTextBoxNotes.Text;
            foreach (Guid i in EmployeesDataAssignmentIdsSelected)
            {
                global::track.domain.Entities.VacationResumeDto tmp = Core.GetVacationResumeDto(i, year);
                // Employees with no summary for that year are skipped, so no new summary record is
                // created.
                if (tmp != null)
                {
                    // The same two spin values are applied to every selected employee, and each
                    // replaces the stored value.
                    tmp.Total = Conversions.GetFloat(ASPxSpinEditNumberDaysActual.Value);
                    tmp.Older = Conversions.GetFloat(ASPxSpinEditOlder.Value);
                    tmp.Code = code;
                    tmp.Notes = notes;
                    tmp.ManualyClassified = true;
                    CrudService.Update(tmp);
                }
            }
            this.ShowAlertBox(Resx.VacationsSuccess, "Success");
        }
    }
}

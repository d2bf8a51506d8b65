/*
 * Records one training course for each employee selected for data assignment. Page_Load checks
 * access and sets the localized captions on every request. On the first request only, it logs a
 * view audit and sets the training date to today. The save handler requires a name, turns the
 * hours box into minutes and adds a training record for each selected employee, then shows a
 * success alert.
 */
using track.domain.Helpers;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.resources.Resources.Localization;

namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelTraining : BasePageExtended
    {
        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            // Returns before captions or defaults are set when access fails, so nothing on the
            // page is prepared for that user.
            if (!ValidateUserAccess()) return;
            loadLanguageResources();
            // Sets the default date only on the first request, so a date the user picked survives
            // postbacks.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("DataAtribs", "Training");
                // The current time of day comes with this value, but the save handler keeps only
                // the date part.
                ASPxDateEditTrainingDate.Date = DateTime.Now;
            }
        }

        #endregion Events

        #region Aux methods

        /// <summary>
        /// Runs on every request after the access check, not just the first, so captions are set
        /// again on each postback.
        /// </summary>
        private void loadLanguageResources()
        {
            ASPxLabelName.Text = Resx.Name + ":";
            ASPxLabelDescripton.Text = Resx.Description + ":";
            ASPxLabelDate.Text = Resx.Date + ":";
            ASPxCheckBoxEfficiency.Text = Resx.Efficiency;
            ASPxCheckBoxPresence.Text = Resx.Present;
            ButtonSave.Text = Resx.Confirm;
            ASPxLabelNumberOfHours.Text = Resx.NHours + ":";
            ASPxLabelArea.Text = Resx.Area + ":";
            ASPxLabelSchedule.Text = Resx.Schedule + ":";
            ASPxLabelCertified.Text = Resx.Certificado + ":";
            ASPxLabelEntity.Text = Resx.EntityName + ":";
            ASPxLabelInitiative.Text = Resx.Iniciative + ":";
            ASPxLabelEntityName.Text = Resx.TrainEntity + ":";
            ASPxLabelTheme.Text = Resx.Theme + ":";
            ASPxLabelValueTraining.Text = Resx.Value+ ":";
        }

        #endregion Aux methods

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            // Only an empty name is rejected; a name of spaces passes.
            if (ASPxTextBoxName.Text == "")
            {
                // Returns before the loop, so no employee gets a record without a name.
                this.ShowAlertBox(Resx.Add_name, "Error");
                return;
            }
           
            // Reads hours as "H:MM" and stores total minutes: "2:30" gives 2 * 60 + 30 = 150. "3"
            // gives 180, and an empty box gives whatever GetInt returns for an empty string.
            string []tmpNumberOfHours = ASPxTextBoxNumberOfHours.Text.Split(':');
            int nHours = (tmpNumberOfHours.Length > 0 ? Conversions.GetInt(tmpNumberOfHours[0]) : 0) * 60 + (tmpNumberOfHours.Length > 1 ? Conversions.GetInt(tmpNumberOfHours[1]) : 0);
            // Saves one identical training record for each selected employee.
            foreach (Guid i in EmployeesDataAssignmentIdsSelected)
                CrudService.Add(new global::track.domain.Entities.TrainingDto()
                {
                    // The time of day is dropped from the training date, so every record stores
                    // midnight of the chosen day.
                    IdEmployee = i,
                    Name = ASPxTextBoxName.Text,
                    Area = ASPxTextBoxArea.Text,
                    Description = ASPxTextBoxDescripton.Text,
                    Certified = ASPxTextBoxCertified.Text,
                    DateTraining =ASPxDateEditTrainingDate.Date.Date,
                    Efficiency = ASPxCheckBoxEfficiency.Checked,
                    Entity = ASPxTextBoxEntity.Text,
                    EntityName = ASPxTextBoxEntityName.Text,
                    Initiative = ASPxTextBoxInitiative.Text,
                    NumberOfHours = nHours,
                    Presence = ASPxCheckBoxPresence.Checked,
                    Schedule = ASPxTextBoxSchedule.Text,
                    Theme = ASPxTextBoxTheme.Text,
                    ValueTraining = ASPxTextBoxValueTraining.Text
                });

            // Shown after the loop even when no employees are selected and nothing was added.
            this.ShowAlertBox(Resx.TrainingSuccess, "Success");
        }
    }
}

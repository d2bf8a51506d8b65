/*
 * Assigns one competence with an end date to every employee selected for data assignment. On first
 * load the skill combo is filled from TimeTrackLogic.Logic.AuxiliarTables.Skills and the end date
 * defaults to today. ButtonSave_Click requires a skill and then adds one EmployeeSkillDto per
 * selected id through CrudService.
 */
using DevExpress.Web;
using System;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources;

namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelCompetences : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess())
                return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit(Resources.Localization.Groups.DataAtribs, Resources.Localization.Pages.Competencies);

                // Cleared before binding so that only the items from the skills table are listed.
                ASPxComboBoxSkill.Items.Clear();
                ASPxComboBoxSkill.DataSource = TimeTrackLogic.Logic.AuxiliarTables.Skills;
                ASPxComboBoxSkill.DataBind();

                ASPxDateEditEndDate.Date = DateTime.Now;
            }
        }

        private void loadLanguageResources()
        {
            ASPxLabelSkill.Text = Resx.Competence + ":";
            ASPxLabelEndDate.Text = Resx.Validity + ":";
            ButtonSave.Text = Resx.Confirm;
        }

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            if (ASPxComboBoxSkill.SelectedItem == null)
            {
                ShowAlertBox(Resx.SelectCompetence, AppConstants.Error, "");
                return;
            }

            // Converted once, outside the loop, because every employee gets the same skill.
            Guid idSkill = Conversions.GetGuid(ASPxComboBoxSkill.Value);                

            foreach (Guid idEmployee in EmployeesDataAssignmentIdsSelected)
            {
                // DateEnd is passed through AppConstants.GetEndDay instead of storing the picker
                // value as it is.
                CrudService.Add(new EmployeeSkillDto
                {
                    IdEmployee = idEmployee,						
                    DateEnd = AppConstants.GetEndDay(ASPxDateEditEndDate.Date),
                    IdSkill = idSkill
                });
            }

            ShowAlertBox(Resx.CompetenceSuccess, AppConstants.Success, "");
        }
    }
}

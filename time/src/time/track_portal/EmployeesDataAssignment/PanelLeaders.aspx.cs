/*
 * Assigns one chosen leader to the employees in the current data-assignment selection, with a
 * level and a set of approval types. Page_Load checks access and relabels the controls in the
 * current language. On first load only, it also records an audit entry and fills the leader combo
 * with enabled employees. ButtonSave_Click reads the combo, the spin edit and the list box inside
 * the drop-down, then adds a leader link for each selected employee that lacks one.
 */
namespace time.track_portal.EmployeesDataAssignment
{
    using System;
    using System.Linq;
    using global::track.domain.Entities;
    using global::track.domain.Helpers;

    public partial class PanelLeaders : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The access check runs first, so a rejected user gets no localized labels, no audit
            // entry and no data binding.
            if (!ValidateUserAccess()) { return; }

            loadLanguageResources();

            // The audit entry and combo binding happen once per page visit, not on each postback
            // or callback.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("DataAtribs", "Leaders");

                ASPxComboBoxEditLeader.DataSource = EmployeeDetails.EmployeeEnabledList;
                this.ASPxComboBoxEditLeader.DataBind();
            }
        }

        private void loadLanguageResources()
        {
            this.ButtonSave.Text = global::track.resources.Resources.Localization.Resx.Confirm;

            this.ASPxLabelLeader.Text = global::track.resources.Resources.Localization.Resx.Leadership + ":";
            this.ASPxLabelLevel.Text = global::track.resources.Resources.Localization.Resx.LeaderLevel + ":";
            this.ASPxLabelTipoAprov.Text = global::track.resources.Resources.Localization.Resx.TypeOfApproval + ":";

            // The list box sits inside the drop-down's template, so it may be null here; only item
            // text is localized and values stay the same.
            var listBox = this.GetListBox();
            if (listBox != null)
            {
                foreach (DevExpress.Web.ListEditItem li in listBox.Items)
                {
                    // Values 0, 1 and 2 map to absences, vacations and movements, and any other
                    // value keeps its text.
                    if (li.Value.ToString().Equals("0")) { li.Text = global::track.resources.Resources.Localization.Resx.Absences; }
                    else if (li.Value.ToString().Equals("1")) { li.Text = global::track.resources.Resources.Localization.Resx.Vacations; }
                    else if (li.Value.ToString().Equals("2")) { li.Text = global::track.resources.Resources.Localization.Resx.Movements; }
                }
            }

            // Shows all three types as the drop-down text, each followed by ';', including a
            // trailing one.
            this.ASPxDropDownEditTypeOfLevel.Text = global::track.resources.Resources.Localization.Resx.Absences + ";" + global::track.resources.Resources.Localization.Resx.Vacations + ";" + global::track.resources.Resources.Localization.Resx.Movements + ";";
        }

        private DevExpress.Web.ASPxListBox GetListBox()
        {
            // FindControl searches within the drop-down, and the cast yields null when no such
            // control is found.
            return (DevExpress.Web.ASPxListBox)this.ASPxDropDownEditTypeOfLevel.FindControl("ASPxListBoxTypeOfLevel");
        }

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            if (this.ASPxComboBoxEditLeader.SelectedItem == null) 
            {
                this.ShowAlertBox(string.Format(global::track.resources.Resources.Localization.Resx.RequiredFields + ": " + global::track.resources.Resources.Localization.Resx.Leadership), "Error");
                return; 
            }

            var idEmployeeSuperior = Conversions.GetGuid(this.ASPxComboBoxEditLeader.Value);

            // A value that converts to an empty Guid ends the click without any alert.
            if(idEmployeeSuperior == Guid.Empty){ return; }

            // Links for all selected employees are fetched in one call before the loop and then
            // filtered per employee in memory.
            var existingLeaders = TimeTrackLogic.Logic.EmployeeRepository.GetEmployeeSuperiorListDto(EmployeesDataAssignmentIdsSelected);

            foreach (var idEmployee in EmployeesDataAssignmentIdsSelected)
            {
                // A link is added only when this employee has no row with the same superior, so
                // repeated saves don't duplicate pairs; existing links keep their old level and
                // types.
                if (existingLeaders.Where(x => x.IdEmployees == idEmployee).ToList().FirstOrDefault(x => x.IdEmployeesSuperior == idEmployeeSuperior) == null)
                {
                    CrudService.Add(new EmployeeSuperiorDto
                    {
                        IdEmployees = idEmployee,
                        IdEmployeesSuperior = idEmployeeSuperior,
                        Level = Conversions.GetInt(this.ASPxSpinEditLeaders.Value),
                        TypeOfLevel = BasePageExtended.GetListBoxSelectedValues(this.GetListBox(), ";")
                    });
                }
            }

            // The success alert appears even when every pair already existed and nothing was
            // added.
            this.ShowAlertBox(global::track.resources.Resources.Localization.Resx.LeaderSuccess, "Success"); return;
        }
    }
}

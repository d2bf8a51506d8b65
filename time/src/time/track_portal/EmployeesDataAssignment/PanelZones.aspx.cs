/*
 * Lets the user give the selected employees either every zone or a chosen set of zones. Page_Load
 * binds the zone list inside the dropdown editor on first load only. ButtonSave_Click sets each
 * found employee's AllowAllZones flag and, when the all-zones box is clear, adds zone links the
 * employee lacks. It loads all existing links in one query before the loop.
 * ASPxCheckBoxAllZones_CheckedChanged turns the dropdown off while the all-zones box is checked.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.domain.Helpers;
using track.resources.Resources.Localization;

namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelZones : BasePageExtended
    {
        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess()) return;
            loadLanguageResources();
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("DataAtribs", "Zones");

                // The list box sits in the dropdown's template, so it is looked up by ID and may
                // be null.
                ASPxListBox listBox = GetListBox();
                if (listBox != null)
                {
                    listBox.DataSource = AuxiliarTables.Zones;
                    listBox.DataBind();
                }
            }
        }

        #endregion Events

        #region Aux methods

        private void loadLanguageResources()
        {
            ASPxLabelZones.Text = Resx.Zones + ":";
            ASPxCheckBoxAllZones.Text = Resx.AllowMovementsInAllZones;

            ButtonSave.Text = Resx.Confirm;
        }

        private ASPxListBox GetListBox()
        {
            // Returns null when the template holds no control named "listBoxZones"; every caller
            // checks for that.
            ASPxListBox listBoxZone = (ASPxListBox)ASPxDropDownEditZones.FindControl("listBoxZones");
            return listBoxZone;
        }
        #endregion Aux methods

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            ASPxListBox listBoxZone = GetListBox();
            // The empty-selection check runs only when the list box was found; if it is null,
            // saving still updates the AllowAllZones flags.
            if (!ASPxCheckBoxAllZones.Checked && (listBoxZone != null && listBoxZone.SelectedItems.Count == 0))
            {
                this.ShowAlertBox(Resx.SelectZone, "Error");
                return;
            }
            // One query fetches the existing zone links of all selected employees, and the loop
            // below filters them per employee.
            List<global::track.domain.Entities.EmployeeZoneDto> empZoneDto = TimeTrackLogic.Logic.ZoneRepository.GetEmployeeZoneListDto(EmployeesDataAssignmentIdsSelected);
            foreach (Guid idEmployee in EmployeesDataAssignmentIdsSelected)
            {
                // Selected IDs with no match in AuxiliarTables.Employees are skipped without a
                // message.
                global::track.domain.Entities.EmployeeDto employee = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployee);
                if (employee != null)
                {
                    employee.AllowAllZones = ASPxCheckBoxAllZones.Checked? 1:0;
                    CrudService.Update(employee);
                    // Links are only added here, never removed: checking all zones leaves old
                    // links in place, and zones left unselected stay linked.
                    if (listBoxZone != null && !ASPxCheckBoxAllZones.Checked)
                    {
                        List<global::track.domain.Entities.EmployeeZoneDto> empZoneDtoOfEmployee = empZoneDto.Where(x => x.IdEmployees == idEmployee).ToList();
                        foreach (ListEditItem item in listBoxZone.SelectedItems)
                        {
                            Guid idZones = Conversions.GetGuid(item.Value);
                            // Skips zones the employee already has: with zone A already linked and
                            // A and B selected, only B is added.
                            if (empZoneDtoOfEmployee.FirstOrDefault(x => x.IdZones == idZones) == null)
                            {
                                CrudService.Add(new global::track.domain.Entities.EmployeeZoneDto() { IdEmployees = idEmployee, IdZones = idZones });
                            }
                        }
                    }
                }
            }
            // The success message depends on whether the all-zones box was checked.
            if (!ASPxCheckBoxAllZones.Checked)
                this.ShowAlertBox(Resx.ZonesSuccess, "Success");
            else
                this.ShowAlertBox(Resx.ZonesSuccess2, "Success");
        }

        protected void ASPxCheckBoxAllZones_CheckedChanged(object sender, EventArgs e)
        {
            // Turning the dropdown off keeps zones from being picked while all zones are allowed.
            if (ASPxCheckBoxAllZones.Checked)
            {
                ASPxDropDownEditZones.Enabled = false;
            }
            else
            {
                ASPxDropDownEditZones.Enabled = true;
            }
        }
    }
}

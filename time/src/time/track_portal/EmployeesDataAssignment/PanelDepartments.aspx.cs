/*
 * Moves every employee selected for data assignment into the department focused in SelectionTree.
 * ButtonSave_Click requires a focused node, looks up each id in AuxiliarTables.Employees, sets
 * IdDepartment to the node's Id, saves the employee with CrudService.Update, and then refreshes
 * the employee and department data.
 */
using DevExpress.Web;
using System;
using System.Linq;
using track.application.Dtos.Helpers;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources;

namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelDepartments : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess())
                return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit(Resources.Localization.Groups.DataAtribs, Resources.Localization.Pages.Department);
            }
        }

        private void loadLanguageResources()
        {
            ASPxLabelDepartment.Text = Resx.Department + ":";
            ButtonSave.Text = Resx.Confirm;
        }

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            // This variable holds the whole focused tree node, and its Id becomes the employee's
            // department id.
            TreeDto idDepartment = this.SelectionTree.GetFocusedNode();
            
            if (idDepartment == null)
            {
                ShowAlertBox(Resx.PleaseSelectDepartment, AppConstants.Error, "");

                return;
            }

            foreach (Guid idEmployee in EmployeesDataAssignmentIdsSelected)
            {
                EmployeeDto auxEmployee = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployee);
                // Ids not found in AuxiliarTables.Employees are skipped without any message.
                if (auxEmployee != null)
                {
                    auxEmployee.IdDepartment = idDepartment.Id;
                    
                    CrudService.Update(auxEmployee);
                }
            }

            ShowAlertBox(Resx.EmployeesDepartamentSuccess, AppConstants.Success, "");
            
            // Called once, after every update in the loop has been issued.
            RefreshEmployeesDepartmentsData(true, false);
        }
    }
}

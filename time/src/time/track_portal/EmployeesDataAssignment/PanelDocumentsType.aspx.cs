/*
 * Controls which document types the selected employees may view. On first load the drop-down's
 * list box is filled with document types, filtered according to the permission of the logged-in
 * employee. ButtonSave_Click writes the all-types flag to each selected employee. When that flag
 * is off, it also adds a link for each chosen type the employee does not yet have, checked against
 * links loaded once before the loop. The checkbox handler disables the drop-down while all types
 * are allowed.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using track.application.Dtos.Helpers;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources;

namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelDocumentsType : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess())
                return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit(Resources.Localization.Groups.DataAtribs, Resources.Localization.Pages.TypeOfDocuments);
                ASPxListBox auxAspxListBox = (ASPxListBox)ASPxDropDownEditDocumentsType.FindControl("listBoxDocumentsType");

                if (auxAspxListBox != null)
                {
                    // The filter depends on the logged-in employee (EmployeeDetails.Employee), not
                    // on the employees being edited. When that employee lacks
                    // AllowAllDocumentsType, the filter is that employee's own list of
                    // document-type ids.
                    string allowAllDocumentsType = EmployeeDetails.Employee.AllowAllDocumentsType ? "" :  
                                                   DbMethods.GetListOfIdsEmployeesDocumentsType(EmployeeDetails.Employee.IdEmployees.ToString());

                    DataTable auxDocumentsType = DbMethods.GetAllDocumentsType(allowAllDocumentsType);
                    auxAspxListBox.DataSource = auxDocumentsType;
                    // These names must match the column names of the DataTable returned by
                    // GetAllDocumentsType.
                    auxAspxListBox.ValueField = "id";
                    auxAspxListBox.TextField = "name";
                    auxAspxListBox.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            ASPxLabelDocumentsType.Text = Resx.TypeOfDocuments + ":";
            ASPxCheckBoxallowAllDocumentsType.Text = "Permitir visualizar todos os tipo de documentos";
            ButtonSave.Text = Resx.Confirm;
        }

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            ASPxListBox auxAspxListBox = (ASPxListBox)ASPxDropDownEditDocumentsType.FindControl("listBoxDocumentsType");

            // A selection is required only when not all types are allowed and the list box was
            // found; if the list box is missing, the save goes on and writes only the flag.
            if (!ASPxCheckBoxallowAllDocumentsType.Checked && auxAspxListBox != null && auxAspxListBox.SelectedItems.Count == 0)
            {
                ShowAlertBox(Resx.SelectZone, AppConstants.Error, "");
                return;
            }

            // Loaded once for all selected ids, so each employee's existing links can be checked
            // without a query per type.
            List<EmployeeDocumentTypeDto> auxOriginalList = TimeTrackLogic.Logic.EmployeeRepository.GetEmployeeDocumentTypeListDto(EmployeesDataAssignmentIdsSelected);

            foreach (Guid idEmployee in EmployeesDataAssignmentIdsSelected)
            {
                EmployeeDto auxEmployee = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployee);

                if (auxEmployee != null)
                {
                    // The flag is written to every employee that is found, whether the checkbox is
                    // checked or not.
                    auxEmployee.AllowAllDocumentsType = ASPxCheckBoxallowAllDocumentsType.Checked;

                    CrudService.Update(auxEmployee);

                    // Links are only ever added, never removed: for an employee already linked to
                    // type A, choosing A and B adds only B, and types left unchosen stay linked.
                    if (auxAspxListBox != null && !ASPxCheckBoxallowAllDocumentsType.Checked)
                    {
                        var auxList = auxOriginalList.Where(x => x.IdEmployees == idEmployee).ToList();
                        foreach (ListEditItem listItem in auxAspxListBox.SelectedItems)
                        {
                            Guid idDocumentsType = Conversions.GetGuid(listItem.Value);

                            if (auxList.FirstOrDefault(x => x.IdDocumentsType == idDocumentsType) == null)
                            {
                                CrudService.Add(new EmployeeDocumentTypeDto { IdEmployees = idEmployee, IdDocumentsType = idDocumentsType });
                            }
                        }
                    }
                }
            }

            ShowAlertBox(Resx.Success, AppConstants.Success, "");
        }

        /// <summary>
        /// This only enables or disables the editor; ButtonSave_Click decides what to save from the
        /// checkbox state itself.
        /// </summary>
        protected void ASPxCheckBoxAllDocumentsType_CheckedChanged(object sender, EventArgs e)
        {
            if (ASPxCheckBoxallowAllDocumentsType.Checked)
            {
                ASPxDropDownEditDocumentsType.Enabled = false;
            }
            else
            {                
                ASPxDropDownEditDocumentsType.Enabled = true;
            }
        }

    }
}

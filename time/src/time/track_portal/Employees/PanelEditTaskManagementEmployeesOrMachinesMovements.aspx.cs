/*
 * Shows and edits the entry and exit dates of one movement identified by
 * idTaskManagementEmployeesOrMachinesMovements. refreshData fills the number and name labels from
 * the machine columns when the row has no employee, otherwise from the employee columns. It shows
 * each date block only when that date is stored. Save and the two delete buttons load the DTO
 * through CrudService, change it, update it and call refreshData, so the visibility of the blocks
 * always follows the stored record.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using DevExpress.Web;
using track.domain.Entities;
using time.track_portal;
using Resources = track.resources.Resources.Localization.Resx;
using track.infrastructure;

namespace time.track_portal.Employees
{
    public partial class PanelEditTaskManagementEmployeesOrMachinesMovements : BasePageExtended
    {
        /// <summary>
        /// The field is protected so the page's markup can reach it; loadLanguageResources
        /// overwrites the default on every request.
        /// </summary>
        protected string textMoviments = "Movimentos";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess()) return;
            //
            loadLanguageResources();
            // Loading only on the first request keeps the user's edited dates from being
            // overwritten before Save reads them.
            if (!IsCallback && !IsPostBack)
                refreshData();
        }
        //
        private void refreshData()
        {
            // Only the first returned row is used.
            System.Data.DataTable dt = TimeTrackLogic.DbMethods.GetTaskManagementEmployeesOrMachinesMovementsDetails(idTaskManagementEmployeesOrMachinesMovements);
            if (dt != null && dt.Rows.Count > 0)
            {
                // A DBNull idEmployees turns into an empty string, so a row without an employee is
                // shown with the machine's code and name.
                if (string.IsNullOrEmpty(dt.Rows[0]["idEmployees"].ToString()))
                {
                    ASPxLabelNumber.Text = dt.Rows[0]["machineCode"].ToString();
                    ASPxLabelName.Text = dt.Rows[0]["machineName"].ToString();
                }
                else
                {
                    ASPxLabelNumber.Text = dt.Rows[0]["employeeNumber"].ToString();
                    ASPxLabelName.Text = dt.Rows[0]["employeeName"].ToString();
                }
                // A missing start date hides its block, and Save then leaves StartDate unchanged.
                if (string.IsNullOrEmpty(dt.Rows[0]["startDate"].ToString()))
                {
                    divMov1.Visible = false;
                }
                else
                {
                    divMov1.Visible = true;
                    ASPxDateEditEntry.Date = Convert.ToDateTime(dt.Rows[0]["startDate"]);
                }
                if (string.IsNullOrEmpty(dt.Rows[0]["endDate"].ToString()))
                {
                    divMov2.Visible = false;
                }
                else
                {
                    divMov2.Visible = true;
                    ASPxDateEditExit.Date = Convert.ToDateTime(dt.Rows[0]["endDate"]);
                }
            }
        }
        //
        private void loadLanguageResources()
        {
            textMoviments = Resources.Movements;
            ASPxLabelNumberText.Text = Resources.Number + ":";
            ASPxLabelNameText.Text = Resources.Name + ":";
            ASPxButtonNew.Text = Resources.New;
            ASPxButtonConsult.Text = Resources.Consult;
            ButtonSave.Text = Resources.Save;
        }
        //
        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            // Gravar os movimentos
            TaskManagementEmployeeOrMachineMovementDto entry = CrudService.Get<TaskManagementEmployeeOrMachineMovementDto>(Guid.Parse(idTaskManagementEmployeesOrMachinesMovements));
            if (entry != null)
            {
                // Each date is written from its editor only when its block is shown.
                if (divMov1.Visible)
                    entry.StartDate = ASPxDateEditEntry.Date;
                if (divMov2.Visible)
                    entry.EndDate = ASPxDateEditExit.Date;
                CrudService.Update(entry);
            }
            //
            ShowAlertBox(Resources.MovesSavedSuccessfully, "Success");
            // The reload brings the labels and the visibility of the blocks back in line with the
            // stored record.
            refreshData();
        }
        //
        protected void ASPxButtonNew_Click(object sender, EventArgs e)
        {
            // The key registers the startup script once per response, and the script calls
            // showPanelNew in the browser when the page loads.
            ScriptManager.RegisterStartupScript(this, this.GetType(), "showPanelNew", "showPanelNew();", true);
        }
        //
        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
            refreshData();
        }
        //
        protected void ASPxButtonDelete1_Click(object sender, EventArgs e)
        {
            // The entry block's delete button clears StartDate.
            deleteMoviment("startDate");
        }
        protected void ASPxButtonDelete2_Click(object sender, EventArgs e)
        {
            // The exit block's delete button clears EndDate.
            deleteMoviment("endDate");
        }
        /// <summary>
        /// Only "startDate" and "endDate" clear a date; any other value still updates the entry
        /// unchanged. For example, "endDate" nulls EndDate, and after the refresh divMov2 is
        /// hidden, so a later Save cannot write an exit date.
        /// </summary>
        private void deleteMoviment(string move)
        {
            TaskManagementEmployeeOrMachineMovementDto entry = CrudService.Get<TaskManagementEmployeeOrMachineMovementDto>(Guid.Parse(idTaskManagementEmployeesOrMachinesMovements));
            if (entry != null)
            {
                if (move == "startDate")
                {
                    entry.StartDate = null;
                }
                else if (move == "endDate")
                {
                    entry.EndDate = null;
                }
                CrudService.Update(entry);
            }
            ShowAlertBox(Resources.MovesDeletedSuccessfully, "Success");
            // The refresh hides the block whose date was just cleared.
            refreshData();
        }
    }
}

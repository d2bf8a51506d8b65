/*
 * Sets the next proof-of-life date for every employee selected for bulk data assignment. On first
 * load the date editor defaults to now. ButtonSave_Click loads all proof-of-life records once,
 * then for each selected id either updates the matching record's next date or adds a new record
 * dated now.
 */
using DevExpress.Web;
using System;
using System.Linq;
using track.domain.Entities;
using track.domain.Helpers;
using Resx = track.resources.Resources.Localization.Resx;

namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelProofOfLife : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess()) return;

            loadLanguageResources();

            if (IsCallback || IsPostBack)
                return;

            AddViewPageAudit("DataAtribs", "ProofOfLife");

            ASPxDateEditDateNextProofOfLife.Date = DateTime.Now;
        }

        private void loadLanguageResources()
        {
            ButtonSave.Text = Resx.Confirm;
        }

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            // All records are read once before the loop and matched in memory, rather than one
            // query per employee.
            var proofOfLifes = CrudService.GetAll<EmployeeProofOfLifeDto>().ToList();
            foreach (Guid idEmployee in EmployeesDataAssignmentIdsSelected)
            {
                var proofOfLife = proofOfLifes.FirstOrDefault(x => x.IdEmployees == idEmployee);
                // A new record gets the current time for both the proof date and the real proof
                // date. For example, saving with a next date of 1 June creates now / 1 June / now.
                // An existing record only has its next date changed.
                if (proofOfLife == null)
                {
                    CrudService.Add(new EmployeeProofOfLifeDto()
                    {
                        IdEmployees = idEmployee,
                        DateProofOfLife = DateTime.Now,
                        DateNextProofOfLife = ASPxDateEditDateNextProofOfLife.Date,
                        DateRealProofOfLife = DateTime.Now
                    });
                }
                else
                {
                    proofOfLife.DateNextProofOfLife = ASPxDateEditDateNextProofOfLife.Date;
                    CrudService.Update(proofOfLife);
                }
            }

            ShowAlertBox(Resx.SuccessfullySaved, "Success", "");
        }
    }
}

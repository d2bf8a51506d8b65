/*
 * Code-behind for a page that lets a user pick employees and a date range, loads their movement
 * rows through the Drarilin logic object, shows them in a grid and writes them to a downloadable
 * text file. The loaded rows live in session state, so they survive between the consult click, the
 * later postbacks and the create-file click. Consult fills that list and binds it. Each postback
 * rebinds the grid from the list in Page_Load, before any click handler runs. Create-file then
 * reads the rows back from the grid's data source. Both the consult and the export write a
 * four-language system audit entry.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Windows.Forms;
using track.application;
using track.domain;
using track.application.ViewModels;
using track.application.Models;
using track.application.Logic.ImportExport;
using track.application.Logic;
using track.resources.Resources;
using track.application.Helpers;
using track.application.Dtos.Aggregates;
using Localization = track.resources.Resources.Localization;

namespace time.track_portal.ImportExport
{
    public partial class Drarilin : BasePageExtended
    {
        /// <summary>
        /// Rebuilt on each request in Page_Load and left null when TimeTrackLogic or its Logic is
        /// missing, so the handlers that call GetMovements or GenerateFileDrarilin depend on
        /// Page_Load having set it.
        /// </summary>
        private global::track.application.Logic.ImportExport.Drarilin _drarilinLogic;

        /// <summary>
        /// Lista principal com os dados do relatório
        /// </summary>
        public List<DrarilinMovementViewModel> DrarilinList
        {
            // Stored under the session key "DrarilinList", so the rows from the last consult stay
            // available to later requests in the same session until a new first load or consult
            // replaces them.
            get { return GetSessionValue<List<DrarilinMovementViewModel>>("DrarilinList"); }
            set { SetSessionValue("DrarilinList", value); }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (TimeTrackLogic != null && TimeTrackLogic.Logic != null)
            {
                _drarilinLogic = new global::track.application.Logic.ImportExport.Drarilin(TimeTrackLogic.Logic);
            }

            // The page is only usable on a cloud install or with the exportation licence module;
            // otherwise processing stops here, after the logic object has already been created.
            if (ValidateUserAccess(null, TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleExportation == true) is false) return;


            loadLanguageResources();

            // On the first, non-callback request the date editors take the user's saved filter
            // dates and the session list is reset to empty.
            if (!IsCallback && !IsPostBack)
            {

                AddViewPageAudit("Drarilin", "");


                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
                LoadInitialData();
            }
            else
            {
                // On every postback or callback the grid is rebound from the session list.
                // ButtonCreate_Click depends on this, because it reads the rows back through
                // ASPxGridView1.DataSource.
                if (DrarilinList != null)
                {
                    ASPxGridView1.DataSource = DrarilinList;
                    ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Localization.Resx.ImportExport, Localization.Resx.Drarilin);
            SetActiveMenuItems("ParentImportExport", "Drarilin");
            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = Localization.Resx.Drarilin;
            ASPxLabel1.Text = Localization.Resx.EndDate + ":";
            ASPxLabel5.Text = Localization.Resx.StartDate + ":";
            ASPxLabel2.Text = Localization.Resx.Employees + ":";
            ButtonImport.Text = Localization.Resx.Consult;
            ButtonCreate.Text = Localization.Resx.CreateFile;
            ASPxCheckBoxSubsAlim.Text = Localization.Resx.ConvertCards;
        }

        private void LoadInitialData()
        {
            BuildFinalTable();
        }

        private void BuildFinalTable()
        {
            // Replaces any list left in session by an earlier visit, so a fresh page load starts
            // with an empty grid.
            DrarilinList = new List<DrarilinMovementViewModel>();
            return;
        }


        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Only a strictly earlier end date is rejected; equal start and end dates give a
            // one-day range.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            // The chosen dates are saved to the user's details, so the next first load of this
            // page, or of another page reading the same filters, starts with them.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            // Each consult starts from an empty list, so rows from earlier consults are not mixed
            // in with the new ones.
            if (DrarilinList == null)
                DrarilinList = new List<DrarilinMovementViewModel>();
            else
                DrarilinList.Clear();


            loadData();

            // The audit text depends on the convert-cards checkbox. The "ConsultFilter" template
            // is filled with the selected-nodes text twice plus the convert-cards label, while
            // "ConsultMoviments" takes the text once and has no label.
            if (ASPxCheckBoxSubsAlim.Checked)
            {
                string auditTypeAction = string.Format(Shared.Rm_GetString("ConsultFilter", "PT"), Shared.Rm_GetString("Drarilin", "PT"), SelectionTree.DdNodes.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text, Shared.Rm_GetString("ConvertCards", "PT"));
                string auditTypeActionEN = string.Format(Shared.Rm_GetString("ConsultFilter", "EN"), Shared.Rm_GetString("Drarilin", "EN"), SelectionTree.DdNodes.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text, Shared.Rm_GetString("ConvertCards", "EN"));
                string auditTypeActionFR = string.Format(Shared.Rm_GetString("ConsultFilter", "FR"), Shared.Rm_GetString("Drarilin", "FR"), SelectionTree.DdNodes.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text, Shared.Rm_GetString("ConvertCards", "FR"));
                string auditTypeActionES = string.Format(Shared.Rm_GetString("ConsultFilter", "ES"), Shared.Rm_GetString("Drarilin", "ES"), SelectionTree.DdNodes.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text, Shared.Rm_GetString("ConvertCards", "ES"));

                TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, auditTypeAction, auditTypeActionEN, auditTypeActionFR, auditTypeActionES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
            }
            else
            {
                string auditTypeAction = string.Format(Shared.Rm_GetString("ConsultMoviments", "PT"), Shared.Rm_GetString("Drarilin", "PT"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
                string auditTypeActionEN = string.Format(Shared.Rm_GetString("ConsultMoviments", "EN"), Shared.Rm_GetString("Drarilin", "EN"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
                string auditTypeActionFR = string.Format(Shared.Rm_GetString("ConsultMoviments", "FR"), Shared.Rm_GetString("Drarilin", "FR"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
                string auditTypeActionES = string.Format(Shared.Rm_GetString("ConsultMoviments", "ES"), Shared.Rm_GetString("Drarilin", "ES"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);

                TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, auditTypeAction, auditTypeActionEN, auditTypeActionFR, auditTypeActionES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
            }
         
            // The grid is bound to the session list object itself, which is what BuildConfFile
            // later casts back from DataSource.
            ASPxGridView1.DataSource = DrarilinList;
            ASPxGridView1.DataBind();
        }

        private void loadData()
        {
            // Rows are gathered one employee at a time, in the order the selection tree returns
            // them.
            List<EmployeeReportDto> list = SelectionTree.GetSelectedNodesReport();

            foreach (var item in list)
                LoadEmployeeData(item.IdEmployees.ToString());
        }

        /// <summary>
        /// The range covers whole days: the start date is set to 00:00:00 and the end date to
        /// 23:59:59 of its day, so a one-day range D to D covers D 00:00:00 through D 23:59:59.
        /// </summary>
        private void LoadEmployeeData(string idEmployee)
        {
            //Data início
            var dateStart = new DateTime(ASPxDateEdit1.Date.Year, ASPxDateEdit1.Date.Month, ASPxDateEdit1.Date.Day, 0, 0, 0);
            //Data Fim
            var dateEnd = new DateTime(ASPxDateEdit2.Date.Year, ASPxDateEdit2.Date.Month, ASPxDateEdit2.Date.Day, 23, 59, 59);

            // Each call filters on a single employee id. Guid.Parse throws if the id text is not a
            // valid GUID. The checkbox state is passed as the flag that switches the conversion
            // on.
            var items = _drarilinLogic.GetMovements(new MovementAggregateFilter()
            {
                EmployeeIds = new List<Guid>() { Guid.Parse(idEmployee) },
                StartDate = dateStart,
                EndDate = dateEnd
            }, ASPxCheckBoxSubsAlim.Checked);

            foreach (var item in items)
            {
                DrarilinList.Add(item);
            }

        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // Export is refused when nothing is in session, for example before any consult, or
            // when the last consult returned no rows.
            if (DrarilinList == null || DrarilinList.Count == 0)
            {
                ShowAlertBox(Localization.Resx.TheTableHasNoData, "Error");
                return;
            }

            BuildConfFile();
        }

        private void BuildConfFile()
        {
            try
            {
                /// Guardar Log
                string auditTypeAction = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "PT"), "Drarilin");
                string auditTypeActionEN = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "EN"), "Drarilin");
                string auditTypeActionFR = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "FR"), "Drarilin");
                string auditTypeActionES = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "ES"), "Drarilin");

                // The export audit is written before the file is generated, so it is recorded even
                // if generation then fails and the catch below runs.
                TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, auditTypeAction, auditTypeActionEN, auditTypeActionFR, auditTypeActionES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                // The name carries only year and month, and the month is not zero-padded (March
                // gives "_3"), so every export in the same month targets the same path.
                string fullPath = Path.Combine(TimeTrackLogic.DownloadsPath, "Integration_Drarilin_" + DateTime.Now.Year + "_" + DateTime.Now.Month + ".txt");
                FileHelper.EnsureDirectoryExists(fullPath);
                // The cast expects DataSource to hold the List that Page_Load rebound on this
                // postback; any other data source type throws here and lands in the catch.
                _drarilinLogic.GenerateFileDrarilin(fullPath, (List<DrarilinMovementViewModel>)ASPxGridView1.DataSource);

                var fileInfo = new FileInfo(fullPath);
                // The download window opens only when the file is on disk. It is opened from the
                // downloads URL plus the bare file name.
                if (fileInfo.Exists)
                {
                    string tempName = TimeTrackLogic.DownloadsUrl + fileInfo.Name;
                    ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", $@"window.open('{tempName}','_blank');", true);
                }

                // The success alert is shown whenever no exception was raised, independent of the
                // existence check above.
                ShowAlertBox(Localization.Resx.FileCreatedSuccess, "Success");
            }  catch
            {
                // Any exception from auditing, the path, generation or the script registration is
                // swallowed, and only a generic error alert is shown.
                ShowAlertBox(Localization.Resx.ErrorCreatingFile, "Error");
            }
        }
    }
}

/*
 * Builds a PRIREREL export for the employees picked in the selection tree over a chosen date
 * range, shows a preview grid and writes the result as a JSON file for download. The Consult
 * button validates the inputs and calls GetData. GetData builds the export result once and stores
 * it in the session with a grid projection of it. The create button later serializes that stored
 * result, so the two buttons share state only through the session and a query must come first.
 * Every postback rebinds the grid from the stored rows.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using track.application.Helpers;
using static track.application.Logic.ImportExport.PrirerelExport;
using PrirerelExportBuilder = track.application.Logic.ImportExport.PrirerelExport;
using track.application.ReportViewModel;
using track.infrastructure.logging;
using track.infrastructure.notifications;
using track.domain.Constants;
using track.resources.Resources;
using Localization = track.resources.Resources.Localization;

namespace time.track_portal.ImportExport
{
    public class Prirerel : BasePageExtended
    {
        protected UpdatePanel UpdatePanel1;
        protected ASPxImage PageHeaderImage;
        protected ASPxLabel PageHeaderLabel;
        protected ASPxButton ButtonImport;
        protected ASPxLabel ASPxLabelEmployees;
        protected SelectionTree SelectionTree;
        protected ASPxLabel ASPxLabelStartDate;
        protected ASPxDateEdit ASPxDateEditStartDate;
        protected ASPxLabel ASPxLabelEndDate;
        protected ASPxDateEdit ASPxDateEditEndDate;
        protected ASPxLabel ASPxLabelTypes;
        protected ASPxDropDownEdit ASPxDropDownEditTypes;
        protected ASPxGridView ASPxGridView1;
        protected ASPxButton ButtonCreate;

        /// <summary>
        /// Session-held rows shown in the grid. Page_Load rebinds them on every postback or
        /// callback, since the grid keeps no data of its own.
        /// </summary>
        public List<PrirerelExportPreviewRowViewModel> PreviewRows
        {
            get { return GetSessionValue<List<PrirerelExportPreviewRowViewModel>>("PrirerelPreviewRows"); }
            set { SetSessionValue("PrirerelPreviewRows", value); }
        }

        /// <summary>
        /// Session-held result of the last query and the only source for the download. It is null
        /// after InitData and after a query that resolves to no employees.
        /// </summary>
        private PrirerelExportResult ExportResult
        {
            get { return GetSessionValue<PrirerelExportResult>("PrirerelExportResult"); }
            set { SetSessionValue("PrirerelExportResult", value); }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // A null TimeTrackLogic counts as not cloud and as unlicensed, so access is then
            // checked with the feature set to false.
            var expLicenceFeature = !(TimeTrackLogic?.IsCloud() ?? false) ? TimeTrackLogic?.fLicence?.ModuleExportation ?? false : true;

            // When access is refused the page stops here, before any text is loaded or the grid is
            // bound.
            if (!ValidateUserAccess(null, expLicenceFeature))
                return;

            LoadLanguageResources();

            // The first request initialises the state. Later requests rebind the grid from the
            // session.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Prirerel", "");
                InitData();
                return;
            }

            BindGridView();
        }

        /// <summary>
        /// Runs on every request, not just the first. The type label gets no text here because
        /// InitData hides it.
        /// </summary>
        private void LoadLanguageResources()
        {
            UpdateBreadcrumbText(Localization.Resx.ImportExport, "PRIREREL");

            SetActiveMenuItems("ParentImportExport", "Prirerel");
            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = "PRIREREL";
            ASPxLabelEmployees.Text = Localization.Resx.Employees + ":";
            ASPxLabelStartDate.Text = Localization.Resx.StartDate + ":";
            ASPxLabelEndDate.Text = Localization.Resx.EndDate + ":";
            ButtonImport.Text = Localization.Resx.Consult;
            ButtonCreate.Text = Localization.Resx.CreateFile;
        }

        private void BindGridView()
        {
            ASPxGridView1.DataSource = PreviewRows;
            ASPxGridView1.DataBind();
        }

        /// <summary>
        /// Both session values are reset, so a freshly opened page never shows or downloads a
        /// result left from an earlier visit.
        /// </summary>
        private void InitData()
        {
            PreviewRows = new List<PrirerelExportPreviewRowViewModel>();
            ExportResult = null;
            ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

            // This page exports no type selection, so the type picker is hidden.
            ASPxLabelTypes.Visible = false;
            ASPxDropDownEditTypes.Visible = false;
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // The comparison uses the raw picker values before any truncation. Equal dates pass
            // and give a one-day range.
            if (ASPxDateEditEndDate.Date < ASPxDateEditStartDate.Date)
            {
                ShowAlertBox(Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            // This only checks that some tree node is selected. GetData still handles nodes that
            // resolve to no employees.
            if (SelectionTree.TreeDeps.GetSelectedNodes().Count == 0)
            {
                ShowAlertBox(Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            // The chosen dates become the shared filter defaults that the next page opened starts
            // from.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;

            // For 1 to 3 March, the range starts at midnight on 1 March and ends at whatever
            // end-of-day value GetEndDay gives for 3 March.
            var startDate = ASPxDateEditStartDate.Date.Date;
            var endDate = AppConstants.GetEndDay(ASPxDateEditEndDate.Date);
            GetData(startDate, endDate);
        }

        private void GetData(DateTime startDate, DateTime endDate)
        {
            // Distinct drops repeat ids when one employee is reached through several selected
            // nodes.
            var idsEmployees = SelectionTree.GetSelectedNodesReport()
                .Select(x => x.IdEmployees)
                .Distinct()
                .ToList();

            // Clearing both the preview and the result here stops a later download from reusing
            // data from an earlier query.
            if (idsEmployees.Count == 0)
            {
                PreviewRows = new List<PrirerelExportPreviewRowViewModel>();
                ExportResult = null;
                BindGridView();
                return;
            }

            var idsEmployeesSet = new HashSet<Guid>(idsEmployees);
            // Grouping keeps the first entry per id, so duplicate employees cannot make
            // ToDictionary throw. The map feeds only the preview rows. Build receives just the
            // ids.
            var employeesById = EmployeeDetails.EmployeeList
                .Where(x => idsEmployeesSet.Contains(x.IdEmployees))
                .GroupBy(x => x.IdEmployees)
                .ToDictionary(g => g.Key, g => g.First());

            // The export result is built once here and kept in the session. The later download
            // serializes this same object, so the file matches what was previewed even if the data
            // changes afterwards.
            ExportResult = PrirerelExportBuilder.Build(
                TimeTrackLogic.Logic,
                idsEmployees,
                startDate,
                endDate,
                PrirerelExportBuilder.CreateDefaultClientOptions());

            // The grid is only a projection of ExportResult. The file is built from ExportResult
            // itself, not from these rows.
            PreviewRows = PrirerelExportBuilder.BuildPreviewRows(ExportResult, idsEmployees, employeesById);

            // An empty preview raises only an alert. ExportResult stays stored, and the create
            // button judges it by its own Employees count.
            if (PreviewRows.Count == 0)
            {
                ShowAlertBox(Localization.Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info");
            }

            BindGridView();
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // The check is on ExportResult.Employees, not on the preview. This means a download
            // depends on the built result even when the grid shows rows.
            if (ExportResult == null || ExportResult.Employees == null || ExportResult.Employees.Count == 0)
            {
                ShowAlertBox(Localization.Resx.TheTableHasNoData, "Error");
                return;
            }

            // The builder derives the name from the current local time.
            var fileName = PrirerelExportBuilder.GetSuggestedFileName(DateTime.Now);
            var savePath = System.IO.Path.Combine(TimeTrackLogic.DownloadsPath, fileName);
            FileHelper.EnsureDirectoryExists(savePath);

            try
            {
                var jsonBytes = PrirerelExportBuilder.SerializeToJsonUtf8(ExportResult);
                // The bytes are written as the builder returns them, so the builder alone decides
                // the encoding.
                System.IO.File.WriteAllBytes(savePath, jsonBytes);

                var myFile = new System.IO.FileInfo(savePath);
                // The browser opens the file through the downloads URL only if the write left a
                // file on disk.
                if (myFile.Exists)
                {
                    var myFileName = TimeTrackLogic.DownloadsUrl + myFile.Name;
                    ScriptManager.RegisterStartupScript(
                        this,
                        GetType(),
                        "OpenWindow",
                        "window.open('" + myFileName + "','_blank');",
                        true);
                }

                ShowAlertBox(Localization.Resx.FileCreatedSuccess, "Success");
            }
            catch (Exception ex)
            {
                // A serialization or write failure is logged and shown as an alert. ExportResult
                // stays in the session, so the user can try again without a new query.
                AppLog.Log.Error("Prirerel.ButtonCreate_Click", ex);
                ShowAlertBox(Localization.Resx.ErrorCreatingFile, "Error");
            }
        }
    }
}

/*
 * Lets a user query data for the employees picked in SelectionTree over a date range and save it
 * as a CSV file. Consult builds the seven-column _finalresult17 table, appends the rows that
 * SAP.GetAllDataToCsv returns for each selected employee, and binds the table to ASPxGridView1.
 * Create file passes that same table to SAP.GenerateFileAllDataToCsv and opens the written file in
 * a new browser window. Page_Load must run first on every request, because it checks module access
 * and creates the SAP instance that both handlers use. On postbacks and callbacks it rebinds
 * _finalresult17, so the grid keeps showing the last result.
 */
using System;
using System.Data;
using DevExpress.Web;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Logic.ImportExport;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources;

namespace time.track_portal.ImportExport
{
    public partial class SAPExportCsvAll : BasePageExtended
    {
        /// <summary>
        /// Built in Page_Load from TimeTrackLogic.Logic on every request that passes the access
        /// check; the click handlers use it directly and have no fallback when it is null.
        /// </summary>
        private SAP sap;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Access is granted when the installation is cloud or the licence includes the export
            // module; each null step in these chains counts as false, and a refused check ends
            // this load before anything else is set up.
            if (!ValidateUserAccess(
                module: (TimeTrackLogic?.IsCloud() ?? false) || (TimeTrackLogic?.fLicence?.ModuleExportation ?? false)))
            {
                return;
            }

            loadLanguageResources();
            sap = new SAP(TimeTrackLogic.Logic);

            // On the first load only, the date editors take the stored filter dates; later
            // requests keep what the user entered, and the grid is rebound from _finalresult17
            // because its data source is set only in code.
            if (!IsCallback && !IsPostBack)
            {
                LoadInitialData();

                // Altera os valores das datas, pois o filtro assim o pede e somente na 1ª vez que a página carrega.
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            }
            else
            {
                if (_finalresult17 != null)
                {
                    // Re-atribui a dataTable
                    ASPxGridView1.DataSource = _finalresult17;
                    ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            PageHeaderLabel.Text = "SAP - CSV";
            ASPxLabel2.Text = Resources.Localization.Resx.Employees + ":";
            ASPxLabel5.Text = Resources.Localization.Resx.StartDate + ":";
            ASPxLabel1.Text = Resources.Localization.Resx.EndDate + ":";
            ButtonImport.Text = Resources.Localization.Resx.Consult;
            ButtonCreate.Text = Resources.Localization.Resx.CreateFile;

            ASPxGridView1.SettingsPager.Summary.Text = Resources.Localization.Resx.NoDataForPages;
            ASPxGridView1.SettingsText.GroupPanel = Resources.Localization.Resx.GroupColumns;
            ASPxGridView1.SettingsText.EmptyDataRow = Resources.Localization.Resx.NoData;
            ASPxGridView1.SettingsLoadingPanel.Text = Resources.Localization.Resx.Refresh;
            ASPxGridView1.SettingsPager.AllButton.Text = Resources.Localization.Resx.AllF;
            ASPxGridView1.SettingsPager.Summary.AllPagesText = Resources.Localization.Resx.Page02Records;
            ASPxGridView1.SettingsPager.Summary.Text = Resources.Localization.Resx.Page02Records;
            ASPxGridView1.SettingsPager.NextPageButton.Text = Resources.Localization.Resx.Next;
            ASPxGridView1.SettingsPager.PrevPageButton.Text = Resources.Localization.Resx.Previous;

            // Captions are matched by column Name, and columns with other names keep their markup
            // captions; every column must be a GridViewDataTextColumn, since the cast throws
            // InvalidCastException for any other column type.
            for (int i = 0; i < ASPxGridView1.Columns.Count; i++)
            {
                if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("rhEmployeeNumber"))
                {
                    ASPxGridView1.Columns[i].Caption = Resources.Localization.Resx.Number;
                }
                if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("name"))
                {
                    ASPxGridView1.Columns[i].Caption = Resources.Localization.Resx.Name;
                }
                if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("startDate"))
                {
                    ASPxGridView1.Columns[i].Caption = Resources.Localization.Resx.StartDate;
                }
                if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("endDate"))
                {
                    ASPxGridView1.Columns[i].Caption = Resources.Localization.Resx.EndDate;
                }
                if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("reasonName"))
                {
                    ASPxGridView1.Columns[i].Caption = Resources.Localization.Resx.AbsenceReason;
                }
            }
        }

        private void LoadInitialData()
        {
        }

        #region Consultar


        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // A same-day range passes, and only an end date earlier than the start date is
            // rejected; the previous result table then stays as it was.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            // Each consult creates a fresh table, discarding the earlier result; LoadEmployeeData
            // copies rows into these columns by position, so this column order matters.
            _finalresult17 = new DataTable();
            _finalresult17.Columns.Add("rhEmployeeNumber", typeof(string));
            _finalresult17.Columns.Add("emplName", typeof(string));
            _finalresult17.Columns.Add("codereason", typeof(string));
            _finalresult17.Columns.Add("reasonName", typeof(string));
            _finalresult17.Columns.Add("date", typeof(string));
            _finalresult17.Columns.Add("quantity", typeof(string));
            _finalresult17.Columns.Add("timespan", typeof(TimeSpan));
           
            loadData();
            
            ASPxGridView1.DataSource = _finalresult17;
            ASPxGridView1.DataBind();

        }

        private void loadData()
        {
            // One SAP query runs per selected node, so rows end up grouped by employee in the
            // order GetSelectedNodesReport returns them; with nothing selected the table stays
            // empty and Create file reports no data.
            var seleccionados = SelectionTree.GetSelectedNodesReport();
            foreach (EmployeeReportDto item in seleccionados)
            {
                LoadEmployeeData(item.IdEmployees.ToString());
            }
        }

        private void LoadEmployeeData(string idEmployee)
        {
            // The end is widened to the last second of the chosen day: a day D becomes D at
            // midnight plus one day minus one second, that is D at 23:59:59, so the whole last day
            // is included; with no radio item selected, the value 0 is passed to
            // Conversions.GetInt.
            DataTable data = sap.GetAllDataToCsv(
                            idEmployee,
                            ASPxDateEdit1.Date,
                            ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1),
                            Conversions.GetInt(ASPxRadioButtonList1?.SelectedItem?.Value ?? 0));

            if (data != null && data.Rows.Count > 0)
            {
                for (int i = 0; i < data.Rows.Count; i++)
                {
                    // ItemArray values are placed by position, not by column name, so the returned
                    // table must list its columns in the same order as _finalresult17; a row with
                    // more values than columns makes Rows.Add throw ArgumentException.
                    _finalresult17.Rows.Add(data.Rows[i].ItemArray);
                }
            }
        }

        #endregion

        #region Create File CSV


        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            //Verifica se há dados
            if (_finalresult17 == null || _finalresult17.Rows.Count == 0)
            {
                // Create file only works after a consult has produced rows; a null table means no
                // consult has run yet.
                ShowAlertBox(
                    Resources.Localization.Resx.TheTableHasNoData,
                    "Error");
                return;
            }
            BuildConfFile();
        }

        private void BuildConfFile()
        {
            try
            {
                // The file name has minute resolution and a unique suffix, so two exports in the same
                // minute get different names.
                var fileName = "SAP_" + DateTime.Now.ToString("yyyyMMdd_HHmm") + "_" + Guid.NewGuid().ToString("N") + ".csv";
                // DownloadsPath is the server folder, and the same file name is appended directly
                // to DownloadsUrl below, so that URL must end with a path separator for the link
                // to resolve.
                var fullPath = System.IO.Path.Combine(TimeTrackLogic.DownloadsPath, fileName);

                // The file content and layout come entirely from GenerateFileAllDataToCsv; this
                // page only chooses the path and passes the consulted table.
                sap.GenerateFileAllDataToCsv(fullPath, _finalresult17);

                var confFile = new System.IO.FileInfo(fullPath);
                // The window is opened only when the file is on disk, while the success alert
                // below follows whenever the generation call returned without throwing.
                if (confFile.Exists)
                {
                    // Instead of directly trying to open the file, we can now give the client the URL to it.
                    // The client's browser can then determine what to do with the file. Just like when you 
                    // Click a link to a PDF in your web browser.
                    string downloadUrl = TimeTrackLogic.DownloadsUrl + confFile.Name;
                    // The script under the key OpenWindow runs window.open in the browser once the
                    // response arrives; a second registration with the same key in the same
                    // request adds no further script.
                    System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", "window.open('" + downloadUrl + "','_blank');", true);
                }

                ShowAlertBox(
                     Resources.Localization.Resx.FileCreatedSuccess,
                     "Success");
            }
            catch (Exception ex)
            {
                // Any failure in naming, generating or linking the file is logged with its
                // exception and shown to the user as an error alert instead of surfacing from the
                // click.
                AppLog.Log.Error("Error exporting absences to SAP!", ex);
                ShowAlertBox(
                     Resources.Localization.Resx.ErrorCreatingFile + "!",
                     "Error");
            }
        }

        #endregion
    }
}

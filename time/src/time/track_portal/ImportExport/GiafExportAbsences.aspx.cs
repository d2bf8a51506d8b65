/*
 * Lets a user pick a date range and a set of employees, query absences and extra hours for each
 * selected employee through GIAF, show the combined rows in a grid, and write them to a text file
 * offered for download. Consult fills _finalresultForm one employee at a time. Create File needs
 * that table to hold rows and passes it to GIAF to write the file. Postbacks rebind the grid from
 * _finalresultForm, and the chosen dates are saved back into the employee-details filters so the
 * next fresh load starts from them.
 */
using System;
using System.Data;
using System.IO;
using System.Web.UI;
using track.application.Dtos.Aggregates;
using track.application.Logic.ImportExport;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

namespace time.track_portal.ImportExport
{
    public partial class GiafExportAbsences : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Access needs either a cloud deployment or the exportation module in the licence;
            // when the check fails the handler returns before any labels, dates or tables are set
            // up.
            if (!ValidateUserAccess(null, TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleExportation == true))
            {
                return;
            }
            loadLanguageResources();

            // Only a fresh GET seeds the date pickers from the stored filters and builds empty
            // tables; callbacks and postbacks instead rebind the grid so it keeps showing the last
            // consulted rows.
            if (!IsCallback && !IsPostBack)
            {
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

                LoadInitialData();
            }
            else
            {
                if (_finalresultForm != null)
                {
                    ASPxGridView1.DataSource = _finalresultForm;
                    ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.ImportExport, "GIAF");
            SetActiveMenuItems("ParentImportExport", "GIAF");

            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = "GIAF";
            ASPxLabel1.Text = Resx.EndDate + ":";
            ASPxLabel5.Text = Resx.StartDate + ":";
            ASPxLabel2.Text = Resx.Employees + ":";
            ButtonImport.Text = Resx.Consult;
            ButtonCreate.Text = Resx.CreateFile;
        }

        private void LoadInitialData()
        {
            BuildFinalTable();
        }

        private void BuildFinalTable()
        {
            // Both tables hold string columns only. _finalresultForm is later replaced by a copy
            // of the first non-empty GIAF result, so from then on its columns follow that result
            // rather than this list.
            _finalresult = new System.Data.DataTable();
            _finalresultForm = new System.Data.DataTable();

            _finalresult.Columns.Add("HorasFaltas", typeof(string));
            _finalresult.Columns.Add("Funcionario", typeof(string));
            _finalresult.Columns.Add("Data", typeof(string));
            _finalresult.Columns.Add("Codigo", typeof(string));
            _finalresult.Columns.Add("Duracao", typeof(string));
            _finalresult.Columns.Add("Horas", typeof(string));
            _finalresult.Columns.Add("Subs.Alimentacao", typeof(string));
            _finalresult.Columns.Add("Subs.Turno", typeof(string));
            _finalresult.Columns.Add("ExcluiEstatisticas", typeof(string));
            _finalresult.Columns.Add("ExcluiProcessamento", typeof(string));

            _finalresultForm.Columns.Add("HorasFaltas", typeof(string));
            _finalresultForm.Columns.Add("Funcionario", typeof(string));
            _finalresultForm.Columns.Add("Data", typeof(string));
            _finalresultForm.Columns.Add("Codigo", typeof(string));
            _finalresultForm.Columns.Add("Duracao", typeof(string));
            _finalresultForm.Columns.Add("Horas", typeof(string));
            _finalresultForm.Columns.Add("Sub.Alimentacao", typeof(string));
            _finalresultForm.Columns.Add("Sub.Turno", typeof(string));
            _finalresultForm.Columns.Add("ExcluiEstatisticas", typeof(string));
            _finalresultForm.Columns.Add("ExcluiProcessamento", typeof(string));
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Checks run in this order: dates first, then the employee selection; either failure
            // shows an alert and leaves the grid and tables untouched.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            if (SelectionTree.TreeDeps.GetSelectedNodes().Count == 0)
            {
                ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            // Saving the dates into the shared filters makes the next fresh load of this page
            // start from the same range.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            // Clear drops rows but keeps columns, so each consult starts empty, and
            // LoadEmployeeData relies on zero rows to take the schema of the first result.
            _finalresult.Clear();
            _finalresultForm.Clear();

            loadData();

            // Verifica se tem dados para mostrar no gatagride
            if (_finalresultForm.Rows.Count == 0)
            {
                ShowAlertBox(Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info");
            }

            // The grid is bound even when nothing was found, which blanks any earlier result.
            ASPxGridView1.DataSource = _finalresultForm;
            ASPxGridView1.DataBind();
        }

        private void loadData()
        {
            var listEmployeeReport = SelectionTree.GetSelectedNodesReport();

            foreach (EmployeeReportDto employeeReportDto in listEmployeeReport)
            {
                LoadEmployeeData(employeeReportDto.IdEmployees.ToString());
            }
        }

        private void LoadEmployeeData(string idEmployee)
        {
            GIAF objGIAF = new GIAF(TimeTrackLogic.Logic);

            // The start is cut to midnight and the end is widened to the last second of its day,
            // so an end date at 00:00 covers up to 23:59:59 of that same day.
            var res = objGIAF.GetAbsencesAndExtraHours(idEmployee, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));
            if (res != null && res.Rows.Count > 0)
            {
                // With no rows yet, the table is swapped for a copy of this result and takes its
                // columns; later employees are appended by ItemArray, which expects their results
                // to have the same column count and order.
                if (_finalresultForm == null || _finalresultForm.Rows.Count == 0)
                {
                    _finalresultForm = res.Copy();
                    return;
                }
                for (int temprow = 0; temprow < res.Rows.Count; temprow++)
                    _finalresultForm.Rows.Add(res.Rows[temprow].ItemArray);
            }
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // Create File works only on rows left by a previous consult.
            if (_finalresultForm.Rows.Count == 0)
            {
                ShowAlertBox(Resx.TheTableHasNoData, "Error");
                return;
            }
            else
                BuildConfFile();
        }

        private void BuildConfFile()
        {
            try
            {
                // The name has minute resolution and a unique suffix, so two exports in the same minute
                // go to separate paths.
                var filenameExport = "GIAF" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm") + "_" + Guid.NewGuid().ToString("N") + ".txt";
                // The file is written under DownloadsPath and opened later through DownloadsUrl
                // plus the same name, so the link works only when DownloadsUrl serves that folder.
                var filePath = Path.Combine(TimeTrackLogic.DownloadsPath, filenameExport);

                GIAF objGIAF = new GIAF(TimeTrackLogic.Logic);

                objGIAF.GenerateFileAbsencesAndExtraHours(filePath, _finalresultForm);

                var info = new FileInfo(filePath);
                // The download window opens only if the file exists after generation, but the
                // success alert below is shown whenever no exception was thrown.
                if (info.Exists)
                {
                    var filenameEmitido = TimeTrackLogic.DownloadsUrl + info.Name;
                    ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", "window.open('" + filenameEmitido + "','_blank');", true);
                }

                ShowAlertBox(Resx.FileCreatedSuccess, "Success");
            }
            catch (Exception ex)
            {
                // Any failure in naming, generating or checking the file is logged and reported
                // with a single generic error alert.
                AppLog.Log.Error(nameof(BuildConfFile), ex);
                ShowAlertBox(Resx.ErrorCreatingFile, "Error");
            }
        }
    }
}

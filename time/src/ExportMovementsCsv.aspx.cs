/*
 * Lets a user pick a date range and employees, query their movements into a DataTable shown in a
 * grid, and write that table to a downloadable CSV. Consult validates the range and stores it back
 * into the EmployeeDetails filters, which also seed the date editors on the next first load. It
 * then reads the selected employee ids from the selection tree and queries the interval into
 * _finalresult22. Create file writes that table under the downloads path and opens it in a new
 * window. On postbacks the grid is rebound from _finalresult22 whenever it is set.
 */
using System;
using System.Data;
using System.IO;
using System.Web.UI;
using DevExpress.Web;
using track.application.Models;
using track.composition;
using track.domain;
using track.domain.Constants;
using track.infrastructure.logging;
using track.resources;
using Resources = track.resources.Resources;

public partial class ExportMovementsCsv : BasePageExtended
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Access here depends on the licence rather than a function id: the page opens in cloud
        // mode or with the exportation module, and a missing logic object or licence counts as not
        // allowed.
        if (!ValidateUserAccess(null,
            TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleExportation == true))
            return;

        loadLanguageResources();

        // Cleared on each request, so the employee list only comes from the selection read during
        // Consult.
        listEmployees = "";

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Movements");
            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            LoadInitialData();
        }
        else if (_finalresult22 is not null)
        {
            // Rebinding on postbacks keeps the grid showing the last query; on the first load the
            // table is replaced by an empty one instead.
            ASPxGridView1.DataSource = _finalresult22;
            ASPxGridView1.DataBind();
        }
    }

    /// <summary>
    /// Carrega os recursos de idioma
    /// </summary>
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.ImportExport, Resources.Localization.Resx.Movements);

        SetActiveMenuItems("ParentImportExport", "ExportMovementsCsv");
        ConfigureGridResources(ASPxGridView1);
        PageHeaderLabel.Text = Resources.Localization.Resx.Movements;
        ASPxLabel1.Text = Resources.Localization.Resx.EndDate + ":";
        ASPxLabel5.Text = Resources.Localization.Resx.StartDate + ":";
        ASPxLabel2.Text = Resources.Localization.Resx.Employees + ":";
        ButtonImport.Text = Resources.Localization.Resx.Consult;
        ButtonCreate.Text = Resources.Localization.Resx.CreateFile;
    }

    private void LoadInitialData()
    {
        BuildFinalTable();
    }

    private void BuildFinalTable()
    {
        _finalresult22 = new DataTable();
        return;
    }

    protected void ButtonImport_Click(object sender, EventArgs e)
    {
        // Equal dates are allowed; only an end date before the start date is rejected.
        if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
        {
            ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }

        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

        BuildFinalTable();

        // Must run before the query, since it fills listEmployees from the selection tree.
        loadData();

        // The end is widened to the last second of the end day, so an end day D covers D from
        // 00:00:00 up to 23:59:59; any time parts in the editors are dropped.
        _finalresult22 = TimeTrackLogic.DbMethods.GetEmployeesMovimentsFromInterval(listEmployees,
            ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));

        // An empty result still binds the grid after the info alert, which clears the rows of the
        // earlier query.
        if (_finalresult22.Rows.Count == 0)
            ShowAlertBox(
                Resources.Localization.Resx.NoDataToDisplayCheckIfHaveCodesParameterized,
                "Info");

        ASPxGridView1.DataSource = _finalresult22;
        ASPxGridView1.DataBind();
    }

    private void loadData()
    {
        listEmployees = SelectionTree.GetSelectedIdEmployeesList();
    }

    protected void ButtonCreate_Click(object sender, EventArgs e)
    {
        // Create file works only on the result of the latest Consult; with no rows, nothing is
        // written.
        if (_finalresult22.Rows.Count == 0)
        {
            ShowAlertBox(Resources.Localization.Resx.TheTableHasNoData, "Error");
            return;
        }

        BuildConfFile();
    }

    private void BuildConfFile()
    {
        try
        {
            // Create a file to write to.
            string FileName = DateTime.Now.ToString("yyyy-MM-dd_HHmm") + "_" + Guid.NewGuid().ToString("N") + ".csv";
            AppLog.Log.Debug("FileName: " + FileName);
            // File names join the local time to the minute with a 32-hex-digit GUID, as
            // yyyy-MM-dd_HHmm_<guid>.csv, so two files made in the same minute get different
            // names.
            var caminhoSaveLocal = Path.Combine(TimeTrackLogic.DownloadsPath, FileName);
            var writter = File.CreateText(caminhoSaveLocal);
            try
            {
                // Write a string to a file.
                string res = "ID_User,DataMov";
                // Builds one CSV line per row after the ID_User,DataMov header and quotes both
                // fields. A row with number 42 gives "42","<date as yyyy-MM-dd HH:mm:ss.fff>".
                // Lines are separated by \n, and the text ends with a trailing newline.
                foreach (DataRow row in _finalresult22.Rows)
                    res +=
                        $"\n\"{row["number"]}\",\"{string.Format("{0:yyyy-MM-dd HH:mm:ss.fff}", row["date"])}\"";

                res += "\n";
                writter.Write(res);
                var fInfo1 = new FileInfo(caminhoSaveLocal);

                if (fInfo1.Exists)
                {
                    string url = TimeTrackLogic.DownloadsUrl + fInfo1.Name;
                    // The download URL is the downloads base URL plus the file name, opened in a
                    // new tab by a startup script registered through ScriptManager.
                    ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", "window.open('" + url + "','_blank');", true);
                }

                ShowAlertBox(Resources.Localization.Resx.FileCreatedSuccess, "Success");
            }
            catch (Exception ex)
            {
                AppLog.Log.Error(nameof(BuildConfFile), ex);
                ShowAlertBox(Resources.Localization.Resx.ErrorCreatingFile, "Error");
            }

            // The writer is closed after the inner try whether or not writing failed, because that
            // try catches its own errors.
            if (writter != null)
                writter.Close();
        }
        catch (Exception Ex)
        {
            ShowAlertBox(Resources.Localization.Resx.ErrorCreatingFile, "Error");
            AppLog.Log.Error("", Ex);
        }
    }
}

/*
 * Exports work-code movements for the chosen employees and date range to a semicolon-separated
 * text file. Consult rebuilds _finalresult22. For each employee ticked in SelectionTree, it reads
 * movements from midnight of the start day to 23:59:59 of the end day. A row is added only when
 * the movement has an rhEmployeeNumber, and the movement's type is mapped to "3" or "2". The grid
 * shows the table, and Page_Load rebinds it on postbacks and callbacks while it is not null.
 * Create file writes every row of that table to one file in the downloads folder and opens it in a
 * new window.
 */
using System;
using System.Data;
using System.Drawing.Imaging;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using System.Net.Http.Headers;
using ExcelDataReader;
using QRCoder;
using DevExpress.Web;
using DevExpress.Web.Data;
using DevExpress.Web.ASPxTreeList;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using Newtonsoft.Json;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using track.domain.Constants;
using track.domain.Entities;
using track.infrastructure.logging;
using track.domain;
using track.application.Dtos.Aggregates;
using track.infrastructure.integration;//ImportExcel
using track.infrastructure.reporting;
using track.composition;
using track.infrastructure.export;
using track.infrastructure.migration;

public partial class PrimaveraTaskManagement : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ButtonImport;
    protected ASPxLabel ASPxLabel2;
    protected SelectionTree SelectionTree;
    protected ASPxLabel ASPxLabel5;
    protected ASPxDateEdit ASPxDateEdit1;
    protected ASPxLabel ASPxLabel1;
    protected ASPxDateEdit ASPxDateEdit2;
    protected ASPxGridView ASPxGridView1;
    protected ASPxButton ButtonCreate;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Unless the app runs in the cloud or is licensed for exportation, access validation fails
        // and the page stops here.
        if (!ValidateUserAccess(null, TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleExportation == true))
        {
            return;
        }
        loadLanguageResources();

        listEmployees = "";
        // Only the first GET seeds the pickers from the stored filters and creates an empty table;
        // no page-view audit entry is added here.
        if (!IsCallback && !IsPostBack)
        {
            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            LoadInitialData();
        }
        else
        {
            // Rebinding on postbacks and callbacks lets the grid page and sort without querying
            // again.
            if (_finalresult22 != null)
            {
                ASPxGridView1.DataSource = _finalresult22;
                ASPxGridView1.DataBind();
            }
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.ImportExport, track.resources.Resources.Localization.Resx.Movements);
        SetActiveMenuItems("ParentImportExport", "PrimaveraTaskManagement");

        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = track.resources.Resources.Localization.Resx.Movements;
        ASPxLabel1.Text = track.resources.Resources.Localization.Resx.EndDate + ":";
        ASPxLabel5.Text = track.resources.Resources.Localization.Resx.StartDate + ":";
        ASPxLabel2.Text = track.resources.Resources.Localization.Resx.Employees + ":";
        ButtonImport.Text = track.resources.Resources.Localization.Resx.Consult;
        ButtonCreate.Text = track.resources.Resources.Localization.Resx.CreateFile;
    }

    private void LoadInitialData()
    {
        BuildFinalTable();
    }

    /// <summary>
    /// Column order here matches the field order BuildConfFile writes: number;date;movType;code.
    /// </summary>
    private void BuildFinalTable()
    {
        _finalresult22 = new DataTable();
        _finalresult22.Columns.Add("number", typeof(String));
        _finalresult22.Columns.Add("date", typeof(String));
        _finalresult22.Columns.Add("movType", typeof(String));
        _finalresult22.Columns.Add("code", typeof(String));
    }

    protected void ButtonImport_Click(object sender, EventArgs e)
    {

        // Equal start and end dates pass this check and give a one-day range.
        if (ASPxDateEdit2.Date < ASPxDateEdit1.Date) //if endDate < beginDate
        {
            ShowAlertBox(track.resources.Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");//The start date may not exceed the end date
            return;
        }
        // Storing the range makes it the default that the export pages load into their pickers on
        // their next first load.
        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;
        // A fresh table drops the rows of any earlier Consult.
        BuildFinalTable();

        loadData();

        ASPxGridView1.DataSource = _finalresult22;
        ASPxGridView1.DataBind();
    }

    private void LoadEmployeeData(string idEmployee)
    {
        try
        {
            // The end bound is one second before the next midnight: an end date D gives D at
            // 23:59:59, so the whole end day is included.
            DataTable dt = TimeTrackLogic.DbMethods.GetLastEmployeeMovimentsWorkCodeFrominterval(idEmployee, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));
            // If the query throws or dt is null, the catch below logs the error and only this
            // employee is skipped; rows already added stay in the table.
            foreach (DataRow row in dt.Rows)
            {
                // Movements without an RH employee number are dropped, so an employee lacking one
                // contributes no rows at all.
                if (row["rhEmployeeNumber"].ToString() != "")
                {
                    _finalresult22.Rows.Add();
                    _finalresult22.Rows[_finalresult22.Rows.Count - 1]["number"] = row["rhEmployeeNumber"].ToString();

                    // date keeps the date and the time to the second, for example "Y-03-07
                    // 08:15:00".
                    _finalresult22.Rows[_finalresult22.Rows.Count - 1]["date"] = Convert.ToDateTime(row["date"]).ToString("yyyy-MM-dd HH:mm:ss");

                    // The movement type is compared as a string with the two identifiers. Entry
                    // after exterior work and task stop become "3", and every other type becomes
                    // "2".
                    if (row["movimentType"].ToString() == AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork.ToString() || row["movimentType"].ToString() == AppIdentifiers.idMovimentsTypeTaskStop.ToString())
                    {
                        _finalresult22.Rows[_finalresult22.Rows.Count - 1]["movType"] = "3";
                    }
                    else
                    {
                        _finalresult22.Rows[_finalresult22.Rows.Count - 1]["movType"] = "2";
                    }
                    // workCode is copied as text, so a null value becomes "".
                    _finalresult22.Rows[_finalresult22.Rows.Count - 1]["code"] = row["workCode"].ToString();
                }
            }
        }
        catch (Exception ex)
        {
            // Logged and swallowed, so loadData goes on to the next selected employee.
            AppLog.Log.Error("Adding GetEmployeeDatePeriodExtraHours Primavera Soft", ex);
        }
    }

    private void loadData()
    {
        var nodes = SelectionTree.GetSelectedNodesReport();
        foreach (EmployeeReportDto n in nodes)
        {
            LoadEmployeeData(n.IdEmployees.ToString());
        }
    }

    protected void ButtonCreate_Click(object sender, EventArgs e)
    {
        // Stops before any file is made when the last Consult left no rows.
        if (_finalresult22.Rows.Count == 0) //if the table is empty
        {
            ShowAlertBox(track.resources.Resources.Localization.Resx.TheTableHasNoData, "Error", "");//The table has no data
            return;
        }

        BuildConfFile();
    }

    private void BuildConfFile()
    {
        try
        {
            string Filename;
            // Time is given to the minute only, with a unique suffix, so a second export in the same
            // minute gets its own file.
            Filename = "Primavera" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm") + "_" + Guid.NewGuid().ToString("N") + ".txt";
            AppLog.Log.Debug("FileName: " + Filename);

            // The file is written to the server's downloads folder, and the browser fetches it
            // from DownloadsUrl under the same name.
            string f = Path.Combine(TimeTrackLogic.DownloadsPath, Filename);

            // A CreateText failure, such as a missing or read-only folder, falls to the outer
            // catch, which alerts and logs.
            StreamWriter sw = File.CreateText(f);
            try
            {
                for (int i = 0; i < _finalresult22.Rows.Count; i++)
                {
                    // Each row becomes number;date;movType;code, for example "123;Y-03-07
                    // 08:15:00;2;W1".
                    sw.WriteLine($"{_finalresult22.Rows[i]["number"]};{_finalresult22.Rows[i]["date"]};{_finalresult22.Rows[i]["movType"]};{_finalresult22.Rows[i]["code"]}");
                }

                FileInfo fi = new FileInfo(f);

                // When the file exists, a startup script opens its download URL in a new tab once
                // the response reaches the browser.
                if (fi.Exists)
                {
                    string script = TimeTrackLogic.DownloadsUrl + fi.Name;
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow", "window.open('" + script + "','_blank');", true);
                }

                ShowAlertBox(track.resources.Resources.Localization.Resx.FileCreatedSuccess, "Success", "");//"The file was created successfully."
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("BuildConfFile", ex);
                ShowAlertBox(track.resources.Resources.Localization.Resx.ErrorCreatingFile, "Error", "");//"Error creating file."
            }
            // This sits after the inner try/catch, so the writer is closed and its lines flushed
            // whether writing succeeded or an error was caught.
            if (sw != null)
            {
                sw.Close();
            }
        }
        catch (Exception ex)
        {
            ShowAlertBox(track.resources.Resources.Localization.Resx.ErrorCreatingFile, "Error", "");//"Error creating file."
            AppLog.Log.Error("", ex);
        }
    }
}

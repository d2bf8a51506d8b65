/*
 * Exports clock movements for the chosen employees and date range as semicolon-separated .dat
 * files, one per device. Consult rebuilds _finalresult and the session list of device codes. For
 * each selected employee it reads movements between midnight of the start day and 23:59:59 of the
 * end day, adding one row per movement and recording each new device code. The grid shows the
 * table, and Page_Load rebinds it on every postback or callback while it is not null. Create file
 * filters the table by each recorded code in turn, writes that code's rows to their own file and
 * opens each file in a new window.
 */
using System;
using System.Data;
using System.Linq;
using System.Drawing.Imaging;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using System.Net.Http.Headers;
using System.Collections;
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

public partial class MinimalExportMovements : BasePageExtended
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

    /// <summary>
    /// Distinct device codes from the last Consult are kept in session. BuildConfFile writes one
    /// file per code.
    /// </summary>
    public ArrayList listDevices
    {
        // Backed by session state under "listDevices", so the codes found by Consult are still
        // there when Create file runs on a later request.
        get { return GetSessionValue<ArrayList>("listDevices"); }
        set { SetSessionValue("listDevices", value); }
    }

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
        // Only the first GET seeds the pickers from the stored filters and starts an empty table
        // and device list.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Minimal", "");
            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            LoadInitialData();
        }
        else
        {
            // Rebinding on postbacks and callbacks lets the grid page and sort without querying
            // again.
            if (_finalresult != null)
            {
                ASPxGridView1.DataSource = _finalresult;
                ASPxGridView1.DataBind();
            }

        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.ImportExport, track.resources.Resources.Localization.Resx.Minimal);
        SetActiveMenuItems("ParentImportExport", "MinimalExportMovements");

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

    private void BuildFinalTable()
    {
        // The device list and the table are reset together, so every code later added to
        // listDevices comes from rows in this same table.
        listDevices = new ArrayList();
        _finalresult = new DataTable();

        // Every column is a string, and BuildConfFile writes them in this order joined by ';'.
        _finalresult.Columns.Add("number", typeof(String));
        _finalresult.Columns.Add("date", typeof(String));
        _finalresult.Columns.Add("hour", typeof(String));
        _finalresult.Columns.Add("x", typeof(String));
        _finalresult.Columns.Add("device", typeof(String));
        _finalresult.Columns.Add("dateHour", typeof(String));
        _finalresult.Columns.Add("pd", typeof(String));
        _finalresult.Columns.Add("extractionDate", typeof(String));
    }

    protected void ButtonImport_Click(object sender, EventArgs e)
    {
        if (ASPxDateEdit2.Date < ASPxDateEdit1.Date) //if endDate < beginDate
        {
            ShowAlertBox(track.resources.Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");//The start date may not exceed the end date
            return;
        }
        // Storing the range makes it the default that the export pages load into their pickers on
        // their next first load.
        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;
        BuildFinalTable();

        // loadData fills the table BuildFinalTable made (the columns the grid and the file read) with the chosen
        // employees' movements of whole days.
        loadData();
        // An empty result brings an info message, but the empty table is still bound, so the grid
        // shows no rows.
        if (_finalresult.Rows.Count == 0)
        {
            ShowAlertBox(track.resources.Resources.Localization.Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info", "");
        }
        ASPxGridView1.DataSource = _finalresult;
        ASPxGridView1.DataBind();
    }

    private void loadData()
    {
        var nodes = SelectionTree.GetSelectedNodesReport();
        foreach (EmployeeReportDto n in nodes)
        {
            LoadEmployeeData(n.IdEmployees.ToString());
        }
    }

    private void LoadEmployeeData(string idEmployee)
    {
        // The range spans whole days, from midnight of the start day to 23:59:59 of the end day,
        // whatever time the pickers hold.
        DateTime initialDate = new DateTime(ASPxDateEdit1.Date.Year, ASPxDateEdit1.Date.Month, ASPxDateEdit1.Date.Day, 0, 0, 0);
        DateTime endDate = new DateTime(ASPxDateEdit2.Date.Year, ASPxDateEdit2.Date.Month, ASPxDateEdit2.Date.Day, 23, 59, 59);

        // Each returned row is read for rhEmployeeNumber, number, date and code. A null or empty
        // result adds nothing.
        DataTable dt = TimeTrackLogic.DbMethods.GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(idEmployee, initialDate, endDate, false);

        if (dt != null && dt.Rows.Count > 0)
        {
            //Hora e data de extração
            DateTime dataExtracao = Convert.ToDateTime(dt.Rows[0]["date"]);

            // Adds one output row per movement, in the order the query returns them.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                _finalresult.Rows.Add();

                // DBNull.ToString() gives "", so a null or empty rhEmployeeNumber falls back to
                // the number column.
                if (dt.Rows[i]["rhEmployeeNumber"].ToString() != "")
                {
                    _finalresult.Rows[_finalresult.Rows.Count - 1]["number"] = dt.Rows[i]["rhEmployeeNumber"].ToString();
                }
                else
                {
                    _finalresult.Rows[_finalresult.Rows.Count - 1]["number"] = dt.Rows[i]["number"].ToString();
                }

                // Convert.ToDateTime throws on a null or unparseable value, and nothing in this
                // method catches it.
                DateTime dataHora = Convert.ToDateTime(dt.Rows[i]["date"]);

                // date and hour split the same moment: 08:15:00 on day 7 of month 3 of year Y
                // gives "Y-03-07" and "08:15:00".
                _finalresult.Rows[_finalresult.Rows.Count - 1]["date"] = dataHora.ToString("yyyy-MM-dd");

                _finalresult.Rows[_finalresult.Rows.Count - 1]["hour"] = dataHora.ToString("HH:mm:ss");

                _finalresult.Rows[_finalresult.Rows.Count - 1]["x"] = "X";
                _finalresult.Rows[_finalresult.Rows.Count - 1]["device"] = dt.Rows[i]["code"].ToString();
                // dateHour joins date and time with no separator between them, for example
                // "Y-03-0708:15:00".
                _finalresult.Rows[_finalresult.Rows.Count - 1]["dateHour"] = dataHora.ToString("yyyy-MM-ddHH:mm:ss");
                _finalresult.Rows[_finalresult.Rows.Count - 1]["pd"] = "PD";
                // Every row of this employee gets as extractionDate the date part of the first
                // returned row, not of the row itself.
                _finalresult.Rows[_finalresult.Rows.Count - 1]["extractionDate"] = dataExtracao.ToString("yyyy-MM-dd");

                // Contains compares the strings, so each device code enters the list once, in
                // order of first appearance across all employees.
                if (listDevices.Contains(dt.Rows[i]["code"].ToString()) == false)
                {
                    listDevices.Add(dt.Rows[i]["code"].ToString());
                }
            }
        }
    }

    protected void ButtonCreate_Click(object sender, EventArgs e)
    {
        // Stops before any file is made when the last Consult left no rows.
        if (_finalresult.Rows.Count == 0) //if the table is empty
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
            DataRow[] deviceRows;

            try
            {
                //processar os dados por equipamento
                foreach (string equipamento in listDevices)
                {
                    // Single quotes in the code are doubled so the DataTable filter expression
                    // stays valid: a code O'X becomes device = 'O''X'.
                    deviceRows = _finalresult.Select("device = '" + equipamento.Replace("'", "''") + "'");

                    // A code with no matching rows gets no file.
                    if (deviceRows != null && deviceRows.Length != 0)
                    {
                        // The file name is the device code, then the current time to the second,
                        // then ".dat": code D1 at 14:05:09 gives "D1YYYYMMDD_140509.dat".
                        Filename = equipamento + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".dat";
                        AppLog.Log.Debug("FileName: " + Filename);

                        string f = Path.Combine(TimeTrackLogic.DownloadsPath, Filename);

                        // The writer is created outside the inner try, so a CreateText failure
                        // skips the remaining devices and lands in the middle catch.
                        StreamWriter sw = File.CreateText(f);

                        try
                        {
                            string valLine;
                            // Each line is number;date;hour;x;device;dateHour;pd;extractionDate,
                            // for example "123;Y-03-07;08:15:00;X;D1;Y-03-0708:15:00;PD;Y-03-07".
                            foreach (DataRow dr in deviceRows)
                            {
                                valLine = dr["number"].ToString() + ";";
                                valLine = valLine + dr["date"].ToString() + ";";
                                valLine = valLine + dr["hour"].ToString() + ";";
                                valLine = valLine + dr["x"].ToString() + ";";
                                valLine = valLine + dr["device"].ToString() + ";";
                                valLine = valLine + dr["dateHour"].ToString() + ";";
                                valLine = valLine + dr["pd"].ToString() + ";";
                                valLine += dr["extractionDate"].ToString();

                                sw.WriteLine(valLine);
                                valLine = string.Empty;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A write failure for one device is logged and alerted, and the loop
                            // then goes on to the next device.
                            AppLog.Log.Error("BuildConfFile", ex);
                            ShowAlertBox(track.resources.Resources.Localization.Resx.ErrorCreatingFile, "error", ""); // "Error creating file."
                        }

                        FileInfo fi = new FileInfo(f);

                        // Each existing file gets its own new-window script, so one Create file
                        // click can open several windows.
                        if (fi.Exists)
                        {
                            string script = TimeTrackLogic.DownloadsUrl + fi.Name;
                            // ScriptManager registers a given type/key pair only once per response, so
                            // each file's window takes a key of its own.
                            ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow" + fi.Name, "window.open('" + script + "','_blank');", true);
                        }
                        // Closing flushes the buffered lines. It runs after the inner catch, so it
                        // happens whether or not writing failed.
                        if (sw != null)
                        {
                            sw.Close();
                        }
                    }
                }
                // Reached once every device in the list has been processed.
                ShowAlertBox(track.resources.Resources.Localization.Resx.FileCreatedSuccess, "Success", "");//"The file was created successfully."
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("BuildConfFile", ex);
                ShowAlertBox(track.resources.Resources.Localization.Resx.ErrorCreatingFile, "Error", "");//"Error creating file."
            }
        }
        catch (Exception ex)
        {
            ShowAlertBox(track.resources.Resources.Localization.Resx.ErrorCreatingFile, "Error", "");//"Error creating file."
            AppLog.Log.Error("", ex);
        }
    }
}

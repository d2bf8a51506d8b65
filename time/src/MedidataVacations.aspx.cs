/*
 * Builds a MEDIDATA vacation export. Consult reads the date range and the employees ticked in
 * SelectionTree, and asks the vacation repository for each employee's vacations. It fills
 * _finalresultForm with one row per vacation, which the grid shows. Create file writes that same
 * table as pipe-separated lines to a text file in the downloads folder and opens the file in a new
 * browser window. The table is rebuilt empty on first load and on each Consult. Page_Load rebinds
 * it to the grid on every postback or callback while it is not null, so Create file writes
 * whatever the last Consult left in it.
 */
using System;
using System.Collections.Generic;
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

public partial class MedidataVacations : BasePageExtended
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
        // The page stops here unless access is granted. The second argument is true only when the
        // app runs in the cloud or the licence includes the exportation module, and the
        // null-conditional checks make a missing logic object or licence count as false.
        if (!ValidateUserAccess(null, TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleExportation == true))
        {
            return;
        }
        // Captions are set on every request, postbacks included, before the first-load branch.
        loadLanguageResources();
        listEmployees = "";
        // Only the first GET seeds the date pickers from the stored filters and creates the empty
        // table; postbacks keep what the user and the last Consult left.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("MEDIDATA", "");
            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            LoadInitialData();
        }
        else
        {
            // Rebinding here lets the grid page, sort or refresh on callbacks without running the
            // query again.
            if (_finalresultForm != null)
            {
                ASPxGridView1.DataSource = _finalresultForm;
                ASPxGridView1.DataBind();
            }
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.ImportExport, track.resources.Resources.Localization.Resx.MEDIDATA);
        SetActiveMenuItems("ParentImportExport", "MEDIDATA");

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
    /// Column names are the contract with BuildConfFile, which reads numFunc, beginDate, endDate,
    /// nDays and year by name. Renaming one here breaks the file writer.
    /// </summary>
    private void BuildFinalTable()
    {
        _finalresultForm = new DataTable();
        _finalresultForm.Columns.Add("idColumn", typeof(int));
        _finalresultForm.Columns.Add("numFunc", typeof(int));
        _finalresultForm.Columns.Add("beginDate", typeof(string));
        _finalresultForm.Columns.Add("endDate", typeof(string));
        _finalresultForm.Columns.Add("nDays", typeof(string));
        _finalresultForm.Columns.Add("year", typeof(string));
    }

    protected void ButtonImport_Click(object sender, EventArgs e)
    {
        // Equal start and end dates pass this check and give a one-day range.
        if (ASPxDateEdit2.Date < ASPxDateEdit1.Date) //if endDate < beginDate
        {
            ShowAlertBox(track.resources.Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");//The start date may not exceed the end date
            return;
        }
        // Saving the range back to EmployeeDetails makes it the default that this page and the
        // other export pages put in their pickers on their next first load.
        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;
        // A fresh table drops the rows of any earlier Consult, so results never pile up across
        // clicks.
        BuildFinalTable();

        loadData();

        ASPxGridView1.DataSource = _finalresultForm;
        ASPxGridView1.DataBind();
    }

    private void loadData()
    {
        // Each selected node gives one employee id. An empty selection leaves the table empty, and
        // Create file then reports that there is no data.
        var nodes = SelectionTree.GetSelectedNodesReport();
        foreach (EmployeeReportDto n in nodes)
        {
            LoadEmployeeData(n.IdEmployees.ToString());
        }
    }

    /// <summary>
    /// Looks the employee up in AuxiliarTables to get its Number, asks the repository for that
    /// employee's vacations in the chosen range, and appends one formatted row per vacation.
    /// </summary>
    private void LoadEmployeeData(string idEmployee)
    {
        // counter restarts at 0 for each employee, so idColumn numbers rows within one employee
        // only: two employees with 2 and 3 vacations give 0,1,0,1,2.
        int counter = 0;
        // The id arrives as a string from loadData and is parsed back here; Guid.Parse throws
        // FormatException if the string is not a GUID.
        Guid selectedEmployee = Guid.Parse(idEmployee);

        List<Guid> list = new List<Guid>();
        list.Add(selectedEmployee);

        EmployeeDto emp = AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == selectedEmployee);
        // An employee missing from the cached list adds no rows and raises no error.
        if (emp == null)
            return;

        // The start is cut to midnight of the chosen day; the end bound comes from
        // AppConstants.GetEndDay applied to the chosen end date.
        DateTime startDate = ASPxDateEdit1.Date.Date;
        DateTime endDate = AppConstants.GetEndDay(ASPxDateEdit2.Date);

        // The list holds just this one id, so each call returns a single employee's vacations; a
        // null result adds nothing.
        List<VacationDto> result = TimeTrackLogic.Logic.VacationRepository.GetVacationListDto(list, startDate, endDate, 1);
        if (result != null)
        {
            foreach (VacationDto registo in result)
            {
                DateTime initialDate = registo.StartDate;

                // Builds year/month/day with month and day padded to two digits by hand: month 3,
                // day 7 of year Y gives "Y/03/07", while month 11, day 25 gives "Y/11/25".
                string sDataI = initialDate.Year.ToString() + "/";
                if (initialDate.Month < 10)
                {
                    sDataI += "0";
                }

                sDataI = sDataI + initialDate.Month.ToString() + "/";

                if (initialDate.Day < 10)
                {
                    sDataI += "0";
                }

                sDataI += initialDate.Day.ToString();

                // The end date gets the same padded year/month/day form.
                DateTime endDateR = registo.EndDate;

                string sDataIF = endDateR.Year.ToString() + "/";
                if (endDateR.Month < 10)
                {
                    sDataIF += "0";
                }

                sDataIF = sDataIF + endDateR.Month.ToString() + "/";

                if (endDateR.Day < 10)
                {
                    sDataIF += "0";
                }

                sDataIF += endDateR.Day.ToString();

                //NDays
                double nDaysApprove = registo.NumberDays;

                // Rows.Add() with no values appends an empty row, and the lines below fill it
                // through the last index; year is always left as an empty string.
                _finalresultForm.Rows.Add();
                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["idColumn"] = counter; //index of the table
                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["beginDate"] = sDataI;
                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["endDate"] = sDataIF; //ate
                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["numFunc"] = emp.Number;
                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["year"] = ""; //begin year of vacations
                // "#0.0" keeps one decimal, so 4 becomes "4.0" and 0.5 becomes "0.5". Under a
                // culture with a comma separator the result is "0,5", which BuildConfFile turns
                // back into a dot.
                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["nDays"] = nDaysApprove.ToString("#0.0"); //NDays

                counter++;
            }
        }
    }

    protected void ButtonCreate_Click(object sender, EventArgs e)
    {
        // Stops before any file is made when the last Consult found no vacations.
        if (_finalresultForm.Rows.Count == 0) //if the table is empty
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
            // Time is given to the minute only, with a unique suffix, so two exports in the same
            // minute do not overwrite each other.
            Filename = "MEDIDATA_" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm") + "_" + Guid.NewGuid().ToString("N") + ".txt";
            AppLog.Log.Debug("FileName: " + Filename);

            // The file is written to the server's downloads folder, and the browser later fetches
            // it from DownloadsUrl under the same name.
            string f = Path.Combine(TimeTrackLogic.DownloadsPath, Filename);

            // File.CreateText creates or overwrites the file and throws if the folder is missing
            // or not writable. That failure falls to the outer catch, which shows the error and
            // logs it.
            StreamWriter sw = File.CreateText(f);

            try
            {
                string valLine;
                // Writes one line per row in table order, fields joined by '|' as
                // numFunc|beginDate|endDate|nDays|year, for example "123|Y/03/07|Y/03/10|4.0|".
                // Each line ends with a bare '|' because year is empty.
                for (int i = 0; i < _finalresultForm.Rows.Count; i++)
                {
                    valLine = _finalresultForm.Rows[i]["numFunc"].ToString();
                    valLine += '|';

                    valLine += _finalresultForm.Rows[i]["beginDate"].ToString();
                    valLine += '|';

                    valLine += _finalresultForm.Rows[i]["endDate"].ToString();
                    valLine += '|';

                    // Only the decimal separator is changed, so the file uses '.' whatever the
                    // server culture.
                    valLine += _finalresultForm.Rows[i]["nDays"].ToString().Replace(',', '.'); ;
                    valLine += '|';

                    valLine += _finalresultForm.Rows[i]["year"].ToString();

                    sw.WriteLine(valLine);
                    valLine = string.Empty;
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
            // This sits after the inner try/catch, so the writer is closed and its buffered lines
            // flushed whether the loop succeeded or an error was caught.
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

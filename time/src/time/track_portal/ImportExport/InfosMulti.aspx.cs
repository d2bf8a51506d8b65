/*
 * Code-behind for a portal page that lists the clock movements of selected employees over a date
 * range and exports them as a fixed-width text file. Page_Load checks module access, sets the
 * labels and, on the first request, restores the saved date filters and builds the empty result
 * tables. ButtonImport_Click validates the dates, collects employee ids from the selection tree,
 * and fills _finalresult11 from the database before binding it to the grid. ButtonCreate_Click
 * then calls BuildConfFile, which reads that same bound table row by row to write one encoded line
 * per movement. It then opens the file's download URL in a new window.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;
using track.resources.Resources.Localization;
using DevExpress.Web;
using track.domain;
using track.infrastructure.logging;
using System.IO;
using track.application.Logic;

namespace time.track_portal.ImportExport
{
    public partial class InfosMulti : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // In the cloud the module flag is forced to true; otherwise it comes from the
            // licence's ModuleExportation, and a null logic object or licence counts as false.
            // When access fails, the page stops here before any controls are set.
            if (!ValidateUserAccess(module: !(TimeTrackLogic?.IsCloud() ?? false) ? (TimeTrackLogic?.fLicence?.ModuleExportation ?? false) : true))
                return;

            loadLanguageResources();

            // On the first GET, the audit entry is written and the date editors are restored from
            // the filters that ButtonImport_Click saves. On callbacks and postbacks, the existing
            // result table is rebound instead.
            if (!IsCallback && !IsPostBack)
            {
                base.AddViewPageAudit("InfosMulti","");
                this.ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                this.ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

                LoadInitialData();
            }
            else
            {
                if (_finalresult11 != null)
                {
                    this.ASPxGridView1.DataSource = _finalresult11;
                    this.ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            // Update breadcrumb with hierarchy: ImportExport > InfosMulti
            UpdateBreadcrumbText(Resx.ImportExport, Resx.InfosMulti);
            
            // Expand the parent menu and highlight the InfosMulti menu item in sidebar
            SetActiveMenuItems("ParentImportExport", "InfosMulti");
            
            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = Resx.InfosMulti;
            ASPxLabel1.Text = Resx.EndDate + ":";
            ASPxLabel5.Text = Resx.StartDate + ":";
            ASPxLabel2.Text = Resx.Employees + ":";
            ButtonImport.Text = Resx.Consult;
            ButtonCreate.Text = Resx.CreateFile;
            ASPxLabel4.Text = Resx.Company + ":";
        }


        private void LoadInitialData()
        {
            BuildFinalTable();
        }

        /// <summary>
        /// The result table also carries the device number, movement type and employee number that the file writer reads.
        /// </summary>
        private void BuildFinalTable()
        {
            // Every column is string-typed. The date column is later parsed back with
            // Convert.ToDateTime, so its text must be a form that parse accepts.
            this._finalresult11 = new DataTable();
            this._finalresult11.Columns.Add("numberEmp", typeof(string));
            this._finalresult11.Columns.Add("deviceName", typeof(string));
            this._finalresult11.Columns.Add("movName", typeof(string));
            this._finalresult11.Columns.Add("date", typeof(string));
            this._finalresult11.Columns.Add("deviceNumber", typeof(string));
            this._finalresult11.Columns.Add("movimentType", typeof(string));
            this._finalresult11.Columns.Add("number", typeof(string));

            this._finalresultForm8 = new DataTable();
            this._finalresultForm8.Columns.Add("numberEmp", typeof(string));
            this._finalresultForm8.Columns.Add("deviceName", typeof(string));
            this._finalresultForm8.Columns.Add("movName", typeof(string));
            this._finalresultForm8.Columns.Add("date", typeof(string));
        }



        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // A range whose end precedes its start is rejected before any filter or table is
            // changed.
            if (this.ASPxDateEdit2.Date < this.ASPxDateEdit1.Date)
            {
                this.ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            // Saving the dates here makes the next first-time load of the page start with the same
            // range.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = this.ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = this.ASPxDateEdit2.Date;

            _finalresult11.Clear();
            _finalresultForm8.Clear();

            // The list must be new before loadData, because loadData only appends to it.
            _emplIds = new List<string>();

            loadData();

            // The same audit message is formatted in four languages, with the selection tree's
            // text and the date range as arguments.
            string ptText = string.Format(Shared.Rm_GetString("ConsultMoviments", "PT"), Shared.Rm_GetString("InfosMulti", "PT"), SelectionTree.DdNodes.Text, this.ASPxDateEdit1.Text, this.ASPxDateEdit2.Text);
            string enText = string.Format(Shared.Rm_GetString("ConsultMoviments", "EN"), Shared.Rm_GetString("InfosMulti", "EN"), SelectionTree.DdNodes.Text, this.ASPxDateEdit1.Text, this.ASPxDateEdit2.Text);
            string frText = string.Format(Shared.Rm_GetString("ConsultMoviments", "FR"), Shared.Rm_GetString("InfosMulti", "FR"), SelectionTree.DdNodes.Text, this.ASPxDateEdit1.Text, this.ASPxDateEdit2.Text);
            string esText = string.Format(Shared.Rm_GetString("ConsultMoviments", "ES"), Shared.Rm_GetString("InfosMulti", "ES"), SelectionTree.DdNodes.Text, this.ASPxDateEdit1.Text, this.ASPxDateEdit2.Text);
            TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, ptText, enText, frText, esText, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            // The query covers whole days, from 00:00:00 on the start day to 23:59:59 on the end
            // day.
            DateTime startDt = new DateTime(this.ASPxDateEdit1.Date.Year, this.ASPxDateEdit1.Date.Month, this.ASPxDateEdit1.Date.Day, 0, 0, 0);
            DateTime endDt = new DateTime(this.ASPxDateEdit2.Date.Year, this.ASPxDateEdit2.Date.Month, this.ASPxDateEdit2.Date.Day, 23, 59, 59);

            DataTable result = TimeTrackLogic.DbMethods.GetMovimentsFromIntervalByEmp(_emplIds, startDt, endDt);
            if (result.Rows.Count > 0)
            {
                foreach (DataRow r in result.Rows)
                {
                    DataRow r1 = this._finalresult11.NewRow();
                    // The employee number is copied into both numberEmp, shown in the grid, and
                    // number, which the file writer pads to five digits.
                    r1["numberEmp"] = r["number"];
                    r1["deviceName"] = r["deviceName"];
                    r1["movName"] = r["mtName"];
                    r1["date"] = r["date"];
                    r1["deviceNumber"] = r["deviceNumber"];
                    r1["movimentType"] = r["movimentType"];
                    r1["number"] = r["number"];

                    this._finalresult11.Rows.Add(r1);
                }
            }

            this.ASPxGridView1.DataSource = _finalresult11;
            this.ASPxGridView1.DataBind();

            // The grid is still bound when empty, so earlier results disappear before the alert is
            // shown.
            if (_finalresult11.Rows.Count == 0)
            {
                ShowAlertBox(Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info");
            }
        }

        private void loadData()
        {
            List<global::track.application.Dtos.Aggregates.EmployeeReportDto> Lemployees = this.SelectionTree.GetSelectedNodesReport();
            foreach (global::track.application.Dtos.Aggregates.EmployeeReportDto emp1 in Lemployees)
            {
                _emplIds.Add(emp1.IdEmployees.ToString());
            }
        }



        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // An empty table ends here, so BuildConfFile always has at least one row to write.
            if (_finalresult11.Rows.Count == 0)
            {
                ShowAlertBox(Resx.TheTableHasNoData, "Error");
                return;
            }

            BuildConfFile();
        }


        private void BuildConfFile()
        {
            try
            {
                StreamWriter sw;

                string ptText = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "PT"), "InfosMULTI");
                string enText = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "EN"), "InfosMULTI");
                string frText = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "FR"), "InfosMULTI");
                string esText = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "ES"), "InfosMULTI");
                TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, ptText, enText, frText, esText, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                string name = "DATOS.M";

                string path = Path.Combine(TimeTrackLogic.DownloadsPath, name);
                // File.CreateText replaces any existing file of that name in the downloads folder.
                sw = File.CreateText(path);

                try
                {
                    System.Text.StringBuilder strArray = new System.Text.StringBuilder();
                    // This is the table Page_Load or ButtonImport_Click bound to the grid, that is
                    // _finalresult11.
                    DataTable dt = (DataTable)this.ASPxGridView1.DataSource;
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // Each line starts with "@", then one character derived from the device
                        // number, then "0".
                        strArray.Append("@");
                        char val = dt.Rows[i]["deviceNumber"].ToString()[0];
                        // Only the first character of the device number is used, and its code is
                        // shifted up by 16. For example, '1' (49) becomes 'A' (65). An empty
                        // device number throws, which lands in the inner catch.
                        val = Convert.ToChar(Convert.ToInt32(val) + 16);
                        strArray.Append(val);
                        strArray.Append("0");

                        Guid n = Guid.Parse(dt.Rows[i]["movimentType"].ToString());
                        // Work entries, entries after a break and overtime entries are written as
                        // B1. Every other movement type is written as B2.
                        if (n == AppIdentifiers.idMovimentsTypeEntryWork || n == AppIdentifiers.idMovimentsTypeEntryAfterBreak || n == AppIdentifiers.idMovimentsTypeEntryExtraHours)
                        {
                            strArray.Append("B1");
                        }
                        else
                        {
                            strArray.Append("B2");
                        }

                        strArray.Append("1");

                        DateTime dt4 = Convert.ToDateTime(dt.Rows[i]["date"]);

                        // The timestamp takes ten digits: year, month, day, hour and minute, two
                        // each. Seconds are dropped.
                        strArray.Append(string.Format("{0:yy}", dt4));
                        strArray.Append(string.Format("{0:MM}", dt4));
                        strArray.Append(string.Format("{0:dd}", dt4));
                        strArray.Append(string.Format("{0:HH}", dt4));
                        strArray.Append(string.Format("{0:mm}", dt4));

                        strArray.Append("0");
                        strArray.Append("000000");

                        // The company code is cut or left-padded to exactly two characters, so "7"
                        // becomes "07", "123" becomes "12" and an empty box becomes "00".
                        string n2 = this.ASPxTextBox1.Text;
                        if (n2.Length > 2)
                        {
                            n2 = n2.Substring(0, 2);
                        }
                        while (n2.Length < 2)
                        {
                            n2 = "0" + n2;
                        }
                        strArray.Append(n2);

                        int id = Convert.ToInt32(dt.Rows[i]["number"]);
                        // The number is zero-padded to at least five digits, so 42 becomes
                        // "00042". Longer numbers are written in full, and non-numeric text throws
                        // into the inner catch.
                        strArray.Append(id.ToString("#00000"));

                        sw.WriteLine(strArray);
                        // The builder is reset after each write so that lines do not accumulate.
                        strArray = new System.Text.StringBuilder("");
                    }

                    FileInfo fi = new FileInfo(path);
                    if (fi.Exists)
                    {
                        // The download link is the downloads URL plus the file name, and it opens
                        // in a new browser window via a startup script.
                        string filePath = TimeTrackLogic.DownloadsUrl + fi.Name;
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow", "window.open('" + filePath + "','_blank');", true);
                    }
                    ShowAlertBox(Resx.FileCreatedSuccess, "Success");
                    dt.Dispose();
                }
                catch (Exception ex)
                {
                    AppLog.Log.Error("BuildConfFile", ex);
                    ShowAlertBox(Resx.ErrorCreatingFile, "Error");
                }
                // The writer is closed after the inner try whether writing succeeded or failed, so
                // lines written before an error remain in the file.
                if (sw != null) sw.Close();
            }
            catch (Exception exx)
            {
                // This outer catch handles failures in the audit call or in creating the file,
                // before any writer exists.
                AppLog.Log.Error("BuildConfFile", exx);
                ShowAlertBox(Resx.ErrorCreatingFile, "Error");
            }
        }
    }
}

/*
 * Lets a user pick employees and a date range, pairs each employee's task-start and task-stop
 * movements into rows of task number, date, time, hours, number and task name, and writes those
 * rows as a pipe-separated text file for download. A search (ButtonImport) fills a DataTable kept
 * in the session. Later postbacks rebind the grid from it, and the create button (ButtonCreate)
 * exports it, so a search must run before an export has rows to write. The chosen dates are saved
 * in the user's filter settings and restored on the next first load, and both the search and the
 * export add a system audit entry in four languages.
 */
using DevExpress.Web;
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Web.UI;
using track.application.Dtos.Aggregates;
using track.application.Logic;
using track.application.Services;
using track.domain;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

namespace time.track_portal.ImportExport
{
    public partial class Calvafen : BasePageExtended
    {
        /// <summary>The table built by the last search, kept in the session for postbacks and the export.</summary>
        DataTable dt
        {
            get => GetSessionValue<DataTable>("Calvafendt");
            set => SetSessionValue("Calvafendt", value);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Access is granted when the installation is cloud or the licence includes the
            // exportation module, and the null-conditional operators treat a missing logic object
            // or licence as no access. When validation fails, nothing else on the page is loaded.
            if (!ValidateUserAccess(null, (TimeTrackLogic?.IsCloud() ?? false) || TimeTrackLogic?.fLicence?.ModuleExportation == true))
                return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Calvafen", "");

                // On first load the page restores the date range the user last searched with,
                // which ButtonImport_Click saves.
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

                LoadInitialData();
            }
            else
            {
                // On postbacks and callbacks the grid is rebound to the session table so it keeps
                // showing the last search. While the session holds no table, the grid stays
                // unbound.
                if (dt != null)
                {
                    ASPxGridView1.DataSource = dt;
                    ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.ImportExport, Resx.Calvafen);
            SetActiveMenuItems("ParentImportExport", "Calvafen");

            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = Resx.Calvafen;
            ASPxLabel1.Text = Resx.EndDate + ":";
            ASPxLabel5.Text = Resx.StartDate + ":";
            ASPxLabel2.Text = Resx.Employees + ":";
            ButtonImport.Text = Resx.Consult;
            ButtonCreate.Text = Resx.CreateFile;
        }

        private void LoadInitialData()
        {
            // Only an empty table with the export columns is built here, so the first view shows
            // no rows and a create attempt reports that there is no data.
            BuildFinalTable();
        }

        private void BuildFinalTable()
        {
            // cria tabela final com os dados da exportação
            dt = new DataTable();
            // All columns are strings because the values are stored already formatted for the
            // export file.
            dt.Columns.Add("taskNumber", typeof(string));
            dt.Columns.Add("date", typeof(string));
            dt.Columns.Add("time", typeof(string));
            dt.Columns.Add("quantity", typeof(string));
            dt.Columns.Add("number", typeof(string));
            dt.Columns.Add("taskName", typeof(string));
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // An end date earlier than the start date stops the search before the saved filters or
            // the table are touched.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            // Clear removes the previous search's rows but keeps the columns, so each search
            // replaces the results rather than appending to them.
            if (dt == null)
                BuildFinalTable();
            dt.Clear();

            // One audit text is built per language, each filled with the page name, the selected
            // node text and the two date texts as displayed.
            string text_PT = string.Format(Shared.Rm_GetString("ConsultMoviments", "PT"), Shared.Rm_GetString("Calvafen", "PT"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string text_EN = string.Format(Shared.Rm_GetString("ConsultMoviments", "EN"), Shared.Rm_GetString("Calvafen", "EN"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string text_FR = string.Format(Shared.Rm_GetString("ConsultMoviments", "FR"), Shared.Rm_GetString("Calvafen", "FR"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string text_ES = string.Format(Shared.Rm_GetString("ConsultMoviments", "ES"), Shared.Rm_GetString("Calvafen", "ES"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);

            TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, text_PT, text_EN, text_FR, text_ES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            loadData();

            ASPxGridView1.DataSource = dt;
            ASPxGridView1.DataBind();
        }

        private void loadData()
        {
            // Rows are appended employee by employee, in the order the selection tree returns the
            // selected nodes.
            foreach (EmployeeReportDto emp in SelectionTree.GetSelectedNodesReport())
                LoadEmployeeData(emp.IdEmployees.ToString());
        }

        private void LoadEmployeeData(string idEmployee)
        {
            // The start is set to 00:00:00 and the end to 23:59:59, so both boundary days are
            // included in full.
            DateTime StartDate = new DateTime(ASPxDateEdit1.Date.Year, ASPxDateEdit1.Date.Month, ASPxDateEdit1.Date.Day, 0, 0, 0);
            DateTime EndDate = new DateTime(ASPxDateEdit2.Date.Year, ASPxDateEdit2.Date.Month, ASPxDateEdit2.Date.Day, 23, 59, 59);

            DataTable movements = TimeTrackLogic.DbMethods.GetLastEmployeeMovimentsWorkCodeFrominterval(idEmployee, StartDate, EndDate);

            for (int j = 0; j < movements.Rows.Count; j++)
            {
                // A row is produced only when a task start is immediately followed by a task stop
                // with the same work code. A start followed by any other row, or a start in the
                // last row, yields nothing. For example, start A, start B, stop B gives one row,
                // for B.
                if (movements.Rows[j]["movimentType"].ToString() == AppIdentifiers.idMovimentsTypeTaskStart.ToString() && movements.Rows.Count > j + 1)
                {
                    if (movements.Rows[j + 1]["movimentType"].ToString() == AppIdentifiers.idMovimentsTypeTaskStop.ToString() && movements.Rows[j]["workCode"].ToString() == movements.Rows[j + 1]["workCode"].ToString())
                    {
                        DateTime StartDateTask = Convert.ToDateTime(movements.Rows[j]["date"]);
                        DateTime EndDateTask = Convert.ToDateTime(movements.Rows[j + 1]["date"]);

                        string taskNumber = movements.Rows[j]["code"].ToString();

                        // When the movement's task has a parent, the parent's code replaces the
                        // task code, but only if the lookup returns at least one row.
                        if (movements.Rows[j]["idParent"].ToString() != "")
                        {
                            DataTable task = TimeTrackLogic.DbMethods.getTaskManagementById(movements.Rows[j]["idParent"].ToString());
                            if (task != null && task.Rows.Count > 0)
                            {
                                taskNumber = task.Rows[0]["code"].ToString();
                            }
                        }

                        // Zeros are added on the left up to six characters, so "123" becomes
                        // "000123". Longer codes are kept unchanged.
                        while (taskNumber.Length < 6)
                            taskNumber = "0" + taskNumber;

                        string date = StartDateTask.ToString("ddMMyyyy");
                        string time = StartDateTask.ToString("HHmmss");
                        // The duration is formatted in hours with at least two integer digits and
                        // two decimals. For example, 8 hours 15 minutes is 8.25, formatted as
                        // "08.25" and written as "08,25". Under a culture that already uses a
                        // comma, Replace changes nothing, and durations of 100 hours or more get
                        // three integer digits.
                        string quantity = (EndDateTask - StartDateTask).TotalHours.ToString("00.00").Replace('.', ',');
                        string number = movements.Rows[j]["number"].ToString();
                        // The number is padded with leading zeros to eight characters in the same
                        // way as the task number.
                        while (number.Length < 8)
                            number = "0" + number;

                        string taskName = movements.Rows[j]["taskName"].ToString();
                        // Only the part after the first " - " is kept, so "A - B" gives "B" and "A
                        // - B - C" also gives "B". Names without the separator stay whole.
                        if (taskName.Contains(" - "))
                            taskName = taskName.Split(new string[] { " - " }, StringSplitOptions.None)[1];

                        // An empty row is added first, and its cells are then filled by column
                        // name through the last row index.
                        dt.Rows.Add();
                        dt.Rows[dt.Rows.Count - 1]["taskNumber"] = taskNumber;
                        dt.Rows[dt.Rows.Count - 1]["date"] = date;
                        dt.Rows[dt.Rows.Count - 1]["time"] = time;
                        dt.Rows[dt.Rows.Count - 1]["quantity"] = quantity;
                        dt.Rows[dt.Rows.Count - 1]["number"] = number;
                        dt.Rows[dt.Rows.Count - 1]["taskName"] = taskName;
                    }
                }
            }
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // An export needs at least one row produced by a search.
            if (dt.Rows.Count == 0)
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
                string text_PT = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "PT"), "Calvafen");
                string text_EN = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "EN"), "Calvafen");
                string text_FR = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "FR"), "Calvafen");
                string text_ES = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "ES"), "Calvafen");

                TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, text_PT, text_EN, text_FR, text_ES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                // The file name is built from the current local time in the pattern yyyyMMdd_HHmm,
                // with each part zero-padded to two digits, inside the downloads path. Two exports
                // in the same minute get the same name, and File.CreateText overwrites the earlier
                // file.
                string url = TimeTrackLogic.DownloadsPath  +
                    @"\Integration_Calvafen_" + DateTime.Now.Year +
                    (DateTime.Now.Month < 10 ? ("0" + DateTime.Now.Month.ToString()) : DateTime.Now.Month.ToString()) +
                    (DateTime.Now.Day < 10 ? ("0" + DateTime.Now.Day.ToString()) : DateTime.Now.Day.ToString()) + "_" +
                    (DateTime.Now.Hour < 10 ? ("0" + DateTime.Now.Hour.ToString()) : DateTime.Now.Hour.ToString()) +
                    (DateTime.Now.Minute < 10 ? ("0" + DateTime.Now.Minute.ToString()) : DateTime.Now.Minute.ToString()) + ".txt";

                try
                {
                    using (StreamWriter sw = File.CreateText(url))
                    {
                        try
                        {
                            StringBuilder line = new StringBuilder();

                            string taskNumber, time, date, number, taskName, quantity;

                            // Each table row becomes one line of six fields joined by "|" in
                            // column order, for example "000123|date|time|08,25|00000042|B".
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                taskNumber = dt.Rows[i]["taskNumber"].ToString();
                                date = dt.Rows[i]["date"].ToString();
                                time = dt.Rows[i]["time"].ToString();
                                quantity = dt.Rows[i]["quantity"].ToString();
                                number = dt.Rows[i]["number"].ToString();
                                taskName = dt.Rows[i]["taskName"].ToString();

                                line.Append(taskNumber + "|");
                                line.Append(date + "|");
                                line.Append(time + "|");
                                line.Append(quantity + "|");
                                line.Append(number + "|");
                                line.Append(taskName);

                                sw.WriteLine(line);
                                // A fresh builder is created for each row so that fields from one
                                // line do not carry into the next.
                                line = new StringBuilder();
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure while writing rows is logged and not rethrown, so whatever
                            // was written before it stays in the file.
                            AppLog.Log.Error("BuildConfFile", ex);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure while creating the file is logged and not rethrown, so execution
                    // still reaches the existence check below.
                    AppLog.Log.Error("BuildConfFile", ex);
                }

                FileInfo fileInfo = new FileInfo(url);

                // The file is opened in a new browser window only if it exists on disk. Its
                // address is the downloads URL followed by the file name.
                if (fileInfo.Exists)
                {
                    string filepath = TimeTrackLogic.DownloadsUrl + fileInfo.Name;
                    ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", "window.open('" + filepath + "','_blank');", true);
                }

                ShowAlertBox(Resx.FileCreatedSuccess, "Success");
            }
            catch
            {
                // Any exception not caught by the inner handlers, such as one from the audit or
                // the name building, shows the error alert instead of the success alert.
                ShowAlertBox(Resx.ErrorCreatingFile, "Error");
            }
        }
    }
}

/*
 * Lists the selected employees' clock punches over a chosen date range as begin/end pairs and
 * exports them to an Excel workbook. On the first request, Page_Load restores the stored date
 * filters and creates the empty result table. ButtonImport_Click rebuilds that table, reads the
 * employees picked in the selection tree, queries their movements, pairs same-day punches into
 * rows and binds them to the grid. ButtonCreate_Click writes the same table's rows to an .xlsx
 * file in the downloads folder and opens it in a new browser window; it rejects an empty table.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Data;
using DevExpress.Web;
using DevExpress.XtraPrinting;
using System.Data.SqlClient;
using track.application.Logic;
using Console = System.Diagnostics.Debug;
using track.infrastructure.logging;
using track.domain;
using track.application;

using System.Web.UI.HtmlControls;
using System.IO;
using System.Web.Services.Description;
using track.infrastructure.notifications;
using static System.Collections.Specialized.BitVector32;

using ClosedXML.Excel;
using ExcelDataReader;

using Microsoft.Owin;
using System.Globalization;



namespace time.track_portal.ImportExport
{
    public partial class CezanneHR : BasePageExtended
    {

        #region events

        protected void Page_Load(object sender, EventArgs e)
        {
           
            // Cloud installations always get access; otherwise the licence's export module flag
            // decides, and a missing logic object or licence counts as no access.
            Nullable<bool> result = result = (TimeTrackLogic?.IsCloud() ?? false) ? true : (TimeTrackLogic?.fLicence?.ModuleExportation ?? false);
            var moduleCheck = result;

           

            // When access is refused, the rest of the page setup is skipped.
            if (!ValidateUserAccess(null, module: moduleCheck)) return;

            // load language resources
            this.loadLanguageResources();


            // The selected-employee list is cleared on every request and is filled only when
            // Consult is clicked.
            this.listEmployees = "";



            // Only on the first request are the audit entry, the date filters and the empty table
            // set up, so postbacks keep what the user entered.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("CezanneHR", "");

              
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;


                // load initial data
                this.LoadInitialData();
            }
            else
            {
                // On postbacks and callbacks the grid is rebound to the current table, if there is
                // one, so paging or sorting shows the last consulted rows.
                if (this._finalresult22 != null)
                {
                    ASPxGridView1.DataSource = this._finalresult22;
                    ASPxGridView1.DataBind();
                }
            }
        }
        private void loadLanguageResources()
        {
            this.UpdateBreadcrumbText(global::track.resources.Resources.Localization.Resx.ImportExport, global::track.resources.Resources.Localization.Resx.CezanneHR);
            this.SetActiveMenuItems("ParentImportExport", "CezanneHR");


            // Applies the shared grid localisation before the page-specific labels and button
            // texts are set.
            ConfigureGridResources(ASPxGridView1);

            this.PageHeaderLabel.Text = global::track.resources.Resources.Localization.Resx.CezanneHR;
            ASPxLabel1.Text = global::track.resources.Resources.Localization.Resx.EndDate + ":";
            ASPxLabel5.Text = global::track.resources.Resources.Localization.Resx.StartDate + ":";
            ASPxLabel2.Text = global::track.resources.Resources.Localization.Resx.Employees + ":";
            this.ButtonImport.Text = global::track.resources.Resources.Localization.Resx.Consult;
            this.ButtonCreate.Text = global::track.resources.Resources.Localization.Resx.CreateFile;
        }

        private void LoadInitialData()
        {
            this.BuildFinalTable();
        }

        /// <summary>
        /// Each call replaces the table with a new, empty one, so rows from an earlier consult
        /// never carry over. The column order must match the object arrays added in
        /// ButtonImport_Click, because rows are added by position.
        /// </summary>
        private void BuildFinalTable()
        {

            _finalresult22 = new DataTable();
            _finalresult22.Rows.Clear();
            _finalresult22.Columns.Clear();

            _finalresult22.Columns.Add("number", typeof(String));
            _finalresult22.Columns.Add("firstName", typeof(string));
            _finalresult22.Columns.Add("lastname", typeof(string));
            _finalresult22.Columns.Add("nameType", typeof(string));
            // "date" is typed DateTime. The rows supply a DateTime parsed from the "dd/MM/yyyy"
            // text with the same culture that produced it.
            _finalresult22.Columns.Add("date", typeof(DateTime));
            _finalresult22.Columns.Add("code", typeof(string));
            _finalresult22.Columns.Add("activity", typeof(string));
            _finalresult22.Columns.Add("timeCode", typeof(string));
            _finalresult22.Columns.Add("beginHour", typeof(string));
            _finalresult22.Columns.Add("endHour", typeof(string));
            _finalresult22.Columns.Add("comments", typeof(string));
            _finalresult22.Columns.Add("action", typeof(string));

        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Equal dates are allowed; only an end date before the start date is rejected, and
            // nothing is queried or stored in that case.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                this.ShowAlertBox(global::track.resources.Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            // Stores the chosen range so that it is restored on the next first load of the page.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            this.BuildFinalTable();
            loadData();

            // The same audit text is built in four languages from the resource strings, the tree's
            // node text and the two dates as the user sees them.
            string ts = String.Format(global::track.application.Logic.Shared.Rm_GetString("ConsultMoviments", "PT"), global::track.application.Logic.Shared.Rm_GetString("CezanneHR", "PT"), this.SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string te = String.Format(global::track.application.Logic.Shared.Rm_GetString("ConsultMoviments", "EN"), global::track.application.Logic.Shared.Rm_GetString("CezanneHR", "EN"), this.SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string tf = String.Format(global::track.application.Logic.Shared.Rm_GetString("ConsultMoviments", "FR"), global::track.application.Logic.Shared.Rm_GetString("CezanneHR", "FR"), this.SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string ti = String.Format(global::track.application.Logic.Shared.Rm_GetString("ConsultMoviments", "ES"), global::track.application.Logic.Shared.Rm_GetString("CezanneHR", "ES"), this.SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, ts, te, tf, ti, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            // The upper bound covers the whole end day: an end date of 31/03 becomes 31/03
            // 23:59:59, while the start is taken from midnight.
            DataTable dtL = TimeTrackLogic.DbMethods.GetEmployeeAllMovimentsByListIdEmployeesAndInterval(this.listEmployees, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));



            if (dtL != null)
            {

                DataView dataView = dtL.DefaultView;
                // Sorting by number groups each employee's punches together. The pairing below
                // also relies on each employee's punches arriving in time order.
                dataView.Sort = "number";
                dtL = dataView.ToTable();


                if (dtL.Rows.Count > 0)
                {
                    // One pending punch is held at a time. An empty workNumber means nothing is
                    // pending, and endTime stays empty until a same-day second punch closes the
                    // pair.
                    String workNumber = "";
                    String workName = "";
                    String lastName = "";
                    // These fields, and the empty lastName, comments and action, are fixed values
                    // written into every output row.
                    String nameType = "Marcações Dordebex";
                    String dateOnly = "";
                    String code = "NX";
                    String activity = "Frequência";
                    String timeCode = "HT";
                    String beginTime = "";
                    String endTime = "";
                    String comments = "";
                    String action = "";

                    for (int i = 0; i < dtL.Rows.Count; i++)
                    {

                        // With no pending punch, this row opens a new pair and its time becomes
                        // the begin time.
                        if (workNumber == "")
                        {
                            workNumber = dtL.Rows[i]["number"].ToString();
                            workName = dtL.Rows[i]["name"].ToString();
                            dateOnly = Convert.ToDateTime(dtL.Rows[i]["date"]).ToString("dd/MM/yyyy");
                            beginTime = Convert.ToDateTime(dtL.Rows[i]["date"]).ToString("HH:mm:ss");
                        }
                        else if (workNumber == dtL.Rows[i]["number"].ToString())
                        {
                            // Days are compared through the formatted day string, so only the
                            // calendar day matters and not the time of day.
                            if(Convert.ToDateTime(dtL.Rows[i]["date"]).ToString("dd/MM/yyyy") == dateOnly)
                            {
                                endTime = Convert.ToDateTime(dtL.Rows[i]["date"]).ToString("HH:mm:ss");
                                _finalresult22.Rows.Add(new object[] { workNumber, workName, lastName, nameType, DateTime.ParseExact(dateOnly, "dd/MM/yyyy", CultureInfo.CurrentCulture), code, activity, timeCode, beginTime, endTime, comments, action });
                                // After a pair is written, all pending state is cleared so the
                                // next row starts a fresh pair.
                                workNumber = "";
                                workName = "";
                                dateOnly = "";
                                beginTime = "";
                                endTime = "";

                            }
                            else
                            {
                                // A pending punch followed by a punch on another day is written
                                // without an end time, and the new punch starts the next pair. For
                                // example, 08:00 and 12:00 on 01/03, then 13:00 on 01/03 and 08:30
                                // on 02/03, give 08:00–12:00, 13:00 with no end, and 08:30 with no
                                // end.
                                _finalresult22.Rows.Add(new object[] { workNumber, workName, lastName, nameType, DateTime.ParseExact(dateOnly, "dd/MM/yyyy", CultureInfo.CurrentCulture), code, activity, timeCode, beginTime, endTime, comments, action });
                                workNumber = dtL.Rows[i]["number"].ToString();
                                workName = dtL.Rows[i]["name"].ToString();
                                dateOnly = Convert.ToDateTime(dtL.Rows[i]["date"]).ToString("dd/MM/yyyy");

                                beginTime = Convert.ToDateTime(dtL.Rows[i]["date"]).ToString("HH:mm:ss");
                            }
                        }
                        else
                        {
                            // A change of employee closes the previous employee's pending punch
                            // with no end time before the new employee's first punch is held.
                            _finalresult22.Rows.Add(new object[] { workNumber, workName, lastName, nameType, DateTime.ParseExact(dateOnly, "dd/MM/yyyy", CultureInfo.CurrentCulture), code, activity, timeCode, beginTime, endTime, comments, action });
                            workNumber = dtL.Rows[i]["number"].ToString();
                            workName = dtL.Rows[i]["name"].ToString();
                            dateOnly = Convert.ToDateTime(dtL.Rows[i]["date"]).ToString("dd/MM/yyyy");
                            beginTime = Convert.ToDateTime(dtL.Rows[i]["date"]).ToString("HH:mm:ss");
                        }
                        
                    }

                    // A pending punch left unpaired at the end is added with no end time.
                    if (workNumber != "")
                        _finalresult22.Rows.Add(new object[] { workNumber, workName, lastName, nameType, DateTime.ParseExact(dateOnly, "dd/MM/yyyy", CultureInfo.CurrentCulture), code, activity, timeCode, beginTime, endTime, comments, action });
                }
            }

            // The message is shown both when the query returns nothing and when it returns no
            // rows, but the grid is still bound to the empty table.
            if (_finalresult22.Rows.Count == 0)
            {
                this.ShowAlertBox(global::track.resources.Resources.Localization.Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info");
            }

            ASPxGridView1.DataSource = this._finalresult22;
            ASPxGridView1.DataBind();

        }


        private void loadData()
        {
            // Gets the selected employee ids from the selection tree in the form the movements
            // query takes.
            this.listEmployees = SelectionTree.GetSelectedIdEmployeesList();
        }

       
        #endregion


        #region buttons

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // Exporting is refused while the table has no rows, for example before any Consult has
            // produced data.
            if(this._finalresult22.Rows.Count == 0)
            {
                this.ShowAlertBox(global::track.resources.Resources.Localization.Resx.TheTableHasNoData, "Error");
                return;
            }

            this.BuildConfFile();
        }

        private void BuildConfFile()
        {
            try
            {

                

                // A timestamp down to the second keeps each export's file name distinct.
                String fileName = "CezanneHR_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".xlsx";

                string ts = String.Format(global::track.application.Logic.Shared.Rm_GetString("ExportFilesIntegration", "PT"), "Cezanne HR");
                string te = String.Format(global::track.application.Logic.Shared.Rm_GetString("ExportFilesIntegration", "EN"), "Cezanne HR");
                string tf = String.Format(global::track.application.Logic.Shared.Rm_GetString("ExportFilesIntegration", "FR"), "Cezanne HR");
                string ti = String.Format(global::track.application.Logic.Shared.Rm_GetString("ExportFilesIntegration", "ES"), "Cezanne HR");
                TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, ts, te, tf, ti, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                AppLog.Log.Debug("FileName: " + fileName);

                String path = Path.Combine(TimeTrackLogic.DownloadsPath, fileName);

                var wbook = new XLWorkbook();
                // The workbook has one worksheet, which AdjustToContents later reaches as
                // Worksheet(1).
                var ws = wbook.Worksheets.Add("CezanneHR"); // Primeira planilha do arquivo

                for (int row = 0; row < this._finalresult22.Rows.Count; row++)
                {
                    // Data starts at worksheet row 4, so table row 0 goes to row 4 and rows 1 to 3
                    // stay empty.
                    var xlrow = ws.Row((4 + row));

                    xlrow.Cell(1).Value = this._finalresult22.Rows[row]["number"].ToString();
                    xlrow.Cell(2).Value = this._finalresult22.Rows[row]["firstName"].ToString();
                    xlrow.Cell(3).Value = this._finalresult22.Rows[row]["lastName"].ToString();
                    xlrow.Cell(4).Value = this._finalresult22.Rows[row]["nameType"].ToString();
                    // The date is written as a DateTime value, unlike the other columns, which are
                    // written as text.
                    xlrow.Cell(5).Value = Convert.ToDateTime(this._finalresult22.Rows[row]["date"]);
                    xlrow.Cell(6).Value = this._finalresult22.Rows[row]["code"].ToString();
                    xlrow.Cell(7).Value = this._finalresult22.Rows[row]["activity"].ToString();
                    xlrow.Cell(8).Value = this._finalresult22.Rows[row]["timeCode"].ToString();

                    // Begin and end times are written as the "HH:mm:ss" strings built during
                    // pairing, and an unpaired punch leaves the end cell empty.
                    xlrow.Cell(9).Value = this._finalresult22.Rows[row]["beginHour"].ToString();
                    xlrow.Cell(9).Style.NumberFormat.Format = "HH:mm:ss";

                    xlrow.Cell(10).Value = this._finalresult22.Rows[row]["endHour"].ToString();
                    xlrow.Cell(10).Style.NumberFormat.Format = "HH:mm:ss";

                    // The last two columns are written as empty cells, not taken from the comments
                    // and action columns.
                    xlrow.Cell(11).Value = "";
                    xlrow.Cell(12).Value = "";
                }

                // Ajustar a largura de cada coluna
                wbook.Worksheet(1).Columns().AdjustToContents();

                wbook.SaveAs(path);


                FileInfo file = new FileInfo(path);
                // The browser is asked to open the file only if it was actually written. The
                // script uses the public downloads URL, not the server path.
                if (file.Exists)
                {
                    var fileURL = TimeTrackLogic.DownloadsUrl + file.Name;
                    System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow", "window.open('" + fileURL + "','_blank');", true);
                }

                // This message is shown whenever no exception occurred, even if the file was not
                // found after saving.
                this.ShowAlertBox(global::track.resources.Resources.Localization.Resx.FileCreatedSuccess, "Success");
            }
            catch (Exception e)
            {
                // Any failure while auditing, building or saving the workbook ends here. The user
                // sees a generic error, and the exception is logged.
                this.ShowAlertBox(global::track.resources.Resources.Localization.Resx.ErrorCreatingFile, "Error");
                AppLog.Log.Error("", e);
            }
        }
        #endregion
    }
}

/*
 * Imports tasks from a pipe-separated text file. The upload saves the file to the temp folder and
 * keeps its path in session. Consult reads each line into dtExcel and shows it, and Import then
 * creates or updates a task-management record for each row. Rows are matched to stored tasks by
 * their code: a match is updated and keeps its stored settings, while an unknown code becomes a
 * new task with the default profile and cost center. A separate button downloads an empty Excel
 * template.
 */
using System;
using System.Data;
using System.IO;
using track.domain;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

namespace time.track_portal.ImportExport
{
    public partial class ImportTasksTxt : BasePageExtended
    {
        /// <summary>
        /// Path of the last uploaded file, kept in session so Consult can read what the upload
        /// request saved.
        /// </summary>
        public string ImportTasksTxtFileName
        {
            get => GetSessionValue<string>("ImportTasksTxtFileName");
            set => SetSessionValue("ImportTasksTxtFileName", value);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess(null, TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleExportation == true))
            {
                return;
            }
            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Tasks");
                LoadData();
                UpdateTempPath();
            }
            else
            {
                // On callbacks and postbacks the grid is rebound from dtExcel so the parsed rows
                // stay visible.
                if (dtExcel != null)
                {
                    ASPxGridView1.DataSource = dtExcel;
                    ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.ImportExport, Resx.Tasks);
            SetActiveMenuItems("ParentImportExport", "MicrosoftExcelMovements");

            PageHeaderLabel.Text = "Tarefas";
            ButtonImport.Text = Resx.Import;
        }

        #region TAB CABLECAR

        /// <summary>
        /// Column order is fixed because Import reads rows by index: 0 is the code, 1 the name, 2
        /// the observations and 3 the expected-hours DateTime. The string copy only feeds the grid.
        /// </summary>
        private void LoadData()
        {
            dtExcel = new DataTable();
            dtExcel.Columns.Add("number", typeof(string));
            dtExcel.Columns.Add("name", typeof(string));
            dtExcel.Columns.Add("observations", typeof(string));
            dtExcel.Columns.Add("expectedHours", typeof(DateTime));
            dtExcel.Columns.Add("expectedHoursStr", typeof(string));
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // There is nothing to import when Consult was never run or found no valid lines.
            if (dtExcel == null || dtExcel.Rows.Count < 1)
            {
                ShowAlertBox(Resx.NoUsersToImportPlease, "Error");
                return;
            }

            try
            {
                AppLog.Log.Debug("Proccess txt file");

                // Rows are saved one at a time inside a single try, so an exception stops the
                // loop, rows already saved stay saved, and the error alert replaces the completion
                // alert.
                for (int i = 0; i < dtExcel.Rows.Count; i++)
                {
                    string strCode = dtExcel.Rows[i][0].ToString();

                    // Only codes that parse as an int are imported; others are logged and skipped.
                    // The code is still passed on as the original string.
                    if (int.TryParse(strCode, out int code))
                    {
                        // A stored task with this code turns the call into an update of that
                        // record. Otherwise id "-1" creates a task whose code is also its barcode,
                        // with the default task profile and cost center, an empty-Guid units id
                        // and zero limits, and the row's name also placed in the slot where the
                        // update passes the stored device name.
                        DataTable dt = TimeTrackLogic.DbMethods.getTaskManagementByCode(strCode);

                        // The update keeps the stored profile, barcode, parent, units, employee
                        // limits, index, cost center, device and employee, and takes only the
                        // name, observations and expected hours from the file.
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            //EDIT
                            TimeTrackLogic.DbMethods.AddOrUpdateTaskManagement(dt.Rows[0]["idTaskManagement"].ToString(), strCode,
                                                        dtExcel.Rows[i][1].ToString(),
                                                        dt.Rows[0]["idTaskManagementProfile"].ToString(), 1,
                                                        dt.Rows[0]["barcodeNumber"].ToString(), dt.Rows[0]["idParent"].ToString(),
                                                        "", dt.Rows[0]["idTaskManagementUnits"].ToString(),
                                                        Convert.ToInt32(dt.Rows[0]["minNumberEmployees"]), Convert.ToInt32(dt.Rows[0]["maxNumberEmployees"]),
                                                        Convert.ToInt32(dt.Rows[0]["taskManagementIndexType"]), Convert.ToInt32(dt.Rows[0]["taskManagementIndexValue"]),
                                                        dt.Rows[0]["idCostCenter"].ToString(), dt.Rows[0]["nameDevice"].ToString(), dtExcel.Rows[i][2].ToString(),
                                                            Convert.ToDateTime(dtExcel.Rows[i][3]), "", "", null, "", dt.Rows[0]["idEmployees"].ToString(), "", "", "", "", "", "", ""
                                                , "", false);
                        }
                        else
                        {
                            //NEW
                            TimeTrackLogic.DbMethods.AddOrUpdateTaskManagement("-1"
                                , strCode,
                                                        dtExcel.Rows[i][1].ToString()
                                                        , AppIdentifiers.idTaskManagementProfileTask.ToString()
                                                        , 1,
                                                        strCode, "", ""
                                                        , Guid.Empty.ToString()
                                                        , 0, 0
                                                        , 0, 0
                                                        , AppIdentifiers.idCostCenter.ToString()
                                                        , dtExcel.Rows[i][1].ToString()
                                                        , dtExcel.Rows[i][2].ToString(),
                                                            Convert.ToDateTime(dtExcel.Rows[i][3]), "", "", null, "", "", "", "", "", "",
                                                             "", "", "", "", false);
                        }
                    }
                    else
                    {
                        AppLog.Log.Debug("Ignore task, code is not a number");
                    }
                }
                ShowAlertBox(Resx.ProcessImportCompleted, "Success");
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error import users from excel", ex);
                ShowAlertBox(Resx.AnErrorOccurredImportProcessMakeSure, "Error");
            }
        }

        /// <summary>
        /// Builds a header-only table with four columns and sends it as an Excel download; failures
        /// are only logged, with no alert.
        /// </summary>
        protected void ASPxButtonExportTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable dt = new DataTable();

                dt.Columns.Add("Código da tarefa", typeof(int));
                dt.Columns.Add("Nº Funcionário", typeof(string));
                dt.Columns.Add("Data - Hora", typeof(string));
                dt.Columns.Add("Entrada/Saída", typeof(string));

                DownloadExcelFile(Resx.ExcelFile, dt);
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("", ex);
            }
        }

        protected void UploadControl_FileUploadComplete(object sender, DevExpress.Web.FileUploadCompleteEventArgs e)
        {
            // Only the file-name part of the client's name is kept and joined to tempPath.
            ImportTasksTxtFileName = tempPath + "\\" + Path.GetFileName(e.UploadedFile.FileName);
            e.UploadedFile.SaveAs(ImportTasksTxtFileName);
        }

        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
            try
            {
                // Clearing first makes each Consult replace the earlier rows instead of adding to
                // them.
                dtExcel.Rows.Clear();

                AppLog.Log.Debug("Proccess file: " + ImportTasksTxtFileName);

                // The check looks for ".txt" anywhere in the path, not only at its end. When it
                // fails nothing is parsed and the grid is not rebound here. With no upload in
                // session the path is null, and this call throws into the outer catch.
                if (ImportTasksTxtFileName.Contains(".txt"))
                {
                    var lines = File.ReadAllLines(ImportTasksTxtFileName);

                    foreach (var item in lines)
                    {
                        var dataSplit = item.Split('|'); // 1271|GIAF - Clean 2023|GIAF|19:16:50
                        // Lines with fewer than four fields are skipped silently, and any fields
                        // after the fourth are ignored.
                        if (dataSplit.Length > 3)
                        {
                            try
                            {
                                // The time is stored as a DateTime on a fixed base day: 19:16:50
                                // parses to about 1156.83 minutes, which gives 19:16:50 on that
                                // day and the string "19:16:50". A value over a day, such as
                                // 1.02:00:00, rolls into the next day, and its string shows only
                                // 02:00:00.
                                DateTime value = new DateTime(2000, 01, 01);
                                var tsValue = TimeSpan.Parse(dataSplit[3]);
                                value = value.AddMinutes(tsValue.TotalMinutes);
                                dtExcel.Rows.Add(dataSplit[0]
                                                       , dataSplit[1]
                                                       , dataSplit[2]
                                                       , value
                                                       , value.ToString("HH:mm:ss"));
                            }
                            catch (Exception ex)
                            {
                                // A line whose time field does not parse is logged and dropped;
                                // the rest of the file still loads.
                                AppLog.Log.Error("", ex);
                            }
                        }
                    }

                    ASPxGridView1.DataSource = dtExcel;
                    ASPxGridView1.DataBind();
                }
            }
            catch (Exception exc)
            {
                // Any other failure, such as a missing file, shows the incoherent-file alert and
                // is logged with its message.
                ShowAlertBox(Resx.ErrorLoadingEmployeesFileIncoherent, "error");
                AppLog.Log.Error("Error open: " + exc.Message, exc);
            }
        }
        #endregion TAB CABLECAR
    }
}

/*
 * Creates or edits an announcement with a title, a body, a publication date, its recipient
 * employees and its attached documents. On the first GET, Page_Load checks access, resets the
 * per-announcement session lists and, when editing, fills the form and lists from the stored
 * record; on every postback or callback it rebinds the document grid from the session list.
 * Uploads and grid inserts or deletes only change that session list, marking documents with IsNew
 * or IsDeleted. ButtonAddNewWarning_Click then writes the announcement and lets SaveFiles and
 * SaveEmployees bring stored documents and recipient links in line with the session state and the
 * tree selection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DevExpress.Web;
using track.domain;
using track.domain.Entities;
using track.domain.Helpers;

    public partial class WarningDetails : BasePageExtended

    {
        /// <summary>
        /// Control fields matching the page markup; the handlers below read and write them
        /// directly.
        /// </summary>
        protected global::time.track_portal.Common_Loading Loading1;
        protected UpdatePanel UpdatePanel1;
        protected ASPxImage PageHeaderImage;
        protected ASPxLabel PageHeaderLabel;
        protected ASPxButton ButtonBack;
        protected ASPxButton ButtonSave;
        protected ASPxLabel ASPxLabel6;
        protected SelectionTree SelectionTree;
        protected ASPxLabel ASPxLabel1;
        protected ASPxTextBox ASPxTextBoxTitle;
        protected ASPxLabel ASPxLabel4;
        protected ASPxDateEdit ASPxDateEditDatePublish;
        protected ASPxCheckBox ASPxCheckBoxSendEmail;
        protected ASPxLabel ASPxLabel2;
        protected ASPxMemo ASPxMemo1;
        protected ASPxGridView ASPxGridView1;
        protected GridViewCommandColumnCustomButton processOnServerDownloadButton;
        protected GridViewCommandColumnCustomButton deleteButton;
        public List<WarningDocumentDto> WarningDocumentDtoList
        {
            // These lists live in session state, not view state, so they last across postbacks and
            // callbacks. Page_Load replaces them only on the first GET (InitData, then BindDetails
            // for an edit). Each announcement has its own lists (the idWarning of the request, none
            // when creating), so tabs open on different announcements in one session keep theirs.
            get { return GetSessionValue<List<WarningDocumentDto>>(nameof(WarningDocumentDtoList) + Request.QueryString["idWarning"]); }
            set { SetSessionValue(nameof(WarningDocumentDtoList) + Request.QueryString["idWarning"], value); }
        }
        public List<EmployeeWarningDto> EmployeeWarningDtoList
        {
            get { return GetSessionValue<List<EmployeeWarningDto>>(nameof(EmployeeWarningDtoList) + Request.QueryString["idWarning"]); }
            set { SetSessionValue(nameof(EmployeeWarningDtoList) + Request.QueryString["idWarning"], value); }
        }
        /// <summary>
        /// Unlike the two lists, this key has no idWarning suffix, so one value is shared by every
        /// announcement open in the session. ASPxUploadDocument_FileUploadComplete stores a full
        /// temp path here, and ASPxGridView1_RowInserting reads the file and then clears the value.
        /// </summary>
        public string WarningDocumentFileName
        {
            get { return GetSessionValue<string>(nameof(WarningDocumentFileName)); }
            set { SetSessionValue(nameof(WarningDocumentFileName), value); }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // If access is refused nothing else runs, not even the label text setup.
            if (!ValidateUserAccess()) return;
            // Runs on every request, before the first-GET branch, so labels and grid texts are set
            // on postbacks and callbacks too.
            loadLanguageResources();
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("QuickAnnouncements");
                // Runs before the permission check and resets both lists for this idWarning, so
                // documents uploaded under an earlier load of the same announcement are discarded.
                InitData();
                // Only the presence of the key decides the mode: "?idWarning=" with an empty value
                // counts as an edit and then fails the TryParse below.
                bool isNew = Request.QueryString["idWarning"] == null;
                // Creating needs the create function and editing needs the update function, so a
                // user holding only one can open just that mode.
                if ((!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalWarningsCreate) && isNew) || (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalWarningsUpdate) && !isNew))
                {
                    ShowAlertBox(track.resources.Resources.Localization.Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
                    return;
                }

                UpdateTempPath();
                if (!isNew)
                {
                    if (Guid.TryParse(Request.QueryString["idWarning"], out Guid idWarning))
                    {
                        WarningDto warningDto = TimeTrackLogic.Logic.CrudService.Get<WarningDto>(idWarning);
                        if (warningDto == null)
                        {
                            ShowAlertBox(track.resources.Resources.Localization.Resx.Buzzer + " " + track.resources.Resources.Localization.Resx.NotFoundF, "Warning", "WarningList.aspx");
                            return;
                        }

                        BindDetails(warningDto);
                    }
                    else
                    {
                        ShowAlertBox(track.resources.Resources.Localization.Resx.TheIdIsNotValid, "Warning", "WarningList.aspx");
                        return;
                    }
                }
            }
            else
            {
                // Postbacks and callbacks rebind from session so the grid has its rows when its
                // events, such as custom buttons or row deletes, are handled.
                BindGridView();
            }
        }

        /// <summary>
        /// Documents flagged IsDeleted stay in the session list so SaveFiles can remove them from
        /// storage, but are hidden from the grid.
        /// </summary>
        private void BindGridView()
        {
            ASPxGridView1.DataSource = WarningDocumentDtoList.Where(x => !x.IsDeleted).ToList();
            ASPxGridView1.DataBind();
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.Messages, track.resources.Resources.Localization.Resx.QuickAnnouncements);
            SetActiveMenuItems("ParentMessages", "QuickAnnouncements");
            PageHeaderLabel.Text = track.resources.Resources.Localization.Resx.QuickAnnouncements;

            ASPxLabel6.Text = track.resources.Resources.Localization.Resx.Department + ":";
            ASPxLabel1.Text = "*" + track.resources.Resources.Localization.Resx.Title + ":";
            ASPxLabel4.Text = "*" + track.resources.Resources.Localization.Resx.PublicationDate + ":";
            ASPxLabel2.Text = track.resources.Resources.Localization.Resx.MessageBody + ":";

            ButtonSave.Text = track.resources.Resources.Localization.Resx.Save;
            ButtonBack.Text = track.resources.Resources.Localization.Resx.Back;
            ASPxCheckBoxSendEmail.Text = track.resources.Resources.Localization.Resx.SendEmail;
            ConfigureGridResources(ASPxGridView1);
        }

        private void BindDetails(WarningDto warningDto)
        {
            // Every double and single quote is removed for display, the same stripping the save
            // applies, so `Team's "day"` shows as `Teams day`.
            ASPxTextBoxTitle.Text = warningDto.Title.Replace("\"", "").Replace("'", "");
            ASPxMemo1.Text = warningDto.Description.Replace("\"", "").Replace("'", "");
            ASPxDateEditDatePublish.Date = warningDto.PublishDate;

            // The stored recipient links become the baseline that SaveEmployees compares the tree
            // selection against on save.
            EmployeeWarningDtoList = TimeTrackLogic.Logic.CrudService.GetByColumn<EmployeeWarningDto>(warningDto.IdWarnings, "idWarnings").ToList();

            List<track.domain.Entities.TreeDto> selectedEmployees = new List<track.domain.Entities.TreeDto>();
            if (EmployeeWarningDtoList != null && EmployeeWarningDtoList.Count > 0)
            {
                // ToDictionary expects IdEmployees to be unique among these rows. A recipient
                // whose id has no row here is not shown as selected in the tree but stays in the
                // session list, so unless it is selected again, SaveEmployees deletes it on save.
                Dictionary<Guid, string> employeeDict = AuxiliarTables.Employees.ToDictionary(row => row.IdEmployees, row => row.Name);

                foreach (var employee in EmployeeWarningDtoList)
                {
                    if (employeeDict.TryGetValue(employee.IdEmployees, out string employeeName))
                    {
                        selectedEmployees.Add(new track.domain.Entities.TreeDto { Id = employee.IdEmployees, Name = employeeName });
                    }
                }
            }

            SelectionTree.SetCustomSelection(selectedEmployees);

            // Stored documents enter the session list without IsNew, so SaveFiles writes them
            // again only if a handler later flags them deleted or edited.
            WarningDocumentDtoList = TimeTrackLogic.Logic.CrudService.GetByColumn<WarningDocumentDto>(warningDto.IdWarnings, "idWarnings").ToList();
            BindGridView();
        }

        private void InitData()
        {
            // New announcements default to today's date with no time; for an edit, BindDetails
            // overwrites it.
            ASPxDateEditDatePublish.Date = DateTime.Now.Date;
            WarningDocumentDtoList = new List<WarningDocumentDto>();
            EmployeeWarningDtoList = new List<EmployeeWarningDto>();
        }
        /// <summary>
        /// Checks run in order: title, body, at least one selected employee, then the create or
        /// update permission again on this postback, independent of the GET check.
        /// </summary>
        protected void ButtonAddNewWarning_Click(object sender, EventArgs e)
        {
            // Only an exactly empty string fails; a title of spaces passes.
            if (ASPxTextBoxTitle.Text.CompareTo(string.Empty) == 0)
            {
                ShowAlertBox(track.resources.Resources.Localization.Resx.PleaseEnterATitleInTheNotice, "Info");
                return;
            }

            if (ASPxMemo1.Text.CompareTo(string.Empty) == 0)
            {
                ShowAlertBox(track.resources.Resources.Localization.Resx.PleasePutABodyInTheMessage, "Info");
                return;
            }

            List<Guid> employeesSelected = SelectionTree.GetSelectedEmployees();
            if (employeesSelected.Count == 0)
            {
                ShowAlertBox(track.resources.Resources.Localization.Resx.YouMustSelectAnEmployee, "Warning");
                return;
            }

            bool isNew = Request.QueryString["idWarning"] == null;
            if ((!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalWarningsCreate) && isNew) || (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalWarningsUpdate) && !isNew))
            {
                ShowAlertBox(track.resources.Resources.Localization.Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
                return;
            }
            // The parsed id is used only in edit mode; a new announcement starts from an empty
            // WarningDto.
            Guid idWarning = Request.QueryString["idWarning"].GetGuid();
            // An edit reloads the stored record, so fields not on this form keep their stored
            // values.
            WarningDto warningDto = isNew ? new WarningDto() : TimeTrackLogic.Logic.CrudService.Get<WarningDto>(idWarning);
            warningDto.Title = ASPxTextBoxTitle.Text.Replace("\"", "").Replace("'", "");
            warningDto.Description = ASPxMemo1.Text.Replace("\"", "").Replace("'", "");
            // The time part is dropped, so only the calendar day is stored.
            warningDto.PublishDate = ASPxDateEditDatePublish.Date.Date;
            if (isNew)
            {
                // The author is set to the signed-in employee only on creation and is not changed
                // on edits.
                warningDto.IdEmployees = EmployeeDetails.IdEmployee;
            }

            bool result;
            if (isNew)
            {
                result = TimeTrackLogic.Logic.CrudService.Add(warningDto);
            }
            else
            {
                result = TimeTrackLogic.Logic.CrudService.Update(warningDto);
            }

            // Documents and recipients are written only after the announcement write succeeds;
            // SaveFiles runs before SaveEmployees, both with the same selection, and their
            // individual results are not checked.
            if (result)
            {
                SaveFiles(employeesSelected, warningDto.IdWarnings);
                SaveEmployees(employeesSelected, warningDto.IdWarnings);
                if (isNew)
                {
                    // Emails go out only for a new announcement, and SendEmail further requires
                    // the checkbox.
                    SendEmail(employeesSelected, warningDto.Title, warningDto.Description);
                    ShowAlertBox(track.resources.Resources.Localization.Resx.NoticeWillComeIntoForceOnTheDay + " " + warningDto.PublishDate.Date.ToString("yyyy-MM-dd") + "!", "Success", "WarningList.aspx");
                }
                else
                {
                    ShowAlertBox(track.resources.Resources.Localization.Resx.DataUpdatedSuccessfully, "Success", "WarningList.aspx");
                }
            }
            else
            {
                // The two failures use different messages: a specific add error for creation and
                // the generic Warning text for an update.
                if (isNew) ShowAlertBox(track.resources.Resources.Localization.Resx.ErrorAddingWarning, "Error");
                else ShowAlertBox(track.resources.Resources.Localization.Resx.Warning, "Error");
            }
        }
        /// <summary>
        /// Compares the selection with the loaded links as two sets. Example: stored {A, B} and
        /// selected {B, C} add a link for C, delete A's link and leave B alone. For a new
        /// announcement the list from InitData is empty, so every selected employee is added.
        /// </summary>
        private void SaveEmployees(List<Guid> employeesSelected, Guid idWarnings)
        {
            HashSet<Guid> selectedIds = new HashSet<Guid>(employeesSelected);

            HashSet<Guid> existingIds = new HashSet<Guid>(EmployeeWarningDtoList.Select(x => x.IdEmployees));

            List<Guid> toAdd = employeesSelected.Where(x => !existingIds.Contains(x)).ToList();

            List<EmployeeWarningDto> toDelete = EmployeeWarningDtoList
                .Where(x => !selectedIds.Contains(x.IdEmployees))
                .ToList();

            foreach (Guid employeeId in toAdd)
            {
                TimeTrackLogic.Logic.CrudService.Add(new EmployeeWarningDto { IdWarnings = idWarnings, IdEmployees = employeeId, CreatedAt = DateTime.Now });
            }

            foreach (var item in toDelete)
            {
                // Deletion uses the link row's own id, not the employee id.
                TimeTrackLogic.Logic.CrudService.Delete<EmployeeWarningDto>(item.IdEmployeeWarnings);
            }
        }
        private void SaveFiles(List<Guid> employeesSelected, Guid idWarnings)
        {
            // Each document is handled by its session flags in this order: IsNew, then IsDeleted,
            // then IsEdited. A document flagged both new and deleted is skipped, and one
            // with no flag set is left as it is.
            foreach (WarningDocumentDto documentDto in WarningDocumentDtoList)
            {
                if (documentDto.IsNew)
                {
                    if (documentDto.IsDeleted) continue;
                    // The announcement id passed in becomes the parent of each new document before
                    // it is added.
                    documentDto.IdWarnings = idWarnings;
                    TimeTrackLogic.Logic.CrudService.Add(documentDto);

                    // Each new document is linked to every selected employee, using the document
                    // id after Add.
                    foreach (Guid employee in employeesSelected)
                    {
                        TimeTrackLogic.Logic.CrudService.Add(new WarningDocumentEmployeeDto { IdWarningsDocuments = documentDto.IdWarningsDocuments, IdEmployees = employee });
                    }
                }
                else if (documentDto.IsDeleted)
                {
                    // The document row is deleted first, then each of its employee links is looked
                    // up and deleted.
                    TimeTrackLogic.Logic.CrudService.Delete<WarningDocumentDto>(documentDto.IdWarningsDocuments);

                    foreach (WarningDocumentEmployeeDto docEmp in TimeTrackLogic.Logic.CrudService.GetByColumn<WarningDocumentEmployeeDto>(documentDto.IdWarningsDocuments, "idWarningsDocuments").ToList())
                    {
                        TimeTrackLogic.Logic.CrudService.Delete<WarningDocumentEmployeeDto>(docEmp.Id);
                    }
                }
                else if (documentDto.IsEdited)
                {
                    TimeTrackLogic.Logic.CrudService.Update(documentDto);

                    List<WarningDocumentEmployeeDto> existingEmployees = TimeTrackLogic.Logic.CrudService.GetByColumn<WarningDocumentEmployeeDto>(documentDto.IdWarningsDocuments, "idWarningsDocuments").ToList();

                    HashSet<Guid> selectedIds = new HashSet<Guid>(employeesSelected);
                    HashSet<Guid> existingIds = new HashSet<Guid>(existingEmployees.Select(x => x.IdEmployees));

                    List<Guid> employeesToAdd = employeesSelected.Where(x => !existingIds.Contains(x)).ToList();
                    List<WarningDocumentEmployeeDto> toDelete = existingEmployees
                        .Where(x => !selectedIds.Contains(x.IdEmployees))
                        .ToList();

                    foreach (Guid employee in employeesToAdd)
                    {
                        TimeTrackLogic.Logic.CrudService.Add(new WarningDocumentEmployeeDto { IdWarningsDocuments = documentDto.IdWarningsDocuments, IdEmployees = employee });
                    }

                    foreach (var item in toDelete)
                    {
                        TimeTrackLogic.Logic.CrudService.Delete<WarningDocumentEmployeeDto>(item.Id);
                    }
                }
            }
        }
        /// <summary>
        /// Nothing is sent unless the checkbox is ticked. For each selected employee found in
        /// AuxiliarTables.Employees it uses the company address, falling back to the personal one,
        /// and skips the employee when the chosen address is an empty string.
        /// </summary>
        private void SendEmail(List<Guid> employeesSelected, string title, string description)
        {
            if (ASPxCheckBoxSendEmail.Checked)
            {
                foreach (var idEmployee in employeesSelected)
                {
                    string emailTo = string.Empty;
                    EmployeeDto dto = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployee);
                    if (dto != null)
                    {
                        emailTo = dto.CompanyEmailDecrypt;
                        // The fallback triggers only on an exact empty string.
                        if (emailTo == "")
                        {
                            emailTo = dto.PersonalEmailDecrypt;
                        }
                        if (emailTo != "")
                        {
                            Core.AddAlertEmailToEmployee(Guid.Empty, emailTo, title, description, string.Empty, false, false, false);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Builds the department tree depth first: for the given row it adds, as expanded child
        /// nodes, every department whose idFather equals its idDepartment, stores that id in the
        /// node Name, and recurses into each child until a department has none.
        /// </summary>
        public void PopulateTree(DataRow dr, TreeViewNode pNode, DataTable loggedEmployeeDepartments)
        {
            // The id is put inside single quotes in a DataTable.Select filter string.
            foreach (DataRow cdr in loggedEmployeeDepartments.Select("idFather = '" + dr["idDepartment"].ToString() + "'"))
            {
                TreeViewNode node = new TreeViewNode(cdr["name"].ToString());
                node.Name = cdr["idDepartment"].ToString();
                node.Expanded = true;
                pNode.Nodes.Add(node);
                PopulateTree(cdr, node, loggedEmployeeDepartments);
            }
        }
        protected void ButtonBack_Click(object sender, EventArgs e)
        {
            // Leaves without saving; the session lists stay in session.
            Response.Redirect("~/Warnings/WarningList.aspx");
        }
        #region Files
        protected void UploadControl_FileUploadComplete(object sender, FileUploadCompleteEventArgs e)
        {
            // The saved short file name, or an empty string for an invalid upload, goes back to
            // the client as callback data.
            e.CallbackData = SavePostedFile(e.UploadedFile);
        }
        /// <summary>
        /// Writes the upload into tempPath, overwriting any file with the same name, then adds a
        /// new document holding the uploaded bytes to the session list. The stored DocumentName is
        /// the client's FileName as sent, while the disk file uses only its last path part.
        /// </summary>
        private string SavePostedFile(UploadedFile uploadedFile)
        {
            if (!uploadedFile.IsValid)
                return string.Empty;

            string fileName = System.IO.Path.GetFileName(uploadedFile.FileName);
            string fullPath = tempPath + "\\" + fileName;
            uploadedFile.SaveAs(fullPath, true);

            // Without a session list the file is still written to disk but is not added as a
            // document.
            if (WarningDocumentDtoList != null)
            {
                WarningDocumentDtoList.Add(new WarningDocumentDto { IsNew = true, DocumentBytes = uploadedFile.FileBytes, DocumentName = uploadedFile.FileName });
                BindGridView();
            }

            return fileName;
        }
        /// <summary>
        /// Only processOnServerDownloadButton is handled here. The document's bytes are written
        /// under the downloads folder, and the resulting URL is passed to the client through the
        /// cpOpenWindowUrl JS property.
        /// </summary>
        protected void ASPxGridView1_CustomButtonCallback(object sender, DevExpress.Web.ASPxGridViewCustomButtonCallbackEventArgs e)
        {
            if (e.ButtonID == "processOnServerDownloadButton")
            {
                Guid idWarningsDocuments = ASPxGridView1.GetRowValues(e.VisibleIndex, "IdWarningsDocuments").GetGuid();
                WarningDocumentDto dto = WarningDocumentDtoList.FirstOrDefault(x => x.IdWarningsDocuments == idWarningsDocuments);
                if (dto != null && dto.DocumentBytes != null && dto.DocumentBytes.Length > 0)
                {
                    // A folder per document id keeps same-named files of different documents
                    // apart.
                    string filePath = System.IO.Path.Combine(TimeTrackLogic.DownloadsPath, idWarningsDocuments.ToString(), System.IO.Path.GetFileName(dto.DocumentName));
                    track.application.Helpers.FileHelper.EnsureDirectoryExists(filePath);

                    // FileMode.Create replaces any earlier copy of the same file.
                    using (var fileStream = new System.IO.FileStream(filePath, System.IO.FileMode.Create))
                    {
                        fileStream.Write(dto.DocumentBytes, 0, dto.DocumentBytes.Length);
                        fileStream.Close();
                    }

                    System.IO.FileInfo fileInfo = new System.IO.FileInfo(filePath);
                    if (fileInfo.Exists)
                    {
                        // The URL is built by plain concatenation, so DownloadsUrl must already
                        // end with a separator, as in "<DownloadsUrl><id>/<name>".
                        string path = TimeTrackLogic.DownloadsUrl + idWarningsDocuments + "/" + fileInfo.Name;
                        ASPxGridView1.JSProperties["cpOpenWindowUrl"] = path;
                    }
                }
            }
        }
        /// <summary>
        /// Builds a new document from the temp file named in WarningDocumentFileName and adds it to
        /// the session list. The grid's own insert is always cancelled because rows live only in
        /// session. If the path is set but the file is missing, nothing is added and the path is
        /// not cleared.
        /// </summary>
        protected void ASPxGridView1_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
        {
            WarningDocumentDto newDocument = new WarningDocumentDto { IsNew = true };

            if (!string.IsNullOrEmpty(WarningDocumentFileName))
            {
                newDocument.DocumentBytes = new byte[0];
                if (System.IO.File.Exists(WarningDocumentFileName))
                {
                    newDocument.DocumentName = System.IO.Path.GetFileName(WarningDocumentFileName);

                    System.IO.FileStream fs = new System.IO.FileStream(WarningDocumentFileName, System.IO.FileMode.Open);
                    newDocument.DocumentBytes = new byte[fs.Length];
                    fs.Read(newDocument.DocumentBytes, 0, (int)fs.Length);
                    fs.Close();

                    // Clearing the path means the next insert needs a fresh upload, which
                    // RowValidating enforces.
                    WarningDocumentFileName = string.Empty;

                    WarningDocumentDtoList.Add(newDocument);
                    BindGridView();
                }
            }

            e.Cancel = true;
            ASPxGridView1.CancelEdit();
        }
        /// <summary>
        /// Deletion only flags the session document and cancels the grid's own delete. SaveFiles
        /// then deletes a stored document, while a document that was never saved is just skipped.
        /// </summary>
        protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
        {
            Guid id = (Guid)e.Keys["IdWarningsDocuments"];
            WarningDocumentDto existingDocument = WarningDocumentDtoList.FirstOrDefault(x => x.IdWarningsDocuments == id);
            if (existingDocument != null)
            {
                existingDocument.IsDeleted = true;
            }

            e.Cancel = true;
            BindGridView();
        }
        /// <summary>
        /// Rejects an insert when no document has been uploaded yet, marking the DocumentName cell
        /// and appending a row message that includes the column caption.
        /// </summary>
        protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
        {
            if (string.IsNullOrEmpty(WarningDocumentFileName))
            {
                e.Errors[ASPxGridView1.Columns["DocumentName"]] = "Campo obrigatório";
                e.RowError += "O campo '" + ASPxGridView1.Columns["DocumentName"].Caption + "' é obrigatório. ";
            }
        }
        /// <summary>
        /// Second upload path: the file is saved into tempPath and only its full path is kept in
        /// session. The document itself is created later by ASPxGridView1_RowInserting, and the
        /// client's file name goes back as callback data.
        /// </summary>
        protected void ASPxUploadDocument_FileUploadComplete(object sender, DevExpress.Web.FileUploadCompleteEventArgs e)
        {
            if (e.UploadedFile.IsValid)
            {
                string fileName = System.IO.Path.GetFileName(e.UploadedFile.FileName);
                string targetPath = System.IO.Path.Combine(tempPath, fileName);
                e.UploadedFile.SaveAs(targetPath);
                WarningDocumentFileName = targetPath;

                e.CallbackData = e.UploadedFile.FileName;
            }
        }
        #endregion
    }

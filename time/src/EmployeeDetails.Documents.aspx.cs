/*
 * Code-behind for an employee page's task, document-type, salary, document and aptitude-exam
 * grids. Grid insert, update and delete events build or look up DTOs, persist them through
 * CrudService and mirror the change in the matching EmployeeAggregate list. They then cancel the
 * grid's own data operation and rebind. File uploads save to tempPath and leave the saved path in
 * SalaryFileName or DocumentFileName, which the next salary or document insert or update reads
 * into DocumentBytes and then clears, so an upload must finish before the row is saved. Downloads
 * write the stored bytes under DownloadsPath and open the matching DownloadsUrl in a new window.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.domain.Entities;
using track.domain.Enums;
using track.infrastructure.logging;
using Resources = track.resources.Resources;
using DevExpress.Web;
using DevExpress.Web.Data;

#endregion

public partial class EmployeeDetails : BasePageExtended
{

	#region ASPxGridViewEmployeeTaskManagement

	/// <summary>
	/// Deletes every selected task row from the server and the aggregate, then rebinds. The success
	/// alert appears only when no Delete call returned false.
	/// </summary>
	protected void ASPxButtonDeleteEmployeeTaskManagement_Click(object sender, EventArgs e)
	{
		try
		{
			// Returns the key values of the selected rows only; an empty selection stops here with
			// a warning and no rebind.
			var selectedRows = ASPxGridViewEmployeeTaskManagement.GetSelectedFieldValues("IdEmployeesTaskManagement");
			if (selectedRows.Count == 0)
			{
				ShowAlertBox(Resources.Localization.Resx.YouHaveToChooseALineToDelete, "Warning", "");
				return;
			}

			// Stays true when no selected id matches the aggregate, so the success alert still
			// shows in that case.
			var allDeleted = true;

			// Each selected key is parsed back to a Guid. Ids not found in the aggregate are
			// skipped. The server delete runs before the list removal, so if it throws or fails,
			// the list still holds the row.
			foreach (object row in selectedRows)
			{
				// Guid.Parse throws on a value that is not a Guid; the catch below logs it, and
				// rows deleted before that point stay deleted without the grid being rebound.
				var idToDelete = Guid.Parse(row.ToString());
				var item = EmployeeAggregate.EmployeeTaskManagementList.FirstOrDefault(x => x.IdEmployeesTaskManagement == idToDelete);
				if (item != null)
				{
					if (TimeTrackLogic.Logic.CrudService.Delete<EmployeeTaskManagementDto>(idToDelete))
						EmployeeAggregate.EmployeeTaskManagementList.Remove(item);
					else
						allDeleted = false;
				}
			}
			// Any failed Delete suppresses the alert but the grid is still rebound, so rows that
			// were deleted disappear while failed ones remain visible.
			if (allDeleted)
				ShowAlertBox(string.Format(Resources.Localization.Resx.DeletedSuccessfullyPersonalized, Resources.Localization.Resx.CityOfWork), "Success", "");
			BindEmployeeTaskManagement();
		}
		catch (Exception ex)
		{
			// Only logged; the user gets no alert and the grid is not rebound after an exception.
			AppLog.Log.Error("Error delete EmployeeTaskManagement! ", ex);
		}
	}

	#endregion

	#region ASPxGridViewEmployeeDocumentType 
	/// <summary>
	/// The Guid cast throws if IdDocumentsType is null; RowValidating flags that case first so the
	/// grid does not reach this handler with it.
	/// </summary>
	protected void ASPxGridViewEmployeeDocumentType_RowInserting(object sender, ASPxDataInsertingEventArgs e)
	{
		var item = new EmployeeDocumentTypeDto()
		{
			IdEmployees = EmployeeAggregate.Employee.IdEmployees,			
			IdDocumentsType = (Guid)e.NewValues["IdDocumentsType"]
		};

		// The DTO is persisted first and then added to the aggregate list that the bind method
		// presumably shows, keeping the page state in step with the server.
		TimeTrackLogic.Logic.CrudService.Add(item);
		EmployeeAggregate.EmployeeDocumentTypeList.Add(item);
		// Cancelling stops the grid from running its own insert against its data source, since the
		// row is already saved; CancelEdit then closes the edit form.
		e.Cancel = true;
		ASPxGridViewEmployeeDocumentType.CancelEdit();
		BindEmployeeDocumentType();
	}

	/// <summary>
	/// Unlike the button handlers, a false result from Delete here leaves the row in place with no
	/// message shown.
	/// </summary>
	protected void ASPxGridViewEmployeeDocumentType_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
	{
		var idToDelete = (Guid)e.Keys["Id"];
		var item = EmployeeAggregate.EmployeeDocumentTypeList.FirstOrDefault(x => x.Id == idToDelete);
		if (item != null)
		{
			if (TimeTrackLogic.Logic.CrudService.Delete<EmployeeDocumentTypeDto>(idToDelete))
				EmployeeAggregate.EmployeeDocumentTypeList.Remove(item);
		}
		// Always cancelled, because the delete is done by CrudService and the aggregate, not by
		// the grid's data source.
		e.Cancel = true;
		BindEmployeeDocumentType();
	}


	/// <summary>
	/// Each missing field gets an error on its column plus a sentence appended to RowError; any
	/// error keeps the grid in edit mode and blocks RowInserting.
	/// </summary>
	protected void ASPxGridViewEmployeeDocumentType_RowValidating(object sender, ASPxDataValidationEventArgs e)
	{
		if (e.NewValues["IdDocumentsType"] == null)
		{
			e.Errors[ASPxGridViewEmployeeDocumentType.Columns["IdDocumentsType"]] = "Campo obrigatório";
			e.RowError += "O campo '" + ASPxGridViewEmployeeDocumentType.Columns["IdDocumentsType"].Caption + "' é obrigatório. ";
		}

	}

	/// <summary>
	/// Same flow as the task delete button, keyed on the Id field and the document-type list.
	/// </summary>
	protected void ASPxButtonDeleteEmployeeDocumentType_Click(object sender, EventArgs e)
	{
		try
		{
			var selectedRows = ASPxGridViewEmployeeDocumentType.GetSelectedFieldValues("Id");
			if (selectedRows.Count == 0)
			{
				ShowAlertBox(Resources.Localization.Resx.YouHaveToChooseALineToDelete, "Warning", "");
				return;
			}

			var allDeleted = true;

			foreach (object row in selectedRows)
			{
				var idToDelete = Guid.Parse(row.ToString());
				var item = EmployeeAggregate.EmployeeDocumentTypeList.FirstOrDefault(x => x.Id == idToDelete);
				if (item != null)
				{
					if (TimeTrackLogic.Logic.CrudService.Delete<EmployeeDocumentTypeDto>(idToDelete))
						EmployeeAggregate.EmployeeDocumentTypeList.Remove(item);
					else
						allDeleted = false;
				}
			}
			if (allDeleted)
				ShowAlertBox(string.Format(Resources.Localization.Resx.DeletedSuccessfullyPersonalized, Resources.Localization.Resx.CityOfWork), "Success", "");
			BindEmployeeDocumentType();
		}
		catch (Exception ex)
		{
			AppLog.Log.Error("Error delete EmployeeDocumentType! ", ex);
		}
	}

	#endregion

	#region ASPxGridViewEmployeeSalary 
	/// <summary>
	/// Convert.ToSingle accepts any boxed numeric value from the editor, for example a decimal
	/// 1500.50 becomes 1500.5f.
	/// </summary>
	protected void ASPxGridViewEmployeeSalary_RowInserting(object sender, ASPxDataInsertingEventArgs e)
	{
		var item = new EmployeeSalaryDto()
		{
			IdEmployees = EmployeeAggregate.Employee.IdEmployees,
			IdSalaryType = (Guid)e.NewValues["IdSalaryType"],
			Date = (DateTime)e.NewValues["Date"],
			Value = Convert.ToSingle(e.NewValues["Value"])
		};

		// SalaryFileName is set only by the salary upload handler; with no pending upload,
		// DocumentBytes and DocumentName are left unset.
		if (!string.IsNullOrEmpty(SalaryFileName))
		{
			// Starts as an empty array, so if the temp file is gone the row still saves and the
			// download button later reports that no file exists.
			item.DocumentBytes = new byte[0];

			// uploaded
			if (File.Exists(SalaryFileName))
			{
				item.DocumentName = Path.GetFileName(SalaryFileName);
				var stream = new FileStream(SalaryFileName, FileMode.Open);
				// The whole file is read into one buffer sized from the stream length; the int
				// cast bounds it to lengths that fit in an int.
				item.DocumentBytes = new byte[stream.Length];
				stream.Read(item.DocumentBytes, 0, (int)stream.Length);
				stream.Close();
			}
		}
		// Cleared whether or not a file was read, so the same upload is not attached to the next
		// salary row.
		SalaryFileName = string.Empty;

		TimeTrackLogic.Logic.CrudService.Add(item);
		EmployeeAggregate.EmployeeSalaryList.Add(item);
		e.Cancel = true;
		ASPxGridViewEmployeeSalary.CancelEdit();
		BindEmployeeSalary();
	}

	/// <summary>
	/// Delete for a single salary row; the aggregate keeps the row when Delete returns false.
	/// </summary>
	protected void ASPxGridViewEmployeeSalary_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
	{
		var idToDelete = (Guid)e.Keys["IdEmployeesSalary"];
		var item = EmployeeAggregate.EmployeeSalaryList.FirstOrDefault(x => x.IdEmployeesSalary == idToDelete);
		if (item != null)
		{
			if (TimeTrackLogic.Logic.CrudService.Delete<EmployeeSalaryDto>(idToDelete))
				EmployeeAggregate.EmployeeSalaryList.Remove(item);
		}
		e.Cancel = true;
		BindEmployeeSalary();
	}

	/// <summary>
	/// Edits the aggregate's own DTO in place and sends it to Update, so the list shows the new
	/// values without re-adding anything.
	/// </summary>
	protected void ASPxGridViewEmployeeSalary_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
	{
		var idToUpdate = (Guid)e.Keys["IdEmployeesSalary"];
		var item = EmployeeAggregate.EmployeeSalaryList.FirstOrDefault(x => x.IdEmployeesSalary == idToUpdate);
		if (item != null)
		{
			item.IdSalaryType = (Guid)e.NewValues["IdSalaryType"];
			item.Date = (DateTime)e.NewValues["Date"];
			item.Value = Convert.ToSingle(e.NewValues["Value"]);

			// Without a pending upload the existing DocumentBytes and DocumentName are kept; with
			// one, they are replaced.
			if (!string.IsNullOrEmpty(SalaryFileName))
			{
				item.DocumentBytes = new byte[0];

				// uploaded
				if (File.Exists(SalaryFileName))
				{
					item.DocumentName = Path.GetFileName(SalaryFileName);
					var stream = new FileStream(SalaryFileName, FileMode.Open);
					item.DocumentBytes = new byte[stream.Length];
					stream.Read(item.DocumentBytes, 0, (int)stream.Length);
					stream.Close();
				}
			}

			TimeTrackLogic.Logic.CrudService.Update(item);
			// Cleared only when the row was found, so an upload made for a row missing from the
			// aggregate stays pending for the next save.
			SalaryFileName = string.Empty;
		}
		e.Cancel = true;
		ASPxGridViewEmployeeSalary.CancelEdit();
		BindEmployeeSalary();
	}

	/// <summary>
	/// Type, date and value are required; an error on any of them keeps both inserts and updates
	/// from running.
	/// </summary>
	protected void ASPxGridViewEmployeeSalary_RowValidating(object sender, ASPxDataValidationEventArgs e)
	{
		if (e.NewValues["IdSalaryType"] == null)
		{
			e.Errors[ASPxGridViewEmployeeSalary.Columns["IdSalaryType"]] = "Campo obrigatório";
			e.RowError += "O campo '" + ASPxGridViewEmployeeSalary.Columns["IdSalaryType"].Caption + "' é obrigatório. ";
		}
		if (e.NewValues["Date"] == null)
		{
			e.Errors[ASPxGridViewEmployeeSalary.Columns["Date"]] = "Campo obrigatório";
			e.RowError += "O campo '" + ASPxGridViewEmployeeSalary.Columns["Date"].Caption + "' é obrigatório. ";
		}
		if (e.NewValues["Value"] == null)
		{
			e.Errors[ASPxGridViewEmployeeSalary.Columns["Value"]] = "Campo obrigatório";
			e.RowError += "O campo '" + ASPxGridViewEmployeeSalary.Columns["Value"].Caption + "' é obrigatório. ";
		}
		if (e.NewValues["IdSalaryType"] == null)
		{
			e.Errors[ASPxGridViewEmployeeSalary.Columns["IdSalaryType"]] = "Campo obrigatório";
			e.RowError += "O campo '" + ASPxGridViewEmployeeSalary.Columns["IdSalaryType"].Caption + "' é obrigatório. ";
		}
	}

	protected void ASPxGridViewEmployeeSalary_InitNewRow(object sender, ASPxDataInitNewRowEventArgs e)
	{
		// Defaults a new salary row to today with the time stripped and a value of zero.
		e.NewValues["Date"] = DateTime.Now.Date;
		e.NewValues["Value"] = 0;
	}

	/// <summary>
	/// Same multi-row delete flow as the other delete buttons, over the salary list.
	/// </summary>
	protected void ASPxButtonDeleteEmployeeSalary_Click(object sender, EventArgs e)
	{
		try
		{
			var selectedRows = ASPxGridViewEmployeeSalary.GetSelectedFieldValues("IdEmployeesSalary");
			if (selectedRows.Count == 0)
			{
				ShowAlertBox(Resources.Localization.Resx.YouHaveToChooseALineToDelete, "Warning", "");
				return;
			}

			var allDeleted = true;

			foreach (object row in selectedRows)
			{
				var idToDelete = Guid.Parse(row.ToString());
				var item = EmployeeAggregate.EmployeeSalaryList.FirstOrDefault(x => x.IdEmployeesSalary == idToDelete);
				if (item != null)
				{
					if (TimeTrackLogic.Logic.CrudService.Delete<EmployeeSalaryDto>(idToDelete))
						EmployeeAggregate.EmployeeSalaryList.Remove(item);
					else
						allDeleted = false;
				}
			}
			if (allDeleted)
				ShowAlertBox(string.Format(Resources.Localization.Resx.DeletedSuccessfullyPersonalized, Resources.Localization.Resx.CityOfWork), "Success", "");
			BindEmployeeSalary();
		}
		catch (Exception ex)
		{
			AppLog.Log.Error("Error delete EmployeeSalary! ", ex);
		}
	}

	/// <summary>
	/// Requires exactly one selected salary row, writes its stored bytes to disk and opens the
	/// file's URL in a new browser window.
	/// </summary>
	protected void ASPxButtonSalaryDownload_Click(object sender, EventArgs e)
	{
		try
		{
			var selectedRows = ASPxGridViewEmployeeSalary.GetSelectedFieldValues("IdEmployeesSalary");
			if (selectedRows.Count == 0)
			{
				ShowAlertBox("Tem de escolher uma linha para fazer download!", "Warning", "");
				return;
			}
			if (selectedRows.Count > 1)
			{
				ShowAlertBox("Só pode escolher uma linha para fazer download!", "Warning", "");
				return;
			}

			var idEmployeesSalary = selectedRows[0].ToString();
			var employeeSalary = EmployeeAggregate.EmployeeSalaryList.FirstOrDefault(x => x.IdEmployeesSalary == Guid.Parse(idEmployeesSalary));
			if (employeeSalary != null)
			{
				// Null or empty bytes mean no file was attached, including rows saved while the
				// temp file was missing.
				if (employeeSalary.DocumentBytes == null || employeeSalary.DocumentBytes.Length == 0)
				{
					ShowAlertBox("Não existe ficheiro na linha selecionada!", "Warning", "");
					return;
				}

				// The path is DownloadsPath, then the row's Guid as a folder, then the stored
				// name, so files with the same name from different rows do not collide.
				var downloadPath = Path.Combine(TimeTrackLogic.DownloadsPath, idEmployeesSalary, employeeSalary.DocumentName);
				// FileStream cannot create a file in a missing directory, so this runs before the
				// file is opened.
				FileHelper.EnsureDirectoryExists(downloadPath);
				// FileMode.Create overwrites a file left by an earlier download of the same row.
				var stream = new FileStream(downloadPath, FileMode.Create);
				stream.Write(employeeSalary.DocumentBytes, 0, employeeSalary.DocumentBytes.Length);
				stream.Close();
				var file = new FileInfo(downloadPath);
				if (file.Exists)
				{
					// Only '+' is escaped in the file name, for example "a+b.pdf" becomes
					// ".../a%2Bb.pdf"; other characters pass through unchanged.
					string url = TimeTrackLogic.DownloadsUrl + idEmployeesSalary + "/" + file.Name.Replace("+", "%2B");
					// JavaScriptStringEncode escapes quotes and backslashes so the URL stays
					// inside the single-quoted script literal.
					ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", "window.open('" + HttpUtility.JavaScriptStringEncode(url) + "','_blank');", true);
				}
			}
		}
		catch (Exception ex)
		{
			// Logged with an empty message and no alert to the user.
			AppLog.Log.Error("", ex);
		}
	}

	/// <summary>
	/// Runs when the upload control finishes; it saves the file and records the path for the next
	/// salary insert or update.
	/// </summary>
	protected void ASPxUploadSalary_FileUploadComplete(object sender, DevExpress.Web.FileUploadCompleteEventArgs e)
	{
		if (e.UploadedFile.IsValid)
		{
			// GetFileName drops any directory part the client sent, so the file always lands
			// directly in tempPath.
			string fileName = Path.GetFileName(e.UploadedFile.FileName);
			string savePath = Path.Combine(tempPath, fileName);
			// Files are stored under their original names, so a second upload with the same name
			// overwrites the first.
			e.UploadedFile.SaveAs(savePath);
			SalaryFileName = savePath;
			// Sends the original file name back to the client through the callback.
			e.CallbackData = e.UploadedFile.FileName;
		}
	}

	#endregion

	#region ASPxGridViewDocument 
	/// <summary>
	/// Builds the document from the grid values and the pending upload, persists it and adds it to
	/// the aggregate's document list.
	/// </summary>
	protected void ASPxGridViewDocument_RowInserting(object sender, ASPxDataInsertingEventArgs e)
	{
		var item = new DocumentDto()
		{
			IdEmployee = EmployeeAggregate.Employee.IdEmployees,
			IdDocumentsType = (Guid)e.NewValues["IdDocumentsType"],
			ExpirationDate = (DateTime)e.NewValues["ExpirationDate"],
		};

		if (!string.IsNullOrEmpty(DocumentFileName))
		{
			item.DocumentBytes = new byte[0];

			// uploaded
			if (File.Exists(DocumentFileName))
			{
				item.Name = Path.GetFileName(DocumentFileName);
				// Path is set to the bare file name, the same as Name, not to the temp location.
				item.Path = item.Name;
				var stream = new FileStream(DocumentFileName, FileMode.Open);
				item.DocumentBytes = new byte[stream.Length];
				stream.Read(item.DocumentBytes, 0, (int)stream.Length);
				stream.Close();
			}
		}
		// Cleared even when the file was missing, so the next document save needs a fresh upload.
		DocumentFileName = string.Empty;

		TimeTrackLogic.Logic.CrudService.Add(item);
		EmployeeAggregate.DocumentList.Add(item);
		e.Cancel = true;
		ASPxGridViewDocument.CancelEdit();
		BindDocument();
	}

	protected void ASPxGridViewDocument_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
	{
		// Delete for a single document row; a false result leaves the row in the aggregate without
		// any message.
		var idToDelete = (Guid)e.Keys["IdDocuments"];
		var item = EmployeeAggregate.DocumentList.FirstOrDefault(x => x.IdDocuments == idToDelete);
		if (item != null)
		{
			if (TimeTrackLogic.Logic.CrudService.Delete<DocumentDto>(idToDelete))
				EmployeeAggregate.DocumentList.Remove(item);
		}
		e.Cancel = true;
		BindDocument();
	}

	/// <summary>
	/// Type and expiration date are overwritten from the editor; the file content changes only when
	/// a new upload is pending.
	/// </summary>
	protected void ASPxGridViewDocument_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
	{
		var idToUpdate = (Guid)e.Keys["IdDocuments"];
		var item = EmployeeAggregate.DocumentList.FirstOrDefault(x => x.IdDocuments == idToUpdate);
		if (item != null)
		{
			item.IdDocumentsType = (Guid)e.NewValues["IdDocumentsType"];
			item.ExpirationDate = (DateTime)e.NewValues["ExpirationDate"];

			if (!string.IsNullOrEmpty(DocumentFileName))
			{
				item.DocumentBytes = new byte[0];

				// uploaded
				if (File.Exists(DocumentFileName))
				{
					item.Name = Path.GetFileName(DocumentFileName);
					item.Path = item.Name;
					var stream = new FileStream(DocumentFileName, FileMode.Open);
					item.DocumentBytes = new byte[stream.Length];
					stream.Read(item.DocumentBytes, 0, (int)stream.Length);
					stream.Close();
				}
			}
			TimeTrackLogic.Logic.CrudService.Update(item);
			// Cleared only after a found row is updated; a miss leaves the pending upload for the
			// next save.
			DocumentFileName = string.Empty;
		}
		e.Cancel = true;
		ASPxGridViewDocument.CancelEdit();
		BindDocument();
	}

	/// <summary>
	/// Besides type and expiration date, a pending upload is required, so both new and edited
	/// documents must carry a freshly uploaded file before saving.
	/// </summary>
	protected void ASPxGridViewDocument_RowValidating(object sender, ASPxDataValidationEventArgs e)
	{
		if (e.NewValues["IdDocumentsType"] == null)
		{
			e.Errors[ASPxGridViewDocument.Columns["IdDocumentsType"]] = "Campo obrigatório";
			e.RowError += "O campo '" + ASPxGridViewDocument.Columns["IdDocumentsType"].Caption + "' é obrigatório. ";
		}
		if (e.NewValues["ExpirationDate"] == null)
		{
			e.Errors[ASPxGridViewDocument.Columns["ExpirationDate"]] = "Campo obrigatório";
			e.RowError += "O campo '" + ASPxGridViewDocument.Columns["ExpirationDate"].Caption + "' é obrigatório. ";
		}
		if (string.IsNullOrEmpty(DocumentFileName))
		{
			e.Errors[ASPxGridViewDocument.Columns["Name"]] = "Campo obrigatório";
			e.RowError += "O campo '" + ASPxGridViewDocument.Columns["Name"].Caption + "' é obrigatório. ";
		}
	}

	protected void ASPxGridViewDocument_InitNewRow(object sender, ASPxDataInitNewRowEventArgs e)
	{
		// Defaults the expiration date of a new document to today with the time stripped.
		e.NewValues["ExpirationDate"] = DateTime.Now.Date;
	}

	/// <summary>
	/// Same multi-row delete flow as the other delete buttons, over the document list.
	/// </summary>
	protected void ASPxButtonDeleteDocument_Click(object sender, EventArgs e)
	{
		try
		{
			var selectedRows = ASPxGridViewDocument.GetSelectedFieldValues("IdDocuments");
			if (selectedRows.Count == 0)
			{
				ShowAlertBox(Resources.Localization.Resx.YouHaveToChooseALineToDelete, "Warning", "");
				return;
			}

			var allDeleted = true;

			foreach (object row in selectedRows)
			{
				var idToDelete = Guid.Parse(row.ToString());
				var item = EmployeeAggregate.DocumentList.FirstOrDefault(x => x.IdDocuments == idToDelete);
				if (item != null)
				{
					if (TimeTrackLogic.Logic.CrudService.Delete<DocumentDto>(idToDelete))
						EmployeeAggregate.DocumentList.Remove(item);
					else
						allDeleted = false;
				}
			}
			if (allDeleted)
				ShowAlertBox(string.Format(Resources.Localization.Resx.DeletedSuccessfullyPersonalized, Resources.Localization.Resx.CityOfWork), "Success", "");
			BindDocument();
		}
		catch (Exception ex)
		{
			AppLog.Log.Error("Error delete Document! ", ex);
		}
	}

	/// <summary>
	/// Requires exactly one selected document and writes its bytes to disk before opening its URL.
	/// </summary>
	protected void ASPxButtonDownloadDocument_Click(object sender, EventArgs e)
	{
		try
		{
			var selectedRows = ASPxGridViewDocument.GetSelectedFieldValues("IdDocuments");
			if (selectedRows.Count == 0)
			{
				ShowAlertBox(Resources.Localization.Resx.YouMustChooseLineToEdit, "Warning", "");
				return;
			}

			if (selectedRows.Count > 1)
			{
				ShowAlertBox(Resources.Localization.Resx.YouCanOnlySelectOneRecordToUpdate, "Warning", "");
				return;
			}

			var selectedDocument = selectedRows[0].ToString();
			var document = EmployeeAggregate.DocumentList.FirstOrDefault(x => x.IdDocuments == Guid.Parse(selectedDocument));
			if (document != null)
			{
				// Unlike the salary download, a document without bytes returns silently with no
				// alert.
				if (document.DocumentBytes == null || document.DocumentBytes.Length == 0)
				{
					return;
				}

				// GetFileName keeps only the last segment of the stored name before it is used in
				// the disk path and the URL.
				var fileName = Path.GetFileName(document.Name);

				var downloadPath = Path.Combine(TimeTrackLogic.DownloadsPath, selectedDocument, fileName);
				FileHelper.EnsureDirectoryExists(downloadPath);
				var stream = new FileStream(downloadPath, FileMode.Create);
				stream.Write(document.DocumentBytes, 0, document.DocumentBytes.Length);
				stream.Close();
				var file = new FileInfo(downloadPath);
				if (file.Exists)
				{
					string url = TimeTrackLogic.DownloadsUrl + selectedDocument + "/" + file.Name.Replace("+", "%2B");
					ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", "window.open('" + HttpUtility.JavaScriptStringEncode(url) + "','_blank');", true);
				}
			}
		}
		catch (Exception ex)
		{
			// Logged with an empty message and no alert to the user.
			AppLog.Log.Error("", ex);
		}
	}

	/// <summary>
	/// Same save-to-temp flow as the salary upload, but it records DocumentFileName, which the
	/// document grid's validation and save handlers read.
	/// </summary>
	protected void ASPxUploadDocument_FileUploadComplete(object sender, DevExpress.Web.FileUploadCompleteEventArgs e)
	{
		if (e.UploadedFile.IsValid)
		{
			string fileName = Path.GetFileName(e.UploadedFile.FileName);
			string savePath = Path.Combine(tempPath, fileName);
			e.UploadedFile.SaveAs(savePath);
			DocumentFileName = savePath;
			e.CallbackData = e.UploadedFile.FileName;
		}
	}

	#endregion

	#region ASPxGridViewAptitudeExamEmployee 
	/// <summary>
	/// Description may be empty and is stored as an empty string rather than null; the other casts
	/// throw if their editors are empty.
	/// </summary>
	protected void ASPxGridViewAptitudeExamEmployee_RowInserting(object sender, ASPxDataInsertingEventArgs e)
	{
		var item = new AptitudeExamEmployeeDto()
		{
			IdEmployee = EmployeeAggregate.Employee.IdEmployees,
			IdAptitudeExam = (Guid)e.NewValues["IdAptitudeExam"],
			ExameDate = (DateTime)e.NewValues["ExameDate"],
			ExpirationDate = (DateTime)e.NewValues["ExpirationDate"],
			Description = e.NewValues["Description"] == null ? string.Empty : e.NewValues["Description"].ToString(),
		};

		TimeTrackLogic.Logic.CrudService.Add(item);
		EmployeeAggregate.AptitudeExamEmployeeList.Add(item);
		// Cancelled for the same reason as the other inserts, since CrudService has already saved
		// the row.
		e.Cancel = true;
		ASPxGridViewAptitudeExamEmployee.CancelEdit();
		BindAptitudeExamEmployee();
	}

	/// <summary>
	/// Delete for a single exam row; the aggregate keeps the row when Delete returns false.
	/// </summary>
	protected void ASPxGridViewAptitudeExamEmployee_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
	{
		var idToDelete = (Guid)e.Keys["IdAptitudeExamsEmployee"];
		var item = EmployeeAggregate.AptitudeExamEmployeeList.FirstOrDefault(x => x.IdAptitudeExamsEmployee == idToDelete);
		if (item != null)
		{
			if (TimeTrackLogic.Logic.CrudService.Delete<AptitudeExamEmployeeDto>(idToDelete))
				EmployeeAggregate.AptitudeExamEmployeeList.Remove(item);
		}
		e.Cancel = true;
		BindAptitudeExamEmployee();
	}

	/// <summary>
	/// Overwrites all four editable fields on the aggregate's DTO and persists it; this grid has no
	/// file handling.
	/// </summary>
	protected void ASPxGridViewAptitudeExamEmployee_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
	{
		var idToUpdate = (Guid)e.Keys["IdAptitudeExamsEmployee"];
		var item = EmployeeAggregate.AptitudeExamEmployeeList.FirstOrDefault(x => x.IdAptitudeExamsEmployee == idToUpdate);
		if (item != null)
		{

			item.IdAptitudeExam = (Guid)e.NewValues["IdAptitudeExam"];
			item.ExameDate = (DateTime)e.NewValues["ExameDate"];
			item.ExpirationDate = (DateTime)e.NewValues["ExpirationDate"];
			item.Description = e.NewValues["Description"] == null ? string.Empty : e.NewValues["Description"].ToString();

			TimeTrackLogic.Logic.CrudService.Update(item);
		}
		e.Cancel = true;
		ASPxGridViewAptitudeExamEmployee.CancelEdit();
		BindAptitudeExamEmployee();
	}

	#endregion

}

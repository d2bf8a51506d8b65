/*
 * Edits one expense for an employee. On first load it fills form defaults, and when the query
 * string carries an id it loads that expense and its attachments. Attachments are held in a
 * session list: uploads add to it, deletes flag entries, and the grid shows only unflagged ones.
 * Saving validates the form, adds or updates the expense, then walks the list to add new
 * attachments and remove flagged stored ones. Download writes an attachment's bytes under the
 * downloads path and opens its URL in a new window.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using System.IO;
using Resources = track.resources.Resources;

public partial class ExpenseDetails : BasePageExtended
{
    /// <summary>
    /// Held in session so uploads, deletes and the final save share one list across postbacks and
    /// callbacks. loadInitialData resets it and BindDetails replaces it.
    /// </summary>
    public List<ExpenseAttachmentDto> ExpenseAttachmentList
    {
        get { return GetSessionValue<List<ExpenseAttachmentDto>>("ExpenseAttachmentList"); }
        set { SetSessionValue("ExpenseAttachmentList", value); }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Stops the whole request, grid binding included, when the access check fails.
        if (!ValidateUserAccess()) { return; }

        // Setup runs only on the first request, because repeating it on postbacks would overwrite
        // posted values and empty the attachment list.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Expenses", "");

            // No id means create mode. ButtonNew_Click repeats this same test to choose between
            // Add and Update.
            var isNew = Request.QueryString["id"] == null;
            loadLanguageResources();
            // Defaults are set before BindDetails, so stored values replace them; for example,
            // today's date gives way to the saved RequestDate.
            loadInitialData();

            if (!isNew)
            {
                Guid id;
                var sucess = Guid.TryParse(Request.QueryString["id"], out id);

                if (!sucess)
                {
                    // A malformed id such as "abc" shows a warning and sends the user back to the
                    // list.
                    ShowAlertBox(Resources.Localization.Resx.TheIdIsNotValid, "Warning", "ExpenseList.aspx");
                    return;
                }

                BindDetails(id);
            }
        }

        // Rebinds on every request, including postbacks and callbacks, so the grid always reflects
        // the current session list.
        BindGridView();
    }

    private void loadInitialData()
    {
        UpdateTempPath();

        // Starts empty so attachments left from an earlier expense in the same session do not
        // appear.
        ExpenseAttachmentList = new List<ExpenseAttachmentDto>();

        ASPxDateEditRequestDate.Date = DateTime.Now.Date;

        ASPxComboBoxExpenseTypes.Items.Clear();
        ASPxComboBoxExpenseTypes.DataSource = TimeTrackLogic.Logic.AuxiliarTables.ExpenseTypes;
        ASPxComboBoxExpenseTypes.DataBind();

        ASPxSpinEditRequestedValue.Value = 0;

        // Users with this role flag get no employee picker; ButtonNew_Click then uses their own
        // employee id.
        if (EmployeeDetails.Role.OnlyIsDataBool)
        {
            ASPxLabelEmployee.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            SelectionTree.TreeDeps.Visible = false;
        }
    }

    private void BindGridView()
    {
        // Flagged entries stay in the list but are hidden, so the save can still find and delete
        // them.
        ASPxGridViewExpenseAttachments.DataSource = ExpenseAttachmentList.Where(x => x.IsDeleted == false).ToList();
        ASPxGridViewExpenseAttachments.DataBind();
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Employees, "Despesas");
        SetActiveMenuItems("ParentEmployees", "Expenses");

        PageHeaderLabel.Text = "Despesas";

        ASPxLabelEmployee.Text = "*" + Resources.Localization.Resx.Employee + ":";
        ButtonSave.Text = Resources.Localization.Resx.Save;
        ButtonBack.Text = Resources.Localization.Resx.Back;
        LabelFiles.Text = Resources.Localization.Resx.File;
        ASPxLabelDescription.Text = Resources.Localization.Resx.Description + ":";

        ConfigureGridResources(ASPxGridViewExpenseAttachments, AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCitiesUpdate, AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCitiesDelete, AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCitiesCreate);
    }

    private void BindDetails(Guid id)
    {
        // If nothing is found, the form keeps the defaults from loadInitialData.
        var data = CrudService.Get<ExpenseDto>(id);
        if (data != null)
        {
            ASPxMemoDescription.Text = data.Description;
            ASPxDateEditRequestDate.Date = data.RequestDate;

            // The tree is focused only when the employee is in the current user's EmployeeList.
            var found = EmployeeDetails.EmployeeList.FirstOrDefault(x => x.IdEmployees == data.IdEmployees);
            if (found != null)
                this.SelectionTree.SetFocusedNode(data.IdEmployees, found.Name);

            ASPxSpinEditRequestedValue.Value = data.RequestedValue;
            ASPxComboBoxExpenseTypes.Value = data.IdExpenseTypes;

            // Replaces the session list with the attachments stored against this expense through
            // its idExpenses column.
            ExpenseAttachmentList = CrudService.GetByColumn<ExpenseAttachmentDto>(id, "idExpenses").ToList();
            BindGridView();
        }
    }

    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        try
        {
            if (ASPxComboBoxExpenseTypes.SelectedItem == null)
            {
                ShowAlertBox("Tem de escolher um tipo!", "Error", "");
                return;
            }

            // Rejects unparseable input, then zero or negative amounts; for example 0 and -5 both
            // fail.
            decimal SelectedRequestedValue = 0;
            var sucess = decimal.TryParse(ASPxSpinEditRequestedValue.Value.ToString(), out SelectedRequestedValue);
            if (!sucess)
            {
                ShowAlertBox("Tem de colocar um valor válido", "Error", "");
                return;
            }

            if (SelectedRequestedValue <= 0)
            {
                ShowAlertBox("Term de colocar um valor válido", "Error", "");
                return;
            }

            Guid idEmployees;
            if(EmployeeDetails.Role.OnlyIsDataBool)
            {
                idEmployees = EmployeeDetails.Employee.IdEmployees;
            }
            else
            {
                var employee = this.SelectionTree.GetFocusedNode();
                if (employee == null)
                {
                    ShowAlertBox(Resources.Localization.Resx.YouMustSelectTheEmployeeYouWantToLook, "Error", "");
                    return;
                }
                idEmployees = employee.Id;
            }

            var isNew = Request.QueryString["id"] == null;
            // An existing expense is reloaded from storage, so fields not on this form keep their
            // stored values.
            var data = isNew ? new ExpenseDto() : CrudService.Get<ExpenseDto>(Guid.Parse(Request.QueryString["id"].ToString()));

            data.IdEmployees = idEmployees;
            data.Description = ASPxMemoDescription.Text;
            // Keeps only the date part, dropping any time of day.
            data.RequestDate = (DateTime)ASPxDateEditRequestDate.Date.Date;

            data.RequestedValue = Convert.ToDecimal(ASPxSpinEditRequestedValue.Value);
            // The approved value follows the request only on creation. A request of 50 is approved
            // at 50, and a later edit to 80 leaves the approved value at 50.
            if (isNew)
            {
                data.ApprovedValue = data.RequestedValue;
            }
            data.IdExpenseTypes = Guid.Parse(ASPxComboBoxExpenseTypes.Value.ToString());

            bool success;
            if (isNew)
            {
                success = TimeTrackLogic.Logic.CrudService.Add(data);
                // Sends the request alert with the expense id and approval level taken from data
                // after Add.
                TimeTrackLogic.Logic.Core.NeedToSendAlert(idEmployees, AppIdentifiers.idAlertsTypeExpensesRequest, DateTime.Now, "", "", "", "", "", data.Id, "", "", "", TimeTrackLogic.PortalUrl, "", "", data.ApprovalLevel, "", "", "", "", "", "");
            }
            else
            {
                success = TimeTrackLogic.Logic.CrudService.Update(data);
            }

            // Attachments are written only after the expense save succeeds, because new ones take
            // data.Id as their parent.
            if (success)
            {
                foreach (var ExpenseAttachment in ExpenseAttachmentList)
                {
                    if (ExpenseAttachment.IsNew)
                    {
                        // An upload removed before saving was never stored, so it is skipped.
                        if (ExpenseAttachment.IsDeleted == true) continue;
                        ExpenseAttachment.IdExpenses = data.Id;
                        TimeTrackLogic.Logic.CrudService.Add(ExpenseAttachment);
                    }
                    else
                    {
                        // A stored attachment that was flagged is deleted; unflagged stored ones
                        // are left as they are.
                        if (ExpenseAttachment.IsDeleted == true)
                        {
                            CrudService.Delete<ExpenseAttachmentDto>(ExpenseAttachment.Id);
                        }

                    }
                }
                ShowAlertBox("Despesa gravada com sucesso!", "Success", "ExpenseList.aspx");
            }
            else
            {
                ShowAlertBox("Erro ao gravar a despesa!", "Error", "");
            }
        }
        catch (Exception ex)
        {
            // Any exception in validation or saving is logged and shown as a generic error alert.
            AppLog.Log.Error("Error add expense", ex);
            ShowAlertBox(Resources.Localization.Resx.ErrorProcessingOrder, "Error", "");
        }
    }
    protected void ButtonCancel_Click(object sender, EventArgs e)
    {
        this.Page.Response.Redirect("ExpenseList.aspx");
    }

    protected void ImageButtonDownload_Command(object sender, CommandEventArgs e)
    {
        try
        {
            // The command argument must be an attachment Guid; otherwise Guid.Parse throws and the
            // catch below logs it.
            var file = ExpenseAttachmentList.FirstOrDefault(x => x.Id == Guid.Parse(e.CommandArgument.ToString()));

            if (file != null)
            {
                // Each attachment gets a folder named by its id, so two files with the same name
                // do not overwrite each other.
                string filePath = Path.Combine(TimeTrackLogic.DownloadsPath, file.Id.ToString(), file.FileName);
                FileHelper.EnsureDirectoryExists(filePath);

                // FileMode.Create overwrites any copy written by an earlier download.
                FileStream fs = new FileStream(filePath, FileMode.Create);
                fs.Write(file.FileBytes, 0, file.FileBytes.Length);
                fs.Close();

                var fileInfo = new FileInfo(filePath);
                if (fileInfo.Exists)
                {
                    string path = TimeTrackLogic.DownloadsUrl + file.Id.ToString() + "/" + fileInfo.Name;
                    // The URL is escaped for a JavaScript string literal before being put into the
                    // window.open script.
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow", "window.open('" + HttpUtility.JavaScriptStringEncode(path) + "','_blank');", true);
                }
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error download file from server: " + ex.Message, ex);
        }
    }

    protected void ImageButtonDelete_Command(object sender, CommandEventArgs e)
    {
        var file = ExpenseAttachmentList.FirstOrDefault(x => x.Id == Guid.Parse(e.CommandArgument.ToString()));

        if (file != null)
        {
            // Only flags the entry; the stored record is deleted when the expense is saved.
            file.IsDeleted = true;
            BindGridView();
        }
    }

    protected void UploadFile(object sender, FileUploadCompleteEventArgs e)
    {
        // The returned file name, or an empty string for an invalid upload, is sent back to the
        // client as callback data.
        e.CallbackData = SavePostedFile(e.UploadedFile);
    }

    private string SavePostedFile(UploadedFile uploadedFile)
    {
        if (!uploadedFile.IsValid)
            return string.Empty;

        var fileName = uploadedFile.FileName;

        string tempFile = tempPath + "\\" + fileName;

        // The temp copy overwrites any earlier file of the same name. The bytes saved with the
        // expense come from the in-memory entry below.
        uploadedFile.SaveAs(tempFile, true);

        ExpenseAttachmentList.Add(new ExpenseAttachmentDto
        {
            FileName = uploadedFile.FileName,
            FileBytes = uploadedFile.FileBytes,
            IsNew = true
        });

        BindGridView();

        return fileName;
    }
}

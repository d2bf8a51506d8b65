/*
 * Creates or edits one material request along with its attached files and messages. On the first
 * load, a GUID in the idMaterialRequest query string loads the stored request, its files and its
 * messages; any other value starts a new request flagged IsNew. The request and both lists live in
 * session, so later postbacks and callbacks only rebind the grids from them. Uploads and added
 * messages are appended to the session lists with IsNew set and reach storage only in
 * ButtonNew_Click, which saves the request first and then each new message and file under its key.
 * Downloads write a file's bytes to the downloads folder and open its URL in a new window.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.Dtos.Helpers;
using track.application.Helpers;
using track.application.Interfaces;
using track.domain.Constants;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

public partial class MaterialRequestDetails : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ButtonBack;
    protected ASPxButton ButtonSave;
    protected ASPxLabel ASPxLabelDep;
    protected SelectionTree SelectionTree;
    protected ASPxLabel ASPxLabelSize;
    protected ASPxTextBox ASPxTextBoxSize;
    protected ASPxLabel ASPxLabelMaterialRequestOptions;
    protected ASPxComboBox ASPxComboBoxMaterialRequestOptions;
    protected ASPxLabel ASPxLabelQuantity;
    protected ASPxTextBox ASPxTextBoxQuantity;
    protected ASPxLabel ASPxLabelDescription;
    protected ASPxMemo ASPxMemoDescription;
    protected Label LabelMessages;
    protected ASPxLabel ASPxLabelMessage;
    protected ASPxTextBox ASPxTexTBoxMessage;
    protected ASPxButton ASPxButtonAddMessage;
    protected ASPxGridView ASPxGridViewMaterialRequestMessages;
    protected Label LabelFiles;
    protected ASPxGridView ASPxGridViewMaterialRequestFiles;
    protected ASPxUploadControl UploadControl;

    /// <summary>
    /// Keeps "-1" when the query string has no idMaterialRequest; Page_Load treats "-1", like any
    /// non-GUID text, as a new request.
    /// </summary>
    string idMaterialRequest = "-1";
    public MaterialRequestDto MaterialRequestDetailsDto
    {
        // Holds the request under edit across postbacks; the save, upload and message handlers all
        // read it, so they rely on a first load having set it in this session.
        get { return GetSessionValue<MaterialRequestDto>("MaterialRequestDetailsDto"); }
        set { SetSessionValue("MaterialRequestDetailsDto", value); }
    }
    public List<MaterialRequestFileDto> MaterialRequestFileListDto
    {
        // Stored files plus uploads not yet saved (IsNew); loadInitialData resets it to an empty
        // list on every first load.
        get { return GetSessionValue<List<MaterialRequestFileDto>>("MaterialRequestFileListDto"); }
        set { SetSessionValue("MaterialRequestFileListDto", value); }
    }
    public List<MaterialRequestMessageDto> MaterialRequestMessageListDto
    {
        get { return GetSessionValue<List<MaterialRequestMessageDto>>("MaterialRequestMessageListDto"); }
        set { SetSessionValue("MaterialRequestMessageListDto", value); }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // A failed access check ends the load before any label is localised or any state is set.
        if (!ValidateUserAccess()) return;

        // Runs on every request, postbacks included, so captions are set again each time.
        loadLanguageResources();
        idMaterialRequest = Request.QueryString["idMaterialRequest"] != null ? Request.QueryString["idMaterialRequest"].ToString() : "-1";
        // Session state is only built on the first GET; later requests just rebind the grids, so
        // the DTO and lists from that load carry through.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("MaterialRequest", "");
            // Must run before BindDetails: it empties the session lists, and BindDetails then
            // replaces them with the stored rows.
            loadInitialData();

            // Text such as "abc" fails the GUID parse and falls to the new-request branch instead
            // of raising an error.
            if (idMaterialRequest != "-1" && idMaterialRequest != null && Guid.TryParse(idMaterialRequest, out var guidMaterialRequest))
            {
                BindDetails(guidMaterialRequest);
            }
            else
            {
                // IsNew makes the save handler call Add rather than Update.
                MaterialRequestDetailsDto = new MaterialRequestDto
                {
                    IsNew = true,
                    CreatedAt = DateTime.Now, // the list consults requests by their creation date
                };
            }
        }
        else
        {
            BindGridView();
        }
    }
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Employees, Resx.MaterialRequest);
        SetActiveMenuItems("ParentEmployees", "MaterialRequest");
        ConfigureGridResources(ASPxGridViewMaterialRequestFiles);
        ConfigureGridResources(ASPxGridViewMaterialRequestMessages);
        PageHeaderLabel.Text = Resx.MaterialRequest;
        ASPxLabelDep.Text = "*" + Resx.Department + "/" + Resx.Employee + ":";
        ButtonSave.Text = Resx.Save;
        ButtonBack.Text = Resx.Back;
        LabelFiles.Text = Resx.File;
        LabelMessages.Text = Resx.Messages;
        ASPxLabelMessage.Text = Resx.Message + ":";
        ASPxLabelDescription.Text = Resx.Description + ":";
        ASPxButtonAddMessage.Text = Resx.Add;
    }
    private void BindGridView()
    {
        // The messages grid's IdEmployees combo column is given the employee table on each bind so
        // stored IDs can be shown; if no such column exists this step is skipped.
        GridViewDataComboBoxColumn columnEmployee = ASPxGridViewMaterialRequestMessages.Columns.OfType<GridViewDataComboBoxColumn>().FirstOrDefault(c => c.FieldName == "IdEmployees");
        if (columnEmployee != null)
        {
            columnEmployee.PropertiesComboBox.DataSource = Logic.AuxiliarTables.Employees;
        }

        ASPxGridViewMaterialRequestFiles.DataSource = MaterialRequestFileListDto;
        ASPxGridViewMaterialRequestFiles.DataBind();

        ASPxGridViewMaterialRequestMessages.DataSource = MaterialRequestMessageListDto;
        ASPxGridViewMaterialRequestMessages.DataBind();
    }

    private void BindDetails(Guid id)
    {
        // If Get returns null, the session DTO becomes null and the form fields and grids are left
        // as loadInitialData set them.
        MaterialRequestDetailsDto = Logic.CrudService.Get<MaterialRequestDto>(id);


        if (MaterialRequestDetailsDto != null)
        {
            ASPxMemoDescription.Text = MaterialRequestDetailsDto.Description;
            ASPxTextBoxSize.Text = MaterialRequestDetailsDto.Size;
            ASPxTextBoxQuantity.Text = MaterialRequestDetailsDto.Quantity;
            // Without a stored option the combo keeps no selection.
            if (MaterialRequestDetailsDto.IdMaterialRequestOptions.HasValue)
                ASPxComboBoxMaterialRequestOptions.Value = MaterialRequestDetailsDto.IdMaterialRequestOptions.Value;

            // Both child lists are looked up by the idMaterialRequest column with this request's
            // key, replacing the empty lists.
            MaterialRequestFileListDto = Logic.CrudService.GetByColumn<MaterialRequestFileDto>(MaterialRequestDetailsDto.IdMaterialRequest, "idMaterialRequest").ToList();
            MaterialRequestMessageListDto = Logic.CrudService.GetByColumn<MaterialRequestMessageDto>(MaterialRequestDetailsDto.IdMaterialRequest, "idMaterialRequest").ToList();

            BindGridView();
            // Treeview Funcionario
            var employee = Logic.EmployeeDetails.EmployeeList.FirstOrDefault(x => x.IdEmployees == MaterialRequestDetailsDto.IdEmployees);
            // When no entry in EmployeeList matches, the tree keeps no focused node.
            if (employee != null)
            {
                SelectionTree.SetFocusedNode(employee.IdEmployees, employee.Name);
            }
        }
    }
    private void loadInitialData()
    {
        UpdateTempPath();

        MaterialRequestMessageListDto = new List<MaterialRequestMessageDto>();
        MaterialRequestFileListDto = new List<MaterialRequestFileDto>();

        // Filtro por funcionario
        if (Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            ASPxLabelDep.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            SelectionTree.TreeDeps.Visible = false;
        }

        // MaterialRequestOptions combobox
        ASPxComboBoxMaterialRequestOptions.Items.Clear();
        // Only enabled options are offered to the combo.
        ASPxComboBoxMaterialRequestOptions.DataSource = Logic.AuxiliarTables.MaterialRequestOptions.Where(x => x.Enable).ToList();
        ASPxComboBoxMaterialRequestOptions.DataBind();


    }
    /// <summary>
    /// Save handler: sets the employee, validates, copies the form into the session DTO, writes it,
    /// then writes new messages and files, and returns to the list.
    /// </summary>
    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        try
        {
            // Check
            if (Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                // The tree is hidden for these users, so the logged-in employee is used instead of
                // reading a selection.
                MaterialRequestDetailsDto.IdEmployees = TimeTrackLogic.LoggedIdEmployees;
            }
            else
            {
                var treeDto = SelectionTree.GetFocusedNode();
                if (treeDto == null)
                {
                    ShowAlertBox(Resx.YouMustSelectTheEmployeeYouWantToLook, "Error");
                    return;
                }
                MaterialRequestDetailsDto.IdEmployees = treeDto.Id;
            }

            // Check if RequiredMaterialRequestOptions is true and the quantity is empty
            if (Logic.Parameters.ParametersDto.RequiredMaterialRequestOptions)
            {
                if (string.IsNullOrEmpty(ASPxTextBoxQuantity.Text))
                {
                    ShowAlertBox(Resx.YouMustSelectQuantity, "Warning");
                    return;
                }
                else if (ASPxComboBoxMaterialRequestOptions.SelectedItem == null)
                {
                    ShowAlertBox(Resx.YouMustSelectMaterialRequestOption, "Warning");
                    return;
                }
            }

            // Give data to MaterialRequestDetailsDto
            MaterialRequestDetailsDto.Description = ASPxMemoDescription.Text;
            MaterialRequestDetailsDto.Size = ASPxTextBoxSize.Text;
            MaterialRequestDetailsDto.Quantity = ASPxTextBoxQuantity.Text;
            // The option is only overwritten when a GUID is selected; an empty combo leaves the
            // DTO's previous option in place.
            if (Guid.TryParse(ASPxComboBoxMaterialRequestOptions.SelectedItem?.Value?.ToString(), out Guid idMaterialOptions))
                MaterialRequestDetailsDto.IdMaterialRequestOptions = idMaterialOptions;


            // If Add or Update fails, the handler returns before any message or file is written.
            if (MaterialRequestDetailsDto.IsNew)
            {
                if (!Logic.CrudService.Add(MaterialRequestDetailsDto))
                {
                    ShowAlertBox(Resx.ErrorProcessingOrder, "Error");
                    return;
                }
            }
            else
            {
                if (!Logic.CrudService.Update(MaterialRequestDetailsDto))
                {
                    ShowAlertBox(Resx.ErrorProcessingOrder, "Error");
                    return;
                }
            }
            // Only entries flagged IsNew are added; rows loaded from storage are not written
            // again.
            var newMaterialRequestMessageDtoList = MaterialRequestMessageListDto.Where(x => x.IsNew);
            foreach (var MaterialRequestMessageDto in newMaterialRequestMessageDtoList)
            {
                MaterialRequestMessageDto.IdMaterialRequest = MaterialRequestDetailsDto.IdMaterialRequest; // a new request's key is set by its Add above
                Logic.CrudService.Add(MaterialRequestMessageDto);
            }

            var newMaterialRequestFileDtoList = MaterialRequestFileListDto.Where(x => x.IsNew);
            foreach (MaterialRequestFileDto materialRequestFileDto in newMaterialRequestFileDtoList)
            {
                // A file uploaded before a new request was saved took its key from the unsaved
                // DTO, so the key is set again here from the saved request.
                materialRequestFileDto.IdMaterialRequest = MaterialRequestDetailsDto.IdMaterialRequest;
                Logic.CrudService.Add(materialRequestFileDto);
            }
            // Both outcomes show a success box that leads back to MaterialRequestList.aspx.
            if (MaterialRequestDetailsDto.IsNew)
            {
                ShowAlertBox(Resx.OrderCreatedSuccessfully, "Success", "MaterialRequestList.aspx");
            }
            else
            {
                ShowAlertBox(Resx.RequestUpdatedSuccessfully, "Success", "MaterialRequestList.aspx");
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error add MaterialRequest", ex);
            ShowAlertBox(Resx.ErrorProcessingOrder, "Error");
        }
    }
    protected void ButtonCancel_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("MaterialRequestList.aspx");

    }

    protected void ImageButtonDownload_Command(object sender, CommandEventArgs e)
    {
        try
        {
            // CommandArgument is the file's GUID; other text makes Guid.Parse throw, and that
            // exception is only logged by the catch below.
            string idMaterialRequestFiles = e.CommandArgument.ToString();

            var materialRequestFile = MaterialRequestFileListDto.FirstOrDefault(x => x.IdMaterialRequestFiles == Guid.Parse(idMaterialRequestFiles));
            if (materialRequestFile != null)
            {
                byte[] file = materialRequestFile.FileBytes;
                // Path.GetFileName drops any folder part of the stored name, and each file goes in
                // a folder named after its id, e.g. Downloads/<id>/report.pdf, so files with the
                // same name stay apart.
                string filePath = Path.Combine(TimeTrackLogic.DownloadsPath, idMaterialRequestFiles, Path.GetFileName(materialRequestFile.FileName));
                FileHelper.EnsureDirectoryExists(filePath);
                FileStream fileStream = new FileStream(filePath, FileMode.Create);
                fileStream.Write(file, 0, file.Length);
                fileStream.Close();
                FileInfo info = new FileInfo(filePath);
                if (info.Exists)
                {
                    // The URL is built from the same id and file name, so it points to the file
                    // just written.
                    string windowLoc = TimeTrackLogic.DownloadsUrl + idMaterialRequestFiles + "/" + info.Name;
                    // The URL is JavaScript-encoded so quotes in a file name cannot break the
                    // startup script.
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow", $"window.open('{HttpUtility.JavaScriptStringEncode(windowLoc)}','_blank');", true);
                }
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error download file from server: " + ex.Message, ex);
        }
    }

    protected void UploadFile(object sender, FileUploadCompleteEventArgs e)
    {
        // Invalid uploads are ignored and no callback data is returned.
        if (e.IsValid)
        {
            var localFileName = Path.GetFileName(e.UploadedFile.FileName);
            // A copy is written to tempPath, replacing any file of the same name; the save handler
            // writes the bytes held in the session list.
            string destFilePath = tempPath + "\\" + localFileName;
            e.UploadedFile.SaveAs(destFilePath, true);
            MaterialRequestFileListDto.Add(new MaterialRequestFileDto
            {
                FileName = e.UploadedFile.FileName,
                FileBytes = e.UploadedFile.FileBytes,
                IdMaterialRequest = MaterialRequestDetailsDto.IdMaterialRequest,
                IsNew = true
            });

            BindGridView();

            // Returned to the client as the upload callback result.
            e.CallbackData = "Success";
        }
    }
    protected void ASPxButtonAddMessage_Click(object sender, EventArgs e)
    {
        // The author is the logged-in employee; the message is held in session until the request
        // is saved.
        MaterialRequestMessageListDto.Add(new MaterialRequestMessageDto
        {
            IdMaterialRequest = MaterialRequestDetailsDto.IdMaterialRequest,
            IdEmployees = Logic.EmployeeDetails.Employee.IdEmployees,
            Message = ASPxTexTBoxMessage.Text,
            IsNew = true,
        });
        BindGridView();
    }
}

/*
 * Web page for creating or editing one cloud service record and the set of employees linked to it.
 * Each request first checks access and relabels the controls. The first GET then checks create or
 * update permission, depending on whether the query string carries idService, fills the lookups,
 * and loads any existing record into the controls. Saving validates the form, checks permission
 * again, copies the controls into a CloudServiceDto, computes its next run, and adds or updates
 * it. It then brings the employee link rows in line with the tree selection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DevExpress.Web;
using track.application.Dtos.Helpers;
using track.application.Helpers;
using track.domain;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

public class ServiceDetails : BasePageExtended
{
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected DevExpress.Web.ASPxImage PageHeaderImage;
    protected DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected DevExpress.Web.ASPxButton ButtonBack;
    protected DevExpress.Web.ASPxButton ButtonSave;
    protected DevExpress.Web.ASPxLabel ASPxLabel2;
    protected DevExpress.Web.ASPxComboBox ASPxComboBoxType;
    protected DevExpress.Web.ASPxLabel ASPxLabel1;
    protected DevExpress.Web.ASPxTextBox ASPxTextBox1;
    protected DevExpress.Web.ASPxCheckBox ASPxCheckBoxAtive;
    protected DevExpress.Web.ASPxLabel ASPxLabel3;
    protected DevExpress.Web.ASPxTimeEdit ASPxTimeEditDuration;
    protected DevExpress.Web.ASPxLabel ASPxLabel4;
    protected DevExpress.Web.ASPxSpinEdit ASPxSpinEditNumberDays;
    protected DevExpress.Web.ASPxCheckBox ASPxCheckBoxRepeat;
    protected DevExpress.Web.ASPxLabel ASPxLabel5;
    protected DevExpress.Web.ASPxDateEdit ASPxDateEditDate;
    protected DevExpress.Web.ASPxLabel ASPxLabelDaysToRepeat;
    /// <summary>
    /// Its template holds the weekday list box with the id "listBox", which BuildListBox fills and
    /// the save reads back.
    /// </summary>
    protected DevExpress.Web.ASPxDropDownEdit ASPxDropDownEdit1;
    protected DevExpress.Web.ASPxCheckBox ASPxCheckBoxRepeatX;
    protected DevExpress.Web.ASPxLabel ASPxLabel9;
    protected DevExpress.Web.ASPxTimeEdit ASPxTimeEdit1;
    protected DevExpress.Web.ASPxLabel ASPxLabel10;
    protected DevExpress.Web.ASPxTimeEdit ASPxTimeEdit2;
    protected DevExpress.Web.ASPxCheckBox ASPxCheckBoxoneTimePerMonth;
    protected DevExpress.Web.ASPxLabel ASPxLabeldayOfMonth;
    protected DevExpress.Web.ASPxSpinEdit ASPxSpinEditdayOfMonth;
    protected DevExpress.Web.ASPxCheckBox ASPxCheckBoxOnlyFromLastExport;
    protected DevExpress.Web.ASPxCheckBox ASPxCheckBoxAllEmployees;
    protected DevExpress.Web.ASPxLabel ASPxLabelEmployees;
    protected SelectionTree SelectionTree;
    protected DevExpress.Web.ASPxLabel ASPxLabelCompanyNumber;
    protected DevExpress.Web.ASPxTextBox ASPxTextBoxCompanyNumber;
    protected DevExpress.Web.ASPxLabel ASPxLabelFileName;
    protected DevExpress.Web.ASPxTextBox ASPxTextBoxFileName;
    protected DevExpress.Web.ASPxLabel ASPxLabelApiUrl;
    protected DevExpress.Web.ASPxTextBox ASPxTextBoxApiUrl;
    protected DevExpress.Web.ASPxLabel ASPxLabelSqlInstance;
    protected DevExpress.Web.ASPxTextBox ASPxTextBoxSqlInstance;
    protected DevExpress.Web.ASPxLabel ASPxLabelSqlDatabase;
    protected DevExpress.Web.ASPxTextBox ASPxTextBoxSqlDatabase;
    protected DevExpress.Web.ASPxLabel ASPxLabelSqlLogin;
    protected DevExpress.Web.ASPxTextBox ASPxTextBoxSqlLogin;
    protected DevExpress.Web.ASPxLabel ASPxLabelSqlPass;
    protected DevExpress.Web.ASPxTextBox ASPxTextBoxSqlPass;

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // In cloud mode access is always requested as allowed. Otherwise it depends on the
            // licence's ModuleService flag, which counts as false when the logic or licence is
            // null.
            if (!ValidateUserAccess(null,TimeTrackLogic?.IsCloud() == true? true : (TimeTrackLogic?.fLicence?.ModuleService ?? false)))
            {
                return;
            }
            loadLanguageResources();
            // Controls are filled only on the first GET. Postbacks keep the values the user
            // posted, so the permission check and data load below do not run again then.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Service", "");

                // A missing idService means a new record and needs the create function. A present
                // one means editing and needs the update function.
                if ((TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsServiceCreate) == false && Request.QueryString["idService"] == null) ||
                    (TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsServiceUpdate) == false && Request.QueryString["idService"] != null))
                {
                    this.ShowAlertBox(Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
                    return;
                }

                LoadInitialData();

                if (Request.QueryString["idService"] != null)
                {
                    // A value that is not a GUID does not load a record. It shows an alert
                    // pointing back to ServiceList.aspx.
                    if (Guid.TryParse(Request.QueryString["idService"], out Guid idService))
                    {
                        CloudServiceDto serviceDto = TimeTrackLogic.Logic.CrudService.Get<CloudServiceDto>(idService);
                        if (serviceDto == null)
                        {
                            this.ShowAlertBox(Resx.Service + " " + Resx.NotFoundF, "Warning", "ServiceList.aspx");
                            return;
                        }

                        BindDetails(serviceDto);
                    }
                    else
                    {
                        this.ShowAlertBox(Resx.TheIdIsNotValid, "Warning", "ServiceList.aspx");
                    }
                }               
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    private void LoadInitialData()
    {
        // The weekday list must be bound before BindDetails marks the stored days in it.
        BuildListBox();
        // DateTime.Now.Date is midnight, so the three time editors start at a zero time of day.
        ASPxTimeEditDuration.DateTime = DateTime.Now.Date;
        ASPxTimeEdit1.DateTime = DateTime.Now.Date;
        ASPxTimeEdit2.DateTime = DateTime.Now.Date;
        ASPxDateEditDate.Date = DateTime.Now;
        ASPxComboBoxType.DataSource = AuxiliarTables.CloudServiceTypes;
        ASPxComboBoxType.DataBind();
    }

    private void BuildListBox()
    {
        // The list box sits inside the dropdown's template, so it is looked up by id. If it is not
        // found, nothing is bound.
        var lb = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
        if (lb != null)
        {
            lb.Items.Clear();
            lb.DataSource = WeekDayDto.GetData();
            lb.DataBind();
        }
    }

    /// <summary>
    /// Copies a stored service into the controls. It then pre-selects the linked employees and sets
    /// whether the repeat-time editors can be edited.
    /// </summary>
    private void BindDetails(CloudServiceDto serviceDto)
    {
        ASPxComboBoxType.Value = serviceDto.IdCloudServiceType;
        ASPxTextBox1.Text = serviceDto.Name;
        ASPxDateEditDate.Date = serviceDto.Date;
        ASPxTimeEditDuration.DateTime = serviceDto.TimeDateTime; 
        // Active and Repeat are stored as integers. Only 1 checks the box, so any other value
        // shows unchecked.
        ASPxCheckBoxAtive.Checked = serviceDto.Active == 1;
        ASPxCheckBoxRepeat.Checked = serviceDto.Repeat == 1;
        ASPxSpinEditNumberDays.Value = serviceDto.NumberDaysBack;
        ASPxCheckBoxRepeatX.Checked = serviceDto.RepeatTime;
        ASPxCheckBoxAllEmployees.Checked = serviceDto.AllEmployees;
        ASPxCheckBoxOnlyFromLastExport.Checked = serviceDto.OnlyFromLastExport;
        ASPxTextBoxCompanyNumber.Text = serviceDto.CompanyCode;
        ASPxTextBoxFileName.Text = serviceDto.FileName;
        ASPxTextBoxSqlInstance.Text = serviceDto.SqlInstance;
        ASPxTextBoxSqlDatabase.Text = serviceDto.SqlDatabase;
        ASPxTextBoxSqlLogin.Text = serviceDto.SqlLogin;
        ASPxTextBoxSqlPass.Text = serviceDto.SqlPass;
        ASPxTextBoxApiUrl.Text = serviceDto.ApiUrl;
        ASPxTimeEdit1.DateTime = serviceDto.TimeToRepeatDateTime;
        ASPxTimeEdit2.DateTime = serviceDto.RepeatDurationDateTime;



        // DaysToRepeat is the same delimited string that the save builds with ";" from the list
        // box selection.
        SetValuesToDevExpressListBox(ASPxDropDownEdit1, "listBox", serviceDto.DaysToRepeat);
        // Link rows are looked up by their idCloudService column. Only their IdEmployees values
        // are passed to the tree to mark as selected.
        List<CloudServiceEmployeeDto> currentEmployees = TimeTrackLogic.Logic.CrudService.GetByColumn<CloudServiceEmployeeDto>(serviceDto.IdCloudService, "idCloudService").ToList();
        if (currentEmployees != null && currentEmployees.Count > 0)
        {
            this.SelectionTree.SetSelectedNodesFromList(currentEmployees.Select(x => x.IdEmployees).ToList());
        }


        // Setting Checked in code raises no CheckedChanged, so this repeats the handler's enabling
        // rule for the loaded value.
        ASPxTimeEdit1.Enabled = ASPxCheckBoxRepeatX.Checked;
        ASPxTimeEdit2.Enabled = ASPxCheckBoxRepeatX.Checked;
    }

    /// <summary>
    /// Runs on every request, postbacks included, so labels are set again each time. The leading
    /// "*" marks Name and Type, the two fields the save refuses when empty.
    /// </summary>
    private void loadLanguageResources()
    {
        this.UpdateBreadcrumbText(Resx.Settings, Resx.Service);
        this.SetActiveMenuItems("ParentSettings", "Service");
        this.PageHeaderLabel.Text = Resx.Service;
        this.ASPxLabel1.Text = "*" + Resx.Name + ":";
        this.ASPxLabel2.Text = "*" + Resx.Type +":";
        this.ASPxLabel3.Text = Resx.Hour + ":";
        this.ASPxLabel4.Text = Resx.DaysProcessing + ":";
        this.ASPxLabel5.Text = Resx.Date + ":";
        this.ASPxCheckBoxRepeat.Text = Resx.Repeat;
        this.ASPxCheckBoxAtive.Text = Resx.ActiveM;
        this.ASPxCheckBoxRepeatX.Text = Resx.RepeatX;
        this.ASPxLabelDaysToRepeat.Text = Resx.DaysToRepeat + ":";
        this.ASPxLabel9.Text = Resx.RepeatTime + ":";
        this.ASPxLabel10.Text = Resx.RepeatDuration + ":";
        this.ASPxLabelCompanyNumber.Text = Resx.NEnterprise + ":";
        this.ASPxCheckBoxAllEmployees.Text = Resx.AllEmployees;
        this.ASPxCheckBoxOnlyFromLastExport.Text = Resx.AfterLastExport;
        this.ASPxLabelFileName.Text = Resx.FileName + ":";
        this.ASPxLabelEmployees.Text = Resx.Employees + ":";
        this.ButtonSave.Text = Resx.Save;
        this.ButtonBack.Text = Resx.Return;
        this.ASPxLabelSqlInstance.Text = Resx.Instance + ":";
        this.ASPxLabelSqlDatabase.Text = Resx.Database + ":";
        this.ASPxLabelSqlLogin.Text = Resx.Login + ":";
        this.ASPxLabelSqlPass.Text = Resx.Password + ":";
    }

    /// <summary>
    /// Saving runs in this order: field checks, permission check, DTO filled from the controls, add
    /// or update, and then the employee link sync, which runs only when that succeeds.
    /// </summary>
    protected void ButtonAdd_Click(object sender, EventArgs e)
    {
        // Only an exactly empty name is refused. A name of spaces passes.
        if (ASPxTextBox1.Text.CompareTo(String.Empty) == 0)
        {
            this.ShowAlertBox(Resx.PleaseFillOutTheFieldOfAssignmentName, "Error", "");
            return;
        }

        if (ASPxComboBoxType.Value == null)
        {
            this.ShowAlertBox(Resx.MustSelectTypeService, "Error", "");
            return;
        }

        if (ASPxCheckBoxRepeatX.Checked)
        {
            // With repeat-time on, both editors must be non-empty and not midnight. The "00:00:00"
            // comparison matches only when the editor's text uses that format.
            if (ASPxTimeEdit1.Text == "" || ASPxTimeEdit1.Text == "00:00:00" || ASPxTimeEdit2.Text == "" || ASPxTimeEdit2.Text == "00:00:00")
            {
                ShowAlertBox(Resx.YouMustHaveAllTheFields + " " + Resx.RepeatTime + ", " + Resx.RepeatDuration, "Warning", "");
                return;
            }
        }

        // Page_Load checks permission only on the first GET, so a postback reaching this handler
        // is checked again here.
        bool isInsert = Request.QueryString["idService"] == null;
        if ((isInsert && TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsServiceCreate) == false) ||
            (!isInsert && TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsServiceUpdate) == false))
        {
            this.ShowAlertBox(Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
            return;
        }
        var idService = Conversions.GetGuid(Request.QueryString["idService"]);

        // An update starts from the stored record, so properties the form does not touch keep
        // their stored values.
        CloudServiceDto cloudServiceDto = isInsert
            ? new CloudServiceDto()
            : TimeTrackLogic.Logic.CrudService.Get<CloudServiceDto>(idService);

        cloudServiceDto.IdCloudServiceType = Conversions.GetGuid(ASPxComboBoxType.Value);
        cloudServiceDto.Name = ASPxTextBox1.Text;
        // .Date drops any time part. The time of day is kept separately in TimeDateTime.
        cloudServiceDto.Date = ASPxDateEditDate.Date.Date;
        cloudServiceDto.TimeDateTime = ASPxTimeEditDuration.DateTime;
        cloudServiceDto.Active = ASPxCheckBoxAtive.Checked ? 1 : 0;
        cloudServiceDto.Repeat = ASPxCheckBoxRepeat.Checked ? 1 : 0;
        // An empty spin editor gives a null Value, which is saved as 0 days back.
        cloudServiceDto.NumberDaysBack = Convert.ToInt32(ASPxSpinEditNumberDays.Value ?? 0);
        cloudServiceDto.RepeatTime = ASPxCheckBoxRepeatX.Checked;
        cloudServiceDto.AllEmployees = ASPxCheckBoxAllEmployees.Checked;
        cloudServiceDto.OnlyFromLastExport = ASPxCheckBoxOnlyFromLastExport.Checked;
        cloudServiceDto.CompanyCode = ASPxTextBoxCompanyNumber.Text;
        cloudServiceDto.FileName = ASPxTextBoxFileName.Text;
        cloudServiceDto.SqlInstance = ASPxTextBoxSqlInstance.Text;
        cloudServiceDto.SqlDatabase = ASPxTextBoxSqlDatabase.Text;
        cloudServiceDto.SqlLogin = ASPxTextBoxSqlLogin.Text;
        cloudServiceDto.SqlPass = ASPxTextBoxSqlPass.Text;
        cloudServiceDto.ApiUrl = ASPxTextBoxApiUrl.Text;
        cloudServiceDto.TimeToRepeatDateTime = ASPxTimeEdit1.DateTime;
        cloudServiceDto.RepeatDurationDateTime = ASPxTimeEdit2.DateTime;
        cloudServiceDto.DaysToRepeat = BasePageExtended.GetDropDownSelectedValues(ASPxDropDownEdit1, "listBox", ";");
        // NextRun is derived from the filled DTO, so it has to stay after every other assignment.
        cloudServiceDto.NextRun = DomainLogicHelper.GetNextRunDate(cloudServiceDto);
        bool result;
        if (isInsert)
        {
            result = TimeTrackLogic.Logic.CrudService.Add(cloudServiceDto);
        }
        else
        {
            result = TimeTrackLogic.Logic.CrudService.Update(cloudServiceDto);
        }

        if (result)
        {
           

            // The alert is queued before the link sync below runs, so the sync still happens in
            // this same request.
            if (isInsert)
                this.ShowAlertBox(Resx.ServiceAddedSuccessfully, "Success", "ServiceList.aspx");
            else
                this.ShowAlertBox(Resx.ServiceUpdatedSuccessfully, "Success", "ServiceList.aspx");

            // A new service has no stored links, so no query is made. For example, stored {A, B}
            // and selected {B, C} give toAdd {C} and toRemove {A}.
            List<CloudServiceEmployeeDto> currentEmployees = isInsert? new List<CloudServiceEmployeeDto>(): TimeTrackLogic.Logic.CrudService.GetByColumn<CloudServiceEmployeeDto>(cloudServiceDto.IdCloudService, "idCloudService").ToList();
            // A null selection becomes an empty set, which puts every stored link into toRemove.
            // The HashSet also drops duplicate ids from the tree.
            var selectedEmployees = new HashSet<Guid>(this.SelectionTree.GetSelectedEmployees() ?? new List<Guid>());
            var currentEmployeeIds = new HashSet<Guid>(currentEmployees.Select(x => x.IdEmployees));

            var toAdd = selectedEmployees.Except(currentEmployeeIds);
            var toRemove = currentEmployeeIds.Except(selectedEmployees);

            // Add records for employees that are selected but not yet stored
            foreach (var idToAdd in toAdd)
            {
                TimeTrackLogic.Logic.CrudService.Add(new CloudServiceEmployeeDto()
                {
                    IdCloudService = cloudServiceDto.IdCloudService,
                    IdEmployees = idToAdd
                });
            }

            // Delete records for employees that are stored but no longer selected
            foreach (var idToRemove in toRemove)
            {
                // Delete takes the link row's own key, not the employee id, so the matching stored
                // row is found first.
                var employeeToRemove = currentEmployees.FirstOrDefault(r => r.IdEmployees == idToRemove);

                if (employeeToRemove != null)
                {
                    TimeTrackLogic.Logic.CrudService.Delete<CloudServiceEmployeeDto>(employeeToRemove.IdCloudServiceEmployees);
                }
            }



        }
        else
        {
            if (isInsert)
                this.ShowAlertBox(Resx.ErrorAddingService, "Error", "");
            else
                this.ShowAlertBox(Resx.ErrorUpdatingService, "Error", "");
        }
    }

    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        // Leaves without saving. Any unsaved edits on the form are dropped.
        this.Page.Response.Redirect("~/Configurations/ServiceList.aspx");
    }

    protected void ASPxCheckBoxRepeatX_CheckedChanged(object sender, EventArgs e)
    {
        // Repeat time and repeat duration can be edited only while repeat-time is checked. The
        // save requires both only in that case.
        ASPxTimeEdit1.Enabled = ASPxCheckBoxRepeatX.Checked;
        ASPxTimeEdit2.Enabled = ASPxCheckBoxRepeatX.Checked;
    }

    protected void ASPxCheckBoxRepeat_CheckedChanged(object sender, EventArgs e)
    {
        // A repeating service has its fixed date disabled. The date is still read and saved from
        // the control either way.
        ASPxDateEditDate.Enabled = !ASPxCheckBoxRepeat.Checked;
    }

    protected void ASPxComboBoxType_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The type's display text is used as a default name only while the name box is empty, so a
        // typed name is never replaced.
        if (ASPxComboBoxType.SelectedItem != null && string.IsNullOrEmpty(ASPxTextBox1.Text))
        {
            ASPxTextBox1.Text = ASPxComboBoxType.Text;
        }
    }
}

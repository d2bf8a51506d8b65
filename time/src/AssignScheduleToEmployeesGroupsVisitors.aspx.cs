/*
 * Lets a user give one active schedule to chosen employees, groups or visitors on chosen devices,
 * for a date range. The "option" query value picks the context: "1" visitors, "2" sport, anything
 * else access control. That choice sets the access check, the menu and breadcrumb, and which row
 * types the radio list offers. The first request loads devices, schedules, groups and visitors
 * into session-backed lists and fills the grid. Later requests rebind the grid from the stored
 * rows. Save first checks the inputs. It then replaces the matching schedule records for each
 * selected row and each device, and can also send user commands to the devices.
 */
#region

using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Helpers;
using track.application.Helpers;
using track.application.Models;
using track.domain;
using track.domain.Entities;
using track.domain.Enums;
using track.domain.Helpers;
using track.infrastructure.export;
using track.resources.Resources.Localization;

#endregion

public partial class AssignScheduleToEmployeesGroupsVisitors : BasePageExtended
{
    /// <summary>
    /// Rows shown in the grid, kept through the page's session helpers so postbacks and callbacks
    /// rebind the same rows without querying again. RefreshGridView rebuilds them.
    /// </summary>
    public List<GridRowDto> AssignScheduleToEmployeesGroupsVisitorsList
    {
        get => GetSessionValue<List<GridRowDto>>("AssignScheduleToEmployeesGroupsVisitorsList");
        set => SetSessionValue("AssignScheduleToEmployeesGroupsVisitorsList", value);
    }

    /// <summary>
    /// Devices offered in the device drop-down. Save maps the selected list-box values back to
    /// these entries by Id, so they must stay as loaded on the first request.
    /// </summary>
    public List<DeviceWithInbioDto> DeviceWithInbioList
    {
        get => GetSessionValue<List<DeviceWithInbioDto>>("DeviceWithInbioList");
        set => SetSessionValue("DeviceWithInbioList", value);
    }

    /// <summary>
    /// Active visitors, loaded once on the first request. They feed the visitor rows and also the
    /// number lookup when visitor schedules are synced.
    /// </summary>
    public List<VisitorDto> VisitorList
    {
        get => GetSessionValue<List<VisitorDto>>("VisitorList");
        set => SetSessionValue("VisitorList", value);
    }

    /// <summary>
    /// Enabled groups, loaded once on the first request, so groups added later appear only after a
    /// fresh page load.
    /// </summary>
    public List<GroupDto> GroupList
    {
        get => GetSessionValue<List<GroupDto>>("GroupList");
        set => SetSessionValue("GroupList", value);
    }

    /// <summary>
    /// Context value from the query string, defaulting to "0". Page_Load sets it on every request
    /// before any other member reads it.
    /// </summary>
    private string option;

    private void Page_Load(object sender, EventArgs e)
    {
        option = Request.QueryString["option"] != null ? Request.QueryString["option"].ToString() : "0";

        // Visitors and sport each have their own app identifier and licence flag. Any other option
        // uses the access-control identifier and always counts as enabled.
        var appId = option == "1"
            ? AppIdentifiers.idFunctionsPortalAccessVisitorsAssignSchedules
            : option == "2"
                ? AppIdentifiers.idFunctionsPortalAccessSportAssignSchedule
                : AppIdentifiers.idFunctionsPortalAccessAccessControlAssignSchedules;
        // A missing logic object or licence gives false through the null-conditional chain, so
        // access is refused rather than an exception thrown.
        var isModuleEnabled = option == "1"
            ? TimeTrackLogic?.fLicence?.ModuleVisitors ?? false
            : option == "2"
                ? TimeTrackLogic?.fLicence?.ModuleSport ?? false
                : true;
        // Page_Load stops here when access is refused, so no resources or data load.
        if (!ValidateUserAccess(appId, isModuleEnabled)) return;
        loadLanguageResources();

        // Only the first request loads data. Postbacks and callbacks rebind the grid from session
        // so its selection and paging apply to the same rows.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("DeviceSynchronization");
            LoadInitialData();
            RefreshGridView();
        }
        else
        {
            BindGridView();
        }
    }

    private void BindGridView() { 
        ASPxGridView1.DataSource = AssignScheduleToEmployeesGroupsVisitorsList;
        ASPxGridView1.DataBind();
    }
    

    private void loadLanguageResources()
    {
        this.PageHeaderLabel.Text = Resx.ScheduleAttribs;

        if (option == "1")
        {
            UpdateBreadcrumbText(Resx.Visitors, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentVisitors", "VisitorsAssignSchedule");
        }
        else if(option == "2")
        {
            UpdateBreadcrumbText(Resx.Sport, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentSport", "SportAssignSchedule");
        }
        else
        {
            UpdateBreadcrumbText(Resx.AccessManagement, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentAccessControl", "AssignSchedule");
        }

        ConfigureGridResources(ASPxGridView1);

        ASPxLabelDepartments.Text = Resx.Department + ":";
        ButtonSave.Text = Resx.Save;
        ButtonSaveAndSync.Text = Resx.SaveAndSync;
        ASPxLabelDevices.Text = Resx.Devices + ":";
        ASPxLabelSchedule.Text = Resx.Schedule + ":";
        ASPxCheckBoxWithoutEndDate.Text = Resx.WithouEndDate;
        ASPxButtonConsult.Text = Resx.Consult;
    }

    /// <summary>
    /// Start and end dates default to today. With "1" or "2" the radio list is replaced by one item
    /// with value 2, so both visitors and sport clients are handled as the visitor type.
    /// </summary>
    private void LoadInitialData()
    {
        ASPxDateEditStartDate.Date = DateTime.Now;
        ASPxDateEditEndDate.Date = DateTime.Now;

        DeviceWithInbioList = TimeTrackLogic.Logic.GetDeviceWithInbioDtos();

        // The device list box sits inside the drop-down template, so it is found by its "listBox"
        // id. Save looks it up the same way.
        var asPxListBox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");

        asPxListBox.Items.Clear();

        asPxListBox.DataSource = DeviceWithInbioList;
        asPxListBox.DataBind();

        ASPxComboBoxSchedule.DataSource = CrudService.GetAll<TimeZoneDto>(CrudOrderBy.Ascending("Name"))
            .Where(x => x.Active)
            .ToList();
        ASPxComboBoxSchedule.DataBind();

        if (option == "1" || option == "2")
        {
            ASPxRadioButtonList.Items.Clear();
            ASPxRadioButtonList.Items.Add(option == "1" ? Resx.Visitors : Resx.Clients, 2);
            ASPxRadioButtonList.SelectedIndex = 0;
        }

        //Groups
        GroupList = CrudService.GetAll<GroupDto>(CrudOrderBy.Ascending("Name"))
            .Where(x => x.Enable)
            .ToList();

        //Visitors
        VisitorList = CrudService.GetAll<VisitorDto>(CrudOrderBy.Ascending("Name"))
            .Where(x => x.Active)
            .ToList();
    }

    /// <summary>
    /// Convert.ToInt32 turns a null radio value into 0, so no selection is treated as employees.
    /// Only the employee view uses the department tree. An empty tree selection keeps every enabled
    /// employee.
    /// </summary>
    private void RefreshGridView()
    {
        if (Convert.ToInt32(ASPxRadioButtonList.Value) == 0) //Only employees
        {
            var qry = TimeTrackLogic.Logic.EmployeeDetails.EmployeeEnabledList;

            var selectedDepartments = GetSelectedItems(SelectionTree.TreeDeps, TreeChildType.Departments);
            if (selectedDepartments.Count > 0)
            {
                var selectedDepartmentIds = selectedDepartments.Select(d => d.Id).ToHashSet();
                // Employees with no department are dropped whenever at least one department is
                // selected.
                qry = qry.Where(x => x.Department != null && selectedDepartmentIds.Contains(x.Department.IdDepartment)).ToList();
            }

            AssignScheduleToEmployeesGroupsVisitorsList = GridRowDto.MapEmployeesAggregate(qry);
        }
        else if (Convert.ToInt32(ASPxRadioButtonList.Value) == 1)
        {
            AssignScheduleToEmployeesGroupsVisitorsList = GridRowDto.MapGroups(GroupList);
        }
        else
        {
            AssignScheduleToEmployeesGroupsVisitorsList = GridRowDto.MapVisitors(VisitorList);
        }
        BindGridView();
    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        RefreshGridView();
    }

    /// <summary>
    /// Shared by both save buttons. The checks run in a fixed order and the first failure shows a
    /// warning and stops. Each selected row then has its schedules replaced one device at a time.
    /// The sync flag only adds device commands after each record is added.
    /// </summary>
    private void Save(bool sync)
    {
        var asPxListBox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");

        if (asPxListBox.SelectedItems.Count == 0)
        {
            ShowAlertBox(Resx.YouMustSelectADevice, "Warning");
            return;
        }

        // The "Id" field holds an employee, group or visitor id, depending on the radio selection.
        var selectedEmployees = ASPxGridView1.GetSelectedFieldValues("Id"); //employees, or groups, or visitors

        if (selectedEmployees.Count == 0)
        {
            ShowAlertBox(Resx.PleaseSelectAtLeastOneLine, "Warning");
            return;
        }

        // The time parts are dropped so that deletes and new records use whole days.
        var startDate = new DateTime(ASPxDateEditStartDate.Date.Year, ASPxDateEditStartDate.Date.Month, ASPxDateEditStartDate.Date.Day);
        var endDate = new DateTime(ASPxDateEditEndDate.Date.Year, ASPxDateEditEndDate.Date.Month, ASPxDateEditEndDate.Date.Day);

        // The 50 years are added to the chosen end date, not to the start. An end date of today
        // becomes today plus 50 years, so the start-versus-end check below passes for nearly any
        // start.
        if (ASPxCheckBoxWithoutEndDate.Checked)
        {
            endDate = endDate.AddYears(50);
        }

        if (startDate > endDate)
        {
            ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Warning");
            return;
        }

        // The start may be today but not earlier. The end date is only checked against the start.
        if (startDate.Date < DateTime.Now.Date)
        {
            ShowAlertBox(Resx.StartingDateCannotBePriorThanCurrentDate, "Warning");
            return;
        }

        if (ASPxComboBoxSchedule.Value == null)
        {
            ShowAlertBox(Resx.PleaseFillOutTheFieldOfAssignmentType, "Warning");
            return;
        }

        // Guid.Parse throws if the combo value is not a Guid string.
        var timeZoneId = Guid.Parse(ASPxComboBoxSchedule.Value.ToString()!);
        var selectedType = Convert.ToInt32(ASPxRadioButtonList.Value);

        // List-box values that match no loaded device are dropped before BuildDoorsInbioList. Its
        // entries then give the device id and door value used for each record.
        var tel = InbioDoorsHelper.BuildDoorsInbioList(asPxListBox.SelectedItems.Cast<ListEditItem>()
                .Select(i => i.Value?.ToString() ?? "")
                .Select(id => DeviceWithInbioList.FirstOrDefault(x => x.Id == id))
            .Where(x => x != null)
            .ToList());

        foreach (var employee in selectedEmployees)
        {
            // The loop variable is named for employees but holds a group or visitor id when those
            // types are selected.
            var employeeId = Guid.Parse(employee.ToString()!);

            // Schedules with the same timezone and date range are removed before any records are
            // added, so saving the same selection twice does not duplicate them.
            if (selectedType == 0)
            {
                //Foreach employee, it will delete all employee schedules with same timezone and dates
                TimeTrackLogic.Logic.AccessRepository.DeleteEmployeeScheduleByTimeZone(employeeId, timeZoneId, startDate, endDate);
            }
            else if(selectedType == 1)
            {
                TimeTrackLogic.Logic.AccessRepository.DeleteGroupScheduleByTimeZone(employeeId, timeZoneId, startDate, endDate);
            }
            else if (selectedType == 2)
            {
                TimeTrackLogic.Logic.AccessRepository.DeleteVisitorScheduleByTimeZone(employeeId, timeZoneId, startDate, endDate);
            }

            // This call runs once for every selected row, whatever the type, with the current time
            // and only the timezone id.
            TimeTrackLogic.Logic.AccessRepository.DeleteGroupAccessSchedule(timeZoneId, DateTime.Now);

            foreach (var d in tel)
            {
                var deviceId = d.IdDevices;
                var doorsInbio = d.DoorsInbio;

                if (selectedType == 0)
                {
                    // The per-device delete for the same dates and door value runs just before
                    // each add, so the device ends up with the new record only.
                    TimeTrackLogic.Logic.AccessRepository.DeleteEmployeeScheduleByDevice(employeeId, deviceId, startDate, endDate, doorsInbio, 0);

                    TimeTrackLogic.Logic.CrudService.Add(new TimeZoneEmployeeScheduleDto
                    {
                        IdTimeZones = timeZoneId,
                        IdEmployees = employeeId,
                        IdDevices = deviceId,
                        StartDate = startDate,
                        EndDate = endDate,
                        DoorsInBio = doorsInbio
                    });

                    if (sync)
                    {
                        // Looks the employee up in the full employee list, not the enabled one the
                        // grid uses. Employees not found there are saved but not sent.
                        var emp = TimeTrackLogic.Logic.EmployeeDetails.EmployeeList.FirstOrDefault(x => x.IdEmployees == employeeId);
                        if (emp != null)
                        {
                            TimeTrackLogic.Logic.Core.SendUsersCommand(deviceId, emp.Number!,
                                true,
                                true,
                                true,
                                true,
                                true,
                                emp.Employee.DevicePrivilege,
                                doorsInbio,
                                true, true, true, true, true, true, true, true
                                );
                        }
                    }
                }
                else if (selectedType == 1)
                {
                    TimeTrackLogic.Logic.AccessRepository.DeleteGroupScheduleByDevice(employeeId, deviceId, startDate, endDate, doorsInbio, 0);

                    TimeTrackLogic.Logic.CrudService.Add(new TimeZoneGroupScheduleDto
                    {
                        IdTimeZones = timeZoneId,
                        IdGroups = employeeId,
                        IdDevices = deviceId,
                        StartDate = startDate,
                        EndDate = endDate,
                        DoorsInBio = doorsInbio
                    });

                    if (sync)
                    {
                        // A group schedule is sent to the devices once per member employee. A null
                        // result sends nothing, but the record is still saved.
                        var employees = TimeTrackLogic.Logic.GroupRepository.GetEmployeeDtoByGroup(employeeId);
                        if (employees != null)
                        {
                            foreach (var emp in employees)
                            {
                                TimeTrackLogic.Logic.Core.SendUsersCommand(deviceId, emp.Number!,
                                    true,
                                    true,
                                    true,
                                    true,
                                    true,
                                    emp.DevicePrivilege,
                                    doorsInbio,
                                    true, true, true, true, true, true, true, true
                                    );
                            }
                        }
                    }
                }
                else if (selectedType == 2)
                {
                    TimeTrackLogic.Logic.AccessRepository.DeleteVisitorScheduleByDevice(employeeId, deviceId, startDate, endDate, doorsInbio, 0);

                    TimeTrackLogic.Logic.CrudService.Add(new TimeZoneVisitorScheduleDto
                    {
                        IdTimeZones = timeZoneId,
                        IdVisitors = employeeId,
                        IdDevices = deviceId,
                        StartDate = startDate,
                        EndDate = endDate,
                        DoorsInBio = doorsInbio
                    });

                    if (sync)
                    {
                        // The number comes from the session visitor list, so only visitors active
                        // at the first page load can be synced.
                        var emp = VisitorList.FirstOrDefault(x => x.IdVisitors == employeeId);
                        if (emp != null)
                        {
                            // Visitors pass the fixed value 99 in the slot where the other types
                            // pass the member's DevicePrivilege.
                            TimeTrackLogic.Logic.Core.SendUsersCommand(deviceId, emp.Number!,
                                true,
                                true,
                                true,
                                true,
                                true,
                                99,
                                doorsInbio,
                                true, true, true, true, true, true, true, true
                                );
                        }
                    }
                }
            }
        }

        // Shown after a run that passed the input checks, including when no device matched and
        // nothing was written.
        ShowAlertBox(Resx.ProcessFinished, "Success");
    }

    protected void ButtonSave_Click(object sender, EventArgs e)
    {
        Save(false);
    }

    protected void ButtonSaveAndSync_Click(object sender, EventArgs e)
    {
        Save(true);
    }

    /// <summary>
    /// Switching between employees, groups and visitors rebuilds the grid rows, which drops the
    /// current selection.
    /// </summary>
    protected void ASPxRadioButtonList_SelectedIndexChanged(object sender, EventArgs e)
    {
        RefreshGridView();
    }
}

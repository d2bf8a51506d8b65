/*
 * Lists access movements for the chosen employees and date range in a DevExpress grid. The result
 * list is kept in session, so later postbacks and callbacks rebind it without querying again.
 * Page_Load checks access and applies localized texts, and on a first request it only sets up the
 * filters. The Consult button loads the movements, adds employee and device/door display text, and
 * binds the grid. Users whose role limits them to their own data get no employee tree, and the
 * query always uses their own employee id list.
 */
using DevExpress.Web;
using DevExpress.XtraReports.Web.WebDocumentViewer;
using System;
using System.Collections.Generic;

using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using time.track.framework;
using track.domain.Constants;
using track.application.Dtos.Aggregates;
using track.application.Models;
using track.domain.Entities;

using track.infrastructure.logging;
using track.resources.Resources.Localization;

using System;
using System.Collections.Generic;

using System.Linq;
using System.Web.UI.WebControls;


using track.domain.Constants;

using track.application.Models;
using track.domain.Entities;

using track.infrastructure.logging;
using track.domain;
using track.application.ViewModels;
using track.application.Helpers;
using track.resources.Resources.Localization;



using track.application.Interfaces;

using track.time.track_portal;
using track.infrastructure.reporting.XtraReports;
using track.infrastructure.export;
using DevExpress.XtraReports.Web;
using DevExpress.XtraReports.Web.WebDocumentViewer;
using track.domain;

public partial class AccessMovements : BasePageExtended
{
    #region properties
    /// <summary>   Gets or sets the access movements list. </summary>
    public List<MovementsViewModel> AccessMovementsList { get => GetSessionValue<List<MovementsViewModel>>(nameof(AccessMovementsList)); set => SetSessionValue(nameof(AccessMovementsList), value); }
    #endregion


    #region Loads

    /// <summary>
    /// A failed access check returns before any texts are applied or anything is bound. A first
    /// request only records the view audit and fills the filters, then returns without binding.
    /// Every later round trip rebinds the session list.
    /// </summary>
    private void Page_Load(object sender, EventArgs e)
    {
        #region Permissões

        if (!ValidateUserAccess()) return;

        #endregion

        //load language resources for this page
        loadLanguageResources();


        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("AccessMovements", "");
            //init data
            InitData();

            return;
        }

        //if not update datagrid
        BindGridView();

    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Time, Resx.Movements);
        SetActiveMenuItems("ParentEmployees", "AccessMovements");

        ConfigureGridResources(ASPxGridView1, null, AppIdentifiers.idFunctionstimetrackPortalMovimentsDelete);

        PageHeaderLabel.Text = Resx.Movements;
        ASPxLabelEmployees.Text = $"{Resx.Employees}:";
        ASPxLabelStartDate.Text = $"{Resx.StartDate}:";
        ASPxLabelEndDate.Text = $"{Resx.EndDate}:";
        ASPxButtonConsult.Text = Resx.Consult;
    }

    #endregion Loads


    private void BindGridView()
    {
        // Each lookup column is found by its field name and given its auxiliary table as a data
        // source, and a column that is missing from the grid is skipped. This runs before the
        // grid's own data source is set on each bind.
        var cmbUser = ASPxGridView1.Columns.OfType<GridViewDataComboBoxColumn>().FirstOrDefault(c => c.FieldName == "IdUser");
        if (cmbUser != null)
        {
            cmbUser.PropertiesComboBox.DataSource = TimeTrackLogic.Logic.AuxiliarTables.Users;
        }

        var cmbMovementType = ASPxGridView1.Columns.OfType<GridViewDataComboBoxColumn>()
                            .FirstOrDefault(c => c.FieldName == "MovimentType");
        if (cmbMovementType != null)
        {
            cmbMovementType.PropertiesComboBox.DataSource = TimeTrackLogic.Logic.AuxiliarTables.MovimentTypes;
        }

        var cmbMovementDirection = ASPxGridView1.Columns.OfType<GridViewDataComboBoxColumn>()
                            .FirstOrDefault(c => c.FieldName == "IdMovimentsDirection");
        if (cmbMovementDirection != null)
        {
            cmbMovementDirection.PropertiesComboBox.DataSource = TimeTrackLogic.Logic.AuxiliarTables.MovimentDirections;
        }
        ASPxGridView1.DataSource = AccessMovementsList;
        ASPxGridView1.DataBind();
    }

    private void GetTable()
    {

    }



    private void InitData()
    {

        // Restricted users are never offered the department tree or the employee selection,
        // because the consult uses their own employee id list.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;

            SelectionTree.TreeDeps.Visible = false;
            ASPxLabelEmployees.Visible = false;
            SelectionTree.DdNodes.Visible = false;

        }
        // The filter dates come from the user's stored filter range rather than today.
        ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

    }

    /// <summary>
    /// Sets DeviceDisplay on each movement from its device name, its door ID and that device's door
    /// configurations. Lookups use dictionaries built once per call. A movement whose device id is
    /// not among the known devices gets an empty string.
    /// </summary>
    private void EnrichAccessMovementDeviceDisplay(List<MovementsViewModel> movements)
    {
        if (movements == null || movements.Count == 0)
        {
            return;
        }

        Dictionary<Guid, DeviceDto> devicesById = TimeTrackLogic.Logic.AuxiliarTables.Devices
            .ToDictionary(device => device.IdDevices);
        // Configurations are fetched ordered by DoorNumber, and GroupBy keeps that order inside
        // each device's list.
        Dictionary<Guid, IReadOnlyList<DeviceInbioConfigurationDto>> configurationsByDeviceId = TimeTrackLogic.Logic.CrudService
            .GetAll<DeviceInbioConfigurationDto>(CrudOrderBy.Ascending(nameof(DeviceInbioConfigurationDto.DoorNumber)))
            .GroupBy(configuration => configuration.IdDevices)
            .ToDictionary(group => group.Key, group => (IReadOnlyList<DeviceInbioConfigurationDto>)group.ToList());

        foreach (var movement in movements)
        {
            if (!devicesById.TryGetValue(movement.Device, out var device))
            {
                movement.DeviceDisplay = string.Empty;
                continue;
            }

            // A device with no configurations gets an empty array, so the formatter always
            // receives a non-null list.
            configurationsByDeviceId.TryGetValue(movement.Device, out var configurations);
            movement.DeviceDisplay = InbioDoorsHelper.FormatDeviceWithMovementDoor(
                device.Name,
                movement.Movement.DoorID,
                configurations ?? Array.Empty<DeviceInbioConfigurationDto>());
        }
    }


    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        //validate dateędit
        if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
        {
            ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error", string.Empty);
            return;
        }

        //get selected employee
        var employees = TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? TimeTrackLogic.Logic.EmployeeDetails.IdEmployeeList : SelectionTree.GetSelectedEmployees();

        // An empty selection, or a restricted user with no ids, stops here with an alert and
        // leaves the previous list in place.
        if (employees.Count == 0)
        {
            ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Error", string.Empty);
            return;
        }


        // The range runs from midnight of the start date to the end bound that
        // AppConstants.GetEndDay gives for the end date, and only access movements are requested.
        AccessMovementsList = ViewModelFactory.CreateMany(TimeTrackLogic.Logic.MovementRepository.GetList(employees, ASPxDateEditStartDate.Date.Date,
        AppConstants.GetEndDay(ASPxDateEditEndDate.Date), onlyAccessMovements: true));


        // The employee info merge and the device enrichment run on the stored list before binding,
        // so the grid shows the added display fields.
        AccessMovementsList.MergeEmployeeDisplayInfo(TimeTrackLogic.Logic.EmployeeDetails.EmployeeList);

        EnrichAccessMovementDeviceDisplay(AccessMovementsList);

        BindGridView();
        GetTable();
    }


}

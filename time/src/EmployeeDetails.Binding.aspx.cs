/*
 * Fills the employee details page's DevExpress grids from the loaded EmployeeAggregate and toggles
 * a group of tabs and controls. Most bind methods first find a combo-box column by its field name
 * and give it a lookup list from AuxiliarTables, then bind the grid rows. Rows are bound only when
 * their source list is non-null, so a null list leaves the grid as it was. The terminals grid
 * binds EmployeeTerminalsDataSource. BuildEmployeeTerminalsDataSource builds terminal rows of that
 * type by joining the employee's device enrollments with their latest movement on each device.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;


using track.domain.Constants;
using track.domain.Entities;


public partial class EmployeeDetails : BasePageExtended
{
    void BindEmployeeOperationalSkill()
    {
        // The lookup column is matched by field name. If the grid has no such column, only the
        // lookup assignment is skipped and the rows are still bound.
        GridViewDataComboBoxColumn operationalRequirementsColumn = ASPxGridViewEmployeeOperationalSkill.Columns
            .OfType<GridViewDataComboBoxColumn>()
            .FirstOrDefault(c => c.FieldName == "IdOperationalRequirements");

        if (operationalRequirementsColumn != null)
        {
            // The lookup list is set before DataBind, so the combo column has its items when the
            // rows are rendered.
            operationalRequirementsColumn.PropertiesComboBox.DataSource = AuxiliarTables.OperationalRequirements;
        }

        // A null list skips both assigning the source and DataBind, so this method never clears
        // the grid.
        if (EmployeeAggregate.EmployeeOperationalSkillList != null)
        {
            ASPxGridViewEmployeeOperationalSkill.DataSource = EmployeeAggregate.EmployeeOperationalSkillList;
            ASPxGridViewEmployeeOperationalSkill.DataBind();
        }
    }
    void BindEmployeeSkill()
    {
        GridViewDataComboBoxColumn skillColumn = ASPxGridViewEmployeeSkill.Columns
            .OfType<GridViewDataComboBoxColumn>()
            .FirstOrDefault(c => c.FieldName == "IdSkill");

        if (skillColumn != null)
        {
            skillColumn.PropertiesComboBox.DataSource = AuxiliarTables.Skills;
        }

        if (EmployeeAggregate.EmployeeSkillList != null)
        {
            ASPxGridViewEmployeeSkill.DataSource = EmployeeAggregate.EmployeeSkillList;
            ASPxGridViewEmployeeSkill.DataBind();
        }
    }
    void BindTraining()
    {

        // There is no lookup column here, only the null-guarded row binding.
        if (EmployeeAggregate.TrainingList != null)
        {
            ASPxGridViewTraining.DataSource = EmployeeAggregate.TrainingList;
            ASPxGridViewTraining.DataBind();
        }

    }

    void BindRfidCard()
    {

        if (EmployeeAggregate.RfidCardList != null)
        {
            ASPxGridViewRfidCards.DataSource = EmployeeAggregate.RfidCardList;
            ASPxGridViewRfidCards.DataBind();
        }

    }

    void BindPlate()
    {

        if (EmployeeAggregate.PlateList != null)
        {
            ASPxGridViewPlate.DataSource = EmployeeAggregate.PlateList;
            ASPxGridViewPlate.DataBind();
        }
    }

    void BindAiEmployeeParameter()
    {

        if (EmployeeAggregate.AiEmployeeParameterList != null)
        {
            ASPxGridViewAiEmployeeParameter.DataSource = EmployeeAggregate.AiEmployeeParameterList;
            ASPxGridViewAiEmployeeParameter.DataBind();
        }
    }

    void BindEmployeeTerminals()
    {
        // The device lookup comes from AuxiliarTables.Devices. BuildEmployeeTerminalsDataSource
        // uses the same list to filter its rows.
        GridViewDataComboBoxColumn deviceColumn = ASPxGridViewEmployeeTerminals.Columns
            .OfType<GridViewDataComboBoxColumn>()
            .FirstOrDefault(c => c.FieldName == "IdDevice");

        if (deviceColumn != null)
        {
            deviceColumn.PropertiesComboBox.DataSource = AuxiliarTables.Devices;
        }

        // EmployeeTerminalsDataSource is bound as it is. This method does not rebuild it.
        if (EmployeeTerminalsDataSource != null)
        {
            ASPxGridViewEmployeeTerminals.DataSource = EmployeeTerminalsDataSource;
            ASPxGridViewEmployeeTerminals.DataBind();
        }
    }

    List<track.application.ViewModels.EmployeeTerminalViewModel> BuildEmployeeTerminalsDataSource()
    {
        // EmployeeAggregate.Employee must already be loaded. Its id keys both the enrollment query
        // and the movement query.
        Guid employeeId = EmployeeAggregate.Employee.IdEmployees;

        // A set of the known device ids gives quick membership checks in the filter below.
        HashSet<Guid> availableDeviceIds = new HashSet<Guid>(
            AuxiliarTables.Devices.Select(device => device.IdDevices));

        // This fetches every user-in-device row whose Id_Employees matches. Rows for devices
        // missing from AuxiliarTables.Devices are dropped.
        List<UserInDeviceDto> usersInDevice = TimeTrackLogic.Logic.CrudService
            .GetByColumn<UserInDeviceDto>(employeeId, "Id_Employees")
            .Where(userInDevice => availableDeviceIds.Contains(userInDevice.Id_Device))
            .ToList();

        DateTime joinDate = EmployeeAggregate.Employee.JoinDateDecrypt;
        // The movement window starts at the later of the join date and the application minimum
        // date. For example, a join date before the minimum makes the query start at the minimum.
        DateTime movementDateFrom = joinDate > AppConstants.GetMinimunDate()
            ? joinDate
            : AppConstants.GetMinimunDate();

        // onlyTimeMovements is false, so every kind of movement counts toward the last date on a
        // device.
        List<MovementDto> movements = TimeTrackLogic.Logic.MovementRepository.GetList(
            new List<Guid> { employeeId },
            movementDateFrom,
            DateTime.Now,
            onlyTimeMovements: false);

        // Keeps the newest movement date per device. For example, movements on one device at 08:00
        // and 17:00 give 17:00.
        Dictionary<Guid, DateTime> lastMovementByDevice = movements
            .GroupBy(movement => movement.Device)
            .ToDictionary(
                group => group.Key,
                group => group.Max(movement => movement.Date));

        // Each credential flag is true only when the stored value is exactly 1. LastMovementDate
        // stays null when the device has no movement in the window.
        return usersInDevice.Select(userInDevice => new track.application.ViewModels.EmployeeTerminalViewModel
        {
            IdUsersInDevice = userInDevice.Id_UsersInDevice,
            IdDevice = userInDevice.Id_Device,
            HasPassword = userInDevice.HasPassword == 1,
            HasCard = userInDevice.HasCard == 1,
            HasFingerPrint = userInDevice.HasFingerPrint == 1,
            HasFace = userInDevice.HasFace == 1,
            HasPalm = userInDevice.HasPalm == 1,
            HasFaceVisibleLight = userInDevice.HasFaceVisibleLight == 1,
            HasBiophoto = userInDevice.HasBiophoto == 1,
            LastMovementDate = lastMovementByDevice.TryGetValue(userInDevice.Id_Device, out var lastMovementDate)
                ? lastMovementDate
                : (DateTime?)null
        }).ToList();
    }

    void BindAiEmployeeAllowedSchedule()
    {
        // The schedule lookup must cover both the enabled schedules and any schedule already
        // referenced by the employee's rows.
        GridViewDataComboBoxColumn scheduleColumn = ASPxGridViewAiEmployeeAllowedSchedule.Columns
            .OfType<GridViewDataComboBoxColumn>()
            .FirstOrDefault(c => c.FieldName == "IdSchedule");

        if (scheduleColumn != null)
        {
            // A null enabled list is treated as empty, so only schedules the employee already
            // references can appear.
            List<ScheduleDto> scheduleEnabledList = TimeTrackLogic.Logic.EmployeeDetails.ScheduleEnabledList
                ?? new List<ScheduleDto>();
            HashSet<Guid> enabledIds = new HashSet<Guid>(scheduleEnabledList.Select(s => s.IdSchedules));
            List<ScheduleDto> schedulesAux = AuxiliarTables.Schedules ?? new List<ScheduleDto>();

            // Collects the schedule ids used by the employee's allowed-schedule rows that are not
            // enabled. For example, enabled {A, B} with rows using B and C gives {C}. A null row
            // list gives an empty set.
            HashSet<Guid> referencedNotEnabled = EmployeeAggregate.AiEmployeeAllowedScheduleList
                ?.Select(x => x.IdSchedule)
                .Distinct()
                .Where(id => !enabledIds.Contains(id))
                .ToHashSet() ?? new HashSet<Guid>();

            // Referenced ids are resolved through AuxiliarTables.Schedules. An id missing there
            // adds nothing to the lookup.
            List<ScheduleDto> batchNotEnabled = schedulesAux
                .Where(s => referencedNotEnabled.Contains(s.IdSchedules))
                .ToList();

            // When an id appears twice, the enabled entry wins because it comes first in the
            // concatenation. The merged list is then sorted by Name.
            scheduleColumn.PropertiesComboBox.DataSource = scheduleEnabledList
                .Concat(batchNotEnabled)
                .GroupBy(s => s.IdSchedules)
                .Select(g => g.First())
                .OrderBy(s => s.Name)
                .ToList();
        }

        // The rows are bound after the lookup is set, as in the other bind methods.
        if (EmployeeAggregate.AiEmployeeAllowedScheduleList != null)
        {
            ASPxGridViewAiEmployeeAllowedSchedule.DataSource = EmployeeAggregate.AiEmployeeAllowedScheduleList;
            ASPxGridViewAiEmployeeAllowedSchedule.DataBind();
        }
    }

    void EnableDisableTabs(bool value)
    {
        // One flag switches all of the listed tabs, the RFID card grid and its convert and delete
        // buttons together.
        ASPxPageControl1.TabPages.FindByName("Leader").Enabled = value;
        ASPxPageControl1.TabPages.FindByName("Ferias").Enabled = value;
        ASPxPageControl1.TabPages.FindByName("Horarios").Enabled = value;
        ASPxPageControl1.TabPages.FindByName("AiSchedule").Enabled = value;
        ASPxPageControl1.TabPages.FindByName("PackageHours").Enabled = value;
        ASPxPageControl1.TabPages.FindByName("PackageHoursConfigs").Enabled = value;
        ASPxPageControl1.TabPages.FindByName("Parameters").Enabled = value;
        ASPxPageControl1.TabPages.FindByName("TypeExtraHours").Enabled = value;
        ASPxPageControl1.TabPages.FindByName("contingents").Enabled = value;
        ASPxPageControl1.TabPages.FindByName("AutomaticInsOuts").Enabled = value;
        ASPxPageControl1.TabPages.FindByName("Zones").Enabled = value;
        ASPxPageControl1.TabPages.FindByName("Tasks").Enabled = value;
        ASPxPageControl1.TabPages.FindByName("Training").Enabled = value;
        ASPxPageControl1.TabPages.FindByName("Contract").Enabled = value;
        ASPxPageControl1.TabPages.FindByName("Skills").Enabled = value;
        ASPxPageControl1.TabPages.FindByName("OperationReq").Enabled = value;
        ASPxPageControl1.TabPages.FindByName("Career").Enabled = value;
        ASPxPageControl1.TabPages.FindByName("AptitudeExams").Enabled = value;
        ASPxPageControl1.TabPages.FindByName("Documents").Enabled = value;
        ASPxPageControl1.TabPages.FindByName("Salary").Enabled = value;
        ASPxPageControl1.TabPages.FindByName("DocumentsType").Enabled = value;
        ASPxGridViewRfidCards.Enabled = value;
        ASPxButtonConvertLast6.Enabled = value;
        ASPxButtonDeleteRfidCard.Enabled = value;
    }
}

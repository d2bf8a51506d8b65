/*
 * Prepares the employee details form by resetting a blank record to default values, binding the
 * lookup combo boxes and the dropdown list boxes from the data exposed by TimeTrackLogic.Logic,
 * and copying a loaded user's access settings into the controls. InitData clears the photo state
 * and calls LoadAllAuxiliarItems, which binds cities, countries, identity types, privileges and
 * roles, then runs the Load* methods for devices, reasons, sectors, scales and groups.
 * BindUserData only marks existing list items as selected by their Guid value, so those list boxes
 * must already be filled. The two Update*Configurations methods each switch Enabled on a set of
 * dependent controls from a single checkbox.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using DevExpress.Web;
using System.Data;
using System.Text.Json;
using track.application.Dtos;
using track.application.Dtos.Helpers;
using track.application.Helpers;
using track.domain;
using track.domain.Entities;
using track.infrastructure.integration;
using track.infrastructure.logging;
using track.resources;
using System.Collections.Concurrent;
using track.infrastructure.notifications;

public partial class EmployeeDetails : BasePageExtended
{
    #region Metodos Auxiliares

    /// <summary>
    /// Only Enabled changes here, never the values, so unchecking ASPxCheckBoxDifferParameters
    /// keeps whatever the five controls already hold and merely locks them.
    /// </summary>
    private void UpdateParametersConfigurations()
    {
        //parameters
        ASPxCheckBoxRequiredApprovalMovementsOutsideSchedule.Enabled = ASPxCheckBoxDifferParameters.Checked;
        ASPxCheckBoxRejectedMovementsOutsideScheduleCreateMovementOnSchedule.Enabled = ASPxCheckBoxDifferParameters.Checked;
        ASPxTimeEditInitHourNoc.Enabled = ASPxCheckBoxDifferParameters.Checked;
        ASPxTimeEditEndHourNoc.Enabled = ASPxCheckBoxDifferParameters.Checked;
        ASPxCheckBoxNeedToBeInZoneForMovimentsBeAccepted.Enabled = ASPxCheckBoxDifferParameters.Checked;
    }

    private void UpdatePackageHoursConfigurations()
    {
        // Both branches must list the same controls; a control added to one branch but not the
        // other keeps its last Enabled state when the checkbox flips.
        try
        {
            //packageHours
            if (ASPxCheckBoxPackageDiffer.Checked)
            {
                ASPxCheckBoxAutoUsePackageDelays.Enabled = true;
                ASPxCheckBoxPermitDiscountFullDay.Enabled = true;
                ASPxCheckBoxHolidayFullDay.Enabled = true;
                ASPxDropDownEditPackagePos.Enabled = true;
                ASPxDropDownEditPackageNeg.Enabled = true;
                ASPxCheckBoxAutoUsePackage.Enabled = true;
                ASPxCheckBoxPermitDiscount.Enabled = true;
                ASPxCheckBoxAutoApprove.Enabled = true;
                ASPxCheckBoxNegativeValues.Enabled = true;
                ASPxSpinEditMinTime.Enabled = true;
                ASPxSpinEditMaxTime.Enabled = true;
                ASPxSpinEditMaxValue.Enabled = true;
                ASPxSpinEditMinMonth.Enabled = true;
                ASPxSpinEditHourPackageMaxQuarterPass.Enabled = true;
                ASPxCheckBoxHourPackageNotCount.Enabled = true;
                ASPxSpinEditHourPackageFirstToExtraHours.Enabled = true;
                ASPxSpinEditHourPackageFirstToPackageHours.Enabled = true;
                ASPxSpinEditHoursPackagePercent.Enabled = true;
                ASPxSpinEditHourPackageMaxDayMinutesNegative.Enabled = true;
                ASPxSpinEditHourPackageMaxMonthMinutesNegative.Enabled = true;
                ASPxSpinEditHourPackageFirstHourPercentage.Enabled = true;
                ASPxSpinEditHourPackageSecondHourPercentage.Enabled = true;
                ASPxSpinEditHourPackageThirdHourPercentage.Enabled = true;
                ASPxSpinEditHourPackageSaturdayPercentage.Enabled = true;
                ASPxSpinEditHourPackageSundayPercentage.Enabled = true;
                ASPxSpinEditHourPackageHolidayPercentage.Enabled = true;
                ASPxSpinEditHourPackageHolidayFixedValue.Enabled = true;
                ASPxSpinEditHourPackageHolidayMinTimeToUseFixedValue.Enabled = true;
                // The days list is rebound only when the package settings become editable; the
                // disabling branch leaves its contents untouched.
                LoadDaysToUse();
            }
            else
            {
                ASPxCheckBoxAutoUsePackageDelays.Enabled = false;
                ASPxCheckBoxPermitDiscountFullDay.Enabled = false;
                ASPxCheckBoxHolidayFullDay.Enabled = false;
                ASPxDropDownEditPackagePos.Enabled = false;
                ASPxDropDownEditPackageNeg.Enabled = false;
                ASPxCheckBoxAutoUsePackage.Enabled = false;
                ASPxCheckBoxPermitDiscount.Enabled = false;
                ASPxCheckBoxAutoApprove.Enabled = false;
                ASPxCheckBoxNegativeValues.Enabled = false;
                ASPxSpinEditMinTime.Enabled = false;
                ASPxSpinEditMaxTime.Enabled = false;
                ASPxSpinEditMaxValue.Enabled = false;
                ASPxSpinEditMinMonth.Enabled = false;
                ASPxSpinEditHourPackageMaxQuarterPass.Enabled = false;
                ASPxCheckBoxHourPackageNotCount.Enabled = false;
                ASPxSpinEditHourPackageFirstToExtraHours.Enabled = false;
                ASPxSpinEditHourPackageFirstToPackageHours.Enabled = false;
                ASPxSpinEditHoursPackagePercent.Enabled = false;
                ASPxSpinEditHourPackageMaxDayMinutesNegative.Enabled = false;
                ASPxSpinEditHourPackageMaxMonthMinutesNegative.Enabled = false;
                ASPxSpinEditHourPackageFirstHourPercentage.Enabled = false;
                ASPxSpinEditHourPackageSecondHourPercentage.Enabled = false;
                ASPxSpinEditHourPackageThirdHourPercentage.Enabled = false;
                ASPxSpinEditHourPackageSaturdayPercentage.Enabled = false;
                ASPxSpinEditHourPackageSundayPercentage.Enabled = false;
                ASPxSpinEditHourPackageHolidayPercentage.Enabled = false;
                ASPxSpinEditHourPackageHolidayFixedValue.Enabled = false;
                ASPxSpinEditHourPackageHolidayMinTimeToUseFixedValue.Enabled = false;
            }
        }
        catch (Exception ex)
        {
            // Any exception is logged with an empty message and swallowed, so a failure partway
            // through leaves some controls toggled and the rest in their previous state.
            AppLog.Log.Error("", ex);
        }
    }

    /// <summary>
    /// Runs after the list boxes have been loaded, since it selects items that must already exist;
    /// the role is chosen from ASPxComboBoxRoles by IdRoles, and no selection is made when the
    /// aggregate has no role.
    /// </summary>
    private void BindUserData()
    {
        // With no user attached nothing is touched, so the controls keep the defaults from
        // InitData or values from an earlier bind.
        if (EmployeeAggregate.User == null) return;

        // Roles
        ASPxComboBoxRoles.SelectedItem = EmployeeAggregate.Role != null ? ASPxComboBoxRoles.Items.FindByValue(EmployeeAggregate.Role.IdRoles) : null;

        // Reasons
        ASPxCheckBoxAllReasonsAvailable.Checked = EmployeeAggregate.User.AllReasonsAvailable;
        // Scales
        ASPxCheckBoxallScalesAvailable.Checked = EmployeeAggregate.User.AllScalesAvailable;
        ASPxCheckBoxAllowCloseTasks.Checked = EmployeeAggregate.User.AllowCloseTasks;
        ASPxCheckBoxshowAllTasks.Checked = EmployeeAggregate.User.ShowAllTasks;
        ASPxCheckBoxshowAllSectorOnSectorsAddMovements.Checked = EmployeeAggregate.User.ShowAllSectorOnSectorsAddMovements;
        ASPxCheckBoxnotAppearOnSectorsAddMovements.Checked = EmployeeAggregate.User.NotAppearOnSectorsAddMovements;
        // Sectors
        ASPxCheckBoxallSectorsAvailable.Checked = EmployeeAggregate.User.AllSectorsAvailable;
        // The department tree is rebuilt from the user's department list rather than from a
        // checkbox, so it is set even when all sectors are available.
        SelectionTree1.SetTreeFromEmployeesDepartments(EmployeeAggregate.UserDepartmentList);

        // AdminApproval is numeric and only exactly 1 checks the box; 0, 2 or any other value
        // leaves it unchecked.
        ASPxCheckBoxAdminApproval.Checked = EmployeeAggregate.User.AdminApproval == 1;
        ASPxTextBoxU.Text = EmployeeAggregate.User.Username;
        ASPxTextBoxUAD.Text = EmployeeAggregate.User.UsernameAD;
        ASPxCheckBoxAutomaticApproval.Checked = EmployeeAggregate.User.AutomaticApproval;
        ASPxCheckBoxChangePasswordNextLogin.Checked = EmployeeAggregate.User.ChangePasswordNextLogin;
        ASPxCheckBoxNeed2FA.Checked = EmployeeAggregate.User.Need2FA;
        // The list box lives inside the dropdown's template and can come back null, in which case
        // device selection is skipped entirely.
        var listBoxUserDevices = GetListBoxUserDevices();
        if (listBoxUserDevices != null)
        {
            // Clearing first matters because only items whose id is in the user's list get set
            // below; without it a selection from a previously shown employee could survive.
            listBoxUserDevices.UnselectAll();
            // A set gives a constant-time lookup per list item instead of rescanning the device
            // list for each row.
            var userDeviceIds = new HashSet<Guid>(
                EmployeeAggregate.UserDeviceList
                    .Select(x => x.IdDevices)
            );

            for (var i = 0; i < listBoxUserDevices.Items.Count; i++)
            {
                // The cast requires every item Value to be a Guid; any other type throws
                // InvalidCastException. Example: list items A, B, C and user devices A, C leave A
                // and C selected and B not.
                var userGroupItemId = (Guid)listBoxUserDevices.Items[i].Value;
                listBoxUserDevices.Items[i].Selected = userDeviceIds.Contains(userGroupItemId);
            }
        }

        var listBoxUserReason = GetListBoxUserReason();
        if (listBoxUserReason != null)
        {
            // When all reasons are available the list is disabled and left with nothing selected,
            // and the stored UserReasonList is not shown at all.
            listBoxUserReason.Enabled = !ASPxCheckBoxAllReasonsAvailable.Checked;
            listBoxUserReason.UnselectAll();
            if (!ASPxCheckBoxAllReasonsAvailable.Checked)
            {

                var userReasonIds = new HashSet<Guid>(
                EmployeeAggregate.UserReasonList
                .Select(x => x.IdReasons)
                );
                for (var i = 0; i < listBoxUserReason.Items.Count; i++)
                {
                    var userGroupItemId = (Guid)listBoxUserReason.Items[i].Value;
                    listBoxUserReason.Items[i].Selected = userReasonIds.Contains(userGroupItemId);
                }
            }
        }

        var listBoxUsersSectors = GetListBoxUsersSectors();
        if (listBoxUsersSectors != null)
        {
            // Same rule as reasons: the all-sectors checkbox disables the list and hides the
            // user's stored sector ids.
            listBoxUsersSectors.Enabled = !ASPxCheckBoxallSectorsAvailable.Checked;
            listBoxUsersSectors.UnselectAll();
            if (!ASPxCheckBoxallSectorsAvailable.Checked)
            {
                var userSectorIds = new HashSet<Guid>(
                EmployeeAggregate.UserSectorList
                .Select(x => x.IdSectors)
                );
                for (var i = 0; i < listBoxUsersSectors.Items.Count; i++)
                {
                    var userGroupItemId = (Guid)listBoxUsersSectors.Items[i].Value;
                    listBoxUsersSectors.Items[i].Selected = userSectorIds.Contains(userGroupItemId);
                }
            }
        }

        var listBoxUsersScales = GetListBoxUsersScales();
        if (listBoxUsersScales != null)
        {
            // Same pattern for scales, driven by ASPxCheckBoxallScalesAvailable.
            listBoxUsersScales.Enabled = !ASPxCheckBoxallScalesAvailable.Checked;
            listBoxUsersScales.UnselectAll();
            if (!ASPxCheckBoxallScalesAvailable.Checked)
            {
                // Scale items are matched on Id_ScalesServices, the scale-service id, not on a
                // plain scale id.
                var userScaleServicesIds = new HashSet<Guid>(
                EmployeeAggregate.UserScaleServiceList
                .Select(x => x.Id_ScalesServices)
                );
                for (var i = 0; i < listBoxUsersScales.Items.Count; i++)
                {
                    var userGroupItemId = (Guid)listBoxUsersScales.Items[i].Value;
                    listBoxUsersScales.Items[i].Selected = userScaleServicesIds.Contains(userGroupItemId);
                }
            }
        }
    }

    /// <summary>
    /// Only the exact string "0" becomes empty; "00", "0.0", " 0" and null are returned unchanged.
    /// </summary>
    string CheckZeroValueAndCorrect(string value)
    {
        if (value == "0") return "";
        else return value;
    }
    /// <summary>
    /// Resets the form for a brand-new employee; the dates, photo state and lookup lists are all
    /// reinitialised here.
    /// </summary>
    private void InitData()
    {
        // Cleared so no terminal data from a previously displayed employee remains bound to the
        // new record.
        EmployeeTerminalsDataSource = null;

        // With birth 2000-01-01 the age label shows the years from then to today, and service runs
        // from the entry date to today, so a new record shows zero years of service
        // until real dates are entered.
        ASPxDateEditDateBirth.Date = new DateTime(2000, 1, 1).Date;
        ASPxDateEditEntryDate.Date = DateTime.Now;
        // Exit date and A1 both default to 2100-12-31, far beyond any realistic date.
        ASPxDateEditExitDate.Date = new DateTime(2100, 12, 31).Date;
        ASPxDateEditA1.Date = new DateTime(2100, 12, 31).Date;
        ASPxLabelAgeShow.Text = MathHelper.CalculateYearsToDate(ASPxDateEditDateBirth.Date, DateTime.Now).ToString();
        ASPxLabelServiceShow.Text = MathHelper.CalculateYearsToDate(ASPxDateEditEntryDate.Date, DateTime.Now).ToString();
        // The public function join date defaults to 1900-01-01, well before the default birth
        // date.
        ASPxDateEditPublicFunctionJoinDate.Date = new DateTime(1900, 1, 1);

        // Photo session state is reset before LoadAllAuxiliarItems sets the default image, so a
        // photo uploaded for an earlier record is not carried over.
        sessionPhotoFileName = string.Empty;
        sessionPhotoChanged = false;
        photo = null;
        LoadAllAuxiliarItems();

        // Parameter
        ASPxComboBoxGmtTime.DataSource = GmtTimeDto.GetData();
        // DataBind must run before Value is assigned, otherwise the item matching the global GMT
        // parameter would not exist yet to be selected.
        ASPxComboBoxGmtTime.DataBind();
        ASPxComboBoxGmtTime.Value = TimeTrackLogic.Logic.Parameters.ParametersDto.GmtTime;
    }

    private void LoadAllAuxiliarItems()
    {
        // TabIdentification

        ASPxSpinEditNumber.Value = TimeTrackLogic.Logic.EmployeeRepository.GetMaxEmployeeNumber() + 1;
        // Every new record starts with the default placeholder picture until a photo is uploaded.
        ASPxImagePhoto.ImageUrl = @"../Content/Images/svg/Imagem_default.svg";

        // City
        ASPxComboBoxIdentityTicketPlace.Items.Clear();
        // Each combo clears its items before binding so repeated calls do not append duplicate
        // entries.
        ASPxComboBoxIdentityTicketPlace.DataSource = TimeTrackLogic.Logic.AuxiliarTables.Cities;
        ASPxComboBoxIdentityTicketPlace.ValueField = "IdCity";
        ASPxComboBoxIdentityTicketPlace.TextField = "Name";
        ASPxComboBoxIdentityTicketPlace.DataBind();

        ASPxComboBoxCity.Items.Clear();
        ASPxComboBoxCity.DataSource = TimeTrackLogic.Logic.AuxiliarTables.Cities;
        ASPxComboBoxCity.ValueField = "IdCity";
        ASPxComboBoxCity.TextField = "Name";
        ASPxComboBoxCity.DataBind();
        // Residence and work city default to AppIdentifiers.idCity, while the identity ticket
        // place and the countries are left without a default.
        ASPxComboBoxCity.Value = AppIdentifiers.idCity;

        ASPxComboBoxWorkCity.Items.Clear();
        ASPxComboBoxWorkCity.DataSource = TimeTrackLogic.Logic.AuxiliarTables.Cities;
        ASPxComboBoxWorkCity.ValueField = "IdCity";
        ASPxComboBoxWorkCity.TextField = "Name";
        ASPxComboBoxWorkCity.DataBind();
        ASPxComboBoxWorkCity.Value = AppIdentifiers.idCity;

        // Country
        ASPxComboBoxCountry.Items.Clear();
        ASPxComboBoxCountry.DataSource = TimeTrackLogic.Logic.AuxiliarTables.Countries;
        ASPxComboBoxCountry.ValueField = "IdCountry";
        ASPxComboBoxCountry.TextField = "Name";
        ASPxComboBoxCountry.DataBind();

        ASPxComboBoxPassportCountry.Items.Clear();
        ASPxComboBoxPassportCountry.DataSource = TimeTrackLogic.Logic.AuxiliarTables.Countries;
        ASPxComboBoxPassportCountry.ValueField = "IdCountry";
        ASPxComboBoxPassportCountry.TextField = "Name";
        ASPxComboBoxPassportCountry.DataBind();

        // Nationality
        ASPxComboBoxNationality.Items.Clear();
        ASPxComboBoxNationality.DataSource = TimeTrackLogic.Logic.AuxiliarTables.Nationalities;
        ASPxComboBoxNationality.ValueField = "IdNationality";
        ASPxComboBoxNationality.TextField = "Name";
        ASPxComboBoxNationality.DataBind();

        // AcademicDegree
        ASPxComboBoxAcademicDegree.Items.Clear();
        ASPxComboBoxAcademicDegree.DataSource = TimeTrackLogic.Logic.AuxiliarTables.AcademicDegrees;
        ASPxComboBoxAcademicDegree.ValueField = "IdAcademicDegree";
        ASPxComboBoxAcademicDegree.TextField = "Name";
        ASPxComboBoxAcademicDegree.DataBind();

        // A fixed in-code table with integer ids 0 to 4 is shared by both identity ticket type
        // combos, and the integer id is the value they hold.
        DataTable tableIdTypes = new DataTable();
        tableIdTypes.Columns.Add("idTypeID", typeof(int));
        tableIdTypes.Columns.Add("idTypeName", typeof(string));
        tableIdTypes.Rows.Add(0, "BI");
        tableIdTypes.Rows.Add(1, "CC");
        tableIdTypes.Rows.Add(2, "TR");
        tableIdTypes.Rows.Add(3, "Passaporte");
        tableIdTypes.Rows.Add(4, "Outro");

        // IdentityTicket1Type
        ASPxComboBoxIdentityTicketType1.Items.Clear();
        ASPxComboBoxIdentityTicketType1.DataSource = tableIdTypes;
        ASPxComboBoxIdentityTicketType1.ValueField = "idTypeID";
        ASPxComboBoxIdentityTicketType1.TextField = "idTypeName";
        ASPxComboBoxIdentityTicketType1.DataBind();
        // IdentityTicket2Type
        ASPxComboBoxIdentityTicketType2.Items.Clear();
        ASPxComboBoxIdentityTicketType2.DataSource = tableIdTypes;
        ASPxComboBoxIdentityTicketType2.ValueField = "idTypeID";
        ASPxComboBoxIdentityTicketType2.TextField = "idTypeName";
        ASPxComboBoxIdentityTicketType2.DataBind();

        // RegimeType
        DataTable tableRegimeTypes = new DataTable();
        // The regime name serves as both value and text, so the stored value is the literal string
        // "Full-Time" or "Part-Time".
        tableRegimeTypes.Columns.Add("regimeName", typeof(string));
        tableRegimeTypes.Rows.Add("Full-Time");
        tableRegimeTypes.Rows.Add("Part-Time");
        ASPxComboBoxRegime.Items.Clear();
        ASPxComboBoxRegime.DataSource = tableRegimeTypes;
        ASPxComboBoxRegime.ValueField = "regimeName";
        ASPxComboBoxRegime.TextField = "regimeName";
        ASPxComboBoxRegime.DataBind();


        // TabApplication

        // Privilege
        ASPxComboBoxPrivilege.Items.Clear();
        // Privilege ids run 0 to 3 in the order User, Enroll, Admin, SuperAdmin, and the first row
        // is preselected.
        DataTable tablePrivilege = new DataTable();
        tablePrivilege.Columns.Add("name", typeof(string));
        tablePrivilege.Columns.Add("id", typeof(int));

        tablePrivilege.Rows.Add(new object[] { "User", 0 });
        tablePrivilege.Rows.Add(new object[] { "Enroll", 1 });
        tablePrivilege.Rows.Add(new object[] { "Admin", 2 });
        tablePrivilege.Rows.Add(new object[] { "SuperAdmin", 3 });

        ASPxComboBoxPrivilege.DataSource = tablePrivilege;
        ASPxComboBoxPrivilege.ValueField = "id";
        ASPxComboBoxPrivilege.TextField = "name";
        ASPxComboBoxPrivilege.SelectedIndex = 0;
        ASPxComboBoxPrivilege.DataBind();

        // Role
        var allRoles = TimeTrackLogic.Logic.AuxiliarTables.Roles.ToList();
        // ToList gave a separate copy, so removing the admin role for a non-admin viewer does not
        // alter the shared Roles collection.
        if (!TimeTrackLogic.Logic.EmployeeDetails.Role.IsAdmin)
        {
            allRoles.RemoveAll(x => x.IdRoles == AppIdentifiers.idRolesAdmin);
        }

        ASPxComboBoxRoles.DataSource = allRoles;
        ASPxComboBoxRoles.ValueField = "IdRoles";
        ASPxComboBoxRoles.TextField = "Name";
        ASPxComboBoxRoles.DataBind();
        // -1 leaves no role chosen for a new record; BindUserData picks one when a user is loaded.
        ASPxComboBoxRoles.SelectedIndex = -1;

        // Called here regardless of the package checkbox, so the days list is filled even while
        // its controls are disabled.
        LoadDaysToUse();

        // These loads fill the dropdown list boxes that BindUserData later marks by id, so they
        // must run before it.
        LoadDevices();
        LoadReasons();
        LoadSectors();
        LoadScales();
        LoadGroups();
    }

    /// <summary>
    /// Each getter searches only within its own dropdown edit, and the direct cast means a control
    /// with that id but another type would throw rather than return null.
    /// </summary>
    private ASPxListBox GetListBoxAccessGroup()
    {
        return (ASPxListBox)ASPxDropDownEditAccessGroup.FindControl("ASPxListBoxAccessGroup");
    }

    private ASPxListBox GetListBoxUserDevices()
    {
        return (ASPxListBox)ASPxDropDownEditUserDevices.FindControl("ASPxListBoxUsersDevices");
    }

    private ASPxListBox GetListBoxUserReason()
    {
        return (ASPxListBox)ASPxDropDownEditUserReason.FindControl("ASPxListBoxUserReason");
    }

    private ASPxListBox GetListBoxUsersSectors()
    {
        return (ASPxListBox)ASPxDropDownEditUsersSectors.FindControl("ASPxListBoxUsersSectors");
    }
    private ASPxListBox GetListBoxUsersScales()
    {
        return (ASPxListBox)ASPxDropDownEditUsersScales.FindControl("ASPxListBoxUsersScales");
    }

    protected void LoadGroups()
    {
        // The access group list is bound from AuxiliarTables.Groups, unlike the other lists, which
        // come from the EmployeeDetails logic object.
        var AccessGroup = GetListBoxAccessGroup();
        if (AccessGroup != null)
        {
            AccessGroup.Items.Clear();
            AccessGroup.DataSource = TimeTrackLogic.Logic.AuxiliarTables.Groups;
            AccessGroup.DataBind();
        }
    }

    protected void LoadDevices()
    {
        var listBox = GetListBoxUserDevices();
        if (listBox != null)
        {
            listBox.Items.Clear();
            // Clearing items before rebinding keeps a second call from doubling the entries; the
            // same applies to the reason, sector and scale loaders.
            listBox.DataSource = TimeTrackLogic.Logic.EmployeeDetails.DeviceList;
            listBox.DataBind();
        }
    }
    protected void LoadReasons()
    {
        var listBox = GetListBoxUserReason();
        if (listBox != null)
        {
            listBox.Items.Clear();
            listBox.DataSource = TimeTrackLogic.Logic.EmployeeDetails.ReasonList;
            listBox.DataBind();
        }
    }
    protected void LoadSectors()
    {
        var listBox = GetListBoxUsersSectors();
        if (listBox != null)
        {
            listBox.Items.Clear();
            listBox.DataSource = TimeTrackLogic.Logic.EmployeeDetails.SectorList;
            listBox.DataBind();
        }
    }

    protected void LoadScales()
    {
        var listBox = GetListBoxUsersScales();
        if (listBox != null)
        {
            listBox.Items.Clear();
            // Bound items carry scale-service ids, which is why BindUserData compares them with
            // Id_ScalesServices.
            listBox.DataSource = TimeTrackLogic.Logic.EmployeeDetails.ScaleServiceList;
            listBox.DataBind();
        }
    }

    #endregion
}

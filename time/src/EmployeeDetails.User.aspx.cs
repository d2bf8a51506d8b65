/*
 * Manages the user-account side of an employee details page: it preloads three day-selection list
 * boxes, handles a few buttons, and creates or updates the login user linked to the employee.
 * ProcessUser is the core. It reads form controls and the loaded EmployeeAggregate (User, Role and
 * its link lists), then writes through TimeTrackLogic.Logic.CrudService. For a new user it inserts
 * the user, its role and its link rows. For an existing user it updates only changed fields and
 * diffs each link list against the current selection. The photo handlers share the page's
 * sessionPhotoFileName and sessionPhotoPath values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Web;
using DevExpress.Web.ASPxTreeList;
using track.application.Dtos.Helpers;
using track.domain;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;

public partial class EmployeeDetails : BasePageExtended
{
    /// <summary>
    /// Fills the three day lists (positive package, negative package, and minutes to accumulate for
    /// extra hours) from WeekDayDto.GetDataWithHoliday, each in the same way, with every item
    /// selected.
    /// </summary>
    protected void LoadDaysToUse() 
    {
        try
        {
            ASPxListBox packagePos = (ASPxListBox)ASPxDropDownEditPackagePos.FindControl("packagePos");
            // A list that already holds seven or more items is left alone, so a selection the user
            // changed survives later calls; a missing or shorter list is rebuilt.
            if (packagePos != null && packagePos.Items.Count < 7)
            {
                // Clearing first leaves the list holding only what the bound source supplies.
                packagePos.Items.Clear();
                packagePos.DataSource = WeekDayDto.GetDataWithHoliday();
                packagePos.DataBind();
                // Every day starts selected, so the default is that all days apply.
                packagePos.SelectAll();
            }
        }
        catch (Exception error)
        {
            // The error is logged and swallowed, so a failure on this list does not stop the next
            // list from loading.
            AppLog.Log.Error("", error);
        }
        try
        {
            ASPxListBox packageNeg = (ASPxListBox)ASPxDropDownEditPackageNeg.FindControl("packageNeg");
            if (packageNeg != null && packageNeg.Items.Count < 7)
            {
                packageNeg.Items.Clear();
                packageNeg.DataSource = WeekDayDto.GetDataWithHoliday();
                packageNeg.DataBind();
                packageNeg.SelectAll();
            }
        }
        catch (Exception error)
        {
            AppLog.Log.Error("", error);
        }
        // Same rebuild rule for the third list, but without its own try/catch, so an exception
        // here reaches the caller.
        ASPxListBox hourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours = (ASPxListBox)ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.FindControl("listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours");
        if (hourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours != null && hourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Items.Count < 7) {
            hourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Items.Clear();
            hourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.DataSource = WeekDayDto.GetDataWithHoliday();
            hourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.DataBind();
            hourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.SelectAll();
        }
    }
    protected void ASPxButtonSelectDeps_OnClick(object sender, EventArgs e)
    {
    }
    protected void ButtonLocalizar_Click(object sender, EventArgs e)
    {
    }
    protected void ButtonAddNewSchedule_Click(object sender, EventArgs e)
    {
        // Leaves this page for the month schedules page, using a path relative to this page's
        // folder.
        Response.Redirect("../Schedules/AddMonthSchedules.aspx");
    }
    protected void ASPxButtonConsultEmployeeTerminals_Click(object sender, EventArgs e)
    {
        // The terminals data source is rebuilt on every click and then bound, so the grid shows
        // the current terminals instead of a stored earlier result.
        EmployeeTerminalsDataSource = BuildEmployeeTerminalsDataSource(); 
        BindEmployeeTerminals();
    }
    /// <summary>
    /// Returns false only when adding a new user fails or an exception is caught. Every other path
    /// returns true: a created user, a reached cloud login limit, an updated user, and also a new
    /// user with an empty username, password or role (nothing is written then). Example: no
    /// existing User and an empty password box gives no branch and a result of true.
    /// </summary>
    private bool ProcessUser() {
        try {
            // A null User on the aggregate means the employee has no login yet, which selects the
            // create branch over the update branch.
            bool creatingNewUser = EmployeeAggregate.User == null;
            if (creatingNewUser && !string.IsNullOrEmpty(ASPxTextBoxU.Text) && !string.IsNullOrEmpty(ASPxTextBoxUP.Text) && ASPxComboBoxRoles.SelectedItem != null) {
                // Validação do limite de utilizadores para Track cloud
                if (TimeTrackLogic.IsCloud() && TimeTrackLogic.Logic.UserService.GetUsersCount() >= TimeTrackLogic.fLicence.NumberLoginsCloud) {
                    // In cloud mode, when the count of existing users is at or above the licence's
                    // NumberLoginsCloud, the user is not created. A warning alert is shown and
                    // true is returned.
                    AppLog.Log.Debug($"Reached user limit. Licence limit: {TimeTrackLogic.fLicence.NumberLoginsCloud}");
                    ShowAlertBox("Já atingiu o número máximo de logins permitidos!", "Warning", "");
                    return true;
                }
                // The stored password is the MD5 hash from Conversions.GetMd5Hash, never the typed
                // text. AdminApproval is stored as 1 or 0. The new user is always active and takes
                // the employee's id and name.
                UserDto userDto = new UserDto {
                    Username = ASPxTextBoxU.Text,
                    UsernameAD = ASPxTextBoxUAD.Text,
                    Password = Conversions.GetMd5Hash(ASPxTextBoxUP.Text),
                    AdminApproval = ASPxCheckBoxAdminApproval.Checked ? 1 : 0,
                    AutomaticApproval = ASPxCheckBoxAutomaticApproval.Checked,
                    ChangePasswordNextLogin = ASPxCheckBoxChangePasswordNextLogin.Checked,
                    Need2FA = ASPxCheckBoxNeed2FA.Checked,
                    AllReasonsAvailable = ASPxCheckBoxAllReasonsAvailable.Checked,
                    AllSectorsAvailable = ASPxCheckBoxallSectorsAvailable.Checked,
                    ShowAllSectorOnSectorsAddMovements = ASPxCheckBoxshowAllSectorOnSectorsAddMovements.Checked,
                    NotAppearOnSectorsAddMovements = ASPxCheckBoxnotAppearOnSectorsAddMovements.Checked,
                    AllScalesAvailable = ASPxCheckBoxallScalesAvailable.Checked,
                    AllowCloseTasks = ASPxCheckBoxAllowCloseTasks.Checked,
                    ShowAllTasks = ASPxCheckBoxshowAllTasks.Checked,
                    Active = true,
                    IdEmployees = EmployeeAggregate.Employee.IdEmployees,
                    Name = EmployeeAggregate.Employee.Name
                };
                // Role, department, device, reason, sector and scale links are written only when
                // Add reports success. These link rows use userDto.IdUsers as it stands after Add.
                // A failed Add returns false with nothing else written.
                if (TimeTrackLogic.Logic.CrudService.Add(userDto)) {
                    // The roles combo item value is unboxed straight to Guid, so the combo must
                    // carry Guid values here.
                    Guid idRoles = (Guid) ASPxComboBoxRoles.SelectedItem.Value;

                    UserRoleDto userRoleDto = new UserRoleDto {
                        IdRoles = idRoles,
                        IdUsers = userDto.IdUsers
                    };
                    TimeTrackLogic.Logic.CrudService.Add(userRoleDto);
                    // Department links are written only for a role that is not the admin role, is
                    // found in the cached Roles table, and has OnlyIsDataBool false. Admin or
                    // unknown roles get no department rows.
                    RoleDto role = TimeTrackLogic.Logic.AuxiliarTables.Roles.FirstOrDefault(x => x.IdRoles == idRoles);
                    if (idRoles != AppIdentifiers.idRolesAdmin && role != null && !role.OnlyIsDataBool)
                    {
                        // One UserDepartmentDto is added per checked node in the department tree,
                        // using the Id of its TreeDto data item.
                        foreach (TreeListNode node in SelectionTree1.TreeDeps.GetSelectedNodes())
                        {
                            TimeTrackLogic.Logic.CrudService.Add(new UserDepartmentDto()
                            {
                                IdDepartment = ((TreeDto)node.DataItem).Id,
                                IdUsers = userDto.IdUsers
                            });
                        }
                    }
                    // Devices have no "all available" checkbox, so the selected devices are always
                    // stored when the list box exists; item values are parsed from their string
                    // form.
                    ASPxListBox listBoxDevices = GetListBoxUserDevices();
                    if (listBoxDevices != null) {
                        foreach (ListEditItem i in listBoxDevices.SelectedItems) {
                            TimeTrackLogic.Logic.CrudService.Add(new UserDeviceDto {
                                IdUsers = userDto.IdUsers,
                                IdDevices = Guid.Parse(i.Value.ToString())
                            });
                        }
                    }

                    // A reason, sector or scale link is stored only when its "all available"
                    // checkbox is unchecked; when it is checked, the flag on the user covers it
                    // and no link rows are written.
                    if (!ASPxCheckBoxAllReasonsAvailable.Checked) {
                        ASPxListBox listBoxReasons = GetListBoxUserReason();
                        if (listBoxReasons != null) {
                            foreach (ListEditItem i in listBoxReasons.SelectedItems) {
                                TimeTrackLogic.Logic.CrudService.Add(new UserReasonDto {
                                    IdReasons = Guid.Parse(i.Value.ToString()),
                                    IdUsers = userDto.IdUsers
                                });
                            }
                        }
                    }
                    if (!ASPxCheckBoxallSectorsAvailable.Checked) {
                        ASPxListBox listBoxSectors = GetListBoxUsersSectors();
                        if (listBoxSectors != null)
                        {
                            foreach (ListEditItem i in listBoxSectors.SelectedItems)
                            {
                                TimeTrackLogic.Logic.CrudService.Add(new UserSectorDto {
                                    IdSectors = Guid.Parse(i.Value.ToString()),
                                    IdUsers = userDto.IdUsers
                                });
                            }
                        }
                    }
                    if (!ASPxCheckBoxallScalesAvailable.Checked) {
                        ASPxListBox listScales = GetListBoxUsersScales();
                        if (listScales != null)
                        {
                            foreach (ListEditItem i in listScales.SelectedItems)
                            {
                                TimeTrackLogic.Logic.CrudService.Add(new UserScaleDto {
                                    Id_ScalesServices = Guid.Parse(i.Value.ToString()),
                                    IdUsers = userDto.IdUsers
                                });
                            }
                        }
                    }

                    return true;
                }
                // Add returned false: the user row was not created, so the caller sees a failure.
                return false;
            } else if (!creatingNewUser && ASPxComboBoxRoles.SelectedItem != null) {
                // AdminApproval is stored as an int, so the checkbox is mapped to 1 or 0 to
                // compare it with the stored value.
                int adminApprovalValue;
                if (ASPxCheckBoxAdminApproval.Checked)
                    adminApprovalValue = 1;
                else
                    adminApprovalValue = 0;

                // An empty password box means "keep the current password": it takes no part in
                // change detection and leaves the stored hash untouched. A typed password counts
                // as a change only when its MD5 hash differs from the stored one.
                bool isPasswordSet = !string.IsNullOrEmpty(ASPxTextBoxUP.Text);
                // Fazer a alteração do user apenas se houve alterações.
                if ((isPasswordSet && (Conversions.GetMd5Hash(ASPxTextBoxUP.Text) != EmployeeAggregate.User.Password)) ||
                    EmployeeAggregate.User.Username != ASPxTextBoxU.Text ||
                    EmployeeAggregate.User.UsernameAD != ASPxTextBoxUAD.Text ||
                    EmployeeAggregate.User.AdminApproval != adminApprovalValue ||
                    EmployeeAggregate.User.AutomaticApproval != ASPxCheckBoxAutomaticApproval.Checked ||
                    EmployeeAggregate.User.ChangePasswordNextLogin != ASPxCheckBoxChangePasswordNextLogin.Checked ||
                    EmployeeAggregate.User.Need2FA != ASPxCheckBoxNeed2FA.Checked ||
                    EmployeeAggregate.User.AllReasonsAvailable != ASPxCheckBoxAllReasonsAvailable.Checked ||
                    EmployeeAggregate.User.AllSectorsAvailable != ASPxCheckBoxallSectorsAvailable.Checked ||
                    EmployeeAggregate.User.ShowAllSectorOnSectorsAddMovements != ASPxCheckBoxshowAllSectorOnSectorsAddMovements.Checked ||
                    EmployeeAggregate.User.NotAppearOnSectorsAddMovements != ASPxCheckBoxnotAppearOnSectorsAddMovements.Checked ||
                    EmployeeAggregate.User.AllScalesAvailable != ASPxCheckBoxallScalesAvailable.Checked ||
                    EmployeeAggregate.User.AllowCloseTasks != ASPxCheckBoxAllowCloseTasks.Checked ||
                    EmployeeAggregate.User.ShowAllTasks != ASPxCheckBoxshowAllTasks.Checked) {

                    // All user fields are copied from the form together, so one Update call stores
                    // whatever combination changed.
                    EmployeeAggregate.User.Username = ASPxTextBoxU.Text;
                    EmployeeAggregate.User.UsernameAD = ASPxTextBoxUAD.Text;
                    if (isPasswordSet && !string.IsNullOrEmpty(ASPxTextBoxUP.Text)) {
                        EmployeeAggregate.User.Password = Conversions.GetMd5Hash(ASPxTextBoxUP.Text);
                    }
                    EmployeeAggregate.User.AdminApproval = ASPxCheckBoxAdminApproval.Checked ? 1 : 0;
                    EmployeeAggregate.User.AutomaticApproval = ASPxCheckBoxAutomaticApproval.Checked;
                    EmployeeAggregate.User.ChangePasswordNextLogin = ASPxCheckBoxChangePasswordNextLogin.Checked;
                    EmployeeAggregate.User.Need2FA = ASPxCheckBoxNeed2FA.Checked;
                    EmployeeAggregate.User.AllReasonsAvailable = ASPxCheckBoxAllReasonsAvailable.Checked;
                    EmployeeAggregate.User.AllSectorsAvailable = ASPxCheckBoxallSectorsAvailable.Checked;
                    EmployeeAggregate.User.ShowAllSectorOnSectorsAddMovements = ASPxCheckBoxshowAllSectorOnSectorsAddMovements.Checked;
                    EmployeeAggregate.User.NotAppearOnSectorsAddMovements = ASPxCheckBoxnotAppearOnSectorsAddMovements.Checked;
                    EmployeeAggregate.User.AllScalesAvailable = ASPxCheckBoxallScalesAvailable.Checked;
                    EmployeeAggregate.User.AllowCloseTasks = ASPxCheckBoxAllowCloseTasks.Checked;
                    EmployeeAggregate.User.ShowAllTasks = ASPxCheckBoxshowAllTasks.Checked;

                    // The user row is written only when at least one compared field differs, which
                    // saves an update on unchanged saves.
                    TimeTrackLogic.Logic.CrudService.Update(EmployeeAggregate.User);                   
                }
                //logic da role
                Guid idRoles = (Guid)ASPxComboBoxRoles.SelectedItem.Value;
                // The role link is touched only when the selected role differs from the one loaded
                // into EmployeeAggregate.Role.
                if (idRoles != EmployeeAggregate.Role.IdRoles) {
                    // alterar para o user a role
                    UserRoleDto userRoleDto = TimeTrackLogic.Logic.CrudService.GetByColumn<UserRoleDto>(EmployeeAggregate.User.IdUsers, "idUsers").FirstOrDefault();
                    // The first UserRoleDto found for this user by its idUsers column has its
                    // IdRoles replaced in place, so the user keeps one role row rather than
                    // gaining another.
                    userRoleDto.IdRoles = idRoles;
                    TimeTrackLogic.Logic.CrudService.Update(userRoleDto);
                }

                //logic dos departamentos
                RoleDto role = TimeTrackLogic.Logic.AuxiliarTables.Roles.FirstOrDefault(x => x.IdRoles == idRoles);
                // The same role rule as on create decides whether department links are kept in
                // sync or removed entirely.
                if (idRoles != AppIdentifiers.idRolesAdmin && role != null && !role.OnlyIsDataBool)
                {
                    // The tree selection is diffed against the stored links. Example: stored {A,
                    // B}, checked {B, C} gives C added and A deleted, and B is left as is.
                    HashSet<Guid> selectedDeps = new HashSet<Guid>(SelectionTree1.TreeDeps.GetSelectedNodes().Select(n => ((TreeDto)n.DataItem).Id));
                    HashSet<Guid> existingDeps = new HashSet<Guid>(EmployeeAggregate.UserDepartmentList.Select(x => x.IdDepartment));
                    IEnumerable<Guid> depsToAdd = selectedDeps.Except(existingDeps);
                    IEnumerable<Guid> depsToRemove = existingDeps.Except(selectedDeps);


                    foreach (Guid deps in depsToAdd)
                    {
                        TimeTrackLogic.Logic.CrudService.Add(new UserDepartmentDto
                        {
                            IdDepartment = deps,
                            IdUsers = EmployeeAggregate.User.IdUsers
                        });
                    }

                    foreach (Guid depsID in depsToRemove)
                    {
                        TimeTrackLogic.Logic.CrudService.DeleteByColumns<UserDepartmentDto>(new Dictionary<string, object>
                        {
                            { "idUsers", EmployeeAggregate.User.IdUsers },
                            { "idDepartment", depsID }
                        });
                    }
                }
                else
                {
                    // For admin, unknown or OnlyIsDataBool roles, every department link of the
                    // user is deleted by idUsers, but only if the loaded list shows any exist.
                    if (EmployeeAggregate.UserDepartmentList.Count > 0) TimeTrackLogic.Logic.CrudService.DeleteByColumn<UserDepartmentDto>(EmployeeAggregate.User.IdUsers, "idUsers");
                }
                // Devices
                ASPxListBox listBoxDevices = GetListBoxUserDevices();
                if (listBoxDevices != null) {
                    HashSet<Guid> listBoxDevicesSelected;
                    // The list box may hold Guid values or their string form; Guid values are
                    // unboxed and others are parsed, and both give the same set for the diff.
                    if (listBoxDevices.ValueType == typeof(Guid)) {
                        listBoxDevicesSelected = new HashSet<Guid>(listBoxDevices.SelectedItems.Cast<ListEditItem>().Select(i => (Guid)i.Value));
                    } else {
                        listBoxDevicesSelected = new HashSet<Guid>(listBoxDevices.SelectedItems.Cast<ListEditItem>().Select(i => Guid.Parse(i.Value.ToString())));
                    }
                    // Stored device links from the aggregate are compared with the selection. New
                    // ids are added and unselected ids are deleted by the user and device pair, so
                    // unchanged links are not rewritten.
                    HashSet<Guid> existingDevicesIds = new HashSet<Guid>(EmployeeAggregate.UserDeviceList.Select(x => x.IdDevices));

                    IEnumerable<Guid> devicesIdsToAdd = listBoxDevicesSelected.Except(existingDevicesIds);
                    IEnumerable<Guid> devicesIdsToRemove = existingDevicesIds.Except(listBoxDevicesSelected);

                    foreach (Guid deviceId in devicesIdsToAdd) {
                        TimeTrackLogic.Logic.CrudService.Add(new UserDeviceDto {
                            IdUsers = EmployeeAggregate.User.IdUsers,
                            IdDevices = deviceId
                        });
                    }

                    foreach (Guid deviceId in devicesIdsToRemove) {
                        TimeTrackLogic.Logic.CrudService.DeleteByColumns<UserDeviceDto>(new Dictionary<string, object> {
                            { "idUsers", EmployeeAggregate.User.IdUsers },
                            { "idDevices", deviceId }
                        });
                    }
                }

                // Reasons
                if (!ASPxCheckBoxAllReasonsAvailable.Checked) {
                    // Reasons follow the same add and delete diff as devices, but only while the
                    // "all reasons" checkbox is unchecked.
                    ASPxListBox listBoxReasons = GetListBoxUserReason();
                    if (listBoxReasons != null) {
                        HashSet<Guid> listBoxReasonsSelected;
                        if (listBoxReasons.ValueType == typeof(Guid)) {
                            listBoxReasonsSelected = new HashSet<Guid>(listBoxReasons.SelectedItems.Cast<ListEditItem>().Select(i => (Guid)i.Value));
                        } else {
                            listBoxReasonsSelected = new HashSet<Guid>(listBoxReasons.SelectedItems.Cast<ListEditItem>().Select(i => Guid.Parse(i.Value.ToString())));
                        }
                        HashSet<Guid> existingReasonsIds = new HashSet<Guid>(EmployeeAggregate.UserReasonList.Select(x => x.IdReasons));

                        IEnumerable<Guid> reasonsIdsToAdd = listBoxReasonsSelected.Except(existingReasonsIds);
                        IEnumerable<Guid> reasonsIdsToRemove = existingReasonsIds.Except(listBoxReasonsSelected);

                        foreach (Guid reasonId in reasonsIdsToAdd) {
                            TimeTrackLogic.Logic.CrudService.Add(new UserReasonDto {
                                IdUsers = EmployeeAggregate.User.IdUsers,
                                IdReasons = reasonId
                            });
                        }

                        foreach (Guid reasonId in reasonsIdsToRemove) {
                            TimeTrackLogic.Logic.CrudService.DeleteByColumns<UserReasonDto>(new Dictionary<string, object> {
                                { "idUsers", EmployeeAggregate.User.IdUsers },
                                { "idReasons", reasonId }
                            });
                        }
                    }
                } else if (EmployeeAggregate.UserReasonList.Count > 0) {
                    // Once "all reasons" is checked, every reason link of the user is removed by
                    // idUsers, since the flag now grants all of them.
                    TimeTrackLogic.Logic.CrudService.DeleteByColumn<UserReasonDto>(EmployeeAggregate.User.IdUsers, "idUsers");
                }

                // Sectors
                if (!ASPxCheckBoxallSectorsAvailable.Checked) {
                    // Sectors are synced by the same diff, with links keyed on idSectors.
                    ASPxListBox listBoxSectors = GetListBoxUsersSectors();
                    if (listBoxSectors != null) {
                        HashSet<Guid> listBoxSectorsSelected;
                        if (listBoxSectors.ValueType == typeof(Guid)) {
                            listBoxSectorsSelected = new HashSet<Guid>(listBoxSectors.SelectedItems.Cast<ListEditItem>().Select(i => (Guid)i.Value));
                        } else {
                            listBoxSectorsSelected = new HashSet<Guid>(listBoxSectors.SelectedItems.Cast<ListEditItem>().Select(i => Guid.Parse(i.Value.ToString())));
                        }
                        HashSet<Guid> existingSectorsIds = new HashSet<Guid>(EmployeeAggregate.UserSectorList.Select(x => x.IdSectors));

                        IEnumerable<Guid> sectorsIdsToAdd = listBoxSectorsSelected.Except(existingSectorsIds);
                        IEnumerable<Guid> sectorsIdsToRemove = existingSectorsIds.Except(listBoxSectorsSelected);

                        foreach (Guid sectorId in sectorsIdsToAdd) {
                            TimeTrackLogic.Logic.CrudService.Add(new UserSectorDto {
                                IdUsers = EmployeeAggregate.User.IdUsers,
                                IdSectors = sectorId
                            });
                        }

                        foreach (Guid sectorId in sectorsIdsToRemove) {
                            TimeTrackLogic.Logic.CrudService.DeleteByColumns<UserSectorDto>(new Dictionary<string, object> {
                                { "idUsers", EmployeeAggregate.User.IdUsers },
                                { "idSectors", sectorId }
                            });
                        }
                    }
                } else if (EmployeeAggregate.UserSectorList.Count > 0) {
                    // "All sectors" checked clears the user's sector links when any exist.
                    TimeTrackLogic.Logic.CrudService.DeleteByColumn<UserSectorDto>(EmployeeAggregate.User.IdUsers, "idUsers");
                }

                // Scales
                if (!ASPxCheckBoxallScalesAvailable.Checked) {
                    // Scales are diffed on Id_ScalesServices; the delete keys on the
                    // "id_ScalesServices" column.
                    ASPxListBox cmb = GetListBoxUsersScales();
                    if (cmb != null) {
                        HashSet<Guid> listBoxScalesSelected;
                        if (cmb.ValueType == typeof(Guid)) {
                            listBoxScalesSelected = new HashSet<Guid>(cmb.SelectedItems.Cast<ListEditItem>().Select(i => (Guid)i.Value));
                        } else {
                            listBoxScalesSelected = new HashSet<Guid>(cmb.SelectedItems.Cast<ListEditItem>().Select(i => Guid.Parse(i.Value.ToString())));
                        }
                        HashSet<Guid> existingScalesIds = new HashSet<Guid>(EmployeeAggregate.UserScaleServiceList.Select(x => x.Id_ScalesServices));

                        IEnumerable<Guid> scalesIdsToAdd = listBoxScalesSelected.Except(existingScalesIds);
                        IEnumerable<Guid> scalesIdsToRemove = existingScalesIds.Except(listBoxScalesSelected);

                        foreach (Guid scaleId in scalesIdsToAdd) {
                            TimeTrackLogic.Logic.CrudService.Add(new UserScaleDto {
                                IdUsers = EmployeeAggregate.User.IdUsers,
                                Id_ScalesServices = scaleId
                            });
                        }

                        foreach (Guid scaleId in scalesIdsToRemove) {
                            TimeTrackLogic.Logic.CrudService.DeleteByColumns<UserScaleDto>(new Dictionary<string, object> {
                                { "idUsers", EmployeeAggregate.User.IdUsers },
                                { "id_ScalesServices", scaleId }
                            });
                        }
                    }
                } else if (EmployeeAggregate.UserScaleServiceList.Count > 0) {
                    // "All scales" checked clears the user's scale links when any exist.
                    TimeTrackLogic.Logic.CrudService.DeleteByColumn<UserScaleDto>(EmployeeAggregate.User.IdUsers, "idUsers");
                }
            }

            // Reached after an update, and also when neither branch ran.
            return true;
        } catch (Exception e) {
            // Any exception in the create or update path is logged with this method's name, and
            // false is returned. Rows written before the exception stay written.
            TimeTrackLogic.Logic.LogExceptions("",e, (System.Reflection.MethodBase.GetCurrentMethod().Name));
            return false;
        }
    }

    protected void ButtonApagar_Click(object sender, EventArgs e) {
        // Shows the default placeholder image in place of the employee photo.
        ASPxImagePhoto.ImageUrl = @"../Content/Images/svg/Imagem_default.svg";
        // Limpar o ficheiro da fotografia temportária
        sessionPhotoFileName = string.Empty;
    }

    protected void ASPxCallbackPanel1_Callback(object sender, DevExpress.Web.CallbackEventArgsBase e) {
        // During the callback, the image is looked up inside the callback panel and pointed at
        // sessionPhotoPath, so the panel shows the photo held for this session.
        ASPxImage photo = (ASPxImage)((DevExpress.Web.ASPxCallbackPanel)sender).FindControl("ASPxImagePhoto");
        photo.ImageUrl = sessionPhotoPath;
    }
}

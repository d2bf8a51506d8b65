/*
 * Backs a page that creates or edits one portal user login. Page_Load checks access and the create
 * or update right, fills the role, reason, sector, scale and device lists, and in edit mode copies
 * the stored user into the controls through BindDetails. ButtonSave_Click validates the form and
 * writes the user record with Add or Update. Only if that succeeds does it bring each link table
 * (role, reasons, sectors, scales, departments, devices, cost centers) in line with the form,
 * adding missing rows and deleting unselected ones. Whether the query string holds an "id" key is
 * the one switch between create and edit mode on both paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using time.track.portal;
using track.domain;
using track.domain.Entities;
using track.domain.Helpers;
using track.resources.Resources.Localization;

public partial class UserDetails : BasePageExtended
{
    /// <summary>
    /// Runs on every request. The access check and label captions run each time, but rights checks,
    /// data loading and binding run only on the first plain GET, so postbacks keep the values the
    /// user has typed.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // When ValidateUserAccess fails, the page sets nothing at all, not even its captions.
        if (!ValidateUserAccess())
            return;

        // Captions are set outside the first-load branch so that they are also present on
        // postbacks and callbacks.
        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            // Only a missing "id" key means create mode. A present but malformed id counts as edit
            // mode and ends at the invalid-id alert at the bottom.
            var newUser = Request.QueryString["id"] == null;

            // Creating requires the Create function and editing requires the Update function.
            // Without the matching one, the alert sends the user to their home URL.
            if ((!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationUsersCreate) & newUser) ||
                (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationUsersUpdate) && !newUser))
            {
                ShowAlertBox(Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
                return;
            }

            // The view audit is recorded only after the rights check has passed, and only on the
            // first load.
            AddViewPageAudit("UserDetails");

            // Must run before BindDetails, which selects list items by value. Items that are not
            // bound yet are not found, and their selection is skipped without any error.
            LoadInitialData();

            if (newUser)
            {
                // Calls the checkbox handlers directly, with null arguments they never read, so
                // each list's enabled state matches its "all available" box default on a blank
                // form.
                ASPxCheckBoxallScalesAvailable_CheckedChanged(null, null);
                ASPxCheckBoxallSectorsAvailable_CheckedChanged(null, null);
                ASPxCheckBoxAllReasonsAvailable_CheckedChanged(null, null);
                return;
            }

            // Example: "?id=abc" fails TryParse, skips this block and reaches the invalid-id alert
            // below.
            if (Guid.TryParse(Request.QueryString["id"], out Guid id))
            {
                UserDto userDetailsDto = TimeTrackLogic.Logic.CrudService.Get<UserDto>(id);

                // A null result means no stored user has this id; the alert redirects back to
                // UserList.aspx.
                if (userDetailsDto == null)
                {
                    ShowAlertBox($"{Resx.User} {Resx.NotFoundM}", "Warning", "UserList.aspx");
                    return;
                }

                BindDetails(userDetailsDto);
                return;
            }

            ShowAlertBox(Resx.TheIdIsNotValid, "Warning", "UserList.aspx");
        }
    }

    /// <summary>
    /// Binds the role combo and the four list boxes. The item values bound here are the keys that
    /// BindDetails selects by and that ButtonSave_Click reads back.
    /// </summary>
    private void LoadInitialData()
    {
        // ToList builds a new list, so RemoveAll drops the admin role only from this combo's data
        // source and not from AuxiliarTables.Roles. As a result, an editor who is not an admin
        // cannot pick the admin role.
        var rules = TimeTrackLogic.Logic.AuxiliarTables.Roles.ToList();
        if (!TimeTrackLogic.Logic.EmployeeDetails.Role.IsAdmin)
            rules.RemoveAll(x => x.IdRoles == AppIdentifiers.idRolesAdmin);

        ASPxComboBoxRoles.DataSource = rules;
        ASPxComboBoxRoles.DataBind();

        // The pattern match skips the block when the control is not found in the drop-down
        // template, instead of throwing.
        if (ASPxDropDownEditUserReason.FindControl("ASPxListBoxUserReason") is ASPxListBox listBoxUserReason)
        {
            listBoxUserReason.Items.Clear();
            listBoxUserReason.DataSource = TimeTrackLogic.Logic.EmployeeDetails.ReasonList;
            listBoxUserReason.DataBind();
        }

        if (ASPxDropDownEditUsersSectors.FindControl("ASPxListBoxUsersSectors") is ASPxListBox listBoxUserSectors)
        {
            listBoxUserSectors.Items.Clear();
            // Sectors and scales are sorted by Name; reasons and devices keep the order their
            // source returns.
            listBoxUserSectors.DataSource = TimeTrackLogic.Logic.CrudService.GetAll<SectorDto>().OrderBy(x => x.Name).ToList();
            listBoxUserSectors.DataBind();
        }

        if (ASPxDropDownEditUsersScales.FindControl("ASPxListBoxUsersScales") is ASPxListBox listBoxUserScales)
        {
            listBoxUserScales.Items.Clear();
            listBoxUserScales.DataSource = TimeTrackLogic.Logic.CrudService.GetAll<ScaleServiceDto>().OrderBy(x => x.Name).ToList();
            listBoxUserScales.DataBind();
        }

        // Unlike the other lists, this lookup is a direct cast without a null guard, so the
        // template of ASPxDropDownEdit1 must contain a control with ID "listBox".
        ASPxListBox listBoxDevices = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
        listBoxDevices.Items.Clear();
        listBoxDevices.DataSource = TimeTrackLogic.Logic.EmployeeDetails.DeviceEnabledWithoutSystemList;
        listBoxDevices.DataBind();
    }

    /// <summary>
    /// Sets the breadcrumb, the active menu entries and every label and checkbox caption from Resx,
    /// so the text follows the current UI culture.
    /// </summary>
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Settings, Resx.Users);
        SetActiveMenuItems("ParentSettings", "UserList");

        PageHeaderLabel.Text = Resx.Users;
        ButtonBack.Text = Resx.Back;
        ButtonSave.Text = Resx.Save;

        //Tab Main Info

        ASPxLabelEmployee.Text = Resx.Employee;
        ASPxLabelDepartments.Text = Resx.Departments;
        ASPxLabelRoles.Text = Resx.Permissions;

        ASPxLabel.Text = Resx.Username;
        // The AD label reuses the username text with an " AD" suffix instead of a separate
        // resource.
        ASPxLabelAD.Text = $"{Resx.Username} AD";
        ASPxLabelP.Text = Resx.Password;
        ASPxLabelRP.Text = Resx.ConfirmationOfTheNewPassword;
        ASPxLabelReason.Text = Resx.ReasonsForAbsence;
        ASPxLabelUsersSectors.Text = Resx.Sector;
        ASPxLabelUsersScales.Text = Resx.ServiceScales;
        ASPxLabelDevices.Text = Resx.Devices;
        ASPxLabelCostCenter.Text = Resx.CostCenters;

        ASPxCheckBoxNeed2FA.Text = Resx.NeedTwoFactorAuth;
        ASPxCheckBoxAutomaticApproval.Text = Resx.AutomaticApproval;
        ASPxCheckBoxChangePasswordNextLogin.Text = Resx.ChangePasswordForNextUse;
        ASPxCheckBoxActive.Text = Resx.ActiveM;
        ASPxCheckBoxAdminApproval.Text = Resx.AdminPermissionsForApproval;
        ASPxCheckBoxAllReasonsAvailable.Text = Resx.AllReasonsAvailable;
        ASPxCheckBoxallSectorsAvailable.Text = Resx.AllSectorsAvailable;
        ASPxCheckBoxallScalesAvailable.Text = Resx.AllAvailableServiceSchedules;
        ASPxCheckBoxAllowCloseTasks.Text = Resx.AllowCompletingTasksMobileApplication;
        ASPxCheckBoxshowAllTasks.Text = Resx.ViewAllTasksMobileApp;
        ASPxCheckBoxshowAllSectorOnSectorsAddMovements.Text = Resx.DisplayAllSectorsOnTheAddSectorMovementsPage;
        ASPxCheckBoxnotAppearOnSectorsAddMovements.Text = Resx.NotAppearingInTheEmployeeListOnTheAddSectorMovementsPage;
    }

    /// <summary>
    /// Copies a stored user into the controls. LoadInitialData must already have bound the lists,
    /// because selections are made by looking up existing items by value.
    /// </summary>
    private void BindDetails(UserDto userDetailsDto)
    {
        // The role comes from UserService by user id, not from a field on the DTO.
        var roleUser = TimeTrackLogic.Logic.UserService.GetRoleByUserDto(userDetailsDto.IdUsers);

        //Tab Main Info

        SelectionTree.SetFocusedNode(userDetailsDto.IdEmployees);
        // Focuses the tree on the linked employee, then disables it so the employee cannot be
        // changed in edit mode. ButtonSave_Click reads the focused node only for new users.
        SelectionTree.TreeDeps.Enabled = false;

        ASPxComboBoxRoles.Value = roleUser.IdRoles;

        SelectionTree1.SetTreeFromEmployeesDepartments(
            TimeTrackLogic.Logic.UserService.GetDepartmentListDtoByUser(userDetailsDto.IdUsers));
        // AdminApproval is stored as an int. Only 1 checks the box, and saving writes back 1 or 0.
        ASPxCheckBoxAdminApproval.Checked = userDetailsDto.AdminApproval == 1;
        ASPxCheckBoxAutomaticApproval.Checked = userDetailsDto.AutomaticApproval;

        ASPxTextBox.Text = userDetailsDto.Username;
        ASPxTextBoxAD.Text = userDetailsDto.UsernameAD;
        ASPxCheckBoxNeed2FA.Checked = userDetailsDto.Need2FA;
        // Both password boxes are always blanked, so the stored password is never shown. Leaving
        // them empty on save keeps it unchanged.
        ASPxTextBoxP.Text = string.Empty;
        ASPxTextBoxRP.Text = string.Empty;
        ASPxCheckBoxChangePasswordNextLogin.Checked = userDetailsDto.ChangePasswordNextLogin;
        ASPxCheckBoxActive.Checked = userDetailsDto.Active;

        ASPxCheckBoxAllReasonsAvailable.Checked = userDetailsDto.AllReasonsAvailable;

        ASPxListBox listBoxUserReason = (ASPxListBox)ASPxDropDownEditUserReason.FindControl("ASPxListBoxUserReason");
        if (listBoxUserReason != null)
        {
            // The list is enabled and filled from stored rows only while "all reasons" is off. The
            // sector and scale blocks below follow the same pattern.
            if (!ASPxCheckBoxAllReasonsAvailable.Checked)
            {
                listBoxUserReason.Enabled = true;

                // Stored reasons whose id is not among the bound items, which come from
                // EmployeeDetails.ReasonList, find no item and are left unselected.
                var selectedReasons = TimeTrackLogic.Logic.AbsenceRepository.GetReasonListDtoByUser(userDetailsDto.IdUsers);
                if (selectedReasons != null)
                {
                    listBoxUserReason.UnselectAll();
                    foreach (var reason in selectedReasons)
                    {
                        var item = listBoxUserReason.Items.FindByValue(reason.IdReasons);
                        if (item != null)
                        {
                            item.Selected = true;
                        }
                    }
                }
            }
            else
            {
                // With the flag set, the list is disabled and nothing is selected.
                // ButtonSave_Click deletes the user's reason rows whenever the flag is saved as
                // set.
                listBoxUserReason.Enabled = false;
            }
        }

        ASPxCheckBoxallSectorsAvailable.Checked = userDetailsDto.AllSectorsAvailable;

        ASPxListBox listBoxSectors = (ASPxListBox)ASPxDropDownEditUsersSectors.FindControl("ASPxListBoxUsersSectors");

        if (listBoxSectors != null)
        {
            if (!ASPxCheckBoxallSectorsAvailable.Checked)
            {
                listBoxSectors.Enabled = true;

                var selectedSectors = TimeTrackLogic.Logic.UserService.GetSectorListDtoByUser(userDetailsDto.IdUsers);
                if (selectedSectors != null)
                {
                    listBoxSectors.UnselectAll();
                    foreach (var sector in selectedSectors)
                    {
                        var item = listBoxSectors.Items.FindByValue(sector.IdSectors);
                        if (item != null)
                        {
                            item.Selected = true;
                        }
                    }
                }
            }
            else
            {
                listBoxSectors.Enabled = false;
            }
        }

        ASPxCheckBoxallScalesAvailable.Checked = userDetailsDto.AllScalesAvailable;

        ASPxListBox listBoxScales = (ASPxListBox)ASPxDropDownEditUsersScales.FindControl("ASPxListBoxUsersScales");
        if (listBoxScales != null)
        {
            if (!ASPxCheckBoxallScalesAvailable.Checked)
            {
                listBoxScales.Enabled = true;

                var selectedScales = TimeTrackLogic.Logic.ScaleRepository.GetScaleServiceListDtoByUser(userDetailsDto.IdUsers);
                if (selectedScales != null)
                {
                    listBoxScales.UnselectAll();
                    foreach (var scale in selectedScales)
                    {
                        var item = listBoxScales.Items.FindByValue(scale.Id_ScalesServices);
                        if (item != null)
                        {
                            item.Selected = true;
                        }
                    }
                }
            }
            else
            {
                listBoxScales.Enabled = false;
            }
        }

        // Devices have no "all available" flag, so their stored selection is always restored.
        ASPxListBox listBoxDevices = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
        if (listBoxDevices != null)
        {
            // Loads the link rows whose "idUsers" column equals this user's id. Each row's
            // IdDevices value is matched against the list item values.
            var selectedDevices = TimeTrackLogic.Logic.CrudService.GetByColumn<UserDeviceDto>(userDetailsDto.IdUsers, "idUsers").ToList();
            if (selectedDevices != null)
            {
                listBoxDevices.UnselectAll();
                foreach (var device in selectedDevices)
                {
                    var item = listBoxDevices.Items.FindByValue(device.IdDevices);
                    if (item != null)
                    {
                        item.Selected = true;
                    }
                }
            }
        }

        // The cost center tree is filled from the user's stored cost center list. The save reads
        // it back through GetSelectedNodes.
        SelectionTree2.SetTreeFromEmployeesCostCenter(TimeTrackLogic.Logic.UserService.GetCostCenterListDtoByUser(userDetailsDto.IdUsers));
        ASPxCheckBoxAllowCloseTasks.Checked = userDetailsDto.AllowCloseTasks;
        ASPxCheckBoxshowAllTasks.Checked = userDetailsDto.ShowAllTasks;
        ASPxCheckBoxshowAllSectorOnSectorsAddMovements.Checked = userDetailsDto.ShowAllSectorOnSectorsAddMovements;
        ASPxCheckBoxnotAppearOnSectorsAddMovements.Checked = userDetailsDto.NotAppearOnSectorsAddMovements;
    }

    /// <summary>
    /// Checks run in this order: role, username, rights, passwords, regex, employee. Each failure
    /// shows an alert and returns before anything is written.
    /// </summary>
    protected void ButtonSave_Click(object sender, EventArgs e)
    {
        if (ASPxComboBoxRoles.SelectedItem == null)
        {
            ShowAlertBox(Resx.YouHaveToChooseAPermission, "Warning");
            return;
        }

        if (string.IsNullOrEmpty(ASPxTextBox.Text))
        {
            ShowAlertBox(Resx.TheUsernameFieldIsRequired, "Warning");
            return;
        }

        // Rights are checked again here because a postback skips the first-load check in
        // Page_Load.
        bool newUser = Request.QueryString["id"] == null;
        if ((!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationUsersCreate) && newUser) ||
            (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationUsersUpdate) && !newUser))
        {
            ShowAlertBox(Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
            return;
        }

        // A new user needs both password boxes filled. An edit may leave both empty, which keeps
        // the stored password.
        if (newUser)
        {
            if (string.IsNullOrEmpty(ASPxTextBoxP.Text) || string.IsNullOrEmpty(ASPxTextBoxRP.Text))
            {
                ShowAlertBox(Resx.ThePasswordDoesNotMeetTheMinimumSecurityRequirements, "Warning");
                return;
            }
        }

        if ((string.IsNullOrEmpty(ASPxTextBoxP.Text) && !string.IsNullOrEmpty(ASPxTextBoxRP.Text)) ||
            (!string.IsNullOrEmpty(ASPxTextBoxP.Text) && string.IsNullOrEmpty(ASPxTextBoxRP.Text)))
        {
            ShowAlertBox(Resx.ThePasswordsDoNotMatch, "Warning");
        }

        // Any difference, including one box filled and the other empty, stops the save here.
        if (ASPxTextBoxP.Text != ASPxTextBoxRP.Text)
        {
            ShowAlertBox(Resx.ThePasswordsDoNotMatch, "Warning");
            return;
        }

        if (!string.IsNullOrEmpty(ASPxTextBoxP.Text))
        {
            // The pattern comes from ParametersDto.PortalPasswordRegex. IsMatch succeeds on a
            // match anywhere in the text unless the pattern itself is anchored.
            Regex regex = new Regex(TimeTrackLogic.Logic.Parameters.ParametersDto.PortalPasswordRegex);
            if (!regex.IsMatch(ASPxTextBoxP.Text))
            {
                ShowAlertBox(Resx.ThePasswordDoesNotMeetTheMinimumSecurityRequirements, "Warning");
                return;
            }
        }

        var focusedNode = SelectionTree.GetFocusedNode();
        // For a new user the employee comes from the focused tree node. With no node focused, the
        // method returns without any alert.
        if (newUser && focusedNode == null)
            return;

        // Guid.Parse throws a FormatException if the "id" value is not a GUID.
        var id = newUser ? Guid.Empty : Guid.Parse(Request.QueryString["id"]);

        // Edit mode reloads the stored DTO, so fields this form does not show keep their stored
        // values. A new DTO is flagged IsNew and takes its name and employee id from the tree
        // node.
        var userDetailsDto = !newUser ? TimeTrackLogic.Logic.CrudService.Get<UserDto>(id) :
            new UserDto()
            {
                IsNew = true, Name = focusedNode.Name,
                IdEmployees = focusedNode.Id
            };


        // The password is replaced only when one was typed, and the value stored is what
        // Conversions.GetMd5Hash returns for the text.
        if (!string.IsNullOrEmpty(ASPxTextBoxP.Text))
            userDetailsDto.Password = Conversions.GetMd5Hash(ASPxTextBoxP.Text);

        userDetailsDto.AdminApproval = ASPxCheckBoxAdminApproval.Checked ? 1 : 0;
        userDetailsDto.AutomaticApproval = ASPxCheckBoxAutomaticApproval.Checked;
        userDetailsDto.Username = ASPxTextBox.Text;
        // The coalesce stores an empty string rather than null when the AD box has no text.
        userDetailsDto.UsernameAD = ASPxTextBoxAD.Text ?? string.Empty;
        userDetailsDto.Need2FA = ASPxCheckBoxNeed2FA.Checked;
        userDetailsDto.ChangePasswordNextLogin = ASPxCheckBoxChangePasswordNextLogin.Checked;
        userDetailsDto.Active = ASPxCheckBoxActive.Checked;

        userDetailsDto.AllReasonsAvailable = ASPxCheckBoxAllReasonsAvailable.Checked;
        // Ids are collected only while "all reasons" is off; otherwise the list stays empty. An
        // item value may arrive as a Guid or as text, so both are handled, and Guid.Parse throws
        // on text that is not a GUID.
        var selectedReasonIds = new List<Guid>();
        if (ASPxDropDownEditUserReason.FindControl("ASPxListBoxUserReason") is ASPxListBox listBoxUserReason && !userDetailsDto.AllReasonsAvailable)
        {
            foreach (ListEditItem item in listBoxUserReason.Items)
            {
                if (item.Selected && item.Value != null)
                {
                    selectedReasonIds.Add(item.Value is Guid guid ? guid : Guid.Parse(item.Value.ToString()));
                }
            }
        }

        userDetailsDto.AllSectorsAvailable = ASPxCheckBoxallSectorsAvailable.Checked;
        var selectedSectorIds = new List<Guid>();
        // Same collection as for reasons, for sectors, and skipped when "all sectors" is checked.
        if (ASPxDropDownEditUsersSectors.FindControl("ASPxListBoxUsersSectors") is ASPxListBox listBoxUserSectors && !userDetailsDto.AllSectorsAvailable)
        {
            foreach (ListEditItem item in listBoxUserSectors.Items)
            {
                if (item.Selected && item.Value != null)
                {
                    selectedSectorIds.Add(item.Value is Guid guid ? guid : Guid.Parse(item.Value.ToString()));
                }
            }
        }

        userDetailsDto.AllScalesAvailable = ASPxCheckBoxallScalesAvailable.Checked;
        var selectedScaleIds = new List<Guid>();
        // Same collection again for scales, skipped when "all scales" is checked.
        if (ASPxDropDownEditUsersScales.FindControl("ASPxListBoxUsersScales") is ASPxListBox listBoxUserScales && !userDetailsDto.AllScalesAvailable)
        {
            foreach (ListEditItem item in listBoxUserScales.Items)
            {
                if (item.Selected && item.Value != null)
                {
                    selectedScaleIds.Add(item.Value is Guid guid ? guid : Guid.Parse(item.Value.ToString()));
                }
            }
        }

        // Device ids are always collected, since no flag governs devices.
        var selectedDevicesIds = new List<Guid>();
        ASPxListBox listBoxDevices = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
        if (listBoxDevices != null)
        {
            foreach (ListEditItem item in listBoxDevices.Items)
            {
                if (item.Selected && item.Value != null)
                {
                    selectedDevicesIds.Add(item.Value is Guid guid ? guid : Guid.Parse(item.Value.ToString()));
                }
            }
        }

        userDetailsDto.AllowCloseTasks = ASPxCheckBoxAllowCloseTasks.Checked;

        userDetailsDto.ShowAllTasks = ASPxCheckBoxshowAllTasks.Checked;

        userDetailsDto.ShowAllSectorOnSectorsAddMovements = ASPxCheckBoxshowAllSectorOnSectorsAddMovements.Checked;

        userDetailsDto.NotAppearOnSectorsAddMovements = ASPxCheckBoxnotAppearOnSectorsAddMovements.Checked;

        bool result;
        // The boolean result of Add or Update decides everything below. On failure, no link row is
        // touched and an error alert stays on the page.
        if (newUser)
        {
            result = TimeTrackLogic.Logic.CrudService.Add(userDetailsDto);
        }
        else
        {
            result = TimeTrackLogic.Logic.CrudService.Update(userDetailsDto);
        }

        if (result)
        {
            // SelectedItem was checked for null at the top, so Value is present. It is read as a
            // Guid or parsed from its text.
            Guid id2 = ASPxComboBoxRoles.Value is Guid guid ? guid : Guid.Parse(ASPxComboBoxRoles.Value.ToString());

            var rules = TimeTrackLogic.Logic.AuxiliarTables.Roles.FirstOrDefault(x => x.IdRoles == id2);
            // True for admin roles and roles with OnlyIsDataBool set. For these, the department
            // and device selections below are replaced by empty sets, so all of those links are
            // deleted.
            var readonlyRule = rules.OnlyIsDataBool || rules.IsAdmin;

            // Only the first user-role row is used. It is created when missing and updated only
            // when the role changed, so an unchanged role causes no write.
            var eu = TimeTrackLogic.Logic.CrudService.GetByColumn<UserRoleDto>(userDetailsDto.IdUsers, "idUsers").FirstOrDefault();
            if (eu == null)
            {
                eu = new UserRoleDto
                     {
                         IdRoles = id2,
                         IdUsers = userDetailsDto.IdUsers
                     };
                TimeTrackLogic.Logic.CrudService.Add(eu);
            }
            else if (eu.IdRoles != id2)
            {
                eu.IdRoles = id2;
                TimeTrackLogic.Logic.CrudService.Update(eu);
            }

            // Syncs reason links. Example: stored {A,B} and selected {B,C} gives toAdd {C} and
            // deletes the row for A, while B is left untouched. With "all reasons" set, one
            // DeleteByColumn call removes every row, and only when some exist.
            var usersReasons = TimeTrackLogic.Logic.CrudService.GetByColumn<UserReasonDto>(userDetailsDto.IdUsers, "idUsers").ToList();
            if (userDetailsDto.AllReasonsAvailable)
            {
                if (usersReasons != null &&
                    usersReasons.Count > 0)
                {
                    TimeTrackLogic.Logic.CrudService.DeleteByColumn<UserReasonDto>(userDetailsDto.IdUsers, "idUsers");
                }
            }
            else
            {
                var selectedIds = new HashSet<Guid>(selectedReasonIds);
                var existingIds = new HashSet<Guid>((usersReasons ?? new List<UserReasonDto>()).Select(x => x.IdReasons));

                var toAdd = selectedIds.Except(existingIds);
                foreach (var reasonId in toAdd)
                {
                    var userReason = new UserReasonDto()
                                     {
                                         IdUsers = userDetailsDto.IdUsers,
                                         IdReasons = reasonId
                                     };

                    TimeTrackLogic.Logic.CrudService.Add(userReason);
                }

                // Collects link-row keys (IdUsersReasons), not reason ids, because Delete takes
                // the row key.
                var toDelete = (usersReasons ?? new List<UserReasonDto>())
                               .Where(r => !selectedIds.Contains(r.IdReasons))
                               .Select(r => r.IdUsersReasons)
                               .ToList();
                foreach (var userReasonId in toDelete)
                {
                    TimeTrackLogic.Logic.CrudService.Delete<UserReasonDto>(userReasonId);
                }
            }

            // Sectors
            var usersSectors = TimeTrackLogic.Logic.CrudService.GetByColumn<UserSectorDto>(userDetailsDto.IdUsers, "idUsers").ToList();
            // Sector links follow the same rule as reasons: delete them all under the flag,
            // otherwise add the missing ones and delete the unselected ones.
            if (userDetailsDto.AllSectorsAvailable)
            {
                if (usersSectors != null &&
                    usersSectors.Count > 0)
                {
                    TimeTrackLogic.Logic.CrudService.DeleteByColumn<UserSectorDto>(userDetailsDto.IdUsers, "idUsers");
                }
            }
            else
            {
                var selectedSectorSet = new HashSet<Guid>(selectedSectorIds ?? Enumerable.Empty<Guid>());
                var existing = new HashSet<Guid>((usersSectors ?? new List<UserSectorDto>()).Select(s => s.IdSectors));

                foreach (var sectorId in selectedSectorSet.Except(existing))
                {
                    TimeTrackLogic.Logic.CrudService.Add(new UserSectorDto
                                                         {
                                                             IdUsers = userDetailsDto.IdUsers,
                                                             IdSectors = sectorId
                                                         });
                }

                var toDelete = (usersSectors ?? new List<UserSectorDto>())
                               .Where(s => !selectedSectorSet.Contains(s.IdSectors))
                               .Select(s => s.IdUsersSectors)
                               .ToList();
                foreach (var userSectorId in toDelete)
                {
                    TimeTrackLogic.Logic.CrudService.Delete<UserSectorDto>(userSectorId);
                }
            }

            // Scales
            var usersScales = TimeTrackLogic.Logic.CrudService.GetByColumn<UserScaleDto>(userDetailsDto.IdUsers, "idUsers").ToList();
            // Scale links follow the same rule. Their link rows are keyed by Id, while
            // Id_ScalesServices holds the scale.
            if (userDetailsDto.AllScalesAvailable)
            {
                if (usersScales != null &&
                    usersScales.Count > 0)
                {
                    TimeTrackLogic.Logic.CrudService.DeleteByColumn<UserScaleDto>(userDetailsDto.IdUsers, "idUsers");
                }
            }
            else
            {
                var selectedScaleSet = new HashSet<Guid>(selectedScaleIds ?? Enumerable.Empty<Guid>());
                var existingScales = new HashSet<Guid>((usersScales ?? new List<UserScaleDto>()).Select(s => s.Id_ScalesServices));

                foreach (var scaleId in selectedScaleSet.Except(existingScales))
                {
                    TimeTrackLogic.Logic.CrudService.Add(new UserScaleDto
                                                         {
                                                             IdUsers = userDetailsDto.IdUsers,
                                                             Id_ScalesServices = scaleId
                                                         });
                }

                var toDelete = (usersScales ?? new List<UserScaleDto>())
                               .Where(sc => !selectedScaleSet.Contains(sc.Id_ScalesServices))
                               .Select(sc => sc.Id)
                               .ToList();
                foreach (var userScaleId in toDelete)
                {
                    TimeTrackLogic.Logic.CrudService.Delete<UserScaleDto>(userScaleId);
                }
            }

            // Departments
            var selectedDeptIds = SelectionTree1.GetSelectedDepartments();
            // Departments have no "all" flag. Under readonlyRule the selected set is empty, so
            // Except adds nothing and every stored row is deleted. Example: stored {D1,D2} for a
            // role with OnlyIsDataBool set deletes both rows.
            var usersDepartments = TimeTrackLogic.Logic.CrudService.GetByColumn<UserDepartmentDto>(userDetailsDto.IdUsers, "idUsers").ToList();

            var selectedDeptIdsSafe = readonlyRule ? Enumerable.Empty<Guid>() : new HashSet<Guid>(selectedDeptIds);
            var existingDept = new HashSet<Guid>((usersDepartments ?? new List<UserDepartmentDto>()).Select(x => x.IdDepartment));

            foreach (var deptId in selectedDeptIdsSafe.Except(existingDept))
            {
                TimeTrackLogic.Logic.CrudService.Add(new UserDepartmentDto
                                                     {
                                                         IdUsers = userDetailsDto.IdUsers,
                                                         IdDepartment = deptId
                                                     });
            }

            var toDeleteDept = (usersDepartments ?? new List<UserDepartmentDto>())
                               .Where(d => !selectedDeptIdsSafe.Contains(d.IdDepartment))
                               .Select(d => d.IdUsersDepartment)
                               .ToList();
            foreach (var userDepartmentId in toDeleteDept)
            {
                TimeTrackLogic.Logic.CrudService.Delete<UserDepartmentDto>(userDepartmentId);
            }

            // Devices enabled
            var usersDevices = TimeTrackLogic.Logic.CrudService.GetByColumn<UserDeviceDto>(userDetailsDto.IdUsers, "idUsers").ToList();
            // Devices use the same readonlyRule emptying as departments, whatever the list shows.
            var selectedDeviceSet = readonlyRule ? Enumerable.Empty<Guid>() : new HashSet<Guid>(selectedDevicesIds ?? Enumerable.Empty<Guid>());
            var existingDeviceSet = new HashSet<Guid>((usersDevices ?? new List<UserDeviceDto>()).Select(x => x.IdDevices));

            foreach (var deviceId in selectedDeviceSet.Except(existingDeviceSet))
            {
                TimeTrackLogic.Logic.CrudService.Add(new UserDeviceDto
                                                     {
                                                         IdUsers = userDetailsDto.IdUsers,
                                                         IdDevices = deviceId
                                                     });
            }

            var toDeleteDevices = (usersDevices ?? new List<UserDeviceDto>())
                                  .Where(sc => !selectedDeviceSet.Contains(sc.IdDevices))
                                  .Select(sc => sc.IdUsersDevices)
                                  .ToList();
            foreach (var userDeviceId in toDeleteDevices)
            {
                TimeTrackLogic.Logic.CrudService.Delete<UserDeviceDto>(userDeviceId);
            }

            // Cost center
            var selectedNodes = SelectionTree2.GetSelectedNodes();
            // Cost centers have no flag and no role rule; the tree selection is synced exactly as
            // given.
            var usersCostCenter = TimeTrackLogic.Logic.CrudService.GetByColumn<UserCostCenterDto>(userDetailsDto.IdUsers, "idUsers").ToList();
            var selectedCostCenterIds = new HashSet<Guid>(selectedNodes);
            var existingCostCenter = new HashSet<Guid>((usersCostCenter ?? new List<UserCostCenterDto>()).Select(x => x.IdCostCenter));

            foreach (var costCenterId in selectedCostCenterIds.Except(existingCostCenter))
            {
                TimeTrackLogic.Logic.CrudService.Add(new UserCostCenterDto
                                                     {
                                                         IdUsers = userDetailsDto.IdUsers,
                                                         IdCostCenter = costCenterId
                                                     });
            }

            var toDeleteCenter = (usersCostCenter ?? new List<UserCostCenterDto>())
                                 .Where(d => !selectedCostCenterIds.Contains(d.IdCostCenter))
                                 .Select(d => d.IdUsersCostCenter)
                                 .ToList();
            foreach (var userCostCenterId in toDeleteCenter)
            {
                TimeTrackLogic.Logic.CrudService.Delete<UserCostCenterDto>(userCostCenterId);
            }

            // The success alerts redirect to UserList.aspx, and they are shown only after every
            // link table has been written.
            if (newUser)
            {
                ShowAlertBox(Resx.UserAddedSuccessfully, "Success", "UserList.aspx");
            }
            else
            {
                ShowAlertBox(Resx.UserUpdatedSuccessfully, "Success", "UserList.aspx");
            }

            return;
        }

        // The error alerts do not redirect, so the form keeps what the user entered.
        if (newUser)
        {
            ShowAlertBox(Resx.ErrorAddingUser, "Error");
        }
        else
        {
            ShowAlertBox(Resx.ErrorUpdatingUser, "Error");
        }
    }

    /// <summary>
    /// Leaves for the user list without saving anything typed on the form.
    /// </summary>
    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("UserList.aspx");
    }

    /// <summary>
    /// Each of the three handlers enables its list only while its "all available" box is unchecked.
    /// Selections in a disabled list are kept, but ButtonSave_Click ignores them while the flag is
    /// set.
    /// </summary>
    protected void ASPxCheckBoxallScalesAvailable_CheckedChanged(object sender, EventArgs e)
    {
        if (ASPxDropDownEditUsersScales.FindControl("ASPxListBoxUsersScales") is ASPxListBox listBox)
        {
            listBox.Enabled = !ASPxCheckBoxallScalesAvailable.Checked;
        }
    }

    protected void ASPxCheckBoxallSectorsAvailable_CheckedChanged(object sender, EventArgs e)
    {
        if (ASPxDropDownEditUsersSectors.FindControl("ASPxListBoxUsersSectors") is ASPxListBox listBox)
        {
            listBox.Enabled = !ASPxCheckBoxallSectorsAvailable.Checked;
        }
    }

    protected void ASPxCheckBoxAllReasonsAvailable_CheckedChanged(object sender, EventArgs e)
    {
        if (ASPxDropDownEditUserReason.FindControl("ASPxListBoxUserReason") is ASPxListBox listBox)
        {
            listBox.Enabled = !ASPxCheckBoxAllReasonsAvailable.Checked;
        }
    }

    /// <summary>
    /// For the admin role, or a role with OnlyIsDataBool set, this clears and locks the department
    /// tree, matching the save rule that removes those users' department links. The device list is
    /// not locked here, although the save clears device links for the same roles.
    /// </summary>
    protected void ASPxComboBoxRoles_SelectedIndexChanged(object sender, EventArgs e)
    {
        bool ok = true;
        // Handles a value that is either a Guid or text. A value that does not parse leaves ok
        // true, and the tree enabled.
        if (ASPxComboBoxRoles.SelectedItem != null && Guid.TryParse(ASPxComboBoxRoles.SelectedItem.Value.ToString(), out Guid id))
        {
            if (id == AppIdentifiers.idRolesAdmin || TimeTrackLogic.Logic.AuxiliarTables.Roles.FirstOrDefault(x => x.IdRoles == id).OnlyIsDataBool)
            {
                ok = false;
                SelectionTree1.TreeDeps.UnselectAll(false);
                SelectionTree1.DdNodes.Text = string.Empty;
            }
        }

        SelectionTree1.TreeDeps.Enabled = ok;
    }
}

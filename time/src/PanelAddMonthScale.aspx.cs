using System;
using System.Collections.Generic;
using track.domain.Entities;
using System.Linq;
using track.application.Dtos.Helpers;
using track.infrastructure.logging;
using track.domain;
using track.resources.Resources.Localization;

public partial class PanelAddMonthScale : BasePageExtended
{
    public ProfileDto Profile
    {
        get => GetSessionValue<ProfileDto>(nameof(Profile));
        set => SetSessionValue(nameof(Profile), value);
    }

    public List<ProfileDepartmentDto> ProfileDepartmentList
    {
        get => GetSessionValue<List<ProfileDepartmentDto>>(nameof(ProfileDepartmentList));
        set => SetSessionValue(nameof(ProfileDepartmentList), value);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Validate user access
            if (!ValidateUserAccess()) return;

            // Load language resources
            LoadLanguageResources();
            // Callbacks and postbacks return here so the values typed by the user are not
            // overwritten by the stored plan.
            if (IsCallback || IsPostBack) return;

            AddViewPageAudit("MonthlyPlan");
            // Check if the user has permission to access the page
            if ((!Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalScalesCreate) && IdProfile == "-1") || (!Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalScalesUpdate) && IdProfile != "-1"))
            {
                ShowAlertBox(Resx.YouAreNotAllowedToAccessThisPage, "Warning", Logic.EmployeeDetails.HomeUrl);
                return;
            }
            // The list is reset on every first load so a previous visit's links kept in session
            // are not diffed against this plan when saving.
            ProfileDepartmentList = new List<ProfileDepartmentDto>();
            // Check if the IdProfile parameter exists
            if (IdProfile != "-1" && IdProfile != null && Guid.TryParse(IdProfile, out Guid idProfile))
            {
                // Bind details based on the profile ID
                BindDetails(idProfile);
            }
            else
            {
                // Initialize a new Profile object
                Profile = new ProfileDto { IsNew = true };
            }
        }
        catch (Exception ex)
        {
            // Log any exceptions that occur during page load
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    /// <summary>
    /// Binds the details of a profile to the respective fields on the page based on the provided profile ID.
    /// </summary>
    /// <param name="idProfile">The ID of the profile to be loaded.</param>
    private void BindDetails(Guid idProfile)
    {
        // Retrieve the profile details from the list
        Profile = Logic.EmployeeDetails.ProfileList.Find(x => x.IdProfile == idProfile);

        // When the plan is not found, Profile stays null and the fields stay
        // empty; saving then fails on the null Profile.
        if (Profile == null) return;

        // Bind profile details to the respective fields
        ASPxTextBox1.Text = Profile.Name;
        ASPxTextBox2.Text = Profile.Description;
        ASPxTextBox3.Text = Profile.Code;
        ASPxCheckBoxAvailable.Checked = Profile.AvailableToAllDepartments;
        ASPxCheckBoxAtive.Checked = Profile.Enabled;

        // Department links are loaded for every plan so the stored links are known on save;
        // they are shown in the tree only when the plan is not available to all departments.
        ProfileDepartmentList = Logic.CrudService.GetByColumn<ProfileDepartmentDto>(Profile.IdProfile, "idProfile").ToList();
        if (!ASPxCheckBoxAvailable.Checked)
        {
            if (ProfileDepartmentList != null && ProfileDepartmentList.Count > 0)
            {
                List<TreeDto> customSelectionList = new List<TreeDto>();

                // Precompute department names for faster lookup
                var departmentNamesById = Logic.AuxiliarTables.Departments
                    .ToDictionary(d => d.IdDepartment, d => d.Name);

                // Links whose department is missing from the auxiliary department table are
                // skipped, so they are not shown in the tree even though they stay in
                // ProfileDepartmentList.
                customSelectionList = ProfileDepartmentList
                    .Where(pd => departmentNamesById.ContainsKey(pd.IdDepartment))
                    .Select(pd => new TreeDto
                    {
                        Id = pd.IdDepartment,
                        Name = departmentNamesById[pd.IdDepartment]
                    })
                    .ToList();

                SelectionTree.SetCustomSelection(customSelectionList);
            }
        }
    }


    /// <summary>
    /// Loads language resources into the UI elements.
    /// </summary>
    private void LoadLanguageResources()
    {
        ASPxLabel1.Text = "*" + Resx.Name + ":"; // Label for name
        ASPxLabel2.Text = Resx.Description + ":"; // Label for description
        ASPxLabel3.Text = Resx.Code + ":"; // Label for code
        ASPxCheckBoxAtive.Text = Resx.ActiveM; // Active checkbox text
        ASPxCheckBoxAvailable.Text = Resx.availableToAllDepartments; // Available to all departments checkbox text
        ASPxLabelDepartamento.Text = Resx.Departments + ":"; // Label for departments
        ButtonSave.Text = Resx.Save; // Save button text
        ButtonBack.Text = Resx.Return; // Back button text
    }

    /// <summary>
    /// Handles the Click event of the ButtonAdd control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    protected void ButtonAdd_Click(object sender, EventArgs e)
    {
        // Only an empty name is rejected; whitespace-only names are accepted.
        if (ASPxTextBox1.Text.CompareTo(string.Empty) == 0)
        {
            ShowAlertBox(Resx.PleaseFillOutTheFieldOfAssignmentName, "Warning");
            return;
        }

        if ((!Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalScalesCreate) && Profile.IsNew) || (!Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalScalesUpdate) && !Profile.IsNew))
        {
            ShowAlertBox(Resx.YouAreNotAllowedToAccessThisPage, "Warning", Logic.EmployeeDetails.HomeUrl);
            return;
        }

        // Profile comes from session state, so these edits change the same object that was stored
        // when the page was first loaded.
        Profile.Name = ASPxTextBox1.Text;
        Profile.Description = ASPxTextBox2.Text;
        Profile.Code = ASPxTextBox3.Text;
        Profile.AvailableToAllDepartments = ASPxCheckBoxAvailable.Checked;
        Profile.Enabled = ASPxCheckBoxAtive.Checked;

        if (Profile.IsNew)
        {
            if (Logic.CrudService.Add(Profile))
            {
                // Department links are written only after the plan row has been added, so the new
                // IdProfile they reference already exists.
                saveProfileDepartments(Profile.IdProfile);
                // The new plan is added to the cached lists by hand so other pages see it without
                // a reload.
                Logic.EmployeeDetails.ProfileList.Add(Profile);
                Logic.AuxiliarTables.Profiles.Add(Profile);
                // The text fields are cleared and a new Profile is started so another plan can be
                // entered; the checkboxes and tree keep their values.
                Profile = new ProfileDto { IsNew = true };
                ASPxTextBox1.Text = "";
                ASPxTextBox2.Text = "";
                ASPxTextBox3.Text = "";

                ShowAlertBox(Resx.MonthlyPlanSuccessfullyAdded, "Success");
            }
            else
            {
                ShowAlertBox(Resx.ErrorAddingMonthlyPlan, "Error");
            }
        }
        else
        {
            if (Logic.CrudService.Update(Profile))
            {
                // Links are saved only when the update succeeds; a failed update leaves the
                // existing links unchanged.
                saveProfileDepartments(Profile.IdProfile);

                ShowAlertBox(Resx.MonthlyPlanSuccessfullyChanged, "Success", "PanelEditMonthPlane.aspx");
            }
            else
            {
                ShowAlertBox(Resx.ErrorChangingMonthlyPlan, "Error");
            }
        }
    }

    /// <summary>
    /// Handles the Click event of the ButtonBack control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("~/Schedules/PanelEditMonthPlane.aspx");
    }

    protected void ASPxCheckBoxAvailable_CheckedChanged(object sender, EventArgs e)
    {
        // While all departments are available, the tree is disabled, but its selection is still
        // read on save.
        SelectionTree.DdNodes.Enabled = !ASPxCheckBoxAvailable.Checked;
    }

    private void saveProfileDepartments(Guid idProfile)
    {
        // Node keys are parsed as Guids; a key that is not a Guid throws here, after the plan
        // itself has already been saved.
        List<Guid> selectedDepartmentIds = SelectionTree.TreeDeps.GetSelectedNodes()
            .Select(node => new Guid(node.Key)).ToList();

        // Only selected departments with no existing link are added; links already in
        // ProfileDepartmentList are left untouched, so saving an unchanged selection writes
        // nothing.
        List<Guid> departmentsToAdd = selectedDepartmentIds
            .Where(id => !ProfileDepartmentList.Any(binding => binding.IdDepartment == id))
            .ToList();

        // Any stored link whose department is no longer selected is deleted, so checking
        // "available to all departments" with nothing selected removes every link loaded for this
        // plan.
        List<ProfileDepartmentDto> departmentsToDelete = ProfileDepartmentList
            .Where(db => !selectedDepartmentIds.Contains(db.IdDepartment))
            .ToList();

        // Add departments
        foreach (var department in departmentsToAdd)
        {
            Logic.CrudService.Add(new ProfileDepartmentDto
            {
                IdDepartment = department,
                IdProfile = idProfile
            });
        }

        // Remove departments
        foreach (var department in departmentsToDelete)
        {
            Logic.CrudService.Delete<ProfileDepartmentDto>(department.IdProfileDepartments);
        }

        RefreshEmployeesDepartmentsData(true);
    }

}

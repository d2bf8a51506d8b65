/*
 * Page where a user picks employees or visitors in a grid and assigns all of them to one enabled
 * group. Page_Load reads the "option" query value ("1" visitors, "2" sport, anything else access
 * control) to choose the permission id, the license module, the breadcrumb and the menu entry. On
 * the first request it fills the group combo and the active visitor list and builds the grid rows.
 * Later postbacks and callbacks rebind the grid from the row list kept in session. RefreshGridView
 * builds rows from employees or from visitors, depending on the radio value, and ButtonSave_Click
 * adds or updates one group link per selected row id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using DevExpress.Web;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.application.Models;
using track.domain;
using track.domain.Entities;
using track.domain.Enums;
using track.infrastructure.logging;

public class AssignGroupToEmployeesVisitors : BasePageExtended
{
    /// <summary>
    /// Set at the start of every request in Page_Load, before loadLanguageResources and
    /// LoadInitialData read it, so it must stay the first step there.
    /// </summary>
    private string option;

    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButtonConsult;
    protected ASPxButton ButtonSave;
    protected ASPxLabel ASPxLabelFilter;
    protected ASPxRadioButtonList ASPxRadioButtonList;
    protected ASPxLabel ASPxLabelDepartments;
    protected SelectionTree SelectionTree;
    protected ASPxLabel ASPxLabelGroup;
    protected ASPxComboBox ASPxComboBoxGroup;
    protected ASPxGridView ASPxGridView1;
    protected GenericExport btnExport;

    /// <summary>
    /// Kept in session so that postbacks and callbacks can rebind the grid without querying again.
    /// RefreshGridView writes it and BindGridView reads it.
    /// </summary>
    public List<GridRowDto> AssignGroupToEmployeesVisitorsList
    {
        get { return GetSessionValue<List<GridRowDto>>("AssignGroupToEmployeesVisitorsList"); }
        set { SetSessionValue("AssignGroupToEmployeesVisitorsList", value); }
    }

    /// <summary>
    /// Only LoadInitialData sets this, so visitor-mode refreshes reuse the list loaded on the first
    /// request of the page.
    /// </summary>
    public List<VisitorDto> VisitorList
    {
        get { return GetSessionValue<List<VisitorDto>>("VisitorList"); }
        set { SetSessionValue("VisitorList", value); }
    }

    private void Page_Load(object sender, EventArgs e)
    {
        // A missing value falls back to "0", which selects the access control variant.
        option = Request.QueryString["option"] != null ? Request.QueryString["option"].ToString() : "0";

        var id = option == "1" ? AppIdentifiers.idFunctionsPortalAccessVisitorsAssignGroups
            : option == "2" ? AppIdentifiers.idFunctionsPortalAccessSportAssignGroups
            : AppIdentifiers.idFunctionsPortalAccessAccessControlAssignGroups;

        // The access control variant needs no license module, so it passes true.
        var isModule = option == "1" ? TimeTrackLogic?.fLicence?.ModuleVisitors == true
            : option == "2" ? TimeTrackLogic?.fLicence?.ModuleSport == true
            : true;

        // Returns before any resource loading or binding when access is refused.
        if (!ValidateUserAccess(id, isModule)) return;

        loadLanguageResources();

        // Only a fresh request loads the data. Any other request rebinds the session rows so the
        // grid can handle selection and paging on its data.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("AssignGroups", "");
            LoadInitialData();
            RefreshGridView();
        }
        else
        {
            BindGridView();
        }
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = AssignGroupToEmployeesVisitorsList;
        ASPxGridView1.DataBind();
    }

    private void loadLanguageResources()
    {
        PageHeaderLabel.Text = track.resources.Resources.Localization.Resx.AssignGroups;

        if (option == "1")
        {
            UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.Visitors, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentVisitors", "VisitorsAssignGroup");
        }
        else if (option == "2")
        {
            UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.Sport, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentSport", "SportAssignGroup");
        }
        else
        {
            UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.AccessManagement, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentAccessControl", "AssignGroup");
        }
        // The grid resources are set on every request, because this method runs before the
        // first-load branch in Page_Load.
        ConfigureGridResources(ASPxGridView1);

        ASPxLabelDepartments.Text = track.resources.Resources.Localization.Resx.Department + ":";

        ButtonSave.Text = track.resources.Resources.Localization.Resx.Save;
        ASPxLabelGroup.Text = track.resources.Resources.Localization.Resx.Group + ":";
        ASPxButtonConsult.Text = track.resources.Resources.Localization.Resx.Consult;
    }

    private void LoadInitialData()
    {
        // The combo lists only enabled groups, sorted by name.
        ASPxComboBoxGroup.DataSource = CrudService.GetAll<GroupDto>()
            .Where(x => x.Enable)
            .OrderBy(x => x.Name)
            .ToList();
        ASPxComboBoxGroup.DataBind();

        // For visitors and sport, the radio list is replaced by a single item with value 2,
        // labelled Visitors or Clients. This forces RefreshGridView and ButtonSave_Click onto the
        // visitor path.
        if (option == "1" || option == "2")
        {
            ASPxRadioButtonList.Items.Clear();
            ASPxRadioButtonList.Items.Add(option == "1" ? track.resources.Resources.Localization.Resx.Visitors : track.resources.Resources.Localization.Resx.Clients, 2);
            ASPxRadioButtonList.SelectedIndex = 0;
        }

        VisitorList = CrudService.GetAll<VisitorDto>()
            .Where(x => x.Active)
            .OrderBy(x => x.Number)
            .ToList();
    }

    private void RefreshGridView()
    {
        // Value 0 means employees, and any other value builds visitor rows.
        if (Convert.ToInt32(ASPxRadioButtonList.Value) == 0)
        {
            var filteredEmployees = TimeTrackLogic.Logic.EmployeeDetails.EmployeeEnabledList;

            var selectedItemsResult = GetSelectedItems(SelectionTree.TreeDeps, TreeChildType.Department);
            // With no department selected, every enabled employee is shown. If departments A and B
            // are selected, only employees whose department id is in {A, B} remain, and employees
            // with no department are dropped.
            if (selectedItemsResult.Count > 0)
            {
                var selectedDepartmentIds = selectedItemsResult.Select(d => d.Id).ToHashSet();
                filteredEmployees = filteredEmployees
                    .Where(x => x.Department != null && selectedDepartmentIds.Contains(x.Department.IdDepartment))
                    .ToList();
            }

            AssignGroupToEmployeesVisitorsList = GridRowDto.MapEmployeesAggregate(filteredEmployees);
        }
        else
        {
            AssignGroupToEmployeesVisitorsList = GridRowDto.MapVisitors(VisitorList);
        }

        BindGridView();
    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        RefreshGridView();
    }

    protected void ButtonSave_Click(object sender, EventArgs e)
    {
        // Only values that are Guids are kept from the selected rows' Id field.
        var selectedIds = ASPxGridView1.GetSelectedFieldValues("Id").OfType<Guid>().ToList();

        if (selectedIds.Count == 0)
        {
            ShowAlertBox(track.resources.Resources.Localization.Resx.PleaseSelectAtLeastOneUser, "Warning", "");
            return;
        }

        // The user selection is checked before the group, so with nothing chosen at all only the
        // user warning appears.
        if (ASPxComboBoxGroup.Value == null)
        {
            ShowAlertBox(track.resources.Resources.Localization.Resx.YouMustSelectTheGroup, "Warning", "");
            return;
        }

        try
        {
            Guid idgroup = Guid.Parse(ASPxComboBoxGroup.Value.ToString());

            if ((Convert.ToInt32(ASPxRadioButtonList.Value) == 0))
            {
                // A single query loads the existing links for all selected employees, and the loop
                // then looks each one up in memory.
                var employeeGroups = TimeTrackLogic.Logic.CrudService
                    .GetByFilter<GroupEmployeeDto>(CrudFilter.In("idEmployees", selectedIds))
                    .ToList();

                foreach (var dto in selectedIds)
                {
                    Guid idEmployee = Guid.Parse(dto.ToString());

                    // If an employee has several links, only the first one found is compared and
                    // updated.
                    var existing = employeeGroups.FirstOrDefault(x => x.IdEmployees == idEmployee);

                    // An employee already in the target group needs no write. If the employee is
                    // in G1 and the target is G2, the existing link is updated. If there is no
                    // link, a new one is added.
                    if (existing != null && existing.IdGroups == idgroup) continue;

                    if (existing == null)
                    {
                        TimeTrackLogic.Logic.CrudService.Add(new GroupEmployeeDto
                        {
                            IdEmployees = idEmployee,
                            IdGroups = idgroup
                        });
                    }
                    else
                    {
                        existing.IdGroups = idgroup;
                        TimeTrackLogic.Logic.CrudService.Update(existing);
                    }
                }
            }

            // This is a separate check, not an else, but the radio holds only one value, so at
            // most one of the two branches runs.
            if ((Convert.ToInt32(ASPxRadioButtonList.Value) == 2))
            {
                var visitorGroups = TimeTrackLogic.Logic.CrudService
                    .GetByFilter<GroupVisitorDto>(CrudFilter.In("idVisitors", selectedIds))
                    .ToList();

                foreach (var dto in selectedIds)
                {
                    Guid idVisitors = Guid.Parse(dto.ToString());

                    // This mirrors the employee loop: an existing link in the target group is
                    // skipped, a link to another group is updated, and a missing link is added.
                    var existing = visitorGroups.FirstOrDefault(x => x.IdVisitors == idVisitors);

                    if (existing != null && existing.IdGroups == idgroup) continue;

                    if (existing == null)
                    {
                        TimeTrackLogic.Logic.CrudService.Add(new GroupVisitorDto
                        {
                            IdVisitors = idVisitors,
                            IdGroups = idgroup
                        });
                    }
                    else
                    {
                        existing.IdGroups = idgroup;
                        TimeTrackLogic.Logic.CrudService.Update(existing);
                    }
                }
            }

            // Reached only when every add and update in the branch ran without throwing.
            ShowAlertBox(track.resources.Resources.Localization.Resx.GroupSuccessfullyAdded, "Success", "");
        }
        catch (Exception ex)
        {
            // Any failure from parsing the group id or from a service call ends here. It is logged
            // and shown as a generic error.
            AppLog.Log.Error("", ex);
            ShowAlertBox(track.resources.Resources.Localization.Resx.ErrorToChangeTheGroup, "Error", "");
        }
    }

    /// <summary>
    /// Switching between employees and visitors rebuilds the rows from the chosen source and
    /// rebinds the grid.
    /// </summary>
    protected void ASPxRadioButtonList_SelectedIndexChanged(object sender, EventArgs e)
    {
        RefreshGridView();
    }
}

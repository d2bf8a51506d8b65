/*
 * Shows the enabled employees' contact list in a grid, optionally limited to the departments
 * chosen in a selection tree. The list is kept in session. The first request records an audit and
 * loads it, and postbacks or callbacks only rebind the grid. Consult writes a system audit entry
 * with the text in four languages, then rebuilds the list from the current department selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Logic;
using track.domain;
using track.domain.Enums;

/// <summary>
/// Employees contact list
/// </summary>
public partial class ContactsList : BasePageExtended
{
    /// <summary>
    /// Contacts List
    /// </summary>
    public List<EmployeeAggregateDto> ContactsListEmployees
    {
        // Kept in session so postbacks can rebind the grid without rebuilding the list.
        get { return GetSessionValue<List<EmployeeAggregateDto>>("ContactsListEmployees"); }
        set { SetSessionValue("ContactsListEmployees", value); }
    }

    /// <summary>
    /// Page Load
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Page_Load(object sender, EventArgs e)
    {
        // Access here requires the contact-list function identifier.
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalContactList))
        {
            return;
        }

        loadLanguageResources();

        // The first request loads contacts straight away with whatever departments the tree
        // selects at that point.
        if ((!IsCallback) && (!IsPostBack))
        {
            //fill controls
            AddViewPageAudit("Contacts", "");
            ShowContacts();
        }
        else
        {
            BindGridView();
        }
    }

    private void loadLanguageResources()
    {
        //sections
        UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.Employees, "");
        SetActiveMenuItems("ParentEmployees", "Contacts");

        ConfigureGridResources(ASPxGridView1, null, null, null, null);

        PageHeaderLabel.Text = track.resources.Resources.Localization.Resx.Contacts;
        ASPxLabel3.Text = track.resources.Resources.Localization.Resx.Departments + ":";
        ASPxButtonConsult.Text = track.resources.Resources.Localization.Resx.Consult;
    }

    /// <summary>
    /// Bind list in grid view
    /// </summary>
    private void BindGridView()
    {
        ASPxGridView1.DataSource = ContactsListEmployees;
        ASPxGridView1.DataBind();
    }

    /// <summary>
    /// Show contacts
    /// </summary>
    private void ShowContacts()
    {
        //Employee list
        ContactsListEmployees = TimeTrackLogic.Logic.EmployeeDetails.EmployeeEnabledList;

        //get departments selected
        var departmentsSelection = GetSelectedItems(SelectionTree.TreeDeps, TreeChildType.Department);

        //filter employees by selected departments
        if (departmentsSelection.Count > 0)
        {
            // A hash set gives fast Id lookups. When a filter is active, employees without a
            // department are excluded; with no departments selected, every enabled employee is
            // shown.
            var selectedDepartmentIds = departmentsSelection.Select(d => d.Id).ToHashSet();

            ContactsListEmployees = ContactsListEmployees
                .Where(x => x.Department != null && selectedDepartmentIds.Contains(x.Department.IdDepartment))
                .ToList();
        }

        //bind data
        BindGridView();
    }

    /// <summary>
    /// Consult contacts
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        //add local system audit
        var idTranslationKeyPT = string.Format(Shared.Rm_GetString("ConsultContacts", "PT"), Shared.Rm_GetString("ContactList", "PT"), SelectionTree.DdNodes.Text);
        // Each language formats its own ConsultContacts template with that language's ContactList
        // text and the dropdown's current text.
        var idTranslationKeyEN = string.Format(Shared.Rm_GetString("ConsultContacts", "EN"), Shared.Rm_GetString("ContactList", "EN"), SelectionTree.DdNodes.Text);
        var idTranslationKeyFR = string.Format(Shared.Rm_GetString("ConsultContacts", "FR"), Shared.Rm_GetString("ContactList", "FR"), SelectionTree.DdNodes.Text);
        var idTranslationKeyES = string.Format(Shared.Rm_GetString("ConsultContacts", "ES"), Shared.Rm_GetString("ContactList", "ES"), SelectionTree.DdNodes.Text);
        // A single audit entry carries all four texts, the current user id and the source
        // "Portal", and it is written before the list is reloaded.
        TimeTrackLogic.Logic.Core.addSystemAudit(track.domain.AppIdentifiers.idSystemAuditTypeAction, idTranslationKeyPT, idTranslationKeyEN, idTranslationKeyFR, idTranslationKeyES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

        ShowContacts();
    }
}

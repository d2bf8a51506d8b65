/*
 * Lists package-hour summaries for chosen employees that still await justification, and lets the
 * user justify or reject them in a grid. GetTable fetches the records that are neither justified
 * nor locked, turns them into view models, adds employee display data and keeps the list in
 * session. Every later postback rebinds the grid from that list. The approve, delete, row-delete
 * and callback paths all pass record ids to ProcessHoursPackageResume, which finds the record in
 * the session list and saves its new state. GetTable then runs again, so the handled rows drop out
 * of the grid.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Web.UI;
using DevExpress.Web;
using DevExpress.Web.Data;
using track.application.Dtos.Aggregates;
using track.application.ViewModels;
using track.application.Models;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources;
using Resources = track.resources.Resources;

public class PackageHoursToJustificationByEmployee : BasePageExtended
{
    #region Controls

    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButton2;
    protected ASPxLabel ASPxLabelDepartamento;
    protected SelectionTree SelectionTree;
    protected ASPxGridView ASPxGridView1;
    protected GridViewCommandColumnCustomButton approveButton;
    protected GridViewCommandColumnCustomButton deleteButton;
    protected GenericExport btnExport;
    protected ASPxButton ASPxButtonApproveSelected;
    protected ASPxButton ASPxButtonDeleteSelected;

    #endregion

    #region Session Properties

    /// <summary>
    /// Gets or sets the list of package hours by employee to justification.
    /// </summary>
    public List<PackageHoursViewModel> PackageHoursToJustificationByEmployeeList
    {
        // Kept in session so it survives postbacks and callbacks. Only GetTable replaces it. The
        // handlers look records up here instead of querying again, so an id that the last GetTable
        // did not load is ignored.
        get => GetSessionValue<List<PackageHoursViewModel>>("PackageHoursToJustificationByEmployeeList");
        set => SetSessionValue("PackageHoursToJustificationByEmployeeList", value);
    }

    #endregion

    #region Page Lifecycle

    private void Page_Load(object sender, EventArgs e)
    {
        // Besides the function right, a module condition must hold. On cloud it is always true;
        // elsewhere the licence must have ModulePackageHours set. If TimeTrackLogic is null, the
        // condition is false.
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalPackageHoursToJustificationByEmployee, !(TimeTrackLogic?.IsCloud() ?? false) ? TimeTrackLogic?.fLicence?.ModulePackageHours == true : true)) return;
        if (!IsSessionReady()) return;

        loadLanguageResources();

        // On the first request, data loads at once only for users limited to their own data, whose
        // selection controls are hidden. Everyone else must press Consult. Postbacks and callbacks
        // rebind from the session list instead, so the grid has its rows while it handles the
        // request.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("PackageHoursToJustify", "");

            // For employees, auto-load their data
            if (EmployeeDetails.Role.OnlyIsDataBool)
            {
                SelectionTree.DdNodes.Visible = false;
                ASPxLabelDepartamento.Visible = false;
                ASPxButton2.Visible = false;
                GetTable();
            }
        }
        else BindGridView();
    }
    #endregion

    #region Helper Methods

    /// <summary>
    /// Loads language resources for the page.
    /// </summary>
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Time, Resources.Localization.Resx.PackageHoursToJustify);
        SetActiveMenuItems("ParentTime", "PackageHoursToJustify");
        ConfigureGridResources(ASPxGridView1);
        PageHeaderLabel.Text = Resources.Localization.Resx.PackageHoursToJustify;
        ASPxLabelDepartamento.Text = Resources.Localization.Resx.Employees + ":";
        ASPxButton2.Text = Resources.Localization.Resx.Consult;
        ASPxButtonApproveSelected.Text = Resources.Localization.Resx.JustifySelected;
        ASPxButtonDeleteSelected.Text = Resources.Localization.Resx.DeleteSelected;
    }

    /// <summary>
    /// Binds the grid view with current session data safely.
    /// </summary>
    private void BindGridView()
    {
        BindGridViewSafe(ASPxGridView1, PackageHoursToJustificationByEmployeeList);
    }

    /// <summary>
    /// Gets the package hours table for selected employees that need justification.
    /// </summary>
    private void GetTable()
    {
        var selectedEmployeeIds = SelectionTree.GetSelectedEmployeesByRole();
        // With no employees selected, the warning is shown and the session list keeps its previous
        // content.
        if (selectedEmployeeIds.Count == 0)
        {
            ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            return;
        }

        // Get unjustified package hours for selected employees
        var results = TimeTrackLogic.Logic.CrudService.GetByFilters<HourPackageResumeDto>(new[] {
            CrudFilter.In("IdEmployee", selectedEmployeeIds),
            CrudFilter.Equal("JustificationByEmployee", 0),
            CrudFilter.Equal("Locked", 0) })
            .OrderBy(x => x.IdEmployee)
            .ThenBy(x => x.Date)
            .ToList();

        // Convert to ViewModels
        PackageHoursToJustificationByEmployeeList = ViewModelFactory.CreateMany(results);

        // Merge employee information
        EmployeeInfoMerger.MergeEmployeeDisplayInfo(PackageHoursToJustificationByEmployeeList, TimeTrackLogic.Logic.EmployeeDetails.EmployeeList);

        // An empty result still replaces the session list and is bound, which clears rows left
        // from an earlier query.
        if (PackageHoursToJustificationByEmployeeList.Count == 0)
            ShowAlertBox(Resources.Localization.Resx.NoDataForEmployeesSelected, "Info");

        BindGridView();
    }

    #endregion

    #region Button Events

    /// <summary>
    /// Handles the Consult button click.
    /// </summary>
    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        GetTable();
    }

    /// <summary>
    /// Handles the Approve Selected button click.
    /// </summary>
    protected void ASPxButtonApproveSelected_Click(object sender, EventArgs e)
    {
        try
        {
            // OfType drops any selected value that is not a Guid, so only well-formed ids reach
            // processing.
            var selectedIds = ASPxGridView1.GetSelectedFieldValues("IdHoursPackageResume")
                .OfType<Guid>()
                .ToList();

            if (selectedIds.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            // Records missing from the session list, the user's own records under manual approval
            // and records on locked days are skipped one by one inside ProcessHoursPackageResume,
            // so the loop goes on with the rest.
            foreach (var id in selectedIds)
                ProcessHoursPackageResume(id, true);

            GetTable();
        }
        catch (Exception ex)
        {
            // The exception is only logged and the user sees no alert. Records processed before
            // the failure keep their new state.
            AppLog.Log.Error("", ex);
        }
    }

    /// <summary>
    /// Handles the Delete Selected button click.
    /// </summary>
    protected void ASPxButtonDeleteSelected_Click(object sender, EventArgs e)
    {
        try
        {
            var selectedIds = ASPxGridView1.GetSelectedFieldValues("IdHoursPackageResume")
                .OfType<Guid>()
                .ToList();

            if (selectedIds.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            // Rejecting removes nothing from the store. Each record is marked unjustified and
            // locked, which keeps it out of GetTable's results from then on.
            foreach (var id in selectedIds)
                ProcessHoursPackageResume(id, false);

            GetTable();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("", ex);
        }
    }

    #endregion

    #region Grid Events

    protected void ASPxGridView1_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        // Cancelling both the edit and the event stops the grid from applying the change itself;
        // the note is written to the record directly instead. Guid.Parse throws if the key is not
        // a Guid.
        ASPxGridView1.CancelEdit();
        e.Cancel = true;

        var record = PackageHoursToJustificationByEmployeeList.FirstOrDefault(x => x.IdHoursPackageResume == Guid.Parse(e.Keys["IdHoursPackageResume"].ToString()));
        if (record != null)
        {
            // Only NotesByEmployee is taken from the edit. A null value becomes an empty string,
            // and the record is saved only when the text has changed.
            var notes = e.NewValues["NotesByEmployee"]?.ToString() ?? string.Empty;
            if (notes != record.HourPackageResume.NotesByEmployee)
            {
                record.HourPackageResume.NotesByEmployee = notes;
                TimeTrackLogic.Logic.CrudService.Update(record.HourPackageResume);
            }
        }
    }

    protected void ASPxGridView1_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        // The built-in delete is cancelled and replaced by the same reject-and-lock step that the
        // Delete Selected button uses.
        e.Cancel = true;
        ProcessHoursPackageResume(Guid.Parse(e.Keys["IdHoursPackageResume"].ToString()), false);
        GetTable();
    }

    protected void ASPxGridView1_CustomCallback(object sender, ASPxGridViewCustomCallbackEventArgs e)
    {
        if (!EnsureSessionForGridCallback()) return;

        // Expects "approve:" followed by a Guid. Any other parameter, or an id that fails to
        // parse, does nothing.
        if (e.Parameters.StartsWith("approve:"))
        {
            if (Guid.TryParse(e.Parameters.Substring("approve:".Length), out var id))
            {
                ProcessHoursPackageResume(id, true);
                GetTable();
            }
        }
    }

    #endregion

    private void ProcessHoursPackageResume(Guid idHoursPackageResume, bool approved)
    {
        var record = PackageHoursToJustificationByEmployeeList.FirstOrDefault(x => x.IdHoursPackageResume == idHoursPackageResume);
        if (record != null)
        {
            // When the user has no automatic approval, records that belong to the user's own
            // employee are skipped without a message.
            if (TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval == false && TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees == record.IdEmployee) return;
            // A locked day stops the change with a warning, and the record stays as it was.
            if (Core.CheckIfDayIsLocked(null, record.IdEmployee, record.Date))
            {
                ShowAlertBox(Resources.Localization.Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning");
                return;
            }
            record.HourPackageResume.JustificationByEmployee = approved;
            // Approving sets the flag to true and leaves Locked alone. Rejecting sets the flag to
            // false and Locked to true. Either way the record falls outside GetTable's filter.
            if (!approved) record.HourPackageResume.Locked = true;
            TimeTrackLogic.Logic.CrudService.Update(record.HourPackageResume);
        }
    }
}

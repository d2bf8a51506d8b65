/*
 * Shows each employee's TruckStation monthly balance for one month and converts or unconverts
 * units for that month. LoadData builds the rows with BuildMonthlyBalance, merges display info,
 * sorts them and stores them in session, and the grid rebinds from session on every postback and
 * callback. Conversions come either from the toolbar buttons, using the grid selection, or from a
 * grid callback carrying "convert:" or "unconvert:" plus a Guid. Both routes end in ExecuteConvert
 * or ExecuteUnconvert, which keep only ids in the loaded rows, call the logic with the picker's
 * month, show the result and reload on success. OnlyIsDataBool roles can view the balance, but the
 * actions are hidden and the execute methods return without acting. Hidden fields carry the
 * confirmation texts for the client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Models;
using track.application.ViewModels;
using track.domain;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

/// <summary>
/// Page for converting eligible timetrack days into TruckStation records.
/// </summary>


public partial class TruckStationConvert : BasePageExtended
{
    /// <summary>
    /// The same value is passed as the unit count to both Convert and Unconvert on every action.
    /// </summary>
    private const int TruckStationUnitsPerMonth = 1;

    /// <summary>List of monthly TruckStation balance rows.</summary>
    public List<TruckStationMonthlyGridRowViewModel> TruckStationRows
    {
        // This key is separate from the consult page's key, and FilterToLoadedEmployees reads
        // these rows to decide which ids may be changed.
        get => GetSessionValue<List<TruckStationMonthlyGridRowViewModel>>("TruckStationConvertRows");
        set => SetSessionValue("TruckStationConvertRows", value);
    }

    // Page / Events **********************************************************

    protected void Page_Load(object sender, EventArgs e)
    {
        // Verifica o acesso do utilizador a esta funcionalidade
        if (!ValidateUserAccess(
            AppIdentifiers.idFunctionstimetrackPortalTruckStationConvert,
            TimeTrackLogic?.fLicence?.ModuleTruckStation is true))
            return;

        // If the session is not ready, the page returns before labels, defaults or binding.
        if (!IsSessionReady())
            return;

        LoadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("TruckStationConvert", "");

            // Default month is the current one
            ASPxDateEditMonth.Date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);

            // The confirmation hidden fields are filled on first load and again after each consult
            // or successful action.
            UpdateConfirmMessages();

            // Read-only roles lose the tree and both action buttons; the execute methods check the
            // role again, so a request that bypasses the buttons still does nothing.
            if (EmployeeDetails.Role.OnlyIsDataBool)
            {
                SelectionTree.DdNodes.Visible = false;
                ASPxLabelEmployees.Visible = false;
                ASPxButtonConvert.Visible = false;
                ASPxButtonUnconvert.Visible = false;
            }
        }
        else if (IsSessionReady())
        {
            BindGridView();
        }
    }

    private void LoadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Time, Resx.TruckStationConvert);
        SetActiveMenuItems("ParentTime", "TruckStationConvert");

        ConfigureGridResources(ASPxGridViewTruckStation);

        PageHeaderLabel.Text   = Resx.TruckStationConvert;
        ASPxLabelEmployees.Text = Resx.Employees          + ":";
        ASPxLabelMonth.Text    = Resx.Month               + ":";
        ASPxButtonConsult.Text = Resx.Consult;
        ASPxButtonConvert.Text = Resx.ConvertToTruckStation;
        ASPxButtonUnconvert.Text = Resx.UnconvertFromTruckStation;
    }

    private void BindGridView()
    {
        // A null list binds as empty, e.g. before any consult has run.
        BindGridViewSafe(ASPxGridViewTruckStation, TruckStationRows ?? new List<TruckStationMonthlyGridRowViewModel>());
    }

    private void LoadData()
    {
        if (!IsSessionReady())
            return;

        // A null or empty selection warns and leaves the stored rows unchanged.
        var employeeIds = SelectionTree.GetSelectedEmployeesByRole();
        if (employeeIds == null || employeeIds.Count == 0)
        {
            ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            return;
        }

        var month = ASPxDateEditMonth.Date;
        // Only the picker's year and month are used, so the day chosen has no effect.
        var rows = TimeTrackLogic.Logic.TruckStation.BuildMonthlyBalance(employeeIds, month.Year, month.Month);

        var employeeDetails = EmployeeDetails.EmployeeList;
        if (employeeDetails != null && employeeDetails.Count > 0)
            EmployeeInfoMerger.MergeEmployeeDisplayInfo(rows, employeeDetails);

        // Rows are sorted by number, then name, and stored before the empty check, so an empty
        // result replaces earlier rows.
        TruckStationRows = rows
            .OrderBy(r => r.Number)
            .ThenBy(r => r.Name)
            .ToList();

        if (TruckStationRows.Count == 0)
            ShowAlertBox(Resx.DontExistDataForSelectedEmployeesAndInterval, "Info");

        BindGridView();
    }

    // Event Handlers *********************************************************

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        if (!IsSessionReady())
            return;

        try
        {
            LoadData();
            // This runs only when LoadData does not throw.
            UpdateConfirmMessages();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("TruckStationConvert consult failed", ex);
            ShowAlertBox(Resx.AnErrorOccurred, "Error");
        }
    }

    protected void ASPxButtonConvert_Click(object sender, EventArgs e)
    {
        if (!IsSessionReady())
            return;

        try
        {
            // The selection is read by the IdEmployee field. Cast<Guid> needs each value to be a
            // boxed Guid, and any exception goes to the catch below.
            var selected = ASPxGridViewTruckStation.GetSelectedFieldValues("IdEmployee");
            if (selected == null || selected.Count == 0)
            {
                ShowAlertBox(Resx.SelectAtLeastOneRecord, "Warning");
                return;
            }

            var employeeIds = selected.Cast<Guid>().ToList();
            ExecuteConvert(employeeIds);
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("TruckStationConvert conversion failed", ex);
            ShowAlertBox(Resx.AnErrorOccurred, "Error");
        }
    }

    protected void ASPxButtonUnconvert_Click(object sender, EventArgs e)
    {
        if (!IsSessionReady())
            return;

        try
        {
            var selected = ASPxGridViewTruckStation.GetSelectedFieldValues("IdEmployee");
            if (selected == null || selected.Count == 0)
            {
                ShowAlertBox(Resx.SelectAtLeastOneRecord, "Warning");
                return;
            }

            var employeeIds = selected.Cast<Guid>().ToList();
            ExecuteUnconvert(employeeIds);
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("TruckStationConvert unconversion failed", ex);
            ShowAlertBox(Resx.AnErrorOccurred, "Error");
        }
    }

    protected void ASPxGridViewTruckStation_CustomButtonInitialize(
        object sender,
        DevExpress.Web.ASPxGridViewCustomButtonEventArgs e)
    {
        try
        {
            // Only the two TruckStation buttons are decided here; every other button keeps its
            // default visibility.
            if (e.ButtonID != "convertTruckStationButton" && e.ButtonID != "unconvertTruckStationButton")
                return;

            // If this helper returns false, the method exits without changing e.Visible.
            if (!EnsureSessionForGridCustomButton(e))
                return;

            // Row buttons are hidden for read-only roles, matching the hidden toolbar buttons.
            if (EmployeeDetails.Role.OnlyIsDataBool)
            {
                e.Visible = DevExpress.Utils.DefaultBoolean.False;
                return;
            }

            var grid = sender as DevExpress.Web.ASPxGridView;
            if (grid == null)
            {
                e.Visible = DevExpress.Utils.DefaultBoolean.False;
                return;
            }

            // Missing values count as 0 or false. E.g. MaxConvertibleCount 2, converted 0 and not
            // closed shows convert only; converted 1 shows both; a closed month hides both.
            var eligibleCount = Convert.ToInt32(grid.GetRowValues(e.VisibleIndex, "MaxConvertibleCount") ?? 0);
            var convertedCount = Convert.ToInt32(grid.GetRowValues(e.VisibleIndex, "TruckStationConvertedCount") ?? 0);
            var isClosed = Convert.ToBoolean(grid.GetRowValues(e.VisibleIndex, "AllDaysClosedInMonth") ?? false);

            if (e.ButtonID == "convertTruckStationButton")
                e.Visible = !isClosed && eligibleCount > 0
                    ? DevExpress.Utils.DefaultBoolean.True
                    : DevExpress.Utils.DefaultBoolean.False;
            else if (e.ButtonID == "unconvertTruckStationButton")
                e.Visible = !isClosed && convertedCount > 0
                    ? DevExpress.Utils.DefaultBoolean.True
                    : DevExpress.Utils.DefaultBoolean.False;
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("TruckStationConvert CustomButtonInitialize failed", ex);
            // Any failure hides the button instead of letting the row render fail.
            e.Visible = DevExpress.Utils.DefaultBoolean.False;
        }
    }

    protected void ASPxGridViewTruckStation_CustomCallback(object sender, DevExpress.Web.ASPxGridViewCustomCallbackEventArgs e)
    {
        // If this check returns false, the callback does nothing.
        if (!EnsureSessionForGridCallback())
            return;

        // An empty parameter is ignored.
        if (string.IsNullOrEmpty(e.Parameters))
            return;

        // Text such as "unconvert:" plus a Guid does not match the "convert:" prefix, since it
        // starts with "u", so the order of the two branches does not matter.
        if (e.Parameters.StartsWith("convert:", StringComparison.Ordinal))
        {
            // Text after the prefix that is not a valid Guid is silently ignored.
            if (Guid.TryParse(e.Parameters.Substring("convert:".Length), out var employeeId))
                ExecuteConvert(new List<Guid> { employeeId });
        }
        else if (e.Parameters.StartsWith("unconvert:", StringComparison.Ordinal))
        {
            if (Guid.TryParse(e.Parameters.Substring("unconvert:".Length), out var employeeId))
                ExecuteUnconvert(new List<Guid> { employeeId });
        }
    }

    // Helper Methods ************************************************************

    private void ExecuteConvert(List<Guid> employeeIds)
    {
        // The signed-in employee must be known, because its IdEmployees is passed to Convert as
        // the acting user.
        if (!IsSessionReady() || EmployeeDetails.Employee == null)
            return;

        if (EmployeeDetails.Role.OnlyIsDataBool)
            return;

        // Only ids present in the loaded rows go on, with duplicates removed, e.g. [A, A, X] with
        // only A loaded gives [A]; if none remain, the method returns without an alert.
        employeeIds = FilterToLoadedEmployees(employeeIds);
        if (employeeIds.Count == 0)
            return;

        // The month is read from the picker when the action runs.
        var month = ASPxDateEditMonth.Date;
        var idUserEmployee = EmployeeDetails.Employee.IdEmployees;
        var result = TimeTrackLogic.Logic.TruckStation.Convert(employeeIds, month.Year, month.Month, TruckStationUnitsPerMonth, idUserEmployee);

        // The result message is shown in either case, with the alert type chosen from Success.
        ShowAlertBox(result.Message, result.Success ? "Success" : "Error");

        // Rows reload only on success, so after a failure the grid keeps the old balance.
        if (result.Success)
        {
            LoadData();
            UpdateConfirmMessages();
        }
    }

    private void ExecuteUnconvert(List<Guid> employeeIds)
    {
        // Unlike ExecuteConvert, no acting user is passed here, so EmployeeDetails.Employee is not
        // needed.
        if (!IsSessionReady())
            return;

        if (EmployeeDetails.Role.OnlyIsDataBool)
            return;

        employeeIds = FilterToLoadedEmployees(employeeIds);
        if (employeeIds.Count == 0)
            return;

        var month = ASPxDateEditMonth.Date;
        var result = TimeTrackLogic.Logic.TruckStation.Unconvert(employeeIds, month.Year, month.Month, TruckStationUnitsPerMonth);

        ShowAlertBox(result.Message, result.Success ? "Success" : "Error");

        if (result.Success)
        {
            LoadData();
            UpdateConfirmMessages();
        }
    }

    /// <summary>
    /// Returns an empty list if either the loaded rows or the requested ids are null.
    /// </summary>
    private List<Guid> FilterToLoadedEmployees(List<Guid> employeeIds)
    {
        var loaded = TruckStationRows;
        if (loaded == null || employeeIds == null)
            return new List<Guid>();

        var allowed = new HashSet<Guid>(loaded.Select(r => r.IdEmployee));
        // The HashSet makes each lookup constant time. Distinct keeps each id's first position.
        return employeeIds.Where(allowed.Contains).Distinct().ToList();
    }

    private void UpdateConfirmMessages()
    {
        // The null check lets this run safely when either hidden field is missing.
        if (HiddenConvertConfirmMessage == null || HiddenUnconvertConfirmMessage == null)
            return;

        HiddenConvertConfirmMessage.Value   = Resx.TruckStationConversionConfirm;
        HiddenUnconvertConfirmMessage.Value = Resx.TruckStationUnconversionConfirm;
    }
}

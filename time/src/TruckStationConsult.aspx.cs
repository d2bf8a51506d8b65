/*
 * Lists TruckStation history rows per employee and month over a range of months. LoadData builds
 * the rows with TruckStation.BuildConsultListing, adds employee display info, sorts them and
 * stores them in session. The grid rebinds from session on each postback and callback. Every entry
 * point first checks IsSessionReady, and access also requires the licence's ModuleTruckStation
 * flag to be true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.domain;
using track.resources.Resources.Localization;
using track.infrastructure.logging;
using track.application.Logic;
using track.application.ViewModels;

/// <summary>
/// Page for consulting historical TruckStation values.
/// </summary>
public partial class TruckStationConsult : BasePageExtended
{
    /// <summary>List of TruckStation history rows.</summary>
    public List<TruckStationConsultGridRowViewModel> TruckStationRows
    {
        // The session key differs from the one TruckStationConvert uses, so the two pages keep
        // separate rows.
        get => GetSessionValue<List<TruckStationConsultGridRowViewModel>>("TruckStationConsultRows");
        set => SetSessionValue("TruckStationConsultRows", value);
    }

    // Page / Events **********************************************************

    protected void Page_Load(object sender, EventArgs e)
    {
        // Verifica o acesso do utilizador a esta funcionalidade
        if (!ValidateUserAccess(
            AppIdentifiers.idFunctionstimetrackPortalTruckStationConsult,
            TimeTrackLogic?.fLicence?.ModuleTruckStation is true))
            return;

        // If the session is not ready, the page returns before setting labels or binding anything.
        if (!IsSessionReady())
            return;

        LoadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("TruckStationConsult", "");

            // The default range runs from January of the current year to the current month, e.g.
            // in month 7 it covers months 1 to 7.
            var year = DateTime.Now;
            ASPxDateEditMonthFrom.Date = new DateTime(year.Year, 1, 1);
            ASPxDateEditMonthTo.Date   = new DateTime(year.Year, year.Month, 1);

            if (EmployeeDetails.Role.OnlyIsDataBool)
            {
                SelectionTree.DdNodes.Visible = false;
                ASPxLabelEmployees.Visible    = false;
            }
        }
        else if (IsSessionReady())
        {
            // Postbacks and callbacks rebind the stored rows so the grid keeps its data between
            // requests.
            BindGridView();
        }
    }

    private void LoadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Time, Resx.TruckStationConsult);
        SetActiveMenuItems("ParentTime", "TruckStationConsult");

        ConfigureGridResources(ASPxGridViewTruckStation);

        PageHeaderLabel.Text     = Resx.TruckStationConsult;
        ASPxLabelEmployees.Text  = Resx.Employees          + ":";
        ASPxLabelMonthFrom.Text  = Resx.PeriodMonthFrom    + ":";
        ASPxLabelMonthTo.Text    = Resx.To                 + ":";
        ASPxButtonConsult.Text   = Resx.Consult;
    }

    private void BindGridView()
    {
        // A null list becomes an empty one, so the grid binds with no rows before the first
        // consult.
        BindGridViewSafe(ASPxGridViewTruckStation, TruckStationRows ?? new List<TruckStationConsultGridRowViewModel>());
    }

    private void LoadData()
    {
        if (!IsSessionReady())
            return;

        // A null or empty selection stops the query with a warning.
        var employeeIds = SelectionTree.GetSelectedEmployeesByRole();
        if (employeeIds == null || employeeIds.Count == 0)
        {
            ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            return;
        }

        var monthFrom = ASPxDateEditMonthFrom.Date;
        var monthTo   = ASPxDateEditMonthTo.Date;

        int yearFrom  = monthFrom.Year;
        int monthFromNumber = monthFrom.Month;
        int yearTo    = monthTo.Year;
        int monthToNumber   = monthTo.Month;

        // Only year and month reach the comparison, so the day chosen in the pickers has no effect
        // and equal months pass.
        if (TruckStationLogic.ToMonthOrdinal(yearFrom, monthFromNumber) > TruckStationLogic.ToMonthOrdinal(yearTo, monthToNumber))
        {
            ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Warning");
            return;
        }

        var rows = TimeTrackLogic.Logic.TruckStation.BuildConsultListing(employeeIds, yearFrom, monthFromNumber, yearTo, monthToNumber);

        var employeeDetails = EmployeeDetails.EmployeeList;
        // Display info is merged only when an employee list is loaded; otherwise the rows keep
        // what BuildConsultListing filled in.
        if (employeeDetails != null && employeeDetails.Count > 0)
            EmployeeInfoMerger.MergeEmployeeDisplayInfo(rows, employeeDetails);

        // Rows are sorted by number, then name, then year and month in time order. They are stored
        // before the empty check, so an empty result also replaces earlier rows.
        TruckStationRows = rows
            .OrderBy(r => r.Number)
            .ThenBy(r => r.Name)
            .ThenBy(r => r.Year)
            .ThenBy(r => r.Month)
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
            // An exception is logged and shown as a generic error. If it is thrown before the
            // assignment, TruckStationRows keeps its previous value.
            LoadData();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("TruckStationConsult consult failed", ex);
            ShowAlertBox(Resx.AnErrorOccurred, "Error");
        }
    }
}

/*
 * Searches tracking requests for the selected employees, or only the user's own when their role
 * has OnlyIsDataBool set, within a date range, and shows them in a grid. LoadGrid validates the
 * range, saves it back as the user's filter dates, and fetches the rows from the report
 * repository. It then replaces type codes with localized text and blanks out approval and deletion
 * dates that do not apply. The result is kept in the session so postbacks rebind without querying
 * again.
 */
using System;
using System.Collections.Generic;
using track.domain.Helpers;
using track.application.ViewModels;
using track.application.ReportViewModel;
using Resources = track.resources.Resources;

public partial class ConsultTrackingRequests : BasePageExtended
{
    /// <summary>
    /// Session-backed grid source, cleared on the first load and before each search.
    /// </summary>
    private List<TrackingRequestConsultViewModel> TrackingRequestConsultList
    {
        get { return GetSessionValue<List<TrackingRequestConsultViewModel>>("TrackingRequestConsultList"); }
        set { SetSessionValue("TrackingRequestConsultList", value); }
    }

    private void Page_Load(object sender, EventArgs e)
    {
        // Unlike the approval page, access is checked without a specific function identifier.
        if (!ValidateUserAccess())
            return;

        LoadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("TrackingRequests");
            // Clears any list left in the session from an earlier visit, so the first render shows
            // no stale rows.
            TrackingRequestConsultList = null;
            // The range is restored from the filter dates that LoadGrid saves, so it persists
            // between visits.
            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                SelectionTree.DdNodes.Visible = false;
                ASPxLabelDepartamento.Visible = false;
                return;
            }
        }
        else
        {
            // Postbacks rebind from the session list so the grid keeps its rows.
            BindGridView();
        }
    }

    #region Load

    private void LoadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Time, Resources.Localization.Resx.TrackingRequests);
        SetActiveMenuItems("ParentTime", "TrackingRequests");
        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = Resources.Localization.Resx.TrackingRequests;
        ASPxLabelDepartamento.Text = Resources.Localization.Resx.Employees + ":";
        ASPxLabel3.Text = Resources.Localization.Resx.StartDate + ":";
        ASPxLabel2.Text = Resources.Localization.Resx.EndDate + ":";
        ASPxButton2.Text = Resources.Localization.Resx.Consult;
        ASPxCheckBoxSearchByOccurenceDate.Text = Resources.Localization.Resx.SearchByDateOccurrence;
    }

    protected void ASPxCheckBoxFilter_CheckedChanged(object sender, EventArgs e)
    {
    }

    private void LoadGrid()
    {
        // A start date later than the end date stops the search and moves focus to the end date.
        if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
        {
            ShowAlertBox(Resources.Localization.Resx.TheStartDateIsGreaterThanTheEndDate, "Error");
            ASPxDateEdit2.Focus();
            return;
        }

        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;
        // Clearing the list first means that a search stopped by the selection check leaves
        // nothing from the previous search.
        TrackingRequestConsultList = null;

        List<Guid> list = new List<Guid>();

        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            list.Add(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees);
        }
        else
        {
            list = SelectionTree.GetSelectedEmployees();
            if (list.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }
        }

        DateTime dtIni = ASPxDateEdit1.Date;
        DateTime dtFim = ASPxDateEdit2.Date;
        // The end date is widened to the end of its day, e.g. 10 March becomes 10 March 23:59:59,
        // so that day's requests are included.
        dtFim = new DateTime(dtFim.Year, dtFim.Month, dtFim.Day, 23, 59, 59);

        if (list.Count > 0)
        {
            // The checkbox decides whether the range applies to the date of occurrence.
            TrackingRequestConsultList = TimeTrackLogic.Logic.ReportRepository.GetTrackingRequestConsultViewModelList(list, dtIni, dtFim, ASPxCheckBoxSearchByOccurenceDate.Checked);
            ApplyTrackingTypeResources(TrackingRequestConsultList);
            NormalizeTrackingRequestDates(TrackingRequestConsultList);
        }

        BindGridView();
        if (TrackingRequestConsultList == null || TrackingRequestConsultList.Count == 0)
            ShowAlertBox(Resources.Localization.Resx.DontExistDataForSelectedEmployeesAndInterval, "Info");
    }

    private void ApplyTrackingTypeResources(List<TrackingRequestConsultViewModel> trackingRequestList)
    {
        if (trackingRequestList == null || trackingRequestList.Count == 0)
            return;

        foreach (TrackingRequestConsultViewModel tracking in trackingRequestList)
        {
            tracking.TypeOfTrackingText = GetTrackingTypeText(tracking.TypeOfTrackingCode);
        }
    }

    /// <summary>
    /// Matching ignores case, so "Vacations" and "VACATIONS" both give the localized vacations
    /// text. Blank codes become empty strings, and unknown codes are shown as they are.
    /// </summary>
    private string GetTrackingTypeText(string typeOfTrackingCode)
    {
        if (string.IsNullOrWhiteSpace(typeOfTrackingCode))
            return string.Empty;

        switch (typeOfTrackingCode.ToLowerInvariant())
        {
            case "vacations":
                return Resources.Localization.Resx.Vacations;
            case "absences":
                return Resources.Localization.Resx.Absences;
            case "moviments":
                return Resources.Localization.Resx.Movements;
            default:
                return typeOfTrackingCode;
        }
    }

    /// <summary>
    /// A date is cleared when its status text is blank, or when it equals 1 January 1900, so the
    /// grid shows an empty cell instead of that value.
    /// </summary>
    private static void NormalizeTrackingRequestDates(List<TrackingRequestConsultViewModel> trackingRequestList)
    {
        if (trackingRequestList == null || trackingRequestList.Count == 0)
            return;

        DateTime defaultDate = new DateTime(1900, 1, 1);

        foreach (TrackingRequestConsultViewModel tracking in trackingRequestList)
        {
            if (string.IsNullOrWhiteSpace(tracking.ApprovedRejected))
            {
                tracking.DateApprovedRejected = null;
            }
            else if (tracking.DateApprovedRejected.HasValue && tracking.DateApprovedRejected.Value == defaultDate)
            {
                tracking.DateApprovedRejected = null;
            }

            if (string.IsNullOrWhiteSpace(tracking.Deleted))
            {
                tracking.DateDeleted = null;
            }
            else if (tracking.DateDeleted.HasValue && tracking.DateDeleted.Value == defaultDate)
            {
                tracking.DateDeleted = null;
            }
        }
    }

    private void BindGridView()
    {
        // The key field matches the view model's IdTrackingRequests property.
        ASPxGridView1.KeyFieldName = "IdTrackingRequests";
        ASPxGridView1.DataSource = TrackingRequestConsultList;
        ASPxGridView1.DataBind();
    }

    #endregion

    #region Events

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        LoadGrid();
    }

    #endregion
}

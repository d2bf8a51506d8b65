/*
 * Produces a report of hourly counts for devices picked in a multi-select list box inside a
 * drop-down, with a summed total row added at the end. On the first load the page sets default
 * dates, resets the stored results and binds the device list, keeping it in session so the click
 * handler can map the selected values back to device objects. The handler checks the dates and the
 * selection and turns the chosen devices into distinct device ids. It queries the report
 * repository with the radio button value, appends the total row and hands the stored list to
 * GenerateReport for display in the web document viewer.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.Dtos.Helpers;
using track.application.Helpers;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.infrastructure.logging;
using track.infrastructure.reporting.XtraReports;
using track.resources.Resources.Localization;

public partial class ReportCountPeople : BasePageExtended
{
    #region Properties

    /// <summary>
    /// Kept in session because the click handler runs on a later postback and looks up the selected
    /// ids in this list instead of reloading devices.
    /// </summary>
    public List<DeviceWithInbioDto> DeviceWithInbioList
    {
        get { return GetSessionValue<List<DeviceWithInbioDto>>("DeviceWithInbioList"); }
        set { SetSessionValue("DeviceWithInbioList", value); }
    }

    public List<ReportCountPeopleDto> ReportCountPeopleList
    {
        get { return GetSessionValue<List<ReportCountPeopleDto>>("ReportCountPeopleList"); }
        set { SetSessionValue("ReportCountPeopleList", value); }
    }

    #endregion

    #region Page Events

    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(AppIdentifiers.idFunctionsPortalAccessCountPeopleReportCountPeople))
        {
            return;
        }

        loadLanguageResources();

        // Defaults, the result reset and the device binding happen only on the first GET, so later
        // postbacks keep the user's selection.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("EmployeesList");

            Session["ReportCountPeople"] = null;

            ASPxDateEditStart.Date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            ASPxDateEditEnd.Date = DateTime.Now;

            InitData();
        }
    }

    #endregion

    #region Methodes

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.PeopleCounting, Resx.CountEntriesExits);
        SetActiveMenuItems("ParentCountPeople", "ReportCountPeople");

        Label28.Text = Resx.CountEntriesExits;

        ASPxLabel1.Text = Resx.Devices + ":";
        ASPxLabelStart.Text = Resx.StartDate + ":";
        ASPxLabelEnd.Text = Resx.EndDate + ":";
        ASPxButtonReport.Text = Resx.GenerateReport;
    }

    private void InitData()
    {
        // The stored results are reset to an empty list on every first load of the page.
        ReportCountPeopleList = new List<ReportCountPeopleDto>();
        DeviceWithInbioList = TimeTrackLogic.Logic.GetDeviceWithInbioDtos();
        // The list box is reached through FindControl on the drop-down by the id "listBox", and
        // the click handler repeats the same lookup; the cast fails if no control of that type
        // carries that id.
        ASPxListBox listBox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
        listBox.Items.Clear();
        listBox.DataSource = DeviceWithInbioList;
        listBox.DataBind();
    }

    private void GenerateReport()
    {
        if (ReportCountPeopleList == null || ReportCountPeopleList.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }

        // The Device resource is passed both to the report constructor and to addReportData as the
        // label for the row names.
        var report = new XtraReportCountPeople(TimeTrackLogic.Logic, Resx.Device);
        report.addReportData(ReportCountPeopleList, $"{DateTimeHelper.DateTimeToStringOnlyDate(ASPxDateEditStart.Date)} - {DateTimeHelper.DateTimeToStringOnlyDate(ASPxDateEditEnd.Date)}", Resx.Device, TimeTrackLogic.BrandConfig);

        ASPxWebDocumentViewer1.Visible = true;

        DevExpress.XtraReports.Web.CachedReportSourceWeb rs = new DevExpress.XtraReports.Web.CachedReportSourceWeb(report);

        ASPxWebDocumentViewer1.OpenReport(rs);
    }

    #endregion

    #region Events

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // Full date-time values are compared, so a later time on the same day as the end also
        // counts as exceeding it.
        if (ASPxDateEditStart.Date > ASPxDateEditEnd.Date)
        {
            ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }

        try
        {
            ASPxListBox listbox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");

            if (listbox.SelectedItems.Count == 0)
            {
                ShowAlertBox(Resx.YouMustSelectADevice, "Warning");
                return;
            }

            // Selected values are turned into strings, null or blank ones are dropped and the rest
            // go into an ordinal, case-sensitive set, e.g. values {"a1", null, " "} leave only
            // "a1".
            HashSet<string> selectedDeviceIds = new HashSet<string>(listbox.SelectedValues
                                                                             .Cast<object>()
                                                                             .Select(value => value?.ToString())
                                                                             .Where(value => !String.IsNullOrWhiteSpace(value)),
                                                                     StringComparer.Ordinal);
            // Only devices from the session list whose Id is in the set are kept, so a selected
            // value with no matching device is ignored; the next check handles the case where
            // nothing matches.
            List<DeviceWithInbioDto> selectedDevices = DeviceWithInbioList
                                                        .Where(device => selectedDeviceIds.Contains(device.Id))
                                                        .ToList();

            if(selectedDevices.Count == 0)
            {
                ShowAlertBox(Resx.YouMustSelectADevice, "Warning");
                return;
            }

            // The helper's results are reduced to their IdDevices values with duplicates removed,
            // so an id that appears in several entries is queried only once.
            List<Guid> selectedDoorIds = InbioDoorsHelper.BuildDoorsInbioList(selectedDevices)
                                                         .Select(x => x.IdDevices)
                                                         .Distinct()
                                                         .ToList();

            // All three empty checks show the same warning, whether nothing was picked, nothing
            // matched or nothing produced an id.
            if (selectedDoorIds.Count == 0)
            {
                ShowAlertBox(Resx.YouMustSelectADevice, "Warning");
                return;
            }

            DateTime fromDate = ASPxDateEditStart.Date.Date;
            DateTime toDate = AppConstants.GetEndDay(ASPxDateEditEnd.Date);

            // The radio button list value is converted to an int and passed as the fourth
            // argument; a non-numeric value makes Convert throw, which the catch below reports.
            ReportCountPeopleList = TimeTrackLogic.Logic.ReportRepository
                                            .GetReportCountPeopleListDto(selectedDoorIds, fromDate, toDate, (Convert.ToInt32(ASPxRadioButtonList.Value)));

            // The total row is built only when rows exist. It adds every hour column H0 to H23 and
            // Total across all rows, e.g. two rows with H8 of 3 and 5 give a total H8 of 8. It is
            // appended last and stored in session with the rest.
            if (ReportCountPeopleList.Count > 0)
            {
                ReportCountPeopleDto listTotal = new ReportCountPeopleDto { DeviceName = Resx.Total };
                foreach (var item in ReportCountPeopleList)
                {
                    listTotal.H0 += item.H0;
                    listTotal.H1 += item.H1;
                    listTotal.H2 += item.H2;
                    listTotal.H3 += item.H3;
                    listTotal.H4 += item.H4;
                    listTotal.H5 += item.H5;
                    listTotal.H6 += item.H6;
                    listTotal.H7 += item.H7;
                    listTotal.H8 += item.H8;
                    listTotal.H9 += item.H9;
                    listTotal.H10 += item.H10;
                    listTotal.H11 += item.H11;
                    listTotal.H12 += item.H12;
                    listTotal.H13 += item.H13;
                    listTotal.H14 += item.H14;
                    listTotal.H15 += item.H15;
                    listTotal.H16 += item.H16;
                    listTotal.H17 += item.H17;
                    listTotal.H18 += item.H18;
                    listTotal.H19 += item.H19;
                    listTotal.H20 += item.H20;
                    listTotal.H21 += item.H21;
                    listTotal.H22 += item.H22;
                    listTotal.H23 += item.H23;
                    listTotal.Total += item.Total;
                }
                ReportCountPeopleList.Add(listTotal);
            }

            // This is reached with zero rows only when the query returned none, because otherwise
            // a total row was just added.
            if (ReportCountPeopleList.Count == 0)
            {
                ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
                return;
            }

            GenerateReport();
        }
        catch (Exception ex)
        {
            // The error is logged and a generic error alert is shown; the viewer is not changed.
            AppLog.Log.Error("Error generating people counting report.", ex);
            ShowAlertBox(Resx.Error, "Error");
        }
    }

    #endregion
}

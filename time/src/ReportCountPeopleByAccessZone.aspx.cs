/*
 * Builds the same hourly count report as the device page, but for every device linked to one
 * access zone chosen in a combo box. On the first load the page sets default dates, empties the
 * stored result list and binds the enabled zones sorted by name. The click handler checks the
 * dates and the zone, loads the zone's device links and queries day-based counts for those device
 * ids. It then relabels every row with the zone's name, appends a summed total row and passes the
 * stored list to GenerateReport. That method shows the report in the document viewer, or an info
 * alert when the list is empty.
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

public partial class ReportCountPeopleByAccessZone : BasePageExtended
{
    #region Properties

    public List<AccessZoneDto> AccessZoneList
    {
        get { return GetSessionValue<List<AccessZoneDto>>("AccessZoneList"); }
        set { SetSessionValue("AccessZoneList", value); }
    }

    /// <summary>
    /// Holds rows of the same DTO type as the device report, so the shared report class can render
    /// them.
    /// </summary>
    public List<ReportCountPeopleDto> ReportCountPeopleByAccessZoneList
    {
        get { return GetSessionValue<List<ReportCountPeopleDto>>("ReportCountPeopleByAccessZoneList"); }
        set { SetSessionValue("ReportCountPeopleByAccessZoneList", value); }
    }

    #endregion

    #region Page Events

    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(AppIdentifiers.idFunctionsPortalAccessCountPeopleReportCountPeopleByAccessZone))
        {
            return;
        }

        loadLanguageResources();

        // Only the first GET sets the default dates and rebinds the zones; unlike the other report
        // pages, no session entry is cleared here.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("EmployeesList");

            ASPxDateEditStart.Date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            ASPxDateEditEnd.Date = DateTime.Now;

            InitData();
        }
    }

    #endregion

    #region Methodes

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.PeopleCounting, Resx.CountByZone);
        SetActiveMenuItems("ParentCountPeople", "ReportCountPeopleByAccessZone");

        Label28.Text = Resx.CountByZone;

        ASPxLabelStart.Text = Resx.StartDate + ":";
        ASPxLabelEnd.Text = Resx.EndDate + ":";
        ASPxButtonReport.Text = Resx.GenerateReport;
    }

    private void InitData()
    {
        ReportCountPeopleByAccessZoneList = new List<ReportCountPeopleDto>();
        // Only enabled zones are offered, sorted by name; the combo's value is IdAccessZones and
        // its text is Name, which the click handler later parses and reuses as the row label.
        AccessZoneList = CrudService.GetAll<AccessZoneDto>()
                                            .Where(x => x.Enable)
                                            .OrderBy(x => x.Name)
                                            .ToList();
        ASPxComboBoxAccessZones.DataSource = AccessZoneList;
        ASPxComboBoxAccessZones.ValueField = "IdAccessZones";
        ASPxComboBoxAccessZones.TextField = "Name";
        ASPxComboBoxAccessZones.DataBind();
    }

    private void GenerateReport()
    {
        if (ReportCountPeopleByAccessZoneList == null || ReportCountPeopleByAccessZoneList.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }

        // Same report class as the device report, with the Zone resource as the label in both the
        // constructor and addReportData.
        var report = new XtraReportCountPeople(TimeTrackLogic.Logic, Resx.Zone);
        report.addReportData(ReportCountPeopleByAccessZoneList, $"{DateTimeHelper.DateTimeToStringOnlyDate(ASPxDateEditStart.Date)} - {DateTimeHelper.DateTimeToStringOnlyDate(ASPxDateEditEnd.Date)}", Resx.Zone, TimeTrackLogic.BrandConfig);

        ASPxWebDocumentViewer1.Visible = true;

        DevExpress.XtraReports.Web.CachedReportSourceWeb rs = new DevExpress.XtraReports.Web.CachedReportSourceWeb(report);

        ASPxWebDocumentViewer1.OpenReport(rs);
    }

    #endregion

    #region Events

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        if (ASPxDateEditStart.Date > ASPxDateEditEnd.Date)
        {
            ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }

        // This check sits before the try block, so the Guid parse below always has a selected item
        // to read.
        if (ASPxComboBoxAccessZones.SelectedItem is null)
        {
            ShowAlertBox("Tem de escolher uma zona", "Error");
            return;
        }

        try
        {
            DateTime fromDate = ASPxDateEditStart.Date.Date;
            DateTime toDate = AppConstants.GetEndDay(ASPxDateEditEnd.Date);
            // The combo value parsed as a Guid selects the zone, and the returned device links
            // supply the device ids used as the report filter.
            List<AccessZoneDeviceDto> Accesszone = TimeTrackLogic.Logic.ZoneRepository.GetAccessZoneDeviceListDtoByAccessZone(Guid.Parse(ASPxComboBoxAccessZones.SelectedItem.Value.ToString()));

            // A zone with no linked devices stops here with the no-data alert, before any report
            // query runs.
            if (Accesszone == null || Accesszone.Count == 0)
            {
                ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
                return;
            }
            List<Guid> device = Accesszone.Select(x => x.IdDevices).ToList();

            // Unlike the device page, this calls the repository's by-day method, again with the
            // radio button value converted to an int.
            ReportCountPeopleByAccessZoneList = TimeTrackLogic.Logic.ReportRepository
                                            .GetReportCountPeopleByDayListDto(device, fromDate, toDate, (Convert.ToInt32(ASPxRadioButtonList.Value)));

            if (ReportCountPeopleByAccessZoneList.Count > 0)
            {
                ReportCountPeopleDto listTotal = new ReportCountPeopleDto { DeviceName = Resx.Total  };
                foreach (var item in ReportCountPeopleByAccessZoneList)
                {
                    // Every returned row is renamed to the zone's display text, so the report
                    // shows the zone rather than a device; the total row keeps the Total label
                    // because it is created separately and never passes through this loop.
                    item.DeviceName = ASPxComboBoxAccessZones.Text;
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
                ReportCountPeopleByAccessZoneList.Add(listTotal);
            }

            // This is called even when the result is empty; GenerateReport then hides the viewer
            // and shows the no-data alert.
            GenerateReport();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("", ex);
        }
    }

    #endregion
}

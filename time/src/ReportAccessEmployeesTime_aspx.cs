/*
 * Builds an access-time report that pairs each employee's access movements into entry and exit
 * rows. Page_Load checks access first and localizes the labels on every request. Only on the first
 * request does it audit the view and run InitData, which fills the date range and the device list.
 * On the button click, the handler reads the chosen devices, dates and employees and fetches the
 * movements from the report repository. It then groups them by employee and calendar day, pairs
 * them in time order, stores the rows in session and opens them in the document viewer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.domain;
using track.domain.Constants;
using DevExpress.XtraReports.Web;
using track.infrastructure.logging;
using track.infrastructure.reporting.XtraReports;
using DevExpress.Web;
using track.application.Dtos.Reports;
using track.resources.Resources.Localization;

public partial class ReportAccessEmployeesTime : BasePageExtended {

    #region memorypersist
    /// <summary>
    /// Session-backed list, replaced only when a click produces at least one movement; otherwise it
    /// keeps the previous report's rows.
    /// </summary>
    public List<ReportAccessEmployeesTimeDto> ReportAccessEmployeesTimeList {
        get { return GetSessionValue<List<ReportAccessEmployeesTimeDto>>("ReportAccessEmployeesTimeList"); }
        set { SetSessionValue("ReportAccessEmployeesTimeList", value); }
    }
    #endregion


    #region events

    private void Page_Load(object sender, EventArgs e)
    {
        // Without access the method returns before any label is localized or data is loaded.
        if (!ValidateUserAccess(AppIdentifiers.idFunctionsPortalAccessReportsDevicessAccess))
            return;
        loadLanguageResources();
        // Running InitData only on the first request keeps postbacks from resetting the user's
        // dates and device selection.
        if (!IsCallback && !IsPostBack)
        {

            this.AddViewPageAudit("IndividualDetails");

            InitData();
        }
    }

    #endregion

    #region events

    private void loadLanguageResources() {

        //labels
        PageHeaderLabel.Text = Resx.AccessTimes;
        base.UpdateBreadcrumbText(Resx.Reports, PageHeaderLabel.Text);
        this.SetActiveMenuItems("ParentReports","ReportAccessEmployeesTime");
        ASPxLabelDevices.Text = Resx.Devices + ":";
        ASPxLabelEmployee.Text = Resx.Employees + ":";
        ASPxButtonReport.Text = Resx.SeeReport;
    }

    private void InitData() {
        ASPxDateEditStartDate.Date = Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEditEndDate.Date = Logic.EmployeeDetails.EndDateFilters;

        // The list box sits inside the drop-down's template, so it is found by the ID "listBox";
        // clearing it first keeps a rebind from duplicating items.
        ASPxListBox ListBoxDevices = ((ASPxListBox)ASPxDropDownEdit1.FindControl("listBox"));
        ListBoxDevices.Items.Clear();
        ListBoxDevices.DataSource = Logic.EmployeeDetails.DeviceEnabledList;
        ListBoxDevices.DataBind();
    }


    protected void ButtonGenerateReport_Click(object sender, EventArgs e) {
        try {
            ASPxListBox ListBoxDevices = ((ASPxListBox)ASPxDropDownEdit1.FindControl("listBox"));
            // At least one device is required; otherwise a warning is shown and no query runs.
            if (ListBoxDevices.SelectedItems.Count == 0) { ShowAlertBox(Resx.YouMustSelectADevice, "Warning"); return; }

            // Each item value must parse as a Guid; a FormatException falls to the catch below and
            // is only logged.
            List<Guid> listdevices = ListBoxDevices.SelectedItems.Cast<ListEditItem>().Select(i => Guid.Parse(i.Value.ToString())).ToList();
            // valores para el time tracking
            DateTime dtProcessStartDay = ASPxDateEditStartDate.Date.Date;
            // The start is midnight of the chosen start date, and the end bound comes from
            // GetEndDay applied to the chosen end date.
            DateTime dtProcessEndDay = AppConstants.GetEndDay(ASPxDateEditEndDate.Date);

            // Users limited to their own data query IdEmployeeList; everyone else queries the
            // employees ticked in the selection tree.
            List<ReportAccessEmployeeMovementsDto> movements = Logic.ReportRepository.GetReportAccessEmployeeMovementsListDto(
                Logic.EmployeeDetails.Role.OnlyIsDataBool ? Logic.EmployeeDetails.IdEmployeeList : SelectionTree.GetSelectedEmployees(),
                dtProcessStartDay, 
                dtProcessEndDay,
                listdevices);

            if (movements.Count==0) { ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Warning"); return; }

            // The group key includes the calendar day, so an entry never pairs with a movement
            // from another day; the final rows are sorted by Number, then by entry time.
            ReportAccessEmployeesTimeList = movements.GroupBy(x => new { x.IdEmployees, x.Number, x.Name, x.DepartmentName, x.Date.Date })
                .SelectMany(group =>{
                    var orderedDetails = group
                        .OrderBy(x=> x.Date)
                        .ToList();

                    var result = new List<ReportAccessEmployeesTimeDto>();

                    // Movements are taken two at a time in time order: with 08:00, 12:00 and 13:00
                    // the rows are 08:00–12:00 (04:00:00) and 13:00 with no exit (00:00:00).
                    for (int i = 0; i < orderedDetails.Count; i += 2) {
                        var current = orderedDetails[i];
                        var next = (i + 1 < orderedDetails.Count && orderedDetails[i + 1].Date.Date == current.Date.Date)? orderedDetails[i + 1] : null;
                        var uniqueDevices = new List<string> { current.DeviceName };
                        // A second device name is added only when the exit used a different
                        // device, giving a "Door A | Door B" style label.
                        if (next != null && next.DeviceName != current.DeviceName) uniqueDevices.Add(next.DeviceName);

                        result.Add(new ReportAccessEmployeesTimeDto
                        {
                            IdEmployees = current.IdEmployees,
                            Number = current.Number,
                            Name = current.Name,
                            DepartmentName = current.DepartmentName,
                            DeviceName = string.Join(" | ", uniqueDevices.Distinct()),
                            EntryMovement = current.Date,
                            ExitMovement = next?.Date,
                            TotalTime = next != null ? (next.Date - current.Date).ToString(@"hh\:mm\:ss") : "00:00:00"
                        });
                    }

                    return result;

                }).OrderBy(x => x.Number).ThenBy(x=> x.EntryMovement).ToList();



            XtraReportAccessEmployeesTime report = new XtraReportAccessEmployeesTime(Logic);
            // The period caption is built as "yyyy-MM-dd - yyyy-MM-dd" from the two bounds.
            report.addReportData(ReportAccessEmployeesTimeList, dtProcessStartDay.ToString("yyyy-MM-dd") + " - " + dtProcessEndDay.ToString("yyyy-MM-dd"), BrandConfig);
            ASPxWebDocumentViewer1.Visible = true;
            CachedReportSourceWeb source = new CachedReportSourceWeb(report);
            ASPxWebDocumentViewer1.OpenReport(source);
        }
        catch (Exception ex) { AppLog.Log.Error("", ex); }
    }
    #endregion

}

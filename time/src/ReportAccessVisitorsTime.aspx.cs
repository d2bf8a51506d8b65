/*
 * Builds a visitor time-on-site report. Page setup mirrors the movements report: an option-driven
 * permission and licence check, localized labels, and an active visitors list with date filters on
 * first load. The button handler fetches raw movements and pairs them into entry and exit rows.
 * Movements are grouped per visitor and calendar day, ordered by time, and taken two at a time,
 * with each duration formatted as hh:mm:ss. The rows are sorted by visitor number and entry time,
 * stored in session and passed to the time report shown in the document viewer.
 */
using System;
using System.Linq;
using System.Web.UI;
using DevExpress.Web;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web;
using System.Collections.Generic;

using track.domain;
using track.domain.Constants;
using track.infrastructure.reporting.XtraReports;
using track.infrastructure.logging;

using track.resources.Resources.Localization;
using track.application.Dtos.Reports;

public class ReportAccessVisitorsTime : BasePageExtended
{
    /// <summary>
    /// Read from the query string on each Page_Load, with "1" when it is absent. It drives both the
    /// permission check and the breadcrumb text.
    /// </summary>
    string option;
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButtonReport;
    protected ASPxLabel ASPxLabelVisitors;
    protected ASPxDropDownEdit ASPxDropDownEdit1;
    protected ASPxLabel ASPxLabelStartDate;
    protected ASPxDateEdit ASPxDateEditStartDate;
    protected ASPxLabel ASPxLabelEndDate;
    protected ASPxDateEdit ASPxDateEditEndDate;
    protected ASPxWebDocumentViewer ASPxWebDocumentViewer1;

    /// <summary>
    /// The derived time rows are kept in session under their own key, separate from the movements
    /// list.
    /// </summary>
    public List<ReportAccessVisitorsTimeDto> ReportAccessVisitorsTimeList
    {
        get
        {
            return GetSessionValue<List<ReportAccessVisitorsTimeDto>>("ReportAccessVisitorsTimeList");
        }
        set
        {
            SetSessionValue("ReportAccessVisitorsTimeList", value);
        }
    }

    //Events
    private void Page_Load(object sender, EventArgs e)
    {
        option = Request.QueryString["option"] != null ? Request.QueryString["option"].ToString() : "1";
        var idFunction = option == "1" ? AppIdentifiers.idFunctionsPortalAccessVisitorsReportsAccessTime : option == "2" ? AppIdentifiers.idFunctionsPortalAccessSportReportAccessTime : AppIdentifiers.idFunctionsPortalAccessAccessControlSchedules;

        // Option "1" needs the visitors module licence and "2" the sport module licence. Any other
        // option passes the licence part with true.
        if (!ValidateUserAccess(idFunction, option == "1" ? TimeTrackLogic?.fLicence?.ModuleVisitors == true : option == "2" ? TimeTrackLogic?.fLicence?.ModuleSport == true: true))
            return;

        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("IndividualDetails", "");
            InitData();
        }
        return;
    }

    //The labels that need translation need the runat="server"
    //Example: <asp:Label runat="server" ID="LabelName"></asp:Label>
    private void loadLanguageResources()
    {
        PageHeaderLabel.Text = Resx.GuestAccess;
        if (option == "1")
        {
            UpdateBreadcrumbText(Resx.Visitors, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentVisitors", "ReportAccessVisitorsTime");
        }
        else if (option == "2")
        {
            UpdateBreadcrumbText(Resx.Sport, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentSport", "ReportAccessClientsTime");
        }
        ASPxLabelVisitors.Text = Resx.Visitors + ":";
        ASPxButtonReport.Text = Resx.SeeReport;
    }

    private void InitData()
    {
        ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
        var ASPxListBox1 = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
        ASPxListBox1.Items.Clear();
        ASPxListBox1.DataSource = CrudService.GetAll<track.domain.Entities.VisitorDto>().Where(x => x.Active).OrderBy(x => x.Number).ToList();
        ASPxListBox1.DataBind();
        return;
    }

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        try
        {
            var ASPxListBox1 = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
            if (ASPxListBox1.SelectedItems.Count == 0)
            {
                ShowAlertBox(Resx.YouMustSelectADevice);
                return;
            }

            var ids = ASPxListBox1.SelectedItems.Cast<ListEditItem>().Select(i => Guid.Parse(i.Value.ToString())).ToList();
            var startDate = ASPxDateEditStartDate.Date.Date;
            var endDate = AppConstants.GetEndDay(ASPxDateEditEndDate.Date);

            // This reads the same movement rows as the movements report. The time rows are
            // computed below instead of being fetched.
            var reportAccessVisitorsMovements = TimeTrackLogic.Logic.ReportRepository.GetReportAccessVisitorsMovementsListDto(ids, startDate, endDate);

            if (reportAccessVisitorsMovements.Count == 0)
            {
                ShowAlertBox(Resx.ThereArentDataToGenerateTheReport);
                return;
            }

            // The key includes the calendar day of each movement, so a pair never spans midnight.
            // A visitor with movements on three days yields three groups.
            ReportAccessVisitorsTimeList = reportAccessVisitorsMovements
              .GroupBy(x => new { x.IdVisitors, x.Number, x.Name, x.Company, Date = x.Date.Date })
              .SelectMany(group =>
              {
                  // Pairing is purely positional within a day: the 1st movement is an entry, the
                  // 2nd an exit, the 3rd an entry, and so on, whatever the device. For example,
                  // 08:00, 12:00 and 13:00 give a row from 08:00 to 12:00 and a row at 13:00 with
                  // no exit.
                  var sortedMovements = group.OrderBy(x => x.Date).ToList();
                  var result = new List<ReportAccessVisitorsTimeDto>();

                  for (int i = 0; i < sortedMovements.Count; i += 2)
                  {
                      var entry = sortedMovements[i];

                      // Inside a group keyed by day the date test always holds, so exit is null
                      // only when an odd movement is left over at the end.
                      var exit = i + 1 < sortedMovements.Count && sortedMovements[i + 1].Date.Date == entry.Date.Date
                                     ? sortedMovements[i + 1]
                                     : null;

                      //Device names from both movements
                      var devices = new List<string> { entry.DeviceName };
                      // When both movements used the same device it is listed once; different
                      // devices are joined as "A | B".
                      if (exit != null && exit.DeviceName != entry.DeviceName)
                          devices.Add(exit.DeviceName);


                      // Both movements fall on the same day, so the TimeSpan stays under 24 hours
                      // and fits "hh". For example, 08:15:00 to 17:45:30 gives "09:30:30", and a
                      // row with no exit shows "00:00:00".
                      result.Add(new ReportAccessVisitorsTimeDto
                      {
                          IdVisitors = entry.IdVisitors,
                          Number = entry.Number,
                          Name = entry.Name,
                          DeviceName = string.Join(" | ", devices.Distinct()),
                          EntryMovement = entry.Date,
                          ExitMovement = exit?.Date,
                          TotalTime = exit != null ? (exit.Date - entry.Date).ToString(@"hh\:mm\:ss") : "00:00:00"
                      });
                  }

                  return result;
              })
              .OrderBy(x => x.Number)
              .ThenBy(x => x.EntryMovement)
              .ToList();

            // The report object receives the session list and the yyyy-MM-dd period caption, and
            // the viewer is made visible before the report opens.
            var report = new XtraReportVisitorsTime(TimeTrackLogic.Logic);
            report.addReportData(ReportAccessVisitorsTimeList, startDate.ToString("yyyy-MM-dd") + " - " + endDate.ToString("yyyy-MM-dd"), TimeTrackLogic.BrandConfig);
            ASPxWebDocumentViewer1.Visible = true;
            var ReportSource = new CachedReportSourceWeb(report);
            ASPxWebDocumentViewer1.OpenReport(ReportSource);

        }
        catch (Exception ex)
        {
            // Any failure, including a Guid parse error, is logged with an empty message and shows
            // no alert.
            AppLog.Log.Error("", ex);
        }
    }
}

/*
 * Serves home dashboard widget data for the current session. Each public Get method uses the
 * TimeTrack object taken from the session when the instance was created, builds a new
 * DashboardTimeDataService wired to the two nested adapters, and passes it the session's Logic.
 * GetData loads every widget in one query with the session's client id, while the single-widget
 * methods pass null as the client id. The nested classes map employee photos and warning documents
 * onto the TimeTrack's pictures and downloads folders on disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using TimeLogic;
using track.application.Interfaces;
using track.application.Models;
using track.composition.Helpers;
using track.composition.Services.Dashboard;
using track.domain.Entities;

/// <summary>
/// The home dashboards' data source (DashboardStack, DashboardAccess page methods): the widgets of
/// the signed-in user's session object, loaded by 002's DashboardTimeDataService with the portal's
/// photo folder and downloads folder.
/// </summary>
public class DashboardSource
{
    /// <summary>
    /// Read once when the instance is created; it is null when there is no HTTP context or session,
    /// or when the session entry is missing or is not a TimeTrack.
    /// </summary>
    private readonly TimeTrack timeTrack = HttpContext.Current?.Session?["timeTrackLogic"] as TimeTrack;

    /// <summary>
    /// Expression-bodied, so every access creates a new service and new adapters; each Get call
    /// builds exactly one.
    /// </summary>
    private DashboardTimeDataService Service =>
        new DashboardTimeDataService(new PortalEmployeePhotoService(timeTrack), new PortalWarningDocumentStorage(timeTrack));

    private track.composition.Logic Logic => timeTrack?.Logic;

    public object GetData(DateTime monthlyResumeDate, int vacationYear, int weeklyReportWeek, int weeklyReportYear,
        DateTime performanceDate, int performanceChartYear, string selectedEmployeeId)
    {
        var defaults = DashboardTimeQuery.CreateDefault();
        // An unparsable selectedEmployeeId becomes null instead of throwing. A week of 0 or less
        // takes both week and year from the defaults, so a year given without a valid week is
        // ignored.
        var query = defaults with
        {
            SelectedEmployeeId = Guid.TryParse(selectedEmployeeId, out var idEmployee) ? idEmployee : (Guid?)null,
            MonthlyResumeDate = monthlyResumeDate,
            VacationYear = vacationYear,
            WeeklyReportWeek = weeklyReportWeek > 0 ? weeklyReportWeek : defaults.WeeklyReportWeek,
            WeeklyReportYear = weeklyReportWeek > 0 ? weeklyReportYear : defaults.WeeklyReportYear,
            PerformanceDate = performanceDate,
            PerformanceChartYear = performanceChartYear
        };
        return Service.Load(Logic, timeTrack?.ClientId, query);
    }

    public object GetMonthlyResumeData(DateTime monthlyResumeDate) => Service.LoadMonthlyResume(Logic, null, monthlyResumeDate);

    public object GetPerformanceIndicatorsData(DateTime performanceDate, int performanceChartYear) =>
        Service.LoadPerformance(Logic, null, performanceDate, performanceChartYear);

    public object GetVacationData(int vacationYear) => Service.LoadVacation(Logic, null, vacationYear);

    public object GetWeeklyReportData(int week, int year)
    {
        var defaults = DashboardTimeQuery.CreateDefault();
        // Same fallback as GetData: week 0 with any year yields the default week and the default
        // year together.
        return Service.LoadWeeklyReport(Logic, null, week > 0 ? week : defaults.WeeklyReportWeek, week > 0 ? year : defaults.WeeklyReportYear);
    }

    /// <summary>Employee photos from the client's pictures folder (TimeTrack.GetEmployeePhotoUrl).</summary>
    private sealed class PortalEmployeePhotoService : IEmployeePhotoService
    {
        private readonly TimeTrack timeTrack;

        public PortalEmployeePhotoService(TimeTrack timeTrack) { this.timeTrack = timeTrack; }

        public string ResolvePhotoUrl(ICrudService crudService, Guid employeeId, string clientId, string photoFileNameHint = "", bool forceRefresh = false)
        {
            // With forceRefresh the stored photo file is deleted before the URL is resolved.
            if (forceRefresh) InvalidatePhoto(employeeId, clientId);
            return timeTrack.GetEmployeePhotoUrl(crudService.Get<EmployeeDto>(employeeId));
        }

        /// <summary>
        /// Distinct drops repeated ids, which ToDictionary would otherwise reject with an
        /// exception; the hints are not passed on, so null goes to each lookup.
        /// </summary>
        public Dictionary<Guid, string> ResolvePhotoUrls(ICrudService crudService, IEnumerable<Guid> employeeIds, string clientId,
            IDictionary<Guid, string> photoFileNameHints = null, bool forceRefresh = false) =>
            employeeIds.Distinct().ToDictionary(id => id, id => ResolvePhotoUrl(crudService, id, clientId, null, forceRefresh));

        public void InvalidatePhoto(Guid employeeId, string clientId)
        {
            // Looks the employee up through the session's own CrudService, and deletes only when a
            // photo name is set and that file exists.
            var employee = timeTrack.Logic.CrudService.Get<EmployeeDto>(employeeId);
            if (!string.IsNullOrEmpty(employee?.Photo) && File.Exists(Path.Combine(timeTrack.PicturesPath, employee.Photo)))
                File.Delete(Path.Combine(timeTrack.PicturesPath, employee.Photo));
        }

        public string RefreshPhoto(ICrudService crudService, Guid employeeId, string clientId, string photoFileNameHint = "") =>
            ResolvePhotoUrl(crudService, employeeId, clientId, photoFileNameHint, true);

        public void UpdatePhotoCache(Guid employeeId, string clientId, byte[] imageBytes, string photoFileNameHint = "")
        {
            // Without a hint there is no file name to write under, so the bytes are dropped.
            if (string.IsNullOrEmpty(photoFileNameHint) || imageBytes == null) return;
            // CreateDirectory does nothing when the folder already exists, so this is safe to call
            // on every upload.
            Directory.CreateDirectory(timeTrack.PicturesPath);
            File.WriteAllBytes(Path.Combine(timeTrack.PicturesPath, photoFileNameHint), imageBytes);
        }
    }

    /// <summary>Warning documents as files in the client's downloads folder, handed out by their URL.</summary>
    private sealed class PortalWarningDocumentStorage : IWarningDocumentStorage
    {
        private readonly TimeTrack timeTrack;

        public PortalWarningDocumentStorage(TimeTrack timeTrack) { this.timeTrack = timeTrack; }

        /// <summary>
        /// Path.GetFileName keeps only the name part, so the file lands directly in the downloads
        /// folder; the id prefix keeps documents with the same name apart, for example id + "_" +
        /// "report.pdf".
        /// </summary>
        private string FileName(Guid idWarningsDocuments, string fileName) => idWarningsDocuments + "_" + Path.GetFileName(fileName);

        public string WriteWarningDocument(string clientId, Guid idWarningsDocuments, byte[] documentBytes, string fileName)
        {
            Directory.CreateDirectory(timeTrack.DownloadsPath);
            File.WriteAllBytes(Path.Combine(timeTrack.DownloadsPath, FileName(idWarningsDocuments, fileName)), documentBytes);
            // The returned URL is built from the same name as the file path, so the link points at
            // the file just written.
            return timeTrack.DownloadsUrl + FileName(idWarningsDocuments, fileName);
        }

        public byte[] ReadWarningDocument(string clientId, Guid idWarningsDocuments, string fileName)
        {
            var path = Path.Combine(timeTrack.DownloadsPath, FileName(idWarningsDocuments, fileName));
            // A missing file gives null rather than an exception.
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }
    }
}

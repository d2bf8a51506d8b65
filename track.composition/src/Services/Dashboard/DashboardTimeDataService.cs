/*
 * Builds the view models for a time-and-attendance dashboard from a per-request Logic object.
 * LoadAsync picks the visible widgets, from portal parameter flags or an override, and fills each
 * visible one in turn on a thread-pool task. Before any widget it fills missing photo URLs on the
 * cached employee list; movement and exception rows later read those URLs back through
 * ResolveEmployeePhotoUrl. Most widgets narrow their employees through ResolveScopedEmployeeIds or
 * ResolveSingleEmployeeId, so data-only roles see only themselves and a selected employee counts
 * only when in scope. Public members also serve direct callers: paged mobile movements, statistics
 * counts, warning document reads, and the read or downloaded markers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Models;
using track.application.ViewModels;
using track.composition.Helpers;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Enums;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources;

namespace track.composition.Services.Dashboard
{
    /// <summary>
    /// Keeps no per-request state: all data comes from the Logic argument, and the two services are
    /// only read from fields assigned once in the constructor.
    /// </summary>
    public sealed class DashboardTimeDataService
    {
        /// <summary>
        /// Slice colours keyed 0 to 10. LoadOccupationDevices and LoadOccupationZones look up index
        /// i % Count, so the twelfth row (i = 11) takes key 0 again, and BuildDemoOccupation uses
        /// keys 0 to 4 directly. Keys must stay contiguous from 0, or the modulo lookup throws
        /// KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<int, string> OccupationPalette = new Dictionary<int, string>
        {
            { 0,  "#7C92CA" }, { 1,  "#93C949" }, { 2,  "#B063A8" }, { 3,  "#EA843E" },
            { 4,  "#E57797" }, { 5,  "#EAD84F" }, { 6,  "#E74E34" }, { 7,  "#3399FF" },
            { 8,  "#00FF00" }, { 9,  "#00FFFF" }, { 10, "#FF5050" }
        };

        /// <summary>
        /// Image path returned by ResolveEmployeePhotoUrl and by the birthday rows whenever no
        /// resolved URL is available, so rows never carry an empty image path.
        /// </summary>
        private const string DefaultEmployeePhotoUrl = "/images/svg/Imagem_default.svg";
        /// <summary>
        /// Row cap shared by the default movements feed and by the command, mail, audit, contingent
        /// and exception lists.
        /// </summary>
        private const int MaxRows = 40;
        /// <summary>
        /// Used only when LoadMovementsInternal receives a non-positive top; both public movement
        /// overloads pass a positive value.
        /// </summary>
        private const int MaxMovementRows = 50;
        /// <summary>
        /// LoadDevices marks a device as connected when its last communication is no more than this
        /// many minutes before the current time.
        /// </summary>
        private const int ConnectedThresholdMinutes = 30;

        /// <summary>
        /// Handed to EmployeePhotoUrlResolver both when preloading the employee list and when
        /// building birthday rows.
        /// </summary>
        private readonly IEmployeePhotoService _employeePhotoService;
        /// <summary>
        /// Receives and returns warning document bytes keyed by client id, document id and file
        /// name.
        /// </summary>
        private readonly IWarningDocumentStorage _warningDocumentStorage;

        public DashboardTimeDataService(IEmployeePhotoService employeePhotoService, IWarningDocumentStorage warningDocumentStorage)
        {
            _employeePhotoService = employeePhotoService;
            _warningDocumentStorage = warningDocumentStorage;
        }

        /// <summary>
        /// Blocking wrapper that waits on LoadAsync with the default token and no visibility
        /// override. Every await inside LoadAsync uses ConfigureAwait(false), so its continuations
        /// do not need to resume on the caller's synchronization context while this thread is
        /// blocked.
        /// </summary>
        public DashboardTimeData Load(Logic logic, string clientId, DashboardTimeQuery query)
        {
            return LoadAsync(logic, clientId, query).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Loads the visible Time dashboard widgets one after another.
        /// Blocking work runs on thread-pool threads so the calling thread stays free.
        /// </summary>
        public async Task<DashboardTimeData> LoadAsync(
            Logic logic,
            string clientId,
            DashboardTimeQuery query,
            CancellationToken cancellationToken = default,
            DashboardTimeWidgetVisibility visibilityOverride = null)
        {
            // Returned on every path, so callers always get a non-null object. On the early return
            // below, Visibility is left unset and every widget member keeps its default.
            DashboardTimeData data = new DashboardTimeData();

            // Without employee details no widget can resolve scope, role or cached lists, so
            // nothing is loaded at all.
            if (logic?.EmployeeDetails == null)
            {
                return data;
            }

            // Photo resolution and warning document storage receive the client id, so a null value
            // is normalised once here to an empty string.
            if (clientId == null)
            {
                clientId = string.Empty;
            }

            // A missing query falls back to the defaults, so every loader below can read the
            // selected employee, week, year and dates without its own null checks.
            if (query == null)
            {
                query = DashboardTimeQuery.CreateDefault();
            }

            // An override replaces the parameter-driven flags entirely rather than merging with
            // them. It is stored on the result, so the view receives the same flags that decided
            // what was loaded.
            var visibility = visibilityOverride ?? BuildVisibility(logic);
            data.Visibility = visibility;

            // Runs first and is awaited before any widget, because LoadMovementsInternal and
            // LoadExceptions read photo URLs from the same cached employee list. The token only
            // cancels a task that has not started yet; a loader already running is not
            // interrupted, and a cancelled task makes this await throw.
            await Task.Run(() => PreloadEmployeeListPhotoUrls(logic, clientId), cancellationToken).ConfigureAwait(false);

            // Widgets load strictly one after another: each await completes before the next flag
            // is checked. An exception that a loader does not catch itself propagates out of
            // LoadAsync, and every later widget is skipped.
            if (visibility.Movements)
            {
                // Uses the default one-month feed capped at MaxRows; the selected employee applies
                // only when it is in the caller's scope.
                data.Movements = await Task.Run(() => LoadMovements(logic, clientId, query.SelectedEmployeeId), cancellationToken).ConfigureAwait(false);
            }

            if (visibility.Birthdays)
            {
                data.Birthdays = await Task.Run(() => LoadBirthdays(logic, clientId), cancellationToken).ConfigureAwait(false);
            }

            if (visibility.Alerts)
            {
                data.Warnings = await Task.Run(() => LoadWarnings(logic), cancellationToken).ConfigureAwait(false);
            }

            if (visibility.Devices)
            {
                data.Devices = await Task.Run(() => LoadDevices(logic), cancellationToken).ConfigureAwait(false);
            }

            if (visibility.Communications)
            {
                data.Commands = await Task.Run(() => LoadCommands(logic), cancellationToken).ConfigureAwait(false);
            }

            if (visibility.News)
            {
                data.News = await Task.Run(() => LoadNews(logic), cancellationToken).ConfigureAwait(false);
            }

            if (visibility.WeeklyReport)
            {
                // A week or year of zero or below makes LoadWeeklyReport fall back to the current
                // week.
                data.WeeklyReport = await Task.Run(() => LoadWeeklyReport(logic, query.SelectedEmployeeId, query.WeeklyReportWeek, query.WeeklyReportYear), cancellationToken).ConfigureAwait(false);
            }

            if (visibility.Mail)
            {
                data.Mail = await Task.Run(() => LoadMail(logic), cancellationToken).ConfigureAwait(false);
            }

            if (visibility.Audit)
            {
                data.Audit = await Task.Run(() => LoadAudit(logic, query.SelectedEmployeeId), cancellationToken).ConfigureAwait(false);
            }

            if (visibility.Exceptions)
            {
                data.Exceptions = await Task.Run(() => LoadExceptions(logic, clientId, query.SelectedEmployeeId), cancellationToken).ConfigureAwait(false);
            }

            if (visibility.Contingents)
            {
                data.Contingents = await Task.Run(() => LoadContingents(logic, query.SelectedEmployeeId), cancellationToken).ConfigureAwait(false);
            }

            if (visibility.Statistics)
            {
                data.Statistics = await Task.Run(() => LoadStatistics(logic), cancellationToken).ConfigureAwait(false);
            }

            if (visibility.OccupationDevices)
            {
                data.OccupationDevices = await Task.Run(() => LoadOccupationDevices(logic), cancellationToken).ConfigureAwait(false);
            }

            if (visibility.OccupationZones)
            {
                data.OccupationZones = await Task.Run(() => LoadOccupationZones(logic), cancellationToken).ConfigureAwait(false);
            }

            if (visibility.MonthlyResume)
            {
                // A default MonthlyResumeDate means the current month; LoadMonthlyResume catches
                // its own exceptions and returns an empty model.
                data.MonthlyResume = await Task.Run(() => LoadMonthlyResume(logic, query.SelectedEmployeeId, query.MonthlyResumeDate), cancellationToken).ConfigureAwait(false);
            }

            if (visibility.Vacation)
            {
                data.Vacation = await Task.Run(() => LoadVacation(logic, query.SelectedEmployeeId, query.VacationYear), cancellationToken).ConfigureAwait(false);
            }

            if (visibility.PerformanceIndicators)
            {
                data.Performance = await Task.Run(() => LoadPerformance(logic, query.SelectedEmployeeId, query.PerformanceDate, query.PerformanceChartYear), cancellationToken).ConfigureAwait(false);
            }

            if (visibility.DateTime)
            {
                // The DateTime flag fills the employee dropdown. BuildVisibility always sets it,
                // so the list loads whenever no override is given.
                data.Employees = await Task.Run(() => LoadEmployees(logic), cancellationToken).ConfigureAwait(false);
            }

            return data;
        }

        /// <summary>
        /// Fills in missing photo URLs on the cached employee list
        /// (<c>EmployeeListDto.PhotoUrl</c>) via <see cref="EmployeePhotoUrlResolver"/>.
        /// </summary>
        private void PreloadEmployeeListPhotoUrls(Logic logic, string clientId)
        {
            // The aggregates are updated in place, so the filled URLs stay on this cached list for
            // every later read through the same EmployeeDetails.
            List<EmployeeAggregateDto> aggregates = logic.EmployeeDetails.EmployeeList;
            if (aggregates == null || aggregates.Count == 0)
            {
                return;
            }

            // Only employees with a non-empty id and no URL yet are resolved. When none qualify,
            // the resolver is never called.
            List<Guid> employeeIds = aggregates
                .Where(aggregate => aggregate.IdEmployees != Guid.Empty && string.IsNullOrWhiteSpace(aggregate.PhotoUrl))
                .Select(aggregate => aggregate.IdEmployees)
                .ToList();
            if (employeeIds.Count == 0)
            {
                return;
            }

            // No known-photo map is passed here, unlike LoadBirthdays, which supplies each
            // employee's photo file name.
            Dictionary<Guid, string> urlsByEmployee = EmployeePhotoUrlResolver.ResolveForEmployeeIds(logic, _employeePhotoService, employeeIds, null, clientId);

            foreach (EmployeeAggregateDto aggregate in aggregates)
            {
                // Employees the resolver left out, or mapped to a blank URL, keep their current
                // value, so ResolveEmployeePhotoUrl can still fall back to the default image.
                if (urlsByEmployee.TryGetValue(aggregate.IdEmployees, out string url) && !string.IsNullOrWhiteSpace(url))
                {
                    aggregate.Employee.PhotoUrl = url;
                }
            }
        }

        /// <summary>
        /// Takes the first cached aggregate with this id. A null list, an unknown employee or a
        /// blank URL all produce DefaultEmployeePhotoUrl.
        /// </summary>
        private static string ResolveEmployeePhotoUrl(Logic logic, Guid employeeId)
        {
            EmployeeAggregateDto aggregate = logic.EmployeeDetails.EmployeeList?.FirstOrDefault(employee => employee.IdEmployees == employeeId);
            if (string.IsNullOrWhiteSpace(aggregate?.PhotoUrl))
            {
                return DefaultEmployeePhotoUrl;
            }

            return aggregate.PhotoUrl;
        }

        /// <summary>
        /// Maps portal parameter flags onto widget flags. The names do not always line up:
        /// Statistics comes from PortalShowWidgetOccupation and Communications from
        /// PortalShowWidgetComms. DateTime is not a setting and is always true.
        /// </summary>
        private static DashboardTimeWidgetVisibility BuildVisibility(Logic logic)
        {
            ParameterSettings settings = logic.Parameters.ParametersDto;
            return new DashboardTimeWidgetVisibility
            {
                Movements = settings.PortalShowWidgetMoviments,
                MonthlyResume = settings.PortalShowWidgetMonthResume,
                DateTime = true,
                WeeklyReport = settings.PortalShowWidgetWeekSchedule,
                Vacation = settings.PortalShowWidgetVacations,
                Birthdays = settings.PortalShowWidgetBirthdays,
                Statistics = settings.PortalShowWidgetOccupation,
                PerformanceIndicators = settings.PortalShowWidgetPerformance,
                Alerts = settings.PortalShowWidgetAlerts,
                News = settings.PortalShowWidgetNews,
                Mail = settings.PortalShowWidgetMail,
                Communications = settings.PortalShowWidgetComms,
                Devices = settings.PortalShowWidgetDevices,
                Exceptions = settings.PortalShowWidgetExceptions,
                OccupationDevices = settings.PortalShowWidgetOccupationDevice,
                Audit = settings.PortalShowWidgetAudit,
                OccupationZones = settings.PortalShowWidgetOccupationZones,
                Contingents = settings.PortalShowWidgetContingents,
            };
        }

        /// <summary>
        /// Computes an ISO-8601 week number. GetWeekOfYear with FirstFourDayWeek and Monday can
        /// disagree with ISO for Monday to Wednesday near a year boundary. Those days are therefore
        /// moved three days forward, to the Thursday, Friday or Saturday of the same week, which
        /// always lies in the week's ISO year. For example, a Monday is counted as that week's
        /// Thursday and gets the same number; Thursday to Sunday need no shift.
        /// </summary>
        internal static int GetIsoWeek(DateTime date)
        {
            DayOfWeek day = CultureInfo.InvariantCulture.Calendar.GetDayOfWeek(date);
            if (day >= DayOfWeek.Monday && day <= DayOfWeek.Wednesday)
            {
                date = date.AddDays(3);
            }

            return CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(date, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
        }

        /// <summary>
        /// Scope rules in order. A data-only role always gets only its own id, even when someone
        /// else is selected. Otherwise a non-empty, in-scope selection wins. Otherwise
        /// selfWhenUnscoped chooses between the caller alone and every enabled employee. An
        /// out-of-scope selection is treated as no selection, never as an error.
        /// </summary>
        private static List<Guid> ResolveScopedEmployeeIds(Logic logic, Guid? selectedEmployeeId, bool selfWhenUnscoped)
        {
            if (logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                return new List<Guid> { logic.EmployeeDetails.IdEmployee };
            }

            if (selectedEmployeeId.HasValue && selectedEmployeeId.Value != Guid.Empty && IsEmployeeInScope(logic, selectedEmployeeId.Value))
            {
                return new List<Guid> { selectedEmployeeId.Value };
            }

            if (selfWhenUnscoped)
            {
                return new List<Guid> { logic.EmployeeDetails.IdEmployee };
            }

            // Requires EmployeeEnabledList to be set. An empty list gives an empty scope:
            // LoadMovementsInternal then returns no rows, and LoadAudit does so only for
            // non-admins.
            return logic.EmployeeDetails.EmployeeEnabledList
                .Select(x => x.IdEmployees)
                .ToList();
        }

        /// <summary>
        /// Returns the selected employee when it is non-empty and in scope, otherwise
        /// Employee.IdEmployees from the logged-in details. For data-only roles IsEmployeeInScope
        /// admits only the caller's own ids, so such users always resolve to themselves.
        /// </summary>
        private static Guid ResolveSingleEmployeeId(Logic logic, Guid? selectedEmployeeId)
        {
            if (selectedEmployeeId.HasValue && selectedEmployeeId.Value != Guid.Empty && IsEmployeeInScope(logic, selectedEmployeeId.Value))
            {
                return selectedEmployeeId.Value;
            }

            return logic.EmployeeDetails.Employee.IdEmployees;
        }

        /// <summary>
        /// The caller's own id is accepted through either IdEmployee or Employee.IdEmployees, with
        /// a null Employee skipping the second test. Data-only roles stop there; anyone else is
        /// also matched against the enabled list, and a null list counts as not in scope.
        /// </summary>
        private static bool IsEmployeeInScope(Logic logic, Guid employeeId)
        {
            if (employeeId == logic.EmployeeDetails.IdEmployee || employeeId == logic.EmployeeDetails.Employee?.IdEmployees)
            {
                return true;
            }

            if (logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                return false;
            }

            return logic.EmployeeDetails.EmployeeEnabledList?.Any(x => x.IdEmployees == employeeId) == true;
        }

        private static string ShortenName(string fullName, bool threeNames)
        {
            // Null, empty or whitespace-only names become an empty string before any splitting.
            if (string.IsNullOrWhiteSpace(fullName))
            {
                return string.Empty;
            }

            // RemoveEmptyEntries makes repeated spaces count as one separator when parts are
            // counted.
            string[] parts = fullName.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (threeNames && parts.Length >= 3)
            {
                // With threeNames set, "A B C D" becomes "A C D": the first part plus the last
                // two. A name of exactly three parts comes back rejoined with single spaces.
                return parts[0] + " " + parts[parts.Length - 2] + " " + parts[parts.Length - 1];
            }

            // Otherwise any name of three or more parts keeps only its first and last parts, so "A
            // B C D" becomes "A D".
            if (parts.Length > 2)
            {
                return parts[0] + " " + parts[parts.Length - 1];
            }

            // One or two parts return the original string untouched, including any extra spaces
            // around or between the parts.
            return fullName;
        }

        /// <summary>
        /// Apresentação do tipo de movimento na listagem (localização); não usar o campo <c>name</c> da BD diretamente.
        /// </summary>
        private static string ResolveMovementTypeDisplay(Guid idMovimentsType, string fallbackName)
        {
            // Checks run in sequence and the first id equal to a known movement type returns its
            // localized label.
            if (idMovimentsType == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
            {
                return Resources.Localization.Resx.EntryBreak;
            }

            if (idMovimentsType == AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork)
            {
                return Resources.Localization.Resx.EntryAfterWorkingAbroad;
            }

            if (idMovimentsType == AppIdentifiers.idMovimentsTypeExitToExteriorWork)
            {
                return Resources.Localization.Resx.ExitExteriorWork;
            }

            if (idMovimentsType == AppIdentifiers.idMovimentsTypeEntryExtraHours)
            {
                return Resources.Localization.Resx.EntryExtraHours;
            }

            if (idMovimentsType == AppIdentifiers.idMovimentsTypeExitExtraHours)
            {
                return Resources.Localization.Resx.OutExtraHours;
            }

            if (idMovimentsType == AppIdentifiers.idMovimentsTypeAccessAllowed)
            {
                return Resources.Localization.Resx.AccessAllowed;
            }

            if (idMovimentsType == AppIdentifiers.idMovimentsTypeNotClassified)
            {
                return Resources.Localization.Resx.NotRated;
            }

            if (idMovimentsType == AppIdentifiers.idMovimentsTypeExitWork)
            {
                return Resources.Localization.Resx.ExitWork;
            }

            if (idMovimentsType == AppIdentifiers.idMovimentsTypeExitForBreak)
            {
                return Resources.Localization.Resx.ExitToPause;
            }

            if (idMovimentsType == AppIdentifiers.idMovimentsTypeAccessDenied)
            {
                return Resources.Localization.Resx.AccessDenied;
            }

            if (idMovimentsType == AppIdentifiers.idMovimentsTypeEntryWork)
            {
                return Resources.Localization.Resx.EntryWork;
            }

            if (idMovimentsType == AppIdentifiers.idMovimentsTypeTaskStart)
            {
                return Resources.Localization.Resx.TaskStart;
            }

            if (idMovimentsType == AppIdentifiers.idMovimentsTypeTaskStop)
            {
                return Resources.Localization.Resx.EndTask;
            }

            // Unknown type ids show the stored name, and a null name becomes an empty string, so
            // the row never receives null.
            return fallbackName ?? string.Empty;
        }

        /// <summary>
        /// Three colour bands for gauges: below 40 takes the first colour, 40 up to but excluding
        /// 80 the second, and 80 or more the third. For example, 39.9 gives the first band and
        /// exactly 80 gives the third; negative values fall in the first band.
        /// </summary>
        private static string GetColorByPercentage(double percentage)
        {
            if (percentage < 40)
            {
                return "#e74e34";
            }

            if (percentage < 80)
            {
                return "#efe15f";
            }

            return "#9ccd5a";
        }

        /// <summary>
        /// Default portal feed: movements from one month ago through now (descending, up to <see cref="MaxRows"/>).
        /// Optional employee scope; empty selection uses the self or all cards as usual.
        /// </summary>
        public List<DashboardMovementRowViewModel> LoadMovements(Logic logic, string clientId, Guid? selectedEmployeeId)
        {
            // The clock is read once, so the end bound and the start's date come from the same
            // instant.
            DateTime now = DateTime.Now;
            DateTime endInclusive = now;
            // The start is midnight of the same day one month earlier. AddMonths clamps to the
            // target month's length, so day 31 of a month moves back to the last day of a shorter
            // previous month.
            DateTime startInclusive = now.Date.AddMonths(-1);

            // Skip is 0 and top is MaxRows, so at most 40 of the newest movements in the window
            // come back.
            return LoadMovementsInternal(logic, clientId, selectedEmployeeId, startInclusive, endInclusive, 0, MaxRows);
        }

        /// <summary>
        /// Mobile Home movements: custom range, skip <c>Skip</c> then take <c>NumberOfMovements</c> (capped to allow-listed employees).
        /// </summary>
        public List<DashboardMovementRowViewModel> LoadMovements(Logic logic, string clientId, MobileDashboardMovementsQuery query)
        {
            // A null query is replaced by one covering today only. Its other members, including
            // the page size, keep whatever defaults the query type gives them.
            query = query ?? new MobileDashboardMovementsQuery { StartDate = DateTime.Now.Date, EndDate = DateTime.Now.Date };
            // Paging happens in memory: the repository is asked for the newest Skip +
            // NumberOfMovements rows, and the first Skip are dropped. For example, Skip 20 with
            // NumberOfMovements 10 gives top 30 and returns rows 21 to 30. A negative Skip counts
            // as 0.
            int skipAmount = Math.Max(0, query.Skip);
            int take = query.NumberOfMovements;
            int top = take <= 0 ? take : skipAmount + take;
            // A non-positive page size returns an empty page. So does a sum that, in an unchecked
            // context, overflows to a non-positive top; the repository is then never reached.
            if (take <= 0 || top <= 0)
            {
                return new List<DashboardMovementRowViewModel>();
            }

            // A selected employee outside the caller's allowed set yields an empty page here.
            // LoadMovementsInternal on its own would instead fall back to the whole scope.
            if (query.SelectedEmployeeId.HasValue && query.SelectedEmployeeId.Value != Guid.Empty)
            {
                // Called without a selection and without selfWhenUnscoped, so this is the role's
                // full set: the caller alone for data-only roles, otherwise every enabled
                // employee.
                List<Guid> allowed = ResolveScopedEmployeeIds(logic, null, false);
                if (!allowed.Contains(query.SelectedEmployeeId.Value))
                {
                    return new List<DashboardMovementRowViewModel>();
                }
            }

            // The end is 23:59:59 on the last day and the start is midnight of the first day, so
            // both whole days are included.
            DateTime endInclusive = query.EndDate.Date.AddHours(23).AddMinutes(59).AddSeconds(59);
            List<DashboardMovementRowViewModel> rows = LoadMovementsInternal(logic, clientId, query.SelectedEmployeeId, query.StartDate.Date, endInclusive, 0, top);

            // Rows dropped inside LoadMovementsInternal are not back-filled, so a page can hold
            // fewer than NumberOfMovements rows even when older movements exist.
            return rows.Skip(skipAmount).Take(take).ToList();
        }

        private List<DashboardMovementRowViewModel> LoadMovementsInternal(
            Logic logic,
            string clientId,
            Guid? selectedEmployeeId,
            DateTime? startInclusive,
            DateTime? endInclusive,
            int skip,
            int top)
        {
            List<DashboardMovementRowViewModel> result = new List<DashboardMovementRowViewModel>();
            // No selfWhenUnscoped here, so an empty or out-of-scope selection widens the query to
            // every allowed employee rather than just the caller.
            List<Guid> employeeIds = ResolveScopedEmployeeIds(logic, selectedEmployeeId, false);
            if (employeeIds.Count == 0)
            {
                return result;
            }

            // Top is the total row count requested from the repository. Any skipping has already
            // been folded into it by the caller.
            int take = top > 0 ? top : MaxMovementRows;
            // Newest first and time movements only. The date bounds below are set only when
            // supplied, otherwise the filter keeps its own defaults.
            MovementAggregateFilter filter = new MovementAggregateFilter
            {
                EmployeeIds = employeeIds,
                Order = "DESC",
                Top = take,
                OnlyTimeMovements = true,
                OnlyAccessMovements = false
            };

            if (startInclusive.HasValue)
            {
                filter.StartDate = startInclusive.Value;
            }

            if (endInclusive.HasValue)
            {
                filter.EndDate = endInclusive.Value;
            }

            List<MovementAggregateDto> rows = logic.MovementRepository.GetAggregateList(filter);
            if (rows == null || rows.Count == 0)
            {
                return result;
            }

            // Rows missing the employee, movement or movement type cannot be mapped below, so they
            // are dropped. The cap is applied again in case the repository returned more than
            // requested.
            List<MovementAggregateDto> validRows = rows
                .Where(m => m.Employee != null && m.Movement != null && m.MovimentType != null)
                .Take(take)
                .ToList();

            bool ignoreCoordinates = logic.Parameters.ParametersDto.IgnoreCoordinates;
            foreach (MovementAggregateDto aggregate in validRows)
            {
                MovementDto movement = aggregate.Movement;
                // The employee must also be present in the cached employee list, which supplies
                // the name and profile. Otherwise the row is skipped, which can leave fewer rows
                // than the cap.
                EmployeeAggregateDto employeeAggregate = logic.EmployeeDetails.EmployeeList.FirstOrDefault(x => x.IdEmployees == aggregate.Employee.IdEmployees);
                if (employeeAggregate == null)
                {
                    continue;
                }

                // A null name becomes an empty string. The trimmed name keeps only its first and
                // last parts.
                string employeeName = ShortenName(employeeAggregate.Employee.Name?.Trim() ?? string.Empty, false);
                Guid movementTypeId = aggregate.MovimentType.IdMovimentsType;
                // The entry or exit result decides both IsEntry and which of the two movement
                // icons the row shows.
                bool isEntryMovement = DomainLogicHelper.IsEntryMovement(movementTypeId, true);
                string deviceDisplay = aggregate.Device?.Name ?? string.Empty;
                // Movements registered on the device whose id equals AppIdentifiers.idDevices get
                // an "(M)" prefix. The default text is the localized administrator label. The
                // registering user's linked employee name replaces it when the user is neither
                // system user id and that employee is found in the auxiliary table.
                if (aggregate.Device != null && aggregate.Device.IdDevices == AppIdentifiers.idDevices)
                {
                    deviceDisplay = "(M) " + Resources.Localization.Resx.Administrator;
                    if (aggregate.User != null && aggregate.User.IdUsers != AppIdentifiers.idUsers && aggregate.User.IdUsers != AppIdentifiers.idUsersLP)
                    {
                        EmployeeDto eUser = logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == aggregate.User.IdEmployees);
                        if (eUser != null)
                        {
                            deviceDisplay = "(M) " + eUser.Name;
                        }
                    }
                }

                // Missing latitude or longitude becomes 0. The text joins both values in invariant
                // formatting with ", ", so 38.7 and -9.1 give "38.7, -9.1".
                double latitude = movement.Latitude ?? 0d;
                double longitude = movement.Longitude ?? 0d;
                string coordinates = latitude.ToString(CultureInfo.InvariantCulture).Replace(',', '.') + ", " + longitude.ToString(CultureInfo.InvariantCulture).Replace(',', '.');
                // With IgnoreCoordinates the text is forced to "0, 0". HasCoordinates then becomes
                // false and the terminal icon is chosen, while Latitude and Longitude still carry
                // the stored values.
                if (ignoreCoordinates)
                {
                    coordinates = "0, 0";
                }

                // The test works on the text, so a stored position of exactly 0 and 0 also counts
                // as having no coordinates.
                bool hasCoordinates = !coordinates.Equals("0, 0", StringComparison.Ordinal);
                string coordinatesIconUrl = hasCoordinates ? "/images/svg/dashboard/movimento_coordenadas.svg" : "/images/svg/dashboard/movimento_terminal.svg";
                // Reads the URL filled by PreloadEmployeeListPhotoUrls, or the default image when
                // none was resolved.
                string photo = ResolveEmployeePhotoUrl(logic, aggregate.Employee.IdEmployees);
                // Looks the department up by the movement aggregate's employee; no match gives an
                // empty string.
                string departmentName = logic.AuxiliarTables.Departments.FirstOrDefault(x => x.IdDepartment == aggregate.Employee.IdDepartment)?.Name ?? string.Empty;
                // Prefers the user's display name, then the username; the result is empty when
                // there is no user.
                string addByUser = aggregate.User == null ? string.Empty : string.IsNullOrEmpty(aggregate.User.Name) ? (aggregate.User.Username ?? string.Empty) : aggregate.User.Name;
                string fromLetter = string.Empty;
                // Same device test as above. FromLetter carries only the prefix, while
                // DeviceDisplay already includes it together with the name.
                if (aggregate.Device != null && aggregate.Device.IdDevices == AppIdentifiers.idDevices)
                {
                    fromLetter = "(M)";
                }
                // WorkCode falls back to "0", Justification to the observation text, and
                // PhotoFileName from the movement's photo to the employee's photo, so none of
                // these is null.
                result.Add(new DashboardMovementRowViewModel
                {
                    IdMoviments = movement.IdMoviments,
                    IdEmployee = movement.IdEmployee,
                    EmployeeName = employeeName,
                    ProfileName = employeeAggregate.ProfileName?.Trim() ?? string.Empty,
                    MovementTypeDisplay = ResolveMovementTypeDisplay(movementTypeId, aggregate.MovimentType.Name),
                    MovementTypeIconUrl = isEntryMovement ? "/images/svg/dashboard/movimentos_entrada.svg" : "/images/svg/dashboard/movimentos_saida.svg",
                    IsEntry = isEntryMovement,
                    MovimentTypeId = movementTypeId,
                    Date = movement.Date.ToString("yyyy-MM-dd"),
                    Time = movement.Date.ToString("HH:mm"),
                    DeviceDisplay = deviceDisplay,
                    DeviceNameRaw = aggregate.Device?.Name ?? string.Empty,
                    DeviceId = aggregate.Device?.IdDevices ?? Guid.Empty,
                    ZoneName = logic.Core.GetZoneName(movement, null) ?? string.Empty,
                    Latitude = latitude,
                    Longitude = longitude,
                    HasCoordinates = hasCoordinates,
                    Coordinates = coordinates,
                    CoordinatesIconUrl = coordinatesIconUrl,
                    PhotoUrl = photo,
                    DepartmentName = departmentName,
                    EmployeeNumber = aggregate.Employee.Number,
                    WorkCode = movement.WorkCode ?? "0",
                    Justification = !string.IsNullOrEmpty(movement.Justification) ? movement.Justification : (movement.JustificationObs ?? string.Empty),
                    Approved = movement.Approved,
                    ApprovedBySuperior = movement.ApprovedBySuperior,
                    AddByUser = addByUser,
                    FromLetter = fromLetter,
                    PhotoFileName = !string.IsNullOrEmpty(movement.Photo) ? movement.Photo : (aggregate.Employee.Photo ?? string.Empty)
                });
            }

            return result;
        }

        private List<DashboardBirthdayRowViewModel> LoadBirthdays(Logic logic, string clientId)
        {
            List<DashboardBirthdayRowViewModel> result = new List<DashboardBirthdayRowViewModel>();
            // This parameter must be on as well as the widget flag; when it is off the list is
            // empty without any query.
            if (!logic.Parameters.ParametersDto.PortalShowBirthdays)
            {
                return result;
            }

            try
            {
                DateTime today = DateTime.Now;
                // Selects enabled employees whose Auxiliar equals today's month and day as MMdd
                // (month 3, day 15 gives "0315"). It also selects every row marked "-1", enabled
                // or not, whose birthday key has not been stored yet.
                List<EmployeeDto> employeesBirthday = logic.AuxiliarTables.Employees
                    .Where(x => (x.Enable && x.Auxiliar == today.ToString("MMdd")) || x.Auxiliar == "-1")
                    .ToList();
                if (employeesBirthday.Count == 0)
                {
                    return result;
                }

                // Takes the first photo file name per id and passes the map to the resolver as
                // known photos. GroupBy collapses duplicate ids, so ToDictionary cannot throw on
                // them.
                Dictionary<Guid, string> photosByEmployee = employeesBirthday
                    .Where(employee => employee.IdEmployees != Guid.Empty)
                    .GroupBy(employee => employee.IdEmployees)
                    .ToDictionary(employeeGroup => employeeGroup.Key, employeeGroup => employeeGroup.First().Photo ?? string.Empty);
                Dictionary<Guid, string> photoUrlsByEmployee = EmployeePhotoUrlResolver.ResolveForEmployeeIds(
                    logic,
                    _employeePhotoService,
                    employeesBirthday.Select(employee => employee.IdEmployees),
                    photosByEmployee,
                    clientId);

                // These two parameters are read once and apply to every row.
                bool showBirthdayDetails = logic.Parameters.ParametersDto.ShowBirthdayInformation;
                bool threeNames = logic.Parameters.ParametersDto.PortalShow3NamesBirthday;
                foreach (EmployeeDto employee in employeesBirthday)
                {
                    DateTime birthDate = employee.DateBirthDecrypt;
                    // Rows still marked "-1" get their MMdd key computed and saved through
                    // CrudService.Update when the decrypted date has a year above 1, so later
                    // loads match them directly in the filter. Such a row is then shown only if
                    // its day and month equal today's.
                    if (employee.Auxiliar == "-1")
                    {
                        if (birthDate.Year > 1)
                        {
                            employee.Auxiliar = birthDate.ToString("MMdd");
                            logic.CrudService.Update(employee);
                        }

                        if (birthDate.Day != today.Day || birthDate.Month != today.Month)
                        {
                            continue;
                        }
                    }

                    string departmentName = logic.AuxiliarTables.Departments.FirstOrDefault(x => x.IdDepartment == employee.IdDepartment)?.Name ?? string.Empty;
                    // A missing or empty resolved URL falls back to DefaultEmployeePhotoUrl.
                    string photoUrl = photoUrlsByEmployee.TryGetValue(employee.IdEmployees, out string cachedUrl) && !string.IsNullOrEmpty(cachedUrl)
                        ? cachedUrl
                        : DefaultEmployeePhotoUrl;
                    // Age is the current year minus the birth year, which is exact on the birthday
                    // itself. With details off, both the date and the age are empty strings.
                    result.Add(new DashboardBirthdayRowViewModel
                    {
                        IdEmployees = employee.IdEmployees,
                        Name = ShortenName(employee.Name ?? string.Empty, threeNames),
                        DepartmentName = departmentName,
                        BirthDateDisplay = showBirthdayDetails ? birthDate.ToString("yyyy-MM-dd") : string.Empty,
                        Age = showBirthdayDetails ? (today.Year - birthDate.Year).ToString() : string.Empty,
                        PhotoUrl = photoUrl,
                        ShowDetails = showBirthdayDetails
                    });
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from the update above, is logged, and the rows
                // built before it are still returned.
                AppLog.Log.Error("Time dashboard: failed to build birthdays.", ex);
            }

            return result;
        }

        public List<DashboardWarningRowViewModel> LoadWarnings(Logic logic)
        {
            List<DashboardWarningRowViewModel> result = new List<DashboardWarningRowViewModel>();
            // Read state below is matched on IdEmployee, while the non-admin list itself is
            // fetched by Employee.IdEmployees.
            bool isAdmin = logic.EmployeeDetails.Role.IsAdmin;
            Guid employeeId = logic.EmployeeDetails.IdEmployee;

            // Admins get the repository's top ten published warnings; everyone else gets their own
            // list.
            List<WarningDto> warnings = isAdmin
                ? logic.AlertRepository.GetTopPublishedWarnings(10)
                : logic.AlertRepository.GetWarningListDtoByEmployee(logic.EmployeeDetails.Employee.IdEmployees);
            if (warnings == null)
            {
                return result;
            }

            bool showEmployeeName = logic.Parameters.ParametersDto.ShowEmployeeNameOnWarningsOfDashboard;
            // At most ten warnings are taken before the publish-date filter. Future-dated ones
            // therefore shorten the list instead of being replaced by later entries.
            foreach (WarningDto warning in warnings.Take(10))
            {
                if (warning.PublishDate > DateTime.Now)
                {
                    continue;
                }

                EmployeeDto employee = logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == warning.IdEmployees);
                // A warning whose employee is not found gets an empty department name and, when
                // names are shown, an empty employee name.
                string departmentName = logic.AuxiliarTables.Departments.FirstOrDefault(x => x.IdDepartment == employee?.IdDepartment)?.Name ?? string.Empty;
                DashboardWarningRowViewModel vm = new DashboardWarningRowViewModel
                {
                    IdWarnings = warning.IdWarnings,
                    Title = warning.Title,
                    EmployeeName = showEmployeeName ? (employee?.Name ?? string.Empty) : string.Empty,
                    Description = warning.Description,
                    PublishDate = warning.PublishDate.ToString("yyyy-MM-dd"),
                    DepartmentName = departmentName,
                };

                // Warnings with documents track reading per document. Those without documents use
                // a single per-warning confirmation instead, and only for non-admins.
                List<WarningDocumentDto> documents = logic.CrudService.GetByColumn<WarningDocumentDto>(warning.IdWarnings, "idWarnings").ToList();
                if (documents.Count > 0)
                {
                    // Up to five documents per warning. Read state comes from the current
                    // employee's link row, taking the first when there are several.
                    foreach (WarningDocumentDto document in documents.Take(5))
                    {
                        List<WarningDocumentEmployeeDto> links = logic.CrudService
                            .GetByColumn<WarningDocumentEmployeeDto>(document.IdWarningsDocuments, "idWarningsDocuments")
                            .Where(x => x.IdEmployees == employeeId)
                            .ToList();
                        DashboardWarningDocumentViewModel docVm = new DashboardWarningDocumentViewModel
                        {
                            IdWarningsDocuments = document.IdWarningsDocuments,
                            FileName = document.DocumentName,
                        };
                        // Without a link row, HasReadTracking stays false and the document carries
                        // no read state.
                        if (links.Count > 0)
                        {
                            docVm.HasReadTracking = true;
                            docVm.DocumentEmployeeId = links[0].Id;
                            docVm.IsRead = links[0].Readed;
                        }

                        vm.Documents.Add(docVm);
                    }
                }
                else if (!isAdmin)
                {
                    // The confirm id is the employee's link row id, or the warning id when no link
                    // exists. IsRead is true when there is no link or the link is already read;
                    // admins get neither flag.
                    EmployeeWarningDto link = logic.CrudService.GetByColumn<EmployeeWarningDto>(warning.IdWarnings, "idWarnings").FirstOrDefault(x => x.IdEmployees == employeeId);
                    vm.RequiresReadConfirm = true;
                    vm.WarningReadConfirmId = link?.IdEmployeeWarnings ?? warning.IdWarnings;
                    vm.IsRead = link == null || link.Readed;
                }

                result.Add(vm);
            }

            return result;
        }

        private static List<DashboardDeviceRowViewModel> LoadDevices(Logic logic)
        {
            List<DashboardDeviceRowViewModel> result = new List<DashboardDeviceRowViewModel>();
            // The enabled non-system device list comes from the employee details. A null or empty
            // list gives no rows.
            List<DeviceDto> devices = logic.EmployeeDetails.DeviceEnabledWithoutSystemList;
            if (devices == null || devices.Count == 0)
            {
                return result;
            }

            foreach (DeviceDto device in devices)
            {
                // Example: a last communication 35 minutes ago with a 30-minute threshold counts
                // as disconnected. Exactly 30 minutes still counts as connected because the
                // comparison is >=; the clock is read again for each device.
                bool isConnected = device.LastCommunication.HasValue && device.LastCommunication.Value >= DateTime.Now.AddMinutes(-ConnectedThresholdMinutes);
                result.Add(new DashboardDeviceRowViewModel
                {
                    IdDevices = device.IdDevices,
                    Name = device.Name,
                    IpAddress = device.IpAddress,
                    LastCommunicationDisplay = device.LastCommunication.HasValue ? DateTimeHelper.DateTimeToString(device.LastCommunication.Value) : string.Empty,
                    IsConnected = isConnected,
                    ModelImageUrl = DeviceTypeModelImagePaths.GetWebPath(device.IdDevicesTypeModel),
                    ConnectedIconUrl = isConnected ? "/images/svg/buttons/botao_ativado_b.svg" : "/images/svg/buttons/botao_desativado_b.svg"
                });
            }

            return result;
        }

        private static List<DashboardDeviceCommandRowViewModel> LoadCommands(Logic logic)
        {
            List<DashboardDeviceCommandRowViewModel> result = new List<DashboardDeviceCommandRowViewModel>();
            // Requires DeviceEnabledWithoutSystemList to be set; an empty list returns no rows
            // without querying.
            List<Guid> deviceIds = logic.EmployeeDetails.DeviceEnabledWithoutSystemList.Select(x => x.IdDevices).ToList();
            if (deviceIds.Count == 0)
            {
                return result;
            }

            // Commands from today's midnight to now in every completion state. They are capped at
            // MaxRows below in the order the repository returns them.
            List<CommandsDeviceDto> commands = logic.DeviceRepository.GetCommandsDeviceListDtoByDevice(deviceIds, DateTime.Now.Date, DateTime.Now, DeviceCommandsCompletionFilter.All);
            if (commands == null)
            {
                return result;
            }

            foreach (CommandsDeviceDto command in commands.Take(MaxRows))
            {
                // Uses the command's own device name, then the auxiliary table's device name, then
                // an empty string.
                string deviceName = string.IsNullOrEmpty(command.DeviceName) ? logic.AuxiliarTables.Devices.FirstOrDefault(x => x.IdDevices == command.IdDevices)?.Name ?? string.Empty : command.DeviceName;
                result.Add(new DashboardDeviceCommandRowViewModel
                {
                    IdCommandsDevices = command.IdCommandsDevices,
                    DeviceName = deviceName,
                    Description = command.Description,
                    RequestedAt = command.CreatedAt.HasValue ? DateTimeHelper.DateTimeToString(command.CreatedAt.Value) : string.Empty,
                    CompletedAt = command.UpdatedAt.HasValue ? DateTimeHelper.DateTimeToString(command.UpdatedAt.Value) : string.Empty,
                    IsDone = command.Done,
                    StatusIconUrl = command.Done ? "/images/svg/buttons/botao_aprovar.svg" : "/images/svg/buttons/botao_desaprovar.svg"
                });
            }

            return result;
        }

        private static List<NewDto> LoadNews(Logic logic)
        {
            // Active items satisfy Start <= now <= Stop, inclusive at both ends, and are sorted by
            // name. A null result from GetAll becomes an empty list.
            List<NewDto> news = logic.CrudService.GetAll<NewDto>()
                ?.Where(x => x.Start <= DateTime.Now && DateTime.Now <= x.Stop)
                .OrderBy(x => x.Name)
                .ToList() ?? new List<NewDto>();
            if (news.Count == 0)
            {
                return news;
            }

            // The type table is fetched only when at least one item is active.
            List<NewTypeDto> newTypes = logic.CrudService.GetAll<NewTypeDto>()?.ToList() ?? new List<NewTypeDto>();
            foreach (NewDto item in news)
            {
                // The type name is written onto the returned NewDto objects themselves, matched by
                // IdNewsType; no match gives an empty string.
                item.NewTypeName = newTypes.FirstOrDefault(x => x.IdNewsType == item.IdNewsType)?.Name ?? string.Empty;
            }

            return news;
        }

        private static List<DashboardEmployeeOptionViewModel> LoadEmployees(Logic logic)
        {
            List<DashboardEmployeeOptionViewModel> result = new List<DashboardEmployeeOptionViewModel>();
            try
            {
                // Enabled employees sorted by name. An exception, for example from a null list, is
                // logged and the entries added so far are returned.
                foreach (EmployeeAggregateDto employee in logic.EmployeeDetails.EmployeeEnabledList.OrderBy(x => x.Employee.Name).ToList())
                {
                    result.Add(new DashboardEmployeeOptionViewModel
                    {
                        Id = employee.Employee.IdEmployees,
                        Name = employee.Employee.Name
                    });
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Time dashboard: failed to build employee dropdown.", ex);
            }

            return result;
        }

        public List<DashboardMailRowViewModel> LoadMail(Logic logic)
        {
            List<DashboardMailRowViewModel> result = new List<DashboardMailRowViewModel>();
            List<MailBoxDto> mails = logic.ChatRepository.GetMailBoxListDtoByEmployee(logic.EmployeeDetails.Employee.IdEmployees, true);
            if (mails == null || mails.Count == 0)
            {
                return result;
            }

            // Readed is compared only with 1 and 0, so any other value counts as neither read nor
            // unread.
            int readCount = mails.Count(x => x.Readed == 1);
            List<MailBoxDto> unreadMails = mails.Where(x => x.Readed == 0).ToList();
            int unreadCount = unreadMails.Count;

            // Only unread messages become rows, at most MaxRows, and every row repeats the full
            // read and unread totals. An inbox holding only read mail therefore returns no rows,
            // and so no totals either.
            foreach (MailBoxDto mail in unreadMails.Take(MaxRows))
            {
                result.Add(new DashboardMailRowViewModel
                {
                    IdMailBox = mail.IdMailBox,
                    OccurrenceDate = DateTimeHelper.DateTimeToString(mail.OccurrenceDate),
                    Message = mail.Message ?? string.Empty,
                    ReadCount = readCount,
                    UnreadCount = unreadCount
                });
            }

            return result;
        }

        public List<DashboardAuditRowViewModel> LoadAudit(Logic logic, Guid? selectedEmployeeId)
        {
            List<DashboardAuditRowViewModel> result = new List<DashboardAuditRowViewModel>();
            // With no valid selection the scope is every allowed employee, not just the caller.
            List<Guid> employeeIds = ResolveScopedEmployeeIds(logic, selectedEmployeeId, false);
            // An empty scope stops non-admins only. Admins still query with the empty list, and
            // what comes back is up to the repository.
            if (employeeIds.Count == 0 && !logic.EmployeeDetails.Role.IsAdmin)
            {
                return result;
            }
            // Covers today's audit entries from midnight up to now.
            List<SystemAuditDto> audits = logic.AuditRepository.GetSystemAuditListDtoByEmployees(employeeIds, DateTime.Now.Date, DateTime.Now);
            if (audits == null || audits.Count == 0)
            {
                return result;
            }

            // The UI language is read once before the loop. Portuguese text is the default, and
            // English, French or Spanish replace it by the two-letter language code.
            bool isEnglish = IsEnglish();
            bool isFrench = IsFrench();
            bool isSpanish = IsSpanish();
            foreach (SystemAuditDto audit in audits.Take(MaxRows))
            {
                // Entries whose user, or that user's employee, is missing from the auxiliary
                // tables are skipped, so fewer than MaxRows rows may come back.
                UserDto user = logic.AuxiliarTables.Users.FirstOrDefault(x => x.IdUsers == audit.IdUsers);
                if (user == null)
                {
                    continue;
                }

                EmployeeDto auditEmployee = logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == user.IdEmployees);
                if (auditEmployee == null)
                {
                    continue;
                }

                // The two system user ids show the localized administrator label instead of the
                // linked employee's name.
                string userName = user.IdUsers == AppIdentifiers.idUsers || user.IdUsers == AppIdentifiers.idUsersLP ? Resources.Localization.Resx.Administrator : auditEmployee.Name;
                string description = audit.DescriptionPT;
                if (isEnglish)
                {
                    description = audit.DescriptionEN;
                }
                else if (isFrench)
                {
                    description = audit.DescriptionFR;
                }
                else if (isSpanish)
                {
                    description = audit.DescriptionES;
                }

                result.Add(new DashboardAuditRowViewModel
                {
                    IdSystemAudit = audit.IdSystemAudit,
                    Description = description ?? string.Empty,
                    Date = DateTimeHelper.DateTimeToString(audit.Date),
                    User = userName,
                    App = audit.App ?? string.Empty
                });
            }

            return result;
        }

        public List<DashboardContingentRowViewModel> LoadContingents(Logic logic, Guid? selectedEmployeeId)
        {
            List<DashboardContingentRowViewModel> result = new List<DashboardContingentRowViewModel>();
            // With selfWhenUnscoped, no valid selection means only the caller's own contingents,
            // never the whole enabled list.
            List<Guid> employeeIds = ResolveScopedEmployeeIds(logic, selectedEmployeeId, true);
            List<EmployeeContingentValueDto> contingentValues = logic.EmployeeRepository.GetEmployeeContingentValueListDto(employeeIds);
            if (contingentValues == null || contingentValues.Count == 0)
            {
                return result;
            }

            foreach (EmployeeContingentValueDto contingentValue in contingentValues.Take(MaxRows))
            {
                // Values whose contingent definition is not in the auxiliary table are skipped.
                ContingentDto contingent = logic.AuxiliarTables.Contingents.FirstOrDefault(x => x.IdContingent == contingentValue.IdContingent);
                if (contingent == null)
                {
                    continue;
                }

                string balance;
                string balanceUsed;
                // A DaysOrHours value of 1 shows whole day counts as plain numbers. Any other
                // value shows the hour balances formatted by Conversions.HoursToHourFormat.
                if (contingent.DaysOrHours == 1)
                {
                    balance = contingentValue.BalanceDays.ToString();
                    balanceUsed = contingentValue.UsedDays.ToString();
                }
                else
                {
                    balance = Conversions.HoursToHourFormat(contingentValue.BalanceHours);
                    balanceUsed = Conversions.HoursToHourFormat(contingentValue.UsedHours);
                }

                result.Add(new DashboardContingentRowViewModel
                {
                    IdEmployeesContingentValues = contingentValue.IdEmployeesContingentValues,
                    Name = contingent.Name,
                    StartDate = DateTimeHelper.DateTimeToStringOnlyDate(contingentValue.StartDate),
                    EndDate = DateTimeHelper.DateTimeToStringOnlyDate(contingentValue.EndDate),
                    Balance = balance,
                    BalanceUsed = balanceUsed
                });
            }

            return result;
        }

        public List<DashboardExceptionRowViewModel> LoadExceptions(Logic logic, string clientId, Guid? selectedEmployeeId)
        {
            List<DashboardExceptionRowViewModel> result = new List<DashboardExceptionRowViewModel>();
            // Unlike LoadAudit, an empty scope still goes to the repository here.
            List<Guid> employeeIds = ResolveScopedEmployeeIds(logic, selectedEmployeeId, false);
            // Covers one month back from today's midnight up to now; the boolean switches are
            // passed through unchanged.
            List<WorkResumeAggregateDto> workResumeAggregates = logic.WorkResumeRepository.GetWorkResumeAggregate(
                employeeIds,
                DateTime.Now.Date.AddMonths(-1),
                DateTime.Now,
                true,
                true,
                false,
                false,
                false,
                false,
                false);
            if (workResumeAggregates == null || workResumeAggregates.Count == 0)
            {
                return result;
            }

            // Equivalent to taking MaxRows: at most 40 rows, in the repository's order.
            int take = Math.Min(workResumeAggregates.Count, MaxRows);
            foreach (WorkResumeAggregateDto item in workResumeAggregates.Take(take).ToList())
            {
                string description;
                // A row with HasExceptions == 1 and Fault set shows both labels, and HasExceptions
                // == 1 alone shows missing movements. Every other row, whatever its flags, is
                // labelled as unjustified absences.
                if (item.WorkResume.HasExceptions == 1 && item.WorkResume.Fault)
                {
                    description = Resources.Localization.Resx.MissingMovements + " + " + Resources.Localization.Resx.UnjustifiedAbsences;
                }
                else if (item.WorkResume.HasExceptions == 1)
                {
                    description = Resources.Localization.Resx.MissingMovements;
                }
                else
                {
                    description = Resources.Localization.Resx.UnjustifiedAbsences;
                }

                // Photo from the cached list filled before the widgets, or the default image.
                string photoUrl = ResolveEmployeePhotoUrl(logic, item.WorkResume.IdEmployee);
                result.Add(new DashboardExceptionRowViewModel
                {
                    IdWorkResume = item.WorkResume.IdWorkResume,
                    IdEmployee = item.WorkResume.IdEmployee,
                    EmployeeName = item.Employee.Name ?? string.Empty,
                    Description = description,
                    Date = DateTimeHelper.DateTimeToStringOnlyDate(item.WorkResume.Date),
                    PhotoUrl = photoUrl
                });
            }

            return result;
        }

        private static bool IsEnglish()
        {
            // Only the two-letter code of the current UI culture is compared, so any regional
            // variant such as en-GB or en-US matches.
            return string.Equals(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName, "en", StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsFrench()
        {
            return string.Equals(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName, "fr", StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsSpanish()
        {
            return string.Equals(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName, "es", StringComparison.OrdinalIgnoreCase);
        }

        public DashboardStatisticsCountsViewModel LoadStatisticsCounts(Logic logic, DateTime? referenceDate = null)
        {
            DashboardStatisticsCountsViewModel result = new DashboardStatisticsCountsViewModel();
            // A null reference date means now; the same date is used for both repository reads.
            DateTime selectedDate = referenceDate ?? DateTime.Now;
            // Data-only roles get an empty model, with every count left unset.
            if (logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                return result;
            }

            // Demo mode returns fixed figures without touching the repository. EmployeesLateOut
            // and EmployeesOthers stay unset in that case.
            if (logic.Parameters.ParametersDto.PortalUseDemo)
            {
                result.EmployeesIn = "43";
                result.EmployeesLate = "12";
                result.EmployeesOnBreak = "6";
                result.EmployeesFault = "3";
                result.EmployeesVacation = "9";
                result.EmployeesAbsences = "4";
                result.EmployeesExtraHours = "1";
                return result;
            }

            try
            {
                // When no statistic exists for the date, calcStatistics runs once and the read is
                // repeated. A second null returns the empty model.
                StatisticDto stats = logic.ReportRepository.GetStatisticListDtoByDate(selectedDate);
                if (stats == null)
                {
                    logic.Core.calcStatistics();
                    stats = logic.ReportRepository.GetStatisticListDtoByDate(selectedDate);
                }

                if (stats == null)
                {
                    return result;
                }

                // Each stored field is a string of GUIDs. Conversions.CountGuidsInString counts
                // them, and the count is formatted in invariant culture.
                result.EmployeesIn = Conversions.CountGuidsInString(stats.EmployeesIn).ToString(CultureInfo.InvariantCulture);
                result.EmployeesLate = Conversions.CountGuidsInString(stats.EmployeesLate).ToString(CultureInfo.InvariantCulture);
                result.EmployeesLateOut = Conversions.CountGuidsInString(stats.EmployeesLateOut).ToString(CultureInfo.InvariantCulture);
                result.EmployeesOnBreak = Conversions.CountGuidsInString(stats.EmployeesOnBreak).ToString(CultureInfo.InvariantCulture);
                result.EmployeesFault = Conversions.CountGuidsInString(stats.EmployeesFault).ToString(CultureInfo.InvariantCulture);
                result.EmployeesVacation = Conversions.CountGuidsInString(stats.EmployeesVacation).ToString(CultureInfo.InvariantCulture);
                result.EmployeesAbsences = Conversions.CountGuidsInString(stats.EmployeesAbsences).ToString(CultureInfo.InvariantCulture);
                result.EmployeesExtraHours = Conversions.CountGuidsInString(stats.EmployeesExtraHours).ToString(CultureInfo.InvariantCulture);
                result.EmployeesOthers = Conversions.CountGuidsInString(stats.EmployeesOthers).ToString(CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                // On an exception the fields assigned before it keep their values, and the error
                // is logged.
                AppLog.Log.Error("Time dashboard: failed to build statistics counts.", ex);
            }

            return result;
        }

        /// <summary>
        /// Semantic occupation slices.
        /// </summary>
        public List<DashboardOccupationSliceViewModel> LoadStatistics(Logic logic)
        {
            List<DashboardOccupationSliceViewModel> slices = new List<DashboardOccupationSliceViewModel>();
            // The result always holds at least one slice. Data-only roles, missing statistics,
            // all-zero counts and any exception each produce a single NoData slice worth 100.
            if (logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                slices.Add(new DashboardOccupationSliceViewModel { Label = Resources.Localization.Resx.NoData, Value = 100, Color = "#EDEDED" });
                return slices;
            }

            if (logic.Parameters.ParametersDto.PortalUseDemo)
            {
                // Demo slices follow the same order and colours as the live ones below.
                slices.Add(new DashboardOccupationSliceViewModel { Label = Resources.Localization.Resx.IsPaused, Value = 6, Color = "#E57797" });
                slices.Add(new DashboardOccupationSliceViewModel { Label = Resources.Localization.Resx.AbsentToWork, Value = 3, Color = "#E74E34" });
                slices.Add(new DashboardOccupationSliceViewModel { Label = Resources.Localization.Resx.Vacations, Value = 9, Color = "#EAD84F" });
                slices.Add(new DashboardOccupationSliceViewModel { Label = Resources.Localization.Resx.Delayed, Value = 12, Color = "#EA843E" });
                slices.Add(new DashboardOccupationSliceViewModel { Label = Resources.Localization.Resx.AtWork, Value = 43, Color = "#93C949" });
                slices.Add(new DashboardOccupationSliceViewModel { Label = Resources.Localization.Resx.Absences, Value = 4, Color = "#7C92CA" });
                slices.Add(new DashboardOccupationSliceViewModel { Label = Resources.Localization.Resx.ExtraHours, Value = 1, Color = "#B063A8" });
                return slices;
            }

            try
            {
                // Same compute-and-retry pattern as LoadStatisticsCounts, but always for the
                // current date.
                StatisticDto stats = logic.ReportRepository.GetStatisticListDtoByDate(DateTime.Now);
                if (stats == null)
                {
                    logic.Core.calcStatistics();
                    stats = logic.ReportRepository.GetStatisticListDtoByDate(DateTime.Now);
                }

                if (stats == null)
                {
                    slices.Add(new DashboardOccupationSliceViewModel { Label = Resources.Localization.Resx.NoData, Value = 100, Color = "#EDEDED" });
                    return slices;
                }

                int inCount = Conversions.CountGuidsInString(stats.EmployeesIn);
                int lateIn = Conversions.CountGuidsInString(stats.EmployeesLate);
                int lateOut = Conversions.CountGuidsInString(stats.EmployeesLateOut);
                int onBreak = Conversions.CountGuidsInString(stats.EmployeesOnBreak);
                int fault = Conversions.CountGuidsInString(stats.EmployeesFault);
                int vacation = Conversions.CountGuidsInString(stats.EmployeesVacation);
                int absences = Conversions.CountGuidsInString(stats.EmployeesAbsences);
                int extraHours = Conversions.CountGuidsInString(stats.EmployeesExtraHours);
                // NoData is shown only when all eight counts are zero. EmployeesOthers is never
                // read, so employees counted only there do not prevent it.
                if (inCount == 0 && lateIn == 0 && lateOut == 0 && onBreak == 0 && fault == 0 && vacation == 0 && absences == 0 && extraHours == 0)
                {
                    slices.Add(new DashboardOccupationSliceViewModel { Label = Resources.Localization.Resx.NoData, Value = 100, Color = "#EDEDED" });
                    return slices;
                }

                // Slice order and colours are fixed. Delayed adds late arrivals to late exits, so
                // 3 late in and 2 late out give 5.
                slices.Add(new DashboardOccupationSliceViewModel { Label = Resources.Localization.Resx.IsPaused, Value = onBreak, Color = "#E57797" });
                slices.Add(new DashboardOccupationSliceViewModel { Label = Resources.Localization.Resx.AbsentToWork, Value = fault, Color = "#E74E34" });
                slices.Add(new DashboardOccupationSliceViewModel { Label = Resources.Localization.Resx.Vacations, Value = vacation, Color = "#EAD84F" });
                slices.Add(new DashboardOccupationSliceViewModel { Label = Resources.Localization.Resx.Delayed, Value = lateIn + lateOut, Color = "#EA843E" });
                slices.Add(new DashboardOccupationSliceViewModel { Label = Resources.Localization.Resx.AtWork, Value = inCount, Color = "#93C949" });
                slices.Add(new DashboardOccupationSliceViewModel { Label = Resources.Localization.Resx.Absences, Value = absences, Color = "#7C92CA" });
                slices.Add(new DashboardOccupationSliceViewModel { Label = Resources.Localization.Resx.ExtraHours, Value = extraHours, Color = "#B063A8" });
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Time dashboard: failed to build statistics.", ex);
                // Slices added before the failure are removed, so the chart never mixes partial
                // live data with the NoData slice.
                slices.Clear();
                slices.Add(new DashboardOccupationSliceViewModel { Label = Resources.Localization.Resx.NoData, Value = 100, Color = "#EDEDED" });
            }

            return slices;
        }

        private static List<DashboardOccupationSliceViewModel> LoadOccupationDevices(Logic logic)
        {
            List<DashboardOccupationSliceViewModel> result = new List<DashboardOccupationSliceViewModel>();
            // Demo mode returns the five fixed slices shared with zones.
            if (logic.Parameters.ParametersDto.PortalUseDemo)
            {
                return BuildDemoOccupation();
            }

            // Distinct entries per device from today's midnight to the end of today as given by
            // AppConstants.GetEndDay. No rows gives an empty list, not a NoData slice.
            List<TotalDistinctEntriesByDevicesViewModel> rows = logic.ReportRepository.GetTotalDistinctEntriesByDevices(DateTime.Now.Date, AppConstants.GetEndDay(DateTime.Now));
            if (rows == null || rows.Count == 0)
            {
                return result;
            }

            for (int i = 0; i < rows.Count; i++)
            {
                result.Add(new DashboardOccupationSliceViewModel
                {
                    Label = rows[i].Name ?? string.Empty,
                    Value = rows[i].Total,
                    Color = OccupationPalette[i % OccupationPalette.Count]
                });
            }

            return result;
        }

        private static List<DashboardOccupationSliceViewModel> LoadOccupationZones(Logic logic)
        {
            List<DashboardOccupationSliceViewModel> result = new List<DashboardOccupationSliceViewModel>();
            if (logic.Parameters.ParametersDto.PortalUseDemo)
            {
                return BuildDemoOccupation();
            }

            // Same as the device version but grouped by zone, with the same end-of-day bound and
            // the same empty result when nothing comes back.
            List<TotalDistinctEntriesByZonesViewModel> rows = logic.ReportRepository.GetTotalDistinctEntriesByZones(DateTime.Now.Date, AppConstants.GetEndDay(DateTime.Now));
            if (rows == null || rows.Count == 0)
            {
                return result;
            }

            for (int i = 0; i < rows.Count; i++)
            {
                result.Add(new DashboardOccupationSliceViewModel
                {
                    Label = rows[i].Name ?? string.Empty,
                    Value = rows[i].Total,
                    Color = OccupationPalette[i % OccupationPalette.Count]
                });
            }

            return result;
        }

        private static List<DashboardOccupationSliceViewModel> BuildDemoOccupation()
        {
            // The same five labelled slices serve both the device and the zone widgets in demo
            // mode.
            return new List<DashboardOccupationSliceViewModel>
            {
                new DashboardOccupationSliceViewModel { Label = "Zona 1", Value = 10, Color = OccupationPalette[0] },
                new DashboardOccupationSliceViewModel { Label = "Zona 2", Value = 15, Color = OccupationPalette[1] },
                new DashboardOccupationSliceViewModel { Label = "Zona 3", Value = 5, Color = OccupationPalette[2] },
                new DashboardOccupationSliceViewModel { Label = "Zona 4", Value = 20, Color = OccupationPalette[3] },
                new DashboardOccupationSliceViewModel { Label = "Zona 5", Value = 8, Color = OccupationPalette[4] }
            };
        }

        public DashboardMonthlyResumeViewModel LoadMonthlyResume(Logic logic, Guid? selectedEmployeeId, DateTime selectedDate)
        {
            DashboardMonthlyResumeViewModel result = new DashboardMonthlyResumeViewModel();
            try
            {
                // A default selectedDate means the current month. Any other date is reduced to the
                // first day of its month.
                DateTime monthDate = (selectedDate == default(DateTime)) ? new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1) : new DateTime(selectedDate.Year, selectedDate.Month, 1);
                DateTime monthStart = monthDate;
                // The end is the last second of the month, 23:59:59 on its final day.
                DateTime monthEnd = monthStart.AddMonths(1).AddSeconds(-1);
                // Always a single employee: the in-scope selection or the logged-in employee.
                List<Guid> employeeIds = new List<Guid> { ResolveSingleEmployeeId(logic, selectedEmployeeId) };

                List<WorkResumeDto> workResumes = logic.CrudService.GetByFilters<WorkResumeDto>(
                new[] { CrudFilter.In("IdEmployee", employeeIds), CrudFilter.Between("Date", monthStart, monthEnd) },
                new[] { CrudOrderBy.Ascending("IdEmployee"), CrudOrderBy.Ascending("Date") });

                // The remaining arguments are passed through unchanged.
                List<AbsenceWithReasonDto> absences = logic.AbsenceRepository.GetAbsencesWithReasonListDto(employeeIds, monthStart, monthEnd, null, 0, 1, false);

                /* ── Accumulate totals ───────────────────────────────────── */
                TimeSpan totalExpected = TimeSpan.Zero;
                TimeSpan totalEffective = TimeSpan.Zero;
                TimeSpan totalAbsences = TimeSpan.Zero;
                TimeSpan totalUnjustified = TimeSpan.Zero;

                foreach (WorkResumeDto workResume in workResumes)
                {
                    // Expected hours add up MinWorkHoursTimeSpan and effective hours add up
                    // EfectiveWorkHoursTimeSpan across the month's work resumes.
                    totalExpected += workResume.MinWorkHoursTimeSpan;
                    totalEffective += workResume.EfectiveWorkHoursTimeSpan;
                }

                foreach (AbsenceWithReasonDto absence in absences)
                {
                    // Each absence adds its hours plus minutes, so 2 hours and 30 minutes count as
                    // 2.5 h. Reasons that DomainLogicHelper.IsSystemFault classes as system faults
                    // go to the unjustified total; all others go to absences.
                    TimeSpan absTime = TimeSpan.FromHours(absence.Absence.Hours) + TimeSpan.FromMinutes(absence.Absence.Minutes);
                    if (DomainLogicHelper.IsSystemFault(absence.Reason.IdReasons, false))
                    {
                        totalUnjustified += absTime;
                    }
                    else
                    {
                        totalAbsences += absTime;
                    }
                }

                /* ── Percentages ──────────────────────────────────────────── */
                double effectivePct = totalExpected.TotalHours > 0 ? (totalEffective.TotalHours / totalExpected.TotalHours) * 100.0 : 0;
                // Each percentage is relative to expected hours: 160 expected and 120 effective
                // give 75, the second colour band. Zero expected hours give 0 for all three, so
                // there is no division by zero. Values can exceed 100 when effective hours exceed
                // expected.
                double absencesPct = totalExpected.TotalHours > 0 ? (totalAbsences.TotalHours / totalExpected.TotalHours) * 100.0 : 0;
                double unjustifiedPct = totalExpected.TotalHours > 0 ? (totalUnjustified.TotalHours / totalExpected.TotalHours) * 100.0 : 0;

                // Localized month name followed by the year number.
                result.MonthLabel = GetMonthLabel(monthDate.Month) + " " + monthDate.Year;
                result.Gauges = new List<DashboardMonthlyResumeGaugeViewModel>
                {
                    new DashboardMonthlyResumeGaugeViewModel
                    {
                        // The expected gauge is fixed at 100; the others round to whole percents,
                        // and the hours are shown to one decimal in invariant culture. Math.Round
                        // rounds halves to even, so 37.25 h shows "37.2" and a 74.5 percent shows
                        // 74.
                        Type = "expected",
                        Title = Resources.Localization.Resx.ExpectedHours,
                        Hours = Math.Round(totalExpected.TotalHours, 1).ToString(CultureInfo.InvariantCulture),
                        Value = 100,
                        Color = "#9ccd5a"
                    },
                    new DashboardMonthlyResumeGaugeViewModel
                    {
                        Type = "effective",
                        Title = Resources.Localization.Resx.EffectiveHours,
                        Hours = Math.Round(totalEffective.TotalHours, 1).ToString(CultureInfo.InvariantCulture),
                        Value = (int)System.Math.Round(effectivePct, 0),
                        Color = GetColorByPercentage(effectivePct)
                    },
                    new DashboardMonthlyResumeGaugeViewModel
                    {
                        Type = "absences",
                        Title = Resources.Localization.Resx.Absences,
                        Hours = Math.Round(totalAbsences.TotalHours, 1).ToString(CultureInfo.InvariantCulture),
                        Value = (int)System.Math.Round(absencesPct, 0),
                        Color = "#7b92ca"
                    },
                    new DashboardMonthlyResumeGaugeViewModel
                    {
                        Type = "unjustified",
                        Title = Resources.Localization.Resx.UnjustifiedAbsences,
                        Hours = Math.Round(totalUnjustified.TotalHours, 1).ToString(CultureInfo.InvariantCulture),
                        Value = (int)System.Math.Round(unjustifiedPct, 0),
                        Color = "#e74e34"
                    }
                };
            }
            catch (Exception ex)
            {
                // Failures are logged. Because the label and gauges are assigned only after all
                // queries, a failure in a query returns a model without them.
                AppLog.Log.Error("Time dashboard: failed to build monthly resume.", ex);
            }

            return result;
        }

        public DashboardVacationViewModel LoadVacation(Logic logic, Guid? selectedEmployeeId, int year)
        {
            // A year of zero or below means the current year.
            if (year <= 0)
            {
                year = DateTime.Now.Year;
            }

            Guid employeeId = ResolveSingleEmployeeId(logic, selectedEmployeeId);
            VacationResumeDto vacationResume = logic.Core.GetVacationResumeDto(employeeId, year);

            /* ── Total available vacations (granted + older approved) ── */
            float totalVacation = 0f;
            // Older days count only when OlderApproved is set. Total 22, Older 3 approved and Used
            // 10 give 25 available and a balance of 15; unapproved, the same figures give 22 and
            // 12. A null resume leaves all three values at 0.
            float olderApproved = 0f;
            float balance = 0f;
            if (vacationResume != null)
            {
                olderApproved = vacationResume.OlderApproved ? vacationResume.Older : 0f;
                totalVacation = vacationResume.Total + olderApproved;
                balance = totalVacation - vacationResume.Used;
            }

            /* ── Vacations marked in the year ─────────────────────────── */
            DateTime yearStart = new DateTime(year, 1, 1);
            DateTime yearEnd = new DateTime(year, 12, 31, 23, 59, 59);
            // Vacations booked within the whole calendar year for the single resolved employee.
            // The last argument is passed through unchanged.
            List<VacationDto> yearVacations = logic.VacationRepository
                .GetVacationListDto(new List<Guid> { employeeId }, yearStart, yearEnd, 1);

            // Every booking adds to the marked total; only approved ones also add to the approved
            // total.
            float marked = 0f;       // Total days marked
            float approved = 0f;     // Approved days

            if (yearVacations != null)
            {
                foreach (VacationDto vacation in yearVacations)
                {
                    marked += vacation.NumberDays;

                    if (vacation.Approved)
                    {
                        approved += vacation.NumberDays;
                    }
                }
            }

            DashboardVacationViewModel viewModel = new DashboardVacationViewModel();
            // Invariant formatting, so 22.5 shows as "22.5" whatever the UI culture.
            viewModel.MainValue = totalVacation.ToString(CultureInfo.InvariantCulture);
            viewModel.MainLabel = Resources.Localization.Resx.Vacations;
            viewModel.SubLabel = olderApproved.ToString(CultureInfo.InvariantCulture) + " " + Resources.Localization.Resx.AreFromPreviousYear;
            // Built from localized words, with the second "of" lowercased before the year.
            viewModel.Period = string.Format("{0} {1} {2} {3} {4} {5}", Resources.Localization.Resx.Of, Resources.Localization.Resx.January, Resources.Localization.Resx.To, Resources.Localization.Resx.December, Resources.Localization.Resx.Of.ToLowerInvariant(), year);
            viewModel.Gauges = new List<DashboardVacationGaugeViewModel>
            {
                new DashboardVacationGaugeViewModel
                {
                    // All three gauges share the range from 0 to the available total. Balance can
                    // go negative when used days exceed it, and marked days can go beyond the end
                    // value.
                    Label = Resources.Localization.Resx.Balance,
                    Value = balance,
                    Color = "#ea843e",
                    StartValue = 0,
                    EndValue = totalVacation
                },
                new DashboardVacationGaugeViewModel
                {
                    Label = Resources.Localization.Resx.VacationsMarked,
                    Value = marked,
                    Color = "#7b92ca",
                    StartValue = 0,
                    EndValue = totalVacation
                },
                new DashboardVacationGaugeViewModel
                {
                    Label = Resources.Localization.Resx.ApprovedVacation,
                    Value = approved,
                    Color = "#9ccd5a",
                    StartValue = 0,
                    EndValue = totalVacation
                }
            };

            return viewModel;
        }

        public DashboardPerformanceViewModel LoadPerformance(Logic logic, Guid? selectedEmployeeId, DateTime selectedDate, int chartYear)
        {
            // A chart year of zero or below means the current year.
            if (chartYear <= 0)
            {
                chartYear = DateTime.Now.Year;
            }

            // A default date means the first day of the current month.
            if (selectedDate == default(DateTime))
            {
                selectedDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            }

            List<Guid> employeeIds = new List<Guid> { ResolveSingleEmployeeId(logic, selectedEmployeeId) };
            DateTime monthStart = new DateTime(selectedDate.Year, selectedDate.Month, 1);
            // The end is the last day at midnight, unlike the last-second bound in
            // LoadMonthlyResume; both bounds go to the Between filter as they are.
            DateTime monthEnd = monthStart.AddMonths(1).AddDays(-1);

            List<WorkResumeDto> workResumes = logic.CrudService.GetByFilters<WorkResumeDto>(
                new[] { CrudFilter.In("IdEmployee", employeeIds), CrudFilter.Between("Date", monthStart, monthEnd) },
                new[] { CrudOrderBy.Ascending("IdEmployee"), CrudOrderBy.Ascending("Date") });

            double attendanceRatio = 0d;
            double scheduleRatio = 0d;
            int totalDays = 0;
            double attendanceCount = 0d;
            double scheduleCount = 0d;

            foreach (WorkResumeDto workResume in workResumes)
            {
                // Only days with expected hours count. Example: 20 scheduled days, 18 with some
                // effective time and 15 fully completed give attendance 90 (third band) and
                // schedule 75 (second band). With no scheduled days both ratios are 0.
                if (workResume.MinWorkHoursTimeSpan > TimeSpan.Zero)
                {
                    totalDays++;

                    /* Assiduidade: employee showed up (effective > 0) */
                    if (workResume.EfectiveWorkHoursTimeSpan > TimeSpan.Zero)
                    {
                        attendanceCount++;
                    }

                    /* Cumprimento de um horário: full schedule completed (fullEffective >= min) */
                    if (workResume.FullEfectiveWorkHoursTimeSpan >= workResume.MinWorkHoursTimeSpan)
                    {
                        scheduleCount++;
                    }
                }
            }

            attendanceRatio = totalDays > 0 ? (attendanceCount / totalDays) * 100.0 : 0d;
            scheduleRatio = totalDays > 0 ? (scheduleCount / totalDays) * 100.0 : 0d;

            // MonthLabel is always formatted with the pt-PT culture, whatever the current UI
            // culture. The chart covers chartYear independently of the selected month.
            DashboardPerformanceViewModel viewModel = new DashboardPerformanceViewModel
            {
                MonthLabel = monthStart.ToString("MMMM yyyy", new CultureInfo("pt-PT")),
                ChartTitle = Resources.Localization.Resx.DelayTrend,
                ChartYear = chartYear,
                Gauges = new List<DashboardPerformanceGaugeViewModel>
                {
                    new DashboardPerformanceGaugeViewModel
                    {
                        Title = Resources.Localization.Resx.AverageAttendance,
                        Value = System.Math.Round(attendanceRatio, 0),
                        Color = GetColorByPercentage(attendanceRatio)
                    },
                    new DashboardPerformanceGaugeViewModel
                    {
                        Title = Resources.Localization.Resx.ComplianceWithSchedule,
                        Value = System.Math.Round(scheduleRatio, 0),
                        Color = GetColorByPercentage(scheduleRatio)
                    }
                },
                ChartData = BuildPerformanceChartData(logic, employeeIds, chartYear)
            };

            return viewModel;
        }

        private static List<DashboardPerformanceChartPointViewModel> BuildPerformanceChartData(Logic logic, List<Guid> employeeIds, int year)
        {
            // The chart always spans the whole calendar year, independent of the month used for
            // the gauges.
            DateTime startDate = new DateTime(year, 1, 1);
            DateTime endDate = new DateTime(year, 12, 31);

            List<WorkResumeDto> workResumes = logic.CrudService.GetByFilters<WorkResumeDto>(
                new[] { CrudFilter.In("IdEmployee", employeeIds), CrudFilter.Between("Date", startDate, endDate) },
                new[] { CrudOrderBy.Ascending("IdEmployee"), CrudOrderBy.Ascending("Date") });

            /* ── Average late minutes per month, over the days that had lateness ── */
            Dictionary<int, List<TimeSpan>> lateByMonth = new Dictionary<int, List<TimeSpan>>();
            // All twelve months are created up front, so indexing by Date.Month never misses and
            // months without lateness still produce a point.
            for (int m = 1; m <= 12; m++)
            {
                lateByMonth[m] = new List<TimeSpan>();
            }

            foreach (WorkResumeDto workResume in workResumes)
            {
                // Only late days are collected. Two late days of 10 and 20 minutes average 15; a
                // month with none plots 0.
                if (workResume.LateTimeTimeSpan > TimeSpan.Zero)
                {
                    lateByMonth[workResume.Date.Month].Add(workResume.LateTimeTimeSpan);
                }
            }

            // Short localized month names, read at index m - 1 for month m.
            string[] monthNames = new[] { Resources.Localization.Resx.January3, Resources.Localization.Resx.February3, Resources.Localization.Resx.March3, Resources.Localization.Resx.April3, Resources.Localization.Resx.May3, Resources.Localization.Resx.June3, Resources.Localization.Resx.July3, Resources.Localization.Resx.August3, Resources.Localization.Resx.September3, Resources.Localization.Resx.October3, Resources.Localization.Resx.November3, Resources.Localization.Resx.December3 };

            List<DashboardPerformanceChartPointViewModel> chartData = new List<DashboardPerformanceChartPointViewModel>();
            for (int m = 1; m <= 12; m++)
            {
                double lateAverageMinutes = lateByMonth[m].Count > 0
                    ? lateByMonth[m].Average(ts => ts.TotalMinutes)
                    : 0d;
                chartData.Add(new DashboardPerformanceChartPointViewModel
                {
                    Month = monthNames[m - 1],
                    Value = System.Math.Round(lateAverageMinutes, 0)
                });
            }

            return chartData;
        }

        private static string GetMonthLabel(int month)
        {
            // Months outside 1 to 12 give an empty label.
            switch (month)
            {
                case 1:
                    return Resources.Localization.Resx.January;
                case 2:
                    return Resources.Localization.Resx.February;
                case 3:
                    return Resources.Localization.Resx.March;
                case 4:
                    return Resources.Localization.Resx.April;
                case 5:
                    return Resources.Localization.Resx.May;
                case 6:
                    return Resources.Localization.Resx.June;
                case 7:
                    return Resources.Localization.Resx.July;
                case 8:
                    return Resources.Localization.Resx.August;
                case 9:
                    return Resources.Localization.Resx.September;
                case 10:
                    return Resources.Localization.Resx.October;
                case 11:
                    return Resources.Localization.Resx.November;
                case 12:
                    return Resources.Localization.Resx.December;
                default:
                    return string.Empty;
            }
        }

        public List<DashboardWeeklyReportRowViewModel> LoadWeeklyReport(Logic logic, Guid? selectedEmployeeId, int week, int year)
        {
            List<DashboardWeeklyReportRowViewModel> result = new List<DashboardWeeklyReportRowViewModel>();
            DateTime now = DateTime.Now;
            DateTime start, end;

            // ISO week mode. daysToMonday moves 4 January to the Thursday of its week, counting
            // Sunday as 7; the (week - 1) * 7 - 3 offset then steps whole weeks and back to that
            // week's Monday. Example: if 4 January is a Tuesday (2), the shift is 2 and reaches
            // Thursday 6; week 1 subtracts 3 to Monday 3, and week 2 adds 4 to Monday 10.
            if (week > 0 && year > 0)
            {
                DateTime jan4 = new DateTime(year, 1, 4);
                int daysToMonday = 4 - (jan4.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)jan4.DayOfWeek);
                DateTime monday = jan4.AddDays(daysToMonday).AddDays((week - 1) * 7 - 3);
                start = monday;
                // The range ends one second before the next Monday, so the loop below produces
                // seven days.
                end = monday.AddDays(7).AddSeconds(-1);
            }
            else
            {
                // Otherwise the range starts on the Sunday of the current week, since DayOfWeek
                // counts Sunday as 0, and keeps the current time of day. The loop still yields
                // seven days, and schedule lookups use day.Date.
                start = now.AddDays(-(int)now.DayOfWeek);
                end = start.AddDays(7).AddSeconds(-1);
            }

            Guid employeeId = ResolveSingleEmployeeId(logic, selectedEmployeeId);

            // Schedules come back keyed by date for the range; the positional arguments are passed
            // through unchanged.
            Dictionary<DateTime, ScheduleDto> schedules = logic.Core.GetSchedulesDictionary(
                employeeId, start, end, false, null, null, null, null, null,
                null, null, null, null, null, null, false, null, null);

            // IsToday compares day-and-month text in the same format as each row's Date.
            string todayString = now.ToString("dd/MM");

            for (DateTime day = start; day < end; day = day.AddDays(1))
            {
                string weekday = GetWeekdayShort(day.DayOfWeek);
                string dayDate = day.ToString("dd/MM");
                DashboardWeeklyReportRowViewModel row = new DashboardWeeklyReportRowViewModel
                {
                    Weekday = weekday,
                    Date = dayDate,
                    IsToday = dayDate == todayString
                };

                // A holiday overrides any schedule for that day, so such rows carry no hours and
                // no breaks.
                if (logic.Core.VerifyHolidays(day, logic.EmployeeDetails.Employee.IdEmployees))
                {
                    row.ScheduleName = Resources.Localization.Resx.Holiday;
                }
                else if (schedules.ContainsKey(day.Date))
                {
                    ScheduleDto schedule = schedules[day.Date];
                    // Breaks come from the auxiliary table by schedule id and are listed even when
                    // the employee has no schedule that day.
                    List<BreakDto> breaks = logic.AuxiliarTables.Breaks.Where(x => x.IdSchedules == schedule.IdSchedules).ToList();

                    if (schedule.EmployeeHasSchedule)
                    {
                        row.ScheduleName = schedule.Name;
                        // Shows entry to exit time, with the minimum work hours, formatted as a
                        // time of day, as the bold part.
                        row.ScheduleHoursPrefix = schedule.EntryHour.ToString("HH:mm") + " - " + schedule.ExitHour.ToString("HH:mm");
                        row.ScheduleHoursBold = schedule.MinWorkHours.ToString("HH:mm");
                    }
                    else
                    {
                        row.ScheduleName = Resources.Localization.Resx.WithoutSchedule;
                    }

                    if (breaks.Count > 0)
                    {
                        row.PauseLabel = Resources.Localization.Resx.Breaks + ":";
                        foreach (BreakDto breakDto in breaks)
                        {
                            row.Pauses.Add(new DashboardWeeklyPauseViewModel
                            {
                                HoursPrefix = $"{breakDto.ExitHour:HH:mm} - {breakDto.EntryHour:HH:mm}:",
                                HoursBold = $"{breakDto.Duration:HH:mm}"
                            });
                        }
                    }
                }
                else
                {
                    row.ScheduleName = Resources.Localization.Resx.WithoutSchedule;
                }

                result.Add(row);
            }

            return result;
        }

        private static string GetWeekdayShort(DayOfWeek day)
        {
            // Any value outside the seven named days gives an empty string.
            switch (day)
            {
                case DayOfWeek.Monday:
                    return Resources.Localization.Resx.Monday3;
                case DayOfWeek.Tuesday:
                    return Resources.Localization.Resx.Tuesday3;
                case DayOfWeek.Wednesday:
                    return Resources.Localization.Resx.Wednesday3;
                case DayOfWeek.Thursday:
                    return Resources.Localization.Resx.Thursday3;
                case DayOfWeek.Friday:
                    return Resources.Localization.Resx.Friday3;
                case DayOfWeek.Saturday:
                    return Resources.Localization.Resx.Saturday3;
                case DayOfWeek.Sunday:
                    return Resources.Localization.Resx.Sunday3;
                default:
                    return string.Empty;
            }
        }

        public string MaterializeWarningDocument(Logic logic, string clientId, Guid idWarningsDocuments)
        {
            // Returns null when the row is missing or holds no bytes. Otherwise the bytes are
            // written through the storage service under client and document id, and the storage's
            // return value is passed back.
            WarningDocumentDto document = logic.CrudService.Get<WarningDocumentDto>(idWarningsDocuments);
            if (document == null || document.DocumentBytes == null || document.DocumentBytes.Length == 0)
            {
                return null;
            }

            // A blank stored name is replaced by the id's text.
            string fileName = string.IsNullOrWhiteSpace(document.DocumentName) ? idWarningsDocuments.ToString() : document.DocumentName;
            return _warningDocumentStorage.WriteWarningDocument(clientId, idWarningsDocuments, document.DocumentBytes, fileName);
        }

        public (byte[] Bytes, string FileName, string ContentType)? ReadWarningDocumentBytes(Logic logic, string clientId, Guid idWarningsDocuments)
        {
            // Same presence check and file-name fallback as MaterializeWarningDocument.
            WarningDocumentDto document = logic.CrudService.Get<WarningDocumentDto>(idWarningsDocuments);
            if (document == null || document.DocumentBytes == null || document.DocumentBytes.Length == 0)
            {
                return null;
            }

            string fileName = string.IsNullOrWhiteSpace(document.DocumentName) ? idWarningsDocuments.ToString() : document.DocumentName;
            // The storage copy is preferred. A null from storage falls back to the database bytes,
            // so content comes back whenever the row has bytes.
            byte[] bytes = _warningDocumentStorage.ReadWarningDocument(clientId, idWarningsDocuments, fileName);
            if (bytes == null)
            {
                bytes = document.DocumentBytes;
            }

            string contentType = ResolveDocumentContentType(fileName);
            return (bytes, fileName, contentType);
        }

        private static string ResolveDocumentContentType(string fileName)
        {
            // Uses the extension lowercased without its dot, so "Report.PDF" maps to
            // application/pdf. A missing or unlisted extension gives application/octet-stream.
            string extension = System.IO.Path.GetExtension(fileName)?.TrimStart('.').ToLowerInvariant();
            switch (extension)
            {
                case "pdf":
                    return "application/pdf";
                case "png":
                    return "image/png";
                case "jpg":
                case "jpeg":
                    return "image/jpeg";
                case "gif":
                    return "image/gif";
                case "doc":
                    return "application/msword";
                case "docx":
                    return "application/vnd.openxmlformats-officedocument.wordprocessingml.document";
                case "xls":
                    return "application/vnd.ms-excel";
                case "xlsx":
                    return "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                default:
                    return "application/octet-stream";
            }
        }

        public void MarkWarningDocumentDownloaded(Logic logic, Guid documentEmployeeId)
        {
            // An unknown id does nothing. Otherwise the row is flagged as downloaded with the
            // local time and saved, and a repeated call overwrites the earlier timestamp.
            WarningDocumentEmployeeDto row = logic.CrudService.Get<WarningDocumentEmployeeDto>(documentEmployeeId);
            if (row == null)
            {
                return;
            }

            row.Download = true;
            row.DateDownload = DateTime.Now;
            logic.CrudService.Update(row);
        }

        public void MarkWarningDocumentRead(Logic logic, Guid documentEmployeeId)
        {
            // Same pattern for the per-document read flag. The id is the DocumentEmployeeId that
            // LoadWarnings exposes when HasReadTracking is set.
            WarningDocumentEmployeeDto row = logic.CrudService.Get<WarningDocumentEmployeeDto>(documentEmployeeId);
            if (row == null)
            {
                return;
            }

            row.Readed = true;
            row.DateReaded = DateTime.Now;
            logic.CrudService.Update(row);
        }

        public void MarkWarningRead(Logic logic, Guid warningReadConfirmId)
        {
            // Same pattern for per-warning confirmation. The id is the WarningReadConfirmId that
            // LoadWarnings exposes for non-admins on warnings without documents.
            EmployeeWarningDto row = logic.CrudService.Get<EmployeeWarningDto>(warningReadConfirmId);
            if (row == null)
            {
                return;
            }

            row.Readed = true;
            row.DateReaded = DateTime.Now;
            logic.CrudService.Update(row);
        }

        public void MarkMailRead(Logic logic, Guid idMailBox)
        {
            // An unknown id does nothing. Otherwise Readed is set to 1, the value LoadMail counts
            // as read, with no timestamp.
            MailBoxDto mail = logic.CrudService.Get<MailBoxDto>(idMailBox);
            if (mail == null)
            {
                return;
            }

            mail.Readed = 1;
            logic.CrudService.Update(mail);
        }
    }
}

/*
 * Turns the work-resume report into the tables that the day-resume pages bind. The employee
 * selection is converted to Guids, and WorkResumeReport builds one report from the caller's flags.
 * The day list can then be narrowed to days with errors. Each view-model list of the report
 * becomes its own DataTable. Every ref table is replaced by a new one, so tables the caller passes
 * in are never read or kept.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using track.application.Interfaces;

namespace track.application.Reporting
{
    public partial class logicReportGeneral
    {
        /// <summary>
        /// The day resume of the selected employees as tables: every day with its movements and
        /// hours, then the days with absences (the details), with extra hours, with delays and with
        /// faults, each with the employees it holds, and the employees' totals. The rows are those of
        /// WorkResumeReport.GetWorkResumeReport for the same flags; onlyWithErrors keeps the days
        /// that have errors.
        /// </summary>
        public static void ConsultData(
            ILogicContext pLogic,
            ArrayList selectedIdEmployees,
            DateTime searchStart,
            DateTime searchStop,
            bool showColor,
            bool showAbsenceDetails,
            bool showAbsenceCode,
            bool showAbsenceOnlyName,
            bool showMovementsDetails,
            bool showMovementsDetailsInObservations,
            ref DataTable result,
            ref DataTable resultAbsences,
            ref DataTable resultExtraHours,
            ref DataTable resultDelays,
            ref DataTable resultFaults,
            ref DataTable selectedEmployees,
            ref DataTable selectedEmployeesAbsences,
            ref DataTable selectedEmployeesExtraHours,
            ref DataTable selectedEmployeesDelays,
            ref DataTable selectedEmployeesFaults,
            ref DataTable totals,
            bool randomId = false,
            bool getParamExtraHours = false,
            bool showMovementsOrigin = false,
            bool showZones = false,
            bool includeLateOnFault = false,
            bool paramExtraHoursFormatHHmm = false,
            bool extraHoursSaturdaySundayHolidayHasDayOff = false,
            bool getResume = false,
            bool onlyWithErrors = false,
            bool ignorePortalDemo = false)
        {
            // The ArrayList selection becomes the Guid list that GetWorkResumeReport takes.
            var ids = ReportDataTables.ToGuidList(selectedIdEmployees);
            // The flags are passed by position in the order of GetWorkResumeReport's parameters.
            // They are all bool, so swapping two of them still compiles but silently exchanges the
            // options.
            var report = new WorkResumeReport(pLogic).GetWorkResumeReport(ids, searchStart, searchStop,
                showColor, showAbsenceDetails, showAbsenceCode, showAbsenceOnlyName, showMovementsDetails,
                showMovementsDetailsInObservations, randomId, getParamExtraHours, showMovementsOrigin, showZones,
                includeLateOnFault, paramExtraHoursFormatHHmm, extraHoursSaturdaySundayHolidayHasDayOff, getResume);

            // Only the day table is narrowed by onlyWithErrors. The absence, extra-hour, delay and
            // fault tables and the per-employee tables below still come from the whole report, so
            // they can hold days missing from result.
            var days = onlyWithErrors ? report.DayViewModel.Where(d => d.HasErrors).ToList() : report.DayViewModel;

            // Each ref table is overwritten with a table built from its view-model list, whatever
            // the caller passed in.
            result = ReportDataTables.ToDataTable(days);
            resultDelays = ReportDataTables.ToDataTable(report.DayDelaysViewModel);
            resultExtraHours = ReportDataTables.ToDataTable(report.DayExtraHoursViewModel);
            resultFaults = ReportDataTables.ToDataTable(report.DayFaultsViewModel);
            resultAbsences = ReportDataTables.ToDataTable(report.DayAbsencesViewModel);
            selectedEmployees = ReportDataTables.ToDataTable(report.SelectedEmployees);
            selectedEmployeesDelays = ReportDataTables.ToDataTable(report.SelectedEmployeesDelays);
            selectedEmployeesExtraHours = ReportDataTables.ToDataTable(report.SelectedEmployeesExtraHours);
            selectedEmployeesFaults = ReportDataTables.ToDataTable(report.SelectedEmployeesFaults);
            selectedEmployeesAbsences = ReportDataTables.ToDataTable(report.SelectedEmployeesAbsences);
            totals = ReportDataTables.ToDataTable(report.Totals);
        }
    }
}

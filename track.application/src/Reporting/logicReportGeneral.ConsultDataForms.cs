using System;
using System.Collections;
using System.Data;
using track.application.Interfaces;

namespace track.application.Reporting
{
    /// <summary>
    /// The other forms in which the portal's day-resume pages call ConsultData; each gives the tables of
    /// the eleven-table form that its callers read, in the places they read them.
    /// </summary>
    public partial class logicReportGeneral
    {
        /// <summary>
        /// The thirteen-table form of the daily summary and actual-work pages: the days (result), the
        /// selected employees and the employees' totals (allHoursPackage, read by the summary report),
        /// the days with extra hours and with absences; the other tables are left as the caller gave them.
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
            ref DataTable movementsPresAbs,
            ref DataTable movementsPresAbsErrors,
            ref DataTable movementsErrors,
            ref DataTable implicitAbsences,
            ref DataTable movementsAnticipated,
            ref DataTable result,
            ref DataTable selectedEmployees,
            ref DataTable extraHours,
            ref DataTable extraHoursLate,
            ref DataTable unmarked,
            ref DataTable unmarkedLate,
            ref DataTable anticipatedLate,
            ref DataTable allHoursPackage,
            bool randomId,
            bool getParamExtraHours,
            bool showMovementsOrigin,
            bool showZones,
            bool includeLateOnFault,
            bool paramExtraHoursFormatHHmm,
            bool extraHoursSaturdaySundayHolidayHasDayOff,
            bool getResume,
            bool onlyWithErrors,
            bool ignorePortalDemo)
        {
            DataTable delays = null, faults = null, selectedDelays = null, selectedExtraHours = null, selectedFaults = null, selectedAbsences = null;
            ConsultData(pLogic, selectedIdEmployees, searchStart, searchStop, showColor, showAbsenceDetails, showAbsenceCode,
                showAbsenceOnlyName, showMovementsDetails, showMovementsDetailsInObservations,
                ref result, ref implicitAbsences, ref extraHours, ref delays, ref faults, ref selectedEmployees,
                ref selectedAbsences, ref selectedExtraHours, ref selectedDelays, ref selectedFaults, ref allHoursPackage,
                randomId, getParamExtraHours, showMovementsOrigin, showZones, includeLateOnFault, paramExtraHoursFormatHHmm,
                extraHoursSaturdaySundayHolidayHasDayOff, getResume, onlyWithErrors, ignorePortalDemo);
        }

        /// <summary>
        /// The ten-table form of the day-resume movements and zones pages: the days (dailyResume) and the
        /// selected employees; showZoneTransfers gives each day's movements with their zones. The other
        /// tables come back empty, and the other options are those the pages pass off.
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
            out DataTable dailyResume,
            out DataTable hourMeters,
            out DataTable depCosts,
            out DataTable occurrencesRule,
            out DataTable costsExtraWeek,
            out DataTable selectedEmployees,
            out DataTable timeTable,
            out DataTable digitalTimeTable,
            out DataTable clockingsTable,
            out DataTable abonosRule,
            bool checkExtensionDays = false,
            bool mergeMultipleZones = false,
            bool showRestInFeelTheWork = false,
            bool showZoneTransfers = false,
            bool showTruncatedPeriods = false,
            bool checkActingToExiting = false,
            bool timesByAccess = false,
            bool allowEmptyLocation = false,
            bool throwErrorOnCompanyDifference = false,
            bool considerMinimalPeriods = false)
        {
            dailyResume = new DataTable();
            selectedEmployees = new DataTable();
            DataTable delays = null, extraHours = null, faults = null, absences = null, totals = null;
            DataTable selectedDelays = null, selectedExtraHours = null, selectedFaults = null, selectedAbsences = null;
            ConsultData(pLogic, selectedIdEmployees, searchStart, searchStop, showColor, showAbsenceDetails, showAbsenceCode,
                showAbsenceOnlyName, showMovementsDetails, showMovementsDetailsInObservations,
                ref dailyResume, ref absences, ref extraHours, ref delays, ref faults, ref selectedEmployees,
                ref selectedAbsences, ref selectedExtraHours, ref selectedDelays, ref selectedFaults, ref totals,
                showZones: showZoneTransfers);
            hourMeters = new DataTable();
            depCosts = new DataTable();
            occurrencesRule = new DataTable();
            costsExtraWeek = new DataTable();
            timeTable = new DataTable();
            digitalTimeTable = new DataTable();
            clockingsTable = new DataTable();
            abonosRule = new DataTable();
        }

        /// <summary>
        /// The out form of the eleven-table ConsultData used by the monthly time sheet: the same tables
        /// in the same places. useForPrintMonthlyTimeSheet keeps every day of the range (the sheet
        /// prints one line a day), which the day resume already does; the other options are those the
        /// page passes off.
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
            out DataTable result,
            out DataTable resultAbsences,
            out DataTable resultExtraHours,
            out DataTable resultDelays,
            out DataTable resultFaults,
            out DataTable selectedEmployees,
            out DataTable selectedEmployeesAbsences,
            out DataTable selectedEmployeesExtraHours,
            out DataTable selectedEmployeesDelays,
            out DataTable selectedEmployeesFaults,
            out DataTable totals,
            bool randomId,
            bool useForPrintMonthlyTimeSheet,
            bool exportToExcel = false,
            bool scouting = false,
            bool employeeData = false,
            bool decimalHours = false,
            bool considerChangeLimitEdit = false)
        {
            result = resultDelays = resultExtraHours = resultFaults = resultAbsences = selectedEmployees = null;
            selectedEmployeesDelays = selectedEmployeesExtraHours = selectedEmployeesFaults = selectedEmployeesAbsences = totals = null;
            ConsultData(pLogic, selectedIdEmployees, searchStart, searchStop, showColor, showAbsenceDetails, showAbsenceCode,
                showAbsenceOnlyName, showMovementsDetails, showMovementsDetailsInObservations,
                ref result, ref resultAbsences, ref resultExtraHours, ref resultDelays, ref resultFaults, ref selectedEmployees,
                ref selectedEmployeesAbsences, ref selectedEmployeesExtraHours, ref selectedEmployeesDelays, ref selectedEmployeesFaults,
                ref totals, randomId);
        }
    }
}

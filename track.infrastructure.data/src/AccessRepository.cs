/*
 * Soft-deletes access schedule rows for employees, groups and visitors by stamping deletedAt with
 * the current time. Each method builds one shared FROM/WHERE body and embeds it in both an UPDATE
 * and a SELECT, so the two statements always address the same rows. The UPDATE, the SELECT, the
 * table name and its key column are then handed to GenericRepository.UpdateDeleteCustom, and its
 * bool is returned. The time-zone methods match a schedule by its time zone; the device methods
 * match by device plus an optional door or floor filter from BuildScheduleAccessFilter.
 */
using Dapper;
using System;
using track.application.Helpers;
using track.application.Interfaces;
using track.domain.Entities;

namespace track.infrastructure.data.Repositories
{
    public class AccessRepository : IAccessRepository
    {
        private readonly GenericRepository _repository;

        public AccessRepository(GenericRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// Only live rows that overlap the period are taken: a row lying wholly inside it, or a row
        /// containing the period's start or end. For a request from day 10 to day 20, a row from
        /// day 12 to 18 matches the first clause and a row from day 5 to 15 contains day 10. A row
        /// from day 1 to 30 contains both ends, while a row from day 21 to 25 matches nothing and
        /// is kept.
        /// </summary>
        public bool DeleteEmployeeScheduleByTimeZone(Guid employeeId, Guid timeZoneId, DateTime startDate, DateTime endDate)
        {
            // The body ends with the statement terminator, so it must stay the last text of both
            // the UPDATE and the SELECT that embed it.
            string queryBody = $@"
                FROM TimeZonesEmployeesSchedules as ud
                WHERE ud.deletedAt IS NULL 
                AND ud.idEmployees = '{employeeId}' AND ud.idTimeZones = '{timeZoneId}'  
                AND ( (ud.startDate >= '{DateTimeHelper.DateTimeToString(startDate)}' AND ud.endDate <= '{DateTimeHelper.DateTimeToString(endDate)}')
                    OR
                    ('{DateTimeHelper.DateTimeToString(startDate)}' BETWEEN ud.startDate AND ud.endDate)
                    OR
                    ('{DateTimeHelper.DateTimeToString(endDate)}' BETWEEN ud.startDate AND ud.endDate)
                );";

            // SET DATEFORMAT ymd makes SQL Server read the date literals in the body as
            // year-month-day. The UPDATE targets the alias ud, so it changes exactly the rows the
            // body selects.
            string sqlQuery = $@"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '{DateTimeHelper.DateTimeNowToString()}'
                {queryBody}";

            string sqlSelect = $@"
                SET DATEFORMAT ymd;
                SELECT ud.*
                {queryBody}";

			return _repository.UpdateDeleteCustom(sqlQuery, "idTimeZonesEmployeesSchedules", "TimeZonesEmployeesSchedules", sqlSelect, null, false);
        }

        /// <summary>
        /// Same overlap rule and statements as the employee method, applied to group schedules
        /// matched by idGroups.
        /// </summary>
        public bool DeleteGroupScheduleByTimeZone(Guid groupId, Guid timeZoneId, DateTime startDate, DateTime endDate)
        {
            string queryBody = $@"
                FROM TimeZonesGroupsSchedules as ud
                WHERE ud.deletedAt IS NULL 
                AND ud.idGroups = '{groupId}' AND ud.idTimeZones = '{timeZoneId}'  
                AND ( (ud.startDate >= '{DateTimeHelper.DateTimeToString(startDate)}' AND ud.endDate <= '{DateTimeHelper.DateTimeToString(endDate)}')
                    OR
                    ('{DateTimeHelper.DateTimeToString(startDate)}' BETWEEN ud.startDate AND ud.endDate)
                    OR
                    ('{DateTimeHelper.DateTimeToString(endDate)}' BETWEEN ud.startDate AND ud.endDate)
                );";

            string sqlQuery = $@"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '{DateTimeHelper.DateTimeNowToString()}'
                {queryBody}";

            string sqlSelect = $@"
                SET DATEFORMAT ymd;
                SELECT ud.*
                {queryBody}";

			return _repository.UpdateDeleteCustom(sqlQuery, "idTimeZonesGroupsSchedules", "TimeZonesGroupsSchedules", sqlSelect, null, false);
        }

        /// <summary>
        /// Same as the group method, but for visitor schedules matched by idVisitors.
        /// </summary>
        public bool DeleteVisitorScheduleByTimeZone(Guid visitorId, Guid timeZoneId, DateTime startDate, DateTime endDate)
        {
            string queryBody = $@"
                FROM TimeZonesVisitorsSchedules as ud
                WHERE ud.deletedAt IS NULL 
                AND ud.idVisitors = '{visitorId}' AND ud.idTimeZones = '{timeZoneId}'  
                AND ( (ud.startDate >= '{DateTimeHelper.DateTimeToString(startDate)}' AND ud.endDate <= '{DateTimeHelper.DateTimeToString(endDate)}')
                    OR
                    ('{DateTimeHelper.DateTimeToString(startDate)}' BETWEEN ud.startDate AND ud.endDate)
                    OR
                    ('{DateTimeHelper.DateTimeToString(endDate)}' BETWEEN ud.startDate AND ud.endDate)
                );";

            string sqlQuery = $@"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '{DateTimeHelper.DateTimeNowToString()}'
                {queryBody}";

            string sqlSelect = $@"
                SET DATEFORMAT ymd;
                SELECT ud.*
                {queryBody}";

			return _repository.UpdateDeleteCustom(sqlQuery, "idTimeZonesVisitorsSchedules", "TimeZonesVisitorsSchedules", sqlSelect, null, false);
        }

        /// <summary>
        /// Matches schedules by device instead of time zone. doorsInbio and floorsInEc16 can narrow
        /// the deletion to certain doors or floors; when both are zero or less, every overlapping
        /// schedule of the employee on that device is removed.
        /// </summary>
        public bool DeleteEmployeeScheduleByDevice(Guid employeeId, Guid deviceId, DateTime startDate, DateTime endDate, int doorsInbio, int floorsInEc16 = 0)
        {
            string doorFilter = BuildScheduleAccessFilter(doorsInbio, floorsInEc16);

            // The door or floor fragment is appended after the closing parenthesis of the overlap
            // test. A non-empty fragment therefore has to supply its own leading AND, as the door
            // branch does.
            string queryBody = $@"
                FROM TimeZonesEmployeesSchedules as ud
                WHERE ud.deletedAt IS NULL 
                AND ud.idEmployees = '{employeeId}' AND ud.idDevices = '{deviceId}'  
                AND ( (ud.startDate >= '{DateTimeHelper.DateTimeToString(startDate)}' AND ud.endDate <= '{DateTimeHelper.DateTimeToString(endDate)}')
                    OR
                    ('{DateTimeHelper.DateTimeToString(startDate)}' BETWEEN ud.startDate AND ud.endDate)
                    OR
                    ('{DateTimeHelper.DateTimeToString(endDate)}' BETWEEN ud.startDate AND ud.endDate)
                ) {doorFilter};";

            string sqlQuery = $@"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '{DateTimeHelper.DateTimeNowToString()}'
                {queryBody}";

            string sqlSelect = $@"
                SET DATEFORMAT ymd;
                SELECT ud.*
                {queryBody}";

			return _repository.UpdateDeleteCustom(sqlQuery, "idTimeZonesEmployeesSchedules", "TimeZonesEmployeesSchedules", sqlSelect, null, false);
        }

        /// <summary>
        /// Group counterpart of DeleteEmployeeScheduleByDevice, with the same door and floor
        /// handling.
        /// </summary>
        public bool DeleteGroupScheduleByDevice(Guid groupId, Guid deviceId, DateTime startDate, DateTime endDate, int doorsInbio, int floorsInEc16 = 0)
        {
            string doorFilter = BuildScheduleAccessFilter(doorsInbio, floorsInEc16);

			string queryBody = $@"
                FROM TimeZonesGroupsSchedules as ud
                WHERE ud.deletedAt IS NULL 
                AND ud.idGroups = '{groupId}' AND ud.idDevices = '{deviceId}'  
                AND ( (ud.startDate >= '{DateTimeHelper.DateTimeToString(startDate)}' AND ud.endDate <= '{DateTimeHelper.DateTimeToString(endDate)}')
                    OR
                    ('{DateTimeHelper.DateTimeToString(startDate)}' BETWEEN ud.startDate AND ud.endDate)
                    OR
                    ('{DateTimeHelper.DateTimeToString(endDate)}' BETWEEN ud.startDate AND ud.endDate)
                ) {doorFilter};";

            string sqlQuery = $@"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '{DateTimeHelper.DateTimeNowToString()}'
                {queryBody}";

            string sqlSelect = $@"
                SET DATEFORMAT ymd;
                SELECT ud.*
                {queryBody}";

			return _repository.UpdateDeleteCustom(sqlQuery, "idTimeZonesGroupsSchedules", "TimeZonesGroupsSchedules", sqlSelect, null, false);
        }

        /// <summary>
        /// Visitor counterpart of the device methods, matched by idVisitors and device.
        /// </summary>
        public bool DeleteVisitorScheduleByDevice(Guid visitorId, Guid deviceId, DateTime startDate, DateTime endDate, int doorsInbio, int floorsInEc16 = 0)
        {
            string doorFilter = BuildScheduleAccessFilter(doorsInbio, floorsInEc16);

            string queryBody = $@"
                FROM TimeZonesVisitorsSchedules as ud
                WHERE ud.deletedAt IS NULL 
                AND ud.idVisitors = '{visitorId}' AND ud.idDevices = '{deviceId}'  
                AND ( (ud.startDate >= '{DateTimeHelper.DateTimeToString(startDate)}' AND ud.endDate <= '{DateTimeHelper.DateTimeToString(endDate)}')
                    OR
                    ('{DateTimeHelper.DateTimeToString(startDate)}' BETWEEN ud.startDate AND ud.endDate)
                    OR
                    ('{DateTimeHelper.DateTimeToString(endDate)}' BETWEEN ud.startDate AND ud.endDate)
                ) {doorFilter};";

            string sqlQuery = $@"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '{DateTimeHelper.DateTimeNowToString()}'
                {queryBody}";

            string sqlSelect = $@"
                SET DATEFORMAT ymd;
                SELECT ud.*
                {queryBody}";

			return _repository.UpdateDeleteCustom(sqlQuery, "idTimeZonesVisitorsSchedules", "TimeZonesVisitorsSchedules", sqlSelect, null, false);
        }

        /// <summary>
        /// Unlike the other methods, this one has no end date and no group filter. It deletes every
        /// live group access schedule row of the time zone whose date is on or after fromDate.
        /// </summary>
        public bool DeleteGroupAccessSchedule(Guid timeZoneId, DateTime fromDate)
        {
	        string queryBody = $@"
                FROM GroupsAccessSchedules as ud
                WHERE ud.deletedAt IS NULL 
                AND ud.idTimeZones = '{timeZoneId}' AND ud.date >= '{DateTimeHelper.DateTimeToString(fromDate)}';";

            string sqlQuery = $@"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '{DateTimeHelper.DateTimeNowToString()}'
                {queryBody}";

            string sqlSelect = $@"
                SET DATEFORMAT ymd;
                SELECT ud.*
                {queryBody}";

			return _repository.UpdateDeleteCustom(sqlQuery, "idGroupsAccessSchedules", "GroupsAccessSchedules", sqlSelect, null, false);
        }

		/// <summary>
		/// Builds the optional extra condition for the device methods. A positive floor value wins:
		/// when both arguments are positive, only the floor filter is returned and doorsInbio is
		/// ignored. Otherwise, a positive door value gives an IN list over the doorsInBio column
		/// built by InbioDoorsHelper. Zero or negative values give an empty string, so no condition
		/// is added.
		/// </summary>
		private static string BuildScheduleAccessFilter(int doorsInbio, int floorsInEc16)
		{
			if (floorsInEc16 > 0)
			{
				// The column name floorsInEc16 is passed to Ec16FloorsHelper, which builds the
				// floor condition.
				return Ec16FloorsHelper.GetEc16FloorsSqlFilter("floorsInEc16", floorsInEc16);
			}

			if (doorsInbio > 0)
			{
				return $"AND doorsInBio in ({InbioDoorsHelper.GetDoorsInbioToQuery(doorsInbio)})";
			}

			return string.Empty;
		}


    }
}

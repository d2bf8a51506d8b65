/*
 * Builds three encoded ZK timezone strings from rows of per-day schedule ids. For each row, the id
 * in each weekday column and in the holiday column is resolved through the caller's loadSchedule
 * delegate, and the result is appended as a block to that day's collection. The eight collections
 * are then placed in one Hashtable keyed by day and passed to GetTZStringZK with indexes 1, 2 and
 * 3, giving one string per timezone. An empty schedules input still yields three strings built
 * from empty collections.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using track.domain.Entities;

namespace track.application.Models
{
    /// <summary>Constrói as três linhas codificadas ZK (timezones 1–3) com N=seleções com horário válido.</summary>
    public static class ZkAttendanceTimezoneBuilder
    {
        /// <param name="loadSchedule">Carrega o horário de acesso para o folder. Se devolver <c>null</c>, a seleção não entra em N nem nas linhas.</param>
        public static string[] BuildBlocks(
            IEnumerable<TimeZoneScheduleDto> schedules,
            Func<Guid, AccessScheduleDto?> loadSchedule)
        {
            // The holiday collection goes in under the int key 7, while the weekdays use DayOfWeek
            // keys. A boxed int and a boxed enum never compare equal as Hashtable keys, so code
            // that reads the holiday entry must use the int 7.
            var myHashListSec = new Hashtable();
            var scheduleListMonday = new ZkDayScheduleBlockCollection();
            var scheduleListTuesday = new ZkDayScheduleBlockCollection();
            var scheduleListWednesday = new ZkDayScheduleBlockCollection();
            var scheduleListThursday = new ZkDayScheduleBlockCollection();
            var scheduleListFriday = new ZkDayScheduleBlockCollection();
            var scheduleListSaturday = new ZkDayScheduleBlockCollection();
            var scheduleListSunday = new ZkDayScheduleBlockCollection();
            var scheduleListHoliday = new ZkDayScheduleBlockCollection();

            // Blocks are appended in the order the rows are enumerated, so row order sets the
            // order within each day's collection.
            foreach (var row in schedules)
            {
                AddBlock(row.Mon, DayOfWeek.Monday, scheduleListMonday, loadSchedule);
                AddBlock(row.Tue, DayOfWeek.Tuesday, scheduleListTuesday, loadSchedule);
                AddBlock(row.Wed, DayOfWeek.Wednesday, scheduleListWednesday, loadSchedule);
                AddBlock(row.Thu, DayOfWeek.Thursday, scheduleListThursday, loadSchedule);
                AddBlock(row.Fri, DayOfWeek.Friday, scheduleListFriday, loadSchedule);
                AddBlock(row.Sat, DayOfWeek.Saturday, scheduleListSaturday, loadSchedule);
                AddBlock(row.Sun, DayOfWeek.Sunday, scheduleListSunday, loadSchedule);
                // The value 7 lies outside DayOfWeek's defined 0–6 range. The cast only carries
                // the holiday day number, which AddBlock writes out as the int 7.
                AddBlock(row.Hol, (DayOfWeek)7, scheduleListHoliday, loadSchedule);
            }

            // Each key is added exactly once, so Hashtable.Add never meets a duplicate key here.
            myHashListSec.Add(DayOfWeek.Monday, scheduleListMonday);
            myHashListSec.Add(DayOfWeek.Tuesday, scheduleListTuesday);
            myHashListSec.Add(DayOfWeek.Wednesday, scheduleListWednesday);
            myHashListSec.Add(DayOfWeek.Thursday, scheduleListThursday);
            myHashListSec.Add(DayOfWeek.Friday, scheduleListFriday);
            myHashListSec.Add(DayOfWeek.Saturday, scheduleListSaturday);
            myHashListSec.Add(DayOfWeek.Sunday, scheduleListSunday);
            myHashListSec.Add(7, scheduleListHoliday);

            // A default-constructed instance serves only to call GetTZStringZK.
            var helper = new ZkDayScheduleBlock();
            return new[]
            {
                helper.GetTZStringZK(myHashListSec, 1),
                helper.GetTZStringZK(myHashListSec, 2),
                helper.GetTZStringZK(myHashListSec, 3)
            };
        }

        private static void AddBlock(
            Guid? scheduleId,
            DayOfWeek day,
            ZkDayScheduleBlockCollection collection,
            Func<Guid, AccessScheduleDto?> loadSchedule)
        {
            // A null or empty id is skipped before loadSchedule is called, so the delegate only
            // ever receives real ids.
            if (scheduleId == null || scheduleId == Guid.Empty)
                return;

            // There is no caching, so an id used on several days is loaded once per day per row. A
            // null result drops that block.
            var accessSchedule = loadSchedule(scheduleId.Value);
            if (accessSchedule == null)
                return;

            // The day is stored as its int value, so Sunday becomes 0, Monday 1, Saturday 6 and
            // the holiday slot 7. The schedule id is passed as its string form.
            collection.Add(new ZkDayScheduleBlock(
                accessSchedule.IdAccessSchedules.ToString(),
                accessSchedule.Code,
                accessSchedule.Name,
                (int)day,
                accessSchedule.Start,
                accessSchedule.Stop));
        }
    }
}

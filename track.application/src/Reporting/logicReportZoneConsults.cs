/*
 * Lists the movements made in chosen zones over a date range, one row per movement, for two report
 * consults. Both consults call ZoneMovements.Load. Load builds a zone-name map and the
 * selectedZones table from dtZones, reads every movement in the range from the movement
 * repository, and keeps only those in the wanted zones. It then sorts them by employee number and
 * time and turns them into Row objects. The per-zone consult also reduces those rows to one entry
 * per employee.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using track.application.Interfaces;
using track.application.Models;
using track.application.ReportViewModel;

namespace track.application.Reporting
{
    /// <summary>
    /// The movements made in the selected zones, one row each: the employee, the zone, the
    /// movement type and the time. The zones come as ids with dtZones naming them; its Guid.Empty
    /// row stands for every zone.
    /// </summary>
    public class logicReportMovementsByZone
    {
        public static void ConsultData(ILogicContext pLogic, ArrayList selectedIdZones, DataTable dtZones, DateTime searchStart, DateTime searchStop,
            ref DataTable result, ref DataTable selectedZones)
        {
            // Load sets selectedZones through its out parameter, so that table comes from dtZones
            // and not from the movements.
            var rows = ZoneMovements.Load(pLogic, selectedIdZones, dtZones, searchStart, searchStop, out selectedZones);
            result = ReportDataTables.ToDataTable(rows);
        }
    }

    /// <summary>
    /// The same movements as logicReportMovementsByZone, for the report that adds them up per
    /// zone, with the employees that made them.
    /// </summary>
    public class logicReportAccumulatedPerZone
    {
        public static void ConsultData(ILogicContext pLogic, ArrayList selectedIdZones, DataTable dtZones, DateTime searchStart, DateTime searchStop,
            ref DataTable result, ref DataTable selectedZones, ref DataTable selectedEmployees)
        {
            var rows = ZoneMovements.Load(pLogic, selectedIdZones, dtZones, searchStart, searchStop, out selectedZones);
            result = ReportDataTables.ToDataTable(rows);
            // Makes one employee per distinct IdEmployees, copying its details from the first row
            // of the group, ordered by Number; no movements gives an empty table.
            selectedEmployees = ReportDataTables.ToDataTable(rows
                .GroupBy(r => r.IdEmployees)
                .Select(g => new WorkResumeEmployeeViewModel
                {
                    IdEmployee = g.Key,
                    Number = g.First().Number,
                    Name = g.First().Name,
                    Department = g.First().Department,
                    RhEmployeeNumber = g.First().RhEmployeeNumber
                })
                .OrderBy(e => e.Number));
        }
    }

    internal static class ZoneMovements
    {
        /// <summary>
        /// A flat record whose properties become the result table's columns.
        /// </summary>
        internal sealed class Row
        {
            public Guid IdEmployees { get; set; }
            public int Number { get; set; }
            public string Name { get; set; }
            public string RhEmployeeNumber { get; set; }
            public string Department { get; set; }
            public Guid IdZones { get; set; }
            public string Zone { get; set; }
            public string MovementName { get; set; }
            /// <summary>
            /// The movement time as "yyyy-MM-dd HH:mm:ss" text; DateTime keeps the same moment as a
            /// value.
            /// </summary>
            public string Date { get; set; }
            public DateTime DateTime { get; set; }
        }

        public static List<Row> Load(ILogicContext logic, ArrayList selectedIdZones, DataTable dtZones, DateTime start, DateTime stop, out DataTable selectedZones)
        {
            var zoneIds = ReportDataTables.ToGuidList(selectedIdZones);
            // Either no ids or Guid.Empty among them selects all zones; for example [Guid.Empty,
            // A] means all zones, and A adds nothing.
            bool allZones = zoneIds.Count == 0 || zoneIds.Contains(Guid.Empty);
            var zoneNames = new Dictionary<Guid, string>();
            // Clone copies only the columns; a null dtZones gives an empty table with no columns.
            selectedZones = dtZones?.Clone() ?? new DataTable();
            if (dtZones != null)
            {
                foreach (DataRow zone in dtZones.Rows)
                {
                    // Rows with an unparsable or empty idZones are skipped, so the all-zones row
                    // never reaches zoneNames or selectedZones.
                    if (!Guid.TryParse(Convert.ToString(zone["idZones"]), out var id) || id == Guid.Empty)
                        continue;

                    // If an id appears twice, the later row's name wins.
                    zoneNames[id] = Convert.ToString(zone["name"]);
                    if (allZones || zoneIds.Contains(id))
                        selectedZones.ImportRow(zone);
                }
            }

            // Every movement in the range is read regardless of zone; zone filtering happens
            // afterwards in memory, and a null list counts as empty.
            var movements = logic.MovementRepository.GetAggregateList(new MovementAggregateFilter
            {
                StartDate = start,
                EndDate = stop,
                OnlyTimeMovements = false,
                ApprovedFilter = 0
            }) ?? new List<Dtos.Aggregates.MovementAggregateDto>();

            // With all zones, a movement is kept if dtZones named no zones or named its zone. With
            // chosen ids, only those ids count, even ones dtZones does not name; their Zone falls
            // back to the movement's own zone name or empty.
            return movements
                .Where(m => m.Movement != null && m.Employee != null && m.Movement.IdZones.HasValue && m.Movement.IdZones != Guid.Empty)
                .Where(m => allZones ? zoneNames.Count == 0 || zoneNames.ContainsKey(m.Movement.IdZones.Value) : zoneIds.Contains(m.Movement.IdZones.Value))
                .OrderBy(m => m.Employee.Number).ThenBy(m => m.Movement.Date)
                .Select(m => new Row
                {
                    IdEmployees = m.Employee.IdEmployees,
                    Number = m.Employee.Number,
                    Name = m.Employee.Name,
                    RhEmployeeNumber = m.Employee.RhEmployeeNumber,
                    Department = m.Department?.Name ?? string.Empty,
                    IdZones = m.Movement.IdZones.Value,
                    Zone = zoneNames.TryGetValue(m.Movement.IdZones.Value, out var name) ? name : m.Zone?.Name ?? string.Empty,
                    MovementName = m.MovimentType?.Name ?? string.Empty,
                    Date = m.Movement.Date.ToString("yyyy-MM-dd HH:mm:ss"),
                    DateTime = m.Movement.Date
                })
                .ToList();
        }
    }
}

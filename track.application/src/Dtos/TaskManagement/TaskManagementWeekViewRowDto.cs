/*
 * Holds one employee's week view as seven groups of five strings (Date, Movs, Employees, Hours and
 * Tasks), suffixed 1 to 7. GetDayCell copies one group into a new
 * TaskManagementWeekViewDayCellDto, and ApplyDayCell writes a cell's five values back into a
 * group, so callers can loop over days by index 0 to 6 instead of naming each property. Index n
 * maps to suffix n+1. Both paths copy values, so changing a returned cell leaves the row unchanged
 * until the cell is applied.
 */
using System;

namespace track.application.Dtos.TaskManagement
{
    public class TaskManagementWeekViewRowDto
    {
        public Guid IdEmployees { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        /// <summary>
        /// The suffix is the day index plus one, which is how GetDayCell and ApplyDayCell address
        /// this group.
        /// </summary>
        public string Date1 { get; set; } = string.Empty;
        public string Movs1 { get; set; } = string.Empty;
        public string Employees1 { get; set; } = string.Empty;
        public string Hours1 { get; set; } = string.Empty;
        public string Tasks1 { get; set; } = string.Empty;
        public string Date2 { get; set; } = string.Empty;
        public string Movs2 { get; set; } = string.Empty;
        public string Employees2 { get; set; } = string.Empty;
        public string Hours2 { get; set; } = string.Empty;
        public string Tasks2 { get; set; } = string.Empty;
        public string Date3 { get; set; } = string.Empty;
        public string Movs3 { get; set; } = string.Empty;
        public string Employees3 { get; set; } = string.Empty;
        public string Hours3 { get; set; } = string.Empty;
        public string Tasks3 { get; set; } = string.Empty;
        public string Date4 { get; set; } = string.Empty;
        public string Movs4 { get; set; } = string.Empty;
        public string Employees4 { get; set; } = string.Empty;
        public string Hours4 { get; set; } = string.Empty;
        public string Tasks4 { get; set; } = string.Empty;
        public string Date5 { get; set; } = string.Empty;
        public string Movs5 { get; set; } = string.Empty;
        public string Employees5 { get; set; } = string.Empty;
        public string Hours5 { get; set; } = string.Empty;
        public string Tasks5 { get; set; } = string.Empty;
        public string Date6 { get; set; } = string.Empty;
        public string Movs6 { get; set; } = string.Empty;
        public string Employees6 { get; set; } = string.Empty;
        public string Hours6 { get; set; } = string.Empty;
        public string Tasks6 { get; set; } = string.Empty;
        public string Date7 { get; set; } = string.Empty;
        public string Movs7 { get; set; } = string.Empty;
        public string Employees7 { get; set; } = string.Empty;
        public string Hours7 { get; set; } = string.Empty;
        public string Tasks7 { get; set; } = string.Empty;

        /// <summary>
        /// Returns a fresh cell for dayIndex 0 to 6, e.g. index 2 reads Date3, Movs3, Employees3,
        /// Hours3 and Tasks3. Any other index, including a negative one, returns a cell with all
        /// fields empty instead of throwing, so an out-of-range index looks the same as a day with
        /// no data.
        /// </summary>
        public TaskManagementWeekViewDayCellDto GetDayCell(int dayIndex)
        {
            // Movs maps to the cell's Movements, and the other four fields keep their names.
            return dayIndex switch
            {
                0 => new TaskManagementWeekViewDayCellDto { Date = Date1, Movements = Movs1, Employees = Employees1, Hours = Hours1, Tasks = Tasks1 },
                1 => new TaskManagementWeekViewDayCellDto { Date = Date2, Movements = Movs2, Employees = Employees2, Hours = Hours2, Tasks = Tasks2 },
                2 => new TaskManagementWeekViewDayCellDto { Date = Date3, Movements = Movs3, Employees = Employees3, Hours = Hours3, Tasks = Tasks3 },
                3 => new TaskManagementWeekViewDayCellDto { Date = Date4, Movements = Movs4, Employees = Employees4, Hours = Hours4, Tasks = Tasks4 },
                4 => new TaskManagementWeekViewDayCellDto { Date = Date5, Movements = Movs5, Employees = Employees5, Hours = Hours5, Tasks = Tasks5 },
                5 => new TaskManagementWeekViewDayCellDto { Date = Date6, Movements = Movs6, Employees = Employees6, Hours = Hours6, Tasks = Tasks6 },
                6 => new TaskManagementWeekViewDayCellDto { Date = Date7, Movements = Movs7, Employees = Employees7, Hours = Hours7, Tasks = Tasks7 },
                _ => new TaskManagementWeekViewDayCellDto()
            };
        }

        /// <summary>
        /// Writes the cell's five values into the group for dayIndex 0 to 6, e.g. index 0 sets
        /// Date1 through Tasks1. Any other index matches no case and leaves the row unchanged
        /// without error. The cell must be non-null for indexes 0 to 6 because its properties are
        /// read, but for any other index it is never touched.
        /// </summary>
        public void ApplyDayCell(int dayIndex, TaskManagementWeekViewDayCellDto cell)
        {
            // The switch has no default branch, which is why an out-of-range index is ignored
            // silently.
            switch (dayIndex)
            {
                // Each case assigns all five fields, so applying a cell taken from GetDayCell with
                // the same index restores the group exactly. A null in the cell replaces the empty
                // default with null.
                case 0:
                    Date1 = cell.Date;
                    // The Movs fields pair with the cell's Movements. A new field must be added to
                    // every case here and to each arm in GetDayCell to keep the round trip intact.
                    Movs1 = cell.Movements;
                    Employees1 = cell.Employees;
                    Hours1 = cell.Hours;
                    Tasks1 = cell.Tasks;
                    break;
                case 1:
                    Date2 = cell.Date;
                    Movs2 = cell.Movements;
                    Employees2 = cell.Employees;
                    Hours2 = cell.Hours;
                    Tasks2 = cell.Tasks;
                    break;
                case 2:
                    Date3 = cell.Date;
                    Movs3 = cell.Movements;
                    Employees3 = cell.Employees;
                    Hours3 = cell.Hours;
                    Tasks3 = cell.Tasks;
                    break;
                case 3:
                    Date4 = cell.Date;
                    Movs4 = cell.Movements;
                    Employees4 = cell.Employees;
                    Hours4 = cell.Hours;
                    Tasks4 = cell.Tasks;
                    break;
                case 4:
                    Date5 = cell.Date;
                    Movs5 = cell.Movements;
                    Employees5 = cell.Employees;
                    Hours5 = cell.Hours;
                    Tasks5 = cell.Tasks;
                    break;
                case 5:
                    Date6 = cell.Date;
                    Movs6 = cell.Movements;
                    Employees6 = cell.Employees;
                    Hours6 = cell.Hours;
                    Tasks6 = cell.Tasks;
                    break;
                case 6:
                    Date7 = cell.Date;
                    Movs7 = cell.Movements;
                    Employees7 = cell.Employees;
                    Hours7 = cell.Hours;
                    Tasks7 = cell.Tasks;
                    break;
            }
        }
    }
}

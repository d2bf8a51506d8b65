/*
 * Wraps an AiScheduleDto as a list row: Id, IdEmployee, IdSchedule, Date and IsManual pass through
 * to it, and the employee display fields are stored locally.
 */
using track.application.Interfaces;
using track.domain.Entities;

namespace track.application.ViewModels
{
    public class AiScheduleListViewModel : IHasEmployeeDisplayInfo
    {
        /// <summary>
        /// Has no initializer, so it is null after construction. The pass-through properties throw
        /// until it is assigned.
        /// </summary>
        public AiScheduleDto AiSchedule { get; set; }

        [System.ComponentModel.DataAnnotations.Key]
        public System.Guid Id { get => AiSchedule.Id; set => AiSchedule.Id = value; }
        public System.Guid IdEmployee { get => AiSchedule.IdEmployee; set => AiSchedule.IdEmployee = value; }
        public System.Guid IdSchedule { get => AiSchedule.IdSchedule; set => AiSchedule.IdSchedule = value; }
        public System.DateTime Date { get => AiSchedule.Date; set => AiSchedule.Date = value; }
        public bool IsManual { get => AiSchedule.IsManual; set => AiSchedule.IsManual = value; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string PhotoUrl { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;
    }
}

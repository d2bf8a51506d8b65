/*
 * Turns DTOs into their grid view models. Each DTO type has a Create overload that wraps the DTO
 * in a new view model through an object initializer. Each type also has a CreateMany that maps a
 * sequence eagerly into a List. Overload resolution by argument type picks the wrapper, including
 * inside Select(Create). Two overloads do more than wrap: the user one splits its aggregate into
 * User and Role, and the schedule one fills in a default schedule id first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.domain;
using track.domain.Entities;

namespace track.application.ViewModels
{
    /// <summary>
    /// DTOs como <see cref="ExpenseDto"/> são agregados simples; as ViewModels do lado cliente encapsulam esses modelos.
    /// A criação de instâncias concentra-se na fábrica em <see cref="ViewModelFactory"/>, mantendo consistência e permitindo evolução futura.
    /// </summary>
    public static class ViewModelFactory
    {
        public static ExpenseViewModel Create(ExpenseDto dto) => new ExpenseViewModel { Expense = dto };

        /// <summary>
        /// Select(Create) binds to the ExpenseDto overload, so each CreateMany needs a matching
        /// single-item Create. A null sequence makes Select throw ArgumentNullException, and a null
        /// element becomes a view model with a null Expense.
        /// </summary>
        public static List<ExpenseViewModel> CreateMany(IEnumerable<ExpenseDto> dtos) => dtos.Select(Create).ToList();

        public static ApproveEmployeesViewModel Create(EmployeeDto dto) => new ApproveEmployeesViewModel { Employee = dto };

        public static List<ApproveEmployeesViewModel> CreateMany(IEnumerable<EmployeeDto> dtos) => dtos.Select(Create).ToList();

        public static ApproveEmployeesDataChangedViewModel Create(EmployeeDataChangedDto dto) => new ApproveEmployeesDataChangedViewModel { EmployeeDataChanged = dto };

        public static List<ApproveEmployeesDataChangedViewModel> CreateMany(IEnumerable<EmployeeDataChangedDto> dtos) => dtos.Select(Create).ToList();

        public static MaterialRequestViewModel Create(MaterialRequestDto dto) => new MaterialRequestViewModel { MaterialRequest = dto };

        public static List<MaterialRequestViewModel> CreateMany(IEnumerable<MaterialRequestDto> dtos) => dtos.Select(Create).ToList();

        public static PackageHoursViewModel Create(HourPackageResumeDto dto) => new PackageHoursViewModel { HourPackageResume = dto };

        public static List<PackageHoursViewModel> CreateMany(IEnumerable<HourPackageResumeDto> dtos) => dtos.Select(Create).ToList();

        /// <summary>
        /// Unlike the plain wrappers, this reads dto.User and dto.Role at once, so a null element
        /// throws here instead of producing an empty wrapper.
        /// </summary>
        public static UserListViewModel Create(Dtos.Aggregates.UserWithRoleDto dto) => new UserListViewModel { User = dto.User, Role = dto.Role };

        public static List<UserListViewModel> CreateMany(IEnumerable<Dtos.Aggregates.UserWithRoleDto> dtos) => dtos.Select(Create).ToList();

        public static MovementsViewModel Create(MovementDto dto) => new MovementsViewModel { Movement = dto };

        public static List<MovementsViewModel> CreateMany(IEnumerable<MovementDto> dtos) => dtos.Select(Create).ToList();

        /// <summary>
        /// An empty IdSchedule is replaced with AppIdentifiers.idSchedules on the passed dto itself
        /// before wrapping, so the caller's object changes too. A null dto is wrapped as is.
        /// </summary>
        public static AiScheduleListViewModel Create(AiScheduleDto dto)
        {
            if (dto is not null && dto.IdSchedule == Guid.Empty)
            {
                dto.IdSchedule = AppIdentifiers.idSchedules;
            }

            return new AiScheduleListViewModel { AiSchedule = dto };
        }

        public static List<AiScheduleListViewModel> CreateMany(IEnumerable<AiScheduleDto> dtos) =>
            dtos.Select(Create).ToList();

        public static PackageHourAvailableViewModel Create(HourPackageDto dto) => new PackageHourAvailableViewModel { HourPackage = dto };

        public static List<PackageHourAvailableViewModel> CreateMany(IEnumerable<HourPackageDto> dtos) => dtos.Select(Create).ToList();

        public static VacationViewModel Create(VacationDto dto) => new VacationViewModel { Vacation = dto };

        public static List<VacationViewModel> CreateMany(IEnumerable<VacationDto> dtos) => dtos.Select(Create).ToList();

        public static AbsencesViewModel Create(Dtos.Aggregates.AbsenceWithReasonDto dto) => new AbsencesViewModel { AbsenceWithReason = dto };

        public static List<AbsencesViewModel> CreateMany(IEnumerable<Dtos.Aggregates.AbsenceWithReasonDto> dtos) => dtos.Select(Create).ToList();

        public static VacationResumeViewModel Create(VacationResumeDto dto) => new VacationResumeViewModel { VacationResume = dto };

        public static List<VacationResumeViewModel> CreateMany(IEnumerable<VacationResumeDto> dtos) => dtos.Select(Create).ToList();

        /// <summary>
        /// The aggregate wrapper's pass-through members later need both the aggregate and its inner
        /// Movement to be non-null.
        /// </summary>
        public static MovementAggregateViewModel Create(Dtos.Aggregates.MovementAggregateDto dto) => new MovementAggregateViewModel { Movement = dto };

        public static List<MovementAggregateViewModel> CreateMany(IEnumerable<Dtos.Aggregates.MovementAggregateDto> dtos) => dtos.Select(Create).ToList();
    }

}

/*
 * Declares vacation data access for employees. It covers listing vacations by date range and
 * approval, listing changes since a date, adding a vacation, linking it to an employee, and
 * several kinds of delete.
 */
using System;
using System.Collections.Generic;
using track.domain.Entities;

namespace track.application.Interfaces
{
    public interface IVacationRepository
    {
        /// <param name="approvedFilter">-1 = pending only, 1 = approved only, 0 = all.</param>
        List<VacationDto> GetVacationListDto(
            List<Guid> idEmployeesList,
            DateTime? startDate = null,
            DateTime? endDate = null,
            int approvedFilter = 1);

        /// <summary>
        /// approvedFilter defaults to 0, which is all by the scale documented on
        /// GetVacationListDto, while GetVacationListDto defaults to 1. A null changedSince is
        /// allowed by the type.
        /// </summary>
        List<VacationDto> GetVacationChangesDto(
            List<Guid> idEmployeesList,
            DateTime? changedSince,
            int approvedFilter = 0);

        /// <summary>
        /// numberDays is a double, so fractional days can be stored. The result is a string, not
        /// the new id.
        /// </summary>
        string AddVacation(
            Guid idEmployees,
            DateTime startDate,
            DateTime endDate,
            double numberDays,
            string observations,
            bool approved,
            Guid typeVacation,
            bool approvedBySuperior);

        /// <summary>
        /// Linking the employee to the vacation is a separate call from AddVacation.
        /// </summary>
        void AddEmployeeVacationsJunction(Guid idEmployees, Guid idVacations);
        /// <summary>
        /// Returns a bool, unlike DeleteVacationsOnCalendarDate, which returns nothing.
        /// </summary>
        bool DeleteVacation(Guid idEmployees, Guid idVacations);

        /// <summary>Deletes all vacations that cover a specific calendar date.</summary>
        void DeleteVacationsOnCalendarDate(Guid idEmployees, DateTime date);

        /// <summary>Deletes a vacation and records the justification.</summary>
        bool DeleteVacationWithJustification(Guid idEmployees, Guid idVacations, string justification);
    }
}

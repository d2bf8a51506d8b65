/*
 * Reads and writes vacation records, keeping an EmployeeVacations junction row alongside each
 * vacation. Reads build SQL text from optional employee, date-range, changed-since and approval
 * filters. approvedFilter 1 keeps rows approved both directly and by a superior, 2 keeps rows
 * missing either approval, and any other value adds no approval check. AddVacation first looks for
 * a clashing record on the same start day and returns its id instead of inserting; after a
 * successful insert it adds the junction row. The delete methods soft-delete the junction row
 * before deleting or stamping the vacation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Helpers;
using track.application.Interfaces;
using track.domain.Constants;
using track.domain.Entities;

namespace track.infrastructure.data.Repositories
{
    public class VacationRepository : IVacationRepository
    {
        /// <summary>
        /// Shared data access used for queries, inserts, updates, deletes and raw SQL commands.
        /// </summary>
        private readonly GenericRepository _repository;

        /// <summary>
        /// Construtor da classe VacationRepository.
        /// </summary>
        public VacationRepository(GenericRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// Obtém férias por lista de empregados e intervalo de datas.
        /// </summary>
        /// <param name="idEmployeesList">Lista de IDs de empregados.</param>
        /// <param name="startDate">Data inicial.</param>
        /// <param name="endDate">Data final.</param>
        /// <param name="approvedFilter">Filtro de aprovação (0=Todas, 1=Aprovadas, 2=Pendentes).</param>
        /// <returns>Lista de VacationDto.</returns>
        public List<VacationDto> GetVacationListDto(
            List<Guid>? idEmployeesList,
            DateTime? startDate = null,
            DateTime? endDate = null,
            int approvedFilter = 1)
        {
            // A null or empty list adds no employee filter, so the query spans all employees
            // instead of returning nothing.
            string idsEmployeesFilter = idEmployeesList != null && idEmployeesList.Any()
                ? $"AND v.idEmployees IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})"
                : string.Empty;

            string approvedFilterClause = "";
            // Any value other than 1 or 2 leaves the clause empty, so 0 returns approved and
            // pending rows alike.
            switch (approvedFilter)
            {
                case 1:
                    approvedFilterClause = " AND v.approved = 1 AND v.approvedBySuperior = 1";
                    break;
                case 2:
                    approvedFilterClause = "  AND (v.approved = 0 OR v.approvedBySuperior = 0)";
                    break;
            }

            string dateFilter = "";
            // The window applies only when both bounds are given; a single bound is ignored. A
            // vacation matches when its start, end or process date falls inside the inclusive
            // window. With a window of days 10 to 20, a vacation from day 5 to day 25 processed on
            // day 3 does not match.
            if (startDate.HasValue && endDate.HasValue)
            {
                dateFilter = $@"
                AND (
                      v.startDate BETWEEN '{DateTimeHelper.DateTimeToString(startDate.Value)}' AND '{DateTimeHelper.DateTimeToString(endDate.Value)}'
                      OR v.endDate BETWEEN '{DateTimeHelper.DateTimeToString(startDate.Value)}' AND '{DateTimeHelper.DateTimeToString(endDate.Value)}'
                      OR v.dateOfProccess BETWEEN '{DateTimeHelper.DateTimeToString(startDate.Value)}' AND '{DateTimeHelper.DateTimeToString(endDate.Value)}'
                  )";
            }

            string strQuery = $@"
                SET DATEFORMAT ymd;
                SELECT v.*
                FROM Vacations v
                WHERE v.deletedAt IS NULL
                  {idsEmployeesFilter}
                  {dateFilter}
                  {approvedFilterClause}
                ORDER BY v.idEmployees, v.startDate";

            return _repository.QueryCustom<VacationDto>(strQuery).ToList();
        }

        /// <summary>
        /// Obtém registos de férias alterados desde uma data (incremental), incluindo eliminados.
        /// </summary>
        /// <param name="idEmployeesList">Lista de IDs de empregados.</param>
        /// <param name="changedSince">Data desde a qual obter alterações (null = apenas ativos).</param>
        /// <param name="approvedFilter">Filtro de aprovação (0=Todas, 1=Aprovadas, 2=Pendentes).</param>
        /// <returns>Lista de VacationDto.</returns>
        public List<VacationDto> GetVacationChangesDto(
            List<Guid>? idEmployeesList,
            DateTime? changedSince,
            int approvedFilter = 0)
        {
            // As in GetVacationListDto, a null or empty list leaves the employee filter out.
            string idsEmployeesFilter = idEmployeesList != null && idEmployeesList.Any()
                ? $"AND v.idEmployees IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})"
                : string.Empty;

            string approvedFilterClause = "";
            // Deleted rows pass the approval clause whatever their flags, so deletions reach the
            // caller whether or not the record had been approved.
            switch (approvedFilter)
            {
                case 1:
                    approvedFilterClause = " AND (v.deletedAt IS NOT NULL OR (v.approved = 1 AND v.approvedBySuperior = 1))";
                    break;
                case 2:
                    approvedFilterClause = " AND (v.deletedAt IS NOT NULL OR (v.approved = 0 OR v.approvedBySuperior = 0))";
                    break;
            }

            string changeFilter;
            // With a since date, rows created, updated or deleted at or after it are returned,
            // deleted ones included. With null, only active rows come back, which gives a full
            // snapshot.
            if (changedSince.HasValue)
            {
                string dateStr = DateTimeHelper.DateTimeToString(changedSince.Value);
                changeFilter = $@"
                  AND (
                        v.createdAt >= '{dateStr}'
                        OR v.updatedAt >= '{dateStr}'
                        OR v.deletedAt >= '{dateStr}'
                      )";
            }
            else
            {
                changeFilter = " AND v.deletedAt IS NULL";
            }

            // WHERE 1 = 1 lets each optional clause start with AND. Soft-deleted rows are excluded
            // only through changeFilter, not here.
            string strQuery = $@"
                SET DATEFORMAT ymd;
                SELECT v.*
                FROM Vacations v
                WHERE 1 = 1
                  {idsEmployeesFilter}
                  {changeFilter}
                  {approvedFilterClause}
                ORDER BY v.idEmployees, v.startDate";

            return _repository.QueryCustom<VacationDto>(strQuery).ToList();
        }

        /// <summary>
        /// Adiciona férias.
        /// </summary>
        /// <param name="idEmployees">ID do empregado.</param>
        /// <param name="startDate">Data inicial.</param>
        /// <param name="endDate">Data final.</param>
        /// <param name="numberDays">Número de dias.</param>
        /// <param name="observations">Observações.</param>
        /// <param name="approved">Aprovação.</param>
        /// <param name="typeVacation">Tipo de férias.</param>
        /// <param name="approvedBySuperior">Aprovado por superior.</param>
        /// <returns>ID das férias.</returns>
        public string AddVacation(
            Guid idEmployees,
            DateTime startDate,
            DateTime endDate,
            double numberDays,
            string observations,
            bool approved,
            Guid typeVacation,
            bool approvedBySuperior)
        {
            // Searches this employee's records of any approval state within the start day, from
            // startDate.Date to AppConstants.GetEndDay of it. It keeps the first one that
            // VacationHelper.ConflictsWithExistingVacationOnSameDay reports as clashing with the
            // new type and day count.
            var existingVacation = GetVacationListDto(
                    new List<Guid> { idEmployees },
                    startDate.Date,
                    AppConstants.GetEndDay(startDate.Date),
                    approvedFilter: 0)
                .FirstOrDefault(vacation => VacationHelper.ConflictsWithExistingVacationOnSameDay(
                    vacation,
                    startDate.Date,
                    typeVacation,
                    (float)numberDays));

            // A clash returns the id already stored instead of inserting a second record.
            if (existingVacation != null) return existingVacation.IdVacations.ToString();

            // DateOfProccess takes the start day with its time stripped. TypeVacation and
            // IdVacationsType both receive the same typeVacation id, and a null Observations
            // becomes an empty string.
            var vacation = new VacationDto
            {
                IdVacations = Guid.NewGuid(),
                IdEmployees = idEmployees,
                DateOfProccess = startDate.Date,
                StartDate = startDate,
                EndDate = endDate,
                NumberDays = (float)numberDays,
                Observations = observations ?? "",
                Approved = approved,
                TypeVacation = typeVacation,
                IdVacationsType = typeVacation,
                ApprovedBySuperior = approvedBySuperior,
                CreatedAt = DateTime.Now
            };

            bool isAdded = _repository.Insert(vacation);

            // A failed insert returns the string -1 and writes no junction row, while success
            // returns the new Guid as a string.
            if (!isAdded) return "-1";

            // The junction row is written only after the vacation insert succeeds.
            AddEmployeeVacationsJunction(idEmployees, vacation.IdVacations);

            return vacation.IdVacations.ToString();
        }

        /// <summary>
        /// Remove férias.
        /// </summary>
        /// <param name="idEmployees">ID do empregado.</param>
        /// <param name="idVacations">ID das férias.</param>
        public bool DeleteVacation(Guid idEmployees, Guid idVacations)
        {
            // The junction row is soft-deleted first. The vacation is then removed through the
            // generic Delete, whose result is returned.
            SoftDeleteEmployeeVacationsJunction(idEmployees, idVacations);

            return _repository.Delete<VacationDto>(idVacations);
        }

        /// <summary>
        /// Removes the employee's vacations of any approval state that
        /// VacationHelper.IsSameVacationCalendarDate places on the given date. The window query
        /// narrows the candidates to that day first.
        /// </summary>
        public void DeleteVacationsOnCalendarDate(Guid idEmployees, DateTime date)
        {
            var vacations = GetVacationListDto(
                    new List<Guid> { idEmployees },
                    date.Date,
                    AppConstants.GetEndDay(date),
                    approvedFilter: 0)
                .Where(vacation => VacationHelper.IsSameVacationCalendarDate(vacation, date))
                .ToList();

            // Each match goes through DeleteVacation, so its junction row is soft-deleted too.
            foreach (var vacation in vacations)
            {
                DeleteVacation(idEmployees, vacation.IdVacations);
            }
        }

        /// <summary>
        /// Instead of calling the generic Delete, this stamps DeletedAt and stores the
        /// justification. The row then still shows up in GetVacationChangesDto with a since date.
        /// </summary>
        public bool DeleteVacationWithJustification(Guid idEmployees, Guid idVacations, string justification)
        {
            // The junction row is marked before the lookup, so it is soft-deleted even when the
            // method then returns false.
            SoftDeleteEmployeeVacationsJunction(idEmployees, idVacations);

            var vacation = _repository.Get<VacationDto>(idVacations);
            // Returns false for an unknown id or a vacation already deleted, leaving its earlier
            // DeletedAt and observations as they were.
            if (vacation == null || vacation.DeletedAt != null)
            {
                return false;
            }

            vacation.DeletedAt = DateTime.Now;
            // The justification replaces any earlier observations text; it is not appended.
            vacation.Observations = justification;

            return _repository.Update(vacation);
        }

        /// <summary>
        /// Inserts a new EmployeeVacations link with a fresh id and the current time as createdAt.
        /// It does not look for an existing link, so calling it twice yields two rows.
        /// </summary>
        public void AddEmployeeVacationsJunction(Guid idEmployees, Guid idVacations)
        {
            string strQuery = string.Format(@"SET DATEFORMAT ymd 
                INSERT INTO EmployeeVacations (idEmployeeVacations, idEmployees, idVacations, createdAt) 
                VALUES('{0}', '{1}', '{2}', '{3}')", Guid.NewGuid(), idEmployees, idVacations, DateTimeHelper.DateTimeNowToString());

            _repository.ExecuteCustom(strQuery);
        }

        /// <summary>
        /// Stamps deletedAt on every still-active link between this employee and vacation. Links
        /// already deleted keep their original timestamp, and when nothing matches, nothing
        /// changes.
        /// </summary>
        private void SoftDeleteEmployeeVacationsJunction(Guid idEmployees, Guid idVacations)
        {
            string strQuery = string.Format(@"SET DATEFORMAT ymd 
                UPDATE EmployeeVacations SET deletedAt = '{0}' 
                WHERE deletedAt IS NULL AND idEmployees = '{1}' AND idVacations = '{2}'", DateTimeHelper.DateTimeNowToString(), idEmployees, idVacations);

            _repository.ExecuteCustom(strQuery);
        }
    }
}

using track.application.Dtos.Aggregates;
using track.domain.Entities;
using System;
using System.Collections.Generic;

namespace track.application.Interfaces;

public interface IAbsenceRepository
{
    /// <summary>
    /// Method for combine list (employee) and list(from Absence entity).
    /// </summary>
    /// <returns>AbsenceWithReasonDto</returns>
    List<AbsenceWithReasonDto> GetAbsencesWithReasonListDto(List<Guid> idEmployeesList, DateTime? startDate = null, DateTime? endDate = null, List<Guid> reasonList = null, int countAbsenteeismOption = 0, int approvedFilter = 1, bool onlyToExport = false);

    /// <summary>
    /// Busca alterações de faltas desde uma data específica, incluindo inserções, atualizações e cancelamentos.
    /// Este método é otimizado para sincronização incremental com sistemas externos.
    /// </summary>
    /// <param name="idEmployeesList">Lista de funcionários (null ou vazio = todos)</param>
    /// <param name="changedSince">Data/hora da última sincronização</param>
    /// <param name="approvedFilter">Filtro de aprovação: 0=Todas, 1=Aprovadas, 2=Pendentes/Rejeitadas</param>
    /// <returns>AbsenceWithReasonDto com ReasonName preenchido</returns>
    List<AbsenceWithReasonDto> GetAbsenceChangesDto(List<Guid> idEmployeesList, DateTime? changedSince, int approvedFilter = 0);

    /// <summary>
    /// Method for get only ReasonDto list by user. 
    /// </summary>
    /// <returns>ReasonDto</returns>
    List<ReasonDto> GetReasonListDtoByUser(Guid idUsers);

    /// <summary>
    /// Links an existing absence to an employee.
    /// </summary>
    void AddEmployeeAbsencesJunction(Guid idEmployees, Guid idAbsences);

    /// <summary>
    /// The justification is passed together with the delete; the bool reports whether it took
    /// place.
    /// </summary>
    bool DeleteAbsenceWithJustification(Guid idEmployees, Guid idAbsences, string justification);
}

/*
 * Declares two list queries over a set of employees and a date range. One returns expenses with
 * their approvals and the other material requests, and each takes an int option.
 */
using System;
using System.Collections.Generic;
using track.application.Dtos.Aggregates;
using track.domain.Entities;

namespace track.application.Interfaces
{
    public interface IExpenseRepository
    {
        List<ExpenseWithApprovalsDto> GetExpenseListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate, int option);

        List<MaterialRequestDto> GetMaterialRequestListDtoByEmployees(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate, int option);
    }
}

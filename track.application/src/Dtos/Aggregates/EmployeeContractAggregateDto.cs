/*
 * Pairs an employee contract record with its contract definition, and either may be null.
 */
using track.domain.Entities;

namespace track.application.Dtos.Aggregates;

public class EmployeeContractAggregateDto
{
    public EmployeeContractDto? EmployeeContract { get; set; }
    public ContractDto? Contract { get; set; }
}

/*
 * Lists the expenses or material requests of a set of employees within a date range, optionally
 * narrowed by an option number, by building raw SQL Server text and running it through the
 * injected GenericRepository's QueryCustom. Both methods return an empty list before any query
 * when the employee list is null or empty. DomainLogicHelper and DateTimeHelper format the
 * employee ids and dates into the query text. The option number picks one extra AND clause, which
 * is appended after the fixed WHERE conditions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Interfaces;
using track.domain.Entities;
namespace track.infrastructure.data.Repositories
{
    public class ExpenseRepository : IExpenseRepository
    {
        private readonly GenericRepository _repository;

        public ExpenseRepository(GenericRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// Returns one row per non-deleted expense of the given employees whose requestDate lies
        /// between startDate and endDate, both ends included, ordered by employee and then by
        /// request date. The inner joins to ExpenseTypes and Department also drop any expense whose
        /// type or employee department has no matching row.
        /// </summary>
        public List<ExpenseWithApprovalsDto> GetExpenseListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate, int option)
        {
            // Returning early keeps an empty id list from reaching the IN clause and skips the
            // database call.
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<ExpenseWithApprovalsDto>();
            }

            // Any option other than 1 to 4, such as 0, leaves this empty, so expenses of every
            // status are returned; option 4 filters on paid rather than status, so paid expenses
            // of any status match.
            string sqlFilter = string.Empty;

            if (option == 1) // Pendentes
                sqlFilter = "AND e.status = 0";
            else if (option == 2) // Aprovados
                sqlFilter = "AND e.status = 1";
            else if (option == 3) // Rejeitados
                sqlFilter = "AND e.status = 2";
            else if (option == 4) // Pagos
                sqlFilter = "AND e.paid = 1";

            // SET DATEFORMAT ymd makes SQL Server read the quoted date strings in year-month-day
            // order. The Approvals subquery emits one line per approval in approval-date order,
            // each prefixed with CHAR(10), and any approvalStatus other than 1 reads as rejected.
            // FOR XML PATH('') with TYPE and .value turns the lines into plain text, and STUFF
            // removes the first character, the leading newline, so two approvals become "A
            // (Aprovado em …)" newline "B (Rejeitado em …)".
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT 
                    e.id AS IdExpenses,
                    e.idEmployees AS IdEmployees,
                    e.idExpenseTypes AS IdExpenseTypes,
                    emp.number AS EmployeeNumber,
                    emp.name AS EmployeeName,
                    d.name AS DepartmentName,
                    et.name AS ExpenseType,
                    e.status AS Status,
                    e.description AS Description,
                    e.requestedValue AS RequestedValue,
                    e.approvedValue AS ApprovedValue,
                    e.approvalLevel AS ApprovalLevel,
                    e.expectedPaymentDate AS ExpectedPaymentDate,
                    e.paid AS Paid,
                    e.RequestDate AS RequestDate,
                    e.createdAt AS CreatedAt,
                    STUFF(
                        (
                            SELECT CHAR(10) + approver.name + ' (' + 
                                    CASE WHEN ea.approvalStatus = 1 THEN 'Aprovado' ELSE 'Rejeitado' END + 
                                    ' em ' + CONVERT(VARCHAR, ea.approvalDate, 120) + ')'
                            FROM ExpenseApprovals ea
                            LEFT JOIN Employees approver ON ea.idEmployees = approver.idEmployees
                            WHERE ea.idExpenses = e.id
                            ORDER BY ea.approvalDate ASC 
                            FOR XML PATH(''), TYPE
                        ).value('.', 'NVARCHAR(MAX)'), 1, 1, ''
                    ) AS Approvals
                FROM Expenses e
                JOIN Employees emp ON e.idEmployees = emp.idEmployees
                JOIN ExpenseTypes et ON e.idExpenseTypes = et.id
                JOIN Department d ON emp.idDepartment = d.idDepartment
                WHERE e.deletedAt IS NULL
                    AND e.idEmployees IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
                    AND e.requestDate BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}'
                    {sqlFilter}
                ORDER BY e.idEmployees, e.requestDate";
            // No parameter object is needed because every value is already written into the query
            // text.
            return _repository.QueryCustom<ExpenseWithApprovalsDto>(query, null).ToList();
        }

        /// <summary>
        /// Like the expense query, an empty or null employee list returns an empty result, but
        /// the date range applies to createdAt, not a request date.
        /// </summary>
        public List<MaterialRequestDto> GetMaterialRequestListDtoByEmployees(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate, int option)
        {
            // Same early return as the expense query, for the same reason.
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<MaterialRequestDto>();
            }

            // Only options 1 to 3 add a status filter here; option 4 and any other value return
            // every status, because material requests have no paid filter.
            string sqlFilter = "";
            if (option == 1) // Pendentes
                sqlFilter = "AND mr.status = 0";
            else if (option == 2) // Aprovados
                sqlFilter = "AND mr.status = 1";
            else if (option == 3) // Rejeitados
                sqlFilter = "AND mr.status = 2";
            // Placing the employee IN list in the ON clause of the inner join filters rows just as
            // a WHERE condition would. Results are ordered by createdAt across all employees, not
            // grouped per employee.
            string query = $@"SET DATEFORMAT ymd 
            SELECT mr.*
            FROM MaterialRequest mr
            INNER JOIN Employees e ON mr.idEmployees = e.idEmployees AND e.idEmployees in ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
            WHERE mr.deletedAt IS NULL AND mr.createdAt BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}' {sqlFilter}
            ORDER BY mr.createdAt ";
            return _repository.QueryCustom<MaterialRequestDto>(query, null).ToList();
        }
    }
}

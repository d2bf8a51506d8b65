/*
 * Reads and soft-deletes employee-related rows in a SQL Server database by building SQL text and
 * passing it to a shared GenericRepository, which is the only state the class holds. Apart from
 * PermanentlyDeleteEmployee, each public method builds SQL and runs it through QueryCustom,
 * QueryScalar, QueryMultipleObjects, ExecuteCustom or UpdateDeleteCustom, then returns a list, a
 * scalar or a flag. Most list lookups by employee id return early when given no ids. Deletions set
 * deletedAt rather than removing rows, and nearly every read filters on deletedAt IS NULL, so
 * stamped rows drop out of later reads. The proof-of-life methods share a latest-row-per-pensioner
 * pattern and a department filter parsed by ParseDepartmentIds. The superior methods walk
 * EmployeeSuperior one level or many levels down.
 */
using track.application.Interfaces;
using track.domain;
using track.domain.Entities;
using track.application.Dtos.Aggregates;
using System.Collections.Generic;
using track.domain.Helpers;
using System;
using track.application.Helpers;
using System.Linq;
using Dapper;
using track.application.Models;
using track.domain.Constants;
using track.application.ViewModels;
using track.application.ReportViewModel;
using track.application.Dtos.Helpers;
using track.application.Dtos.TaskManagement;
using track.application.Dtos.Pages;
using track.application.Dtos.Reports;
namespace track.infrastructure.data.Repositories
{
    /// <summary>
    /// Holds only the injected GenericRepository, and every query in this class goes through that
    /// one instance.
    /// </summary>
    public class EmployeeRepository : IEmployeeRepository
    {
        private readonly GenericRepository _repository;

        /// <summary>
        /// The repository is stored as given, with no null check, so a null argument only shows up
        /// when the first method tries to use it.
        /// </summary>
        public EmployeeRepository(GenericRepository repository)
        {
            _repository = repository;
        }
        #region Delete
        /// <summary>
        /// Soft-deletes system-fault absences of the given employees whose processing date falls in
        /// the period. A null or empty list returns true with no query.
        /// </summary>
        public bool DeleteSystemFaults(List<Guid> employeeIds, DateTime startDate, DateTime endDate)
        {
            // Returning before building SQL keeps the IN clause below from being emitted with an
            // empty list, which SQL Server rejects as a syntax error.
            if (employeeIds == null || !employeeIds.Any())
                return true;

            // The FROM/WHERE part is shared by the UPDATE and the SELECT, so both always address
            // the same set of rows.
            var sqlProjection = $@"
                FROM Absences as a
                INNER JOIN Reasons as r ON a.reason = r.idReasons
                WHERE a.deletedAt IS NULL 
                    AND a.idEmployees in ({DomainLogicHelper.ListGuidToStringSql(employeeIds)})
                    AND r.idReasons in ({DomainLogicHelper.GetQuerySystemFault()})
                    AND (a.comments IS NULL OR a.comments = '')
                    AND a.dateOfProccess BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' and '{DateTimeHelper.DateTimeToString(endDate)}';";

            // SET DATEFORMAT ymd makes SQL Server read the date literals in year-month-day order
            // whatever the session language is. The UPDATE targets alias a, so the Reasons join
            // and every projection filter apply to it. Only absences with a system-fault reason
            // and no comment text are stamped, so an absence that carries a comment is kept.
            var sqlUpdate = $@"
                SET DATEFORMAT ymd;
                UPDATE a
                SET a.deletedAt = '{DateTimeHelper.DateTimeNowToString()}'
                {sqlProjection}";

            // The select carries the same projection and is handed to UpdateDeleteCustom alongside
            // the update, together with the key column idAbsences and the table name Absences.
            var sqlSelect = $@"
                SET DATEFORMAT ymd;
                SELECT a.*
                {sqlProjection}";

            // The boolean comes straight from UpdateDeleteCustom. This method adds no check of its
            // own beyond the early return for no ids.
            return _repository.UpdateDeleteCustom(sqlUpdate, "idAbsences", "Absences", sqlSelect, null, false);
        }

        /// <summary>
        /// Soft-deletes the automatic extra-hours rows of the given employees in the period.
        /// Returns true without touching the database when the list is null or empty.
        /// </summary>
        public bool DeleteExtraHours(List<Guid> employeeIds, DateTime startDate, DateTime endDate)
        {
            if (employeeIds == null || !employeeIds.Any())
                return true;

            // A row is in range by dateOfProccess, or by date when dateOfProccess is NULL, so
            // unprocessed rows are still cleared.
            var sqlCondition = $@"
                WHERE deletedAt IS NULL 
                    AND idEmployees in ({DomainLogicHelper.ListGuidToStringSql(employeeIds)})
                    AND (dateOfProccess BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}' OR (dateOfProccess IS NULL AND date BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}'))
                    AND NOT EXISTS (
                        SELECT 1
                        FROM ExtraHours ehManual
                        WHERE ehManual.deletedAt IS NULL
                          AND ehManual.isManual = 1
                          AND ehManual.idEmployees = ExtraHours.idEmployees
                          AND CAST(ISNULL(ehManual.dateOfProccess, ehManual.date) AS date) = CAST(ISNULL(ExtraHours.dateOfProccess, ExtraHours.date) AS date)
                    );";

            // The NOT EXISTS compares each row's calendar day, taken from dateOfProccess or else
            // from date, with the live manual rows of the same employee. A manual row always
            // matches itself, so manual rows are never stamped, and automatic rows on a day that
            // also has a manual row are kept. Example: with an automatic and a manual row on one
            // day and an automatic row on the next, only the second automatic row is stamped.
            var sqlUpdate = $@"
                SET DATEFORMAT ymd UPDATE ExtraHours SET deletedAt = '{DateTimeHelper.DateTimeNowToString()}' 
                {sqlCondition}";

            // In both statements the bare ExtraHours inside the NOT EXISTS refers to the outer
            // table, so the subquery is correlated to the row being tested rather than to
            // ehManual.
            var sqlSelect = $@"
                SET DATEFORMAT ymd;
                SELECT * 
                FROM ExtraHours
                {sqlCondition}";

            // UpdateDeleteCustom receives the key column idExtraHours and the table name
            // ExtraHours with the pair of statements, and its boolean is returned unchanged.
            return _repository.UpdateDeleteCustom(sqlUpdate, "idExtraHours", "ExtraHours", sqlSelect, null, false);
        }

        /// <summary>
        /// Soft-deletes the exceptions of the given employees whose date falls in the period. A
        /// null or empty list returns true.
        /// </summary>
        public bool DeleteExceptions(List<Guid> employeeIds, DateTime startDate, DateTime endDate)
        {
            if (employeeIds == null || !employeeIds.Any())
                return true;

            // Exceptions are matched on their own date column only. Unlike DeleteExtraHours, there
            // is no fallback to a processed date.
            var sqlCondition = $@"
                WHERE deletedAt IS NULL 
                    AND idEmployee IN ({DomainLogicHelper.ListGuidToStringSql(employeeIds)}) 
                    AND date BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}';";

            // Besides stamping deletedAt, the update sets ignored to '1' on the same rows.
            // [Exceptions] is bracketed here, and the select below uses the bare name of the same
            // table.
            var sqlUpdate = $@"
                SET DATEFORMAT ymd UPDATE [Exceptions] SET ignored = '1', deletedAt = '{DateTimeHelper.DateTimeNowToString()}' 
                {sqlCondition}";

            // The select repeats the update's condition, including deletedAt IS NULL, so both
            // statements address the same live rows.
            var sqlSelect = $@"
                SET DATEFORMAT ymd;
                SELECT * 
                FROM Exceptions
                {sqlCondition}";

            return _repository.UpdateDeleteCustom(sqlUpdate, "idExceptions", "Exceptions", sqlSelect, null, false);
        }

        #endregion

        /// <summary>
        /// Marks every non-deleted, disabled employee as deleted, removes access and flags them as
        /// old, after first queueing their numbers in EmployeesToDelete.
        /// </summary>
        public bool UpdateInactiveUsersInAccess()
        {
            // This insert must run before the update below. It only selects employees still marked
            // deleted = 'False'. Once the update flips those rows, reordering the two would queue
            // nothing.
            var sqlInsert = $@"
                INSERT INTO EmployeesToDelete (idEmployeesToDelete, number)
                SELECT NEWID(), e.number
                FROM Employees e
                WHERE e.deleted = 'False'
                  AND e.enable = 'False'
                  AND NOT EXISTS (
                      SELECT 1
                      FROM EmployeesToDelete etd
                      WHERE etd.number = e.number
                  );";

            // Only rows still marked deleted = 'False' and enable = 'False' are touched, so a
            // second run after a successful one changes no rows. updatedAt comes from a parameter,
            // not from the server clock.
            var sqlUpdate = $@"
                UPDATE Employees
                SET deleted = 'True',
                    hasAccess = 'False',
                    oldEmployee = 'True',
                    updatedAt = @UpdatedAt
                WHERE deleted = 'False'
                  AND enable = 'False';";

            // The insert's affected-row count is ignored. Only the update decides the return
            // value.
            _repository.ExecuteCustom(sqlInsert, null);

            // Any non-negative row count counts as success, including zero rows, when nothing was
            // inactive.
            return _repository.ExecuteCustom(sqlUpdate, new { UpdatedAt = DateTime.Now }) >= 0;

        }

        #region Get Dtos

        /// <summary>
        /// Pairs the employee with its department, or returns null when no live employee has this
        /// id.
        /// </summary>
        public EmployeeDetailsDto GetEmployeeDetailsDto(Guid idEmployees)
        {
            // Employees and Department share column names such as idDepartment and deletedAt. The
            // empty Split1 column marks where the Employees columns end, and splitOn names it so
            // the mapper starts the second object there.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT e.*, '' AS Split1, d.*
                FROM Employees e
                INNER JOIN Department d ON e.idDepartment = d.idDepartment
                WHERE e.deletedAt IS NULL AND e.idEmployees = '{idEmployees}' ";

            // Because of the INNER JOIN, an employee without a live department row yields null
            // here.
            var employee = _repository.QueryMultipleObjects(sql,
                    new Type[]
                    {
                        typeof(EmployeeDto),typeof(DepartmentDto)
                    },
                    (objects) =>
                    {
                        // The objects arrive in the order of the Type array: index 0 holds the
                        // employee and index 1 the department.
                        var employee = (EmployeeDto)objects[0];
                        var department = (DepartmentDto)objects[1];

                        return new EmployeeDetailsDto() { Employee = employee, Department = department };

                    }, splitOn: "Split1").FirstOrDefault();

            return employee;
        }

        /// <summary>
        /// Contracts of all listed employees come back in one list sorted by startDate only, so
        /// rows of different employees are interleaved. A caller that wants them per employee must
        /// group them itself.
        /// </summary>
        public List<EmployeeContractDto> GetEmployeeContractListDto(List<Guid> idEmployeesList)
        {
            // An empty or null list returns an empty list without querying, since an empty IN list
            // is not valid SQL. The other list lookups below follow the same rule.
            if (idEmployeesList == null || !idEmployeesList.Any())
                return new List<EmployeeContractDto>();

            // The join to Contracts only filters. An assignment whose contract is soft-deleted is
            // dropped even when the assignment itself is live.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT ec.*
                FROM EmployeeContract ec
                JOIN Contracts c ON c.idContract = ec.idContract
                WHERE ec.deletedAt IS NULL AND c.deletedAt IS NULL AND ec.idEmployee IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
                ORDER BY ec.startDate ";

            var employeeContractListDto = _repository.QueryCustom<EmployeeContractDto>(sql).ToList();
            return employeeContractListDto;
        }

        public List<EmployeeContingentDto> GetEmployeeContingentListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
                return new List<EmployeeContingentDto>();

            // Sorting by employee, then startDate, keeps each employee's contingents together,
            // oldest first. Assignments to a soft-deleted Contingent are dropped by the join.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT ec.*
                FROM EmployeesContingent ec
                JOIN Contingent c ON c.idContingent = ec.idContingent
                WHERE ec.deletedAt IS NULL AND c.deletedAt IS NULL 
                    AND ec.idEmployees IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
                ORDER BY ec.idEmployees, ec.startDate";

            var employeeContingentListDto = _repository.QueryCustom<EmployeeContingentDto>(sql).ToList();
            return employeeContingentListDto;
        }

        public List<EmployeeContingentValueDto> GetEmployeeContingentDtoByEmployeesContingent(Guid idEmployeesContingent)
        {
            // A value is returned only when the value, its employee contingent and its contingent
            // are all live. There is no ORDER BY, so the server chooses the row order.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT ecv.*
                FROM EmployeesContingentValues ecv
                JOIN EmployeesContingent ec ON ec.idEmployeesContingent = ecv.idEmployeesContingent
                JOIN Contingent c ON c.idContingent = ecv.idContingent
                WHERE ecv.deletedAt IS NULL AND ec.deletedAt IS NULL AND c.deletedAt IS NULL 
                    AND ecv.idEmployeesContingent = '{idEmployeesContingent}' ";

            var employeeContingentValueListDto = _repository.QueryCustom<EmployeeContingentValueDto>(sql).ToList();
            return employeeContingentValueListDto;
        }

        public List<EmployeeContingentValueDto> GetEmployeeContingentValueListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
                return new List<EmployeeContingentValueDto>();

            // Within each employee, startDate is sorted descending, so the first row of each
            // employee is the value with the latest start.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT ecv.*
                FROM EmployeesContingentValues ecv
                JOIN EmployeesContingent ec ON ec.idEmployeesContingent = ecv.idEmployeesContingent
                JOIN Contingent c ON c.idContingent = ecv.idContingent
                WHERE ecv.deletedAt IS NULL AND ec.deletedAt IS NULL AND c.deletedAt IS NULL 
                    AND ecv.idEmployees IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
                ORDER BY ecv.idEmployees, ecv.startDate DESC";

            var employeeContingentValueListDto = _repository.QueryCustom<EmployeeContingentValueDto>(sql).ToList();
            return employeeContingentValueListDto;
        }

        public List<EmployeeContingentValueDto> GetEmployeeContingentValueListDto(Guid idEmployeesContingent)
        {
            // Filters on the employee-contingent id rather than on employee ids. The SQL matches
            // GetEmployeeContingentDtoByEmployeesContingent, so both methods return the same rows.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT ecv.*
                FROM EmployeesContingentValues ecv
                JOIN EmployeesContingent ec ON ec.idEmployeesContingent = ecv.idEmployeesContingent
                JOIN Contingent c ON c.idContingent = ecv.idContingent
                WHERE ecv.deletedAt IS NULL AND ec.deletedAt IS NULL AND c.deletedAt IS NULL 
                    AND ecv.idEmployeesContingent = '{idEmployeesContingent}' ";

            var employeeContingentValueListDto = _repository.QueryCustom<EmployeeContingentValueDto>(sql).ToList();
            return employeeContingentValueListDto;
        }

        public List<EmployeeContingentValueViewModel> GetEmployeeContingentValuesByDate(Guid idEmployees, DateTime date)
        {
            // The date is formatted inline as yyyy-MM-dd HH:mm:ss, and BETWEEN includes both ends.
            // Example: a value stored from the 1st to the 31st at 00:00:00 matches a date on the
            // 31st only at midnight, because 10:00 that day is past endDate. daysOrHours comes
            // from the employee contingent. balance and balanceUsed are selected as empty strings,
            // and nothing here computes them.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT ecv.*, ec.daysOrHours, '' as balance, '' as balanceUsed
                FROM EmployeesContingentValues ecv
                JOIN Contingent c ON ecv.idContingent = c.idContingent
                JOIN EmployeesContingent ec ON ecv.idEmployeesContingent = ec.idEmployeesContingent
                WHERE ecv.deletedAt IS NULL AND c.deletedAt IS NULL AND ec.deletedAt IS NULL
                    AND ecv.idEmployees = '{idEmployees}' 
                    AND '{date:yyyy-MM-dd HH:mm:ss}' BETWEEN ecv.startDate AND ecv.endDate
                ORDER BY ecv.startDate";

            var employeeContingentValues = _repository.QueryCustom<EmployeeContingentValueViewModel>(sql).ToList();
            return employeeContingentValues;
        }

        public List<EmployeeCostCenterDto> GetEmployeeCostCenterListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
                return new List<EmployeeCostCenterDto>();

            // Sorted by employee only, so the order of cost centres within one employee is left to
            // the server. The join drops assignments to soft-deleted cost centres.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT ecc.*
                FROM EmployeesCostCenter ecc
                JOIN CostCenter c ON c.idCostCenter = ecc.idCostCenter
                WHERE ecc.deletedAt IS NULL AND c.deletedAt IS NULL
                    AND ecc.idEmployees IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
                ORDER BY ecc.idEmployees ";

            var employeeCostCenterListDto = _repository.QueryCustom<EmployeeCostCenterDto>(sql).ToList();
            return employeeCostCenterListDto;
        }

        public List<EmployeeAutomaticInOutDto> GetEmployeeAutomaticInOutListDtoToProcess(List<Guid> idEmployeesList)
        {
            // Unlike the other list methods, an empty list is not a short-circuit. Null returns
            // nothing, while an empty list drops the employee filter and returns rules for all
            // employees.
            if (idEmployeesList == null)
                return new List<EmployeeAutomaticInOutDto>();

            // An empty list yields an empty string, so the sqlEmployee slot in the WHERE clause
            // below adds nothing.
            var sqlEmployee = idEmployeesList.Count == 0 ? string.Empty : $"AND eaio.idEmployee IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})";

            // lastRun < endDate compares two columns of the same rule, so a rule whose last run
            // has reached its end is skipped. The literal is one second before today's midnight:
            // at 14:30 it becomes 23:59:59 of the previous day. Because the test is strict, a rule
            // that already ran today, or ran at that last second, is left out. Only enabled
            // employees with typeOfApproval 0, 3 or 4 count.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT eaio.*
                FROM EmployeesAutomaticInsOuts eaio
                JOIN Employees e ON e.idEmployees = eaio.idEmployee
                WHERE eaio.deletedAt IS NULL
                    AND eaio.active = 1 
                    AND eaio.lastRun < endDate
                    AND eaio.lastRun < '{DateTimeHelper.DateTimeToString(DateTime.Now.Date.AddSeconds(-1))}'
                    AND e.enable = 1 AND e.typeOfApproval IN (0, 3, 4)
                    {sqlEmployee}
                ORDER BY eaio.idEmployee, eaio.time ";

            // Ordered by employee and time so callers can walk each employee's rules in time
            // order.
            var result = _repository.QueryCustom<EmployeeAutomaticInOutDto>(sql).ToList();
            return result;
        }

        public List<EmployeeWorkCityDto> GetEmployeeWorkCityListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
                return new List<EmployeeWorkCityDto>();

            // Sorted by employee, then startDate. The join drops work-city rows whose City is
            // soft-deleted.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT e.*
                FROM EmployeeWorkCity e
                JOIN City c ON c.idCity = e.idCity
                WHERE e.deletedAt IS NULL AND c.deletedAt IS NULL 
                AND e.idEmployees IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
                ORDER BY e.idEmployees, e.startDate ";

            var employeeWorkCityListDto = _repository.QueryCustom<EmployeeWorkCityDto>(sql).ToList();
            return employeeWorkCityListDto;
        }

        public List<EmployeeSuperiorDto> GetEmployeeSuperiorListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
                return new List<EmployeeSuperiorDto>();

            // The join checks that the employee in idEmployees is live, and the
            // idEmployeesSuperior side is not joined. Rows are ordered by employee, then by level.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT es.*
                FROM EmployeeSuperior es
                JOIN Employees e ON e.idEmployees = es.idEmployees
                WHERE es.deletedAt IS NULL AND e.deletedAt IS NULL 
                AND es.idEmployees IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
                ORDER BY es.idEmployees, es.level ";

            var employeeSuperiorListDto = _repository.QueryCustom<EmployeeSuperiorDto>(sql).ToList();
            return employeeSuperiorListDto;
        }

        public List<EmployeeDocumentTypeDto> GetEmployeeDocumentTypeListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
                return new List<EmployeeDocumentTypeDto>();

            // Ordered by employee, then by the DocumentsType name. DocumentsType is joined on its
            // id column, and soft-deleted types drop their assignments.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT et.*
                FROM EmployeesDocumentsType et
                JOIN DocumentsType t ON t.id = et.idDocumentsType
                WHERE et.deletedAt IS NULL AND t.deletedAt IS NULL 
                AND et.idEmployees IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
                ORDER BY et.idEmployees, t.name ";

            var employeeDocumentTypeListDto = _repository.QueryCustom<EmployeeDocumentTypeDto>(sql).ToList();
            return employeeDocumentTypeListDto;
        }

        public List<EmployeeSalaryDto> GetEmployeeSalaryListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
                return new List<EmployeeSalaryDto>();

            // Ordered by employee, then by salary type name. Assignments to soft-deleted salary
            // types are dropped by the join.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT et.*
                FROM EmployeesSalary et
                JOIN SalaryType t ON t.idSalaryType = et.idSalaryType
                WHERE et.deletedAt IS NULL AND t.deletedAt IS NULL 
                AND et.idEmployees IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
                ORDER BY et.idEmployees, t.name ";

            var employeeSalaryListDto = _repository.QueryCustom<EmployeeSalaryDto>(sql).ToList();
            return employeeSalaryListDto;
        }

        /// <summary>
        /// With allDocuments false, the type filter is built from idEmployee alone, so one set of
        /// allowed types is applied to every employee in idEmployeesList.
        /// </summary>
        public List<DocumentDto> GetDocumentListDto(List<Guid> idEmployeesList, bool allDocuments, Guid idEmployee)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
                return new List<DocumentDto>();

            // When allDocuments is false, only documents of types assigned to idEmployee are kept,
            // plus documents whose type id is Guid.Empty.
            var sqlAllDocuments = allDocuments ? string.Empty : $"AND (et.idDocumentsType in (SELECT idDocumentsType FROM EmployeesDocumentsType WHERE idEmployees = '{idEmployee}') OR et.idDocumentsType = '{Guid.Empty}')";

            // There is no join to a type table, so only the document's own deletedAt is tested.
            // Rows are ordered per employee by expirationDate.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT et.*
                FROM Documents et
                WHERE et.deletedAt IS NULL 
                AND et.idEmployee IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
                {sqlAllDocuments}
                ORDER BY et.idEmployee, et.expirationDate ";

            var documentListDto = _repository.QueryCustom<DocumentDto>(sql).ToList();
            return documentListDto;
        }

        public List<AptitudeExamEmployeeDto> GetAptitudeExamEmployeeListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
                return new List<AptitudeExamEmployeeDto>();

            // Ordered per employee by exameDate. Results leave out exams whose AptitudeExams row
            // is soft-deleted.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT et.*
                FROM AptitudeExamsEmployee et
                JOIN AptitudeExams t ON t.idAptitudeExams = et.idAptitudeExam
                WHERE et.deletedAt IS NULL AND t.deletedAt IS NULL 
                AND et.idEmployee IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
                ORDER BY et.idEmployee, et.exameDate ";

            var aptitudeExamEmployeeListDto = _repository.QueryCustom<AptitudeExamEmployeeDto>(sql).ToList();
            return aptitudeExamEmployeeListDto;
        }

        public List<EmployeeCareerFunctionDto> GetEmployeeCareerFunctionListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
                return new List<EmployeeCareerFunctionDto>();

            // Ordered per employee by startDate. Entries whose CareerFunction row is soft-deleted
            // are dropped by the join.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT et.*
                FROM EmployeeCareerFunction et
                JOIN CareerFunction t ON t.idCareerFunction = et.idCareerFunction
                WHERE et.deletedAt IS NULL AND t.deletedAt IS NULL 
                AND et.idEmployee IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
                ORDER BY et.idEmployee, et.startDate ";

            var employeeCareerFunctionListDto = _repository.QueryCustom<EmployeeCareerFunctionDto>(sql).ToList();
            return employeeCareerFunctionListDto;
        }

        public List<EmployeeOperationalSkillDto> GetEmployeeOperationalSkillListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
                return new List<EmployeeOperationalSkillDto>();

            // Ordered per employee by dateEnd. The join to OperationalRequirements drops skills
            // whose requirement is soft-deleted.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT et.*
                FROM EmployeeOperationalSkill et
                JOIN OperationalRequirements t ON t.idOperationalRequirements = et.idOperationalRequirements
                WHERE et.deletedAt IS NULL AND t.deletedAt IS NULL 
                AND et.idEmployees IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
                ORDER BY et.idEmployees, et.dateEnd ";

            var employeeOperationalSkillListDto = _repository.QueryCustom<EmployeeOperationalSkillDto>(sql).ToList();
            return employeeOperationalSkillListDto;
        }

        public List<EmployeeSkillDto> GetEmployeeSkillListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
                return new List<EmployeeSkillDto>();

            // Ordered per employee by dateEnd. The join to Skill drops entries whose skill is
            // soft-deleted.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT et.*
                FROM EmployeeSkill et
                JOIN Skill t ON t.idSkill = et.idSkill
                WHERE et.deletedAt IS NULL AND t.deletedAt IS NULL 
                AND et.idEmployee IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
                ORDER BY et.idEmployee, et.dateEnd ";

            var employeeSkillListDto = _repository.QueryCustom<EmployeeSkillDto>(sql).ToList();
            return employeeSkillListDto;
        }

        public List<EmployeeTypeExtraHourDto> GetEmployeeTypeExtraHourListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
                return new List<EmployeeTypeExtraHourDto>();

            // Unlike the neighbouring lookups, there is no join to a master table, so only the
            // row's own deletedAt is checked. Rows are ordered by employee, description and code.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT etee.*
                FROM EmployeesTypeExtraHours etee
                WHERE etee.deletedAt IS NULL AND etee.idEmployees IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
                ORDER BY etee.idEmployees, etee.description, etee.code ";

            var employeeTypeExtraHourListDto = _repository.QueryCustom<EmployeeTypeExtraHourDto>(sql).ToList();
            return employeeTypeExtraHourListDto;
        }

        public int GetEmployeesCount()
        {
            // Counts live, enabled employees with typeOfApproval 0, 3 or 4, and leaves out any
            // employee whose number is 0.
            var sql = $@"
                SELECT COUNT(*)
                FROM Employees
                WHERE deletedAt IS NULL
                  AND enable = 'True' AND typeOfApproval IN (0, 3, 4)
                  AND number <> 0";

            // COUNT(*) is never NULL, so QueryScalar<int> reads 0 when nothing matches.
            var total = _repository.QueryScalar<int>(sql, null);
            return total;

        }

        /// <summary>
        /// MAX over no rows is NULL, which GetValueOrDefault turns into 0. With no employees, the
        /// next number would start from 1.
        /// </summary>
        public int GetMaxEmployeeNumber()
        {
            // Disabled and old employees count too, since only deletedAt is tested. An anonymised
            // row from PermanentlyDeleteEmployee has DeletedAt set, so its fixed number never
            // becomes the maximum here.
            var sql = $"SELECT MAX(number) FROM Employees WHERE deletedAt IS NULL";
            var total = _repository.QueryScalar<int?>(sql, null);
            return total.GetValueOrDefault();
        }

        public List<EmployeeAggregateDto> GetEmployeeAggregateDtoByDepartments(List<Guid> idDepartmentList)
        {

            if (idDepartmentList == null || !idDepartmentList.Any())
                return new List<EmployeeAggregateDto>();

            // Only employees directly in the listed departments are returned, not those of
            // sub-departments, and the system employee AppIdentifiers.idEmployee is excluded. No
            // ORDER BY is given.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT e.*, '' AS Split1, d.*
                FROM Employees e
                INNER JOIN Department d ON e.idDepartment = d.idDepartment
                WHERE e.deletedAt IS NULL AND e.idDepartment in ({DomainLogicHelper.ListGuidToStringSql(idDepartmentList)}) 
                    AND e.typeOfApproval IN (0, 3, 4) AND e.idEmployees <> '{AppIdentifiers.idEmployee}' AND e.enable = 1 ";

            // The Split1 mapping works as in GetEmployeeDetailsDto and yields one aggregate for
            // each employee row of the join.
            var employee = _repository.QueryMultipleObjects(sql,
                    new Type[]
                    {
                        typeof(EmployeeDto),typeof(DepartmentDto)
                    },
                    (objects) =>
                    {
                        var employee = (EmployeeDto)objects[0];
                        var department = (DepartmentDto)objects[1];

                        return new EmployeeAggregateDto() { Employee = employee, Department = department };
                    },
                    splitOn: "Split1").ToList();

            return employee;
        }

        /// <summary>
        /// Lists enabled employees of the department and of every sub-department below it, ordered
        /// by number.
        /// </summary>
        public List<EmployeeFromDepartmentDto> GetEmployeesFromSameDepartmentDto(Guid idDepartment)
        {
            // The CTE starts at the given department and adds each live child whose idFather
            // points at a department already found. A soft-deleted department stops the walk.
            // Example: with A above B above C and B deleted, only A's employees come back, even
            // though C is live. A cycle in idFather would recurse until SQL Server's recursion
            // limit stops the query. No typeOfApproval filter applies here.
            var sql = $@"
                SET DATEFORMAT ymd;
                WITH cte AS 
                (
                    SELECT a.idDepartment, a.idFather, a.name
                    FROM Department a
                    WHERE a.idDepartment = '{idDepartment}' AND a.deletedAt IS NULL
                    UNION ALL
                    SELECT a.idDepartment, a.idFather, a.name
                    FROM Department a
                        JOIN cte c ON a.idFather = c.idDepartment
                    WHERE a.deletedAt IS NULL
                )
                SELECT e.idEmployees, e.number, e.name, d.name AS DepartmentName
                FROM Employees e
                    JOIN Department d ON d.idDepartment = e.idDepartment
                WHERE e.idDepartment IN (SELECT idDepartment FROM cte)
                    AND e.deletedAt IS NULL
                    AND e.enable = 1
                ORDER BY e.number";

            var employees = _repository.QueryCustom<EmployeeFromDepartmentDto>(sql).ToList();
            return employees;
        }

        public EmployeeDto GetEmployeeByAnyNumber(int number, bool onlyEnable)
        {
            // The enable filter goes into both branches and the NOT EXISTS check, so all three
            // apply the same candidate set.
            var sqlEnable = onlyEnable ? "AND e.enable = 1" : string.Empty;

            // The first branch matches on deviceNumber. The second matches on number and, through
            // NOT EXISTS, runs only when no deviceNumber match exists under the same filters. So a
            // deviceNumber match always wins, and each branch yields at most one row. Example: if
            // employee A has deviceNumber 12 and employee B has number 12, lookup 12 returns A.
            var sql = $@"
                SET DATEFORMAT ymd;

                SELECT TOP 1 e.*
                FROM Employees e
                WHERE e.deletedAt IS NULL
                  AND e.deviceNumber = '{number}'
                  AND e.typeOfApproval IN (0, 3, 4)
                  {sqlEnable}

                UNION 

                SELECT TOP 1 e.*
                FROM Employees e
                WHERE e.deletedAt IS NULL
                  AND e.number = '{number}'
                  AND e.typeOfApproval IN (0, 3, 4)
                  {sqlEnable}
                  AND NOT EXISTS (
                        SELECT 1
                        FROM Employees ex
                        WHERE ex.deletedAt IS NULL
                          AND ex.deviceNumber = '{number}'
                          AND ex.typeOfApproval IN (0, 3, 4)
                          {sqlEnable}
                  );
            ";

            // UNION would also drop an identical second row. Since at most one branch can produce
            // a row, FirstOrDefault returns that row, or null when neither branch matches.
            return _repository.QueryCustom<EmployeeDto>(sql).FirstOrDefault();
        }

        public List<EmployeeDto> GetEmployeeToApproveListDto(List<Guid> idEmployeesList = null)
        {
            // A null or empty list drops the employee filter instead of returning early, so the
            // default call returns every live employee whose typeOfApproval is not 0.
            var sqlEmployees = idEmployeesList == null || !idEmployeesList.Any() ? string.Empty : $"AND e.idEmployees IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})";

            // The filter is typeOfApproval <> 0, so values 3 and 4, which other queries here
            // accept as approved, are included as well. enable is not tested.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT e.*
                FROM Employees e
                WHERE e.deletedAt IS NULL AND typeOfApproval <> 0 
                  {sqlEmployees}
                ORDER BY e.number";

            return _repository.QueryCustom<EmployeeDto>(sql).ToList();
        }

        public List<EmployeeBiometricDataDto> GetEmployeeBiometricData()
        {
            // Each capability column is a bit that is 1 when EXISTS finds at least one live row
            // for the employee in the matching table. Several cards or fingerprints therefore
            // still give one row per employee. Password counts as set unless it is '0', empty or
            // NULL. Employees are filtered on enable and typeOfApproval only.
            var sql = $@"
SET DATEFORMAT ymd
SELECT
    e.idEmployees AS IdEmployees,
    e.number AS Number,
    e.name AS Name,
    e.deviceName AS DeviceName,
    e.idDepartment AS IdDepartment,
    e.devicePrivilege AS Privilege,
    CAST(CASE WHEN e.password = '0' OR e.password = '' OR e.password IS NULL THEN 0 ELSE 1 END AS bit) AS Password,
    CAST(CASE WHEN EXISTS (SELECT 1 FROM EmployeesRfidCards c WHERE c.deletedAt IS NULL AND c.idEmployees = e.idEmployees) THEN 1 ELSE 0 END AS bit) AS Card,
    CAST(CASE WHEN EXISTS (SELECT 1 FROM EmployeesFingerPrint f WHERE f.deletedAt IS NULL AND f.idEmployees = e.idEmployees) THEN 1 ELSE 0 END AS bit) AS FingerPrint,
    e.hasAccess AS HasAccess,
    CAST(CASE WHEN EXISTS (SELECT 1 FROM EmployeesFace fa WHERE fa.deletedAt IS NULL AND fa.idEmployees = e.idEmployees) THEN 1 ELSE 0 END AS bit) AS Face,
    CAST(CASE WHEN EXISTS (SELECT 1 FROM EmployeesFaceVisibleLight fv WHERE fv.deletedAt IS NULL AND fv.idEmployees = e.idEmployees) THEN 1 ELSE 0 END AS bit) AS FaceVisibleLight,
    CAST(CASE WHEN EXISTS (SELECT 1 FROM EmployeesBioPhoto bp WHERE bp.deletedAt IS NULL AND bp.idEmployees = e.idEmployees) THEN 1 ELSE 0 END AS bit) AS BioPhoto,
    CAST(CASE WHEN EXISTS (SELECT 1 FROM Palm p WHERE p.deletedAt IS NULL AND p.idEmployees = e.idEmployees) THEN 1 ELSE 0 END AS bit) AS HasPalm
FROM Employees e
WHERE e.enable = 1
  AND e.idEmployees != @SysEmployeeId
  AND e.typeOfApproval IN (0, 3, 4)
ORDER BY e.number";

            // The system employee is excluded through a parameter, not an inlined literal.
            var employeeBiometricData = _repository.QueryCustom<EmployeeBiometricDataDto>(sql, new { SysEmployeeId = AppIdentifiers.idEmployee }).ToList();
            return employeeBiometricData;
        }

        /// <summary>
        /// Cost centre allocation rows of the given employees that overlap the given period.
        /// </summary>
        public List<EmployeeCostCenterAllocationGridRowDto> GetEmployeesCostCenterAllocationRows(
            IReadOnlyList<Guid> employeeIds,
            DateTime startDate,
            DateTime endDate)
        {
            // An empty or null list returns an empty list without querying, since an empty IN list
            // is not valid SQL.
            if (employeeIds == null || employeeIds.Count == 0)
                return new List<EmployeeCostCenterAllocationGridRowDto>();

            var idList = employeeIds.ToList();
            var idsSql = DomainLogicHelper.ListGuidToStringSql(idList);
            // Date drops the time of day, so the window starts at midnight of startDate.
            var start = startDate.Date;
            // The end is widened by GetEndDay, so allocations touching the last day are included.
            var endInclusive = AppConstants.GetEndDay(endDate);
            var startSql = DateTimeHelper.DateTimeToString(start);
            var endSql = DateTimeHelper.DateTimeToString(endInclusive);

            // The four BETWEEN tests together pick every allocation that overlaps the window.
            // Example with a window from day 10 to day 20: an allocation from day 5 to 12 contains
            // the start, one from 15 to 30 contains the end, one from 1 to 31 contains both ends,
            // and one from 12 to 15 lies inside. One from 21 to 25 matches none of the tests and
            // is left out.
            var sql = $@"
SET DATEFORMAT ymd
SELECT ec.id AS Id, e.idEmployees AS IdEmployees, e.number AS Number, e.name AS Name,
       c.idCostCenter AS IdCostCenter, c.name AS CostCenter, c.code AS CostCenterCode,
       ec.startDate AS StartDate, ec.endDate AS EndDate, ec.percentage AS Percentage,
       d.name AS Department,
       CAST(ec.manualChange AS bit) AS ManualChange,
       CAST(ec.approved AS bit) AS Approved
FROM EmployeesCostCenterAllocation ec
INNER JOIN CostCenter c ON ec.idCostCenter = c.idCostCenter AND c.deletedAt IS NULL
INNER JOIN Employees e ON e.idEmployees = ec.idEmployees AND e.deletedAt IS NULL
INNER JOIN Department d ON e.idDepartment = d.idDepartment AND d.deletedAt IS NULL
WHERE ec.deletedAt IS NULL
  AND ec.idEmployees IN ({idsSql})
  AND ('{startSql}' BETWEEN ec.startDate AND ec.endDate OR '{endSql}' BETWEEN ec.startDate AND ec.endDate
       OR ec.startDate BETWEEN '{startSql}' AND '{endSql}' OR ec.endDate BETWEEN '{startSql}' AND '{endSql}')
ORDER BY c.name";

            // Because the INNER JOIN conditions require live rows, allocations whose cost centre,
            // employee or department is soft-deleted never reach this list. Rows are ordered by
            // cost-centre name only.
            var items = _repository.QueryCustom<EmployeeCostCenterAllocationGridRowDto>(sql).ToList();
            return items;
        }

        /// <summary>
        /// Latest proof-of-life row per active pensioner within the period.
        /// </summary>
        public List<ProofOfLifeReportViewModel> GetProofOfLifeReportRows(
            DateTime startDate,
            DateTime endDate,
            string departmentIdsList)
        {
            // A null or empty departmentIdsList means no department filter at all.
            var hasDept = !string.IsNullOrEmpty(departmentIdsList);
            // A non-empty string that yields no valid ids still adds the IN filter, with an empty
            // list, which matches no rows.
            var departmentIds = hasDept ? ParseDepartmentIds(departmentIdsList) : new List<Guid>();
            // idDepartment here is the CTE column, so the filter runs on the outer select. Dapper
            // expands @DepartmentIds into one parameter per id.
            var sqlDepartment = hasDept ? " AND idDepartment IN @DepartmentIds " : string.Empty;
            // The period runs from midnight of startDate to GetEndDay(endDate), the same bounds
            // the other proof-of-life queries use.
            var startSql = DateTimeHelper.DateTimeToString(startDate.Date);
            var endSql = DateTimeHelper.DateTimeToString(AppConstants.GetEndDay(endDate));

            // ROW_NUMBER numbers each employee's proof rows from the latest dateProofOfLife down,
            // and RowNum = 1 keeps only that latest row. The period test runs afterwards, so an
            // employee whose latest proof is after the period and an older one inside it is not
            // listed. A pensioner with no proof row still gets one row of NULL dates from the LEFT
            // JOIN, and NULL BETWEEN is never true, so such pensioners are dropped here.
            var sql = $@"
SET DATEFORMAT ymd;
WITH cteRowNumber AS (
    SELECT e.idEmployees AS IdEmployee, e.number AS Number, e.name AS Name, e.rhEmployeeNumber AS RhEmployeeNumber, e.idDepartment AS IdDepartment, d.name AS Department, epof.dateProofOfLife AS DateProofOfLife, epof.dateNextProofOfLife AS DateNextProofOfLife, epof.dateRealProofOfLife AS DateRealProofOfLife, epof.notes AS Notes, epof.valid AS Valid,
        (CASE WHEN epof.dateNextProofOfLife IS NULL OR epof.dateNextProofOfLife < getdate() OR epof.valid = 0 THEN 0 ELSE 1 END) AS Status,
        (CASE WHEN epof.dateNextProofOfLife IS NULL OR epof.dateNextProofOfLife < getdate() OR epof.valid = 0 THEN 'Suspensos' ELSE 'Regulares' END) AS StatusText,
        ROW_NUMBER() OVER(PARTITION BY e.idEmployees ORDER BY epof.dateProofOfLife DESC) AS RowNum
    FROM Employees e
    LEFT JOIN EmployeesProofOfLife epof ON epof.deletedAt IS NULL AND epof.idEmployees = e.idEmployees
    LEFT JOIN Department d ON d.deletedAt IS NULL AND e.idDepartment = d.idDepartment
    WHERE e.deletedAt IS NULL
    AND e.enable = 1 AND typeOfApproval IN (0, 3, 4) AND e.isPensioner = 1 AND e.isDeceased = 0
)
SELECT IdEmployee, Number, Name, RhEmployeeNumber, Department, DateProofOfLife, DateNextProofOfLife, DateRealProofOfLife, Notes, Valid, Status, StatusText
FROM cteRowNumber WHERE RowNum = 1 AND (DateProofOfLife BETWEEN '{startSql}' AND '{endSql}') {sqlDepartment}
ORDER BY Number";

            // DepartmentIds is always bound, even when empty. The SQL only references it when a
            // department list was given.
            var items = _repository.QueryCustom<ProofOfLifeReportViewModel>(sql, new { DepartmentIds = departmentIds }).ToList();
            return items;
        }

        /// <summary>
        /// Latest proof-of-life row per active pensioner, optionally including those without one, filtered by status and department.
        /// </summary>
        public List<ProofOfLifeReportViewModel> GetProofOfLifeReportEmployeesRows(
            DateTime startDate,
            DateTime endDate,
            int statusFilter,
            string departmentIdsList,
            bool showNotDone)
        {
            var sqlStatus = string.Empty;
            // Only 0 and 1 filter on Status. Any other value returns both statuses.
            if (statusFilter == 0 || statusFilter == 1)
                sqlStatus = $"AND [Status] = {statusFilter}";

            // departmentIds stays empty when no list is given. It is still passed as a parameter
            // below, but no SQL refers to it then.
            var departmentIds = new List<Guid>();
            if (!string.IsNullOrEmpty(departmentIdsList))
            {
                departmentIds = ParseDepartmentIds(departmentIdsList);
                // Appended to sqlStatus so it lands in the outer WHERE after the status test.
                sqlStatus += " AND idDepartment IN @DepartmentIds ";
            }

            // With showNotDone, employees whose latest row has no proof date, including pensioners
            // who never had one, pass the period test.
            var nullGuard = showNotDone ? "DateProofOfLife IS NULL OR " : string.Empty;
            var startSql = DateTimeHelper.DateTimeToString(startDate.Date);
            var endSql = DateTimeHelper.DateTimeToString(AppConstants.GetEndDay(endDate));

            // Status is computed in the CTE from the server clock. It is 0 when the next proof
            // date is missing, earlier than getdate() or valid is 0, and 1 otherwise, and
            // StatusText carries the matching label. The period test sits inside parentheses
            // together with the optional NULL guard, so its OR cannot bypass the status and
            // department filters that follow.
            var sql = $@"
SET DATEFORMAT ymd;
WITH cteRowNumber AS (
    SELECT e.idEmployees AS IdEmployee, e.number AS Number, e.name AS Name, e.rhEmployeeNumber AS RhEmployeeNumber, e.idDepartment AS IdDepartment, d.name AS Department, epof.dateProofOfLife AS DateProofOfLife, epof.dateNextProofOfLife AS DateNextProofOfLife, epof.dateRealProofOfLife AS DateRealProofOfLife, epof.notes AS Notes, epof.valid AS Valid,
        (CASE WHEN epof.dateNextProofOfLife IS NULL OR epof.dateNextProofOfLife < getdate() OR epof.valid = 0 THEN 0 ELSE 1 END) AS Status,
        (CASE WHEN epof.dateNextProofOfLife IS NULL OR epof.dateNextProofOfLife < getdate() OR epof.valid = 0 THEN 'Suspensos' ELSE 'Regulares' END) AS StatusText,
        ROW_NUMBER() OVER(PARTITION BY e.idEmployees ORDER BY epof.dateProofOfLife DESC) AS RowNum
    FROM Employees e
    LEFT JOIN EmployeesProofOfLife epof ON epof.deletedAt IS NULL AND epof.idEmployees = e.idEmployees
    LEFT JOIN Department d ON d.deletedAt IS NULL AND e.idDepartment = d.idDepartment
    WHERE e.deletedAt IS NULL
    AND e.enable = 1 AND typeOfApproval IN (0, 3, 4) AND e.isPensioner = 1 AND e.isDeceased = 0
)
SELECT IdEmployee, Number, Name, RhEmployeeNumber, Department, DateProofOfLife, DateNextProofOfLife, DateRealProofOfLife, Notes, Valid, Status, StatusText
FROM cteRowNumber WHERE RowNum = 1 AND ({nullGuard} DateProofOfLife BETWEEN '{startSql}' AND '{endSql}') {sqlStatus}
ORDER BY Number";

            var items = _repository.QueryCustom<ProofOfLifeReportViewModel>(sql, new { DepartmentIds = departmentIds }).ToList();
            return items;
        }

        /// <summary>
        /// Proof-of-life totals per department, optionally grouped by day.
        /// </summary>
        public List<ProofOfLifeStatisticsReportViewModel> GetProofOfLifeStatisticsRows(
            DateTime startDate,
            DateTime endDate,
            string departmentIdsList,
            bool groupByDay)
        {
            var hasDept = !string.IsNullOrEmpty(departmentIdsList);
            var departmentIds = hasDept ? ParseDepartmentIds(departmentIdsList) : new List<Guid>();
            // This filter names e.idDepartment, because these statistics queries join Employees
            // directly instead of going through a CTE.
            var sqlDepartment = hasDept ? " AND e.idDepartment IN @DepartmentIds " : string.Empty;
            var startSql = DateTimeHelper.DateTimeToString(startDate.Date);
            var endSql = DateTimeHelper.DateTimeToString(AppConstants.GetEndDay(endDate));

            // groupByDay returns per-department rows per day plus a daily total. Otherwise it
            // returns one row per department for the whole period.
            if (groupByDay)
            {
                // Rows are grouped by calendar day of dateProofOfLife and by department name, and
                // the second SELECT adds a 'Total' row per day across all departments. The
                // suspended and success conditions cannot both hold for one row, so Total always
                // equals TotalSuspended plus TotalSuccess. Example: equal proof and real dates
                // with a next date after GETDATE() count as success. A row whose next date equals
                // its real date counts in neither, and so not in Total.
                var sql = $@"
SET DATEFORMAT ymd;
SELECT d.name AS Name,
    COUNT(CASE WHEN (epl.dateProofOfLife <> epl.dateRealProofOfLife AND epl.dateNextProofOfLife < epl.dateRealProofOfLife) OR (epl.dateProofOfLife = epl.dateRealProofOfLife AND epl.dateNextProofOfLife < GETDATE()) OR ((epl.dateProofOfLife <> epl.dateRealProofOfLife AND epl.dateNextProofOfLife > epl.dateRealProofOfLife) OR (epl.dateProofOfLife = epl.dateRealProofOfLife AND epl.dateNextProofOfLife > GETDATE())) THEN 1 END) AS Total,
    COUNT(CASE WHEN (epl.dateProofOfLife <> epl.dateRealProofOfLife AND epl.dateNextProofOfLife < epl.dateRealProofOfLife) OR (epl.dateProofOfLife = epl.dateRealProofOfLife AND epl.dateNextProofOfLife < GETDATE()) THEN 1 END) AS TotalSuspended,
    COUNT(CASE WHEN (epl.dateProofOfLife <> epl.dateRealProofOfLife AND epl.dateNextProofOfLife > epl.dateRealProofOfLife) OR (epl.dateProofOfLife = epl.dateRealProofOfLife AND epl.dateNextProofOfLife > GETDATE()) THEN 1 END) AS TotalSuccess,
    CONVERT(date, epl.dateProofOfLife) AS Day
FROM EmployeesProofOfLife epl, Employees e, Department d
WHERE epl.deletedAt IS NULL AND e.deletedAt IS NULL AND d.deletedAt IS NULL AND epl.idEmployees = e.idEmployees AND e.idDepartment = d.idDepartment AND e.isPensioner = 1 AND e.isDeceased = 0
AND epl.dateProofOfLife BETWEEN '{startSql}' AND '{endSql}' {sqlDepartment}
GROUP BY CONVERT(date, epl.dateProofOfLife), d.name

UNION

SELECT 'Total' AS Name,
    COUNT(CASE WHEN (epl.dateProofOfLife <> epl.dateRealProofOfLife AND epl.dateNextProofOfLife < epl.dateRealProofOfLife) OR (epl.dateProofOfLife = epl.dateRealProofOfLife AND epl.dateNextProofOfLife < GETDATE()) OR ((epl.dateProofOfLife <> epl.dateRealProofOfLife AND epl.dateNextProofOfLife > epl.dateRealProofOfLife) OR (epl.dateProofOfLife = epl.dateRealProofOfLife AND epl.dateNextProofOfLife > GETDATE())) THEN 1 END) AS Total,
    COUNT(CASE WHEN (epl.dateProofOfLife <> epl.dateRealProofOfLife AND epl.dateNextProofOfLife < epl.dateRealProofOfLife) OR (epl.dateProofOfLife = epl.dateRealProofOfLife AND epl.dateNextProofOfLife < GETDATE()) THEN 1 END) AS TotalSuspended,
    COUNT(CASE WHEN (epl.dateProofOfLife <> epl.dateRealProofOfLife AND epl.dateNextProofOfLife > epl.dateRealProofOfLife) OR (epl.dateProofOfLife = epl.dateRealProofOfLife AND epl.dateNextProofOfLife > GETDATE()) THEN 1 END) AS TotalSuccess,
    CONVERT(date, epl.dateProofOfLife) AS Day
FROM EmployeesProofOfLife epl, Employees e, Department d
WHERE epl.deletedAt IS NULL AND e.deletedAt IS NULL AND d.deletedAt IS NULL AND epl.idEmployees = e.idEmployees AND e.idDepartment = d.idDepartment AND e.isPensioner = 1 AND e.isDeceased = 0
AND epl.dateProofOfLife BETWEEN '{startSql}' AND '{endSql}' {sqlDepartment}
GROUP BY CONVERT(date, epl.dateProofOfLife)

ORDER BY Day";

                // ORDER BY Day sorts the whole union. Within one day, the order of the department
                // rows and the Total row is not fixed.
                var rowsByDay = _repository.QueryCustom<ProofOfLifeStatisticsReportViewModel>(sql, new { DepartmentIds = departmentIds }).ToList();
                return rowsByDay;
            }

            // Without day grouping, one row per department name covers the whole period, and no
            // Total row is added. Day is a typed NULL so the same view model maps both shapes.
            // Every proof row in the period counts, not only each employee's latest, and enable
            // and typeOfApproval are not tested, unlike the report queries.
            var sqlTotals = $@"
SET DATEFORMAT ymd;
SELECT d.name AS Name,
    COUNT(CASE WHEN (epl.dateProofOfLife <> epl.dateRealProofOfLife AND epl.dateNextProofOfLife < epl.dateRealProofOfLife) OR (epl.dateProofOfLife = epl.dateRealProofOfLife AND epl.dateNextProofOfLife < GETDATE()) OR ((epl.dateProofOfLife <> epl.dateRealProofOfLife AND epl.dateNextProofOfLife > epl.dateRealProofOfLife) OR (epl.dateProofOfLife = epl.dateRealProofOfLife AND epl.dateNextProofOfLife > GETDATE())) THEN 1 END) AS Total,
    COUNT(CASE WHEN (epl.dateProofOfLife <> epl.dateRealProofOfLife AND epl.dateNextProofOfLife < epl.dateRealProofOfLife) OR (epl.dateProofOfLife = epl.dateRealProofOfLife AND epl.dateNextProofOfLife < GETDATE()) THEN 1 END) AS TotalSuspended,
    COUNT(CASE WHEN (epl.dateProofOfLife <> epl.dateRealProofOfLife AND epl.dateNextProofOfLife > epl.dateRealProofOfLife) OR (epl.dateProofOfLife = epl.dateRealProofOfLife AND epl.dateNextProofOfLife > GETDATE()) THEN 1 END) AS TotalSuccess,
    CAST(NULL AS date) AS Day
FROM EmployeesProofOfLife epl, Employees e, Department d
WHERE epl.deletedAt IS NULL AND e.deletedAt IS NULL AND d.deletedAt IS NULL AND epl.idEmployees = e.idEmployees AND e.idDepartment = d.idDepartment AND e.isPensioner = 1 AND e.isDeceased = 0
AND epl.dateProofOfLife BETWEEN '{startSql}' AND '{endSql}' {sqlDepartment}
GROUP BY d.name
ORDER BY d.name";

            var rowsTotal = _repository.QueryCustom<ProofOfLifeStatisticsReportViewModel>(sqlTotals, new { DepartmentIds = departmentIds }).ToList();
            return rowsTotal;
        }

        /// <summary>
        /// Latest proof-of-life row per active pensioner whose next proof is missing or due within the period.
        /// </summary>
        public List<ProofOfLifeReportViewModel> GetEmployeesProofOfLifeDashboardList(
            int statusFilter,
            DateTime startDate,
            DateTime endDate,
            string departmentIdsList)
        {
            var sqlStatus = string.Empty;
            if (statusFilter == 0 || statusFilter == 1)
                sqlStatus = $"AND [Status] = {statusFilter}";

            var departmentIds = new List<Guid>();
            if (!string.IsNullOrEmpty(departmentIdsList))
            {
                departmentIds = ParseDepartmentIds(departmentIdsList);
                sqlStatus += " AND idDepartment IN @DepartmentIds ";
            }

            var startSql = DateTimeHelper.DateTimeToString(startDate.Date);
            var endSql = DateTimeHelper.DateTimeToString(AppConstants.GetEndDay(endDate));

            // Unlike the report queries, the period applies to DateNextProofOfLife, and a missing
            // next date always passes, so a pensioner with no proof row at all appears with Status
            // 0. ORDER BY DateNextProofOfLife lists NULL next dates first, because SQL Server
            // sorts NULL lowest in ascending order.
            var sql = $@"
SET DATEFORMAT ymd;
WITH cteRowNumber AS (
    SELECT e.idEmployees AS IdEmployee, e.number AS Number, e.name AS Name, e.rhEmployeeNumber AS RhEmployeeNumber, e.idDepartment AS IdDepartment, d.name AS Department, epof.dateProofOfLife AS DateProofOfLife, epof.dateNextProofOfLife AS DateNextProofOfLife, epof.dateRealProofOfLife AS DateRealProofOfLife, epof.notes AS Notes, epof.valid AS Valid,
        (CASE WHEN epof.dateNextProofOfLife IS NULL OR epof.dateNextProofOfLife < getdate() OR epof.valid = 0 THEN 0 ELSE 1 END) AS Status,
        (CASE WHEN epof.dateNextProofOfLife IS NULL OR epof.dateNextProofOfLife < getdate() OR epof.valid = 0 THEN 'Suspensos' ELSE 'Regulares' END) AS StatusText,
        ROW_NUMBER() OVER(PARTITION BY e.idEmployees ORDER BY epof.dateProofOfLife DESC) AS RowNum
    FROM Employees e
    LEFT JOIN EmployeesProofOfLife epof ON epof.deletedAt IS NULL AND epof.idEmployees = e.idEmployees
    LEFT JOIN Department d ON d.deletedAt IS NULL AND e.idDepartment = d.idDepartment
    WHERE e.deletedAt IS NULL
    AND e.enable = 1 AND typeOfApproval IN (0, 3, 4) AND e.isPensioner = 1 AND e.isDeceased = 0
)
SELECT IdEmployee, Number, Name, RhEmployeeNumber, Department, DateProofOfLife, DateNextProofOfLife, DateRealProofOfLife, Notes, Valid, Status, StatusText
FROM cteRowNumber WHERE RowNum = 1 AND (DateNextProofOfLife IS NULL OR DateNextProofOfLife BETWEEN '{startSql}' AND '{endSql}') {sqlStatus}
ORDER BY DateNextProofOfLife, Number";

            var rows = _repository.QueryCustom<ProofOfLifeReportViewModel>(sql, new { DepartmentIds = departmentIds }).ToList();
            return rows;
        }

        /// <summary>
        /// Proof-of-life totals per calendar day on <c>dateRealProofOfLife</c>.
        /// </summary>
        public List<ProofOfLifeDailyTotalViewModel> GetEmployeesProofOfLifeTotalByDay(
            DateTime startDate,
            DateTime endDate,
            string departmentIdsList)
        {
            var hasDept = !string.IsNullOrEmpty(departmentIdsList);
            var departmentIds = hasDept ? ParseDepartmentIds(departmentIdsList) : new List<Guid>();
            var sqlDepartment = hasDept ? " AND e.idDepartment IN @DepartmentIds " : string.Empty;
            var startSql = DateTimeHelper.DateTimeToString(startDate.Date);
            var endSql = DateTimeHelper.DateTimeToString(AppConstants.GetEndDay(endDate));

            // Counts every live proof row per calendar day of dateRealProofOfLife. Days with no
            // rows are absent rather than returned with a zero. Example: three proofs on one day
            // and one on the next give two rows, with totals 3 and 1.
            var sql = $@"
SET DATEFORMAT ymd;
SELECT CONVERT(date, epl.dateRealProofOfLife) AS Date, COUNT(*) AS Total
FROM EmployeesProofOfLife epl, Employees e, Department d
WHERE epl.deletedAt IS NULL AND e.deletedAt IS NULL AND d.deletedAt IS NULL AND epl.idEmployees = e.idEmployees AND e.idDepartment = d.idDepartment
AND e.isPensioner = 1 AND e.isDeceased = 0
 AND epl.dateRealProofOfLife BETWEEN '{startSql}' AND '{endSql}' {sqlDepartment}
GROUP BY CONVERT(date, epl.dateRealProofOfLife)
ORDER BY CONVERT(date, epl.dateRealProofOfLife)";

            var rows = _repository.QueryCustom<ProofOfLifeDailyTotalViewModel>(sql, new { DepartmentIds = departmentIds }).ToList();
            return rows;
        }

        /// <summary>
        /// Yearly proof-of-life totals by outcome.
        /// </summary>
        public List<ProofOfLifeYearBarViewModel> GetEmployeesProofOfLifeByYear(string departmentIdsList)
        {
            var hasDept = !string.IsNullOrEmpty(departmentIdsList);
            var departmentIds = hasDept ? ParseDepartmentIds(departmentIdsList) : new List<Guid>();
            var sqlDepartment = hasDept ? " AND e.idDepartment IN @DepartmentIds " : string.Empty;

            // There is no date filter. Every year present in dateRealProofOfLife gets a row, and
            // rows with a NULL real date group under a NULL year.
            var sql = $@"
SET DATEFORMAT ymd;
SELECT CAST(YEAR(epl.dateRealProofOfLife) AS varchar(10)) AS Year,
    COUNT(CASE WHEN epl.dateProofOfLife = epl.dateRealProofOfLife THEN 1 END) AS TotalPendent,
    COUNT(CASE WHEN epl.dateProofOfLife <> epl.dateRealProofOfLife AND epl.dateNextProofOfLife < epl.dateRealProofOfLife THEN 1 END) AS TotalSuspended,
    COUNT(CASE WHEN epl.dateProofOfLife <> epl.dateRealProofOfLife AND epl.dateNextProofOfLife > epl.dateRealProofOfLife THEN 1 END) AS TotalSuccess
FROM EmployeesProofOfLife epl, Employees e, Department d
WHERE epl.deletedAt IS NULL AND e.deletedAt IS NULL AND d.deletedAt IS NULL AND epl.idEmployees = e.idEmployees AND e.idDepartment = d.idDepartment AND e.isPensioner = 1 AND e.isDeceased = 0 {sqlDepartment}
GROUP BY YEAR(epl.dateRealProofOfLife)
ORDER BY YEAR(epl.dateRealProofOfLife)";

            // Year is returned as text from the CAST. TotalPendent counts rows whose proof and
            // real dates are equal. Rows whose next date equals the real date, or where a compared
            // date is NULL, meet none of the three conditions and add to no total.
            var rows = _repository.QueryCustom<ProofOfLifeYearBarViewModel>(sql, new { DepartmentIds = departmentIds }).ToList();
            return rows;
        }

        /// <summary>
        /// Parses a comma-separated id list that may carry single quotes and spaces, for example
        /// "'id1', id2". Parts that are not valid GUIDs are skipped without error, and duplicates
        /// are kept.
        /// </summary>
        private static List<Guid> ParseDepartmentIds(string departmentIdsList)
        {
            var ids = new List<Guid>();
            // Split(',') keeps empty parts, for example after a trailing comma, and they fail
            // TryParse like any other invalid part.
            foreach (var part in departmentIdsList.Split(','))
            {
                // Trims spaces, then quotes, then spaces again, so both " 'x' " and "'x'" parse.
                if (Guid.TryParse(part.Trim().Trim('\'').Trim(), out var id))
                    ids.Add(id);
            }
            // Example: an input holding one valid GUID, an empty part and the text x yields a list
            // with that one GUID.
            return ids;
        }

        /// <summary>
        /// Employees with a matching RFID card and visitors with an open card requisition for the card.
        /// </summary>
        public List<EmployeeCardSearchRowDto> SearchEmployeesByCard(string cardNumber)
        {
            // A blank or whitespace input returns an empty list without querying.
            if (string.IsNullOrWhiteSpace(cardNumber))
                return new List<EmployeeCardSearchRowDto>();

            // The trimmed number is echoed back as CardNumber on every row, and single quotes are
            // doubled for the literal.
            var cardSql = cardNumber.Trim().Replace("'", "''");
            // Employees match when a live card assigned to them has the input as number or
            // originalNumber. Visitors match when an open requisition, with returnDate NULL, has
            // that exact cardNumber or contains the input anywhere in cardsInHexa, so a short
            // input can match many visitors. UserType is 0 for employees and 1 for visitors, so
            // employees are listed first, each group in number order.
            var sql = $@"
SET DATEFORMAT ymd;
SELECT CardNumber, UserType, Number, Name
FROM (
    SELECT '{cardSql}' AS CardNumber, 0 AS UserType, e.number AS Number, e.name AS Name
    FROM Employees e
    WHERE e.deletedAt IS NULL
      AND e.idEmployees IN (
          SELECT erc.idEmployees
          FROM EmployeesRfidCards erc
          INNER JOIN RfidCards r ON erc.idRfidCards = r.idRfidCards AND r.deletedAt IS NULL AND erc.deletedAt IS NULL
          WHERE r.number = '{cardSql}' OR r.originalNumber = '{cardSql}'
      )
    UNION
    SELECT '{cardSql}' AS CardNumber, 1 AS UserType, v.number AS Number, v.name AS Name
    FROM Visitors v
    WHERE v.deletedAt IS NULL
      AND v.idVisitors IN (
          SELECT DISTINCT vcr.idVisitor
          FROM VisitorCardRequisition vcr
          WHERE vcr.deletedAt IS NULL
            AND vcr.returnDate IS NULL
            AND (vcr.cardNumber = '{cardSql}' OR vcr.cardsInHexa LIKE '%' + '{cardSql}' + '%')
      )
) AS t
ORDER BY t.UserType, t.Number";

            // Matching runs through IN subqueries rather than joins, so each employee or visitor
            // appears at most once however many cards or requisitions match.
            var rows = _repository.QueryCustom<EmployeeCardSearchRowDto>(sql).ToList();
            return rows;
        }

        /// <summary>
        /// Ids of live employees that are the superior in at least one live relation.
        /// </summary>
        public List<Guid> GetActiveEmployeeIdsWhoAreSuperiors()
        {
            // Only the superior's employee row must be live; the subordinate in idEmployees is not
            // checked. Only IdEmployeesSuperior is selected, so the other DTO properties stay at
            // their defaults.
            const string sql = @"
                SELECT DISTINCT es.idEmployeesSuperior AS IdEmployeesSuperior
                FROM EmployeeSuperior es
                INNER JOIN Employees e ON e.idEmployees = es.idEmployeesSuperior AND e.deletedAt IS NULL
                WHERE es.deletedAt IS NULL";

            // Guid.Empty ids are removed and duplicates are collapsed again on the client.
            return _repository.QueryCustom<EmployeeSuperiorDto>(sql)
                .Select(relation => relation.IdEmployeesSuperior)
                .Where(id => id != Guid.Empty)
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// Ids of live employees that have at least one live superior relation.
        /// </summary>
        public List<Guid> GetActiveEmployeeIdsWithSuperior()
        {
            // This mirrors the superior query: here the employee in idEmployees must be live, and
            // the superior side is not checked.
            const string sql = @"
                SELECT DISTINCT es.idEmployees AS IdEmployees
                FROM EmployeeSuperior es
                INNER JOIN Employees e ON e.idEmployees = es.idEmployees AND e.deletedAt IS NULL
                WHERE es.deletedAt IS NULL";

            return _repository.QueryCustom<EmployeeSuperiorDto>(sql)
                .Select(relation => relation.IdEmployees)
                .Where(id => id != Guid.Empty)
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// Direct reports only, one level down.
        /// </summary>
        public List<Guid> GetDirectSubordinateEmployeeIds(Guid idEmployeesSuperior)
        {
            // Guid.Empty returns an empty list without querying.
            if (idEmployeesSuperior == Guid.Empty)
                return new List<Guid>();

            // Only the subordinate's employee row must be live, and the superior's own row is not
            // checked. DISTINCT collapses a subordinate linked to the same superior by more than
            // one live row.
            var sql = $@"
                SELECT DISTINCT es.idEmployees AS IdEmployees
                FROM EmployeeSuperior es
                INNER JOIN Employees e ON e.idEmployees = es.idEmployees AND e.deletedAt IS NULL
                WHERE es.deletedAt IS NULL
                  AND es.idEmployeesSuperior = '{idEmployeesSuperior}'";

            return _repository.QueryCustom<EmployeeSuperiorDto>(sql)
                .Select(relation => relation.IdEmployees)
                .Where(id => id != Guid.Empty)
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// Returns the raw superior-to-subordinate pairs for the given superiors, one level down,
        /// with no de-duplication of pairs.
        /// </summary>
        public List<EmployeeSuperiorDto> GetDirectSubordinateRelationsBySuperiors(IReadOnlyList<Guid> idEmployeesSuperiorList)
        {
            if (idEmployeesSuperiorList == null || idEmployeesSuperiorList.Count == 0)
                return new List<EmployeeSuperiorDto>();

            // Empty ids and duplicates are removed first. If nothing is left, an empty list is
            // returned instead of an empty IN clause.
            var uniqueSuperiorIds = idEmployeesSuperiorList
                .Where(id => id != Guid.Empty)
                .Distinct()
                .ToList();

            if (uniqueSuperiorIds.Count == 0)
                return new List<EmployeeSuperiorDto>();

            // Each id becomes a quoted literal joined by commas, so three ids give three quoted
            // values inside the IN list.
            var idsSql = string.Join(",", uniqueSuperiorIds.Select(id => $"'{id}'"));
            // Both ends of each relation must be live employees. A pair stored more than once in
            // EmployeeSuperior comes back more than once.
            var sql = $@"
                SELECT es.idEmployeesSuperior AS IdEmployeesSuperior, es.idEmployees AS IdEmployees
                FROM EmployeeSuperior es
                INNER JOIN Employees e ON e.idEmployees = es.idEmployees AND e.deletedAt IS NULL
                INNER JOIN Employees sup ON sup.idEmployees = es.idEmployeesSuperior AND sup.deletedAt IS NULL
                WHERE es.deletedAt IS NULL
                  AND es.idEmployeesSuperior IN ({idsSql})";

            return _repository.QueryCustom<EmployeeSuperiorDto>(sql).ToList();
        }

        #endregion

        #region EmployeeSAP

        /// <summary>
        /// Approved, non-deleted data changes joined with the employee's current values, oldest
        /// first. INNER JOINs drop changes whose employee, department or user row is missing or
        /// deleted.
        /// </summary>
        public List<EmployeeSapDataChangeModel> GetApprovedEmployeeSapDataChanges()
        {
            // No column of Department or Users is selected, so those joins serve only as filters.
            // The Users join has no deletedAt test.
            var sql = @"
                SET DATEFORMAT ymd;
                SELECT edc.idEmployeesDataChanged AS IdEmployeesDataChanged,
                       edc.idEmployees AS IdEmployees,
                       edc.name AS ChangeName,
                       edc.value AS Value,
                       edc.oldValue AS OldValue,
                       e.number AS Number,
                       e.name AS EmployeeName,
                       e.postalCode AS PostalCode,
                       e.identityTicketDate AS IdentityTicketDate,
                       e.identityTicket AS IdentityTicket,
                       e.personalEmail AS PersonalEmail,
                       e.maritalStatus AS MaritalStatus,
                       e.vigilantNumber AS VigilantNumber,
                       e.dependenceNumber AS DependenceNumber,
                       e.nib AS Nib,
                       e.address AS Address,
                       e.personalHousePhone AS PersonalHousePhone,
                       e.personalMobilePhone AS PersonalMobilePhone,
                       e.identityTicketCity AS IdentityTicketCity,
                       e.city AS City
                FROM EmployeesDataChanged AS edc
                INNER JOIN Employees AS e ON e.idEmployees = edc.idEmployees AND e.deletedAt IS NULL
                INNER JOIN Department AS d ON d.idDepartment = e.idDepartment AND d.deletedAt IS NULL
                INNER JOIN Users AS u ON u.idUsers = edc.idUsers
                WHERE edc.deletedAt IS NULL
                    AND edc.approved = 1
                ORDER BY edc.createdAt";

            return _repository.QueryCustom<EmployeeSapDataChangeModel>(sql).ToList();
        }

        /// <summary>
        /// Returns the number of rows affected: 1 when soft-deleted, 0 when unknown or already
        /// deleted.
        /// </summary>
        public int SoftDeleteEmployeeDataChange(Guid idEmployeesDataChanged)
        {
            // The deletedAt IS NULL guard makes a repeat call affect 0 rows and leaves the first
            // timestamp unchanged.
            var sql = @"
                UPDATE EmployeesDataChanged
                SET deletedAt = @DeletedAt
                WHERE deletedAt IS NULL
                    AND idEmployeesDataChanged = @IdEmployeesDataChanged";

            // Both values go in as parameters, DeletedAt taken from the local clock. The return
            // value is the row count from ExecuteCustom.
            return _repository.ExecuteCustom(sql, new
            {
                IdEmployeesDataChanged = idEmployeesDataChanged,
                DeletedAt = DateTime.Now
            });
        }

        public List<EmployeeContractAggregateDto> GetEmployeeContractAggregateListDto(Guid idEmployees)
        {
            // Each row pairs an assignment with its contract through the Split1 column, as in
            // GetEmployeeDetailsDto. Both sides must be live, and with no ORDER BY the server
            // chooses the order.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT ec.*, '' AS Split1, c.*
                FROM EmployeeContract ec
                INNER JOIN Contracts c ON ec.idContract = c.idContract
                WHERE ec.deletedAt IS NULL AND c.deletedAt IS NULL AND ec.idEmployee = '{idEmployees}' ";

            var employeeContractList = _repository.QueryMultipleObjects(sql,
                    new Type[]
                    {
                        typeof(EmployeeContractDto),typeof(ContractDto)
                    },
                    (objects) =>
                    {
                        var employeeContract = (EmployeeContractDto)objects[0];
                        var contract = (ContractDto)objects[1];

                        return new EmployeeContractAggregateDto() { EmployeeContract = employeeContract, Contract = contract };

                    }, splitOn: "Split1").ToList();

            return employeeContractList;
        }

        public List<EmployeeSuperiorDto> GetEmployeeSuperiorListDtoByEmployeeAndType(Guid idEmployees, string typeOfLevel)
        {
            // typeOfLevel is a substring match, so 'A' finds both 'A' and 'AB'. A null typeOfLevel
            // becomes an empty string in the interpolation, giving LIKE '%%', which matches every
            // non-NULL typeOfLevel. Single quotes are doubled for the literal, and rows are
            // ordered by level.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM EmployeeSuperior
                WHERE deletedAt IS NULL
                    AND idEmployees = '{idEmployees}' 
                    AND typeOfLevel like '%{typeOfLevel?.Replace("'", "''")}%'
                ORDER BY level";

            var result = _repository.QueryCustom<EmployeeSuperiorDto>(sql).ToList();
            return result;
        }

        public List<EmployeeDataChangedDto> GetEmployeeDataChangedListDto(bool approved = false, bool deleted = false, string order = "ASC")
        {
            var sqlDeleted = "";
            // When deleted is true, the deletedAt test is dropped, so both live and deleted rows
            // are returned.
            if (!deleted)
            {
                // The trailing AND joins this test to the approved test. When sqlDeleted stays
                // empty, the WHERE clause starts straight at edc.approved.
                sqlDeleted = "edc.deletedAt IS NULL AND";
            }

            // Only "DESC", in any case and with spaces trimmed, sorts descending. Any other value,
            // including null, sorts ascending.
            var sqlOrder = string.Equals(order?.Trim(), "DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";

            // The approved filter always applies; Conversions.BoolToInt turns the flag into the
            // quoted value compared with edc.approved. With the defaults, live rows matching
            // approved = false come back in ascending createdAt.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT edc.*
                FROM EmployeesDataChanged edc
                WHERE {sqlDeleted} edc.approved = '{Conversions.BoolToInt(approved)}' 
                ORDER BY edc.createdAt {sqlOrder} ";

            var result = _repository.QueryCustom<EmployeeDataChangedDto>(sql).ToList();
            return result;
        }

        public int GetMaxEmployeeSuperior()
        {
            // MAX(level) is taken over live EmployeeSuperior rows only.
            var sql = $"SELECT MAX(level) FROM EmployeeSuperior WHERE deletedAt IS NULL";
            var total = _repository.QueryScalar<int?>(sql, null);
            // No live relations gives NULL, which becomes 0.
            return total.GetValueOrDefault();
        }

        #endregion

        #region Task management
        /// <summary>
        /// Enabled, approved employees, excluding the system employee, who have no open task
        /// movement, optionally within the given departments.
        /// </summary>
        public List<EmployeeDto> GetEmployeesBySectorAvailable(List<Guid> listDepartments, Guid idEmployees)
        {
            var sqlDepartments = string.Empty;
            // A null or empty department list adds no department filter, and Guid.Empty adds no
            // employee filter, so the plain call lists every available employee.
            if (listDepartments != null && listDepartments.Count > 0)
            { sqlDepartments += $" AND idDepartment IN ({DomainLogicHelper.ListGuidToStringSql(listDepartments)})"; }
            // A non-empty idEmployees narrows the result to that single employee, still subject to
            // the availability rules.
            if (idEmployees != Guid.Empty)
            { sqlDepartments += $" AND idEmployees = '{idEmployees}'"; }

            // The NOT IN subquery is correlated on e.idEmployees, so an employee with any live
            // movement whose done is 0 is left out. Example: an employee with one finished and one
            // open movement is excluded, and appears again once the open one is marked done or
            // soft-deleted. Departments are matched directly, without sub-departments.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM Employees e
                WHERE 
                    deletedAt IS NULL
                    AND idEmployees <> '{AppIdentifiers.idEmployee}'
                    AND enable = 'True'
                    AND typeOfApproval IN (0, 3, 4)
                    AND idEmployees NOT IN (
                        SELECT idEmployees 
                        FROM TaskManagementEmployeesOrMachinesMovements t 
                        WHERE t.deletedAt IS NULL 
                        AND t.idEmployees = e.idEmployees 
                        AND t.done = 0
                    )
                    {sqlDepartments}
                ORDER BY number";

            return _repository.QueryCustom<EmployeeDto>(sql).ToList();
        }

        /// <summary>
        /// Operators the sectors page may add to movements (department + superior rules, optional full directory for editable rows).
        /// </summary>
        public List<TaskMovementEmployeePickDto> GetEmployeesForSectorsAddMovements(
            Guid idUsers,
            Guid idSectors,
            bool isAdmin,
            bool onlyIsData,
            Guid idEmployees)
        {
            // The LEFT JOIN to Users lets employees without a user pass the sector and visibility
            // tests through u.idUsers IS NULL. An employee with a user passes the sector test when
            // that user has allSectorsAvailable = 1 or a live UsersSectors row for idSectors, and
            // must also have notAppearOnSectorsAddMovements = 0. An admin call without onlyIsData
            // adds nothing beyond these rules.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT e.idEmployees AS IdEmployees, e.number AS Number, e.name AS Name
                FROM Employees e
                LEFT JOIN Users u ON e.idEmployees = u.idEmployees
                WHERE e.deletedAt IS NULL
                    AND e.enable = 1
                    AND e.typeOfApproval IN (0, 3, 4)
                    AND (
                        u.idUsers IS NULL
                        OR u.allSectorsAvailable = 1
                        OR u.idUsers IN (
                            SELECT us.idUsers
                            FROM UsersSectors us
                            WHERE us.deletedAt IS NULL AND us.idSectors = '{idSectors}')
                    )
                    AND (u.idUsers IS NULL OR u.notAppearOnSectorsAddMovements = 0)";

            // onlyIsData takes precedence over isAdmin and restricts the list to the single given
            // employee.
            if (onlyIsData)
            {
                // Only this employee is then returned, and only if it also passes the sector and
                // visibility rules above. The caller's departments are not read in this branch.
                sql += $" AND e.idEmployees = '{idEmployees}' ";
            }
            else if (!isAdmin)
            {
                // A non-admin sees employees of their own departments, the given employee, and
                // that employee's direct subordinates. With no departments, only the last two
                // apply.
                var userDepartments = _repository.QueryCustom<UserDepartmentDto>(
                    $"SET DATEFORMAT ymd SELECT idDepartment FROM UsersDepartment WHERE deletedAt IS NULL AND idUsers = '{idUsers}'").ToList();

                // The department lookup uses idUsers, the calling user, while the employee and
                // subordinate tests below use idEmployees.
                if (userDepartments.Count > 0)
                {
                    // Each department becomes one equality test joined with OR, so two departments
                    // give two e.idDepartment tests. The group is wrapped in parentheses with the
                    // employee and subordinate tests, so the OR cannot bypass the sector filters.
                    var idsConditions = string.Join(" OR ", userDepartments.Select(row => $"e.idDepartment = '{row.IdDepartment}'"));
                    sql += $@"
                        AND (
                            {idsConditions}
                            OR e.idEmployees = '{idEmployees}'
                            OR e.idEmployees IN (
                                SELECT idEmployees
                                FROM EmployeeSuperior
                                WHERE deletedAt IS NULL AND idEmployeesSuperior = '{idEmployees}')
                        ) ";
                }
                else
                {
                    // Without departments, the caller still sees idEmployees itself and its direct
                    // subordinates, one level down.
                    sql += $@"
                        AND (
                            e.idEmployees = '{idEmployees}'
                            OR e.idEmployees IN (
                                SELECT idEmployees
                                FROM EmployeeSuperior
                                WHERE deletedAt IS NULL AND idEmployeesSuperior = '{idEmployees}')
                        ) ";
                }
            }

            // ORDER BY is appended last, because every branch above adds WHERE conditions.
            sql += " ORDER BY e.name";

            return _repository.QueryCustom<TaskMovementEmployeePickDto>(sql).ToList();
        }

        #endregion

        /// <summary>
        /// Anonymises the employee row in place and soft-deletes it in the same update. No other
        /// table is touched.
        /// </summary>
        public bool PermanentlyDeleteEmployee(Guid idEmployees)
        {
            // Get loads the row by id. The same object is changed below and written back whole by
            // Update.
            var employee = _repository.Get<EmployeeDto>(idEmployees);
            // Returns false when the employee is missing or DeletedAt is already set. A repeat
            // call is therefore a no-op and never re-stamps DeletedAt.
            if (employee == null || employee.DeletedAt != null)
                return false;

            // DeletedAt comes from the local clock. Once Update has run, queries here that filter
            // on deletedAt IS NULL no longer return the row.
            employee.DeletedAt = DateTime.Now;
            // The number is replaced with a fixed value, so the record no longer matches any
            // lookup on its former number.
            employee.Number = 999999999;
            employee.Name = "DELETED";
            // Enable = false also keeps the row out of GetEmployeeBiometricData, whose query tests
            // enable but not deletedAt.
            employee.Enable = false;
            employee.OldEmployee = true;
            employee.Deleted = true;
            employee.HasAccess = false;
            employee.Gender = 0;
            employee.TypeOfApproval = 0;
            // DateBirth is overwritten with a fixed stored value rather than cleared, so the
            // column keeps the same stored form as every other row.
            employee.DateBirth = "kZpg+vsbnytz4aVahpE89IfYnvSUzFoJurs81fQuaBI=";
            // Department and profile are re-pointed to fixed ids, so the anonymised row still
            // satisfies joins that use INNER JOIN on department and profile.
            employee.IdDepartment = Guid.Parse("623e6c22-5f51-469d-851e-818b95d5bf33");
            employee.IdProfile = Guid.Parse("88ef540a-3a00-4187-9cd8-89bd5877e692");

            // The result of Update is returned as is. The guard above returns false before any
            // write is attempted.
            return _repository.Update(employee);
        }

        /// <summary>
        /// Returns all live employees anywhere below the given superior, ordered by number. A cycle
        /// in EmployeeSuperior would recurse until SQL Server's recursion limit stops the query.
        /// </summary>
        public List<EmployeeDto> GetEmployeeDescendants(Guid idEmployees)
        {
            // The CTE starts with the direct reports of idEmployees and keeps adding the reports
            // of rows already found, using live EmployeeSuperior rows only. Employee liveness is
            // checked only in the final select, so reports under a soft-deleted middle manager are
            // still reached. The superior itself is not in the result unless a relation leads back
            // to it, and DISTINCT removes employees reached by several paths.
            var sql = $@"
                SET DATEFORMAT ymd;
                WITH cte AS 
                (
                    SELECT es.idEmployees
                    FROM EmployeeSuperior es
                    WHERE es.deletedAt IS NULL AND es.idEmployeesSuperior = '{idEmployees}'
                    UNION ALL
                    SELECT es2.idEmployees
                    FROM EmployeeSuperior es2
                    JOIN cte c ON es2.idEmployeesSuperior = c.idEmployees
                    WHERE es2.deletedAt IS NULL
                )
                SELECT e.*
                FROM Employees e
                WHERE e.deletedAt IS NULL AND e.idEmployees IN (SELECT DISTINCT idEmployees FROM cte)
                ORDER BY e.number";

            var result = _repository.QueryCustom<EmployeeDto>(sql).ToList();
            return result;
        }

        /// <summary>
        /// Finds an enabled, approved employee by the number of an RFID card assigned to them.
        /// Does not create or assign a user.
        /// </summary>
        public EmployeeDto GetEmployeeByCardNumberWithoutUser(string cardNumber)
        {
            // Null or empty input returns null without querying.
            if (string.IsNullOrEmpty(cardNumber))
                return null;

            // Only r.number is compared, whereas SearchEmployeesByCard also accepts
            // originalNumber. Only idEmployees, number and name are selected, so the other
            // EmployeeDto properties keep their defaults.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT e.idEmployees, e.number, e.name
                FROM Employees e
                INNER JOIN EmployeesRfidCards erc ON e.idEmployees = erc.idEmployees AND erc.deletedAt IS NULL
                INNER JOIN RfidCards r ON erc.idRfidCards = r.idRfidCards AND r.deletedAt IS NULL
                WHERE e.deletedAt IS NULL
                    AND e.enable = 1
                    AND e.typeOfApproval IN (0, 3, 4)
                    AND r.number = '{(cardNumber).Replace("'", "''")}'";

            // FirstOrDefault returns null when no enabled, approved employee holds the card, and
            // takes the first row if the card is linked to several employees.
            return _repository.QueryCustom<EmployeeDto>(sql).FirstOrDefault();
        }

    }
}

using System;
using System.Collections.Generic;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.application.Dtos.Pages;
using track.application.Dtos.Reports;
using track.application.Dtos.TaskManagement;
using track.application.Models;
using track.application.ReportViewModel;
using track.application.ViewModels;
using track.domain.Entities;

namespace track.application.Interfaces
{
    /// <summary>
    /// Employee records, hierarchy, contracts, competencies and Proof of Life reports.
    /// </summary>
    public interface IEmployeeRepository
    {
        // métodos de gestão de colaboradores
        bool DeleteSystemFaults(List<Guid> employeeIds, DateTime startDate, DateTime endDate);

        bool DeleteExtraHours(List<Guid> employeeIds, DateTime startDate, DateTime endDate);

        bool DeleteExceptions(List<Guid> employeeIds, DateTime startDate, DateTime endDate);

        EmployeeDetailsDto GetEmployeeDetailsDto(Guid idEmployees);

        List<EmployeeContractDto> GetEmployeeContractListDto(List<Guid> idEmployeesList);

        List<EmployeeContingentDto> GetEmployeeContingentListDto(List<Guid> idEmployeesList);

        List<EmployeeContingentValueDto> GetEmployeeContingentDtoByEmployeesContingent(Guid idEmployeesContingent);

        List<EmployeeContingentValueDto> GetEmployeeContingentValueListDto(List<Guid> idEmployeesList);

        List<EmployeeContingentValueDto> GetEmployeeContingentValueListDto(Guid idEmployeesContingent);

        List<EmployeeContingentValueViewModel> GetEmployeeContingentValuesByDate(Guid idEmployees, DateTime date);

        List<EmployeeCostCenterDto> GetEmployeeCostCenterListDto(List<Guid> idEmployeesList);

        List<EmployeeAutomaticInOutDto> GetEmployeeAutomaticInOutListDtoToProcess(List<Guid> idEmployeesList);

        bool UpdateInactiveUsersInAccess();

        List<EmployeeWorkCityDto> GetEmployeeWorkCityListDto(List<Guid> idEmployeesList);

        List<EmployeeSuperiorDto> GetEmployeeSuperiorListDto(List<Guid> idEmployeesList);

        List<EmployeeDocumentTypeDto> GetEmployeeDocumentTypeListDto(List<Guid> idEmployeesList);

        List<EmployeeSalaryDto> GetEmployeeSalaryListDto(List<Guid> idEmployeesList);

        List<DocumentDto> GetDocumentListDto(List<Guid> idEmployeesList, bool allDocuments, Guid idEmployee);

        List<AptitudeExamEmployeeDto> GetAptitudeExamEmployeeListDto(List<Guid> idEmployeesList);

        List<EmployeeCareerFunctionDto> GetEmployeeCareerFunctionListDto(List<Guid> idEmployeesList);

        List<EmployeeOperationalSkillDto> GetEmployeeOperationalSkillListDto(List<Guid> idEmployeesList);

        List<EmployeeSkillDto> GetEmployeeSkillListDto(List<Guid> idEmployeesList);

        List<EmployeeTypeExtraHourDto> GetEmployeeTypeExtraHourListDto(List<Guid> idEmployeesList);

        int GetEmployeesCount();

        /// <summary>
        /// Gives the highest employee number in use, so a new number can be taken from it.
        /// </summary>
        int GetMaxEmployeeNumber();

        List<EmployeeAggregateDto> GetEmployeeAggregateDtoByDepartments(List<Guid> idDepartmentList);

        List<EmployeeFromDepartmentDto> GetEmployeesFromSameDepartmentDto(Guid idDepartment);

        /// <summary>
        /// Looks an employee up by any number field; onlyEnable leaves out disabled employees.
        /// </summary>
        EmployeeDto GetEmployeeByAnyNumber(int number, bool onlyEnable);

        List<EmployeeDto> GetEmployeeToApproveListDto(List<Guid> idEmployeesList = null);

        /// <summary>
        /// Obtém alterações de dados aprovadas ainda por aplicar ao SAP.
        /// </summary>
        /// <returns>Lista de alterações aprovadas.</returns>
        List<EmployeeSapDataChangeModel> GetApprovedEmployeeSapDataChanges();

        int SoftDeleteEmployeeDataChange(Guid idEmployeesDataChanged);

        List<EmployeeContractAggregateDto> GetEmployeeContractAggregateListDto(Guid idEmployees);

        List<EmployeeSuperiorDto> GetEmployeeSuperiorListDtoByEmployeeAndType(Guid idEmployees, string typeOfLevel);

        /// <summary>
        /// order is passed as a string that picks the sort order.
        /// </summary>
        List<EmployeeDataChangedDto> GetEmployeeDataChangedListDto(bool approved = false, bool deleted = false, string order = "ASC");

        int GetMaxEmployeeSuperior();

        List<EmployeeDto> GetEmployeesBySectorAvailable(List<Guid> listDepartments, Guid idEmployees);

        /// <summary>
        /// Funcionários para Adicionar (Movimentos) em Tarefas/Sectores,
        /// com a regra: ADMIN => vê tudo; NormalUser vê setores onde é Worker OU Supervisor.
        /// 
        /// Se onlyIsData = true, devolve SÓ o funcionário do utilizador,
        /// independentemente do setor, mas mantendo DepartmentName para permitir
        /// ao utilizador escolher depois em que setor meter o movimento.
        /// </summary>
        List<TaskMovementEmployeePickDto> GetEmployeesForSectorsAddMovements(Guid idUsers, Guid idSectors, bool isAdmin, bool onlyIsData, Guid idEmployees);

        /// <summary>
        /// Removes the employee for good, unlike soft delete, so the record cannot be restored.
        /// </summary>
        bool PermanentlyDeleteEmployee(Guid idEmployees);

        /// <summary>
        /// Returns everyone below the employee in the superior hierarchy, not only direct reports.
        /// </summary>
        List<EmployeeDto> GetEmployeeDescendants(Guid idEmployees);

        /// <summary>
        /// Only matches cards whose employee has no linked user.
        /// </summary>
        EmployeeDto GetEmployeeByCardNumberWithoutUser(string cardNumber);

        List<EmployeeBiometricDataDto> GetEmployeeBiometricData();

        /// <summary>Linhas para o relatório de afetação Pessoas–CC nas datas cobertas pelas datas do funcionário.</summary>
        List<EmployeeCostCenterAllocationGridRowDto> GetEmployeesCostCenterAllocationRows(IReadOnlyList<Guid> employeeIds, DateTime startDate, DateTime endDate);

        /// <summary>
        /// Relatório de Proof of Life (Registo de Vida)
        /// Compara eventos de entrada de colaboradores com eventos de dispositivos Android (tipo 'P')
        /// </summary>
        /// <param name="startDate">Data/hora início do período do relatório</param>
        /// <param name="endDate">Data/hora fim do período do relatório</param>
        /// <param name="departmentIdsList">Lista de IDs de departamentos (separados por vírgula), null = todos</param>
        /// <returns>Lista de registos do relatório</returns>
        List<ProofOfLifeReportViewModel> GetProofOfLifeReportRows(DateTime startDate, DateTime endDate, string departmentIdsList);

        /// <summary>
        /// Relatório de Proof of Life com filtro e opção "Não realizados".
        /// Devolve apenas registos pendentes (StatusCode &lt;&gt; 1) se showNotDone = true.
        /// </summary>
        List<ProofOfLifeReportViewModel> GetProofOfLifeReportEmployeesRows(DateTime startDate, DateTime endDate, int statusFilter, string departmentIdsList, bool showNotDone);

        /// <summary>
        /// Estatísticas de Proof of Life agregadas (ano ou mês).
        /// </summary>
        List<ProofOfLifeStatisticsReportViewModel> GetProofOfLifeStatisticsRows(DateTime startDate, DateTime endDate, string departmentIdsList, bool groupByDay);

        /// <summary>
        /// Dashboard de Proof of Life com filtro de status
        /// </summary>
        List<ProofOfLifeReportViewModel> GetEmployeesProofOfLifeDashboardList(int statusFilter, DateTime startDate, DateTime endDate, string departmentIdsList);

        /// <summary>
        /// Totais de Proof of Life por dia (para gráfico de linha)
        /// </summary>
        List<ProofOfLifeDailyTotalViewModel> GetEmployeesProofOfLifeTotalByDay(DateTime startDate, DateTime endDate, string departmentIdsList);

        /// <summary>
        /// Dados de Proof of Life por ano (para gráfico de barras)
        /// </summary>
        List<ProofOfLifeYearBarViewModel> GetEmployeesProofOfLifeByYear(string departmentIdsList);

        /// <summary>Pesquisa colaboradores por cartão/crachá.</summary>
        List<EmployeeCardSearchRowDto> SearchEmployeesByCard(string cardNumber);

        /// <summary>Colaboradores ativos que são superiores de outros.</summary>
        List<Guid> GetActiveEmployeeIdsWhoAreSuperiors();

        /// <summary>Colaboradores ativos com superior definido.</summary>
        List<Guid> GetActiveEmployeeIdsWithSuperior();

        /// <summary>Subordinados diretos de um superior.</summary>
        List<Guid> GetDirectSubordinateEmployeeIds(Guid idEmployeesSuperior);

        /// <summary>Relações superior–subordinado para diversos superiores.</summary>
        List<EmployeeSuperiorDto> GetDirectSubordinateRelationsBySuperiors(IReadOnlyList<Guid> idEmployeesSuperiorList);
    }
}

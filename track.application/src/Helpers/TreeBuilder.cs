using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.application.Interfaces;
using track.domain;
using track.domain.Entities;
using track.domain.Enums;

namespace track.application.Helpers
{
    /// <summary>
    /// Builds flat parent-linked node lists for tree views; every node's FatherId points at another
    /// node in the same list or is null for the root.
    /// </summary>
    public static class TreeBuilder
    {
        /// <summary>
        /// Returns two lists: departments only, and departments plus enabled employees. Both are
        /// rooted at the fixed department id, labelled with the company name or the generic "all"
        /// text when it is empty.
        /// </summary>
        public static (List<TreeDto>, List<TreeDto>) GetDepartmentsEmployeesTree(ILogicContext logicContext)
        {
            var ret = new List<TreeDto>(); // TreeView
            var retChk = new List<TreeDto>(); // CheckedTreeView

            ret.Add(new TreeDto { Id = AppIdentifiers.idDepartment, FatherId = null, Number = "", Name = (string.IsNullOrEmpty(logicContext.Parameters.ParametersDto.CompanyName) ? track.resources.Resources.Localization.Resx.AllM : logicContext.Parameters.ParametersDto.CompanyName), Type = TreeChildType.department });
            retChk.Add(new TreeDto { Id = AppIdentifiers.idDepartment, FatherId = null, Number = "", Name = (string.IsNullOrEmpty(logicContext.Parameters.ParametersDto.CompanyName) ? track.resources.Resources.Localization.Resx.AllM : logicContext.Parameters.ParametersDto.CompanyName), Type = TreeChildType.department });

            var validDepartmentIds = new HashSet<Guid>(logicContext.EmployeeDetails.DepartmentList.Select(d => d.IdDepartment));

            foreach (var department in logicContext.EmployeeDetails.DepartmentList)
            {
                // Não adicionar o departamento raiz que é adicionado manualmente;
                if (department.IdDepartment != AppIdentifiers.idDepartment)
                {
                    // A department with no parent, or whose parent is not in the visible list, is
                    // attached to the root so that no node is orphaned.
                    Guid? fatherId = department.IdFather;
                    if (!fatherId.HasValue || !validDepartmentIds.Contains(fatherId.Value))
                        fatherId = AppIdentifiers.idDepartment;

                    ret.Add(new TreeDto { Id = department.IdDepartment, FatherId = fatherId, Number = department.Code, Name = department.Name, Type = TreeChildType.department });
                    retChk.Add(new TreeDto { Id = department.IdDepartment, FatherId = fatherId, Number = department.Code, Name = department.Name, Type = TreeChildType.department });
                }
            }

            // Only enabled employees are added, and only to the checked list. Employees of
            // departments not in the list are placed under the root.
            foreach (var employeeDetail in logicContext.EmployeeDetails.EmployeeEnabledList)
            {
                Guid fatherId = employeeDetail.Employee.IdDepartment;
                if (!validDepartmentIds.Contains(fatherId))
                    fatherId = AppIdentifiers.idDepartment;

                retChk.Add(new TreeDto { Id = employeeDetail.Employee.IdEmployees, FatherId = fatherId, Number = employeeDetail.Employee.Number.ToString(), Name = employeeDetail.Employee.Name, Type = TreeChildType.employee, RhNumber = employeeDetail.Employee.RhEmployeeNumber, FatherName = employeeDetail.Department.Name });
            }

            // HasChildren is set only after every node is added, since it depends on which ids
            // appear as FatherId.
            ApplyParentMetadata(ret);
            ApplyParentMetadata(retChk);

            return (ret, retChk);
        }

        /// <summary>
        /// Empresa inteira (todos os departamentos não apagados + colaboradores não apagados).
        /// Não usa filtro de permissões de departamento nem colaboradores por área.
        /// </summary>
        public static List<TreeDto> GetCompanyWideDepartmentsEmployeesTree(ILogicContext logicContext)
        {
            // Unlike GetDepartmentsEmployeesTree, this returns a single list with departments and
            // employees together. Null source lists are treated as empty.
            var ret = new List<TreeDto>();
            var departments = logicContext.EmployeeDetails.DepartmentList ?? new List<DepartmentDto>();
            var employees = logicContext.AuxiliarTables.Employees ?? new List<EmployeeDto>();
            var allDepartments = logicContext.AuxiliarTables.Departments ?? new List<DepartmentDto>();
            var companyName = string.IsNullOrEmpty(logicContext.Parameters.ParametersDto.CompanyName)
                ? track.resources.Resources.Localization.Resx.AllM
                : logicContext.Parameters.ParametersDto.CompanyName;

            ret.Add(new TreeDto { Id = AppIdentifiers.idDepartment, FatherId = null, Number = string.Empty, Name = companyName, Type = TreeChildType.department });

            // departamentos não apagados têm parent válido (ou este não ser válido, que caem no pai raiz)
            var validDepartmentIds = new HashSet<Guid>(departments.Select(d => d.IdDepartment));

            foreach (var department in departments)
            {
                if (department.IdDepartment == AppIdentifiers.idDepartment)
                    continue;

                Guid? fatherId = department.IdFather;
                if (!fatherId.HasValue || !validDepartmentIds.Contains(fatherId.Value))
                    fatherId = AppIdentifiers.idDepartment;

                ret.Add(new TreeDto { Id = department.IdDepartment, FatherId = fatherId, Number = department.Code, Name = department.Name, Type = TreeChildType.department });
            }

            // Deleted employees are skipped. An employee whose department is not in the list still
            // gets listed, placed under the root.
            foreach (var employee in employees.Where(e => !e.DeletedAt.HasValue))
            {
                Guid fatherId = employee.IdDepartment;
                if (!validDepartmentIds.Contains(fatherId))
                    fatherId = AppIdentifiers.idDepartment;

                // FatherName comes from the full department table and ignores deleted rows, so it
                // can be empty even when the employee is attached to the root.
                var fatherName = allDepartments.FirstOrDefault(d => d.IdDepartment == employee.IdDepartment && !d.DeletedAt.HasValue)?.Name ?? string.Empty;
                ret.Add(new TreeDto { Id = employee.IdEmployees, FatherId = fatherId, Number = employee.Number.ToString(), Name = employee.Name, Type = TreeChildType.employee, RhNumber = employee.RhEmployeeNumber, FatherName = fatherName });
            }

            ApplyParentMetadata(ret);
            return ret;
        }

        /// <summary>
        /// Versão simplificada da árvore completa: fica apenas com o departamento raíz e os seus
        /// colaboradores directos (ie, colaboradores cujo IdDepartment == departamento do colaborador pesquisado).
        /// Depois de aplicar isto podemos deixar de validar na BD se o colaborador tem acesso ao departamento.
        /// </summary>
        /// <param name="logicContext">The logic context, usado para obter a lista de departamentos.</param>
        /// <param name="fullTree">A árvore completa (como sai de GetDepartmentsEmployeesTree).</param>
        /// <param name="employeeDepartmentId">O IdDepartment do próprio colaborador.</param>
        /// <returns>Lista (nova) já filtrada, pronta a passar ao EmployeeTreeViewModel.</returns>
        public static List<TreeDto> FilterDepartmentsEmployeesTreeToSingleDepartment(ILogicContext logicContext, IReadOnlyList<TreeDto> fullTree, Guid employeeDepartmentId)
        {
            // A null or empty tree yields a new empty list rather than null.
            if (fullTree == null || fullTree.Count == 0)
                return new List<TreeDto>();

            var departments = logicContext.AuxiliarTables.Departments ?? new List<DepartmentDto>();

            // Recolhe o conjunto de IDs que queremos manter:
            //   - sempre o departamento raiz (AppIdentifiers.idDepartment), independentemente de estar na lista de departamentos ou não
            //   - sempre o departamento do colaborador
            //   - todos os ancestrais até à raiz, para não quebrar o hierarquical parentesae na TreeView do cliente
            //   - os colaboradores é feito abaixo por IdDepartment == employeeDepartmentId
            var departmentIdsToKeep = new HashSet<Guid> { AppIdentifiers.idDepartment };

            // Walks up from the employee's department, collecting each ancestor so the kept
            // department stays reachable from the root. The walk stops at the root, an empty id, a
            // deleted or unknown department, or a department with no parent.
            var walker = employeeDepartmentId;
            // If the parent chain contains a cycle that never reaches the root or a missing entry,
            // this loop does not end.
            while (walker != Guid.Empty && walker != AppIdentifiers.idDepartment)
            {
                departmentIdsToKeep.Add(walker);

                var dep = departments.FirstOrDefault(d => d.IdDepartment == walker && !d.DeletedAt.HasValue);
                if (dep == null)
                    break;

                if (!dep.IdFather.HasValue)
                    break;

                walker = dep.IdFather.Value;
            }

            var filtered = fullTree
                .Where(item =>
                {
                    // Only employees attached directly to the given department are kept. Employees
                    // that were moved to the root in the full tree are dropped here, because their
                    // FatherId is the root.
                    if (item.Type == TreeChildType.employee)
                        return item.FatherId == employeeDepartmentId;

                    if (item.Type == TreeChildType.department)
                        return departmentIdsToKeep.Contains(item.Id);

                    return false; // ie, cost centers e task managements não entram aqui
                })
                .ToList();

            ApplyParentMetadata(filtered);
            return filtered;
        }

        /// <summary>
        /// Same pair shape as the department tree. Cost centres use IdParent as given, without
        /// checking it against the list, and tasks appear only in the checked list, under their
        /// cost centre.
        /// </summary>
        public static (List<TreeDto>, List<TreeDto>) GetCostCenterTask(ILogicContext logicContext)
        {
            var ret = new List<TreeDto>(); // TreeView
            var retChk = new List<TreeDto>(); // CheckedTreeView

            ret.Add(new TreeDto { Id = AppIdentifiers.idCostCenter, FatherId = null, Number = "", Name = (string.IsNullOrEmpty(logicContext.Parameters.ParametersDto.CompanyName) ? track.resources.Resources.Localization.Resx.AllM : logicContext.Parameters.ParametersDto.CompanyName), Type = TreeChildType.costcenter });
            retChk.Add(new TreeDto { Id = AppIdentifiers.idCostCenter, FatherId = null, Number = "", Name = (string.IsNullOrEmpty(logicContext.Parameters.ParametersDto.CompanyName) ? track.resources.Resources.Localization.Resx.AllM : logicContext.Parameters.ParametersDto.CompanyName), Type = TreeChildType.costcenter });

            foreach (var costCenter in logicContext.EmployeeDetails.CostCenterList)
            {
                if (costCenter.IdCostCenter != AppIdentifiers.idCostCenter)  // Não adicionar o centro de custo raiz que é adicionado manualmente
                {
                    ret.Add(new TreeDto { Id = costCenter.IdCostCenter, FatherId = costCenter.IdParent, Number = costCenter.Code, Name = costCenter.Name, Type = TreeChildType.costcenter });
                    retChk.Add(new TreeDto { Id = costCenter.IdCostCenter, FatherId = costCenter.IdParent, Number = costCenter.Code, Name = costCenter.Name, Type = TreeChildType.costcenter });
                }
            }

            foreach (var taskManagement in logicContext.EmployeeDetails.TaskManagementEnabledList)
            {
                retChk.Add(new TreeDto { Id = taskManagement.IdTaskManagement, FatherId = taskManagement.IdCostCenter, Number = taskManagement.Code, Name = taskManagement.Name, Type = TreeChildType.tasks });
            }

            ApplyParentMetadata(ret);
            ApplyParentMetadata(retChk);

            return (ret, retChk);
        }

        /// <summary>
        /// Sets HasChildren on every node: true only when some node in this list names it as its
        /// father.
        /// </summary>
        private static void ApplyParentMetadata(List<TreeDto> treeItems)
        {
            var parentIds = new HashSet<Guid>(treeItems.Where(treeItem => treeItem.FatherId.HasValue).Select(treeItem => treeItem.FatherId.Value));
            foreach (var treeItem in treeItems)
                treeItem.HasChildren = parentIds.Contains(treeItem.Id);
        }
    }
}

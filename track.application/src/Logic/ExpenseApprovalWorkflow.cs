/*
 * Records an employee's decision to approve or reject an expense, updating its status and approval
 * level and sending alerts. Status 1 means approve; any other value rejects and stores status 2.
 * An admin approval finishes the expense at once, while a non-admin approval finishes it only when
 * the approver's level reaches the owner's last superior level of type "3", and otherwise raises a
 * request alert carrying the approver's level. Every call that gets past the checks ends by adding
 * an approval record and returns true; false comes only from a missing context, employee or core,
 * or an expense that is not found.
 */
using System;
using System.Linq;
using track.application.Interfaces;
using track.domain;
using track.domain.Entities;
using track.resources.Resources.Localization;

namespace track.application.Logic
{
    public static class ExpenseApprovalWorkflow
    {
        public static string BuildDetailsUrlPath(Guid expenseId)
        {
            // Relative path with the expense id in the query string; the Guid prints in its
            // default hyphenated form.
            return $"/Employees/ExpenseDetails?id={expenseId}";
        }

        public static bool ApplyStatus(ILogicContext logic, Guid expenseId, int status, string portalUrl)
        {
            if (logic?.EmployeeDetails?.Employee == null || logic.Core == null)
            {
                return false;
            }

            var expense = logic.CrudService.Get<ExpenseDto>(expenseId);
            if (expense == null)
            {
                return false;
            }

            // The acting employee is the current context's employee, not the expense owner.
            var user = logic.EmployeeDetails.Employee.IdEmployees;
            var detailsUrl = BuildDetailsUrlPath(expense.Id);

            if (status == 1)
            {
                // Registers the approval under the "expenses" key before any status change,
                // passing whether the expense is already at status 1.
                logic.Core.AddOrUpdateApprovals(
                    "expenses",
                    expense.Id.ToString(),
                    user.ToString(),
                    expense.IdEmployees.ToString(),
                    expense.Status == 1,
                    true);

                if (logic.EmployeeDetails.Role.IsAdmin)
                {
                    // Defaults to 1 when the owner has no superiors of type "3"; otherwise it
                    // takes the level of the last entry in the order the repository returns.
                    var lastApprovalLevel = 1;
                    var lastEmployeeSuperior = logic.EmployeeRepository.GetEmployeeSuperiorListDtoByEmployeeAndType(
                        expense.IdEmployees,
                        "3").LastOrDefault();
                    if (lastEmployeeSuperior != null)
                    {
                        lastApprovalLevel = lastEmployeeSuperior.Level;
                    }

                    expense.Status = 1;
                    expense.ApprovalLevel = lastApprovalLevel;
                    logic.CrudService.Update(expense);

                    logic.Core.NeedToSendAlert(
                        expense.IdEmployees,
                        AppIdentifiers.idAlertsTypeExpensesApprovedRejected,
                        DateTime.Now,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        expense.Id,
                        Resx.Approved,
                        detailsUrl,
                        string.Empty,
                        portalUrl);
                }
                else
                {
                    // Looks up the expense owner in the approver's subordinate list; when the
                    // owner is missing there or lacks type "3", the expense is left unchanged,
                    // though an approval record is still added below.
                    var superior = logic.EmployeeDetails.EmployeeSubordinatesList?.FirstOrDefault(x => x.IdEmployees == expense.IdEmployees);
                    if (superior != null && superior.TypeOfLevel != null && superior.TypeOfLevel.Contains("3"))
                    {
                        // Set before the comparison, so the request alert carries the approver's
                        // level.
                        expense.ApprovalLevel = superior.Level;
                        var lastApprovalLevel = logic.EmployeeRepository.GetEmployeeSuperiorListDtoByEmployeeAndType(
                            expense.IdEmployees,
                            "3").LastOrDefault();

                        // With no superiors found, the new level is still saved, but the status
                        // stays the same and no alert is sent.
                        if (lastApprovalLevel != null)
                        {
                            // E.g. with approver level 2 and last superior level 3, 3 <= 2 fails,
                            // so the status stays as it is and a request alert goes out; with a
                            // last level of 2 the expense becomes approved.
                            if (lastApprovalLevel.Level <= superior.Level)
                            {
                                expense.Status = 1;
                                logic.Core.NeedToSendAlert(
                                    expense.IdEmployees,
                                    AppIdentifiers.idAlertsTypeExpensesApprovedRejected,
                                    DateTime.Now,
                                    string.Empty,
                                    string.Empty,
                                    string.Empty,
                                    string.Empty,
                                    string.Empty,
                                    expense.Id,
                                    Resx.Approved,
                                    detailsUrl,
                                    string.Empty,
                                    portalUrl);
                            }
                            else
                            {
                                logic.Core.NeedToSendAlert(
                                    expense.IdEmployees,
                                    AppIdentifiers.idAlertsTypeExpensesRequest,
                                    DateTime.Now,
                                    string.Empty,
                                    string.Empty,
                                    string.Empty,
                                    string.Empty,
                                    string.Empty,
                                    expense.Id,
                                    Resx.Approved,
                                    detailsUrl,
                                    string.Empty,
                                    portalUrl,
                                    string.Empty,
                                    string.Empty,
                                    expense.ApprovalLevel);
                            }
                        }

                        logic.CrudService.Update(expense);
                    }
                }
            }
            else
            {
                // Rejection has no level check: any approver sets status 2 and notifies the owner.
                expense.Status = 2;
                logic.CrudService.Update(expense);

                logic.Core.NeedToSendAlert(
                    expense.IdEmployees,
                    AppIdentifiers.idAlertsTypeExpensesApprovedRejected,
                    DateTime.Now,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    expense.Id,
                    Resx.Rejected,
                    detailsUrl,
                    string.Empty,
                    portalUrl);
            }

            // Uses the level as updated above, so an admin approval is recorded at the last
            // superior level and a rejection at the expense's current level.
            var newApproval = new ExpenseApprovalDto
            {
                IdExpenses = expense.Id,
                IdEmployees = user,
                ApprovalStatus = status == 1,
                ApprovalDate = DateTime.Now,
                ApprovalLevel = expense.ApprovalLevel
            };

            logic.CrudService.Add(newApproval);
            return true;
        }
    }
}

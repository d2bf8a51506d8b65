/*
 * Turns an onboarding or offboarding case into employee data and closes the case. TryCompleteCase
 * checks that the case exists, is neither deleted nor completed, and has only finished tasks. For
 * onboarding it then creates or refreshes the employee and links a career function; for
 * offboarding it sets the exit date and ends the latest contract. Both paths end in FinalizeCase,
 * which marks the case completed. TrySyncEmployeeFromCase runs the create-or-update half of
 * onboarding without closing the case. Writes go through ICrudService one at a time, so a later
 * failure leaves earlier writes in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Interfaces;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Enums;

namespace track.application.Logic
{
    public sealed class OnboardingCaseCompletionService
    {
        private readonly ICrudService _crudService;
        private readonly IOnboardingRepository _onboardingRepository;

        public OnboardingCaseCompletionService(ICrudService crudService, IOnboardingRepository onboardingRepository)
        {
            _crudService = crudService;
            _onboardingRepository = onboardingRepository;
        }

        /// <summary>
        /// Only the Completed status is refused here; any other status, cancelled included, may
        /// proceed once all tasks are done.
        /// </summary>
        public track.application.Models.Onboarding.OnboardingCaseCompletionResult TryCompleteCase(Guid idOnboardingCase)
        {
            if (idOnboardingCase == Guid.Empty)
            {
                return track.application.Models.Onboarding.OnboardingCaseCompletionResult.Failed("Invalid case.");
            }

            var onboardingCase = _onboardingRepository.GetCase(idOnboardingCase);
            if (onboardingCase == null || onboardingCase.DeletedAt != null)
            {
                return track.application.Models.Onboarding.OnboardingCaseCompletionResult.Failed("Case not found.");
            }

            if (onboardingCase.Status == OnboardingCaseStatus.Completed)
            {
                return track.application.Models.Onboarding.OnboardingCaseCompletionResult.Failed("Case is already completed.");
            }

            var tasks = _onboardingRepository.GetCaseTasks(idOnboardingCase);
            // Refuses a case with no tasks as well as one with any task still open.
            if (tasks.Count == 0 || tasks.Any(task => !task.IsCompleted))
            {
                return track.application.Models.Onboarding.OnboardingCaseCompletionResult.Failed(
                    "All tasks must be completed before closing the case.");
            }

            if (onboardingCase.CaseType == OnboardingCaseType.Onboarding)
            {
                return CompleteOnboardingCase(onboardingCase);
            }

            // Any case type other than Onboarding is handled as offboarding.
            return CompleteOffboardingCase(onboardingCase);
        }

        /// <summary>
        /// Unlike completion, this requires a name, a department and a positive employee number up
        /// front, and it leaves the case status untouched.
        /// </summary>
        public track.application.Models.Onboarding.OnboardingCaseCompletionResult TrySyncEmployeeFromCase(Guid idOnboardingCase)
        {
            if (idOnboardingCase == Guid.Empty)
            {
                return track.application.Models.Onboarding.OnboardingCaseCompletionResult.Failed("Invalid case.");
            }

            var onboardingCase = _onboardingRepository.GetCase(idOnboardingCase);
            if (onboardingCase == null || onboardingCase.DeletedAt != null)
            {
                return track.application.Models.Onboarding.OnboardingCaseCompletionResult.Failed("Case not found.");
            }

            if (onboardingCase.CaseType != OnboardingCaseType.Onboarding)
            {
                return track.application.Models.Onboarding.OnboardingCaseCompletionResult.Failed(
                    "Employee sync is only available for onboarding cases.");
            }

            if (onboardingCase.Status == OnboardingCaseStatus.Cancelled)
            {
                return track.application.Models.Onboarding.OnboardingCaseCompletionResult.Failed(
                    "Cancelled cases cannot be updated.");
            }

            if (string.IsNullOrWhiteSpace(onboardingCase.PersonName))
            {
                return track.application.Models.Onboarding.OnboardingCaseCompletionResult.Failed("Employee name is required.");
            }

            if (!onboardingCase.IdDepartment.HasValue || onboardingCase.IdDepartment.Value == Guid.Empty)
            {
                return track.application.Models.Onboarding.OnboardingCaseCompletionResult.Failed("Department is required.");
            }

            if (!onboardingCase.EmployeeNumber.HasValue || onboardingCase.EmployeeNumber.Value <= 0)
            {
                return track.application.Models.Onboarding.OnboardingCaseCompletionResult.Failed("Employee number is required.");
            }

            var documents = _onboardingRepository.GetCaseDocuments(idOnboardingCase);
            var employeeNumber = onboardingCase.EmployeeNumber.Value;
            Guid employeeId;

            // A linked id equal to Guid.Empty counts as no link, so a new employee is created.
            if (onboardingCase.IdEmployee.HasValue && onboardingCase.IdEmployee.Value != Guid.Empty)
            {
                var employee = _crudService.Get<EmployeeDto>(onboardingCase.IdEmployee.Value);
                if (employee == null || employee.DeletedAt != null)
                {
                    return track.application.Models.Onboarding.OnboardingCaseCompletionResult.Failed("Employee not found.");
                }

                // Passes the employee's own id so that its current number is not counted as a
                // clash; e.g. employee A, who already holds number 42, can be synced with 42
                // again.
                if (IsEmployeeNumberTaken(employeeNumber, employee.IdEmployees))
                {
                    return track.application.Models.Onboarding.OnboardingCaseCompletionResult.Failed(
                        "Employee number already exists.");
                }

                ApplyCaseFieldsToEmployee(employee, onboardingCase, documents);
                employee.UpdatedAt = DateTime.Now;

                if (!_crudService.Update(employee))
                {
                    return track.application.Models.Onboarding.OnboardingCaseCompletionResult.Failed(
                        "Could not update the employee record.");
                }

                employeeId = employee.IdEmployees;
            }
            else
            {
                // Guid.Empty excludes nobody, so any non-deleted employee holding the number
                // blocks creation.
                if (IsEmployeeNumberTaken(employeeNumber, Guid.Empty))
                {
                    return track.application.Models.Onboarding.OnboardingCaseCompletionResult.Failed(
                        "Employee number already exists.");
                }

                var createdEmployee = BuildEmployeeFromCase(onboardingCase, documents);
                if (!_crudService.Add(createdEmployee))
                {
                    return track.application.Models.Onboarding.OnboardingCaseCompletionResult.Failed(
                        "Could not create the employee record.");
                }

                // The employee is added before the case is linked; if the case update then fails,
                // the new employee remains and the call reports failure.
                employeeId = createdEmployee.IdEmployees;
                onboardingCase.IdEmployee = employeeId;
                onboardingCase.UpdatedAt = DateTime.Now;

                if (!_crudService.Update(onboardingCase))
                {
                    return track.application.Models.Onboarding.OnboardingCaseCompletionResult.Failed(
                        "Could not link the employee to the case.");
                }
            }

            // Runs in both branches after the employee exists, so the career function row can
            // reference it.
            EnsureEmployeeCareerFunction(employeeId, onboardingCase);

            return track.application.Models.Onboarding.OnboardingCaseCompletionResult.Succeeded(employeeId);
        }

        /// <summary>
        /// Reads every employee and scans in memory; deleted rows never count as holding a number.
        /// </summary>
        private bool IsEmployeeNumberTaken(int employeeNumber, Guid excludeEmployeeId)
        {
            return _crudService.GetAll<EmployeeDto>().Any(row =>
                row.DeletedAt == null && row.Number == employeeNumber && row.IdEmployees != excludeEmployeeId);
        }

        /// <summary>
        /// Copies case data onto an existing employee for both sync and completion; optional fields
        /// are copied only when present, so blank case values keep what the employee already has.
        /// </summary>
        private static void ApplyCaseFieldsToEmployee(
            EmployeeDto employee,
            OnboardingCaseDto onboardingCase,
            List<OnboardingCaseDocumentDto> documents)
        {
            // The name is always overwritten, and a null case name becomes an empty string.
            employee.Name = onboardingCase.PersonName?.Trim() ?? string.Empty;
            // A department id that is present but Guid.Empty is copied as is;
            // TrySyncEmployeeFromCase rejects that beforehand, and CompleteOnboardingCase does
            // not.
            if (onboardingCase.IdDepartment.HasValue)
            {
                employee.IdDepartment = onboardingCase.IdDepartment.Value;
            }

            // The admission date wins, with the deadline date as the fallback when it is null; the
            // time part is dropped.
            employee.JoinDateDecrypt = (onboardingCase.AdmissionDate ?? onboardingCase.DeadlineDate).Date;
            employee.Enable = true;

            if (!string.IsNullOrWhiteSpace(onboardingCase.PersonEmail))
            {
                employee.PersonalEmailDecrypt = onboardingCase.PersonEmail.Trim();
            }

            if (onboardingCase.EmployeeNumber.HasValue)
            {
                employee.Number = onboardingCase.EmployeeNumber.Value;
            }

            // DateTime.MinValue is treated as no birth date.
            if (onboardingCase.BirthDate.HasValue && onboardingCase.BirthDate.Value > DateTime.MinValue)
            {
                employee.DateBirthDecrypt = onboardingCase.BirthDate.Value.Date;
            }

            if (onboardingCase.Gender.HasValue)
            {
                employee.Gender = onboardingCase.Gender.Value;
            }

            if (onboardingCase.MaritalStatus.HasValue)
            {
                employee.MaritalStatus = onboardingCase.MaritalStatus.Value;
            }

            // Runs last, so any field the helper sets from the documents takes precedence over the
            // values copied above.
            OnboardingExtractedFieldsHelper.ApplyExtractedFieldsToEmployee(employee, documents);
        }

        private track.application.Models.Onboarding.OnboardingCaseCompletionResult CompleteOnboardingCase(OnboardingCaseDto onboardingCase)
        {
            // With a linked employee no number check runs, and the case is finalized with the
            // linked id even when that employee is missing or deleted; only the refresh is skipped
            // then.
            if (onboardingCase.IdEmployee.HasValue && onboardingCase.IdEmployee.Value != Guid.Empty)
            {
                var documents = _onboardingRepository.GetCaseDocuments(onboardingCase.IdOnboardingCase);
                var employee = _crudService.Get<EmployeeDto>(onboardingCase.IdEmployee.Value);
                if (employee != null && employee.DeletedAt == null)
                {
                    ApplyCaseFieldsToEmployee(employee, onboardingCase, documents);
                    employee.UpdatedAt = DateTime.Now;
                    // The update result is ignored, so a failed refresh does not stop completion.
                    _crudService.Update(employee);
                }

                EnsureEmployeeCareerFunction(onboardingCase.IdEmployee.Value, onboardingCase);
                return FinalizeCase(onboardingCase, onboardingCase.IdEmployee.Value);
            }

            // Checked only when a positive number is given; otherwise BuildEmployeeFromCase
            // assigns the number after the current highest.
            if (onboardingCase.EmployeeNumber.HasValue && onboardingCase.EmployeeNumber.Value > 0 &&
                IsEmployeeNumberTaken(onboardingCase.EmployeeNumber.Value, Guid.Empty))
            {
                return track.application.Models.Onboarding.OnboardingCaseCompletionResult.Failed("Employee number already exists.");
            }

            var caseDocuments = _onboardingRepository.GetCaseDocuments(onboardingCase.IdOnboardingCase);
            var createdEmployee = BuildEmployeeFromCase(onboardingCase, caseDocuments);
            if (!_crudService.Add(createdEmployee))
            {
                return track.application.Models.Onboarding.OnboardingCaseCompletionResult.Failed("Could not create the employee record.");
            }

            EnsureEmployeeCareerFunction(createdEmployee.IdEmployees, onboardingCase);

            // A linked recruitment candidate gets a note naming the completion day (yyyy-MM-dd)
            // and the new employee id, appended on a new line after any existing notes.
            if (onboardingCase.IdRecruitmentCandidate.HasValue && onboardingCase.IdRecruitmentCandidate.Value != Guid.Empty)
            {
                var candidate = _crudService.Get<RecruitmentCandidateDto>(onboardingCase.IdRecruitmentCandidate.Value);
                if (candidate != null)
                {
                    var candidateNote = $"Onboarding completed on {DateTime.Now:yyyy-MM-dd}. Employee {createdEmployee.IdEmployees}.";
                    candidate.Notes = string.IsNullOrWhiteSpace(candidate.Notes)
                        ? candidateNote
                        : candidate.Notes + Environment.NewLine + candidateNote;
                    candidate.UpdatedAt = DateTime.Now;
                    _crudService.Update(candidate);
                }
            }

            // FinalizeCase also stores the new employee id on the case.
            return FinalizeCase(onboardingCase, createdEmployee.IdEmployees);
        }

        private track.application.Models.Onboarding.OnboardingCaseCompletionResult CompleteOffboardingCase(OnboardingCaseDto onboardingCase)
        {
            // Offboarding needs an existing, non-deleted linked employee; nothing is written until
            // these checks pass.
            if (!onboardingCase.IdEmployee.HasValue || onboardingCase.IdEmployee.Value == Guid.Empty)
            {
                return track.application.Models.Onboarding.OnboardingCaseCompletionResult.Failed("Employee is required for offboarding.");
            }

            var employee = _crudService.Get<EmployeeDto>(onboardingCase.IdEmployee.Value);
            if (employee == null || employee.DeletedAt != null)
            {
                return track.application.Models.Onboarding.OnboardingCaseCompletionResult.Failed("Employee not found.");
            }

            // The leave type changes only when the case provides a non-empty one.
            if (onboardingCase.IdLeaveType.HasValue && onboardingCase.IdLeaveType.Value != Guid.Empty)
            {
                employee.IdLeaveType = onboardingCase.IdLeaveType;
            }

            // The case deadline serves as the exit date for both the employee and the contract
            // below.
            employee.ExitDateDecrypt = onboardingCase.DeadlineDate.Date;
            employee.UpdatedAt = DateTime.Now;

            if (!_crudService.Update(employee))
            {
                return track.application.Models.Onboarding.OnboardingCaseCompletionResult.Failed("Could not update the employee record.");
            }

            // Takes the non-deleted contract with the latest StartDate, whether or not it has
            // already ended; the result of its update is ignored.
            var activeContract = _crudService.GetByColumn<EmployeeContractDto>(onboardingCase.IdEmployee.Value, "IdEmployee")
                .Where(contract => contract.DeletedAt == null)
                .OrderByDescending(contract => contract.StartDate)
                .FirstOrDefault();

            if (activeContract != null)
            {
                activeContract.EndDate = onboardingCase.DeadlineDate.Date;
                activeContract.UpdatedAt = DateTime.Now;
                _crudService.Update(activeContract);
            }

            return FinalizeCase(onboardingCase, employee.IdEmployees);
        }

        /// <summary>
        /// Builds a new employee with a fresh id but does not save it; the caller adds it. A
        /// missing or empty department falls back to AppIdentifiers.idDepartment, and the exit date
        /// is set to a fixed far-future date.
        /// </summary>
        private EmployeeDto BuildEmployeeFromCase(OnboardingCaseDto onboardingCase, List<OnboardingCaseDocumentDto> documents)
        {
            var employee = new EmployeeDto
            {
                IdEmployees = Guid.NewGuid(),
                Name = onboardingCase.PersonName?.Trim() ?? string.Empty,
                IdDepartment = onboardingCase.IdDepartment.HasValue && onboardingCase.IdDepartment.Value != Guid.Empty
                    ? onboardingCase.IdDepartment.Value
                    : AppIdentifiers.idDepartment,
                Enable = true,
                JoinDateDecrypt = (onboardingCase.AdmissionDate ?? onboardingCase.DeadlineDate).Date,
                ExitDateDecrypt = new DateTime(2100, 12, 31),
                City = AppIdentifiers.idCity,
                Nationality = AppIdentifiers.idNationality,
                CreatedAt = DateTime.Now,
                UpdatedAt = DateTime.Now
            };

            if (!string.IsNullOrWhiteSpace(onboardingCase.PersonEmail))
            {
                employee.PersonalEmailDecrypt = onboardingCase.PersonEmail.Trim();
            }

            if (onboardingCase.EmployeeNumber.HasValue && onboardingCase.EmployeeNumber.Value > 0)
            {
                employee.Number = onboardingCase.EmployeeNumber.Value;
            }
            else
            {
                // Takes the number after the highest among non-deleted employees, e.g. numbers 3
                // and 7 give 8; with no employees, DefaultIfEmpty(0) gives 1.
                var nextNumber = _crudService.GetAll<EmployeeDto>()
                    .Where(row => row.DeletedAt == null)
                    .Select(row => row.Number)
                    .DefaultIfEmpty(0)
                    .Max() + 1;
                employee.Number = nextNumber;
            }

            if (onboardingCase.BirthDate.HasValue && onboardingCase.BirthDate.Value > DateTime.MinValue)
            {
                employee.DateBirthDecrypt = onboardingCase.BirthDate.Value.Date;
            }

            if (onboardingCase.Gender.HasValue)
            {
                employee.Gender = onboardingCase.Gender.Value;
            }

            if (onboardingCase.MaritalStatus.HasValue)
            {
                employee.MaritalStatus = onboardingCase.MaritalStatus.Value;
            }

            OnboardingExtractedFieldsHelper.ApplyExtractedFieldsToEmployee(employee, documents);

            return employee;
        }

        /// <summary>
        /// Adds a row linking the employee to the case's career function, unless the case has none
        /// or a current row already exists; calling it again while that row spans today adds
        /// nothing.
        /// </summary>
        private void EnsureEmployeeCareerFunction(Guid idEmployee, OnboardingCaseDto onboardingCase)
        {
            // An empty employee id, or a missing or empty career function id, leaves nothing to
            // link.
            if (idEmployee == Guid.Empty || onboardingCase.IdCareerFunction == null ||
                onboardingCase.IdCareerFunction.Value == Guid.Empty)
            {
                return;
            }

            var careerFunctionId = onboardingCase.IdCareerFunction.Value;
            var today = DateTime.Today;
            // A null result from GetByColumn is treated as no existing rows.
            var existingCareerFunctions = _crudService.GetByColumn<EmployeeCareerFunctionDto>(idEmployee, "IdEmployee")
                ?? new List<EmployeeCareerFunctionDto>();

            // Only a non-deleted row for the same function that covers today counts; e.g. a row
            // starting next month does not, so another row is added.
            var alreadyLinked = existingCareerFunctions.Any(row =>
                row.DeletedAt == null
                && row.IdCareerFunction == careerFunctionId
                && row.StartDate.Date <= today
                && row.EndDate.Date >= today);

            if (alreadyLinked)
            {
                return;
            }

            var startDate = (onboardingCase.AdmissionDate ?? onboardingCase.DeadlineDate).Date;
            // The default DateTime appears when there is no admission date and the deadline is
            // unset, so today is used instead.
            if (startDate == default(DateTime))
            {
                startDate = today;
            }

            // The end date comes from AppConstants.GetEndDay applied to a fixed far-future date,
            // and the result of Add is ignored.
            var careerFunction = new EmployeeCareerFunctionDto
            {
                IdEmployee = idEmployee,
                IdCareerFunction = careerFunctionId,
                StartDate = startDate,
                EndDate = AppConstants.GetEndDay(new DateTime(2050, 12, 31)),
                CreatedAt = DateTime.Now,
                UpdatedAt = DateTime.Now
            };

            _crudService.Add(careerFunction);
        }

        /// <summary>
        /// Must run last, since it is the only step in this class that sets the case to Completed;
        /// a failed update here leaves the employee and contract changes already saved.
        /// </summary>
        private track.application.Models.Onboarding.OnboardingCaseCompletionResult FinalizeCase(OnboardingCaseDto onboardingCase, Guid idEmployee)
        {
            onboardingCase.IdEmployee = idEmployee;
            onboardingCase.Status = OnboardingCaseStatus.Completed;
            onboardingCase.CompletedAt = DateTime.Now;
            onboardingCase.UpdatedAt = DateTime.Now;

            if (!_crudService.Update(onboardingCase))
            {
                return track.application.Models.Onboarding.OnboardingCaseCompletionResult.Failed("Could not update the case status.");
            }

            return track.application.Models.Onboarding.OnboardingCaseCompletionResult.Succeeded(idEmployee);
        }
    }
}

/*
 * Turns alert templates into final text and validates and creates or edits employee absences.
 * ReplaceStringTemplates fills each named placeholder in order, taking values from the employee
 * and visitor DTOs when given and from loose string arguments otherwise. CheckAbsencesToAddOrEdit
 * runs a fixed chain of checks: reason, employee, overlapping absences, overlapping vacations,
 * duration and contingent. It then works out the approval flags, loads schedules and work
 * summaries once, and hands one period, or each day of a longer period, to
 * ProcessSingleDayAbsence. Every check returns a failed ResultDto at the first problem, so later
 * checks and any contingent deduction only run after the earlier checks pass.
 */
using ClosedXML.Excel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.application.Helpers;
using track.application.Interfaces;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Enums;
using track.resources.Resources.Localization;
using ContentDisposition = System.Net.Mime.ContentDisposition;

namespace track.application.Logic
{
    public partial class Core
    {
        /// <summary>
        /// Método que procura as strings para substituição dentro do template e substitui-as pelo texto atual
        ///     Template de exemplo:
        ///     Número colaborador:            {employeeNumber}   <br />
        ///     Nome colaborador:                  {employeeName} <br />
        ///     Data da ocorrência:                 {occurrenceDate} <br />
        ///     Mês ocorrência:                        {occurrenceMonth} <br />
        ///     Ano ocorrência:                         {occurrenceYear} <br />
        ///     Documento:                              {documentType} <br />
        ///     Função colaborador:                 {employeeFunction} <br />
        ///     Departamento colaborador:       {employeeDepartment} <br />
        ///     Hora ocorrência:                      {occurrenceHour} <br />
        /// </summary>
        public string ReplaceStringTemplates(EmployeeDto employeeDto, string str,
            DateTime occurrenceDate, string movimentFailure, string alertLimit,
            string hoursTotal, string daysTotal, string documentType, VisitorDto visitorDto,
            string strApprovedDeleted, string urlPath, string deviceName, string listOfDates,
            string timetrackPortalURL, string lateTotalTime = "", string absencesVacationsMovements = "", string companyEmail = "", string department = "", string number = "", string personalMobilePhone = "", string name = "", string personalHousePhone = "", string reasonName = "", string surveyName = "", string surveyPeriodStart = "", string surveyPeriodEnd = "", string evaluatorName = "", string evaluatedEmployeeName = "", string overlappingEmployees = "")
        {
            // A null template gives an empty string and an empty template is returned as it is, so
            // no substitution runs for either.
            if (string.IsNullOrEmpty(str)) return str ?? string.Empty;

            // With an employee DTO, email and phones come from its decrypted properties and the
            // department name is looked up by id in the cached departments, giving empty text when
            // no department matches. The companyEmail, department, number, mobile, name and house
            // phone arguments are only used when no DTO is passed.
            if (employeeDto != null)
            {
                str = AlertTemplateBodyConverter.Replace(str, "employeeEmail", employeeDto.CompanyEmailDecrypt);
                str = AlertTemplateBodyConverter.Replace(str, "employeeDepartment",
                    _logic.AuxiliarTables.Departments.FirstOrDefault(x => x.IdDepartment == employeeDto.IdDepartment)?.Name ?? string.Empty);
                str = AlertTemplateBodyConverter.Replace(str, "employeeNumber", employeeDto.Number.ToString());
                // The function placeholder is replaced with empty text in both branches, whatever
                // the employee.
                str = AlertTemplateBodyConverter.Replace(str, "employeeFunction", "");
                str = AlertTemplateBodyConverter.Replace(str, "employeeCellphone", employeeDto.PersonalMobilePhoneDecrypt);
                str = AlertTemplateBodyConverter.Replace(str, "employeeName", employeeDto.Name);
                str = AlertTemplateBodyConverter.Replace(str, "employeePhone", employeeDto.PersonalHousePhoneDecrypt);
            }
            else
            {
                str = AlertTemplateBodyConverter.Replace(str, "employeeEmail", companyEmail);
                str = AlertTemplateBodyConverter.Replace(str, "employeeDepartment", department);
                str = AlertTemplateBodyConverter.Replace(str, "employeeNumber", number);
                str = AlertTemplateBodyConverter.Replace(str, "employeeFunction", "");
                str = AlertTemplateBodyConverter.Replace(str, "employeeCellphone", personalMobilePhone);
                str = AlertTemplateBodyConverter.Replace(str, "employeeName", name);
                str = AlertTemplateBodyConverter.Replace(str, "employeePhone", personalHousePhone);
            }

            // Without a visitor every visitor placeholder is still replaced, with empty text. The
            // card placeholder is empty even when a visitor is given.
            if (visitorDto != null)
            {
                str = AlertTemplateBodyConverter.Replace(str, "visitorNumber", visitorDto.Number.ToString());
                str = AlertTemplateBodyConverter.Replace(str, "visitorName", visitorDto.Name);
                str = AlertTemplateBodyConverter.Replace(str, "visitorEmail", visitorDto.EmailDecrypt);
                str = AlertTemplateBodyConverter.Replace(str, "visitorPhone", visitorDto.PhoneDecrypt);
                str = AlertTemplateBodyConverter.Replace(str, "visitorCellphone", visitorDto.CellphoneDecrypt);
                str = AlertTemplateBodyConverter.Replace(str, "visitorCard", "");
            }
            else
            {
                str = AlertTemplateBodyConverter.Replace(str, "visitorNumber", "");
                str = AlertTemplateBodyConverter.Replace(str, "visitorName", "");
                str = AlertTemplateBodyConverter.Replace(str, "visitorEmail", "");
                str = AlertTemplateBodyConverter.Replace(str, "visitorPhone", "");
                str = AlertTemplateBodyConverter.Replace(str, "visitorCellphone", "");
                str = AlertTemplateBodyConverter.Replace(str, "visitorCard", "");
            }

            str = AlertTemplateBodyConverter.Replace(str, "documentType", documentType);
            // A non-empty listOfDates takes the place of the formatted occurrence date. Month,
            // year and hour below still come from occurrenceDate, so callers that pass a list
            // should still pass a meaningful date.
            if (listOfDates != "")
            {
                str = AlertTemplateBodyConverter.Replace(str, "occurrenceDate", listOfDates);
            }
            else
            {
                str = AlertTemplateBodyConverter.Replace(str, "occurrenceDate", occurrenceDate.ToString("yyyy-MM-dd"));
            }
            string monthName = "";
            // DateTime.Month is always 1 to 12, so one case always matches and the month name
            // comes from the localized resources.
            switch (occurrenceDate.Month)
            {
                case 1:
                    monthName = Resx.January;
                    break;
                case 2:
                    monthName = Resx.February;
                    break;
                case 3:
                    monthName = Resx.March;
                    break;
                case 4:
                    monthName = Resx.April;
                    break;
                case 5:
                    monthName = Resx.May;
                    break;
                case 6:
                    monthName = Resx.June;
                    break;
                case 7:
                    monthName = Resx.July;
                    break;
                case 8:
                    monthName = Resx.August;
                    break;
                case 9:
                    monthName = Resx.September;
                    break;
                case 10:
                    monthName = Resx.October;
                    break;
                case 11:
                    monthName = Resx.November;
                    break;
                case 12:
                    monthName = Resx.December;
                    break;
            }
            str = AlertTemplateBodyConverter.Replace(str, "occurrenceMonth", monthName);
            str = AlertTemplateBodyConverter.Replace(str, "occurrenceYear", occurrenceDate.Year.ToString());
            // The hour uses the 24-hour format, e.g. 14:05 rather than 2:05 PM.
            str = AlertTemplateBodyConverter.Replace(str, "occurrenceHour", occurrenceDate.ToString("HH:mm"));
            string movType = "";
            // The movement type id is matched against the four known entry and exit identifiers by
            // string comparison. An id that matches none leaves the placeholder empty.
            if (movimentFailure.ToString() == AppIdentifiers.idMovimentsTypeEntryWork.ToString())
                movType = "P10 (Entrada de trabalho)";
            else if (movimentFailure.ToString() == AppIdentifiers.idMovimentsTypeExitForBreak.ToString())
                movType = "P15 (Saída para pausa)";
            else if (movimentFailure.ToString() == AppIdentifiers.idMovimentsTypeEntryAfterBreak.ToString())
                movType = "P20 (Entrada de pausa)";
            else if (movimentFailure.ToString() == AppIdentifiers.idMovimentsTypeExitWork.ToString())
                movType = "P25 (Saí\u00ADda de trabalho)";
            str = AlertTemplateBodyConverter.Replace(str, "movimentFailure", movType);
            str = AlertTemplateBodyConverter.Replace(str, "alertLimit", alertLimit);
            str = AlertTemplateBodyConverter.Replace(str, "hoursTotal", hoursTotal);
            str = AlertTemplateBodyConverter.Replace(str, "daysTotal", daysTotal);
            str = AlertTemplateBodyConverter.Replace(str, "approvedDeleted", strApprovedDeleted);
            // The link is the portal base URL joined directly with urlPath and no separator is
            // added, so one of the two must supply the slash.
            str = AlertTemplateBodyConverter.Replace(str, "url", $"{timetrackPortalURL}{urlPath}");
            str = AlertTemplateBodyConverter.Replace(str, "deviceName", deviceName);
            str = AlertTemplateBodyConverter.Replace(str, "lateTotalTime", lateTotalTime);
            str = AlertTemplateBodyConverter.Replace(str, "absencesVacationsMovements",
                absencesVacationsMovements);
            str = AlertTemplateBodyConverter.Replace(str, "reasonName",
                reasonName);
            str = AlertTemplateBodyConverter.Replace(str, "surveyName",
                surveyName);
            str = AlertTemplateBodyConverter.Replace(str, "surveyPeriodStart",
                surveyPeriodStart);
            str = AlertTemplateBodyConverter.Replace(str, "surveyPeriodEnd",
                surveyPeriodEnd);
            str = AlertTemplateBodyConverter.Replace(str, "evaluatorName",
                evaluatorName);
            str = AlertTemplateBodyConverter.Replace(str, "evaluatedEmployeeName",
                evaluatedEmployeeName);
            str = AlertTemplateBodyConverter.Replace(str, "overlappingEmployees",
                overlappingEmployees);

            return str;
        }

        /// <summary>
        /// Validates a new or edited absence and then saves it through ProcessSingleDayAbsence,
        /// either once or day by day. Checks run in this order: reason, employee, multi-day edit,
        /// overlapping absences, overlapping vacations, duration, then contingent. The first
        /// failure is returned with its ErrorType. On success Data holds the absences that were
        /// created.
        /// </summary>
        public ResultDto<List<AbsenceDto>> CheckAbsencesToAddOrEdit(AbsenceDto absenceDto, Guid idEmployee, DateTime startDate, DateTime endDate, Guid idReason, string comments, bool consecutiveDays, string absenceJustificationPath, string portalUrl)
        {
            // Reason and employee are read from the in-memory auxiliary tables, not from the
            // repositories. An unknown id fails at once, before any other work.
            var reason = _logic.AuxiliarTables.Reasons.FirstOrDefault(x => x.IdReasons == idReason);
            if (reason == null)
                return new ResultDto<List<AbsenceDto>>
                {
                    Success = false,
                    ErrorType = ErrorType.ReasonNotFound,
                    ErrorMessage = Resx.ReasonForAbsenceNotFound
                };


            var employee = _logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployee);
            if (employee == null)
                return new ResultDto<List<AbsenceDto>>
                {
                    Success = false,
                    ErrorType = ErrorType.EmployeeNotFound,
                    ErrorMessage = Resx.EmployeeNotFound
                };

            // Verifica se o pedido de ausência é multi-dia (para abordagem processando dia a dia)
            bool isMultiDayRequest = startDate.Date < endDate.Date && (endDate - startDate).TotalHours > 24;

            // A null or new DTO is replaced by a fresh one built from the arguments. An existing
            // DTO keeps its stored fields, including its old Reason, which the contingent check
            // below compares with idReason. When editing, a request counts as multi-day only if it
            // spans more than 24 hours across different dates, e.g. Mon 09:00 to Wed 17:00. Such a
            // request is rejected, while Mon 22:00 to Tue 06:00 is allowed.
            if (absenceDto == null || absenceDto.IsNew)
            {
                absenceDto = new AbsenceDto
                {
                    IdEmployees = idEmployee,
                    // Mantém a data original para processar o dia a dia (não força Date.Now)
                    DateOfProccess = startDate.Date,
                    StartDate = startDate,
                    EndDate = endDate,
                    Reason = idReason,
                    Comments = comments,
                    IsNew = true
                };
            }
            else if (isMultiDayRequest)
            {
                // Em modo de edição, não vamos permitir a criação de ausências multi-dia pelo dia a dia
                return new ResultDto<List<AbsenceDto>>
                {
                    Success = false,
                    ErrorType = ErrorType.MultiDayAbsenceEditNotAllowed,
                    ErrorMessage = $"{Resx.YouAreTryingToEditAnAbsenceToMoreThanOneDay} {employee.Number} - {employee.Name}"
                };
            }


            #region Verificar se já existem ausências no período

            // Absences are fetched from the day before the start to the day after the end, so
            // absences touching the edges are included. System fault reasons are dropped, and so
            // is the absence being edited, so an edit does not collide with itself. The exact
            // overlap is then tested per absence.
            var absences = _logic.AbsenceRepository.GetAbsencesWithReasonListDto(new List<Guid> { idEmployee },
                startDate.Date.AddDays(-1), endDate.AddDays(1)).Where(x => !DomainLogicHelper.IsSystemFault(x.Reason.IdReasons, true) && absenceDto.IdAbsences != x.IdAbsences);
            foreach (var abs in absences)
            {
                if (DateTimeHelper.DateTimeRangesOverlap(startDate, endDate, abs.Absence.StartDate, abs.Absence.EndDate))
                {
                    return new ResultDto<List<AbsenceDto>>
                    {
                        Success = false,
                        ErrorType = ErrorType.AbsenceAlreadyExists,
                        ErrorMessage = $"{Resx.AlreadyThereIsAnAbsenceInThisPeriodOfTimeForTheEmployeeNumber} {employee.Number} - {employee.Name}"
                    };
                }
            }

            #endregion

            #region Verificar se existem férias no período
            List<VacationDto> vacationsList = null;
            // When the reason deletes vacation days, the vacation check is skipped and
            // vacationsList stays null. That null is passed on to the day processing.
            if (!reason.DeleteVacationDay)
            {
                vacationsList = _logic.VacationRepository.GetVacationListDto(new List<Guid> { idEmployee }, startDate.Date, AppConstants.GetEndDay(endDate), 0);
                if (vacationsList != null)
                {
                    foreach (var vacation in vacationsList)
                    {
                        if (DateTimeHelper.DateTimeRangesOverlap(startDate, endDate, vacation.StartDate, vacation.EndDate))
                        {
                            return new ResultDto<List<AbsenceDto>>
                            {
                                Success = false,
                                ErrorType = ErrorType.VacationAlreadyExists,
                                ErrorMessage = $"{Resx.ThereAreAlreadyHolidaysInThisTimePeriodForTheEmployeeNumber} {employee.Number} - {employee.Name}"
                            };
                        }
                    }
                }
            }
            #endregion Verificar se existem férias no período

            // A non-null result from ValidateAbsenceDuration means the duration is not allowed.
            // Its ErrorType and message are passed through unchanged.
            var durationValidation = ValidateAbsenceDuration(reason, startDate, endDate, employee);
            if (durationValidation != null)
            {
                return new ResultDto<List<AbsenceDto>>
                {
                    Success = false,
                    ErrorType = durationValidation.ErrorType,
                    ErrorMessage = durationValidation.ErrorMessage
                };
            }

            #region Validar contingentes
            var contingentChange = false;
            // contingentChange is true only for an edit whose reason differs from the stored one.
            // A new absence, or an edit with the same reason, never sets it.
            if (!absenceDto.IsNew) // ao editar se os motivos forem os mesmos não é necessário validar os contingentes (mas é preciso deduzir do anterior)
            {
                if (absenceDto.Reason != idReason) // anterior diferente de atual
                {
                    contingentChange = true;
                }
            }
            // remove do atual e previne contingente negativo
            string checkContingentOfReason = CheckReasonsContingent(idEmployee.ToString(), employee.Number.ToString(), idReason.ToString(), startDate, endDate, consecutiveDays, absenceDto.IsNew, contingentChange, absenceDto.IdAbsences.ToString());

            // An empty string from CheckReasonsContingent means the contingent is sufficient. Any
            // other text is the error shown to the user.
            if (checkContingentOfReason != "")
            {
                return new ResultDto<List<AbsenceDto>>
                {
                    Success = false,
                    ErrorType = ErrorType.ReasonContingentExceeded,
                    ErrorMessage = checkContingentOfReason
                };
            }

            // The old reason's contingent is released only after the new one passed its check, so
            // a rejected change leaves the previous deduction in place. absenceDto.Reason still
            // holds the previous reason id here.
            if (contingentChange)
                DeleteEmployeeContingent(absenceDto.Reason.ToString(), idEmployee.ToString(), startDate, endDate, consecutiveDays);

            #endregion

            if (!absenceDto.IsNew) // editar
            {
                // o colaborador logado é o próprio
                if (_logic.EmployeeDetails.Employee.IdEmployees == idEmployee)
                {
                    //apagar a aprovação para gerar nova
                    _logic.CrudService.DeleteByColumn<ApprovalDto>(absenceDto.IdAbsences, "idGeneral");
                }
            }

            // needApproval starts as true and only CheckApprovedOrNot can change it. When the user
            // has the admin approval flag set, that call is skipped and the value stays true.
            bool needApproval = true; // todos os pedidos que criar via página colaborador precisam de aprovar
            // se fui eu a solicitar então possivelmente preciso de aprovar
            if (!_logic.EmployeeDetails.User.AdminApprovalBool)
            {
                needApproval = CheckApprovedOrNot("absences", absenceDto.IdAbsences,
                    _logic.EmployeeDetails.Employee.IdEmployees, idEmployee,
                    _logic.EmployeeDetails.User.AutomaticApproval, absenceDto.IsNew, true, idReason);
            }

            // Without the superior-approval parameter every request counts as already approved.
            // With it, only users who have the admin approval flag get an approved request
            // straight away.
            var alreadyApproved = true;
            if (_logic.Parameters.ParametersDto.NeedApprovedBySuperior)
            {
                // o administrador faz logo aprovado
                alreadyApproved = _logic.EmployeeDetails.User.AdminApprovalBool;
            }

            // Ausências geradas pelo sistema e não têm comentários
            if (string.IsNullOrWhiteSpace(comments))
            {
                // The generated comment carries the current time and the name of the absent
                // employee, not of the logged-in user. It differs only in its "Criada" or
                // "Editada" prefix.
                comments = absenceDto.IsNew ? "Criada em " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + $" por {employee.Name}" :
                                              "Editada em " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + $" por {employee.Name}";
            }

            // Schedules are loaded from two days before the start and work summaries from one day
            // before. Both run up to after the end date and are loaded once here, so each day of a
            // multi-day request reuses the same data.
            var holidayDictionary = GetSchedulesDictionary(idEmployee, startDate.AddDays(-2), AppConstants.GetEndDay(endDate.AddDays(1)));
            var workResumeAggregatetDtos = _logic.WorkResumeRepository.GetWorkResumeAggregate(new List<Guid> { idEmployee }, startDate.AddDays(-1), endDate.AddDays(1));
            
            if (isMultiDayRequest)
            {
                // Processar o pedido multi-dia dia a dia
                var startTime = startDate.TimeOfDay;
                // Only the time-of-day parts are kept. Every generated day reuses the original
                // start and end hours, so a Mon 09:00 to Wed 17:00 request gives three absences of
                // 09:00 to 17:00.
                var endTime = endDate.TimeOfDay;
                var firstDay = startDate.Date;
                // The loop runs through the day of the end date (or the day before it when the end
                // time of day is not after the start time), and every day gets the same start
                // and end time of day.
                var lastDay = endTime <= startTime ? AppConstants.GetEndDay(endDate.AddDays(-1)) : AppConstants.GetEndDay(endDate); // Usar o dia da data fim
                
                var createdAbsences = new List<AbsenceDto>();
                var errors = new List<string>();
                
                // Processar cada dia individualmente
                for (DateTime currentDay = firstDay; currentDay <= lastDay; currentDay = currentDay.AddDays(1))
                {
                    // Overnight hours roll into the next day. For Mon 22:00 to Thu 06:00 the end
                    // time is not after the start time, so the last day is Wed, and each of Mon,
                    // Tue and Wed gets 22:00 to 06:00 of the following day.
                    DateTime currentStart = currentDay.Date.Add(startTime);
                    DateTime currentEnd = currentDay.Date.Add(endTime);
                    
                    if (currentEnd <= currentStart)
                        currentEnd = currentEnd.AddDays(1);
                                        // Each day gets its own new DTO, so the absence passed in,
                                        // even one being edited, is never used in the multi-day
                                        // path.
                                        var singleAbsenceDto = new AbsenceDto
                    {
                        IdEmployees = idEmployee,
                        DateOfProccess = currentDay.Date,
                        StartDate = currentStart,
                        EndDate = currentEnd,
                        Reason = idReason,
                        Comments = comments,
                        IsNew = true
                    };
                  
                    // The original full startDate and endDate are passed along with the day's own
                    // bounds, together with the validation data loaded once above.
                    var dayResult = ProcessSingleDayAbsence(singleAbsenceDto, idEmployee, currentStart, currentEnd,
                        idReason, comments, consecutiveDays, absenceJustificationPath, portalUrl, reason, employee,
                        needApproval, alreadyApproved, vacationsList, holidayDictionary, workResumeAggregatetDtos, startDate, endDate);
                    
                    // A failed day with no message adds nothing to errors, so it does not by
                    // itself fail the whole request.
                    if (!dayResult.Success)
                    {
                        // Se um dia falha, ainda continuamos com os outros dias e coletamos os erros
                        if (!string.IsNullOrEmpty(dayResult.ErrorMessage))
                        {
                            errors.Add(dayResult.ErrorMessage);
                        }
                    }
                    else if (dayResult.Data != null && dayResult.Data.Count > 0)
                    {
                        createdAbsences.AddRange(dayResult.Data);
                    }
                }
            
            // Se houve erros
            if (errors.Count > 0)
            {
                // Any collected error makes the whole result fail with one message per line, and
                // the absences created for other days are not returned in Data.
                var combinedErrorMessage = string.Join(Environment.NewLine, errors);
                    return new ResultDto<List<AbsenceDto>>
                {
                    Success = false,
                    ErrorType = ErrorType.ProcessError,
                        ErrorMessage = combinedErrorMessage
                };
            }
            
                // Se chegámos aqui, todos os dias foram processados com sucesso
                if (createdAbsences.Count > 0)
                {
                    // Success needs at least one created absence. If every day succeeded but none
                    // returned data, control falls through to the generic error at the end.
                    return new ResultDto<List<AbsenceDto>>
                {
                    Success = true,
                        Data = createdAbsences
                    };
                }
            }
            else
            {
                // Processamento para um único dia (comportamento original)
                DateTime fromDate = startDate;
                DateTime toDate = endDate;
                
                // A single-period request passes the original DTO, which may be the absence being
                // edited, and returns its result directly.
                return ProcessSingleDayAbsence(absenceDto, idEmployee, fromDate, toDate, idReason, comments, 
                    consecutiveDays, absenceJustificationPath, portalUrl, reason, employee, 
                    needApproval, alreadyApproved, vacationsList, holidayDictionary, workResumeAggregatetDtos, startDate, endDate);
            }
            
            // Reached only from the multi-day path when no day reported an error and no absence
            // was collected.
            return new ResultDto<List<AbsenceDto>>
            {
                Success = false,
                ErrorType = ErrorType.ProcessError,
                ErrorMessage = Resx.Error
            };
        }
    }
}

/*
 * Turns one employee event, identified by an alert-type Guid, into in-app mailbox rows and queued
 * email and SMS messages. NeedToSendAlert is the main path. It loads the employee and the alerts
 * configured for that type, then renders subject, body and SMS text for each alert. It then
 * dispatches to the employee, to superiors filtered by approval level and by the request kinds
 * each superior handles, and to fixed recipient lists. MailBox writes mailbox rows with built-in
 * Portuguese text, and NeedToSendAlert calls it only when no configured alert produced a mailbox
 * row and the type is in LegacyMailBoxAlertTypes. Both methods read employees from
 * _logic.AuxiliarTables, persist through _logic.CrudService, and log errors instead of throwing.
 */
using System;
using System.Linq;
using track.domain.Entities;
using track.application.Interfaces;
using track.application.Helpers;
using track.infrastructure.logging;
using track.domain;

namespace track.application.Logic
{
    public partial class Core
    {
        #region mailbox

        /// <summary>
        /// Writes mailbox rows with built-in text, chosen by the group idAlertsType belongs to.
        /// Approval outcomes go to the employee. New requests, cancelled vacation days and profile
        /// data changes go to each of the employee's superiors. strApprovedDeleted is inserted into
        /// the text only by the approval and profile-change groups. Any other alert type writes
        /// nothing.
        /// </summary>
        public void MailBox(Guid idEmployee, Guid idAlertsType, DateTime occurrenceDate, string strApprovedDeleted)
        {
            // Any exception, including one from an Add partway through a superiors loop, is logged
            // and swallowed. Rows added before the failure stay, and the caller gets no signal.
            try
            {
                // Approval-outcome group: exactly one row for the employee. Unlike the other
                // groups, this branch does not look the employee up in AuxiliarTables first.
                if (idAlertsType == AppIdentifiers.idAlertsTypeApproveAbences || idAlertsType == AppIdentifiers.idAlertsTypeApproveMoviments ||
                    idAlertsType == AppIdentifiers.idAlertsTypeApproveVacations || idAlertsType == AppIdentifiers.idAlertsTypeApprovePackageHours)
                {
                    //notify employee
                    var str = "ausência/movimento/férias";
                    // Picks the request label written into the message from the specific approval
                    // type.
                    if (idAlertsType == AppIdentifiers.idAlertsTypeApproveAbences) str = "ausência";
                    else if (idAlertsType == AppIdentifiers.idAlertsTypeApprovePackageHours) str = "bolsa de horas";
                    else if (idAlertsType == AppIdentifiers.idAlertsTypeApproveMoviments) str = "movimento";
                    else if (idAlertsType == AppIdentifiers.idAlertsTypeApproveVacations) str = "férias";

                    var mailboxService = _logic.CrudService;
                    // TypeMailBox stores the alert-type Guid in string form. IdEmployees and
                    // IdEmployeesSuperior both hold idEmployee here, so the row concerns that
                    // employee alone.
                    mailboxService.Add(new MailBoxDto
                    {
                        IdEmployees = idEmployee,
                        OccurrenceDate = occurrenceDate,
                        TypeMailBox = idAlertsType.ToString(),
                        Message = "O seu pedido de " + str + " foi " + strApprovedDeleted + " no dia " + DateTimeHelper.DateTimeToStringOnlyDate(occurrenceDate),
                        IdEmployeesSuperior = idEmployee
                    });
                }
                else if (idAlertsType == AppIdentifiers.idAlertsTypeMarkAbsences || idAlertsType == AppIdentifiers.idAlertsTypeMarkMoviments ||
                   idAlertsType == AppIdentifiers.idAlertsTypeMarkVacations)
                {
                    //notify superiors
                    var eDto = _logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployee);
                    // An employee missing from AuxiliarTables leaves no Name or Number for the
                    // text, so this group writes nothing.
                    if (eDto != null)
                    {
                        var str = "ausência/movimento/férias";
                        // Maps each request type to its label; the three types in the enclosing
                        // condition are all covered.
                        if (idAlertsType == AppIdentifiers.idAlertsTypeMarkAbsences) str = "ausência";
                        else if (idAlertsType == AppIdentifiers.idAlertsTypeMarkMoviments) str = "movimento";
                        else if (idAlertsType == AppIdentifiers.idAlertsTypeMarkVacations) str = "férias";

                        // Superior links are read by the idEmployees column. One row is written
                        // per link: no superiors means no rows, and three superiors mean three
                        // rows.
                        var levelDto = _logic.CrudService
                            .GetByColumn<EmployeeSuperiorDto>(idEmployee, "idEmployees")
                            .ToList();

                        var mailboxService = _logic.CrudService;

                        // Each link gets its own row with identical text; only the recipient field
                        // differs.
                        foreach (var item in levelDto)
                        {
                            // IdEmployees keeps the requesting employee and IdEmployeesSuperior
                            // names the recipient. The date in the text comes from DateTimeHelper
                            // in date-only form.
                            mailboxService.Add(new MailBoxDto
                            {
                                IdEmployees = idEmployee,
                                OccurrenceDate = occurrenceDate,
                                TypeMailBox = idAlertsType.ToString(),
                                Message = "O funcionário " + eDto.Name + ", com o número " + eDto.Number + " submeteu um pedido de " + str + " na data " + DateTimeHelper.DateTimeToStringOnlyDate(occurrenceDate),
                                IdEmployeesSuperior = item.IdEmployeesSuperior
                            });
                        }
                    }
                }
                else if (idAlertsType == AppIdentifiers.idAlertsTypeUnmarkVacations)
                {
                    // Cancelled-vacation group, with the same lookup and per-superior loop as the
                    // request group above. It uses a fixed vacation label and a different verb in
                    // the message.
                    var eDto = _logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployee);
                    if (eDto != null)
                    {
                        var str = "férias";

                        // Same per-link fan-out, so an employee without superior links produces no
                        // row.
                        var levelDto = _logic.CrudService.GetByColumn<EmployeeSuperiorDto>(idEmployee, "idEmployees").ToList();

                        var mailboxService = _logic.CrudService;

                        foreach (var item in levelDto)
                        {
                            mailboxService.Add(new MailBoxDto
                            {
                                IdEmployees = idEmployee,
                                OccurrenceDate = occurrenceDate,
                                TypeMailBox = idAlertsType.ToString(),
                                Message = "O funcionário " + eDto.Name + ", com o número " + eDto.Number + " desmarcou um dia de " + str + " na data " + DateTimeHelper.DateTimeToStringOnlyDate(occurrenceDate),
                                IdEmployeesSuperior = item.IdEmployeesSuperior
                            });
                        }
                    }
                }
                else if (idAlertsType == Guid.Empty) //alteracao de dados perfil
                {
                    // Profile data change group, selected by an empty Guid as the alert type. Like
                    // the two groups above, it needs the employee record and at least one superior
                    // link to write anything.
                    var eDto = _logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployee);
                    if (eDto != null)
                    {
                        var levelDto = _logic.CrudService
                            .GetByColumn<EmployeeSuperiorDto>(idEmployee, "idEmployees")
                            .ToList();

                        var mailboxService = _logic.CrudService;

                        foreach (var item in levelDto)
                        {
                            // Here strApprovedDeleted appears in parentheses after the request
                            // text instead of as an outcome word.
                            mailboxService.Add(new MailBoxDto
                            {
                                IdEmployees = idEmployee,
                                OccurrenceDate = occurrenceDate,
                                TypeMailBox = idAlertsType.ToString(),
                                Message = "O funcionário " + eDto.Name + ", com o número " + eDto.Number + " submeteu um pedido de alteração de dados (" + strApprovedDeleted + ") na data " + DateTimeHelper.DateTimeToStringOnlyDate(occurrenceDate),
                                IdEmployeesSuperior = item.IdEmployeesSuperior
                            });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged with an empty message text; the exception object carries the detail.
                AppLog.Log.Error("", ex);
            }
        }

        /// <summary>
        /// Dispatches notifications for one event of idAlertsType about idEmployee, once for each
        /// employee-alert entry returned by AlertRepository. Most string parameters are placeholder
        /// values and are handed unchanged to ReplaceStringTemplates. idGeneral locates the
        /// approval record used for level filtering. expenseLevel, whose default -1 leaves it
        /// unset, picks superiors for expense requests. strApprovedDeleted is also forwarded to
        /// MailBox on the fallback path.
        /// </summary>
        public void NeedToSendAlert(Guid idEmployee, Guid idAlertsType, DateTime occurrenceDate, string movimentFailure, string alertLimit,
                string hoursTotal, string daysTotal, string documentType, Guid idGeneral, string strApprovedDeleted, string urlPath, string listOfDates = "", string timetrackPortalURL = "",
                string absencesVacationsMovements = "", string reasonName = "", int expenseLevel = -1,
                string surveyName = "", string surveyPeriodStart = "", string surveyPeriodEnd = "", string evaluatorName = "", string evaluatedEmployeeName = "",
                string overlappingEmployees = "")
        {
            try
            {
                // Turns true once any TryAddAlertMailBox call, for the employee or a superior,
                // returns true. It alone decides, at the end, whether the fixed-text MailBox still
                // runs.
                var mailBoxHandled = false;
                // Without the employee record nothing is dispatched, but mailBoxHandled stays
                // false, so the fallback at the end can still run.
                var eDto = _logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployee);
                if (eDto != null)
                {
                    // Each entry pairs the employee's alert subscription (EmployeeAlert, whose
                    // IdEmployeesAlerts tags every queued email and SMS) with the alert definition
                    // (Alert), which holds the channel switches and templates.
                    var eaLDto = _logic.AlertRepository.GetEmployeeAlertWithAlertListDto(idEmployee, idAlertsType);
                    // A null or empty list skips all dispatch and, as above, leaves the fallback
                    // open.
                    if (eaLDto != null && eaLDto.Count > 0)
                    {
                        //dentro do alerta
                        foreach (var item in eaLDto)
                        {
                            var alertDto = item.Alert;
                            // Employee channels: the texts are rendered whenever either switch is
                            // on, even if only one channel will use them.
                            if (alertDto.SendToEmployees || alertDto.SendToEmployeesSMS)
                            {
                                //send to employee
                                var subject = ReplaceStringTemplates(eDto, alertDto.EmployeesSubjectTemplate,
                                    occurrenceDate,
                                    movimentFailure, alertLimit, hoursTotal, daysTotal, documentType, null,
                                    strApprovedDeleted, urlPath, "", listOfDates, timetrackPortalURL,
                                    string.Empty, absencesVacationsMovements, "", "", "", "", "", "", reasonName,
                                    surveyName, surveyPeriodStart, surveyPeriodEnd, evaluatorName, evaluatedEmployeeName,
                                    overlappingEmployees);
                                // Every rendering on this path receives the same placeholder
                                // values plus a fixed set of null and empty arguments. Only the
                                // template differs between subject, body and SMS.
                                var body = ReplaceStringTemplates(eDto, alertDto.EmployeesBodyTemplate,
                                        occurrenceDate,
                                        movimentFailure, alertLimit, hoursTotal, daysTotal, documentType, null,
                                        strApprovedDeleted, urlPath, "", listOfDates, timetrackPortalURL,
                                        string.Empty, absencesVacationsMovements, "", "", "", "", "", "", reasonName,
                                        surveyName, surveyPeriodStart, surveyPeriodEnd, evaluatorName, evaluatedEmployeeName,
                                        overlappingEmployees);
                                // The SMS template is resolved by ResolveSmsTemplate from the
                                // employee SMS template and the employee body template, then
                                // filled like the others.
                                var smsBody = ReplaceStringTemplates(
                                        eDto,
                                        AlertTemplateBodyConverter.ResolveSmsTemplate(alertDto.EmployeesSmsBodyTemplate, alertDto.EmployeesBodyTemplate),
                                        occurrenceDate,
                                        movimentFailure, alertLimit, hoursTotal, daysTotal, documentType, null,
                                        strApprovedDeleted, urlPath, "", listOfDates, timetrackPortalURL,
                                        string.Empty, absencesVacationsMovements, "", "", "", "", "", "", reasonName,
                                        surveyName, surveyPeriodStart, surveyPeriodEnd, evaluatorName, evaluatedEmployeeName,
                                        overlappingEmployees);

                                // A mailbox row holding the rendered email body is attempted for
                                // the employee, who is both subject and recipient. This happens
                                // whether or not an address or phone number is found below.
                                mailBoxHandled |= TryAddAlertMailBox(idEmployee, idEmployee, idAlertsType, occurrenceDate, body);

                                if (alertDto.SendToEmployees)
                                {
                                    var email = eDto.CompanyEmailDecrypt;
                                    if (email == "" || email.Length < 6) email = eDto.PersonalEmailDecrypt;
                                    if (email != "" && email.Length >= 6)
                                    {
                                        // Queued against this subscription's IdEmployeesAlerts.
                                        // MergeEmailsIntoOne comes from the alert definition; the
                                        // two false flags are fixed on this path.
                                        AddAlertEmailToEmployee(
                                            item.EmployeeAlert.IdEmployeesAlerts,
                                            email,
                                            subject,
                                            body,
                                            string.Empty, //pdfResult
                                            false, //appIsAboutApprovalRejection
                                            false,
                                            alertDto.MergeEmailsIntoOne);
                                    }
                                }

                                if (alertDto.SendToEmployeesSMS)
                                {
                                    var mobilePhone = eDto.CompanyMobilePhoneDecrypt;
                                    // Same company-then-personal rule and 6-character minimum as
                                    // for email, applied to the mobile number.
                                    if (mobilePhone == "" || mobilePhone.Length < 6) mobilePhone = eDto.PersonalMobilePhoneDecrypt;
                                    if (mobilePhone != "" && mobilePhone.Length >= 6)
                                    {
                                        // SMS carries the resolved SMS text, not the email body.
                                        AddAlertsSMSToEmployee(
                                            item.EmployeeAlert.IdEmployeesAlerts,
                                            mobilePhone,
                                            smsBody,
                                            false);
                                    }
                                }
                            }

                            // Superior channels: first decide, link by link, whether level and
                            // handled request kinds allow sending, then send one combined email
                            // and one SMS per eligible superior.
                            if (alertDto.SendToSuperior || alertDto.SendToSuperiorSMS)
                            {
                                // All superior links of the employee, each with its Level and its
                                // TypeOfLevel string.
                                var levelDto = _logic.CrudService.GetByColumn<EmployeeSuperiorDto>(idEmployee, "idEmployees").ToList();
                                if (levelDto != null && levelDto.Count > 0)
                                {
                                    ApprovalDto approvalDto = null;
                                    // The approval record is consulted only when level approval
                                    // and level-up are both enabled, an idGeneral is given, and
                                    // the type is none of the three expense types. Expense
                                    // requests use expenseLevel further down instead.
                                    if (_logic.Parameters.ParametersDto.ApprovalByLevels && _logic.Parameters.ParametersDto.ApprovalLevelUp &&
                                        idGeneral != Guid.Empty && idAlertsType != AppIdentifiers.idAlertsTypeExpensesRequest
                                        && idAlertsType != AppIdentifiers.idAlertsTypeExpensesApprovedRejected
                                        && idAlertsType != AppIdentifiers.idAlertsTypeExpensesPaid)
                                    {
                                        // First approval row for idGeneral; when none exists, no
                                        // level filter applies.
                                        approvalDto = _logic.CrudService.GetByColumn<ApprovalDto>(idGeneral, "idGeneral").FirstOrDefault();
                                        if (approvalDto != null)
                                        {
                                            // When level approval is disabled for the record's
                                            // kind, the record is dropped and every link stays
                                            // eligible. Kinds other than these four keep the
                                            // record.
                                            if ((approvalDto.TypeOfApproval == "vacations" && !_logic.Parameters.ParametersDto.ApprovalByLevelsVacations)
                                                || (approvalDto.TypeOfApproval == "absences" && !_logic.Parameters.ParametersDto.ApprovalByLevelsAbsences)
                                                || (approvalDto.TypeOfApproval == "moviments" && !_logic.Parameters.ParametersDto.ApprovalByLevelsMoviments)
                                                || (approvalDto.TypeOfApproval == "extraHours" && !_logic.Parameters.ParametersDto.ApprovalExtraHoursRequired))
                                            {
                                                //a aprovação por níveis está condicionada ... como esta parametrização não está ativa, ele vai considerar aprovado
                                                approvalDto = null;
                                            }
                                        }
                                    }
                                    // Superior texts are rendered once before the loop, so every
                                    // superior receives identical subject, body and SMS.
                                    var subject = ReplaceStringTemplates(eDto, alertDto.SuperiorSubjectTemplate,
                                        occurrenceDate,
                                        movimentFailure, alertLimit, hoursTotal, daysTotal, documentType, null, strApprovedDeleted,
                                        urlPath, "", listOfDates, timetrackPortalURL,
                                        string.Empty, absencesVacationsMovements, "", "", "", "", "", "", reasonName,
                                        surveyName, surveyPeriodStart, surveyPeriodEnd, evaluatorName, evaluatedEmployeeName,
                                        overlappingEmployees);
                                    var body = ReplaceStringTemplates(eDto, alertDto.SuperiorBodyTemplate,
                                        occurrenceDate,
                                        movimentFailure, alertLimit, hoursTotal, daysTotal, documentType, null, strApprovedDeleted,
                                        urlPath, "", listOfDates, timetrackPortalURL,
                                        string.Empty, absencesVacationsMovements, "", "", "", "", "", "", reasonName,
                                        surveyName, surveyPeriodStart, surveyPeriodEnd, evaluatorName, evaluatedEmployeeName,
                                        overlappingEmployees);
                                    var smsBody = ReplaceStringTemplates(eDto,
                                        AlertTemplateBodyConverter.ResolveSmsTemplate(alertDto.SuperiorSmsBodyTemplate, alertDto.SuperiorBodyTemplate),
                                        occurrenceDate,
                                        movimentFailure, alertLimit, hoursTotal, daysTotal, documentType, null, strApprovedDeleted,
                                        urlPath, "", listOfDates, timetrackPortalURL,
                                        string.Empty, absencesVacationsMovements, "", "", "", "", "", "", reasonName,
                                        surveyName, surveyPeriodStart, surveyPeriodEnd, evaluatorName, evaluatedEmployeeName,
                                        overlappingEmployees);

                                    //send email to the superior's level
                                    var destEmail = "";
                                    // Walks each superior link; the superior must also exist in
                                    // AuxiliarTables, and missing ones are skipped silently.
                                    foreach (var dto in levelDto)
                                    {
                                        var dtoSuper = _logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == dto.IdEmployeesSuperior);
                                        if (dtoSuper != null)
                                        {
                                            var sendMail = true;
                                            // With an approval record, only links exactly one
                                            // level above LevelOfApproval stay eligible. For
                                            // example, LevelOfApproval 1 keeps only links with
                                            // Level 2.
                                            if (approvalDto != null)
                                            {
                                                sendMail = false;
                                                //por omissao ele não envia, a não ser que ele pertença ao próximo nível
                                                if (dto.Level == approvalDto.LevelOfApproval + 1)
                                                {
                                                    sendMail = true;
                                                }
                                            }

                                            // For expense requests with expenseLevel 0 or more,
                                            // this overrides the earlier decision and keeps only
                                            // links at expenseLevel + 1. For example, expenseLevel
                                            // 0 keeps Level 1. The default -1 skips this check.
                                            if (_logic.Parameters.ParametersDto.ApprovalByLevels && _logic.Parameters.ParametersDto.ApprovalLevelUp && idAlertsType == AppIdentifiers.idAlertsTypeExpensesRequest && expenseLevel >= 0)
                                            {
                                                if (dto.Level == expenseLevel + 1)
                                                {
                                                    sendMail = true;
                                                }
                                                else
                                                {
                                                    sendMail = false;
                                                }
                                            }

                                            // The request-kind filter runs only for links that
                                            // passed the level checks.
                                            if (sendMail)
                                            {
                                                //verificar se o tipo de aprovação é aprovado pelo nivel superior
                                                var tol = dto.TypeOfLevel;
                                                // TypeOfLevel lists in digits the request kinds this
                                                // superior handles. A link with none of the digits 0
                                                // to 3 is skipped outright, with no mailbox row,
                                                // email or SMS.
                                                if (!tol.Contains("0") && !tol.Contains("1") && !tol.Contains("2") && !tol.Contains("3")) continue;

                                                //"": nada
                                                //"0": faltas
                                                //"1": ferias
                                                //"2": movimentos
                                                //"3": despesas
                                                //"0123": tudo
                                                //"32": despesas e movimentos

                                                if (tol.Contains("0") && tol.Contains("1") && tol.Contains("2") && tol.Contains("3"))
                                                {
                                                    //está tudo ok para enviar email
                                                }
                                                else
                                                {
                                                    // For these request-related types the superior must
                                                    // handle the matching kind. Any other alert type
                                                    // keeps sendMail true and reaches every superior
                                                    // with at least one digit.
                                                    if (idAlertsType == AppIdentifiers.idAlertsTypeApproveAbences || idAlertsType == AppIdentifiers.idAlertsTypeApproveMoviments ||
                                                        idAlertsType == AppIdentifiers.idAlertsTypeApproveVacations || idAlertsType == AppIdentifiers.idAlertsTypeApprovePackageHours
                                                        || idAlertsType == AppIdentifiers.idAlertsTypeMarkAbsences || idAlertsType == AppIdentifiers.idAlertsTypeMarkMoviments
                                                        || idAlertsType == AppIdentifiers.idAlertsTypeMarkVacations || idAlertsType == AppIdentifiers.idAlertsTypeUnmarkVacations
                                                        || idAlertsType == AppIdentifiers.idAlertsTypeVacationsDepartmentOverlap
                                                        || idAlertsType == AppIdentifiers.idAlertsTypeExpensesRequest || idAlertsType == AppIdentifiers.idAlertsTypeExpensesApprovedRejected)
                                                    {
                                                        // Starts from false. A listed type that maps to no
                                                        // digit, ApprovePackageHours, therefore reaches only
                                                        // superiors whose TypeOfLevel contains all four
                                                        // digits.
                                                        sendMail = false;
                                                        var toCheck = "";
                                                        if (idAlertsType == AppIdentifiers.idAlertsTypeApproveAbences || idAlertsType == AppIdentifiers.idAlertsTypeMarkAbsences)
                                                        {
                                                            toCheck = "0"; //faltas
                                                        }
                                                        else if (idAlertsType == AppIdentifiers.idAlertsTypeApproveVacations || idAlertsType == AppIdentifiers.idAlertsTypeMarkVacations ||
                                                            idAlertsType == AppIdentifiers.idAlertsTypeUnmarkVacations || idAlertsType == AppIdentifiers.idAlertsTypeVacationsDepartmentOverlap)
                                                        {
                                                            // The department vacation overlap alert is filtered
                                                            // as a vacation kind.
                                                            toCheck = "1"; //férias
                                                        }
                                                        else if (idAlertsType == AppIdentifiers.idAlertsTypeApproveMoviments || idAlertsType == AppIdentifiers.idAlertsTypeMarkMoviments)
                                                        {
                                                            toCheck = "2"; //alterações
                                                        }
                                                        else if (idAlertsType == AppIdentifiers.idAlertsTypeExpensesApprovedRejected || idAlertsType == AppIdentifiers.idAlertsTypeExpensesRequest)
                                                        {
                                                            toCheck = "3"; //despesas
                                                        }

                                                        if (toCheck != "")
                                                        {
                                                            // Example: with TypeOfLevel "32", MarkVacations
                                                            // checks "1", which is absent, so that superior is
                                                            // skipped; MarkMoviments checks "2" and sends.
                                                            if (tol.Contains(toCheck))
                                                                sendMail = true;
                                                            else
                                                                sendMail = false;
                                                        }
                                                    }
                                                }
                                            }

                                            // Final gate after the level and request-kind checks;
                                            // every channel below applies only to this superior.
                                            if (sendMail)
                                            {
                                                // A mailbox row is written for each eligible
                                                // superior, with the employee as subject and the
                                                // superior as recipient.
                                                mailBoxHandled |= TryAddAlertMailBox(idEmployee, dto.IdEmployeesSuperior, idAlertsType, occurrenceDate, body);

                                                if (alertDto.SendToSuperior)
                                                {
                                                    // Same company-then-personal choice and 6-character
                                                    // minimum as for the employee.
                                                    var email = dtoSuper.CompanyEmailDecrypt;
                                                    if (email == "" || email.Length < 6) email = dtoSuper.PersonalEmailDecrypt;
                                                    if (email != "" && email.Length >= 6)
                                                    {
                                                        // Addresses accumulate with a trailing separator;
                                                        // two superiors yield "addrA;addrB;". They are sent
                                                        // together as a single email after the loop.
                                                        destEmail = destEmail + email + ";";
                                                    }
                                                }

                                                if (alertDto.SendToSuperiorSMS)
                                                {
                                                    var mobilePhone = dtoSuper.CompanyMobilePhoneDecrypt;
                                                    if (mobilePhone == "" || mobilePhone.Length < 6) mobilePhone = dtoSuper.PersonalMobilePhoneDecrypt;
                                                    if (mobilePhone != "" && mobilePhone.Length >= 6)
                                                    {
                                                        // Unlike email, SMS is queued inside the loop, one
                                                        // message per eligible superior.
                                                        AddAlertsSMSToEmployee(
                                                            item.EmployeeAlert.IdEmployeesAlerts,
                                                            mobilePhone,
                                                            smsBody,
                                                            false);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Only when at least one eligible superior had a usable
                                    // address.
                                    if (destEmail != "")
                                    {
                                        AddAlertEmailToEmployee(
                                            item.EmployeeAlert.IdEmployeesAlerts,
                                            destEmail,
                                            subject,
                                            body,
                                            string.Empty, //pdfResult
                                            false, //appIsAboutApprovalRejection 
                                            false,
                                            alertDto.MergeEmailsIntoOne);
                                    }
                                }
                            }

                            // Fixed recipients configured on the alert. They bypass all level and
                            // TypeOfLevel filtering and get no mailbox row.
                            if (alertDto.SendToSpecificEmail != "" || alertDto.SendToSpecificSMS != "")
                            {
                                //send to specific recipients
                                var subject = ReplaceStringTemplates(eDto, alertDto.SuperiorSubjectTemplate,
                                    occurrenceDate,
                                    movimentFailure, alertLimit, hoursTotal, daysTotal, documentType, null, strApprovedDeleted, urlPath, "", listOfDates, timetrackPortalURL,
                                    string.Empty, absencesVacationsMovements, "", "", "", "", "", "", reasonName,
                                    surveyName, surveyPeriodStart, surveyPeriodEnd, evaluatorName, evaluatedEmployeeName,
                                    overlappingEmployees);
                                // These recipients receive the superior templates, not the
                                // employee ones.
                                var body = ReplaceStringTemplates(eDto, alertDto.SuperiorBodyTemplate,
                                        occurrenceDate,
                                        movimentFailure, alertLimit, hoursTotal, daysTotal, documentType, null, strApprovedDeleted, urlPath, "", listOfDates, timetrackPortalURL,
                                        string.Empty, absencesVacationsMovements, "", "", "", "", "", "", reasonName,
                                        surveyName, surveyPeriodStart, surveyPeriodEnd, evaluatorName, evaluatedEmployeeName,
                                        overlappingEmployees);
                                var smsBody = ReplaceStringTemplates(eDto,
                                        AlertTemplateBodyConverter.ResolveSmsTemplate(alertDto.SuperiorSmsBodyTemplate, alertDto.SuperiorBodyTemplate),
                                        occurrenceDate,
                                        movimentFailure, alertLimit, hoursTotal, daysTotal, documentType, null, strApprovedDeleted, urlPath, "", listOfDates, timetrackPortalURL,
                                        string.Empty, absencesVacationsMovements, "", "", "", "", "", "", reasonName,
                                        surveyName, surveyPeriodStart, surveyPeriodEnd, evaluatorName, evaluatedEmployeeName,
                                        overlappingEmployees);

                                // Email and SMS lists are checked independently, so either can be
                                // configured alone.
                                if (alertDto.SendToSpecificEmail != "")
                                {
                                    // SendToSpecificEmail is passed through as one string, exactly
                                    // as configured.
                                    AddAlertEmailToEmployee(
                                        item.EmployeeAlert.IdEmployeesAlerts,
                                        alertDto.SendToSpecificEmail,
                                        subject,
                                        body,
                                        string.Empty, //pdfResult
                                        false, //appIsAboutApprovalRejection 
                                        false,
                                        alertDto.MergeEmailsIntoOne);
                                }

                                if (alertDto.SendToSpecificSMS != "")
                                {
                                    // The SMS list is semicolon-separated, and empty pieces from
                                    // doubled or trailing separators are skipped. For example,
                                    // "n1;;n2;" queues two messages.
                                    foreach (var sp in alertDto.SendToSpecificSMS.Split(';'))
                                    {
                                        if (sp != "")
                                        {
                                            AddAlertsSMSToEmployee(
                                                item.EmployeeAlert.IdEmployeesAlerts,
                                                sp,
                                                smsBody,
                                                false);
                                        }
                                    }
                                }

                            }
                        }

                    }
                }

                // The fixed-text MailBox runs only when no configured alert produced a mailbox
                // row, which includes a missing employee or no alerts, and only for types in
                // LegacyMailBoxAlertTypes. An exception earlier in the try skips this fallback
                // too.
                if (!mailBoxHandled && LegacyMailBoxAlertTypes.Contains(idAlertsType))
                {
                    MailBox(idEmployee, idAlertsType, occurrenceDate, strApprovedDeleted);
                }
            }
            catch (Exception ex)
            {
                // Errors from any step are logged, not rethrown; mailbox rows, emails and SMS
                // queued before the failure remain.
                AppLog.Log.Error("", ex);
            }
        }
        #endregion
    }
}

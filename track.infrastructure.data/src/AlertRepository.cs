/*
 * Reads and writes alert-related rows through a shared GenericRepository: alerts joined to their
 * employee assignments, queued alert emails and SMS messages, and warnings. Queries are built as
 * SQL text, some with values formatted straight in and some with named parameters, and each begins
 * with SET DATEFORMAT ymd so date literals are read as year-month-day. Multi-table reads put empty
 * marker columns named Split1, Split2 and so on between tables, so each row can be cut into
 * several typed objects that a lambda then assembles into one result. The queue methods first look
 * for a matching existing row and insert only when none is found, returning 1 after a successful
 * insert or update and 0 otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Interfaces;

namespace track.infrastructure.data.Repositories
{
    public class AlertRepository : IAlertRepository
    {
        /// <summary>
        /// Injected data-access helper that every method here delegates to; it is set once in the
        /// constructor and never replaced.
        /// </summary>
        private readonly GenericRepository _repository;

        public AlertRepository(GenericRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// Returns each active, undeleted alert of the given type paired with the given employee's
        /// undeleted assignment row for it, giving one result per assignment row.
        /// </summary>
        public List<EmployeeAlertWithAlertDto> GetEmployeeAlertWithAlertListDto(Guid idEmployee, Guid idAlertType)
        {
            // The empty Split1 column marks where the alert columns end and the assignment columns
            // begin; the mapping below relies on that column order.
            string sql = string.Format(@"
                SET DATEFORMAT ymd
                SELECT a.*, '' AS Split1, ea.*
                FROM Alerts a
                JOIN EmployeesAlerts ea ON ea.idAlerts = a.idAlerts
                WHERE a.deletedAt IS NULL AND ea.deletedAt IS NULL
                    AND a.active = 1
                    AND ea.idEmployees = '{0}'
                    AND a.idAlertType = '{1}'; ", idEmployee, idAlertType);

            return _repository.QueryMultipleObjects(sql, new Type[] { typeof(track.domain.Entities.AlertDto), typeof(track.domain.Entities.EmployeeAlertDto) },
            (objects) =>
            {
                // objects arrives in the order of the type array, so index 0 is the alert and
                // index 1 is the assignment.
                var alert = (track.domain.Entities.AlertDto)objects[0];
                var alertEmployee = (track.domain.Entities.EmployeeAlertDto)objects[1];
                return new EmployeeAlertWithAlertDto
                {
                    Alert = alert,
                    EmployeeAlert = alertEmployee
                };
            },
                splitOn: "Split1"
            ).ToList();
        }

        /// <summary>
        /// Lists emails already sent (dateSend set) for any of the given employees, oldest first;
        /// columns are aliased to the view model's property names so they map by name.
        /// </summary>
        public List<track.application.ViewModels.AlertEmailViewModel> GetAlertEmailViewModelList(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            // BETWEEN includes both ends, so an email sent exactly at endDate is still returned.
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT 
                    ae.idAlertsEmail AS IdAlertsEmail,
                    ae.idEmployeesAlerts AS IdEmployeesAlerts,
                    ea.idEmployees AS IdEmployee,
                    ea.idAlerts AS IdAlerts,
                    ae.emailsToSend AS EmailsToSend,
                    ae.subjecToSend AS SubjecToSend,
                    ae.bodyToSend AS BodyToSend,
                    ae.attachPath AS AttachPath,
                    ae.dateSend AS DateSend
                FROM AlertsEmail ae
                INNER JOIN EmployeesAlerts ea ON ae.idEmployeesAlerts = ea.idEmployeesAlerts
                WHERE 
                    ae.deletedAt IS NULL 
                    AND ae.dateSend IS NOT NULL
                    AND ea.idEmployees IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
                    AND ae.dateSend BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}'
                ORDER BY ae.dateSend";

            return _repository.QueryCustom<track.application.ViewModels.AlertEmailViewModel>(sql).ToList();
        }

        /// <summary>
        /// Finds undeleted emails with exactly these recipients, subject and body created on the
        /// current local date; both sides are cast to DATE, so the time of day is ignored.
        /// </summary>
        public List<track.domain.Entities.AlertsEmailDto> GetAlertsEmailListDtoBySendOnDate(string emailsToSend, string subjecToSend, string bodyToSend)
        {
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM AlertsEmail
                WHERE deletedAt IS NULL
                AND emailsToSend = @EmailsToSend AND subjecToSend = @SubjecToSend AND bodyToSend = @BodyToSend AND CAST(createdAt as DATE) = CAST('{DateTime.Now.ToString("yyyy-MM-dd")}' as DATE);";
            return _repository.QueryCustom<track.domain.Entities.AlertsEmailDto>(sql, new { EmailsToSend = emailsToSend, SubjecToSend = subjecToSend, BodyToSend = bodyToSend }).ToList();
        }

        /// <summary>
        /// Returns warnings addressed to the employee either directly through Warnings.idEmployees
        /// or through an undeleted EmployeeWarnings link, ordered by publish date and then title;
        /// the same id fills both placeholders.
        /// </summary>
        public List<track.domain.Entities.WarningDto> GetWarningListDtoByEmployee(Guid idEmployee)
        {
            string sql = string.Format(@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM Warnings
                WHERE deletedAt IS NULL
                AND (idEmployees = '{0}' OR (idWarnings in (SELECT idWarnings FROM EmployeeWarnings WHERE deletedAt IS NULL AND idEmployees = '{1}')))
                ORDER BY publishDate, title;", idEmployee, idEmployee);
            return _repository.QueryCustom<track.domain.Entities.WarningDto>(sql).ToList();
        }

        /// <summary>
        /// Returns up to count of the most recently published warnings, leaving out those whose
        /// publish date is still in the future; ties on publish date are ordered by title.
        /// </summary>
        public List<track.domain.Entities.WarningDto> GetTopPublishedWarnings(int count)
        {
            // A zero or negative count returns an empty list without querying, so TOP never
            // receives a value below 1.
            if (count <= 0)
            {
                return new List<track.domain.Entities.WarningDto>();
            }

            return _repository.QueryCustom<track.domain.Entities.WarningDto>(@"
                SET DATEFORMAT ymd;
                SELECT TOP (@Count) *
                FROM Warnings
                WHERE deletedAt IS NULL
                    AND publishDate <= @Now
                ORDER BY publishDate DESC, title;", new { Count = count, Now = DateTime.Now }).ToList();
        }

        /// <summary>
        /// Loads employee alerts still due for processDate: the alert is active and of a supported
        /// type, the employee is enabled with approval type 0, 3 or 4, all four joined rows are
        /// undeleted, and the assignment was last processed before processDate or never.
        /// </summary>
        public List<track.application.Models.EmployeeAlertProcessingModel> GetDueEmployeeAlerts(DateTime processDate, IReadOnlyList<Guid> supportedAlertTypes)
        {
            // A null or empty type list returns an empty list instead of building an IN clause
            // with nothing in it.
            if (supportedAlertTypes == null || supportedAlertTypes.Count == 0)
            {
                return new List<track.application.Models.EmployeeAlertProcessingModel>();
            }

            string alertTypes = DomainLogicHelper.ListGuidToStringSql(supportedAlertTypes.ToList());
            // Three split markers cut each row into the assignment, the alert, the employee and a
            // final segment holding only DepartmentName, which is read into an
            // EmployeeAlertProcessingModel just to carry that one value.
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT ea.*, '' AS Split1, a.*, '' AS Split2, e.*, '' AS Split3, d.name AS DepartmentName
                FROM EmployeesAlerts ea
                INNER JOIN Alerts a ON ea.idAlerts = a.idAlerts
                INNER JOIN Employees e ON ea.idEmployees = e.idEmployees
                INNER JOIN Department d ON d.idDepartment = e.idDepartment
                WHERE e.enable = 'True'
                    AND e.typeOfApproval IN (0, 3, 4)
                    AND ea.deletedAt IS NULL
                    AND a.deletedAt IS NULL
                    AND e.deletedAt IS NULL
                    AND d.deletedAt IS NULL
                    AND (ea.lastProcess < '{DateTimeHelper.DateTimeToString(processDate)}' OR ea.lastProcess IS NULL)
                    AND a.active = 1
                    AND a.idAlertType IN ({alertTypes});";

            return _repository.QueryMultipleObjects(sql, new Type[] { typeof(track.domain.Entities.EmployeeAlertDto), typeof(track.domain.Entities.AlertDto), typeof(track.domain.Entities.EmployeeDto), typeof(track.application.Models.EmployeeAlertProcessingModel) },
            (objects) =>
            {
                // Builds the result from the four segments in type-array order; the fourth object
                // contributes only its DepartmentName.
                return new track.application.Models.EmployeeAlertProcessingModel
                {
                    EmployeeAlert = (track.domain.Entities.EmployeeAlertDto)objects[0],
                    Alert = (track.domain.Entities.AlertDto)objects[1],
                    Employee = (track.domain.Entities.EmployeeDto)objects[2],
                    DepartmentName = ((track.application.Models.EmployeeAlertProcessingModel)objects[3]).DepartmentName
                };
            },
                splitOn: "Split1,Split2,Split3"
            ).ToList();
        }

        /// <summary>
        /// Queues an email for an alert assignment unless a matching one exists. With
        /// mergeEmailsIntoOne, a pending email for the same assignment absorbs the new body instead
        /// of a new row being added; otherwise the duplicate check is chosen by the two check
        /// flags.
        /// </summary>
        public int QueueAlertEmail(Guid idEmployeesAlerts, string emailsToSend, string subjectToSend, string bodyToSend, string attachPath, bool checkOnlyEmail, bool checkEmailSendOnDate, bool mergeEmailsIntoOne)
        {
            if (mergeEmailsIntoOne)
            {
                // An email counts as pending while dateSend is null; only the first pending one
                // returned is used.
                var existingQueuedEmail = _repository.QueryCustom<track.domain.Entities.AlertsEmailDto>(@"SELECT * FROM AlertsEmail WHERE deletedAt IS NULL AND dateSend IS NULL AND idEmployeesAlerts = @IdEmployeesAlerts", new { IdEmployeesAlerts = idEmployeesAlerts }).FirstOrDefault();
                if (existingQueuedEmail != null)
                {
                    // Appends with a single space, e.g. bodies 'A' then 'B' become 'A B';
                    // recipients, subject and attachment of the pending email stay as they were.
                    existingQueuedEmail.BodyToSend = existingQueuedEmail.BodyToSend + " " + bodyToSend;
                    existingQueuedEmail.UpdatedAt = DateTime.Now;
                    return _repository.Update(existingQueuedEmail) ? 1 : 0;
                }
            }

            // Default duplicate check: any undeleted email with the same recipients, subject and
            // body, sent or not, on any date.
            string sql = @"
                SET DATEFORMAT ymd;
                SELECT *
                FROM AlertsEmail
                WHERE deletedAt IS NULL
                    AND emailsToSend = @EmailsToSend
                    AND subjecToSend = @SubjectToSend
                    AND bodyToSend = @BodyToSend";

            // checkOnlyEmail takes precedence: any undeleted email to the same recipients blocks
            // the new one, and checkEmailSendOnDate is then ignored.
            if (checkOnlyEmail)
            {
                sql = @"
                    SET DATEFORMAT ymd;
                    SELECT *
                    FROM AlertsEmail
                    WHERE deletedAt IS NULL
                        AND emailsToSend = @EmailsToSend";
            }
            else if (checkEmailSendOnDate)
            {
                // Narrows the default check to emails created today, so the same message can be
                // queued again on a later day.
                sql = sql + " AND CAST(createdAt as DATE) = CAST(@CreatedAt as DATE)";
            }

            // Every parameter is passed even when the chosen SQL does not reference it.
            if (_repository.QueryCustom<track.domain.Entities.AlertsEmailDto>(sql, new { EmailsToSend = emailsToSend, SubjectToSend = subjectToSend, BodyToSend = bodyToSend, CreatedAt = DateTime.Now }).Any())
            {
                return 0;
            }
            
            // DateSend is left unset, so the new row counts as pending for a later merge.
            var alertsEmailDto = new track.domain.Entities.AlertsEmailDto
            {
                IdEmployeesAlerts = idEmployeesAlerts,
                EmailsToSend = emailsToSend,
                SubjecToSend = subjectToSend,
                BodyToSend = bodyToSend,
                AttachPath = attachPath,
                CreatedAt = DateTime.Now
            };
            
            return _repository.Insert(alertsEmailDto) ? 1 : 0;
        }

        /// <summary>
        /// Queues an SMS unless a matching one exists, returning 1 after a successful insert and 0
        /// when blocked or when the insert fails.
        /// </summary>
        public int QueueAlertSms(Guid idEmployeesAlerts, string numberToSend, string messageToSend, bool checkSmsSendOnDate)
        {
            // By default, the same number and text block a new SMS while the earlier one is unsent
            // or was sent within the last 30 minutes; e.g. one sent at 10:00 blocks a request at
            // 10:20 but not one at 10:31.
            string sql = @"
                SET DATEFORMAT ymd;
                SELECT *
                FROM AlertsSMS
                WHERE deletedAt IS NULL
                    AND numberToSend = @NumberToSend
                    AND messageToSend = @MessageToSend
                    AND (dateSend IS NULL OR dateSend > @ToleranceDate)";

            // With checkSmsSendOnDate, only an SMS created earlier the same day blocks, whatever
            // its send state.
            if (checkSmsSendOnDate)
            {
                sql = @"
                    SET DATEFORMAT ymd;
                    SELECT *
                    FROM AlertsSMS
                    WHERE deletedAt IS NULL
                        AND numberToSend = @NumberToSend
                        AND messageToSend = @MessageToSend
                        AND CAST(createdAt as DATE) = CAST(@CreatedAt as DATE)";
            }

            if (_repository.QueryCustom<track.domain.Entities.AlertsSMSDto>(sql, new { NumberToSend = numberToSend, MessageToSend = messageToSend, ToleranceDate = DateTime.Now.AddMinutes(-30), CreatedAt = DateTime.Now }).Any())
            {
                return 0;
            }
            
            var alertsSmsDto = new track.domain.Entities.AlertsSMSDto
            {
                IdEmployeesAlerts = idEmployeesAlerts,
                NumberToSend = numberToSend,
                MessageToSend = messageToSend,
                CreatedAt = DateTime.Now
            };
            
            return _repository.Insert(alertsSmsDto) ? 1 : 0;
        }

        /// <summary>
        /// Target type for the single aliased Date column read by GetLastAlertEmailDate.
        /// </summary>
        private sealed class DateOnlyDto
        {
            public DateTime Date { get; set; }
        }

        /// <summary>
        /// Returns the latest date of any undeleted email for the assignment, taking dateSend when
        /// set and createdAt otherwise, or null when the assignment has no emails.
        /// </summary>
        public DateTime? GetLastAlertEmailDate(Guid idEmployeesAlerts)
        {
            string sql = @"
                SET DATEFORMAT ymd;
                SELECT TOP 1 COALESCE(dateSend, createdAt) AS Date
                FROM AlertsEmail
                WHERE deletedAt IS NULL
                    AND idEmployeesAlerts = @IdEmployeesAlerts
                ORDER BY COALESCE(dateSend, createdAt) DESC";

            return _repository.QueryCustom<DateOnlyDto>(sql, new { IdEmployeesAlerts = idEmployeesAlerts })
                .FirstOrDefault()?.Date;
        }

        /// <summary>
        /// Counts sent SMS messages across the alert SMS and manual SMS tables together, skipping
        /// deleted and unsent rows.
        /// </summary>
        public int GetTotalSmsSent()
        {
            return _repository.QueryScalar<int>(@"
                SELECT
                    (SELECT COUNT(*) FROM AlertsSMS WHERE deletedAt IS NULL AND dateSend IS NOT NULL)
                    +
                    (SELECT COUNT(*) FROM ManualSMS WHERE deletedAt IS NULL AND dateSend IS NOT NULL);", null);
        }
    }
}

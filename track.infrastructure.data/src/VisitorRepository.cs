/*
 * Reads and writes visitor, card requisition, movement, association and plate data through one
 * shared GenericRepository, mostly by building SQL text and mapping the rows to DTOs. The read
 * methods return open card requisitions, neighbouring visitor ids by number, sales rows and
 * association rows, several of them narrowed by a visitor id list that is deduplicated before it
 * goes into an IN clause. AddMovement fills in ids, date parts and creation time, then inserts a
 * movement and, when one is given, a log row that copies those values.
 * RegisterVisitorAccessByPlate normalizes a plate, then reuses the visitor that owns it or creates
 * a new one. It then hands off to SyncVisitorGatesForLpr, which walks every configured gate
 * reader, replaces that visitor's schedules on the device, enrols the visitor there and, for a new
 * visitor, stores the plate once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Pages;
using track.domain.Entities;
using track.domain.Constants;
using track.application.Interfaces;
using track.application.Dtos.Helpers;
using track.domain.Enums;
using track.application.Dtos.Access;
using track.application.Models;
using track.infrastructure.logging;
using track.application.Dtos.Reports;
using track.application.Helpers;
using track.domain;
using System.Text;
namespace track.infrastructure.data.Repositories
{
    /// <summary>
    /// Holds no state of its own besides the repository, so every method runs its own independent
    /// query or insert.
    /// </summary>
    public class VisitorRepository : IVisitorRepository
    {
        /// <summary>
        /// Runs every query, scalar read, execute and insert in this class.
        /// </summary>
        private readonly GenericRepository _repository;

        public VisitorRepository(GenericRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// Returns every requisition for one card number that is neither returned nor soft-deleted,
        /// joined to its visitor. The result is a list, so several open requisitions for the same
        /// card all come back.
        /// </summary>
        public List<ReturnCardDto> GetVisitorUnreturnedCard(string cardNumber)
        {
            // Trim removes surrounding whitespace, and the Replace calls also remove embedded line
            // breaks, so " 123\r\n" matches a stored "123". A null cardNumber throws here.
            cardNumber = cardNumber.Trim().Replace("\n", "").Replace("\r", "");

            // ISNULL puts a fixed date in place of a NULL return or expiry date, so the DTO date
            // fields always get a value. Because the filter keeps only rows with returnDate IS
            // NULL, ReturnDate is always that fixed date in these results.
            var sql = @"
                SET DATEFORMAT ymd;
                SELECT 
                    v.idVisitors AS IdVisitor,
                    cReq.idVisitorCardRequisition AS IdVisitorCardRequisition,
                    v.number AS Number,
                    v.name AS Name,
                    v.company AS Company,
                    v.allowMasterAssociation AS AllowMasterAssociation,
                    v.master AS Master,
                    cReq.cardNumber AS CardNumber,
                    cReq.balance AS Balance,
                    cReq.requisitionDate AS RequisitionDate,
                    ISNULL(cReq.returnDate, '1900-01-01') AS ReturnDate,
                    ISNULL(cReq.expiringDate, '1900-01-01') AS ExpiringDate
                FROM VisitorCardRequisition cReq
                INNER JOIN Visitors v ON cReq.idVisitor = v.idVisitors
                WHERE cReq.deletedAt IS NULL
                  AND cReq.returnDate IS NULL
                  AND cReq.cardNumber = @CardNumber";

            // The card number is passed as a query parameter rather than pasted into the SQL text.
            return _repository.QueryCustom<ReturnCardDto>(sql, new { CardNumber = cardNumber }).ToList();
        }

        /// <summary>
        /// Picks the visitor with the smallest number above currentNumber. For example, with
        /// numbers 5, 8 and 12 and a currentNumber of 8, it returns the id of visitor 12.
        /// </summary>
        public Guid? GetNextVisitorId(int currentNumber)
        {
            var sql = $@"
                SELECT TOP 1 idVisitors
                FROM Visitors
                WHERE number > {currentNumber}
                ORDER BY number ASC;";

            return _repository.QueryScalar<Guid?>(sql);
        }

        /// <summary>
        /// Mirror of GetNextVisitorId: it picks the largest number below currentNumber. With
        /// numbers 5, 8 and 12 and a currentNumber of 8, it returns the id of visitor 5.
        /// </summary>
        public Guid? GetPreviousVisitorId(int currentNumber)
        {
            var sql = $@"
                SELECT TOP 1 idVisitors
                FROM Visitors
                WHERE number < {currentNumber}
                ORDER BY number DESC;";

            return _repository.QueryScalar<Guid?>(sql);
        }

        public int GetMaxVisitorNumber()
        {
            var sql = "SELECT MAX(number) FROM Visitors WHERE deletedAt IS NULL";
            // MAX over no rows is NULL in SQL, and the ?? turns that into 0. Only visitors that
            // are not soft-deleted count.
            return _repository.QueryScalar<int?>(sql) ?? 0;
        }

        /// <summary>
        /// Uses the same projection and filters as GetVisitorUnreturnedCard but across all cards,
        /// so it takes no parameter.
        /// </summary>
        public List<ReturnCardDto> GetAllUnreturnedCards()
        {
            var sql = @"
                SET DATEFORMAT ymd;
                SELECT 
                    v.idVisitors AS IdVisitor,
                    cReq.idVisitorCardRequisition AS IdVisitorCardRequisition,
                    v.number AS Number,
                    v.name AS Name,
                    v.company AS Company,
                    v.allowMasterAssociation AS AllowMasterAssociation,
                    v.master AS Master,
                    cReq.cardNumber AS CardNumber,
                    cReq.balance AS Balance,
                    cReq.requisitionDate AS RequisitionDate,
                    ISNULL(cReq.returnDate, '1900-01-01') AS ReturnDate,
                    ISNULL(cReq.expiringDate, '1900-01-01') AS ExpiringDate
                FROM VisitorCardRequisition cReq
                INNER JOIN Visitors v ON cReq.idVisitor = v.idVisitors
                WHERE cReq.deletedAt IS NULL
                  AND cReq.returnDate IS NULL";

            return _repository.QueryCustom<ReturnCardDto>(sql).ToList();
        }





        /// <summary>
        /// Returns false without writing anything when movement is null or has an empty visitor id,
        /// and false when the movement insert fails. The log is written only after the movement
        /// insert has succeeded.
        /// </summary>
        public bool AddMovement(MovimentVisitorDto movement, MovimentVisitorLogDto log = null)
        {
            if (movement == null || movement.IdVisitors == Guid.Empty)
                return false;

            // Read once, so the movement and the log share the same fallback date and creation
            // time.
            var now = DateTime.Now;

            // A caller-supplied id is kept, and only an empty id is replaced by a new one.
            movement.IdMovimentsVisitos = movement.IdMovimentsVisitos == Guid.Empty ? Guid.NewGuid() : movement.IdMovimentsVisitos;
            // A date not later than AppConstants.GetMinimunDate() counts as unset and becomes the
            // current time.
            var normalizedMovementDate = movement.Date > AppConstants.GetMinimunDate() ? movement.Date : now;
            movement.Date = normalizedMovementDate;
            // Day, Month and Year are taken from the normalized date, so they always agree with
            // Date.
            movement.Day = normalizedMovementDate.Day;
            movement.Month = normalizedMovementDate.Month;
            movement.Year = normalizedMovementDate.Year;
            // ??= keeps a CreatedAt the caller supplied and fills only a null one.
            movement.CreatedAt ??= now;

            if (!_repository.Insert(movement))
                return false;

            if (log != null)
            {
                // The log takes its visitor and date fields from the movement just stored, so both
                // rows describe the same moment.
                log.IdVisitors = movement.IdVisitors;
                log.Date = movement.Date;
                log.Day = movement.Day;
                log.Month = movement.Month;
                log.Year = movement.Year;
                log.IdMovimentsLogs = log.IdMovimentsLogs == Guid.Empty ? Guid.NewGuid() : log.IdMovimentsLogs;
                log.CreatedAt ??= now;

                _repository.Insert(log);
            }

            return true;
        }
        /// <summary>
        /// Returns charge movements of non-deleted visitors dated from startDate to endDate
        /// inclusive (BETWEEN), oldest first. A null or empty filter list applies no visitor
        /// filter.
        /// </summary>
        public List<VisitorSalesSummaryRowDto> GetVisitorSalesSummary(IReadOnlyList<Guid> idVisitorsFilter, DateTime startDate, DateTime endDate)
        {
            var idsClause = string.Empty;
            if (idVisitorsFilter != null && idVisitorsFilter.Count > 0)
            {
                // Distinct keeps a repeated id from appearing twice in the IN list.
                var uniqueIds = idVisitorsFilter.Distinct().ToList();
                idsClause = " AND v.idVisitors IN (" + DomainLogicHelper.ListGuidToStringSql(uniqueIds) + ") ";
            }

            // m.value is read as text. A comma decimal separator becomes a dot before TRY_CONVERT,
            // so '12,50' gives 12.50, and a NULL or unconvertible value gives 0. SET DATEFORMAT
            // ymd fixes how the date strings built by DateTimeHelper are parsed.
            var sql = $@"
SET DATEFORMAT ymd;
SELECT v.idVisitors AS IdVisitors,
       v.number AS VisitorNumber,
       v.name AS VisitorName,
       m.cardNumber AS CardNumber,
       m.date AS Date,
       v.observations AS Observations,
       ISNULL(TRY_CONVERT(decimal(18,2), REPLACE(ISNULL(m.value, '0'), ',', '.')), 0) AS Value
FROM VisitorsCardChargeMoviments m
INNER JOIN Visitors v ON m.idVisitors = v.idVisitors AND v.deletedAt IS NULL
WHERE m.deletedAt IS NULL
  AND m.date BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}'
  {idsClause}
ORDER BY m.date ASC";

            return _repository.QueryCustom<VisitorSalesSummaryRowDto>(sql).ToList();
        }

        /// <summary>
        /// Returns open, non-deleted requisitions of non-deleted visitors. The inner join to
        /// CardProfile drops visitors whose profile row is missing. visitorIds must not be null,
        /// because Count is read directly. A list that is empty, or that holds only empty Guids,
        /// applies no id filter.
        /// </summary>
        public List<ReturnCardDto> GetVisitorCurrentAccountBalance(IReadOnlyList<Guid> visitorIds, bool onlyMasters)
        {
            var idsClause = new StringBuilder();

            if (visitorIds.Count > 0)
            {
                // Empty Guids are dropped and duplicates are removed. If nothing is left, the
                // query runs with no id clause.
                var validIds = visitorIds
                    .Where(id => id != Guid.Empty)
                    .Distinct()
                    .ToList();

                if (validIds.Count > 0)
                {
                    idsClause.Append(" AND v.idVisitors IN (");
                    // Each id becomes a quoted SQL literal, so two ids produce " AND v.idVisitors
                    // IN ('…','…')".
                    idsClause.Append(string.Join(",", validIds.Select(id => $"'{id}'")));
                    idsClause.Append(')');
                }
            }
            var masterClause = onlyMasters
                ? " AND (v.master = 0 OR v.master = 1) "
                : string.Empty;

            var sql = $@"
SET DATEFORMAT ymd;
SELECT 
    v.idVisitors AS IdVisitor,
    cReq.idVisitorCardRequisition AS IdVisitorCardRequisition,
    v.number AS Number,
    v.name AS Name,
    v.company AS Company,
    v.allowMasterAssociation AS AllowMasterAssociation,
    v.master AS Master,
    cReq.cardNumber AS CardNumber,
    cReq.balance AS Balance,
    cReq.requisitionDate AS RequisitionDate,
    ISNULL(cReq.returnDate, '1900-01-01') AS ReturnDate,
    ISNULL(cReq.expiringDate, '1900-01-01') AS ExpiringDate
FROM VisitorCardRequisition cReq
INNER JOIN Visitors v ON cReq.idVisitor = v.idVisitors AND v.deletedAt IS NULL
INNER JOIN CardProfile cP ON v.idCardProfile = cP.idCardProfile
WHERE cReq.deletedAt IS NULL
  AND cReq.returnDate IS NULL
{idsClause}{masterClause}";

            return _repository.QueryCustom<ReturnCardDto>(sql).ToList();
        }


        /// <summary>
        /// Each row pairs a master visitor (v1) with an associated visitor (v2), plus each one's
        /// card requisition. VisitorAssociation is joined to Visitors on number, not on idVisitors.
        /// Because the requisitions are inner-joined, a pair appears once for each combination of
        /// their requisitions, and not at all if either side has none. A null list is allowed here.
        /// </summary>
        public List<VisitorAssociationReportRowDto> GetVisitorAssociationReport(IReadOnlyList<Guid> visitorIds)
        {
            var idsClause = new StringBuilder();

            if (visitorIds != null && visitorIds.Count > 0)
            {
                var validIds = visitorIds
                    .Where(id => id != Guid.Empty)
                    .Distinct()
                    .ToList();

                if (validIds.Count > 0)
                {
                    // The clause matches when either side of the pair is in the list, so a listed
                    // visitor shows up whether it is the master or the associated visitor.
                    idsClause.Append(" AND (v1.idVisitors IN (");
                    idsClause.Append(string.Join(",", validIds.Select(id => $"'{id}'")));
                    idsClause.Append(") OR v2.idVisitors IN (");
                    idsClause.Append(string.Join(",", validIds.Select(id => $"'{id}'")));
                    idsClause.Append(")) ");
                }
            }

            var sql = $@"
SET DATEFORMAT ymd;
SELECT
    va.idAssociations AS IdAssociations,
    v1.number AS NumberMaster,
    v1.name AS NameMaster,
    v1.company AS CompanyMaster,
    va.MasterCardNumber AS MasterCardNumber,
    vcr1.requisitionDate AS RequisitionDateMaster,
    vcr1.cardNumber AS CardNumberMaster,
    vcr1.balance AS Balance,
    vcr1.expiringDate AS ExpiringDateMaster,
    v2.number AS NumberUnder,
    v2.name AS NameUnder,
    v2.company AS CompanyUnder,
    va.AssociationCardNumber AS AssociationCardNumber,
    vcr2.requisitionDate AS RequisitionDateUnder,
    vcr2.cardNumber AS CardNumberUnder,
    vcr2.expiringDate AS ExpiringDateUnder
FROM VisitorAssociation va
INNER JOIN Visitors v1 ON va.idVisitorMaster = v1.number AND v1.deletedAt IS NULL
INNER JOIN Visitors v2 ON va.idAssociationVisitor = v2.number AND v2.deletedAt IS NULL
INNER JOIN VisitorCardRequisition vcr1 ON vcr1.idVisitor = v1.idVisitors AND vcr1.deletedAt IS NULL
INNER JOIN VisitorCardRequisition vcr2 ON vcr2.idVisitor = v2.idVisitors AND vcr2.deletedAt IS NULL
WHERE va.deletedAt IS NULL
{idsClause}";

            return _repository.QueryCustom<VisitorAssociationReportRowDto>(sql).ToList();
        }

        /// <summary>
        /// A blank plate fails before any database access. A known plate owned by an employee is
        /// refused. A plate tied to a visitor reuses that visitor, and an unknown plate creates a
        /// new visitor named after it. Any exception is logged and returned as a GenericException
        /// result.
        /// </summary>
        public ResultDto<LprPlateAdmissionData> RegisterVisitorAccessByPlate(string plate)
        {
            var result = new ResultDto<LprPlateAdmissionData>();
            if (string.IsNullOrWhiteSpace(plate))
            {
                result.Success = false;
                result.ErrorType = ErrorType.VisitorPlateAndEmployeeRequired;
                result.ErrorMessage = "Plate is required.";
                return result;
            }

            // " abc1d23 " becomes "ABC1D23", and that one form is used for the lookup, the visitor
            // name and the stored plate.
            var normalizedPlate = plate.Trim().ToUpperInvariant();

            try
            {
                // Only the first matching plate row is used, even if several share the same text.
                var existing = _repository
                    .GetByFilters<PlateDto>(new[] { CrudFilter.Equal(nameof(PlateDto.Plate), normalizedPlate) })
                    .FirstOrDefault();

                if (existing != null)
                {
                    if (existing.IdEmployees != Guid.Empty)
                    {
                        result.Success = false;
                        result.ErrorType = ErrorType.LprPlateConflictsWithEmployee;
                        result.ErrorMessage = "This plate is assigned to an employee.";
                        return result;
                    }

                    // Reached when the plate row has neither an employee nor a visitor.
                    if (existing.IdVisitors == Guid.Empty)
                    {
                        result.Success = false;
                        result.ErrorType = ErrorType.GenericException;
                        result.ErrorMessage = "Plate record is inconsistent (no visitor).";
                        return result;
                    }

                    var visitor = _repository.Get<VisitorDto>(existing.IdVisitors);
                    if (visitor == null)
                    {
                        result.Success = false;
                        result.ErrorType = ErrorType.EntityNotFound;
                        result.ErrorMessage = "Visitor not found for this plate.";
                        return result;
                    }

                    // The plate row already exists here, so the sync is told not to insert another
                    // one.
                    return SyncVisitorGatesForLpr(
                        visitor.IdVisitors,
                        visitor.Number,
                        normalizedPlate,
                        updateExistingVisitor: true,
                        insertPlateRecordOnce: false,
                        wasNewVisitor: false);
                }

                // The number is read from MAX before the insert, so two calls running at the same
                // moment can compute the same number.
                var visitorNumber = GetNextVisitorNumberForLpr();
                var newVisitor = BuildMinimalLprVisitor(visitorNumber, normalizedPlate);
                if (!_repository.Insert(newVisitor))
                {
                    result.Success = false;
                    result.ErrorType = ErrorType.ErrorCreatingResource;
                    result.ErrorMessage = "Could not create visitor.";
                    return result;
                }

                return SyncVisitorGatesForLpr(
                    newVisitor.IdVisitors,
                    newVisitor.Number,
                    normalizedPlate,
                    updateExistingVisitor: false,
                    insertPlateRecordOnce: true,
                    wasNewVisitor: true);
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("RegisterVisitorAccessByPlate failed for plate " + normalizedPlate, ex);
                result.Success = false;
                result.ErrorType = ErrorType.GenericException;
                result.ErrorMessage = "Unexpected error while processing plate.";
                return result;
            }
        }

        /// <summary>
        /// Counts soft-deleted visitors too, unlike GetMaxVisitorNumber, so a deleted visitor's
        /// number is not handed out again. An empty table starts numbering at 10000; otherwise the
        /// result is the maximum plus one, so 10457 gives 10458.
        /// </summary>
        private int GetNextVisitorNumberForLpr()
        {
            const string sql = @"SET DATEFORMAT ymd SELECT MAX(number) AS MaxNum FROM Visitors";
            var max = _repository.QueryScalar<int?>(sql);
            return max.HasValue ? max.Value + 1 : 10000;
        }

        /// <summary>
        /// Fills only what a plate-created visitor needs: the plate as its name, the AppIdentifiers
        /// ids, access allowed, the current time for the registration and payment dates, and a
        /// birth date ten years back.
        /// </summary>
        private static VisitorDto BuildMinimalLprVisitor(int number, string plateAsName)
        {
            return new VisitorDto
            {
                IdVisitors = Guid.NewGuid(),
                Number = number,
                Name = plateAsName,
                AllowAcess = true,
                Active = true,
                Gender = 0,
                Master = 0,
                IdUsers = AppIdentifiers.idUsers,
                IdDocuments = AppIdentifiers.idDocuments,
                IdCardProfile = AppIdentifiers.idCardProfile,
                AllowNegativeBalance = false,
                CompanyDecrypt = string.Empty,
                ObservationsDecrypt = "1",
                DocNumberDecrypt = string.Empty,
                RegisterDateDecrypt = DateTime.Now,
                DateBirthDecrypt = DateTime.Now.AddYears(-10),
                DateRegistrationDecrypt = DateTime.Now,
                LastPaymentDecrypt = DateTime.Now,
                AnnuityDecrypt = DateTime.Now,
                MonthlyPaymentDecrypt = DateTime.Now
            };
        }

        /// <summary>
        /// For each gate reader, it deletes the visitor's schedules on that device, adds a new
        /// schedule when the gate has a time zone, makes sure the visitor is enrolled on the device
        /// and, for a new visitor, stores the plate once. It returns at the first failed insert,
        /// and changes already made for earlier readers stay in place because nothing here reverses
        /// them.
        /// </summary>
        private ResultDto<LprPlateAdmissionData> SyncVisitorGatesForLpr(
            Guid idVisitors,
            int visitorNumber,
            string normalizedPlate,
            bool updateExistingVisitor,
            bool insertPlateRecordOnce,
            bool wasNewVisitor)
        {
            var result = new ResultDto<LprPlateAdmissionData>();
            var gateRows = QueryLprGateReaderRows();

            // When there are no readers, a visitor created just before this call stays in the
            // table without a plate or schedules.
            if (gateRows.Count == 0)
            {
                result.Success = false;
                result.ErrorType = ErrorType.LprNoGateReadersConfigured;
                result.ErrorMessage = "No gate readers are configured.";
                return result;
            }

            // The flag limits the plate insert to the first reader, however many readers there
            // are.
            var plateInserted = false;
            var now = DateTime.Now;

            foreach (var row in gateRows)
            {
                // Deleting first means repeated reads of the same plate replace the schedules for
                // this device instead of adding more.
                DeleteVisitorSchedulesForDevice(idVisitors, row.IdDevices);

                // The window defaults to now through now plus one day, and a positive minute value
                // replaces each end on its own. For example, EntryMinutes 30 and ExitMinutes 0
                // give a start at now plus 30 minutes and an end at now plus 24 hours.
                var scheduleStart = now;
                var scheduleEnd = now.AddDays(1);

                if (row.EntryMinutes > 0)
                    scheduleStart = now.AddMinutes(row.EntryMinutes);
                if (row.ExitMinutes > 0)
                    scheduleEnd = now.AddMinutes(row.ExitMinutes);

                // A gate with no time zone gets no schedule, but its device still receives the
                // enrolment below.
                if (row.IdTimeZones != Guid.Empty)
                {
                    var schedule = new TimeZoneVisitorScheduleDto
                    {
                        IdTimeZonesVisitorsSchedules = Guid.NewGuid(),
                        IdTimeZones = row.IdTimeZones,
                        IdVisitors = idVisitors,
                        IdDevices = row.IdDevices,
                        StartDate = scheduleStart,
                        EndDate = scheduleEnd,
                        DoorsInBio = 15,
                        CreatedAt = DateTime.Now
                    };
                    if (!_repository.Insert(schedule))
                    {
                        result.Success = false;
                        result.ErrorType = ErrorType.ErrorCreatingResource;
                        result.ErrorMessage = "Could not save visitor schedule.";
                        return result;
                    }
                }

                if (!InsertVisitorInDeviceIfNotExists(idVisitors, row.IdDevices, visitorNumber))
                {
                    result.Success = false;
                    result.ErrorType = ErrorType.ErrorCreatingResource;
                    result.ErrorMessage = "Could not enroll visitor on device.";
                    return result;
                }

                // When updateExistingVisitor is true, no plate row is ever inserted, whatever
                // insertPlateRecordOnce says.
                if ((!updateExistingVisitor) && insertPlateRecordOnce && !plateInserted)
                {
                    plateInserted = true;
                    var plateRow = new PlateDto
                    {
                        IdPlates = Guid.NewGuid(),
                        IdVisitors = idVisitors,
                        IdEmployees = Guid.Empty,
                        Plate = normalizedPlate,
                        CreatedAt = DateTime.Now
                    };
                    if (!_repository.Insert(plateRow))
                    {
                        result.Success = false;
                        result.ErrorType = ErrorType.ErrorCreatingResource;
                        result.ErrorMessage = "Could not save plate.";
                        return result;
                    }
                }
            }

            result.Success = true;
            result.ErrorType = ErrorType.None;
            result.Data = new LprPlateAdmissionData
            {
                VisitorId = idVisitors,
                VisitorNumber = visitorNumber,
                NormalizedPlate = normalizedPlate,
                WasNewVisitor = wasNewVisitor
            };
            return result;
        }

        /// <summary>
        /// Returns one row for each non-deleted reader on a non-deleted gate. The inner join
        /// excludes readers whose gate is deleted or missing.
        /// </summary>
        private List<LprGateReaderRowDto> QueryLprGateReaderRows()
        {
            const string sql = @"
SET DATEFORMAT ymd;
SELECT gr.idDevices AS IdDevices,
       g.idTimeZones AS IdTimeZones,
       g.entryMinutes AS EntryMinutes,
       g.exitMinutes AS ExitMinutes
FROM GatesReaders gr
INNER JOIN Gates g ON g.idGates = gr.idGates AND g.deletedAt IS NULL
WHERE gr.deletedAt IS NULL";
            return _repository.QueryCustom<LprGateReaderRowDto>(sql).ToList();
        }

        /// <summary>
        /// Removes every schedule this visitor has on the device, whatever its time zone.
        /// </summary>
        private void DeleteVisitorSchedulesForDevice(Guid idVisitors, Guid idDevices)
        {
            const string sql = @"
DELETE FROM TimeZonesVisitorsSchedules
WHERE idVisitors = @VisitorId AND idDevices = @DeviceId";
            _repository.ExecuteCustom(sql, new
            {
                VisitorId = idVisitors,
                DeviceId = idDevices
            });
        }

        /// <summary>
        /// Adds an enabled device row, with all the has* flags set to 0, only when no matching
        /// non-deleted row exists. The check compares visitor, device, number and doorsInBio, so an
        /// existing row with a different number counts as absent and a second row is added.
        /// </summary>
        private bool InsertVisitorInDeviceIfNotExists(Guid idVisitors, Guid idDevices, int visitorNumber)
        {
            var idRow = Guid.NewGuid();
            const string sql = @"
IF NOT EXISTS (
    SELECT 1 FROM VisitorsInDevice
    WHERE idVisitors = @Vid AND idDevices = @Did AND number = @Num AND deletedAt IS NULL AND doorsInBio = @Db)
INSERT INTO VisitorsInDevice (
    idVisitorsInDevice, idVisitors, idDevices, doorsInBio, privilege, hasPassword, hasCard, hasFingerPrint, hasFace, hasPalm, enable, number)
VALUES (@IdRow, @Vid, @Did, @Db, 0, 0, 0, 0, 0, 0, 1, @Num)";
            var affected = _repository.ExecuteCustom(sql, new
            {
                IdRow = idRow,
                Vid = idVisitors,
                Did = idDevices,
                Db = 15,
                Num = visitorNumber
            });
            return affected >= 0;
        }
    }
}

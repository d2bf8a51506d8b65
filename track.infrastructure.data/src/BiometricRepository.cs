/*
 * Stores and reads each employee's biometric and credential records: face data, visible-light face
 * data, fingerprints, bio photos, RFID cards and QR codes. Each kind of record has its own table
 * and, except QR codes, is tied to employees through a separate link table, so the Add methods
 * insert the record and then the link row, and the Get methods join through the link, keeping only
 * rows undeleted on both sides. Fingerprints can also be soft-deleted by stamping deletedAt on the
 * record and its links together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Helpers;
using track.application.Interfaces;

namespace track.infrastructure.data.Repositories
{
    public class BiometricRepository: IBiometricRepository
    {
        private readonly GenericRepository _repository;

        public BiometricRepository(GenericRepository repository)
        {
            _repository = repository;
        }

        #region FACE

        /// <summary>
        /// Returns only whether the face record was inserted; the link row is inserted only after
        /// that succeeds, and its own result is not reported. The link takes dto.IdFace as it
        /// stands after the insert.
        /// </summary>
        public bool AddFaceDtoByEmployee(track.domain.Entities.FaceDto dto, Guid idEmployee)
        {
            bool added = _repository.Insert(dto);
            if (added)
            {
                var employeeFaceDto = new track.domain.Entities.EmployeeFaceDto
                {
                    IdEmployees = idEmployee,
                    IdFace = dto.IdFace
                };
                _repository.Insert(employeeFaceDto);
            }
            return added;
        }

        /// <summary>
        /// Returns the employee's undeleted face records reached through undeleted link rows; a
        /// record linked twice would appear twice.
        /// </summary>
        public List<track.domain.Entities.FaceDto> GetFaceDtoByEmployee(Guid idEmployee)
        {
            string sql = string.Format(@"
                SET DATEFORMAT ymd;
                SELECT f.*
                FROM Face f
                JOIN EmployeesFace ef ON ef.idFace = f.idFace
                WHERE f.deletedAt IS NULL AND ef.deletedAt IS NULL
                AND ef.idEmployees = '{0}';", idEmployee);
            return _repository.QueryCustom<track.domain.Entities.FaceDto>(sql).ToList();
        }
        #endregion

        #region FACEVISIBLELIGHT

        /// <summary>
        /// Same two-step pattern as the face case: the record first, then the link row only on
        /// success, with the result reflecting the first insert alone.
        /// </summary>
        public bool AddFaceVisibleLightDtoByEmployee(track.domain.Entities.FaceVisibleLightDto dto, Guid idEmployee)
        {
            bool added = _repository.Insert(dto);
            if (added)
            {
                var employeeFaceDto = new track.domain.Entities.EmployeeFaceVisibleLightDto
                {
                    IdEmployees = idEmployee,
                    IdFaceVisibleLight = dto.IdFaceVisibleLight
                };
                _repository.Insert(employeeFaceDto);
            }
            return added;
        }

        /// <summary>
        /// Returns the employee's undeleted visible-light face records reached through undeleted
        /// link rows.
        /// </summary>
        public List<track.domain.Entities.FaceVisibleLightDto> GetFaceVisibleLightDtoByEmployee(Guid idEmployee)
        {
            string sql = string.Format(@"
                SET DATEFORMAT ymd;
                SELECT f.*
                FROM FaceVisibleLight f
                JOIN EmployeesFaceVisibleLight ef ON ef.idFaceVisibleLight = f.idFaceVisibleLight
                WHERE f.deletedAt IS NULL AND ef.deletedAt IS NULL
                AND ef.idEmployees = '{0}';", idEmployee);
            return _repository.QueryCustom<track.domain.Entities.FaceVisibleLightDto>(sql).ToList();
        }
        #endregion

        #region FINGERPRINT

        /// <summary>
        /// Inserts the fingerprint and, only if that succeeds, its link to the employee; the
        /// returned flag covers the fingerprint insert only.
        /// </summary>
        public bool AddFingerPrintDtoByEmployee(track.domain.Entities.FingerPrintDto dto, Guid idEmployee)
        {
            bool added = _repository.Insert(dto);
            if (added)
            {
                var employeeDto = new track.domain.Entities.EmployeeFingerPrintDto
                {
                    IdEmployees = idEmployee,
                    IdFingerPrint = dto.IdFingerPrint
                };
                _repository.Insert(employeeDto);
            }
            return added;
        }

        /// <summary>
        /// Returns the employee's undeleted fingerprints reached through undeleted link rows.
        /// </summary>
        public List<track.domain.Entities.FingerPrintDto> GetFingerPrintDtoByEmployee(Guid idEmployee)
        {
            string sql = string.Format(@"
                SET DATEFORMAT ymd;
                SELECT f.*
                FROM FingerPrint f
                JOIN EmployeesFingerPrint ef ON ef.idFingerPrint = f.idFingerPrint
                WHERE f.deletedAt IS NULL AND ef.deletedAt IS NULL
                AND ef.idEmployees = '{0}';", idEmployee);
            return _repository.QueryCustom<track.domain.Entities.FingerPrintDto>(sql).ToList();
        }

        /// <summary>
        /// Soft-deletes one fingerprint and every link row pointing at it in one batch. An empty id
        /// returns false without running anything; otherwise it returns true whether or not any row
        /// matched.
        /// </summary>
        public bool SoftDeleteFingerPrintById(Guid idFingerPrint)
        {
            if (idFingerPrint == Guid.Empty)
            {
                return false;
            }

            // Only rows not yet deleted are touched, so repeated calls keep the first deletion
            // time.
            string sql = string.Format(@"
                SET DATEFORMAT ymd;
                UPDATE FingerPrint
                SET deletedAt = GETDATE(), updatedAt = GETDATE()
                WHERE deletedAt IS NULL AND idFingerPrint = '{0}';

                UPDATE EmployeesFingerPrint
                SET deletedAt = GETDATE(), updatedAt = GETDATE()
                WHERE deletedAt IS NULL AND idFingerPrint = '{1}';", idFingerPrint, idFingerPrint);

            _repository.ExecuteCustom(sql, null);
            return true;
        }

        /// <summary>
        /// Soft-deletes all of the employee's fingerprints and their link rows; returns false only
        /// for an empty id.
        /// </summary>
        public bool SoftDeleteAllFingerPrintsByEmployee(Guid idEmployee)
        {
            if (idEmployee == Guid.Empty)
            {
                return false;
            }

            // Order matters: the first UPDATE finds fingerprints through link rows that are still
            // undeleted, so it has to run before the second UPDATE marks those links deleted.
            string sql = string.Format(@"
                SET DATEFORMAT ymd;
                UPDATE f
                SET f.deletedAt = GETDATE(), f.updatedAt = GETDATE()
                FROM FingerPrint AS f
                INNER JOIN EmployeesFingerPrint AS ef ON ef.idFingerPrint = f.idFingerPrint
                WHERE f.deletedAt IS NULL
                    AND ef.deletedAt IS NULL
                    AND ef.idEmployees = '{0}';

                UPDATE EmployeesFingerPrint
                SET deletedAt = GETDATE(), updatedAt = GETDATE()
                WHERE deletedAt IS NULL AND idEmployees = '{1}';", idEmployee, idEmployee);

            _repository.ExecuteCustom(sql, null);
            return true;
        }
        #endregion

        #region BIOPHOTO

        /// <summary>
        /// Inserts the bio photo and, only on success, its link to the employee; the link insert's
        /// outcome is not returned.
        /// </summary>
        public bool AddBioPhotoDtoByEmployee(track.domain.Entities.BioPhotoDto dto, Guid idEmployee)
        {
            bool added = _repository.Insert(dto);
            if (added)
            {
                var employeeDto = new track.domain.Entities.EmployeeBioPhotoDto
                {
                    IdEmployees = idEmployee,
                    IdBioPhoto = dto.IdBioPhoto
                };
                _repository.Insert(employeeDto);
            }
            return added;
        }

        /// <summary>
        /// Returns the employee's undeleted bio photos reached through undeleted link rows.
        /// </summary>
        public List<track.domain.Entities.BioPhotoDto> GetBioPhotoDtoByEmployee(Guid idEmployee)
        {
            string sql = string.Format(@"
                SET DATEFORMAT ymd;
                SELECT b.*
                FROM BioPhoto b
                JOIN EmployeesBioPhoto eb ON eb.idBioPhoto = b.idBioPhoto
                WHERE b.deletedAt IS NULL AND eb.deletedAt IS NULL
                AND eb.idEmployees = '{0}';", idEmployee);
            return _repository.QueryCustom<track.domain.Entities.BioPhotoDto>(sql).ToList();
        }
        #endregion

        #region RFIDCARD

        /// <summary>
        /// Inserts the card and, only on success, its link to the employee; the returned flag
        /// covers the card insert only.
        /// </summary>
        public bool AddRfidCardDtoByEmployee(track.domain.Entities.RfidCardDto dto, Guid idEmployee)
        {
            bool added = _repository.Insert(dto);
            if (added)
            {
                var employeeDto = new track.domain.Entities.EmployeeRfidCardDto
                {
                    IdEmployees = idEmployee,
                    IdRfidCards = dto.IdRfidCards
                };
                _repository.Insert(employeeDto);
            }
            return added;
        }

        public List<track.domain.Entities.RfidCardDto> GetRfidCardDtoByEmployee(Guid idEmployee)
        {
            string sql = string.Format(@"
                SET DATEFORMAT ymd;
                SELECT c.*
                FROM RfidCards c
                JOIN EmployeesRfidCards ec ON ec.idRfidCards = c.idRfidCards
                WHERE c.deletedAt IS NULL AND ec.deletedAt IS NULL
                AND ec.idEmployees = '{0}';", idEmployee);
            return _repository.QueryCustom<track.domain.Entities.RfidCardDto>(sql).ToList();
        }

        /// <summary>
        /// Returns the undeleted cards of any listed employees, ordered by card number; a null or
        /// empty list returns an empty list without querying.
        /// </summary>
        public List<track.domain.Entities.RfidCardDto> GetRfidCardListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<track.domain.Entities.RfidCardDto>();
            }

            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT r.*
                FROM EmployeesRfidCards er
                JOIN RfidCards r ON r.idRfidCards = er.idRfidCards
                WHERE er.deletedAt IS NULL AND r.deletedAt IS NULL 
                AND er.idEmployees IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
                ORDER BY r.number ";
            return _repository.QueryCustom<track.domain.Entities.RfidCardDto>(sql).ToList();
        }

        /// <summary>
        /// Returns the undeleted link rows for the undeleted card with this number, showing which
        /// employees hold it; several rows can come back when one number is linked more than once.
        /// </summary>
        public List<track.domain.Entities.EmployeeRfidCardDto> GetEmployeeRfidCardDtoByCard(string cardNumber)
        {
            string sql = @"
                SET DATEFORMAT ymd;
                SELECT er.*
                FROM EmployeesRfidCards er
                JOIN RfidCards r ON r.idRfidCards = er.idRfidCards
                WHERE er.deletedAt IS NULL AND r.deletedAt IS NULL 
                AND r.number = @CardNumber
                ORDER BY r.number ";
            return _repository.QueryCustom<track.domain.Entities.EmployeeRfidCardDto>(sql, new { CardNumber = cardNumber }).ToList();
        }

        /// <summary>
        /// With randomGeneration, returns QR codes that have neither an image nor a generation date
        /// yet; otherwise only those that have an image. A null or empty employee list returns an
        /// empty list without querying.
        /// </summary>
        public List<track.domain.Entities.EmployeeQRCodeDto> GetEmployeeQRCodeListDto(List<Guid> idEmployeesList, bool randomGeneration)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<track.domain.Entities.EmployeeQRCodeDto>();
            }

            string sqlQueryExtra = randomGeneration ? " AND er.imageBytes IS NULL AND er.generationDate IS NULL " : " AND er.imageBytes IS NOT NULL ";
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT er.*
                FROM EmployeesQRCode er
                WHERE er.deletedAt IS NULL 
                AND er.idEmployees IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
                {sqlQueryExtra}
                ORDER BY er.createdAt ";

            return _repository.QueryCustom<track.domain.Entities.EmployeeQRCodeDto>(sql).ToList();
        }

        #endregion
    }
}

/*
 * Declares per-employee storage of biometric and credential records: face, visible-light face,
 * fingerprint, photo and RFID card entries, plus QR codes. Each Add method takes a DTO and an
 * employee id and returns a bool. Each Get method returns a list for one employee. Only
 * fingerprints have soft-delete methods, either by record id or for a whole employee. Cards can
 * also be looked up by card number or for many employees at once, and QR codes are fetched for a
 * list of employees with randomGeneration defaulting to false.
 */
using System;
using System.Collections.Generic;
using track.domain.Entities;

namespace track.application.Interfaces
{
    public interface IBiometricRepository
    {
        #region Face
        bool AddFaceDtoByEmployee(FaceDto dto, Guid idEmployee);
        List<FaceDto> GetFaceDtoByEmployee(Guid idEmployee);

        bool AddFaceVisibleLightDtoByEmployee(FaceVisibleLightDto dto, Guid idEmployee);
        List<FaceVisibleLightDto> GetFaceVisibleLightDtoByEmployee(Guid idEmployee);
        #endregion

        #region Fingerprint
        bool AddFingerPrintDtoByEmployee(FingerPrintDto dto, Guid idEmployee);
        List<FingerPrintDto> GetFingerPrintDtoByEmployee(Guid idEmployee);
        bool SoftDeleteFingerPrintById(Guid idFingerPrint);
        bool SoftDeleteAllFingerPrintsByEmployee(Guid idEmployee);
        #endregion

        #region Photo
        bool AddBioPhotoDtoByEmployee(BioPhotoDto dto, Guid idEmployee);
        List<BioPhotoDto> GetBioPhotoDtoByEmployee(Guid idEmployee);
        #endregion

        #region Rfid Card
        bool AddRfidCardDtoByEmployee(RfidCardDto dto, Guid idEmployee);
        List<RfidCardDto> GetRfidCardDtoByEmployee(Guid idEmployee);
        List<RfidCardDto> GetRfidCardListDto(List<Guid> idEmployeesList);
        List<EmployeeRfidCardDto> GetEmployeeRfidCardDtoByCard(string cardNumber);
        #endregion

        #region QRCode
        List<EmployeeQRCodeDto> GetEmployeeQRCodeListDto(List<Guid> idEmployeesList, bool randomGeneration = false);
		#endregion
    }
}

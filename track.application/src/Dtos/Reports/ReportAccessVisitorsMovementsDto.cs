/*
 * Carries one visitor movement row with company, movement type and direction, extra info,
 * timestamp, device and location.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.application.Dtos.Reports
{
    public sealed class ReportAccessVisitorsMovementsDto
    {
        public int Number { get; set; }
        public Guid IdVisitors { get; set; } = Guid.Empty;
        public string Name { get; set; } = "";
        public string Company { get; set; } = "";
        /// <summary>
        /// CompanyDecrypt is excluded from entity mapping. Its getter returns CryptorEngine.Decrypt
        /// of Company and its setter stores CryptorEngine.Encrypt of the value in Company, so only
        /// Company holds data and every read recomputes the result.
        /// </summary>
        [NotMapped]
        public string CompanyDecrypt { get => CryptorEngine.Decrypt(Company); set => Company = CryptorEngine.Encrypt(value); }
        public string MovimentsType { get; set; } = "";
        public string MovimentDirection { get; set; } = "";
        public string InfoString { get; set; } = "";
        public DateTime Date { get; set; } = DateTime.Now;
        public string DeviceName { get; set; } = "";
        public string Location { get; set; } = "";
    }
}

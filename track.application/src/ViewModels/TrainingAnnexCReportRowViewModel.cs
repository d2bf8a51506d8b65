using System;

namespace track.application.ViewModels
{
    /// <summary>
    /// Linha do mapa de formação (anexo C) alinhada ao BO/Excel; datas em <see cref="DateTime"/> nativo.
    /// </summary>
    public class TrainingAnnexCReportRowViewModel
    {
        /// <summary>
        /// Sequence number of the row in the report; it carries no Campo reference, unlike most of
        /// the other columns.
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// Campo 48.
        /// </summary>
        public int TrainingActionOrder { get; set; }

        /// <summary>
        /// Campo 49.
        /// </summary>
        public int DeliveryType { get; set; }

        /// <summary>
        /// Defaults to Guid.Empty, so a row never bound to an employee cannot be told apart from
        /// one whose id is the empty Guid.
        /// </summary>
        public Guid IdEmployee { get; set; } = Guid.Empty;

        /// <summary>
        /// Campo 25.
        /// </summary>
        public string PensionRegime { get; set; } = string.Empty;

        /// <summary>
        /// Campo 1.
        /// </summary>
        public string SocialSecurityEncrypted { get; set; } = string.Empty;

        /// <summary>
        /// Kept apart from SocialSecurityEncrypted (Campo 1); both start empty, so either one may
        /// be blank on a row.
        /// </summary>
        public string SocialSecurityNiss { get; set; } = string.Empty;

        public string EmployeeName { get; set; } = string.Empty;

        /// <summary>
        /// Campo 44.
        /// </summary>
        public string DepName { get; set; } = string.Empty;

        /// <summary>
        /// Campo 45.
        /// </summary>
        public string RhEmployeeNumber { get; set; } = string.Empty;

        /// <summary>
        /// Campo 9.
        /// </summary>
        public string TrainingFrequencySituation { get; set; } = string.Empty;

        /// <summary>
        /// Campo 3.
        /// </summary>
        public string TrainingReferencePeriod { get; set; } = string.Empty;

        /// <summary>
        /// Campo 27.
        /// </summary>
        public string CourseName { get; set; } = string.Empty;

        /// <summary>
        /// Campo 26.
        /// </summary>
        public string Description { get; set; } = string.Empty;

        /// <summary>
        /// Area, EntityName and the other columns without a Campo number do not map to a numbered
        /// field.
        /// </summary>
        public string Area { get; set; } = string.Empty;

        /// <summary>
        /// Campo 6.
        /// </summary>
        public string ModalityCode { get; set; } = string.Empty;

        /// <summary>
        /// Campo 7.
        /// </summary>
        public string Initiative { get; set; } = string.Empty;

        /// <summary>
        /// Campo 29.
        /// </summary>
        public string Schedule { get; set; } = string.Empty;

        /// <summary>
        /// Campo 30.
        /// </summary>
        public string TrainingEntity { get; set; } = string.Empty;

        public string EntityName { get; set; } = string.Empty;

        /// <summary>
        /// Campo 37.
        /// </summary>
        public string Certified { get; set; } = string.Empty;

        /// <summary>
        /// Campo 38.
        /// </summary>
        public string QualificationLevel { get; set; } = string.Empty;

        /// <summary>
        /// Campo 40.
        /// </summary>
        public string Theme { get; set; } = string.Empty;

        /// <summary>
        /// Campo 24.
        /// </summary>
        public DateTime? DateTraining { get; set; }

        /// <summary>
        /// Campo 35.
        /// </summary>
        public int Minutes { get; set; }

        /// <summary>
        /// Campo 36.
        /// </summary>
        public decimal DurationHours { get; set; }

        /// <summary>
        /// Campo 47.
        /// </summary>
        public bool? Presence { get; set; }

        /// <summary>
        /// Campo 46.
        /// </summary>
        public bool? Efficiency { get; set; }
    }
}

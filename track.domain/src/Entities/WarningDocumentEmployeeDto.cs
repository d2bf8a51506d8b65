/*
 * Tracks, per employee and warning document, whether it was downloaded and read and when, in
 * WarningsDocumentsEmployees; both dates start at AppConstants.GetMinimunDate() until recorded.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("WarningsDocumentsEmployees")]
    public class WarningDocumentEmployeeDto
    {
        [Key]
        public Guid Id { get; set; }
        public DateTime DateDownload { get; set; } = AppConstants.GetMinimunDate();
        public DateTime DateReaded { get; set; } = AppConstants.GetMinimunDate();
        public bool Download { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdWarningsDocuments { get; set; }
        public bool Readed { get; set; }
    }
}

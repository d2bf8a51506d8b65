/*
 * Row of the Documents table: one employee's document, typed by IdDocumentsType, with its content
 * in DocumentBytes and a Path beside it. ExpirationDate starts from AppConstants.GetMinimunDate.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("Documents")]
    public class DocumentDto
    {
        [Key]
        public Guid IdDocuments { get; set; }
        public DateTime? DeletedAt { get; set; }
        public byte[] DocumentBytes { get; set; }
        public DateTime ExpirationDate { get; set; } = AppConstants.GetMinimunDate();
        public Guid IdDocumentsType { get; set; }
        public Guid IdEmployee { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
    }
}

/*
 * Row of DocumentsType: a named document type whose key property is plain Id rather than an
 * IdDocumentsType name.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("DocumentsType")]
    public class DocumentTypeDto
    {
        [Key]
        public Guid Id { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public string Name { get; set; }
    }
}

/*
 * Row of EmployeesDocumentsType linking an employee to a document type; its key property is plain
 * Id.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("EmployeesDocumentsType")]
    public class EmployeeDocumentTypeDto
    {
        [Key]
        public Guid Id { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdDocumentsType { get; set; }
        public Guid IdEmployees { get; set; }
    }
}

using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("Exceptions")]
    public class ExceptionDto
    {
        [Key]
        public Guid IdExceptions { get; set; }
        /// <summary>The key again, under the column name the exception queries of 001 and 013 read (idException): the
        /// portal's exceptions list hands it on to the movements panel, which marks that exception treated.</summary>
        public Guid IdException { get => IdExceptions; set => IdExceptions = value; }
        public string Comments { get; set; }
        public DateTime Date { get; set; } = AppConstants.GetMinimunDate();
        public int Day { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid ExceptionType { get; set; }
        public Guid IdEmployee { get; set; }
        public Guid IdMoviment { get; set; }
        public bool Ignored { get; set; }
        public int Month { get; set; }
        public int Priority { get; set; }
        public bool Trated { get; set; }
        public int Year { get; set; }
    }
}

/*
 * A flat row for one untreated exception. It stores Day, Month and Year beside a full Date, and
 * nothing here keeps them in agreement. IdMoviment is nullable, so an exception may have no
 * movement.
 */
using System;

namespace track.application.Models
{
    public sealed class UntreatedExceptionRowDto
    {
        public Guid IdException { get; set; }
        public int Day { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
        public DateTime Date { get; set; }
        public string Comments { get; set; } = string.Empty;
        public Guid IdEmployee { get; set; }
        public Guid? IdMoviment { get; set; }
        public Guid ExceptionType { get; set; }
        public int Priority { get; set; }
        public bool Trated { get; set; }
        public bool Ignored { get; set; }
    }
}

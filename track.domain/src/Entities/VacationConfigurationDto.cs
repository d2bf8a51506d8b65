/*
 * One vacation rule set of the VacationsConfiguration table: day counts, a year range, colors kept
 * as strings, and flags for how days accrue and may be changed. Besides the stored columns it has
 * two NotMapped members: Checked, for ticking the row in a list, and Id, an alias of the key, so
 * code that knows only Id, GotId and GetChecked can read and set the key and tick state.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using System.Drawing;

namespace track.domain.Entities
{
    [TableName("VacationsConfiguration")]
    public class VacationConfigurationDto
    {
        [Key]
        public Guid IdVacationsConfiguration { get; set; }
        public bool AlertsWhenMovements { get; set; }
        public bool AllowEmployeesChangeBackVacations { get; set; }
        public string BackColor { get; set; }
        public string BackColorWhenMovements { get; set; }
        public string Code { get; set; }
        public string Color { get; set; }
        public string ColorWhenMovements { get; set; }
        public int Days { get; set; }
        public DateTime? DeletedAt { get; set; }
        public bool DifferentColorsWhenMovements { get; set; }
        public bool DiscountIfWork { get; set; }
        public int FirstYear { get; set; }
        /// <summary>Whether the row is ticked in the desktop list.</summary>
        [NotMapped]
        public bool Checked { get; set; }

        /// <summary>
        /// Returns Checked, for callers that take a method rather than the property.
        /// </summary>
        public bool GetChecked()
        {
            return Checked;
        }
        /// <summary>Takes the id the saved row was given.</summary>
        public void GotId(Guid id)
        {
            // Writes through the Id alias, so IdVacationsConfiguration itself takes the new value.
            Id = id;
        }
        /// <summary>
        /// Id has no storage of its own: reading or writing it reads or writes
        /// IdVacationsConfiguration, so the two never differ.
        /// </summary>
        [NotMapped]
        public Guid Id { get { return IdVacationsConfiguration; } set { IdVacationsConfiguration = value; } }
        /// <summary>
        /// Nullable, so a configuration can hold no person id at all.
        /// </summary>
        public Guid? IdPerson { get; set; }
        public int LastYear { get; set; }
        public int NumberDaysToAdd { get; set; }
        public bool OneDay { get; set; }
        public bool OneDayForEachMonthOfWork { get; set; }
        public bool TwoDay { get; set; }
        public bool TwoDayForEachMonthOfWork { get; set; }
        public bool VacationsCantCancelApproved { get; set; }
        public string VacationsEnhancementRules { get; set; }
        public int VacationsMinConsecutiveDays { get; set; }
        public bool WithoutSchedule { get; set; }
    }
}

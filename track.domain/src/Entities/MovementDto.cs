/*
 * Holds one row of the Moviments table: an employee's movement with its date, the same date split
 * into Day, Month and Year, device and door, reason and direction, approval state, position,
 * descriptions and many flags. An instance comes from the empty constructor or from a copy
 * constructor, and DeepClone gives another way to duplicate one.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;
using track.domain.Enums;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [TableName("Moviments")]
    public class MovementDto
    {
        public MovementDto()
        {
        }

        /// <summary>A copy of another movement with the same stored values.</summary>
        public MovementDto(MovementDto source)
        {
            // The property initializers have already set the dates before this body runs, so
            // values copied by EntityCopy.CopyValues overwrite those defaults.
            EntityCopy.CopyValues(source, this);
        }

        [Key]
        public Guid IdMoviments { get; set; }
        public bool Approved { get; set; }
        public bool ApprovedBySuperior { get; set; }
        public int AprovmentLevel { get; set; }
        public int AutomaticInOut { get; set; }
        public bool AutomaticMoviment { get; set; }
        /// <summary>
        /// The five non-nullable dates, CreatedAt through DateWithoutSeconds, are each set from
        /// AppConstants.GetMinimunDate() during construction, before any constructor body runs.
        /// </summary>
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public DateTime Date { get; set; } = AppConstants.GetMinimunDate();
        public DateTime DateAdd { get; set; } = AppConstants.GetMinimunDate();
        public DateTime DatePointPt { get; set; } = AppConstants.GetMinimunDate();
        public DateTime DateWithoutSeconds { get; set; } = AppConstants.GetMinimunDate();
        /// <summary>
        /// Day, Month and Year are stored apart from Date, and nothing in this class keeps them in
        /// step with it.
        /// </summary>
        public int Day { get; set; }
        /// <summary>
        /// This is a method placed among the properties. It returns what
        /// Conversions.DeepClone(this) makes of this movement, not the copy constructor's result.
        /// </summary>
        public MovementDto DeepClone()
        {
            return Conversions.DeepClone(this);
        }
        public DateTime? DeletedAt { get; set; }
        public string DescriptionA { get; set; }
        public string DescriptionB { get; set; }
        public string DescriptionC { get; set; }
        public string DescriptionD { get; set; }
        public string DescriptionE { get; set; }
        public Guid Device { get; set; }
        public int DoorID { get; set; }
        public bool DriveMovement { get; set; }
        public int EventType { get; set; }
        public bool Exported { get; set; }
        public Guid IdDoor { get; set; }
        public Guid IdEmployee { get; set; }
        public Guid IdMovimentsDirection { get; set; }
        public Guid IdReason { get; set; }
        /// <summary>
        /// IdTaskManagement, IdUserJust and IdZones are nullable, while the other ids here are
        /// plain Guids.
        /// </summary>
        public Guid? IdTaskManagement { get; set; }
        public Guid IdUser { get; set; }
        public Guid? IdUserJust { get; set; }
        public Guid? IdZones { get; set; }
        public bool Ignored { get; set; }
        public bool IgnoreMove { get; set; }
        public bool IgnoreToBreakTime { get; set; }
        public string InfoString { get; set; }
        public int InsertType { get; set; }
        public bool IsAccessMoviment { get; set; }
        public bool IsTelework { get; set; }
        public bool IsTimeMoviment { get; set; }
        public string Justification { get; set; }
        public string JustificationObs { get; set; }
        /// <summary>
        /// Latitude and Longitude are nullable, so a movement may carry no position.
        /// </summary>
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public bool ManualyClassified { get; set; }
        public int Month { get; set; }
        public MovementSource MovementSource { get; set; }
        public Guid MovimentType { get; set; }
        public string Photo { get; set; }
        public bool SentToEticadata { get; set; }
        public string StreetName { get; set; }
        /// <summary>
        /// Time is not stored on its own; it reads and writes Date. Setting Time therefore changes
        /// Date, and the reverse.
        /// </summary>
        [NotMapped]
        public DateTime Time { get { return Date; } set { Date = value; } }
        public DateTime? UpdatedAt { get; set; }
        public string WorkCode { get; set; }
        public int Year { get; set; }
    }
}

/*
 * Describes a SportClasses row: a class with a code, name, description and enable flag, its days
 * of the week as a string, a user cap, and start and stop times.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("SportClasses")]
    public class SportClassDto
    {
        public string Code { get; set; }
        public string DaysWeek { get; set; }
        public string Description { get; set; }
        public bool Enable { get; set; }
        public Guid IdAccessZones { get; set; }
        /// <summary>
        /// This id is nullable, while IdAccessZones is not. An unset access zone therefore holds
        /// Guid.Empty rather than null.
        /// </summary>
        public Guid? IdEmployees { get; set; }
        [Key]
        public Guid IdSportClasses { get; set; }
        public int MaxUsers { get; set; }
        public string Name { get; set; }
        public DateTime Start { get; set; } = AppConstants.GetMinimunDate();
        public DateTime Stop { get; set; } = AppConstants.GetMinimunDate();
    }
}

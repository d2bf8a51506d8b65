/*
 * Describes a general extra-hour type and turns it into per-employee or per-country rows.
 * ToEmployeeTypeExtraHourDto copies its fields into a new row with a fresh Guid for one employee.
 * ToTypeExtraHourByCountryDto copies them under the country row id already held in
 * IdTypeExtraHoursByCountry. The list extensions fill that id when a country row is read back.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("TypeExtraHours")]
    public class TypeExtraHourDto
    {
        [Key]
        public Guid IdTypeExtraHours { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public DateTime EndTime { get; set; } = AppConstants.GetMinimunDate();
        public decimal Factor { get; set; }
        /// <summary>
        /// Id is an alias of IdTypeExtraHours, so setting either one changes both, and NotMapped
        /// keeps it out of the columns.
        /// </summary>
        [NotMapped]
        public Guid Id { get { return IdTypeExtraHours; } set { IdTypeExtraHours = value; } }
        /// <summary>
        /// ToTypeExtraHourDtoList fills this from country rows and leaves it null when reading
        /// employee rows.
        /// </summary>
        public Guid? IdTypeExtraHoursByCountry { get; set; }
        public bool IsByPeriod { get; set; }
        public int NumberHours { get; set; }
        public DateTime StartTime { get; set; } = AppConstants.GetMinimunDate();
        /// <summary>A new row giving one employee this type with its own factor.</summary>
        public EmployeeTypeExtraHourDto ToEmployeeTypeExtraHourDto(Guid idEmployees)
        {
            // Each call creates a new IdEmployeesTypeExtraHours, so two calls for the same
            // employee give two rows with different keys. UpdatedAt is not carried over.
            return new EmployeeTypeExtraHourDto
            {
                IdEmployeesTypeExtraHours = Guid.NewGuid(),
                IdEmployees = idEmployees,
                IdTypeExtraHours = IdTypeExtraHours,
                Code = Code,
                Description = Description,
                Factor = Factor,
                NumberHours = NumberHours,
                StartTime = StartTime,
                EndTime = EndTime,
                IsByPeriod = IsByPeriod
            };
        }
        /// <summary>This type with the factors and hours of one country (a TypeExtraHoursByCountry row).</summary>
        public TypeExtraHourByCountryDto ToTypeExtraHourByCountryDto(Guid idCountry)
        {
            // GetValueOrDefault turns a null IdTypeExtraHoursByCountry into Guid.Empty. A type
            // never read from a country row therefore yields a country row keyed Guid.Empty.
            // UpdatedAt is not copied.
            return new TypeExtraHourByCountryDto
            {
                IdTypeExtraHoursByCountry = IdTypeExtraHoursByCountry.GetValueOrDefault(),
                IdTypeExtraHours = IdTypeExtraHours,
                IdCountry = idCountry,
                Code = Code,
                Description = Description,
                Factor = Factor,
                NumberHours = NumberHours,
                StartTime = StartTime,
                EndTime = EndTime,
                IsByPeriod = IsByPeriod
            };
        }
        public DateTime? UpdatedAt { get; set; }
    }
}

/*
 * Maps lists of country or employee extra-hour rows back to TypeExtraHourDto. Each input gives one
 * output, in the same order.
 */
using System.Collections.Generic;
using System.Linq;

namespace track.domain.Entities
{
    /// <summary>
    /// The per-country and per-employee extra-hour types read as the general types they refine.
    /// </summary>
    public static class TypeExtraHourListExtensions
    {
        /// <summary>
        /// Keeps IdTypeExtraHoursByCountry, so ToTypeExtraHourByCountryDto can later rebuild the
        /// same country row key. IdCountry, DeletedAt and UpdatedAt are dropped. A null list throws
        /// from Select, and an empty list gives an empty list.
        /// </summary>
        public static List<TypeExtraHourDto> ToTypeExtraHourDtoList(this List<TypeExtraHourByCountryDto> list)
        {
            return list.Select(x => new TypeExtraHourDto
            {
                IdTypeExtraHours = x.IdTypeExtraHours,
                IdTypeExtraHoursByCountry = x.IdTypeExtraHoursByCountry,
                Code = x.Code,
                Description = x.Description,
                Factor = x.Factor,
                NumberHours = x.NumberHours,
                StartTime = x.StartTime,
                EndTime = x.EndTime,
                IsByPeriod = x.IsByPeriod
            }).ToList();
        }

        /// <summary>
        /// IdEmployeesTypeExtraHours and IdEmployees are not copied, and IdTypeExtraHoursByCountry
        /// stays null. The result no longer shows which employee it came from.
        /// </summary>
        public static List<TypeExtraHourDto> ToTypeExtraHourDtoList(this List<EmployeeTypeExtraHourDto> list)
        {
            return list.Select(x => new TypeExtraHourDto
            {
                IdTypeExtraHours = x.IdTypeExtraHours,
                Code = x.Code,
                Description = x.Description,
                Factor = x.Factor,
                NumberHours = x.NumberHours,
                StartTime = x.StartTime,
                EndTime = x.EndTime,
                IsByPeriod = x.IsByPeriod
            }).ToList();
        }
    }
}

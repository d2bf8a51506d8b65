/*
 * Supplies a fixed lookup of access-rule kinds as id and name pairs. The pairs are built in code,
 * and the class has no table attribute.
 */
using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    /// <summary>
    /// Kinds of a visitor's sport access rule: 1 team class, 2 class, 3 price, 4 entries.
    /// </summary>
    public class SportAccessZoneTypeDto
    {
        public string Id { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Returns a new list on each call, so a caller that changes it does not affect others. The
        /// ids are the strings "1" to "4", in that order.
        /// </summary>
        public static List<SportAccessZoneTypeDto> GetData()
        {
            return new List<SportAccessZoneTypeDto>
            {
                new SportAccessZoneTypeDto { Id = "1", Name = "Turma" },
                new SportAccessZoneTypeDto { Id = "2", Name = "Aula" },
                new SportAccessZoneTypeDto { Id = "3", Name = "Preço" },
                new SportAccessZoneTypeDto { Id = "4", Name = "Entradas" }
            };
        }
    }
}

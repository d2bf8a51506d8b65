/*
 * Row of the Country table: a country name keyed by IdCountry, with a nullable DeletedAt.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("Country")]
    public class CountryDto
    {
        [Key]
        public Guid IdCountry { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Name { get; set; }
    }
}

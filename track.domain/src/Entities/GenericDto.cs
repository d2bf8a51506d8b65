/*
 * A plain id, name and number holder with no TableName or Key attribute.
 */
using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class GenericDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public int Number { get; set; }
    }
}

using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class ExportModelGroupDto
    {
        public string Category { get; set; }
        public string Description { get; set; }
        public Guid Id { get; set; }
        public string Name { get; set; }
    }
}

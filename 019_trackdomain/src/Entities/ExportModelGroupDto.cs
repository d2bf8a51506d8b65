using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class ExportModelGroupDto
    {
        public Guid Id { get; set; }
    }
}

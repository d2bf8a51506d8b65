using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class ExportModelDto
    {
        public string OutputFormat { get; set; }
    }
}

using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class EmployeeQRCodeDto
    {
        public DateTime GenerationDate { get; set; }
        public Guid IdEmployees { get; set; }
        public string ImageBytes { get; set; }
        public string ImageName { get; set; }
    }
}

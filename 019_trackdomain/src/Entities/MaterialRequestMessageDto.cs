using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class MaterialRequestMessageDto
    {
        public Guid IdEmployees { get; set; }
        public Guid IdMaterialRequest { get; set; }
        public bool IsNew { get; set; }
        public string Message { get; set; }
    }
}

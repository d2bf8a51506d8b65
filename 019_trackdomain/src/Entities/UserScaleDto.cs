using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class UserScaleDto
    {
        public Guid Id_ScalesServices { get; set; }
        public Guid IdUsers { get; set; }
    }
}

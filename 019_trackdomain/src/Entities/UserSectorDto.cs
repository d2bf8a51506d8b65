using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class UserSectorDto
    {
        public Guid IdSectors { get; set; }
        public Guid IdUsers { get; set; }
    }
}

using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class UserReasonDto
    {
        public Guid IdReasons { get; set; }
        public Guid IdUsers { get; set; }
    }
}

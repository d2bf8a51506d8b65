using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class GroupEmployeeDto
    {
        public Guid IdEmployees { get; set; }
        public Guid IdGroups { get; set; }
    }
}

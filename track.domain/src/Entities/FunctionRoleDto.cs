/*
 * Links one function (IdFunctions) to one role (IdRoles) as a FunctionsRoles row, with its own key
 * and a nullable deletion time.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("FunctionsRoles")]
    public class FunctionRoleDto
    {
        [Key]
        public Guid IdFunctionsRoles { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdFunctions { get; set; }
        public Guid IdRoles { get; set; }
    }
}

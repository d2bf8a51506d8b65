/*
 * Pairs one function id with one user id; it has no table attribute.
 */
using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class UserFunctionDto
    {
        public Guid IdFunctions { get; set; }
        public Guid IdUsers { get; set; }
    }
}

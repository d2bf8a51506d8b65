/*
 * Holds one row of the AuthenticationPath table: a named path with its movement rule and its
 * validation switches, each stored as an int rather than a bool.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("AuthenticationPath")]
    public class AuthenticationPathDto
    {
        [Key]
        public Guid IdAuthenticationPath { get; set; }
        public int MovementsRules { get; set; }
        public string Name { get; set; }
        public int ValidateA1 { get; set; }
        public int ValidateAptitudeExams { get; set; }
        public int ValidateEnable { get; set; }
        public int ValidateIdentityTicketDate { get; set; }
    }
}

using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    /// <summary>
    /// How the movements of an authentication path are checked (AuthenticationPath.movementsRules): 0 in any order, 1 in the order of the path.
    /// </summary>
    public class AuthenticationPathRuleDto
    {
        public int Id { get; set; }
        public string Name { get; set; }

        public static List<AuthenticationPathRuleDto> GetData()
        {
            return new List<AuthenticationPathRuleDto>
            {
                new AuthenticationPathRuleDto { Id = 0, Name = "Livre" },
                new AuthenticationPathRuleDto { Id = 1, Name = "Sequencial" }
            };
        }
    }
}

/*
 * Carries only a name, with no key or table attribute.
 */
using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class WorkInformationDto
    {
        public string Name { get; set; }
    }
}

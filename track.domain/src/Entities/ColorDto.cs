/*
 * Wraps a color name, and ToString returns Name, so a null Name yields null.
 */
using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class ColorDto
    {
        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}

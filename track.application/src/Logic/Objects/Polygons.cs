/*
 * Plain data holders for a polygon record: its id, zone name and zone id, shape type and radius as
 * text, and a list of coordinate strings.
 */
using System;
using System.Collections.Generic;

namespace track.application.Logic.Objects
{
    public class Polygons
    {
        public Guid idPolygons { get; set; }
        public string zoneName { get; set; }
        public Guid idZones { get; set; }
        public string type { get; set; }
        public string radius { get; set; }
        public List<Coordinates> coordinates { get; set; }
    }

    public class Coordinates
    {
        public string coordinates { get; set; }
    }
}

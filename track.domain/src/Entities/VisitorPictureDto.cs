/*
 * A visitor's image as raw bytes with a file name, keyed by the visitor id.
 */
using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class VisitorPictureDto
    {
        public Guid IdVisitors { get; set; }
        public byte[] ImageBytes { get; set; }
        public string ImageName { get; set; }
    }
}

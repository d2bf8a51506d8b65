/*
 * Holds one image of a park kiosk template in the ParkKioskTemplateImages table. It keeps the raw
 * bytes along with their file name, content type and content hash.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("ParkKioskTemplateImages")]
    public class ParkKioskTemplateImageDto
    {
        [Key]
        public Guid IdParkKioskTemplateImages { get; set; }
        public byte[] Bytes { get; set; }
        public string ContentHash { get; set; }
        public string ContentType { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public string FileName { get; set; }
        /// <summary>
        /// IdParkKioskTemplates links the image to the IdParkKioskTemplates of the template that
        /// owns it.
        /// </summary>
        public Guid IdParkKioskTemplates { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}

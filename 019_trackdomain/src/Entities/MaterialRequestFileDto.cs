using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class MaterialRequestFileDto
    {
        public byte[] FileBytes { get; set; }
        public string FileName { get; set; }
        public Guid IdMaterialRequest { get; set; }
        public Guid IdMaterialRequestFiles { get; set; }
        public bool IsNew { get; set; }
    }
}

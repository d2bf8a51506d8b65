using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    /// <summary>A work schedule of the customer's SAP (Pelbevo): its code and text, as the SAP listing names them.</summary>
    public class OWorkConditionDto
    {
        public string Schkz { get; set; }
        public string Rtext { get; set; }
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;

namespace track.domain.Entities
{
    public class ScaleServiceRuleDto
    {
        public string BackColor { get; set; }
        public Color BackColorAsColor { get; set; }
        public Guid IdScalesRules { get; set; }
        public Guid IdScalesServicesRules { get; set; }
        public string Restriction1 { get; set; }
        public string Restriction2 { get; set; }
        public string Restrictions { get; set; }
        public string TextColor { get; set; }
        public Color TextColorAsColor { get; set; }
    }
}

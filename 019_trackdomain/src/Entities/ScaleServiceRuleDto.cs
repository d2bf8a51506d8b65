/*
 * Links a scale rule to a scale service with restriction texts and back and text colors kept as
 * HTML color strings.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using System.Drawing;

namespace track.domain.Entities
{
    [TableName("ScalesServicesRules")]
    public class ScaleServiceRuleDto
    {
        public string BackColor { get; set; }
        [NotMapped]
        public Color BackColorAsColor { get { return ColorTranslator.FromHtml(BackColor ?? string.Empty); } set { BackColor = ColorTranslator.ToHtml(value); } }
        public Guid IdScalesRules { get; set; }
        [Key]
        public Guid IdScalesServicesRules { get; set; }
        public Guid IdScalesServices { get; set; }
        public string Restriction1 { get; set; }
        public string Restriction2 { get; set; }
        public string Restrictions { get; set; }
        public string TextColor { get; set; }
        [NotMapped]
        public Color TextColorAsColor { get { return ColorTranslator.FromHtml(TextColor ?? string.Empty); } set { TextColor = ColorTranslator.ToHtml(value); } }
    }
}

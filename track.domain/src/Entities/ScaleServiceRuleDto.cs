/*
 * Record with a TableName attribute for ScalesServicesRules, linking a rule to a scales service.
 * Its colours are stored as HTML colour strings, and two restrictions are packed into one
 * '|'-separated Restrictions column, both exposed through NotMapped helpers.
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
        /// <summary>
        /// A null BackColor is passed as an empty string, which FromHtml turns into Color.Empty;
        /// the setter stores ColorTranslator.ToHtml of the value.
        /// </summary>
        [NotMapped]
        public Color BackColorAsColor { get { return ColorTranslator.FromHtml(BackColor ?? string.Empty); } set { BackColor = ColorTranslator.ToHtml(value); } }
        public Guid IdScalesRules { get; set; }
        [Key]
        public Guid IdScalesServicesRules { get; set; }
        public Guid IdScalesServices { get; set; }
        /// <summary>The first and second of the '|'-separated Restrictions (the stored column).</summary>
        [NotMapped]
        public string Restriction1 { get { return Restriction(0); } set { Restrictions = value + "|" + Restriction(1); } }
        [NotMapped]
        public string Restriction2 { get { return Restriction(1); } set { Restrictions = Restriction(0) + "|" + value; } }
        public string Restrictions { get; set; }
        public string TextColor { get; set; }
        [NotMapped]
        public Color TextColorAsColor { get { return ColorTranslator.FromHtml(TextColor ?? string.Empty); } set { TextColor = ColorTranslator.ToHtml(value); } }

        /// <summary>
        /// Treats null Restrictions as empty and returns an empty string for a missing part. For
        /// example, "A|B|C" gives "A" and "B", and setting Restriction1 to "X" rewrites the column
        /// as "X|B", which drops "C".
        /// </summary>
        private string Restriction(int index)
        {
            string[] parts = (Restrictions ?? string.Empty).Split('|');
            return index < parts.Length ? parts[index] : string.Empty;
        }
    }
}

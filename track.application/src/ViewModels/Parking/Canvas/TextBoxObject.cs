/*
 * A canvas text element with text-style defaults and offsets kept for the Qt JSON. When its
 * trimmed Text starts with "${", it counts as a variable placeholder, and DisplayName switches to
 * "Variable". Clone copies every stored property of its own and then the inherited ones via
 * CopyBaseTo.
 */
using System;

namespace track.application.ViewModels.Parking.Canvas
{
    public class TextBoxObject : CanvasObject
    {
        public override string ObjectType => "TextBox";

        /// <summary>
        /// Recomputed on each read, so editing Text to or from a "${" prefix changes the label at
        /// once with no stored flag.
        /// </summary>
        public override string DisplayName => IsVariable ? "Variable" : "TextBox";

        /// <summary>
        /// Distância (em pixels) entre o padding do container e o texto real, preservada no JSON do Qt.
        /// </summary>
        public double OffsetX { get; set; } = 0;
        /// <summary>
        /// OffsetX and OffsetY are both in the clipboard's SharedStyleProperties, so a style paste
        /// carries them across object types.
        /// </summary>
        public double OffsetY { get; set; } = 0;
        
        /// <summary>
        /// Indica se este objeto é considerado uma Placeholder (Variável) baseada no prefixo "${"
        /// </summary>
        public bool IsVariable => !string.IsNullOrWhiteSpace(Text) && Text.Trim().StartsWith("${");
        /// <summary>
        /// For IsVariable, "  ${name}" counts as a variable after trimming, while "Total ${x}" does
        /// not because the prefix must come first.
        /// </summary>
        public string Text { get; set; } = "Texto";
        public string Description { get; set; } = "";
        public string BackColor { get; set; } = "rgba(255,255,255,0.00)";
        public string ForeColor { get; set; } = "#000000";
        public string Font { get; set; } = "Arial";
        public double FontSize { get; set; } = 14;
        public string FontWeight { get; set; } = "Normal";
        public string FontStyle { get; set; } = "Normal";
        public string TextAlign { get; set; } = "Left";
        public string VerticalTextAlign { get; set; } = "Top";
        public double LineHeight { get; set; } = 1.0;
        public int TypeId { get; set; } = -1;
        public string TypeName { get; set; } = "";

        /// <summary>
        /// IsVariable and DisplayName are derived from Text, so copying Text is enough to reproduce
        /// them.
        /// </summary>
        public override CanvasObject Clone()
        {
            var clone = new TextBoxObject
            {
                Text = this.Text,
                Description = this.Description,
                BackColor = this.BackColor,
                ForeColor = this.ForeColor,
                Font = this.Font,
                FontSize = this.FontSize,
                FontWeight = this.FontWeight,
                FontStyle = this.FontStyle,
                TextAlign = this.TextAlign,
                VerticalTextAlign = this.VerticalTextAlign,
                LineHeight = this.LineHeight,
                OffsetX = this.OffsetX,
                OffsetY = this.OffsetY,
                TypeId = this.TypeId,
                TypeName = this.TypeName
            };
            // copiar base
            CopyBaseTo(clone);
            return clone;
        }
    }
}

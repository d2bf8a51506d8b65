/*
 * A canvas clock element with text-style defaults: transparent background, black bold Arial at 55,
 * centered horizontally and top-aligned. It also holds a time Format string that defaults to
 * "HH:mm".
 */
namespace track.application.ViewModels.Parking.Canvas
{
    public class ClockObject : CanvasObject
    {
        public override string ObjectType => "Relogio";

        public override string DisplayName => "Relógio";

        public string BackColor { get; set; } = "rgba(255,255,255,0.00)";
        public string ForeColor { get; set; } = "#000000";
        public string Font { get; set; } = "Arial";
        public double FontSize { get; set; } = 55;
        public string FontWeight { get; set; } = "Bold";
        public string FontStyle { get; set; } = "Normal";
        public string TextAlign { get; set; } = "Center";
        public string VerticalTextAlign { get; set; } = "Top";
        public string Format { get; set; } = "HH:mm";

        /// <summary>
        /// Sets this class's own properties, then lets CopyBaseTo fill the inherited ones; any
        /// property added to this class must also be added to the initializer, or clones get its
        /// default.
        /// </summary>
        public override CanvasObject Clone()
        {
            var clone = new ClockObject
            {
                BackColor = this.BackColor,
                ForeColor = this.ForeColor,
                Font = this.Font,
                FontSize = this.FontSize,
                FontWeight = this.FontWeight,
                FontStyle = this.FontStyle,
                TextAlign = this.TextAlign,
                VerticalTextAlign = this.VerticalTextAlign,
                Format = this.Format
            };
            // copiar base
            CopyBaseTo(clone);
            return clone;
        }
    }
}

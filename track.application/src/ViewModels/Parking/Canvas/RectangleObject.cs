using System.Globalization;

namespace track.application.ViewModels.Parking.Canvas
{
    /// <summary>
    /// Rectangle shape filled with a solid colour or a two-colour linear gradient.
    /// </summary>
    public class RectangleObject : CanvasObject
    {
        public override string ObjectType => "Rectangle";

        public string FillColor { get; set; } = "rgba(37,149,210,0.3)";
        public string FillColor2 { get; set; } = "rgba(37,149,210,0.00)";
        public bool UseGradient { get; set; } = false;
        public double GradientAngle { get; set; } = 180;

        /// <summary>
        /// Retorna o CSS de fundo correto conforme o modo:
        /// Sólido: apenas FillColor
        /// Degradê: linear-gradient(angle, FillColor, FillColor2)
        /// </summary>
        public string GetFillCss()
        {
            // A blank FillColor renders as "transparent" rather than an empty CSS value.
            if (!UseGradient)
                return string.IsNullOrWhiteSpace(FillColor) ? "transparent" : FillColor;

            // CSS gradient usa ponto decimal; formata independente da cultura do thread
            var angle = GradientAngle.ToString(CultureInfo.InvariantCulture);
            var c1 = string.IsNullOrWhiteSpace(FillColor) ? "transparent" : FillColor;
            var c2 = string.IsNullOrWhiteSpace(FillColor2) ? "transparent" : FillColor2;
            // Example: angle 180 with the default colours gives "linear-gradient(180deg,
            // rgba(37,149,210,0.3), rgba(37,149,210,0.00))".
            return $"linear-gradient({angle}deg, {c1}, {c2})";
        }

        /// <summary>
        /// Only the fill fields live here; base members are copied by CopyBaseTo.
        /// </summary>
        public override CanvasObject Clone()
        {
            var clone = new RectangleObject
            {
                FillColor = this.FillColor,
                FillColor2 = this.FillColor2,
                UseGradient = this.UseGradient,
                GradientAngle = this.GradientAngle
            };
            // copiar base
            CopyBaseTo(clone);
            return clone;
        }
    }
}

/*
 * A canvas element whose HtmlContent holds either HTML markup or a URL. New instances start from a
 * template with marker comments where widget code goes.
 */
using System;

namespace track.application.ViewModels.Parking.Canvas
{
    public class HtmlObject : CanvasObject
    {
        public override string ObjectType => "HTML";
        public override string DisplayName => "HTML";
        public string Description { get; set; } = "";
        public string HtmlContent { get; set; } = DefaultHtml;

        public bool IsUrl
        {
            get
            {
                var trimmedContent = HtmlContent == null ? string.Empty : HtmlContent.TrimStart();
                return trimmedContent.StartsWith("http://", StringComparison.OrdinalIgnoreCase)
                    || trimmedContent.StartsWith("https://", StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// HTML padrão inicial para novos HTMLs no editor
        /// </summary>
        public const string DefaultHtml = "<!DOCTYPE html>\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\n<head>\n    <title></title>\n</head>\n<body>\n<!--Coloque o código dos widgets a seguir a esta linha-->\n\n<!--Coloque o código dos widgets antes desta linha-->\n</body>\n</html>";

        /// <summary>
        /// Copies the description and content, then the inherited properties via CopyBaseTo; IsUrl
        /// is derived and needs no copy.
        /// </summary>
        public override CanvasObject Clone()
        {
            var clone = new HtmlObject
            {
                Description = this.Description,
                HtmlContent = this.HtmlContent
            };
            // copiar base
            CopyBaseTo(clone);
            return clone;
        }
    }
}

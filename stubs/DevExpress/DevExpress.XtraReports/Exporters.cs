// Part of the XtraReports stand-in: writes the printed lines of a report as an xlsx workbook
// (ClosedXML), a PDF (PdfSharpCore) or an HTML fragment. Cells keep the x positions and widths
// the designer gave their controls; lines follow one another down the page.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using ClosedXML.Excel;
using DevExpress.XtraPrinting;
using PdfSharpCore.Drawing;
using PdfSharpCore.Fonts;
using PdfSharpCore.Pdf;

namespace DevExpress.XtraReports
{
    internal static class XlsxExporter
    {
        public static void Export(ReportDocument document, Stream stream)
        {
            using (XLWorkbook workbook = new XLWorkbook())
            {
                IXLWorksheet sheet = workbook.Worksheets.Add(SheetName(document.Title));
                List<RenderedLine> lines = document.Ordered.ToList();
                // A column for each distinct left edge, so cells under one another share a column.
                List<int> edges = lines.SelectMany(l => l.Cells).Select(c => (int)Math.Round(c.X)).Distinct().OrderBy(x => x).ToList();
                int rowNumber = 1;
                foreach (RenderedLine line in lines)
                {
                    if (line.Cells.All(c => string.IsNullOrEmpty(c.TextOnPage(1, 1))))
                        continue;
                    foreach (RenderedCell rendered in line.Cells)
                    {
                        IXLCell cell = sheet.Cell(rowNumber, edges.IndexOf((int)Math.Round(rendered.X)) + 1);
                        SetValue(cell, rendered);
                        if (rendered.Font != null)
                        {
                            cell.Style.Font.Bold = rendered.Font.Bold;
                            cell.Style.Font.Italic = rendered.Font.Italic;
                            cell.Style.Font.FontSize = rendered.Font.SizeInPoints;
                        }
                        if (!rendered.BackColor.IsEmpty && rendered.BackColor.A > 0)
                            cell.Style.Fill.BackgroundColor = XLColor.FromColor(rendered.BackColor);
                        if (!rendered.ForeColor.IsEmpty && rendered.ForeColor.ToArgb() != Color.Black.ToArgb())
                            cell.Style.Font.FontColor = XLColor.FromColor(rendered.ForeColor);
                    }
                    rowNumber++;
                }
                sheet.Columns().AdjustToContents();
                workbook.SaveAs(stream);
            }
        }

        /// <summary>Numbers and dates bound without a format are written as such; the rest as text.</summary>
        private static void SetValue(IXLCell cell, RenderedCell rendered)
        {
            object value = rendered.Value;
            if (value != null && ExpressionEvaluator.IsNumber(value) && rendered.Text == Convert.ToString(value, CultureInfo.CurrentCulture))
                cell.Value = Convert.ToDouble(value, CultureInfo.InvariantCulture);
            else if (value is DateTime date && rendered.Text == date.ToString(CultureInfo.CurrentCulture))
                cell.Value = date;
            else
                cell.Value = rendered.TextOnPage(1, 1) ?? string.Empty;
        }

        private static string SheetName(string title)
        {
            string name = new string((title ?? string.Empty).Where(c => "[]:*?/\\".IndexOf(c) < 0).ToArray()).Trim();
            if (name.Length == 0)
                name = "Sheet1";
            return name.Length > 31 ? name.Substring(0, 31) : name;
        }
    }

    internal static class PdfExporter
    {
        // Report units are hundredths of an inch; PDF units are points.
        private const double PointsPerUnit = 0.72;
        private static readonly object FontLock = new object();

        public static void Export(ReportDocument document, Stream stream)
        {
            EnsureFonts();
            double pageWidth = document.PageWidth * PointsPerUnit;
            double pageHeight = document.PageHeight * PointsPerUnit;
            double left = document.Margins.Left * PointsPerUnit;
            double top = Math.Max(document.Margins.Top * PointsPerUnit, 18);
            double bottom = pageHeight - Math.Max(document.Margins.Bottom * PointsPerUnit, 18);
            double contentWidth = pageWidth - left - document.Margins.Right * PointsPerUnit;
            float right = document.Lines.SelectMany(l => l.Cells).Select(c => c.X + c.Width).DefaultIfEmpty(1f).Max();
            double scale = Math.Min(PointsPerUnit, contentWidth / Math.Max(right, 1f));

            List<RenderedLine> margin = document.Lines.Where(l => l.Place == LinePlace.PageTop).ToList();
            List<RenderedLine> reportHeader = document.Lines.Where(l => l.Place == LinePlace.ReportHeader).ToList();
            List<RenderedLine> pageHeader = document.Lines.Where(l => l.Place == LinePlace.PageHeader).ToList();
            List<RenderedLine> footer = document.Lines.Where(l => l.Place == LinePlace.PageBottom).ToList();
            double headerHeight = margin.Concat(pageHeader).Sum(l => l.Height * scale);
            double footerHeight = footer.Sum(l => l.Height * scale);

            // Body lines are split into pages first, so that each page knows the page count.
            List<List<RenderedLine>> pages = new List<List<RenderedLine>> { new List<RenderedLine>() };
            double y = top + headerHeight + reportHeader.Sum(l => l.Height * scale);
            foreach (RenderedLine line in document.Lines.Where(l => l.Place == LinePlace.Body))
            {
                double height = line.Height * scale;
                if (pages[pages.Count - 1].Count > 0 && (line.PageBreakBefore || y + height > bottom - footerHeight))
                {
                    pages.Add(new List<RenderedLine>());
                    y = top + headerHeight;
                }
                pages[pages.Count - 1].Add(line);
                y += height;
            }

            using (PdfDocument pdf = new PdfDocument())
            {
                pdf.Info.Title = document.Title ?? string.Empty;
                for (int i = 0; i < pages.Count; i++)
                {
                    PdfPage page = pdf.AddPage();
                    page.Width = XUnit.FromPoint(pageWidth);
                    page.Height = XUnit.FromPoint(pageHeight);
                    using (XGraphics graphics = XGraphics.FromPdfPage(page))
                    {
                        double lineY = top;
                        IEnumerable<RenderedLine> first = i == 0 ? margin.Concat(reportHeader) : margin;
                        foreach (RenderedLine line in first.Concat(pageHeader).Concat(pages[i]))
                            lineY = DrawLine(graphics, line, left, lineY, scale, i + 1, pages.Count);
                        lineY = bottom - footerHeight;
                        foreach (RenderedLine line in footer)
                            lineY = DrawLine(graphics, line, left, lineY, scale, i + 1, pages.Count);
                    }
                }
                pdf.Save(stream, false);
            }
        }

        private static double DrawLine(XGraphics graphics, RenderedLine line, double left, double y, double scale, int pageNumber, int pageCount)
        {
            double height = line.Height * scale;
            foreach (RenderedCell cell in line.Cells)
            {
                XRect rect = new XRect(left + cell.X * scale, y, Math.Max(cell.Width * scale, 1), Math.Max(height, 1));
                if (!cell.BackColor.IsEmpty && cell.BackColor.A > 0)
                    graphics.DrawRectangle(new XSolidBrush(XColor.FromArgb(cell.BackColor.ToArgb())), rect);
                DrawBorders(graphics, cell, rect);
                string text = cell.TextOnPage(pageNumber, pageCount);
                if (string.IsNullOrEmpty(text))
                    continue;
                DevExpress.Drawing.DXFont font = cell.Font ?? new DevExpress.Drawing.DXFont("Arial", 9.75f);
                XFontStyle style = (font.Bold ? XFontStyle.Bold : XFontStyle.Regular) | (font.Italic ? XFontStyle.Italic : XFontStyle.Regular);
                XFont pdfFont = new XFont(font.Name, Math.Max(font.SizeInPoints * scale / PointsPerUnit, 4), style);
                XRect textRect = new XRect(rect.X + 2, rect.Y, Math.Max(rect.Width - 4, 1), rect.Height);
                graphics.Save();
                graphics.IntersectClip(rect);
                // Text is drawn on a single line and clipped to the cell, with line breaks turned
                // into spaces. DevExpress instead wraps a label's text onto further lines when its
                // WordWrap is on, which is the default.
                graphics.DrawString(text.Replace("\r", string.Empty).Replace('\n', ' '), pdfFont, new XSolidBrush(XColor.FromArgb(cell.ForeColor.ToArgb())), textRect, Alignment(cell.Alignment));
                graphics.Restore();
            }
            return y + height;
        }

        private static void DrawBorders(XGraphics graphics, RenderedCell cell, XRect rect)
        {
            if (cell.Borders == BorderSide.None)
                return;
            XPen pen = new XPen(XColor.FromArgb(cell.BorderColor.ToArgb()), 0.5);
            if ((cell.Borders & BorderSide.Left) != 0)
                graphics.DrawLine(pen, rect.Left, rect.Top, rect.Left, rect.Bottom);
            if ((cell.Borders & BorderSide.Right) != 0)
                graphics.DrawLine(pen, rect.Right, rect.Top, rect.Right, rect.Bottom);
            if ((cell.Borders & BorderSide.Top) != 0)
                graphics.DrawLine(pen, rect.Left, rect.Top, rect.Right, rect.Top);
            if ((cell.Borders & BorderSide.Bottom) != 0)
                graphics.DrawLine(pen, rect.Left, rect.Bottom, rect.Right, rect.Bottom);
        }

        private static XStringFormat Alignment(TextAlignment alignment)
        {
            switch (alignment)
            {
                case TextAlignment.TopCenter:
                    return XStringFormats.TopCenter;
                case TextAlignment.TopRight:
                    return new XStringFormat { Alignment = XStringAlignment.Far, LineAlignment = XLineAlignment.Near };
                // Justified alignments are drawn left-aligned here, while DevExpress justifies the
                // text across the cell.
                case TextAlignment.MiddleLeft:
                case TextAlignment.MiddleJustify:
                    return XStringFormats.CenterLeft;
                case TextAlignment.MiddleCenter:
                    return XStringFormats.Center;
                case TextAlignment.MiddleRight:
                    return XStringFormats.CenterRight;
                case TextAlignment.BottomLeft:
                case TextAlignment.BottomJustify:
                    return XStringFormats.BottomLeft;
                case TextAlignment.BottomCenter:
                    return XStringFormats.BottomCenter;
                case TextAlignment.BottomRight:
                    return XStringFormats.BottomRight;
                default:
                    return XStringFormats.TopLeft;
            }
        }

        private static bool _fontsChosen;

        /// <summary>Fonts come from the machine's font folders: any family the reports name is drawn
        /// with one installed sans-serif family, in its regular, bold, italic and bold italic faces.
        /// PdfSharpCore lets the resolver change only before its first use, so when another part of
        /// the program already drew PDF text, its resolver stays.</summary>
        private static void EnsureFonts()
        {
            lock (FontLock)
            {
                if (_fontsChosen)
                    return;
                _fontsChosen = true;
                try
                {
                    GlobalFontSettings.FontResolver = new InstalledFontResolver();
                }
                catch (InvalidOperationException)
                {
                }
            }
        }

        private sealed class InstalledFontResolver : IFontResolver
        {
            private static readonly string[] Folders =
            {
                "/usr/share/fonts",
                "/usr/local/share/fonts",
                Environment.GetFolderPath(Environment.SpecialFolder.Fonts)
            };

            private static readonly string[][] Faces =
            {
                new[] { "DejaVuSans.ttf", "LiberationSans-Regular.ttf", "arial.ttf" },
                new[] { "DejaVuSans-Bold.ttf", "LiberationSans-Bold.ttf", "arialbd.ttf" },
                new[] { "DejaVuSans-Oblique.ttf", "LiberationSans-Italic.ttf", "ariali.ttf" },
                new[] { "DejaVuSans-BoldOblique.ttf", "LiberationSans-BoldItalic.ttf", "arialbi.ttf" }
            };

            private readonly Dictionary<string, byte[]> _loaded = new Dictionary<string, byte[]>();

            public string DefaultFontName => "Arial";

            public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
            {
                return new FontResolverInfo("face" + ((isBold ? 1 : 0) + (isItalic ? 2 : 0)));
            }

            public byte[] GetFont(string faceName)
            {
                lock (_loaded)
                {
                    byte[] data;
                    if (_loaded.TryGetValue(faceName, out data))
                        return data;
                    int face = int.Parse(faceName.Substring(4), CultureInfo.InvariantCulture);
                    string path = Faces[face].Concat(Faces[0]).Select(Find).FirstOrDefault(p => p != null);
                    if (path == null)
                        throw new FileNotFoundException("No TrueType font (DejaVu Sans, Liberation Sans or Arial) is installed for the PDF export.");
                    data = File.ReadAllBytes(path);
                    _loaded[faceName] = data;
                    return data;
                }
            }

            private static string Find(string fileName)
            {
                foreach (string folder in Folders.Where(f => !string.IsNullOrEmpty(f) && Directory.Exists(f)))
                {
                    string path = Directory.EnumerateFiles(folder, "*.ttf", SearchOption.AllDirectories)
                        .FirstOrDefault(f => string.Equals(Path.GetFileName(f), fileName, StringComparison.OrdinalIgnoreCase));
                    if (path != null)
                        return path;
                }
                return null;
            }
        }
    }

    internal static class HtmlExporter
    {
        // Report units are hundredths of an inch; CSS pixels are 1/96 inch.
        private const double PixelsPerUnit = 0.96;

        public static string Export(ReportDocument document)
        {
            StringBuilder html = new StringBuilder();
            double width = document.Lines.SelectMany(l => l.Cells).Select(c => c.X + c.Width).DefaultIfEmpty(0f).Max() * PixelsPerUnit;
            html.Append("<div class=\"xr-report\" style=\"font-family:Arial,sans-serif;width:").Append(Px(width)).Append("\">");
            IEnumerable<RenderedLine> lines = document.Ordered;
            foreach (RenderedLine line in lines)
            {
                html.Append("<div style=\"position:relative;height:").Append(Px(line.Height * PixelsPerUnit)).Append("\">");
                foreach (RenderedCell cell in line.Cells)
                {
                    html.Append("<div style=\"position:absolute;overflow:hidden;white-space:nowrap;box-sizing:border-box;padding:0 2px;height:100%;left:")
                        .Append(Px(cell.X * PixelsPerUnit)).Append(";width:").Append(Px(cell.Width * PixelsPerUnit))
                        .Append(";text-align:").Append(TextAlign(cell.Alignment));
                    if (cell.Font != null)
                    {
                        html.Append(";font-size:").Append(cell.Font.SizeInPoints.ToString("0.##", CultureInfo.InvariantCulture)).Append("pt");
                        if (cell.Font.Bold)
                            html.Append(";font-weight:bold");
                        if (cell.Font.Italic)
                            html.Append(";font-style:italic");
                    }
                    if (!cell.BackColor.IsEmpty && cell.BackColor.A > 0)
                        html.Append(";background:").Append(ColorTranslator.ToHtml(Color.FromArgb(cell.BackColor.ToArgb())));
                    html.Append(";color:").Append(ColorTranslator.ToHtml(Color.FromArgb(cell.ForeColor.ToArgb())));
                    Border(html, cell, BorderSide.Left, "left");
                    Border(html, cell, BorderSide.Right, "right");
                    Border(html, cell, BorderSide.Top, "top");
                    Border(html, cell, BorderSide.Bottom, "bottom");
                    html.Append("\">").Append(WebUtility.HtmlEncode(cell.TextOnPage(1, 1) ?? string.Empty)).Append("</div>");
                }
                html.Append("</div>");
            }
            html.Append("</div>");
            return html.ToString();
        }

        private static void Border(StringBuilder html, RenderedCell cell, BorderSide side, string name)
        {
            if ((cell.Borders & side) != 0)
                html.Append(";border-").Append(name).Append(":1px solid ").Append(ColorTranslator.ToHtml(Color.FromArgb(cell.BorderColor.ToArgb())));
        }

        private static string Px(double value)
        {
            return value.ToString("0.#", CultureInfo.InvariantCulture) + "px";
        }

        private static string TextAlign(TextAlignment alignment)
        {
            string name = alignment.ToString();
            if (name.EndsWith("Center", StringComparison.Ordinal))
                return "center";
            if (name.EndsWith("Right", StringComparison.Ordinal))
                return "right";
            if (name.EndsWith("Justify", StringComparison.Ordinal))
                return "justify";
            return "left";
        }
    }
}

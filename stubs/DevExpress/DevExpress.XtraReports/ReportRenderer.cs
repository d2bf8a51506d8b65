// Part of the XtraReports stand-in: runs a report over its data and lays its bands out one after
// another (no layout engine): report header, page header, group headers, a detail band per row
// with its detail reports, group footers, report footer, page footer. It raises
// DataSourceRowChanged, BeforePrint and PrintOnPage, applies expression bindings and "[field]"
// placeholders, and gives the exporters lines of positioned text cells.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using DevExpress.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraReports
{
    /// <summary>Where a line goes: the top margin and page header repeat on every page, the report
    /// header comes between them on the first page, the page footer and bottom margin close each page.</summary>
    internal enum LinePlace
    {
        PageTop,
        ReportHeader,
        PageHeader,
        Body,
        PageBottom
    }

    internal sealed class RenderedCell
    {
        public float X;
        public float Width;
        public string Text;
        public object Value;
        public DXFont Font;
        public Color BackColor;
        public Color ForeColor;
        public Color BorderColor;
        public BorderSide Borders;
        public TextAlignment Alignment;
        public PageInfo? PageInfo;
        public string Format;

        /// <summary>The text to show on a page; page numbers are known only to the exporter.</summary>
        public string TextOnPage(int pageNumber, int pageCount)
        {
            if (PageInfo == null)
                return Text;
            switch (PageInfo.Value)
            {
                case XtraPrinting.PageInfo.DateTime:
                    return string.Format(CultureInfo.CurrentCulture, string.IsNullOrEmpty(Format) ? "{0}" : Format, DateTime.Now);
                case XtraPrinting.PageInfo.PageNumber:
                    return string.Format(CultureInfo.CurrentCulture, string.IsNullOrEmpty(Format) ? "{0}" : Format, pageNumber);
                case XtraPrinting.PageInfo.NumberOfTotal:
                    return string.Format(CultureInfo.CurrentCulture, string.IsNullOrEmpty(Format) ? "{0} / {1}" : Format, pageNumber, pageCount);
                case XtraPrinting.PageInfo.UserName:
                    return Environment.UserName;
                default:
                    return Text;
            }
        }
    }

    internal sealed class RenderedLine
    {
        public readonly List<RenderedCell> Cells = new List<RenderedCell>();
        public float Height;
        public LinePlace Place;
        public bool PageBreakBefore;
    }

    internal sealed class ReportDocument
    {
        public readonly List<RenderedLine> Lines = new List<RenderedLine>();
        public string Title;

        /// <summary>The lines in reading order: top margin, report header, page header, body, bottom.</summary>
        public IEnumerable<RenderedLine> Ordered => Lines.OrderBy(l => (int)l.Place);
        public float PageWidth;
        public float PageHeight;
        public DXMargins Margins;
    }

    internal sealed class ReportRenderer
    {
        private static readonly Regex FieldToken = new Regex(@"\[([^\[\]]+)\]");
        private static readonly Regex FieldName = new Regex(@"^[\w\s.^]+$");

        private readonly XtraReport _report;
        private readonly ReportDocument _document = new ReportDocument();
        private bool _breakPending;

        public ReportRenderer(XtraReport report)
        {
            _report = report;
        }

        /// <summary>
        /// The bands are laid out as one flat list of lines, with no pages at all. XtraReports'
        /// document creation paginates the report instead. Page numbers and page counts are left to
        /// the exporter.
        /// </summary>
        public ReportDocument Render()
        {
            _document.Title = !string.IsNullOrEmpty(_report.DisplayName) ? _report.DisplayName : _report.Name;
            _document.PageWidth = _report.PageWidth;
            _document.PageHeight = _report.PageHeight;
            _document.Margins = _report.Margins ?? new DXMargins();

            List<object> rows = RowsOf(_report, null);
            _report.SetRows(rows);
            object first = rows.FirstOrDefault();
            foreach (TopMarginBand band in _report.Bands.OfType<TopMarginBand>())
                PrintBand(band, first, rows, LinePlace.PageTop);
            foreach (PageHeaderBand band in _report.Bands.OfType<PageHeaderBand>())
                PrintBand(band, first, rows, LinePlace.PageHeader);
            PrintReport(_report, rows);
            foreach (PageFooterBand band in _report.Bands.OfType<PageFooterBand>())
                PrintBand(band, rows.LastOrDefault(), rows, LinePlace.PageBottom);
            foreach (BottomMarginBand band in _report.Bands.OfType<BottomMarginBand>())
                PrintBand(band, rows.LastOrDefault(), rows, LinePlace.PageBottom);
            return _document;
        }

        /// <summary>A report without a data source prints its detail band once, with no row.</summary>
        private static List<object> RowsOf(XtraReportBase report, object parentRow)
        {
            if (report.DataSource != null)
                return DataFields.GetRows(report.DataSource, report.DataMember);
            if (report is DetailReportBand)
            {
                if (parentRow == null || string.IsNullOrEmpty(report.DataMember))
                    return new List<object>();
                string member = report.DataMember.Substring(report.DataMember.LastIndexOf('.') + 1);
                return DataFields.GetRows(DataFields.GetValue(parentRow, member), null);
            }
            return new List<object> { null };
        }

        private void PrintReport(XtraReportBase report, List<object> rows)
        {
            List<GroupHeaderBand> headers = report.Bands.OfType<GroupHeaderBand>().OrderByDescending(b => b.Level).ToList();
            List<GroupFooterBand> footers = report.Bands.OfType<GroupFooterBand>().ToList();
            DetailBand detail = report.Bands.OfType<DetailBand>().FirstOrDefault();

            rows = Sort(rows, headers.SelectMany(h => h.GroupFields).Concat(detail?.SortFields ?? Enumerable.Empty<GroupField>()).ToList());
            report.SetRows(rows);
            List<object> realRows = rows.Where(r => r != null).ToList();

            foreach (ReportHeaderBand band in report.Bands.OfType<ReportHeaderBand>())
                PrintBand(band, rows.FirstOrDefault(), realRows, report == _report ? LinePlace.ReportHeader : LinePlace.Body);

            // Each group level keeps the key of its open group and the rows it holds so far.
            object[][] openKeys = new object[headers.Count][];
            List<object>[] groupRows = new List<object>[headers.Count];
            for (int i = 0; i < rows.Count; i++)
            {
                object row = rows[i];
                int changedLevel = headers.Count;
                for (int level = 0; level < headers.Count; level++)
                {
                    object[] key = headers[level].GroupFields.Select(f => DataFields.GetValue(row, f.FieldName)).ToArray();
                    if (openKeys[level] == null || !key.SequenceEqual(openKeys[level]))
                    {
                        changedLevel = level;
                        break;
                    }
                }
                if (i > 0 && changedLevel < headers.Count)
                    CloseGroups(footers, headers, groupRows, changedLevel, rows[i - 1]);
                report.MoveTo(i);
                for (int level = changedLevel; level < headers.Count; level++)
                {
                    openKeys[level] = headers[level].GroupFields.Select(f => DataFields.GetValue(row, f.FieldName)).ToArray();
                    groupRows[level] = rows.Skip(i).TakeWhile(r => headers.Take(level + 1).All(h => h.GroupFields.All(f => Equals(DataFields.GetValue(r, f.FieldName), DataFields.GetValue(row, f.FieldName))))).Where(r => r != null).ToList();
                    PrintBand(headers[level], row, groupRows[level], LinePlace.Body);
                }
                if (detail != null)
                    PrintBand(detail, row, row == null ? new List<object>() : new List<object> { row }, LinePlace.Body, i);
                foreach (DetailReportBand detailReport in report.Bands.OfType<DetailReportBand>().OrderBy(b => b.Level))
                {
                    if (!detailReport.Visible)
                        continue;
                    List<object> detailRows = RowsOf(detailReport, row);
                    detailReport.SetRows(detailRows);
                    PrintReport(detailReport, detailRows);
                }
            }
            if (rows.Count > 0)
                CloseGroups(footers, headers, groupRows, 0, rows[rows.Count - 1]);

            foreach (ReportFooterBand band in report.Bands.OfType<ReportFooterBand>())
                PrintBand(band, rows.LastOrDefault(), realRows, LinePlace.Body);
        }

        /// <summary>Prints the footers of the groups from the innermost level out to fromLevel.</summary>
        private void CloseGroups(List<GroupFooterBand> footers, List<GroupHeaderBand> headers, List<object>[] groupRows, int fromLevel, object lastRow)
        {
            for (int level = headers.Count - 1; level >= fromLevel; level--)
            {
                foreach (GroupFooterBand footer in footers.Where(f => f.Level == headers[level].Level))
                    PrintBand(footer, lastRow, groupRows[level] ?? new List<object>(), LinePlace.Body);
            }
        }

        private static List<object> Sort(List<object> rows, List<GroupField> fields)
        {
            fields = fields.Where(f => f.SortOrder != XRColumnSortOrder.None && !string.IsNullOrEmpty(f.FieldName)).ToList();
            if (fields.Count == 0 || rows.Any(r => r == null))
                return rows;
            IOrderedEnumerable<object> ordered = null;
            foreach (GroupField field in fields)
            {
                Func<object, object> key = r => DataFields.GetValue(r, field.FieldName);
                bool descending = field.SortOrder == XRColumnSortOrder.Descending;
                if (ordered == null)
                    ordered = descending ? rows.OrderByDescending(key, Comparer<object>.Default) : rows.OrderBy(key, Comparer<object>.Default);
                else
                    ordered = descending ? ordered.ThenByDescending(key, Comparer<object>.Default) : ordered.ThenBy(key, Comparer<object>.Default);
            }
            return ordered.ToList();
        }

        private sealed class Placed
        {
            public float Y;
            public float Height;
            public RenderedCell Cell;
        }

        private void PrintBand(Band band, object row, IList<object> scopeRows, LinePlace place, int rowIndex = 0)
        {
            EvaluationContext context = new EvaluationContext { Row = row, ScopeRows = scopeRows, Report = _report };
            if (!Prepare(band, context))
                return;
            // BeforeBandExceptFirstEntry skips the break here only while the document has no lines
            // yet. XtraReports skips it on the band's own first entry, wherever that entry falls.
            if (band.PageBreak == PageBreak.BeforeBand || (band.PageBreak == PageBreak.BeforeBandExceptFirstEntry && _document.Lines.Count > 0))
                _breakPending = true;

            List<Placed> placed = new List<Placed>();
            foreach (XRControl control in band.Controls)
                Collect(control, 0f, 0f, context, rowIndex, placed);

            float lineTop = 0f;
            float lineBottom = 0f;
            RenderedLine line = null;
            foreach (Placed item in placed.OrderBy(p => p.Y).ThenBy(p => p.Cell.X))
            {
                if (line == null || item.Y >= lineBottom - 0.5f)
                {
                    line = new RenderedLine { Place = place, PageBreakBefore = _breakPending };
                    _breakPending = false;
                    _document.Lines.Add(line);
                    lineTop = item.Y;
                    lineBottom = item.Y + Math.Max(item.Height, 1f);
                }
                line.Cells.Add(item.Cell);
                line.Height = Math.Max(line.Height, item.Y + item.Height - lineTop);
            }
            // AfterBandExceptLastEntry sets a pending break after every entry here, the last one
            // included. XtraReports leaves out the break after the band's last entry.
            if (band.PageBreak == PageBreak.AfterBand || band.PageBreak == PageBreak.AfterBandExceptLastEntry)
                _breakPending = true;
        }

        /// <summary>Applies the control's expression bindings, then raises BeforePrint and PrintOnPage;
        /// false when a handler cancels printing or the control is hidden.</summary>
        private static bool Prepare(XRControl control, EvaluationContext context)
        {
            foreach (ExpressionBinding binding in control.ExpressionBindings.ToList())
            {
                if (!string.IsNullOrEmpty(binding.EventName) && !string.Equals(binding.EventName, "BeforePrint", StringComparison.OrdinalIgnoreCase))
                    continue;
                object value;
                if (ExpressionEvaluator.TryEvaluate(binding.Expression, context, out value))
                    SetProperty(control, binding.PropertyName, value);
            }
            CancelEventArgs e = new CancelEventArgs();
            control.OnBeforePrint(e);
            if (e.Cancel || !control.Visible)
                return false;
            // PrintOnPage is raised once per print, always with page index 0 and page count 1.
            // XtraReports raises it with the real page index and page count of the page where the
            // control lands.
            control.OnPrintOnPage(new PrintOnPageEventArgs(0, 1));
            return control.Visible;
        }

        private static void SetProperty(XRControl control, string propertyName, object value)
        {
            if (string.Equals(propertyName, "Text", StringComparison.OrdinalIgnoreCase))
            {
                control.Text = Format(value, control.TextFormatString);
                control.BoundValue = value;
                return;
            }
            PropertyInfo property = control.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (property == null || !property.CanWrite)
                return;
            if (value == null || property.PropertyType.IsInstanceOfType(value))
            {
                property.SetValue(control, value, null);
                return;
            }
            TypeConverter converter = TypeDescriptor.GetConverter(property.PropertyType);
            if (converter.CanConvertFrom(value.GetType()))
                property.SetValue(control, converter.ConvertFrom(null, CultureInfo.InvariantCulture, value), null);
            else
                property.SetValue(control, Convert.ChangeType(value, property.PropertyType, CultureInfo.InvariantCulture), null);
        }

        private void Collect(XRControl control, float originX, float originY, EvaluationContext context, int rowIndex, List<Placed> placed)
        {
            control.BoundValue = null;
            if (!Prepare(control, context))
                return;
            float x = originX + control.LocationFloat.X;
            float y = originY + control.LocationFloat.Y;

            if (control is XRTable table)
            {
                List<XRTableRow> tableRows = table.Rows.ToList();
                double rowWeights = tableRows.Sum(r => r.Weight > 0 ? r.Weight : 1d);
                float rowY = y;
                foreach (XRTableRow tableRow in tableRows)
                {
                    float rowHeight = (float)(table.HeightF * (tableRow.Weight > 0 ? tableRow.Weight : 1d) / rowWeights);
                    tableRow.BoundValue = null;
                    if (Prepare(tableRow, context))
                    {
                        List<XRTableCell> cells = tableRow.Cells.ToList();
                        double cellWeights = cells.Sum(c => c.Weight > 0 ? c.Weight : 1d);
                        float cellX = x;
                        foreach (XRTableCell cell in cells)
                        {
                            float cellWidth = (float)(table.WidthF * (cell.Weight > 0 ? cell.Weight : 1d) / cellWeights);
                            cell.BoundValue = null;
                            if (Prepare(cell, context))
                                placed.Add(new Placed { Y = rowY, Height = rowHeight, Cell = CellOf(cell, cellX, cellWidth, context, rowIndex) });
                            cellX += cellWidth;
                        }
                    }
                    rowY += rowHeight;
                }
                return;
            }
            if (control is XRPageBreak)
            {
                _breakPending = true;
                return;
            }
            if (control is XRLabel || control is XRRichText)
            {
                placed.Add(new Placed { Y = y, Height = control.HeightF, Cell = CellOf(control, x, control.WidthF, context, rowIndex) });
                return;
            }
            foreach (XRControl child in control.Controls)
                Collect(child, x, y, context, rowIndex, placed);
        }

        private RenderedCell CellOf(XRControl control, float x, float width, EvaluationContext context, int rowIndex)
        {
            XRControlStyle style = _report.StyleSheet[control.StyleName];
            string rowStyle = rowIndex % 2 == 1 ? FindUp(control, c => c.OddStyleName) : FindUp(control, c => c.EvenStyleName);
            XRControlStyle rowLook = _report.StyleSheet[rowStyle];
            StylePriority priority = control.StylePriority;

            RenderedCell cell = new RenderedCell
            {
                X = x,
                Width = width,
                Font = Pick(priority.UseFont, rowLook?.Font, style?.Font, control.Font),
                BackColor = Pick(priority.UseBackColor, rowLook?.BackColor ?? Color.Empty, style?.BackColor ?? Color.Empty, control.BackColor),
                ForeColor = Pick(priority.UseForeColor, Color.Empty, style?.ForeColor ?? Color.Empty, control.ForeColor),
                BorderColor = Pick(priority.UseBorderColor, Color.Empty, style?.BorderColor ?? Color.Empty, control.BorderColor),
                Borders = priority.UseBorders && style != null && style.Borders != BorderSide.None ? style.Borders : control.Borders,
                Alignment = control.TextAlignment
            };

            if (control is XRPageInfo pageInfo && pageInfo.PageInfo != XtraPrinting.PageInfo.None)
            {
                cell.PageInfo = pageInfo.PageInfo;
                cell.Format = !string.IsNullOrEmpty(pageInfo.TextFormatString) ? pageInfo.TextFormatString : pageInfo.Format;
                cell.Text = cell.TextOnPage(1, 1);
                return cell;
            }
            if (control is XRRichText richText)
            {
                cell.Text = Regex.Replace(richText.Html ?? richText.Text ?? string.Empty, "<[^>]*>", string.Empty).Trim();
                return cell;
            }

            object value;
            cell.Text = Bind(control, context, out value);
            cell.Value = value;
            return cell;
        }

        private static string FindUp(XRControl control, Func<XRControl, string> name)
        {
            for (XRControl current = control; current != null && !(current is Band); current = current.Parent)
            {
                if (!string.IsNullOrEmpty(name(current)))
                    return name(current);
            }
            return null;
        }

        private static T Pick<T>(bool useStyle, T rowStyleValue, T styleValue, T ownValue) where T : class
        {
            if (useStyle && rowStyleValue != null)
                return rowStyleValue;
            if (useStyle && styleValue != null)
                return styleValue;
            return ownValue;
        }

        private static Color Pick(bool useStyle, Color rowStyleValue, Color styleValue, Color ownValue)
        {
            if (useStyle && !rowStyleValue.IsEmpty)
                return rowStyleValue;
            if (useStyle && !styleValue.IsEmpty)
                return styleValue;
            return ownValue;
        }

        /// <summary>The control's text with its "[field]" placeholders filled from the current row
        /// (or summed over the band's rows for a summary); value is the bound value when the text is
        /// a single placeholder.</summary>
        private static string Bind(XRControl control, EvaluationContext context, out object value)
        {
            value = control.BoundValue;
            string text = control.Text ?? string.Empty;
            if (value != null)
                return text;

            MatchCollection tokens = FieldToken.Matches(text);
            if (tokens.Count == 0)
                return text;
            XRSummary summary = (control as XRLabel)?.Summary;
            bool single = tokens.Count == 1 && tokens[0].Value == text.Trim();
            object singleValue = null;
            string result = FieldToken.Replace(text, match =>
            {
                string field = match.Groups[1].Value.Trim();
                // [field!format]: the field shown with a .NET format string (e.g. [date!dd-MM-yyyy]).
                int bang = field.IndexOf('!');
                if (bang > 0 && FieldName.IsMatch(field.Substring(0, bang)) && ExpressionEvaluator.TryEvaluate("[" + field.Substring(0, bang) + "]", context, out object formatted))
                    return Format(formatted, "{0:" + field.Substring(bang + 1) + "}");
                if (!FieldName.IsMatch(field))
                    return match.Value;
                object fieldValue;
                if (summary != null && summary.Running != SummaryRunning.None)
                {
                    List<object> values = (context.ScopeRows ?? new List<object>()).Select(r => DataFields.GetValue(r, field)).Where(v => v != null).ToList();
                    fieldValue = ExpressionEvaluator.Summarize(summary.Func.ToString().ToLowerInvariant(), values);
                }
                else if (!ExpressionEvaluator.TryEvaluate(match.Value, context, out fieldValue))
                {
                    return match.Value;
                }
                singleValue = fieldValue;
                string format = single ? control.TextFormatString ?? summary?.FormatString : null;
                return Format(fieldValue, format);
            });
            if (single)
                value = singleValue;
            return result;
        }

        internal static string Format(object value, string format)
        {
            if (value == null)
                return string.Empty;
            if (!string.IsNullOrEmpty(format))
            {
                try
                {
                    return string.Format(CultureInfo.CurrentCulture, format, value);
                }
                catch (FormatException)
                {
                }
            }
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }
    }
}

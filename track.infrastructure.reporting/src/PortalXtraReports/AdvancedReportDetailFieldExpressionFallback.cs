/*
 * Fills blank text in detail-band controls whose Text is bound to a single "[Field]" expression,
 * by reading that property from the current row through reflection. WireDetailFieldFallback finds
 * detail bands at the top level and directly inside DetailReportBand bands. For each band it
 * collects the controls and property paths once, then attaches a BeforePrint handler. For every
 * row of the expected type, the handler clears text it wrote for the previous row and then writes
 * resolved values into controls that are still blank. The collected bindings and the dictionary of
 * written values are shared with the handler as captured locals, one set per band.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using DevExpress.XtraReports.UI;

namespace track.infrastructure.reporting.PortalXtraReports
{
    /// <summary>
    /// Fallback para campos DataBinding "[FieldName]" nas bandas de detalhe dos relatorios avancados:
    /// preenche o texto vazio a partir da linha corrente.
    /// </summary>
    public static class AdvancedReportDetailFieldExpressionFallback
    {
        // Captura PropertyName de DataBinding/Expression no formato [Campo] e [Campo.SubCampo].
        private static readonly Regex DetailFieldExpressionPattern = new Regex(
            @"^\[([^\]]+)\]$",
            RegexOptions.Compiled | RegexOptions.CultureInvariant);

        public static void WireDetailFieldFallback(XtraReport report, Type detailRowType)
        {
            // A null report or a null row type makes wiring a no-op.
            if (report == null || detailRowType == null)
            {
                return;
            }

            foreach (DetailBand detailBand in FindDetailBands(report))
            {
                WireDetailBandFieldFallback(detailBand, detailRowType);
            }
        }

        private static IEnumerable<DetailBand> FindDetailBands(XtraReport report)
        {
            foreach (Band band in report.Bands)
            {
                if (band is DetailBand detailBand)
                {
                    yield return detailBand;
                }

                // Only direct children of a DetailReportBand are checked, so detail bands nested
                // deeper than one level are not wired.
                if (!(band is DetailReportBand detailReportBand))
                {
                    continue;
                }

                foreach (Band child in detailReportBand.Bands)
                {
                    if (child is DetailBand childDetail)
                    {
                        yield return childDetail;
                    }
                }
            }
        }

        /// <summary>
        /// The bindings are gathered once here, and the handler later matches controls to them by
        /// reference only.
        /// </summary>
        private static void WireDetailBandFieldFallback(DetailBand detailBand, Type detailRowType)
        {
            List<DetailFieldBinding> fieldBindings = new List<DetailFieldBinding>();
            foreach (XRControl control in AdvancedReportLayoutScanner.EnumerateBandControls(detailBand))
            {
                fieldBindings.AddRange(CollectDetailFieldBindings(control));
            }

            // A band with no qualifying "[Field]" Text binding gets no handler at all.
            if (fieldBindings.Count == 0)
            {
                return;
            }

            // Values written for the previous row, so they are not mistaken for bound text.
            Dictionary<XRControl, string> writtenValues = new Dictionary<XRControl, string>();

            detailBand.BeforePrint -= OnBeforePrint;
            detailBand.BeforePrint += OnBeforePrint;

            void OnBeforePrint(object sender, EventArgs e)
            {
                DetailBand band = sender as DetailBand;
                if (band == null)
                {
                    return;
                }

                object currentRow = band.Report.GetCurrentRow();
                // Rows of any other type are ignored, so their controls keep whatever text the
                // report engine produced.
                if (currentRow == null || !detailRowType.IsInstanceOfType(currentRow))
                {
                    return;
                }

                // Text still holding a value written for an earlier row is cleared before filling.
                foreach (KeyValuePair<XRControl, string> written in writtenValues)
                {
                    // Text is cleared only if it still equals the value written earlier. For
                    // example, if "5" was written for row 1 and row 2 leaves "5" in place, it is
                    // blanked and then refilled from row 2. A different engine-bound value is
                    // kept.
                    if (string.Equals(ReadControlText(written.Key), written.Value, StringComparison.Ordinal))
                    {
                        WriteControlText(written.Key, string.Empty);
                    }
                }

                writtenValues.Clear();

                foreach (XRControl control in AdvancedReportLayoutScanner.EnumerateBandControls(band))
                {
                    foreach (DetailFieldBinding binding in fieldBindings)
                    {
                        if (!ReferenceEquals(binding.Control, control))
                        {
                            continue;
                        }

                        // Non-blank text means the engine's binding produced a value, and the
                        // fallback fills only blanks.
                        if (!string.IsNullOrWhiteSpace(ReadControlText(control)))
                        {
                            continue;
                        }

                        string resolvedValue = ResolvePropertyPath(currentRow, binding.PropertyPath);
                        // A blank resolved value is neither written nor recorded, so nothing is
                        // cleared for that control on the next row.
                        if (!string.IsNullOrWhiteSpace(resolvedValue))
                        {
                            WriteControlText(control, resolvedValue);
                            writtenValues[control] = resolvedValue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks at both the expression bindings and the raw Text. A control whose expression and
        /// Text both hold "[Field]" yields two entries, and the second one is skipped once the
        /// first has filled the text.
        /// </summary>
        private static List<DetailFieldBinding> CollectDetailFieldBindings(XRControl control)
        {
            List<DetailFieldBinding> bindings = new List<DetailFieldBinding>();
            foreach (ExpressionBinding binding in control.ExpressionBindings)
            {
                TryAddFieldBinding(bindings, control, binding.PropertyName, binding.Expression);
            }

            TryAddFieldBinding(bindings, control, "Text", control.Text);
            return bindings;
        }

        private static void TryAddFieldBinding(
            ICollection<DetailFieldBinding> bindings,
            XRControl control,
            string targetPropertyName,
            string expression)
        {
            // Bindings that target any property other than Text are ignored.
            if (!string.Equals(targetPropertyName, "Text", StringComparison.Ordinal))
            {
                return;
            }

            string normalized = expression?.Trim() ?? string.Empty;
            // The pattern must match the whole trimmed string with one bracket pair. "[Name]" and
            // "[Employee.Name]" qualify, while "[A] + [B]" and "Total: [A]" do not. A null
            // expression becomes empty and fails the match.
            Match match = DetailFieldExpressionPattern.Match(normalized);
            if (!match.Success)
            {
                return;
            }

            string propertyPath = match.Groups[1].Value;
            // Paths starting with "^." or "Parameters." are not properties of the current row, so
            // they are skipped.
            if (propertyPath.StartsWith("^.", StringComparison.Ordinal) ||
                propertyPath.StartsWith("Parameters.", StringComparison.Ordinal))
            {
                return;
            }

            bindings.Add(new DetailFieldBinding(control, propertyPath));
        }

        private static string ReadControlText(XRControl control)
        {
            return control switch
            {
                XRTableCell tableCell => tableCell.Text,
                XRLabel label => label.Text,
                _ => control.Text
            };
        }

        private static void WriteControlText(XRControl control, string value)
        {
            switch (control)
            {
                case XRTableCell tableCell:
                    tableCell.Text = value;
                    break;
                case XRLabel label:
                    label.Text = value;
                    break;
                default:
                    control.Text = value;
                    break;
            }
        }

        /// <summary>
        /// Walks the dot-separated path over public instance properties, ignoring case, so
        /// "employee.name" reads Employee and then Name. A null intermediate value or a missing
        /// property returns an empty string. A DateTime is rendered as day-month-year with dashes,
        /// and other values are converted with the invariant culture, so a decimal 1.5 becomes
        /// "1.5".
        /// </summary>
        private static string ResolvePropertyPath(object instance, string propertyPath)
        {
            object current = instance;
            string[] chunks = propertyPath.Split('.');
            foreach (string chunk in chunks)
            {
                if (current == null)
                {
                    return string.Empty;
                }

                PropertyInfo property = current.GetType().GetProperty(
                    chunk,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase);
                if (property == null)
                {
                    return string.Empty;
                }

                current = property.GetValue(current);
            }

            if (current is DateTime dt)
            {
                return dt.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture);
            }

            return Convert.ToString(current, CultureInfo.InvariantCulture) ?? string.Empty;
        }

        /// <summary>
        /// Pairs a detail control with the property path taken from its "[Field]" expression.
        /// </summary>
        private sealed class DetailFieldBinding
        {
            public DetailFieldBinding(XRControl control, string propertyPath)
            {
                Control = control;
                PropertyPath = propertyPath;
            }

            public XRControl Control { get; }
            public string PropertyPath { get; }
        }
    }
}

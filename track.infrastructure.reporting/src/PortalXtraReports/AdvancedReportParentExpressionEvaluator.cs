/*
 * Finds expression bindings whose whole text is a parent-row reference of the form [^.Path],
 * removes them from each control so the report engine no longer evaluates them, and puts a
 * BeforePrint handler in their place. At print time the handler finds a master row of the expected
 * type and walks the property path by reflection. It then writes the result, as an
 * invariant-culture string, into the bound control property. Removal and wiring happen in the same
 * pass, so wiring a report a second time finds no matching bindings on an already wired control
 * and adds no second handler.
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
    /// Evaluates <c>[^.PropertyPath]</c> bindings before print (ObjectDataSource runtime contract).
    /// </summary>
    public static class AdvancedReportParentExpressionEvaluator
    {
        /// <summary>
        /// The pattern is anchored at both ends, so only an expression made of exactly one
        /// reference matches. For example "[^.Employee.Name]" captures "Employee.Name" in group 1,
        /// while "[^.Name] + 'x'" or "[Name]" do not match and are left for the report engine.
        /// </summary>
        private static readonly Regex ParentExpressionPattern = new Regex(
            @"^\[\^\.([^\]]+)\]$",
            RegexOptions.Compiled | RegexOptions.CultureInvariant);

        /// <summary>
        /// Both arguments must be non-null, otherwise nothing is wired. Each control yielded by the
        /// layout scanner is processed on its own.
        /// </summary>
        public static void WireParentExpressions(XtraReport report, Type masterRowType)
        {
            if (report == null || masterRowType == null)
            {
                return;
            }

            foreach (XRControl control in AdvancedReportLayoutScanner.EnumerateAllControls(report))
            {
                WireControlParentExpressions(control, masterRowType);
            }
        }

        private static void WireControlParentExpressions(XRControl control, Type masterRowType)
        {
            var bindings = new List<ParentExpressionBinding>();
            // The loop runs backwards so that RemoveAt(i) does not shift indices still to be
            // visited. As a result, the collected list holds the bindings in reverse collection
            // order.
            for (int i = control.ExpressionBindings.Count - 1; i >= 0; i--)
            {
                ExpressionBinding binding = control.ExpressionBindings[i];
                // A null expression is treated as empty, which never matches the pattern.
                string expression = binding.Expression?.Trim() ?? string.Empty;
                Match match = ParentExpressionPattern.Match(expression);
                if (!match.Success)
                {
                    continue;
                }

                bindings.Add(new ParentExpressionBinding(binding.PropertyName, match.Groups[1].Value));
                // Removing the binding stops the engine from evaluating the parent reference
                // itself. From here on, the BeforePrint handler is the only thing that fills this
                // property.
                control.ExpressionBindings.RemoveAt(i);
            }

            // Controls without parent references get no handler.
            if (bindings.Count == 0)
            {
                return;
            }

            // The closure captures this control's own list, so each print resolves only this
            // control's bindings against the current master row.
            control.BeforePrint += (_, __) => ApplyParentBindings(control, masterRowType, bindings);
        }

        private static void ApplyParentBindings(XRControl control, Type masterRowType, IReadOnlyList<ParentExpressionBinding> bindings)
        {
            // Must match RootReport.GetCurrentRow() — ^.Property on subreports resolves the master band row.
            object? masterRow = TryResolveMasterRow(control.Report, masterRowType);
            // With no matching master row, the properties keep whatever value they had from the
            // layout or from the previous print.
            if (masterRow == null)
            {
                return;
            }

            foreach (ParentExpressionBinding binding in bindings)
            {
                string value = ResolvePropertyPath(masterRow, binding.PropertyPath);
                SetControlProperty(control, binding.TargetPropertyName, value);
            }
        }

        /// <summary>
        /// Tries three sources in order and returns the first that is an instance of masterRowType:
        /// the root report's current row, then the given report's current row, then the root data
        /// source list indexed by the root's CurrentRowIndex. Returns null if none fits.
        /// </summary>
        private static object? TryResolveMasterRow(XtraReportBase report, Type masterRowType)
        {
            XtraReportBase root = report.RootReport ?? report;
            object? rootRow = root.GetCurrentRow();
            if (rootRow != null && masterRowType.IsInstanceOfType(rootRow))
            {
                return rootRow;
            }

            object? currentRow = report.GetCurrentRow();
            if (currentRow != null && masterRowType.IsInstanceOfType(currentRow))
            {
                return currentRow;
            }

            // This fallback runs only when neither current row has the expected type. An
            // ObjectDataSource is unwrapped only when its DataSource is an IList.
            IList? dataSource = null;
            if (root.DataSource is DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource)
            {
                dataSource = objectDataSource.DataSource as IList;
            }
            else if (root.DataSource is IList list)
            {
                dataSource = list;
            }

            if (dataSource == null || dataSource.Count == 0)
            {
                return null;
            }

            int index = root.CurrentRowIndex;
            // An out-of-range index yields null, for example index 3 with a list of 3 rows.
            if (index < 0 || index >= dataSource.Count)
            {
                return null;
            }

            object? rowFromIndex = dataSource[index];
            return masterRowType.IsInstanceOfType(rowFromIndex) ? rowFromIndex : null;
        }

        /// <summary>
        /// Splits the path on dots and matches each segment to a public instance property, ignoring
        /// case, so "employee.name" reads Employee and then Name. A missing property or a null
        /// intermediate value returns an empty string, and a null final value also becomes empty
        /// through Convert.ToString.
        /// </summary>
        private static string ResolvePropertyPath(object instance, string propertyPath)
        {
            object? current = instance;
            foreach (string segment in propertyPath.Split('.'))
            {
                if (current == null)
                {
                    return string.Empty;
                }

                PropertyInfo? property = current.GetType().GetProperty(
                    segment,
                    BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (property == null)
                {
                    return string.Empty;
                }

                current = property.GetValue(current);
            }

            return Convert.ToString(current, CultureInfo.InvariantCulture) ?? string.Empty;
        }

        private static void SetControlProperty(XRControl control, string propertyName, string value)
        {
            // Text is written through the typed Text setter of a table cell or label. A Text
            // binding on any other control type is dropped without effect.
            if (string.Equals(propertyName, "Text", StringComparison.Ordinal))
            {
                if (control is XRTableCell tableCell)
                {
                    tableCell.Text = value;
                    return;
                }

                if (control is XRLabel label)
                {
                    label.Text = value;
                }

                return;
            }

            // Other targets are set by reflection on the control's runtime type. Unknown or
            // read-only properties are skipped.
            PropertyInfo? property = control.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
            if (property == null || !property.CanWrite)
            {
                return;
            }

            try
            {
                // Convert.ChangeType works only for IConvertible targets and parseable text. For
                // example, an empty string into an int property throws, and the exception is
                // swallowed so the property stays unchanged.
                object? converted = Convert.ChangeType(value, property.PropertyType, CultureInfo.InvariantCulture);
                property.SetValue(control, converted);
            }
            catch (Exception)
            {
                // Ignore values that cannot be converted to the target property type.
            }
        }

        /// <summary>
        /// Pairs the control property to fill with the path to read from the master row. Both
        /// values are fixed at construction.
        /// </summary>
        private sealed class ParentExpressionBinding
        {
            public ParentExpressionBinding(string targetPropertyName, string propertyPath)
            {
                TargetPropertyName = targetPropertyName;
                PropertyPath = propertyPath;
            }

            public string TargetPropertyName { get; }

            public string PropertyPath { get; }
        }
    }
}

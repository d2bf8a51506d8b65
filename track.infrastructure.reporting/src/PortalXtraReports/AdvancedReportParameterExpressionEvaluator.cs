/*
 * Takes over binding for expressions that consist of a single [Parameters.Name] reference, writing
 * the parameter's current value as text from a BeforePrint handler. WireParameterExpressions walks
 * all controls through AdvancedReportLayoutScanner. On each control, matching expression bindings
 * are removed, a Text equal to such a reference is cleared, and the collected pairs of target
 * property and parameter name are captured by the handler. Because the originals are removed,
 * calling it again on the same report finds nothing to wire and adds no second handler.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using DevExpress.XtraReports.UI;

namespace track.infrastructure.reporting.PortalXtraReports;

/// <summary>
/// Evaluates <c>[Parameters.X]</c> expressions before each print.
/// Only expressions that are wholly a <c>[Parameters.X]</c> reference are handled here.
/// Mixed expressions (e.g. <c>[Parameters.X] - [Parameters.Y]</c>) are left as-is.
/// </summary>
public static class AdvancedReportParameterExpressionEvaluator
{
    /// <summary>
    /// The match is made after trimming, and the name may be any run of characters without square
    /// brackets: "[Parameters.StartDate]" yields StartDate, while "[Parameters.A] + 1" does not
    /// match.
    /// </summary>
    private static readonly Regex ParameterExpressionPattern = new(
        @"^\[Parameters\.([^\[\]]+)\]$",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// Wires <c>BeforePrint</c> handlers on every control that has parameter-bound expressions.
    /// </summary>
    public static void WireParameterExpressions(XtraReport? report)
    {
        if (report == null)
        {
            return;
        }

        foreach (XRControl control in AdvancedReportLayoutScanner.EnumerateAllControls(report))
        {
            WireControlParameterExpressions(control, report);
        }
    }

    private static void WireControlParameterExpressions(XRControl control, XtraReport report)
    {
        List<ParameterExpressionBinding> bindings = CollectParameterBindings(control);
        if (bindings.Count == 0)
        {
            return;
        }

        // The handler reads parameter values each time the control prints, so values set after
        // wiring are used.
        control.BeforePrint += (_, _) => ApplyParameterBindings(control, report, bindings);
    }

    private static List<ParameterExpressionBinding> CollectParameterBindings(XRControl control)
    {
        List<ParameterExpressionBinding> bindings = new List<ParameterExpressionBinding>();

        // The loop walks backwards so that RemoveAt(i) shifts only entries that have already been
        // visited.
        for (int i = control.ExpressionBindings.Count - 1; i >= 0; i--)
        {
            DevExpress.XtraReports.Expressions.BasicExpressionBinding expressionBinding = control.ExpressionBindings[i];
            Match match = TryMatchParameterExpression(expressionBinding.Expression);
            if (!match.Success)
            {
                continue;
            }

            bindings.Add(new ParameterExpressionBinding(expressionBinding.PropertyName, match.Groups[1].Value));
            control.ExpressionBindings.RemoveAt(i);
        }

        Match textMatch = TryMatchParameterExpression(control.Text);
        // A Text reference is skipped when a removed binding already uses the same parameter name,
        // whatever its target property; the Text is then left as it is.
        if (textMatch.Success && bindings.TrueForAll(binding => binding.ParameterName != textMatch.Groups[1].Value))
        {
            bindings.Add(new ParameterExpressionBinding(nameof(XRLabel.Text), textMatch.Groups[1].Value));
            control.Text = string.Empty;
        }

        return bindings;
    }

    private static Match TryMatchParameterExpression(string? expression)
    {
        return ParameterExpressionPattern.Match(expression?.Trim() ?? string.Empty);
    }

    private static void ApplyParameterBindings(
        XRControl control,
        XtraReport report,
        IReadOnlyList<ParameterExpressionBinding> bindings)
    {
        foreach (ParameterExpressionBinding binding in bindings)
        {
            string value = ResolveParameterValue(report, binding.ParameterName);
            SetControlProperty(control, binding.TargetPropertyName, value);
        }
    }

    private static string ResolveParameterValue(XtraReport report, string parameterName)
    {
        // When the lookup finds no parameter, or its value is null, the result is an empty string.
        // Other values are formatted with the invariant culture, so a decimal 1.5 becomes "1.5".
        DevExpress.XtraReports.Parameters.Parameter? parameter = report.Parameters[parameterName];
        if (parameter?.Value == null)
        {
            return string.Empty;
        }

        return Convert.ToString(parameter.Value, System.Globalization.CultureInfo.InvariantCulture) ?? string.Empty;
    }

    private static void SetControlProperty(XRControl control, string propertyName, string value)
    {
        // Label text is set directly. Other targets go through a public property of that name
        // found by reflection, and are skipped when the property is absent or read-only.
        if (string.Equals(propertyName, nameof(XRLabel.Text), StringComparison.Ordinal) && control is XRLabel label)
        {
            label.Text = value;
            return;
        }

        PropertyInfo? property = control.GetType().GetProperty(propertyName);
        if (property == null || !property.CanWrite)
        {
            return;
        }

        try
        {
            // Convert.ChangeType turns "True" into a Boolean. A value that does not convert, such
            // as an empty string for a Boolean, throws; the exception is swallowed and the
            // property keeps its old value.
            object converted = Convert.ChangeType(value, property.PropertyType, System.Globalization.CultureInfo.InvariantCulture);
            property.SetValue(control, converted);
        }
        catch
        {
        }
    }

    /// <summary>
    /// Pairs the control property to set with the parameter whose value feeds it.
    /// </summary>
    private sealed class ParameterExpressionBinding
    {
        public ParameterExpressionBinding(string targetPropertyName, string parameterName)
        {
            TargetPropertyName = targetPropertyName;
            ParameterName = parameterName;
        }

        public string TargetPropertyName { get; }

        public string ParameterName { get; }
    }
}

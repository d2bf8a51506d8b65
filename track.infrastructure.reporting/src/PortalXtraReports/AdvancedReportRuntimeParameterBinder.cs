/*
 * Keeps a fixed set of header parameters defined on a report and fills them with run-time values.
 * EnsureDesignTimeParameters adds each missing parameter as hidden with a placeholder value, fills
 * in a missing type, aligns every parameter's description with its display name, and reports
 * whether anything changed. Apply writes the user name, the formatted period dates and, when
 * settings are supplied, the company fields. It then sets the logo image on tagged picture boxes.
 * Both paths add a parameter when it is missing, so Apply also works on a report that never went
 * through the design-time step.
 */
using System;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using track.application.Dtos.Helpers;

namespace track.infrastructure.reporting.PortalXtraReports
{
    /// <summary>
    /// Applies report header parameters before print preview (prologue contract).
    /// </summary>
    public static class AdvancedReportRuntimeParameterBinder
    {
        /// <summary>
        /// Ensures authoring previews expose the same parameter names used in production (load-time defaults).
        /// </summary>
        public static bool EnsureDesignTimeParameters(XtraReport report)
        {
            // Each line uses |= rather than ||, so every definition and the description pass run
            // even after an earlier call reports a change.
            bool changed = false;
            if (report == null)
            {
                return false;
            }

            changed |= EnsureParameterDefinition(report, "Username", typeof(string), string.Empty);
            changed |= EnsureParameterDefinition(report, "StartDate", typeof(string), "01-01-2026");
            changed |= EnsureParameterDefinition(report, "EndDate", typeof(string), "31-01-2026");
            changed |= EnsureParameterDefinition(report, "CompanyName", typeof(string), "Empresa demonstração");
            changed |= EnsureParameterDefinition(report, "CompanyAddress", typeof(string), "Rua Exemplo, 1");
            changed |= EnsureParameterDefinition(report, "CompanyZipCode", typeof(string), "1000-001");
            changed |= EnsureParameterDefinition(report, "CompanyCity", typeof(string), "Lisboa");
            changed |= EnsureParameterDefinition(report, "CompanyCountry", typeof(string), "Portugal");
            changed |= EnsureParameterDefinition(report, "CompanyPhone", typeof(string), "+351 200 000 000");
            changed |= EnsureParameterDefinition(report, "CompanyEmail", typeof(string), "empresa@demo.example");
            // Runs after the definitions so that it also covers parameters the report defined
            // itself, not only the listed ones.
            changed |= EnsureParameterDescriptions(report);
            return changed;
        }

        public static void Apply(
            XtraReport report,
            DateTime startDate,
            DateTime endDate,
            string username,
            byte[]? companyLogoBytes,
            bool applyCompanyLogo,
            ParameterSettings? companyParameters = null)
        {
            if (report == null)
            {
                return;
            }

            SetParameterValue(report, "Username", username ?? string.Empty);
            // Dates are written as day-month-four-digit-year with hyphens in invariant culture,
            // whatever the server culture. The time of day is dropped.
            SetParameterValue(report, "StartDate", startDate.ToString("dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture));
            SetParameterValue(report, "EndDate", endDate.ToString("dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture));
            // Without settings, the company parameters keep the values they already hold,
            // including design-time placeholders.
            if (companyParameters != null)
            {
                SetParameterValue(report, "CompanyName", companyParameters.CompanyName ?? string.Empty);
                SetParameterValue(report, "CompanyAddress", companyParameters.CompanyAddress ?? string.Empty);
                SetParameterValue(report, "CompanyZipCode", companyParameters.CompanyZipCode ?? string.Empty);
                SetParameterValue(report, "CompanyCity", companyParameters.CompanyCity ?? string.Empty);
                SetParameterValue(report, "CompanyCountry", companyParameters.CompanyCountry ?? string.Empty);
                SetParameterValue(report, "CompanyPhone", companyParameters.CompanyPhone ?? string.Empty);
                SetParameterValue(report, "CompanyEmail", companyParameters.CompanyEmail ?? string.Empty);
            }

            // The logo needs both the flag and non-empty bytes. Otherwise the designed logo images
            // are left as they are.
            if (!applyCompanyLogo)
            {
                return;
            }

            if (companyLogoBytes == null || companyLogoBytes.Length == 0)
            {
                return;
            }

            foreach (XRControl control in AdvancedReportLayoutScanner.EnumerateAllControls(report))
            {
                // Every scanned control that is a picture box tagged exactly "track:CompanyLogo",
                // compared ordinally, gets an image converted from the bytes.
                if (control is XRPictureBox pictureBox
                    && string.Equals(pictureBox.Tag as string, "track:CompanyLogo", StringComparison.Ordinal))
                {
                    pictureBox.Image = DrawingBridge.ToGacImageFromBytes(companyLogoBytes);
                }
            }
        }

        private static bool EnsureParameterDefinition(
            XtraReport report,
            string parameterName,
            Type parameterType,
            object designTimeValue)
        {
            string description = AdvancedReportParameterDisplayNames.GetDisplayNameOrDefault(parameterName);
            // An existing parameter keeps its value and visibility. Only a null Type is filled and
            // the description is realigned, and the result reports a change only when one of these
            // actually differed.
            if (report.Parameters[parameterName] is { } existing)
            {
                bool changed = false;
                if (existing.Type == null)
                {
                    existing.Type = parameterType;
                    changed = true;
                }

                if (!string.Equals(existing.Description, description, StringComparison.Ordinal))
                {
                    existing.Description = description;
                    changed = true;
                }

                return changed;
            }

            // A missing parameter is added hidden from the parameters panel, with the design-time
            // value as its placeholder.
            report.Parameters.Add(new Parameter
            {
                Name = parameterName,
                Type = parameterType,
                Value = designTimeValue,
                Visible = false,
                Description = description
            });
            return true;
        }

        private static bool EnsureParameterDescriptions(XtraReport report)
        {
            bool changed = false;
            foreach (Parameter parameter in report.Parameters)
            {
                // Parameters without a name are skipped, since no display name can be looked up
                // for them.
                if (parameter?.Name == null)
                {
                    continue;
                }

                string description = AdvancedReportParameterDisplayNames.GetDisplayNameOrDefault(parameter.Name);
                if (!string.Equals(parameter.Description, description, StringComparison.Ordinal))
                {
                    parameter.Description = description;
                    changed = true;
                }
            }

            return changed;
        }

        /// <summary>
        /// If the parameter exists, only its Value is replaced, and its Type and description stay
        /// as they are. If it is missing, it is added hidden with its Type taken from
        /// value.GetType(), so value must be non-null. Every caller in Apply passes a non-null
        /// string. The description is used only in the add branch.
        /// </summary>
        private static void SetParameterValue(XtraReport report, string parameterName, object value)
        {
            string description = AdvancedReportParameterDisplayNames.GetDisplayNameOrDefault(parameterName);
            if (report.Parameters[parameterName] is { } parameter)
            {
                parameter.Value = value;
                return;
            }

            report.Parameters.Add(new Parameter
            {
                Name = parameterName,
                Type = value.GetType(),
                Value = value,
                Visible = false,
                Description = description
            });
        }
    }
}

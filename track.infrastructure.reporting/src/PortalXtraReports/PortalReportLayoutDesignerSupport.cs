using System;
using System.Text;
using System.Text.RegularExpressions;

namespace track.infrastructure.reporting.PortalXtraReports
{
    /// <summary>
    /// Replaces Portal report types in the layout's ControlType attribute with the generic DevExpress XtraReport type,
    /// so the Report Designer can open the layout.
    /// </summary>
    public static class PortalReportLayoutDesignerSupport
    {
        /// <summary>
        /// The assembly-qualified type name must match the DevExpress assembly that is actually
        /// deployed, otherwise the Designer cannot resolve the type. Update it whenever DevExpress
        /// is upgraded.
        /// </summary>
        private const string GenericXtraReportControlType =
            "DevExpress.XtraReports.UI.XtraReport, DevExpress.XtraReports.v24.2, Version=24.2.12.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a";

        /// <summary>
        /// Matches any ControlType attribute whose type sits in this namespace, up to the closing
        /// quote. Types in other namespaces are left untouched.
        /// </summary>
        private static readonly Regex PortalControlTypeRegex = new Regex(
            @"ControlType=""track\.infrastructure\.reporting\.PortalXtraReports\.[^""]+""",
            RegexOptions.Compiled | RegexOptions.CultureInvariant);

        /// <summary>
        /// Normalizes the UTF-8 layout (repx) bytes only when they reference Portal reports.
        /// </summary>
        public static byte[] NormalizeLayoutBytesForDesigner(byte[] layoutBytes)
        {
            // A null input returns an empty array and an empty input is returned as is, so callers
            // never receive null.
            if (layoutBytes == null || layoutBytes.Length == 0)
            {
                return layoutBytes ?? Array.Empty<byte>();
            }

            string xml = Encoding.UTF8.GetString(layoutBytes);
            // A cheap ordinal pre-check that skips the regex when no Portal type can be present.
            if (xml.IndexOf("PortalXtraReports", StringComparison.Ordinal) < 0)
            {
                return layoutBytes;
            }

            string normalized = NormalizeLayoutXmlForDesigner(xml);
            // The original array is returned when nothing changed, so an unchanged layout is not
            // re-encoded.
            if (string.Equals(xml, normalized, StringComparison.Ordinal))
            {
                return layoutBytes;
            }

            return Encoding.UTF8.GetBytes(normalized);
        }

        /// <summary>
        /// Normalizes the layout XML for the Designer.
        /// </summary>
        public static string NormalizeLayoutXmlForDesigner(string layoutXml)
        {
            // Null and empty strings are returned unchanged.
            if (string.IsNullOrEmpty(layoutXml))
            {
                return layoutXml;
            }

            return PortalControlTypeRegex.Replace(layoutXml, "ControlType=\"" + GenericXtraReportControlType + "\"");
        }
    }
}

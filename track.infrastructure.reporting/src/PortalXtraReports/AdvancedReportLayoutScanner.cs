using System.Collections.Generic;
using DevExpress.XtraReports.UI;

namespace track.infrastructure.reporting.PortalXtraReports;

/// <summary>
/// Walks every control in an XtraReport layout, including nested
/// children inside containers (XRPanel, XRTable, XRTableCell) and every
/// band, detail-report band and its sub-bands.
/// </summary>
internal static class AdvancedReportLayoutScanner
{
    /// <summary>
    /// Yields controls band by band in depth-first order, each parent before its children.
    /// </summary>
    internal static IEnumerable<XRControl> EnumerateAllControls(XtraReport report)
    {
        foreach (Band band in report.Bands)
        {
            foreach (XRControl control in EnumerateBandControls(band))
            {
                yield return control;
            }
        }
    }

    /// <summary>
    /// Yields all controls within a band, including:
    /// 1. Direct children of the band.
    /// 2. Nested children inside containers (XRPanel, XRTable, XRTableCell).
    /// 3. Controls inside sub-bands (ReportHeader, ReportFooter, etc.) for
    ///    DetailReportBand, including their own nested children.
    /// </summary>
    internal static IEnumerable<XRControl> EnumerateBandControls(Band band)
    {
        foreach (XRControl control in band.Controls)
        {
            yield return control;

            foreach (XRControl nested in EnumerateNestedControls(control))
            {
                yield return nested;
            }
        }

        // Sub-bands of a DetailReportBand are walked recursively, so nested detail reports at any
        // depth are covered.
        if (band is DetailReportBand detailReport)
        {
            foreach (Band subBand in detailReport.Bands)
            {
                foreach (XRControl control in EnumerateBandControls(subBand))
                {
                    yield return control;
                }
            }
        }
    }

    /// <summary>
    /// Recursively yields all child controls of a container (XRPanel, XRTable, XRTableCell, etc.).
    /// </summary>
    private static IEnumerable<XRControl> EnumerateNestedControls(XRControl control)
    {
        foreach (XRControl child in control.Controls)
        {
            yield return child;

            foreach (XRControl nested in EnumerateNestedControls(child))
            {
                yield return nested;
            }
        }

        // Table rows and cells are walked explicitly as well, so a cell can be yielded once from
        // Controls and again here.
        if (control is XRTable table)
        {
            foreach (XRTableRow row in table.Rows)
            {
                foreach (XRTableCell cell in row.Cells)
                {
                    yield return cell;

                    foreach (XRControl nested in EnumerateNestedControls(cell))
                    {
                        yield return nested;
                    }
                }
            }
        }
    }
}

/*
 * Runs after a report is loaded to fill header parameters and attach print-time handlers chosen by
 * report family. EnrichReportHeader first fills parameters and the company logo through the
 * parameter binder and wires parameter expressions. It then tests the report kind and key against
 * a fixed sequence of families. The first match gets its own wiring and the method returns:
 * parent-row expressions for that family's master row type, employee photo handlers and, for daily
 * summaries, detail-field fallback and per-row cell colors. Handlers are attached with a
 * remove-then-add pair, so enriching the same report again leaves one handler per element.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.XtraReports.UI;
using track.application.Dtos.Helpers;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced;

namespace track.infrastructure.reporting.PortalXtraReports
{
    /// <summary>
    /// Wires employee photos and other XR-backed runtime evaluation (ObjectDataSource has no real column projection).
    /// </summary>
    public static class AdvancedReportRuntimeEnricher
    {
        /// <summary>
        /// The report and logic must both be non-null. When both keys are null or unknown, no
        /// family matches and only the parameter steps run.
        /// </summary>
        public static void EnrichReportHeader(
            XtraReport report,
            ILogicContext logic,
            DateTime startDate,
            DateTime endDate,
            bool brandConfig,
            string? reportKey = null,
            string? reportKindKey = null)
        {
            if (report == null || logic == null)
            {
                return;
            }

            string username = logic.EmployeeDetails.User?.Username ?? string.Empty;
            byte[]? companyLogo = logic.Parameters.ParametersDto.CompanyLogoBytes;
            // brandConfig alone turns logo application on, but the binder still skips the logo
            // when the bytes are null or empty. The image is therefore replaced only when logo
            // bytes exist.
            bool applyLogo = brandConfig || (companyLogo != null && companyLogo.Length > 0);

            AdvancedReportRuntimeParameterBinder.Apply(
                report,
                startDate,
                endDate,
                username,
                companyLogo,
                applyLogo,
                logic.Parameters.ParametersDto);

            AdvancedReportParameterExpressionEvaluator.WireParameterExpressions(report);

            // Families are checked in this order and the first match returns, so a kind or key
            // listed under two families would get only the first family's wiring. Kind and key are
            // each compared ignoring case, and either one alone is enough.
            if (IsDailySummaryReport(reportKey, reportKindKey))
            {
                AdvancedReportParentExpressionEvaluator.WireParentExpressions(
                    report,
                    typeof(AdvancedDailySummaryEmployeeReportViewModel));
                // Only the daily-summary family gets the detail-field fallback for work-resume
                // rows and the per-row color handling.
                AdvancedReportDetailFieldExpressionFallback.WireDetailFieldFallback(
                    report,
                    typeof(AdvancedDailySummaryWorkResumeRowViewModel));
                WireDailySummaryDisplayColorNormalization(report);
                WireEmployeePhoto<AdvancedDailySummaryEmployeeReportViewModel>(report);
                return;
            }

            if (IsAbsencesReport(reportKey, reportKindKey))
            {
                AdvancedReportParentExpressionEvaluator.WireParentExpressions(
                    report,
                    typeof(AdvancedAbsencesEmployeeReportViewModel));
                WireEmployeePhoto<AdvancedAbsencesEmployeeReportViewModel>(report);
                return;
            }

            if (IsVacationsReport(reportKey, reportKindKey))
            {
                AdvancedReportParentExpressionEvaluator.WireParentExpressions(
                    report,
                    typeof(AdvancedVacationsEmployeeReportViewModel));
                WireEmployeePhoto<AdvancedVacationsEmployeeReportViewModel>(report);
                return;
            }

            if (IsCharacterizedOvertimeReport(reportKey, reportKindKey))
            {
                AdvancedReportParentExpressionEvaluator.WireParentExpressions(
                    report,
                    typeof(AdvancedCharacterizedOvertimeEmployeeReportViewModel));
                WireEmployeePhoto<AdvancedCharacterizedOvertimeEmployeeReportViewModel>(report);
                return;
            }

            // Totals and vacation summaries get photos only, with no parent-row evaluation,
            // because their rows carry PhotoBytes themselves.
            if (IsTotalsSummaryReport(reportKey, reportKindKey))
            {
                WireEmployeePhoto<AdvancedTotalsSummaryRowViewModel>(report);
                return;
            }

            if (IsVacationSummaryReport(reportKey, reportKindKey))
            {
                WireEmployeePhoto<AdvancedVacationSummaryRowViewModel>(report);
                return;
            }

            // Employee-file reports are recognised only by a kind prefix, never by key, and use
            // the flat-row photo path instead of a master row type.
            if (IsEmployeeFileReport(reportKindKey))
            {
                WireEmployeePhotoForFlatRows(report);
            }
        }

        private static bool IsDailySummaryReport(string? reportKey, string? reportKindKey)
        {
            return IsKind(reportKindKey, "daily-summary", "overtime-summary", "delay-summary", "faults-and-exceptions")
                || IsKey(reportKey,
                    "advanced.daily-summary",
                    "advanced.daily-summary-simple",
                    "advanced.hour-package-daily-summary",
                    "advanced.overtime-summary",
                    "advanced.delay-summary",
                    "advanced.faults-and-exceptions");
        }

        private static bool IsAbsencesReport(string? reportKey, string? reportKindKey)
        {
            return IsKind(reportKindKey, "absences") || IsKey(reportKey, "advanced.absences");
        }

        private static bool IsVacationsReport(string? reportKey, string? reportKindKey)
        {
            return IsKind(reportKindKey, "vacations") || IsKey(reportKey, "advanced.vacations");
        }

        private static bool IsCharacterizedOvertimeReport(string? reportKey, string? reportKindKey)
        {
            return IsKind(reportKindKey, "characterized-overtime") || IsKey(reportKey, "advanced.characterized-overtime");
        }

        private static bool IsTotalsSummaryReport(string? reportKey, string? reportKindKey)
        {
            return IsKind(reportKindKey, "totals-summary") || IsKey(reportKey, "advanced.totals-summary");
        }

        private static bool IsVacationSummaryReport(string? reportKey, string? reportKindKey)
        {
            return IsKind(reportKindKey, "vacation-summary") || IsKey(reportKey, "advanced.vacation-summary");
        }

        private static bool IsEmployeeFileReport(string? reportKindKey)
        {
            // Any kind starting with "employee-", in any case, matches, for example "EMPLOYEE-x".
            // A null kind never matches.
            return reportKindKey != null
                && reportKindKey.StartsWith("employee-", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Inspects only top-level bands that are DetailBand instances named exactly "Detail", and
        /// only tables placed directly in them. The handler is attached to each row that has a
        /// tagged photo box in one of its cells.
        /// </summary>
        private static void WireEmployeePhotoForFlatRows(XtraReport report)
        {
            foreach (Band band in report.Bands)
            {
                if (band is not DetailBand detailBand || !string.Equals(band.Name, "Detail", StringComparison.Ordinal))
                {
                    continue;
                }

                foreach (XRControl control in detailBand.Controls)
                {
                    if (control is not XRTable table)
                    {
                        continue;
                    }

                    foreach (XRTableRow row in table.Rows)
                    {
                        if (!RowContainsEmployeePhoto(row))
                        {
                            continue;
                        }

                        // Removing before adding keeps exactly one handler on the row when wiring
                        // runs more than once. Removing a handler that was never added does
                        // nothing.
                        row.BeforePrint -= EmployeeFlatRowPhotoRow_BeforePrint;
                        row.BeforePrint += EmployeeFlatRowPhotoRow_BeforePrint;
                    }
                }
            }
        }

        private static bool RowContainsEmployeePhoto(XRTableRow row)
        {
            foreach (XRTableCell cell in row.Cells)
            {
                if (TryGetEmployeePhotoPictureBox(cell) != null)
                {
                    return true;
                }
            }

            return false;
        }

        private static void EmployeeFlatRowPhotoRow_BeforePrint(object sender, System.EventArgs e)
        {
            if (sender is not XRTableRow row)
            {
                return;
            }

            // Only the first cell holding a tagged photo box is updated on each row print.
            foreach (XRTableCell cell in row.Cells)
            {
                if (TryGetEmployeePhotoPictureBox(cell) == null)
                {
                    continue;
                }

                ApplyEmployeeFlatRowPhotoLayout(cell, row);
                return;
            }
        }

        private static void ApplyEmployeeFlatRowPhotoLayout(XRTableCell photoCell, XRTableRow row)
        {
            XRPictureBox? pictureBox = TryGetEmployeePhotoPictureBox(photoCell);
            if (pictureBox == null)
            {
                return;
            }

            // Rows that do not implement IAdvancedEmployeeFlatReportRow leave the image as it was.
            // Rows with null or empty PhotoBytes get the default photo.
            if (pictureBox.Report.GetCurrentRow() is IAdvancedEmployeeFlatReportRow flatRow)
            {
                byte[]? bytes = flatRow.PhotoBytes;
                pictureBox.Image = bytes != null && bytes.Length > 0
                    ? DrawingBridge.ToGacImageFromBytes(bytes)
                    : DrawingBridge.CreateDefaultEmployeePhoto();
            }
        }

        /// <summary>
        /// Searches only the direct children of the cell. The tag must equal the exact string,
        /// compared ordinally.
        /// </summary>
        private static XRPictureBox? TryGetEmployeePhotoPictureBox(XRTableCell photoCell)
        {
            foreach (XRControl child in photoCell.Controls)
            {
                if (child is XRPictureBox pictureBox
                    && string.Equals(pictureBox.Tag as string, "track:EmployeePhoto", StringComparison.Ordinal))
                {
                    return pictureBox;
                }
            }

            return null;
        }

        /// <summary>
        /// A null reportKindKey never equals a listed kind, so null always returns false. IsKey
        /// behaves the same way for keys.
        /// </summary>
        private static bool IsKind(string? reportKindKey, params string[] kinds)
        {
            foreach (string kind in kinds)
            {
                if (string.Equals(reportKindKey, kind, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool IsKey(string? reportKey, params string[] keys)
        {
            foreach (string key in keys)
            {
                if (string.Equals(reportKey, key, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Covers photo boxes placed directly in the "Detail" band and those placed directly in its
        /// table cells. Boxes nested any deeper are not reached. Untagged picture boxes are passed
        /// on too but are rejected by the tag check.
        /// </summary>
        private static void WireEmployeePhoto<TMasterRow>(XtraReport report) where TMasterRow : class
        {
            foreach (Band band in report.Bands)
            {
                if (band is not DetailBand detailBand || !string.Equals(band.Name, "Detail", StringComparison.Ordinal))
                {
                    continue;
                }

                foreach (XRControl control in detailBand.Controls)
                {
                    if (control is XRPictureBox pictureBox)
                    {
                        WirePhotoPictureBoxIfTagged<TMasterRow>(pictureBox);
                        continue;
                    }

                    if (control is not XRTable table)
                    {
                        continue;
                    }

                    foreach (XRTableRow row in table.Rows)
                    {
                        foreach (XRTableCell cell in row.Cells)
                        {
                            foreach (XRControl child in cell.Controls)
                            {
                                if (child is XRPictureBox childPicture)
                                {
                                    WirePhotoPictureBoxIfTagged<TMasterRow>(childPicture);
                                }
                            }
                        }
                    }
                }
            }
        }

        private static void WirePhotoPictureBoxIfTagged<TMasterRow>(XRPictureBox pictureBox) where TMasterRow : class
        {
            if (!string.Equals(pictureBox.Tag as string, "track:EmployeePhoto", StringComparison.Ordinal))
            {
                return;
            }

            // Each closed generic method gives its own delegate, so the remove-then-add pair
            // removes duplicates only for the same TMasterRow. Wiring one box for two different
            // types would attach two handlers.
            pictureBox.BeforePrint -= EmployeePhotoPictureBox_BeforePrint<TMasterRow>;
            pictureBox.BeforePrint += EmployeePhotoPictureBox_BeforePrint<TMasterRow>;
        }

        private static void EmployeePhotoPictureBox_BeforePrint<TMasterRow>(object sender, System.EventArgs e) where TMasterRow : class
        {
            if (sender is not XRPictureBox pictureBox)
            {
                return;
            }

            // When the current row is not of the expected master type, the default photo is shown
            // rather than the image from the previous row.
            if (pictureBox.Report.GetCurrentRow() is not TMasterRow masterRow)
            {
                pictureBox.Image = DrawingBridge.CreateDefaultEmployeePhoto();
                return;
            }

            // The four family view models carry the photo on their Employee, while the two summary
            // row types carry it directly. Any other TMasterRow gives null, which leads to the
            // default photo.
            byte[]? photoBytes = masterRow switch
            {
                AdvancedDailySummaryEmployeeReportViewModel daily => daily.Employee.PhotoBytes,
                AdvancedAbsencesEmployeeReportViewModel absences => absences.Employee.PhotoBytes,
                AdvancedVacationsEmployeeReportViewModel vacations => vacations.Employee.PhotoBytes,
                AdvancedCharacterizedOvertimeEmployeeReportViewModel overtime => overtime.Employee.PhotoBytes,
                AdvancedTotalsSummaryRowViewModel totals => totals.PhotoBytes,
                AdvancedVacationSummaryRowViewModel vacationSummary => vacationSummary.PhotoBytes,
                _ => null
            };

            pictureBox.Image = photoBytes != null && photoBytes.Length > 0
                ? DrawingBridge.ToGacImageFromBytes(photoBytes)
                : DrawingBridge.CreateDefaultEmployeePhoto();
        }

        /// <summary>
        /// Attaches the color handler to every detail band of top-level detail reports bound to the
        /// "WorkResumes" data member. The remove-then-add pair keeps one handler per band.
        /// </summary>
        private static void WireDailySummaryDisplayColorNormalization(XtraReport report)
        {
            foreach (DetailBand detailBand in FindWorkResumeDetailBands(report))
            {
                detailBand.BeforePrint -= DailySummaryDetailColors_BeforePrint;
                detailBand.BeforePrint += DailySummaryDetailColors_BeforePrint;
            }
        }

        private static IEnumerable<DetailBand> FindWorkResumeDetailBands(XtraReport report)
        {
            foreach (Band band in report.Bands)
            {
                if (band is not DetailReportBand detailReport
                    || !string.Equals(detailReport.DataMember, "WorkResumes", StringComparison.Ordinal))
                {
                    continue;
                }

                foreach (Band inner in detailReport.Bands)
                {
                    if (inner is DetailBand detailBand)
                    {
                        yield return detailBand;
                    }
                }
            }
        }

        private static void DailySummaryDetailColors_BeforePrint(object sender, System.EventArgs e)
        {
            if (sender is not DetailBand detailBand)
            {
                return;
            }

            // Rows of any other type leave the cell colors as they are.
            if (detailBand.Report.GetCurrentRow() is not AdvancedDailySummaryWorkResumeRowViewModel row)
            {
                return;
            }

            ApplyDailySummaryDisplayColors(detailBand, row.Display.BackColor, row.Display.TextColor);
        }

        /// <summary>
        /// Applies the same back and text color to every cell of every table placed directly in the
        /// detail band. Other controls are not recolored.
        /// </summary>
        private static void ApplyDailySummaryDisplayColors(DetailBand detailBand, string backColor, string textColor)
        {
            foreach (XRControl control in detailBand.Controls)
            {
                if (control is not XRTable table)
                {
                    continue;
                }

                foreach (XRTableRow row in table.Rows)
                {
                    foreach (XRTableCell cell in row.Cells)
                    {
                        ApplyHtmlColor(cell, backColor, textColor);
                    }
                }
            }
        }

        private static void ApplyHtmlColor(XRTableCell cell, string backColor, string textColor)
        {
            // Blank or whitespace color strings leave that color unchanged. Non-blank ones are
            // trimmed and normalised, then parsed by ColorTranslator.FromHtml, which accepts forms
            // such as "#RRGGBB" or known color names.
            if (!string.IsNullOrWhiteSpace(backColor))
            {
                cell.BackColor = ColorTranslator.FromHtml(
                    track.application.Helpers.StringHelper.NormalizeDrawingColorName(backColor.Trim()));
            }

            if (!string.IsNullOrWhiteSpace(textColor))
            {
                cell.ForeColor = ColorTranslator.FromHtml(
                    track.application.Helpers.StringHelper.NormalizeDrawingColorName(textColor.Trim()));
            }
        }
    }
}

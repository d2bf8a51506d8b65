/*
 * Checks an employer header and report rows before export and sorts problems into two lists:
 * blocking errors, which make CanExport false, and warnings, which do not. Employer name, NIF and
 * CAE are always checked, and an empty or null row list adds a single warning and stops there.
 * Each row then needs a NISS, and rows in the attended situation are also checked for reference
 * period and area. The NISS and situation values are ones TrainingAnnexCReportMapper fills in, so
 * the result reflects rows after its Apply methods have run.
 */
using System.Collections.Generic;
using track.application.ViewModels;

namespace track.application.Helpers;

public static class TrainingAnnexCExportValidation
{
    public sealed class ValidationResult
    {
        /// <summary>
        /// Export is allowed while warnings are present; only blocking errors count.
        /// </summary>
        public bool CanExport => BlockingErrors.Count == 0;

        public List<string> BlockingErrors { get; } = [];

        public List<string> Warnings { get; } = [];
    }

    public static ValidationResult Validate(
        TrainingAnnexCEmployerHeader employer,
        IReadOnlyList<TrainingAnnexCReportRowViewModel>? rows)
    {
        var result = new ValidationResult();

        if (string.IsNullOrWhiteSpace(employer.CompanyName))
            result.BlockingErrors.Add(track.resources.Resources.Localization.Resx.TrainingAnnexCExportErrorEmployerNameRequired);

        if (string.IsNullOrWhiteSpace(employer.CompanyNif))
            result.BlockingErrors.Add(track.resources.Resources.Localization.Resx.TrainingAnnexCExportErrorEmployerNifRequired);

        if (string.IsNullOrWhiteSpace(employer.CompanyPrincipalCae))
            result.BlockingErrors.Add(track.resources.Resources.Localization.Resx.TrainingAnnexCExportErrorEmployerCaeRequired);

        // Returns early, so with no rows only the employer errors and this warning are reported.
        if (rows is null || rows.Count == 0)
        {
            result.Warnings.Add(track.resources.Resources.Localization.Resx.TrainingAnnexCExportWarningNoWorkerRows);
            return result;
        }

        foreach (var row in rows)
        {
            if (string.IsNullOrWhiteSpace(row.SocialSecurityNiss))
            {
                result.BlockingErrors.Add(string.Format(
                    global::System.Globalization.CultureInfo.CurrentCulture,
                    track.resources.Resources.Localization.Resx.TrainingAnnexCExportErrorNissMissing,
                    row.EmployeeName));
            }

            // Only rows with code "1" get these checks; the XML builder omits a blank reference
            // period but always writes the area element, which is empty when Area is blank.
            if (row.TrainingFrequencySituation == TrainingAnnexCReportMapper.FrequencySituationAttendedCode)
            {
                if (string.IsNullOrWhiteSpace(row.TrainingReferencePeriod))
                {
                    result.Warnings.Add(string.Format(
                        global::System.Globalization.CultureInfo.CurrentCulture,
                        track.resources.Resources.Localization.Resx.TrainingAnnexCExportWarningReferencePeriodMissing,
                        row.EmployeeName,
                        row.TrainingActionOrder));
                }

                if (string.IsNullOrWhiteSpace(row.Area))
                {
                    result.Warnings.Add(string.Format(
                        global::System.Globalization.CultureInfo.CurrentCulture,
                        track.resources.Resources.Localization.Resx.TrainingAnnexCExportWarningAreaMissing,
                        row.EmployeeName,
                        row.TrainingActionOrder));
                }
            }
        }

        return result;
    }
}

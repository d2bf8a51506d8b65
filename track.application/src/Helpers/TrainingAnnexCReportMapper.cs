/*
 * Prepares report rows in place for export. Attended rows get a decrypted NISS, a default
 * situation, hours derived from minutes and a modality code, while no-training rows are forced to
 * situation "8" with their training fields zeroed. Null or empty lists are left untouched, and the
 * situation constants here are the values the validator and XML builder branch on.
 */
using System;
using System.Collections.Generic;
using track.application.ViewModels;
using track.domain.Enums;
using track.domain.Helpers;

namespace track.application.Helpers;

public static class TrainingAnnexCReportMapper
{
    public const string FrequencySituationAttendedCode = "1";
    public const string FrequencySituationCompensationCode = "2";
    public const string FrequencySituationWorkerStudentCode = "3";
    public const string FrequencySituationNoTrainingCode = "8";

    public static void ApplyAttendedRows(List<TrainingAnnexCReportRowViewModel>? rows)
    {
        if (rows is null || rows.Count == 0)
            return;

        foreach (var row in rows)
        {
            row.SocialSecurityNiss = DecryptSocialSecurity(row.SocialSecurityEncrypted);

            // Keeps an existing situation such as "2" or "3"; only blank ones become attended.
            if (string.IsNullOrWhiteSpace(row.TrainingFrequencySituation))
                row.TrainingFrequencySituation = FrequencySituationAttendedCode;

            // Hours to two decimals, e.g. 95 minutes gives 1.5833 and so 1.58; zero or negative
            // minutes give 0.
            row.DurationHours = row.Minutes > 0
                ? Math.Round(row.Minutes / 60m, 2, MidpointRounding.AwayFromZero)
                : 0m;
            row.ModalityCode = MapDeliveryTypeToModalityCode(row.DeliveryType);
        }
    }

    public static void ApplyNoTrainingRows(List<TrainingAnnexCReportRowViewModel>? rows)
    {
        if (rows is null || rows.Count == 0)
            return;

        foreach (var row in rows)
        {
            row.SocialSecurityNiss = DecryptSocialSecurity(row.SocialSecurityEncrypted);
            row.TrainingFrequencySituation = FrequencySituationNoTrainingCode;
            // Clears the training data so nothing attended-specific remains on the row.
            row.TrainingActionOrder = 0;
            row.DurationHours = 0m;
            row.ModalityCode = string.Empty;
        }
    }

    public static void ApplyReportDefaults(List<TrainingAnnexCReportRowViewModel>? rows)
    {
        ApplyAttendedRows(rows);
    }

    public static string MapDeliveryTypeToModalityCode(int deliveryType)
    {
        // Any value other than Remote or Hybrid, including numbers outside the enum, maps to the
        // in-person code.
        return (TrainingDeliveryType)deliveryType switch
        {
            TrainingDeliveryType.Remote => TrainingAnnexCOfficialCodes.Modality[1].Code,
            TrainingDeliveryType.Hybrid => TrainingAnnexCOfficialCodes.Modality[2].Code,
            _ => TrainingAnnexCOfficialCodes.Modality[0].Code
        };
    }

    private static string DecryptSocialSecurity(string? encryptedValue)
    {
        if (string.IsNullOrWhiteSpace(encryptedValue))
            return string.Empty;

        // A null decryption result also becomes empty, which the validator reports as a missing
        // NISS.
        return CryptorEngine.Decrypt(encryptedValue) ?? string.Empty;
    }
}

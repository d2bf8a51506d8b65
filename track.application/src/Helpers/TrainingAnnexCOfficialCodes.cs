/*
 * Defines the fixed code lists for the Anexo C fields, each entry pairing a code string with a
 * Portuguese label that repeats the code. Each list is a static property initialised once, so
 * every read returns the same instance. TrainingAnnexCReportMapper picks Modality entries by
 * index, and the XML builder pads single-digit codes such as "1" to "01" when writing them.
 */
using System.Collections.Generic;

namespace track.application.Helpers;

/// <summary>
/// Immutable pair that is set only through the constructor; neither value is checked for null.
/// </summary>
public sealed class TrainingAnnexCCodeOption
{
    public TrainingAnnexCCodeOption(string code, string label)
    {
        Code = code;
        Label = label;
    }

    public string Code { get; }
    public string Label { get; }
}

public static class TrainingAnnexCOfficialCodes
{
    public static IReadOnlyList<TrainingAnnexCCodeOption> PensionRegime { get; } =
    [
        new("1", "1 — Regime geral"),
        new("2", "2 — Regime dos trabalhadores independentes"),
        new("3", "3 — Regime dos trabalhadores agrícolas"),
        new("4", "4 — Regime especial dos pescadores"),
        new("5", "5 — Regime dos trabalhadores domésticos"),
        new("6", "6 — Regime dos trabalhadores por conta própria"),
        new("7", "7 — Outro regime"),
        new("8", "8 — Não aplicável")
    ];

    public static IReadOnlyList<TrainingAnnexCCodeOption> ReferencePeriod { get; } =
    [
        new("1", "1 — Durante o horário de trabalho"),
        new("2", "2 — Fora do horário de trabalho"),
        new("3", "3 — Durante e fora do horário de trabalho")
    ];

    /// <summary>
    /// Order matters: MapDeliveryTypeToModalityCode reads index 0 for in-person, 1 for remote and 2
    /// for hybrid, so inserting or reordering entries changes the exported codes.
    /// </summary>
    public static IReadOnlyList<TrainingAnnexCCodeOption> Modality { get; } =
    [
        new("1", "1 — Presencial"),
        new("2", "2 — À distância / remoto"),
        new("3", "3 — Mista / híbrida")
    ];

    public static IReadOnlyList<TrainingAnnexCCodeOption> Initiative { get; } =
    [
        new("1", "1 — Empregador"),
        new("2", "2 — Trabalhador"),
        new("3", "3 — Por acordo entre empregador e trabalhador"),
        new("4", "4 — Outra")
    ];

    public static IReadOnlyList<TrainingAnnexCCodeOption> Schedule { get; } =
    [
        new("1", "1 — Horário normal de trabalho"),
        new("2", "2 — Fora do horário normal de trabalho"),
        new("3", "3 — Ambos")
    ];

    public static IReadOnlyList<TrainingAnnexCCodeOption> TrainingEntity { get; } =
    [
        new("1", "1 — Entidade empregadora"),
        new("2", "2 — Entidade formadora certificada"),
        new("3", "3 — Estabelecimento de ensino"),
        new("4", "4 — Outra")
    ];

    public static IReadOnlyList<TrainingAnnexCCodeOption> CertificateType { get; } =
    [
        new("1", "1 — Certificado"),
        new("2", "2 — Diploma"),
        new("3", "3 — Declaração"),
        new("4", "4 — Outro"),
        new("5", "5 — Não aplicável")
    ];

    /// <summary>
    /// The not-applicable code differs per list (8 in PensionRegime, 5 in CertificateType, 9 here),
    /// so it cannot be tested with one shared value.
    /// </summary>
    public static IReadOnlyList<TrainingAnnexCCodeOption> QualificationLevel { get; } =
    [
        new("1", "1 — Nível 1"),
        new("2", "2 — Nível 2"),
        new("3", "3 — Nível 3"),
        new("4", "4 — Nível 4"),
        new("5", "5 — Nível 5"),
        new("6", "6 — Nível 6"),
        new("7", "7 — Nível 7"),
        new("8", "8 — Nível 8"),
        new("9", "9 — Não aplicável")
    ];
}

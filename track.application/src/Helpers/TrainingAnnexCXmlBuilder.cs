/*
 * Builds the Anexo C XML as a UTF-8 byte array: an anexo_rfc element with employer attributes and
 * one dados_rfc child per row, wrapped in a relatorio_unico element under the ru prefix. Each
 * row's content depends on its frequency situation code: the attended code gets the full set of
 * optional training fields, and the compensation code gets only a duration. Helper methods
 * normalise values on the way: codes are trimmed and single digits padded, the NIF is reduced to
 * digits, names are trimmed and cut to 70 characters, and hours are rounded to whole numbers.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml.Linq;
using track.application.ViewModels;

namespace track.application.Helpers;

public static class TrainingAnnexCXmlBuilder
{
    private const string RelatorioXmlDataVersion = "3.2.1";
    private const string AnexoRfcXmlDataVersion = "1.2.1";

    private static readonly XNamespace RuNamespace = "http://www.gee.gov.pt/ru";
    private static readonly XNamespace AnexoRfcNamespace = "http://www.gee.gov.pt/ru/anexo_rfc";

    public static byte[] BuildXml(
        int referenceYear,
        TrainingAnnexCEmployerHeader employer,
        System.Collections.Generic.IReadOnlyList<TrainingAnnexCReportRowViewModel>? rows)
    {
        var document = new XDocument(
            new XDeclaration("1.0", "utf-8", null),
            BuildRoot(referenceYear, employer, rows));

        using var memoryStream = new MemoryStream();
        // UTF8Encoding(true) writes a byte-order mark. Because of leaveOpen, the memory stream
        // stays usable after the writer is disposed, and disposing the writer first flushes all
        // text before ToArray.
        using (var writer = new StreamWriter(memoryStream, new UTF8Encoding(true), bufferSize: 1024, leaveOpen: true))
            document.Save(writer);

        return memoryStream.ToArray();
    }

    private static XElement BuildRoot(
        int referenceYear,
        TrainingAnnexCEmployerHeader employer,
        System.Collections.Generic.IReadOnlyList<TrainingAnnexCReportRowViewModel>? rows)
    {
        // Null and empty row lists both yield exist_trabalhadores "N" and no dados_rfc elements.
        var hasWorkers = rows is { Count: > 0 };

        // Child element names carry no namespace; only the two container elements are namespaced.
        var root = new XElement(
            AnexoRfcNamespace + "anexo_rfc",
            new XAttribute("entidade", SanitizeNif(employer.CompanyNif)),
            new XAttribute("ano", referenceYear.ToString(CultureInfo.InvariantCulture)),
            new XAttribute("XML_DATA", AnexoRfcXmlDataVersion),
            new XElement("nome_entidade", Truncate(employer.CompanyName, maxLength: 70)),
            new XElement("exist_trabalhadores", hasWorkers ? "S" : "N"));

        if (hasWorkers)
        {
            foreach (var row in rows!)
                root.Add(BuildDadosRfc(employer, row));
        }

        // The xmlns:ru attribute declares the prefix, so the wrapper is written as
        // ru:relatorio_unico.
        return new XElement(RuNamespace + "relatorio_unico",
            new XAttribute("XML_DATA", RelatorioXmlDataVersion),
            new XAttribute(XNamespace.Xmlns + "ru", RuNamespace.NamespaceName),
            root);
    }

    private static XElement BuildDadosRfc(
        TrainingAnnexCEmployerHeader employer,
        TrainingAnnexCReportRowViewModel row)
    {
        // Elements are written in the order they are added, so a new field must be inserted at its
        // place in this sequence. PensionRegime and the situation are padded, e.g. "1" becomes
        // "01".
        var dados = new XElement(
            "dados_rfc",
            CodedElement("cae_31Dez", "RU_CAE_5DIG", employer.CompanyPrincipalCae),
            new XElement("ident_reg_apli",
                new XAttribute("tbl", "RU_REREAP"),
                PadCode(row.PensionRegime)),
            new XElement("niss", row.SocialSecurityNiss ?? string.Empty),
            new XElement("nome", Truncate(row.EmployeeName, maxLength: 70)),
            CodedElement("situacao_freq", "RU_SITFREQ", PadCode(row.TrainingFrequencySituation)));

        var situation = row.TrainingFrequencySituation ?? string.Empty;
        // Situation "3", "8" and any other value get only the base fields above.
        if (situation == TrainingAnnexCReportMapper.FrequencySituationAttendedCode)
        {
            AppendAttendedTrainingFields(dados, row);
        }
        else if (situation == TrainingAnnexCReportMapper.FrequencySituationCompensationCode)
        {
            dados.Add(new XElement("duracao_accao", FormatDurationHours(row.DurationHours)));
        }

        return dados;
    }

    private static void AppendAttendedTrainingFields(
        XElement dados,
        TrainingAnnexCReportRowViewModel row)
    {
        // Zero or negative orders are left out.
        if (row.TrainingActionOrder > 0)
        {
            dados.Add(new XElement(
                "id_formacao_registo",
                row.TrainingActionOrder.ToString(CultureInfo.InvariantCulture)));
        }

        if (!string.IsNullOrWhiteSpace(row.TrainingReferencePeriod))
        {
            dados.Add(new XElement(
                "periodos_ref",
                CodedElement("periodo_ref", "RU_PEDREF", row.TrainingReferencePeriod)));
        }

        // Written even when Area is blank, giving an empty element; the validator warns about this
        // case.
        dados.Add(CodedElement("area_educacao", "RU_AREAFORM", row.Area));

        if (!string.IsNullOrWhiteSpace(row.ModalityCode))
            dados.Add(CodedElement("modalidade_formacao", "RU_MODFORM", row.ModalityCode));

        if (!string.IsNullOrWhiteSpace(row.Initiative))
            dados.Add(CodedElement("iniciativa_formacao", "RU_INIFORM", row.Initiative));

        // A positive value below 0.5 hours still emits duracao_accao, as "0" after rounding.
        if (row.DurationHours > 0)
            dados.Add(new XElement("duracao_accao", FormatDurationHours(row.DurationHours)));

        if (!string.IsNullOrWhiteSpace(row.Schedule))
            dados.Add(CodedElement("horario_formacao", "RU_HORFORM", row.Schedule));

        if (!string.IsNullOrWhiteSpace(row.TrainingEntity))
            dados.Add(CodedElement("entidade_formadora", "RU_ENTFORM", row.TrainingEntity));

        if (!string.IsNullOrWhiteSpace(row.Certified))
            dados.Add(CodedElement("tipo_certificado", "RU_TIPCERT", row.Certified));

        if (!string.IsNullOrWhiteSpace(row.QualificationLevel))
            dados.Add(CodedElement("nivel_qualificacao", "RU_NIVQLF", row.QualificationLevel));
    }

    private static XElement CodedElement(string elementName, string tableCode, string value)
    {
        return new XElement(
            elementName,
            new XAttribute("tbl", tableCode),
            PadCode(value ?? string.Empty));
    }

    private static string PadCode(string code)
    {
        // Null, empty or whitespace codes become empty, so CodedElement writes an element with no
        // text.
        if (string.IsNullOrWhiteSpace(code))
            return string.Empty;

        var trimmed = code.Trim();
        // E.g. " 7 " becomes "07", while "12" or "A" is returned trimmed but unpadded.
        if (trimmed.Length == 1 && char.IsDigit(trimmed[0]))
            return "0" + trimmed;

        return trimmed;
    }

    /// <summary>
    /// Official XSD integer duration field — does not accept decimal hours.
    /// </summary>
    private static string FormatDurationHours(decimal hours)
    {
        // Rounds half away from zero: 1.58 becomes 2, 2.5 becomes 3 and 0.4 becomes 0.
        var rounded = Math.Round(hours, 0, MidpointRounding.AwayFromZero);
        return rounded.ToString("0", CultureInfo.InvariantCulture);
    }

    private static string SanitizeNif(string? nif)
    {
        if (string.IsNullOrWhiteSpace(nif))
            return string.Empty;

        // Keeps only digits, e.g. "PT 12-34" becomes "1234".
        return new string(System.Linq.Enumerable.ToArray(
            System.Linq.Enumerable.Where(nif, char.IsDigit)));
    }

    private static string Truncate(string? value, int maxLength)
    {
        if (string.IsNullOrWhiteSpace(value))
            return string.Empty;

        var trimmed = value!.Trim();
        // Cuts after trimming, so surrounding spaces never count toward the 70-character limit
        // used for names.
        return trimmed.Length <= maxLength ? trimmed : trimmed.Substring(0, maxLength);
    }
}

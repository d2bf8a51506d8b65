/*
 * Builds the training annex C XML for one attended-training row, then reads it back. It checks the
 * leading UTF-8 BOM, the employer attributes and name, and how codes and hours are formatted in
 * the data element.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using track.application.Helpers;
using track.application.ViewModels;
using Xunit;

namespace Application.Tests
{
    public class TrainingAnnexCXmlBuilderTests
    {
        [Fact]
        public void Attended_training_is_written_with_padded_codes_and_whole_hours()
        {
            // Surrounding spaces are expected to be trimmed from the company name. The NIF keeps
            // only its nine digits, so "PT 501 234 567" becomes 501234567.
            var employer = new TrainingAnnexCEmployerHeader { CompanyName = " Empresa ", CompanyNif = "PT 501 234 567", CompanyPrincipalCae = "62010" };
            var row = new TrainingAnnexCReportRowViewModel
            {
                PensionRegime = "1",
                SocialSecurityNiss = "12345678901",
                EmployeeName = "Ana Silva",
                TrainingFrequencySituation = TrainingAnnexCReportMapper.FrequencySituationAttendedCode,
                Area = "5",
                DurationHours = 2.5m
            };

            // The year passed here is written as the ano attribute.
            var bytes = TrainingAnnexCXmlBuilder.BuildXml(2024, employer, new[] { row });

            // The BOM bytes are checked first, before the document is parsed.
            Assert.Equal(new byte[] { 0xEF, 0xBB, 0xBF }, bytes.Take(3));
            var root = XDocument.Load(new MemoryStream(bytes)).Root;
            XNamespace rfc = "http://www.gee.gov.pt/ru/anexo_rfc";
            var annex = root.Element(rfc + "anexo_rfc");
            Assert.Equal("501234567", (string)annex.Attribute("entidade"));
            Assert.Equal("2024", (string)annex.Attribute("ano"));
            Assert.Equal("Empresa", (string)annex.Element("nome_entidade"));
            // With a row present, exist_trabalhadores is expected to be "S".
            Assert.Equal("S", (string)annex.Element("exist_trabalhadores"));
            var data = annex.Element("dados_rfc");
            Assert.Equal("62010", (string)data.Element("cae_31Dez"));
            // Single-digit codes are left-padded to two digits: pension regime 1 becomes 01, and
            // area 5 becomes 05.
            Assert.Equal("01", (string)data.Element("ident_reg_apli"));
            Assert.Equal("05", (string)data.Element("area_educacao"));
            // 2.5 hours is written as the whole number 3, so a half does not round to the even 2.
            Assert.Equal("3", (string)data.Element("duracao_accao"));
        }
    }
}

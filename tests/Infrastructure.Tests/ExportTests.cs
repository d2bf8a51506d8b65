/*
 * Checks the export helpers by reading their output back with ClosedXML and PdfPig. It covers CSV
 * text read into a DataTable then written to Excel, Excel from a list of objects with a header
 * map, PDF from a DataTable, and the survey results PDF returned as bytes. The Excel helpers
 * report failure by returning false and logging through ILogicContext.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ClosedXML.Excel;
using Moq;
using track.application.Interfaces;
using track.application.ViewModels;
using track.infrastructure.export.Helpers;
using track.resources.Resources.Localization;
using UglyToad.PdfPig;
using Xunit;

namespace Infrastructure.Tests
{
    /// <summary>
    /// The portal's CSV import and Excel/PDF downloads, and the survey results PDF.
    /// </summary>
    public class ExportTests
    {
        /// <summary>
        /// A loose Moq mock, so calls other than the verified LogExceptions simply return defaults.
        /// </summary>
        private readonly Mock<ILogicContext> _logic = new Mock<ILogicContext>();

        public class Person
        {
            public string Number { get; set; }
            public string Name { get; set; }
            public int Age { get; set; }
        }

        [Fact]
        public void Csv_import_and_excel_download_round_trip_a_table()
        {
            string csvPath = StandIns.TempFile("staff.csv");
            // The first two lines are header rows, and Encoding.Default is used for the accented
            // letters.
            File.WriteAllLines(csvPath, new[] { "Number;First ;Start", ";Name;Date", "7;Ana Silva;2024-01-02", "8;João Évora;2024-01-03" }, Encoding.Default);

            // With 2, each column's two header lines are joined and trimmed: "First " and "Name"
            // give FirstName, and "Number" with an empty second part stays Number.
            var table = CsvHelper.GetCsvData(CsvHelper.ReadCSVText(csvPath), 2);
            Assert.Equal(new[] { "Number", "FirstName", "StartDate" }, table.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName));

            string xlsxPath = StandIns.TempFile("staff.xlsx");
            Assert.True(ExcelExportHelper.GenerateExcelFile(_logic.Object, xlsxPath, table));

            using (var workbook = new XLWorkbook(xlsxPath))
            {
                var sheet = workbook.Worksheet(1);
                // The sheet name comes from the Resx.Page resource.
                Assert.Equal(Resx.Page, sheet.Name);
                Assert.Equal(new[] { "Number", "FirstName", "StartDate" }, Row(sheet, 1));
                Assert.Equal(new[] { "7", "Ana Silva", "2024-01-02" }, Row(sheet, 2));
                Assert.Equal(new[] { "8", "João Évora", "2024-01-03" }, Row(sheet, 3));
                // Row 4 must be empty, so nothing follows the two data rows.
                Assert.True(sheet.Row(4).IsEmpty());
            }
        }

        [Fact]
        public void Excel_download_of_objects_takes_the_given_headers_and_logs_an_unknown_one()
        {
            var people = new List<Person> { new Person { Number = "7", Name = "Ana Silva", Age = 34 } };
            string path = StandIns.TempFile("people.xlsx");

            // The map picks and renames properties. Number has no entry and is left out, so the
            // header row is Nome then Idade.
            Assert.True(ExcelExportHelper.GenerateExcelFile(_logic.Object, path, people, new Dictionary<string, string> { ["Name"] = "Nome", ["Age"] = "Idade" }));
            using (var workbook = new XLWorkbook(path))
            {
                Assert.Equal(new[] { "Nome", "Idade" }, Row(workbook.Worksheet(1), 1));
                Assert.Equal(new[] { "Ana Silva", "34" }, Row(workbook.Worksheet(1), 2));
            }

            // An entry for a property Person lacks makes the helper return false. It logs a
            // KeyNotFoundException exactly once, with an empty first argument.
            Assert.False(ExcelExportHelper.GenerateExcelFile(_logic.Object, StandIns.TempFile("bad.xlsx"), people, new Dictionary<string, string> { ["Salary"] = "Salário" }));
            _logic.Verify(l => l.LogExceptions("", It.IsAny<KeyNotFoundException>(), It.IsAny<string>()), Times.Once);
        }

        [Fact]
        public void Pdf_download_opens_with_the_table_text()
        {
            var table = new System.Data.DataTable();
            table.Columns.Add("Number");
            table.Columns.Add("Name");
            table.Rows.Add("7", "Ana Silva");
            table.Rows.Add("8", "João Évora");
            string path = StandIns.TempFile("staff.pdf");

            Assert.True(PdfExportHelper.GeneratePdfFile(_logic.Object, path, table));

            using (var pdf = PdfDocument.Open(path))
            {
                string text = string.Join(" ", pdf.GetPages().SelectMany(p => p.GetWords()).Select(w => w.Text));
                // Words read in page order must be the header and then the rows, with no other
                // text.
                Assert.Equal("Number Name 7 Ana Silva 8 João Évora", text);
            }
        }

        [Fact]
        public void Survey_results_pdf_opens_with_its_table_and_chart()
        {
            var block = new PerformanceSurveyGroupResultsBlockViewModel
            {
                GroupName = "Teamwork",
                Rows = new List<PerformanceSurveyGroupResultsLineViewModel>
                {
                    new PerformanceSurveyGroupResultsLineViewModel { Label = "Cooperation", Percentage = 60, Score = 4.5m },
                    new PerformanceSurveyGroupResultsLineViewModel { Label = "Communication", Percentage = 40, Score = 3m },
                    new PerformanceSurveyGroupResultsLineViewModel { IsTotalRow = true, Score = 3.9m }
                }
            };

            // The strings are the title, the three column heads, then the total, above and below
            // labels.
            byte[] bytes = PerformanceSurveyResultsBlockPdfExporter.Export("Survey 2024", "Category", "Weight", "Score", "Total", "Above", "Below", new[] { block });

            using (var pdf = PdfDocument.Open(bytes))
            {
                var page = pdf.GetPage(1);
                string text = string.Join(" ", page.GetWords().Select(w => w.Text));
                // The page opens with the title, the group name, the column heads and the first
                // row, whose percentage carries a % sign.
                Assert.StartsWith("Survey 2024 Teamwork Category Weight Score Cooperation 60%", text);
                Assert.Contains("Total", text);
                // The chart is the page's only image.
                Assert.Single(page.GetImages());
            }
        }

        private static string[] Row(IXLWorksheet sheet, int row)
        {
            // CellsUsed skips empty cells, so a blank cell shifts the values after it to the left.
            return sheet.Row(row).CellsUsed().Select(c => c.GetString()).ToArray();
        }
    }
}

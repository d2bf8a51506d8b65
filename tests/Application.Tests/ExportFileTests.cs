/*
 * Checks the output of several payroll export writers against text worked out by hand, with one or
 * two rows per writer. Most writers take rows or a DataTable and return bytes, and one writes into
 * a TextWriter. The comparisons are exact, so encoding, byte order mark and line endings matter as
 * much as the field layout. Two tests set the thread culture to invariant while they run, because
 * their expected dates are in the invariant default DateTime format, and they restore the old
 * culture in finally.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using ClosedXML.Excel;
using track.application.Logic.ImportExport;
using Xunit;

namespace Application.Tests
{
    /// <summary>
    /// One payroll file writer per format family, each fed one or two rows and compared with the
    /// file worked out by hand from its layout.
    /// </summary>
    public class ExportFileTests
    {
        /// <summary>
        /// Expected lines end with Environment.NewLine, so these writers must end lines the way the
        /// platform does; only the zip test expects a literal CRLF.
        /// </summary>
        private static readonly string NL = Environment.NewLine;

        [Fact]
        public void Fixed_width_text_pads_each_field_with_zeros()
        {
            // The duration "2.5" is 25 tenths of an hour, so the decimal point goes and the digits
            // are zero-padded to nine, giving 000000025.
            var bytes = TsrPortalExport.BuildTxtUtf8(new[]
            {
                new TsrPortalExport.Row { Date = new DateTime(2024, 3, 5), Numero = "42", Codigo = "7", Duracao = "2.5" }
            });

            // yyyyMMdd, number to 5, code to 3, "H", tenths of an hour to 9; UTF-8 with no BOM.
            Assert.Equal(Encoding.UTF8.GetBytes("20240305" + "00042" + "007" + "H" + "000000025" + NL), bytes);
        }

        [Fact]
        public void Fixed_width_text_writes_quantities_with_two_decimals_right_aligned()
        {
            var bytes = SageRhPortalExport.BuildTxtUtf8(new[]
            {
                new SageRhPortalExport.Row { MovementKind = "A", EmployeeNumber = "42", Date = new DateTime(2024, 3, 5), Code = "F01", DurationHours = 2.5 }
            });

            // The number is right-aligned in 10, the date is written as dd.MM.yyyy and the code
            // sits in 10. The 2.5 hours take 14 characters with two decimals, and a further
            // 14-wide field holds 1.00, which the row does not set.
            Assert.Equal("        42" + "05.03.2024" + "       F01" + "          2.50" + "          1.00" + NL, Encoding.UTF8.GetString(bytes));
        }

        [Fact]
        public void Comma_file_from_a_table_negates_the_duration_and_keeps_every_separator()
        {
            var table = new System.Data.DataTable();
            foreach (var column in new[] { "Departamento", "SubDepartamento", "Funcionario", "Codigo", "Duracao", "HorasFaltas" })
                table.Columns.Add(column);
            table.Columns.Add("Data", typeof(DateTime));
            // Seven values go in the column order above. In the expected line only the duration
            // and the date are reformatted, while departments, employee and code pass through as
            // given.
            table.Rows.Add("D1", "S1", "42", "F01", "7.5", "1", new DateTime(2024, 3, 5));

            var bytes = SendysPortalExport.BuildExportFileUtf8(table);

            // 7.5 hours as "7.50" with a minus; 8 commas after the second sub-department, the
            // date as yyyyMMdd, 6 closing commas.
            Assert.Equal(Encoding.UTF8.GetBytes("D1,S1,42,F01,0.00,0.0000,-7.50,0.0,0.00,D1,S1,,,,,,,,20240305,,,,,," + NL), bytes);
        }

        [Fact]
        public void Fixed_width_absence_line_keeps_a_two_character_code_three_wide()
        {
            var table = new System.Data.DataTable();
            foreach (var column in new[] { "HorasFaltas", "Funcionario" })
                table.Columns.Add(column);
            table.Columns.Add("Data", typeof(DateTime));
            foreach (var column in new[] { "Codigo", "Duracao", "Horas", "Subs.Alimentacao", "Subs.Turno", "ExcluiEstatisticas", "ExcluiProcessamento" })
                table.Columns.Add(column);
            // The code "12" has two characters and comes out prefixed with F to fill three. The
            // duration "7,5" uses a comma and comes out as "  7.50", so the comma is read as the
            // decimal separator and a point is written.
            table.Rows.Add("F", "42", new DateTime(2024, 3, 5), "12", "7,5", "1", "0", "0", "0", "0");
            // WriteExportLines writes through this writer, so the expected line ends with
            // writer.NewLine.
            var writer = new StringWriter();

            Integration2SoftExport.WriteExportLines(writer, table);

            // F, the number in 10, ddMMyyyy, "F" and the code in 3, the hours in 6, then the flags.
            Assert.Equal("F" + "        42" + "05032024" + "F12" + "  7.50" + "10000" + writer.NewLine, writer.ToString());
        }

        [Fact]
        public void Primavera_style_text_is_refused_when_a_row_has_no_date_instead_of_coming_back_short()
        {
            var table = new System.Data.DataTable();
            foreach (var column in new[] { "HorasFaltas", "Funcionario", "Data", "Codigo", "Duracao", "Horas", "Subs.Alimentacao", "Subs.Turno", "ExcluiEstatisticas", "ExcluiProcessamento" })
                table.Columns.Add(column);
            // Data is a text column here, and the first row stores the date's ToString text, which
            // must parse back into ddMMyyyy. The code already has three characters, so nothing is
            // prefixed.
            table.Rows.Add("F", "42", new DateTime(2024, 3, 5).ToString(), "F12", "7,5", "1", "0", "0", "0", "0");

            // F, the number in 10, ddMMyyyy, the code, the hours in 6, then the flags.
            Assert.Equal("F" + "        42" + "05032024" + "F12" + "  7.50" + "10000" + NL, Encoding.UTF8.GetString(WintouchPortalExport.BuildExportFileBytes(table)));

            // An empty date string cannot be parsed, so the whole build throws FormatException
            // instead of returning a file without that row.
            table.Rows.Add("F", "43", "", "F12", "7,5", "1", "0", "0", "0", "0");
            Assert.Throws<FormatException>(() => WintouchPortalExport.BuildExportFileBytes(table));
        }

        [Fact]
        public void Semicolon_file_starts_with_a_byte_order_mark()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // Invariant culture fixes the date text in the expected line to MM/dd/yyyy HH:mm:ss,
            // whatever culture the test run uses.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                var bytes = SirhusPortalExport.BuildSemicolonFileUtf8(new[]
                {
                    new SirhusPortalExport.Row { RegType = "1", Ref = "R", NumFunc = "42", Data = new DateTime(2024, 3, 5), NHoras = "8" }
                });

                // The first three bytes are the UTF-8 byte order mark, followed by the row joined
                // with semicolons and the date as DateTime.ToString gives it.
                var expected = new byte[] { 0xEF, 0xBB, 0xBF }.Concat(Encoding.UTF8.GetBytes("1;R;42;03/05/2024 00:00:00;8" + NL));
                Assert.Equal(expected, bytes);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void Tab_separated_file_is_windows_1252_after_a_header_and_a_blank_line()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                var bytes = Meta4PortalExport.BuildTabSeparatedFileWindows1252(new[]
                {
                    new Meta4PortalExport.Row { NumFunc = "7", Name = "João", DateInit = new DateTime(2024, 7, 1), DateEnd = new DateTime(2024, 7, 5), TypeF = "F" }
                });

                // The bytes are decoded with code page 1252 and split on the newline. The header
                // at index 0 goes unchecked, and the line at index 1 must be empty.
                var lines = Encoding.GetEncoding(1252).GetString(bytes).Split(new[] { NL }, StringSplitOptions.None);
                Assert.Equal(string.Empty, lines[1]);
                // The data line starts with 44, which the row does not set, and DateInit and
                // DateEnd are each followed by an empty column.
                Assert.Equal("44\t7\tJoão\t07/01/2024 00:00:00\t\t07/05/2024 00:00:00\t\tF", lines[2]);
                // The accented letter must be one byte, which holds for code page 1252 but not for
                // UTF-8, where it takes two.
                Assert.Contains((byte)0xE3, bytes);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void Workbook_holds_one_row_per_movement_from_row_four()
        {
            var bytes = CezanneHrPortalExport.BuildWorkbookBytes(new[]
            {
                new CezanneHrPortalExport.Row { Number = "42", FirstName = "Ana", LastName = "Silva", Date = new DateTime(2024, 3, 5), BeginHour = "08:00", EndHour = "17:00", Comments = "x" }
            });

            using var workbook = new XLWorkbook(new MemoryStream(bytes));
            var sheet = workbook.Worksheet("CezanneHR");
            // Row 3 is empty and data starts at row 4. Column 4 holds a fixed text rather than a
            // row field, and column 11 stays empty even though the row sets Comments.
            Assert.True(sheet.Cell(3, 1).IsEmpty());
            Assert.Equal("42", sheet.Cell(4, 1).GetString());
            Assert.Equal("Marcações Dordebex", sheet.Cell(4, 4).GetString());
            Assert.Equal(new DateTime(2024, 3, 5), sheet.Cell(4, 5).GetDateTime());
            Assert.Equal("08:00", sheet.Cell(4, 9).GetString());
            Assert.Equal("17:00", sheet.Cell(4, 10).GetString());
            Assert.Equal(string.Empty, sheet.Cell(4, 11).GetString());
        }

        [Fact]
        public void Zip_holds_one_dat_file_per_device_in_time_order()
        {
            // The rows are passed with 17:00 first, so only sorting by SortDate can put 08:00
            // first in the file.
            var bytes = MinimalExportMovementsPortalExport.BuildZipOfDatFiles(new[]
            {
                new MinimalExportMovementsPortalExport.Row { SortDate = new DateTime(2024, 3, 5, 17, 0, 0), Number = "42", Date = "05-03-2024", Hour = "17:00", Device = "T1", DateHour = "d2", ExtractionDate = "e" },
                new MinimalExportMovementsPortalExport.Row { SortDate = new DateTime(2024, 3, 5, 8, 0, 0), Number = "42", Date = "05-03-2024", Hour = "08:00", Device = "T1", DateHour = "d1", ExtractionDate = "e" }
            }, new DateTime(2024, 3, 5, 14, 30, 0));

            using var zip = new ZipArchive(new MemoryStream(bytes), ZipArchiveMode.Read);
            var entry = Assert.Single(zip.Entries);
            // The entry name is the device followed by the timestamp passed as the second
            // argument, in yyyyMMdd_HHmmss, and not a row's date.
            Assert.Equal("T120240305_143000.dat", entry.FullName);
            using var reader = new StreamReader(entry.Open(), Encoding.UTF8);
            // Each line holds number, date, hour, a fixed X, device, DateHour, a fixed PD and
            // extraction date, ended by CRLF on any platform.
            Assert.Equal("42;05-03-2024;08:00;X;T1;d1;PD;e\r\n42;05-03-2024;17:00;X;T1;d2;PD;e\r\n", reader.ReadToEnd());
        }
    }
}

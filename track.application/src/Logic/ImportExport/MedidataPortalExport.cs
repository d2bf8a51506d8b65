/*
 * Serializes export rows into pipe-separated text, one line per row, and builds the matching file
 * names. Both Build methods write the fields in a fixed order and change decimal commas to dots
 * only in the hours or days field. All other string fields are written verbatim. The text is
 * converted to bytes through ImportExportTxtEncoding.GetBytes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace track.application.Logic.ImportExport
{
    /// <summary>
    /// Formatos fixos portal Medidata (campos separados por <c>|</c>, sem vírgula final).
    /// </summary>
    public static class MedidataPortalExport
    {
        /// <summary>
        /// One integration record; every field except EmployeeNumber is a preformatted string that
        /// is emitted as is.
        /// </summary>
        public sealed class IntegrationLine
        {
            public int EmployeeNumber { get; set; }
            public string Data { get; set; } = string.Empty;
            public string Ref { get; set; } = string.Empty;
            public string NHoras { get; set; } = string.Empty;
            public string RegType { get; set; } = string.Empty;
        }

        public sealed class VacationLine
        {
            public int Number { get; set; }
            public string BeginDate { get; set; } = string.Empty;
            public string EndDate { get; set; } = string.Empty;
            public string NumberDays { get; set; } = string.Empty;
            public string Year { get; set; } = string.Empty;
        }

        public static byte[] BuildIntegrationTxtUtf8(IEnumerable<IntegrationLine> rows)
        {
            var sb = new StringBuilder();
            foreach (IntegrationLine row in rows)
            {
                sb.Append(row.EmployeeNumber.ToString(CultureInfo.InvariantCulture));
                sb.Append('|');
                sb.Append(row.Data);
                sb.Append('|');
                sb.Append(row.Ref);
                sb.Append('|');
                // Only the hours field is normalized: "7,5" becomes "7.5".
                sb.Append(row.NHoras.Replace(',', '.'));
                sb.Append('|');
                sb.Append(row.RegType);
                // AppendLine uses Environment.NewLine, so the line ending follows the host, and
                // the last line also ends with a newline.
                sb.AppendLine();
            }

            return ImportExportTxtEncoding.GetBytes(sb.ToString());
        }

        public static byte[] BuildVacationsTxtUtf8(IEnumerable<VacationLine> rows)
        {
            var sb = new StringBuilder();
            foreach (VacationLine row in rows)
            {
                sb.Append(row.Number.ToString(CultureInfo.InvariantCulture));
                sb.Append('|');
                sb.Append(row.BeginDate);
                sb.Append('|');
                sb.Append(row.EndDate);
                sb.Append('|');
                // Same comma-to-dot normalization as the hours field: "2,5" days becomes "2.5".
                sb.Append(row.NumberDays.Replace(',', '.'));
                sb.Append('|');
                sb.Append(row.Year);
                sb.AppendLine();
            }

            return ImportExportTxtEncoding.GetBytes(sb.ToString());
        }

        /// <summary>Nome do ficheiro de integração padrão: MEDIDATA_ano_mês.txt</summary>
        public static string GetIntegrationFileName(DateTime stamp)
        {
            // The month is not zero-padded, so month 3 gives "_3" rather than "_03".
            return string.Format("MEDIDATA_{0}_{1}.txt", stamp.Year, stamp.Month);
        }

        public static string GetVacationsFileName(DateTime stamp)
        {
            // The time stamp is formatted to the minute with the invariant culture, so two exports
            // in the same minute get the same name.
            return "MEDIDATA_" + stamp.ToString("yyyy-MM-dd_HH-mm", CultureInfo.InvariantCulture) + ".txt";
        }
    }
}

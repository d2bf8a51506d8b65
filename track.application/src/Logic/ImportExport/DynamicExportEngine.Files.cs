/*
 * Pairs time movements into entry/exit rows and writes finished export lines to a text file or an
 * Excel sheet. The writers take lines already turned into key/value maps, each tagged with its
 * export model. They fetch each model's active fields once per call through Fields, which caches
 * them in a dictionary made for that call. Every line is written in its model's field order, and
 * keys the line lacks come out empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using ClosedXML.Excel;
using track.application.Dtos.Aggregates;
using track.application.ReportViewModel;
using track.domain.Entities;

namespace track.application.Logic.ImportExport
{
    public partial class DynamicExportEngine
    {
        /// <summary>
        /// The approved time movements of the period, paired per employee and day in time order
        /// (first with second, third with fourth, ...): one row per pair, the last movement of an
        /// odd day alone. The entry and exit date-times are filled only with includeEntryExitDateTime.
        /// </summary>
        public List<DynamicExportReportViewModel> BuildMovementRows(
            List<Guid> idsEmployees,
            Dictionary<Guid, EmployeeAggregateDto> employeesById,
            DateTime startDate,
            DateTime endDate,
            bool convertToMinutes = false,
            bool includeEntryExitDateTime = false)
        {
            var rows = new List<DynamicExportReportViewModel>();
            // A null or empty id list returns no rows without querying the repository.
            if (idsEmployees == null || idsEmployees.Count == 0)
                return rows;

            // A null result from the repository counts as no movements.
            var movements = _logic.MovementRepository.GetList(idsEmployees, startDate, endDate) ?? new List<MovementDto>();
            // Movements of employees missing from employeesById are dropped here, so the
            // dictionary lookup when building a row cannot miss. Groups are ordered by day only,
            // and employees on the same day keep the order in which they first appear.
            var days = movements
                .Where(m => employeesById.ContainsKey(m.IdEmployee))
                .GroupBy(m => new { m.IdEmployee, Day = m.Date.Date })
                .OrderBy(g => g.Key.Day);

            foreach (var day in days)
            {
                // Sorting by time makes the pairing purely positional. Example: 08:00, 12:00 and
                // 13:00 on one day give an 08:00–12:00 row of 4h and a 13:00 row with no exit.
                var ordered = day.OrderBy(m => m.Date).ToList();
                for (int i = 0; i < ordered.Count; i += 2)
                {
                    var entry = ordered[i];
                    // Only the last movement of an odd-sized day has no partner.
                    var exit = i + 1 < ordered.Count ? ordered[i + 1] : null;

                    var row = NewRow(employeesById[day.Key.IdEmployee], "movements");
                    row.Date = day.Key.Day;
                    row.StartDate = entry.Date;
                    // An unpaired row gets EndDate MinValue, which BuildValuesForExport writes as
                    // empty, and a null Quantity.
                    row.EndDate = exit?.Date ?? DateTime.MinValue;
                    row.Quantity = exit == null ? (TimeSpan?)null : exit.Date - entry.Date;
                    // The type and work code are taken from the entry movement only.
                    row.MovementType = entry.MovimentType;
                    row.MovementWorkCode = entry.WorkCode ?? string.Empty;
                    row.EntryMovementId = entry.IdMoviments;
                    row.ExitMovementId = exit?.IdMoviments;
                    if (includeEntryExitDateTime)
                    {
                        row.EntryDateTime = entry.Date;
                        row.ExitDateTime = exit?.Date;
                    }
                    rows.Add(row);
                }
            }

            // Rounding to whole minutes, when requested, is applied after all rows exist.
            return ToMinutes(rows, convertToMinutes);
        }

        /// <summary>
        /// A text file, one line per export line: the values of its model's active fields in
        /// field order, separated by ";".
        /// </summary>
        public void GenerateTxtFromModels(List<(Guid idExportModel, IDictionary<string, string> values)> lines, string path)
        {
            // The cache is local to this call, so each model's fields are loaded at most once per
            // file.
            var fieldsByModel = new Dictionary<Guid, List<ExportModelFieldDto>>();
            // The query is lazy: field lookups run while WriteAllLines enumerates it. Example:
            // fields a, b with values {a: "1"} give the line "1;".
            var text = lines.Select(line => string.Join(";", Fields(fieldsByModel, line.idExportModel).Select(f => Value(line.values, f.FieldKey))));
            // Encoding.UTF8 carries a byte order mark, which is written at the start of the file.
            // An existing file is overwritten.
            File.WriteAllLines(path, text, Encoding.UTF8);
        }

        /// <summary>
        /// An Excel sheet, one row per export line with its model's active fields in field order,
        /// under a row of the field keys (repeated where the model changes); with usePeriodHeader
        /// a first row holds the period.
        /// </summary>
        public void GenerateExcelFromModels(List<(Guid idExportModel, IDictionary<string, string> values)> lines, string path, DateTime startDate, DateTime endDate, bool usePeriodHeader)
        {
            var fieldsByModel = new Dictionary<Guid, List<ExportModelFieldDto>>();
            using (var workbook = new XLWorkbook())
            {
                var sheet = workbook.Worksheets.Add("Export");
                // ClosedXML rows and columns start at 1.
                var rowNumber = 1;
                if (usePeriodHeader)
                {
                    // The period dates use invariant yyyy-MM-dd in the first two columns.
                    sheet.Cell(rowNumber, 1).Value = startDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                    sheet.Cell(rowNumber, 2).Value = endDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                    rowNumber++;
                }

                Guid? lastModel = null;
                foreach (var line in lines)
                {
                    var fields = Fields(fieldsByModel, line.idExportModel);
                    // A header row is written before the first line and whenever the model differs
                    // from the previous line's. Example: lines of models A, A, B, A give three
                    // headers and seven rows in all.
                    if (lastModel != line.idExportModel)
                    {
                        for (int i = 0; i < fields.Count; i++)
                            sheet.Cell(rowNumber, i + 1).Value = fields[i].FieldKey;
                        rowNumber++;
                        lastModel = line.idExportModel;
                    }

                    // A line is written across exactly its model's field count, so models with
                    // fewer fields leave the later columns blank.
                    for (int i = 0; i < fields.Count; i++)
                        sheet.Cell(rowNumber, i + 1).Value = Value(line.values, fields[i].FieldKey);
                    rowNumber++;
                }

                workbook.SaveAs(path);
            }
        }

        private List<ExportModelFieldDto> Fields(Dictionary<Guid, List<ExportModelFieldDto>> fieldsByModel, Guid idExportModel)
        {
            // A null repository result caches an empty list, so that model's lines produce empty
            // rows and it is not queried again.
            if (!fieldsByModel.TryGetValue(idExportModel, out var fields))
                fieldsByModel[idExportModel] = fields = _logic.ExportModelRepository.GetExportModelFieldWithCatalogDtoByModel(idExportModel, true) ?? new List<ExportModelFieldDto>();
            return fields;
        }

        private static string Value(IDictionary<string, string> values, string fieldKey)
        {
            // A null field key, dictionary or value, or a missing key, gives an empty string,
            // never null.
            return fieldKey != null && values != null && values.TryGetValue(fieldKey, out var value) ? value ?? string.Empty : string.Empty;
        }
    }
}

using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.Rendering;
using System.Data;
using System.Reflection;
using track.application.Interfaces;

namespace track.infrastructure.export.Helpers
{
    /// <summary>
    /// PDF counterpart of ExcelExportHelper for grid downloads.
    /// </summary>
    public static class PdfExportHelper
    {
        /// <summary>
        /// Writes the DataTable as one table on A4 landscape pages: a header row of the column
        /// names, repeated on every page, then one row per data row, the columns sharing the page
        /// width. True means the file was written; exceptions are logged and reported as false.
        /// </summary>
        public static bool GeneratePdfFile(ILogicContext logicContext, string pathToSave, DataTable export)
        {
            try
            {
                MigraDocCoreSettings.Apply();

                var document = new Document();
                var section = document.AddSection();
                section.PageSetup = document.DefaultPageSetup.Clone();
                section.PageSetup.PageFormat = PageFormat.A4;
                section.PageSetup.Orientation = Orientation.Landscape;
                section.PageSetup.TopMargin = Unit.FromCentimeter(1);
                section.PageSetup.BottomMargin = Unit.FromCentimeter(1);
                section.PageSetup.LeftMargin = Unit.FromCentimeter(1);
                section.PageSetup.RightMargin = Unit.FromCentimeter(1);

                var table = section.AddTable();
                table.Borders.Width = 0.5;
                table.Format.Font.Size = 8;

                int columnCount = export.Columns.Count;
                // A4 landscape is 29.7 cm wide; 27.7 cm remain between the margins.
                var columnWidth = Unit.FromCentimeter(27.7 / System.Math.Max(1, columnCount));
                for (int i = 0; i < columnCount; i++)
                {
                    table.AddColumn(columnWidth);
                }

                var headerRow = table.AddRow();
                headerRow.HeadingFormat = true;
                headerRow.Format.Font.Bold = true;
                headerRow.Shading.Color = Colors.LightGray;
                for (int i = 0; i < columnCount; i++)
                {
                    headerRow.Cells[i].AddParagraph(export.Columns[i].ColumnName);
                }

                foreach (DataRow dataRow in export.Rows)
                {
                    var row = table.AddRow();
                    for (int i = 0; i < columnCount; i++)
                    {
                        row.Cells[i].AddParagraph(dataRow[i]?.ToString() ?? string.Empty);
                    }
                }

                var renderer = new PdfDocumentRenderer { Document = document };
                renderer.RenderDocument();
                renderer.PdfDocument.Save(pathToSave);
                return true;
            }
            catch (System.Exception ex)
            {
                logicContext.LogExceptions("", ex, MethodBase.GetCurrentMethod().Name);
                return false;
            }
        }
    }
}

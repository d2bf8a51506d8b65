using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;

namespace time.track
{
    /// <summary>The per-day clocking report (ReportSYDALORCustomExcel) in the main panel, and the Excel export of a report screen's grid.</summary>
    public partial class FormMain
    {
        /// <summary>The menu entries of these screens (called by AddIntegrationScreensMenu).</summary>
        private void AddReportSYDALORMenu()
        {
            AddMenu("ReportSYDALORCustomExcel", () => OpenReportSYDALORCustomExcel());
        }

        public ReportSYDALORCustomExcel OpenReportSYDALORCustomExcel()
        {
            var screen = new ReportSYDALORCustomExcel();
            screen.setFormMainReference(this);
            screen.InitializeLanguageResource();
            OpenForm(screen, Resources.ResourceManager.GetString("ReportSYDALORCustomExcel") ?? "SYDALOR", false);
            return screen;
        }

        /// <summary>
        /// Writes the rows of the report in the main panel (its grid's table) to an Excel workbook in the
        /// user's documents folder, named by the screen and the time; nothing when the grid holds no rows.
        /// </summary>
        public void loadExcelExportUtils(object sender, EventArgs e, string format)
        {
            GridControl grid = CurrentScreen?.Controls.Find("gridControl1", true).OfType<GridControl>().FirstOrDefault();
            if (grid?.DataSource is DataTable table && table.Rows.Count > 0)
            {
                new ExportExcelFactory().Create(CurrentScreen.Name, table, false);
            }
        }
    }
}

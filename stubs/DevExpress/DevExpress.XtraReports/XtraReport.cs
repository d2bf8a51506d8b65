// Stand-in for XtraReport and XtraReportBase of DevExpress.XtraReports.UI (DevExpress XtraReports):
// page settings, bands, data source and current row, parameters, print events, and the exports
// (ExportToXlsx through ClosedXML, ExportToPdf through PdfSharpCore, ExportToHtml).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using DevExpress.Drawing;
using DevExpress.Drawing.Printing;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.XtraReports.UI
{
    /// <summary>
    /// Mimics the DevExpress report classes. XtraReportBase keeps the bands, a data source and a
    /// current-row index: SetRows resets that index to 0, or to -1 when there are no rows, and
    /// MoveTo changes it and raises DataSourceRowChanged. XtraReport adds page geometry in
    /// hundredths of an inch, parameters and layout loading. Each export builds a fresh
    /// ReportDocument through ReportRenderer, then hands it to the XLSX, PDF or HTML exporter.
    /// </summary>
    public delegate void DataSourceRowEventHandler(object sender, DataSourceRowEventArgs e);

    public class DataSourceRowEventArgs : EventArgs
    {
        public DataSourceRowEventArgs(int currentRow, int rowCount)
        {
            CurrentRow = currentRow;
            RowCount = rowCount;
        }

        public int CurrentRow { get; }
        public int RowCount { get; }
    }

    /// <summary>What reports and detail report bands share: bands, a data source and its current row.</summary>
    public class XtraReportBase : Band
    {
        private IList<object> _rows;
        private int _currentRowIndex = -1;

        public XtraReportBase()
        {
            Bands = new BandCollection(this);
        }

        public BandCollection Bands { get; }
        public object DataSource { get; set; }
        public string DataMember { get; set; }

        public int CurrentRowIndex => _currentRowIndex;
        public int RowCount => _rows?.Count ?? 0;

        public event DataSourceRowEventHandler DataSourceRowChanged;

        /// <summary>The data row being printed: a list item, or a DataRowView for a DataTable.</summary>
        public object GetCurrentRow()
        {
            if (_rows == null || _currentRowIndex < 0 || _currentRowIndex >= _rows.Count)
                return null;
            return _rows[_currentRowIndex];
        }

        internal void SetRows(IList<object> rows)
        {
            _rows = rows;
            _currentRowIndex = rows.Count > 0 ? 0 : -1;
        }

        internal void MoveTo(int index)
        {
            _currentRowIndex = index;
            DataSourceRowChanged?.Invoke(this, new DataSourceRowEventArgs(index, _rows.Count));
        }

        internal override IEnumerable<XRControl> ChildControls()
        {
            return Bands.Cast<XRControl>().Concat(Controls);
        }
    }

    public class XtraReport : XtraReportBase, ISupportInitialize
    {
        private DXPaperKind _paperKind = DXPaperKind.Letter;
        private bool _landscape;

        public XtraReport()
        {
            Margins = new DXMargins(100f, 100f, 100f, 100f);
            PageWidth = 850;
            PageHeight = 1100;
        }

        public DXMargins Margins { get; set; }
        public int PageWidth { get; set; }
        public int PageHeight { get; set; }
        public string Version { get; set; }
        public string DisplayName { get; set; }
        public bool RequestParameters { get; set; } = true;
        public XRControlStyleSheet StyleSheet { get; } = new XRControlStyleSheet();
        public XRWatermarkCollection Watermarks { get; } = new XRWatermarkCollection();
        public Collection<IComponent> ComponentStorage { get; } = new Collection<IComponent>();
        public ParameterCollection Parameters { get; } = new ParameterCollection();

        public DXPaperKind PaperKind
        {
            get { return _paperKind; }
            set
            {
                _paperKind = value;
                int width;
                int height;
                // Only A3, A4, A5, Letter and Legal have sizes here. Any other kind leaves
                // PageWidth and PageHeight as they were, whereas DevExpress sets the page size for
                // many more paper kinds.
                if (PaperSize(value, out width, out height))
                {
                    PageWidth = _landscape ? height : width;
                    PageHeight = _landscape ? width : height;
                }
            }
        }

        public bool Landscape
        {
            get { return _landscape; }
            set
            {
                if (value != _landscape && (PageWidth > PageHeight) != value)
                {
                    int width = PageWidth;
                    PageWidth = PageHeight;
                    PageHeight = width;
                }
                _landscape = value;
            }
        }

        /// <summary>Page sizes in hundredths of an inch.</summary>
        private static bool PaperSize(DXPaperKind kind, out int width, out int height)
        {
            switch (kind)
            {
                case DXPaperKind.A3:
                    width = 1169; height = 1654; return true;
                case DXPaperKind.A4:
                    width = 827; height = 1169; return true;
                case DXPaperKind.A5:
                    width = 583; height = 827; return true;
                case DXPaperKind.Letter:
                    width = 850; height = 1100; return true;
                case DXPaperKind.Legal:
                    width = 850; height = 1400; return true;
                default:
                    width = 0; height = 0; return false;
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal ReportDocument BuildDocument()
        {
            return new ReportRenderer(this).Render();
        }

        public void ExportToXlsx(string path)
        {
            using (FileStream stream = File.Create(path))
                ExportToXlsx(stream);
        }

        public void ExportToXlsx(Stream stream)
        {
            XlsxExporter.Export(BuildDocument(), stream);
        }

        public void ExportToPdf(string path)
        {
            using (FileStream stream = File.Create(path))
                ExportToPdf(stream);
        }

        public void ExportToPdf(Stream stream)
        {
            PdfExporter.Export(BuildDocument(), stream);
        }

        public void ExportToHtml(string path)
        {
            File.WriteAllText(path, ExportToHtmlString(), System.Text.Encoding.UTF8);
        }

        public void ExportToHtml(Stream stream)
        {
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(ExportToHtmlString());
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>The report as an HTML fragment (no html/body), for the web document viewer.</summary>
        public string ExportToHtmlString()
        {
            return HtmlExporter.Export(BuildDocument());
        }

        public void SaveLayoutToXml(string path)
        {
            using (FileStream stream = File.Create(path))
                SaveLayoutToXml(stream);
        }

        public void SaveLayoutToXml(Stream stream)
        {
            ReportLayoutXml.Save(this, stream);
        }

        public void LoadLayoutFromXml(string path)
        {
            using (FileStream stream = File.OpenRead(path))
                LoadLayoutFromXml(stream);
        }

        public void LoadLayoutFromXml(Stream stream)
        {
            LoadLayoutFromXml(stream, true);
        }

        public void LoadLayoutFromXml(Stream stream, bool throwOnError)
        {
            try
            {
                ReportLayoutXml.Load(this, stream);
            }
            catch (Exception) when (!throwOnError)
            {
            }
        }

        public void LoadLayout(string path)
        {
            LoadLayoutFromXml(path);
        }

        public void LoadLayout(Stream stream)
        {
            LoadLayoutFromXml(stream);
        }
    }
}

namespace DevExpress.XtraReports.Parameters
{
    public class Parameter
    {
        public string Name { get; set; }
        public Type Type { get; set; } = typeof(string);
        public object Value { get; set; }
        public bool Visible { get; set; } = true;
        public string Description { get; set; }
        public bool MultiValue { get; set; }
    }

    public class ParameterCollection : Collection<Parameter>
    {
        public Parameter this[string name] => this.FirstOrDefault(p => string.Equals(p?.Name, name, StringComparison.OrdinalIgnoreCase));

        public void AddRange(Parameter[] parameters)
        {
            foreach (Parameter parameter in parameters)
                Add(parameter);
        }
    }
}

namespace DevExpress.XtraPrinting.Localization
{
    public enum PreviewStringId
    {
        PageFooter_PageInfo,
        PageFooter_RunTime,
        PageHeader_PageInfo
    }

    /// <summary>The printing texts: page-number and print-time placeholders.</summary>
    public static class PreviewLocalizer
    {
        public static string GetString(PreviewStringId id)
        {
            switch (id)
            {
                case PreviewStringId.PageFooter_RunTime:
                    return "[Date Printed] [Time Printed]";
                default:
                    return "[Page # of Pages #]";
            }
        }
    }
}

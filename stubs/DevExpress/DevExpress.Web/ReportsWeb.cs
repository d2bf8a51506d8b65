// Stand-in for the DevExpress web document viewer (DevExpress.XtraReports.Web), the grid exporter
// (ASPxGridViewExporter of DevExpress.Web) and the dashboard control (DevExpress.DashboardWeb,
// DevExpress.DashboardCommon, DevExpress.DataAccess.Web). The viewer shows the report as HTML with
// links that download it as PDF or xlsx; the exporter writes the grid's rows through a report; the
// dashboard lists its registered SQL data sources with their rows.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml.Linq;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Sql;
using DevExpress.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraReports.Web
{
    /// <summary>A report handed to the web document viewer.</summary>
    public class CachedReportSourceWeb
    {
        public CachedReportSourceWeb(XtraReport report)
        {
            Report = report;
        }

        public XtraReport Report { get; }
    }

    /// <summary>Shows the opened report as HTML, with links that post back for a PDF or xlsx download.</summary>
    public class ASPxWebDocumentViewer : WebControl, IPostBackEventHandler
    {
        private XtraReport _report;

        public ASPxWebDocumentViewer()
            : base(HtmlTextWriterTag.Div)
        {
        }

        public string ClientInstanceName { get; set; }

        private string SessionKey => "ASPxWebDocumentViewer:" + UniqueID;

        public void OpenReport(CachedReportSourceWeb reportSource)
        {
            OpenReport(reportSource?.Report);
        }

        public void OpenReport(XtraReport report)
        {
            _report = report;
            if (Page?.Session != null)
                Page.Session[SessionKey] = report;
        }

        private XtraReport Report => _report ?? Page?.Session?[SessionKey] as XtraReport;

        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
        {
            XtraReport report = Report;
            if (report == null)
                return;
            string name = string.IsNullOrEmpty(report.DisplayName) ? "report" : report.DisplayName;
            MemoryStream stream = new MemoryStream();
            bool pdf = eventArgument != "XLSX";
            if (pdf)
                report.ExportToPdf(stream);
            else
                report.ExportToXlsx(stream);
            HttpResponse response = Page.Response;
            response.Clear();
            response.ContentType = pdf ? "application/pdf" : "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
            response.AddHeader("Content-Disposition", "attachment; filename=\"" + name + (pdf ? ".pdf" : ".xlsx") + "\"");
            response.BinaryWrite(stream.ToArray());
            response.End();
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            XtraReport report = Report;
            if (report == null)
                return;
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "dxrd-toolbar");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            foreach (string format in new[] { "PDF", "XLSX" })
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Href, "#");
                writer.AddAttribute(HtmlTextWriterAttribute.Onclick, Page.ClientScript.GetPostBackEventReference(new PostBackOptions(this, format), true) + "; return false;");
                writer.RenderBeginTag(HtmlTextWriterTag.A);
                writer.WriteEncodedText(format);
                writer.RenderEndTag();
                writer.Write(" ");
            }
            writer.RenderEndTag();
            writer.Write(report.ExportToHtmlString());
        }
    }
}

namespace DevExpress.XtraReports.Web.WebDocumentViewer
{
    /// <summary>Turns a report error into the message the viewer shows.</summary>
    public class WebDocumentViewerExceptionHandler
    {
        public virtual string GetExceptionMessage(Exception ex)
        {
            return ex?.Message;
        }
    }
}

namespace DevExpress.Web
{
    public class HeaderFooterFont
    {
        public string Name { get; set; } = "Arial";
        public bool Bold { get; set; }
        public float Size { get; set; } = 9f;
    }

    public class PageHeaderFooter
    {
        public string Left { get; set; }
        public string Center { get; set; }
        public string Right { get; set; }
        public HeaderFooterFont Font { get; } = new HeaderFooterFont();
    }

    public class ASPxGridViewExportRenderingEventArgs : EventArgs
    {
        internal ASPxGridViewExportRenderingEventArgs(GridViewDataColumn column, GridViewRowType rowType, int visibleIndex, object value, string text, BrickStyle brickStyle)
        {
            Column = column;
            RowType = rowType;
            VisibleIndex = visibleIndex;
            Value = value;
            Text = text;
            BrickStyle = brickStyle;
        }

        public GridViewDataColumn Column { get; }
        public GridViewRowType RowType { get; }
        public int VisibleIndex { get; }
        public object Value { get; }
        public string Text { get; set; }
        public BrickStyle BrickStyle { get; }
    }

    public delegate void ASPxGridViewExportRenderEventHandler(object sender, ASPxGridViewExportRenderingEventArgs e);

    /// <summary>Writes the rows of the grid named by GridViewID as PDF or xlsx, through a report
    /// with a header row and a detail row per grid row.</summary>
    public class ASPxGridViewExporter : WebControl
    {
        public string GridViewID { get; set; }
        public string FileName { get; set; }
        public bool Landscape { get; set; }
        public PageHeaderFooter PageHeader { get; } = new PageHeaderFooter();
        public PageHeaderFooter PageFooter { get; } = new PageHeaderFooter();

        public event ASPxGridViewExportRenderEventHandler RenderBrick;

        private ASPxGridView Grid => (NamingContainer?.FindControl(GridViewID) ?? Page?.FindControl(GridViewID)) as ASPxGridView;

        public void WritePdf(Stream stream)
        {
            BuildReport().ExportToPdf(stream);
        }

        public void WriteXlsx(Stream stream)
        {
            BuildReport().ExportToXlsx(stream);
        }

        public void WritePdfToResponse(string fileName)
        {
            Write(fileName, ".pdf", "application/pdf", WritePdf);
        }

        private void Write(string fileName, string extension, string contentType, Action<Stream> write)
        {
            MemoryStream stream = new MemoryStream();
            write(stream);
            HttpResponse response = Page.Response;
            response.Clear();
            response.ContentType = contentType;
            response.AddHeader("Content-Disposition", "attachment; filename=\"" + (fileName ?? FileName ?? "export") + extension + "\"");
            response.BinaryWrite(stream.ToArray());
            response.End();
        }

        protected override void Render(HtmlTextWriter writer)
        {
        }

        private XtraReport BuildReport()
        {
            ASPxGridView grid = Grid ?? throw new InvalidOperationException("No grid named " + GridViewID + ".");
            List<GridViewDataColumn> columns = grid.Columns.OfType<GridViewDataColumn>().Where(c => c.Visible && !string.IsNullOrEmpty(c.FieldName)).ToList();
            XtraReport report = new XtraReport { Landscape = Landscape, DisplayName = FileName ?? grid.ID };
            float width = report.PageWidth - report.Margins.Left - report.Margins.Right;
            float cellWidth = columns.Count == 0 ? width : width / columns.Count;

            PageHeaderBand pageHeader = new PageHeaderBand();
            AddHeaderFooter(pageHeader, PageHeader, width, 0f);
            XRTable headerTable = Table(columns.Count, cellWidth, 30f);
            for (int i = 0; i < columns.Count; i++)
            {
                XRTableCell cell = headerTable.Rows[0].Cells[i];
                BrickStyle style = new BrickStyle { BackColor = Color.WhiteSmoke, ForeColor = Color.Black, Font = new DXFont("Arial", 9f, DXFontStyle.Bold) };
                ASPxGridViewExportRenderingEventArgs args = new ASPxGridViewExportRenderingEventArgs(columns[i], GridViewRowType.Header, -1, null, columns[i].Caption ?? columns[i].FieldName, style);
                RenderBrick?.Invoke(this, args);
                Apply(cell, args);
            }
            pageHeader.Controls.Add(headerTable);

            DetailBand detail = new DetailBand();
            XRTable rowTable = Table(columns.Count, cellWidth, 0f);
            for (int i = 0; i < columns.Count; i++)
            {
                GridViewDataColumn column = columns[i];
                XRTableCell cell = rowTable.Rows[0].Cells[i];
                cell.BeforePrint += (sender, e) =>
                {
                    int index = detail.Report.CurrentRowIndex;
                    object value = grid.GetRowValues(index, column.FieldName);
                    BrickStyle style = new BrickStyle { BackColor = Color.Empty, ForeColor = Color.Black, Font = new DXFont("Arial", 9f) };
                    ASPxGridViewExportRenderingEventArgs args = new ASPxGridViewExportRenderingEventArgs(column, GridViewRowType.Data, index, value, Convert.ToString(value, CultureInfo.CurrentCulture), style);
                    RenderBrick?.Invoke(this, args);
                    Apply(cell, args);
                };
            }
            detail.Controls.Add(rowTable);

            PageFooterBand pageFooter = new PageFooterBand();
            AddHeaderFooter(pageFooter, PageFooter, width, 0f);
            report.Bands.AddRange(new Band[] { pageHeader, detail, pageFooter });
            report.DataSource = Enumerable.Range(0, grid.VisibleRowCount).ToList();
            return report;
        }

        private static XRTable Table(int cellCount, float cellWidth, float top)
        {
            XRTable table = new XRTable { LocationFloat = new Utils.PointFloat(0f, top), SizeF = new SizeF(Math.Max(cellCount, 1) * cellWidth, 25f), Borders = BorderSide.All };
            XRTableRow row = new XRTableRow();
            for (int i = 0; i < cellCount; i++)
                row.Cells.Add(new XRTableCell());
            table.Rows.Add(row);
            return table;
        }

        private static void Apply(XRTableCell cell, ASPxGridViewExportRenderingEventArgs args)
        {
            // Square brackets in the text become parentheses, so a caption or value such as
            // "[Total]" is exported as "(Total)", unlike the DevExpress exporter, which writes the
            // cell text as given.
            cell.Text = (args.Text ?? string.Empty).Replace("[", "(").Replace("]", ")");
            cell.BackColor = args.BrickStyle.BackColor;
            cell.ForeColor = args.BrickStyle.ForeColor;
            if (args.BrickStyle.Font != null)
                cell.Font = args.BrickStyle.Font;
        }

        /// <summary>Left, center and right texts; "[Page # of Pages #]" becomes the page number and
        /// "[Date Printed]"/"[Time Printed]" the print time.</summary>
        private static void AddHeaderFooter(Band band, PageHeaderFooter settings, float width, float top)
        {
            DXFont font = new DXFont(settings.Font.Name ?? "Arial", settings.Font.Size > 0 ? settings.Font.Size : 9f, settings.Font.Bold ? DXFontStyle.Bold : DXFontStyle.Regular);
            string[] texts = { settings.Left, settings.Center, settings.Right };
            TextAlignment[] alignments = { TextAlignment.MiddleLeft, TextAlignment.MiddleCenter, TextAlignment.MiddleRight };
            for (int i = 0; i < 3; i++)
            {
                if (string.IsNullOrEmpty(texts[i]))
                    continue;
                XRLabel label;
                // Any text containing "[Page #" is replaced as a whole by numbering in the form "1
                // / 3", so other words in that field are dropped, unlike the DevExpress exporter,
                // where "[Page # of Pages #]" prints as "Page 1 of 3".
                if (texts[i].Contains("[Page #"))
                    label = new XRPageInfo { PageInfo = PageInfo.NumberOfTotal, TextFormatString = "{0} / {1}" };
                else
                    label = new XRLabel { Text = texts[i].Replace("[Date Printed]", DateTime.Now.ToString("d", CultureInfo.CurrentCulture) + " ").Replace("[Time Printed]", DateTime.Now.ToString("t", CultureInfo.CurrentCulture)) };
                label.LocationFloat = new Utils.PointFloat(i * width / 3f, top);
                label.SizeF = new SizeF(width / 3f, 25f);
                label.Font = font;
                label.TextAlignment = alignments[i];
                band.Controls.Add(label);
            }
        }
    }
}

namespace DevExpress.DataAccess.Web
{
    public interface IDataSourceWizardConnectionStringsProvider
    {
        Dictionary<string, string> GetConnectionDescriptions();
        DataConnectionParametersBase GetDataConnectionParameters(string name);
    }
}

namespace DevExpress.DashboardCommon
{
    /// <summary>A named SQL data source whose connection is looked up by name.</summary>
    public class DashboardSqlDataSource : DevExpress.DataAccess.Sql.SqlDataSource
    {
        public DashboardSqlDataSource()
        {
        }

        public DashboardSqlDataSource(string name, string connectionName)
        {
            Name = name;
            ConnectionName = connectionName;
        }

        public string ConnectionName { get; set; }

        public XElement SaveToXml()
        {
            return new XElement("SqlDataSource",
                new XAttribute("Name", Name ?? string.Empty),
                new XAttribute("ConnectionName", ConnectionName ?? string.Empty),
                Queries.OfType<SelectQuery>().Select(q => new XElement("Query", new XAttribute("Name", q.Name ?? string.Empty), new XAttribute("Sql", q.ToSql()))),
                Queries.OfType<CustomSqlQuery>().Select(q => new XElement("Query", new XAttribute("Name", q.Name ?? string.Empty), new XAttribute("Sql", q.Sql ?? string.Empty))));
        }

        public static DashboardSqlDataSource FromXml(XElement element)
        {
            DashboardSqlDataSource dataSource = new DashboardSqlDataSource((string)element.Attribute("Name"), (string)element.Attribute("ConnectionName"));
            foreach (XElement query in element.Elements("Query"))
                dataSource.Queries.Add(new CustomSqlQuery((string)query.Attribute("Name"), (string)query.Attribute("Sql")));
            return dataSource;
        }
    }
}

namespace DevExpress.DashboardWeb
{
    using DevExpress.DashboardCommon;
    using DevExpress.DataAccess.Web;

    public enum WorkingMode
    {
        Designer,
        Viewer,
        ViewerOnly
    }

    /// <summary>Dashboards kept as XML files in a folder.</summary>
    public class DashboardFileStorage
    {
        public DashboardFileStorage(string workingDirectory)
        {
            WorkingDirectory = workingDirectory;
        }

        public string WorkingDirectory { get; }
    }

    public class DataSourceInMemoryStorage
    {
        internal readonly Dictionary<string, XElement> DataSources = new Dictionary<string, XElement>();

        public void RegisterDataSource(string dataSourceId, XElement dataSourceXml)
        {
            DataSources[dataSourceId] = dataSourceXml;
        }
    }

    /// <summary>The dashboard designer is not rebuilt: this control lists its registered data
    /// sources and shows the first rows of each query, read through the connection provider.</summary>
    public class ASPxDashboard : WebControl
    {
        private const int ShownRows = 100;
        private DashboardFileStorage _dashboardStorage;
        private DataSourceInMemoryStorage _dataSourceStorage;
        private IDataSourceWizardConnectionStringsProvider _connections;

        public ASPxDashboard()
            : base(HtmlTextWriterTag.Div)
        {
        }

        public WorkingMode WorkingMode { get; set; }
        public bool AllowExecutingCustomSql { get; set; }
        public bool EnableCustomSql { get; set; }
        public string ClientInstanceName { get; set; }

        public void SetDashboardStorage(DashboardFileStorage storage)
        {
            // The storage is kept but never read, so no dashboard file is opened or shown, unlike
            // ASPxDashboard, which loads its dashboards from this storage.
            _dashboardStorage = storage;
        }

        public void SetDataSourceStorage(DataSourceInMemoryStorage storage)
        {
            _dataSourceStorage = storage;
        }

        public void SetConnectionStringsProvider(IDataSourceWizardConnectionStringsProvider provider)
        {
            _connections = provider;
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (_dataSourceStorage == null)
                return;
            foreach (KeyValuePair<string, XElement> pair in _dataSourceStorage.DataSources)
            {
                DashboardSqlDataSource dataSource = DashboardSqlDataSource.FromXml(pair.Value);
                writer.RenderBeginTag(HtmlTextWriterTag.H3);
                writer.WriteEncodedText(dataSource.Name ?? pair.Key);
                writer.RenderEndTag();
                if (dataSource.Queries.Count == 0 || _connections == null)
                    continue;
                try
                {
                    dataSource.ConnectionParameters = _connections.GetDataConnectionParameters(dataSource.ConnectionName);
                    dataSource.Fill();
                }
                catch (Exception ex) when (ex is InvalidOperationException || ex is System.Data.Common.DbException)
                {
                    writer.WriteEncodedText(ex.Message);
                    continue;
                }
                foreach (DataTable table in dataSource.Result.Tables)
                    RenderTable(writer, table);
            }
        }

        private static void RenderTable(HtmlTextWriter writer, DataTable table)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Table);
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            foreach (DataColumn column in table.Columns)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Th);
                writer.WriteEncodedText(column.ColumnName);
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
            foreach (DataRow row in table.Rows.Cast<DataRow>().Take(ShownRows))
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                foreach (object value in row.ItemArray)
                {
                    writer.RenderBeginTag(HtmlTextWriterTag.Td);
                    writer.WriteEncodedText(Convert.ToString(value, CultureInfo.CurrentCulture));
                    writer.RenderEndTag();
                }
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
        }
    }
}

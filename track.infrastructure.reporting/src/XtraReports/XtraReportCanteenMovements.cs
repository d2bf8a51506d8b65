/*
 * Builds a landscape A4 DevExpress report that lists canteen movement rows, one per detail band,
 * under a localized column header, with a logo, the period and the signed-in user in the header
 * and footer. The constructor lays out the controls, keeps the logic context and sets localized
 * captions. addData must then be called before preview or print, because it supplies the logo,
 * username, period labels, the DataTable that the cell expressions read and the descending date
 * sort. The logic context is the only shared state, and only addData reads it.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using DevExpress.Drawing;
using System.Data;
using System.Drawing;
using Image = System.Drawing.Image;
using track.application.Interfaces;
using track.resources.Resources.Localization;
using track.infrastructure.reporting.Properties;

namespace track.infrastructure.reporting.XtraReports
{
    /// <summary>
    /// Landscape A4 report; the 1099 width of the tables equals 1169 page width minus the 40 and 30
    /// side margins.
    /// </summary>
    public class XtraReportCanteenMovements : XtraReport
    {
        /// <summary>
        /// The constructor never dereferences this, so a null context only fails later, inside
        /// addData.
        /// </summary>
        private readonly ILogicContext _logic;
        private IContainer components = null;
        private DetailBand Detail;
        private PageHeaderBand PageHeader;
        private TopMarginBand TopMargin;
        private ReportHeaderBand ReportHeader;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell3;
        private BottomMarginBand BottomMargin;
        private XRTableCell xrTableCell4;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCellNumber;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCell10;
        private XRTableCell xrTableCell11;
        /// <summary>
        /// Odd-row style, linked by name through OddStyleName on the detail table and four of its
        /// five cells, so alternate rows are shaded Gainsboro. Renaming it breaks that link.
        /// </summary>
        private XRControlStyle xrControlStyle1;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell6;
        private PageFooterBand PageFooter;
        private XRLabel xrLabel4;
        /// <summary>
        /// This and xrLabel_report are public so callers can change the heading text. setLanguage
        /// overwrites both on every addData call, so any such change must come after addData.
        /// </summary>
        public XRLabel xrLabelReportTitle;
        public XRLabel xrLabel_report;
        private XRPictureBox xrPictureBox3;
        private XRPictureBox xrPictureBox1;
        private XRLabel xrLabelStopDate;
        private XRLabel xrLabel2;
        private XRLabel xrLabelStartDate;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel_DateHour;
        private XRLine xrLine3;
        private XRLine xrLine2;
        private XRLabel xrLabel1;
        /// <summary>
        /// Page counter whose format setLanguage replaces. xrPageInfo1 is the separate printed
        /// date-and-time field.
        /// </summary>
        private XRPageInfo xrPageInfo;
        private XRLabel xrLabelUsername;

        public XtraReportCanteenMovements(ILogicContext logic)
        {
            // Must come first, because setLanguage writes to controls that only exist once this
            // has run.
            InitializeComponent();
            _logic = logic;
            this.setLanguage();


        }


        /// <summary>
        /// Efectuar leitura dos parametrizações de empresa
        /// </summary>
        public void addData(DataTable movData, DateTime start, DateTime stop, bool brandConfig)
        {
            // && binds tighter than ||, so when brandConfig is true the logo bytes are used even
            // if they are null or empty; when it is false, only a non-empty array replaces the
            // default logo.
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length != 0)
            {
                // Replaces the default report_logo image set in InitializeComponent. The 225 x 75
                // box stretches whatever image it gets to fit.
                this.xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);
            }

            // Throws if EmployeeDetails or its User is null; the footer always expects a signed-in
            // user.
            this.xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // The short date format follows the current culture, and only the date part is shown,
            // so any time of day in start or stop does not appear.
            this.xrLabelStartDate.Text = start.ToShortDateString();
            this.xrLabelStopDate.Text = stop.ToShortDateString();

            // setLanguage runs again here so the headings follow the language current at fill
            // time, which may differ from the one at construction.
            this.setLanguage();


            // Cell expressions such as [number], [name], [depName], [date] and
            // [typeMovementDescription] bind to columns of this table by name.
            this.DataSource = movData;
            // Runs after DataSource is set. It only adds a sort field, so rows are ordered but no
            // group header band is created.
            this.CreateDataGroupingReport(movData); //  To group entries by similar data

        }



        private Bitmap Bytes2Bitmap(byte[] bytes)
        {
            return new Bitmap(new System.IO.MemoryStream(bytes));
        }

        /// <summary>
        /// Agrupar entradas e saídas por data
        /// </summary>
        /// <param name="movData"></param>
        private void CreateDataGroupingReport(DataTable movData)
        {

            // Clearing first keeps repeated calls to addData from stacking a second sort field on
            // top of the first.
            this.Detail.SortFields.Clear();
            
            // Rows are sorted newest first by the "date" column only; movData must contain a
            // column with exactly that name or the sort has no effect.
            var dateGroupfield = new GroupField("date", DevExpress.XtraReports.UI.XRColumnSortOrder.Descending);       
            this.Detail.SortFields.Add(dateGroupfield);
        }

        /// <summary>
        /// Setar linguagem do report consoante definição CIAM
        /// </summary>
        private void setLanguage()
        {
            this.xrTableCell1.Text = Resx.Number;
            this.xrTableCell2.Text = Resx.Name;
            this.xrTableCell3.Text = Resx.Department;
            this.xrTableCell4.Text = Resx.Date;
            this.xrTableCell6.Text = Resx.Description;                            
            this.xrLabel2.Text = Resx.To;
            // Lowercased because it opens the period line, which reads across the header as
            // from-label, start date, to-label, stop date.
            this.xrLabel4.Text = Resx.Of.ToLower();
            this.xrLabel1.Text = Resx.Username + ":";
            this.xrLabel_report.Text = Resx.Report;
            this.xrLabelReportTitle.Text = Resx.Canteen;
            this.xrLabel_DateHour.Text = Resx.DateHour + ":";
            // The resource string replaces the designer format, so it must keep the {0} and {1}
            // placeholders for the current page and the total page count.
            this.xrPageInfo.TextFormatString = Resx.Page0Of1;


        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Header and detail tables share the same five column weights, 0.1022, 0.2589, 0.1578,
        /// 0.1667 and 0.3144, which sum to 1.0, so captions line up over their data cells. For
        /// example, the first column is 0.1022 × 1099 ≈ 112 units wide in both tables. Changing a
        /// weight in one table without the other misaligns the columns.
        /// </summary>
        private void InitializeComponent()
        {
            this.Detail = new DetailBand();
            this.xrTable2 = new XRTable();
            this.xrTableRow2 = new XRTableRow();
            this.xrTableCellNumber = new XRTableCell();
            this.xrTableCell9 = new XRTableCell();
            this.xrTableCell10 = new XRTableCell();
            this.xrTableCell11 = new XRTableCell();
            this.xrTableCell7 = new XRTableCell();
            this.PageHeader = new PageHeaderBand();
            this.xrTable1 = new XRTable();
            this.xrTableRow1 = new XRTableRow();
            this.xrTableCell1 = new XRTableCell();
            this.xrTableCell2 = new XRTableCell();
            this.xrTableCell3 = new XRTableCell();
            this.xrTableCell4 = new XRTableCell();
            this.xrTableCell6 = new XRTableCell();
            this.TopMargin = new TopMarginBand();
            this.ReportHeader = new ReportHeaderBand();
            xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabelReportTitle = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel_report = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPictureBox3 = new XRPictureBox();
            this.xrPictureBox1 = new XRPictureBox();
            this.xrLabelStopDate = new XRLabel();
            this.xrLabel2 = new XRLabel();
            this.xrLabelStartDate = new XRLabel();
            this.BottomMargin = new BottomMarginBand();
            this.xrControlStyle1 = new XRControlStyle();
            this.PageFooter = new PageFooterBand();
            this.xrPageInfo1 = new XRPageInfo();
            this.xrLabel_DateHour = new XRLabel();
            this.xrLine3 = new XRLine();
            this.xrLine2 = new XRLine();
            this.xrLabel1 = new XRLabel();
            this.xrPageInfo = new XRPageInfo();
            this.xrLabelUsername = new XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new XRControl[] {
            this.xrTable2});
            this.Detail.HeightF = 25F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrTable2
            // 
            this.xrTable2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrTable2.Name = "xrTable2";
            this.xrTable2.OddStyleName = "xrControlStyle1";
            this.xrTable2.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTable2.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow2});
            this.xrTable2.SizeF = new System.Drawing.SizeF(1099F, 25F);
            this.xrTable2.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrTableRow2
            // 
            this.xrTableRow2.Cells.AddRange(new XRTableCell[] {
            this.xrTableCellNumber,
            this.xrTableCell9,
            this.xrTableCell10,
            this.xrTableCell11,
            this.xrTableCell7});
            this.xrTableRow2.Name = "xrTableRow2";
            this.xrTableRow2.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTableRow2.TextAlignment = TextAlignment.TopLeft;
            this.xrTableRow2.Weight = 1D;
            // 
            // xrTableCellNumber
            // 
            this.xrTableCellNumber.BackColor = Color.Transparent;
            this.xrTableCellNumber.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrTableCellNumber.Font = new DXFont("Arial", 8.25F);
            this.xrTableCellNumber.Name = "xrTableCellNumber";
            this.xrTableCellNumber.OddStyleName = "xrControlStyle1";
            this.xrTableCellNumber.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellNumber.StylePriority.UseBorders = false;
            this.xrTableCellNumber.StylePriority.UseFont = false;
            this.xrTableCellNumber.Text = "[number]";
            this.xrTableCellNumber.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellNumber.Weight = 0.10222222222222222D;
            // 
            // xrTableCell9
            // 
            this.xrTableCell9.BackColor = Color.Transparent;
            this.xrTableCell9.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrTableCell9.Font = new DXFont("Arial", 8.25F);
            this.xrTableCell9.Name = "xrTableCell9";
            this.xrTableCell9.OddStyleName = "xrControlStyle1";
            this.xrTableCell9.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell9.StylePriority.UseBorders = false;
            this.xrTableCell9.StylePriority.UseFont = false;
            this.xrTableCell9.Text = "[name]";
            this.xrTableCell9.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell9.Weight = 0.25888888888888889D;
            // 
            // xrTableCell10
            // 
            this.xrTableCell10.BackColor = Color.Transparent;
            this.xrTableCell10.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrTableCell10.Font = new DXFont("Arial", 8.25F);
            this.xrTableCell10.Name = "xrTableCell10";
            this.xrTableCell10.OddStyleName = "xrControlStyle1";
            this.xrTableCell10.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell10.StylePriority.UseBorders = false;
            this.xrTableCell10.StylePriority.UseFont = false;
            this.xrTableCell10.Text = "[depName]";
            this.xrTableCell10.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell10.Weight = 0.15777777777777777D;
            // 
            // xrTableCell11
            // 
            this.xrTableCell11.BackColor = Color.Transparent;
            this.xrTableCell11.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrTableCell11.Font = new DXFont("Arial", 8.25F);
            this.xrTableCell11.Name = "xrTableCell11";
            this.xrTableCell11.OddStyleName = "xrControlStyle1";
            this.xrTableCell11.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell11.StylePriority.UseBorders = false;
            this.xrTableCell11.StylePriority.UseFont = false;
            this.xrTableCell11.Text = "[date]";
            this.xrTableCell11.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell11.Weight = 0.16666666666666666D;
            // 
            // xrTableCell7
            // 
            this.xrTableCell7.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrTableCell7.Font = new DXFont("Arial", 8.25F);
            this.xrTableCell7.Name = "xrTableCell7";
            this.xrTableCell7.StylePriority.UseBorders = false;
            this.xrTableCell7.StylePriority.UseFont = false;
            this.xrTableCell7.StylePriority.UseTextAlignment = false;
            this.xrTableCell7.Text = "[typeMovementDescription]";
            this.xrTableCell7.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell7.Weight = 0.31444444444444447D;
            // 
            // PageHeader
            // 
            this.PageHeader.Controls.AddRange(new XRControl[] {
            this.xrTable1});
            this.PageHeader.HeightF = 33F;
            this.PageHeader.Name = "PageHeader";
            this.PageHeader.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.PageHeader.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrTable1
            // 
            this.xrTable1.BackColor = Color.WhiteSmoke;
            this.xrTable1.BorderColor = Color.FromArgb(64, 64, 64);
            this.xrTable1.Font = new DXFont("Arial", 9.75F);
            this.xrTable1.ForeColor = Color.FromArgb(64, 64, 64);
            this.xrTable1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrTable1.Name = "xrTable1";
            this.xrTable1.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTable1.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow1});
            this.xrTable1.SizeF = new System.Drawing.SizeF(1099F, 33F);
            this.xrTable1.StylePriority.UseBackColor = false;
            this.xrTable1.StylePriority.UseBorderColor = false;
            this.xrTable1.StylePriority.UseFont = false;
            this.xrTable1.StylePriority.UseForeColor = false;
            this.xrTable1.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrTableRow1
            // 
            this.xrTableRow1.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell1,
            this.xrTableCell2,
            this.xrTableCell3,
            this.xrTableCell4,
            this.xrTableCell6});
            this.xrTableRow1.Name = "xrTableRow1";
            this.xrTableRow1.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTableRow1.TextAlignment = TextAlignment.TopLeft;
            this.xrTableRow1.Weight = 1D;
            // 
            // xrTableCell1
            // 
            this.xrTableCell1.BackColor = Color.WhiteSmoke;
            this.xrTableCell1.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTableCell1.Font = new DXFont("Arial", 9F, DXFontStyle.Bold);
            this.xrTableCell1.Name = "xrTableCell1";
            this.xrTableCell1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell1.StylePriority.UseBackColor = false;
            this.xrTableCell1.StylePriority.UseFont = false;
            this.xrTableCell1.Text = "Número";
            this.xrTableCell1.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell1.Weight = 0.10222222222222222D;
            // 
            // xrTableCell2
            // 
            this.xrTableCell2.BackColor = Color.WhiteSmoke;
            this.xrTableCell2.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTableCell2.Font = new DXFont("Arial", 9F, DXFontStyle.Bold);
            this.xrTableCell2.Name = "xrTableCell2";
            this.xrTableCell2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell2.StylePriority.UseBackColor = false;
            this.xrTableCell2.StylePriority.UseFont = false;
            this.xrTableCell2.Text = "Nome";
            this.xrTableCell2.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell2.Weight = 0.25888888888888889D;
            // 
            // xrTableCell3
            // 
            this.xrTableCell3.BackColor = Color.WhiteSmoke;
            this.xrTableCell3.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTableCell3.Font = new DXFont("Arial", 9F, DXFontStyle.Bold);
            this.xrTableCell3.Name = "xrTableCell3";
            this.xrTableCell3.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell3.StylePriority.UseBackColor = false;
            this.xrTableCell3.StylePriority.UseFont = false;
            this.xrTableCell3.Text = "Departamento";
            this.xrTableCell3.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell3.Weight = 0.15777777777777777D;
            // 
            // xrTableCell4
            // 
            this.xrTableCell4.BackColor = Color.WhiteSmoke;
            this.xrTableCell4.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTableCell4.Font = new DXFont("Arial", 9F, DXFontStyle.Bold);
            this.xrTableCell4.Name = "xrTableCell4";
            this.xrTableCell4.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell4.StylePriority.UseBackColor = false;
            this.xrTableCell4.StylePriority.UseFont = false;
            this.xrTableCell4.Text = "Data";
            this.xrTableCell4.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell4.Weight = 0.16666666666666666D;
            // 
            // xrTableCell6
            // 
            this.xrTableCell6.BackColor = Color.WhiteSmoke;
            this.xrTableCell6.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTableCell6.Font = new DXFont("Arial", 9F, DXFontStyle.Bold);
            this.xrTableCell6.Name = "xrTableCell6";
            this.xrTableCell6.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell6.StylePriority.UseBackColor = false;
            this.xrTableCell6.StylePriority.UseBorders = false;
            this.xrTableCell6.StylePriority.UseFont = false;
            this.xrTableCell6.StylePriority.UsePadding = false;
            this.xrTableCell6.StylePriority.UseTextAlignment = false;
            this.xrTableCell6.Text = "Descrição";
            this.xrTableCell6.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell6.Weight = 0.31444444444444447D;
            // 
            // TopMargin
            // 
            this.TopMargin.HeightF = 20F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.TopMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // ReportHeader
            // 
            this.ReportHeader.Controls.AddRange(new XRControl[] {
            this.xrLabel4,
            this.xrLabelReportTitle,
            this.xrLabel_report,
            this.xrPictureBox3,
            this.xrPictureBox1,
            this.xrLabelStopDate,
            this.xrLabel2,
            this.xrLabelStartDate});
            this.ReportHeader.HeightF = 98.41671F;
            this.ReportHeader.Name = "ReportHeader";
            this.ReportHeader.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.ReportHeader.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel4
            // 
            this.xrLabel4.BackColor = Color.WhiteSmoke;
            this.xrLabel4.Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            this.xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(0F, 77.10419F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel4.SizeF = new System.Drawing.SizeF(41.66667F, 17.04166F);
            this.xrLabel4.StylePriority.UseBackColor = false;
            this.xrLabel4.StylePriority.UseFont = false;
            this.xrLabel4.StylePriority.UseTextAlignment = false;
            this.xrLabel4.Text = "de";
            this.xrLabel4.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabelReportTitle
            // 
            this.xrLabelReportTitle.Font = new DXFont("Arial", 14.25F, DXFontStyle.Bold, DXGraphicsUnit.Point, new DXFontAdditionalProperty[] { new DXFontAdditionalProperty("GdiCharSet", ((byte)(0))) });
            this.xrLabelReportTitle.LocationFloat = new DevExpress.Utils.PointFloat(637.0834F, 27.08333F);
            this.xrLabelReportTitle.Name = "xrLabelReportTitle";
            this.xrLabelReportTitle.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelReportTitle.SizeF = new System.Drawing.SizeF(397.9166F, 37.49997F);
            this.xrLabelReportTitle.StylePriority.UseFont = false;
            this.xrLabelReportTitle.StylePriority.UsePadding = false;
            this.xrLabelReportTitle.StylePriority.UseTextAlignment = false;
            this.xrLabelReportTitle.Text = "Cantina";
            this.xrLabelReportTitle.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel_report
            // 
            this.xrLabel_report.Font = new DXFont("Arial", 14.25F, DXFontStyle.Italic, DXGraphicsUnit.Point, new DXFontAdditionalProperty[] { new DXFontAdditionalProperty("GdiCharSet", ((byte)(0))) });
            this.xrLabel_report.LocationFloat = new DevExpress.Utils.PointFloat(637.0834F, 0F);
            this.xrLabel_report.Name = "xrLabel_report";
            this.xrLabel_report.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel_report.SizeF = new System.Drawing.SizeF(397.9167F, 27.08333F);
            this.xrLabel_report.StylePriority.UseFont = false;
            this.xrLabel_report.StylePriority.UseTextAlignment = false;
            this.xrLabel_report.Text = "Relatório";
            this.xrLabel_report.TextAlignment = TextAlignment.TopRight;
            // 
            // xrPictureBox3
            // 
            this.xrPictureBox3.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource(ReportResources.r_cantina_xl, true);
            this.xrPictureBox3.LocationFloat = new DevExpress.Utils.PointFloat(1035F, 0F);
            this.xrPictureBox3.Name = "xrPictureBox3";
            this.xrPictureBox3.SizeF = new System.Drawing.SizeF(64F, 64F);
            this.xrPictureBox3.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // xrPictureBox1
            // 
            this.xrPictureBox1.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource(ReportResources.report_logo, true);
            this.xrPictureBox1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrPictureBox1.Name = "xrPictureBox1";
            this.xrPictureBox1.SizeF = new System.Drawing.SizeF(225F, 75F);
            this.xrPictureBox1.Sizing = DevExpress.XtraPrinting.ImageSizeMode.StretchImage;
            // 
            // xrLabelStopDate
            // 
            this.xrLabelStopDate.BackColor = Color.WhiteSmoke;
            this.xrLabelStopDate.Font = new DXFont("Arial", 9.75F);
            this.xrLabelStopDate.LocationFloat = new DevExpress.Utils.PointFloat(157.9999F, 77.10419F);
            this.xrLabelStopDate.Name = "xrLabelStopDate";
            this.xrLabelStopDate.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelStopDate.SizeF = new System.Drawing.SizeF(940.9996F, 17.04167F);
            this.xrLabelStopDate.StylePriority.UseBackColor = false;
            this.xrLabelStopDate.StylePriority.UseFont = false;
            this.xrLabelStopDate.Text = "xrLabelStopDate";
            this.xrLabelStopDate.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel2
            // 
            this.xrLabel2.BackColor = Color.WhiteSmoke;
            this.xrLabel2.Font = new DXFont("Arial", 9.75F);
            this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(124.6667F, 77.10419F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel2.SizeF = new System.Drawing.SizeF(33.33334F, 17.04166F);
            this.xrLabel2.StylePriority.UseBackColor = false;
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.Text = "a";
            this.xrLabel2.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabelStartDate
            // 
            this.xrLabelStartDate.BackColor = Color.WhiteSmoke;
            this.xrLabelStartDate.Font = new DXFont("Arial", 9.75F);
            this.xrLabelStartDate.LocationFloat = new DevExpress.Utils.PointFloat(41.66667F, 77.10419F);
            this.xrLabelStartDate.Name = "xrLabelStartDate";
            this.xrLabelStartDate.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelStartDate.SizeF = new System.Drawing.SizeF(83F, 17.04166F);
            this.xrLabelStartDate.StylePriority.UseBackColor = false;
            this.xrLabelStartDate.StylePriority.UseFont = false;
            this.xrLabelStartDate.StylePriority.UseTextAlignment = false;
            this.xrLabelStartDate.Text = "xrLabelStartDate";
            this.xrLabelStartDate.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.HeightF = 0F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrControlStyle1
            // 
            this.xrControlStyle1.BackColor = Color.Gainsboro;
            this.xrControlStyle1.Name = "xrControlStyle1";
            this.xrControlStyle1.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // PageFooter
            // 
            this.PageFooter.Controls.AddRange(new XRControl[] {
            this.xrPageInfo1,
            this.xrLabel_DateHour,
            this.xrLine3,
            this.xrLine2,
            this.xrLabel1,
            this.xrPageInfo,
            this.xrLabelUsername});
            this.PageFooter.HeightF = 31F;
            this.PageFooter.Name = "PageFooter";
            // 
            // xrPageInfo1
            // 
            this.xrPageInfo1.Font = new DXFont("Arial", 9.75F);
            this.xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(88.54192F, 7.999992F);
            this.xrPageInfo1.Name = "xrPageInfo1";
            this.xrPageInfo1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrPageInfo1.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            this.xrPageInfo1.SizeF = new System.Drawing.SizeF(275.3106F, 23F);
            this.xrPageInfo1.StylePriority.UseFont = false;
            this.xrPageInfo1.StylePriority.UseTextAlignment = false;
            this.xrPageInfo1.TextAlignment = TextAlignment.TopLeft;
            this.xrPageInfo1.TextFormatString = "{0:dddd, dd MMMM yyyy HH:mm:ss}";
            // 
            // xrLabel_DateHour
            // 
            this.xrLabel_DateHour.Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            this.xrLabel_DateHour.LocationFloat = new DevExpress.Utils.PointFloat(0F, 8F);
            this.xrLabel_DateHour.Name = "xrLabel_DateHour";
            this.xrLabel_DateHour.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel_DateHour.SizeF = new System.Drawing.SizeF(88.54187F, 23F);
            this.xrLabel_DateHour.StylePriority.UseFont = false;
            this.xrLabel_DateHour.StylePriority.UseTextAlignment = false;
            this.xrLabel_DateHour.Text = "Data / Hora:";
            // 
            // xrLine3
            // 
            this.xrLine3.BorderColor = Color.Black;
            this.xrLine3.ForeColor = Color.FromArgb(120, 30, 76);
            this.xrLine3.LineStyle = DevExpress.Drawing.DXDashStyle.Dash;
            this.xrLine3.LineWidth = 2F;
            this.xrLine3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLine3.Name = "xrLine3";
            this.xrLine3.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLine3.SizeF = new System.Drawing.SizeF(1099F, 8F);
            this.xrLine3.StylePriority.UseBorderColor = false;
            this.xrLine3.StylePriority.UseForeColor = false;
            // 
            // xrLine2
            // 
            this.xrLine2.LineDirection = DevExpress.XtraReports.UI.LineDirection.BackSlant;
            this.xrLine2.LocationFloat = new DevExpress.Utils.PointFloat(542.7498F, 7.999992F);
            this.xrLine2.Name = "xrLine2";
            this.xrLine2.SizeF = new System.Drawing.SizeF(33.33331F, 23.00001F);
            // 
            // xrLabel1
            // 
            this.xrLabel1.Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(576.0831F, 7.999992F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel1.SizeF = new System.Drawing.SizeF(88.54187F, 23F);
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            this.xrLabel1.Text = "Utilizador:";
            // 
            // xrPageInfo
            // 
            this.xrPageInfo.Font = new DXFont("Arial", 9.75F);
            this.xrPageInfo.LocationFloat = new DevExpress.Utils.PointFloat(976.0831F, 7.999992F);
            this.xrPageInfo.Name = "xrPageInfo";
            this.xrPageInfo.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrPageInfo.SizeF = new System.Drawing.SizeF(122.9168F, 23F);
            this.xrPageInfo.StylePriority.UseFont = false;
            this.xrPageInfo.TextAlignment = TextAlignment.TopRight;
            this.xrPageInfo.TextFormatString = "Página {0 } de {1}";
            // 
            // xrLabelUsername
            // 
            this.xrLabelUsername.Font = new DXFont("Arial", 9.75F);
            this.xrLabelUsername.LocationFloat = new DevExpress.Utils.PointFloat(664.6251F, 7.999992F);
            this.xrLabelUsername.Name = "xrLabelUsername";
            this.xrLabelUsername.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelUsername.SizeF = new System.Drawing.SizeF(311.4582F, 23F);
            this.xrLabelUsername.StylePriority.UseFont = false;
            this.xrLabelUsername.Text = "xrLabelUsername";
            // 
            // XtraReportCanteenMovements
            // 
            this.Bands.AddRange(new Band[] {
            this.Detail,
            this.PageHeader,
            this.TopMargin,
            this.ReportHeader,
            this.BottomMargin,
            this.PageFooter});
            this.Landscape = true;
            this.Margins = new DevExpress.Drawing.DXMargins(40F, 30F, 20F, 0F);
            this.PageHeight = 827;
            this.PageWidth = 1169;
            this.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
            this.StyleSheet.AddRange(new XRControlStyle[] {
            this.xrControlStyle1});
            this.Version = "20.1";
            ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
        #endregion
    }
}

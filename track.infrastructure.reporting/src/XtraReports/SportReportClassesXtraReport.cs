/*
 * Builds a landscape A4 report listing sport classes, one table row per item of the supplied list.
 * The constructor lays out the bands and fills captions from localized resources. addReportData
 * then optionally replaces the logo, writes the username into the footer, reapplies the captions
 * and binds the rows as the data source. Detail cells use bracketed field names such as [Name] and
 * [daysWeek], read from each row, and odd rows take the gray xrControlStyle1.
 */
using System.Collections.Generic;
using System.IO;
using track.application.Dtos.Reports;

namespace track.infrastructure.reporting.XtraReports;

using resources.Resources.Localization;
using application.Interfaces;
using DevExpress.XtraReports.UI;
using System.ComponentModel;
using Properties;

/// <summary>
/// Report: sport classes list.
/// </summary>
public class SportReportClassesXtraReport : XtraReport
{
    private readonly ILogicContext _logic;
    private IContainer components;
    private DetailBand Detail;
    private PageHeaderBand PageHeader;
    private XRTable xrTable3;
    private XRTableRow xrTableRow3;
    private XRTableCell xrTableCellScheduleHours;
    private XRTable xrTable2;
    private XRTableRow xrTableRow2;
    private XRTableCell xrTableCell10;
    private TopMarginBand TopMargin;
    private BottomMarginBand BottomMargin;
    private ReportHeaderBand ReportHeader;
    private XRTableCell xrTableCell1;
    private XRTableCell xrTableCell2;
    private XRTableCell xrTableCell6;
    private XRTableCell xrTableCell7;
    private XRTableCell xrTableCell12;
    private XRTableCell xrTableCell9;
    private XRTableCell xrTableCell11;
    private XRTableCell xrTableCell4;
    private XRTableCell xrTableCell8;
    private XRTableCell xrTableCell5;
    private XRControlStyle xrControlStyle1;
    private PageFooterBand PageFooter;
    public XRLabel xrLabelReportTitle;
    public XRLabel xrLabel_report;
    private XRPictureBox xrPictureBox3;
    private XRPictureBox xrPictureBox1;
    private XRPageInfo xrPageInfo1;
    private XRLabel xrLabel_DateHour;
    private XRLine xrLine3;
    private XRLine xrLine2;
    private XRLabel xrLabel1;
    private XRPageInfo xrPageInfo;
    private XRLabel xrLabelUsername;

    public SportReportClassesXtraReport(ILogicContext logic)
    {
        // Must run before setLanguage, which writes to the cells this creates.
        InitializeComponent();
        _logic = logic;
        setLanguage();
    }

    public void addReportData(
        IReadOnlyList<SportReportClassRowDto> rows,
        bool brandConfig)
    {
        // The built-in logo resource is replaced when brandConfig is set or when company logo
        // bytes are present; otherwise the default image stays.
        if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
        {
            xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);
        }

        xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
        // Captions are read again here, so they reflect the resources at data time as well as at
        // construction.
        setLanguage();
        // Setting DataSource makes the Detail band repeat once per row, so an empty list prints
        // only the headers and footer.
        DataSource = rows;
    }

    private System.Drawing.Bitmap Bytes2Bitmap(byte[] bytes)
    {
        return new(new MemoryStream(bytes));
    }

    private void setLanguage()
    {
        xrTableCell4.Text = Resx.Name;
        xrTableCell8.Text = Resx.StartTime;
        xrTableCell5.Text = Resx.EndTime;
        xrTableCell10.Text = Resx.DaysOfTheWeek;
        xrTableCell1.Text = Resx.MaxCustomers;
        xrTableCell2.Text = Resx.RegisteredClients;
        xrLabel1.Text = Resx.User + ":";
        xrLabel_report.Text = Resx.Report;
        xrLabelReportTitle.Text = Resx.Classes;
        xrLabel_DateHour.Text = Resx.DateHour + ":";
        // Replaces the default page-number format; {0} is the current page and {1} the total.
        xrPageInfo.TextFormatString = Resx.Page0Of1;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
            components.Dispose();

        base.Dispose(disposing);
    }

    /// <summary>
    /// Both tables are 1099 wide, which is the page width of 1169 minus the 40 and 30 side margins;
    /// header and detail cell weights match pairwise so the columns line up.
    /// </summary>
    private void InitializeComponent()
    {
        Detail = new DetailBand();
        xrTable3 = new XRTable();
        xrTableRow3 = new XRTableRow();
        xrTableCell12 = new XRTableCell();
        xrTableCell9 = new XRTableCell();
        xrTableCell11 = new XRTableCell();
        xrTableCellScheduleHours = new XRTableCell();
        xrTableCell6 = new XRTableCell();
        xrTableCell7 = new XRTableCell();
        xrTable2 = new XRTable();
        xrTableRow2 = new XRTableRow();
        xrTableCell4 = new XRTableCell();
        xrTableCell8 = new XRTableCell();
        xrTableCell5 = new XRTableCell();
        xrTableCell10 = new XRTableCell();
        xrTableCell1 = new XRTableCell();
        xrTableCell2 = new XRTableCell();
        PageHeader = new PageHeaderBand();
        TopMargin = new TopMarginBand();
        BottomMargin = new BottomMarginBand();
        ReportHeader = new ReportHeaderBand();
        xrLabelReportTitle = new XRLabel();
        xrLabel_report = new XRLabel();
        xrPictureBox3 = new XRPictureBox();
        xrPictureBox1 = new XRPictureBox();
        xrControlStyle1 = new XRControlStyle();
        PageFooter = new PageFooterBand();
        xrPageInfo1 = new XRPageInfo();
        xrLabel_DateHour = new XRLabel();
        xrLine3 = new XRLine();
        xrLine2 = new XRLine();
        xrLabel1 = new XRLabel();
        xrPageInfo = new XRPageInfo();
        xrLabelUsername = new XRLabel();

        ((ISupportInitialize)(xrTable3)).BeginInit();
        ((ISupportInitialize)(xrTable2)).BeginInit();
        ((ISupportInitialize)(this)).BeginInit();

        Detail.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right;
        Detail.Controls.AddRange([xrTable3]);
        Detail.HeightF = 25F;
        Detail.Name = nameof(Detail);
        Detail.OddStyleName = nameof(xrControlStyle1);
        Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
        Detail.StylePriority.UseBorders = false;
        Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

        xrTable3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
        xrTable3.Name = nameof(xrTable3);
        xrTable3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
        xrTable3.Rows.AddRange([xrTableRow3]);
        xrTable3.SizeF = new System.Drawing.SizeF(1099F, 25F);
        xrTable3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

        xrTableRow3.Cells.AddRange([
            xrTableCell12,
            xrTableCell9,
            xrTableCell11,
            xrTableCellScheduleHours,
            xrTableCell6,
            xrTableCell7
        ]);
        xrTableRow3.Name = nameof(xrTableRow3);
        xrTableRow3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
        xrTableRow3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
        xrTableRow3.Weight = 1D;

        xrTableCell12.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right;
        xrTableCell12.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
        xrTableCell12.Name = nameof(xrTableCell12);
        xrTableCell12.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
        xrTableCell12.StylePriority.UseBorders = false;
        xrTableCell12.StylePriority.UseFont = false;
        xrTableCell12.StylePriority.UseTextAlignment = false;
        xrTableCell12.Text = "[Name]";
        xrTableCell12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
        xrTableCell12.Weight = 0.29185626533561521D;

        xrTableCell9.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right;
        xrTableCell9.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
        xrTableCell9.Name = nameof(xrTableCell9);
        xrTableCell9.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
        xrTableCell9.StylePriority.UseBorders = false;
        xrTableCell9.StylePriority.UseFont = false;
        xrTableCell9.StylePriority.UseTextAlignment = false;
        xrTableCell9.Text = "[StartTimeDisplay]";
        xrTableCell9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
        xrTableCell9.Weight = 0.075017623430845449D;

        xrTableCell11.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right;
        xrTableCell11.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
        xrTableCell11.Name = nameof(xrTableCell11);
        xrTableCell11.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
        xrTableCell11.StylePriority.UseBorders = false;
        xrTableCell11.StylePriority.UseFont = false;
        xrTableCell11.StylePriority.UseTextAlignment = false;
        xrTableCell11.Text = "[StopTimeDisplay]";
        xrTableCell11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
        xrTableCell11.Weight = 0.073488524921645939D;

        xrTableCellScheduleHours.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right;
        xrTableCellScheduleHours.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
        xrTableCellScheduleHours.Name = nameof(xrTableCellScheduleHours);
        xrTableCellScheduleHours.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
        xrTableCellScheduleHours.StylePriority.UseBorders = false;
        xrTableCellScheduleHours.StylePriority.UseFont = false;
        xrTableCellScheduleHours.Text = "[daysWeek]";
        xrTableCellScheduleHours.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
        xrTableCellScheduleHours.Weight = 0.36411436488782417D;

        xrTableCell6.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right;
        xrTableCell6.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
        xrTableCell6.Name = nameof(xrTableCell6);
        xrTableCell6.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
        xrTableCell6.StylePriority.UseBorders = false;
        xrTableCell6.StylePriority.UseFont = false;
        xrTableCell6.StylePriority.UseTextAlignment = false;
        xrTableCell6.Text = "[MaxUsers]";
        xrTableCell6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
        xrTableCell6.Weight = 0.10643166101324747D;

        xrTableCell7.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right;
        xrTableCell7.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
        xrTableCell7.Name = nameof(xrTableCell7);
        xrTableCell7.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
        xrTableCell7.StylePriority.UseBorders = false;
        xrTableCell7.StylePriority.UseFont = false;
        xrTableCell7.StylePriority.UseTextAlignment = false;
        xrTableCell7.Text = "[Users]";
        xrTableCell7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
        xrTableCell7.Weight = 0.08909156041082172D;

        xrTable2.Borders = DevExpress.XtraPrinting.BorderSide.All;
        xrTable2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
        xrTable2.Name = nameof(xrTable2);
        xrTable2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
        xrTable2.Rows.AddRange([xrTableRow2]);
        xrTable2.SizeF = new System.Drawing.SizeF(1099F, 42F);
        xrTable2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

        xrTableRow2.Cells.AddRange([
            xrTableCell4,
            xrTableCell8,
            xrTableCell5,
            xrTableCell10,
            xrTableCell1,
            xrTableCell2
        ]);
        xrTableRow2.Name = nameof(xrTableRow2);
        xrTableRow2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
        xrTableRow2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
        xrTableRow2.Weight = 1D;

        xrTableCell4.BackColor = System.Drawing.Color.WhiteSmoke;
        xrTableCell4.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
        xrTableCell4.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
        xrTableCell4.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
        xrTableCell4.Name = nameof(xrTableCell4);
        xrTableCell4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
        xrTableCell4.StylePriority.UseBackColor = false;
        xrTableCell4.StylePriority.UseBorderColor = false;
        xrTableCell4.StylePriority.UseFont = false;
        xrTableCell4.StylePriority.UseForeColor = false;
        xrTableCell4.StylePriority.UseTextAlignment = false;
        xrTableCell4.Text = "Nome";
        xrTableCell4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
        xrTableCell4.Weight = 0.29185626533561521D;

        xrTableCell8.BackColor = System.Drawing.Color.WhiteSmoke;
        xrTableCell8.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
        xrTableCell8.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
        xrTableCell8.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
        xrTableCell8.Name = nameof(xrTableCell8);
        xrTableCell8.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
        xrTableCell8.StylePriority.UseBackColor = false;
        xrTableCell8.StylePriority.UseBorderColor = false;
        xrTableCell8.StylePriority.UseFont = false;
        xrTableCell8.StylePriority.UseForeColor = false;
        xrTableCell8.StylePriority.UseTextAlignment = false;
        xrTableCell8.Text = "Hora inicio";
        xrTableCell8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
        xrTableCell8.Weight = 0.075017651199342368D;

        xrTableCell5.BackColor = System.Drawing.Color.WhiteSmoke;
        xrTableCell5.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
        xrTableCell5.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
        xrTableCell5.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
        xrTableCell5.Name = nameof(xrTableCell5);
        xrTableCell5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
        xrTableCell5.StylePriority.UseBackColor = false;
        xrTableCell5.StylePriority.UseBorderColor = false;
        xrTableCell5.StylePriority.UseFont = false;
        xrTableCell5.StylePriority.UseForeColor = false;
        xrTableCell5.StylePriority.UseTextAlignment = false;
        xrTableCell5.Text = "Hora de fim";
        xrTableCell5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
        xrTableCell5.Weight = 0.073488524921645953D;

        xrTableCell10.BackColor = System.Drawing.Color.WhiteSmoke;
        xrTableCell10.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
        xrTableCell10.Borders = DevExpress.XtraPrinting.BorderSide.All;
        xrTableCell10.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
        xrTableCell10.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
        xrTableCell10.Name = nameof(xrTableCell10);
        xrTableCell10.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
        xrTableCell10.StylePriority.UseBackColor = false;
        xrTableCell10.StylePriority.UseBorderColor = false;
        xrTableCell10.StylePriority.UseBorders = false;
        xrTableCell10.StylePriority.UseFont = false;
        xrTableCell10.StylePriority.UseForeColor = false;
        xrTableCell10.Text = "Dias da semana";
        xrTableCell10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
        xrTableCell10.Weight = 0.36411430935083014D;

        xrTableCell1.BackColor = System.Drawing.Color.WhiteSmoke;
        xrTableCell1.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
        xrTableCell1.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
        xrTableCell1.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
        xrTableCell1.Name = nameof(xrTableCell1);
        xrTableCell1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
        xrTableCell1.StylePriority.UseBackColor = false;
        xrTableCell1.StylePriority.UseBorderColor = false;
        xrTableCell1.StylePriority.UseFont = false;
        xrTableCell1.StylePriority.UseForeColor = false;
        xrTableCell1.StylePriority.UseTextAlignment = false;
        xrTableCell1.Text = "Nº Máx. Clientes";
        xrTableCell1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
        xrTableCell1.Weight = 0.10643159523276374D;

        xrTableCell2.BackColor = System.Drawing.Color.WhiteSmoke;
        xrTableCell2.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
        xrTableCell2.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
        xrTableCell2.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
        xrTableCell2.Name = nameof(xrTableCell2);
        xrTableCell2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
        xrTableCell2.StylePriority.UseBackColor = false;
        xrTableCell2.StylePriority.UseBorderColor = false;
        xrTableCell2.StylePriority.UseFont = false;
        xrTableCell2.StylePriority.UseForeColor = false;
        xrTableCell2.StylePriority.UseTextAlignment = false;
        xrTableCell2.Text = "Clientes inscritos";
        xrTableCell2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
        xrTableCell2.Weight = 0.08909165395980245D;

        PageHeader.Controls.AddRange([xrTable2]);
        PageHeader.HeightF = 42F;
        PageHeader.Name = nameof(PageHeader);
        PageHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
        PageHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

        TopMargin.HeightF = 20F;
        TopMargin.Name = nameof(TopMargin);

        BottomMargin.HeightF = 0F;
        BottomMargin.Name = nameof(BottomMargin);

        ReportHeader.Controls.AddRange([xrLabelReportTitle, xrLabel_report, xrPictureBox3, xrPictureBox1]);
        ReportHeader.HeightF = 78.83336F;
        ReportHeader.Name = nameof(ReportHeader);

        xrLabelReportTitle.Font = new DevExpress.Drawing.DXFont("Arial", 14.25F, DevExpress.Drawing.DXFontStyle.Bold, DevExpress.Drawing.DXGraphicsUnit.Point, [
            new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", (byte)0)]);
        xrLabelReportTitle.LocationFloat = new DevExpress.Utils.PointFloat(637.0834F, 27.08333F);
        xrLabelReportTitle.Name = nameof(xrLabelReportTitle);
        xrLabelReportTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
        xrLabelReportTitle.SizeF = new System.Drawing.SizeF(397.9166F, 37.49997F);
        xrLabelReportTitle.StylePriority.UseFont = false;
        xrLabelReportTitle.StylePriority.UsePadding = false;
        xrLabelReportTitle.StylePriority.UseTextAlignment = false;
        xrLabelReportTitle.Text = "Aulas";
        xrLabelReportTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;

        xrLabel_report.Font = new DevExpress.Drawing.DXFont("Arial", 14.25F, DevExpress.Drawing.DXFontStyle.Italic, DevExpress.Drawing.DXGraphicsUnit.Point, [
            new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", (byte)0)]);
        xrLabel_report.LocationFloat = new DevExpress.Utils.PointFloat(637.0833F, 0F);
        xrLabel_report.Name = nameof(xrLabel_report);
        xrLabel_report.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
        xrLabel_report.SizeF = new System.Drawing.SizeF(397.9167F, 27.08333F);
        xrLabel_report.StylePriority.UseFont = false;
        xrLabel_report.StylePriority.UseTextAlignment = false;
        xrLabel_report.Text = "Relatório";
        xrLabel_report.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;

        xrPictureBox3.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource(track.infrastructure.reporting.Properties.ReportResources.r_aulas_desporto_xl, true);
        xrPictureBox3.LocationFloat = new DevExpress.Utils.PointFloat(1035F, 0F);
        xrPictureBox3.Name = nameof(xrPictureBox3);
        xrPictureBox3.SizeF = new System.Drawing.SizeF(64F, 64F);
        xrPictureBox3.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;

        xrPictureBox1.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource(track.infrastructure.reporting.Properties.ReportResources.report_logo, true);
        xrPictureBox1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
        xrPictureBox1.Name = nameof(xrPictureBox1);
        xrPictureBox1.SizeF = new System.Drawing.SizeF(225F, 75F);
        xrPictureBox1.Sizing = DevExpress.XtraPrinting.ImageSizeMode.StretchImage;

        xrControlStyle1.BackColor = System.Drawing.Color.Gainsboro;
        xrControlStyle1.Name = nameof(xrControlStyle1);
        xrControlStyle1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);

        PageFooter.Controls.AddRange([xrPageInfo1, xrLabel_DateHour, xrLine3, xrLine2, xrLabel1, xrPageInfo, xrLabelUsername]);
        PageFooter.HeightF = 31F;
        PageFooter.Name = nameof(PageFooter);

        xrPageInfo1.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
        xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(90.04186F, 7.999992F);
        xrPageInfo1.Name = nameof(xrPageInfo1);
        xrPageInfo1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
        xrPageInfo1.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
        xrPageInfo1.SizeF = new System.Drawing.SizeF(275.3106F, 23F);
        xrPageInfo1.StylePriority.UseFont = false;
        xrPageInfo1.StylePriority.UseTextAlignment = false;
        xrPageInfo1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
        xrPageInfo1.TextFormatString = "{0:dddd, dd MMMM yyyy HH:mm:ss}";

        xrLabel_DateHour.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
        xrLabel_DateHour.LocationFloat = new DevExpress.Utils.PointFloat(1.5F, 8F);
        xrLabel_DateHour.Name = nameof(xrLabel_DateHour);
        xrLabel_DateHour.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
        xrLabel_DateHour.SizeF = new System.Drawing.SizeF(88.54187F, 23F);
        xrLabel_DateHour.StylePriority.UseFont = false;
        xrLabel_DateHour.StylePriority.UseTextAlignment = false;
        xrLabel_DateHour.Text = "Data / Hora:";

        xrLine3.BorderColor = System.Drawing.Color.Black;
        xrLine3.ForeColor = System.Drawing.Color.FromArgb(120, 30, 76);
        xrLine3.LineStyle = DevExpress.Drawing.DXDashStyle.Dash;
        xrLine3.LineWidth = 2F;
        xrLine3.LocationFloat = new DevExpress.Utils.PointFloat(1.499939F, 0F);
        xrLine3.Name = nameof(xrLine3);
        xrLine3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
        xrLine3.SizeF = new System.Drawing.SizeF(1097.5F, 8F);
        xrLine3.StylePriority.UseBorderColor = false;
        xrLine3.StylePriority.UseForeColor = false;

        xrLine2.LineDirection = DevExpress.XtraReports.UI.LineDirection.BackSlant;
        xrLine2.LocationFloat = new DevExpress.Utils.PointFloat(538.6665F, 7.999992F);
        xrLine2.Name = nameof(xrLine2);
        xrLine2.SizeF = new System.Drawing.SizeF(33.33331F, 23F);

        xrLabel1.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
        xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(571.9999F, 7.999992F);
        xrLabel1.Name = nameof(xrLabel1);
        xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
        xrLabel1.SizeF = new System.Drawing.SizeF(88.54187F, 23F);
        xrLabel1.StylePriority.UseFont = false;
        xrLabel1.StylePriority.UseTextAlignment = false;
        xrLabel1.Text = "Utilizador:";

        xrPageInfo.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
        xrPageInfo.LocationFloat = new DevExpress.Utils.PointFloat(976.0831F, 7.999992F);
        xrPageInfo.Name = nameof(xrPageInfo);
        xrPageInfo.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
        xrPageInfo.SizeF = new System.Drawing.SizeF(122.9168F, 23F);
        xrPageInfo.StylePriority.UseFont = false;
        xrPageInfo.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
        xrPageInfo.TextFormatString = "Página {0 } de {1}";

        xrLabelUsername.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
        xrLabelUsername.LocationFloat = new DevExpress.Utils.PointFloat(660.5418F, 7.999992F);
        xrLabelUsername.Name = nameof(xrLabelUsername);
        xrLabelUsername.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
        xrLabelUsername.SizeF = new System.Drawing.SizeF(311.4582F, 23F);
        xrLabelUsername.StylePriority.UseFont = false;
        xrLabelUsername.Text = "xrLabelUsername";

        Bands.AddRange([Detail, PageHeader, TopMargin, BottomMargin, ReportHeader, PageFooter]);
        Landscape = true;
        Margins = new DevExpress.Drawing.DXMargins(40F, 30F, 20F, 0F);
        PageHeight = 827;
        PageWidth = 1169;
        PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
        StyleSheet.AddRange([xrControlStyle1]);
        Version = "20.1";

        ((ISupportInitialize)(xrTable3)).EndInit();
        ((ISupportInitialize)(xrTable2)).EndInit();
        ((ISupportInitialize)(this)).EndInit();
    }
}

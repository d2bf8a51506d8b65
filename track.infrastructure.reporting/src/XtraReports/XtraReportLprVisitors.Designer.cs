using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using DevExpress.Drawing;
using DevExpress.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;
using track.application.Interfaces;
using track.application.Dtos.Reports;
using track.domain.Entities;
using track.resources.Resources.Localization;

namespace track.infrastructure.reporting.XtraReports
{
  public class XtraReportLprVisitors : XtraReport
  {
    private readonly ILogicContext _logic;
    private IContainer components;
    private DetailBand Detail;
    private PageHeaderBand PageHeader;
    private XRTable xrTable3;
    private XRTableRow xrTableRow3;
    private XRTableCell xrTableCellScheduleHours;
    private XRTableCell xrTableCellBreaksTime;
    private XRTable xrTable2;
    private XRTableRow xrTableRow2;
    private XRTableCell xrTableCell10;
    private TopMarginBand TopMargin;
    private BottomMarginBand BottomMargin;
    private ReportHeaderBand ReportHeader;
    private XRTableCell xrTableCell1;
    private XRTableCell xrTableCell2;
    private XRTableCell xrTableCell3;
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
    private XRLabel xrLabelTimePeriod;
    public XRLabel xrLabelReportTitle;
    public XRLabel xrLabel_report;
    private XRPictureBox xrPictureBox3;
    private XRPictureBox xrPictureBox1;
    private XRLabel xrLabel3;
    private XRPageInfo xrPageInfo1;
    private XRLabel xrLabel_DateHour;
    private XRLine xrLine3;
    private XRLine xrLine2;
    private XRLabel xrLabel1;
    private XRPageInfo xrPageInfo;
    private XRLabel xrLabelUsername;
    private XRTableCell xrTableCell14;
    private XRTableCell xrTableCell13;
    private XRTableCell xrTableCell16;
    private XRTableCell xrTableCell15;

    public XtraReportLprVisitors(ILogicContext logic)
    {
      this.InitializeComponent();
      this._logic = logic;
      this.setLanguage();
    }

    public void addReportData(IReadOnlyList<ReportLprVisitorAccessRowDto> rows, string timePeriod, bool brandConfig)
    {
      if (brandConfig || this._logic.Parameters.ParametersDto.CompanyLogoBytes != null && this._logic.Parameters.ParametersDto.CompanyLogoBytes.Length != 0)
        this.xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(this._logic.Parameters.ParametersDto.CompanyLogoBytes);
      this.xrLabelTimePeriod.Text = timePeriod;
      this.xrLabelUsername.Text = this._logic.EmployeeDetails.User.Username;
      this.setLanguage();
      this.DataSource = (object) rows;
    }

    private Bitmap Bytes2Bitmap(byte[] bytes)
    {
      return new Bitmap((Stream) new MemoryStream(bytes));
    }

    private void setLanguage()
    {
      this.xrTableCell4.Text = Resx.Number;
      this.xrTableCell8.Text = Resx.Employee;
      this.xrTableCell5.Text = Resx.Company;
      this.xrTableCell10.Text = Resx.Access;
      this.xrTableCell1.Text = Resx.Date;
      this.xrTableCell2.Text = Resx.Device;
      this.xrTableCell3.Text = Resx.Localization;
      this.xrLabel1.Text = Resx.User + ":";
      this.xrLabel3.Text = Resx.FilterDateRangePicker + ":";
      this.xrLabel_report.Text = Resx.Report;
      this.xrLabelReportTitle.Text = Resx.GuestAccess;
      this.xrLabel_DateHour.Text = Resx.DateHour + ":";
      this.xrPageInfo.TextFormatString = Resx.Page0Of1;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.Detail = new DetailBand();
      this.xrTable3 = new XRTable();
      this.xrTableRow3 = new XRTableRow();
      this.xrTableCell12 = new XRTableCell();
      this.xrTableCell9 = new XRTableCell();
      this.xrTableCell11 = new XRTableCell();
      this.xrTableCellScheduleHours = new XRTableCell();
      this.xrTableCell6 = new XRTableCell();
      this.xrTableCell14 = new XRTableCell();
      this.xrTableCell7 = new XRTableCell();
      this.xrTableCell16 = new XRTableCell();
      this.xrTableCellBreaksTime = new XRTableCell();
      this.xrTable2 = new XRTable();
      this.xrTableRow2 = new XRTableRow();
      this.xrTableCell4 = new XRTableCell();
      this.xrTableCell8 = new XRTableCell();
      this.xrTableCell5 = new XRTableCell();
      this.xrTableCell10 = new XRTableCell();
      this.xrTableCell1 = new XRTableCell();
      this.xrTableCell13 = new XRTableCell();
      this.xrTableCell2 = new XRTableCell();
      this.xrTableCell15 = new XRTableCell();
      this.xrTableCell3 = new XRTableCell();
      this.PageHeader = new PageHeaderBand();
      this.TopMargin = new TopMarginBand();
      this.BottomMargin = new BottomMarginBand();
      this.ReportHeader = new ReportHeaderBand();
      this.xrLabel3 = new XRLabel();
      this.xrLabelTimePeriod = new XRLabel();
      this.xrLabelReportTitle = new XRLabel();
      this.xrLabel_report = new XRLabel();
      this.xrPictureBox3 = new XRPictureBox();
      this.xrPictureBox1 = new XRPictureBox();
      this.xrControlStyle1 = new XRControlStyle();
      this.PageFooter = new PageFooterBand();
      this.xrPageInfo1 = new XRPageInfo();
      this.xrLabel_DateHour = new XRLabel();
      this.xrLine3 = new XRLine();
      this.xrLine2 = new XRLine();
      this.xrLabel1 = new XRLabel();
      this.xrPageInfo = new XRPageInfo();
      this.xrLabelUsername = new XRLabel();
      ((ISupportInitialize) this.xrTable3).BeginInit();
      ((ISupportInitialize) this.xrTable2).BeginInit();
      ((ISupportInitialize) this).BeginInit();
      this.Detail.Borders = BorderSide.Left | BorderSide.Right;
      this.Detail.Controls.AddRange(new XRControl[1]{ (XRControl) this.xrTable3 });
      this.Detail.HeightF = 25f;
      this.Detail.Name = "Detail";
      this.Detail.OddStyleName = "xrControlStyle1";
      this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
      this.Detail.StylePriority.UseBorders = false;
      this.Detail.TextAlignment = TextAlignment.TopLeft;
      this.xrTable3.LocationFloat = new PointFloat(0.0f, 0.0f);
      this.xrTable3.Name = "xrTable3";
      this.xrTable3.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
      this.xrTable3.Rows.AddRange(new XRTableRow[1]{ this.xrTableRow3 });
      this.xrTable3.SizeF = new SizeF(1099f, 25f);
      this.xrTable3.TextAlignment = TextAlignment.TopLeft;
      this.xrTableRow3.Cells.AddRange(new XRTableCell[9]
      {
        this.xrTableCell12,
        this.xrTableCell9,
        this.xrTableCell11,
        this.xrTableCellScheduleHours,
        this.xrTableCell6,
        this.xrTableCell14,
        this.xrTableCell7,
        this.xrTableCell16,
        this.xrTableCellBreaksTime
      });
      this.xrTableRow3.Name = "xrTableRow3";
      this.xrTableRow3.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
      this.xrTableRow3.TextAlignment = TextAlignment.TopLeft;
      this.xrTableRow3.Weight = 1.0;
      this.xrTableCell12.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
      this.xrTableCell12.Font = new DXFont("Arial", 8f);
      this.xrTableCell12.Name = "xrTableCell12";
      this.xrTableCell12.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
      this.xrTableCell12.StylePriority.UseBorders = false;
      this.xrTableCell12.StylePriority.UseFont = false;
      this.xrTableCell12.StylePriority.UseTextAlignment = false;
      this.xrTableCell12.Text = "[Number]";
      this.xrTableCell12.TextAlignment = TextAlignment.MiddleCenter;
      this.xrTableCell12.Weight = 0.069115904558417211;
      this.xrTableCell9.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
      this.xrTableCell9.Font = new DXFont("Arial", 8f);
      this.xrTableCell9.Name = "xrTableCell9";
      this.xrTableCell9.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
      this.xrTableCell9.StylePriority.UseBorders = false;
      this.xrTableCell9.StylePriority.UseFont = false;
      this.xrTableCell9.StylePriority.UseTextAlignment = false;
      this.xrTableCell9.Text = "[Name]";
      this.xrTableCell9.TextAlignment = TextAlignment.MiddleCenter;
      this.xrTableCell9.Weight = 0.20866187321936056;
      this.xrTableCell11.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
      this.xrTableCell11.Font = new DXFont("Arial", 8f);
      this.xrTableCell11.Name = "xrTableCell11";
      this.xrTableCell11.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
      this.xrTableCell11.StylePriority.UseBorders = false;
      this.xrTableCell11.StylePriority.UseFont = false;
      this.xrTableCell11.StylePriority.UseTextAlignment = false;
      this.xrTableCell11.Text = "[CompanyDecrypt]";
      this.xrTableCell11.TextAlignment = TextAlignment.MiddleCenter;
      this.xrTableCell11.Weight = 0.1388888888888889;
      this.xrTableCellScheduleHours.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
      this.xrTableCellScheduleHours.Font = new DXFont("Arial", 8f);
      this.xrTableCellScheduleHours.Name = "xrTableCellScheduleHours";
      this.xrTableCellScheduleHours.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
      this.xrTableCellScheduleHours.StylePriority.UseBorders = false;
      this.xrTableCellScheduleHours.StylePriority.UseFont = false;
      this.xrTableCellScheduleHours.Text = "[AccessLabel]";
      this.xrTableCellScheduleHours.TextAlignment = TextAlignment.MiddleCenter;
      this.xrTableCellScheduleHours.Weight = 0.10380645585342145;
      this.xrTableCell6.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
      this.xrTableCell6.Font = new DXFont("Arial", 8f);
      this.xrTableCell6.Name = "xrTableCell6";
      this.xrTableCell6.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
      this.xrTableCell6.StylePriority.UseBorders = false;
      this.xrTableCell6.StylePriority.UseFont = false;
      this.xrTableCell6.StylePriority.UseTextAlignment = false;
      this.xrTableCell6.Text = "[Date]";
      this.xrTableCell6.TextAlignment = TextAlignment.MiddleCenter;
      this.xrTableCell6.Weight = 0.10508243303546745;
      this.xrTableCell14.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
      this.xrTableCell14.Font = new DXFont("Arial", 8f);
      this.xrTableCell14.Name = "xrTableCell14";
      this.xrTableCell14.StylePriority.UseBorders = false;
      this.xrTableCell14.StylePriority.UseFont = false;
      this.xrTableCell14.StylePriority.UseTextAlignment = false;
      this.xrTableCell14.Text = "[Plate]";
      this.xrTableCell14.TextAlignment = TextAlignment.MiddleCenter;
      this.xrTableCell14.Weight = 0.07777774636852236;
      this.xrTableCell7.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
      this.xrTableCell7.Font = new DXFont("Arial", 8f);
      this.xrTableCell7.Name = "xrTableCell7";
      this.xrTableCell7.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
      this.xrTableCell7.StylePriority.UseBorders = false;
      this.xrTableCell7.StylePriority.UseFont = false;
      this.xrTableCell7.StylePriority.UseTextAlignment = false;
      this.xrTableCell7.Text = "[DeviceName]";
      this.xrTableCell7.TextAlignment = TextAlignment.MiddleCenter;
      this.xrTableCell7.Weight = 0.10964566290264074;
      this.xrTableCell16.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
      this.xrTableCell16.Font = new DXFont("Arial", 8f);
      this.xrTableCell16.Name = "xrTableCell16";
      this.xrTableCell16.StylePriority.UseBorders = false;
      this.xrTableCell16.StylePriority.UseFont = false;
      this.xrTableCell16.StylePriority.UseTextAlignment = false;
      this.xrTableCell16.Text = "[MovimentDirection]";
      this.xrTableCell16.TextAlignment = TextAlignment.MiddleCenter;
      this.xrTableCell16.Weight = 0.10964566290264074;
      this.xrTableCellBreaksTime.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
      this.xrTableCellBreaksTime.Font = new DXFont("Arial", 8f);
      this.xrTableCellBreaksTime.Name = "xrTableCellBreaksTime";
      this.xrTableCellBreaksTime.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
      this.xrTableCellBreaksTime.StylePriority.UseBorders = false;
      this.xrTableCellBreaksTime.StylePriority.UseFont = false;
      this.xrTableCellBreaksTime.Text = "[Location]";
      this.xrTableCellBreaksTime.TextAlignment = TextAlignment.MiddleCenter;
      this.xrTableCellBreaksTime.Weight = 0.07737537227064059;
      this.xrTable2.Borders = BorderSide.All;
      this.xrTable2.LocationFloat = new PointFloat(0.0f, 0.0f);
      this.xrTable2.Name = "xrTable2";
      this.xrTable2.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
      this.xrTable2.Rows.AddRange(new XRTableRow[1]
      {
        this.xrTableRow2
      });
      this.xrTable2.SizeF = new SizeF(1099f, 42f);
      this.xrTable2.TextAlignment = TextAlignment.TopLeft;
      this.xrTableRow2.Cells.AddRange(new XRTableCell[9]
      {
        this.xrTableCell4,
        this.xrTableCell8,
        this.xrTableCell5,
        this.xrTableCell10,
        this.xrTableCell1,
        this.xrTableCell13,
        this.xrTableCell2,
        this.xrTableCell15,
        this.xrTableCell3
      });
      this.xrTableRow2.Name = "xrTableRow2";
      this.xrTableRow2.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
      this.xrTableRow2.TextAlignment = TextAlignment.TopLeft;
      this.xrTableRow2.Weight = 1.0;
      this.xrTableCell4.BackColor = System.Drawing.Color.WhiteSmoke;
      this.xrTableCell4.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.xrTableCell4.Font = new DXFont("Arial", 9f, DXFontStyle.Bold);
      this.xrTableCell4.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.xrTableCell4.Name = "xrTableCell4";
      this.xrTableCell4.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
      this.xrTableCell4.StylePriority.UseBackColor = false;
      this.xrTableCell4.StylePriority.UseBorderColor = false;
      this.xrTableCell4.StylePriority.UseFont = false;
      this.xrTableCell4.StylePriority.UseForeColor = false;
      this.xrTableCell4.StylePriority.UseTextAlignment = false;
      this.xrTableCell4.Text = "Número";
      this.xrTableCell4.TextAlignment = TextAlignment.MiddleCenter;
      this.xrTableCell4.Weight = 0.069115876789920295;
      this.xrTableCell8.BackColor = System.Drawing.Color.WhiteSmoke;
      this.xrTableCell8.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.xrTableCell8.Font = new DXFont("Arial", 9f, DXFontStyle.Bold);
      this.xrTableCell8.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.xrTableCell8.Name = "xrTableCell8";
      this.xrTableCell8.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
      this.xrTableCell8.StylePriority.UseBackColor = false;
      this.xrTableCell8.StylePriority.UseBorderColor = false;
      this.xrTableCell8.StylePriority.UseFont = false;
      this.xrTableCell8.StylePriority.UseForeColor = false;
      this.xrTableCell8.StylePriority.UseTextAlignment = false;
      this.xrTableCell8.Text = "Funcionário";
      this.xrTableCell8.TextAlignment = TextAlignment.MiddleCenter;
      this.xrTableCell8.Weight = 0.2086619009878575;
      this.xrTableCell5.BackColor = System.Drawing.Color.WhiteSmoke;
      this.xrTableCell5.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.xrTableCell5.Font = new DXFont("Arial", 9f, DXFontStyle.Bold);
      this.xrTableCell5.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.xrTableCell5.Name = "xrTableCell5";
      this.xrTableCell5.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
      this.xrTableCell5.StylePriority.UseBackColor = false;
      this.xrTableCell5.StylePriority.UseBorderColor = false;
      this.xrTableCell5.StylePriority.UseFont = false;
      this.xrTableCell5.StylePriority.UseForeColor = false;
      this.xrTableCell5.StylePriority.UseTextAlignment = false;
      this.xrTableCell5.Text = "Empresa";
      this.xrTableCell5.TextAlignment = TextAlignment.MiddleCenter;
      this.xrTableCell5.Weight = 0.1388888888888889;
      this.xrTableCell10.BackColor = System.Drawing.Color.WhiteSmoke;
      this.xrTableCell10.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.xrTableCell10.Borders = BorderSide.All;
      this.xrTableCell10.Font = new DXFont("Arial", 9f, DXFontStyle.Bold);
      this.xrTableCell10.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.xrTableCell10.Name = "xrTableCell10";
      this.xrTableCell10.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
      this.xrTableCell10.StylePriority.UseBackColor = false;
      this.xrTableCell10.StylePriority.UseBorderColor = false;
      this.xrTableCell10.StylePriority.UseBorders = false;
      this.xrTableCell10.StylePriority.UseFont = false;
      this.xrTableCell10.StylePriority.UseForeColor = false;
      this.xrTableCell10.Text = "Acesso";
      this.xrTableCell10.TextAlignment = TextAlignment.MiddleCenter;
      this.xrTableCell10.Weight = 0.10380637949005488;
      this.xrTableCell1.BackColor = System.Drawing.Color.WhiteSmoke;
      this.xrTableCell1.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.xrTableCell1.Font = new DXFont("Arial", 9f, DXFontStyle.Bold);
      this.xrTableCell1.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.xrTableCell1.Name = "xrTableCell1";
      this.xrTableCell1.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
      this.xrTableCell1.StylePriority.UseBackColor = false;
      this.xrTableCell1.StylePriority.UseBorderColor = false;
      this.xrTableCell1.StylePriority.UseFont = false;
      this.xrTableCell1.StylePriority.UseForeColor = false;
      this.xrTableCell1.StylePriority.UseTextAlignment = false;
      this.xrTableCell1.Text = "Data";
      this.xrTableCell1.TextAlignment = TextAlignment.MiddleCenter;
      this.xrTableCell1.Weight = 0.10452695384327847;
      this.xrTableCell13.BackColor = System.Drawing.Color.WhiteSmoke;
      this.xrTableCell13.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.xrTableCell13.Font = new DXFont("Arial", 9f, DXFontStyle.Bold);
      this.xrTableCell13.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.xrTableCell13.Name = "xrTableCell13";
      this.xrTableCell13.StylePriority.UseBackColor = false;
      this.xrTableCell13.StylePriority.UseBorderColor = false;
      this.xrTableCell13.StylePriority.UseFont = false;
      this.xrTableCell13.StylePriority.UseForeColor = false;
      this.xrTableCell13.StylePriority.UseTextAlignment = false;
      this.xrTableCell13.Text = "Matrícula";
      this.xrTableCell13.TextAlignment = TextAlignment.MiddleCenter;
      this.xrTableCell13.Weight = 0.078333333333333338;
      this.xrTableCell2.BackColor = System.Drawing.Color.WhiteSmoke;
      this.xrTableCell2.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.xrTableCell2.Font = new DXFont("Arial", 9f, DXFontStyle.Bold);
      this.xrTableCell2.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.xrTableCell2.Name = "xrTableCell2";
      this.xrTableCell2.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
      this.xrTableCell2.StylePriority.UseBackColor = false;
      this.xrTableCell2.StylePriority.UseBorderColor = false;
      this.xrTableCell2.StylePriority.UseFont = false;
      this.xrTableCell2.StylePriority.UseForeColor = false;
      this.xrTableCell2.StylePriority.UseTextAlignment = false;
      this.xrTableCell2.Text = "Terminal";
      this.xrTableCell2.TextAlignment = TextAlignment.MiddleCenter;
      this.xrTableCell2.Weight = 0.10964565596051651;
      this.xrTableCell15.BackColor = System.Drawing.Color.WhiteSmoke;
      this.xrTableCell15.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.xrTableCell15.Font = new DXFont("Arial", 9f, DXFontStyle.Bold);
      this.xrTableCell15.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.xrTableCell15.Name = "xrTableCell15";
      this.xrTableCell15.StylePriority.UseBackColor = false;
      this.xrTableCell15.StylePriority.UseBorderColor = false;
      this.xrTableCell15.StylePriority.UseFont = false;
      this.xrTableCell15.StylePriority.UseForeColor = false;
      this.xrTableCell15.StylePriority.UseTextAlignment = false;
      this.xrTableCell15.Text = "Direção Movimento";
      this.xrTableCell15.TextAlignment = TextAlignment.MiddleCenter;
      this.xrTableCell15.Weight = 0.10964565596051651;
      this.xrTableCell3.BackColor = System.Drawing.Color.WhiteSmoke;
      this.xrTableCell3.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.xrTableCell3.Font = new DXFont("Arial", 9f, DXFontStyle.Bold);
      this.xrTableCell3.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.xrTableCell3.Name = "xrTableCell3";
      this.xrTableCell3.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
      this.xrTableCell3.StylePriority.UseBackColor = false;
      this.xrTableCell3.StylePriority.UseBorderColor = false;
      this.xrTableCell3.StylePriority.UseFont = false;
      this.xrTableCell3.StylePriority.UseForeColor = false;
      this.xrTableCell3.StylePriority.UseTextAlignment = false;
      this.xrTableCell3.Text = "Localização";
      this.xrTableCell3.TextAlignment = TextAlignment.MiddleCenter;
      this.xrTableCell3.Weight = 0.077375354745633652;
      this.PageHeader.Controls.AddRange(new XRControl[1]
      {
        (XRControl) this.xrTable2
      });
      this.PageHeader.HeightF = 42f;
      this.PageHeader.Name = "PageHeader";
      this.PageHeader.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
      this.PageHeader.TextAlignment = TextAlignment.TopLeft;
      this.TopMargin.HeightF = 20f;
      this.TopMargin.Name = "TopMargin";
      this.BottomMargin.HeightF = 0.0f;
      this.BottomMargin.Name = "BottomMargin";
      this.ReportHeader.Controls.AddRange(new XRControl[6]
      {
        (XRControl) this.xrLabel3,
        (XRControl) this.xrLabelTimePeriod,
        (XRControl) this.xrLabelReportTitle,
        (XRControl) this.xrLabel_report,
        (XRControl) this.xrPictureBox3,
        (XRControl) this.xrPictureBox1
      });
      this.ReportHeader.HeightF = 102.7917f;
      this.ReportHeader.Name = "ReportHeader";
      this.xrLabel3.BackColor = System.Drawing.Color.WhiteSmoke;
      this.xrLabel3.Font = new DXFont("Arial", 9.75f, DXFontStyle.Bold);
      this.xrLabel3.LocationFloat = new PointFloat(0.0f, 76.7917f);
      this.xrLabel3.Name = "xrLabel3";
      this.xrLabel3.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
      this.xrLabel3.SizeF = new SizeF(64.58333f, 17.04166f);
      this.xrLabel3.StylePriority.UseBackColor = false;
      this.xrLabel3.StylePriority.UseFont = false;
      this.xrLabel3.StylePriority.UseTextAlignment = false;
      this.xrLabel3.Text = "Período:";
      this.xrLabel3.TextAlignment = TextAlignment.MiddleLeft;
      this.xrLabelTimePeriod.BackColor = System.Drawing.Color.WhiteSmoke;
      this.xrLabelTimePeriod.Font = new DXFont("Arial", 9.75f);
      this.xrLabelTimePeriod.LocationFloat = new PointFloat(64.58335f, 76.79172f);
      this.xrLabelTimePeriod.Name = "xrLabelTimePeriod";
      this.xrLabelTimePeriod.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
      this.xrLabelTimePeriod.SizeF = new SizeF(1034.416f, 17.04167f);
      this.xrLabelTimePeriod.StylePriority.UseBackColor = false;
      this.xrLabelTimePeriod.StylePriority.UseFont = false;
      this.xrLabelTimePeriod.Text = "xrLabelTimePeriod";
      this.xrLabelTimePeriod.TextAlignment = TextAlignment.MiddleLeft;
      this.xrLabelReportTitle.Font = new DXFont("Arial", 14.25f, DXFontStyle.Bold, DXGraphicsUnit.Point, new DXFontAdditionalProperty[1]
      {
        new DXFontAdditionalProperty("GdiCharSet", (object) (byte) 0)
      });
      this.xrLabelReportTitle.LocationFloat = new PointFloat(637.0833f, 27.08333f);
      this.xrLabelReportTitle.Name = "xrLabelReportTitle";
      this.xrLabelReportTitle.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
      this.xrLabelReportTitle.SizeF = new SizeF(397.9166f, 37.49997f);
      this.xrLabelReportTitle.StylePriority.UseFont = false;
      this.xrLabelReportTitle.StylePriority.UsePadding = false;
      this.xrLabelReportTitle.StylePriority.UseTextAlignment = false;
      this.xrLabelReportTitle.Text = "Acessos dos visitantes";
      this.xrLabelReportTitle.TextAlignment = TextAlignment.TopRight;
      this.xrLabel_report.Font = new DXFont("Arial", 14.25f, DXFontStyle.Italic, DXGraphicsUnit.Point, new DXFontAdditionalProperty[1]
      {
        new DXFontAdditionalProperty("GdiCharSet", (object) (byte) 0)
      });
      this.xrLabel_report.LocationFloat = new PointFloat(637.0833f, 0.0f);
      this.xrLabel_report.Name = "xrLabel_report";
      this.xrLabel_report.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
      this.xrLabel_report.SizeF = new SizeF(397.9167f, 27.08333f);
      this.xrLabel_report.StylePriority.UseFont = false;
      this.xrLabel_report.StylePriority.UseTextAlignment = false;
      this.xrLabel_report.Text = "Relatório";
      this.xrLabel_report.TextAlignment = TextAlignment.TopRight;
      this.xrPictureBox3.ImageSource = new ImageSource(track.infrastructure.reporting.Properties.ReportResources.r_acessos_visitantes_parques_xl, true);
      this.xrPictureBox3.LocationFloat = new PointFloat(1035f, 0.0f);
      this.xrPictureBox3.Name = "xrPictureBox3";
      this.xrPictureBox3.SizeF = new SizeF(64f, 64f);
      this.xrPictureBox3.Sizing = ImageSizeMode.ZoomImage;
      this.xrPictureBox1.ImageSource = new ImageSource(track.infrastructure.reporting.Properties.ReportResources.report_logo, true);
      this.xrPictureBox1.LocationFloat = new PointFloat(0.0f, 0.0f);
      this.xrPictureBox1.Name = "xrPictureBox1";
      this.xrPictureBox1.SizeF = new SizeF(225f, 75f);
      this.xrPictureBox1.Sizing = ImageSizeMode.StretchImage;
      this.xrControlStyle1.BackColor = System.Drawing.Color.Gainsboro;
      this.xrControlStyle1.Name = "xrControlStyle1";
      this.xrControlStyle1.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
      this.PageFooter.Controls.AddRange(new XRControl[7]
      {
        (XRControl) this.xrPageInfo1,
        (XRControl) this.xrLabel_DateHour,
        (XRControl) this.xrLine3,
        (XRControl) this.xrLine2,
        (XRControl) this.xrLabel1,
        (XRControl) this.xrPageInfo,
        (XRControl) this.xrLabelUsername
      });
      this.PageFooter.HeightF = 31.00001f;
      this.PageFooter.Name = "PageFooter";
      this.xrPageInfo1.Font = new DXFont("Arial", 9.75f);
      this.xrPageInfo1.LocationFloat = new PointFloat(90.04186f, 7.999992f);
      this.xrPageInfo1.Name = "xrPageInfo1";
      this.xrPageInfo1.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
      this.xrPageInfo1.PageInfo = PageInfo.DateTime;
      this.xrPageInfo1.SizeF = new SizeF(275.3106f, 23f);
      this.xrPageInfo1.StylePriority.UseFont = false;
      this.xrPageInfo1.StylePriority.UseTextAlignment = false;
      this.xrPageInfo1.TextAlignment = TextAlignment.TopLeft;
      this.xrPageInfo1.TextFormatString = "{0:dddd, dd MMMM yyyy HH:mm:ss}";
      this.xrLabel_DateHour.Font = new DXFont("Arial", 9.75f, DXFontStyle.Bold);
      this.xrLabel_DateHour.LocationFloat = new PointFloat(1.5f, 8f);
      this.xrLabel_DateHour.Name = "xrLabel_DateHour";
      this.xrLabel_DateHour.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
      this.xrLabel_DateHour.SizeF = new SizeF(88.54187f, 23f);
      this.xrLabel_DateHour.StylePriority.UseFont = false;
      this.xrLabel_DateHour.StylePriority.UseTextAlignment = false;
      this.xrLabel_DateHour.Text = "Data / Hora:";
      this.xrLine3.BorderColor = System.Drawing.Color.Black;
      this.xrLine3.ForeColor = System.Drawing.Color.FromArgb(120, 30, 76);
      this.xrLine3.LineStyle = DXDashStyle.Dash;
      this.xrLine3.LineWidth = 2f;
      this.xrLine3.LocationFloat = new PointFloat(1.499939f, 0.0f);
      this.xrLine3.Name = "xrLine3";
      this.xrLine3.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
      this.xrLine3.SizeF = new SizeF(1097.5f, 8f);
      this.xrLine3.StylePriority.UseBorderColor = false;
      this.xrLine3.StylePriority.UseForeColor = false;
      this.xrLine2.LineDirection = LineDirection.BackSlant;
      this.xrLine2.LocationFloat = new PointFloat(538.6665f, 7.999992f);
      this.xrLine2.Name = "xrLine2";
      this.xrLine2.SizeF = new SizeF(33.33331f, 23f);
      this.xrLabel1.Font = new DXFont("Arial", 9.75f, DXFontStyle.Bold);
      this.xrLabel1.LocationFloat = new PointFloat(571.9999f, 7.999992f);
      this.xrLabel1.Name = "xrLabel1";
      this.xrLabel1.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
      this.xrLabel1.SizeF = new SizeF(88.54187f, 23f);
      this.xrLabel1.StylePriority.UseFont = false;
      this.xrLabel1.StylePriority.UseTextAlignment = false;
      this.xrLabel1.Text = "Utilizador:";
      this.xrPageInfo.Font = new DXFont("Arial", 9.75f);
      this.xrPageInfo.LocationFloat = new PointFloat(976.0831f, 7.999992f);
      this.xrPageInfo.Name = "xrPageInfo";
      this.xrPageInfo.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
      this.xrPageInfo.SizeF = new SizeF(122.9168f, 23f);
      this.xrPageInfo.StylePriority.UseFont = false;
      this.xrPageInfo.TextAlignment = TextAlignment.TopRight;
      this.xrPageInfo.TextFormatString = "Página {0 } de {1}";
      this.xrLabelUsername.Font = new DXFont("Arial", 9.75f);
      this.xrLabelUsername.LocationFloat = new PointFloat(660.5418f, 7.999992f);
      this.xrLabelUsername.Name = "xrLabelUsername";
      this.xrLabelUsername.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
      this.xrLabelUsername.SizeF = new SizeF(311.4582f, 23f);
      this.xrLabelUsername.StylePriority.UseFont = false;
      this.xrLabelUsername.Text = "xrLabelUsername";
      this.Bands.AddRange(new Band[6]
      {
        (Band) this.Detail,
        (Band) this.PageHeader,
        (Band) this.TopMargin,
        (Band) this.BottomMargin,
        (Band) this.ReportHeader,
        (Band) this.PageFooter
      });
      this.Landscape = true;
      this.Margins = new DXMargins(40f, 30f, 20f, 0.0f);
      this.PageHeight = 827;
      this.PageWidth = 1169;
      this.PaperKind = DXPaperKind.A4;
      this.StyleSheet.AddRange(new XRControlStyle[1]
      {
        this.xrControlStyle1
      });
      this.Version = "20.1";
      ((ISupportInitialize) this.xrTable3).EndInit();
      ((ISupportInitialize) this.xrTable2).EndInit();
      ((ISupportInitialize) this).EndInit();
    }
  }
}

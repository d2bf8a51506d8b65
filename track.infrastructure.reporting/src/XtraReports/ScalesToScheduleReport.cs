/*
 * Defines a DevExpress printable report whose whole layout is built in code, with no data binding
 * shown. The top margin holds a stacked header: a logo box on the left, then a bold title, two
 * empty right-aligned labels and a small note line. The bottom margin holds a bordered legend
 * table, an observations line, a sign-off line with blank date slots, a page counter and a rotated
 * document-code label. The constructor runs InitializeComponent, which creates every control
 * field, places each one at fixed coordinates, adds the Detail and two margin bands, and only then
 * stores the logic context. Dispose releases the component container before handing off to the
 * base report.
 */
using DevExpress.DataAccess.Sql;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using track.application.Interfaces;
using System.Collections.Generic;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.Drawing;

namespace track.infrastructure.reporting.XtraReports
{
    /// <summary>
    /// Builds the printable duty-roster sheet. The header and footer live in the TopMargin and
    /// BottomMargin bands, so they print on every page. The Detail band has no controls of its own.
    /// </summary>
    public class ScalesToScheduleReport : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// Set once by the constructor. Nothing in the layout code reads it.
        /// </summary>
        private ILogicContext _logic;
        /// <summary>
        /// Container that owns designer components. Dispose releases it only when disposing is
        /// true.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// First entry in the report's Bands array, ahead of the two margins. A control added here
        /// prints in the body flow, while anything placed in TopMargin or BottomMargin repeats on
        /// each page.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailBand Detail;
        /// <summary>
        /// 118 units tall, which fits the header stack. The logo runs from y 8 to 98, the three
        /// right-aligned labels fill y 25 to 94, and the note line runs from y 99 to 116. Growing
        /// any of these past 118 needs a taller band.
        /// </summary>
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        /// <summary>
        /// 294 units tall. The legend table takes y 45 to 165, the observations and sign-off lines
        /// start at y 175, and the page counter ends at y 205. The rotated code label on the left
        /// edge reaches y 245, which is still inside the band.
        /// </summary>
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        /// <summary>
        /// Placed at (0, 8) with a size of 150 by 90, so it ends at x 150. The title labels start
        /// at x 180, leaving a 30-unit gap. StretchImage fills the whole box whatever the picture's
        /// aspect ratio, so a picture with different proportions prints distorted rather than
        /// letterboxed.
        /// </summary>
        private DevExpress.XtraReports.UI.XRPictureBox xrPictureBoxLogo;
        private DevExpress.XtraReports.UI.XRTable xrTable1;
        /// <summary>
        /// Tahoma 6.5 at (500, 190), 150 by 15 and bottom-right aligned, so its right edge sits at
        /// x 650, the same as the sign-off line. The Format string carries two placeholders that
        /// the control fills at print time.
        /// </summary>
        private DevExpress.XtraReports.UI.XRPageInfo xrPageNrsInfo;
        /// <summary>
        /// Second line of the header stack, at (180, 52), 520 by 20, with Tahoma 10 and its own
        /// font used over any style. The layout sets no Text, so this label prints blank unless
        /// text is assigned later. Like the title, it aligns to the right edge at x 700.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel xrLabelLocalWork;
        /// <summary>
        /// Third header line, at (180, 74), 520 by 20, ending at y 94 just above the note line at y
        /// 99. As with the line above, the layout sets no text and aligns to the right.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel xrLabelStartAndEndDates;
        /// <summary>
        /// Sign-off line at (500, 175), 150 by 30, middle-right aligned, so it ends at x 650 like
        /// the page counter. Each escaped backslash pair in the C# literal prints as one backslash,
        /// giving three blank slots separated by single backslashes.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel xrLabel3;
        /// <summary>
        /// Italic Tahoma 7 at (35, 175), 500 wide. The Text is two concatenated literals that form
        /// one sentence. PaddingInfo takes left, right, top, bottom, so the text starts 30 units
        /// in, at x 65, with 5 units above and below.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel xrLabelObservations;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader1;
        /// <summary>
        /// Angle 90 turns the text to run vertically. The 40 by 185 box at (0, 60) therefore runs
        /// down the left edge from y 60 to 245. The "\n" in its text splits it into two rotated
        /// lines.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel xrLabelDocIdentificationFooter;
        private DevExpress.XtraReports.UI.XRPageBreak xrPageBreak1;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        private DevExpress.XtraReports.UI.XRTable xrTableEmployesSchedulesDataText;
        /// <summary>
        /// Small Tahoma 7 note at (2, 99), 520 by 17, so it ends at y 116, two units short of the
        /// TopMargin height. TopLeft alignment and the StylePriority flags make this control's own
        /// font, alignment and borders win over any applied style.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel xrLabelInitialInformation;
        /// <summary>
        /// Top line of the header stack, bold Tahoma 11 at (180, 25), 520 by 25. With x 180 plus
        /// width 520, its right edge is x 700, which the two labels below share. Their middle-right
        /// alignment keeps all three right-justified along one edge.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel xrLabelPageTitle;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReportEmployesSchedulesData;
        private DevExpress.XtraReports.UI.DetailBand DetailEmployesSchedulesData;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeaderEmployesSchedulesData;
        private DevExpress.XtraReports.UI.XRTable xrTableEmployesSchedulesData;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.XRLabel xrLabelFooterNote;
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter2;
        private DevExpress.XtraReports.UI.XRLabel xrLabelFooterSubtitles;
        /// <summary>
        /// Bordered on all sides with a width of 1. Its ten rows, the heading row first, share a
        /// 650 by 120 box at (30, 45), so the table spans x 30 to 680 and y 45 to 165. The
        /// observations line below starts at y 175.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable xrTableSubtitleFooter;
        /// <summary>
        /// Carries only two heading cells, while each legend row below has six. Cell widths are set
        /// per row, so the heading split and the legend columns are not tied together.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowFooterSubtitlesTitle;
        /// <summary>
        /// Heading cells for the legend. Each legend row below has a name cell, an initial, a
        /// schedule name, hours and weekdays, numbered 1 to 9.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellHeadEmployeesData;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellHeadSchedulesData;
        /// <summary>
        /// The order of cells in each legend row's AddRange fixes their left-to-right order. Rows 1
        /// to 9 repeat the same six-cell pattern with their own number suffix, so moving or
        /// renaming a column means changing all nine rows consistently.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterEmployeesName_1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterEmployeesName1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterScheduleIni1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterScheduleName1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterScheduleHours1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterScheduleWeekdays1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterEmployeesName_2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterEmployeesName2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterScheduleIni2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterScheduleName2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterScheduleHours2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterScheduleWeekdays2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterEmployeesName_3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterEmployeesName3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterScheduleIni3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterScheduleName3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterScheduleHours3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterScheduleWeekdays3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterEmployeesName_4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterEmployeesName4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterScheduleIni4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterScheduleName4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterScheduleHours4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterScheduleWeekdays4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterEmployeesName_5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterEmployeesName5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterScheduleIni5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterScheduleName5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterScheduleHours5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterScheduleWeekdays5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterEmployeesName_6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterEmployeesName6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterScheduleIni6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterScheduleName6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterScheduleHours6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterScheduleWeekdays6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterEmployeesName_7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterEmployeesName7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterScheduleIni7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterScheduleName7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterScheduleHours7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterScheduleWeekdays7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterEmployeesName_8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterEmployeesName8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterScheduleIni8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterScheduleName8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterScheduleHours8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterScheduleWeekdays8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterEmployeesName_9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterEmployeesName9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterScheduleIni9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterScheduleName9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterScheduleHours9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellFooterScheduleWeekdays9;
        /// <summary>
        /// Added to the table right after the heading row, in order 1 to 9. Row N therefore prints
        /// as the N-th line under the heading, and changing the AddRange order changes which line
        /// each numbered set of cells lands on.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowSubtitleFooter1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowSubtitleFooter2;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowSubtitleFooter3;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowSubtitleFooter4;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowSubtitleFooter5;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowSubtitleFooter6;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowSubtitleFooter7;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowSubtitleFooter8;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowSubtitleFooter9;
        /// <summary>
        /// The day-of-week row has one caption cell plus cells numbered 1 to 31, enough for the
        /// longest month. The DayNr, DayEmployee, EmpSignature, TimeOff and Vacations rows use the
        /// same numbering. Keep all six rows at 31 cells so a given day number stays in the same
        /// column across rows.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowDayWeek;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeekInfo;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek13;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek15;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek17;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek18;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek19;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek20;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek21;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek22;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek23;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek24;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek25;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek26;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek27;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek28;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek29;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek30;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek31;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowDayNr;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayNrInfo;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayNr1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayNr2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayNr3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayNr4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayNr5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayNr6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayNr7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayNr8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayNr9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayNr10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayNr11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayNr12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayNr13;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayNr14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayNr15;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayNr16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayNr17;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayNr18;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayNr19;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayNr20;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayNr21;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayNr22;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayNr23;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayNr24;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayNr25;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayNr26;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayNr27;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayNr28;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayNr29;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayNr30;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayNr31;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowDayEmployee;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayEmployeeInfo;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayEmployee1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayEmployee2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayEmployee3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayEmployee4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayEmployee5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayEmployee6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayEmployee7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayEmployee8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayEmployee9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayEmployee10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayEmployee11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayEmployee12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayEmployee13;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayEmployee14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayEmployee15;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayEmployee16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayEmployee17;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayEmployee18;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayEmployee19;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayEmployee20;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayEmployee21;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayEmployee22;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayEmployee23;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayEmployee24;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayEmployee25;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayEmployee26;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayEmployee27;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayEmployee28;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayEmployee29;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayEmployee30;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayEmployee31;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowEmpSignature;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellEmpSignatureInfo;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellEmpSignature1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellEmpSignature2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellEmpSignature3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellEmpSignature4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellEmpSignature5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellEmpSignature6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellEmpSignature7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellEmpSignature8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellEmpSignature9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellEmpSignature10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellEmpSignature11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellEmpSignature12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellEmpSignature13;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellEmpSignature14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellEmpSignature15;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellEmpSignature16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellEmpSignature17;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellEmpSignature18;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellEmpSignature19;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellEmpSignature20;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellEmpSignature21;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellEmpSignature22;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellEmpSignature23;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellEmpSignature24;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellEmpSignature25;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellEmpSignature26;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellEmpSignature27;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellEmpSignature28;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellEmpSignature29;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellEmpSignature30;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellEmpSignature31;
        /// <summary>
        /// Holds the time-off and vacation rows. They use the same 1 to 31 numbering as the roster
        /// rows, so their day columns line up with the roster.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable xrTableVacationsAnsTimeOff;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowTimeOff;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTimeOffInfo;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTimeOff1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTimeOff2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTimeOff3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTimeOff4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTimeOff5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTimeOff6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTimeOff7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTimeOff8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTimeOff9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTimeOff10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTimeOff11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTimeOff12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTimeOff13;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTimeOff14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTimeOff15;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTimeOff16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTimeOff17;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTimeOff18;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTimeOff19;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTimeOff20;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTimeOff21;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTimeOff22;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTimeOff23;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTimeOff24;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTimeOff25;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTimeOff26;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTimeOff27;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTimeOff28;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTimeOff29;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTimeOff30;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTimeOff31;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowVacations;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellVacationsInfo;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellVacations1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellVacations2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellVacations3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellVacations4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellVacations5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellVacations6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellVacations7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellVacations8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellVacations9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellVacations10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellVacations11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellVacations12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellVacations13;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellVacations14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellVacations15;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellVacations16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellVacations17;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellVacations18;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellVacations19;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellVacations20;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellVacations21;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellVacations22;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellVacations23;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellVacations24;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellVacations25;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellVacations26;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellVacations27;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellVacations28;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellVacations29;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellVacations30;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellVacations31;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;

        /// <summary>
        /// Layout must be built before anything else touches the controls. The logic context is
        /// only stored here, not used during construction.
        /// </summary>
        public ScalesToScheduleReport(ILogicContext logic)
        {
            // Every control field stays null until this call assigns it. The call also adds the
            // Detail and margin bands to the report, so the report has no bands before it returns.
            InitializeComponent();

            // A null argument is stored as is. Nothing in this constructor or in the layout code
            // reads the field.
            _logic = logic;
        }

        /// <summary>
        /// Standard designer dispose. Managed components are released only on an explicit dispose,
        /// never from a finalizer, and the base report is always disposed last.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components can be null if InitializeComponent threw before creating the container.
            if (disposing && (components != null))
            {
                // Releases only what was added to this container. The layout code adds no controls
                // to it, and its bands and controls are attached through the report's Bands
                // collection instead.
                components.Dispose();
            }
            // Runs on both paths, so the base report's own resources are freed even when disposing
            // is false.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Works in three phases. First it creates every control and row object. Next it calls
        /// BeginInit on three tables and twice on the report, then sets band and control properties
        /// and adds the Detail and two margin bands. Last it calls EndInit in the same order, so
        /// each BeginInit has a matching EndInit. Positions and sizes are in report units, and
        /// every PaddingInfo here is declared at 100 dpi. A control that is created but never added
        /// to a band or table does not print.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrTableRowDayWeek = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCellDayWeekInfo = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek5 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek7 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek8 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek9 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek10 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek11 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek12 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek13 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek14 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek15 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek16 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek17 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek18 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek19 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek20 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek21 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek22 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek23 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek24 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek25 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek26 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek27 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek28 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek29 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek30 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek31 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRowDayNr = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCellDayNrInfo = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayNr1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayNr2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayNr3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayNr4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayNr5 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayNr6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayNr7 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayNr8 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayNr9 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayNr10 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayNr11 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayNr12 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayNr13 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayNr14 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayNr15 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayNr16 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayNr17 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayNr18 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayNr19 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayNr20 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayNr21 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayNr22 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayNr23 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayNr24 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayNr25 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayNr26 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayNr27 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayNr28 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayNr29 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayNr30 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayNr31 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRowDayEmployee = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCellDayEmployeeInfo = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayEmployee1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayEmployee2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayEmployee3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayEmployee4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayEmployee5 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayEmployee6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayEmployee7 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayEmployee8 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayEmployee9 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayEmployee10 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayEmployee11 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayEmployee12 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayEmployee13 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayEmployee14 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayEmployee15 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayEmployee16 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayEmployee17 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayEmployee18 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayEmployee19 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayEmployee20 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayEmployee21 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayEmployee22 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayEmployee23 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayEmployee24 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayEmployee25 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayEmployee26 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayEmployee27 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayEmployee28 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayEmployee29 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayEmployee30 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayEmployee31 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRowEmpSignature = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCellEmpSignatureInfo = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellEmpSignature1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellEmpSignature2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellEmpSignature3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellEmpSignature4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellEmpSignature5 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellEmpSignature6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellEmpSignature7 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellEmpSignature8 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellEmpSignature9 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellEmpSignature10 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellEmpSignature11 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellEmpSignature12 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellEmpSignature13 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellEmpSignature14 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellEmpSignature15 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellEmpSignature16 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellEmpSignature17 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellEmpSignature18 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellEmpSignature19 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellEmpSignature20 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellEmpSignature21 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellEmpSignature22 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellEmpSignature23 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellEmpSignature24 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellEmpSignature25 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellEmpSignature26 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellEmpSignature27 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellEmpSignature28 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellEmpSignature29 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellEmpSignature30 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellEmpSignature31 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableVacationsAnsTimeOff = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRowTimeOff = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCellTimeOffInfo = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellTimeOff1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellTimeOff2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellTimeOff3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellTimeOff4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellTimeOff5 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellTimeOff6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellTimeOff7 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellTimeOff8 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellTimeOff9 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellTimeOff10 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellTimeOff11 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellTimeOff12 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellTimeOff13 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellTimeOff14 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellTimeOff15 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellTimeOff16 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellTimeOff17 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellTimeOff18 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellTimeOff19 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellTimeOff20 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellTimeOff21 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellTimeOff22 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellTimeOff23 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellTimeOff24 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellTimeOff25 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellTimeOff26 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellTimeOff27 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellTimeOff28 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellTimeOff29 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellTimeOff30 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellTimeOff31 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRowVacations = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCellVacationsInfo = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellVacations1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellVacations2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellVacations3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellVacations4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellVacations5 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellVacations6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellVacations7 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellVacations8 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellVacations9 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellVacations10 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellVacations11 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellVacations12 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellVacations13 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellVacations14 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellVacations15 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellVacations16 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellVacations17 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellVacations18 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellVacations19 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellVacations20 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellVacations21 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellVacations22 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellVacations23 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellVacations24 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellVacations25 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellVacations26 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellVacations27 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellVacations28 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellVacations29 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellVacations30 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellVacations31 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTable1 = new DevExpress.XtraReports.UI.XRTable();
            this.xrLabelPageTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabelInitialInformation = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPageBreak1 = new DevExpress.XtraReports.UI.XRPageBreak();
            this.xrPageNrsInfo = new DevExpress.XtraReports.UI.XRPageInfo();
            this.xrLabelLocalWork = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPictureBoxLogo = new DevExpress.XtraReports.UI.XRPictureBox();
            this.xrLabelStartAndEndDates = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabelObservations = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            this.ReportHeader1 = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.xrLabelDocIdentificationFooter = new DevExpress.XtraReports.UI.XRLabel();
            this.DetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            this.DetailReportEmployesSchedulesData = new DevExpress.XtraReports.UI.DetailReportBand();
            this.DetailEmployesSchedulesData = new DevExpress.XtraReports.UI.DetailBand();
            this.xrTableEmployesSchedulesDataText = new DevExpress.XtraReports.UI.XRTable();
            this.GroupHeaderEmployesSchedulesData = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrTableEmployesSchedulesData = new DevExpress.XtraReports.UI.XRTable();
            this.xrLabelFooterNote = new DevExpress.XtraReports.UI.XRLabel();
            this.GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.GroupFooter2 = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.xrLabelFooterSubtitles = new DevExpress.XtraReports.UI.XRLabel();
            this.xrTableSubtitleFooter = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRowFooterSubtitlesTitle = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCellHeadEmployeesData = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellHeadSchedulesData = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterEmployeesName_1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterEmployeesName1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterScheduleIni1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterScheduleName1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterScheduleHours1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterScheduleWeekdays1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterEmployeesName_2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterEmployeesName2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterScheduleIni2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterScheduleName2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterScheduleHours2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterScheduleWeekdays2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterEmployeesName_3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterEmployeesName3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterScheduleIni3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterScheduleName3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterScheduleHours3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterScheduleWeekdays3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterEmployeesName_4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterEmployeesName4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterScheduleIni4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterScheduleName4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterScheduleHours4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterScheduleWeekdays4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterEmployeesName_5 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterEmployeesName5 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterScheduleIni5 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterScheduleName5 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterScheduleHours5 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterScheduleWeekdays5 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterEmployeesName_6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterEmployeesName6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterScheduleIni6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterScheduleName6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterScheduleHours6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterScheduleWeekdays6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterEmployeesName_7 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterEmployeesName7 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterScheduleIni7 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterScheduleName7 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterScheduleHours7 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterScheduleWeekdays7 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterEmployeesName_8 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterEmployeesName8 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterScheduleIni8 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterScheduleName8 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterScheduleHours8 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterScheduleWeekdays8 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterEmployeesName_9 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterEmployeesName9 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterScheduleIni9 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterScheduleName9 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterScheduleHours9 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellFooterScheduleWeekdays9 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRowSubtitleFooter1 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableRowSubtitleFooter2 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableRowSubtitleFooter3 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableRowSubtitleFooter4 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableRowSubtitleFooter5 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableRowSubtitleFooter6 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableRowSubtitleFooter7 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableRowSubtitleFooter8 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableRowSubtitleFooter9 = new DevExpress.XtraReports.UI.XRTableRow();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTableEmployesSchedulesDataText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTableEmployesSchedulesData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Name = "Detail";
            // 
            // TopMargin
            // 
            this.TopMargin.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPictureBoxLogo,
            this.xrLabelPageTitle,
            this.xrLabelLocalWork,
            this.xrLabelStartAndEndDates,
            this.xrLabelInitialInformation});
            this.TopMargin.HeightF = 118F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrPictureBoxLogo
            // 
            this.xrPictureBoxLogo.LocationF = new System.Drawing.PointF(0F, 8F);
            this.xrPictureBoxLogo.Name = "xrPictureBoxLogo";
            this.xrPictureBoxLogo.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrPictureBoxLogo.SizeF = new System.Drawing.SizeF(150F, 90F);
            this.xrPictureBoxLogo.Sizing = DevExpress.XtraPrinting.ImageSizeMode.StretchImage;
            // 
            // xrLabelPageTitle
            // 
            this.xrLabelPageTitle.Font = new DevExpress.Drawing.DXFont("Tahoma", 11F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrLabelPageTitle.LocationF = new System.Drawing.PointF(180F, 25F);
            this.xrLabelPageTitle.Name = "xrLabelPageTitle";
            this.xrLabelPageTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLabelPageTitle.SizeF = new System.Drawing.SizeF(520F, 25F);
            this.xrLabelPageTitle.StylePriority.UseBorders = false;
            this.xrLabelPageTitle.StylePriority.UseFont = false;
            this.xrLabelPageTitle.StylePriority.UseTextAlignment = false;
            this.xrLabelPageTitle.Text = "HORÁRIO/ESCALA DE SERVIÇO/MAPA DE HORAS/TROCAS";
            this.xrLabelPageTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabelLocalWork
            // 
            this.xrLabelLocalWork.Font = new DevExpress.Drawing.DXFont("Tahoma", 10F, DevExpress.Drawing.DXFontStyle.Regular, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] {
            new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(0)))});
            this.xrLabelLocalWork.LocationF = new System.Drawing.PointF(180F, 52F);
            this.xrLabelLocalWork.Name = "xrLabelLocalWork";
            this.xrLabelLocalWork.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLabelLocalWork.SizeF = new System.Drawing.SizeF(520F, 20F);
            this.xrLabelLocalWork.StylePriority.UseFont = false;
            this.xrLabelLocalWork.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabelStartAndEndDates
            // 
            this.xrLabelStartAndEndDates.Font = new DevExpress.Drawing.DXFont("Tahoma", 10F);
            this.xrLabelStartAndEndDates.LocationF = new System.Drawing.PointF(180F, 74F);
            this.xrLabelStartAndEndDates.Name = "xrLabelStartAndEndDates";
            this.xrLabelStartAndEndDates.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLabelStartAndEndDates.SizeF = new System.Drawing.SizeF(520F, 20F);
            this.xrLabelStartAndEndDates.StylePriority.UseFont = false;
            this.xrLabelStartAndEndDates.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabelInitialInformation
            // 
            this.xrLabelInitialInformation.Font = new DevExpress.Drawing.DXFont("Tahoma", 7F, DevExpress.Drawing.DXFontStyle.Regular);
            this.xrLabelInitialInformation.LocationF = new System.Drawing.PointF(2F, 99F);
            this.xrLabelInitialInformation.Name = "xrLabelInitialInformation";
            this.xrLabelInitialInformation.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLabelInitialInformation.SizeF = new System.Drawing.SizeF(520F, 17F);
            this.xrLabelInitialInformation.StylePriority.UseBorders = false;
            this.xrLabelInitialInformation.StylePriority.UseFont = false;
            this.xrLabelInitialInformation.StylePriority.UseTextAlignment = false;
            this.xrLabelInitialInformation.Text = "IMPORTANTE: No caso de TROCA, colocar um circulo à volta da letra e registar a troca no verso - Exemplo: ©";
            this.xrLabelInitialInformation.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPageNrsInfo,
            this.xrLabelDocIdentificationFooter,
            this.xrLabel3,
            this.xrLabelObservations,
            this.xrTableSubtitleFooter});
            this.BottomMargin.HeightF = 294F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrTableSubtitleFooter
            // 
            this.xrTableSubtitleFooter.Name = "xrTableSubtitleFooter";
            this.xrTableSubtitleFooter.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRowFooterSubtitlesTitle,
            this.xrTableRowSubtitleFooter1,
            this.xrTableRowSubtitleFooter2,
            this.xrTableRowSubtitleFooter3,
            this.xrTableRowSubtitleFooter4,
            this.xrTableRowSubtitleFooter5,
            this.xrTableRowSubtitleFooter6,
            this.xrTableRowSubtitleFooter7,
            this.xrTableRowSubtitleFooter8,
            this.xrTableRowSubtitleFooter9});
            this.xrTableSubtitleFooter.SizeF = new System.Drawing.SizeF(650F, 120F);
            this.xrTableSubtitleFooter.LocationF = new System.Drawing.PointF(30F, 45F);
            this.xrTableSubtitleFooter.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTableSubtitleFooter.BorderWidth = 1F;
            // 
            // xrTableRowFooterSubtitlesTitle
            // 
            this.xrTableRowFooterSubtitlesTitle.Name = "xrTableRowFooterSubtitlesTitle";
            this.xrTableRowFooterSubtitlesTitle.Weight = 1D;
            this.xrTableRowFooterSubtitlesTitle.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCellHeadEmployeesData,
            this.xrTableCellHeadSchedulesData});
            this.xrTableRowSubtitleFooter1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCellFooterEmployeesName_1,
            this.xrTableCellFooterEmployeesName1,
            this.xrTableCellFooterScheduleIni1,
            this.xrTableCellFooterScheduleName1,
            this.xrTableCellFooterScheduleHours1,
            this.xrTableCellFooterScheduleWeekdays1});
            this.xrTableRowSubtitleFooter2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCellFooterEmployeesName_2,
            this.xrTableCellFooterEmployeesName2,
            this.xrTableCellFooterScheduleIni2,
            this.xrTableCellFooterScheduleName2,
            this.xrTableCellFooterScheduleHours2,
            this.xrTableCellFooterScheduleWeekdays2});
            this.xrTableRowSubtitleFooter3.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCellFooterEmployeesName_3,
            this.xrTableCellFooterEmployeesName3,
            this.xrTableCellFooterScheduleIni3,
            this.xrTableCellFooterScheduleName3,
            this.xrTableCellFooterScheduleHours3,
            this.xrTableCellFooterScheduleWeekdays3});
            this.xrTableRowSubtitleFooter4.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCellFooterEmployeesName_4,
            this.xrTableCellFooterEmployeesName4,
            this.xrTableCellFooterScheduleIni4,
            this.xrTableCellFooterScheduleName4,
            this.xrTableCellFooterScheduleHours4,
            this.xrTableCellFooterScheduleWeekdays4});
            this.xrTableRowSubtitleFooter5.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCellFooterEmployeesName_5,
            this.xrTableCellFooterEmployeesName5,
            this.xrTableCellFooterScheduleIni5,
            this.xrTableCellFooterScheduleName5,
            this.xrTableCellFooterScheduleHours5,
            this.xrTableCellFooterScheduleWeekdays5});
            this.xrTableRowSubtitleFooter6.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCellFooterEmployeesName_6,
            this.xrTableCellFooterEmployeesName6,
            this.xrTableCellFooterScheduleIni6,
            this.xrTableCellFooterScheduleName6,
            this.xrTableCellFooterScheduleHours6,
            this.xrTableCellFooterScheduleWeekdays6});
            this.xrTableRowSubtitleFooter7.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCellFooterEmployeesName_7,
            this.xrTableCellFooterEmployeesName7,
            this.xrTableCellFooterScheduleIni7,
            this.xrTableCellFooterScheduleName7,
            this.xrTableCellFooterScheduleHours7,
            this.xrTableCellFooterScheduleWeekdays7});
            this.xrTableRowSubtitleFooter8.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCellFooterEmployeesName_8,
            this.xrTableCellFooterEmployeesName8,
            this.xrTableCellFooterScheduleIni8,
            this.xrTableCellFooterScheduleName8,
            this.xrTableCellFooterScheduleHours8,
            this.xrTableCellFooterScheduleWeekdays8});
            this.xrTableRowSubtitleFooter9.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCellFooterEmployeesName_9,
            this.xrTableCellFooterEmployeesName9,
            this.xrTableCellFooterScheduleIni9,
            this.xrTableCellFooterScheduleName9,
            this.xrTableCellFooterScheduleHours9,
            this.xrTableCellFooterScheduleWeekdays9});
            // 
            // xrPageNrsInfo
            // 
            this.xrPageNrsInfo.Font = new DevExpress.Drawing.DXFont("Tahoma", 6.5F, DevExpress.Drawing.DXFontStyle.Regular, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] {
            new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(0)))});
            this.xrPageNrsInfo.Format = "Página {0 } de {1}";
            this.xrPageNrsInfo.LocationF = new System.Drawing.PointF(500F, 190F);
            this.xrPageNrsInfo.Name = "xrPageNrsInfo";
            this.xrPageNrsInfo.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrPageNrsInfo.SizeF = new System.Drawing.SizeF(150F, 15F);
            this.xrPageNrsInfo.StylePriority.UseFont = false;
            this.xrPageNrsInfo.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            // 
            // xrLabelDocIdentificationFooter
            // 
            this.xrLabelDocIdentificationFooter.Angle = 90F;
            this.xrLabelDocIdentificationFooter.Font = new DevExpress.Drawing.DXFont("Tahoma", 6.5F, DevExpress.Drawing.DXFontStyle.Regular, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] {
            new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(0)))});
            this.xrLabelDocIdentificationFooter.Name = "xrLabelDocIdentificationFooter";
            this.xrLabelDocIdentificationFooter.LocationF = new System.Drawing.PointF(0F, 60F);
            this.xrLabelDocIdentificationFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLabelDocIdentificationFooter.SizeF = new System.Drawing.SizeF(40F, 185F);
            this.xrLabelDocIdentificationFooter.Text = "IP.12; Ed.4 \n Arquivo: Operações; 10 anos; Ordem: Serviço/Data";
            // 
            // xrLabel3
            // 
            this.xrLabel3.Font = new DevExpress.Drawing.DXFont("Tahoma", 7F);
            this.xrLabel3.LocationF = new System.Drawing.PointF(500F, 175F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLabel3.SizeF = new System.Drawing.SizeF(150F, 30F);
            this.xrLabel3.StylePriority.UseFont = false;
            this.xrLabel3.Text = "O Responsável ____\\____\\____";
            this.xrLabel3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabelObservations
            // 
            this.xrLabelObservations.Font = new DevExpress.Drawing.DXFont("Tahoma", 7F, DevExpress.Drawing.DXFontStyle.Italic);
            this.xrLabelObservations.LocationF = new System.Drawing.PointF(35F, 175F);
            this.xrLabelObservations.Name = "xrLabelObservations";
            this.xrLabelObservations.Padding = new DevExpress.XtraPrinting.PaddingInfo(30, 0, 5, 5, 100F);
            this.xrLabelObservations.SizeF = new System.Drawing.SizeF(500F, 15F);
            this.xrLabelObservations.StylePriority.UseFont = false;
            this.xrLabelObservations.Text = "Observações: Registo de validação das trocas no verso, pelo Responsável do Serviç" +
    "o em causa.";
            this.xrLabelObservations.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // ScalesToScheduleReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin});
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTableEmployesSchedulesDataText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTableEmployesSchedulesData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}

/*
 * Fills a DevExpress report showing a year of employee schedules, laid out as a grid whose columns
 * each stand for a fixed weekday counted from January 1. The constructor builds the controls and
 * sets their localized captions. The caller must then call AddData with the view model before
 * rendering. AddData applies colors, logo and header text from the logic context's parameters,
 * fills the schedule and reason legends, and labels every weekday header column. It then binds the
 * employee list, grouped by IdEmployee. The field year is set in AddData and read by the header
 * step there, so the day-of-week helpers only give meaningful columns after it is set.
 */
using DevExpress.XtraReports.UI;
using System;
using System.Collections;
using System.Drawing;
using track.application.Interfaces;
using track.application.ReportViewModel;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class EmployeesYearSchedulesXtraReport : XtraReport
    {
        /// <summary>
        /// Source of every display parameter this report reads (logo bytes, holiday, vacation and
        /// weekend colors, custom header text) and of the current user's name; it is set once in
        /// the constructor.
        /// </summary>
        private readonly ILogicContext _logic;
        /// <summary>
        /// Year being printed; AddData copies it from the view model before the weekday header
        /// loop, which passes it to GetDayOfWeekForColumn.
        /// </summary>
        private int year;
        /// <summary>
        /// Localized month names built in AddData, where index 0 is January and index 11 is
        /// December.
        /// </summary>
        private ArrayList months;

        private XRTableCell[] dayNumberCells;

        private System.ComponentModel.IContainer components;
        private XRTableCell xrTableCellDayValue24;
        private XRTableCell xrTableCellDay33;
        private XRTableCell xrTableCellDay29;
        private XRTableCell xrTableCellDayWeek19;
        private XRTableCell xrTableCellLegendHours6;
        private XRTableCell xrTableCellLegendText3;
        private XRLabel xrLabel5;
        private XRTableCell xrTableCell46;
        private XRTableCell xrTableCellDayValue31;
        private XRTableCell xrTableCellDayValue26;
        private XRTableCell xrTableCellDayWeek3;
        private XRTableCell xrTableCellDayValue9;
        private XRTableCell xrTableCell48;
        private XRTableCell xrTableCell42;
        private XRTableCell xrTableCellDayWeek13;
        private XRTableCell xrTableCellDay26;
        private XRTableCell xrTableCellDayWeek18;
        private XRLabel xrLabel_report;
        private XRTableCell xrTableCell52;
        private XRTableCell xrTableCellDay28;
        private XRTableCell xrTableCellDayWeek2;
        private XRTableCell xrTableCellDayValue37;
        private XRTableCell xrTableCellDayValue17;
        private XRTableCell xrTableCellDayWeek12;
        private XRTableCell xrTableCellDayValue1;
        private XRTableCell xrTableCell67;
        private XRTableCell xrTableCell58;
        private XRTableCell xrTableCellDayWeek16;
        private XRTableCell xrTableCellDayWeek6;
        private XRTableCell xrTableCell62;
        private XRTableCell xrTableCellDayValue18;
        private XRPictureBox xrPictureBox1;
        private XRTableCell xrTableCellDayWeek30;
        private XRTableCell xrTableCellDay5;
        private XRTableCell xrTableCellDayWeek36;
        private XRLabel xrLabelEmployee;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCellDay31;
        private PageHeaderBand PageHeader;
        private XRPictureBox xrPictureBox3;
        private XRLabel xrLabelReportTitle;
        private XRTableCell xrTableCellDayValue33;
        private XRTableCell xrTableCellDayValue35;
        private XRTableCell xrTableCellLegendHours8;
        private XRTableCell xrTableCellDay34;
        private XRTableCell xrTableCell38;
        private XRTableCell xrTableCellDayWeek33;
        private XRTableCell xrTableCellLegendText8;
        private XRTableCell xrTableCell37;
        private XRTableCell xrTableCellDayValue21;
        private XRTable xrTable1;
        private XRTableRow xrTableRowValueMonth;
        private XRTableCell xrTableCell44;
        private XRTableCell xrTableCellDayWeek26;
        private XRTableCell xrTableCellDayValue13;
        private DetailBand Detail;
        private XRTable xrTable3;
        private XRTableRow xrTableRowValuesUp;
        private XRTableCell xrTableCellDayValue2;
        private XRTableCell xrTableCellDayValue3;
        private XRTableCell xrTableCellDayValue4;
        private XRTableCell xrTableCellDayValue5;
        private XRTableCell xrTableCellDayValue6;
        private XRTableCell xrTableCellDayValue7;
        private XRTableCell xrTableCellDayValue8;
        private XRTableCell xrTableCellDayValue10;
        private XRTableCell xrTableCellDayValue11;
        private XRTableCell xrTableCellDayValue12;
        private XRTableCell xrTableCellDayValue14;
        private XRTableCell xrTableCellDayValue15;
        private XRTableCell xrTableCellDayValue16;
        private XRTableCell xrTableCellDayValue19;
        private XRTableCell xrTableCellDayValue20;
        private XRTableCell xrTableCellDayValue22;
        private XRTableCell xrTableCellDayValue23;
        private XRTableCell xrTableCellDayValue25;
        private XRTableCell xrTableCellDayValue27;
        private XRTableCell xrTableCellDayValue28;
        private XRTableCell xrTableCellDayValue29;
        private XRTableCell xrTableCellDayValue30;
        private XRTableCell xrTableCellDayValue32;
        private XRTableCell xrTableCellDayValue34;
        private XRTableCell xrTableCellDayValue36;
        private XRTableRow xrTableRowValuesDown;
        private XRTableCell xrTableCellDay1;
        private XRTableCell xrTableCellDay2;
        private XRTableCell xrTableCellDay3;
        private XRTableCell xrTableCellDay4;
        private XRTableCell xrTableCellDay6;
        private XRTableCell xrTableCellDay7;
        private XRTableCell xrTableCellDay8;
        private XRTableCell xrTableCellDay9;
        private XRTableCell xrTableCellDay10;
        private XRTableCell xrTableCellDay11;
        private XRTableCell xrTableCellDay12;
        private XRTableCell xrTableCellDay13;
        private XRTableCell xrTableCellDay14;
        private XRTableCell xrTableCellDay15;
        private XRTableCell xrTableCellDay16;
        private XRTableCell xrTableCellDay17;
        private XRTableCell xrTableCellDay18;
        private XRTableCell xrTableCellDay19;
        private XRTableCell xrTableCellDay20;
        private XRTableCell xrTableCellDay21;
        private XRTableCell xrTableCellDay22;
        private XRTableCell xrTableCellDay23;
        private XRTableCell xrTableCellDay24;
        private XRTableCell xrTableCellDay25;
        private XRTableCell xrTableCellDay27;
        private XRTableCell xrTableCellDay30;
        private XRTableCell xrTableCellDay32;
        private XRTableCell xrTableCellDay35;
        private XRTableCell xrTableCellDay36;
        private XRTableCell xrTableCellDay37;
        private XRTableRow xrTableRowHeader;
        private XRTableCell xrTableCellHeaderMonth;
        private XRTableCell xrTableCellDayWeek1;
        private XRTableCell xrTableCellDayWeek4;
        private XRTableCell xrTableCellDayWeek5;
        private XRTableCell xrTableCellDayWeek7;
        private XRTableCell xrTableCellDayWeek8;
        private XRTableCell xrTableCellDayWeek9;
        private XRTableCell xrTableCellDayWeek10;
        private XRTableCell xrTableCellDayWeek11;
        private XRTableCell xrTableCellDayWeek14;
        private XRTableCell xrTableCellDayWeek15;
        private XRTableCell xrTableCellDayWeek17;
        private XRTableCell xrTableCellDayWeek20;
        private XRTableCell xrTableCellDayWeek21;
        private XRTableCell xrTableCellDayWeek22;
        private XRTableCell xrTableCellDayWeek23;
        private XRTableCell xrTableCellDayWeek24;
        private XRTableCell xrTableCellDayWeek25;
        private XRTableCell xrTableCellDayWeek27;
        private XRTableCell xrTableCellDayWeek28;
        private XRTableCell xrTableCellDayWeek29;
        private XRTableCell xrTableCellDayWeek31;
        private XRTableCell xrTableCellDayWeek32;
        private XRTableCell xrTableCellDayWeek34;
        private XRTableCell xrTableCellDayWeek35;
        private XRTableCell xrTableCellDayWeek37;
        private XRTableCell xrTableCellLegendText9;
        private XRPageInfo xrPageInfo;
        private XRTableRow xrTableRowHoursLegend;
        private XRTableCell xrTableCellLegendHours1;
        private XRTableCell xrTableCell50;
        private XRTableCell xrTableCellLegendHours2;
        private XRTableCell xrTableCellLegendHours3;
        private XRTableCell xrTableCell54;
        private XRTableCell xrTableCellLegendHours4;
        private XRTableCell xrTableCell56;
        private XRTableCell xrTableCellLegendHours5;
        private XRTableCell xrTableCell60;
        private XRTableCell xrTableCellLegendHours7;
        private XRTableCell xrTableCell64;
        private XRTableCell xrTableCellLegendHours9;
        private XRTableRow xrTableRowLegend;
        private XRTableCell xrTableCellLegendText1;
        private XRTableCell xrTableCellLegendText2;
        private XRTableCell xrTableCell41;
        private XRTableCell xrTableCellLegendText4;
        private XRTableCell xrTableCell43;
        private XRTableCell xrTableCellLegendText5;
        private XRTableCell xrTableCellLegendText6;
        private XRTableCell xrTableCell45;
        private XRTableCell xrTableCellLegendText7;
        private XRTableCell xrTableCell47;
        private XRTable xrTableLegendFHA;
        private XRTableRow xrTableRowHeaderLegend;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell66;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell68;
        private XRLine xrLine3;
        private XRLine xrLine2;
        private XRTable xrTableLegend;
        private XRLabel xrLabelYear;
        private TopMarginBand TopMargin;
        private XRLabel xrLabel3;
        private BottomMarginBand BottomMargin;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel6;
        private XRTable xrTable2;
        private XRPageInfo xrPageInfo1;
        private XRControlStyle xrControlStyle1;
        private XRLabel xrLabel_DateHour;
        private XRLabel xrLabelUsername;
        private GroupFooterBand GroupFooter1;
        private PageFooterBand PageFooter;
        private XRTableCell xrTableCellMonth;
        private XRRichText xrRichTextCustomText;
        private XRLabel xrLabel1;
        private XRLabel xrLabel2;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell2;
        private XRTableRow xrTableRowReasons1;
        private XRTableCell xrTableCell3;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCell10;
        private XRTableCell xrTableCell11;
        private XRTableCell xrTableCell12;
        private XRTableCell xrTableCell13;
        private XRTableCell xrTableCell14;
        private XRTableCell xrTableCell15;
        private XRTableCell xrTableCell16;
        private XRTableCell xrTableCell17;
        private XRTableCell xrTableCell18;
        private XRTableCell xrTableCell19;
        private XRTableCell xrTableCell20;
        private XRTableCell xrTableCell21;
        private XRTableCell xrTableCell22;
        private XRTableCell xrTableCell23;
        private XRTableCell xrTableCell24;
        private XRTableRow xrTableRowReasons2;
        private XRTableCell xrTableCell25;
        private XRTableCell xrTableCell26;
        private XRTableCell xrTableCell27;
        private XRTableCell xrTableCell28;
        private XRTableCell xrTableCell29;
        private XRTableCell xrTableCell30;
        private XRTableCell xrTableCell31;
        private XRTableCell xrTableCell32;
        private XRTableCell xrTableCell33;
        private XRTableCell xrTableCell34;
        private XRTableCell xrTableCell35;
        private XRTableCell xrTableCell36;
        private XRTableCell xrTableCell39;
        private XRTableCell xrTableCell40;
        private XRTableCell xrTableCell49;
        private XRTableCell xrTableCell51;
        private XRTableCell xrTableCell53;
        private XRTableCell xrTableCell55;

        /// <summary>
        /// Takes the logic context but reads nothing from it here; all data-dependent work waits
        /// for AddData.
        /// </summary>
        public EmployeesYearSchedulesXtraReport(ILogicContext logic)
        {
            // InitializeComponent must come first, because InitializeLanguageResource dereferences
            // the designer control fields and they must already exist.
            InitializeComponent();
            InitializeLanguageResource();
            _logic = logic;
        }

        #region Initializations
        /// <summary>
        /// Writes only static, culture-dependent captions and needs no report data, so it can run
        /// again later to refresh the labels for a different UI culture; label captions get a
        /// trailing colon appended.
        /// </summary>
        public void InitializeLanguageResource()
        {
            xrLabelReportTitle.Text = Resx.AnnualScale;
            xrTableCellDay2.Text = Resx.Year + ":";
            xrLabel6.Text = Resx.Employee + ":";
            xrTableCell5.Text = Resx.Subtitle + ":";
            xrTableCell66.Text = Resx.Holiday;
            xrTableCell67.Text = Resx.OnVacation;
            xrTableCell68.Text = Resx.InAbsence;
            xrLabel_report.Text = Resx.Report;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel5.Text = Resx.User + ":";
            // ToUpper follows the current culture's casing rules, which matches the culture the
            // resource strings were resolved in.
            xrTableCellHeaderMonth.Text = Resx.Month.ToUpper();
            // XRPageInfo uses this as a format string and fills in the page number and page count
            // when the report is rendered.
            xrPageInfo.Format = Resx.Page0Of1;
        }

        /// <summary>
        /// Reads the branding parameters, then fills the legends and the weekday header, and
        /// finally binds the employees as the data source. The steps inside the try block log any
        /// failure and swallow it, so the report still renders with whatever had been filled in up
        /// to that point.
        /// </summary>
        public void AddData(ScheduleByYearReportViewModel result, bool brandConfig)
        {
            // The logo is loaded when brandConfig is true, or else only when the parameters hold a
            // non-empty byte array; otherwise the picture box keeps its design-time image.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
            {
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);
            }

            // ColorTranslator.FromHtml accepts strings such as "#RRGGBB" or named colors. These
            // calls run before the try block, so an unparsable color string throws to the caller
            // instead of being logged.
            xrTableCell6.BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.HolidaysBackColor);
            xrTableCell6.ForeColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.HolidaysTextColor);
            xrTableCell7.BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsBackColor);
            xrTableCell7.ForeColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsTextColor);
            // This cell takes the same vacation colors as xrTableCell7, so both show one color
            // pair.
            xrTableCell1.BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsBackColor);
            xrTableCell1.ForeColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsTextColor);
            // Turns the plain-text markers into HTML tags before assigning the Html property. For
            // example, "Hi %b%Ana%b2%\nBye" becomes "Hi <b>Ana</b><br>Bye". Both a real newline
            // and %br% map to a line break, and each marker ending in 2 closes its tag.
            xrRichTextCustomText.Html = _logic.Parameters.ParametersDto.CustomReportHeaderText.Replace("\n", "<br>").Replace("%br%", "<br>")
                                                                               .Replace("%b%", "<b>").Replace("%b2%", "</b>")
                                                                               .Replace("%i%", "<i>").Replace("%i2%", "</i>")
                                                                               .Replace("%u%", "<u>").Replace("%u2%", "</u>");
            // Rebuilds the font at 10 points while keeping the current family and style, since
            // DXFont size is set through the constructor.
            xrRichTextCustomText.Font = new DevExpress.Drawing.DXFont(xrRichTextCustomText.Font.Name, 10, xrRichTextCustomText.Font.Style);

            // Everything from here to the data binding is inside the try block; an exception skips
            // all later steps, including setting DataSource.
            try
            {
                // A new list is built on every call, so a repeated AddData call does not append a
                // second set of months.
                months = new ArrayList();
                months.Add(Resx.January);
                months.Add(Resx.February);
                months.Add(Resx.March);
                months.Add(Resx.April);
                months.Add(Resx.May);
                months.Add(Resx.June);
                months.Add(Resx.July);
                months.Add(Resx.August);
                months.Add(Resx.September);
                months.Add(Resx.October);
                months.Add(Resx.November);
                months.Add(Resx.December);

                xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
                xrLabelYear.Text = result.Year.ToString();
                // Must be set before the weekday header loop below, which computes each column's
                // weekday from this value.
                year = result.Year;

                // Llenar Horarios y Leyenda
                int cellIndex = 0;
                // Shows at most 9 schedules, and each takes two adjacent legend cells: the
                // abbreviation in the schedule's colors at the even index, then the name at the
                // next index. For the third schedule (i = 2), cellIndex is 4, so the abbreviation
                // goes to cell 4 and the name goes to cell 5.
                for (int i = 0; i < result.Schedules.Count && i < 9; i++)
                {
                    if (cellIndex < xrTableRowLegend.Cells.Count)
                    {
                        var schedule = result.Schedules[i];
                        xrTableRowLegend.Cells[cellIndex].Text = schedule.Abbreviation;
                        xrTableRowLegend.Cells[cellIndex].BackColor = ColorTranslator.FromHtml(schedule.BackgroundColor);
                        xrTableRowLegend.Cells[cellIndex].ForeColor = ColorTranslator.FromHtml(schedule.ForegroundColor);
                        xrTableRowLegend.Cells[cellIndex + 1].Text = schedule.Name;
                        // The hours row shares the legend row's column layout, so the entry/exit
                        // description sits under the schedule name at the odd index, not under the
                        // abbreviation.
                        xrTableRowHoursLegend.Cells[cellIndex + 1].Text = schedule.EntryExitDescription;
                        cellIndex += 2;
                    }
                }

                // Llenar Razones
                cellIndex = 0;
                // Shows at most 18 reasons across two rows, two cells per reason. The first row
                // fills while cellIndex is inside its cell count, and later reasons move to the
                // second row. If neither row has room, cellIndex stops advancing and the remaining
                // reasons are skipped.
                for (int i = 0; i < result.Reasons.Count && i < 18; i++)
                {
                    var reason = result.Reasons[i];
                    if (cellIndex < xrTableRowReasons1.Cells.Count)
                    {
                        xrTableRowReasons1.Cells[cellIndex].Text = reason.Abbreviation;
                        xrTableRowReasons1.Cells[cellIndex].BackColor = ColorTranslator.FromHtml(reason.BackgroundColor);
                        xrTableRowReasons1.Cells[cellIndex].ForeColor = ColorTranslator.FromHtml(reason.ForegroundColor);
                        xrTableRowReasons1.Cells[cellIndex + 1].Text = reason.Name;
                        cellIndex += 2;
                    }
                    else if ((cellIndex - 18) < xrTableRowReasons2.Cells.Count)
                    {
                        // The fixed offset of 18 maps cellIndex into the second row. For example,
                        // when the first row has 18 cells, the eleventh reason has cellIndex 20
                        // and lands in cells 2 and 3 of the second row.
                        xrTableRowReasons2.Cells[cellIndex - 18].Text = reason.Abbreviation;
                        xrTableRowReasons2.Cells[cellIndex - 18].BackColor = ColorTranslator.FromHtml(reason.BackgroundColor);
                        xrTableRowReasons2.Cells[cellIndex - 18].ForeColor = ColorTranslator.FromHtml(reason.ForegroundColor);
                        xrTableRowReasons2.Cells[cellIndex - 18 + 1].Text = reason.Name;
                        cellIndex += 2;
                    }
                }
                // Llenar Cabecera de los Días de la Semana
                for (int colIndex = 1; colIndex < xrTableRowHeader.Cells.Count; colIndex++)
                {
                    // The loop starts at column 1 and leaves column 0 unchanged; each later column
                    // gets a weekday label computed from January 1 of year.
                    var cell = xrTableRowHeader.Cells[colIndex];
                    var dow = GetDayOfWeekForColumn(year, colIndex);
                    cell.Text = GetResxForDayOfWeek(dow);
                    // Only Saturday and Sunday columns are recolored; other header cells keep
                    // their design-time colors.
                    if (dow == DayOfWeek.Saturday || dow == DayOfWeek.Sunday)
                    {
                        cell.BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        cell.ForeColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsTextColor);
                    }
                }

                // The group header repeats once per distinct IdEmployee value in the bound rows.
                // Each call adds another GroupField, so calling AddData twice on one instance
                // leaves two identical grouping levels.
                GroupField field = new GroupField() { FieldName = "IdEmployee" };
                GroupHeader1.GroupFields.Add(field);
                // Setting the data source is the last step, so it happens only when no earlier
                // step in the try block threw.
                DataSource = result.Employees;
            }
            catch (Exception e)
            {
                // The error is logged with an empty message and not rethrown, so the caller cannot
                // tell that the report is incomplete.
                AppLog.Log.Error("", e);
            }
        }

        /// <summary>
        /// Column 1 is always the weekday of January 1, and each later column moves one day
        /// forward, wrapping after Saturday. If January 1 is a Monday (value 1), column 7 gives (1
        /// + 6) % 7 = 0, which is Sunday.
        /// </summary>
        private DayOfWeek GetDayOfWeekForColumn(int year, int columnIndex)
        {
            DateTime baseDate = new DateTime(year, 1, 1);
            // The sum is never negative for columnIndex of 1 or more, so the modulo always yields
            // 0 to 6, a valid DayOfWeek value.
            return (DayOfWeek)(((int)baseDate.DayOfWeek + (columnIndex - 1)) % 7);
        }

        /// <summary>
        /// Maps a weekday to its localized three-letter form; the default branch returns an empty
        /// string only for a value outside 0 to 6, which GetDayOfWeekForColumn never produces.
        /// </summary>
        private string GetResxForDayOfWeek(DayOfWeek dow)
        {
            switch (dow)
            {
                case DayOfWeek.Monday: return Resx.Monday3;
                case DayOfWeek.Tuesday: return Resx.Tuesday3;
                case DayOfWeek.Wednesday: return Resx.Wednesday3;
                case DayOfWeek.Thursday: return Resx.Thursday3;
                case DayOfWeek.Friday: return Resx.Friday3;
                case DayOfWeek.Saturday: return Resx.Saturday3;
                case DayOfWeek.Sunday: return Resx.Sunday3;
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Returns the column in which day 1 of the given month falls, using the same layout as
        /// GetDayOfWeekForColumn, so that column's header shows that date's weekday. January always
        /// returns 1. A month outside 1 to 12 makes the DateTime constructor throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private int GetStartColumnForMonth(int year, int month)
        {
            DateTime firstOfYear = new DateTime(year, 1, 1);
            DateTime firstOfMonth = new DateTime(year, month, 1);

            int dowFirstOfYear = (int)firstOfYear.DayOfWeek;
            // Adding 7 keeps the difference non-negative, because C# % can return a negative
            // result. For example, if January 1 is a Wednesday (3) and March 1 is a Saturday (6),
            // the result is (6 - 3 + 7) % 7 + 1 = 4, and column 4's header is (3 + 3) % 7 = 6,
            // Saturday.
            return (((int)firstOfMonth.DayOfWeek - dowFirstOfYear + 7) % 7) + 1;
        }
        #endregion
    }
}

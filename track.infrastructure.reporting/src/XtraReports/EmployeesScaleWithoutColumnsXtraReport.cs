/*
 * Builds a printable staff schedule grid with one column per day of a date range of up to 31 days,
 * one row per data row, and number, name and hour-total cells around it. The constructor maps the
 * day-number header cells, weekday header cells and per-day value cells into three parallel lists
 * by position. addData fills the headers from the range, drops the unused trailing columns and
 * binds the DataTable as the report source. While printing, PaintCells colors each day value cell
 * from its text, the schedule legend, holidays and weekends, and the name cell is grayed for rows
 * whose first column is "0". addData must run before printing, because PaintCells reads the stored
 * table, the legend and the start date written into a label.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using track.application.Interfaces;
using track.application.ViewModels;
using System.Collections.Generic;
using track.resources.Resources.Localization;
using DevExpress.XtraReports.UI;
using System.Linq;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class EmployeesScaleWithoutColumnsXtraReport : XtraReport
    {
        /// <summary>
        /// Supplies the parameters (colors, logo, number setting), the current user, and the
        /// holiday and cell-color lookups used during printing.
        /// </summary>
        private readonly ILogicContext _logic;
        /// <summary>
        /// Parallel lists of 31 cells each: index k holds the day-number header, weekday header and
        /// value cell for the (k+1)-th day of the range; being ArrayLists, every read casts back to
        /// XRTableCell.
        /// </summary>
        private readonly ArrayList daysNumbers, daysOfWeeks, daysValues;
        /// <summary>
        /// Legend of schedule abbreviations with their background and text colors; addData replaces
        /// it and never leaves it null.
        /// </summary>
        private IList<ScheduleDisplayItem> scheduleDisplayList;
        /// <summary>
        /// The table bound as DataSource, kept so PaintCells can read the idEmployee of the row
        /// being printed through CurrentRowIndex.
        /// </summary>
        private DataTable dtResult;
        private IContainer components;
        private DetailBand Detail;
        private PageHeaderBand PageHeader;
        private TopMarginBand TopMargin;
        private XRTable xrTableFixed;
        private XRTableRow xrTableRow6;
        private XRTableCell xrTableCell72;
        private XRTableRow xrTableRow7;
        private XRTableCell xrTableCell74;
        private XRTableCell xrTableCell75;
        private XRTableCell xrTableCellDay1;
        private XRTableCell xrTableCellDay2;
        private XRTableCell xrTableCellDay3;
        private XRTableCell xrTableCellDay4;
        private XRTableCell xrTableCellDay5;
        private XRTableCell xrTableCellDay6;
        private XRTableCell xrTableCellDay7;
        private XRTableCell xrTableCellDay8;
        private XRTableCell xrTableCellDay16;
        private XRTableCell xrTableCellDayWeek1;
        private XRTableCell xrTableCellDayWeek2;
        private XRTableCell xrTableCellDayWeek3;
        private XRTableCell xrTableCellDayWeek4;
        private XRTableCell xrTableCellDayWeek5;
        private XRTableCell xrTableCellDayWeek6;
        private XRTableCell xrTableCellDayWeek7;
        private XRTableCell xrTableCellDayWeek8;
        private XRTableCell xrTableCellDayWeek16;
        private XRTableCell xrTableCellDay9;
        private XRTableCell xrTableCellDay10;
        private XRTableCell xrTableCellDay11;
        private XRTableCell xrTableCellDay12;
        private XRTableCell xrTableCellDay13;
        private XRTableCell xrTableCellDay14;
        private XRTableCell xrTableCellDay15;
        private XRTableCell xrTableCellDay17;
        private XRTableCell xrTableCellDay18;
        private XRTableCell xrTableCellDay19;
        private XRTableCell xrTableCellDay20;
        private XRTableCell xrTableCellDay21;
        private XRTableCell xrTableCellDay22;
        private XRTableCell xrTableCellDay23;
        private XRTableCell xrTableCellDay24;
        private XRTableCell xrTableCellDay25;
        private XRTableCell xrTableCellDay26;
        private XRTableCell xrTableCellDay27;
        private XRTableCell xrTableCellDay31;
        private XRTableCell xrTableCellDayWeek9;
        private XRTableCell xrTableCellDayWeek10;
        private XRTableCell xrTableCellDayWeek11;
        private XRTableCell xrTableCellDayWeek12;
        private XRTableCell xrTableCellDayWeek13;
        private XRTableCell xrTableCellDayWeek14;
        private XRTableCell xrTableCellDayWeek15;
        private XRTableCell xrTableCellDayWeek17;
        private XRTableCell xrTableCellDayWeek18;
        private XRTableCell xrTableCellDayWeek19;
        private XRTableCell xrTableCellDayWeek20;
        private XRTableCell xrTableCellDayWeek21;
        private XRTableCell xrTableCellDayWeek22;
        private XRTableCell xrTableCellDayWeek23;
        private XRTableCell xrTableCellDayWeek24;
        private XRTableCell xrTableCellDayWeek25;
        private XRTableCell xrTableCellDayWeek26;
        private XRTableCell xrTableCellDayWeek27;
        private XRTableCell xrTableCellDayWeek28;
        private XRTableCell xrTableCellDayWeek29;
        private XRTableCell xrTableCellDayWeek30;
        private XRTableCell xrTableCellDayWeek31;
        private XRTableCell xrTableCellDay28;
        private XRTableCell xrTableCellDay29;
        private XRTableCell xrTableCellDay30;
        private XRTableCell xrTableCell205;
        private XRTable xrTable1;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCellNumber;
        private XRTableCell xrTableCellName;
        private XRTableCell xrTableCellDayValue1;
        private XRTableCell xrTableCellDayValue2;
        private XRTableCell xrTableCellDayValue3;
        private XRTableCell xrTableCellDayValue4;
        private XRTableCell xrTableCellDayValue5;
        private XRTableCell xrTableCellDayValue6;
        private XRTableCell xrTableCellDayValue7;
        private XRTableCell xrTableCellDayValue8;
        private XRTableCell xrTableCellDayValue9;
        private XRTableCell xrTableCellDayValue10;
        private XRTableCell xrTableCellDayValue11;
        private XRTableCell xrTableCellDayValue12;
        private XRTableCell xrTableCellDayValue13;
        private XRTableCell xrTableCellDayValue14;
        private XRTableCell xrTableCellDayValue15;
        private XRTableCell xrTableCellDayValue16;
        private XRTableCell xrTableCellDayValue17;
        private XRTableCell xrTableCellDayValue18;
        private XRTableCell xrTableCellDayValue19;
        private XRTableCell xrTableCellDayValue20;
        private XRTableCell xrTableCellDayValue21;
        private XRTableCell xrTableCellDayValue22;
        private XRTableCell xrTableCellDayValue23;
        private XRTableCell xrTableCellDayValue24;
        private XRTableCell xrTableCellDayValue25;
        private XRTableCell xrTableCellDayValue26;
        private XRTableCell xrTableCellDayValue27;
        private XRTableCell xrTableCellDayValue28;
        private XRTableCell xrTableCellDayValue29;
        private XRTableCell xrTableCellDayValue30;
        private XRTableCell xrTableCellDayValue31;
        private BottomMarginBand BottomMargin;
        private ReportHeaderBand ReportHeader;
        private XRControlStyle xrControlStyle1;
        private XRPictureBox xrPictureBox1;
        public XRLabel xrLabel_report;
        public XRLabel xrLabelReportTitle;
        private XRPictureBox xrPictureBox3;
        private XRLabel xrLabelStartDate;
        private XRLabel xrLabel12;
        private XRLabel xrLabelStopDate;
        private XRPageInfo xrPageInfo;
        private XRLine xrLine3;
        private XRLabel xrLabel2;
        private XRLine xrLine2;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabelUsername;
        private XRLabel xrLabel_DateHour;
        private ReportFooterBand ReportFooter;
        private XRTableCell xrTableCellCompensationHours;
        private XRTableCell xrTableCell11;
        private XRTableCell xrTableCell12;
        private XRTableCell xrTableCell17;
        private XRTableCell xrTableCell18;
        private XRTableCell xrTableCell13;
        private XRTableCell xrTableCell15;
        private XRTableCell xrTableCell14;
        private XRTableCell xrTableCell16;
        private XRLabel xrLabel3;
        private XRLabel xrLabelService;
        private XRLabel xrLabelObservations;
        private XRLabel xrLabel1;
        private PageFooterBand PageFooter;
        /// <summary>
        /// The logic context must not be null, because its parameters are dereferenced before the
        /// constructor returns.
        /// </summary>
        public EmployeesScaleWithoutColumnsXtraReport(ILogicContext logic)
        {
            InitializeComponent();
            InitializeLanguageResource();
            daysNumbers = new ArrayList();
            daysOfWeeks = new ArrayList();
            daysValues = new ArrayList();
            // LoadInitialData reads only the cell fields, so it does not need _logic yet.
            LoadInitialData();
            _logic = logic;
            scheduleDisplayList = new List<ScheduleDisplayItem>();
            // With this setting the number cell is bound to the rhEmployeeNumber data field
            // through the report's bracket expression syntax.
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
            {
                xrTableCellNumber.Text = "[rhEmployeeNumber]";
            }
        }

        /// <summary>
        /// Sets the localized captions of the name header and of the hours (+), hours (-) and total
        /// cells.
        /// </summary>
        public void InitializeLanguageResource()
        {
            xrTableCell75.Text = Resx.Name;
            xrLabelReportTitle.Text = Resx.ServiceScales;
            xrTableCell11.Text = Resx.Hours + " (+)";
            xrTableCell13.Text = Resx.Hours + " (-)";
            xrTableCell15.Text = Resx.Total;
        }

        /// <summary>
        /// The n-th Add on each list must be the cell for day n, because addData and PaintCells
        /// address cells only by position, and PaintCells derives that position from the value
        /// cell's name.
        /// </summary>
        private void LoadInitialData()
        {
            daysNumbers.Add(xrTableCellDay1);
            daysNumbers.Add(xrTableCellDay2);
            daysNumbers.Add(xrTableCellDay3);
            daysNumbers.Add(xrTableCellDay4);
            daysNumbers.Add(xrTableCellDay5);
            daysNumbers.Add(xrTableCellDay6);
            daysNumbers.Add(xrTableCellDay7);
            daysNumbers.Add(xrTableCellDay8);
            daysNumbers.Add(xrTableCellDay9);
            daysNumbers.Add(xrTableCellDay10);
            daysNumbers.Add(xrTableCellDay11);
            daysNumbers.Add(xrTableCellDay12);
            daysNumbers.Add(xrTableCellDay13);
            daysNumbers.Add(xrTableCellDay14);
            daysNumbers.Add(xrTableCellDay15);
            daysNumbers.Add(xrTableCellDay16);
            daysNumbers.Add(xrTableCellDay17);
            daysNumbers.Add(xrTableCellDay18);
            daysNumbers.Add(xrTableCellDay19);
            daysNumbers.Add(xrTableCellDay20);
            daysNumbers.Add(xrTableCellDay21);
            daysNumbers.Add(xrTableCellDay22);
            daysNumbers.Add(xrTableCellDay23);
            daysNumbers.Add(xrTableCellDay24);
            daysNumbers.Add(xrTableCellDay25);
            daysNumbers.Add(xrTableCellDay26);
            daysNumbers.Add(xrTableCellDay27);
            daysNumbers.Add(xrTableCellDay28);
            daysNumbers.Add(xrTableCellDay29);
            daysNumbers.Add(xrTableCellDay30);
            daysNumbers.Add(xrTableCellDay31);
            daysOfWeeks.Add(xrTableCellDayWeek1);
            daysOfWeeks.Add(xrTableCellDayWeek2);
            daysOfWeeks.Add(xrTableCellDayWeek3);
            daysOfWeeks.Add(xrTableCellDayWeek4);
            daysOfWeeks.Add(xrTableCellDayWeek5);
            daysOfWeeks.Add(xrTableCellDayWeek6);
            daysOfWeeks.Add(xrTableCellDayWeek7);
            daysOfWeeks.Add(xrTableCellDayWeek8);
            daysOfWeeks.Add(xrTableCellDayWeek9);
            daysOfWeeks.Add(xrTableCellDayWeek10);
            daysOfWeeks.Add(xrTableCellDayWeek11);
            daysOfWeeks.Add(xrTableCellDayWeek12);
            daysOfWeeks.Add(xrTableCellDayWeek13);
            daysOfWeeks.Add(xrTableCellDayWeek14);
            daysOfWeeks.Add(xrTableCellDayWeek15);
            daysOfWeeks.Add(xrTableCellDayWeek16);
            daysOfWeeks.Add(xrTableCellDayWeek17);
            daysOfWeeks.Add(xrTableCellDayWeek18);
            daysOfWeeks.Add(xrTableCellDayWeek19);
            daysOfWeeks.Add(xrTableCellDayWeek20);
            daysOfWeeks.Add(xrTableCellDayWeek21);
            daysOfWeeks.Add(xrTableCellDayWeek22);
            daysOfWeeks.Add(xrTableCellDayWeek23);
            daysOfWeeks.Add(xrTableCellDayWeek24);
            daysOfWeeks.Add(xrTableCellDayWeek25);
            daysOfWeeks.Add(xrTableCellDayWeek26);
            daysOfWeeks.Add(xrTableCellDayWeek27);
            daysOfWeeks.Add(xrTableCellDayWeek28);
            daysOfWeeks.Add(xrTableCellDayWeek29);
            daysOfWeeks.Add(xrTableCellDayWeek30);
            daysOfWeeks.Add(xrTableCellDayWeek31);
            daysValues.Add(xrTableCellDayValue1);
            daysValues.Add(xrTableCellDayValue2);
            daysValues.Add(xrTableCellDayValue3);
            daysValues.Add(xrTableCellDayValue4);
            daysValues.Add(xrTableCellDayValue5);
            daysValues.Add(xrTableCellDayValue6);
            daysValues.Add(xrTableCellDayValue7);
            daysValues.Add(xrTableCellDayValue8);
            daysValues.Add(xrTableCellDayValue9);
            daysValues.Add(xrTableCellDayValue10);
            daysValues.Add(xrTableCellDayValue11);
            daysValues.Add(xrTableCellDayValue12);
            daysValues.Add(xrTableCellDayValue13);
            daysValues.Add(xrTableCellDayValue14);
            daysValues.Add(xrTableCellDayValue15);
            daysValues.Add(xrTableCellDayValue16);
            daysValues.Add(xrTableCellDayValue17);
            daysValues.Add(xrTableCellDayValue18);
            daysValues.Add(xrTableCellDayValue19);
            daysValues.Add(xrTableCellDayValue20);
            daysValues.Add(xrTableCellDayValue21);
            daysValues.Add(xrTableCellDayValue22);
            daysValues.Add(xrTableCellDayValue23);
            daysValues.Add(xrTableCellDayValue24);
            daysValues.Add(xrTableCellDayValue25);
            daysValues.Add(xrTableCellDayValue26);
            daysValues.Add(xrTableCellDayValue27);
            daysValues.Add(xrTableCellDayValue28);
            daysValues.Add(xrTableCellDayValue29);
            daysValues.Add(xrTableCellDayValue30);
            daysValues.Add(xrTableCellDayValue31);
        }

        /// <summary>
        /// Fills the header rows for the range, writes the start and stop dates into labels,
        /// removes unused day columns and binds the data. The loop supports at most 31 days; a
        /// longer range indexes past the 31-cell lists and the ArrayList indexer throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void addData(string serviceName, string observations, DataTable data, IList<ScheduleDisplayItem> scheduleDisplayList, DateTime startDate, DateTime stopDate, bool brandConfig)
        {
            // The logo is loaded either when brandConfig is set or when logo bytes are present.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
            {
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);
            }
            xrLabelService.Text = serviceName;
            xrLabelObservations.Text = observations;
            // The parameter shadows the field, hence this.; a null list becomes empty so
            // PaintCells can always query it.
            this.scheduleDisplayList = scheduleDisplayList ?? new List<ScheduleDisplayItem>();

            dtResult = data;
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // These labels hold state: PaintCells parses the start date back with the same
            // dd-MM-yyyy format, so changing the format here requires changing it there too.
            xrLabelStartDate.Text = startDate.ToString("dd-MM-yyyy");
            xrLabelStopDate.Text = stopDate.ToString("dd-MM-yyyy");
            DateTime day1 = startDate;
            // i is the 0-based column index and advances together with day1, one column per date,
            // stopDate included.
            for (int i = 0; day1 <= stopDate; day1 = day1.AddDays(1))
            {
                var day = (XRTableCell)daysNumbers[i];
                // Only the day of month is shown; a range starting on the 28th fills columns 1, 2,
                // 3 and onward with 28, 29, 30, 31, 1, 2, and PaintCells later rebuilds the full
                // date from this number.
                day.Text = Convert.ToString(day1.Day);
                var week = (XRTableCell)daysOfWeeks[i];

                // The caption is the localized three-letter weekday name; PaintCells compares
                // against Resx.Saturday3 and Resx.Sunday3 when a row has no data.
                switch (day1.DayOfWeek)
                {
                    case DayOfWeek.Friday:
                        {
                            week.Text = Resx.Friday3;
                            break;
                        }
                    case DayOfWeek.Monday:
                        {
                            week.Text = Resx.Monday3;
                            break;
                        }
                    case DayOfWeek.Saturday:
                        {
                            week.Text = Resx.Saturday3;
                            // Weekend headers take the configured weekend colors, stored as HTML
                            // color strings and parsed by ColorTranslator.FromHtml.
                            day.BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                            day.ForeColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsTextColor);
                            week.BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                            week.ForeColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsTextColor);
                            break;
                        }
                    case DayOfWeek.Sunday:
                        {
                            week.Text = Resx.Sunday3;
                            day.BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                            day.ForeColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsTextColor);
                            week.BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                            week.ForeColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsTextColor);
                            break;
                        }
                    case DayOfWeek.Thursday:
                        {
                            week.Text = Resx.Thursday3;
                            break;
                        }
                    case DayOfWeek.Tuesday:
                        {
                            week.Text = Resx.Tuesday3;
                            break;
                        }
                    case DayOfWeek.Wednesday:
                        {
                            week.Text = Resx.Wednesday3;
                            break;
                        }
                    default:
                        {
                            week.Text = string.Empty;
                            return;
                        }
                }
                i++;
            }
            // After the loop day1 is the first date past stopDate. Stepping back one day lands on
            // stopDate again; columns are removed when that date is not the 1st or the range is
            // shorter than 31 days.
            day1 = day1.AddDays(-1);
            if (day1.Day != 1 || day1 < startDate.AddDays(30))
            {
                // calc is the inclusive length of the range, stopDate minus the day before
                // startDate. For a 28-day range calc.Days is 28, so columns 29 to 31 are removed;
                // for 31 days the loop below does not run.
                var calc = stopDate.Subtract(startDate.AddDays(-1));
                for (var colNumber = calc.Days + 1; colNumber < 32; colNumber++)
                {
                    //Remove day
                    var day = (XRTableCell)daysNumbers[colNumber - 1];
                    // The same index is removed from both header rows and the value row, which
                    // keeps the three tables column-aligned; the cells stay in the lists, so
                    // lookups by index still work.
                    xrTableFixed.Rows[0].Cells.Remove(day);
                    //Remove day of week
                    var week = (XRTableCell)daysOfWeeks[colNumber - 1];
                    xrTableFixed.Rows[1].Cells.Remove(week);
                    //Remove column data
                    var value = (XRTableCell)daysValues[colNumber - 1];
                    xrTable1.Rows[0].Cells.Remove(value);
                }
                // Lets the name cell grow in height to fit its text in the narrowed layout.
                xrTableCellName.CanGrow = true;
            }
            // Binding makes the Detail band print once per table row, and CurrentRowIndex then
            // follows the row being printed.
            DataSource = data;
        }

        /// <summary>
        /// Colors one day value cell for the current row. Non-empty text is matched against the
        /// legend first, then against the special prefixes and the text|color form; empty text gets
        /// holiday or weekend shading for the real date of its column.
        /// </summary>
        private void PaintCells(XRTableCell cell)
        {
            string textCell = cell.Text;

            if (textCell != string.Empty)
            {
                // All legend entries with the same abbreviation are taken and the loop leaves the
                // colors of the last one; null colors are passed as empty strings.
                var item = scheduleDisplayList?.Where(s => s.AbbreviationSchedule == textCell).ToList() ?? new List<ScheduleDisplayItem>();
                if (item.Count > 0)
                {
                    foreach (var d in item)
                    {
                        cell.BackColor = ColorTranslator.FromHtml(d.Color ?? string.Empty);
                        cell.ForeColor = ColorTranslator.FromHtml(d.TextColor ?? string.Empty);
                    }
                }
                else
                {
                    // Texts beginning with H-, F- or A- followed by a space get only a foreground
                    // color, chosen by GetColorForCell.
                    if (textCell.StartsWith("H- ") || textCell.StartsWith("F- ") || textCell.StartsWith("A- "))
                    {
                        cell.ForeColor = _logic.Core.GetColorForCell(textCell, false);
                    }
                    else if (textCell.Contains("|"))
                    {
                        // A value such as "8|RED" prints as 8 on a red background; only the part
                        // before the first bar is kept as text, and only the second segment picks
                        // the color, with anything other than RED or GREEN giving light gray.
                        var ln = textCell.Split('|');
                        cell.Text = ln[0];
                        if (ln[1] == "RED")
                        {
                            cell.BackColor = Color.Red;
                        }
                        else if (ln[1] == "GREEN")
                        {
                            cell.BackColor = Color.Green;
                        }
                        else
                        {
                            cell.BackColor = Color.LightGray;
                        }
                    }
                }
            }
            else
            {
                // The column number comes from the cell name: xrTableCellDayValue12 gives 12 and
                // list index 11, so value cells must keep this naming.
                var currentCell = Convert.ToInt32(cell.Name.Replace("xrTableCellDayValue", ""));
                var day = (XRTableCell)daysNumbers[currentCell - 1];
                DateTime startDate = DateTime.ParseExact(xrLabelStartDate.Text, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                // The date is rebuilt from the start month and the header's day number. With a
                // start on the 20th, a column showing 3 gives the 3rd of the start month, which is
                // before the start, so it moves one month ahead; AddMonths also rolls December
                // into January of the next year.
                var realDate = new DateTime(startDate.Year, startDate.Month, Convert.ToInt32(day.Text));
                if (realDate < startDate)
                {
                    realDate = realDate.AddMonths(1);
                }
                // Colors are reset first because the same cell object prints every row, so a
                // holiday color would otherwise carry into the next row.
                cell.BackColor = Color.Empty;
                cell.ForeColor = Color.Empty;
                if (dtResult.Rows.Count > CurrentRowIndex)
                {
                    // An idEmployee of "0" skips the holiday lookup, so such rows get weekend
                    // shading only.
                    var employeeId = dtResult.Rows[CurrentRowIndex]["idEmployee"].ToString();
                    //Check if it is holiday
                    if (employeeId != "0" && _logic.Core.VerifyHolidays(realDate, employeeId))
                    {
                        cell.BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.HolidaysBackColor);
                    }
                    //Check if it is saturday or sunday
                    else if (realDate.DayOfWeek == DayOfWeek.Saturday || realDate.DayOfWeek == DayOfWeek.Sunday)
                    {
                        // Holidays take precedence, so a holiday on a weekend shows the holiday
                        // color; this branch changes only the background, leaving the text color
                        // reset.
                        cell.BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                    }
                }
                else
                {
                    // Without a current data row, the weekend test falls back to the weekday
                    // caption written by addData and sets both background and text color.
                    var weekDay = (XRTableCell)daysOfWeeks[currentCell - 1];
                    if (weekDay.Text == Resx.Saturday3 || weekDay.Text == Resx.Sunday3)
                    {
                        cell.BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        cell.ForeColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsTextColor);
                    }
                }
            }
        }

        /// <summary>
        /// The sender is cast to XRTableCell, and PaintCells parses the column number from its name
        /// when the text is empty, so this handler must be attached only to cells named
        /// xrTableCellDayValueN.
        /// </summary>
        private void xrTableCellDayValue_PrintOnPage(object sender, PrintOnPageEventArgs e)
        {
            PaintCells((XRTableCell)sender);
        }

        private void xrTableCellNumber_BeforePrint(object sender, CancelEventArgs e)
        {
            var row = (DataRowView)GetCurrentRow();
        }

        /// <summary>
        /// Runs the same painting as the page-placement handler, under the same rule that the
        /// sender must be a day value cell named xrTableCellDayValueN.
        /// </summary>
        private void xrTableCellDayValue_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCells((XRTableCell)sender);
        }

        /// <summary>
        /// Styles both the number and the name cell from the name cell's event, so the two cells of
        /// a row always match.
        /// </summary>
        private void xrTableCellName_BeforePrint(object sender, CancelEventArgs e)
        {
            var row = (DataRowView)GetCurrentRow();
            // A first-column value of "0" marks a row whose number and name cells print black on
            // light gray.
            if (row.Row[0].ToString() == "0")
            {
                xrTableCellNumber.BackColor = Color.LightGray;
                xrTableCellNumber.ForeColor = Color.Black;
                xrTableCellName.BackColor = Color.LightGray;
                xrTableCellName.ForeColor = Color.Black;
            }
            else
            {
                // The reset is needed because these cells are reused for every row; without it the
                // gray would stay on every row printed after the first "0" row.
                xrTableCellNumber.BackColor = Color.Empty;
                xrTableCellNumber.ForeColor = Color.Empty;
                xrTableCellName.BackColor = Color.Empty;
                xrTableCellName.ForeColor = Color.Empty;
            }
        }
    }
}

/*
 * Builds a work-hours grid with DevExpress XtraReports: one column per calendar day (up to 31),
 * with detail rows grouped by department. The constructor localises the labels, collects the day
 * cells into three ordered lists and, when a parameter asks for it, switches the number column to
 * rhEmployeeNumber. AddData must run before the report is generated. It fills the two header rows
 * with day numbers, weekday abbreviations and weekend colours for startDate through stopDate, sets
 * the grouping and assigns the data source. As each data row is reached, the row-changed handler
 * writes that row's per-day values and colours into the detail cells, reusing header colours for
 * blank days.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraReports.UI;
using track.application.ReportViewModel;
using track.application.Interfaces;

// ReSharper disable RedundantExtendsListEntry

namespace track.infrastructure.reporting.XtraReports //track.infrastructure.reporting.XtraReports
{
    // ReSharper disable once RedundantExtendsListEntry
    public partial class EmployeesWorkHoursXtraReportVhWithDepartment : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// Supplies the parameters (colours, logo bytes, display flags) and the current user's
        /// name. It is assigned in the constructor and read by AddData and the row handler, so it
        /// must be non-null.
        /// </summary>
        private readonly ILogicContext _logic;
        /// <summary>
        /// Day-number header cells in day order, so index 0 holds the first day column; filled once
        /// by LoadInitialData.
        /// </summary>
        private readonly ArrayList daysNumbers;
        /// <summary>
        /// Weekday-abbreviation header cells, in the same order and indexing as daysNumbers.
        /// </summary>
        private readonly ArrayList daysOfWeeks;
        /// <summary>
        /// Per-day detail value cells, where index i corresponds to xrTableCellDayValue{i+1}.
        /// </summary>
        private readonly ArrayList daysValues;

        /// <summary>
        /// Designer container; Dispose releases it only when it is non-null.
        /// </summary>
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private XRTable xrTableFixed;
        /// <summary>
        /// Header row whose cells from index 2 onward receive the day-of-month numbers in AddData.
        /// </summary>
        private XRTableRow xrTableRow6;
        private XRTableCell xrTableCell72;
        /// <summary>
        /// Header row for weekday abbreviations. The row handler also reads its cell BackColors
        /// back for blank days, so its colouring in AddData affects the detail output.
        /// </summary>
        private XRTableRow xrTableRow7;
        private XRTableCell xrTableCell74;
        private XRTableCell xrTableCell75;
        private XRTableCell xrTableCell76;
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
        private XRTableCell xrTableCell199;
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
        private XRTableCell xrTableCell201;
        private XRTableCell xrTableCell203;
        private XRTableCell xrTableCellDay28;
        private XRTableCell xrTableCellDay29;
        private XRTableCell xrTableCellDay30;
        private XRTableCell xrTableCell205;
        private XRTable xrTable1;
        /// <summary>
        /// Detail row. AddData colours its cells column by column together with both header rows,
        /// so it and xrTableRow7 need at least as many cells as xrTableRow6.
        /// </summary>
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
        private XRTableCell xrTableCellTotalVacancies;
        private XRTableCell xrTableCellTotalInjustAbsences;
        private XRTableCell xrTableCellTotalJustAbsences;
        private BottomMarginBand BottomMargin;
        private ReportHeaderBand ReportHeader;
        private PageFooterBand PageFooter;
        private XRPictureBox xrPictureBox1;
        public XRLabel xrLabelReportTitle;
        public XRLabel xrLabel_report;
        private XRPictureBox xrPictureBox3;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel_DateHour;
        private XRLine xrLine3;
        private XRLine xrLine1;
        private XRLabel xrLabel4;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;
        /// <summary>
        /// Despite its name, it shows the formatted start date.
        /// </summary>
        private XRLabel xrLabelMonth;
        private XRLabel xrLabel12;
        /// <summary>
        /// Despite its name, it shows the formatted stop date.
        /// </summary>
        private XRLabel xrLabelYear;
        /// <summary>
        /// Band that AddData groups by the department field.
        /// </summary>
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel9;
        private XRLabel xrLabel7;
        
        public EmployeesWorkHoursXtraReportVhWithDepartment(ILogicContext logic)
        {
            // Must run first, because every following step reads cells and labels that the
            // designer setup creates.
            InitializeComponent();
            // Overwrites the designer texts with localised resources, so it has to come after
            // InitializeComponent.
            InitializeLanguageResource();

            daysNumbers = new ArrayList();
            daysOfWeeks = new ArrayList();
            daysValues = new ArrayList();

            // LoadInitialData reads only cells, so it does not depend on _logic having been
            // assigned yet.
            LoadInitialData();
            _logic = logic;

            // logic is dereferenced here without a check, so a null argument throws during
            // construction.
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
            {//#RH_NUMERICO#
                // A bracketed field reference, so the cell shows each row's rhEmployeeNumber
                // instead of its designed content.
                this.xrTableCellNumber.Text = "[rhEmployeeNumber]";//#RH_NUMERICO#
            }

        }


        /// <summary>
        /// Reads each text from the Resx localisation class, so the labels follow the resource
        /// culture in effect when it runs.
        /// </summary>
        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = track.resources.Resources.Localization.Resx.Report;
            xrLabel_DateHour.Text = track.resources.Resources.Localization.Resx.DateHour;
            xrLabel4.Text = track.resources.Resources.Localization.Resx.User + @":";
            xrLabelReportTitle.Text = track.resources.Resources.Localization.Resx.WorkHours;
            xrTableCell75.Text = track.resources.Resources.Localization.Resx.Name + @":";
            xrTableCell199.Text = track.resources.Resources.Localization.Resx.TotalHours;
            xrTableCell201.Text = track.resources.Resources.Localization.Resx.Expected;
            xrTableCell203.Text = track.resources.Resources.Localization.Resx.Effective;
            xrPageInfo.Format = track.resources.Resources.Localization.Resx.Page0Of1;
        }

        /// <summary>
        /// Appends the cells strictly in day order, so an index i in any of the three lists always
        /// means day column i+1.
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
        /// Prepares the header rows, logo, labels and grouping for the period, then binds data.
        /// brandConfig forces the logo branch even when no logo bytes are stored; otherwise the
        /// logo is set only for a non-empty byte array.
        /// </summary>
        public void AddData(List<DaysHoursReportViewModel> data, DateTime startDate, DateTime stopDate, bool brandConfig)
        {
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length != 0))
            {
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);
            }

            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // Both dates use dd-MM-yyyy, so day 5 of month 3 renders as 05-03 followed by the
            // four-digit year.
            xrLabelMonth.Text = startDate.ToString("dd-MM-yyyy");
            xrLabelYear.Text = stopDate.ToString("dd-MM-yyyy");
            
            // Resets each day column from index 2 to Count-2 to the blank colour in all three
            // rows. The first two cells and the last one are left alone. Columns beyond the period
            // keep this colour after the loop below.
            for (var hd = 2; hd < xrTableRow6.Cells.Count-1; hd++)
            {
                xrTableRow6.Cells[hd].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                xrTableRow7.Cells[hd].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                xrTableRow2.Cells[hd].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
            }

            var dayPos = 0;
            var lastCellHeader = 0;

            // Advances one column per calendar day. It stops at stopDate, after 31 days, or when
            // the header row runs out of cells. For example, a range from the 1st to the 10th
            // fills cells 2 to 11 and leaves dayPos at 10.
            for (var date = startDate; date <= stopDate && dayPos < 31; date = date.AddDays(1))
            {
                // Offset by 2 because cells 0 and 1 are fixed columns, not days.
                var cellPos = dayPos + 2;

                if (cellPos >= xrTableRow6.Cells.Count)
                {
                    break;
                }

                xrTableRow6.Cells[cellPos].Text = date.Day.ToString();
                // Every in-range day starts as WhiteSmoke in all three rows; only the weekend
                // cases below replace that colour.
                xrTableRow6.Cells[cellPos].BackColor = Color.WhiteSmoke;
                xrTableRow7.Cells[cellPos].BackColor = Color.WhiteSmoke;
                xrTableRow2.Cells[cellPos].BackColor = Color.WhiteSmoke;

                // Weekdays only get an abbreviation. Saturday and Sunday also recolour all three
                // rows with WeekendsBackColor, which ColorTranslator.FromHtml parses as an HTML
                // colour string and throws on if it cannot be parsed.
                switch (date.DayOfWeek)
                {
                    case DayOfWeek.Monday:
                        xrTableRow7.Cells[cellPos].Text = @resources.Resources.Localization.Resx.Monday3;
                        break;
                    case DayOfWeek.Tuesday:
                        xrTableRow7.Cells[cellPos].Text = @resources.Resources.Localization.Resx.Tuesday3;
                        break;
                    case DayOfWeek.Wednesday:
                        xrTableRow7.Cells[cellPos].Text = @resources.Resources.Localization.Resx.Wednesday3;
                        break;
                    case DayOfWeek.Thursday:
                        xrTableRow7.Cells[cellPos].Text = @resources.Resources.Localization.Resx.Thursday3;
                        break;
                    case DayOfWeek.Friday:
                        xrTableRow7.Cells[cellPos].Text = @resources.Resources.Localization.Resx.Friday3;
                        break;
                    case DayOfWeek.Saturday:
                        xrTableRow6.Cells[cellPos].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[cellPos].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow2.Cells[cellPos].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[cellPos].Text = @resources.Resources.Localization.Resx.Saturday3;
                        break;
                    case DayOfWeek.Sunday:
                        xrTableRow6.Cells[cellPos].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[cellPos].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow2.Cells[cellPos].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[cellPos].Text = @resources.Resources.Localization.Resx.Sunday3;
                        break;
                    default:
                        break;
                }

                dayPos++;
                // Remembers the last column written so that the trailing columns can be cleared
                // afterwards.
                lastCellHeader = cellPos;
            }

            // Blanks the text of the columns after the period up to Count-2, while their blank
            // colour from the first loop stays. With 28 days, lastCellHeader is 29 and cells from
            // 30 onward are cleared. If stopDate precedes startDate, the date loop never runs,
            // lastCellHeader stays 0 and clearing starts at cell 1.
            for (var cellIndex = lastCellHeader + 1; cellIndex < xrTableRow6.Cells.Count - 1; cellIndex++)
            {
                xrTableRow6.Cells[cellIndex].Text = "";
                xrTableRow7.Cells[cellIndex].Text = "";
            }

            // Groups detail rows under GroupHeader1 by the department field of each view model;
            // each call to AddData adds one more GroupField.
            var groupHeader = new DevExpress.XtraReports.UI.GroupField();
            groupHeader.FieldName = "department";
            GroupHeader1.GroupFields.Add(groupHeader);

            // Assigned last, so the header texts and colours are already in place when rows start
            // being processed.
            this.DataSource = data;
        }

        /// <summary>
        /// Runs as the report moves to each data row and copies that row's daily entries into the
        /// detail cells.
        /// </summary>
        private void EmployeesWorkHoursXtraReportVhWithDepartment_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            // A current row that is not a DaysHoursReportViewModel makes the handler return
            // without touching any cell.
            var row = GetCurrentRow() as DaysHoursReportViewModel;
            if (row == null)
            {
                return;
            }

            // Days[i] goes to xrTableCellDayValue{i+1} under header column i+2, so Days[0] must be
            // the entry for startDate. For example, Days[4] fills xrTableCellDayValue5 in column
            // 6. Entries past 31 are ignored, and a shorter list leaves the remaining cells as
            // they were.
            for (var i = 0; i < row.Days.Count && i < 31; i++)
            {
                var day = row.Days[i];
                // Looks the cell up by name, searching nested controls; a name that does not
                // resolve to a table cell is skipped.
                var cell = FindControl($"xrTableCellDayValue{i + 1}", true) as XRTableCell;
                if (cell == null)
                {
                    continue;
                }

                cell.Text = day.Value;
                // A blank value gets no colour parsing, so its cell takes back the column's
                // header BackColor and the inherited ForeColor.
                if (string.IsNullOrWhiteSpace(day.Value))
                {
                    // The header cell at i+2 holds the weekend colour, WhiteSmoke or the blank
                    // colour set by AddData. Row 7 therefore needs a cell at that index.
                    cell.BackColor = xrTableRow7.Cells[i + 2].BackColor;
                    cell.ForeColor = Color.Empty;
                    continue;
                }

                // Non-blank days need parseable HTML colour strings in both BackgroundColor and
                // ForegroundColor, since FromHtml throws otherwise.
                cell.BackColor = ColorTranslator.FromHtml(day.BackgroundColor);
                cell.ForeColor = ColorTranslator.FromHtml(day.ForegroundColor);
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer-created components only on explicit disposal; the base call always
            // runs so the report releases its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
    }
}

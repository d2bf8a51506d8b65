/*
 * Builds a DevExpress report of employees' extra hours over a date range of up to 31 days, grouped
 * by department. The constructor lays out the designer controls and localises the fixed labels.
 * When the parameters ask for it, it also rebinds the number cell to the rhEmployeeNumber field.
 * AddData must then be called with the rows and the range: it fills the day-number and weekday
 * header rows, colours weekend and blank columns, and sets the data source. As each row is
 * printed, the row-changed handler copies that row's per-day values and colours into the day value
 * cells, using the same two-column offset AddData used for the headers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.XtraReports.UI;
using track.application.Interfaces;
using track.application.ReportViewModel;
using track.resources.Resources.Localization;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class EmployeesExtraHoursWithDepartmentXtraReport : XtraReport
    {
        /// <summary>
        /// Supplies the parameter settings (colours, logo, number display) and the signed-in user's
        /// details used while building the report; it must not be null, since the constructor reads
        /// it straight away.
        /// </summary>
        private readonly ILogicContext _logic;
        /// <summary>
        /// The three lists hold the 31 designer cells of each row, filled in day order by
        /// LoadInitialData so that index i is the cell for day i + 1.
        /// </summary>
        private readonly ArrayList daysNumbers;
        private readonly ArrayList daysOfWeeks;
        private readonly ArrayList daysValues;
        private IContainer components;

        public EmployeesExtraHoursWithDepartmentXtraReport(ILogicContext logic)
        {
            // The designer controls must exist before the labels are localised and the cells are
            // collected, so InitializeComponent runs first.
            InitializeComponent();
            InitializeLanguageResource();
            daysNumbers = new ArrayList();
            daysOfWeeks = new ArrayList();
            daysValues = new ArrayList();
            LoadInitialData();
            // _logic is assigned before the parameter check that reads it; the setup steps above
            // do not touch it.
            _logic = logic;
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
            {
                // The bracketed text is a DevExpress expression binding the cell to the
                // rhEmployeeNumber field, so each row shows that field in place of the cell's
                // designer text.
                xrTableCellNumber.Text = "[rhEmployeeNumber]";
            }
        }

        /// <summary>
        /// Sets every fixed caption from the localised resource strings, appending a colon to the
        /// user and name captions; it can be called again to refresh them.
        /// </summary>
        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = Resx.Report;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel1.Text = Resx.User + @":";
            xrLabelReportTitle.Text = Resx.ExtraHoursPlural;
            xrTableCell75.Text = Resx.Name + @":";
            xrTableCell199.Text = Resx.TotalHours;
            xrTableCell76.Text = Resx.Extra;
            xrPageInfo.Format = Resx.Page0Of1;
        }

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

        public void AddData(List<ExtraHoursReportViewModel> data, DateTime startDate, DateTime stopDate,bool brandConfig)
        {
            // The logo is loaded from CompanyLogoBytes when brandConfig is true or the stored
            // bytes are non-empty; otherwise the picture box keeps its designer image.
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoBytes is { Length: > 0 })
            {
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);
            }

            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // The range start goes into xrLabelMonth and the end into xrLabelYear, each as
            // dd-MM-yyyy with a two-digit day and month and a four-digit year.
            xrLabelMonth.Text = startDate.ToString("dd-MM-yyyy");
            xrLabelYear.Text = stopDate.ToString("dd-MM-yyyy");
            // Columns 0 and 1 and the last column are left alone. Every day column in between is
            // first reset to the blank colour in the day-number, weekday and value rows, so
            // columns past the range keep that colour.
            for (var i = 2; i < xrTableRow6.Cells.Count - 1; i++)
            {
                xrTableRow6.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                xrTableRow7.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                xrTableRow2.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
            }

            var day = 0;
            var lastDayIndex = 0;
            // Walks the range one day at a time and stops at stopDate, after 31 days, or when the
            // row runs out of cells, whichever comes first; a start after the stop date fills no
            // columns.
            for (var date = startDate; date <= stopDate && day < 31; date = date.AddDays(1))
            {
                // Day offset d maps to cell d + 2. For example, a three-day range starting on a
                // Friday fills cells 2, 3 and 4 with Fri, Sat and Sun, puts the weekend colour on
                // cells 3 and 4, and leaves lastDayIndex at 4.
                var cellIndex = day + 2;
                if (cellIndex >= xrTableRow6.Cells.Count)
                {
                    break;
                }
                xrTableRow6.Cells[cellIndex].Text = date.Day.ToString();
                // Days in the range get WhiteSmoke across all three rows, replacing the blank
                // colour; the weekend cases below override it.
                xrTableRow6.Cells[cellIndex].BackColor = Color.WhiteSmoke;
                xrTableRow7.Cells[cellIndex].BackColor = Color.WhiteSmoke;
                xrTableRow2.Cells[cellIndex].BackColor = Color.WhiteSmoke;
                switch (date.DayOfWeek)
                {
                    case DayOfWeek.Monday:
                        xrTableRow7.Cells[cellIndex].Text = Resx.Monday3;
                        break;
                    case DayOfWeek.Tuesday:
                        xrTableRow7.Cells[cellIndex].Text = Resx.Tuesday3;
                        break;
                    case DayOfWeek.Wednesday:
                        xrTableRow7.Cells[cellIndex].Text = Resx.Wednesday3;
                        break;
                    case DayOfWeek.Thursday:
                        xrTableRow7.Cells[cellIndex].Text = Resx.Thursday3;
                        break;
                    case DayOfWeek.Friday:
                        xrTableRow7.Cells[cellIndex].Text = Resx.Friday3;
                        break;
                    case DayOfWeek.Saturday:
                        // WeekendsBackColor is an HTML colour string parsed by
                        // ColorTranslator.FromHtml; unlike the per-day colours in the row handler,
                        // a parse failure here is not caught.
                        xrTableRow6.Cells[cellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[cellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow2.Cells[cellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[cellIndex].Text = Resx.Saturday3;
                        break;
                    case DayOfWeek.Sunday:
                        xrTableRow6.Cells[cellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[cellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow2.Cells[cellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[cellIndex].Text = Resx.Sunday3;
                        break;
                }
                day++;
                // lastDayIndex records the last filled cell so the loop below can clear the
                // columns after it.
                lastDayIndex = cellIndex;
            }

            // Clears the number and weekday text of the columns after the last filled day, up to
            // but not including the last cell; their background stays the blank colour set above.
            for (var i = lastDayIndex + 1; i < xrTableRow6.Cells.Count - 1; i++)
            {
                xrTableRow6.Cells[i].Text = "";
                xrTableRow7.Cells[i].Text = "";
            }

            // Each call appends a Department group field to GroupHeader1, so rows are grouped by
            // that property of each view model.
            var groupField = new GroupField
            {
                FieldName = "Department"
            };
            GroupHeader1.GroupFields.Add(groupField);
            // The data source is set last, after the headers are laid out; the report then walks
            // the list and raises DataSourceRowChanged for each row.
            DataSource = data;
        }

        private void EmployeesExtraHoursWithDepartmentXtraReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            // Rows that are not extra-hours view models are skipped, leaving the value cells as
            // they were.
            if (GetCurrentRow() is not ExtraHoursReportViewModel item)
            {
                return;
            }

            // Days[i] is written under the header column AddData filled for startDate plus i days,
            // so the list must start at the range start and be in date order. Entries past 31 are
            // ignored, and a shorter list leaves the later cells untouched.
            for (var i = 0; i < item.Days.Count && i < 31; i++)
            {
                var day = item.Days[i];
                // The cell is found by name, searching nested controls too, so renaming a designer
                // value cell makes its day silently skip.
                if (FindControl($"xrTableCellDayValue{i + 1}", true) is XRTableCell cell)
                {
                    cell.Text = day.Value;
                    // A blank or whitespace value prints as an empty cell and takes the column's
                    // header background and the inherited foreground colour.
                    if (!string.IsNullOrWhiteSpace(day.Value))
                    {
                        try
                        {
                            // Colours are HTML colour strings. If either fails to parse, the
                            // exception is swallowed; when only the foreground fails, the new
                            // background stays and the foreground keeps its previous value.
                            cell.BackColor = ColorTranslator.FromHtml(day.BackgroundColor);
                            cell.ForeColor = ColorTranslator.FromHtml(day.ForegroundColor);
                        }
                        catch
                        {
                            // ignored
                        }
                    }
                    else
                    {
                        cell.Text = "";
                        // Day i sits in column i + 2 of the weekday row, matching the offset used
                        // in AddData.
                        cell.BackColor = xrTableRow7.Cells[i + 2].BackColor;
                        cell.ForeColor = Color.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the designer components container only when disposing explicitly, then lets the
        /// base report release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

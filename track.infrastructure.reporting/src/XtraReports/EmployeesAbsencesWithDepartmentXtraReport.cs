/*
 * Builds a per-person, per-day absence grid with a department grouping, on top of a DevExpress
 * report whose controls are declared here and laid out by InitializeComponent. The constructor
 * writes the localized captions and, per a parameter flag, switches the number column's binding.
 * AddData must be called next: it sets the logo, title, user and date labels, fills two header
 * rows with day numbers and weekday abbreviations for up to 31 days from startDate, colours
 * weekend columns, adds the Department grouping and assigns the data list. While the report
 * renders, the row-changed handler copies each record's per-day values and colours into the 31
 * detail cells. For a blank value it falls back to the column colour that AddData left in the
 * first header row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;


using track.application.Interfaces;
using track.application.ReportViewModel;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class EmployeesAbsencesWithDepartmentXtraReport : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// Source of settings and session data: the constructor reads the number-binding flag from
        /// it, and AddData reads colours, logo bytes and the user name.
        /// </summary>
        private readonly ILogicContext _logic;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.XRTable xrTableFixed;
        /// <summary>
        /// First header row. From column 2 onward it gets the day-of-month numbers. Its cell count
        /// is the bound that the reset, day and clearing loops use for all three rows.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell72;
        /// <summary>
        /// Second header row; each filled column gets the localized three-letter weekday text.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell74;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell75;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell76;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell199;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek13;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek15;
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
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell201;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell203;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell205;
        private DevExpress.XtraReports.UI.XRTable xrTable1;
        /// <summary>
        /// Detail row, repeated for each record. The handler pairs xrTableCellDayValueN with header
        /// column N+1, so these cells must line up with the day columns of xrTableRow6.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellNumber;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellName;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue13;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue15;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue17;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue18;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue19;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue20;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue21;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue22;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue23;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue24;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue25;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue26;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue27;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue28;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue29;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue30;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue31;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTotalVacancies;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTotalInjustAbsences;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTotalJustAbsences;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        private DevExpress.XtraReports.UI.XRLabel xrLabel10;
        private DevExpress.XtraReports.UI.XRLabel xrLabel9;
        private DevExpress.XtraReports.UI.XRLabel xrLabel8;
        private DevExpress.XtraReports.UI.XRLabel xrLabel7;
        private DevExpress.XtraReports.UI.XRLabel xrLabel6;
        private DevExpress.XtraReports.UI.XRLabel xrLabel3;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private DevExpress.XtraReports.UI.XRPictureBox xrPictureBox1;
        public DevExpress.XtraReports.UI.XRLabel xrLabel_report;
        public DevExpress.XtraReports.UI.XRLabel xrLabelReportTitle;
        private DevExpress.XtraReports.UI.XRPictureBox xrPictureBox3;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo;
        private DevExpress.XtraReports.UI.XRLabel xrLabelUsername;
        private DevExpress.XtraReports.UI.XRLabel xrLabel4;
        private DevExpress.XtraReports.UI.XRLine xrLine1;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel_DateHour;
        private DevExpress.XtraReports.UI.XRLine xrLine3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay13;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay15;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay17;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay18;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay19;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay20;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay21;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay22;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay23;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay24;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay25;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay26;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay27;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay28;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay29;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay30;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay31;
        /// <summary>
        /// Shows startDate as dd-MM-yyyy; xrLabelYear shows stopDate in the same format.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel xrLabelMonth;
        private DevExpress.XtraReports.UI.XRLabel xrLabel12;
        private DevExpress.XtraReports.UI.XRLabel xrLabelYear;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel5;

        /// <summary>
        /// InitializeComponent must run first so the controls exist before their captions are
        /// written. InitializeLanguageResource does not use _logic, so storing it afterwards is
        /// fine, but a null logic throws at the flag check.
        /// </summary>
        public EmployeesAbsencesWithDepartmentXtraReport(ILogicContext logic)
        {
            InitializeComponent();

            InitializeLanguageResource();

            _logic = logic;

            // Replaces the cell text with the expression [rhEmployeeNumber], so each detail row
            // prints that field of its record.
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
                xrTableCellNumber.Text = "[rhEmployeeNumber]";
        }

        /// <summary>
        /// Writes only static captions, legend labels and the page-number format from the localized
        /// resources; no data or settings are read here.
        /// </summary>
        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = resources.Resources.Localization.Resx.Report;
            xrLabel_DateHour.Text = resources.Resources.Localization.Resx.DateHour;
            xrLabel4.Text = resources.Resources.Localization.Resx.User + ":";

            xrLabelReportTitle.Text = resources.Resources.Localization.Resx.Faults;

            this.xrTableCell75.Text = resources.Resources.Localization.Resx.Name;
            this.xrTableCell199.Text = resources.Resources.Localization.Resx.TotalDays;
            this.xrTableCell201.Text = resources.Resources.Localization.Resx.Vacations;
            this.xrTableCell203.Text = resources.Resources.Localization.Resx.UnjAbsence;
            this.xrTableCell76.Text = resources.Resources.Localization.Resx.JustifiedAbsencesAbrev;

            this.xrLabel2.Text = resources.Resources.Localization.Resx.Subtitle;
            // Legend entries get a "- " prefix so they read as a list under the subtitle.
            this.xrLabel7.Text = "- " + resources.Resources.Localization.Resx.Vacations;
            this.xrLabel9.Text = "- " + resources.Resources.Localization.Resx.JustifiedFaults;
            this.xrLabel10.Text = "- " + resources.Resources.Localization.Resx.UnjustifiedAbsences;

            // Used as the format string of the page-info control, which fills in the current page
            // and the page total.
            this.xrPageInfo.Format = resources.Resources.Localization.Resx.Page0Of1;
        }

        /// <summary>
        /// Call once, after construction and before the report is generated, because DataSource is
        /// assigned at the end. The list items must be AbsenceReportViewModel so the row handler's
        /// cast succeeds. Only the steps inside the try are caught and logged; the logo and title
        /// steps can throw to the caller.
        /// </summary>
        public void AddData(List<AbsenceReportViewModel> reportEmployeesAbsencesList, DateTime startDate, DateTime stopDate, string title, bool brandConfig)
        {
            // Either brandConfig or non-empty logo bytes enters the branch; in both cases the
            // image is built from CompanyLogoBytes.
            if (brandConfig
                    || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0)
               )
            {
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);
            }

            // Only an empty string keeps the localized Faults caption; any other value, null
            // included, replaces it.
            if (title != "")
            {
                xrLabelReportTitle.Text = title;
            }

            try
            {
                xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
                xrLabelMonth.Text = startDate.ToString("dd-MM-yyyy");
                xrLabelYear.Text = stopDate.ToString("dd-MM-yyyy");

                // currDay counts the days placed, from 0 up to 31. number_cells_with_day holds the
                // column index of the last filled day and stays 0 when none is placed.
                int currDay = 0;
                int number_cells_with_day = 0;

                //Definit os fundo das celulas dos dias em branco porque ao ciclar os dias da semana
                //pode deixar alguns dias em branco porque o nr de dias varia de um mês para o outro
                //logo a cor da celula anterior fica a cor do dia anterior
                for (int i = 2; i < xrTableRow6.Cells.Count - 1; i++)
                {
                    // Indices 2 through Count-2 skip the two leading columns and the last column
                    // of xrTableRow6. The same indices are applied to the other two rows.
                    xrTableRow6.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                    xrTableRow7.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                    xrTableRow2.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                }

                // Both bounds stop the loop. A 31-day range fills columns 2 through 32, and a
                // 40-day range stops after its 31st day because currDay reaches 31. The comparison
                // includes the time of day, so stopDate's own day is reached only if its time is
                // not earlier than startDate's.
                for (DateTime day = startDate; day <= stopDate && currDay < 31; day = day.AddDays(1))
                {
                    var currentCell = currDay + 2;
                    // Guards against a header row with fewer than 33 cells, so indexing never runs
                    // past the last cell.
                    if (currentCell >= xrTableRow6.Cells.Count) break;

                    xrTableRow6.Cells[currentCell].Text = day.Day.ToString();
                    // WhiteSmoke marks a used column in all three rows, replacing the blank colour
                    // from the reset; the weekend cases below override it.
                    xrTableRow6.Cells[currentCell].BackColor = Color.WhiteSmoke;
                    xrTableRow7.Cells[currentCell].BackColor = Color.WhiteSmoke;
                    xrTableRow2.Cells[currentCell].BackColor = Color.WhiteSmoke;

                    switch (day.DayOfWeek)
                    {
                        case DayOfWeek.Monday: xrTableRow7.Cells[currentCell].Text = resources.Resources.Localization.Resx.Monday3; break;
                        case DayOfWeek.Tuesday: xrTableRow7.Cells[currentCell].Text = resources.Resources.Localization.Resx.Tuesday3; break;
                        case DayOfWeek.Wednesday: xrTableRow7.Cells[currentCell].Text = resources.Resources.Localization.Resx.Wednesday3; break;
                        case DayOfWeek.Thursday: xrTableRow7.Cells[currentCell].Text = resources.Resources.Localization.Resx.Thursday3; break;
                        case DayOfWeek.Friday: xrTableRow7.Cells[currentCell].Text = resources.Resources.Localization.Resx.Friday3; break;
                        case DayOfWeek.Saturday:
                            // WeekendsBackColor is an HTML colour string that is parsed on each
                            // use. An unparseable value throws into the catch and leaves the
                            // remaining columns, the grouping and DataSource unset.
                            xrTableRow6.Cells[currentCell].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                            xrTableRow7.Cells[currentCell].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                            xrTableRow2.Cells[currentCell].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                            xrTableRow7.Cells[currentCell].Text = resources.Resources.Localization.Resx.Saturday3;
                            break;
                        case DayOfWeek.Sunday:
                            xrTableRow6.Cells[currentCell].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                            xrTableRow7.Cells[currentCell].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                            xrTableRow2.Cells[currentCell].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                            xrTableRow7.Cells[currentCell].Text = resources.Resources.Localization.Resx.Sunday3;
                            break;
                    }

                    currDay++;
                    // With a 10-day range the last iteration has currentCell 11, so this ends as
                    // 11.
                    number_cells_with_day = currentCell;
                }

                // Continuing the 10-day case, this clears the text of columns 12 through Count-2.
                // Those columns keep the blank colour from the reset, and no earlier text survives
                // in them.
                for (int i = (number_cells_with_day + 1); i < xrTableRow6.Cells.Count - 1; i++)
                {
                    xrTableRow6.Cells[i].Text = "";
                    xrTableRow7.Cells[i].Text = "";
                }

                // The name must match a property of the list items for the grouping to resolve.
                // Each call appends one more group field to GroupHeader1.
                DevExpress.XtraReports.UI.GroupField grField = new DevExpress.XtraReports.UI.GroupField();
                grField.FieldName = "Department";
                this.GroupHeader1.GroupFields.Add(grField);

                // Assigned last, so DataSource is set only when the header setup and grouping
                // succeeded.
                DataSource = reportEmployeesAbsencesList;
            }
            catch (Exception ex)
            {
                // The failure is only logged, and the caller is not told; the report keeps
                // whatever was set before the exception.
                logging.AppLog.Log.Error("AddData: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Runs as the report moves to each record. All records share the detail cells, so text and
        /// colours must be rewritten on every pass, or the previous record's values would show.
        /// </summary>
        private void EmployeesAbsencesWithDepartmentXtraReport_DataSourceRowChanged(object sender, DevExpress.XtraReports.UI.DataSourceRowEventArgs e)
        {
            var item = GetCurrentRow() as AbsenceReportViewModel;
            if (item == null) return;

            // preencher até 31 “dayvalueN”
            int maxDays = Math.Min(31, item.Days.Count);

            // Entries beyond 31 are ignored. When Days is shorter, the higher DayValue cells are
            // not written in this pass. Days[i] is shown under the column for the i-th day after
            // startDate, so the list is expected to start at startDate.
            for (int i = 0; i < maxDays; i++)
            {
                var day = item.Days[i];
                // A recursive search by name, because the cells sit inside the table and its row;
                // for i = 0 it looks up xrTableCellDayValue1. If the designer name changes, the
                // lookup returns null and that day is skipped without an error.
                var cell = FindControl($"xrTableCellDayValue{i + 1}", true) as DevExpress.XtraReports.UI.XRTableCell;
                if (cell != null)
                {
                    // Text is written even when blank so a previous record's value is replaced.
                    // For a blank value the column colour comes from header column i + 2: for i =
                    // 5 that is column 7, which holds WhiteSmoke, the weekend colour or the blank
                    // colour from AddData.
                    cell.Text = day.Value;

                    // aplicar cores só se houver valor não-branco
                    if (!string.IsNullOrWhiteSpace(day.Value))
                    {
                        // The colours are HTML strings from the view model; a value FromHtml
                        // cannot parse throws here, outside any catch.
                        cell.BackColor = System.Drawing.ColorTranslator.FromHtml(day.BackgroundColor);
                        cell.ForeColor = System.Drawing.ColorTranslator.FromHtml(day.ForegroundColor);
                    }
                    else
                    {
                        // Restore the column colour set in AddData and the inherited text colour.
                        cell.BackColor = xrTableRow6.Cells[i + 2].BackColor;
                        cell.ForeColor = Color.Empty;
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components holds the designer-created components and is disposed only on an explicit
            // dispose; base.Dispose runs in both paths.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

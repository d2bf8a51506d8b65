/*
 * Builds a DevExpress report with one row per employee across up to 31 day columns, followed by
 * totals for vacations and for justified and unjustified absences. The constructor creates the
 * controls, sets localized captions and, when a parameter flag is set, switches the number column
 * to an RH employee number expression. AddData must run before rendering. It sets the logo, title,
 * user and date range, labels and colours one header column per date from startDate to stopDate,
 * and binds the list as DataSource. The row handler then copies the current row's Days into the
 * day value cells, with colours taken from each day or from the matching header column.
 */
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraReports.UI;
using track.application.Interfaces;
using track.application.ReportViewModel;
using track.resources.Resources.Localization;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class EmployeesAbsencesXtraReport : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// Supplies the parameters DTO (logo, colours, flags) and the logged-in user's details; it
        /// is read by the constructor, AddData and nothing else here.
        /// </summary>
        private readonly ILogicContext _logic;

        /// <summary>
        /// Container that owns designer-created components, so Dispose releases them with the
        /// report.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DetailBand Detail;
        private PageHeaderBand PageHeader;
        private TopMarginBand TopMargin;
        private XRTable xrTableFixed;
        private XRTableRow xrTableRow6;
        private XRTableCell xrTableCell72;
        private XRTableRow xrTableRow7;
        private XRTableCell xrTableCell74;
        private XRTableCell xrTableCell75;
        private XRTableCell xrTableCell76;
        private XRTableCell xrTableCellDayWeek1;
        private XRTableCell xrTableCellDayWeek2;
        private XRTableCell xrTableCellDayWeek3;
        private XRTableCell xrTableCellDayWeek4;
        private XRTableCell xrTableCellDayWeek5;
        private XRTableCell xrTableCellDayWeek6;
        private XRTableCell xrTableCellDayWeek7;
        private XRTableCell xrTableCellDayWeek8;
        private XRTableCell xrTableCellDayWeek16;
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
        private XRTableCell xrTableCellTotalVacancies;
        private XRTableCell xrTableCellTotalInjustAbsences;
        private XRTableCell xrTableCellTotalJustAbsences;
        private BottomMarginBand BottomMargin;
        private PageFooterBand PageFooter;
        private XRLabel xrLabel10;
        private XRLabel xrLabel9;
        private XRLabel xrLabel8;
        private XRLabel xrLabel7;
        private XRLabel xrLabel6;
        private XRLabel xrLabel3;
        private XRLabel xrLabel2;
        private ReportHeaderBand ReportHeader;
        private XRPictureBox xrPictureBox1;
        public XRLabel xrLabel_report;
        public XRLabel xrLabelReportTitle;
        private XRPictureBox xrPictureBox3;
        private XRPageInfo xrPageInfo;
        private XRLabel xrLabelUsername;
        private XRLabel xrLabel4;
        private XRLine xrLine1;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel_DateHour;
        private XRLine xrLine3;
        private XRTableCell xrTableCellDay1;
        private XRTableCell xrTableCellDay2;
        private XRTableCell xrTableCellDay3;
        private XRTableCell xrTableCellDay4;
        private XRTableCell xrTableCellDay5;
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
        private XRTableCell xrTableCellDay26;
        private XRTableCell xrTableCellDay27;
        private XRTableCell xrTableCellDay28;
        private XRTableCell xrTableCellDay29;
        private XRTableCell xrTableCellDay30;
        private XRTableCell xrTableCellDay31;
        private XRLabel xrLabelMonth;
        private XRLabel xrLabel12;
        private XRLabel xrLabelYear;

        /// <summary>
        /// InitializeComponent has to run first, because InitializeLanguageResource and the flag
        /// check below write to cells that only exist once the designer code has built them.
        /// </summary>
        public EmployeesAbsencesXtraReport(ILogicContext logic)
        {
            InitializeComponent();
            InitializeLanguageResource();

            _logic = logic;
            
            // Replacing the cell text with a bracketed DevExpress expression binds the column to
            // the rhEmployeeNumber field of each data row, overriding whatever binding the
            // designer set for that cell.
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
                xrTableCellNumber.Text = "[rhEmployeeNumber]";
        }

        //Descrição de cada item no Report em sua respectiva linguagem
        public void InitializeLanguageResource()
        {
            //cabeçalho do relatório
            xrLabel_report.Text = Resx.Report;
            // Captions for the header labels; the report title set here is only a default that
            // AddData replaces when it is given a non-empty title.
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel4.Text = Resx.User + ":";
            xrLabelReportTitle.Text = Resx.Faults;

            // Column caption for the employee name, in the fixed header table.
            xrTableCell75.Text = Resx.Name;

            //totais
            xrTableCell199.Text = Resx.TotalDays;
            // Headers for the three total columns that follow the 31 day columns.
            xrTableCell201.Text = Resx.Vacations;
            xrTableCell203.Text = Resx.UnjAbsence;
            xrTableCell76.Text = Resx.JustifiedAbsencesAbrev;

            //rodape
            xrLabel2.Text = Resx.Subtitle;
            // Legend entries in the footer; each is prefixed with a dash so it reads next to a
            // colour sample or code placed beside it.
            xrLabel7.Text = "- " + Resx.Vacations;
            xrLabel9.Text = "- " + Resx.JustifiedFaults;
            xrLabel10.Text = "- " + Resx.UnjustifiedAbsences;


            // Composite format string for the page info control, which fills its placeholders with
            // the current page and the total page count.
            this.xrPageInfo.Format = Resx.Page0Of1;
        }

        /// <summary>
        /// Must be called before the report is rendered. startDate and stopDate decide which header
        /// columns are labelled, and reportEmployeesAbsencesList becomes the DataSource whose rows
        /// the row handler reads. Errors are logged and not rethrown, so a failure before the
        /// DataSource assignment leaves the report unbound.
        /// </summary>
        public void AddData(List<AbsenceReportViewModel> reportEmployeesAbsencesList, System.DateTime startDate, System.DateTime stopDate, string title, bool brandConfig)
        {
            // The logo is loaded when brandConfig is true or when logo bytes are present; when
            // neither holds, the picture box keeps its designer image.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);

            // An empty title keeps the localized default set in InitializeLanguageResource.
            if (title != "")
                xrLabelReportTitle.Text  = title;

            try
            {
                
                // The username comes from the logic context, not from the report data.
                xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
                // Despite the label names, these show the full start and stop dates of the
                // selected range in dd-MM-yyyy form.
                xrLabelMonth.Text = startDate.ToString("dd-MM-yyyy");
                xrLabelYear.Text = stopDate.ToString("dd-MM-yyyy");
                var i = 0;
                var maxIndex = 0;

                // Resets every day column to the blank colour first, so columns past the selected
                // range stay blank. Index 2 skips the first two cells, and the bound of Count - 1
                // leaves the last cell alone in all three rows.
                for (int j = 2; j < xrTableRow6.Cells.Count - 1; j++)
                {
                    xrTableRow6.Cells[j].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                    xrTableRow7.Cells[j].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                    xrTableRow2.Cells[j].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                }

                //range de data selecionada
                for (System.DateTime d = startDate; d <= stopDate && i < 31; d = d.AddDays(1))
                {
                    // The offset of 2 skips the number and name columns, so day i sits in cell i +
                    // 2 of each row. The row handler relies on that pairing when it writes to
                    // xrTableCellDayValue{i + 1}.
                    var index = i + 2;

                    //caso ultrapasse o índice das celulas
                    if (index >= xrTableRow6.Cells.Count)
                        break;

                    // Row 6 shows the day of the month and row 7 the short weekday name; row 2
                    // gets only the background, since its text comes from the data rows.
                    xrTableRow6.Cells[index].Text = d.Day.ToString();
                    xrTableRow6.Cells[index].BackColor = Color.WhiteSmoke;
                    xrTableRow7.Cells[index].BackColor = Color.WhiteSmoke;
                    xrTableRow2.Cells[index].BackColor = Color.WhiteSmoke;
                    
                    // Weekdays keep the WhiteSmoke set above. Saturday and Sunday overwrite it in
                    // all three rows with the configured HTML weekend colour, and the row handler
                    // later copies that colour into blank day cells.
                    switch (d.DayOfWeek)
                    {
                        case System.DayOfWeek.Monday:
                            xrTableRow7.Cells[index].Text = Resx.Monday3;
                            break;
                        case System.DayOfWeek.Tuesday:
                            xrTableRow7.Cells[index].Text = Resx.Tuesday3;
                            break;
                        case System.DayOfWeek.Wednesday:
                            xrTableRow7.Cells[index].Text = Resx.Wednesday3;
                            break;
                        case System.DayOfWeek.Thursday:
                            xrTableRow7.Cells[index].Text = Resx.Thursday3;
                            break;
                        case System.DayOfWeek.Friday:
                            xrTableRow7.Cells[index].Text = Resx.Friday3;
                            break;
                        case System.DayOfWeek.Saturday:
                            xrTableRow6.Cells[index].BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                            xrTableRow7.Cells[index].BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                            xrTableRow2.Cells[index].BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                            xrTableRow7.Cells[index].Text = Resx.Saturday3;
                            break;
                        case System.DayOfWeek.Sunday:
                            xrTableRow6.Cells[index].BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                            xrTableRow7.Cells[index].BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                            xrTableRow2.Cells[index].BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                            xrTableRow7.Cells[index].Text = Resx.Sunday3;
                            break;
                    }

                    i++;
                    // Records the last column actually filled, so the loop below knows where
                    // blanking starts.
                    maxIndex = index;
                }

                //caso ultrapasse o número de dias, deixo em branco
                for (int j = maxIndex + 1; j < xrTableRow6.Cells.Count - 1; j++)
                {
                    xrTableRow6.Cells[j].Text = "";
                    xrTableRow7.Cells[j].Text = "";
                }

                // Assigned last, after the header columns are set up, because the row handler
                // reads those header colours for every bound row.
                this.DataSource = reportEmployeesAbsencesList;

            }
            catch (System.Exception ex)
            {
                // Logs the error and swallows it, so the caller still gets a report, possibly
                // without data or with partly set headers.
                track.infrastructure.logging.AppLog.Log.Error("AddData: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Runs with the report's current data row. It maps that row's Days list, by position, onto
        /// the day value cells, so Days[0] must match startDate for the values to sit under the
        /// right header column.
        /// </summary>
        private void EmployeesAbsencesXtraReport_DataSourceRowChanged(object sender, DevExpress.XtraReports.UI.DataSourceRowEventArgs e)
        {
            // A current row that is not an AbsenceReportViewModel is ignored, and the cells keep
            // whatever the previous row wrote.
            var report = this.GetCurrentRow() as AbsenceReportViewModel;
            if (report == null) return;

            // A Days list longer than 31 entries is cut at 31, and a shorter one leaves the later
            // cells untouched.
            for (int i = 0; i < report.Days.Count && i < 31; i++)
            {
                var day = report.Days[i];

                // Looks up the cell by name, searching nested controls, because the 31 value cells
                // are separate fields with no indexed collection. A name that matches no cell is
                // skipped.
                var xrTableCell = this.FindControl($"xrTableCellDayValue{i + 1}", true) as DevExpress.XtraReports.UI.XRTableCell;

                if (xrTableCell != null)
                {
                    xrTableCell.Text = day.Value;

                    // A blank value takes the column background from AddData, either weekend or
                    // WhiteSmoke. Only filled days take their own HTML colours, for vacation or
                    // justified or unjustified absence.
                    if (!string.IsNullOrWhiteSpace(day.Value))
                    {
                        xrTableCell.BackColor = System.Drawing.ColorTranslator.FromHtml(day.BackgroundColor);
                        xrTableCell.ForeColor = System.Drawing.ColorTranslator.FromHtml(day.ForegroundColor);
                    }
                    else
                    {
                        // The reset is needed because the same cells are reused for every employee
                        // row; without it, a blank day would keep the colours of the previous
                        // row's filled day. The background is copied from the header cell in the
                        // same column, and the text colour from the number cell.
                        xrTableCell.BackColor = xrTableRow6.Cells[i + 2].BackColor;
                        xrTableCell.ForeColor = xrTableCellNumber.ForeColor;
                    }
                }
            }


        }

        /// <summary>
        /// Releases the designer components before the base report frees its own resources. The
        /// container is touched only on an explicit dispose, not during finalization.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }
    }
}

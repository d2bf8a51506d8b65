/*
 * Builds a printable scale report for a period of at most one month. The report has a fixed header
 * table showing the day number and weekday of each day, and a detail table with one value cell per
 * day, bound to a DataTable. The constructor sets the localized header captions, collects the 31
 * day cells of each of the three day rows into parallel lists in day order, and can switch the
 * number cell to another data field. addData must then be called once: it fills the labels and
 * logo, clamps the period, labels each day column, removes the columns past the period's end and
 * sets the DataSource. The three lists share one index, so index k always means the (k+1)th day of
 * the period in the header and in the detail row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

using DevExpress.XtraReports.UI;

using track.application.Interfaces;
using track.application.ViewModels;
using track.resources.Resources.Localization;

namespace track.infrastructure.reporting.XtraReports {
    public partial class EmployeesScaleXtraReport : XtraReport {
        /// <summary>
        /// Read in the constructor and in addData for report parameters (numbering option, logo
        /// bytes, weekend colors) and for the current user's name, so it must be non-null when the
        /// report is built.
        /// </summary>
        private readonly ILogicContext _logic;
        /// <summary>
        /// Day-number header cells, filled by LoadInitialData with exactly 31 entries; index 0 is
        /// the first day of the period, not day 1 of a calendar month.
        /// </summary>
        private readonly System.Collections.ArrayList daysNumbers;
        /// <summary>
        /// Weekday-abbreviation header cells, index-aligned with daysNumbers so both are read with
        /// the same counter in addData.
        /// </summary>
        private readonly System.Collections.ArrayList daysOfWeeks;
        /// <summary>
        /// Per-day detail cells of xrTable1, index-aligned with the two header lists so a removed
        /// day drops from header and detail together.
        /// </summary>
        private readonly System.Collections.ArrayList daysValues;
        /// <summary>
        /// Holds the list passed to addData; it is never null after construction or after addData,
        /// because a null argument is replaced by an empty list.
        /// </summary>
        private IList<ScheduleDisplayItem> scheduleDisplayList;
        /// <summary>
        /// Keeps the DataTable last passed to addData, the same object that addData sets as the
        /// report DataSource.
        /// </summary>
        private System.Data.DataTable dtResult;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.XRTable xrTableFixed;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell72;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell74;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell75;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay13;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay15;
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
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay31;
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
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay28;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay29;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay30;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell205;
        private DevExpress.XtraReports.UI.XRTable xrTable1;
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
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private DevExpress.XtraReports.UI.XRControlStyle xrControlStyle1;
        private DevExpress.XtraReports.UI.XRPictureBox xrPictureBox1;
        public XRLabel xrLabel_report;
        public XRLabel xrLabelReportTitle;
        private DevExpress.XtraReports.UI.XRPictureBox xrPictureBox3;
        private DevExpress.XtraReports.UI.XRLabel xrLabelStartDate;
        private DevExpress.XtraReports.UI.XRLabel xrLabel12;
        private DevExpress.XtraReports.UI.XRLabel xrLabelStopDate;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo;
        private DevExpress.XtraReports.UI.XRLine xrLine3;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.XRLine xrLine2;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1;
        private DevExpress.XtraReports.UI.XRLabel xrLabelUsername;
        private DevExpress.XtraReports.UI.XRLabel xrLabel_DateHour;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellExpectedHours;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTurnos;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellHours;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellVacations;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellBalance;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellCompensationHours;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell17;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell18;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell13;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell15;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell16;
        private DevExpress.XtraReports.UI.XRLabel xrLabel3;
        private DevExpress.XtraReports.UI.XRLabel xrLabelService;
        private DevExpress.XtraReports.UI.XRLabel xrLabelObservations;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private PageFooterBand PageFooter;
        /// <summary>
        /// InitializeComponent must run first because InitializeLanguageResource and
        /// LoadInitialData read the cells it creates. The lists must be created before
        /// LoadInitialData fills them. The logic context is dereferenced at the end of the
        /// constructor, so passing null throws here rather than later.
        /// </summary>
        public EmployeesScaleXtraReport(ILogicContext logic) {
            InitializeComponent();
            InitializeLanguageResource();

            daysNumbers = new ArrayList();
            daysOfWeeks = new ArrayList();
            daysValues = new ArrayList();
            // Stores references to the cells, not copies of their positions; a cell that addData
            // later removes from its table row stays in these lists at the same index.
            LoadInitialData();

            _logic = logic;
            // Starts empty so the field is never null, even if addData is not called.
            scheduleDisplayList = new List<ScheduleDisplayItem>();


			// Square brackets make the cell text a DevExpress field reference, so each printed row
			// shows the rhEmployeeNumber column of the DataTable given to addData instead of the
			// designer's default binding.
			if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports) {
				xrTableCellNumber.Text = "[rhEmployeeNumber]";
			}
		}

		/// <summary>
		/// Sets the static header captions from the localized resources. The two hours columns
		/// share the Hours string and differ only by the appended " (+)" or " (-)".
		/// </summary>
		public void InitializeLanguageResource() {
            xrTableCell75.Text = Resx.Name;
            xrLabelReportTitle.Text = Resx.ServiceScales;
            xrTableCell1.Text = Resx.HExpected;
            xrTableCell3.Text = Resx.Shifts;
            xrTableCell5.Text = Resx.Hours;
            xrTableCell7.Text = Resx.Vacations;
            xrTableCell9.Text = Resx.Balance;
            xrTableCell11.Text = Resx.Hours + " (+)";
            xrTableCell13.Text = Resx.Hours + " (-)";
            xrTableCell15.Text = Resx.Total;
        }
        // Tabelas utilizadas para preencher os dias do mês
        private void LoadInitialData() {
            // The order of these Add calls defines the index-to-day mapping for all of addData:
            // the cell added first is day 1 of the period. Exactly 31 are added, which matches the
            // longest span addData allows.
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

            // Must follow the same order as daysNumbers, since addData writes the number and the
            // weekday of one date through the same index.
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

            // Same order again; addData removes day columns by taking the cells at one index from
            // all three lists, so a change in order here would misalign header and data columns.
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
        /// Fills and lays out the report for one period. Columns removed here are never put back
        /// and weekend colors are not reset, so each instance is laid out for a single period. The
        /// start and stop labels are written before the period is clamped, so they show the dates
        /// as requested even when fewer columns print. _logic.EmployeeDetails.User must be set,
        /// because its Username is read unconditionally.
        /// </summary>
        public void addData(string serviceName, string observations, System.Data.DataTable data, IList<ScheduleDisplayItem> scheduleDisplayList, DateTime startDate, DateTime stopDate, bool brandConfig) {

            // The logo is loaded when brandConfig is true or when the configured logo has at least
            // one byte. DrawingBridge converts the bytes into the image assigned to the picture
            // box.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length != 0)) {
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);
			}

			xrLabelService.Text = serviceName;
            xrLabelObservations.Text = observations;

            // A null schedule list is replaced by an empty one, so the field keeps its non-null
            // rule.
            this.scheduleDisplayList = scheduleDisplayList ?? new List<ScheduleDisplayItem>();

            this.dtResult = data;

            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;

            // Day-month-year with two-digit day and month; for example 5 March 2024 prints as
            // "05-03-2024".
            xrLabelStartDate.Text = startDate.ToString("dd-MM-yyyy");
            xrLabelStopDate.Text = stopDate.ToString("dd-MM-yyyy");

            DateTime iteratorDate = startDate;
            // The code adds the length of the start month minus one day to the start date, which
            // is not the calendar end of the month. A start of 15 January adds 30 days and gives
            // 14 February. A start of 1 February 2023 adds 27 days and gives 28 February. The span
            // therefore never exceeds 31 days, which is the number of cells in each list.
            DateTime actualMonthEndDate = iteratorDate.AddDays(DateTime.DaysInMonth(iteratorDate.Year, iteratorDate.Month) - 1);
            // Both branches assign the same date, so after this block the period runs from
            // startDate to no later than actualMonthEndDate. A stop date before the start does not
            // give an empty table; it gives a full month-length span.
            if (iteratorDate.CompareTo(stopDate) > 0) {
                //caso a data inicio seja maior que a final.
                stopDate = iteratorDate.AddDays(DateTime.DaysInMonth(iteratorDate.Year, iteratorDate.Month) - 1);
            } else if (actualMonthEndDate.CompareTo(stopDate) < 0) {
                //caso a data final seja maior que o ultimo dia do primeiro mes
                stopDate = iteratorDate.AddDays(DateTime.DaysInMonth(iteratorDate.Year, iteratorDate.Month) - 1);
            }

            // Position in the three cell lists. Because the span is at most DaysInMonth days, it
            // stays within 0 to 30.
            int i = 0;
            //instanciação da tabela dinamica com tamanho necessário para o periodo selecionado
            while (iteratorDate <= stopDate) {
                // Only the day of the month is printed, so a period crossing a month boundary
                // shows, for example, 30, 31, 1, 2 with no month marker.
                XRTableCell dayNumberRow1Cell = (XRTableCell)daysNumbers[i];
                dayNumberRow1Cell.Text = Convert.ToString(iteratorDate.Day);

                XRTableCell dayWeekXRTableRow2Cell = (XRTableCell)daysOfWeeks[i];


                // Each weekday gets its three-letter resource text. Saturday and Sunday also
                // recolor both header cells of that column; the detail cell below them is left as
                // designed.
                switch (iteratorDate.DayOfWeek) {
                    case DayOfWeek.Friday:
                        dayWeekXRTableRow2Cell.Text = Resx.Friday3;
                        break;
                    case DayOfWeek.Monday:
                        dayWeekXRTableRow2Cell.Text = Resx.Monday3;
                        break;
                    case DayOfWeek.Saturday:
                        dayWeekXRTableRow2Cell.Text = Resx.Saturday3;
                        // The weekend colors come from parameter strings parsed by
                        // ColorTranslator.FromHtml, which accepts HTML forms such as "#RRGGBB" or
                        // color names. They are parsed again for every weekend cell.
                        dayNumberRow1Cell.BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        dayNumberRow1Cell.ForeColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsTextColor);
                        dayWeekXRTableRow2Cell.BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        dayWeekXRTableRow2Cell.ForeColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsTextColor);
                        break;
                    case DayOfWeek.Sunday:
                        dayWeekXRTableRow2Cell.Text = Resx.Sunday3;
                        dayNumberRow1Cell.BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        dayNumberRow1Cell.ForeColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsTextColor);
                        dayWeekXRTableRow2Cell.BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        dayWeekXRTableRow2Cell.ForeColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsTextColor);
                        break;
                    case DayOfWeek.Thursday:
                        dayWeekXRTableRow2Cell.Text = Resx.Thursday3;
                        break;
                    case DayOfWeek.Tuesday:
                        dayWeekXRTableRow2Cell.Text = Resx.Tuesday3;
                        break;
                    case DayOfWeek.Wednesday:
                        dayWeekXRTableRow2Cell.Text = Resx.Wednesday3;
                        break;
                    default:
                        dayWeekXRTableRow2Cell.Text = "";
                        return;
                }
                // The index and the date advance together, which keeps column k on day start plus
                // k.
                i++;
                iteratorDate = iteratorDate.AddDays(1);
            }
            // Example: start 1 February 2023 and stop 28 February. The loop exits with 1 March,
            // and this step brings it back to 28 February.
            iteratorDate = iteratorDate.AddDays(-1);


            // After the step back, iteratorDate is the last date printed. Unused columns are
            // removed when that date is not the first of a month or the period is shorter than 31 days.
            if (iteratorDate.Day != 1 || iteratorDate < startDate.AddDays(30)) {
                // Subtracting start minus one day counts the printed days, and Days truncates any
                // partial day, so the count matches the loop even when the two dates carry
                // different times. For example, 1 to 28 February gives 28, so j runs from 29 to 31
                // and removes three columns. A 31-day span makes j start at 32 and removes
                // nothing. The enclosing test is false only for a 31-day span that ends on a 1st,
                // such as 2 January to 1 February. In that case no column is spare, and the only
                // difference is that CanGrow is not set.
                TimeSpan ts = stopDate.Subtract(startDate.AddDays(-1));

                // j is the 1-based day position, so j - 1 is the list index. The lists are indexed
                // rather than the row's Cells collection, because the rows shrink as cells are
                // removed while the list positions stay fixed.
                for (int j = (ts.Days) + 1; j < 32; j++) {

                    XRTableCell dayNumberRow1Cell = (XRTableCell)daysNumbers[j - 1];
                    // Row 0 of the fixed table holds the day numbers and row 1 the weekdays, as
                    // the pairing with daysNumbers and daysOfWeeks shows. Removing the same day
                    // from both rows keeps the header aligned.
                    this.xrTableFixed.Rows[0].Cells.Remove(dayNumberRow1Cell);

                    XRTableCell dayWeekXRTableRow2Cell = (XRTableCell)daysOfWeeks[j - 1];
                    this.xrTableFixed.Rows[1].Cells.Remove(dayWeekXRTableRow2Cell);

                    XRTableCell dayHoursXRTableRow1Cell = (XRTableCell)daysValues[j - 1];
                    // Row 0 of xrTable1 holds the per-day detail cells. Removing day j here keeps
                    // each data column under its own header column.
                    this.xrTable1.Rows[0].Cells.Remove(dayHoursXRTableRow1Cell);

                }
                // Lets the name cell grow in height to fit its content. This is set only when the
                // removal branch runs.
                xrTableCellName.CanGrow = true;
            }
            // Binds the report to the DataTable, so the detail band prints once per row and field
            // references such as [rhEmployeeNumber] resolve against its columns. This is the last
            // step, after the day columns are final.
            base.DataSource = data;

        }
    }
}

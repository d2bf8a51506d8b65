/*
 * Fills a DevExpress monthly schedule report with one detail row per employee and up to 31 day
 * cells. The header carries a logo, a custom rich-text block, the year and month, and legend
 * tables for schedules and absence reasons. The constructor sets localized captions and colors
 * taken from the parameters in `_logic`. `AddData` must run before printing: it fills the header
 * and legends, blanks the day columns past the month's end, and sets `DataSource` to the
 * employees. The row-changed handler then writes each employee's day values into cells found by
 * their names.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraReports.UI;
using track.application.Interfaces;
using track.application.ReportViewModel;
using track.application.Helpers;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

namespace track.infrastructure.reporting.XtraReports
{
	public partial class EmployeesMonthlySchedulesWithDayOffVacationsXtraReport : XtraReport
	{
		/// <summary>
		/// Supplies the parameter set (colors, logo bytes, flags, header text) and the current
		/// user's details; read by the constructor, `AddData` and `DisableDayCell`.
		/// </summary>
		private readonly ILogicContext _logic;
		private IContainer components;

		private DetailBand Detail;
		private PageHeaderBand PageHeader;
		private TopMarginBand TopMargin;
		private BottomMarginBand BottomMargin;
		private XRControlStyle xrControlStyle1;
		private PageFooterBand PageFooter;
		private GroupHeaderBand GroupHeader1;
		private XRPictureBox xrPictureBox3;
		public XRLabel xrLabel_report;
		public XRLabel xrLabelReportTitle;
		private XRPictureBox xrPictureBox1;
		private XRTable xrTable3;
		private XRTableRow xrTableRow3;
		private XRTableCell xrTableCell3;
		private XRTableCell xrTableCell4;
		/// <summary>
		/// The day value cells are looked up by the name pattern xrTableCellDayValue{n} in
		/// `DisableDayCell` and the row handler. After a rename, `FindControl` returns null and the
		/// cell is silently skipped.
		/// </summary>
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
		private XRLabel xrLabelYear;
		private XRLabel xrLabel3;
		private XRLabel xrLabel6;
		private XRLabel xrLabelMonth;
		private XRTable xrTable2;
		private XRTableRow xrTableRow6;
		private XRTableCell xrTableCell1;
		private XRTableCell xrTableCell2;
		/// <summary>
		/// The header day cells are found by the name pattern xrTableCellDay{n} in
		/// `DisableDayCell`, so their names must keep that pattern.
		/// </summary>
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
		private GroupFooterBand GroupFooter1;
		private XRLabel xrLabel_DateHour;
		private XRPageInfo xrPageInfo1;
		private XRLine xrLine2;
		private XRLabel xrLabel5;
		private XRLine xrLine3;
		private XRLabel xrLabelUsername;
		private XRPageInfo xrPageInfo;
		private XRRichText xrRichTextCustomText;
		private XRTableCell xrTableCell20;
		private XRTableCell xrTableCell21;
		private XRTableCell xrTableCell18;
		private XRTableCell xrTableCell19;
		private XRTableCell xrTableCell22;
		private XRTableCell xrTableCell23;
		private XRTable xrTableLegend;
		/// <summary>
		/// Cells are used in pairs: the even index holds a schedule's colored abbreviation and the
		/// next cell holds its name. The hours row below uses only the odd index of each pair.
		/// </summary>
		private XRTableRow xrTableRowLegend;
		private XRTableCell xrTableCell9;
		private XRTableCell xrTableCellLegendText1;
		private XRTableCell xrTableCell10;
		private XRTableCell xrTableCellLegendText2;
		private XRTableCell xrTableCell11;
		private XRTableCell xrTableCellLegendText3;
		private XRTableCell xrTableCell12;
		private XRTableCell xrTableCellLegendText4;
		private XRTableCell xrTableCell13;
		private XRTableCell xrTableCellLegendText5;
		private XRTableCell xrTableCell14;
		private XRTableCell xrTableCellLegendText6;
		private XRTableCell xrTableCell15;
		private XRTableCell xrTableCellLegendText7;
		private XRTableCell xrTableCell16;
		private XRTableCell xrTableCellLegendText8;
		private XRTableCell xrTableCell17;
		private XRTableCell xrTableCellLegendText9;
		private XRTableRow xrTableRowHoursLegend;
		private XRTableCell xrTableCell48;
		private XRTableCell xrTableCellLegendHours1;
		private XRTableCell xrTableCell50;
		private XRTableCell xrTableCellLegendHours2;
		private XRTableCell xrTableCell52;
		private XRTableCell xrTableCellLegendHours3;
		private XRTableCell xrTableCell54;
		private XRTableCell xrTableCellLegendHours4;
		private XRTableCell xrTableCell56;
		private XRTableCell xrTableCellLegendHours5;
		private XRTableCell xrTableCell58;
		private XRTableCell xrTableCellLegendHours6;
		private XRTableCell xrTableCell60;
		private XRTableCell xrTableCellLegendHours7;
		private XRTableCell xrTableCell62;
		private XRTableCell xrTableCellLegendHours8;
		private XRTableCell xrTableCell64;
		private XRTableCell xrTableCellLegendHours9;
		/// <summary>
		/// The two reason rows are filled as one sequence of abbreviation/name pairs; the second
		/// row is addressed with an offset of 18.
		/// </summary>
		private XRTableRow xrTableRowReasons1;
		private XRTableCell xrTableCell24;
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
		private XRTableCell xrTableCell37;
		private XRTableCell xrTableCell38;
		private XRTableCell xrTableCell39;
		private XRTableCell xrTableCell40;
		private XRTableCell xrTableCell41;
		private XRTableRow xrTableRowReasons2;
		private XRTableCell xrTableCell42;
		private XRTableCell xrTableCell43;
		private XRTableCell xrTableCell44;
		private XRTableCell xrTableCell45;
		private XRTableCell xrTableCell46;
		private XRTableCell xrTableCell47;
		private XRTableCell xrTableCell49;
		private XRTableCell xrTableCell51;
		private XRTableCell xrTableCell53;
		private XRTableCell xrTableCell55;
		private XRTableCell xrTableCell57;
		private XRTableCell xrTableCell59;
		private XRTableCell xrTableCell61;
		private XRTableCell xrTableCell63;
		private XRTableCell xrTableCell65;
		private XRTableCell xrTableCell69;
		private XRTableCell xrTableCell70;
		private XRTableCell xrTableCell71;
		private XRTable xrTableLegendFHA;
		private XRTableRow xrTableRow1;
		private XRTableCell xrTableCell5;
		private XRTableCell xrTableCell6;
		private XRTableCell xrTableCell66;
		private XRTableCell xrTableCell7;
		private XRTableCell xrTableCell67;
		private XRTableCell xrTableCell8;
		private XRTableCell xrTableCell68;
		private XRTableCell xrTableCell72;
		private XRTableCell xrTableCell73;

		/// <summary>
		/// `InitializeLanguageResource` writes to the designer controls, so it has to come after
		/// `InitializeComponent`.
		/// </summary>
		public EmployeesMonthlySchedulesWithDayOffVacationsXtraReport(ILogicContext logic)
		{
			_logic = logic;
			InitializeComponent();
			InitializeLanguageResource();
			// Replaces the first column's text with the expression [rhEmployeeNumber], so that
			// column shows that field of the bound employee.
			if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
			{
				xrTableCell3.Text = "[rhEmployeeNumber]";
			}
		}

		/// <summary>
		/// `ColorTranslator.FromHtml` throws on a malformed color string. Nothing here catches
		/// that, so a bad holiday or vacation color in the parameters makes the constructor fail.
		/// </summary>
		public void InitializeLanguageResource()
		{
			xrLabelReportTitle.Text = Resx.MonthlyScale;
			xrLabel3.Text = Resx.Year + ":";
			xrLabel6.Text = Resx.Month + ":";
			xrTableCell5.Text = Resx.Subtitle + ":";
			xrTableCell66.Text = Resx.Holiday;
			xrTableCell67.Text = Resx.OnVacation;
			xrTableCell73.Text = Resx.InAbsence;
			xrLabel5.Text = Resx.User + ":";
			xrLabel_report.Text = Resx.Report;
			xrLabel_DateHour.Text = Resx.DateHour + ":";
			xrTableCell2.Text = Resx.Name;
			xrPageInfo.Format = Resx.Page0Of1;
			
			xrTableCell6.BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.HolidaysBackColor);
			xrTableCell6.ForeColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.HolidaysTextColor);
			xrTableCell7.BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsBackColor);
			xrTableCell7.ForeColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsTextColor);
			// `xrTableCell8` takes the same vacation colors as `xrTableCell7`.
			xrTableCell8.BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsBackColor);
			xrTableCell8.ForeColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsTextColor);
		}

		/// <summary>
		/// Sets the logo even without logo bytes when `brandConfig` is true. Everything from the
		/// username onward runs inside one try block, so a failure part-way leaves the rest
		/// unfilled.
		/// </summary>
		public void AddData(ScheduleByMonthReportViewModel result, bool brandConfig)
		{
			if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
			{
				xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);
			}

			// Turns line breaks and the percent tokens into HTML tags. No token is a substring of
			// another, so the order of the replacements does not change the result. A null
			// `CustomReportHeaderText` throws here, outside the try block.
			xrRichTextCustomText.Html = _logic.Parameters.ParametersDto.CustomReportHeaderText
				.Replace("\n", "<br>")
					.Replace("%br%", "<br>")
						.Replace("%b%", "<b>")
							.Replace("%b2%", "</b>")
								.Replace("%i%", "<i>")
									.Replace("%i2%", "</i>")
										.Replace("%u%", "<u>")
											.Replace("%u2%", "</u>");
			// Forces the rich text to 10 points, keeping the font name and style it already had.
			xrRichTextCustomText.Font = new DevExpress.Drawing.DXFont(xrRichTextCustomText.Font.Name, 10f, xrRichTextCustomText.Font.Style);

			try
			{
				xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
				xrLabelYear.Text = result.Year.ToString();
				xrLabelMonth.Text = BusinessCalendarHelper.GetMonthText(result.Month);

				// `i` is the cell index of the current pair and grows by 2 per schedule; at most
				// nine schedules are shown. For example, schedule index 3 writes legend cells 6
				// and 7 and hours cell 7.
				int i = 0;
                for (int index = 0; index < result.Schedules.Count && index < 9; index++)
                {
					if (i < xrTableRowLegend.Cells.Count)
					{
						var current = result.Schedules[index];
						xrTableRowLegend.Cells[i].Text = current.Abbreviation;
						xrTableRowLegend.Cells[i].BackColor = ColorTranslator.FromHtml(current.BackgroundColor);
						xrTableRowLegend.Cells[i].ForeColor = ColorTranslator.FromHtml(current.ForegroundColor);
						xrTableRowLegend.Cells[i + 1].Text = current.Name;
						xrTableRowHoursLegend.Cells[i + 1].Text = current.EntryExitDescription;
						i = i + 2;
					}
				}

				// Up to 18 reasons. Pairs go into the first row while `i` is below its cell count,
				// then into the second row at `i - 18`. With 18 cells in the first row, the tenth
				// reason (index 9, i = 18) lands in second-row cells 0 and 1.
				i = 0;
                for (int index = 0; index < result.Reasons.Count && index < 18; index++)
                {
					var current = result.Reasons[index];
					if (i < xrTableRowReasons1.Cells.Count)
					{
						xrTableRowReasons1.Cells[i].Text = current.Abbreviation;
						xrTableRowReasons1.Cells[i].BackColor = ColorTranslator.FromHtml(current.BackgroundColor);
						xrTableRowReasons1.Cells[i].ForeColor = ColorTranslator.FromHtml(current.ForegroundColor);
						xrTableRowReasons1.Cells[i + 1].Text = current.Name;
						i = i + 2;
					}
					else if ((i - 18) < xrTableRowReasons2.Cells.Count)
					{
						xrTableRowReasons2.Cells[i - 18].Text = current.Abbreviation;
						xrTableRowReasons2.Cells[i - 18].BackColor = ColorTranslator.FromHtml(current.BackgroundColor);
						xrTableRowReasons2.Cells[i - 18].ForeColor = ColorTranslator.FromHtml(current.ForegroundColor);
						xrTableRowReasons2.Cells[i - 18 + 1].Text = current.Name;
						i = i + 2;
					}
				}

				// For example, February 2023 has 28 days, so days 29 to 31 are blanked. A month
				// outside 1–12 makes `DaysInMonth` throw, which the catch below logs.
				int days = DateTime.DaysInMonth(result.Year, result.Month);
				for (int day = days + 1; day <= 31; day++)
				{
					DisableDayCell(day);
				}

				// Assigned last, so employee rows are bound only if every step above succeeded;
				// otherwise the report prints no detail rows.
				this.DataSource = result.Employees;
			}
			catch (Exception ex)
			{
				// The exception is logged and swallowed; the caller gets no sign that the report
				// is incomplete.
				AppLog.Log.Error("", ex);
			}
		}

		/// <summary>
		/// Clears both the header cell and the value cell for one day number and paints them with
		/// `DefaultBlankColor`. Unlike the string colors elsewhere, that value is used directly. A
		/// cell not found by name is skipped.
		/// </summary>
		private void DisableDayCell(int day)
		{
			XRTableCell cellDay = (XRTableCell)FindControl(string.Format("xrTableCellDay{0}", day), true);
			XRTableCell cellValue = (XRTableCell)FindControl(string.Format("xrTableCellDayValue{0}", day), true);
			if (cellDay != null)
			{
				cellDay.Text = string.Empty;
				cellDay.BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
			}
			if (cellValue != null)
			{
				cellValue.Text = string.Empty;
				cellValue.BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
			}
		}

		private void EmployeesMonthlySchedulesWithDayOffVacationsXtraReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
		{
			// Rows that are not employee view models are ignored, leaving the cells as they were.
			if (!(GetCurrentRow() is ScheduleByMonthReportEmployeeViewModel data))
			{
				return;
			}

			// `Days[index]` goes to the cell numbered index + 1, so `Days[0]` fills
			// xrTableCellDayValue1. Because one set of detail cells serves every row, cells past
			// `data.Days.Count` are not touched and keep whatever was last written to them. A
			// malformed color string throws here, during rendering, with no catch.
			for (int index = 0; index < data.Days.Count && index < 31; index++)
			{
				var current = data.Days[index];
				XRTableCell cell = FindControl(string.Format("xrTableCellDayValue{0}", index + 1), true) as XRTableCell;
				if (cell != null)
				{
					cell.Text = current.Value;
					cell.BackColor = ColorTranslator.FromHtml(current.BackgroundColor);
					cell.ForeColor = ColorTranslator.FromHtml(current.ForegroundColor);
				}
			}
		}

		/// <summary>
		/// Each time this cell prints on a page, it is reset to a white background and black text,
		/// overriding any color given to it earlier.
		/// </summary>
		private void xrTableCell20_PrintOnPage(object sender, PrintOnPageEventArgs e)
		{
			xrTableCell20.BackColor = Color.White;
			xrTableCell20.ForeColor = Color.Black;
		}

		/// <summary>
		/// Same reset as above, applied to `xrTableCell21`.
		/// </summary>
		private void xrTableCell21_PrintOnPage(object sender, PrintOnPageEventArgs e)
		{
			xrTableCell21.BackColor = Color.White;
			xrTableCell21.ForeColor = Color.Black;
		}

		/// <summary>
		/// Disposes the designer's component container only on an explicit dispose, then lets the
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

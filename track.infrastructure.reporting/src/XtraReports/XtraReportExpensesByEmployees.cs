/*
 * Builds an expenses report grouped by employee, with employees as the master source and each
 * employee's expenses in a detail report. The constructor lays out the controls and fills the
 * captions from localized resources. addData must then supply the logo, period, user and data. As
 * each employee row is reached, the row-changed handler filters the stored expenses down to that
 * employee.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Aggregates;
using DevExpress.XtraReports.UI;
using track.application.Interfaces;
using track.resources.Resources.Localization;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class XtraReportExpensesByEmployees : XtraReport
    {
        private readonly ILogicContext _logic;
        /// <summary>
        /// Holds the expenses of all employees. The row-changed handler filters it per employee.
        /// </summary>
        private List<ExpenseWithApprovalsDto> rows = new List<ExpenseWithApprovalsDto>();

        public XtraReportExpensesByEmployees(ILogicContext logic)
        {
            // Creates the cells and labels that the following lines write to, so it has to run
            // first.
            InitializeComponent();

            _logic = logic;
            InitializeLanguageResource();

            // The number cell shows the HR number instead when the company chose so.
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
                xrTableCellEmployeeNumber.Text = "[rhEmployeeNumber]";
        }

        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = Resx.Report;
            xrLabelReportTitle.Text = Resx.Expenses;
            xrLabelP.Text = Resx.Period1 + ":";
            xrTableCellEmployeeCaption1.Text = Resx.Number + ":";
            xrTableCellEmployeeCaption2.Text = Resx.Name + ":";
            xrTableCellEmployeeCaption3.Text = Resx.Department + ":";
            xrTableCellHeader1.Text = Resx.Date;
            xrTableCellHeader2.Text = Resx.Type;
            xrTableCellHeader3.Text = Resx.Description;
            xrTableCellHeader5.Text = Resx.Approved;
            xrTableCellHeader6.Text = Resx.Status;
            xrLabel_DateHour.Text = Resx.DateHour + ":";
            xrLabel2.Text = Resx.User + ":";
            xrPageInfo.TextFormatString = Resx.Page0Of1;
        }

        public void addData(List<ExpenseWithApprovalsDto> expenses, List<EmployeeReportDto> employees, DateTime start, DateTime stop, bool brandConfig)
        {
            // Replaces the designer's default logo only when brandConfig is set or logo bytes are
            // present.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);

            xrLabelTimePeriod.Text = start.ToString("dd-MM-yyyy") + " - " + stop.ToString("dd-MM-yyyy");
            xrLabelUsername.Text = _logic.EmployeeDetails?.User?.Username;
            // Stored before the report is built, because the row-changed handler reads it for
            // every employee.
            rows = expenses;
            DataSource = employees;
        }

        private void XtraReportExpensesByEmployees_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            // Each master row gets its own detail rows.
            EmployeeReportDto current = GetCurrentRow() as EmployeeReportDto;
            // A row that is not an EmployeeReportDto leaves the previous employee's expense list
            // in the detail report.
            if (current != null)
                DetailReport.DataSource = rows.Where(r => r.IdEmployees == current.IdEmployees).ToList();
        }
    }
}

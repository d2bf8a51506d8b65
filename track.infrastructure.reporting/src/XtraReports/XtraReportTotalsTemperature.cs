/*
 * Fills a landscape report whose rows are bound by column name: the detail cells show [date],
 * [type], [0] to [23] and [total], so every data table handed in needs those columns. The
 * constructor builds the layout and then overwrites footer and header texts with localized ones.
 * addData sets the logo, user name and data source. The DTO overload converts rows into such a
 * table and hands it to the DataTable overload.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraReports.UI;
using track.application.Interfaces;
using track.application.Dtos.Reports;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class XtraReportTotalsTemperature : DevExpress.XtraReports.UI.XtraReport
    {
        private readonly ILogicContext _logic;
        public XtraReportTotalsTemperature(ILogicContext logic)
        {
            // Must run first, because InitializeLanguageResource writes to controls that only
            // exist after this call.
            InitializeComponent();
            InitializeLanguageResource();
            _logic = logic;
        }

        public void InitializeLanguageResource()
        {
            xrLabel5.Text = track.resources.Resources.Localization.Resx.User + ":";
            xrLabel_report.Text = track.resources.Resources.Localization.Resx.Report;
            xrLabel_DateHour.Text = track.resources.Resources.Localization.Resx.DateHour;
            // Replaces the designer's page-number format with the localized one, which should keep
            // the {0} and {1} placeholders.
            xrPageInfo.Format = track.resources.Resources.Localization.Resx.Page0Of1;
        }

        public void addData(DataTable result, Boolean brandConfig)
        {
            // --- Inserção do Logo da Empresa ---
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
            {
                // The logo is replaced when brandConfig is true or when the stored logo bytes are
                // non-empty.
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);
            }

            // Reads through EmployeeDetails.User, so those must be set before addData is called.
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            DataSource = result;
        }

        public void addData(IReadOnlyList<TemperatureHourlyTotalsRowDto> rows, bool brandConfig)
        {
            // A null list becomes empty, which yields a table with all columns but no rows.
            var list = rows ?? Array.Empty<TemperatureHourlyTotalsRowDto>();
            addData(ToLegacyTemperatureTotalsTable(list), brandConfig);
        }

        private static DataTable ToLegacyTemperatureTotalsTable(IReadOnlyList<TemperatureHourlyTotalsRowDto> rows)
        {
            var t = new DataTable();
            // These names must match the designer bindings; for example, hour 5 lands in column
            // "5", which feeds the [5] cell.
            t.Columns.Add("total", typeof(int));
            for (var h = 0; h < 24; h++)
            {
                t.Columns.Add(h.ToString(), typeof(int));
            }

            t.Columns.Add("date", typeof(DateTime));
            t.Columns.Add("type", typeof(string));
            foreach (var r in rows)
            {
                var dr = t.NewRow();
                dr["total"] = r.Total;
                dr["0"] = r.Hour0;
                dr["1"] = r.Hour1;
                dr["2"] = r.Hour2;
                dr["3"] = r.Hour3;
                dr["4"] = r.Hour4;
                dr["5"] = r.Hour5;
                dr["6"] = r.Hour6;
                dr["7"] = r.Hour7;
                dr["8"] = r.Hour8;
                dr["9"] = r.Hour9;
                dr["10"] = r.Hour10;
                dr["11"] = r.Hour11;
                dr["12"] = r.Hour12;
                dr["13"] = r.Hour13;
                dr["14"] = r.Hour14;
                dr["15"] = r.Hour15;
                dr["16"] = r.Hour16;
                dr["17"] = r.Hour17;
                dr["18"] = r.Hour18;
                dr["19"] = r.Hour19;
                dr["20"] = r.Hour20;
                dr["21"] = r.Hour21;
                dr["22"] = r.Hour22;
                dr["23"] = r.Hour23;
                dr["date"] = r.ReportDate;
                // A null row type is stored as an empty string.
                dr["type"] = r.RowType ?? string.Empty;
                t.Rows.Add(dr);
            }

            return t;
        }

        private void XtraReportTotalsTemperature_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
        }
    }
}

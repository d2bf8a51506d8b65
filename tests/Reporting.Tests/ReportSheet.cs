using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using DevExpress.XtraReports.UI;
using Moq;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.application.Interfaces;
using track.application.Logic;
using track.domain.Entities;
using Xunit;

namespace Reporting.Tests
{
    /// <summary>
    /// What the reports need from the program around them (a logic context with the company's
    /// parameters and the signed-in user), and a report's xlsx export read back as rows of texts.
    /// </summary>
    internal static class ReportSheet
    {
        public static ILogicContext Logic()
        {
            var logic = new Mock<ILogicContext>();
            var parameters = new Parameters(logic.Object)
            {
                ParametersDto = new ParameterSettings
                {
                    WeekendsBackColor = "#D3D3D3", WeekendsTextColor = "#000000", HolidaysBackColor = "#FFC0CB", HolidaysTextColor = "#000000",
                    VacationsBackColor = "#90EE90", VacationsTextColor = "#000000", CustomReportHeaderText = "",
                    DefaultBlankColor = System.Drawing.Color.White
                }
            };
            logic.SetupGet(l => l.Parameters).Returns(parameters);
            logic.SetupGet(l => l.EmployeeDetails).Returns(new EmployeeDetailsDto { User = new UserDto { Username = "supervisor" } });
            return logic.Object;
        }

        public static List<List<string>> Rows(XtraReport report)
        {
            using (var stream = new MemoryStream())
            {
                report.ExportToXlsx(stream);
                stream.Position = 0;
                return Read(stream);
            }
        }

        public static List<List<string>> Read(Stream stream)
        {
            using (var workbook = new XLWorkbook(stream))
                return workbook.Worksheet(1).RowsUsed()
                    .Select(row => row.Cells(1, row.LastCellUsed().Address.ColumnNumber).Select(c => c.GetFormattedString()).ToList())
                    .ToList();
        }

        /// <summary>The index of the first row holding all the values, each in a cell of its own.</summary>
        public static int IndexOf(List<List<string>> rows, params string[] values)
        {
            int index = rows.FindIndex(r => values.All(r.Contains));
            Assert.True(index >= 0, "no row holds " + string.Join(" | ", values) + "\n" + string.Join("\n", rows.Select(r => string.Join(" | ", r.Where(c => c != "")))));
            return index;
        }
    }
}

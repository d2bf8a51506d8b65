/*
 * Supplies the RFID cards section of the employee file report. It resolves the employee ids chosen
 * by the filters and passes them to the RFID card mapper, whose rows become the report data.
 */
using System;
using System.Threading.Tasks;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;

namespace track.application.Reporting.Advanced.EmployeeFile
{
    /// <summary>
    /// Cartões RFID associados ao colaborador (RfidCard), uma linha por cartão.
    /// </summary>
    public sealed class AdvancedEmployeeRfidCardsDataProvider : IAdvancedReportDataProvider
    {
        public string ReportKindKey => "employee-rfid-cards";
        public string DisplayName => "Ficha — Cartões RFID";
        public Type ViewModelType => typeof(RfidCardsRowViewModel);

        public Task<object> GetDataAsync(AdvancedReportFilterContext filters, ILogicContext logic)
        {
            // Resolving and mapping both finish before the task is created, so exceptions surface
            // synchronously to the caller.
            var employeeIds = AdvancedEmployeeReportMapperHelper.ResolveEmployeeIds(filters, logic);
            return Task.FromResult<object>(AdvancedEmployeeRfidCardsReportMapper.Map(logic, employeeIds));
        }
    }
}

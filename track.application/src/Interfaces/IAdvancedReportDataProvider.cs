using System;
using System.Threading.Tasks;
using track.application.Reporting.Advanced;

namespace track.application.Interfaces;

/// <summary>
/// Fonte de dados de um tipo de relatório avançado (SQL + modelo de linha alinhado ao Excel).
/// </summary>
public interface IAdvancedReportDataProvider
{
    /// <summary>
    /// Identifies this provider among the report types.
    /// </summary>
    string ReportKindKey { get; }
    string DisplayName { get; }

    /// <summary>
    /// Tipo concreto da linha da view (para geração de schema de export tipado).
    /// </summary>
    Type ViewModelType { get; }

    /// <summary>
    /// Obtém linhas de relatório como objeto do tipo <see cref="ViewModelType"/>.
    /// </summary>
    Task<object> GetDataAsync(AdvancedReportFilterContext filters, ILogicContext logic);
}

using System;
using System.Collections.Generic;
using track.domain.Entities;

namespace track.application.Interfaces
{
    /// <summary>
    /// Serviço de leitura de modelos de exportação Excel.
    /// </summary>
    public interface IExportModelRepository
    {
        /// <summary>
        /// Retorna o primeiro modelo activo do grupo indicado.
        /// Devolve null se não existir modelo activo do grupo, ou se o grupo for o equivalente —
        /// nesse caso o caller usa a configuração default de exportação.
        /// </summary>
        ExportModelDto GetExportModelDto(Guid idExportModelGroup, string entityType, string outputFormat);

        /// <summary>
        /// Retorna os campos activos de um modelo, ordenados por Sequence crescente.
        /// Inclui campos calculados e os campos do catálogo para que o caller identifique cada campo.
        /// </summary>
        List<ExportModelFieldDto> GetExportModelFieldWithCatalogDtoByModel(Guid idExportModel, bool onlyActive = true);
    }
}

using System;

namespace track.application.ViewModels
{
    /// <summary>
    /// Linha para exportação UMAN Excel/TXT a partir de <c>ProcessMovementsTimezone</c> (já filtradas na aplicação).
    /// </summary>
    public sealed class UManMovementExportRow
    {
        /// <summary>
        /// Kind (UTC or local) is not fixed by this type; it keeps whatever the producer sets.
        /// </summary>
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// Chave do tipo de terminal em <c>Terminals.Type</c> (ver <c>track.domain.Helpers.TerminalTypesKeys</c>).
        /// </summary>
        public string TerminalId { get; set; } = string.Empty;

        /// <summary>
        /// Preenchido só quando não existe registo no ano civil da coluna Excel (lookup na origem).
        /// </summary>
        public string EmployeeCompany { get; set; } = string.Empty;

        /// <summary>
        /// Mesmo critério usado para filtrar no grelha (classificação ou número mecanográfico).
        /// </summary>
        public string EmployeeId { get; set; } = string.Empty;
    }
}

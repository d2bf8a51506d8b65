using System;

namespace track.application.Models
{
    /// <summary>Linha lida da base applicational para construir <see cref="PrimaveraTaskManagementGridRow"/>.</summary>
    public sealed class PrimaveraTaskManagementQueryRow
    {
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public DateTime Date { get; set; }
        /// <summary>
        /// Compared against two known movement ids to choose the grid's MovType.
        /// </summary>
        public Guid MovimentType { get; set; }
        public string WorkCode { get; set; } = string.Empty;
    }
}

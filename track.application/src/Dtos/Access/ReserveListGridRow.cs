using System;
using System.ComponentModel.DataAnnotations;

namespace track.application.Dtos.Access;

/// <summary>
/// Linha da grid de reservas com campos de data/hora prontos para o cliente formatar por país.
/// </summary>
public sealed class ReserveListGridRow
{
    /// <summary>Campo chave da grid principal (execução por id).</summary>
    [Key]
    public Guid IdReserves { get; set; }

    public string VisitorName { get; set; } = string.Empty;
    public int VisitorNumber { get; set; }
    public string SpaceName { get; set; } = string.Empty;
    public string RoomName { get; set; } = string.Empty;
    public string PlaceName { get; set; } = string.Empty;
    /// <summary>
    /// Each of DisplayDate, StartTime and EndTime is a full DateTime, so callers should not assume
    /// the time parts of StartTime and EndTime share DisplayDate's date.
    /// </summary>
    public DateTime DisplayDate { get; set; }
    public DateTime StartTime { get; set; }
    public DateTime EndTime { get; set; }
}

using System;

namespace track.application.Dtos.Access;

/// <summary>
/// Intervalo de uma reserva (hora de início e fim) para o motor de autorização do visitante.
/// </summary>
public sealed class ReserveVisitorDaySlotDto
{
    /// <summary>
    /// One reservation interval for a visitor's day.
    /// </summary>
    public DateTime StartTime { get; set; }
    public DateTime EndTime { get; set; }
}

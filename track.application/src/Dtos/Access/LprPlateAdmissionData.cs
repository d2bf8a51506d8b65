using System;

namespace track.application.Dtos.Access;

/// <summary>
/// Resultado neutro para matrícula LPR (sem DTOs legados do sistema de visitantes).
/// </summary>
public sealed class LprPlateAdmissionData
{
    /// <summary>
    /// Result of admitting a plate: the visitor it maps to, the plate as normalized, and whether
    /// that visitor was just created.
    /// </summary>
    public Guid VisitorId { get; set; }
    public int VisitorNumber { get; set; }
    public string NormalizedPlate { get; set; } = string.Empty;
    public bool WasNewVisitor { get; set; }
}

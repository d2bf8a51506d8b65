using System;

namespace track.application.Dtos.Access;

/// <summary>
/// Linha mínima de <c>LprInputReaders</c> usada na automação LPR.
/// </summary>
public sealed class LprGateReaderRowDto
{
    /// <summary>
    /// The time zone together with the entry and exit windows in minutes for one LPR reader device.
    /// </summary>
    public Guid IdDevices { get; set; }
    public Guid IdTimeZones { get; set; }
    public int EntryMinutes { get; set; }
    public int ExitMinutes { get; set; }
}

using System.Globalization;

namespace track.application.Services.Parking;

/// <summary>
/// Reads the payload of a parking ticket's QR code: the ticket's NPedido, optionally followed by
/// "|" and the POS article code (for example "1001" or "1001|EST01").
/// </summary>
public static class ParkAccessTicketPayload
{
    public static bool TryParse(string? payload, out ParkAccessTicketLookup lookup)
    {
        lookup = default;
        if (string.IsNullOrWhiteSpace(payload))
            return false;

        var parts = payload!.Trim().Split(new[] { '|' }, 2);
        if (!int.TryParse(parts[0].Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out var nPedido) || nPedido <= 0)
            return false;

        lookup = new ParkAccessTicketLookup(nPedido, parts.Length > 1 ? parts[1].Trim() : string.Empty);
        return true;
    }
}

/*
 * Supplies the kiosk name to show, falling back to the fixed Fallback text when the given name is
 * null, empty or whitespace.
 */
namespace track.application.Services.Parking
{
    public static class ParkKioskCatalogNames
    {
        public const string Fallback = "Quiosque";

        public static string Resolve(string name)
        {
            var trimmed = (name ?? string.Empty).Trim();
            return string.IsNullOrWhiteSpace(trimmed) ? Fallback : trimmed;
        }
    }
}

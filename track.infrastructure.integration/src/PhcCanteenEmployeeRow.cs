/*
 * Holds one employee record as five text fields, each starting as an empty string rather than
 * null.
 */
namespace track.infrastructure.integration
{
    public sealed class PhcCanteenEmployeeRow
    {
        public string Number { get; set; } = string.Empty;

        public string Name { get; set; } = string.Empty;

        public string Company { get; set; } = string.Empty;

        public string Type { get; set; } = string.Empty;

        public string Status { get; set; } = string.Empty;
    }
}

/*
 * Carries the employer name, NIF and CAE that export validation requires and the XML embeds.
 */
namespace track.application.Helpers;

public sealed class TrainingAnnexCEmployerHeader
{
    public string CompanyName { get; set; } = string.Empty;

    public string CompanyNif { get; set; } = string.Empty;

    public string CompanyPrincipalCae { get; set; } = string.Empty;
}

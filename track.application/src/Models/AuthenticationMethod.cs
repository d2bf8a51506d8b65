namespace track.application.Models;

/// <summary>
/// How a user signed in; written to the audit log by name.
/// </summary>
public enum AuthenticationMethod
{
    Credentials,
    Password,
    WindowsAd,
    AzureAdSaml
}

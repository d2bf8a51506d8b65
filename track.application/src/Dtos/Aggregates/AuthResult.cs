namespace track.application.Dtos.Aggregates;

/// <summary>
/// The answer of IAuthenticationService; no caller reads a member of it.
/// </summary>
public class AuthResult
{
}

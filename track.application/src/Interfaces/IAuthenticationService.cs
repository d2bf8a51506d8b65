/*
 * Declares the authentication contract. One method checks a username and password, the other takes
 * a username alone, and both return an AuthResult.
 */
using track.application.Dtos.Aggregates;

namespace track.application.Interfaces
{
    public interface IAuthenticationService
    {
        AuthResult Authenticate(string username, string password, string appName, string callerApp = null);

        AuthResult AuthenticateByUsername(string username, string appName, string callerApp = null);
    }
}

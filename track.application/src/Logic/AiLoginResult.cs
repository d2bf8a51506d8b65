/*
 * Carries a login call's outcome: success flag, tokens, error message and raw response text.
 */
namespace track.application.Logic;

public class AiLoginResult
{
    public bool Success { get; set; }
    public string Token { get; set; }
    public string AccessToken { get; set; }
    public string RefreshToken { get; set; }
    public string ErrorMessage { get; set; }
    public string RawJson { get; set; }
}

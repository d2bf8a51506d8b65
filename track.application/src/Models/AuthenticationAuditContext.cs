namespace track.application.Models;

/// <summary>
/// Who signed in or out, from where and how, as AuthenticationAuditService writes it to the
/// audit log.
/// </summary>
public class AuthenticationAuditContext
{
    public string App { get; set; } = string.Empty;
    public string Username { get; set; } = string.Empty;
    public Guid IdUsers { get; set; }
    public Guid IdEmployees { get; set; }
    public string IpAddress { get; set; } = string.Empty;
    public string Browser { get; set; } = string.Empty;
    public string Device { get; set; } = string.Empty;
    public string PageName { get; set; } = string.Empty;
    public AuthenticationMethod Method { get; set; }
    public string FailureReason { get; set; } = string.Empty;
}

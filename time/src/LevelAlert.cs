/// <summary>The alert box levels, as ShowAlertBox takes them by name.</summary>
public enum LevelAlert
{
    Info,
    Success,
    Warning,
    Error
}

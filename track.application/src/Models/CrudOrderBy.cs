namespace track.application.Models;

/// <summary>
/// One ORDER BY term of a generic query: a property name and its direction.
/// </summary>
public sealed class CrudOrderBy
{
    public string ColumnName { get; set; } = string.Empty;
    public bool Descending { get; set; }

    public static CrudOrderBy Ascending(string columnName) =>
        new() { ColumnName = columnName, Descending = false };

    public static CrudOrderBy Desc(string columnName) =>
        new() { ColumnName = columnName, Descending = true };
}

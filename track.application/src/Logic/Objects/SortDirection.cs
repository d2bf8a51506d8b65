namespace track.application.Logic.Objects
{
    /// <summary>
    /// Order of OperationComparer; the default value is ascending.
    /// </summary>
    public enum SortDirection
    {
        Asc,
        Descending
    }
}

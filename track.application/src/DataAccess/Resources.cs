namespace track.application.DataAccess
{
    /// <summary>The names of the data resources that commands (delete, undo) act on.</summary>
    public static partial class Resources
    {
        public const string Departments = "Departments";
    }
}

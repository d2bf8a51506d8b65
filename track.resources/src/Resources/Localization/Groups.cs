namespace track.resources.Resources.Localization
{
    /// <summary>
    /// Resource keys of the menu groups, as the pages hand them to the audit of a page view.
    /// </summary>
    public static class Groups
    {
        public const string DataAtribs = nameof(Resx.DataAtribs);
    }
}

namespace track.resources.Resources.Localization
{
    /// <summary>
    /// Resource keys of the pages, as the pages hand them to the audit of a page view.
    /// </summary>
    public static class Pages
    {
        public const string AutomaticInsAndOuts = nameof(Resx.AutomaticInsAndOuts);
        public const string Competencies = nameof(Resx.Competencies);
        public const string Department = nameof(Resx.Department);
        public const string Gender = nameof(Resx.Gender);
        public const string OvertimesType = nameof(Resx.OvertimesType);
        public const string TypeOfDocuments = nameof(Resx.TypeOfDocuments);
    }
}

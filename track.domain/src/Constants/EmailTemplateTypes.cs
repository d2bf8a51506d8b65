using System;

namespace track.domain.Constants
{
    /// <summary>
    /// E-mail template types. Only one template of a system type (new user, ...) is active at a
    /// time; generic templates may be active side by side.
    /// </summary>
    public static class EmailTemplateTypes
    {
        public static bool AllowsMultipleActive(string templateType)
        {
            return string.Equals((templateType ?? string.Empty).Trim(), "Generic", StringComparison.OrdinalIgnoreCase);
        }
    }
}

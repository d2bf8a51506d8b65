/*
 * Maps stored auth-mode text to EmailAuthMode and falls back to ClassicSmtp for blank or
 * unrecognized text; ToStorageValue writes the enum name, which Parse reads back.
 */
namespace track.infrastructure.notifications
{
    public static class EmailAuthModeParser
    {
        public static EmailAuthMode Parse(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return EmailAuthMode.ClassicSmtp;
            }

            EmailAuthMode mode;
            // The parse is trimmed and case-insensitive, so " office365SmtpOAuth " gives
            // Office365SmtpOAuth.
            if (System.Enum.TryParse(value.Trim(), true, out mode))
            {
                return mode;
            }

            return EmailAuthMode.ClassicSmtp;
        }

        public static string ToStorageValue(EmailAuthMode mode)
        {
            return mode.ToString();
        }
    }
}

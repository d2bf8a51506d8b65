/*
 * Holds the database settings read from AppDatabase.txt.
 */
namespace track.application.Logic;

public class AppDatabaseSettings
{
    public bool UseCloud { get; set; }
    public string ConnectionString { get; set; } = string.Empty;
    public string Language { get; set; } = string.Empty;

    /// <summary>
    /// Takes the second dash-separated part: "pt-BR" gives "BR", "en" gives "en", blank gives "PT".
    /// </summary>
    public string CountryCode
    {
        get
        {
            if (string.IsNullOrWhiteSpace(Language))
                return "PT";
            var parts = Language.Split('-');
            return parts.Length > 1 ? parts[1] : parts[0];
        }
    }
}

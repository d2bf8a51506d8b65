/*
 * Holds how many seconds the success and error result screens stay visible, stored in JSON under
 * fixed property names. Parse returns 5-second defaults for blank, "{}" or failing input and
 * clamps any values it parses. Normalized clamps in place, and ToJson serializes only after
 * clamping, so values read or written through these methods stay between 1 and 300.
 */
using Newtonsoft.Json;

namespace track.application.Services.Parking
{
    /// <summary>
    /// Tempi di visualizzazione delle schermate di esito (successo/errore), in secondi.
    /// </summary>
    public sealed class ParkKioskTemplateSettings
    {
        public const int DefaultSeconds = 5;
        public const int MinSeconds = 1;
        public const int MaxSeconds = 300;

        [JsonProperty("successVisibleSeconds")]
        public int SuccessVisibleSeconds { get; set; } = DefaultSeconds;

        [JsonProperty("errorVisibleSeconds")]
        public int ErrorVisibleSeconds { get; set; } = DefaultSeconds;

        public static ParkKioskTemplateSettings Parse(string json)
        {
            if (string.IsNullOrWhiteSpace(json) || json.Trim() == "{}")
            {
                return new ParkKioskTemplateSettings();
            }
            try
            {
                var settings = JsonConvert.DeserializeObject<ParkKioskTemplateSettings>(json);
                // Properties missing from the JSON keep their initializer value of DefaultSeconds
                // before clamping.
                return (settings ?? new ParkKioskTemplateSettings()).Normalized();
            }
            catch (System.Exception)
            {
                return new ParkKioskTemplateSettings();
            }
        }

        /// <summary>
        /// Mutates this instance and returns it, which lets Parse and ToJson chain the call.
        /// </summary>
        public ParkKioskTemplateSettings Normalized()
        {
            SuccessVisibleSeconds = Clamp(SuccessVisibleSeconds);
            ErrorVisibleSeconds = Clamp(ErrorVisibleSeconds);
            return this;
        }

        public string ToJson() => JsonConvert.SerializeObject(Normalized());

        /// <summary>
        /// Values below MinSeconds reset to DefaultSeconds, not to the minimum: 0 becomes 5, 500
        /// becomes 300, and 12 stays 12.
        /// </summary>
        public static int Clamp(int seconds)
        {
            if (seconds < MinSeconds)
            {
                return DefaultSeconds;
            }
            if (seconds > MaxSeconds)
            {
                return MaxSeconds;
            }
            return seconds;
        }
    }
}

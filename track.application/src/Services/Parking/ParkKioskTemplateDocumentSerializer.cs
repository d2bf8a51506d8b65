/*
 * Converts the kiosk template document to and from camelCase JSON with null values left out, and
 * returns a fresh default document when the input is blank, "{}", invalid JSON or deserializes to
 * null. Documents that deserialize successfully, and every document written by ToJson, pass
 * through ParkKioskTemplateStyle.Normalize first, and ToJson normalizes the object it is given in
 * place.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using track.application.ViewModels.Parking;

namespace track.application.Services.Parking
{
    /// <summary>
    /// Serializza/deserializza il documento template del chiosco parcheggi in JSON
    /// (nomi proprietà camelCase, valori null omessi).
    /// </summary>
    public static class ParkKioskTemplateDocumentSerializer
    {
        /// <summary>
        /// Shared by Parse and ToJson, so property naming and null omission are the same in both
        /// directions.
        /// </summary>
        private static readonly JsonSerializerSettings Options = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
            NullValueHandling = NullValueHandling.Ignore
        };

        public static ParkKioskTemplateDocument Parse(string json)
        {
            // A trimmed "{}" is handled like empty input and gets CreateDefault() instead of being
            // deserialized.
            if (string.IsNullOrWhiteSpace(json) || json.Trim() == "{}")
            {
                return CreateDefault();
            }
            try
            {
                var doc = JsonConvert.DeserializeObject<ParkKioskTemplateDocument>(json, Options);
                if (doc == null)
                {
                    return CreateDefault();
                }
                ParkKioskTemplateStyle.Normalize(doc);
                return doc;
            }
            catch (JsonException)
            {
                return CreateDefault();
            }
        }

        public static string ToJson(ParkKioskTemplateDocument document)
        {
            var doc = document ?? CreateDefault();
            ParkKioskTemplateStyle.Normalize(doc);
            return JsonConvert.SerializeObject(doc, Options);
        }

        /// <summary>
        /// Not normalized here, so its individual screens are filled in only if the document later
        /// goes through Normalize.
        /// </summary>
        public static ParkKioskTemplateDocument CreateDefault()
        {
            return new ParkKioskTemplateDocument
            {
                Revision = 1,
                Background = "#1A1A2E",
                Screens = new ParkKioskTemplateScreens()
            };
        }
    }
}

/*
 * Reads and writes ticket print templates as JSON. Parse and ToJson both pass the document through
 * Normalize. Documents out of either therefore have a paper size of 60 or 80, a non-null property
 * list and non-null property values. Blank input, an empty object or a JSON null yields the
 * built-in default template. LooksLikeTicketTemplate checks the shape of the text without building
 * a document.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using track.application.ViewModels.Parking.TicketTemplate;

namespace track.application.Services.Parking
{
    public static class ParkTicketTemplateDocumentSerializer
    {
        /// <summary>
        /// Null members are omitted when writing, and the output is indented.
        /// </summary>
        private static readonly JsonSerializerSettings Options = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            Formatting = Formatting.Indented
        };

        /// <summary>
        /// Matches a quoted key followed by an equals sign, so it can be rewritten with a colon.
        /// </summary>
        private static readonly Regex LegacyJsonKeyEqualsRegex = new Regex(@"""([^""]+)""\s*=", RegexOptions.Compiled);

        public static ParkTicketTemplateDocument Parse(string json)
        {
            if (string.IsNullOrWhiteSpace(json) || json.Trim() == "{}")
            {
                return CreateDefault();
            }

            // A JsonException thrown while parsing the rewritten text is not caught and reaches
            // the caller.
            try
            {
                return ParseCore(json);
            }
            catch (JsonException)
            {
                // Plantillas antiguas con "key" = value en vez de "key": value.
                return ParseCore(LegacyJsonKeyEqualsRegex.Replace(json, "\"$1\":"));
            }
        }

        public static string ToJson(ParkTicketTemplateDocument document)
        {
            var doc = document ?? CreateDefault();
            // Normalize changes the passed document itself before it is serialized.
            Normalize(doc);
            return JsonConvert.SerializeObject(doc, Options);
        }

        public static ParkTicketTemplateDocument CreateDefault()
        {
            // The default layout is a bold double-size heading, then the ticket number, the issue
            // date-time and a QR code, each as a placeholder resolved at print time.
            return new ParkTicketTemplateDocument
            {
                CutAfterPrint = true,
                CutAfterPrintMode = 0,
                Feeds = 2,
                PaperSize = 80,
                Properties =
                {
                    new ParkTicketProperty { Type = "text", Value = "PARQUE", Enabled = true, Feeds = 1, Align = 1, Bold = true, DoubleHeight = true, DoubleWidth = true },
                    new ParkTicketProperty { Type = "text", Value = "${ticket_number}", Enabled = true, Feeds = 1, Align = 0, Bold = true },
                    new ParkTicketProperty { Type = "text", Value = "${datetime}", Enabled = true, Feeds = 1, Align = 0 },
                    new ParkTicketProperty { Type = "qrcode", Value = "${qrcode}", Enabled = true, Feeds = 1, Align = 0, Width = 6 }
                }
            };
        }

        public static void Normalize(ParkTicketTemplateDocument document)
        {
            if (document == null)
            {
                return;
            }

            // Any paper size other than 60 or 80 is reset to 80.
            if (document.PaperSize != 60 && document.PaperSize != 80)
            {
                document.PaperSize = 80;
            }

            if (document.Properties == null)
            {
                document.Properties = new List<ParkTicketProperty>();
                // Returns early, since an empty list has no properties to normalize.
                return;
            }

            foreach (var property in document.Properties)
            {
                property.Type = ParkTicketTemplateTypes.Normalize(property.Type);
                property.Value = property.Value ?? string.Empty;
            }
        }

        private static ParkTicketTemplateDocument ParseCore(string json)
        {
            var document = JsonConvert.DeserializeObject<ParkTicketTemplateDocument>(json, Options);
            if (document == null)
            {
                return CreateDefault();
            }

            Normalize(document);
            return document;
        }

        public static bool LooksLikeTicketTemplate(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return false;
            }

            try
            {
                var token = JToken.Parse(json);
                // True only for a JSON object with a properties key. Arrays, scalars and malformed
                // text give false.
                return token is JObject obj && obj["properties"] != null;
            }
            catch (JsonException)
            {
                return false;
            }
        }
    }
}

/*
 * Newtonsoft.Json models for a ticket print template: a document with cut, upside-down, feed and
 * paper settings plus an ordered list of blocks. Each block is a text, image or QR code with
 * optional formatting. ParkTicketPrintValues carries per-ticket values, and
 * ParkTicketTemplateTypes folds stored type strings into the three supported kinds.
 */
using Newtonsoft.Json;

namespace track.application.ViewModels.Parking.TicketTemplate;

/// <summary>
/// Representa um bloco individual do modelo de tickets (texto, imagem ou QR Code).
/// </summary>
public sealed class ParkTicketProperty
{
    [JsonProperty("feeds")]
    public int Feeds { get; set; }

    [JsonProperty("align")]
    public int Align { get; set; }

    [JsonProperty("enabled")]
    public bool Enabled { get; set; } = true;

    /// <summary>
    /// The nullable members keep an unset option distinguishable from an explicit false or 0.
    /// </summary>
    [JsonProperty("charfont")]
    public int? CharFont { get; set; }

    [JsonProperty("charheight")]
    public int? CharHeight { get; set; }

    [JsonProperty("charwidth")]
    public int? CharWidth { get; set; }

    [JsonProperty("bold")]
    public bool? Bold { get; set; }

    [JsonProperty("italic")]
    public bool? Italic { get; set; }

    [JsonProperty("emphasized")]
    public bool? Emphasized { get; set; }

    [JsonProperty("inverse")]
    public bool? Inverse { get; set; }

    [JsonProperty("underline")]
    public bool? Underline { get; set; }

    [JsonProperty("doubleHeight")]
    public bool? DoubleHeight { get; set; }

    [JsonProperty("doubleWidth")]
    public bool? DoubleWidth { get; set; }

    [JsonProperty("source")]
    public string? Source { get; set; }

    [JsonProperty("width")]
    public int? Width { get; set; }

    [JsonProperty("height")]
    public int? Height { get; set; }

    [JsonProperty("typeface")]
    public string? Typeface { get; set; }

    [JsonProperty("textsize")]
    public int? TextSize { get; set; }

    [JsonProperty("showbackground")]
    public bool? ShowBackground { get; set; }

    [JsonProperty("scaletofit")]
    public int? ScaleToFit { get; set; }

    /// <summary>
    /// Stored type strings are interpreted through ParkTicketTemplateTypes, which ignores case and
    /// treats the legacy imagetext as a QR code.
    /// </summary>
    [JsonProperty("type")]
    public string Type { get; set; } = ParkTicketTemplateTypes.Text;

    [JsonProperty("value")]
    public string Value { get; set; } = string.Empty;
}

/// <summary>Documento JSON do modelo de ticket com lista linear de blocos.</summary>
public sealed class ParkTicketTemplateDocument
{
    [JsonProperty("cutafterprint")]
    public bool CutAfterPrint { get; set; } = true;

    [JsonProperty("cutafterprintmode")]
    public int CutAfterPrintMode { get; set; }

    [JsonProperty("upsidedown")]
    public bool UpsideDown { get; set; }

    /// <summary>
    /// This document-level Feeds starts at 2, while each block's own Feeds starts at 0.
    /// </summary>
    [JsonProperty("feeds")]
    public int Feeds { get; set; } = 2;

    [JsonProperty("papersize")]
    public int PaperSize { get; set; } = 80;

    [JsonProperty("properties")]
    public List<ParkTicketProperty> Properties { get; set; } = [];
}

/// <summary>Item da lista de modelos de tickets.</summary>
public sealed class ParkTicketTemplateListItem
{
    public string FileName { get; set; } = string.Empty;
    public string DisplayName { get; set; } = string.Empty;
}

/// <summary>Valores dinâmicos aplicados na impressão do ticket.</summary>
public sealed class ParkTicketPrintValues
{
    public string TicketNumber { get; set; } = string.Empty;
    public string QrPayload { get; set; } = string.Empty;
    public string KioskName { get; set; } = string.Empty;
    public string Image1 { get; set; } = string.Empty;
    /// <summary>
    /// IssuedAt defaults to the local DateTime.Now captured at construction, so a reused instance
    /// keeps that first time unless reassigned.
    /// </summary>
    public DateTime IssuedAt { get; set; } = DateTime.Now;
}

/// <summary>Tipos suportados nos blocos do modelo de ticket.</summary>
public static class ParkTicketTemplateTypes
{
    public const string Text = "text";
    public const string Image = "image";
    public const string QrCode = "qrcode";
    public const string ImageTextLegacy = "imagetext";

    /// <summary>
    /// Case-insensitive: imagetext or qrcode give qrcode, and image gives image. Anything else,
    /// including null, empty or an unknown name such as barcode, gives text, and ImageText, for
    /// example, becomes qrcode.
    /// </summary>
    public static string Normalize(string? type) =>
        string.Equals(type, ImageTextLegacy, StringComparison.OrdinalIgnoreCase)
            || string.Equals(type, QrCode, StringComparison.OrdinalIgnoreCase)
            ? QrCode
            : string.Equals(type, Image, StringComparison.OrdinalIgnoreCase)
                ? Image
                : Text;

    /// <summary>
    /// Both checks go through Normalize, so a legacy imagetext block counts as a QR code and never
    /// as an image.
    /// </summary>
    public static bool IsQrCode(string? type) =>
        string.Equals(Normalize(type), QrCode, StringComparison.OrdinalIgnoreCase);

    public static bool IsImage(string? type) =>
        string.Equals(Normalize(type), Image, StringComparison.OrdinalIgnoreCase);
}

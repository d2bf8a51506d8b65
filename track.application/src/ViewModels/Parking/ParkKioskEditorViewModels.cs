/*
 * Plain data holders for the parking kiosk editor: intercom credentials, three row shapes for
 * kiosk lookups, lists and intercom calls, and a template document for kiosk screens. A
 * ParkKioskTemplateDocument owns one Idle, one Success and one Error screen, each screen owns a
 * list of items, and an item can hold multimedia entries. The only logic is IsReady. Every
 * collection and nested object is created up front, so a fresh document already has three empty
 * screens to fill.
 */
using System.ComponentModel.DataAnnotations;

namespace track.application.ViewModels.Parking;

public sealed class ParkIntercomCredentials
{
    public string AppId { get; set; } = string.Empty;
    public string AppCode { get; set; } = string.Empty;
    public string Account { get; set; } = string.Empty;
    public string Server { get; set; } = "r2sos.lionking110.com";
    /// <summary>
    /// Ready only when AppId, AppCode and Account each hold a non-whitespace value; Server plays no
    /// part, so a blank Server still counts as ready.
    /// </summary>
    public bool IsReady => !string.IsNullOrWhiteSpace(AppId) && !string.IsNullOrWhiteSpace(AppCode) && !string.IsNullOrWhiteSpace(Account);
}

public sealed class ParkKioskCatalogRow
{
    public Guid IdParkKiosks { get; set; }
    public string Name { get; set; } = string.Empty;
    public bool IsEntry { get; set; }
    public string GateName { get; set; } = string.Empty;
}

public sealed class ParkKioskIntercomCallRow
{
    public Guid IdParkKiosks { get; set; }
    public string KioskName { get; set; } = string.Empty;
    public Guid IdGates { get; set; }
    public string LionKingDeviceId { get; set; } = string.Empty;
    public string RelayOpen { get; set; } = string.Empty;
    public Guid IdDeviceOpen { get; set; }
    public int OpenTime { get; set; }
}

public sealed class ParkKioskListRow
{
    /// <summary>
    /// Key marks IdParkKiosks as the row identity for components that read DataAnnotations; of the
    /// three row types here, only this one carries it.
    /// </summary>
    [Key]
    public Guid IdParkKiosks { get; set; }
    public string Name { get; set; } = string.Empty;
    public string DirectionName { get; set; } = string.Empty;
    public string GateName { get; set; } = string.Empty;
    public string TariffName { get; set; } = string.Empty;
    public bool Active { get; set; }
}

/// <summary>
/// Size and background appear both here and on each screen, with the same defaults of 1024 by 600
/// and #FFFFFF; Revision starts at 1 and both visible-seconds values at 5.
/// </summary>
public sealed class ParkKioskTemplateDocument
{
    public int Revision { get; set; } = 1;
    public int SizeX { get; set; } = 1024;
    public int SizeY { get; set; } = 600;
    public string Background { get; set; } = "#FFFFFF";
    public string BackgroundImage { get; set; } = string.Empty;
    public int SuccessVisibleSeconds { get; set; } = 5;
    public int ErrorVisibleSeconds { get; set; } = 5;
    public ParkKioskTemplateScreens Screens { get; set; } = new();
}

public sealed class ParkKioskTemplateScreens
{
    public ParkKioskTemplateScreen Idle { get; set; } = new();
    public ParkKioskTemplateScreen Success { get; set; } = new();
    public ParkKioskTemplateScreen Error { get; set; } = new();
}

public sealed class ParkKioskTemplateScreen
{
    public int SizeX { get; set; } = 1024;
    public int SizeY { get; set; } = 600;
    public string Background { get; set; } = "#FFFFFF";
    public string BackgroundImage { get; set; } = string.Empty;
    public List<ParkKioskTemplateItem> Items { get; set; } = [];
}

/// <summary>
/// One element on a screen: each new item draws its own Id, and Type starts as text. Several pairs
/// share defaults: Color and ForeColor both start at #F5F5F5, and Align and TextAlign both start at
/// center.
/// </summary>
public sealed class ParkKioskTemplateItem
{
    public Guid Id { get; set; } = Guid.NewGuid();
    public string Type { get; set; } = "text";
    public double X { get; set; }
    public double Y { get; set; }
    public double W { get; set; } = 30;
    public double H { get; set; } = 12;
    public string Text { get; set; } = string.Empty;
    public string Token { get; set; } = string.Empty;
    public string Color { get; set; } = "#F5F5F5";
    public int FontSize { get; set; } = 24;
    public string Align { get; set; } = "center";
    public string Font { get; set; } = "Arial";
    public string FontWeight { get; set; } = "normal";
    public string FontStyle { get; set; } = "normal";
    public string TextAlign { get; set; } = "center";
    public string VerticalAlign { get; set; } = "middle";
    public string ForeColor { get; set; } = "#F5F5F5";
    public int ForeOpacity { get; set; } = 100;
    public string BackColor { get; set; } = "#000000";
    /// <summary>
    /// ImageId here is a nullable Guid that is null by default, whereas
    /// ParkKioskMultimediaItem.ImageId is a string defaulting to empty.
    /// </summary>
    public Guid? ImageId { get; set; }
    public int BackOpacity { get; set; }
    public int ZIndex { get; set; }
    public double OffsetX { get; set; }
    public double OffsetY { get; set; }
    public double LineHeight { get; set; } = 1.2;
    public string DateFormat { get; set; } = "short";
    public string TimeFormat { get; set; } = "HH:mm";
    public string HtmlContent { get; set; } = string.Empty;
    public string FillColor { get; set; } = "rgba(37,149,210,0.3)";
    public string FillColor2 { get; set; } = "rgba(37,149,210,0.00)";
    public bool UseGradient { get; set; }
    public double GradientAngle { get; set; } = 180;
    public double Opacity { get; set; } = 1;
    public string BorderColor { get; set; } = "#FFFFFF";
    public double BorderWidth { get; set; }
    public double CornerTopLeft { get; set; }
    public double CornerTopRight { get; set; }
    public double CornerBottomRight { get; set; }
    public double CornerBottomLeft { get; set; }
    public int TimerImgs { get; set; } = 5;
    public List<ParkKioskMultimediaItem> MediaItems { get; set; } = [];
}

public sealed class ParkKioskMultimediaItem
{
    /// <summary>
    /// Order starts at 0 for every new entry, so entries added without an explicit Order all tie.
    /// </summary>
    public int Order { get; set; }
    public string Name { get; set; } = string.Empty;
    public int Duration { get; set; } = 5;
    public string Animation { get; set; } = "Fade";
    public string Type { get; set; } = "image";
    public string ImageId { get; set; } = string.Empty;
    public bool KeepAspectRatio { get; set; } = true;
    public double Opacity { get; set; } = 1;
}

public static class ParkKioskTemplateFonts
{
    /// <summary>
    /// Ten font names; Arial, the first, is also the default Font of ParkKioskTemplateItem.
    /// </summary>
    public static readonly string[] WebSafe =
    [
        "Arial",
        "Roboto",
        "Montserrat",
        "Open Sans",
        "Segoe UI",
        "Tahoma",
        "Verdana",
        "Georgia",
        "Times New Roman",
        "Courier New"
    ];
}

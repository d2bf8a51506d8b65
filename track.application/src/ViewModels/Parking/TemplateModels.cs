/*
 * TemplateControl stores every control setting as text in a string dictionary and exposes typed
 * views that parse with fallbacks. TemplateDocument pairs a Window control with the list of
 * controls. The Window carries the canvas size and the background image path, with 1024 by 600
 * used when its size is zero, negative or unparseable. ReindexControls sets each control's Index
 * to its list position.
 */
using System.Globalization;

namespace track.application.ViewModels.Parking;

/// <summary>
/// Representa um controlo visual do modelo de ecrã.
/// Usa um dicionário de propriedades para guardar os valores em texto de cada controlo.
/// </summary>
public class TemplateControl
{
    public int    Index          { get; set; }
    public string ControlType    { get; set; } = string.Empty;
    public Dictionary<string, string> Properties { get; set; } = new();
    public List<TemplateControl> ChildControls { get; set; } = new();
    public string ChildAttribute { get; set; } = "";
    public string GeneralDescriptionAttribute { get; set; } = "";

    public double LocationX { get => GetDouble("LocationX"); set => Properties["LocationX"] = value.ToString(CultureInfo.InvariantCulture); }
    public double LocationY { get => GetDouble("LocationY"); set => Properties["LocationY"] = value.ToString(CultureInfo.InvariantCulture); }
    public double SizeX     { get => GetDouble("SizeX");     set => Properties["SizeX"]     = value.ToString(CultureInfo.InvariantCulture); }
    public double SizeY     { get => GetDouble("SizeY");     set => Properties["SizeY"]     = value.ToString(CultureInfo.InvariantCulture); }
    /// <summary>
    /// ZIndex reads and writes the key zIndex in lower camel case, unlike the other keys, and the
    /// dictionary created here compares keys case-sensitively, so a stored ZIndex key would not be
    /// seen.
    /// </summary>
    public int ZIndex       { get => GetInt("zIndex");       set => Properties["zIndex"]    = value.ToString(); }

    public string GetString(string key) =>
        Properties.TryGetValue(key, out var v) ? v : string.Empty;
    /// <summary>
    /// Falls back to defaultValue when the key is missing and also when its stored value is empty.
    /// </summary>
    public string GetString(string key, string defaultValue) =>
        Properties.TryGetValue(key, out var v) && !string.IsNullOrEmpty(v) ? v : defaultValue;
    /// <summary>
    /// Invariant parsing with NumberStyles.Float accepts 12.5 or 1e3 but not 12,5, so a comma
    /// decimal or a missing key yields 0.0.
    /// </summary>
    public double GetDouble(string key) =>
        Properties.TryGetValue(key, out var v) && double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : 0.0;
    public int GetInt(string key) =>
        Properties.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : 0;
}

/// <summary>Documento de modelo de ecrã com os controlos e imagem de fundo.</summary>
public class TemplateDocument
{
    public string Name { get; set; } = string.Empty;
    public string FilePath { get; set; } = string.Empty;
    /// <summary>
    /// Index -1 keeps the Window apart from Controls, which ReindexControls numbers from 0;
    /// ChildControls are never renumbered.
    /// </summary>
    public TemplateControl Window { get; set; } = new() { ControlType = "Window", Index = -1 };
    public List<TemplateControl> Controls { get; set; } = new();
    public double CanvasWidth => Window.SizeX > 0 ? Window.SizeX : 1024;
    public double CanvasHeight => Window.SizeY > 0 ? Window.SizeY : 600;
    public string BackgroundImage => Window.GetString("Path");

    public void ReindexControls()
    {
        for (var i = 0; i < Controls.Count; i++)
        {
            Controls[i].Index = i;
        }
    }
}

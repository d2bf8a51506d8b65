/*
 * Converts kiosk layouts between the legacy XML format and three other forms. The XML has an
 * appconfiglayout root holding Control elements, each with an ID attribute and one child element
 * per property. The other forms are TemplateDocument and TemplateControl trees, editable canvas
 * objects, and render documents whose item positions are percentages of the canvas. Parse and
 * ToXml move between text and TemplateDocument; CreateCanvasObject and CanvasObjectToControl
 * convert single controls and add the shared corner and border keys; ToCanvasObjects and
 * FromCanvas apply them to whole documents in ZIndex order. The class holds no state, so its
 * public methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Newtonsoft.Json;
using track.application.ViewModels.Parking;
using track.application.ViewModels.Parking.Canvas;

namespace track.application.Services.Parking
{
    /// <summary>Mantém compatibilidade com o XML usado pelo ParkQ Composer do legado.</summary>
    public static class ParkQComposerXml
    {
        /// <summary>
        /// Fallback canvas size used by CreateEmpty, by Parse after loading, and by ToRenderScreen
        /// whenever a width or height is zero or negative.
        /// </summary>
        public const int DefaultWidth = 1024;
        public const int DefaultHeight = 600;

        /// <summary>
        /// Builds a document whose Window control already has every window property key set, so
        /// ToXml writes a complete window element even for a new template. A null name becomes an
        /// empty string, and non-positive sizes fall back to the defaults, e.g. CreateEmpty("x", 0,
        /// -5) gives a 1024x600 window. Parse also uses it as the result for any input it cannot
        /// use.
        /// </summary>
        public static TemplateDocument CreateEmpty(string name, int width = DefaultWidth, int height = DefaultHeight)
        {
            var document = new TemplateDocument { Name = name ?? string.Empty };
            // TemplateName is copied from the already normalized Name, so it is an empty string
            // rather than null when no name is given.
            document.Window.Properties["TemplateName"] = document.Name;
            document.Window.Properties["BackColor"] = "#FFFFFFFF";
            document.Window.SizeX = width > 0 ? width : DefaultWidth;
            document.Window.SizeY = height > 0 ? height : DefaultHeight;
            document.Window.Properties["Path"] = string.Empty;
            document.Window.Properties["Transition"] = "None";
            document.Window.Properties["RedirectLayout"] = string.Empty;
            document.Window.Properties["RedirectTimeout"] = "0";
            return document;
        }

        /// <summary>
        /// Parse never throws. Blank text, a root element other than appconfiglayout, or an
        /// exception while loading all give the same empty default document. A caller therefore
        /// sees no difference between an empty layout and unreadable input.
        /// </summary>
        public static TemplateDocument Parse(string xml)
        {
            if (string.IsNullOrWhiteSpace(xml))
            {
                return CreateEmpty(string.Empty);
            }

            try
            {
                var doc = new XmlDocument();
                // With no resolver, external DTDs and entities are not fetched while loading.
                doc.XmlResolver = null;
                // The leading U+FEFF character is removed so that the text handed to LoadXml
                // starts directly at the declaration or root element.
                doc.LoadXml(StripBom(xml));
                var root = doc.DocumentElement;
                // The root name is compared case-sensitively, so a root named "AppConfigLayout" is
                // treated like any other wrong root and gives an empty document.
                if (root == null || root.Name != "appconfiglayout")
                {
                    return CreateEmpty(string.Empty);
                }

                var result = new TemplateDocument();
                var index = 0;
                var hasWindow = false;
                foreach (XmlNode node in root.ChildNodes)
                {
                    // Only direct children named Control are read here. Text, comments and other
                    // element names at root level are skipped, and nested Control elements are
                    // read by ParseControlElement instead.
                    if (!(node is XmlElement element) || element.Name != "Control")
                    {
                        continue;
                    }

                    // GetAttribute returns an empty string when ID is absent, so such a control is
                    // dropped here and does not use up an index.
                    var controlType = element.GetAttribute("ID");
                    if (string.IsNullOrEmpty(controlType))
                    {
                        continue;
                    }

                    // The index is passed before it is known whether this is the window. For the
                    // window it is replaced by -1, and the counter is not advanced. Example:
                    // Window, Image, TextBox give Image index 0 and TextBox index 1.
                    var control = ParseControlElement(element, controlType, index);
                    // Only the first "Window" control becomes the document window, with index -1.
                    // Any later Window elements are kept as ordinary controls and take a normal
                    // index.
                    if (controlType == "Window" && !hasWindow)
                    {
                        control.Index = -1;
                        result.Window = control;
                        hasWindow = true;
                    }
                    else
                    {
                        result.Controls.Add(control);
                        // The index only advances for controls that were added, so indexes stay
                        // contiguous from 0 whatever elements were skipped.
                        index++;
                    }
                }

                // A Window element with no size, or no Window element at all, gets the default
                // 1024x600, so later percentage maths never divides by zero.
                if (result.Window.SizeX <= 0)
                {
                    result.Window.SizeX = DefaultWidth;
                }

                if (result.Window.SizeY <= 0)
                {
                    result.Window.SizeY = DefaultHeight;
                }

                return result;
            }
            catch
            {
                // Any exception thrown while loading or walking the XML, including malformed
                // markup, ends here and gives an empty document instead of an error.
                return CreateEmpty(string.Empty);
            }
        }

        /// <summary>
        /// Writes the XML declaration and root, then the window, then the controls. A null document
        /// is written as the empty default layout. Output uses two-space indentation and LF line
        /// endings, and it has no byte order mark.
        /// </summary>
        public static string ToXml(TemplateDocument document)
        {
            var doc = new XmlDocument();
            // The declaration names UTF-8 to match the encoding of the writer set up below, which
            // is the encoding used to decode the bytes at the end.
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
            var root = doc.CreateElement("appconfiglayout");
            doc.AppendChild(root);

            var current = document ?? CreateEmpty(string.Empty);
            WriteControlElement(doc, root, current.Window);
            // The window is always written first and the remaining controls follow in Index order,
            // whatever their order in the list.
            foreach (var control in current.Controls.OrderBy(c => c.Index))
            {
                WriteControlElement(doc, root, control);
            }

            // NewLineHandling.Replace also rewrites line breaks inside text content to "\n", so
            // CRLF in a property value such as HTML or Text is written as LF.
            var settings = new XmlWriterSettings
            {
                Encoding = new UTF8Encoding(false),
                Indent = true,
                IndentChars = "  ",
                NewLineChars = "\n",
                NewLineHandling = NewLineHandling.Replace,
                OmitXmlDeclaration = false
            };

            // Writing to a byte stream instead of a StringWriter keeps the declaration as UTF-8,
            // because a StringWriter would report UTF-16 and the writer would declare that.
            using (var ms = new MemoryStream())
            using (var writer = XmlWriter.Create(ms, settings))
            {
                doc.Save(writer);
                // Flush pushes the writer's buffered output into the stream before ToArray reads
                // it; without it the returned text could be cut short.
                writer.Flush();
                // The writer was set up without a BOM, and decoding can still leave a leading
                // U+FEFF character, so it is stripped to keep the output starting at the XML
                // declaration.
                return StripBom(Encoding.UTF8.GetString(ms.ToArray()));
            }
        }

        /// <summary>
        /// Only document.Controls are converted, so the Window never becomes a canvas object.
        /// Controls whose type CreateCanvasObject does not know give null and are left out. A null
        /// document gives an empty list.
        /// </summary>
        public static List<CanvasObject> ToCanvasObjects(TemplateDocument document)
        {
            var objects = new List<CanvasObject>();
            if (document == null)
            {
                return objects;
            }

            foreach (var control in document.Controls)
            {
                var obj = CreateCanvasObject(control);
                if (obj != null)
                {
                    objects.Add(obj);
                }
            }

            // The object order follows ZIndex, not the XML element order. OrderBy is stable, so
            // objects with equal ZIndex keep their document order.
            return objects.OrderBy(o => o.ZIndex).ToList();
        }

        /// <summary>
        /// Builds a document from editor values, as the inverse of ToCanvasObjects. The window size
        /// goes through CreateEmpty, so non-positive sizes fall back to the defaults. The back
        /// color is converted to the XML color form, and a null object list is treated as empty.
        /// Objects that CanvasObjectToControl cannot map are skipped without using up an index.
        /// </summary>
        public static TemplateDocument FromCanvas(string name, int sizeX, int sizeY, string backColor, string backgroundPath, IEnumerable<CanvasObject> objects)
        {
            var document = CreateEmpty(name, sizeX, sizeY);
            // This overwrites the white default that CreateEmpty set.
            document.Window.Properties["BackColor"] = CssColorHelper.ToWpfColor(backColor);
            document.Window.Properties["Path"] = backgroundPath ?? string.Empty;

            var index = 0;
            // Controls are renumbered 0..n-1 in ZIndex order, so a ToXml round trip writes them
            // back-to-front in paint order.
            foreach (var obj in (objects ?? Enumerable.Empty<CanvasObject>()).OrderBy(o => o.ZIndex))
            {
                var control = CanvasObjectToControl(obj);
                if (control != null)
                {
                    control.Index = index++;
                    document.Controls.Add(control);
                }
            }

            return document;
        }

        /// <summary>
        /// Produces a render screen for one template. Items come from ToCanvasObjects, so they are
        /// in ZIndex order and the Window is not among them. A null document renders as the empty
        /// default layout.
        /// </summary>
        public static ParkKioskTemplateScreen ToRenderScreen(TemplateDocument document)
        {
            var current = document ?? CreateEmpty(string.Empty);
            // Item positions are stored as percentages of the canvas, so the same divisor must be
            // used for every item. Non-positive sizes fall back to the defaults.
            var sizeX = current.CanvasWidth > 0 ? current.CanvasWidth : DefaultWidth;
            var sizeY = current.CanvasHeight > 0 ? current.CanvasHeight : DefaultHeight;
            var screen = new ParkKioskTemplateScreen
            {
                SizeX = (int)Math.Round(sizeX),
                SizeY = (int)Math.Round(sizeY),
                Background = CssColorHelper.NormalizeFromXml(current.Window.GetString("BackColor")),
                BackgroundImage = NormalizeImageId(current.BackgroundImage)
            };

            foreach (var obj in ToCanvasObjects(current))
            {
                screen.Items.Add(ToRenderItem(obj, sizeX, sizeY));
            }

            return screen;
        }

        /// <summary>
        /// Builds the full render document from three templates. Any of them may be null and then
        /// renders as the empty default screen. A null settings value is replaced by a new default
        /// settings object before normalization.
        /// </summary>
        public static ParkKioskTemplateDocument ToRenderDocument(
            TemplateDocument idle,
            TemplateDocument success,
            TemplateDocument error,
            int revision,
            ParkKioskTemplateSettings settings = null)
        {
            // The top-level size and background come from the idle screen only. The success and
            // error screens keep their own values inside Screens.
            var basic = ToRenderScreen(idle);
            // The visible-seconds values are read from the Normalized copy, never from the
            // settings passed in.
            var normalizedSettings = (settings ?? new ParkKioskTemplateSettings()).Normalized();
            // The same idle screen instance is used both for the top-level fields and for
            // Screens.Idle, so the idle screen is computed only once.
            return new ParkKioskTemplateDocument
            {
                Revision = revision,
                SizeX = basic.SizeX,
                SizeY = basic.SizeY,
                Background = basic.Background,
                BackgroundImage = basic.BackgroundImage,
                SuccessVisibleSeconds = normalizedSettings.SuccessVisibleSeconds,
                ErrorVisibleSeconds = normalizedSettings.ErrorVisibleSeconds,
                Screens = new ParkKioskTemplateScreens
                {
                    Idle = basic,
                    Success = ToRenderScreen(success),
                    Error = ToRenderScreen(error)
                }
            };
        }

        /// <summary>
        /// Maps a control to a canvas object by exact, case-sensitive ControlType. Unknown types,
        /// including "Window" and a null control, give null. The four multimedia IDs all give a
        /// MultimediaObject, which CanvasObjectToControlCore writes back as "Mixed", so a "Video"
        /// control saved again becomes "Mixed".
        /// </summary>
        public static CanvasObject CreateCanvasObject(TemplateControl ctrl)
        {
            if (ctrl == null)
            {
                return null;
            }

            CanvasObject obj;
            switch (ctrl.ControlType)
            {
                case "Image":
                    obj = ParseImage(ctrl);
                    break;
                case "Relogio":
                    obj = ParseClock(ctrl);
                    break;
                case "Data":
                    obj = ParseDate(ctrl);
                    break;
                case "HTML":
                    obj = ParseHtml(ctrl);
                    break;
                case "TextBox":
                    obj = ParseTextBox(ctrl);
                    break;
                case "Rectangle":
                    obj = ParseRectangle(ctrl);
                    break;
                case "Mixed":
                case "Video":
                case "SlideShow":
                case "Multimedia":
                    obj = ParseMultimedia(ctrl);
                    break;
                default:
                    return null;
            }

            // Corner and border data are applied after the type-specific parse, so every object
            // type shares the same legacy fallbacks.
            ApplyCornerRadius(ctrl, obj);
            ApplyBorder(ctrl, obj);

            var instanceId = ctrl.GetString("InstanceID");
            // InstanceID is accepted either as 32 hex digits or in any other Guid format. A
            // missing or unparseable value keeps the object's own Id.
            if (!string.IsNullOrWhiteSpace(instanceId) &&
                (Guid.TryParseExact(instanceId, "N", out var exact) || Guid.TryParse(instanceId, out exact)))
            {
                obj.Id = exact;
            }

            return obj;
        }

        /// <summary>
        /// Converts one canvas object back to a control. The core conversion writes the
        /// type-specific keys, and then the corner and border keys are written over them; for a key
        /// set in both places, the appended value wins. A null or unmapped object gives null. Index
        /// is not set here; FromCanvas assigns it.
        /// </summary>
        public static TemplateControl CanvasObjectToControl(CanvasObject obj)
        {
            var control = CanvasObjectToControlCore(obj);
            if (control == null)
            {
                return null;
            }

            AppendCornerRadiusProps(control, obj);
            AppendBorderProps(control, obj);
            // An InstanceID already written by the core conversion (multimedia) is preserved.
            // Other controls get the object Id in "N" format, which CreateCanvasObject parses
            // back.
            if (!control.Properties.ContainsKey("InstanceID") || string.IsNullOrWhiteSpace(control.Properties["InstanceID"]))
            {
                control.Properties["InstanceID"] = obj.Id.ToString("N");
            }

            return control;
        }

        /// <summary>
        /// Converts one canvas object to a render item. Position and size become percentages of the
        /// canvas, e.g. X 512 on a width of 1024 gives 50. Border width and corner radii are copied
        /// unchanged. Only the first matching type branch below runs, and an object of none of
        /// these types keeps Type unset.
        /// </summary>
        private static ParkKioskTemplateItem ToRenderItem(CanvasObject obj, double sizeX, double sizeY)
        {
            var item = new ParkKioskTemplateItem
            {
                Id = obj.Id,
                X = Percent(obj.X, sizeX),
                Y = Percent(obj.Y, sizeY),
                W = Percent(obj.Width, sizeX),
                H = Percent(obj.Height, sizeY),
                ZIndex = obj.ZIndex,
                BorderWidth = obj.BorderWidth,
                BorderColor = obj.BorderColor,
                CornerTopLeft = obj.CornerTopLeft,
                CornerTopRight = obj.CornerTopRight,
                CornerBottomRight = obj.CornerBottomRight,
                CornerBottomLeft = obj.CornerBottomLeft
            };

            if (obj is TextBoxObject textBox)
            {
                item.Type = textBox.IsVariable ? "variable" : "text";
                item.Text = textBox.Text ?? string.Empty;
                // For variables the trimmed text is the token. A null Text gives an empty token.
                item.Token = textBox.IsVariable ? (textBox.Text ?? string.Empty).Trim() : string.Empty;
                // Text items pass their own line height and offsets. Date and clock items pass a
                // line height of 1 and zero offsets.
                ApplyTextStyle(item, textBox.Font, textBox.FontSize, textBox.FontWeight, textBox.FontStyle, textBox.TextAlign, textBox.VerticalTextAlign, textBox.ForeColor, textBox.BackColor, textBox.LineHeight, textBox.OffsetX, textBox.OffsetY);
            }
            else if (obj is DateObject dateObject)
            {
                item.Type = "date";
                // TypeOfData 1 means the long date; any other value, including a missing one (0),
                // gives the short date.
                item.DateFormat = dateObject.TypeOfData == 1 ? "long" : "short";
                ApplyTextStyle(item, dateObject.Font, dateObject.FontSize, dateObject.FontWeight, dateObject.FontStyle, dateObject.TextAlign, dateObject.VerticalTextAlign, dateObject.ForeColor, dateObject.BackColor, 1, 0, 0);
            }
            else if (obj is ClockObject clock)
            {
                item.Type = "time";
                // A blank format falls back to "HH:mm", the same default ParseClock uses.
                item.TimeFormat = string.IsNullOrWhiteSpace(clock.Format) ? "HH:mm" : clock.Format;
                ApplyTextStyle(item, clock.Font, clock.FontSize, clock.FontWeight, clock.FontStyle, clock.TextAlign, clock.VerticalTextAlign, clock.ForeColor, clock.BackColor, 1, 0, 0);
            }
            else if (obj is ImageObject image)
            {
                item.Type = "image";
                // ImageId stays null when neither Path nor FileName is a Guid, e.g. a relative
                // file path in both.
                item.ImageId = TryParseImageId(image.Path, image.FileName);
                item.Opacity = image.Opacity;
            }
            else if (obj is HtmlObject html)
            {
                item.Type = "html";
                item.HtmlContent = html.HtmlContent ?? string.Empty;
            }
            else if (obj is RectangleObject rectangle)
            {
                item.Type = "shape";
                item.FillColor = rectangle.FillColor;
                item.FillColor2 = rectangle.FillColor2;
                item.UseGradient = rectangle.UseGradient;
                item.GradientAngle = rectangle.GradientAngle;
            }
            else if (obj is MultimediaObject multimedia)
            {
                item.Type = "multimedia";
                item.TimerImgs = multimedia.TimerImgs;
                // Each media row is copied field by field into a new render row, and the result is
                // a new list rather than the canvas object's own list.
                item.MediaItems = multimedia.Items.Select(row => new ParkKioskMultimediaItem
                {
                    Order = row.Order,
                    Name = row.Name,
                    Duration = row.Duration,
                    Animation = row.Animation,
                    Type = row.Type,
                    ImageId = row.ImageId,
                    KeepAspectRatio = row.KeepAspectRatio,
                    Opacity = row.Opacity
                }).ToList();
            }

            return item;
        }

        /// <summary>
        /// Maps editor text styling to the CSS-like values of a render item. Font size is rounded
        /// with Math.Round's default to-even rule, so 13.5 gives 14 and 12.5 gives 12, and a
        /// non-positive size gives 14. Only "Bold" and "Italic" in any case are recognized, so a
        /// weight of "600" becomes "normal". Align and Color repeat TextAlign and ForeColor.
        /// </summary>
        private static void ApplyTextStyle(ParkKioskTemplateItem item, string font, double fontSize, string fontWeight, string fontStyle, string textAlign, string verticalAlign, string foreColor, string backColor, double lineHeight, double offsetX, double offsetY)
        {
            item.Font = string.IsNullOrWhiteSpace(font) ? "Arial" : font;
            item.FontSize = fontSize > 0 ? (int)Math.Round(fontSize) : 14;
            item.FontWeight = string.Equals(fontWeight, "Bold", StringComparison.OrdinalIgnoreCase) ? "bold" : "normal";
            item.FontStyle = string.Equals(fontStyle, "Italic", StringComparison.OrdinalIgnoreCase) ? "italic" : "normal";
            item.TextAlign = string.IsNullOrWhiteSpace(textAlign) ? "left" : textAlign.ToLowerInvariant();
            item.Align = item.TextAlign;
            item.VerticalAlign = NormalizeVerticalCss(verticalAlign);
            item.ForeColor = CssColorHelper.ToHexOrKeep(foreColor);
            item.Color = item.ForeColor;
            // Each color is split into a hex color and a separate alpha percentage, so the render
            // item carries transparency apart from the color value.
            item.ForeOpacity = CssColorHelper.GetAlphaPercent(foreColor);
            item.BackColor = CssColorHelper.ToHexOrKeep(backColor);
            item.BackOpacity = CssColorHelper.GetAlphaPercent(backColor);
            item.LineHeight = lineHeight > 0 ? lineHeight : 1;
            item.OffsetX = offsetX;
            item.OffsetY = offsetY;
        }

        /// <summary>
        /// Gives the lowercase CSS form; NormalizeVerticalTextAlign gives the capitalized editor
        /// form. Both accept "center" and "middle" for the same value, and anything unrecognized,
        /// including null, becomes "top".
        /// </summary>
        private static string NormalizeVerticalCss(string value)
        {
            var normalized = (value ?? string.Empty).Trim().ToLowerInvariant();
            if (normalized == "center" || normalized == "middle")
            {
                return "middle";
            }
            if (normalized == "bottom")
            {
                return "bottom";
            }
            return "top";
        }

        private static double Percent(double value, double total)
        {
            // The result is a percentage rounded to 4 decimals, e.g. 256 on a 1024 width gives 25.
            // A non-positive total gives 0.
            return total <= 0 ? 0 : Math.Round((value / total) * 100, 4);
        }

        /// <summary>
        /// Returns the first Guid found, trying Path before FileName, or null when neither parses.
        /// </summary>
        private static Guid? TryParseImageId(string path, string fileName)
        {
            // Path is tried before FileName, and null or non-Guid text in either one simply fails
            // the parse.
            if (Guid.TryParse(path, out var byPath))
            {
                return byPath;
            }
            return Guid.TryParse(fileName, out var byFile) ? byFile : (Guid?)null;
        }

        /// <summary>
        /// Empty or whitespace input gives an empty string. A Guid in any accepted layout, e.g.
        /// braced, comes back as lowercase hyphenated text.
        /// </summary>
        internal static string NormalizeImageId(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return string.Empty;
            }

            // Guid strings are normalized to the hyphenated "D" form so equal ids compare equal.
            // Any other text is passed through trimmed.
            return Guid.TryParse(value.Trim(), out var guid) ? guid.ToString("D") : value.Trim();
        }

        /// <summary>
        /// Geometry comes from the control's typed location and size. The description key is the
        /// lowercase "description", which CanvasObjectToControlCore writes back under the same
        /// name.
        /// </summary>
        private static ImageObject ParseImage(TemplateControl ctrl)
        {
            return new ImageObject
            {
                X = ctrl.LocationX,
                Y = ctrl.LocationY,
                Width = ctrl.SizeX,
                Height = ctrl.SizeY,
                ZIndex = ctrl.ZIndex,
                Path = ctrl.GetString("Path"),
                FileName = ctrl.GetString("Name"),
                Description = ctrl.GetString("description"),
                Opacity = ReadOpacity(ctrl, "Opacity")
            };
        }

        /// <summary>
        /// Clock defaults: Arial, size 55 when the stored size is zero or negative, Bold, centered.
        /// Both colors are converted from the XML color form to the editor form.
        /// </summary>
        private static ClockObject ParseClock(TemplateControl ctrl)
        {
            var fontSize = ctrl.GetDouble("FontSize");
            return new ClockObject
            {
                X = ctrl.LocationX,
                Y = ctrl.LocationY,
                Width = ctrl.SizeX,
                Height = ctrl.SizeY,
                ZIndex = ctrl.ZIndex,
                BackColor = CssColorHelper.NormalizeFromXml(ctrl.GetString("BackColor")),
                ForeColor = CssColorHelper.NormalizeFromXml(ctrl.GetString("ForeColor")),
                Font = FirstNonEmpty(ctrl.GetString("Font"), "Arial"),
                FontSize = fontSize > 0 ? fontSize : 55,
                FontWeight = FirstNonEmpty(ctrl.GetString("FontWeight"), "Bold"),
                FontStyle = FirstNonEmpty(ctrl.GetString("FontStyle"), "Normal"),
                TextAlign = FirstNonEmpty(ctrl.GetString("TextAlign"), "Center"),
                VerticalTextAlign = NormalizeVerticalTextAlign(ctrl.GetString("VerticalTextAlign")),
                Format = FirstNonEmpty(ctrl.GetString("Format"), "HH:mm")
            };
        }

        /// <summary>
        /// Date defaults: Arial, size 26 when the stored size is zero or negative, Bold, left
        /// aligned. TypeOfData is truncated toward zero by the cast, so a stored 1.9 becomes 1 and
        /// selects the long date in ToRenderItem.
        /// </summary>
        private static DateObject ParseDate(TemplateControl ctrl)
        {
            var fontSize = ctrl.GetDouble("FontSize");
            return new DateObject
            {
                X = ctrl.LocationX,
                Y = ctrl.LocationY,
                Width = ctrl.SizeX,
                Height = ctrl.SizeY,
                ZIndex = ctrl.ZIndex,
                BackColor = CssColorHelper.NormalizeFromXml(ctrl.GetString("BackColor")),
                ForeColor = CssColorHelper.NormalizeFromXml(ctrl.GetString("ForeColor")),
                Font = FirstNonEmpty(ctrl.GetString("Font"), "Arial"),
                FontSize = fontSize > 0 ? fontSize : 26,
                FontWeight = FirstNonEmpty(ctrl.GetString("FontWeight"), "Bold"),
                FontStyle = FirstNonEmpty(ctrl.GetString("FontStyle"), "Normal"),
                TextAlign = FirstNonEmpty(ctrl.GetString("TextAlign"), "Left"),
                VerticalTextAlign = NormalizeVerticalTextAlign(ctrl.GetString("VerticalTextAlign")),
                TypeOfData = (int)ctrl.GetDouble("TypeOfData")
            };
        }

        /// <summary>
        /// Unlike the other types, HTML blocks replace a zero or negative size with 512x384, so a
        /// block with no stored size is still visible on the canvas.
        /// </summary>
        private static HtmlObject ParseHtml(TemplateControl ctrl)
        {
            return new HtmlObject
            {
                X = ctrl.LocationX,
                Y = ctrl.LocationY,
                Width = ctrl.SizeX > 0 ? ctrl.SizeX : 512,
                Height = ctrl.SizeY > 0 ? ctrl.SizeY : 384,
                ZIndex = ctrl.ZIndex,
                Description = ctrl.GetString("description"),
                HtmlContent = ctrl.GetString("HTML")
            };
        }

        private static TextBoxObject ParseTextBox(TemplateControl ctrl)
        {
            // typeId is -1 when it is absent or not a plain integer, e.g. "abc" or "3.0".
            var typeId = int.TryParse(ctrl.GetString("typeId"), out var parsedTypeId) ? parsedTypeId : -1;
            // Newer files store OffsetX/OffsetY; older ones used MarginLeft/MarginTop, read only
            // when the newer key is absent.
            var offsetX = ctrl.Properties.ContainsKey("OffsetX") ? ctrl.GetDouble("OffsetX") : ctrl.GetDouble("MarginLeft");
            var offsetY = ctrl.Properties.ContainsKey("OffsetY") ? ctrl.GetDouble("OffsetY") : ctrl.GetDouble("MarginTop");
            var fontSize = ctrl.GetDouble("FontSize");
            var lineHeight = ctrl.GetDouble("LineHeight");
            return new TextBoxObject
            {
                X = ctrl.LocationX,
                Y = ctrl.LocationY,
                Width = ctrl.SizeX,
                Height = ctrl.SizeY,
                ZIndex = ctrl.ZIndex,
                Text = ctrl.GetString("Text"),
                Description = ctrl.GetString("description"),
                BackColor = CssColorHelper.NormalizeFromXml(ctrl.GetString("BackColor")),
                ForeColor = CssColorHelper.NormalizeFromXml(ctrl.GetString("ForeColor")),
                Font = FirstNonEmpty(ctrl.GetString("Font"), "Arial"),
                FontSize = fontSize > 0 ? fontSize : 14,
                FontWeight = FirstNonEmpty(ctrl.GetString("FontWeight"), "Normal"),
                FontStyle = FirstNonEmpty(ctrl.GetString("FontStyle"), "Normal"),
                TextAlign = FirstNonEmpty(ctrl.GetString("TextAlign"), "Left"),
                VerticalTextAlign = NormalizeVerticalTextAlign(ctrl.GetString("VerticalTextAlign")),
                LineHeight = lineHeight > 0 ? lineHeight : 1,
                OffsetX = offsetX,
                OffsetY = offsetY,
                TypeId = typeId,
                TypeName = ctrl.GetString("typeName")
            };
        }

        /// <summary>
        /// The second fill color falls back to the fixed rgba value below when BackColor2 is blank,
        /// so a gradient always has two colors to work with.
        /// </summary>
        private static RectangleObject ParseRectangle(TemplateControl ctrl)
        {
            var backColor2 = ctrl.GetString("BackColor2");
            var angle = ctrl.GetDouble("GradientAngle");
            // An absent GradientAngle defaults to 180. An explicit "0" is kept as 0.
            if (angle == 0 && !ctrl.Properties.ContainsKey("GradientAngle"))
            {
                angle = 180;
            }

            return new RectangleObject
            {
                X = ctrl.LocationX,
                Y = ctrl.LocationY,
                Width = ctrl.SizeX,
                Height = ctrl.SizeY,
                ZIndex = ctrl.ZIndex,
                FillColor = CssColorHelper.NormalizeFromXml(ctrl.GetString("BackColor")),
                FillColor2 = string.IsNullOrWhiteSpace(backColor2) ? "rgba(37,149,210,0.00)" : CssColorHelper.NormalizeFromXml(backColor2),
                UseGradient = ParseBool(ctrl.GetString("UseGradient")),
                GradientAngle = angle
            };
        }

        /// <summary>
        /// Builds a media block. Missing sizes give 400x300, and a non-positive Timer_Imgs gives 5.
        /// The instance id also builds the default Path "multimedia/&lt;id&gt;/input".
        /// </summary>
        private static MultimediaObject ParseMultimedia(TemplateControl ctrl)
        {
            var instanceId = ctrl.GetString("InstanceID");
            if (string.IsNullOrWhiteSpace(instanceId))
            {
                // Without an InstanceID a short random one is made here. It also builds the
                // default media Path, so it must exist before Path is derived.
                instanceId = Guid.NewGuid().ToString("N").Substring(0, 8);
            }

            var timer = ctrl.GetInt("Timer_Imgs");
            if (timer <= 0)
            {
                timer = 5;
            }

            var mm = new MultimediaObject
            {
                X = ctrl.LocationX,
                Y = ctrl.LocationY,
                Width = ctrl.SizeX > 0 ? ctrl.SizeX : 400,
                Height = ctrl.SizeY > 0 ? ctrl.SizeY : 300,
                ZIndex = ctrl.ZIndex,
                Description = ctrl.GetString("description"),
                InstanceId = instanceId,
                Path = FirstNonEmpty(ctrl.GetString("Path"), "multimedia/" + instanceId + "/input"),
                TimerImgs = timer,
                Sound = ParseBool(ctrl.GetString("sound")),
                Vlc = ParseBool(ctrl.GetString("vlc"))
            };

            var itemsJson = ctrl.GetString("ItemsJson");
            // When ItemsJson is blank, Items is not assigned here and keeps the value the
            // MultimediaObject was created with.
            if (!string.IsNullOrWhiteSpace(itemsJson))
            {
                try
                {
                    // A malformed or null ItemsJson leaves an empty item list and never fails the
                    // whole layout.
                    mm.Items = JsonConvert.DeserializeObject<List<MultimediaItem>>(itemsJson) ?? new List<MultimediaItem>();
                }
                catch
                {
                    mm.Items = new List<MultimediaItem>();
                }
            }

            return mm;
        }

        /// <summary>
        /// Each branch writes position and size truncated toward zero by the int cast, e.g. X 10.9
        /// is written as "10", and doubles that keep their fraction are written with the invariant
        /// culture, e.g. "1.5" rather than "1,5". A null object matches no case and gives null.
        /// </summary>
        private static TemplateControl CanvasObjectToControlCore(CanvasObject obj)
        {
            switch (obj)
            {
                case HtmlObject html:
                    return new TemplateControl
                    {
                        ControlType = "HTML",
                        Properties = new Dictionary<string, string>
                        {
                            ["description"] = html.Description ?? string.Empty,
                            ["HTML"] = html.HtmlContent ?? string.Empty,
                            ["LocationX"] = ((int)html.X).ToString(),
                            ["LocationY"] = ((int)html.Y).ToString(),
                            ["SizeX"] = ((int)html.Width).ToString(),
                            ["SizeY"] = ((int)html.Height).ToString(),
                            ["zIndex"] = html.ZIndex.ToString()
                        }
                    };

                case MultimediaObject multimedia:
                    return new TemplateControl
                    {
                        ControlType = "Mixed",
                        Properties = new Dictionary<string, string>
                        {
                            ["description"] = multimedia.Description ?? string.Empty,
                            ["InstanceID"] = multimedia.InstanceId,
                            ["Path"] = string.IsNullOrWhiteSpace(multimedia.Path) ? "multimedia/" + multimedia.InstanceId + "/input" : multimedia.Path,
                            ["Timer_Imgs"] = multimedia.TimerImgs.ToString(),
                            ["sound"] = multimedia.Sound.ToString().ToLowerInvariant(),
                            ["vlc"] = multimedia.Vlc.ToString().ToLowerInvariant(),
                            ["Render"] = "false",
                            ["ItemsJson"] = JsonConvert.SerializeObject(multimedia.Items ?? new List<MultimediaItem>()),
                            ["LocationX"] = ((int)multimedia.X).ToString(),
                            ["LocationY"] = ((int)multimedia.Y).ToString(),
                            ["SizeX"] = ((int)multimedia.Width).ToString(),
                            ["SizeY"] = ((int)multimedia.Height).ToString(),
                            ["zIndex"] = multimedia.ZIndex.ToString()
                        }
                    };

                case DateObject date:
                    return new TemplateControl
                    {
                        ControlType = "Data",
                        Properties = TextProps(date.X, date.Y, date.Width, date.Height, date.ZIndex, date.BackColor, date.ForeColor, date.Font, date.FontSize, date.FontWeight, date.FontStyle, date.TextAlign, date.VerticalTextAlign).Concat(new[] { new KeyValuePair<string, string>("TypeOfData", date.TypeOfData.ToString()) }).ToDictionary(p => p.Key, p => p.Value)
                    };

                case ClockObject clock:
                    return new TemplateControl
                    {
                        ControlType = "Relogio",
                        Properties = TextProps(clock.X, clock.Y, clock.Width, clock.Height, clock.ZIndex, clock.BackColor, clock.ForeColor, clock.Font, clock.FontSize, clock.FontWeight, clock.FontStyle, clock.TextAlign, clock.VerticalTextAlign).Concat(new[] { new KeyValuePair<string, string>("Format", clock.Format ?? "HH:mm") }).ToDictionary(p => p.Key, p => p.Value)
                    };

                case TextBoxObject text:
                    // TextProps is materialized into a dictionary so that the TextBox-only keys
                    // can be added to it afterwards.
                    var props = TextProps(text.X, text.Y, text.Width, text.Height, text.ZIndex, text.BackColor, text.ForeColor, text.Font, text.FontSize, text.FontWeight, text.FontStyle, text.TextAlign, text.VerticalTextAlign)
                        .ToDictionary(p => p.Key, p => p.Value);
                    props["description"] = text.Description ?? string.Empty;
                    props["Text"] = text.Text ?? string.Empty;
                    props["LineHeight"] = text.LineHeight.ToString(CultureInfo.InvariantCulture);
                    // Offsets are written only under the newer OffsetX and OffsetY keys, so
                    // ParseTextBox reads these on reload and ignores MarginLeft and MarginTop. The
                    // int cast truncates, e.g. 3.8 is saved as 3.
                    props["OffsetX"] = ((int)text.OffsetX).ToString();
                    props["OffsetY"] = ((int)text.OffsetY).ToString();
                    props["typeId"] = text.TypeId.ToString();
                    props["typeName"] = text.TypeName ?? string.Empty;
                    return new TemplateControl { ControlType = "TextBox", Properties = props };

                case RectangleObject rectangle:
                    var rectProps = new Dictionary<string, string>
                    {
                        ["ForeColor"] = CssColorHelper.ToWpfColor(rectangle.BorderColor),
                        ["BackColor"] = CssColorHelper.ToWpfColor(rectangle.FillColor),
                        ["BackColor2"] = CssColorHelper.ToWpfColor(rectangle.FillColor2),
                        ["UseGradient"] = rectangle.UseGradient ? "True" : "False",
                        ["GradientAngle"] = rectangle.GradientAngle.ToString(CultureInfo.InvariantCulture),
                        ["StrokeThickness"] = rectangle.BorderWidth.ToString(CultureInfo.InvariantCulture),
                        ["LocationX"] = ((int)rectangle.X).ToString(),
                        ["LocationY"] = ((int)rectangle.Y).ToString(),
                        ["SizeX"] = ((int)rectangle.Width).ToString(),
                        ["SizeY"] = ((int)rectangle.Height).ToString(),
                        ["zIndex"] = rectangle.ZIndex.ToString()
                    };
                    return new TemplateControl { ControlType = "Rectangle", Properties = rectProps };

                case ImageObject image:
                    var imageProps = new Dictionary<string, string>
                    {
                        ["Path"] = image.Path ?? string.Empty,
                        ["Name"] = image.FileName ?? string.Empty,
                        ["description"] = image.Description ?? string.Empty,
                        ["Text"] = "Imagem",
                        ["LocationX"] = ((int)image.X).ToString(),
                        ["LocationY"] = ((int)image.Y).ToString(),
                        ["SizeX"] = ((int)image.Width).ToString(),
                        ["SizeY"] = ((int)image.Height).ToString(),
                        ["zIndex"] = image.ZIndex.ToString()
                    };
                    // Opacity keeps at most two decimals, e.g. 0.856 is written as "0.86" and 1 as
                    // "1". ReadOpacity reads "1" as fully opaque and values above 1 as
                    // percentages.
                    imageProps["Opacity"] = image.Opacity.ToString("0.##", CultureInfo.InvariantCulture);
                    return new TemplateControl { ControlType = "Image", Properties = imageProps };

                default:
                    return null;
            }
        }

        /// <summary>
        /// Yields the keys shared by date, clock and text controls lazily, in a fixed order;
        /// callers turn them into a dictionary. Null fonts and styles fall back to "Arial",
        /// "Normal" and "Left", and a blank vertical alignment to "Top". Both colors are converted
        /// to the XML color form.
        /// </summary>
        private static IEnumerable<KeyValuePair<string, string>> TextProps(double x, double y, double w, double h, int z, string backColor, string foreColor, string font, double fontSize, string fontWeight, string fontStyle, string textAlign, string verticalAlign)
        {
            yield return new KeyValuePair<string, string>("BackColor", CssColorHelper.ToWpfColor(backColor));
            yield return new KeyValuePair<string, string>("ForeColor", CssColorHelper.ToWpfColor(foreColor));
            yield return new KeyValuePair<string, string>("Font", font ?? "Arial");
            // FontSize is truncated, not rounded, when written, e.g. 14.7 becomes 14. Reading back
            // therefore returns 14.
            yield return new KeyValuePair<string, string>("FontSize", ((int)fontSize).ToString());
            yield return new KeyValuePair<string, string>("FontWeight", fontWeight ?? "Normal");
            yield return new KeyValuePair<string, string>("FontStyle", fontStyle ?? "Normal");
            yield return new KeyValuePair<string, string>("TextAlign", textAlign ?? "Left");
            yield return new KeyValuePair<string, string>("VerticalTextAlign", string.IsNullOrWhiteSpace(verticalAlign) ? "Top" : verticalAlign);
            yield return new KeyValuePair<string, string>("LocationX", ((int)x).ToString());
            yield return new KeyValuePair<string, string>("LocationY", ((int)y).ToString());
            yield return new KeyValuePair<string, string>("SizeX", ((int)w).ToString());
            yield return new KeyValuePair<string, string>("SizeY", ((int)h).ToString());
            yield return new KeyValuePair<string, string>("zIndex", z.ToString());
        }

        /// <summary>
        /// Reads the four corner radii. Only when none of them is positive does the single legacy
        /// Borders value apply to all four, e.g. no corner keys and Borders 10 give 10 on every
        /// corner, which also counts as linked. Negative values are copied as they are when that
        /// fallback does not apply.
        /// </summary>
        private static void ApplyCornerRadius(TemplateControl ctrl, CanvasObject obj)
        {
            var tl = ctrl.GetDouble("CornerTopLeft");
            var tr = ctrl.GetDouble("CornerTopRight");
            var br = ctrl.GetDouble("CornerBottomRight");
            var bl = ctrl.GetDouble("CornerBottomLeft");

            if (tl <= 0 && tr <= 0 && br <= 0 && bl <= 0)
            {
                var legacyBorders = ctrl.GetDouble("Borders");
                if (legacyBorders > 0)
                {
                    tl = tr = br = bl = legacyBorders;
                }
            }

            obj.CornerTopLeft = tl;
            obj.CornerTopRight = tr;
            obj.CornerBottomRight = br;
            obj.CornerBottomLeft = bl;

            // When CornersLinked is missing, the corners count as linked only if all four are
            // equal, e.g. 8/8/8/8 is linked and 8/8/0/8 is not. An explicit value wins even if the
            // corners differ.
            var linked = ctrl.GetString("CornersLinked");
            obj.CornersLinked = string.IsNullOrEmpty(linked)
                ? tl == tr && tr == br && br == bl
                : ParseBool(linked);
        }

        /// <summary>
        /// Border width is chosen in this order: an explicit BorderWidth, then StrokeThickness for
        /// rectangles only, then 0. Negative values are raised to 0, e.g. -3 becomes 0. The control
        /// type is compared without regard to case here, unlike the switch in CreateCanvasObject.
        /// </summary>
        private static void ApplyBorder(TemplateControl ctrl, CanvasObject obj)
        {
            var isRectangle = string.Equals(ctrl.ControlType, "Rectangle", StringComparison.OrdinalIgnoreCase);

            var hasBorderWidth = ctrl.Properties.TryGetValue("BorderWidth", out var borderWidthRaw) && !string.IsNullOrWhiteSpace(borderWidthRaw);
            var hasBorderColor = ctrl.Properties.TryGetValue("BorderColor", out var borderColorRaw) && !string.IsNullOrWhiteSpace(borderColorRaw);

            // Legado: retângulos usavam StrokeThickness (0 = sem contorno). Prioridade para campos explícitos do builder.
            if (hasBorderWidth)
            {
                obj.BorderWidth = Math.Max(0, ctrl.GetDouble("BorderWidth"));
            }
            else if (isRectangle)
            {
                obj.BorderWidth = Math.Max(0, ctrl.GetDouble("StrokeThickness"));
            }
            else
            {
                // Texto/imagem/HTML sem BorderWidth no XML ficam sem contorno.
                obj.BorderWidth = 0;
            }

            // An explicit BorderColor wins for every control type and ends the method before the
            // rectangle fallback.
            if (hasBorderColor)
            {
                obj.BorderColor = CssColorHelper.NormalizeFromXml(ctrl.GetString("BorderColor"));
                return;
            }

            // For rectangles without BorderColor, the legacy ForeColor is the stroke color. An
            // empty ForeColor falls back to white, the same as other control types.
            if (isRectangle)
            {
                var foreColor = ctrl.GetString("ForeColor");
                obj.BorderColor = string.IsNullOrWhiteSpace(foreColor)
                    ? "#FFFFFF"
                    : CssColorHelper.NormalizeFromXml(foreColor);
                return;
            }

            obj.BorderColor = "#FFFFFF";
        }

        /// <summary>
        /// All five corner keys are written for every object, numbers with the invariant culture,
        /// so ApplyCornerRadius reads them back directly and never needs the legacy Borders
        /// fallback for files saved here.
        /// </summary>
        private static void AppendCornerRadiusProps(TemplateControl ctrl, CanvasObject obj)
        {
            var inv = CultureInfo.InvariantCulture;
            ctrl.Properties["CornerTopLeft"] = obj.CornerTopLeft.ToString(inv);
            ctrl.Properties["CornerTopRight"] = obj.CornerTopRight.ToString(inv);
            ctrl.Properties["CornerBottomRight"] = obj.CornerBottomRight.ToString(inv);
            ctrl.Properties["CornerBottomLeft"] = obj.CornerBottomLeft.ToString(inv);
            ctrl.Properties["CornersLinked"] = obj.CornersLinked ? "True" : "False";

            // Rectangles also get Borders set to the largest corner, e.g. corners 4/12/0/6 give
            // Borders=12. This lets readers that only know the single radius still round the
            // shape; other control types never get Borders.
            if (obj is RectangleObject)
            {
                var maxCorner = Math.Max(Math.Max(obj.CornerTopLeft, obj.CornerTopRight),
                                         Math.Max(obj.CornerBottomRight, obj.CornerBottomLeft));
                ctrl.Properties["Borders"] = maxCorner.ToString(inv);
            }
        }

        private static void AppendBorderProps(TemplateControl ctrl, CanvasObject obj)
        {
            var inv = CultureInfo.InvariantCulture;
            // BorderWidth and BorderColor are written for every object type, so on reload the
            // explicit values take precedence over the StrokeThickness and ForeColor fallbacks in
            // ApplyBorder.
            ctrl.Properties["BorderWidth"] = obj.BorderWidth.ToString(inv);
            ctrl.Properties["BorderColor"] = CssColorHelper.ToWpfColor(obj.BorderColor);

            // Rectangles mirror the border into StrokeThickness and ForeColor, the keys
            // ApplyBorder falls back to when BorderWidth or BorderColor is missing. This keeps a
            // save and reload round trip stable for readers of either key.
            if (obj is RectangleObject)
            {
                ctrl.Properties["StrokeThickness"] = obj.BorderWidth.ToString(inv);
                ctrl.Properties["ForeColor"] = CssColorHelper.ToWpfColor(obj.BorderColor);
            }
        }

        /// <summary>
        /// Reads one Control element recursively. The Child and GeneralDescription attributes are
        /// kept on the control so WriteControlElement can write them back. Every other child
        /// element becomes a property keyed by its element name, and its value is the element's
        /// InnerText, so any markup nested inside a property element is flattened into plain text.
        /// </summary>
        private static TemplateControl ParseControlElement(XmlElement element, string controlType, int index)
        {
            var control = new TemplateControl
            {
                ControlType = controlType,
                Index = index,
                ChildAttribute = element.GetAttribute("Child") ?? string.Empty,
                GeneralDescriptionAttribute = element.GetAttribute("GeneralDescription") ?? string.Empty
            };

            foreach (XmlNode node in element.ChildNodes)
            {
                if (!(node is XmlElement child))
                {
                    continue;
                }

                if (child.Name == "Control")
                {
                    // Nested controls are indexed by their position among siblings. Their ID is
                    // taken as it stands, even when empty.
                    control.ChildControls.Add(ParseControlElement(child, child.GetAttribute("ID"), control.ChildControls.Count));
                    continue;
                }

                // Repeated property elements overwrite each other, so the last occurrence wins.
                control.Properties[child.Name] = child.InnerText ?? string.Empty;
            }

            return control;
        }

        /// <summary>
        /// Writes one control as a Control element: its attributes first, then one child element
        /// per property in dictionary order, then nested controls recursively. The element is
        /// appended to its parent only after it is complete. Each property key becomes an element
        /// name, so it must be a valid XML name or CreateElement throws.
        /// </summary>
        private static void WriteControlElement(XmlDocument doc, XmlElement root, TemplateControl control)
        {
            var element = doc.CreateElement("Control");
            element.SetAttribute("ID", control.ControlType);

            // Blank Child and GeneralDescription attributes are omitted rather than written as
            // empty attributes.
            if (!string.IsNullOrWhiteSpace(control.ChildAttribute))
            {
                element.SetAttribute("Child", control.ChildAttribute);
            }

            if (!string.IsNullOrWhiteSpace(control.GeneralDescriptionAttribute))
            {
                element.SetAttribute("GeneralDescription", control.GeneralDescriptionAttribute);
            }

            foreach (var pair in control.Properties)
            {
                var child = doc.CreateElement(pair.Key);
                // InnerText escapes characters such as "<" and "&", so property values like HTML
                // content are stored as text, not as markup.
                child.InnerText = pair.Value ?? string.Empty;
                element.AppendChild(child);
            }

            foreach (var childControl in control.ChildControls)
            {
                WriteControlElement(doc, element, childControl);
            }

            root.AppendChild(element);
        }

        private static bool ParseBool(string value)
        {
            // Only "true" in any case or the exact string "1" count as true; null, "yes" and every
            // other value are false.
            return string.Equals(value, "True", StringComparison.OrdinalIgnoreCase) || string.Equals(value, "1", StringComparison.Ordinal);
        }

        /// <summary>
        /// Gives the capitalized editor form stored on canvas objects and written back by
        /// TextProps; anything unrecognized, including null, becomes "Top".
        /// </summary>
        private static string NormalizeVerticalTextAlign(string value)
        {
            var v = (value ?? string.Empty).Trim();
            if (string.Equals(v, "Center", StringComparison.OrdinalIgnoreCase) ||
                string.Equals(v, "Middle", StringComparison.OrdinalIgnoreCase))
            {
                return "Center";
            }

            if (string.Equals(v, "Bottom", StringComparison.OrdinalIgnoreCase))
            {
                return "Bottom";
            }

            return "Top";
        }

        private static double ReadOpacity(TemplateControl ctrl, string key)
        {
            // Opacity may be stored as a 0–1 fraction or as a percentage. A missing or blank key
            // means fully opaque. An explicit "0" stays 0, because the string is not blank.
            var opacity = ctrl.GetDouble(key);
            if (opacity <= 0 && string.IsNullOrWhiteSpace(ctrl.GetString(key)))
            {
                return 1;
            }

            // Values above 1 are read as percentages, e.g. 80 becomes 0.8. A value of exactly 1 is
            // therefore fully opaque, not 1%.
            return opacity > 1 ? opacity / 100d : opacity;
        }

        /// <summary>
        /// Whitespace-only values count as empty, e.g. "  " gives the fallback.
        /// </summary>
        private static string FirstNonEmpty(string value, string fallback)
        {
            return string.IsNullOrWhiteSpace(value) ? fallback : value;
        }

        /// <summary>
        /// Null gives an empty string. It is applied both to text handed to Parse and to the text
        /// that ToXml returns.
        /// </summary>
        private static string StripBom(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value ?? string.Empty;
            }

            // Only a single leading U+FEFF is removed.
            return value[0] == '\uFEFF' ? value.Substring(1) : value;
        }
    }
}

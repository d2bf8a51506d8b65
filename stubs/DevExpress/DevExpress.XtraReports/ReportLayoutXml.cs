// Part of the XtraReports stand-in: saves and loads a report layout (.repx) as XML: a root
// XtraReportsLayoutSerializer element holding the report's properties as attributes, and Bands,
// Controls, StyleSheet, Parameters, ExpressionBindings and ComponentStorage lists of Item1..ItemN
// elements, each naming its ControlType.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using ObjectDataSource = DevExpress.DataAccess.ObjectBinding.ObjectDataSource;
using DevExpress.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraReports
{
    internal static class ReportLayoutXml
    {
        private const string Root = "XtraReportsLayoutSerializer";

        public static void Save(XtraReport report, Stream stream)
        {
            XElement root = Element(Root, report);
            root.Add(new XElement("Parameters", report.Parameters.Select((p, i) => new XElement("Item" + (i + 1),
                new XAttribute("Name", p.Name ?? string.Empty),
                new XAttribute("Type", p.Type?.AssemblyQualifiedName ?? typeof(string).AssemblyQualifiedName),
                new XAttribute("Visible", p.Visible),
                new XAttribute("Description", p.Description ?? string.Empty),
                new XAttribute("ValueInfo", Convert.ToString(p.Value, CultureInfo.InvariantCulture) ?? string.Empty)))));
            root.Add(new XElement("StyleSheet", report.StyleSheet.Select((s, i) => Properties(new XElement("Item" + (i + 1)), s))));
            root.Add(new XElement("ComponentStorage", report.ComponentStorage.OfType<ObjectDataSource>().Select((d, i) => new XElement("Item" + (i + 1),
                new XAttribute("ObjectType", typeof(ObjectDataSource).FullName),
                new XAttribute("Name", d.Name ?? string.Empty),
                new XAttribute("DataSourceType", d.DataSourceType?.AssemblyQualifiedName ?? string.Empty)))));
            new XDocument(root).Save(stream);
        }

        private static XElement Element(string name, XRControl control)
        {
            XElement element = Properties(new XElement(name, new XAttribute("ControlType", control.GetType().FullName)), control);
            if (control.ExpressionBindings.Count > 0)
                element.Add(new XElement("ExpressionBindings", control.ExpressionBindings.Select((b, i) => new XElement("Item" + (i + 1),
                    new XAttribute("EventName", b.EventName ?? "BeforePrint"),
                    new XAttribute("PropertyName", b.PropertyName ?? string.Empty),
                    new XAttribute("Expression", b.Expression ?? string.Empty)))));
            GroupFieldCollection fields = (control as GroupHeaderBand)?.GroupFields ?? (control as DetailBand)?.SortFields;
            if (fields != null && fields.Count > 0)
                element.Add(new XElement(control is GroupHeaderBand ? "GroupFields" : "SortFields", fields.Select((f, i) => new XElement("Item" + (i + 1),
                    new XAttribute("FieldName", f.FieldName ?? string.Empty),
                    new XAttribute("SortOrder", f.SortOrder)))));
            if (control is XtraReportBase report && report.Bands.Count > 0)
                element.Add(new XElement("Bands", report.Bands.Select((b, i) => Element("Item" + (i + 1), b))));
            if (control.Controls.Count > 0)
                element.Add(new XElement("Controls", control.Controls.Select((c, i) => Element("Item" + (i + 1), c))));
            return element;
        }

        private static XElement Properties(XElement element, object item)
        {
            foreach (PropertyInfo property in item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || !property.CanWrite || property.GetIndexParameters().Length > 0)
                    continue;
                string text = Write(property.GetValue(item, null));
                if (text != null)
                    element.Add(new XAttribute(property.Name, text));
            }
            return element;
        }

        public static void Load(XtraReport report, Stream stream)
        {
            XElement root = XDocument.Load(stream).Root;
            if (root == null || root.Name.LocalName != Root)
                throw new InvalidDataException("Not a report layout.");
            report.Bands.Clear();
            report.Controls.Clear();
            report.Parameters.Clear();
            report.StyleSheet.Clear();
            report.ComponentStorage.Clear();
            Apply(root, report);

            foreach (XElement item in Items(root, "Parameters"))
            {
                Type type = Type.GetType((string)item.Attribute("Type") ?? string.Empty, false) ?? typeof(string);
                report.Parameters.Add(new Parameter
                {
                    Name = (string)item.Attribute("Name"),
                    Type = type,
                    Visible = !string.Equals((string)item.Attribute("Visible"), "false", StringComparison.OrdinalIgnoreCase),
                    Description = (string)item.Attribute("Description"),
                    Value = Read((string)item.Attribute("ValueInfo"), type)
                });
            }
            foreach (XElement item in Items(root, "StyleSheet"))
            {
                XRControlStyle style = new XRControlStyle();
                SetProperties(item, style);
                report.StyleSheet.Add(style);
            }
            foreach (XElement item in Items(root, "ComponentStorage"))
            {
                // Only ObjectDataSource entries are read back from ComponentStorage, and every
                // other item is skipped. XtraReports also restores other stored data sources, such
                // as SqlDataSource.
                if (!((string)item.Attribute("ObjectType") ?? string.Empty).EndsWith("ObjectDataSource", StringComparison.Ordinal))
                    continue;
                ObjectDataSource dataSource = new ObjectDataSource { Name = (string)item.Attribute("Name") };
                string typeName = (string)item.Attribute("DataSourceType");
                if (!string.IsNullOrEmpty(typeName))
                    dataSource.DataSourceType = Type.GetType(typeName, false);
                report.ComponentStorage.Add(dataSource);
                if (report.DataSource == null)
                    report.DataSource = dataSource;
            }
        }

        private static void Apply(XElement element, XRControl control)
        {
            SetProperties(element, control);
            foreach (XElement item in Items(element, "ExpressionBindings"))
                control.ExpressionBindings.Add(new ExpressionBinding((string)item.Attribute("EventName"), (string)item.Attribute("PropertyName"), (string)item.Attribute("Expression")));
            GroupFieldCollection fields = (control as GroupHeaderBand)?.GroupFields ?? (control as DetailBand)?.SortFields;
            foreach (XElement item in Items(element, control is GroupHeaderBand ? "GroupFields" : "SortFields"))
                fields?.Add(new GroupField((string)item.Attribute("FieldName"), (XRColumnSortOrder)Read((string)item.Attribute("SortOrder") ?? "Ascending", typeof(XRColumnSortOrder))));
            if (control is XtraReportBase report)
            {
                foreach (XElement item in Items(element, "Bands"))
                {
                    Band band = (Band)Create(item);
                    report.Bands.Add(band);
                    Apply(item, band);
                }
            }
            foreach (XElement item in Items(element, "Controls"))
            {
                XRControl child = (XRControl)Create(item);
                control.Controls.Add(child);
                Apply(item, child);
            }
        }

        private static object Create(XElement item)
        {
            string name = (string)item.Attribute("ControlType") ?? string.Empty;
            name = name.Split(',')[0].Trim();
            Type type = typeof(XRControl).Assembly.GetType(name, false)
                ?? typeof(XRControl).Assembly.GetType("DevExpress.XtraReports.UI." + name.Substring(name.LastIndexOf('.') + 1), false);
            if (type == null || type.IsAbstract)
                throw new InvalidDataException("Unknown report control type " + name + ".");
            return Activator.CreateInstance(type);
        }

        private static IEnumerable<XElement> Items(XElement parent, string listName)
        {
            XElement list = parent.Element(listName);
            return list == null ? Enumerable.Empty<XElement>() : list.Elements();
        }

        private static void SetProperties(XElement element, object item)
        {
            foreach (XAttribute attribute in element.Attributes())
            {
                PropertyInfo property = item.GetType().GetProperty(attribute.Name.LocalName, BindingFlags.Public | BindingFlags.Instance);
                if (property == null || !property.CanWrite || property.GetIndexParameters().Length > 0)
                    continue;
                object value = Read(attribute.Value, property.PropertyType);
                if (value != null)
                    property.SetValue(item, value, null);
            }
        }

        private static string Write(object value)
        {
            switch (value)
            {
                case null:
                    return null;
                case string text:
                    return text;
                case Color color:
                    return color.IsEmpty ? null : color.A + "," + color.R + "," + color.G + "," + color.B;
                case DXFont font:
                    return font.Name + "," + font.Size.ToString(CultureInfo.InvariantCulture) + "," + font.Style + "," + font.Unit;
                case PointFloat point:
                    return point.X.ToString(CultureInfo.InvariantCulture) + "," + point.Y.ToString(CultureInfo.InvariantCulture);
                case SizeF size:
                    return size.Width.ToString(CultureInfo.InvariantCulture) + "," + size.Height.ToString(CultureInfo.InvariantCulture);
                case PaddingInfo padding:
                    return padding.Left + "," + padding.Right + "," + padding.Top + "," + padding.Bottom + "," + padding.Dpi.ToString(CultureInfo.InvariantCulture);
                case DXMargins margins:
                    return string.Join(",", new[] { margins.Left, margins.Right, margins.Top, margins.Bottom }.Select(m => m.ToString(CultureInfo.InvariantCulture)));
                case Enum _:
                case bool _:
                    return value.ToString();
                case IConvertible convertible when !(value is DateTime):
                    return convertible.ToString(CultureInfo.InvariantCulture);
                default:
                    return null;
            }
        }

        private static object Read(string text, Type type)
        {
            if (text == null)
                return null;
            string[] parts = text.Split(',').Select(p => p.Trim()).ToArray();
            Func<int, float> number = i => float.Parse(parts[i], CultureInfo.InvariantCulture);
            try
            {
                if (type == typeof(string))
                    return text;
                if (type == typeof(Color))
                    return parts.Length == 4 ? Color.FromArgb((int)number(0), (int)number(1), (int)number(2), (int)number(3))
                        : parts.Length == 3 ? Color.FromArgb((int)number(0), (int)number(1), (int)number(2)) : ColorTranslator.FromHtml(text);
                if (type == typeof(DXFont))
                    return new DXFont(parts[0], float.Parse(parts[1].Replace("pt", string.Empty), CultureInfo.InvariantCulture),
                        parts.Length > 2 ? (DXFontStyle)Enum.Parse(typeof(DXFontStyle), string.Join(",", parts.Skip(2).Where(p => Enum.IsDefined(typeof(DXFontStyle), p.Replace("style=", string.Empty))).Select(p => p.Replace("style=", string.Empty)).DefaultIfEmpty("Regular"))) : DXFontStyle.Regular);
                if (type == typeof(PointFloat))
                    return new PointFloat(number(0), number(1));
                if (type == typeof(SizeF))
                    return new SizeF(number(0), number(1));
                if (type == typeof(PaddingInfo))
                    return new PaddingInfo((int)number(0), (int)number(1), (int)number(2), (int)number(3), parts.Length > 4 ? number(4) : 100f);
                if (type == typeof(DXMargins))
                    return new DXMargins(number(0), number(1), number(2), number(3));
                if (type.IsEnum)
                    return Enum.Parse(type, text, true);
                if (typeof(IConvertible).IsAssignableFrom(type))
                    return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
            }
            return null;
        }
    }
}

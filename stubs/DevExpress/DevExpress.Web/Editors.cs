// Stand-in for the DevExpress ASP.NET editors (DevExpress.Web): text, memo, date, time and spin
// editors, combo box, list box, check box list, radio button list, check box, button, label,
// image, upload control and HTML editor. Each derives from the nearest System.Web.UI control, so it
// renders plain HTML inputs and takes its value back from the post.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

[assembly: TagPrefix("DevExpress.Web", "dx")]
[assembly: TagPrefix("DevExpress.Web.ASPxTreeList", "dx")]
[assembly: TagPrefix("DevExpress.Web.ASPxHtmlEditor", "dx")]
[assembly: TagPrefix("DevExpress.XtraReports.Web", "dx")]
[assembly: TagPrefix("DevExpress.DashboardWeb", "dx")]

namespace DevExpress.Web
{
    /// <summary>
    /// Reproduces the editors' server-side API over plain form fields. Each list editor (combo box,
    /// list box, check box list and radio button list) holds a ListEditState. That state keeps the
    /// items, saves them into view state in a Pair beside the base control's own state, and picks
    /// selected items by matching the posted string against each item value written in invariant
    /// culture. The date, time, spin and colour editors supply an HTML input type and extra
    /// attributes to the shared ASPxTextEdit Render. DevExpress's own editors descend from its
    /// ASPxWebControl classes rather than from these System.Web controls and work through a
    /// client-side object model, so anything inherited here from the base controls need not match
    /// theirs.
    /// </summary>
    public enum CheckState
    {
        Unchecked,
        Checked,
        Indeterminate
    }

    /// <summary>What a date editor edits: DateTime adds the time of day to the date.</summary>
    public enum EditFormat
    {
        Date,
        DateTime,
        Time,
        Custom
    }

    /// <summary>What a grid cell editor offers to CellEditorInitialize.</summary>
    public interface ASPxEditBase
    {
        /// <summary>
        /// In DevExpress, ASPxEditBase is an abstract class that its editors inherit, with many
        /// more members. Here it is an interface with only ID and ReadOnly, so code holding an
        /// editor through it sees nothing else.
        /// </summary>
        string ID { get; set; }
        bool ReadOnly { get; set; }
    }

    /// <summary>Client-side handlers, "function(s, e) { ... }" texts run on the matching DOM event.</summary>
    public class ClientSideEvents
    {
        public string Click { get; set; }
        public string ValueChanged { get; set; }
        public string SelectedIndexChanged { get; set; }
        public string TextChanged { get; set; }
        public string CloseUp { get; set; }
        public string Init { get; set; }
        public string GotFocus { get; set; }
        public string LostFocus { get; set; }
        public string KeyPress { get; set; }
        public string EndCallback { get; set; }

        /// <summary><paramref name="clickEnd"/> ends the click's script (a button without AutoPostBack cancels its submit).</summary>
        internal void AddAttributes(HtmlTextWriter writer, string clickEnd = null)
        {
            if (string.IsNullOrWhiteSpace(Click) && clickEnd != null)
                writer.AddAttribute("onclick", clickEnd);
            Add(writer, "onclick", Click, clickEnd);
            Add(writer, "onchange", ValueChanged ?? SelectedIndexChanged ?? TextChanged);
            Add(writer, "onfocus", GotFocus);
            Add(writer, "onblur", LostFocus ?? CloseUp);
            Add(writer, "onkeypress", KeyPress);
        }

        private static void Add(HtmlTextWriter writer, string name, string handler, string end = null)
        {
            // The handler gets the DOM element as s and an object holding only htmlEvent as e. In
            // DevExpress, s is the client-side editor object, with methods such as GetValue, so
            // scripts that call such methods throw here. Init and EndCallback are stored but never
            // rendered, so unlike in DevExpress they never run.
            if (!string.IsNullOrWhiteSpace(handler))
                writer.AddAttribute(name, "(" + handler + ")(this, {htmlEvent: event});" + (end == null ? string.Empty : " " + end));
        }
    }

    /// <summary>Reads ValueType="System.Int32" in markup as the named type.</summary>
    public class ValueTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return value is string name ? Type.GetType(name, true, true) : base.ConvertFrom(context, culture, value);
        }
    }

    public class ListEditItem
    {
        public ListEditItem()
        {
        }

        public ListEditItem(string text)
            : this(text, text)
        {
        }

        public ListEditItem(string text, object value)
        {
            Text = text;
            Value = value;
        }

        public ListEditItem(string text, object value, string imageUrl)
            : this(text, value)
        {
            ImageUrl = imageUrl;
        }

        public string Text { get; set; }
        public object Value { get; set; }
        public string ImageUrl { get; set; }
        public bool Selected { get; set; }
        public int Index { get; internal set; }

        public override string ToString()
        {
            return Text;
        }
    }

    public class ListEditItemCollection : IEnumerable<ListEditItem>, ICollection
    {
        private readonly List<ListEditItem> _items = new List<ListEditItem>();

        public int Count => _items.Count;
        public bool IsEmpty => _items.Count == 0;
        public ListEditItem this[int index] => _items[index];
        bool ICollection.IsSynchronized => false;
        object ICollection.SyncRoot => _items;

        public ListEditItem Add(ListEditItem item)
        {
            item.Index = _items.Count;
            _items.Add(item);
            return item;
        }

        public ListEditItem Add(string text)
        {
            return Add(new ListEditItem(text, text));
        }

        public ListEditItem Add(string text, object value)
        {
            return Add(new ListEditItem(text, value));
        }

        public ListEditItem Add(string text, object value, string imageUrl)
        {
            return Add(new ListEditItem(text, value, imageUrl));
        }

        /// <summary>Adds list items as they are, and any other value as an item showing it.</summary>
        public void AddRange(IEnumerable items)
        {
            foreach (object item in items)
            {
                if (item is ListEditItem listEditItem)
                    Add(listEditItem);
                else
                    Add(Convert.ToString(item, CultureInfo.CurrentCulture), item);
            }
        }

        public void Insert(int index, ListEditItem item)
        {
            _items.Insert(index, item);
            Reindex();
        }

        public void Remove(ListEditItem item)
        {
            _items.Remove(item);
            Reindex();
        }

        public void RemoveAt(int index)
        {
            _items.RemoveAt(index);
            Reindex();
        }

        public void Clear()
        {
            _items.Clear();
        }

        public int IndexOf(ListEditItem item)
        {
            return _items.IndexOf(item);
        }

        /// <summary>Values are compared as given, then by their text, so an int or Guid value is
        /// found from its posted string too.</summary>
        public ListEditItem FindByValue(object value)
        {
            return _items.FirstOrDefault(i => Equals(i.Value, value))
                ?? _items.FirstOrDefault(i => string.Equals(ListEditState.Key(i.Value), ListEditState.Key(value), StringComparison.OrdinalIgnoreCase));
        }

        public ListEditItem FindByText(string text)
        {
            return _items.FirstOrDefault(i => string.Equals(i.Text, text, StringComparison.Ordinal));
        }

        private void Reindex()
        {
            for (int i = 0; i < _items.Count; i++)
                _items[i].Index = i;
        }

        public IEnumerator<ListEditItem> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        void ICollection.CopyTo(Array array, int index)
        {
            ((ICollection)_items).CopyTo(array, index);
        }
    }

    public class ListBoxColumn
    {
        public ListBoxColumn()
        {
        }

        public ListBoxColumn(string fieldName, string caption)
        {
            FieldName = fieldName;
            Caption = caption;
        }

        public string FieldName { get; set; }
        public string Caption { get; set; }
        public Unit Width { get; set; }
    }

    public class ListBoxColumnCollection : List<ListBoxColumn>
    {
        public ListBoxColumn Add(string fieldName, string caption)
        {
            ListBoxColumn column = new ListBoxColumn(fieldName, caption);
            Add(column);
            return column;
        }
    }

    /// <summary>The items, data binding, view state and posted selection the list editors share.</summary>
    internal sealed class ListEditState
    {
        public readonly ListEditItemCollection Items = new ListEditItemCollection();

        public static string Key(object value)
        {
            return Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty;
        }

        public void Bind(IEnumerable data, string textField, string valueField, string imageUrlField, IList<ListBoxColumn> columns)
        {
            Items.Clear();
            if (data == null)
                return;
            foreach (object row in data)
            {
                object value = string.IsNullOrEmpty(valueField) ? row : DataBinder.GetPropertyValue(row, valueField);
                string text;
                if (!string.IsNullOrEmpty(textField))
                    text = System.Convert.ToString(DataBinder.GetPropertyValue(row, textField), CultureInfo.CurrentCulture);
                else if (columns != null && columns.Count > 0)
                    text = string.Join(" ", columns.Select(c => Convert.ToString(DataBinder.GetPropertyValue(row, c.FieldName), CultureInfo.CurrentCulture)));
                else
                    text = System.Convert.ToString(value, CultureInfo.CurrentCulture);
                string imageUrl = string.IsNullOrEmpty(imageUrlField) ? null : System.Convert.ToString(DataBinder.GetPropertyValue(row, imageUrlField), CultureInfo.InvariantCulture);
                Items.Add(new ListEditItem(text, value is DBNull ? null : value, imageUrl));
            }
        }

        public object Save()
        {
            return Items.Select(i => new object[] { i.Text, i.Value, i.ImageUrl, i.Selected }).ToArray();
        }

        public void Load(object state)
        {
            if (!(state is object[] items))
                return;
            Items.Clear();
            foreach (object[] item in items.Cast<object[]>())
                Items.Add(new ListEditItem((string)item[0], item[1], (string)item[2]) { Selected = (bool)item[3] });
        }

        /// <summary>Marks the items whose values were posted; true when the selection changed.</summary>
        public bool LoadPosted(string[] postedValues)
        {
            HashSet<string> posted = new HashSet<string>(postedValues ?? new string[0]);
            bool changed = false;
            foreach (ListEditItem item in Items)
            {
                bool selected = posted.Contains(Key(item.Value));
                changed |= selected != item.Selected;
                item.Selected = selected;
            }
            return changed;
        }

        public void SelectOnly(ListEditItem item)
        {
            foreach (ListEditItem other in Items)
                other.Selected = other == item;
        }

        public ListEditItem Selected => Items.FirstOrDefault(i => i.Selected);

        public static object ToValueType(object value, Type valueType)
        {
            if (value == null || valueType == null || valueType.IsInstanceOfType(value))
                return value;
            string text = Key(value);
            if (valueType == typeof(Guid))
                return Guid.Parse(text);
            TypeConverter converter = TypeDescriptor.GetConverter(valueType);
            return converter.ConvertFromInvariantString(text);
        }
    }

    public class ASPxButton : Button
    {
        public ClientSideEvents ClientSideEvents { get; } = new ClientSideEvents();
        public string ClientInstanceName { get; set; }
        /// <summary>Without it the button runs only its client Click and posts nothing back.</summary>
        public bool AutoPostBack { get; set; } = true;

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            ClientSideEvents.AddAttributes(writer, AutoPostBack ? null : "return false;");
            base.AddAttributesToRender(writer);
        }

        /// <summary>A disabled button raises no click, even when its name is posted.</summary>
        protected override void RaisePostBackEvent(string eventArgument)
        {
            if (IsEnabled)
                base.RaisePostBackEvent(eventArgument);
        }
    }

    public class ASPxLabel : Label
    {
        public string ClientInstanceName { get; set; }
        public bool EncodeHtml { get; set; } = true;

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write(EncodeHtml ? HttpUtility.HtmlEncode(Text) : Text);
        }
    }

    public class ASPxImage : Image
    {
        public string ClientInstanceName { get; set; }
    }

    public class ASPxCheckBox : CheckBox, ASPxEditBase
    {
        public ClientSideEvents ClientSideEvents { get; } = new ClientSideEvents();
        public string ClientInstanceName { get; set; }
        public bool ReadOnly { get; set; }
        public bool AllowGrayed { get; set; }

        /// <summary>Indeterminate until it is checked, unchecked or posted.</summary>
        public CheckState CheckState
        {
            get { return (CheckState?)ViewState["CheckState"] ?? (AllowGrayed ? CheckState.Indeterminate : Checked ? CheckState.Checked : CheckState.Unchecked); }
            set
            {
                ViewState["CheckState"] = value;
                base.Checked = value == CheckState.Checked;
            }
        }

        /// <summary>The check state as a value: true, false, or null when indeterminate.</summary>
        public object Value
        {
            get { return CheckState == CheckState.Indeterminate ? (object)null : Checked; }
            set
            {
                if (value == null && AllowGrayed)
                    CheckState = CheckState.Indeterminate;
                else
                    Checked = value != null && System.Convert.ToBoolean(value, CultureInfo.InvariantCulture);
            }
        }

        public override bool Checked
        {
            get { return base.Checked; }
            set
            {
                base.Checked = value;
                ViewState["CheckState"] = value ? CheckState.Checked : CheckState.Unchecked;
            }
        }

        protected override bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            // A grayed box left untouched (not ticked) stays indeterminate (its marker comes back).
            if (AllowGrayed && postCollection[postDataKey] == null && postCollection[UniqueID + "$grayed"] == "1")
                return false;
            bool changed = base.LoadPostData(postDataKey, postCollection);
            ViewState["CheckState"] = Checked ? CheckState.Checked : CheckState.Unchecked;
            return changed;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (ReadOnly)
                InputAttributes["disabled"] = "disabled";
            ClientSideEvents.AddAttributes(writer);
            base.Render(writer);
            if (AllowGrayed && CheckState == CheckState.Indeterminate)
                writer.Write("<input type=\"hidden\" name=\"" + UniqueID + "$grayed\" value=\"1\" />");
        }
    }

    /// <summary>The text editors: a text input whose Text is posted back.</summary>
    public class ASPxTextEdit : TextBox, ASPxEditBase
    {
        public ClientSideEvents ClientSideEvents { get; } = new ClientSideEvents();
        public string ClientInstanceName { get; set; }
        public string NullText { get; set; }
        public bool ClientVisible { get; set; } = true;
        /// <summary>False renders the editor disabled.</summary>
        public bool ClientEnabled { get; set; } = true;

        public virtual object Value
        {
            get { return string.IsNullOrEmpty(Text) ? null : Text; }
            set { Text = System.Convert.ToString(value, CultureInfo.CurrentCulture); }
        }

        /// <summary>Raised with TextChanged: the posted value differs from the one rendered.</summary>
        public event EventHandler ValueChanged;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            ValueChanged?.Invoke(this, e);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            ClientScript.Register(this, ClientInstanceName, ClientID);
        }

        /// <summary>The HTML input type of the date, time and number editors; null for a text box.</summary>
        internal virtual string InputType => null;

        protected override void Render(HtmlTextWriter writer)
        {
            if (InputType == null)
            {
                base.Render(writer);
                return;
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Type, InputType);
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, Text ?? string.Empty);
            if (!string.IsNullOrEmpty(CssClass))
                writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClass);
            if (!string.IsNullOrEmpty(ToolTip))
                writer.AddAttribute(HtmlTextWriterAttribute.Title, ToolTip);
            if (!IsEnabled || !ClientEnabled)
                writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
            if (ReadOnly)
                writer.AddAttribute(HtmlTextWriterAttribute.ReadOnly, "readonly");
            if (!string.IsNullOrEmpty(NullText))
                writer.AddAttribute("placeholder", NullText);
            if (!ClientVisible)
                writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            foreach (string key in Style.Keys)
                writer.AddStyleAttribute(key, Style[key]);
            foreach (string key in Attributes.Keys)
                writer.AddAttribute(key, Attributes[key]);
            AddInputAttributes(writer);
            if (AutoPostBack)
                writer.AddAttribute(HtmlTextWriterAttribute.Onchange, Page.ClientScript.GetPostBackEventReference(this, string.Empty));
            ClientSideEvents.AddAttributes(writer);
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }

        internal virtual void AddInputAttributes(HtmlTextWriter writer)
        {
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(NullText))
                writer.AddAttribute("placeholder", NullText);
            if (!ClientVisible)
                writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            ClientSideEvents.AddAttributes(writer);
            base.AddAttributesToRender(writer);
        }
    }

    public class ASPxTextBox : ASPxTextEdit
    {
        public bool Password
        {
            get { return TextMode == TextBoxMode.Password; }
            set { TextMode = value ? TextBoxMode.Password : TextBoxMode.SingleLine; }
        }
    }

    public class ASPxMemo : ASPxTextEdit
    {
        public ASPxMemo()
        {
            TextMode = TextBoxMode.MultiLine;
        }
    }

    /// <summary>A date input (yyyy-MM-dd on the wire), with EditFormat DateTime a date-and-time input (yyyy-MM-ddTHH:mm);
    /// Date is DateTime.MinValue when empty.</summary>
    public class ASPxDateEdit : ASPxTextEdit
    {
        /// <summary>Raised with ValueChanged: the posted date differs from the one rendered.</summary>
        public event EventHandler DateChanged;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            DateChanged?.Invoke(this, e);
        }

        public DateTime MinDate { get; set; } = DateTime.MinValue;
        public DateTime MaxDate { get; set; } = DateTime.MaxValue;
        /// <summary>
        /// EditFormatString and DisplayFormatString are stored but never read. The browser's date
        /// input shows the date in its own format, whereas DevExpress formats the editor's text
        /// with these strings.
        /// </summary>
        public string EditFormatString { get; set; }
        public string DisplayFormatString { get; set; }
        public EditFormat EditFormat { get; set; }
        private string WireFormat => EditFormat == EditFormat.DateTime ? "yyyy-MM-ddTHH:mm" : "yyyy-MM-dd";

        public DateTime Date
        {
            get
            {
                DateTime date;
                if (DateTime.TryParseExact(Text, new[] { "yyyy-MM-dd", "yyyy-MM-ddTHH:mm" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                    || DateTime.TryParse(Text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
                    return date;
                return DateTime.MinValue;
            }
            set { Text = value == DateTime.MinValue ? string.Empty : value.ToString(WireFormat, CultureInfo.InvariantCulture); }
        }

        public override object Value
        {
            get { return Date == DateTime.MinValue ? (object)null : Date; }
            set { Date = value == null ? DateTime.MinValue : System.Convert.ToDateTime(value, CultureInfo.CurrentCulture); }
        }

        internal override string InputType => EditFormat == EditFormat.DateTime ? "datetime-local" : "date";

        internal override void AddInputAttributes(HtmlTextWriter writer)
        {
            if (MaxDate != DateTime.MaxValue)
                writer.AddAttribute("max", MaxDate.ToString(WireFormat, CultureInfo.InvariantCulture));
            if (MinDate != DateTime.MinValue)
                writer.AddAttribute("min", MinDate.ToString(WireFormat, CultureInfo.InvariantCulture));
        }
    }

    /// <summary>A time input (HH:mm); DateTime carries the time on today's date.</summary>
    public class ASPxTimeEdit : ASPxTextEdit
    {
        /// <summary>
        /// As in the date editor, these format strings are ignored. The time input always posts
        /// HH:mm, while DevExpress uses them to format the shown time.
        /// </summary>
        public string EditFormatString { get; set; }
        public string DisplayFormatString { get; set; }

        public DateTime DateTime
        {
            get
            {
                TimeSpan time;
                DateTime date;
                if (TimeSpan.TryParse(Text, CultureInfo.InvariantCulture, out time))
                    return System.DateTime.Today.Add(time);
                if (System.DateTime.TryParse(Text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
                    return date;
                return System.DateTime.MinValue;
            }
            set { Text = value.ToString("HH:mm", CultureInfo.InvariantCulture); }
        }

        public override object Value
        {
            get { return string.IsNullOrEmpty(Text) ? (object)null : DateTime; }
            set { if (value == null) Text = string.Empty; else DateTime = System.Convert.ToDateTime(value, CultureInfo.CurrentCulture); } // null empties the box
        }

        internal override string InputType => "time";
    }

    /// <summary>A number input; Value is a decimal, null when empty.</summary>
    public class ASPxSpinEdit : ASPxTextEdit
    {
        public decimal MinValue { get; set; }
        public decimal MaxValue { get; set; }
        public decimal Number
        {
            get { return (decimal?)Value ?? 0m; }
            set { Value = value; }
        }

        public override object Value
        {
            get
            {
                decimal number;
                if (decimal.TryParse(Text, NumberStyles.Number, CultureInfo.InvariantCulture, out number)
                    || decimal.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out number))
                    return number;
                return null;
            }
            set { Text = value == null ? string.Empty : System.Convert.ToDecimal(value, CultureInfo.CurrentCulture).ToString(CultureInfo.InvariantCulture); }
        }

        internal override string InputType => "number";

        internal override void AddInputAttributes(HtmlTextWriter writer)
        {
            writer.AddAttribute("step", "any");
            if (MinValue != 0m || MaxValue != 0m)
            {
                writer.AddAttribute("min", MinValue.ToString(CultureInfo.InvariantCulture));
                writer.AddAttribute("max", MaxValue.ToString(CultureInfo.InvariantCulture));
            }
        }
    }

    /// <summary>A colour input (#rrggbb on the wire); Value is a System.Drawing.Color, null when empty.</summary>
    public class ASPxColorEdit : ASPxTextEdit
    {
        public override object Value
        {
            get { return string.IsNullOrEmpty(Text) ? (object)null : System.Drawing.ColorTranslator.FromHtml(Text); }
            set { Text = value is System.Drawing.Color color ? Html(color) : string.Empty; }
        }

        /// <summary>The colour as the input posts it, #rrggbb.</summary>
        internal static string Html(System.Drawing.Color color)
        {
            return string.Format(CultureInfo.InvariantCulture, "#{0:x2}{1:x2}{2:x2}", color.R, color.G, color.B);
        }

        internal override string InputType => "color";
    }

    /// <summary>A text box with a drop-down panel holding DropDownWindowTemplate's controls.</summary>
    [ParseChildren(true)]
    [PersistChildren(false)]
    [ControlBuilder(typeof(ControlBuilder))]
    public class ASPxDropDownEdit : ASPxTextEdit, INamingContainer
    {
        private readonly Panel _dropDown = new Panel();

        [TemplateContainer(typeof(ASPxDropDownEdit))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ITemplate DropDownWindowTemplate { get; set; }

        protected override ControlCollection CreateControlCollection()
        {
            return new ControlCollection(this);
        }

        protected override void CreateChildControls()
        {
            Controls.Clear();
            _dropDown.ID = "DDD";
            Controls.Add(_dropDown);
            DropDownWindowTemplate?.InstantiateIn(_dropDown);
        }

        public override Control FindControl(string id)
        {
            EnsureChildControls();
            return base.FindControl(id);
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            EnsureChildControls();
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Span);
            base.Render(writer);
            _dropDown.RenderControl(writer);
            writer.RenderEndTag();
        }
    }

    /// <summary>A select box over DevExpress list items; the selected item's value is posted.</summary>
    // Items replaces the list control's own items (of another type), so markup declares no items.
    [ParseChildren(false)]
    [ControlBuilder(typeof(ListEditItemsBuilder))]
    public class ASPxComboBox : DropDownList, ASPxEditBase, IPostBackEventHandler
    {
        protected override void AddParsedSubObject(object obj)
        {
            ListEditItemsBuilder.Add(obj, Items, Columns);
        }

        private readonly ListEditState _state = new ListEditState();
        private string _text;
        private string _posted;

        public new ListEditItemCollection Items => _state.Items;
        public ListBoxColumnCollection Columns { get; } = new ListBoxColumnCollection();
        public ClientSideEvents ClientSideEvents { get; internal set; } = new ClientSideEvents();
        public string ClientInstanceName { get; set; }
        public string TextField { get; set; }
        public string ValueField { get; set; }
        public string ImageUrlField { get; set; }
        [TypeConverter(typeof(ValueTypeConverter))]
        public Type ValueType
        {
            // Kept in view state, as a page sets it once, on its first request.
            get { return ViewState["ValueType"] is string name ? Type.GetType(name, true) : typeof(string); }
            set { ViewState["ValueType"] = value?.AssemblyQualifiedName; }
        }
        public string NullText { get; set; }
        public bool ReadOnly { get; set; }
        public bool ClientVisible { get; set; } = true;

        public event CallbackEventHandlerBase Callback;

        /// <summary>Raised with SelectedIndexChanged: another item was posted.</summary>
        public event EventHandler ValueChanged;

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            ValueChanged?.Invoke(this, e);
        }

        public new ListEditItem SelectedItem
        {
            get { return _state.Selected; }
            set { _state.SelectOnly(value); }
        }

        public override int SelectedIndex
        {
            get { return SelectedItem?.Index ?? -1; }
            set { _state.SelectOnly(value >= 0 && value < Items.Count ? Items[value] : null); }
        }

        public object Value
        {
            get { return ListEditState.ToValueType(SelectedItem?.Value ?? _posted, ValueType); }
            set { _state.SelectOnly(value == null ? null : Items.FindByValue(value)); }
        }

        public override string Text
        {
            get { return SelectedItem?.Text ?? _text ?? string.Empty; }
            set
            {
                _text = value;
                _state.SelectOnly(Items.FindByText(value));
            }
        }

        public void DataBindItems()
        {
            DataBind();
        }

        protected override void PerformDataBinding(IEnumerable dataSource)
        {
            // The value survives a rebind (a page that binds its items on every request keeps the posted choice).
            string selected = SelectedItem == null ? null : ListEditState.Key(SelectedItem.Value);
            _state.Bind(dataSource, TextField, ValueField, ImageUrlField, Columns);
            if (selected != null)
                _state.SelectOnly(Items.FirstOrDefault(i => ListEditState.Key(i.Value) == selected));
        }

        protected override object SaveViewState()
        {
            return new Pair(base.SaveViewState(), _state.Save());
        }

        protected override void LoadViewState(object savedState)
        {
            Pair pair = savedState as Pair;
            base.LoadViewState(pair?.First);
            _state.Load(pair?.Second);
        }

        protected override bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string posted = postCollection[postDataKey];
            if (posted == null)
                return false;
            ListEditItem item = Items.FirstOrDefault(i => ListEditState.Key(i.Value) == posted);
            bool changed = item != SelectedItem;
            _state.SelectOnly(item);
            // A combo whose items its callback fills keeps the value its client posted, though its items are rebuilt without it.
            _posted = item == null && Callback != null && posted.Length > 0 ? posted : null;
            return changed;
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            ClientScript.Register(this, ClientInstanceName, ClientID);
        }

        /// <summary>The client's PerformCallback(parameter) posts back here and raises Callback.</summary>
        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
        {
            Callback?.Invoke(this, new CallbackEventArgsBase(eventArgument));
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            // A disabled combo renders disabled (System.Web under Mono renders only its class).
            if (ReadOnly || !IsEnabled)
                writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
            if (!ClientVisible)
                writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            ClientSideEvents.AddAttributes(writer);
            base.AddAttributesToRender(writer);
        }

        /// <summary>
        /// The combo renders as a select, so the user can only pick a listed item and cannot type.
        /// The DevExpress combo box is a text input with a drop-down list, which with its DropDown
        /// style also accepts typed text.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(NullText) || SelectedItem == null)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Value, string.Empty);
                writer.RenderBeginTag(HtmlTextWriterTag.Option);
                writer.WriteEncodedText(NullText ?? string.Empty);
                writer.RenderEndTag();
            }
            foreach (ListEditItem item in Items)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Value, ListEditState.Key(item.Value));
                if (item.Selected)
                    writer.AddAttribute(HtmlTextWriterAttribute.Selected, "selected");
                writer.RenderBeginTag(HtmlTextWriterTag.Option);
                writer.WriteEncodedText(item.Text ?? string.Empty);
                writer.RenderEndTag();
            }
        }
    }

    /// <summary>A multi-select list over DevExpress list items.</summary>
    // Items replaces the list control's own items (of another type), so markup declares no items.
    [ParseChildren(false)]
    [ControlBuilder(typeof(ListEditItemsBuilder))]
    public class ASPxListBox : ListBox
    {
        protected override void AddParsedSubObject(object obj)
        {
            ListEditItemsBuilder.Add(obj, Items, Columns);
        }

        private readonly ListEditState _state = new ListEditState();

        public ASPxListBox()
        {
            SelectionMode = ListSelectionMode.Multiple;
        }

        public new ListEditItemCollection Items => _state.Items;
        public ListBoxColumnCollection Columns { get; } = new ListBoxColumnCollection();
        public ClientSideEvents ClientSideEvents { get; } = new ClientSideEvents();
        public string ClientInstanceName { get; set; }
        public string TextField { get; set; }
        public string ValueField { get; set; }
        public string ImageUrlField { get; set; }
        [TypeConverter(typeof(ValueTypeConverter))]
        public Type ValueType
        {
            // Kept in view state, as a page sets it once, on its first request.
            get { return ViewState["ValueType"] is string name ? Type.GetType(name, true) : typeof(string); }
            set { ViewState["ValueType"] = value?.AssemblyQualifiedName; }
        }

        public List<ListEditItem> SelectedItems => Items.Where(i => i.Selected).ToList();
        public List<object> SelectedValues => SelectedItems.Select(i => ListEditState.ToValueType(i.Value, ValueType)).ToList();

        public new ListEditItem SelectedItem => _state.Selected;

        public override int SelectedIndex
        {
            get { return SelectedItem?.Index ?? -1; }
            set { _state.SelectOnly(value >= 0 && value < Items.Count ? Items[value] : null); }
        }

        public object Value
        {
            get { return ListEditState.ToValueType(SelectedItem?.Value, ValueType); }
            set { _state.SelectOnly(value == null ? null : Items.FindByValue(value)); }
        }

        public void SelectAll()
        {
            foreach (ListEditItem item in Items)
                item.Selected = true;
        }

        public void UnselectAll()
        {
            foreach (ListEditItem item in Items)
                item.Selected = false;
        }

        /// <summary>A list bound with no data source (a grid's edit template binding) keeps the items its markup declares.</summary>
        protected override void PerformDataBinding(IEnumerable dataSource)
        {
            if (dataSource != null)
                _state.Bind(dataSource, TextField, ValueField, ImageUrlField, Columns);
        }

        protected override object SaveViewState()
        {
            return new Pair(base.SaveViewState(), _state.Save());
        }

        protected override void LoadViewState(object savedState)
        {
            Pair pair = savedState as Pair;
            base.LoadViewState(pair?.First);
            _state.Load(pair?.Second);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // A disabled list posts nothing: it keeps its selection rather than loading an empty one.
            if (IsEnabled)
                Page?.RegisterRequiresPostBack(this);
        }

        protected override bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            return _state.LoadPosted(postCollection.GetValues(postDataKey));
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            if (!IsEnabled)
                writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
            ClientSideEvents.AddAttributes(writer);
            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            foreach (ListEditItem item in Items)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Value, ListEditState.Key(item.Value));
                if (item.Selected)
                    writer.AddAttribute(HtmlTextWriterAttribute.Selected, "selected");
                writer.RenderBeginTag(HtmlTextWriterTag.Option);
                writer.WriteEncodedText(item.Text ?? string.Empty);
                writer.RenderEndTag();
            }
        }
    }

    /// <summary>A check box per DevExpress list item, all posted under the control's name.</summary>
    // Items replaces the list control's own items (of another type), so markup declares no items.
    [ParseChildren(false)]
    [ControlBuilder(typeof(ListEditItemsBuilder))]
    public class ASPxCheckBoxList : CheckBoxList
    {
        protected override void AddParsedSubObject(object obj)
        {
            ListEditItemsBuilder.Add(obj, Items, null);
        }

        private readonly ListEditState _state = new ListEditState();

        public new ListEditItemCollection Items => _state.Items;
        public string TextField { get; set; }
        public string ValueField { get; set; }
        [TypeConverter(typeof(ValueTypeConverter))]
        public Type ValueType
        {
            // Kept in view state, as a page sets it once, on its first request.
            get { return ViewState["ValueType"] is string name ? Type.GetType(name, true) : typeof(string); }
            set { ViewState["ValueType"] = value?.AssemblyQualifiedName; }
        }
        public List<ListEditItem> SelectedItems => Items.Where(i => i.Selected).ToList();
        public List<object> SelectedValues => SelectedItems.Select(i => ListEditState.ToValueType(i.Value, ValueType)).ToList();

        public void SelectAll()
        {
            foreach (ListEditItem item in Items)
                item.Selected = true;
        }

        public void UnselectAll()
        {
            foreach (ListEditItem item in Items)
                item.Selected = false;
        }

        protected override void PerformDataBinding(IEnumerable dataSource)
        {
            _state.Bind(dataSource, TextField, ValueField, null, null);
        }

        protected override object SaveViewState()
        {
            return new Pair(base.SaveViewState(), _state.Save());
        }

        protected override void LoadViewState(object savedState)
        {
            Pair pair = savedState as Pair;
            base.LoadViewState(pair?.First);
            _state.Load(pair?.Second);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page?.RegisterRequiresPostBack(this);
        }

        protected override bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            return _state.LoadPosted(postCollection.GetValues(UniqueID));
        }

        protected override void Render(HtmlTextWriter writer)
        {
            ListRendering.RenderInputs(writer, this, "checkbox", Items);
        }
    }

    /// <summary>A radio button per DevExpress list item.</summary>
    // Items replaces the list control's own items (of another type), so markup declares no items.
    [ParseChildren(false)]
    [ControlBuilder(typeof(ListEditItemsBuilder))]
    public class ASPxRadioButtonList : RadioButtonList
    {
        protected override void AddParsedSubObject(object obj)
        {
            ListEditItemsBuilder.Add(obj, Items, null);
        }

        private readonly ListEditState _state = new ListEditState();

        public new ListEditItemCollection Items => _state.Items;
        public string TextField { get; set; }
        public string ValueField { get; set; }
        [TypeConverter(typeof(ValueTypeConverter))]
        public Type ValueType
        {
            // Kept in view state, as a page sets it once, on its first request.
            get { return ViewState["ValueType"] is string name ? Type.GetType(name, true) : typeof(string); }
            set { ViewState["ValueType"] = value?.AssemblyQualifiedName; }
        }
        public ClientSideEvents ClientSideEvents { get; } = new ClientSideEvents();

        public new ListEditItem SelectedItem
        {
            get { return _state.Selected; }
            set { _state.SelectOnly(value); }
        }

        public override int SelectedIndex
        {
            get { return SelectedItem?.Index ?? -1; }
            set { _state.SelectOnly(value >= 0 && value < Items.Count ? Items[value] : null); }
        }

        public object Value
        {
            get { return ListEditState.ToValueType(SelectedItem?.Value, ValueType); }
            set { _state.SelectOnly(value == null ? null : Items.FindByValue(value)); }
        }

        protected override void PerformDataBinding(IEnumerable dataSource)
        {
            _state.Bind(dataSource, TextField, ValueField, null, null);
        }

        protected override object SaveViewState()
        {
            return new Pair(base.SaveViewState(), _state.Save());
        }

        protected override void LoadViewState(object savedState)
        {
            Pair pair = savedState as Pair;
            base.LoadViewState(pair?.First);
            _state.Load(pair?.Second);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (IsEnabled)
                Page?.RegisterRequiresPostBack(this);
        }

        protected override bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string posted = postCollection[UniqueID];
            ListEditItem item = posted == null ? null : Items.FirstOrDefault(i => ListEditState.Key(i.Value) == posted);
            bool changed = item != SelectedItem;
            _state.SelectOnly(item);
            return changed && posted != null;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            ListRendering.RenderInputs(writer, this, "radio", Items);
        }
    }

    internal static class ListRendering
    {
        public static void RenderInputs(HtmlTextWriter writer, ListControl control, string type, ListEditItemCollection items)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Id, control.ClientID);
            if (!string.IsNullOrEmpty(control.CssClass))
                writer.AddAttribute(HtmlTextWriterAttribute.Class, control.CssClass);
            writer.RenderBeginTag(HtmlTextWriterTag.Span);
            foreach (ListEditItem item in items)
            {
                string id = control.ClientID + "_" + item.Index;
                writer.AddAttribute(HtmlTextWriterAttribute.Type, type);
                writer.AddAttribute(HtmlTextWriterAttribute.Id, id);
                writer.AddAttribute(HtmlTextWriterAttribute.Name, control.UniqueID);
                writer.AddAttribute(HtmlTextWriterAttribute.Value, ListEditState.Key(item.Value));
                if (item.Selected)
                    writer.AddAttribute(HtmlTextWriterAttribute.Checked, "checked");
                if (!control.Enabled)
                    writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
                if (control.AutoPostBack)
                    writer.AddAttribute(HtmlTextWriterAttribute.Onclick, control.Page.ClientScript.GetPostBackEventReference(control, string.Empty));
                writer.RenderBeginTag(HtmlTextWriterTag.Input);
                writer.RenderEndTag();
                writer.AddAttribute(HtmlTextWriterAttribute.For, id);
                writer.RenderBeginTag(HtmlTextWriterTag.Label);
                writer.WriteEncodedText(item.Text ?? string.Empty);
                writer.RenderEndTag();
                writer.WriteBreak();
            }
            writer.RenderEndTag();
        }
    }

    public class UploadedFile
    {
        private readonly HttpPostedFile _file;
        private byte[] _bytes;

        public UploadedFile(HttpPostedFile file)
        {
            _file = file;
        }

        public string FileName => _file == null ? string.Empty : Path.GetFileName(_file.FileName);
        public string ContentType => _file?.ContentType;
        public long ContentLength => _file?.ContentLength ?? 0;
        public bool IsValid => _file != null && _file.ContentLength > 0;
        public Stream FileContent => _file?.InputStream ?? Stream.Null;

        public byte[] FileBytes
        {
            get
            {
                if (_bytes == null)
                {
                    MemoryStream copy = new MemoryStream();
                    if (_file != null)
                    {
                        _file.InputStream.Position = 0;
                        _file.InputStream.CopyTo(copy);
                    }
                    _bytes = copy.ToArray();
                }
                return _bytes;
            }
        }

        public void SaveAs(string fileName)
        {
            SaveAs(fileName, true);
        }

        public void SaveAs(string fileName, bool allowOverwrite)
        {
            if (!allowOverwrite && File.Exists(fileName))
                throw new IOException("The file " + fileName + " already exists.");
            File.WriteAllBytes(fileName, FileBytes);
        }
    }

    public class FileUploadCompleteEventArgs : EventArgs
    {
        public FileUploadCompleteEventArgs(UploadedFile uploadedFile)
        {
            UploadedFile = uploadedFile;
            IsValid = uploadedFile.IsValid;
        }

        public UploadedFile UploadedFile { get; }
        public bool IsValid { get; set; }
        public string CallbackData { get; set; }
        public string ErrorText { get; set; }
    }

    public delegate void FileUploadCompleteEventHandler(object sender, FileUploadCompleteEventArgs e);

    public class ButtonProperties
    {
        public string Text { get; set; }
    }

    /// <summary>A file input; a posted file raises FileUploadComplete.</summary>
    public class ASPxUploadControl : FileUpload, IPostBackDataHandler
    {
        public ButtonProperties BrowseButton { get; } = new ButtonProperties();
        public ButtonProperties UploadButton { get; } = new ButtonProperties();
        public string ClientInstanceName { get; set; }
        public bool ShowUploadButton { get; set; }
        public UploadedFile[] UploadedFiles { get; private set; } = new UploadedFile[0];

        public event FileUploadCompleteEventHandler FileUploadComplete;

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            Page?.RegisterRequiresPostBack(this);
        }

        /// <summary>
        /// At most one file is taken: the one posted under UniqueID, and an empty file counts as
        /// none. With multi-selection enabled, DevExpress's upload control can return several files
        /// in UploadedFiles.
        /// </summary>
        bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            HttpPostedFile file = Page?.Request.Files[UniqueID];
            UploadedFiles = file != null && file.ContentLength > 0 ? new[] { new UploadedFile(file) } : new UploadedFile[0];
            return UploadedFiles.Length > 0;
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent()
        {
            foreach (UploadedFile file in UploadedFiles)
                FileUploadComplete?.Invoke(this, new FileUploadCompleteEventArgs(file));
        }
    }
}

namespace DevExpress.Web.ASPxHtmlEditor
{
    /// <summary>A multi-line text box holding HTML.</summary>
    public class ASPxHtmlEditor : TextBox
    {
        /// <summary>
        /// The editor renders as a plain textarea whose Html is just its raw text. It has none of
        /// the toolbars or design view of DevExpress's HTML editor.
        /// </summary>
        public ASPxHtmlEditor()
        {
            TextMode = TextBoxMode.MultiLine;
        }

        public string Html
        {
            get { return Text; }
            set { Text = value; }
        }
    }
}

// Stand-in for DevExpress.XtraEditors.Controls (DevExpress WinForms): editor buttons, list items of the
// combo, image-combo, checked, lookup and radio editors, and the popup-closed event.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, Ellipsis, Combo, OK, Plus, Minus, Redo, Undo, Delete, Search, Clear, DropDown, Separator }
    public enum PopupCloseMode { Normal, Cancel, Immediate, CloseUpKey, ButtonClick }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        public ButtonPredefines Kind { get; }
    }

    public class EditorButtonCollection : List<EditorButton>
    {
    }

    public class ClosedEventArgs : EventArgs
    {
        public ClosedEventArgs(PopupCloseMode closeMode) { CloseMode = closeMode; }
        public PopupCloseMode CloseMode { get; }
    }

    public delegate void ClosedEventHandler(object sender, ClosedEventArgs e);

    /// <summary>Items of a ComboBoxEdit; changes reach the owner's drop-down list.</summary>
    public class ComboBoxItemCollection : CollectionBase
    {
        internal event EventHandler Changed;

        public object this[int index] => List[index];
        public int Add(object item) => List.Add(item);
        public void AddRange(object[] items) { foreach (var i in items) List.Add(i); }

        protected override void OnClearComplete() => Changed?.Invoke(this, EventArgs.Empty);
        protected override void OnInsertComplete(int index, object value) => Changed?.Invoke(this, EventArgs.Empty);
        protected override void OnRemoveComplete(int index, object value) => Changed?.Invoke(this, EventArgs.Empty);
    }

    public class ImageComboBoxItem
    {
        public ImageComboBoxItem(string description, object value, int imageIndex)
        {
            Description = description;
            Value = value;
            ImageIndex = imageIndex;
        }

        public string Description { get; }
        public object Value { get; }
        public int ImageIndex { get; }
        public override string ToString() => Description ?? "";
    }

    public class ImageComboBoxItemCollection : List<ImageComboBoxItem>
    {
    }

    public class CheckedListBoxItem
    {
        public CheckedListBoxItem(object value) { Value = value; }
        public CheckedListBoxItem(object value, string description, CheckState checkState, bool enabled)
        {
            Value = value;
            Description = description;
            CheckState = checkState;
            Enabled = enabled;
        }

        public object Value { get; set; }
        public object Tag { get; set; }
        public string Description { get; }
        public CheckState CheckState { get; set; }
        public bool Enabled { get; } = true;
        public override string ToString() => Description ?? Value?.ToString() ?? "";
    }

    public class CheckedListBoxItemCollection : List<CheckedListBoxItem>
    {
        /// <summary>Adds an unchecked item for each value.</summary>
        public void AddRange(object[] values) { foreach (var v in values) Add(new CheckedListBoxItem(v)); }

        public List<object> GetCheckedValues() => this.Where(i => i.CheckState == CheckState.Checked).Select(i => i.Value).ToList();
    }

    public class LookUpColumnInfo
    {
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class LookUpColumnInfoCollection : List<LookUpColumnInfo>
    {
    }

    public class RadioGroupItem
    {
        public RadioGroupItem(object value, string description)
        {
            Value = value;
            Description = description;
        }

        public object Value { get; }
        public string Description { get; }
    }

    public class RadioGroupItemCollection : List<RadioGroupItem>
    {
        internal event EventHandler Changed;

        /// <summary>
        /// Only Add and AddRange raise Changed here. Insert, Remove and Clear are List&lt;T&gt;'s
        /// own methods and raise nothing, whereas in DevExpress every change to a radio group's
        /// items reaches the group.
        /// </summary>
        public new void Add(RadioGroupItem item)
        {
            base.Add(item);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public void AddRange(RadioGroupItem[] items)
        {
            base.AddRange(items);
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}

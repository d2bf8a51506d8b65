// Stand-in for DevExpress.XtraEditors.Repository (DevExpress WinForms): the settings objects behind
// each editor ("Properties") and the in-place editors of grid columns. An editor control applies its
// repository item's settings to itself; a grid column with a repository item gets the matching
// DataGridView column (check box, combo box or text box).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component
    {
        public string Name { get; set; }
        public object Tag { get; set; }
        public bool AutoHeight { get; set; } = true;
        public bool AllowMouseWheel { get; set; } = true;
        public bool ReadOnly { get; set; }
        public string NullText { get; set; } = "";
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();
        public AppearanceObject AppearanceFocused { get; } = new AppearanceObject();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();

        /// <summary>The editor control these settings belong to (null for a grid's in-place item).</summary>
        public Control OwnerEdit { get; internal set; }

        public event EventHandler EditValueChanged;
        public event EventHandler EditValueChanging;

        internal void RaiseEditValueChanged(object sender) => EditValueChanged?.Invoke(sender, EventArgs.Empty);

        /// <summary>Tells the owner editor that a setting it shows has changed.</summary>
        protected void Changed() => (OwnerEdit as IRepositoryOwner)?.PropertiesChanged();

        public virtual string GetDisplayText(object value) => DisplayFormat.GetDisplayText(value);

        /// <summary>The DataGridView column that shows this editor in a grid.</summary>
        internal virtual DataGridViewColumn CreateGridColumn() => new DataGridViewTextBoxColumn();

        public void BeginUpdate() { }
        public void EndUpdate() => Changed();
    }

    /// <summary>An editor control that shows its repository item's settings.</summary>
    internal interface IRepositoryOwner
    {
        void PropertiesChanged();
    }

    public class RepositoryItemCollection : CollectionBase
    {
        public RepositoryItem this[int index] => (RepositoryItem)List[index];
        public int Add(RepositoryItem item) => List.Add(item);
        public void AddRange(RepositoryItem[] items) { foreach (var i in items) List.Add(i); }
        public void Remove(RepositoryItem item) => List.Remove(item);
        public bool Contains(RepositoryItem item) => List.Contains(item);
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private bool useSystemPasswordChar;
        private char passwordChar;

        public MaskProperties Mask { get; } = new MaskProperties();
        public int MaxLength { get; set; }
        public CharacterCasing CharacterCasing { get; set; }
        public bool UseSystemPasswordChar { get => useSystemPasswordChar; set { useSystemPasswordChar = value; Changed(); } }
        public char PasswordChar { get => passwordChar; set { passwordChar = value; Changed(); } }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        public ScrollBars ScrollBars { get; set; } = ScrollBars.Vertical;
        public bool WordWrap { get; set; } = true;
        internal override DataGridViewColumn CreateGridColumn() => new DataGridViewTextBoxColumn { DefaultCellStyle = { WrapMode = DataGridViewTriState.True } };
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public TextEditStyles TextEditStyle { get; set; }
        public event ButtonPressedEventHandler ButtonClick;
        internal void RaiseButtonClick(object sender, EditorButton button) => ButtonClick?.Invoke(sender, new ButtonPressedEventArgs(button));
    }

    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public bool ShowPopupCloseButton { get; set; } = true;
        public event ClosedEventHandler Closed;
        internal void RaiseClosed(object sender, PopupCloseMode mode) => Closed?.Invoke(sender, new ClosedEventArgs(mode));
    }

    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        private DateTime minValue;
        private DateTime maxValue;

        public DateTime MinValue { get => minValue; set { minValue = value; Changed(); } }
        public DateTime MaxValue { get => maxValue; set { maxValue = value; Changed(); } }
        public bool ShowClear { get; set; } = true;
        public bool ShowToday { get; set; } = true;
        public DefaultBoolean CalendarTimeEditing { get; set; }
        public DevExpress.XtraEditors.Repository.VistaCalendarViewStyle VistaCalendarViewStyle { get; set; }
    }

    public enum VistaCalendarViewStyle { Default, MonthView, YearView, YearsGroupView, CenturyView, All }

    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit
    {
        public bool TimeEditStyle { get; set; }
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        private decimal minValue;
        private decimal maxValue;

        public decimal MinValue { get => minValue; set { minValue = value; Changed(); } }
        public decimal MaxValue { get => maxValue; set { maxValue = value; Changed(); } }
        public decimal Increment { get; set; } = 1;
        public bool IsFloatValue { get; set; } = true;
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private CheckEdit inplaceEditor;

        public string Caption { get; set; }
        public object ValueChecked { get; set; } = true;
        public object ValueUnchecked { get; set; } = false;
        public object ValueGrayed { get; set; }
        public bool AllowGrayed { get; set; }

        public event EventHandler CheckedChanged;
        public event EventHandler CheckStateChanged;

        /// <summary>Raised by a grid when a cell of this editor is checked or unchecked; the sender is the in-place editor.</summary>
        internal void RaiseCheckedChanged(bool isChecked)
        {
            inplaceEditor = inplaceEditor ?? new CheckEdit();
            inplaceEditor.Checked = isChecked;
            CheckedChanged?.Invoke(inplaceEditor, EventArgs.Empty);
            CheckStateChanged?.Invoke(inplaceEditor, EventArgs.Empty);
        }

        internal override DataGridViewColumn CreateGridColumn() => new DataGridViewCheckBoxColumn { TrueValue = ValueChecked, FalseValue = ValueUnchecked };
    }

    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        public RepositoryItemComboBox() { Items.Changed += (s, e) => Changed(); }
        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
        public int DropDownRows { get; set; } = 7;

        internal override DataGridViewColumn CreateGridColumn()
        {
            var column = new DataGridViewComboBoxColumn { FlatStyle = FlatStyle.Flat };
            foreach (var item in Items) column.Items.Add(item);
            return column;
        }
    }

    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        public new ImageComboBoxItemCollection Items { get; } = new ImageComboBoxItemCollection();
        public object SmallImages { get; set; }
        public object LargeImages { get; set; }

        public override string GetDisplayText(object value) => Items.GetItem(value)?.Description ?? base.GetDisplayText(value);

        internal override DataGridViewColumn CreateGridColumn() => new DataGridViewComboBoxColumn
        {
            FlatStyle = FlatStyle.Flat,
            DataSource = Items.ToList(),
            DisplayMember = nameof(ImageComboBoxItem.Description),
            ValueMember = nameof(ImageComboBoxItem.Value),
        };
    }

    public class RepositoryItemLookUpEditBase : RepositoryItemPopupBase
    {
        private object dataSource;
        private string displayMember = "";
        private string valueMember = "";

        public object DataSource { get => dataSource; set { dataSource = value; Changed(); } }
        public string DisplayMember { get => displayMember; set { displayMember = value; Changed(); } }
        public string ValueMember { get => valueMember; set { valueMember = value; Changed(); } }
        public int DropDownRows { get; set; } = 7;

        /// <summary>The popup's grid view; it holds the data source's columns.</summary>
        public DevExpress.XtraGrid.Views.Grid.GridView View { get; } = new DevExpress.XtraGrid.Views.Grid.GridView();

        /// <summary>The row of the data source whose value member equals the key.</summary>
        public object GetDataSourceRowByKeyValue(object keyValue)
        {
            foreach (var row in Rows())
                if (Equals(Field(row, ValueMember), keyValue)) return row;
            return null;
        }

        public object GetDataSourceValue(string fieldName, int rowIndex)
        {
            var rows = Rows().ToList();
            return rowIndex >= 0 && rowIndex < rows.Count ? Field(rows[rowIndex], fieldName) : null;
        }

        public override string GetDisplayText(object value)
        {
            var row = GetDataSourceRowByKeyValue(value);
            return row == null ? NullText : Field(row, DisplayMember)?.ToString() ?? "";
        }

        internal IEnumerable<object> Rows()
        {
            var list = ListBindingHelper.GetList(DataSource) as IEnumerable;
            if (list == null) yield break;
            foreach (var row in list) yield return row;
        }

        internal static object Field(object row, string member)
        {
            if (row == null) return null;
            if (string.IsNullOrEmpty(member)) return row;
            var property = TypeDescriptor.GetProperties(row).Find(member, true);
            return property?.GetValue(row);
        }

        internal override DataGridViewColumn CreateGridColumn() => new DataGridViewComboBoxColumn
        {
            FlatStyle = FlatStyle.Flat,
            DataSource = DataSource,
            DisplayMember = DisplayMember,
            ValueMember = ValueMember,
        };
    }

    public class RepositoryItemLookUpEdit : RepositoryItemLookUpEditBase
    {
        public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();
        public bool ShowHeader { get; set; } = true;
        public bool ShowFooter { get; set; } = true;
        public DevExpress.XtraEditors.Controls.TextEditStyles SearchMode { get; set; }

        /// <summary>Makes a column for each field of the data source.</summary>
        public void PopulateColumns()
        {
            Columns.Clear();
            var list = ListBindingHelper.GetList(DataSource);
            foreach (PropertyDescriptor property in ListBindingHelper.GetListItemProperties(list))
                Columns.Add(new LookUpColumnInfo(property.Name));
        }

        public void ForceInitialize() { }
    }

    public class RepositoryItemGridLookUpEdit : RepositoryItemLookUpEditBase
    {
        public new DevExpress.XtraGrid.Views.Grid.GridView View => base.View;
        public DevExpress.XtraGrid.Views.Grid.GridView PopupView => View;
    }

    public class RepositoryItemPopupContainerEdit : RepositoryItemPopupBase
    {
        public PopupContainerControl PopupControl { get; set; }
        public bool ShowPopupShadow { get; set; } = true;
    }

    public class RepositoryItemCheckedComboBoxEdit : RepositoryItemPopupBase
    {
        public CheckedListBoxItemCollection Items { get; } = new CheckedListBoxItemCollection();
        public char SeparatorChar { get; set; } = ',';
        public bool SelectAllItemVisible { get; set; } = true;
        public object DataSource { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }

        public CheckedListBoxItemCollection GetItems() => Items;
        public CheckedListBoxItem GetItemByValue(object value) => Items.FirstOrDefault(i => Equals(i.Value, value));
    }

    public class RepositoryItemColorEdit : RepositoryItemPopupBase
    {
        public bool ShowSystemColors { get; set; } = true;
        public bool StoreColorAsInteger { get; set; }
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        public PictureSizeMode SizeMode { get; set; }
        public bool ShowMenu { get; set; } = true;
        internal override DataGridViewColumn CreateGridColumn() => new DataGridViewImageColumn { ImageLayout = DataGridViewImageCellLayout.Zoom };
    }

    public enum PictureSizeMode { Clip, Stretch, Zoom, StretchHorizontal, StretchVertical, Squeeze }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public RepositoryItemRadioGroup() { Items.Changed += (s, e) => Changed(); }
        public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();
        public int Columns { get; set; }
    }
}

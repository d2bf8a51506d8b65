// Stand-in for DevExpress.XtraEditors.Repository (DevExpress WinForms): the settings objects behind
// each editor ("Properties") and the in-place editors of grid columns. An editor control applies its
// repository item's settings to itself; a grid column with a repository item gets the matching
// DataGridView column (check box, combo box or text box).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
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
        public bool AutoHeight { get; set; } = true;
        public bool AllowMouseWheel { get; set; } = true;
        public string NullText { get; set; } = "";
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();

        /// <summary>The editor control these settings belong to (null for a grid's in-place item).</summary>
        internal Control OwnerEdit { get; set; }

        public event EventHandler EditValueChanged;

        internal void RaiseEditValueChanged(object sender) => EditValueChanged?.Invoke(sender, EventArgs.Empty);

        /// <summary>Tells the owner editor that a setting it shows has changed.</summary>
        protected void Changed() => (OwnerEdit as IRepositoryOwner)?.PropertiesChanged();

        /// <summary>The DataGridView column that shows this editor in a grid.</summary>
        internal virtual DataGridViewColumn CreateGridColumn() => new DataGridViewTextBoxColumn();
    }

    /// <summary>An editor control that shows its repository item's settings.</summary>
    internal interface IRepositoryOwner
    {
        void PropertiesChanged();
    }

    public class RepositoryItemCollection : CollectionBase
    {
        public int Add(RepositoryItem item) => List.Add(item);
        public void AddRange(RepositoryItem[] items) { foreach (var i in items) List.Add(i); }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private bool useSystemPasswordChar;

        public MaskProperties Mask { get; } = new MaskProperties();
        public bool UseSystemPasswordChar { get => useSystemPasswordChar; set { useSystemPasswordChar = value; Changed(); } }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
    }

    public class RepositoryItemDateEdit : RepositoryItemButtonEdit
    {
        private DateTime minValue;

        public DateTime MinValue { get => minValue; set { minValue = value; Changed(); } }
        public bool ShowClear { get; set; } = true;
    }

    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit
    {
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private CheckEdit inplaceEditor;

        public object ValueChecked { get; set; } = true;
        public object ValueUnchecked { get; set; } = false;

        public event EventHandler CheckedChanged;

        /// <summary>Raised by a grid when a cell of this editor is checked or unchecked; the sender is the in-place editor.</summary>
        internal void RaiseCheckedChanged(bool isChecked)
        {
            inplaceEditor = inplaceEditor ?? new CheckEdit();
            inplaceEditor.Checked = isChecked;
            CheckedChanged?.Invoke(inplaceEditor, EventArgs.Empty);
        }

        internal override DataGridViewColumn CreateGridColumn() => new DataGridViewCheckBoxColumn { TrueValue = ValueChecked, FalseValue = ValueUnchecked };
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public RepositoryItemComboBox() { Items.Changed += (s, e) => Changed(); }
        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();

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

        internal override DataGridViewColumn CreateGridColumn() => new DataGridViewComboBoxColumn
        {
            FlatStyle = FlatStyle.Flat,
            DataSource = Items.ToList(),
            DisplayMember = nameof(ImageComboBoxItem.Description),
            ValueMember = nameof(ImageComboBoxItem.Value),
        };
    }

    public class RepositoryItemLookUpEditBase : RepositoryItemButtonEdit
    {
        private object dataSource;
        private string displayMember = "";
        private string valueMember = "";

        public object DataSource { get => dataSource; set { dataSource = value; Changed(); } }
        public string DisplayMember { get => displayMember; set { displayMember = value; Changed(); } }
        public string ValueMember { get => valueMember; set { valueMember = value; Changed(); } }

        /// <summary>The popup's grid view.</summary>
        public DevExpress.XtraGrid.Views.Grid.GridView View { get; } = new DevExpress.XtraGrid.Views.Grid.GridView();

        /// <summary>The display member of the row whose value member equals the value; NullText when no row has it.</summary>
        internal string DisplayText(object value)
        {
            foreach (var row in Rows())
                if (Equals(Field(row, ValueMember), value)) return Field(row, DisplayMember)?.ToString() ?? "";
            return NullText;
        }

        internal IEnumerable<object> Rows()
        {
            if (!(ListBindingHelper.GetList(DataSource) is IEnumerable list)) yield break;
            foreach (var row in list) yield return row;
        }

        internal static object Field(object row, string member)
        {
            if (row == null) return null;
            if (string.IsNullOrEmpty(member)) return row;
            return TypeDescriptor.GetProperties(row).Find(member, true)?.GetValue(row);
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

        /// <summary>Makes a column for each field of the data source.</summary>
        public void PopulateColumns()
        {
            Columns.Clear();
            foreach (PropertyDescriptor property in ListBindingHelper.GetListItemProperties(ListBindingHelper.GetList(DataSource)))
                Columns.Add(new LookUpColumnInfo { FieldName = property.Name, Caption = property.Name });
        }
    }

    public class RepositoryItemGridLookUpEdit : RepositoryItemLookUpEditBase
    {
    }

    public class RepositoryItemPopupContainerEdit : RepositoryItemButtonEdit
    {
        public PopupContainerControl PopupControl { get; set; }
    }

    public class RepositoryItemCheckedComboBoxEdit : RepositoryItemButtonEdit
    {
        public CheckedListBoxItemCollection Items { get; } = new CheckedListBoxItemCollection();
        public CheckedListBoxItemCollection GetItems() => Items;
        public CheckedListBoxItem GetItemByValue(object value) => Items.FirstOrDefault(i => Equals(i.Value, value));
    }

    public class RepositoryItemColorEdit : RepositoryItemButtonEdit
    {
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        internal override DataGridViewColumn CreateGridColumn() => new DataGridViewImageColumn { ImageLayout = DataGridViewImageCellLayout.Zoom };
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public RepositoryItemRadioGroup() { Items.Changed += (s, e) => Changed(); }
        public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();
    }
}

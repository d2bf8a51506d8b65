// Stand-in for the DevExpress.XtraEditors list and popup editors (DevExpress WinForms), over ComboBox
// and CheckedListBox: ComboBoxEdit, ImageComboBoxEdit, LookUpEdit and GridLookUpEdit (bound to a data
// source through DisplayMember/ValueMember), CheckedComboBoxEdit and PopupContainerEdit (a drop-down
// holding a checked list or a PopupContainerControl), RadioGroup and CheckedListBoxControl.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class ComboBoxEdit : ComboBox, IRepositoryOwner
    {
        private RepositoryItemComboBox properties;
        private string toolTip;

        public RepositoryItemComboBox Properties
        {
            get
            {
                if (properties == null)
                {
                    properties = CreateProperties();
                    properties.OwnerEdit = this;
                }
                return properties;
            }
        }

        protected virtual RepositoryItemComboBox CreateProperties() => new RepositoryItemComboBox();

        /// <summary>The selected item, or the typed text when it is none of the items.</summary>
        public virtual object EditValue
        {
            get => SelectedItem ?? (Text.Length == 0 ? null : Text);
            set
            {
                var index = value == null ? -1 : Items.IndexOf(value);
                if (index >= 0) SelectedIndex = index;
                else
                {
                    SelectedIndex = -1;
                    Text = EditorHelper.IsNull(value) ? "" : value.ToString();
                }
            }
        }

        public string ToolTip { get => toolTip; set { toolTip = value; EditorHelper.SetToolTip(this, value); } }

        public event EventHandler EditValueChanged;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            RaiseEditValueChanged();
        }

        protected void RaiseEditValueChanged()
        {
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            Properties.RaiseEditValueChanged(this);
        }

        void IRepositoryOwner.PropertiesChanged() => ApplyProperties();

        protected virtual void ApplyProperties()
        {
            DropDownStyle = Properties.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            var selected = SelectedItem;
            Items.Clear();
            foreach (var item in Properties.Items) Items.Add(item);
            if (selected != null && Items.Contains(selected)) SelectedItem = selected;
        }

        public void ShowPopup() => DroppedDown = true;
        public void ClosePopup() => DroppedDown = false;
    }

    public class ImageComboBoxEdit : ComboBoxEdit
    {
        public ImageComboBoxEdit() { DropDownStyle = ComboBoxStyle.DropDownList; }

        public new RepositoryItemImageComboBox Properties => (RepositoryItemImageComboBox)base.Properties;
        protected override RepositoryItemComboBox CreateProperties() => new RepositoryItemImageComboBox();

        /// <summary>The value of the selected item.</summary>
        public override object EditValue
        {
            get => (SelectedItem as ImageComboBoxItem)?.Value;
            set
            {
                ApplyProperties();
                SelectedItem = Properties.Items.GetItem(value);
            }
        }

        protected override void ApplyProperties()
        {
            var selected = SelectedItem;
            Items.Clear();
            foreach (var item in Properties.Items) Items.Add(item);
            if (selected != null && Items.Contains(selected)) SelectedItem = selected;
        }
    }

    /// <summary>Stand-in for DevExpress.XtraEditors.LookUpEditBase: a drop-down list bound to Properties.DataSource.</summary>
    public class LookUpEditBase : ComboBox, IRepositoryOwner
    {
        private RepositoryItemLookUpEditBase properties;
        private object editValue;
        private bool binding;
        private string toolTip;

        public LookUpEditBase()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public RepositoryItemLookUpEditBase Properties
        {
            get
            {
                if (properties == null)
                {
                    properties = CreateProperties();
                    properties.OwnerEdit = this;
                }
                return properties;
            }
        }

        protected virtual RepositoryItemLookUpEditBase CreateProperties() => new RepositoryItemLookUpEditBase();

        /// <summary>The value member of the chosen row (the row itself when no value member is set); kept as set even when no row has it.</summary>
        public object EditValue
        {
            get => editValue;
            set
            {
                if (Equals(editValue, value)) return;
                editValue = value;
                SelectRow();
                RaiseEditValueChanged();
            }
        }

        public int ItemIndex { get => SelectedIndex; set => SelectedIndex = value; }
        public string ToolTip { get => toolTip; set { toolTip = value; EditorHelper.SetToolTip(this, value); } }

        public override string Text
        {
            get => SelectedIndex < 0 ? (editValue == null ? "" : Properties.GetDisplayText(editValue)) : base.Text;
            set => base.Text = value;
        }

        public event EventHandler EditValueChanged;
        public event ClosedEventHandler Closed;

        /// <summary>The data source row of the chosen item (a DataRowView for a DataTable).</summary>
        public object GetSelectedDataRow() => SelectedIndex < 0 ? null : SelectedItem;

        public object GetColumnValue(string fieldName) => RepositoryItemLookUpEditBase.Field(GetSelectedDataRow(), fieldName);

        public void ShowPopup() => DroppedDown = true;

        public void ClosePopup()
        {
            DroppedDown = false;
            Closed?.Invoke(this, new ClosedEventArgs(PopupCloseMode.Normal));
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (binding || SelectedIndex < 0) return;
            var value = RepositoryItemLookUpEditBase.Field(SelectedItem, Properties.ValueMember);
            if (Equals(value, editValue)) return;
            editValue = value;
            RaiseEditValueChanged();
        }

        private void RaiseEditValueChanged()
        {
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            Properties.RaiseEditValueChanged(this);
        }

        private void SelectRow()
        {
            binding = true;
            try
            {
                var index = -1;
                for (var i = 0; i < Items.Count; i++)
                    if (Equals(RepositoryItemLookUpEditBase.Field(Items[i], Properties.ValueMember), editValue)) { index = i; break; }
                SelectedIndex = index;
            }
            finally { binding = false; }
        }

        void IRepositoryOwner.PropertiesChanged()
        {
            binding = true;
            try
            {
                DataSource = null;
                DisplayMember = Properties.DisplayMember ?? "";
                ValueMember = "";
                DataSource = Properties.DataSource is IListSource || Properties.DataSource is IList ? Properties.DataSource
                    : Properties.DataSource == null ? null : Properties.Rows().ToList();
            }
            finally { binding = false; }
            SelectRow();
        }
    }

    public class LookUpEdit : LookUpEditBase
    {
        public new RepositoryItemLookUpEdit Properties => (RepositoryItemLookUpEdit)base.Properties;
        protected override RepositoryItemLookUpEditBase CreateProperties() => new RepositoryItemLookUpEdit();
    }

    public class GridLookUpEdit : LookUpEditBase
    {
        public new RepositoryItemGridLookUpEdit Properties => (RepositoryItemGridLookUpEdit)base.Properties;
        protected override RepositoryItemLookUpEditBase CreateProperties() => new RepositoryItemGridLookUpEdit();
    }

    /// <summary>Shows a control in a drop-down under an editor, for the popup editors.</summary>
    internal sealed class PopupHost
    {
        private readonly Control owner;
        private ToolStripDropDown dropDown;
        private Control content;

        public PopupHost(Control owner) { this.owner = owner; }

        public event EventHandler Closed;
        public bool IsOpen => dropDown != null && dropDown.Visible;

        public void Show(Control control)
        {
            if (control == null) return;
            if (dropDown == null || content != control)
            {
                content = control;
                dropDown = new ToolStripDropDown { Padding = Padding.Empty, AutoSize = true };
                dropDown.Items.Add(new ToolStripControlHost(control) { Margin = Padding.Empty, Padding = Padding.Empty, AutoSize = false, Size = control.Size });
                dropDown.Closed += (s, e) => Closed?.Invoke(owner, EventArgs.Empty);
            }
            control.Visible = true;
            dropDown.Show(owner, new Point(0, owner.Height));
        }

        public void Close() => dropDown?.Close();
    }

    public class PopupContainerEdit : ComboBox, IRepositoryOwner
    {
        private RepositoryItemPopupContainerEdit properties;
        private readonly PopupHost popup;
        private string toolTip;

        public PopupContainerEdit()
        {
            popup = new PopupHost(this);
            popup.Closed += (s, e) =>
            {
                var args = new ClosedEventArgs(PopupCloseMode.Normal);
                Closed?.Invoke(this, args);
                Properties.RaiseClosed(this, PopupCloseMode.Normal);
            };
        }

        public RepositoryItemPopupContainerEdit Properties
        {
            get
            {
                if (properties == null) properties = new RepositoryItemPopupContainerEdit { OwnerEdit = this };
                return properties;
            }
        }

        public object EditValue
        {
            get => Text;
            set => Text = EditorHelper.IsNull(value) ? "" : value.ToString();
        }

        public string ToolTip { get => toolTip; set { toolTip = value; EditorHelper.SetToolTip(this, value); } }
        public bool IsPopupOpen => popup.IsOpen;

        public event ClosedEventHandler Closed;
        public event EventHandler EditValueChanged;
        public event EventHandler Popup;

        /// <summary>Opening the drop-down shows the popup control instead of a list.</summary>
        protected override void OnDropDown(EventArgs e)
        {
            base.OnDropDown(e);
            BeginInvoke((MethodInvoker)(() =>
            {
                DroppedDown = false;
                ShowPopup();
            }));
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }

        public void ShowPopup()
        {
            popup.Show(Properties.PopupControl);
            Popup?.Invoke(this, EventArgs.Empty);
        }

        public void ClosePopup() => popup.Close();

        void IRepositoryOwner.PropertiesChanged() { }
    }

    /// <summary>Stand-in for DevExpress.XtraEditors.PopupContainerControl: the panel a PopupContainerEdit drops down; hidden until then.</summary>
    public class PopupContainerControl : Panel
    {
        public PopupContainerControl()
        {
            Visible = false;
            BorderStyle = BorderStyle.FixedSingle;
        }

        public PopupContainerEdit OwnerEdit { get; set; }
    }

    public class CheckedComboBoxEdit : ComboBox, IRepositoryOwner
    {
        private RepositoryItemCheckedComboBoxEdit properties;
        private readonly PopupHost popup;
        private readonly CheckedListBox list = new CheckedListBox { CheckOnClick = true, BorderStyle = BorderStyle.None };
        private string toolTip;

        public CheckedComboBoxEdit()
        {
            list.ItemCheck += (s, e) =>
            {
                ((CheckedListBoxItem)list.Items[e.Index]).CheckState = e.NewValue;
                BeginInvoke((MethodInvoker)ShowChecked);
            };
            popup = new PopupHost(this);
            popup.Closed += (s, e) => Closed?.Invoke(this, new ClosedEventArgs(PopupCloseMode.Normal));
        }

        public RepositoryItemCheckedComboBoxEdit Properties
        {
            get
            {
                if (properties == null) properties = new RepositoryItemCheckedComboBoxEdit { OwnerEdit = this };
                return properties;
            }
        }

        /// <summary>The checked values joined by the separator; assigning it checks the items it names.</summary>
        public object EditValue
        {
            get => string.Join(Properties.SeparatorChar + " ", Properties.Items.GetCheckedValues());
            set
            {
                var parts = (EditorHelper.IsNull(value) ? "" : value.ToString()).Split(Properties.SeparatorChar).Select(p => p.Trim()).ToList();
                foreach (var item in Properties.Items)
                    item.CheckState = parts.Contains(item.Value?.ToString()) ? CheckState.Checked : CheckState.Unchecked;
                ShowChecked();
            }
        }

        public string ToolTip { get => toolTip; set { toolTip = value; EditorHelper.SetToolTip(this, value); } }

        public event EventHandler EditValueChanged;
        public event ClosedEventHandler Closed;

        public void CheckAll()
        {
            foreach (var item in Properties.Items) item.CheckState = CheckState.Checked;
            ShowChecked();
        }

        public void SetEditValue(object value) => EditValue = value;
        public void RefreshEditValue() => ShowChecked();

        /// <summary>Opening the drop-down shows the items with their check boxes.</summary>
        protected override void OnDropDown(EventArgs e)
        {
            base.OnDropDown(e);
            BeginInvoke((MethodInvoker)(() =>
            {
                DroppedDown = false;
                ShowPopup();
            }));
        }

        public void ShowPopup()
        {
            list.Items.Clear();
            foreach (var item in Properties.Items) list.Items.Add(item, item.CheckState);
            list.Size = new Size(Math.Max(Width, 120), Math.Min(200, Math.Max(1, list.Items.Count) * list.ItemHeight + 6));
            popup.Show(list);
        }

        public void ClosePopup() => popup.Close();

        private void ShowChecked()
        {
            Text = string.Join(Properties.SeparatorChar + " ", Properties.Items.Where(i => i.CheckState == CheckState.Checked).Select(i => i.ToString()));
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            Properties.RaiseEditValueChanged(this);
        }

        void IRepositoryOwner.PropertiesChanged() => ShowChecked();
    }

    public class RadioGroup : Panel, IRepositoryOwner
    {
        private RepositoryItemRadioGroup properties;
        private int selectedIndex = -1;

        public RepositoryItemRadioGroup Properties
        {
            get
            {
                if (properties == null) properties = new RepositoryItemRadioGroup { OwnerEdit = this };
                return properties;
            }
        }

        public int SelectedIndex
        {
            get => selectedIndex;
            set
            {
                if (selectedIndex == value) return;
                selectedIndex = value;
                for (var i = 0; i < Controls.Count; i++) ((RadioButton)Controls[i]).Checked = i == value;
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public object EditValue
        {
            get => selectedIndex >= 0 && selectedIndex < Properties.Items.Count ? Properties.Items[selectedIndex].Value : null;
            set => SelectedIndex = Properties.Items.FindIndex(i => Equals(i.Value, value));
        }

        public event EventHandler SelectedIndexChanged;
        public event EventHandler EditValueChanged;

        void IRepositoryOwner.PropertiesChanged()
        {
            Controls.Clear();
            var y = 2;
            for (var i = 0; i < Properties.Items.Count; i++)
            {
                var index = i;
                var button = new RadioButton { Text = Properties.Items[i].Description, Location = new Point(4, y), AutoSize = true, Checked = i == selectedIndex };
                button.CheckedChanged += (s, e) => { if (button.Checked) SelectedIndex = index; };
                Controls.Add(button);
                y += button.Height + 2;
            }
        }
    }

    /// <summary>Stand-in for DevExpress.XtraEditors.CheckedListBoxControl: holds CheckedListBoxItem objects whose CheckState follows the list.</summary>
    public class CheckedListBoxControl : CheckedListBox
    {
        public CheckedListBoxControl() { CheckOnClick = true; }

        protected override void OnItemCheck(ItemCheckEventArgs ice)
        {
            base.OnItemCheck(ice);
            if (Items[ice.Index] is CheckedListBoxItem item) item.CheckState = ice.NewValue;
        }

        public void CheckAll() { for (var i = 0; i < Items.Count; i++) SetItemChecked(i, true); }
        public void UnCheckAll() { for (var i = 0; i < Items.Count; i++) SetItemChecked(i, false); }
    }
}

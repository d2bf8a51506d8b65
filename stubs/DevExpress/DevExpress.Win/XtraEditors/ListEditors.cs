// Stand-in for the DevExpress.XtraEditors list and popup editors (DevExpress WinForms), over ComboBox
// and CheckedListBox: ComboBoxEdit, LookUpEdit and GridLookUpEdit (bound to a data source through
// DisplayMember/ValueMember), CheckedComboBoxEdit and PopupContainerEdit (a drop-down holding a
// checked list or a PopupContainerControl), RadioGroup and CheckedListBoxControl.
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

        public RepositoryItemComboBox Properties => properties ?? (properties = new RepositoryItemComboBox { OwnerEdit = this });

        /// <summary>The selected item, or the typed text when it is none of the items.</summary>
        public object EditValue
        {
            get => SelectedItem ?? (Text.Length == 0 ? null : Text);
            set
            {
                var index = value == null ? -1 : Items.IndexOf(value);
                SelectedIndex = index;
                if (index < 0) Text = EditorHelper.IsNull(value) ? "" : value.ToString();
            }
        }

        void IRepositoryOwner.PropertiesChanged()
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

        public override string Text
        {
            get => SelectedIndex < 0 ? (editValue == null ? "" : Properties.DisplayText(editValue)) : base.Text;
            set => base.Text = value;
        }

        public event EventHandler EditValueChanged;

        /// <summary>The data source row of the chosen item (a DataRowView for a DataTable).</summary>
        public object GetSelectedDataRow() => SelectedIndex < 0 ? null : SelectedItem;

        public void ClosePopup() => DroppedDown = false;

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (binding || SelectedIndex < 0) return;
            var value = RepositoryItemLookUpEditBase.Field(SelectedItem, Properties.ValueMember);
            if (Equals(value, editValue)) return;
            editValue = value;
            RaiseEditValueChanged();
        }

        /// <summary>The list bound once the form gives its binding context keeps the value set (not its first row).</summary>
        protected override void OnBindingContextChanged(EventArgs e)
        {
            var nested = binding;
            binding = true;
            try { base.OnBindingContextChanged(e); }
            finally { binding = nested; }
            if (!nested) SelectRow();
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

    /// <summary>Opening the drop-down (QueryPopUp may cancel) shows Properties.PopupControl; closing it raises Closed.</summary>
    public class PopupContainerEdit : ComboBox
    {
        private RepositoryItemPopupContainerEdit properties;
        private readonly PopupHost popup;

        public PopupContainerEdit()
        {
            popup = new PopupHost(this);
            // Each close reports PopupCloseMode.Normal here, whereas DevExpress reports how the
            // popup was actually closed, such as Cancel.
            popup.Closed += (s, e) => Closed?.Invoke(this, new ClosedEventArgs(PopupCloseMode.Normal));
        }

        public RepositoryItemPopupContainerEdit Properties => properties ?? (properties = new RepositoryItemPopupContainerEdit { OwnerEdit = this });

        public object EditValue
        {
            get => Text;
            set => Text = EditorHelper.IsNull(value) ? "" : value.ToString();
        }

        public event ClosedEventHandler Closed;
        public event CancelEventHandler QueryPopUp;

        protected override void OnDropDown(EventArgs e)
        {
            base.OnDropDown(e);
            BeginInvoke((MethodInvoker)(() =>
            {
                DroppedDown = false;
                var query = new CancelEventArgs();
                QueryPopUp?.Invoke(this, query);
                if (!query.Cancel) popup.Show(Properties.PopupControl);
            }));
        }

        public void ClosePopup() => popup.Close();
    }

    /// <summary>Stand-in for DevExpress.XtraEditors.PopupContainerControl: the panel a PopupContainerEdit drops down; hidden until then.</summary>
    public class PopupContainerControl : Panel
    {
        public PopupContainerControl()
        {
            Visible = false;
            BorderStyle = BorderStyle.FixedSingle;
        }
    }

    /// <summary>Opening the drop-down shows the items with check boxes; EditValue is the checked values joined by ", ".</summary>
    public class CheckedComboBoxEdit : ComboBox
    {
        private const string Separator = ", ";
        private RepositoryItemCheckedComboBoxEdit properties;
        private readonly PopupHost popup;
        private readonly CheckedListBox list = new CheckedListBox { CheckOnClick = true, BorderStyle = BorderStyle.None };

        public CheckedComboBoxEdit()
        {
            list.ItemCheck += (s, e) =>
            {
                ((CheckedListBoxItem)list.Items[e.Index]).CheckState = e.NewValue;
                BeginInvoke((MethodInvoker)ShowChecked);
            };
            popup = new PopupHost(this);
        }

        public RepositoryItemCheckedComboBoxEdit Properties => properties ?? (properties = new RepositoryItemCheckedComboBoxEdit { OwnerEdit = this });

        /// <summary>The checked values joined by ", "; assigning it checks the items it names.</summary>
        public object EditValue
        {
            get => string.Join(Separator, Properties.Items.GetCheckedValues());
            set
            {
                var parts = (EditorHelper.IsNull(value) ? "" : value.ToString()).Split(',').Select(p => p.Trim()).ToList();
                foreach (var item in Properties.Items)
                    item.CheckState = parts.Contains(item.Value?.ToString()) ? CheckState.Checked : CheckState.Unchecked;
                ShowChecked();
            }
        }

        /// <summary>The index of the item shown in the box; the box lists Properties.Items.</summary>
        public new int SelectedIndex
        {
            get => base.SelectedIndex;
            set
            {
                Items.Clear();
                foreach (var item in Properties.Items) Items.Add(item);
                base.SelectedIndex = value;
            }
        }

        protected override void OnDropDown(EventArgs e)
        {
            base.OnDropDown(e);
            BeginInvoke((MethodInvoker)(() =>
            {
                DroppedDown = false;
                list.Items.Clear();
                foreach (var item in Properties.Items) list.Items.Add(item, item.CheckState);
                list.Size = new Size(Math.Max(Width, 120), Math.Min(200, Math.Max(1, list.Items.Count) * list.ItemHeight + 6));
                popup.Show(list);
            }));
        }

        private void ShowChecked() => Text = string.Join(Separator, Properties.Items.Where(i => i.CheckState == CheckState.Checked));
    }

    /// <summary>A radio button for each of Properties.Items.</summary>
    public class RadioGroup : Panel, IRepositoryOwner
    {
        private RepositoryItemRadioGroup properties;

        public RepositoryItemRadioGroup Properties => properties ?? (properties = new RepositoryItemRadioGroup { OwnerEdit = this });

        /// <summary>
        /// Read-only here, unlike DevExpress, where assigning EditValue checks the item with that
        /// value. Gives null while no button is checked.
        /// </summary>
        public object EditValue => Controls.OfType<RadioButton>().FirstOrDefault(b => b.Checked)?.Tag;

        void IRepositoryOwner.PropertiesChanged()
        {
            Controls.Clear();
            var y = 2;
            foreach (var item in Properties.Items)
            {
                var button = new RadioButton { Text = item.Description, Tag = item.Value, Location = new Point(4, y), AutoSize = true };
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
    }
}

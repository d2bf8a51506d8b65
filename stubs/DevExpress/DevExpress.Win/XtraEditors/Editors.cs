// Stand-in for the DevExpress.XtraEditors value editors (DevExpress WinForms), each over the nearest
// WinForms control: TextEdit, ButtonEdit and MemoEdit over TextBox, CheckEdit over CheckBox, DateEdit
// and TimeEdit over DateTimePicker, SpinEdit over NumericUpDown, ColorEdit over Button (a colour
// dialog), PictureEdit over PictureBox. EditValue and EditValueChanged follow the control's own value.
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Stand-in for DevExpress.XtraEditors.BaseEdit. The editors below derive from their WinForms
    /// counterparts instead; this type only carries the common editor members for code that names it.
    /// </summary>
    public class BaseEdit : Control
    {
        public virtual object EditValue { get; set; }
        public RepositoryItem Properties { get; } = new RepositoryItem();
        public string ToolTip { get; set; }
        public string ErrorText { get; set; }
        public event EventHandler EditValueChanged;
        protected void OnEditValueChanged() => EditValueChanged?.Invoke(this, EventArgs.Empty);
    }

    public class TextEdit : TextBox, IRepositoryOwner
    {
        private RepositoryItemTextEdit properties;
        private string toolTip;

        public TextEdit() { }

        public RepositoryItemTextEdit Properties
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

        protected virtual RepositoryItemTextEdit CreateProperties() => new RepositoryItemTextEdit();

        public Mask.MaskProperties Mask => Properties.Mask;

        public virtual object EditValue
        {
            get => Text;
            set => Text = EditorHelper.IsNull(value) ? "" : value.ToString();
        }

        public string ToolTip { get => toolTip; set { toolTip = value; EditorHelper.SetToolTip(this, value); } }
        public string ErrorText { get; set; }
        public bool IsModified { get; set; }

        public event EventHandler EditValueChanged;
        public event CancelEventHandler EditValueChanging;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            IsModified = true;
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            Properties.RaiseEditValueChanged(this);
        }

        void IRepositoryOwner.PropertiesChanged() => ApplyProperties();

        protected virtual void ApplyProperties()
        {
            UseSystemPasswordChar = Properties.UseSystemPasswordChar;
            if (Properties.PasswordChar != '\0') PasswordChar = Properties.PasswordChar;
            if (Properties.MaxLength > 0) MaxLength = Properties.MaxLength;
        }
    }

    public class ButtonEdit : TextEdit
    {
        public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)base.Properties;
        protected override RepositoryItemTextEdit CreateProperties() => new RepositoryItemButtonEdit();

        public event Controls.ButtonPressedEventHandler ButtonClick;

        /// <summary>A double click stands for a click on the first editor button.</summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            var button = Properties.Buttons.Count > 0 ? Properties.Buttons[0] : new Controls.EditorButton();
            ButtonClick?.Invoke(this, new Controls.ButtonPressedEventArgs(button));
            Properties.RaiseButtonClick(this, button);
        }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit()
        {
            Multiline = true;
            ScrollBars = ScrollBars.Vertical;
            Height = 60;
        }

        public new RepositoryItemMemoEdit Properties => (RepositoryItemMemoEdit)base.Properties;
        protected override RepositoryItemTextEdit CreateProperties() => new RepositoryItemMemoEdit();
    }

    public class CheckEdit : CheckBox, IRepositoryOwner
    {
        private RepositoryItemCheckEdit properties;
        private string toolTip;

        public RepositoryItemCheckEdit Properties
        {
            get
            {
                if (properties == null) properties = new RepositoryItemCheckEdit { OwnerEdit = this };
                return properties;
            }
        }

        public object EditValue
        {
            get => CheckState == CheckState.Indeterminate && Properties.AllowGrayed ? Properties.ValueGrayed
                : Checked ? Properties.ValueChecked : Properties.ValueUnchecked;
            set => Checked = Equals(value, Properties.ValueChecked) || value is true;
        }

        public string ToolTip { get => toolTip; set { toolTip = value; EditorHelper.SetToolTip(this, value); } }

        public event EventHandler EditValueChanged;

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            Properties.RaiseEditValueChanged(this);
        }

        void IRepositoryOwner.PropertiesChanged()
        {
            if (!string.IsNullOrEmpty(Properties.Caption)) Text = Properties.Caption;
        }
    }

    public class DateEdit : DateTimePicker, IRepositoryOwner
    {
        private RepositoryItemDateEdit properties;
        private object editValue;
        private bool updating;
        private string toolTip;

        public DateEdit()
        {
            ShowEmpty();
        }

        public RepositoryItemDateEdit Properties
        {
            get
            {
                if (properties == null) properties = new RepositoryItemDateEdit { OwnerEdit = this };
                return properties;
            }
        }

        /// <summary>The date, or null while the editor is empty.</summary>
        public object EditValue
        {
            get => editValue;
            set
            {
                if (value is string text) value = DateTime.TryParse(text, out var parsed) ? parsed : (object)null;
                if (EditorHelper.IsNull(value) || value is DateTime d && d == DateTime.MinValue) value = null;
                if (Equals(editValue, value)) return;
                editValue = value;
                updating = true;
                try
                {
                    if (value == null) ShowEmpty();
                    else
                    {
                        Format = DateTimePickerFormat.Short;
                        Value = Clamp((DateTime)value);
                    }
                }
                finally { updating = false; }
                RaiseEditValueChanged();
            }
        }

        /// <summary>The date; DateTime.MinValue while the editor is empty.</summary>
        public DateTime DateTime
        {
            get => editValue is DateTime d ? d : DateTime.MinValue;
            set => EditValue = value;
        }

        public override string Text
        {
            get => editValue == null ? "" : base.Text;
            set => EditValue = value;
        }

        public string SelectedText => "";
        public string ToolTip { get => toolTip; set { toolTip = value; EditorHelper.SetToolTip(this, value); } }
        public string ErrorText { get; set; }

        public event EventHandler EditValueChanged;
        public event EventHandler DateTimeChanged;

        protected override void OnValueChanged(EventArgs eventargs)
        {
            base.OnValueChanged(eventargs);
            if (updating) return;
            editValue = Value;
            Format = DateTimePickerFormat.Short;
            RaiseEditValueChanged();
        }

        private void RaiseEditValueChanged()
        {
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            DateTimeChanged?.Invoke(this, EventArgs.Empty);
            Properties.RaiseEditValueChanged(this);
        }

        private void ShowEmpty()
        {
            Format = DateTimePickerFormat.Custom;
            CustomFormat = " ";
        }

        private DateTime Clamp(DateTime value)
        {
            if (value < MinDate) return MinDate;
            if (value > MaxDate) return MaxDate;
            return value;
        }

        void IRepositoryOwner.PropertiesChanged()
        {
            if (Properties.MinValue > DateTimePicker.MinimumDateTime) MinDate = Properties.MinValue;
            if (Properties.MaxValue > Properties.MinValue && Properties.MaxValue < DateTimePicker.MaximumDateTime) MaxDate = Properties.MaxValue;
        }
    }

    public class TimeEdit : DateTimePicker, IRepositoryOwner
    {
        private RepositoryItemTimeEdit properties;
        private string toolTip;

        public TimeEdit()
        {
            Format = DateTimePickerFormat.Time;
            ShowUpDown = true;
        }

        public RepositoryItemTimeEdit Properties
        {
            get
            {
                if (properties == null) properties = new RepositoryItemTimeEdit { OwnerEdit = this };
                return properties;
            }
        }

        /// <summary>The time as a DateTime; a TimeSpan or text may be assigned.</summary>
        public object EditValue
        {
            get => Value;
            set
            {
                if (value is TimeSpan span) Value = DateTime.Today + span;
                else if (value is DateTime time) Value = time < MinDate ? DateTime.Today + time.TimeOfDay : time;
                else if (value is string text && DateTime.TryParse(text, out var parsed)) Value = parsed;
                else if (EditorHelper.IsNull(value)) Value = DateTime.Today;
            }
        }

        public DateTime Time { get => Value; set => EditValue = value; }
        public DateTime DateTime { get => Value; set => EditValue = value; }
        public string ToolTip { get => toolTip; set { toolTip = value; EditorHelper.SetToolTip(this, value); } }

        public event EventHandler EditValueChanged;

        protected override void OnValueChanged(EventArgs eventargs)
        {
            base.OnValueChanged(eventargs);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            Properties.RaiseEditValueChanged(this);
        }

        void IRepositoryOwner.PropertiesChanged() { }
    }

    public class SpinEdit : NumericUpDown, IRepositoryOwner
    {
        private RepositoryItemSpinEdit properties;
        private string toolTip;

        public SpinEdit()
        {
            Minimum = decimal.MinValue;
            Maximum = decimal.MaxValue;
        }

        public RepositoryItemSpinEdit Properties
        {
            get
            {
                if (properties == null) properties = new RepositoryItemSpinEdit { OwnerEdit = this };
                return properties;
            }
        }

        public object EditValue
        {
            get => Value;
            set => Value = EditorHelper.IsNull(value) ? 0m : Convert.ToDecimal(value);
        }

        public string ToolTip { get => toolTip; set { toolTip = value; EditorHelper.SetToolTip(this, value); } }

        public event EventHandler EditValueChanged;

        protected override void OnValueChanged(EventArgs e)
        {
            base.OnValueChanged(e);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            Properties.RaiseEditValueChanged(this);
        }

        void IRepositoryOwner.PropertiesChanged()
        {
            if (Properties.MinValue != 0 || Properties.MaxValue != 0)
            {
                Minimum = Properties.MinValue;
                Maximum = Math.Max(Properties.MinValue, Properties.MaxValue);
            }
            Increment = Properties.Increment;
            DecimalPlaces = Properties.IsFloatValue ? DecimalPlaces : 0;
        }
    }

    public class ColorEdit : Button, IRepositoryOwner
    {
        private RepositoryItemColorEdit properties;
        private Color color = Color.Empty;

        public RepositoryItemColorEdit Properties
        {
            get
            {
                if (properties == null) properties = new RepositoryItemColorEdit { OwnerEdit = this };
                return properties;
            }
        }

        public Color Color
        {
            get => color;
            set
            {
                if (color == value) return;
                color = value;
                BackColor = value.IsEmpty ? SystemColors.Control : value;
                EditValueChanged?.Invoke(this, EventArgs.Empty);
                ColorChanged?.Invoke(this, EventArgs.Empty);
                Properties.RaiseEditValueChanged(this);
            }
        }

        public object EditValue
        {
            get => Color;
            set => Color = value is Color c ? c : value is int argb ? Color.FromArgb(argb) : Color.Empty;
        }

        public event EventHandler EditValueChanged;
        public event EventHandler ColorChanged;

        /// <summary>A click opens the colour dialog.</summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            using (var dialog = new ColorDialog { Color = Color })
                if (dialog.ShowDialog(this) == DialogResult.OK) Color = dialog.Color;
        }

        void IRepositoryOwner.PropertiesChanged() { }
    }

    public class PictureEdit : PictureBox, IRepositoryOwner
    {
        private RepositoryItemPictureEdit properties;

        public PictureEdit() { SizeMode = PictureBoxSizeMode.Zoom; }

        public RepositoryItemPictureEdit Properties
        {
            get
            {
                if (properties == null) properties = new RepositoryItemPictureEdit { OwnerEdit = this };
                return properties;
            }
        }

        /// <summary>The picture; an Image or its bytes may be assigned.</summary>
        public object EditValue
        {
            get => Image;
            set
            {
                if (value is Image image) Image = image;
                else if (value is byte[] bytes && bytes.Length > 0) Image = Image.FromStream(new MemoryStream(bytes));
                else Image = null;
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler EditValueChanged;

        void IRepositoryOwner.PropertiesChanged() { }
    }
}

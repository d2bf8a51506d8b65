// Stand-in for the DevExpress.XtraEditors value editors (DevExpress WinForms), each over the nearest
// WinForms control: TextEdit, ButtonEdit and MemoEdit over TextBox, CheckEdit over CheckBox, DateEdit
// and TimeEdit over DateTimePicker, SpinEdit over NumericUpDown, ColorEdit over Button (a colour
// dialog), PictureEdit over PictureBox. EditValue follows the control's own value.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Stand-in for DevExpress.XtraEditors.BaseEdit, the editors' common base. The editors here derive
    /// from their WinForms counterparts instead; this type is only named by code.
    /// </summary>
    public class BaseEdit : Control
    {
    }

    public class TextEdit : TextBox, IRepositoryOwner
    {
        private RepositoryItemTextEdit properties;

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

        public object EditValue
        {
            // Reads back as the text, so an assigned number comes back as its string. DevExpress
            // keeps the assigned object as EditValue.
            get => Text;
            set => Text = EditorHelper.IsNull(value) ? "" : value.ToString();
        }

        void IRepositoryOwner.PropertiesChanged() => UseSystemPasswordChar = Properties.UseSystemPasswordChar;
    }

    public class ButtonEdit : TextEdit
    {
        public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)base.Properties;
        protected override RepositoryItemTextEdit CreateProperties() => new RepositoryItemButtonEdit();
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit()
        {
            Multiline = true;
            ScrollBars = ScrollBars.Vertical;
            Height = 60;
        }
    }

    public class CheckEdit : CheckBox
    {
        private string toolTip;

        public string ToolTip { get => toolTip; set { toolTip = value; EditorHelper.SetToolTip(this, value); } }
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

        /// <summary>The selected part of the text; a date picker selects none.</summary>
        public string SelectedText => "";

        public string ToolTip { get => toolTip; set { toolTip = value; EditorHelper.SetToolTip(this, value); } }

        public event EventHandler EditValueChanged;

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
            if (Properties.MinValue > MinimumDateTime) MinDate = Properties.MinValue;
        }
    }

    public class TimeEdit : DateTimePicker
    {
        public TimeEdit()
        {
            Format = DateTimePickerFormat.Time;
            ShowUpDown = true;
        }

        /// <summary>The time as a DateTime; a TimeSpan or text may be assigned.</summary>
        public object EditValue
        {
            get => Value;
            // A null or DBNull sets today's midnight here, so EditValue never reads back null,
            // unlike DevExpress, whose TimeEdit can hold null and show an empty box.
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
    }

    public class SpinEdit : NumericUpDown
    {
        private RepositoryItemSpinEdit properties;

        public SpinEdit()
        {
            Minimum = decimal.MinValue;
            Maximum = decimal.MaxValue;
        }

        public RepositoryItemSpinEdit Properties => properties ?? (properties = new RepositoryItemSpinEdit { OwnerEdit = this });

        public object EditValue
        {
            get => Value;
            set => Value = EditorHelper.IsNull(value) ? 0m : Convert.ToDecimal(value);
        }
    }

    public class ColorEdit : Button
    {
        private Color color = Color.Empty;

        public Color Color
        {
            get => color;
            set
            {
                color = value;
                BackColor = value.IsEmpty ? SystemColors.Control : value;
            }
        }

        public object EditValue
        {
            get => Color;
            set => Color = value is Color c ? c : value is int argb ? Color.FromArgb(argb) : Color.Empty;
        }

        /// <summary>A click opens the colour dialog.</summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            using (var dialog = new ColorDialog { Color = Color })
                if (dialog.ShowDialog(this) == DialogResult.OK) Color = dialog.Color;
        }
    }

    public class PictureEdit : PictureBox
    {
    }
}

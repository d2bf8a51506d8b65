using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace time.track
{
    /// <summary>
    /// The generic host form: shows one user control (the licence registration, a popup) with a
    /// caption and a size, the control box and the maximise/minimise boxes as the caller sets them.
    /// </summary>
    public partial class FormDefault : XtraForm
    {
        /// <summary>The control shown.</summary>
        public Control mf_currentDisplayedForm { get; private set; }

        public FormDefault()
        {
            StartPosition = FormStartPosition.CenterScreen;
        }

        public void setMainParametro(string caption, int width, int height, Control control)
        {
            Text = caption;
            ClientSize = new Size(width, height);
            mf_currentDisplayedForm = control;
            control.Dock = DockStyle.Fill;
            Controls.Clear();
            Controls.Add(control);
        }

        public void FixSize(int width, int height)
        {
            ClientSize = new Size(width, height);
            MinimumSize = Size;
            MaximumSize = Size;
            FormBorderStyle = FormBorderStyle.FixedDialog;
        }

        public void SetControlBox(bool value)
        {
            ControlBox = value;
        }

        public void AllowMaximizeBox(bool value)
        {
            MaximizeBox = value;
        }

        public void AlloMinimizeBox(bool value)
        {
            MinimizeBox = value;
        }
    }
}

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Alerter
{
    /// <summary>
    /// Stand-in for DevExpress.XtraBars.Alerter.AlertControl: Show opens a small window with the
    /// caption and text beside the owner's lower right corner, closing by itself after AutoFormDelay ms.
    /// </summary>
    public class AlertControl : Component
    {
        public int AutoFormDelay { get; set; } = 7000;

        public void Show(Form owner, string caption, string text)
        {
            var form = new Form
            {
                Text = caption,
                FormBorderStyle = FormBorderStyle.FixedToolWindow,
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.Manual,
                Size = new Size(300, 120),
            };
            form.Controls.Add(new Label { Dock = DockStyle.Fill, Text = text });
            if (owner != null)
            {
                form.Location = new Point(owner.Right - form.Width, owner.Bottom - form.Height);
            }
            var timer = new Timer { Interval = AutoFormDelay };
            timer.Tick += (s, e) => { timer.Dispose(); form.Close(); };
            form.Show(owner);
            timer.Start();
        }
    }
}

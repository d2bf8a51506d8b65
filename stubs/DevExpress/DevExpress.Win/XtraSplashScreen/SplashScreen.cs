// Stand-in for DevExpress.XtraSplashScreen and DevExpress.XtraWaitForm (DevExpress WinForms): the
// splash manager shows a splash or wait form as an ordinary top-most form and passes commands to it.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraWaitForm;

namespace DevExpress.XtraSplashScreen
{
    public class SplashScreen : XtraForm
    {
        public SplashScreen()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
        }

        /// <summary>Handles a command sent through SplashScreenManager.SendCommand.</summary>
        public virtual void ProcessCommand(Enum cmd, object arg) { }
    }

    public class SplashScreenManager : Component
    {
        private readonly Form parentForm;
        private readonly Type waitFormType;
        private Form form;

        /// <summary>
        /// useFadeIn and useFadeOut are ignored, so the form appears and goes at once; DevExpress
        /// fades the form in and out when they are true.
        /// </summary>
        public SplashScreenManager(Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut)
        {
            this.parentForm = parentForm;
            waitFormType = splashFormType;
        }

        /// <summary>The manager of the splash form shown last.</summary>
        public static SplashScreenManager Default { get; private set; }

        private bool IsSplashFormVisible => form != null && !form.IsDisposed && form.Visible;

        /// <summary>Shows a form of the type (a SplashScreen or WaitForm), closing the one shown before.</summary>
        public static void ShowForm(Type type)
        {
            Default?.Close();
            Default = new SplashScreenManager(null, type, true, true);
            Default.Open(type);
        }

        public static void CloseForm() => Default?.Close();

        public void ShowWaitForm() => Open(waitFormType ?? typeof(WaitForm));
        public void CloseWaitForm() => Close();

        public void SetWaitFormCaption(string caption) => (form as WaitForm)?.SetCaption(caption);

        /// <summary>Passes the command to the form shown (a SplashScreen or a WaitForm).</summary>
        public void SendCommand(Enum cmd, object arg)
        {
            if (form is SplashScreen splash) splash.ProcessCommand(cmd, arg);
            else if (form is WaitForm wait) wait.ProcessCommand(cmd, arg);
            form?.Refresh();
        }

        private void Open(Type type)
        {
            if (IsSplashFormVisible) return;
            Default = this;
            form = (Form)Activator.CreateInstance(type);
            if (parentForm != null && parentForm.Visible)
            {
                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point(parentForm.Left + (parentForm.Width - form.Width) / 2, parentForm.Top + (parentForm.Height - form.Height) / 2);
            }
            form.Show();
            form.Refresh();
            // The form runs on the calling thread and gets painted here by pumping messages, so it
            // repaints only when that thread handles messages; DevExpress runs splash and wait
            // forms on a thread of their own.
            Application.DoEvents();
        }

        private void Close()
        {
            if (form == null) return;
            if (!form.IsDisposed) { form.Close(); form.Dispose(); }
            form = null;
            parentForm?.Activate();
        }
    }
}

namespace DevExpress.XtraWaitForm
{
    public class WaitForm : XtraForm
    {
        private readonly ProgressPanel panel = new ProgressPanel { Dock = DockStyle.Fill };

        public WaitForm()
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            ClientSize = new Size(260, 66);
            Controls.Add(panel);
        }

        public virtual void SetCaption(string caption) => panel.Caption = caption;

        public virtual void ProcessCommand(Enum cmd, object arg) { }
    }

    /// <summary>Stand-in for DevExpress.XtraWaitForm.ProgressPanel: a caption over a description.</summary>
    public class ProgressPanel : Control
    {
        private string caption = "Please Wait";
        private string description = "Loading ...";

        public string Caption { get => caption; set { caption = value ?? ""; Invalidate(); } }
        public string Description { get => description; set { description = value ?? ""; Invalidate(); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var bold = new Font(Font, FontStyle.Bold))
            {
                TextRenderer.DrawText(e.Graphics, caption, bold, new Point(12, 12), ForeColor);
                TextRenderer.DrawText(e.Graphics, description, Font, new Point(12, 36), ForeColor);
            }
        }
    }
}

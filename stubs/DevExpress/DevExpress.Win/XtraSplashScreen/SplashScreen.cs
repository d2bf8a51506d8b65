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

    public enum SplashFormStartPosition { Default, Manual }
    public enum ParentFormState { Locked, Unlocked }

    public class SplashScreenManager : Component
    {
        private readonly Form parentForm;
        private readonly Type waitFormType;
        private Form form;

        public SplashScreenManager() { }

        public SplashScreenManager(Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut)
        {
            this.parentForm = parentForm;
            waitFormType = splashFormType;
        }

        public SplashScreenManager(Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut, bool throwExceptionIfAlreadyOpened)
            : this(parentForm, splashFormType, useFadeIn, useFadeOut) { }

        /// <summary>The manager of the splash form shown last.</summary>
        public static SplashScreenManager Default { get; private set; }

        public bool IsSplashFormVisible => form != null && !form.IsDisposed && form.Visible;
        public Form SplashForm => form;
        public Type ActiveSplashFormType => form?.GetType();

        public static void ShowForm(Type type) => ShowForm(null, type, true, true, false);
        public static void ShowForm(Type type, bool useFadeIn, bool useFadeOut) => ShowForm(null, type, useFadeIn, useFadeOut, false);
        public static void ShowForm(Form parentForm, Type type) => ShowForm(parentForm, type, true, true, false);
        public static void ShowForm(Form parentForm, Type type, bool useFadeIn, bool useFadeOut) => ShowForm(parentForm, type, useFadeIn, useFadeOut, false);

        public static void ShowForm(Form parentForm, Type type, bool useFadeIn, bool useFadeOut, bool throwExceptionIfAlreadyOpened)
        {
            if (Default != null && Default.IsSplashFormVisible) Default.Close();
            Default = new SplashScreenManager(parentForm, type, useFadeIn, useFadeOut);
            Default.Open(type);
        }

        public static void CloseForm() => Default?.Close();
        public static void CloseForm(bool throwExceptionIfAlreadyClosed) => Default?.Close();
        public static void CloseForm(bool throwExceptionIfAlreadyClosed, int closingDelay, Form parentForm) => Default?.Close();

        public void ShowWaitForm() => Open(waitFormType ?? typeof(WaitForm));
        public void CloseWaitForm() => Close();

        public void SetWaitFormCaption(string caption) => (form as WaitForm)?.SetCaption(caption);
        public void SetWaitFormDescription(string description) => (form as WaitForm)?.SetDescription(description);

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
        public virtual void SetDescription(string description) => panel.Description = description;
        public virtual void ProcessCommand(Enum cmd, object arg) { }
    }

    /// <summary>Stand-in for DevExpress.XtraWaitForm.ProgressPanel: a caption over a description.</summary>
    public class ProgressPanel : Control
    {
        private string caption = "Please Wait";
        private string description = "Loading ...";

        public string Caption { get => caption; set { caption = value ?? ""; Invalidate(); } }
        public string Description { get => description; set { description = value ?? ""; Invalidate(); } }
        public bool ShowCaption { get; set; } = true;
        public bool ShowDescription { get; set; } = true;

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var bold = new Font(Font, FontStyle.Bold))
            {
                if (ShowCaption) TextRenderer.DrawText(e.Graphics, caption, bold, new Point(12, 12), ForeColor);
                if (ShowDescription) TextRenderer.DrawText(e.Graphics, description, Font, new Point(12, 36), ForeColor);
            }
        }
    }
}

// Stand-in for DevExpress.Utils.ToolTipController, SuperToolTip and their arguments (DevExpress
// WinForms): hints shown through a System.Windows.Forms.ToolTip.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum ToolTipType { Default, Standard, SuperTip, Flyout }
    public enum ToolTipIconType { None, Application, Asterisk, Error, Exclamation, Hand, Information, Question, Warning, WindLogo }
    public enum ToolTipIconSize { Small, Large }

    public class ToolTipController : Component
    {
        private readonly ToolTip toolTip = new ToolTip();

        public ToolTipController() { }
        public ToolTipController(IContainer container) { container?.Add(this); }

        public static ToolTipController DefaultController { get; } = new ToolTipController();

        public bool AllowHtmlText { get; set; }
        public bool Rounded { get; set; }
        public int InitialDelay { get => toolTip.InitialDelay; set => toolTip.InitialDelay = value; }
        public int AutoPopDelay { get => toolTip.AutoPopDelay; set => toolTip.AutoPopDelay = value; }
        public ToolTipType ToolTipType { get; set; }

        public void SetToolTip(Control control, string text) => toolTip.SetToolTip(control, text);
        public string GetToolTip(Control control) => toolTip.GetToolTip(control);

        public void ShowHint(ToolTipControllerShowEventArgs e)
        {
            if (e?.SelectedControl == null) return;
            var text = e.SuperTip != null ? e.SuperTip.ToString() : e.ToolTip;
            if (!string.IsNullOrEmpty(e.Title)) toolTip.ToolTipTitle = e.Title;
            toolTip.Show(text ?? "", e.SelectedControl, 0, e.SelectedControl.Height);
        }

        public void ShowHint(string text, Control control) => ShowHint(new ToolTipControllerShowEventArgs { ToolTip = text, SelectedControl = control });

        public void HideHint() { }

        protected override void Dispose(bool disposing)
        {
            if (disposing) toolTip.Dispose();
            base.Dispose(disposing);
        }
    }

    public class ToolTipControllerShowEventArgs : System.EventArgs
    {
        public string ToolTip { get; set; }
        public string Title { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public ToolTipType ToolTipType { get; set; }
        public Control SelectedControl { get; set; }
        public object SelectedObject { get; set; }
        public ToolTipIconType IconType { get; set; }
        public ToolTipIconSize IconSize { get; set; }
        public bool Rounded { get; set; }
        public bool ShowBeak { get; set; }
    }

    public class SuperToolTip
    {
        public List<BaseToolTipItem> Items { get; } = new List<BaseToolTipItem>();
        public bool AllowHtmlText { get; set; }
        public override string ToString() => string.Join("\n", Items);
    }

    public class BaseToolTipItem
    {
    }

    public class ToolTipItem : BaseToolTipItem
    {
        public string Text { get; set; }
        public System.Drawing.Image Image { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public override string ToString() => Text ?? "";
    }

    public class ToolTipTitleItem : ToolTipItem
    {
    }
}

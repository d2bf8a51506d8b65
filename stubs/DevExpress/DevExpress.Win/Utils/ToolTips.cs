// Stand-in for DevExpress.Utils.ToolTipController and its arguments (DevExpress WinForms).
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum ToolTipType { Default, Standard, SuperTip, Flyout }
    public enum ToolTipIconType { None, Application, Asterisk, Error, Exclamation, Hand, Information, Question, Warning, WindLogo }
    public enum ToolTipIconSize { Small, Large }

    /// <summary>Holds the hint settings; the hints themselves are the controls' own tooltips.</summary>
    public class ToolTipController : Component
    {
        public ToolTipController() { }
        public ToolTipController(IContainer container) { container?.Add(this); }

        public bool AllowHtmlText { get; set; }
    }

    public class ToolTipControllerShowEventArgs : System.EventArgs
    {
        public string ToolTip { get; set; }
        public ToolTipType ToolTipType { get; set; }
        public Control SelectedControl { get; set; }
        public ToolTipIconType IconType { get; set; }
        public ToolTipIconSize IconSize { get; set; }
        public bool Rounded { get; set; }
    }

    /// <summary>Stand-in for DevExpress.Utils.ToolTipItem: a line of a rich tooltip.</summary>
    public class ToolTipItem
    {
        public string Text { get; set; }
    }
}

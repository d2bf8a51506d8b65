// Stand-in for the DevExpress.XtraEditors buttons, labels, panels, forms and message box (DevExpress
// WinForms): SimpleButton over Button, LabelControl over Label, GroupControl over GroupBox,
// PanelControl over Panel, XtraForm over Form, XtraUserControl over UserControl, XtraMessageBox over
// MessageBox, XtraTabPage over TabPage; the look-and-feel and skin settings are kept, WinForms draws
// its own look.
using System;
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace DevExpress.XtraEditors
{
    public class SimpleButton : Button
    {
        private string toolTip;

        public string ToolTip { get => toolTip; set { toolTip = value; EditorHelper.SetToolTip(this, value); } }
    }

    public class LabelControl : Label
    {
        public LabelControl() { AutoSize = true; }
    }

    public class GroupControl : GroupBox
    {
    }

    public class PanelControl : Panel
    {
    }

    public class XtraForm : Form
    {
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }

    public class XtraUserControl : UserControl
    {
    }

    public static partial class XtraMessageBox
    {
        public static DialogResult Show(string text) => MessageBox.Show(text);
        public static DialogResult Show(string text, string caption) => MessageBox.Show(text, caption);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons) => MessageBox.Show(text, caption, buttons);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(text, caption, buttons, icon);
        public static DialogResult Show(UserLookAndFeel lookAndFeel, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(text, caption, buttons, icon);
    }
}

namespace DevExpress.XtraTab
{
    public class XtraTabPage : TabPage
    {
        private TabControl hiddenFrom;
        private int hiddenIndex;

        /// <summary>Hiding a page takes it out of its tab control; showing puts it back where it was.</summary>
        public bool PageVisible
        {
            get => hiddenFrom == null;
            set
            {
                if (!value && hiddenFrom == null && Parent is TabControl tabs)
                {
                    hiddenFrom = tabs;
                    hiddenIndex = tabs.TabPages.IndexOf(this);
                    tabs.TabPages.Remove(this);
                }
                else if (value && hiddenFrom != null)
                {
                    hiddenFrom.TabPages.Insert(Math.Min(hiddenIndex, hiddenFrom.TabPages.Count), this);
                    hiddenFrom = null;
                }
            }
        }
    }
}

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        internal static UserLookAndFeel Default { get; } = new UserLookAndFeel();
        public string SkinName { get; set; } = "";
    }

    /// <summary>The application-wide look and feel.</summary>
    public class DefaultLookAndFeel : System.ComponentModel.Component
    {
        public UserLookAndFeel LookAndFeel => UserLookAndFeel.Default;
    }
}

namespace DevExpress.Skins
{
    public class SkinManager
    {
        /// <summary>WinForms forms have no skins to switch on.</summary>
        public static void EnableFormSkins() { }
    }
}

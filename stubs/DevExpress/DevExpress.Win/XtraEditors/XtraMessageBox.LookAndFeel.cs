// Stand-in for DevExpress.XtraEditors (DevExpress WinForms): the message-box overloads with a look and feel
// that the roles, vacation and exception screens call.
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace DevExpress.XtraEditors
{
    public static partial class XtraMessageBox
    {
        public static DialogResult Show(UserLookAndFeel lookAndFeel, string text) => MessageBox.Show(text);
        public static DialogResult Show(UserLookAndFeel lookAndFeel, string text, string caption) => MessageBox.Show(text, caption);
        public static DialogResult Show(UserLookAndFeel lookAndFeel, string text, string caption, MessageBoxButtons buttons) => MessageBox.Show(text, caption, buttons);
    }
}

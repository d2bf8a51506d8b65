using System.Windows.Forms;

namespace track.application
{
    /// <summary>A message box whose text may be long (the desktop's questions): shown as the WinForms message box.</summary>
    public static class FlexibleMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }
    }
}

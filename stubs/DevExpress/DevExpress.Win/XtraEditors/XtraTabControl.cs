// Stand-in for DevExpress.XtraTab.XtraTabControl (DevExpress WinForms): a TabControl whose selected page is
// read and set by index, as the terminal-log screen does.
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public partial class XtraTabControl : TabControl
    {
        public int SelectedTabPageIndex
        {
            get => SelectedIndex;
            set => SelectedIndex = value;
        }
    }
}

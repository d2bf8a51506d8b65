// Stand-in for DevExpress.XtraTabbedMdi.XtraTabbedMdiManager (DevExpress WinForms): the tab pages of a main
// window, each showing or hiding the control it holds, as the reasons screen does with the first page.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraTabbedMdi
{
    public class XtraTabbedMdiManager : Component
    {
        public List<XtraMdiTabPage> Pages { get; } = new List<XtraMdiTabPage>();
    }

    public class XtraMdiTabPage
    {
        public XtraMdiTabPage(Control control)
        {
            Control = control;
        }

        public Control Control { get; }

        public bool Visible
        {
            get => Control.Visible;
            set => Control.Visible = value;
        }
    }
}

// Stand-in for the DevExpress XtraReports WinForms parts (DevExpress.XtraReports.UserDesigner and
// ReportPrintTool): the designer form is a form with the designer's six bars and a design panel; no
// visual report editing is rebuilt.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraReports.UserDesigner
{
    /// <summary>The panel a designer shows a report in.</summary>
    public class XRDesignPanel : Panel
    {
    }

    public class XRDesignBarManager : BarManager
    {
    }

    public class XRDesignFormExBase : XtraForm
    {
        private readonly List<XRDesignPanel> designPanels = new List<XRDesignPanel>();
        protected IContainer components;

        public XRDesignFormExBase()
        {
            BarManager = new XRDesignBarManager { Form = this };
            foreach (var name in new[] { "Main Menu", "Toolbar", "Formatting Toolbar", "Layout Toolbar", "Zoom Toolbar", "Status Bar" })
                new Bar(BarManager, name);
            // The designer's commands on its toolbar, by caption (they edit nothing here).
            foreach (var caption in new[] { "New", "Open", "Save", "Save As", "Undo", "Redo", "Cut", "Copy", "Paste", "Add New Page", "Select", "Open Image Editor", "Edit Bindings..." })
                BarManager.Bars[1].AddItem(new BarButtonItem { Caption = caption });
            var panel = new XRDesignPanel { Dock = DockStyle.Fill };
            designPanels.Add(panel);
            Controls.Add(panel);
            Controls.SetChildIndex(panel, 0);
        }

        public XRDesignBarManager BarManager { get; }

        /// <summary>Removes the design panel at the index (a designer shows one panel per open report).</summary>
        public void RemoveDesignPanelAt(int index)
        {
            if (index < 0 || index >= designPanels.Count) return;
            Controls.Remove(designPanels[index]);
            designPanels.RemoveAt(index);
        }

        /// <summary>The style bar shows no styles here, so there is nothing to refresh.</summary>
        public void RefreshStyleBar() { }

        protected virtual void SaveLayout() { }
        protected virtual void RestoreLayout() { }

        protected override void OnLoad(System.EventArgs e)
        {
            RestoreLayout();
            base.OnLoad(e);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            SaveLayout();
            base.OnFormClosing(e);
        }
    }

    public class XRDesignMdiController : Component
    {
    }
}

namespace DevExpress.XtraReports.UI
{
    /// <summary>Stand-in for DevExpress.XtraReports.UI.ReportPrintTool: holds the report to preview or print.</summary>
    public class ReportPrintTool
    {
        public ReportPrintTool(XtraReport report) { Report = report; }
        public XtraReport Report { get; }
    }
}

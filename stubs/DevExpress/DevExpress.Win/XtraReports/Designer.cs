// Stand-in for the DevExpress XtraReports WinForms parts (DevExpress.XtraReports.UserDesigner and
// ReportPrintTool): the designer form is a form with the designer's six bars and a design panel that
// holds the open report; no visual report editing is rebuilt.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraReports.UserDesigner
{
    /// <summary>Holds the report a designer shows.</summary>
    public class XRDesignPanel : Panel
    {
        public XtraReport Report { get; private set; }
        public string FileName { get; set; }
        public void OpenReport(XtraReport report) => Report = report;
        public void CloseReport() => Report = null;
    }

    public class XRDesignBarManager : BarManager
    {
        public XRDesignBarManager() { }
        public XRDesignBarManager(IContainer container) : base(container) { }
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
            var panel = new XRDesignPanel { Dock = DockStyle.Fill };
            designPanels.Add(panel);
            Controls.Add(panel);
            Controls.SetChildIndex(panel, 0);
        }

        public XRDesignBarManager BarManager { get; }
        public XRDesignPanel DesignPanel => designPanels.Count > 0 ? designPanels[0] : null;
        public XRDesignMdiController DesignMdiController { get; } = new XRDesignMdiController();

        public void OpenReport(XtraReport report) => DesignPanel?.OpenReport(report);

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
        public XRDesignMdiController() { }
        public XRDesignMdiController(IContainer container) { container?.Add(this); }

        public XRDesignPanel ActiveDesignPanel { get; private set; }
        public Form Form { get; set; }

        public XRDesignPanel OpenReport(XtraReport report)
        {
            ActiveDesignPanel = new XRDesignPanel();
            ActiveDesignPanel.OpenReport(report);
            return ActiveDesignPanel;
        }
    }
}

namespace DevExpress.XtraReports.UI
{
    /// <summary>Stand-in for DevExpress.XtraReports.UI.ReportPrintTool: holds the report to preview or print.</summary>
    public class ReportPrintTool : System.IDisposable
    {
        public ReportPrintTool(XtraReport report) { Report = report; }
        public XtraReport Report { get; }
        public void Dispose() { }
    }
}

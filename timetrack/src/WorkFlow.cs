/*
 * Defines a DevExpress user control that places itself in the main form's tabbed group, plus an
 * XML-serializable type whose root element Workflow holds one Background element. The control
 * needs its main form passed through setFormMainReference before it has a parent.
 */
namespace time.track
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using DevExpress.XtraEditors;

    [ToolboxItem(false)]
    public class WorkFlow : XtraUserControl
    {
        private FormMain main;
        private string selected;
        private WorkFlowXML loadedObject;
        private readonly List<Panel> ItemSonList = [];
        private readonly List<PictureEdit> ItemSonArrowList = [];
        private readonly List<bool> ItemSonSelectList = [];
        private static readonly int[] dirmap = [1, 5, 4, 6, 2, 10, 8, 9];
        private static readonly int[] effmap = [0, 262144, 16, 524288];
        private IContainer components;
        [DllImport("user32.dll")]
        private static extern bool AnimateWindow(IntPtr p0, int p1, int p2);

        public WorkFlow()
        {
            this.InitializeComponent();
        }

        public void setFormMainReference(FormMain fm)
        {
            this.main = fm;
            // Reads the tab group from the stored form, so a null form throws here.
            this.Parent = this.main.tabbedControlGroupMain;
        }

        public void InitializeLanguageResource()
        {
        }

        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on explicit disposal, not on the finalizer path.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "WorkFlow";
        }

        public enum Effect
        {
            Roll,
            Slide,
            Center,
            Blend
        }
    }

    [Serializable]
    [XmlRoot("Workflow")]
    public class WorkFlowXML
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private WorkFlowXMLBackground background_;

        /// <summary>
        /// XmlSerializer reads and writes Background through this public property, not the private
        /// field.
        /// </summary>
        [XmlElement("Background")]
        public WorkFlowXMLBackground background
        {
            get
            {
                return this.background_;
            }
            set
            {
                this.background_ = value;
            }
        }
    }

}

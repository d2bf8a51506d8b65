// Stand-in for DevExpress.XtraBars (DevExpress WinForms) over ToolStrip: a BarManager docks each Bar
// as a ToolStrip at the top of its form; each link of an item on a bar is a ToolStrip button that
// follows the item's caption, enabled state and visibility and raises its ItemClick.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }

    public class BarManager : Component
    {
        private Control form;

        public BarManager()
        {
            Bars = new Bars(this);
        }

        public BarManager(IContainer container) : this() { container?.Add(this); }

        public Bars Bars { get; }
        public BarManagerItems Items { get; } = new BarManagerItems();
        public Bar MainMenu { get; set; }
        public Bar StatusBar { get; set; }
        public object Images { get; set; }
        public bool AllowCustomization { get; set; } = true;

        /// <summary>The form (or control) the bars dock to.</summary>
        public Control Form
        {
            get => form;
            set
            {
                form = value;
                foreach (var bar in Bars) Dock(bar);
            }
        }

        public event ItemClickEventHandler ItemClick;

        internal void RaiseItemClick(BarItem item, BarItemLink link) => ItemClick?.Invoke(this, new ItemClickEventArgs(item, link));

        internal void Dock(Bar bar)
        {
            if (form == null || bar.ToolStrip.Parent == form) return;
            form.Controls.Add(bar.ToolStrip);
        }

        public void BeginUpdate() => form?.SuspendLayout();
        public void EndUpdate() => form?.ResumeLayout();
    }

    public class Bars : CollectionBase, IEnumerable<Bar>
    {
        private readonly BarManager manager;
        internal Bars(BarManager manager) { this.manager = manager; }

        public Bar this[int index] => (Bar)List[index];
        public Bar this[string barName] => this.FirstOrDefault(b => b.BarName == barName);
        public int Add(Bar bar) => List.Add(bar);
        public void AddRange(Bar[] bars) { foreach (var b in bars) List.Add(b); }

        protected override void OnInsertComplete(int index, object value)
        {
            var bar = (Bar)value;
            bar.Manager = manager;
            manager.Dock(bar);
        }

        public new IEnumerator<Bar> GetEnumerator() => InnerList.Cast<Bar>().GetEnumerator();
        IEnumerator<Bar> IEnumerable<Bar>.GetEnumerator() => GetEnumerator();
    }

    public class Bar
    {
        public Bar()
        {
            ItemLinks = new BarItemLinkCollection(this);
        }

        public Bar(BarManager manager, string name) : this()
        {
            BarName = name;
            Text = name;
            manager?.Bars.Add(this);
        }

        internal ToolStrip ToolStrip { get; } = new ToolStrip { Dock = System.Windows.Forms.DockStyle.Top };

        public BarManager Manager { get; internal set; }
        public string BarName { get; set; } = "";
        public string Text { get => ToolStrip.Text; set => ToolStrip.Text = value; }
        public bool Visible { get => ToolStrip.Visible; set => ToolStrip.Visible = value; }
        public BarDockStyle DockStyle { get; set; } = XtraBars.BarDockStyle.Top;
        public BarItemLinkCollection ItemLinks { get; }
        public BarItemLinkCollection LinksPersistInfo => ItemLinks;

        public BarItemLink AddItem(BarItem item) => ItemLinks.Add(item);
        public void AddItems(BarItem[] items) { foreach (var i in items) AddItem(i); }
    }

    public class BarItemLinkCollection : CollectionBase, IEnumerable<BarItemLink>
    {
        private readonly Bar bar;
        internal BarItemLinkCollection(Bar bar) { this.bar = bar; }

        public BarItemLink this[int index] => (BarItemLink)List[index];

        public BarItemLink Add(BarItem item)
        {
            var link = new BarItemLink(bar, item);
            List.Add(link);
            return link;
        }

        public BarItemLink Add(BarItem item, bool beginGroup)
        {
            var link = Add(item);
            link.BeginGroup = beginGroup;
            return link;
        }

        public void AddRange(BarItem[] items) { foreach (var i in items) Add(i); }

        protected override void OnInsertComplete(int index, object value)
        {
            var link = (BarItemLink)value;
            bar.ToolStrip.Items.Add(link.Separator);
            bar.ToolStrip.Items.Add(link.Button);
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            var link = (BarItemLink)value;
            bar.ToolStrip.Items.Remove(link.Separator);
            bar.ToolStrip.Items.Remove(link.Button);
            link.Item.Links.Remove(link);
        }

        public new IEnumerator<BarItemLink> GetEnumerator() => InnerList.Cast<BarItemLink>().GetEnumerator();
        IEnumerator<BarItemLink> IEnumerable<BarItemLink>.GetEnumerator() => GetEnumerator();
    }

    public class BarItemLink
    {
        internal BarItemLink(Bar bar, BarItem item)
        {
            Bar = bar;
            Item = item;
            Button.Click += (s, e) => item.PerformClick(this);
            item.Links.Add(this);
            Update();
        }

        internal ToolStripButton Button { get; } = new ToolStripButton();
        internal ToolStripSeparator Separator { get; } = new ToolStripSeparator { Visible = false };

        public Bar Bar { get; }
        public BarItem Item { get; }
        public string Caption => Item.Caption;

        /// <summary>Draws a separator before the link.</summary>
        public bool BeginGroup
        {
            get => Separator.Visible;
            set => Separator.Visible = value;
        }

        internal void Update()
        {
            Button.Text = Item.Caption;
            Button.Enabled = Item.Enabled;
            Button.Visible = Item.Visibility != BarItemVisibility.Never && Item.Visibility != BarItemVisibility.OnlyInCustomizing;
            Button.Image = Item.Glyph;
            Button.ToolTipText = Item.Hint;
        }
    }

    public class BarItem : Component
    {
        private string caption = "";
        private bool enabled = true;
        private BarItemVisibility visibility;
        private Image glyph;
        private string hint;

        internal List<BarItemLink> Links { get; } = new List<BarItemLink>();

        public string Name { get; set; } = "";
        public object Tag { get; set; }
        public int Id { get; set; }
        public BarManager Manager { get; set; }
        public string Caption { get => caption; set { caption = value ?? ""; Update(); } }
        public bool Enabled { get => enabled; set { enabled = value; Update(); } }
        public BarItemVisibility Visibility { get => visibility; set { visibility = value; Update(); } }
        public Image Glyph { get => glyph; set { glyph = value; Update(); } }
        public string Hint { get => hint; set { hint = value; Update(); } }
        public int ImageIndex { get; set; } = -1;

        public event ItemClickEventHandler ItemClick;

        public void PerformClick() => PerformClick(Links.FirstOrDefault());

        internal void PerformClick(BarItemLink link)
        {
            if (!enabled) return;
            ItemClick?.Invoke(this, new ItemClickEventArgs(this, link));
            (link?.Bar.Manager ?? Manager)?.RaiseItemClick(this, link);
        }

        private void Update() { foreach (var link in Links) link.Update(); }
    }

    public class BarButtonItem : BarItem
    {
        public BarButtonItem() { }
        public BarButtonItem(BarManager manager, string caption)
        {
            Manager = manager;
            Caption = caption;
            manager?.Items.Add(this);
        }
    }

    public class BarStaticItem : BarItem
    {
    }

    public class BarManagerItems : CollectionBase, IEnumerable<BarItem>
    {
        public BarItem this[int index] => (BarItem)List[index];
        public BarItem this[string name] => this.FirstOrDefault(i => i.Name == name);
        public int Add(BarItem item) => List.Add(item);
        public void AddRange(BarItem[] items) { foreach (var i in items) List.Add(i); }

        public new IEnumerator<BarItem> GetEnumerator() => InnerList.Cast<BarItem>().GetEnumerator();
        IEnumerator<BarItem> IEnumerable<BarItem>.GetEnumerator() => GetEnumerator();
    }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link)
        {
            Item = item;
            Link = link;
        }
        public BarItem Item { get; }
        public BarItemLink Link { get; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);
}

namespace DevExpress.XtraBars.Alerter
{
    /// <summary>Stand-in for DevExpress.XtraBars.Alerter.AlertFormLocation: where alert windows appear.</summary>
    public enum AlertFormLocation { TopLeft, TopRight, BottomLeft, BottomRight }
}

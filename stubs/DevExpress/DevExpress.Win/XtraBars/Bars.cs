// Stand-in for DevExpress.XtraBars (DevExpress WinForms) over ToolStrip: a BarManager docks each Bar
// as a ToolStrip at the top of its form; each link of an item on a bar is a ToolStrip button that
// follows the item's caption, enabled state and visibility and raises its ItemClick.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }

    public class BarManager : Component
    {
        private Control form;

        public BarManager()
        {
            Bars = new Bars(this);
        }

        public Bars Bars { get; }
        public BarManagerItems Items { get; } = new BarManagerItems();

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

        internal void Dock(Bar bar)
        {
            if (form == null || bar.ToolStrip.Parent == form) return;
            form.Controls.Add(bar.ToolStrip);
        }
    }

    public class Bars : CollectionBase, IEnumerable<Bar>
    {
        private readonly BarManager manager;
        internal Bars(BarManager manager) { this.manager = manager; }

        public Bar this[int index] => (Bar)List[index];
        public int Add(Bar bar) => List.Add(bar);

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
        public Bar(BarManager manager, string name)
        {
            LinksPersistInfo = new BarItemLinkCollection(this);
            ToolStrip.Text = name;
            manager.Bars.Add(this);
        }

        internal ToolStrip ToolStrip { get; } = new ToolStrip { Dock = DockStyle.Top };

        public BarManager Manager { get; internal set; }
        public bool Visible { get => ToolStrip.Visible; set => ToolStrip.Visible = value; }
        public BarItemLinkCollection LinksPersistInfo { get; }

        /// <summary>Puts the item on the bar (and in its manager's items).</summary>
        public BarItemLink AddItem(BarItem item)
        {
            if (!Manager.Items.Contains(item)) Manager.Items.Add(item);
            return LinksPersistInfo.Add(item);
        }
    }

    public class BarItemLinkCollection : CollectionBase, IEnumerable<BarItemLink>
    {
        private readonly Bar bar;
        internal BarItemLinkCollection(Bar bar) { this.bar = bar; }

        public BarItemLink this[int index] => (BarItemLink)List[index];

        internal BarItemLink Add(BarItem item)
        {
            var link = new BarItemLink(item);
            List.Add(link);
            bar.ToolStrip.Items.Add(link.Separator);
            bar.ToolStrip.Items.Add(link.Button);
            return link;
        }

        public new IEnumerator<BarItemLink> GetEnumerator() => InnerList.Cast<BarItemLink>().GetEnumerator();
        IEnumerator<BarItemLink> IEnumerable<BarItemLink>.GetEnumerator() => GetEnumerator();
    }

    public class BarItemLink
    {
        internal BarItemLink(BarItem item)
        {
            Item = item;
            Button.Click += (s, e) => item.PerformClick();
            item.Links.Add(this);
            Update();
        }

        internal ToolStripButton Button { get; } = new ToolStripButton();
        internal ToolStripSeparator Separator { get; } = new ToolStripSeparator { Visible = false };

        public BarItem Item { get; }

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
        }
    }

    public class BarItem : Component
    {
        private string caption = "";
        private bool enabled = true;
        private BarItemVisibility visibility;

        internal List<BarItemLink> Links { get; } = new List<BarItemLink>();

        public string Caption { get => caption; set { caption = value ?? ""; Update(); } }
        public bool Enabled { get => enabled; set { enabled = value; Update(); } }
        public BarItemVisibility Visibility { get => visibility; set { visibility = value; Update(); } }

        public event ItemClickEventHandler ItemClick;

        public void PerformClick()
        {
            if (enabled) ItemClick?.Invoke(this, new ItemClickEventArgs(this));
        }

        private void Update() { foreach (var link in Links) link.Update(); }
    }

    public class BarButtonItem : BarItem
    {
    }

    public class BarManagerItems : CollectionBase, IEnumerable<BarItem>
    {
        public BarItem this[int index] => (BarItem)List[index];
        public int Add(BarItem item) => List.Add(item);
        public bool Contains(BarItem item) => List.Contains(item);

        public new IEnumerator<BarItem> GetEnumerator() => InnerList.Cast<BarItem>().GetEnumerator();
        IEnumerator<BarItem> IEnumerable<BarItem>.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// Carries only the item here, while DevExpress's ItemClickEventArgs also gives the link that
    /// was clicked.
    /// </summary>
    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);
}

namespace DevExpress.XtraBars.Alerter
{
    /// <summary>Stand-in for DevExpress.XtraBars.Alerter.AlertFormLocation: where alert windows appear.</summary>
    public enum AlertFormLocation { TopLeft, TopRight, BottomLeft, BottomRight }
}

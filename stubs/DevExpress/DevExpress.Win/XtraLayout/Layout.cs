// Stand-in for DevExpress.XtraLayout (DevExpress WinForms): LayoutControl is a panel that places the
// controls of its items. Items of a group stand one under another, an item inserted to the right or
// left of another shares its row, and consecutive button items share a row. A row holding a grid,
// tree, list, memo, panel or group (or only empty space) takes a share of the height left over; an
// item's caption is painted left of its control, a group's caption above its items.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.ButtonsPanelControl;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout.Utils
{
    public enum InsertType { Left, Right, Top, Bottom }
    public enum LayoutVisibility { Always, Never, OnlyInCustomization, OnlyInRuntime }
}

namespace DevExpress.XtraLayout
{
    public abstract class BaseLayoutItem : Component
    {
        private string text = "";
        private LayoutVisibility visibility;
        private bool enabled = true;

        public string Name { get; set; } = "";
        public object Tag { get; set; }
        /// <summary>
        /// ToolTip and Image are only stored here, and nothing in this layout control shows them.
        /// DevExpress shows the tooltip on hover and the image beside the item's caption.
        /// </summary>
        public string ToolTip { get; set; }
        public Image Image { get; set; }
        public bool Enabled { get => enabled; set { enabled = value; OnEnabledChanged(); } }
        public bool TextVisible { get; set; } = true;
        /// <summary>
        /// Only the height of MinSize is used here, as a floor in MinHeight and PlaceItem; its
        /// width is ignored, whereas DevExpress honours both.
        /// </summary>
        public Size MinSize { get; set; }

        public string Text { get => text; set { text = value ?? ""; Invalidate(); } }

        public LayoutVisibility Visibility
        {
            get => visibility;
            set
            {
                visibility = value;
                OnVisibilityChanged();
                Owner?.PerformLayout();
            }
        }

        /// <summary>Shown at run time; false is the same as Visibility Never.</summary>
        public bool Visible
        {
            get => visibility != LayoutVisibility.Never && visibility != LayoutVisibility.OnlyInCustomization;
            set => Visibility = value ? LayoutVisibility.Always : LayoutVisibility.Never;
        }

        /// <summary>Where the item was last placed in its layout control.</summary>
        public Rectangle Bounds { get; internal set; }
        public Point Location => Bounds.Location;

        public LayoutControlGroup Parent { get; internal set; }
        internal LayoutControl OwnerControl { get; set; }
        public LayoutControl Owner => OwnerControl ?? Parent?.Owner;

        protected virtual void OnVisibilityChanged() { }
        protected virtual void OnEnabledChanged() { }
        protected void Invalidate() => Owner?.Invalidate();
    }

    public class LayoutControlItem : BaseLayoutItem
    {
        private Control control;

        public Control Control
        {
            get => control;
            set
            {
                control = value;
                var owner = Owner;
                if (value != null && owner != null && value.Parent != owner) owner.Controls.Add(value);
                owner?.PerformLayout();
            }
        }

        protected override void OnVisibilityChanged()
        {
            if (control != null) control.Visible = Visible;
        }

        protected override void OnEnabledChanged()
        {
            if (control != null) control.Enabled = Enabled;
        }
    }

    public class EmptySpaceItem : BaseLayoutItem
    {
        public EmptySpaceItem() { TextVisible = false; }
    }

    public class LayoutControlGroup : BaseLayoutItem
    {
        /// <summary>Rows of items, each a list placed left to right.</summary>
        internal readonly List<List<BaseLayoutItem>> Rows = new List<List<BaseLayoutItem>>();

        public LayoutControlGroup()
        {
            Items = new LayoutGroupItemCollection(this);
        }

        public LayoutGroupItemCollection Items { get; }
        public bool GroupBordersVisible { get; set; } = true;
        /// <summary>
        /// Stored only; the layout here ignores it. DevExpress uses it to keep indents in a group
        /// whose borders are hidden.
        /// </summary>
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        public BaseButtonCollection CustomHeaderButtons { get; } = new BaseButtonCollection();

        public BaseLayoutItem AddItem(BaseLayoutItem item) => AddItem(item, null, InsertType.Bottom);

        /// <summary>Adds the item beside (Left/Right) or above/below (Top/Bottom) another item of the group.</summary>
        public BaseLayoutItem AddItem(BaseLayoutItem item, BaseLayoutItem baseItem, InsertType insertType)
        {
            Items.AddWithoutRow(item);
            var row = baseItem == null ? null : Rows.FirstOrDefault(r => r.Contains(baseItem));
            if (row == null)
                Rows.Add(new List<BaseLayoutItem> { item });
            else if (insertType == InsertType.Right)
                row.Insert(row.IndexOf(baseItem) + 1, item);
            else if (insertType == InsertType.Left)
                row.Insert(row.IndexOf(baseItem), item);
            else
                Rows.Insert(Rows.IndexOf(row) + (insertType == InsertType.Bottom ? 1 : 0), new List<BaseLayoutItem> { item });
            Owner?.PerformLayout();
            return item;
        }

        /// <summary>Items added without a place go in a row of their own, except that consecutive buttons share one.</summary>
        internal void AppendRow(BaseLayoutItem item)
        {
            var last = Rows.LastOrDefault();
            if (last != null && IsButton(item) && last.All(IsButton)) last.Add(item);
            else Rows.Add(new List<BaseLayoutItem> { item });
        }

        private static bool IsButton(BaseLayoutItem item) => item is LayoutControlItem i && i.Control is ButtonBase && !(i.Control is CheckBox || i.Control is RadioButton);
    }

    public class LayoutGroupItemCollection : CollectionBase, IEnumerable<BaseLayoutItem>
    {
        private readonly LayoutControlGroup group;
        private bool placed;

        internal LayoutGroupItemCollection(LayoutControlGroup group) { this.group = group; }

        public BaseLayoutItem this[int index] => (BaseLayoutItem)List[index];
        public void AddRange(BaseLayoutItem[] items) { foreach (var i in items) List.Add(i); }

        internal void AddWithoutRow(BaseLayoutItem item)
        {
            placed = true;
            try { if (!List.Contains(item)) List.Add(item); }
            finally { placed = false; }
        }

        protected override void OnInsertComplete(int index, object value)
        {
            var item = (BaseLayoutItem)value;
            item.Parent = group;
            if (!placed) group.AppendRow(item);
            if (item is LayoutControlItem i && i.Control != null && group.Owner != null && i.Control.Parent != group.Owner) group.Owner.Controls.Add(i.Control);
            group.Owner?.PerformLayout();
        }

        protected override void OnClearComplete()
        {
            group.Rows.Clear();
            group.Owner?.PerformLayout();
        }

        public new IEnumerator<BaseLayoutItem> GetEnumerator() => InnerList.Cast<BaseLayoutItem>().GetEnumerator();
        IEnumerator<BaseLayoutItem> IEnumerable<BaseLayoutItem>.GetEnumerator() => GetEnumerator();
    }

    public class LayoutControl : Panel
    {
        private const int Spacing = 4;
        private const int CaptionHeight = 20;
        private LayoutControlGroup root;
        private bool placing;
        private readonly List<(Rectangle Bounds, string Text, bool Border)> painted = new List<(Rectangle, string, bool)>();
        private readonly Dictionary<Control, int> naturalHeights = new Dictionary<Control, int>();

        public LayoutControl()
        {
            AutoScroll = true;
            Root = new LayoutControlGroup { Name = "Root", GroupBordersVisible = false, TextVisible = false };
        }

        /// <summary>The outermost group; every item placed belongs to it or to a group inside it.</summary>
        public LayoutControlGroup Root
        {
            get => root;
            set
            {
                if (root != null) root.OwnerControl = null;
                root = value;
                if (root != null)
                {
                    root.OwnerControl = this;
                    foreach (var item in AllItems(root).OfType<LayoutControlItem>())
                        if (item.Control != null && item.Control.Parent != this) Controls.Add(item.Control);
                }
                PerformLayout();
            }
        }

        public BaseLayoutItem GetItemByControl(Control control) => AllItems(root).OfType<LayoutControlItem>().FirstOrDefault(i => i.Control == control);

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (root == null || placing) return;
            placing = true;
            try { PlaceAll(); }
            finally { placing = false; }
        }

        private void PlaceAll()
        {
            painted.Clear();
            var area = new Rectangle(Spacing, Spacing, Math.Max(0, ClientSize.Width - 2 * Spacing), Math.Max(0, ClientSize.Height - 2 * Spacing));
            var needed = MinHeight(root);
            if (needed > area.Height)
            {
                area.Width = Math.Max(0, area.Width - SystemInformation.VerticalScrollBarWidth);
                area.Height = needed;
            }
            area.Offset(AutoScrollPosition);
            Place(root, area);
            var scroll = new Size(0, needed + 2 * Spacing);
            if (AutoScrollMinSize != scroll) AutoScrollMinSize = scroll;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var brush = new SolidBrush(ForeColor))
            using (var pen = new Pen(SystemColors.ControlDark))
                foreach (var p in painted)
                {
                    if (p.Border) e.Graphics.DrawRectangle(pen, p.Bounds);
                    else TextRenderer.DrawText(e.Graphics, p.Text, Font, p.Bounds, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.Left);
                }
        }

        private static IEnumerable<BaseLayoutItem> AllItems(LayoutControlGroup group)
        {
            if (group == null) yield break;
            foreach (var item in group.Items)
            {
                yield return item;
                if (item is LayoutControlGroup child)
                    foreach (var inner in AllItems(child)) yield return inner;
            }
        }

        private static bool Shown(BaseLayoutItem item) => item.Visible;

        private List<List<BaseLayoutItem>> ShownRows(LayoutControlGroup group)
            => group.Rows.Select(r => r.Where(Shown).ToList()).Where(r => r.Count > 0).ToList();

        private bool HasBorder(LayoutControlGroup group) => group != root && group.GroupBordersVisible;
        private bool HasCaption(LayoutControlGroup group) => HasBorder(group) && group.TextVisible && group.Text.Length > 0;

        /// <summary>A row that takes a share of the spare height.</summary>
        private bool Stretches(List<BaseLayoutItem> row) => row.All(i => i is EmptySpaceItem) || row.Any(Stretches);

        private bool Stretches(BaseLayoutItem item)
        {
            if (item is LayoutControlGroup group) return ShownRows(group).Any(Stretches);
            if (!(item is LayoutControlItem i) || i.Control == null) return false;
            var c = i.Control;
            return c is DataGridView || c is TreeView || c is ListView || c is ListBox || c is TabControl || c is Panel || c is GroupBox
                || c is UserControl || c is PictureBox || c is TextBoxBase t && t.Multiline;
        }

        private int NaturalHeight(Control control)
        {
            if (!naturalHeights.TryGetValue(control, out var height))
            {
                height = control is ButtonBase ? Math.Max(control.Height, control.GetPreferredSize(Size.Empty).Height) : control.Height;
                naturalHeights[control] = height;
            }
            return height;
        }

        private int MinHeight(BaseLayoutItem item)
        {
            switch (item)
            {
                case LayoutControlGroup group:
                    var rows = ShownRows(group);
                    var inner = rows.Sum(r => r.Max(MinHeight)) + Math.Max(0, rows.Count - 1) * Spacing;
                    return inner + (HasBorder(group) ? 2 * Spacing + (HasCaption(group) ? CaptionHeight : Spacing) : 0);
                case LayoutControlItem i when i.Control != null:
                    // A stretching control counts as 80 px tall here, whatever its own height.
                    // Spare height is then added on top of that in Place.
                    var natural = Stretches(i) ? 80 : NaturalHeight(i.Control);
                    return Math.Max(natural, i.MinSize.Height);
                default:
                    return Math.Max(0, item.MinSize.Height);
            }
        }

        private void Place(LayoutControlGroup group, Rectangle bounds)
        {
            group.Bounds = bounds;
            if (HasBorder(group))
            {
                painted.Add((bounds, null, true));
                // The group frame and caption are painted later in OnPaint as a plain rectangle
                // and plain text, not in the skinned style DevExpress draws.
                if (HasCaption(group)) painted.Add((new Rectangle(bounds.X + Spacing, bounds.Y, bounds.Width - 2 * Spacing, CaptionHeight), group.Text, false));
                var top = HasCaption(group) ? CaptionHeight : Spacing;
                bounds = new Rectangle(bounds.X + Spacing, bounds.Y + top, bounds.Width - 2 * Spacing, bounds.Height - top - Spacing);
            }

            var rows = ShownRows(group);
            var heights = rows.Select(r => r.Max(MinHeight)).ToList();
            var stretching = rows.Select(Stretches).ToList();
            var spare = bounds.Height - heights.Sum() - Math.Max(0, rows.Count - 1) * Spacing;
            var shares = stretching.Count(s => s);
            // Spare height is split evenly among stretching rows by integer division. For example,
            // 250 px spare over 3 stretching rows gives 83 px each, leaving 1 px unused.
            // DevExpress distributes height by the items' size constraints instead.
            if (spare > 0 && shares > 0)
                for (var r = 0; r < rows.Count; r++)
                    if (stretching[r]) heights[r] += spare / shares;

            var labelWidth = LabelWidth(group);
            var y = bounds.Y;
            for (var r = 0; r < rows.Count; r++)
            {
                var row = rows[r];
                // Each item of a row gets an equal share of the width. For example, 400 px with
                // two items gives (400 - 4) / 2 = 198 px each. DevExpress sizes items by their own
                // widths and constraints.
                var width = (bounds.Width - (row.Count - 1) * Spacing) / row.Count;
                for (var k = 0; k < row.Count; k++)
                {
                    var cell = new Rectangle(bounds.X + k * (width + Spacing), y, width, heights[r]);
                    if (row[k] is LayoutControlGroup child) Place(child, cell);
                    else PlaceItem(row[k], cell, row.Count == 1 ? labelWidth : -1);
                }
                y += heights[r] + Spacing;
            }

            foreach (var hidden in group.Items.Where(i => !Shown(i)).OfType<LayoutControlItem>())
                if (hidden.Control != null) hidden.Control.Visible = false;
        }

        /// <summary>Captions of single-item rows in a group line up at the widest one.</summary>
        private int LabelWidth(LayoutControlGroup group)
        {
            var texts = ShownRows(group).Where(r => r.Count == 1).Select(r => r[0]).OfType<LayoutControlItem>()
                .Where(HasLabel).Select(i => TextRenderer.MeasureText(i.Text, Font).Width).ToList();
            return texts.Count == 0 ? 0 : texts.Max() + 6;
        }

        private static bool HasLabel(LayoutControlItem item) => item.TextVisible && item.Text.Length > 0 && item.Control != null;

        private void PlaceItem(BaseLayoutItem item, Rectangle cell, int labelWidth)
        {
            item.Bounds = cell;
            if (!(item is LayoutControlItem i) || i.Control == null) return;
            var controlBounds = cell;
            if (HasLabel(i))
            {
                var width = labelWidth >= 0 ? labelWidth : TextRenderer.MeasureText(i.Text, Font).Width + 6;
                var labelHeight = Stretches(i) ? CaptionHeight : Math.Min(cell.Height, Math.Max(CaptionHeight, NaturalHeight(i.Control)));
                painted.Add((new Rectangle(cell.X, cell.Y, width, labelHeight), i.Text, false));
                controlBounds = new Rectangle(cell.X + width, cell.Y, Math.Max(0, cell.Width - width), cell.Height);
            }
            if (!Stretches(i)) controlBounds.Height = Math.Min(controlBounds.Height, Math.Max(NaturalHeight(i.Control), i.MinSize.Height));
            if (i.Control.Parent != this) Controls.Add(i.Control);
            i.Control.Bounds = controlBounds;
            i.Control.Visible = true;
        }
    }
}

namespace DevExpress.XtraEditors.ButtonsPanelControl
{
    /// <summary>Stand-in for the header buttons of a layout group; kept as set, not drawn.</summary>
    public class GroupBoxButton
    {
        public string Caption { get; set; }
        public GroupBoxButtonImageOptions ImageOptions { get; } = new GroupBoxButtonImageOptions();
        public ButtonProperties Properties { get; } = new ButtonProperties();
    }

    public class GroupBoxButtonImageOptions
    {
        public int ImageIndex { get; set; } = -1;
    }

    public class ButtonProperties
    {
        public bool Enabled { get; set; } = true;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public class BaseButtonCollection : List<GroupBoxButton>
    {
    }
}

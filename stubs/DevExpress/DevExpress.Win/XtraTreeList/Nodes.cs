// Stand-in for the DevExpress.XtraTreeList nodes, columns, options and event arguments (DevExpress
// WinForms). A TreeListNode keeps its cell values by field name and is shown by a TreeNode.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private CheckState checkState;
        private bool visible = true;

        /// <summary>A node that belongs to no tree list yet.</summary>
        public TreeListNode() : this(-1, null) { }

        internal TreeListNode(int id, TreeList treeList)
        {
            Id = id;
            TreeList = treeList;
            TreeNode = new TreeNode { Tag = this };
            Nodes = new TreeListNodes(treeList, this);
        }

        internal TreeNode TreeNode { get; }
        internal object DataRecord { get; set; }

        internal TreeList TreeList { get; }
        internal TreeListNodes Owner => ParentNode?.Nodes ?? TreeList?.Nodes;

        public int Id { get; }
        public object Tag { get; set; }
        public TreeListNodes Nodes { get; }
        public TreeListNode ParentNode { get; internal set; }

        public object this[object columnID] { get => GetValue(columnID); set => SetValue(columnID, value); }

        /// <summary>The cell value for a column, its field name or its index.</summary>
        public object GetValue(object columnID) => values.TryGetValue(FieldOf(columnID) ?? "", out var value) ? value : null;

        public void SetValue(object columnID, object value)
        {
            SetValueQuiet(FieldOf(columnID), value);
            UpdateText();
        }

        internal void SetValueQuiet(string fieldName, object value)
        {
            if (fieldName != null) values[fieldName] = value;
        }

        public string GetDisplayText(object columnID)
        {
            var value = GetValue(columnID);
            return value == null || value is DBNull ? "" : value.ToString();
        }

        public TreeListNode RootNode { get { var n = this; while (n.ParentNode != null) n = n.ParentNode; return n; } }
        public int Level => ParentNode == null ? 0 : ParentNode.Level + 1;
        /// <summary>Whether the node lies below the given node, at any level.</summary>
        public bool HasAsParent(TreeListNode parentNode) { for (var n = ParentNode; n != null; n = n.ParentNode) if (n == parentNode) return true; return false; }
        public bool HasChildren => Nodes.Count > 0;
        public TreeListNode FirstNode => Nodes.FirstNode;

        public TreeListNode NextNode { get { var i = Owner?.IndexOf(this) ?? -1; return i >= 0 && i + 1 < Owner.Count ? Owner[i + 1] : null; } }

        /// <summary>The next node in display order, skipping hidden nodes and the children of collapsed ones.</summary>
        public TreeListNode NextVisibleNode
        {
            get
            {
                if (Expanded && visible)
                {
                    var child = Nodes.FirstOrDefault(n => n.visible);
                    if (child != null) return child;
                }
                for (var n = this; n != null; n = n.ParentNode)
                {
                    for (var s = n.NextNode; s != null; s = s.NextNode)
                        if (s.visible) return s;
                }
                return null;
            }
        }

        public int VisibleIndex => TreeList?.VisibleNodes().ToList().IndexOf(this) ?? -1;

        public CheckState CheckState
        {
            get => checkState;
            set
            {
                checkState = value;
                // A TreeView box has only two states, so an indeterminate CheckState is kept in
                // the field but drawn as an unchecked box, whereas DevExpress can draw a third,
                // indeterminate state.
                if (TreeList == null) TreeNode.Checked = value == CheckState.Checked;
                else TreeList.Quietly(() => TreeNode.Checked = value == CheckState.Checked);
            }
        }

        public bool Checked { get => checkState == CheckState.Checked; set => CheckState = value ? CheckState.Checked : CheckState.Unchecked; }

        internal void CheckStateFromView(bool isChecked) => checkState = isChecked ? CheckState.Checked : CheckState.Unchecked;

        public bool Expanded
        {
            get => TreeNode.IsExpanded;
            set { if (value) TreeNode.Expand(); else TreeNode.Collapse(); }
        }

        public bool Selected
        {
            get => TreeList?.FocusedNode == this;
            set { if (value && TreeList != null) TreeList.FocusedNode = this; }
        }

        /// <summary>A hidden node is taken out of the tree view and put back where it was when shown again.</summary>
        public bool Visible
        {
            get => visible;
            set
            {
                if (visible == value) return;
                visible = value;
                if (TreeList == null) return;
                var collection = ParentNode?.TreeNode.Nodes ?? TreeList.TreeNodes;
                TreeList.Quietly(() =>
                {
                    if (!value) TreeNode.Remove();
                    else collection.Insert(Owner.TakeWhile(n => n != this).Count(n => n.visible), TreeNode);
                });
            }
        }

        public int StateImageIndex
        {
            get => stateImageIndex;
            set
            {
                stateImageIndex = value;
                ShowImage(value);
            }
        }

        private int stateImageIndex = -1;

        public int ImageIndex
        {
            get => imageIndex;
            set
            {
                imageIndex = value;
                ShowImage(value);
            }
        }

        private int imageIndex = -1;

        /// <summary>
        /// StateImageIndex and ImageIndex both land in the TreeNode's single image slot, so
        /// whichever was set last is the one shown; DevExpress draws the state image and the select
        /// image as two separate images.
        /// </summary>
        internal void ShowImage(int index)
        {
            if (index < 0) return;
            TreeNode.ImageIndex = index;
            TreeNode.SelectedImageIndex = index;
        }

        /// <summary>Checks the node and all nodes under it.</summary>
        public void CheckAll()
        {
            Checked = true;
            foreach (var child in Nodes) child.CheckAll();
        }

        public void ExpandAll() => TreeNode.ExpandAll();

        public void Remove() => Owner?.Remove(this);

        /// <summary>The node text: its visible column values in display order, or its first value.</summary>
        internal void UpdateText()
        {
            if (TreeList == null) return;
            var columns = TreeList.Columns.VisibleColumns.ToList();
            var parts = columns.Count > 0
                ? columns.Select(c => GetDisplayText(c.FieldName))
                : TreeList.Columns.Count > 0 ? new[] { GetDisplayText(TreeList.Columns[0].FieldName) } : new string[0];
            TreeNode.Text = string.Join(" ", parts.Where(p => p.Length > 0));
        }

        private string FieldOf(object columnID)
        {
            switch (columnID)
            {
                case TreeListColumn column: return column.FieldName;
                case string name: return name;
                case int index: return index >= 0 && index < TreeList.Columns.Count ? TreeList.Columns[index].FieldName : null;
                default: return columnID?.ToString();
            }
        }
    }

    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        private readonly List<TreeListNode> nodes = new List<TreeListNode>();
        private readonly TreeList treeList;

        internal TreeListNodes(TreeList treeList, TreeListNode parentNode)
        {
            this.treeList = treeList;
            ParentNode = parentNode;
        }

        internal TreeListNode ParentNode { get; }
        public int Count => nodes.Count;
        public TreeListNode this[int index] => nodes[index];
        public TreeListNode FirstNode => nodes.Count > 0 ? nodes[0] : null;

        public int IndexOf(TreeListNode node) => nodes.IndexOf(node);

        /// <summary>Appends a node for the data; a node taken out of its parent's nodes is put back here instead.</summary>
        public TreeListNode Add(object nodeData)
        {
            if (!(nodeData is TreeListNode node) || node.TreeList != treeList || node.ParentNode != null || treeList.Nodes.nodes.Contains(node))
                return treeList.AppendNode(nodeData, ParentNode);
            Attach(node);
            return node;
        }

        internal void Attach(TreeListNode node)
        {
            nodes.Add(node);
            node.ParentNode = ParentNode;
            var target = ParentNode?.TreeNode.Nodes ?? treeList.TreeNodes;
            if (node.Visible) treeList.Quietly(() => target.Add(node.TreeNode));
        }

        public void Remove(TreeListNode node)
        {
            if (!nodes.Remove(node)) return;
            treeList.OnNodeRemoved(node);
            treeList.Quietly(() => node.TreeNode.Remove());
            node.ParentNode = null;
        }

        public void Clear()
        {
            foreach (var node in nodes.ToList()) Remove(node);
        }

        public IEnumerator<TreeListNode> GetEnumerator() => nodes.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn
    {
        private string fieldName = "";
        private string caption;
        private bool visible;
        private int visibleIndex = -1;

        internal TreeList TreeList { get; set; }

        public string Name { get; set; } = "";
        public string FieldName { get => fieldName; set { fieldName = value ?? ""; Changed(); } }
        public string Caption { get => caption ?? FieldName; set => caption = value; }
        public string CustomizationCaption { get; set; }
        /// <summary>
        /// Width is only stored: the nodes show all visible values as one TreeView label, with no
        /// column layout or headers, while DevExpress draws the column at this width.
        /// </summary>
        public int Width { get; set; }

        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();

        public bool Visible
        {
            get => visible;
            set
            {
                visible = value;
                if (value && visibleIndex < 0) visibleIndex = TreeList?.Columns.VisibleColumns.Count() ?? 0;
                if (!value) visibleIndex = -1;
                Changed();
            }
        }

        public int VisibleIndex
        {
            get => visibleIndex;
            set
            {
                visibleIndex = value;
                visible = value >= 0;
                Changed();
            }
        }

        private void Changed() => TreeList?.OnColumnsChanged();

        public override string ToString() => Caption;
    }

    public class TreeListOptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowSort { get; set; } = true;

        public bool ReadOnly { get; set; }
    }

    public class TreeListColumnCollection : IEnumerable<TreeListColumn>
    {
        private readonly List<TreeListColumn> columns = new List<TreeListColumn>();
        private readonly TreeList treeList;

        internal TreeListColumnCollection(TreeList treeList) { this.treeList = treeList; }

        public int Count => columns.Count;
        public TreeListColumn this[int index] => columns[index];
        public TreeListColumn this[string fieldName] => ColumnByFieldName(fieldName);

        internal IEnumerable<TreeListColumn> VisibleColumns => columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex);

        public TreeListColumn Add(TreeListColumn column)
        {
            column.TreeList = treeList;
            columns.Add(column);
            treeList.OnColumnsChanged();
            return column;
        }

        public void AddRange(TreeListColumn[] range) { foreach (var c in range) Add(c); }

        public void Remove(TreeListColumn column)
        {
            if (!columns.Remove(column)) return;
            column.TreeList = null;
            treeList.OnColumnsChanged();
        }

        public void Clear()
        {
            foreach (var c in columns) c.TreeList = null;
            columns.Clear();
            treeList.OnColumnsChanged();
        }

        public TreeListColumn ColumnByFieldName(string fieldName) => columns.FirstOrDefault(c => string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase));

        public IEnumerator<TreeListColumn> GetEnumerator() => columns.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool PopulateServiceColumns { get; set; }
        public bool AutoSelectAllInEditor { get; set; } = true;
    }

    public class TreeListOptionsView
    {
        private readonly TreeList treeList;
        private bool showCheckBoxes;

        internal TreeListOptionsView(TreeList treeList) { this.treeList = treeList; }

        public bool ShowCheckBoxes { get => showCheckBoxes; set { showCheckBoxes = value; treeList.ApplyOptions(); } }
    }

    public class TreeListOptionsSelection
    {
        public bool EnableAppearanceFocusedRow { get; set; } = true;
    }

    public class TreeListAppearanceCollection
    {
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();

        public int ImageIndent { get; set; }
    }

    public class TreeListHitInfo
    {
        public TreeListNode Node { get; set; }
        public TreeListColumn Column { get; set; }
        public HitInfoType HitInfoType { get; set; }
    }

    public class TreeListMultiSelection : IEnumerable<TreeListNode>
    {
        private readonly List<TreeListNode> nodes;
        internal TreeListMultiSelection(IEnumerable<TreeListNode> nodes) { this.nodes = nodes.ToList(); }
        public int Count => nodes.Count;
        public TreeListNode this[int index] => nodes[index];
        public IEnumerator<TreeListNode> GetEnumerator() => nodes.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; }
    }

    public class GetStateImageEventArgs : NodeEventArgs
    {
        public GetStateImageEventArgs(TreeListNode node) : base(node) { }
        public int NodeImageIndex { get; set; }
    }

    public delegate void GetStateImageEventHandler(object sender, GetStateImageEventArgs e);
}

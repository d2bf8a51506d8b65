// Stand-in for DevExpress.XtraTreeList (DevExpress WinForms) over a TreeView: TreeList holds
// TreeListNode objects, each shown by a TreeNode whose text is its visible column values. Nodes are
// appended by code (unbound) or built from DataSource with KeyFieldName/ParentFieldName. State
// images come from GetStateImage and show as the node images; check boxes are the TreeView's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public enum HitInfoType { None, Empty, Cell, Button, StateImage, SelectImage, Check, Column, ColumnEdge, RowIndicator, Row, BehindColumn }

    public partial class TreeList : TreeView
    {
        private object dataSource;
        private object stateImageList;
        private int nextId;
        private int updateCount;
        private bool syncing;
        private TreeListNode focusedNode;

        public TreeList()
        {
            HideSelection = false;
            Columns = new TreeListColumnCollection(this);
            Nodes = new TreeListNodes(this, null);
            OptionsView = new TreeListOptionsView(this);
        }

        public TreeListColumnCollection Columns { get; }
        public new TreeListNodes Nodes { get; }

        /// <summary>The tree view's own node collection, which shows the root nodes.</summary>
        internal TreeNodeCollection TreeNodes => base.Nodes;
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsView OptionsView { get; }
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public TreeListAppearanceCollection Appearance { get; } = new TreeListAppearanceCollection();
        public string KeyFieldName { get; set; } = "ID";
        public string ParentFieldName { get; set; } = "ParentID";
        public string CheckBoxFieldName { get; set; } = "";

        public bool UseEmbeddedNavigator { get; set; }
        public TreeListColumn FocusedColumn { get; set; }

        /// <summary>The images GetStateImage picks from (an ImageCollection or ImageList); shown as the node images.</summary>
        public new object StateImageList
        {
            get => stateImageList;
            set
            {
                stateImageList = value;
                ImageList = value is ImageCollection images ? images.List : value as ImageList;
            }
        }

        /// <summary>Rows shown as nodes: KeyFieldName identifies a row, ParentFieldName names its parent's key.</summary>
        public object DataSource
        {
            get => dataSource;
            set
            {
                dataSource = value;
                // The setter reads the rows into nodes once; DevExpress also follows the list's
                // change notifications and updates the nodes as the list changes.
                RefreshDataSource();
            }
        }

        /// <summary>The focused node; null after moving past the last visible node.</summary>
        public TreeListNode FocusedNode
        {
            get => focusedNode;
            set
            {
                focusedNode = value;
                Quietly(() => SelectedNode = value?.TreeNode.TreeView == this ? value.TreeNode : null);
            }
        }

        /// <summary>The selected nodes; a tree view selects one, the focused node.</summary>
        public TreeListMultiSelection Selection => new TreeListMultiSelection(FocusedNode == null ? new TreeListNode[0] : new[] { FocusedNode });

        public int AllNodesCount => GetNodeList().Count;

        public event GetStateImageEventHandler GetStateImage;

        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode) => AppendNode(nodeData, parentNode, null);

        /// <summary>Adds a node under the parent (a root node for null); nodeData is an array of column values or a row.</summary>
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode, object tag)
        {
            var node = new TreeListNode(nextId++, this) { Tag = tag };
            if (nodeData is object[] values)
            {
                for (var i = 0; i < values.Length && i < Columns.Count; i++) node.SetValueQuiet(Columns[i].FieldName, values[i]);
            }
            else if (nodeData is DataRow row)
            {
                foreach (DataColumn column in row.Table.Columns) node.SetValueQuiet(column.ColumnName, row[column]);
            }
            (parentNode?.Nodes ?? Nodes).Attach(node);
            node.UpdateText();
            if (updateCount == 0) RaiseGetStateImage(node);
            return node;
        }

        public void BeginUnboundLoad() => BeginUpdate();
        public void EndUnboundLoad() => EndUpdate();

        public new void BeginUpdate()
        {
            updateCount++;
            base.BeginUpdate();
        }

        public new void EndUpdate()
        {
            base.EndUpdate();
            if (updateCount > 0 && --updateCount == 0) RefreshStateImages(GetNodeList());
        }

        public void ClearNodes() => Nodes.Clear();

        internal void OnNodeRemoved(TreeListNode node)
        {
            for (var n = focusedNode; n != null; n = n.ParentNode)
                if (n == node) { focusedNode = null; break; }
        }

        public void DeleteNode(TreeListNode node)
        {
            if (node == null) return;
            (node.ParentNode?.Nodes ?? Nodes).Remove(node);
        }

        /// <summary>Moves the node under the destination (to the roots for null).</summary>
        public bool MoveNode(TreeListNode sourceNode, TreeListNode destinationNode)
        {
            if (sourceNode == null || sourceNode == destinationNode) return false;
            for (var p = destinationNode; p != null; p = p.ParentNode) if (p == sourceNode) return false;
            (sourceNode.ParentNode?.Nodes ?? Nodes).Remove(sourceNode);
            (destinationNode?.Nodes ?? Nodes).Attach(sourceNode);
            return true;
        }

        /// <summary>All nodes, depth first.</summary>
        public List<TreeListNode> GetNodeList()
        {
            var list = new List<TreeListNode>();
            void Walk(TreeListNodes nodes) { foreach (var n in nodes) { list.Add(n); Walk(n.Nodes); } }
            Walk(Nodes);
            return list;
        }

        public List<TreeListNode> GetAllCheckedNodes() => GetNodeList().Where(n => n.Checked).ToList();

        public TreeListNode FindNodeByFieldValue(string fieldName, object cellValue) => GetNodeList().FirstOrDefault(n => ValuesEqual(n.GetValue(fieldName), cellValue));

        public TreeListNode GetNodeByVisibleIndex(int visibleIndex)
        {
            var visible = VisibleNodes().ToList();
            return visibleIndex >= 0 && visibleIndex < visible.Count ? visible[visibleIndex] : null;
        }

        internal IEnumerable<TreeListNode> VisibleNodes()
        {
            for (var n = Nodes.FirstNode; n != null; n = n.NextVisibleNode) yield return n;
        }

        /// <summary>The node's indent in pixels (its level times the tree indent).</summary>
        public int GetNodeIndent(TreeListNode node) => node == null ? 0 : node.Level * Indent;

        /// <summary>The row a node stands for (a DataRowView for a DataTable); for an appended (unbound) node, its cell values in column order, as DevExpress gives them (not its Tag).</summary>
        public object GetDataRecordByNode(TreeListNode node) => node == null ? null : node.DataRecord ?? Columns.Select(c => node.GetValue(c)).ToArray();

        public TreeListHitInfo CalcHitInfo(Point point)
        {
            var hit = HitTest(point);
            var info = new TreeListHitInfo { Node = hit.Node?.Tag as TreeListNode };
            info.Column = info.Node == null ? null : Columns.VisibleColumns.FirstOrDefault();
            switch (hit.Location)
            {
                case TreeViewHitTestLocations.Image: info.HitInfoType = HitInfoType.StateImage; break;
                case TreeViewHitTestLocations.StateImage: info.HitInfoType = HitInfoType.Check; break;
                case TreeViewHitTestLocations.PlusMinus: info.HitInfoType = HitInfoType.Button; break;
                case TreeViewHitTestLocations.Label:
                case TreeViewHitTestLocations.RightOfLabel: info.HitInfoType = HitInfoType.Cell; break;
                case TreeViewHitTestLocations.Indent: info.HitInfoType = HitInfoType.Row; break;
                default: info.HitInfoType = hit.Node == null ? HitInfoType.Empty : HitInfoType.None; break;
            }
            return info;
        }

        public void SetFocusedNode(TreeListNode node) => FocusedNode = node;

        public void SetFocusedNodeAndColumn(TreeListNode node, TreeListColumn column)
        {
            FocusedNode = node;
            FocusedColumn = column;
        }

        public void ExpandToLevel(int level)
        {
            foreach (var node in GetNodeList()) if (node.Level <= level) node.Expanded = true;
        }

        public void CheckAll() { foreach (var n in GetNodeList()) n.Checked = true; }
        public void UncheckAll() { foreach (var n in GetNodeList()) n.Checked = false; }

        public void MoveFirst() => FocusedNode = Nodes.FirstNode;

        public void MoveNextVisible() => FocusedNode = FocusedNode?.NextVisibleNode;

        public void BestFitRows() { }
        /// <summary>
        /// ShowEditor and CloseEditor edit the selected TreeNode's label text, not a cell:
        /// DevExpress opens and closes an in-place editor for the focused node's focused column.
        /// </summary>
        public void ShowEditor() => SelectedNode?.BeginEdit();
        public void CloseEditor() => SelectedNode?.EndEdit(false);

        /// <summary>
        /// Always true here, with no editor to validate; DevExpress validates the active editor's
        /// value and returns false when it is invalid.
        /// </summary>
        public bool DoValidate() => true;

        public void RefreshNode(TreeListNode node)
        {
            if (node == null) return;
            node.UpdateText();
            RaiseGetStateImage(node);
        }

        /// <summary>Rebuilds the nodes from the data source.</summary>
        public void RefreshDataSource()
        {
            Nodes.Clear();
            var list = ListBindingHelper.GetList(dataSource) as IEnumerable;
            if (list == null) return;
            var rows = list.Cast<object>().ToList();
            if (Columns.Count == 0) PopulateColumns();
            BeginUpdate();
            try
            {
                var byKey = new Dictionary<object, TreeListNode>();
                var created = new List<(TreeListNode Node, object Parent)>();
                foreach (var row in rows)
                {
                    var node = new TreeListNode(nextId++, this) { DataRecord = row };
                    foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(row)) node.SetValueQuiet(property.Name, property.GetValue(row));
                    var key = node.GetValue(KeyFieldName);
                    if (key != null && !(key is DBNull) && !byKey.ContainsKey(key)) byKey[key] = node;
                    created.Add((node, node.GetValue(ParentFieldName)));
                }
                foreach (var (node, parent) in created)
                {
                    var parentNode = parent != null && byKey.TryGetValue(parent, out var p) && p != node ? p : null;
                    (parentNode?.Nodes ?? Nodes).Attach(node);
                    node.UpdateText();
                    // The check box field is read once while building nodes and nothing here
                    // writes a later check back to the row, whereas DevExpress keeps
                    // CheckBoxFieldName bound to the node's check state.
                    if (!string.IsNullOrEmpty(CheckBoxFieldName) && node.GetValue(CheckBoxFieldName) is bool check) node.Checked = check;
                }
            }
            finally { EndUpdate(); }
        }

        /// <summary>Makes a visible column for each field of the data source, the key and parent fields left out unless PopulateServiceColumns.</summary>
        private void PopulateColumns()
        {
            Columns.Clear();
            var index = 0;
            foreach (PropertyDescriptor property in ListBindingHelper.GetListItemProperties(dataSource))
            {
                var service = property.Name == KeyFieldName || property.Name == ParentFieldName;
                Columns.Add(new TreeListColumn { FieldName = property.Name, Caption = property.Name, Visible = !service || OptionsBehavior.PopulateServiceColumns, VisibleIndex = service && !OptionsBehavior.PopulateServiceColumns ? -1 : index++ });
            }
        }

        internal void RefreshStateImages(IEnumerable<TreeListNode> nodes)
        {
            foreach (var node in nodes) RaiseGetStateImage(node);
        }

        internal void RaiseGetStateImage(TreeListNode node)
        {
            if (GetStateImage == null || node.TreeNode.TreeView == null) return;
            var args = new GetStateImageEventArgs(node) { NodeImageIndex = node.StateImageIndex };
            GetStateImage(this, args);
            node.ShowImage(args.NodeImageIndex);
        }

        internal void OnColumnsChanged()
        {
            foreach (var node in GetNodeList()) node.UpdateText();
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            if (!syncing) FocusedNode = e.Node?.Tag as TreeListNode;
        }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            if (syncing || !(e.Node?.Tag is TreeListNode node)) return;
            node.CheckStateFromView(e.Node.Checked);
            RaiseGetStateImage(node);
        }

        protected override void OnAfterExpand(TreeViewEventArgs e)
        {
            base.OnAfterExpand(e);
            if (e.Node?.Tag is TreeListNode node) RefreshStateImages(new[] { node }.Concat(node.Nodes));
        }

        protected override void OnAfterCollapse(TreeViewEventArgs e)
        {
            base.OnAfterCollapse(e);
            if (e.Node?.Tag is TreeListNode node) RaiseGetStateImage(node);
        }

        /// <summary>Changes the tree view without raising the tree list's own events.</summary>
        internal void Quietly(Action action)
        {
            var was = syncing;
            syncing = true;
            try { action(); }
            finally { syncing = was; }
        }

        internal void ApplyOptions() => CheckBoxes = OptionsView.ShowCheckBoxes;

        private static bool ValuesEqual(object a, object b)
        {
            if (a is DBNull) a = null;
            if (b is DBNull) b = null;
            return Equals(a, b) || a != null && b != null && a.ToString() == b.ToString();
        }
    }
}

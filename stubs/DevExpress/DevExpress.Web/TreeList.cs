// Stand-in for ASPxTreeList of DevExpress.Web.ASPxTreeList (DevExpress ASP.NET tree list): builds its
// nodes from a flat DataSource (KeyFieldName and ParentFieldName), renders them as indented table
// rows with selection check boxes or a focus radio, and takes the selection back from the post; a page handling
// NodeUpdating/NodeDeleting gets a node's Edit (text boxes over its columns, Update/Cancel) and Delete.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DevExpress.Web.ASPxTreeList
{
    /// <summary>
    /// Builds a tree of nodes from flat rows linked by key and parent fields. It keeps the nodes,
    /// the selection, the focus and the edited node's key in view state between posts, and reads
    /// the check box and radio values back from the post. It renders the nodes as indented table
    /// rows and registers a small client script object. Binding or loading view state has to come
    /// first, because the postback commands find nodes by key in the list those steps fill.
    /// </summary>
    public enum TreeListRowKind
    {
        Data,
        Header,
        Footer,
        EditForm,
        Preview,
        GroupFooter
    }

    public class TreeListNode
    {
        private readonly ASPxTreeList _owner;

        internal TreeListNode(ASPxTreeList owner, string key, object dataItem)
        {
            _owner = owner;
            Key = key;
            DataItem = dataItem;
        }

        public string Key { get; }
        public object DataItem { get; internal set; }
        public TreeListNode ParentNode { get; internal set; }
        public List<TreeListNode> ChildNodes { get; } = new List<TreeListNode>();
        public bool HasChildren => ChildNodes.Count > 0;
        public bool Expanded { get; set; }
        public int Level => ParentNode == null ? 0 : ParentNode.Level + 1;
        internal Dictionary<string, object> Values { get; } = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public bool Selected
        {
            get { return _owner.SelectedKeys.Contains(Key); }
            set
            {
                if (value)
                    _owner.SelectedKeys.Add(Key);
                else
                    _owner.SelectedKeys.Remove(Key);
                if (_owner.SettingsSelection.Recursive)
                    ChildNodes.ForEach(child => child.Selected = value);
            }
        }

        public bool Focused => _owner.FocusedNode == this;

        public void Focus()
        {
            _owner.FocusedNodeKey = Key;
        }

        public object this[string fieldName]
        {
            get { return GetValue(fieldName); }
            set { SetValue(fieldName, value); }
        }

        /// <summary>Writes a field of the node's data item (a DataRowView's column or a property), else keeps it on the node.</summary>
        public void SetValue(string fieldName, object value)
        {
            if (DataItem is System.Data.DataRowView row && row.Row.Table.Columns.Contains(fieldName))
            {
                row.Row[fieldName] = value ?? DBNull.Value;
                return;
            }
            var property = DataItem?.GetType().GetProperty(fieldName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase);
            if (property != null && property.CanWrite)
                property.SetValue(DataItem, value);
            else
                Values[fieldName] = value;
        }

        public object GetValue(string fieldName)
        {
            object value;
            if (DataItem != null && !string.IsNullOrEmpty(fieldName))
                return ASPxTreeList.Value(DataItem, fieldName);
            return Values.TryGetValue(fieldName, out value) ? value : null;
        }

        public override string ToString()
        {
            return Key;
        }
    }

    public class TreeListDataColumn
    {
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public string Name { get; set; }
        public bool Visible { get; set; } = true;
        public int VisibleIndex { get; set; } = -1;
    }

    public class TreeListTextColumn : TreeListDataColumn
    {
    }

    public class TreeListCommandColumnCustomButton
    {
        public string ID { get; set; }
        public string Text { get; set; }
    }

    public class TreeListSettingsSelection
    {
        public bool Enabled { get; set; }
        public bool AllowSelectAll { get; set; }
        public bool Recursive { get; set; }
    }

    public class TreeListSettingsBehavior
    {
        public bool AllowFocusedNode { get; set; }
        public bool AutoExpandAllNodes { get; set; }
        public bool AllowDragDrop { get; set; }
    }

    public class TreeListHtmlRowEventArgs : EventArgs
    {
        internal TreeListHtmlRowEventArgs(TableRow row, TreeListRowKind rowKind, string nodeKey)
        {
            Row = row;
            RowKind = rowKind;
            NodeKey = nodeKey;
        }

        public TableRow Row { get; }
        public TreeListRowKind RowKind { get; }
        public string NodeKey { get; }
    }

    public class TreeListNodeDragEventArgs : EventArgs
    {
        internal TreeListNodeDragEventArgs(TreeListNode node, TreeListNode newParentNode)
        {
            Node = node;
            NewParentNode = newParentNode;
        }

        public TreeListNode Node { get; }
        public TreeListNode NewParentNode { get; }
        public bool Handled { get; set; }
    }

    public class TreeListCustomButtonCallbackEventArgs : EventArgs
    {
        internal TreeListCustomButtonCallbackEventArgs(string buttonId, string nodeKey)
        {
            ButtonID = buttonId;
            NodeKey = nodeKey;
        }

        public string ButtonID { get; }
        public string NodeKey { get; }
    }

    public delegate void TreeListHtmlRowEventHandler(object sender, TreeListHtmlRowEventArgs e);
    public delegate void TreeListNodeDragEventHandler(object sender, TreeListNodeDragEventArgs e);
    public delegate void TreeListCustomButtonCallbackEventHandler(object sender, TreeListCustomButtonCallbackEventArgs e);

    [ParseChildren(true)]
    [PersistChildren(false)]
    public class ASPxTreeList : DataBoundControl, IPostBackDataHandler, IPostBackEventHandler
    {
        private List<TreeListNode> _all = new List<TreeListNode>();
        internal readonly HashSet<string> SelectedKeys = new HashSet<string>();

        public string KeyFieldName { get; set; }
        public string ParentFieldName { get; set; }
        public string ClientInstanceName { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<TreeListDataColumn> Columns { get; } = new List<TreeListDataColumn>();

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<TreeListCommandColumnCustomButton> CustomButtons { get; } = new List<TreeListCommandColumnCustomButton>();
        public TreeListSettingsSelection SettingsSelection { get; } = new TreeListSettingsSelection();
        public TreeListSettingsBehavior SettingsBehavior { get; } = new TreeListSettingsBehavior();
        public ReadOnlyCollection<TreeListNode> Nodes => _all.Where(n => n.ParentNode == null).ToList().AsReadOnly();

        internal string FocusedNodeKey
        {
            get { return (string)ViewState["FocusedNodeKey"]; }
            set { ViewState["FocusedNodeKey"] = value; }
        }

        public TreeListNode FocusedNode => FindNodeByKeyValue(FocusedNodeKey);

        public event TreeListHtmlRowEventHandler HtmlRowPrepared;
        public event TreeListNodeDragEventHandler ProcessDragNode;
        public event TreeListCustomButtonCallbackEventHandler CustomButtonCallback;
        public event EventHandler SelectionChanged;
        public event EventHandler FocusedNodeChanged;
        // Node editing: a page that handles these gets Edit/Delete links per node and the edited node's editors.
        public event DevExpress.Web.Data.ASPxDataUpdatingEventHandler NodeUpdating;
        public event DevExpress.Web.Data.ASPxDataDeletingEventHandler NodeDeleting;

        internal string EditingNodeKey
        {
            get { return (string)ViewState["EditingNodeKey"]; }
            set { ViewState["EditingNodeKey"] = value; }
        }

        private NameValueCollection _posted;

        private IEnumerable<string> Fields =>
            Columns.Select(c => c.FieldName).Concat(new[] { KeyFieldName, ParentFieldName, "Name" }).Where(f => !string.IsNullOrEmpty(f)).Distinct(StringComparer.OrdinalIgnoreCase);

        /// <summary>Each row of the data becomes a node under the node its parent field names.</summary>
        protected override void PerformDataBinding(IEnumerable data)
        {
            List<object> items = data == null ? new List<object>() : data.Cast<object>().ToList();
            _all = new List<TreeListNode>();
            Dictionary<string, TreeListNode> byKey = new Dictionary<string, TreeListNode>();
            List<KeyValuePair<TreeListNode, string>> parents = new List<KeyValuePair<TreeListNode, string>>();
            for (int i = 0; i < items.Count; i++)
            {
                string key = string.IsNullOrEmpty(KeyFieldName) ? i.ToString(CultureInfo.InvariantCulture) : Key(Value(items[i], KeyFieldName));
                TreeListNode node = new TreeListNode(this, key, items[i]) { Expanded = SettingsBehavior.AutoExpandAllNodes };
                foreach (string field in Fields)
                    node.Values[field] = Value(items[i], field);
                _all.Add(node);
                byKey[key] = node;
                parents.Add(new KeyValuePair<TreeListNode, string>(node, string.IsNullOrEmpty(ParentFieldName) ? null : Key(Value(items[i], ParentFieldName))));
            }
            Link(parents, byKey);
            // The rows stay reachable from the nodes on later postbacks, before the page binds again
            // (a page's Load reads the selected nodes' data items before its tree control's Load rebinds it).
            if (BoundItems != null)
                BoundItems[BoundItemsKey] = _all.GroupBy(n => n.Key).ToDictionary(g => g.Key, g => g.First().DataItem);
        }

        private System.Web.SessionState.HttpSessionState BoundItems => HttpContext.Current?.Session;

        private string BoundItemsKey => "ASPxTreeList.DataItems:" + (Page == null ? string.Empty : Page.AppRelativeVirtualPath) + ":" + UniqueID;

        private void Link(List<KeyValuePair<TreeListNode, string>> parents, Dictionary<string, TreeListNode> byKey)
        {
            foreach (KeyValuePair<TreeListNode, string> pair in parents)
            {
                TreeListNode parent;
                if (pair.Value != null && pair.Value != pair.Key.Key && byKey.TryGetValue(pair.Value, out parent))
                {
                    pair.Key.ParentNode = parent;
                    parent.ChildNodes.Add(pair.Key);
                }
            }
        }

        internal static object Value(object item, string field)
        {
            try
            {
                object value = DataBinder.GetPropertyValue(item, field);
                return value is DBNull ? null : value;
            }
            catch (HttpException)
            {
                return null;
            }
        }

        private static string Key(object value)
        {
            return Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty;
        }

        public TreeListNode FindNodeByKeyValue(string keyValue)
        {
            return keyValue == null ? null : _all.FirstOrDefault(n => n.Key == keyValue);
        }

        public TreeListNode FindNodeByFieldValue(string fieldName, object value)
        {
            return _all.FirstOrDefault(n => Key(n.GetValue(fieldName)) == Key(value));
        }

        public List<TreeListNode> GetSelectedNodes()
        {
            return _all.Where(n => n.Selected).ToList();
        }

        /// <summary>
        /// The visibleOnly argument is ignored and every selected node is returned, unlike
        /// DevExpress, where true leaves out selected nodes that sit inside collapsed branches.
        /// </summary>
        public List<TreeListNode> GetSelectedNodes(bool visibleOnly)
        {
            return GetSelectedNodes();
        }

        public void UnselectAll()
        {
            SelectedKeys.Clear();
        }

        public void UnselectAll(bool visibleOnly)
        {
            UnselectAll();
        }

        public void SelectAll()
        {
            foreach (TreeListNode node in _all)
                SelectedKeys.Add(node.Key);
        }

        public void ExpandAll()
        {
            foreach (TreeListNode node in _all)
                node.Expanded = true;
        }

        public void CollapseAll()
        {
            foreach (TreeListNode node in _all)
                node.Expanded = false;
        }

        public void CancelEdit()
        {
            EditingNodeKey = null;
        }

        protected override object SaveViewState()
        {
            string[] fields = Fields.ToArray();
            object[] nodes = _all.Select(n => (object)new object[] { n.Key, n.ParentNode?.Key, n.Expanded, fields.Select(f => (object)Convert.ToString(n.GetValue(f), CultureInfo.InvariantCulture)).ToArray() }).ToArray();
            // The selection and focus settings are kept too: the post is read before the page sets them again.
            return new object[] { base.SaveViewState(), fields, nodes, SelectedKeys.ToArray(), SettingsSelection.Enabled, SettingsBehavior.AllowFocusedNode };
        }

        protected override void LoadViewState(object savedState)
        {
            object[] state = savedState as object[];
            if (state == null)
            {
                base.LoadViewState(savedState);
                return;
            }
            base.LoadViewState(state[0]);
            string[] fields = (string[])state[1];
            _all = new List<TreeListNode>();
            Dictionary<string, TreeListNode> byKey = new Dictionary<string, TreeListNode>();
            List<KeyValuePair<TreeListNode, string>> parents = new List<KeyValuePair<TreeListNode, string>>();
            foreach (object[] saved in ((object[])state[2]).Cast<object[]>())
            {
                TreeListNode node = new TreeListNode(this, (string)saved[0], null) { Expanded = (bool)saved[2] };
                object[] values = (object[])saved[3];
                for (int i = 0; i < fields.Length; i++)
                    node.Values[fields[i]] = values[i];
                _all.Add(node);
                byKey[node.Key] = node;
                parents.Add(new KeyValuePair<TreeListNode, string>(node, (string)saved[1]));
            }
            Link(parents, byKey);
            SelectedKeys.Clear();
            foreach (string key in (string[])state[3])
                SelectedKeys.Add(key);
            Dictionary<string, object> items = BoundItems?[BoundItemsKey] as Dictionary<string, object>;
            if (items != null)
                foreach (TreeListNode node in _all)
                {
                    object item;
                    if (items.TryGetValue(node.Key, out item))
                        node.DataItem = item;
                }
            if (state.Length > 5)
            {
                SettingsSelection.Enabled = (bool)state[4];
                SettingsBehavior.AllowFocusedNode = (bool)state[5];
            }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            Page?.RegisterRequiresPostBack(this);
        }

        bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            if (postCollection[UniqueID + "$posted"] == null)
                return false;
            _posted = postCollection;
            bool changed = false;
            if (SettingsSelection.Enabled)
            {
                HashSet<string> posted = new HashSet<string>(postCollection.GetValues(UniqueID + "$sel") ?? new string[0]);
                changed = !posted.SetEquals(SelectedKeys);
                SelectedKeys.Clear();
                SelectedKeys.UnionWith(posted);
            }
            string focused = postCollection[UniqueID + "$focus"];
            if (focused != null && focused != FocusedNodeKey)
            {
                FocusedNodeKey = focused;
                FocusedNodeChanged?.Invoke(this, EventArgs.Empty);
            }
            return changed;
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent()
        {
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>DRAG|key|newParentKey moves a node; CUSTOM|id|key raises CustomButtonCallback.</summary>
        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
        {
            string[] parts = (eventArgument ?? string.Empty).Split('|');
            if (parts[0] == "DRAG" && parts.Length == 3)
                ProcessDragNode?.Invoke(this, new TreeListNodeDragEventArgs(FindNodeByKeyValue(parts[1]), FindNodeByKeyValue(parts[2])));
            else if (parts[0] == "CUSTOM" && parts.Length == 3)
                CustomButtonCallback?.Invoke(this, new TreeListCustomButtonCallbackEventArgs(parts[1], parts[2]));
            else if (parts[0] == "EDIT" && parts.Length == 2)
                EditingNodeKey = parts[1];
            else if (parts[0] == "CANCEL")
                CancelEdit();
            else if (parts[0] == "UPDATE")
                UpdateEdit();
            else if (parts[0] == "DELETE" && parts.Length == 2 && FindNodeByKeyValue(parts[1]) != null)
            {
                DevExpress.Web.Data.ASPxDataDeletingEventArgs args = new DevExpress.Web.Data.ASPxDataDeletingEventArgs();
                TreeListNode node = FindNodeByKeyValue(parts[1]);
                args.Keys[KeyFieldName] = node.GetValue(KeyFieldName) ?? node.Key;
                foreach (string field in Fields)
                    args.Values[field] = node.GetValue(field);
                NodeDeleting?.Invoke(this, args);
            }
        }

        /// <summary>UPDATE: the edited node's key, its values and the values posted from its editors (one text box a visible column).</summary>
        private void UpdateEdit()
        {
            TreeListNode node = FindNodeByKeyValue(EditingNodeKey);
            if (node == null)
                return;
            OrderedDictionary keys = new OrderedDictionary { { KeyFieldName, node.GetValue(KeyFieldName) ?? node.Key } };
            OrderedDictionary oldValues = new OrderedDictionary(StringComparer.OrdinalIgnoreCase);
            OrderedDictionary newValues = new OrderedDictionary(StringComparer.OrdinalIgnoreCase);
            foreach (TreeListDataColumn column in Columns.Where(c => c.Visible && !string.IsNullOrEmpty(c.FieldName)))
            {
                oldValues[column.FieldName] = node.GetValue(column.FieldName);
                newValues[column.FieldName] = _posted?[UniqueID + "$E$" + column.FieldName];
            }
            DevExpress.Web.Data.ASPxDataUpdatingEventArgs args = new DevExpress.Web.Data.ASPxDataUpdatingEventArgs(keys, newValues, oldValues);
            NodeUpdating?.Invoke(this, args);
            if (!args.Cancel)
                CancelEdit();
        }

        private string Link(string text, string argument)
        {
            string script = Page.ClientScript.GetPostBackEventReference(new PostBackOptions(this, argument), true);
            return "<a href=\"#\" onclick=\"" + HttpUtility.HtmlAttributeEncode(script + "; return false;") + "\">" + HttpUtility.HtmlEncode(text) + "</a>";
        }

        /// <summary>The client object under ClientInstanceName: GetSelectedNodeValues, GetFocusedNodeKey and GetNodeValues
        /// over the rendered boxes and the nodes' field values, and the SelectionChanged / FocusedNodeChanged events
        /// (AddHandler/RemoveHandler) raised when a box or a node's radio is clicked.</summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (string.IsNullOrEmpty(ClientInstanceName) || Page == null)
                return;
            string[] fields = Fields.ToArray();
            string values = string.Join(",", _all.Select(n => HttpUtility.JavaScriptStringEncode(n.Key, true) + ":{" + string.Join(",", fields.Select(f =>
                HttpUtility.JavaScriptStringEncode(f.ToLowerInvariant(), true) + ":" + HttpUtility.JavaScriptStringEncode(Convert.ToString(n.GetValue(f), CultureInfo.CurrentCulture), true))) + "}"));
            // GetSelectedNodeValues and GetNodeValues call onCallback at once with values that
            // were written into the page, unlike DevExpress, which first fetches them from the
            // server by a callback.
            string script = "window['" + ClientInstanceName + "'] = (function(){ var el = document.getElementById('" + ClientID + "'), name = " + HttpUtility.JavaScriptStringEncode(UniqueID, true) + ", values = {" + values + "};" +
                " var event = function(){ var handlers = []; return { AddHandler: function(h){ handlers.push(h); }, RemoveHandler: function(h){ var i = handlers.indexOf(h); if (i >= 0) handlers.splice(i, 1); }," +
                " FireEvent: function(s, e){ handlers.slice().forEach(function(h){ h(s, e); }); } }; };" +
                " var checked = function(kind){ return [].filter.call(el.getElementsByTagName('input'), function(b){ return b.name === name + '$' + kind && b.checked; }); };" +
                " var get = function(key, fieldNames){ var one = function(f){ var v = (values[key] || {})[String(f).toLowerCase()]; return v === undefined ? null : v; }; return typeof fieldNames === 'string' ? one(fieldNames) : fieldNames.map(one); };" +
                " var tree = { SelectionChanged: event(), FocusedNodeChanged: event()," +
                " GetSelectedNodeValues: function(fieldNames, onCallback){ onCallback(checked('sel').map(function(b){ return get(b.value, fieldNames); })); }," +
                " GetFocusedNodeKey: function(){ var b = checked('focus')[0]; return b ? b.value : ''; }," +
                " GetNodeValues: function(key, fieldNames, onCallback){ onCallback(get(key, fieldNames)); } };" +
                " el.addEventListener('change', function(e){ if (e.target.name === name + '$sel') tree.SelectionChanged.FireEvent(tree, {}); else if (e.target.name === name + '$focus') tree.FocusedNodeChanged.FireEvent(tree, {}); });" +
                " return tree; })();";
            Page.ClientScript.RegisterStartupScript(GetType(), ClientID, script, true);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID + "$posted");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, "1");
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
            // No column header row is written and Caption is never read, unlike DevExpress, which
            // shows the column captions in a header row by default.
            writer.RenderBeginTag(HtmlTextWriterTag.Table);
            foreach (TreeListNode node in Nodes)
                RenderNode(writer, node);
            writer.RenderEndTag();
            writer.RenderEndTag();
        }

        // Recursive selection: a click ticks or unticks the boxes rendered after the node at a deeper level (its descendants).
        private const string RecursiveClick = "for (var b = document.getElementsByName(this.name), i = [].indexOf.call(b, this) + 1; i < b.length && +this.dataset.level < +b[i].dataset.level; i++) b[i].checked = this.checked;";

        private void RenderNode(HtmlTextWriter writer, TreeListNode node)
        {
            TableRow row = new TableRow();
            TableCell first = new TableCell();
            first.Style["padding-left"] = (node.Level * 16) + "px";
            string key = HttpUtility.HtmlAttributeEncode(node.Key);
            if (SettingsSelection.Enabled)
                first.Controls.Add(new LiteralControl("<input type=\"checkbox\"" + (SettingsSelection.Recursive ? " data-level=\"" + node.Level + "\" onclick=\"" + HttpUtility.HtmlAttributeEncode(RecursiveClick) + "\"" : string.Empty) + " name=\"" + UniqueID + "$sel\" value=\"" + key + "\"" + (node.Selected ? " checked=\"checked\"" : string.Empty) + " />"));
            if (SettingsBehavior.AllowFocusedNode)
                first.Controls.Add(new LiteralControl("<input type=\"radio\" name=\"" + UniqueID + "$focus\" value=\"" + key + "\"" + (node.Focused ? " checked=\"checked\"" : string.Empty) + " />"));
            row.Cells.Add(first);
            List<TreeListDataColumn> columns = Columns.Where(c => c.Visible).ToList();
            if (columns.Count == 0)
            {
                first.Controls.Add(new LiteralControl(HttpUtility.HtmlEncode(Convert.ToString(node.GetValue("Name") ?? node.DataItem, CultureInfo.CurrentCulture))));
            }
            else
            {
                for (int i = 0; i < columns.Count; i++)
                {
                    string text = HttpUtility.HtmlEncode(Convert.ToString(node.GetValue(columns[i].FieldName), CultureInfo.CurrentCulture));
                    if (node.Key == EditingNodeKey)
                        text = "<input type=\"text\" name=\"" + UniqueID + "$E$" + HttpUtility.HtmlAttributeEncode(columns[i].FieldName) + "\" value=\"" + text + "\" />";
                    if (i == 0)
                        first.Controls.Add(new LiteralControl(text));
                    else
                        row.Cells.Add(new TableCell { Text = text });
                }
            }
            if (NodeUpdating != null || NodeDeleting != null)
                row.Cells.Add(new TableCell
                {
                    Text = node.Key == EditingNodeKey ? Link("Update", "UPDATE") + " " + Link("Cancel", "CANCEL")
                        : (NodeUpdating != null ? Link("Edit", "EDIT|" + node.Key) + " " : string.Empty) + (NodeDeleting != null ? Link("Delete", "DELETE|" + node.Key) : string.Empty)
                });
            // Only data rows reach this event, so handlers never see the header, footer or other
            // TreeListRowKind values that DevExpress also raises it with.
            HtmlRowPrepared?.Invoke(this, new TreeListHtmlRowEventArgs(row, TreeListRowKind.Data, node.Key));
            row.RenderControl(writer);
            // Children are written whatever the node's Expanded value, and no expand buttons are
            // rendered, unlike DevExpress, which hides a collapsed node's children until the node
            // is expanded.
            foreach (TreeListNode child in node.ChildNodes)
                RenderNode(writer, child);
        }
    }
}

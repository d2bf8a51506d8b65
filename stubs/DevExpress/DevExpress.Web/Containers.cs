// Stand-in for the DevExpress ASP.NET containers (DevExpress.Web): content controls, panels, the
// callback panel, the popup, the page control with its tab pages, the splitter and the tree view.
// Each renders plain HTML (div, ul) around its child controls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DevExpress.Web
{
    public class CallbackEventArgsBase : EventArgs
    {
        public CallbackEventArgsBase(string parameter)
        {
            Parameter = parameter;
        }

        public string Parameter { get; }
    }

    public delegate void CallbackEventHandlerBase(object sender, CallbackEventArgsBase e);

    /// <summary>Holds the child controls of a panel, popup, tab page or splitter pane.</summary>
    [ParseChildren(false)]
    [PersistChildren(true)]
    public class ContentControl : Panel
    {
    }

    public class PopupControlContentControl : ContentControl
    {
    }

    public class PanelContent : ContentControl
    {
    }

    public class SplitterContentControl : ContentControl
    {
    }

    public class ContentCollection : List<ContentControl>
    {
    }

    /// <summary>A panel that takes its children from markup and a ContentCollection alike.</summary>
    [ParseChildren(false)]
    [PersistChildren(true)]
    public class ASPxPanel : Panel
    {
        public string ClientInstanceName { get; set; }
        public bool ClientVisible { get; set; } = true;

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ContentCollection PanelCollection { get; } = new ContentCollection();

        protected override void AddParsedSubObject(object obj)
        {
            if (obj is ContentCollection collection)
                PanelCollection.AddRange(collection);
            else
                base.AddParsedSubObject(obj);
        }

        protected override void CreateChildControls()
        {
            foreach (ContentControl content in PanelCollection.Where(c => !Controls.Contains(c)))
                Controls.Add(content);
        }

        protected override void OnInit(EventArgs e)
        {
            EnsureChildControls();
            base.OnInit(e);
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            if (!ClientVisible)
                writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            base.AddAttributesToRender(writer);
        }
    }

    public class ASPxRoundPanel : ASPxPanel
    {
        public string HeaderText { get; set; }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(HeaderText))
            {
                writer.RenderBeginTag(HtmlTextWriterTag.H4);
                writer.WriteEncodedText(HeaderText);
                writer.RenderEndTag();
            }
            base.RenderContents(writer);
        }
    }

    /// <summary>A panel whose client-side PerformCallback(parameter) posts back and raises Callback.</summary>
    public class ASPxCallbackPanel : ASPxPanel, IPostBackEventHandler
    {
        public event CallbackEventHandlerBase Callback;

        /// <summary>
        /// PerformCallback on the client reaches this handler through a full page post back, so the
        /// whole page is rendered again. DevExpress's ASPxCallbackPanel instead sends an AJAX
        /// callback and refreshes only the panel's content.
        /// </summary>
        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
        {
            Callback?.Invoke(this, new CallbackEventArgsBase(eventArgument));
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            ClientScript.Register(this, ClientInstanceName, null);
        }
    }

    /// <summary>A hidden box shown over the page by Show() on the client or ShowOnPageLoad.</summary>
    public class ASPxPopupControl : ASPxPanel
    {
        public string HeaderText { get; set; }
        public bool ShowOnPageLoad { get; set; }
        /// <summary>
        /// Modal is stored but never read, so no overlay covers the page behind the popup. In
        /// DevExpress, a modal popup blocks the page until it is closed.
        /// </summary>
        public bool Modal { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ContentCollection ContentCollection => PanelCollection;

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            if (!ShowOnPageLoad)
                writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            writer.AddStyleAttribute(HtmlTextWriterStyle.Position, "fixed");
            writer.AddStyleAttribute(HtmlTextWriterStyle.ZIndex, "1000");
            writer.AddStyleAttribute("background", "#fff");
            writer.AddStyleAttribute("border", "1px solid #999");
            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(HeaderText))
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.WriteEncodedText(HeaderText);
                writer.RenderEndTag();
            }
            base.RenderContents(writer);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            ClientScript.Register(this, ClientInstanceName, null);
        }
    }

    /// <summary>Gives a control with a ClientInstanceName a small client object: PerformCallback
    /// posts back to the control, Show/Hide/SetVisible toggle it, GetText/SetText/GetValue/SetValue
    /// read and write an input.</summary>
    internal static class ClientScript
    {
        public static void Register(Control control, string clientInstanceName, string inputId)
        {
            if (string.IsNullOrEmpty(clientInstanceName) || control.Page == null)
                return;
            string postBack = control.Page.ClientScript.GetPostBackEventReference(control, "__PARAM__");
            string script = "window['" + clientInstanceName + "'] = (function(){ var el = function(){ return document.getElementById('" + (inputId ?? control.ClientID) + "'); }; return {" +
                " PerformCallback: function(p){ var s = \"" + postBack.Replace("\"", "\\\"") + "\"; eval(s.replace(\"'__PARAM__'\", JSON.stringify(String(p)))); }," +
                " Show: function(){ document.getElementById('" + control.ClientID + "').style.display = ''; }," +
                " Hide: function(){ document.getElementById('" + control.ClientID + "').style.display = 'none'; }," +
                " SetVisible: function(v){ document.getElementById('" + control.ClientID + "').style.display = v ? '' : 'none'; }," +
                " GetText: function(){ return el() ? el().value : ''; }, SetText: function(t){ if (el()) el().value = t; }," +
                " GetValue: function(){ return el() ? el().value : null; }, SetValue: function(v){ if (el()) el().value = v; } }; })();";
            control.Page.ClientScript.RegisterStartupScript(control.GetType(), control.ClientID, script, true);
        }
    }

    [ParseChildren(true)]
    [PersistChildren(false)]
    public class TabPage
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public bool Visible { get; set; } = true;
        public bool ClientVisible { get; set; } = true;
        /// <summary>A disabled tab is shown but its link does not switch to it.</summary>
        public bool Enabled { get; set; } = true;

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ContentCollection ContentCollection { get; } = new ContentCollection();
    }

    public class TabPageCollection : List<TabPage>
    {
        public TabPage FindByName(string name)
        {
            return this.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.Ordinal));
        }

        public TabPage FindByText(string text)
        {
            return this.FirstOrDefault(p => string.Equals(p.Text, text, StringComparison.Ordinal));
        }
    }

    /// <summary>Tabs over the pages' contents; a tab link shows its page on the client, and the
    /// active index is posted back in a hidden field.</summary>
    [ParseChildren(true)]
    [PersistChildren(false)]
    public class ASPxPageControl : WebControl, INamingContainer, IPostBackDataHandler
    {
        public ASPxPageControl()
            : base(HtmlTextWriterTag.Div)
        {
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public TabPageCollection TabPages { get; } = new TabPageCollection();
        /// <summary>
        /// ClientInstanceName is stored but never used here, so this control gets no client-side
        /// object. DevExpress creates one under that name.
        /// </summary>
        public string ClientInstanceName { get; set; }

        public int ActiveTabIndex
        {
            get { return (int?)ViewState["ActiveTabIndex"] ?? 0; }
            set { ViewState["ActiveTabIndex"] = value; }
        }

        public TabPage ActiveTabPage
        {
            get { return ActiveTabIndex >= 0 && ActiveTabIndex < TabPages.Count ? TabPages[ActiveTabIndex] : null; }
            set { ActiveTabIndex = TabPages.IndexOf(value); }
        }

        protected override void CreateChildControls()
        {
            foreach (ContentControl content in TabPages.SelectMany(p => p.ContentCollection))
                Controls.Add(content);
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            EnsureChildControls();
            Page?.RegisterRequiresPostBack(this);
        }

        bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            int index;
            if (int.TryParse(postCollection[UniqueID + "$ATI"], out index))
                ActiveTabIndex = index;
            return false;
        }

        /// <summary>
        /// This is empty, and it is never called because LoadPostData returns false. A tab switched
        /// on the client therefore raises no server event, while DevExpress's ASPxPageControl
        /// offers ActiveTabChanged.
        /// </summary>
        void IPostBackDataHandler.RaisePostDataChangedEvent()
        {
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_ATI");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID + "$ATI");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, ActiveTabIndex.ToString());
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
            writer.RenderBeginTag(HtmlTextWriterTag.Ul);
            for (int i = 0; i < TabPages.Count; i++)
            {
                TabPage page = TabPages[i];
                if (!page.Visible)
                    continue;
                if (!page.ClientVisible)
                    writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
                writer.AddStyleAttribute("display", page.ClientVisible ? "inline-block" : "none");
                writer.RenderBeginTag(HtmlTextWriterTag.Li);
                writer.AddAttribute(HtmlTextWriterAttribute.Href, "#");
                if (!page.Enabled)
                    writer.AddAttribute(HtmlTextWriterAttribute.Onclick, "return false;");
                else
                writer.AddAttribute(HtmlTextWriterAttribute.Onclick, "var r=document.getElementById('" + ClientID + "');document.getElementById('" + ClientID + "_ATI').value=" + i +
                    ";for(var j=0;j<" + TabPages.Count + ";j++){var c=document.getElementById('" + ClientID + "_C'+j);if(c)c.style.display=(j==" + i + ")?'':'none';}return false;");
                writer.RenderBeginTag(HtmlTextWriterTag.A);
                writer.WriteEncodedText(page.Text ?? page.Name ?? string.Empty);
                writer.RenderEndTag();
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
            for (int i = 0; i < TabPages.Count; i++)
            {
                if (!TabPages[i].Visible)
                    continue;
                writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_C" + i);
                if (i != ActiveTabIndex)
                    writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                foreach (ContentControl content in TabPages[i].ContentCollection)
                    content.RenderControl(writer);
                writer.RenderEndTag();
            }
        }
    }

    [ParseChildren(true)]
    [PersistChildren(false)]
    public class SplitterPane
    {
        public string Name { get; set; }
        public Unit Size { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ContentCollection ContentCollection { get; } = new ContentCollection();

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<SplitterPane> Panes { get; } = new List<SplitterPane>();
    }

    /// <summary>Panes one after another, each a div holding its content.</summary>
    [ParseChildren(true)]
    [PersistChildren(false)]
    public class ASPxSplitter : WebControl, INamingContainer
    {
        public ASPxSplitter()
            : base(HtmlTextWriterTag.Div)
        {
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<SplitterPane> Panes { get; } = new List<SplitterPane>();
        /// <summary>
        /// Orientation and each pane's Size are stored but never read. The pane contents render as
        /// plain divs in document order with no resize bars, whereas DevExpress lays panes out by
        /// Orientation and lets the user drag between them.
        /// </summary>
        public Orientation Orientation { get; set; }

        private IEnumerable<ContentControl> Contents(IEnumerable<SplitterPane> panes)
        {
            return panes.SelectMany(p => p.ContentCollection.Concat(Contents(p.Panes)));
        }

        protected override void CreateChildControls()
        {
            foreach (ContentControl content in Contents(Panes))
                Controls.Add(content);
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            EnsureChildControls();
        }
    }

    public class TreeViewNode
    {
        public TreeViewNode()
        {
            Nodes = new TreeViewNodeCollection(this);
        }

        public TreeViewNode(string text)
            : this(text, null)
        {
        }

        public TreeViewNode(string text, string name)
            : this()
        {
            Text = text;
            Name = name;
        }

        public string Name { get; set; }
        public string Text { get; set; }
        public bool Checked { get; set; }
        public bool Expanded { get; set; }
        public bool Enabled { get; set; } = true;
        public object DataItem { get; set; }
        public TreeViewNode Parent { get; internal set; }
        public TreeViewNodeCollection Nodes { get; }
    }

    public class TreeViewNodeCollection : IEnumerable<TreeViewNode>
    {
        private readonly List<TreeViewNode> _nodes = new List<TreeViewNode>();
        private readonly TreeViewNode _owner;

        public TreeViewNodeCollection(TreeViewNode owner)
        {
            _owner = owner;
        }

        public int Count => _nodes.Count;
        public TreeViewNode this[int index] => _nodes[index];

        public TreeViewNode Add(TreeViewNode node)
        {
            node.Parent = _owner;
            _nodes.Add(node);
            return node;
        }

        public TreeViewNode Add(string text)
        {
            return Add(new TreeViewNode(text));
        }

        public TreeViewNode Add(string text, string name)
        {
            return Add(new TreeViewNode(text, name));
        }

        public void Insert(int index, TreeViewNode node)
        {
            node.Parent = _owner;
            _nodes.Insert(index, node);
        }

        public void Remove(TreeViewNode node)
        {
            _nodes.Remove(node);
        }

        public void Clear()
        {
            _nodes.Clear();
        }

        public TreeViewNode FindByName(string name)
        {
            return _nodes.FirstOrDefault(n => n.Name == name);
        }

        public IEnumerator<TreeViewNode> GetEnumerator()
        {
            return _nodes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>Nested lists of nodes, each with a check box posted back as the node's name.</summary>
    public class ASPxTreeView : WebControl, IPostBackDataHandler
    {
        private readonly TreeViewNode _root = new TreeViewNode();

        public ASPxTreeView()
            : base(HtmlTextWriterTag.Div)
        {
        }

        public TreeViewNodeCollection Nodes => _root.Nodes;
        public bool AllowCheckNodes { get; set; } = true;
        /// <summary>
        /// ClientInstanceName is never used here, so the tree view has no client-side object.
        /// DevExpress registers one under that name.
        /// </summary>
        public string ClientInstanceName { get; set; }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            Page?.RegisterRequiresPostBack(this);
        }

        private IEnumerable<TreeViewNode> All(IEnumerable<TreeViewNode> nodes)
        {
            return nodes.SelectMany(n => new[] { n }.Concat(All(n.Nodes)));
        }

        bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            if (postCollection[UniqueID + "$posted"] == null)
                return false;
            HashSet<string> checkedNames = new HashSet<string>(postCollection.GetValues(UniqueID) ?? new string[0]);
            foreach (TreeViewNode node in All(Nodes))
                node.Checked = checkedNames.Contains(node.Name ?? node.Text);
            return false;
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent()
        {
        }

        /// <summary>The nodes (name, text, checked, expanded, enabled, children) are kept in view state, as the control keeps them across post backs.</summary>
        protected override object SaveViewState()
        {
            return new Pair(base.SaveViewState(), SaveNodes(Nodes));
        }

        protected override void LoadViewState(object savedState)
        {
            Pair pair = savedState as Pair;
            base.LoadViewState(pair?.First);
            if (pair?.Second is object[] nodes)
            {
                Nodes.Clear();
                LoadNodes(Nodes, nodes);
            }
        }

        private static object[] SaveNodes(TreeViewNodeCollection nodes)
        {
            return nodes.Select(n => (object)new object[] { n.Name, n.Text, n.Checked, n.Expanded, n.Enabled, SaveNodes(n.Nodes) }).ToArray();
        }

        private static void LoadNodes(TreeViewNodeCollection nodes, object[] saved)
        {
            foreach (object[] n in saved)
            {
                TreeViewNode node = nodes.Add((string)n[1], (string)n[0]);
                node.Checked = (bool)n[2];
                node.Expanded = (bool)n[3];
                node.Enabled = (bool)n[4];
                LoadNodes(node.Nodes, (object[])n[5]);
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID + "$posted");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, "1");
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
            RenderNodes(writer, Nodes);
        }

        /// <summary>
        /// Expanded is saved in view state but does not affect rendering, so every level is always
        /// written out open with no expand or collapse. DevExpress's ASPxTreeView shows child nodes
        /// only under expanded nodes.
        /// </summary>
        private void RenderNodes(HtmlTextWriter writer, TreeViewNodeCollection nodes)
        {
            if (nodes.Count == 0)
                return;
            writer.RenderBeginTag(HtmlTextWriterTag.Ul);
            foreach (TreeViewNode node in nodes)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Li);
                // A node whose Enabled is false still gets an active check box here. In
                // DevExpress, a disabled node cannot be checked by the user.
                if (AllowCheckNodes)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Type, "checkbox");
                    writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
                    writer.AddAttribute(HtmlTextWriterAttribute.Value, node.Name ?? node.Text ?? string.Empty);
                    if (node.Checked)
                        writer.AddAttribute(HtmlTextWriterAttribute.Checked, "checked");
                    writer.RenderBeginTag(HtmlTextWriterTag.Input);
                    writer.RenderEndTag();
                }
                writer.WriteEncodedText(node.Text ?? string.Empty);
                RenderNodes(writer, node.Nodes);
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
        }
    }
}

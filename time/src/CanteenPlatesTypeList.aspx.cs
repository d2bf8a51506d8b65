/*
 * Shows canteen plate types as an expanded tree and lets the user rename, delete and drag them
 * before saving. LoadData reads the types into dtCanteenPlatesType, drops the root type's row and
 * binds the rest. Node updates and deletes change only that table, with the control's own
 * operation cancelled. ButtonSave_Click writes every row back through EditCanteenPlatesType and
 * then reloads. Deleting from client script goes through the static DeleteDepartment page method,
 * which builds its own page instance.
 */
using DevExpress.Web;
using DevExpress.Web.ASPxTreeList;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

using track.application;
using track.application.Dtos.Helpers;
using track.domain;

using track.infrastructure;
using track.infrastructure.logging;

public partial class CanteenPlatesTypeList : BasePageExtended
{
    public string delete;
    public string yes;
    public string no;
    public string edit;
    public string deleteQ;
    public string deleteSuccess;
    public string deleteError;
    public string deleteError2;

    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::DevExpress.Web.ASPxImage PageHeaderImage;
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxButton ButtonNew;
    protected global::DevExpress.Web.ASPxButton ButtonSave;
    protected global::DevExpress.Web.ASPxTreeList.ASPxTreeList ASPxTreeList1;
    protected global::DevExpress.Web.ASPxTreeList.TreeListCommandColumnCustomButton btnDeleteDepartment;

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // License validation with module check
            if (!ValidateUserAccess(null,
                TimeTrackLogic?.fLicence?.ModuleCanteen))
                return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Tipos de prato", "");
                LoadData();
            }
            // Later requests rebind from dtCanteenPlatesType instead of querying again, so the
            // tree shows the table with any in-memory changes made by the node handlers. If it is
            // null the tree stays unbound.
            if (IsCallback || IsPostBack)
            {
                if (dtCanteenPlatesType != null)
                {
                    ASPxTreeList1.DataSource = dtCanteenPlatesType;
                    ASPxTreeList1.DataBind();
                    ASPxTreeList1.ExpandAll();
                }
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    /// <summary>Captions of the page, as on the plate type editor.</summary>
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.Canteen, "Tipos de prato");

        SetActiveMenuItems("ParentCanteen", "PlatesTypes");

        this.PageHeaderLabel.Text = "Tipos de pratos";
        this.ButtonNew.Text = track.resources.Resources.Localization.Resx.New;
        this.ButtonSave.Text = track.resources.Resources.Localization.Resx.Save;
    }

    private void LoadData()
    {
        dtCanteenPlatesType = TimeTrackLogic.DbMethods.GetCanteenPlatesType("");

        // Removing Main Node before adding the tree to the treeList control
        dtCanteenPlatesType.PrimaryKey = new DataColumn[] { dtCanteenPlatesType.Columns[0] };

        // The key set just above on the first column lets the node handlers use Rows.Find, which
        // throws when a table has no primary key. Only the first row matching the root id is
        // removed.
        DataRow[] rowsToDelete = dtCanteenPlatesType.Select("id = '" + AppIdentifiers.idCanteenPlatesType.ToString() + "'");
        if (rowsToDelete.Length > 0)
            dtCanteenPlatesType.Rows.Remove(rowsToDelete[0]);

        ASPxTreeList1.DataSource = dtCanteenPlatesType;
        ASPxTreeList1.DataBind();
        ASPxTreeList1.ExpandAll();
    }

    /// <summary>
    /// A node dropped under another node takes that node's id as its parent. When the new parent
    /// has no id, the node becomes a child of the root plate type. Setting Handled tells the
    /// control the move has been dealt with here.
    /// </summary>
    protected void ASPxTreeList1_ProcessDragNode(object sender, DevExpress.Web.ASPxTreeList.TreeListNodeDragEventArgs e)
    {
        // Setting another backend column on a drag operation.

        if (e.NewParentNode["id"] != null)
            e.Node["idFather"] = e.NewParentNode["id"];
        else
            e.Node["idFather"] = AppIdentifiers.idCanteenPlatesType;

        e.Handled = true;
    }

    /// <summary>
    /// Copies only the new name into the in-memory row found by key. The update is then cancelled
    /// so the control does not apply it itself, and the editor is closed; nothing reaches the
    /// database until ButtonSave_Click.
    /// </summary>
    protected void ASPxTreeList_NodeUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        dtCanteenPlatesType.Rows.Find(e.Keys["id"])["name"] = e.NewValues["name"];
        e.Cancel = true;

        ASPxTreeList1.CancelEdit();
    }

    /// <summary>
    /// Removes the row from the in-memory table and cancels the control's own delete; the database
    /// is not touched here.
    /// </summary>
    protected void ASPxTreeList_NodeDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        DataRow ro = dtCanteenPlatesType.Rows.Find(e.Keys["id"]);
        dtCanteenPlatesType.Rows.Remove(ro);

        e.Cancel = true;
    }

    /// <summary>
    /// Each data row gets a nodeParent HTML attribute holding its parent's key, or an empty string
    /// for a top-level node.
    /// </summary>
    protected void tlData_HtmlRowPrepared(object sender, TreeListHtmlRowEventArgs e)
    {
        ASPxTreeList treeList = sender as ASPxTreeList;
        if (e.RowKind == TreeListRowKind.Data)
        {
            TreeListNode parentNode = treeList.FindNodeByKeyValue(e.NodeKey).ParentNode;
            e.Row.Attributes.Add("nodeParent", parentNode == null ? string.Empty : parentNode.Key);
        }
    }

    /// <summary>
    /// Appends the node and then all its descendants depth first, so a parent row always comes
    /// before its children. For example, A with children B and C, where B has child D, gives A, B,
    /// D, C.
    /// </summary>
    public static void reloadTree(TreeListNode pNode, System.Data.DataTable dt)
    {
        if (pNode.HasChildren == true)//caso tenha filhos
        {
            string id = pNode.GetValue("id").ToString();
            string name = pNode.GetValue("name").ToString();
            string idFather = pNode.GetValue("idFather").ToString();

            dt.Rows.Add(id, name, idFather);
            foreach (TreeListNode cNode in (IEnumerable)pNode.ChildNodes)
            {
                reloadTree(cNode, dt);
            }
        }
        else//caso nao tenha filhos
        {
            string id = pNode.GetValue("id").ToString();
            string name = pNode.GetValue("name").ToString();
            string idFather = pNode.GetValue("idFather").ToString();
            dt.Rows.Add(id, name, idFather);
        }

    }

    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        this.Page.Response.Redirect("~/Canteen/CanteenPlatesTypeCreateEdit.aspx");
    }

    /// <summary>
    /// The command argument is taken as the type id and appended to the edit page URL.
    /// </summary>
    protected void ImageCanteenPlatesTypeList_Command(object sender, CommandEventArgs e)
    {
        String identificador = e.CommandArgument.ToString();
        Response.Redirect("~/Canteen/CanteenPlatesTypeCreateEdit.aspx?id=" + identificador);
    }

    /// <summary>
    /// A static page method has no access to the current page, so it creates a new instance to
    /// reach deleteCanteenPlatesType. Its return value goes back to the calling script.
    /// </summary>
    [System.Web.Services.WebMethod, System.Web.Script.Services.ScriptMethod]
    public static int DeleteDepartment(string id)
    {
        CanteenPlatesTypeList a = new CanteenPlatesTypeList();
        return a.deleteCanteenPlatesType(id);
    }

    /// <summary>
    /// Returns the DbMethods result unchanged to the caller.
    /// </summary>
    public int deleteCanteenPlatesType(string id)
    {
        // Deleting all childs of the selected node
        int res = TimeTrackLogic.DbMethods.DeleteCanteenPlatesType(id);

        // A page created with new has not gone through the request pipeline, so its tree list
        // field is null. A control is created here so that LoadData can bind to it.
        ASPxTreeList1 = new ASPxTreeList();

        LoadData();
        return res;
    }

    /// <summary>
    /// First collects id, name and idFather of every node into dt in tree order using reloadTree.
    /// Then each row of dtCanteenPlatesType is written with its id, parent and name.
    /// </summary>
    protected void ButtonSave_Click(object sender, EventArgs e)
    {
        // create helper datatable to build the tree from the treList      
        DataTable dt = new DataTable();
        dt.Columns.Add("id", typeof(string));
        dt.Columns.Add("name", typeof(string));
        dt.Columns.Add("idFather", typeof(string));

        //create tree and reorder depending on the treeList structure
        foreach (TreeListNode t in ASPxTreeList1.Nodes)
        {
            if (ASPxTreeList1.Nodes.Count > 0)
                reloadTree(t, dt);
            else
            {
                string idNode2 = t.GetValue("id").ToString();
                string nameNode2 = t.GetValue("name").ToString();
                string idFatherNode2 = t.GetValue("idFather").ToString();
                dt.Rows.Add(idNode2, nameNode2, idFatherNode2);
            }
        }

        // Counts rows whose edit returned more than -1. The save is reported as failed only when
        // none succeeded, so 1 success out of 6 rows still shows the success message.
        int resultEdit = 0;

        if (dtCanteenPlatesType != null && dtCanteenPlatesType.Rows.Count > 0)
        {
            for (int i = 0; i < dtCanteenPlatesType.Rows.Count; i++)
            {
                if (TimeTrackLogic.DbMethods.EditCanteenPlatesType(dtCanteenPlatesType.Rows[i]["id"].ToString(), dtCanteenPlatesType.Rows[i]["idFather"].ToString(), dtCanteenPlatesType.Rows[i]["name"].ToString()) > -1)
                    resultEdit ++;
            }
        }

        if (resultEdit == 0)
        {
            ShowAlertBox("Erro ao guardar tipos de pratos!", "error", "");
            return;
        }

        // The table is read again from the database, so the tree shows what was stored.
        LoadData();
        ASPxTreeList1.DataSource = dtCanteenPlatesType;
        ASPxTreeList1.DataBind();
        ASPxTreeList1.ExpandAll();

        ShowAlertBox("Tipos de pratos atualizados com sucesso!", "success", "");
    }
}

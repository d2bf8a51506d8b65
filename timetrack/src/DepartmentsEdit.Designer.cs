using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using track.domain.Entities;

namespace time.track
{
    /// <summary>Designer half of DepartmentsEdit: the department tree (id, name, description, code, css), its drag and drop, the add and trash labels, Save and Close.</summary>
    public partial class DepartmentsEdit
    {
        /// <summary>Appends the departments whose father is the given department under its node, at every level, each record in its node's Tag.</summary>
        private void PopulateNode(DepartmentDto department, TreeListNode node)
        {
            node.Tag = department;
            foreach (DepartmentDto child in main.Departments)
            {
                if (child.IdFather == department.Id)
                {
                    TreeListNode childNode = treeList1.AppendNode(null, node);
                    childNode[treeListColumnName] = child.Name;
                    childNode[treeListColumnDescription] = child.Description;
                    childNode[treeListColumnCode] = child.Code;
                    childNode[treeListColumnCss] = "treelistNormalRow";
                    childNode[treeListColumnID] = child.Id;
                    PopulateNode(child, childNode);
                }
            }
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.groupControl1 = new GroupControl();
            this.layoutControl1 = new LayoutControl();
            this.treeList1 = new TreeList();
            this.treeListColumnID = new TreeListColumn();
            this.treeListColumnName = new TreeListColumn();
            this.treeListColumnDescription = new TreeListColumn();
            this.treeListColumnCode = new TreeListColumn();
            this.treeListColumnCss = new TreeListColumn();
            this.simpleButtonSave = new SimpleButton();
            this.simpleButtonExit = new SimpleButton();
            this.simpleButtonExport = new SimpleButton();
            this.labelTrash = new Label();
            this.labelAddDep = new Label();
            this.imageCollectionButtons = new ImageCollection(this.components);
            this.imageCollection1 = new ImageCollection(this.components);
            this.layoutControlGroup1 = new LayoutControlGroup();
            this.layoutControlItem1 = new LayoutControlItem();
            this.layoutControlItem2 = new LayoutControlItem();
            this.layoutControlItem3 = new LayoutControlItem();
            this.layoutControlItem4 = new LayoutControlItem();
            this.layoutControlItem5 = new LayoutControlItem();
            this.layoutControlItem11 = new LayoutControlItem();
            this.emptySpaceItem1 = new EmptySpaceItem();
            this.emptySpaceItem2 = new EmptySpaceItem();
            this.emptySpaceItem3 = new EmptySpaceItem();
            var contextMenu = new ContextMenuStrip(this.components);
            this.groupControl1.SuspendLayout();
            this.layoutControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.layoutControl1);
            this.groupControl1.Dock = DockStyle.Fill;
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Text = Resources.Departments;
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.treeList1);
            this.layoutControl1.Controls.Add(this.labelAddDep);
            this.layoutControl1.Controls.Add(this.labelTrash);
            this.layoutControl1.Controls.Add(this.simpleButtonSave);
            this.layoutControl1.Controls.Add(this.simpleButtonExport);
            this.layoutControl1.Controls.Add(this.simpleButtonExit);
            this.layoutControl1.Dock = DockStyle.Fill;
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // treeList1
            // 
            this.treeList1.AllowDrop = true;
            this.treeList1.Columns.AddRange(new TreeListColumn[] { this.treeListColumnName, this.treeListColumnDescription, this.treeListColumnCode, this.treeListColumnID, this.treeListColumnCss });
            this.treeList1.ContextMenuStrip = contextMenu;
            this.treeList1.Name = "treeList1";
            this.treeList1.MouseDown += this.treeList1_MouseDown;
            this.treeList1.MouseUp += this.treeList1_MouseUp;
            this.treeList1.DragOver += this.treeList1_DragOver;
            this.treeList1.DragEnter += this.treeList1_DragEnter;
            this.treeList1.DragDrop += this.treeList1_DragDrop;
            this.treeList1.DoubleClick += this.treeList1_DoubleClick;
            contextMenu.Items.Add(Resources.Department + " +", null, this.AddRootNode_Click);
            contextMenu.Items.Add(Resources.Department, null, this.EditDepartment_Click);
            contextMenu.Items.Add("-", null, this.ClearNode_Click);
            contextMenu.Items.Add(Resources.Cancel, null, this.CancelEdit_Click);
            contextMenu.Items.Add("<<", null, this.CollapseAll_Click);
            contextMenu.Items.Add(">>", null, this.ExpandFirstLevel_Click);
            // 
            // treeListColumnName
            // 
            this.treeListColumnName.Caption = Resources.Name;
            this.treeListColumnName.FieldName = "name";
            this.treeListColumnName.Name = "treeListColumnName";
            this.treeListColumnName.Visible = true;
            this.treeListColumnName.VisibleIndex = 0;
            // 
            // treeListColumnDescription
            // 
            this.treeListColumnDescription.Caption = Resources.Description;
            this.treeListColumnDescription.FieldName = "description";
            this.treeListColumnDescription.Name = "treeListColumnDescription";
            this.treeListColumnDescription.Visible = true;
            this.treeListColumnDescription.VisibleIndex = 1;
            // 
            // treeListColumnCode
            // 
            this.treeListColumnCode.Caption = Resources.Code;
            this.treeListColumnCode.FieldName = "code";
            this.treeListColumnCode.Name = "treeListColumnCode";
            this.treeListColumnCode.Visible = true;
            this.treeListColumnCode.VisibleIndex = 2;
            // 
            // treeListColumnID
            // 
            this.treeListColumnID.FieldName = "id";
            this.treeListColumnID.Name = "treeListColumnID";
            // 
            // treeListColumnCss
            // 
            this.treeListColumnCss.FieldName = "css";
            this.treeListColumnCss.Name = "treeListColumnCss";
            // 
            // labelAddDep
            // 
            this.labelAddDep.Name = "labelAddDep";
            this.labelAddDep.Text = "+";
            this.labelAddDep.Click += this.labelAddDep_Click;
            // 
            // labelTrash
            // 
            this.labelTrash.AllowDrop = true;
            this.labelTrash.Name = "labelTrash";
            this.labelTrash.Text = "-";
            this.labelTrash.Click += this.labelTrash_Click;
            // 
            // simpleButtonSave
            // 
            this.simpleButtonSave.Name = "simpleButtonSave";
            this.simpleButtonSave.Text = Resources.Save;
            this.simpleButtonSave.Click += this.simpleButtonSave_Click;
            // 
            // simpleButtonExport
            // 
            this.simpleButtonExport.Name = "simpleButtonExport";
            this.simpleButtonExport.Visible = false;
            // 
            // simpleButtonExit
            // 
            this.simpleButtonExit.Name = "simpleButtonExit";
            this.simpleButtonExit.Text = Resources.Close;
            this.simpleButtonExit.Click += (s, e) => this.main.closePaginaPrincipal();
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { this.layoutControlItem11, this.layoutControlItem3, this.emptySpaceItem1, this.layoutControlItem4, this.emptySpaceItem2, this.layoutControlItem1, this.layoutControlItem5, this.emptySpaceItem3, this.layoutControlItem2 });
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlItem11.Control = this.labelAddDep;
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.TextVisible = false;
            this.layoutControlItem3.Control = this.labelTrash;
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.TextVisible = false;
            this.layoutControlItem4.Control = this.treeList1;
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.TextVisible = false;
            this.layoutControlItem1.Control = this.simpleButtonSave;
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.TextVisible = false;
            this.layoutControlItem5.Control = this.simpleButtonExport;
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.TextVisible = false;
            this.layoutControlItem2.Control = this.simpleButtonExit;
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.TextVisible = false;
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            // 
            // DepartmentsEdit
            // 
            this.Controls.Add(this.groupControl1);
            this.Name = "DepartmentsEdit";
            this.Size = new System.Drawing.Size(700, 500);
            this.groupControl1.ResumeLayout(false);
            this.layoutControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using track.domain.Entities;

namespace time.track.Construction
{
    /// <summary>Designer half of CostCentersEdit: the cost-centre tree (code, name, description, id), its drag and drop and cell edits, the add and trash labels, Save (reload) and Close.</summary>
    public partial class CostCentersEdit
    {
        /// <summary>Appends the entries under the node, each with the entries below it (by CostCenterParentId), the record in the node's Tag.</summary>
        private void AppendCostCenterNodes(IEnumerable<CostCenterDto> source, TreeListNode parent)
        {
            List<CostCenterDto> all = CostCentersServices.Default.getCostCenters().ToList();
            foreach (CostCenterDto costCenter in source)
            {
                TreeListNode node = treeList1.AppendNode(new object[] { costCenter.Code, costCenter.Name, costCenter.Description, costCenter.Id }, parent);
                node.Tag = costCenter;
                AppendCostCenterNodes(all.Where(c => c.CostCenterParentId == costCenter.Id), node);
            }
        }

        private static bool NodeHasChildren(TreeListNode node)
        {
            return node != null && node.HasChildren;
        }

        /// <summary>Shows each node's description from its record.</summary>
        private void UpdateNodeDescriptions(object sender, EventArgs e)
        {
            foreach (TreeListNode node in treeList1.GetNodeList())
            {
                if (node.Tag is CostCenterDto costCenter)
                {
                    node.SetValue("Descricao", costCenter.Description);
                }
            }
        }

        private void RefreshData(object sender, EventArgs e)
        {
            LoadCostCenterTree(sender, e);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.groupControl1 = new GroupControl();
            this.layoutControl1 = new LayoutControl();
            this.treeList1 = new TreeList();
            this.treeListColumnCodigo = new TreeListColumn();
            this.treeListColumnName = new TreeListColumn();
            this.treeListColumnDescription = new TreeListColumn();
            this.treeListColumnID = new TreeListColumn();
            this.simpleButtonSave = new SimpleButton();
            this.simpleButtonExit = new SimpleButton();
            this.labelTrash = new Label();
            this.labelAddDep = new Label();
            this.imageCollectionButtons = new ImageCollection(this.components);
            this.imageCollection1 = new ImageCollection(this.components);
            this.layoutControlGroup1 = new LayoutControlGroup();
            this.layoutControlItem1 = new LayoutControlItem();
            this.layoutControlItem2 = new LayoutControlItem();
            this.layoutControlItem3 = new LayoutControlItem();
            this.layoutControlItem4 = new LayoutControlItem();
            this.layoutControlItem11 = new LayoutControlItem();
            this.emptySpaceItem1 = new EmptySpaceItem();
            this.emptySpaceItem2 = new EmptySpaceItem();
            this.emptySpaceItem3 = new EmptySpaceItem();
            this.groupControl1.SuspendLayout();
            this.layoutControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.layoutControl1);
            this.groupControl1.Dock = DockStyle.Fill;
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Text = time.track.Resources.CostCenters;
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.treeList1);
            this.layoutControl1.Controls.Add(this.labelAddDep);
            this.layoutControl1.Controls.Add(this.labelTrash);
            this.layoutControl1.Controls.Add(this.simpleButtonSave);
            this.layoutControl1.Controls.Add(this.simpleButtonExit);
            this.layoutControl1.Dock = DockStyle.Fill;
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // treeList1
            // 
            this.treeList1.AllowDrop = true;
            this.treeList1.Columns.AddRange(new TreeListColumn[] { this.treeListColumnCodigo, this.treeListColumnName, this.treeListColumnDescription, this.treeListColumnID });
            this.treeList1.Name = "treeList1";
            this.treeList1.DragEnter += this.TreeListDragEnter;
            this.treeList1.DragOver += this.TreeListDragOver;
            this.treeList1.DragDrop += this.treeList1_DragDrop;
            this.treeList1.MouseDown += this.TreeListMouseDown;
            this.treeList1.AfterLabelEdit += (s, e) => this.BeginInvoke(new Action(() => this.TreeListCellValueChanged(s, e)));
            // 
            // treeListColumnCodigo
            // 
            this.treeListColumnCodigo.Caption = time.track.Resources.Code;
            this.treeListColumnCodigo.FieldName = "Codigo";
            this.treeListColumnCodigo.Name = "treeListColumnCodigo";
            this.treeListColumnCodigo.Visible = true;
            this.treeListColumnCodigo.VisibleIndex = 0;
            // 
            // treeListColumnName
            // 
            this.treeListColumnName.Caption = time.track.Resources.Name;
            this.treeListColumnName.FieldName = "Nome";
            this.treeListColumnName.Name = "treeListColumnName";
            this.treeListColumnName.Visible = true;
            this.treeListColumnName.VisibleIndex = 1;
            // 
            // treeListColumnDescription
            // 
            this.treeListColumnDescription.Caption = time.track.Resources.Description;
            this.treeListColumnDescription.FieldName = "Descricao";
            this.treeListColumnDescription.Name = "treeListColumnDescription";
            this.treeListColumnDescription.Visible = true;
            this.treeListColumnDescription.VisibleIndex = 2;
            // 
            // treeListColumnID
            // 
            this.treeListColumnID.FieldName = "Id";
            this.treeListColumnID.Name = "treeListColumnID";
            // 
            // labelAddDep
            // 
            this.labelAddDep.Name = "labelAddDep";
            this.labelAddDep.Text = "+";
            this.labelAddDep.Click += this.AddButton_Click;
            // 
            // labelTrash
            // 
            this.labelTrash.Name = "labelTrash";
            this.labelTrash.Text = "-";
            this.labelTrash.Click += this.ConfirmRemove;
            // 
            // simpleButtonSave
            // 
            this.simpleButtonSave.Name = "simpleButtonSave";
            this.simpleButtonSave.Text = time.track.Resources.Save;
            this.simpleButtonSave.Click += this.RefreshTreeList;
            // 
            // simpleButtonExit
            // 
            this.simpleButtonExit.Name = "simpleButtonExit";
            this.simpleButtonExit.Text = time.track.Resources.Close;
            this.simpleButtonExit.Click += (s, e) => this.main.closePaginaPrincipal();
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { this.layoutControlItem11, this.layoutControlItem3, this.emptySpaceItem1, this.layoutControlItem4, this.emptySpaceItem2, this.layoutControlItem1, this.emptySpaceItem3, this.layoutControlItem2 });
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
            this.layoutControlItem2.Control = this.simpleButtonExit;
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.TextVisible = false;
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            // 
            // CostCentersEdit
            // 
            this.Controls.Add(this.groupControl1);
            this.Name = "CostCentersEdit";
            this.Size = new System.Drawing.Size(700, 500);
            this.groupControl1.ResumeLayout(false);
            this.layoutControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

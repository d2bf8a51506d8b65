using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraLayout;
using DevExpress.XtraTreeList.Columns;

namespace time.track
{
    /// <summary>
    /// Designer half of PhcExtraHours: the department/employee tree in the popup (filled from the
    /// main window's organisation, as the Primavera screen's), the period, the grid of extra hours
    /// and the Search, Export, Delete and Close buttons.
    /// </summary>
    public partial class PhcExtraHours
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.layoutControl1 = new LayoutControl();
            this.layoutControlGroup1 = new LayoutControlGroup();
            this.popupContainerEdit1 = new DevExpress.XtraEditors.PopupContainerEdit();
            this.popupContainerControl1 = new DevExpress.XtraEditors.PopupContainerControl();
            this.treeList1 = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumnId = new TreeListColumn();
            this.treeListColumnType = new TreeListColumn();
            this.treeListColumnName = new TreeListColumn();
            this.treeListColumnNumber = new TreeListColumn();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.dateEditStart = new DevExpress.XtraEditors.DateEdit();
            this.dateEditStop = new DevExpress.XtraEditors.DateEdit();
            this.simpleButtonRefresh = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonExport = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonDel = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonClose = new DevExpress.XtraEditors.SimpleButton();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnId = new GridColumn();
            this.gridColumnNumber = new GridColumn();
            this.gridColumnName = new GridColumn();
            this.gridColumnDepartment = new GridColumn();
            this.gridColumnDate = new GridColumn();
            this.gridColumnCode = new GridColumn();
            this.gridColumnDescription = new GridColumn();
            this.gridColumnQuantity = new GridColumn();
            this.layoutControlItem1 = new LayoutControlItem();
            this.layoutControlItem2 = new LayoutControlItem();
            this.layoutControlItem3 = new LayoutControlItem();
            this.layoutControlItem4 = new LayoutControlItem();
            this.layoutControlItem5 = new LayoutControlItem();
            this.layoutControlItem6 = new LayoutControlItem();
            this.layoutControlItem7 = new LayoutControlItem();
            this.layoutControlItem8 = new LayoutControlItem();
            this.emptySpaceItem1 = new EmptySpaceItem();
            TreeColumn(this.treeListColumnId, "treeListColumnId", "ID", -1);
            TreeColumn(this.treeListColumnType, "treeListColumnType", "Type", -1);
            TreeColumn(this.treeListColumnName, "treeListColumnName", "Name", 0);
            TreeColumn(this.treeListColumnNumber, "treeListColumnNumber", "Number", 1);
            this.treeList1.Columns.AddRange(new TreeListColumn[] { this.treeListColumnId, this.treeListColumnType, this.treeListColumnName, this.treeListColumnNumber });
            this.treeList1.KeyFieldName = "ID";
            this.treeList1.ParentFieldName = "ParentID";
            this.treeList1.OptionsView.ShowCheckBoxes = true;
            this.treeList1.StateImageList = this.imageCollection1;
            this.treeList1.Dock = DockStyle.Fill;
            this.treeList1.Name = "treeList1";
            this.treeList1.GetStateImage += this.treeList1_GetStateImage;
            this.treeList1.MouseClick += this.treeList1_MouseClick;
            this.treeList1.KeyDown += this.treeList1_KeyDown;
            this.popupContainerControl1.Controls.Add(this.treeList1);
            this.popupContainerControl1.Name = "popupContainerControl1";
            this.popupContainerEdit1.Name = "popupContainerEdit1";
            this.popupContainerEdit1.Properties.PopupControl = this.popupContainerControl1;
            this.popupContainerEdit1.Closed += this.popupContainerEdit1_Closed;
            this.dateEditStart.Name = "dateEditStart";
            this.dateEditStop.Name = "dateEditStop";
            this.simpleButtonRefresh.Name = "simpleButtonRefresh";
            this.simpleButtonRefresh.Click += this.simpleButtonRefresh_Click;
            this.simpleButtonExport.Name = "simpleButtonExport";
            this.simpleButtonExport.Click += this.simpleButtonExport_Click;
            this.simpleButtonDel.Name = "simpleButtonDel";
            this.simpleButtonDel.Text = "-";
            this.simpleButtonDel.Click += this.simpleButtonDel_Click;
            this.simpleButtonClose.Name = "simpleButtonClose";
            this.simpleButtonClose.Click += this.simpleButtonClose_Click;
            GridColumn(this.gridColumnId, "gridColumnId", "Id", -1);
            GridColumn(this.gridColumnNumber, "gridColumnNumber", "Number", 0);
            GridColumn(this.gridColumnName, "gridColumnName", "EmployeeName", 1);
            GridColumn(this.gridColumnDepartment, "gridColumnDepartment", "DepartmentDescription", 2);
            GridColumn(this.gridColumnDate, "gridColumnDate", "Date", 3);
            GridColumn(this.gridColumnCode, "gridColumnCode", "ExtraHoursCode", 4);
            GridColumn(this.gridColumnDescription, "gridColumnDescription", "ExtraHoursDescription", 5);
            GridColumn(this.gridColumnQuantity, "gridColumnQuantity", "QtdMinutes", 6);
            this.gridView1.Columns.AddRange(new GridColumn[] { this.gridColumnId, this.gridColumnNumber, this.gridColumnName, this.gridColumnDepartment,
                this.gridColumnDate, this.gridColumnCode, this.gridColumnDescription, this.gridColumnQuantity });
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gridView1 });
            this.layoutControl1.Controls.Add(this.popupContainerEdit1);
            this.layoutControl1.Controls.Add(this.dateEditStart);
            this.layoutControl1.Controls.Add(this.dateEditStop);
            this.layoutControl1.Controls.Add(this.simpleButtonRefresh);
            this.layoutControl1.Controls.Add(this.simpleButtonExport);
            this.layoutControl1.Controls.Add(this.gridControl1);
            this.layoutControl1.Controls.Add(this.simpleButtonDel);
            this.layoutControl1.Controls.Add(this.simpleButtonClose);
            this.layoutControl1.Dock = DockStyle.Fill;
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            Item(this.layoutControlItem1, "layoutControlItem1", this.popupContainerEdit1);
            Item(this.layoutControlItem2, "layoutControlItem2", this.dateEditStart);
            Item(this.layoutControlItem3, "layoutControlItem3", this.dateEditStop);
            Item(this.layoutControlItem4, "layoutControlItem4", this.simpleButtonRefresh);
            Item(this.layoutControlItem5, "layoutControlItem5", this.simpleButtonExport);
            Item(this.layoutControlItem6, "layoutControlItem6", this.gridControl1);
            Item(this.layoutControlItem7, "layoutControlItem7", this.simpleButtonDel);
            Item(this.layoutControlItem8, "layoutControlItem8", this.simpleButtonClose);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { this.layoutControlItem1, this.layoutControlItem2, this.layoutControlItem3, this.layoutControlItem4,
                this.layoutControlItem5, this.layoutControlItem6, this.layoutControlItem7, this.emptySpaceItem1, this.layoutControlItem8 });
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.Controls.Add(this.popupContainerControl1);
            this.Controls.Add(this.layoutControl1);
            this.Load += (s, e) => this.treeList1.DataSource = this.main.organization;
            this.Name = "PhcExtraHours";
            this.Size = new System.Drawing.Size(900, 600);
        }

        private static void TreeColumn(TreeListColumn column, string name, string field, int index)
        {
            column.Name = name;
            column.FieldName = field;
            column.Caption = field;
            column.Visible = index >= 0;
            column.VisibleIndex = index;
        }

        private static void GridColumn(GridColumn column, string name, string field, int index)
        {
            column.Name = name;
            column.FieldName = field;
            column.Caption = field;
            column.Visible = index >= 0;
            column.VisibleIndex = index;
        }

        private static void Item(LayoutControlItem item, string name, Control control)
        {
            item.Name = name;
            item.Control = control;
        }
    }
}

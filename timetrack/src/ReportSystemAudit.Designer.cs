// The designer half of ReportSystemAudit: creates the declared controls, the grid and tree columns, the
// layout and the event handlers the screen's code uses.
namespace time.track
{
    public partial class ReportSystemAudit
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.simpleButtonGenerateReport = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleButtonRefreshData = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.dateEditEnd = new DevExpress.XtraEditors.DateEdit();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection();
            this.gridColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.bt_designerReport = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.gridColumnDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.dateEditStart = new DevExpress.XtraEditors.DateEdit();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.gridColumnApp = new DevExpress.XtraGrid.Columns.GridColumn();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.gridControl1.MainView = this.gridView1;
            this.gridView1.GridControl = this.gridControl1;
            this.gridColumnName.FieldName = "name";
            this.gridColumnName.Caption = "Name";
            this.gridColumnName.Name = "gridColumnName";
            this.gridColumnName.Visible = true;
            this.gridColumnName.VisibleIndex = 0;
            this.gridColumnDescription.FieldName = "description";
            this.gridColumnDescription.Caption = "Description";
            this.gridColumnDescription.Name = "gridColumnDescription";
            this.gridColumnDescription.Visible = true;
            this.gridColumnDescription.VisibleIndex = 1;
            this.gridColumnDate.FieldName = "date";
            this.gridColumnDate.Caption = "Date";
            this.gridColumnDate.Name = "gridColumnDate";
            this.gridColumnDate.Visible = true;
            this.gridColumnDate.VisibleIndex = 2;
            this.gridColumnApp.FieldName = "app";
            this.gridColumnApp.Caption = "App";
            this.gridColumnApp.Name = "gridColumnApp";
            this.gridColumnApp.Visible = true;
            this.gridColumnApp.VisibleIndex = 3;
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { this.gridColumnName, this.gridColumnDescription, this.gridColumnDate, this.gridColumnApp });
            this.groupControl1.Name = "groupControl1";
            this.simpleButtonGenerateReport.Name = "simpleButtonGenerateReport";
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.gridControl1.Name = "gridControl1";
            this.simpleButtonRefreshData.Name = "simpleButtonRefreshData";
            this.dateEditEnd.Name = "dateEditEnd";
            this.bt_designerReport.Name = "bt_designerReport";
            this.dateEditStart.Name = "dateEditStart";
            this.layoutControl1.Controls.Add(this.groupControl1);
            this.layoutControl1.Controls.Add(this.simpleButtonGenerateReport);
            this.layoutControl1.Controls.Add(this.simpleButtonCancel);
            this.layoutControl1.Controls.Add(this.gridControl1);
            this.layoutControl1.Controls.Add(this.simpleButtonRefreshData);
            this.layoutControl1.Controls.Add(this.dateEditEnd);
            this.layoutControl1.Controls.Add(this.bt_designerReport);
            this.layoutControl1.Controls.Add(this.dateEditStart);
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControlItem1.Control = this.groupControl1;
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem2.Control = this.simpleButtonGenerateReport;
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem3.Control = this.simpleButtonCancel;
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem6.Control = this.gridControl1;
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem8.Control = this.simpleButtonRefreshData;
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem5.Control = this.dateEditEnd;
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem4.Control = this.bt_designerReport;
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { this.layoutControlItem1, this.layoutControlItem2, this.layoutControlItem3, this.layoutControlItem6, this.layoutControlItem8, this.layoutControlItem5, this.layoutControlItem4 });
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Controls.Add(this.layoutControl1);
            this.simpleButtonGenerateReport.Click += this.simpleButtonGenerateReport_Click;
            this.simpleButtonCancel.Click += this.simpleButtonCancel_Click;
            this.simpleButtonRefreshData.Click += this.barButtonRefrestData_Click;
            this.Name = "ReportSystemAudit";
            this.Size = new System.Drawing.Size(900, 600);
        }
    }
}

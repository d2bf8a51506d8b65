using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;

namespace time.track
{
    /// <summary>
    /// Designer half of AuxiliarTableTypeExtraHour: the grid of TypeExtraHourDto rows (id, code,
    /// description, factor, number of hours, start and end time, by period) and the New, Save and
    /// Delete buttons.
    /// </summary>
    public partial class AuxiliarTableTypeExtraHour
    {
        /// <summary>Shows the rows of the binding source the main window fills (FormMain.bindingSourceTypeExtraHour).</summary>
        internal void ShowRows(BindingSource rows)
        {
            gridControl1.DataSource = rows;
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.groupControl1 = new GroupControl();
            this.layoutControl1 = new LayoutControl();
            this.gridControl1 = new GridControl();
            this.gridView1 = new GridView();
            this.gridColumnId = new GridColumn();
            this.gridColumnCode = new GridColumn();
            this.gridColumndescription = new GridColumn();
            this.gridColumnfactor = new GridColumn();
            this.gridColumnnumberHours = new GridColumn();
            this.gridColumnStartTime = new GridColumn();
            this.gridColumnEndTime = new GridColumn();
            this.gridColumnIsByPeriod = new GridColumn();
            this.repositoryItemTimeEdit1 = new RepositoryItemTimeEdit();
            this.repositoryItemTimeEdit2 = new RepositoryItemTimeEdit();
            this.simpleButton1 = new SimpleButton();
            this.simpleButtonNew = new SimpleButton();
            this.simpleButtonSave = new SimpleButton();
            this.simpleButtonClose = new SimpleButton();
            this.layoutControlGroup1 = new LayoutControlGroup();
            this.layoutControlItem1 = new LayoutControlItem();
            this.layoutControlItem2 = new LayoutControlItem();
            this.layoutControlItem3 = new LayoutControlItem();
            this.layoutControlItem4 = new LayoutControlItem();
            this.emptySpaceItem1 = new EmptySpaceItem();
            this.groupControl1.SuspendLayout();
            this.layoutControl1.SuspendLayout();
            this.SuspendLayout();
            this.groupControl1.Controls.Add(this.layoutControl1);
            this.groupControl1.Dock = DockStyle.Fill;
            this.groupControl1.Name = "groupControl1";
            this.layoutControl1.Controls.Add(this.gridControl1);
            this.layoutControl1.Controls.Add(this.simpleButtonNew);
            this.layoutControl1.Controls.Add(this.simpleButtonSave);
            this.layoutControl1.Controls.Add(this.simpleButtonClose);
            this.layoutControl1.Dock = DockStyle.Fill;
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new RepositoryItem[] { this.repositoryItemTimeEdit1, this.repositoryItemTimeEdit2 });
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gridView1 });
            this.gridView1.Columns.AddRange(new GridColumn[] { this.gridColumnId, this.gridColumnCode, this.gridColumndescription, this.gridColumnfactor,
                this.gridColumnnumberHours, this.gridColumnStartTime, this.gridColumnEndTime, this.gridColumnIsByPeriod });
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            Column(this.gridColumnId, "gridColumnId", "Id", -1);
            Column(this.gridColumnCode, "gridColumnCode", "Code", 0);
            Column(this.gridColumndescription, "gridColumndescription", "Description", 1);
            Column(this.gridColumnfactor, "gridColumnfactor", "Factor", 2);
            Column(this.gridColumnnumberHours, "gridColumnnumberHours", "NumberHours", 3);
            Column(this.gridColumnStartTime, "gridColumnStartTime", "StartTime", 4);
            this.gridColumnStartTime.ColumnEdit = this.repositoryItemTimeEdit1;
            Column(this.gridColumnEndTime, "gridColumnEndTime", "EndTime", 5);
            this.gridColumnEndTime.ColumnEdit = this.repositoryItemTimeEdit2;
            Column(this.gridColumnIsByPeriod, "gridColumnIsByPeriod", "IsByPeriod", 6);
            this.repositoryItemTimeEdit1.Name = "repositoryItemTimeEdit1";
            this.repositoryItemTimeEdit2.Name = "repositoryItemTimeEdit2";
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Visible = false;
            this.simpleButtonNew.Name = "simpleButtonNew";
            this.simpleButtonNew.Text = "+";
            this.simpleButtonNew.Click += this.simpleButtonNew_Click;
            this.simpleButtonSave.Name = "simpleButtonSave";
            this.simpleButtonSave.Text = Resources.Save;
            this.simpleButtonSave.Click += this.simpleButtonSave_Click;
            this.simpleButtonClose.Name = "simpleButtonClose";
            this.simpleButtonClose.Text = "-";
            this.simpleButtonClose.Click += this.simpleButtonClose_Click;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { this.layoutControlItem1, this.layoutControlItem4, this.layoutControlItem2, this.emptySpaceItem1, this.layoutControlItem3 });
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlItem1.Control = this.gridControl1;
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem2.Control = this.simpleButtonSave;
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.TextVisible = false;
            this.layoutControlItem3.Control = this.simpleButtonClose;
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.TextVisible = false;
            this.layoutControlItem4.Control = this.simpleButtonNew;
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.TextVisible = false;
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.Controls.Add(this.groupControl1);
            this.Name = "AuxiliarTableTypeExtraHour";
            this.Size = new System.Drawing.Size(700, 400);
            this.groupControl1.ResumeLayout(false);
            this.layoutControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private static void Column(GridColumn column, string name, string field, int index)
        {
            column.Name = name;
            column.FieldName = field;
            column.Caption = Resources.ResourceManager.GetString(field) ?? field;
            column.Visible = index >= 0;
            column.VisibleIndex = index;
        }
    }
}

using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using track.domain.Entities;

namespace time.track
{
    /// <summary>Designer half of AuxiliarTableTaskManagementProfiles: the grid of TaskManagementProfileDto rows (column taskProfileDescription) and the New, Save, Delete and Close buttons.</summary>
    public partial class AuxiliarTableTaskManagementProfiles
    {
        /// <summary>Reads the rows from the database into bindingList and shows them in the grid.</summary>
        public void bindTaskManagementProfileTable(bool refresh)
        {
            bindingList = new BindingList<TaskManagementProfileDto>(main.container.TaskManagementProfileService.GetAll());
            gridControl1.DataSource = bindingList;
            if (refresh)
            {
                gridControl1.RefreshDataSource();
            }
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.groupControl1 = new GroupControl();
            this.layoutControl1 = new LayoutControl();
            this.gridControl1 = new GridControl();
            this.gridView1 = new GridView();
            this.gridColumnName = new GridColumn();
            this.simpleButton1 = new SimpleButton();
            this.simpleButtonSave = new SimpleButton();
            this.simpleButtonDel = new SimpleButton();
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
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.layoutControl1);
            this.groupControl1.Dock = DockStyle.Fill;
            this.groupControl1.Name = "groupControl1";
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.gridControl1);
            this.layoutControl1.Controls.Add(this.simpleButton1);
            this.layoutControl1.Controls.Add(this.simpleButtonSave);
            this.layoutControl1.Controls.Add(this.simpleButtonDel);
            this.layoutControl1.Controls.Add(this.simpleButtonClose);
            this.layoutControl1.Dock = DockStyle.Fill;
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // gridControl1
            // 
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gridView1 });
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new GridColumn[] { this.gridColumnName });
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            // 
            // gridColumnName
            // 
            this.gridColumnName.Caption = Resources.Name;
            this.gridColumnName.FieldName = "taskProfileDescription";
            this.gridColumnName.Name = "gridColumnName";
            this.gridColumnName.Visible = true;
            this.gridColumnName.VisibleIndex = 0;
            // 
            // simpleButton1
            // 
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Text = "+";
            this.simpleButton1.Click += this.btnNew_Click;
            // 
            // simpleButtonSave
            // 
            this.simpleButtonSave.Name = "simpleButtonSave";
            this.simpleButtonSave.Text = Resources.Save;
            this.simpleButtonSave.Click += this.btnSave_Click;
            // 
            // simpleButtonDel
            // 
            this.simpleButtonDel.Name = "simpleButtonDel";
            this.simpleButtonDel.Text = "-";
            this.simpleButtonDel.Click += this.btnDel_Click;
            // 
            // simpleButtonClose
            // 
            this.simpleButtonClose.Name = "simpleButtonClose";
            this.simpleButtonClose.Text = Resources.Close;
            this.simpleButtonClose.Click += (s, e) => main.closePaginaPrincipal();
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { this.layoutControlItem1, this.layoutControlItem2, this.layoutControlItem4, this.emptySpaceItem1, this.layoutControlItem3 });
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlItem1.Control = this.gridControl1;
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.TextVisible = false;
            this.layoutControlItem2.Control = this.simpleButtonSave;
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.TextVisible = false;
            this.layoutControlItem3.Control = this.simpleButtonClose;
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.TextVisible = false;
            this.layoutControlItem4.Control = this.simpleButtonDel;
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.TextVisible = false;
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            // 
            // AuxiliarTableTaskManagementProfiles
            // 
            this.Controls.Add(this.groupControl1);
            this.Name = "AuxiliarTableTaskManagementProfiles";
            this.Size = new System.Drawing.Size(600, 400);
            this.groupControl1.ResumeLayout(false);
            this.layoutControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

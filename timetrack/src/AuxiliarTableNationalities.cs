/*
 * Shows NationalityDto rows in a single-column DevExpress grid bound to bindingList, with Save,
 * delete and Close buttons in the same layout control. InitializeComponent creates the controls
 * and the Name column, and the constructor then binds the grid to the list, so the list's contents
 * become the grid's rows.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using System.ComponentModel;
using track.composition;
using track.domain.Entities;
using track.resources;
namespace time.track
{
    /// <summary>
    /// Kept out of the Visual Studio toolbox so the designer does not offer it for dropping onto
    /// other forms.
    /// </summary>
    [ToolboxItem(false)]
    public class AuxiliarTableNationalities : DevExpress.XtraEditors.XtraUserControl
    {
        private FormMain main;
        /// <summary>
        /// Holds the rows the grid shows and edits. The grid binds to this instance only in the
        /// constructor, so change its contents instead of assigning a new list.
        /// </summary>
        public BindingList<NationalityDto> bindingList = new BindingList<NationalityDto>();

        private System.ComponentModel.IContainer components;
        private GroupControl groupControl1;
        private GridControl gridControl1;
        private GridView gridView1;
        private GridColumn gridColumnName;
        private LayoutControl layoutControl1;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem layoutControlItem1;
        private SimpleButton simpleButton1;
        private SimpleButton simpleButtonSave;
        private LayoutControlItem layoutControlItem2;
        private EmptySpaceItem emptySpaceItem1;
        private SimpleButton simpleButtonClose;
        private LayoutControlItem layoutControlItem3;
        private SimpleButton simpleButtonDel;
        private LayoutControlItem layoutControlItem4;

        public AuxiliarTableNationalities()
        {
            // Has to come before the DataSource assignment, since gridControl1 does not exist
            // until InitializeComponent creates it.
            this.InitializeComponent();

            // BindingList raises change notifications, so rows added to or removed from
            // bindingList show in the grid without rebinding.
            gridControl1.DataSource = bindingList;
        }

        public void InitializeLanguageResource()
        {
        }

        public void setFormMainReference(FormMain fm)
        {

        }

        private void simpleButtonDel_Click(object sender, EventArgs e)
        {
        }

        private void simpleButtonClose_Click(object sender, EventArgs e)
        {
        }

        private void simpleButtonSave_Click(object sender, EventArgs e)
        {
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Nests group, layout control, grid and buttons, with the outer two docked to fill. Layout
        /// stays suspended until every child is added, so arrangement runs once at the end. The
        /// only column's FieldName "Name" must match a NationalityDto property for binding, and its
        /// caption and the button texts come from Resources.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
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
            this.groupControl1.Controls.Add(this.layoutControl1);
            this.groupControl1.Dock = DockStyle.Fill;
            this.groupControl1.Name = "groupControl1";
            this.layoutControl1.Controls.Add(this.gridControl1);
            this.layoutControl1.Controls.Add(this.simpleButton1);
            this.layoutControl1.Controls.Add(this.simpleButtonSave);
            this.layoutControl1.Controls.Add(this.simpleButtonDel);
            this.layoutControl1.Controls.Add(this.simpleButtonClose);
            this.layoutControl1.Dock = DockStyle.Fill;
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gridView1 });
            this.gridView1.Columns.AddRange(new GridColumn[] { this.gridColumnName });
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridColumnName.Caption = Resources.Name;
            this.gridColumnName.FieldName = "Name";
            this.gridColumnName.Name = "gridColumnName";
            this.gridColumnName.Visible = true;
            this.gridColumnName.VisibleIndex = 0;
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Text = "+";
            this.simpleButtonSave.Name = "simpleButtonSave";
            this.simpleButtonSave.Text = Resources.Save;
            this.simpleButtonSave.Click += this.simpleButtonSave_Click;
            this.simpleButtonDel.Name = "simpleButtonDel";
            this.simpleButtonDel.Text = "-";
            this.simpleButtonDel.Click += this.simpleButtonDel_Click;
            this.simpleButtonClose.Name = "simpleButtonClose";
            this.simpleButtonClose.Text = Resources.Close;
            this.simpleButtonClose.Click += this.simpleButtonClose_Click;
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
            this.Controls.Add(this.groupControl1);
            this.Name = "AuxiliarTableNationalities";
            this.Size = new System.Drawing.Size(600, 400);
            this.groupControl1.ResumeLayout(false);
            this.layoutControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private bool IsValid(NationalityDto nationality)
        {
            // Returns true for any nationality passed in, so every row counts as valid.
            return true;
        }
    }
}

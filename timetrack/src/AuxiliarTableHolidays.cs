using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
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
    public class AuxiliarTableHolidays : DevExpress.XtraEditors.XtraUserControl
    {
        private FormMain main;
        /// <summary>
        /// Holds the rows the grid shows and edits. The grid is bound to this instance once, in the
        /// constructor. Change its contents rather than assigning a new list, or the grid keeps
        /// showing the old one.
        /// </summary>
        public BindingList<HolidayDto> bindingList = new BindingList<HolidayDto>();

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
        private GridColumn gridColumnDay;
        private GridColumn gridColumnMonth;
        private GridColumn gridColumnYear;
        private GridColumn gridColumnFixed;
        private RepositoryItemCheckEdit repositoryItemCheckEditFixed;
        private GridColumn gridColumnDescription;
        private GridColumn gridColumnHolidayCity;
        private RepositoryItemLookUpEdit repositoryItemLookUpEditHolidayCity;
        private GridColumn gridColumnHalfDay;
        private RepositoryItemCheckEdit repositoryItemCheckEditHalfDay;

        public AuxiliarTableHolidays()
        {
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

        private void InitializeComponent()
        {
        }

        private bool IsValid(HolidayDto holiday)
        {
            return true;
        }
    }
}

using System;
using System.ComponentModel;
using System.Windows.Forms;
using track.domain.Entities;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;


namespace time.track
{
	[System.ComponentModel.ToolboxItem(false)]
	public class AuxiliarTableCountries : DevExpress.XtraEditors.XtraUserControl
	{
		// Reference    
		private FormMain main;

		// Properties
		public BindingList<CountryDto> bindingList;
		private DevExpress.XtraEditors.GroupControl groupControl1;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
		private DevExpress.XtraLayout.LayoutControl layoutControl1;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		private DevExpress.XtraEditors.SimpleButton simpleButtonSave;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
		private DevExpress.XtraEditors.SimpleButton simpleButtonClose;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
		private DevExpress.XtraEditors.SimpleButton simpleButtonDel;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
		private System.ComponentModel.IContainer components;

		// Methods
		public AuxiliarTableCountries()
		{
		}

		public void InitializeLanguageResource()
		{
		}

		public void setFormMainReference(FormMain fm)
		{

		}

		protected override void Dispose(bool disposing)
		{
		}

		#region Component Designer generated code

		#region Events

		private void simpleButtonSave_Click(object sender, EventArgs e)
		{
		}

		private void simpleButtonClose_Click(object sender, EventArgs e)
		{
		}

		private void simpleButtonDel_Click(object sender, EventArgs e)
		{
		}
		#endregion

		private void InitializeComponent()
		{
		}
		#endregion

		#region Auxiliar Methods

		private bool IsValid(CountryDto item)
		{
            return true;
		}
		#endregion
    }
}

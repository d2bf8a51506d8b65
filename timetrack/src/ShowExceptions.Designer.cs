namespace time.track
{
    /// <summary>The designer half of the exceptions screen: the grid of untreated exceptions and its buttons.</summary>
    public partial class ShowExceptions
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnIdException = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemDateEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.gridColumnHour = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTimeEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
            this.gridColumnIdEmployee = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnIdMoviment = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnExceptionType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemLookUpEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.gridColumnComments = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnFuncNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnFuncName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnDepartment = new DevExpress.XtraGrid.Columns.GridColumn();
            this.simpleButtonIgnoreExceptions = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonGenerateReport = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonExit = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonExceptionTreatment = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.groupControl1.SuspendLayout();
            this.layoutControl1.SuspendLayout();
            this.SuspendLayout();
            this.groupControl1.Controls.Add(this.layoutControl1);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Name = "groupControl1";
            this.layoutControl1.Controls.Add(this.gridControl1);
            this.layoutControl1.Controls.Add(this.simpleButtonExceptionTreatment);
            this.layoutControl1.Controls.Add(this.simpleButtonIgnoreExceptions);
            this.layoutControl1.Controls.Add(this.simpleButtonGenerateReport);
            this.layoutControl1.Controls.Add(this.simpleButtonExit);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemDateEdit1,
            this.repositoryItemTimeEdit1,
            this.repositoryItemLookUpEdit1});
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnIdException,
            this.gridColumnIdEmployee,
            this.gridColumnFuncNumber,
            this.gridColumnFuncName,
            this.gridColumnDepartment,
            this.gridColumnDate,
            this.gridColumnHour,
            this.gridColumnExceptionType,
            this.gridColumnIdMoviment,
            this.gridColumnComments});
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridColumnIdException.FieldName = "ID_Excepcao";
            this.gridColumnIdException.Name = "gridColumnIdException";
            this.gridColumnIdException.Visible = false;
            this.gridColumnIdEmployee.FieldName = "ID_Employee";
            this.gridColumnIdEmployee.Name = "gridColumnIdEmployee";
            this.gridColumnIdEmployee.Visible = false;
            this.gridColumnFuncNumber.FieldName = "FuncNumber";
            this.gridColumnFuncNumber.Name = "gridColumnFuncNumber";
            this.gridColumnFuncNumber.Visible = true;
            this.gridColumnFuncNumber.VisibleIndex = 0;
            this.gridColumnFuncName.FieldName = "FuncName";
            this.gridColumnFuncName.Name = "gridColumnFuncName";
            this.gridColumnFuncName.Visible = true;
            this.gridColumnFuncName.VisibleIndex = 1;
            this.gridColumnDepartment.FieldName = "Department";
            this.gridColumnDepartment.Name = "gridColumnDepartment";
            this.gridColumnDepartment.Visible = true;
            this.gridColumnDepartment.VisibleIndex = 2;
            this.gridColumnDate.ColumnEdit = this.repositoryItemDateEdit1;
            this.gridColumnDate.FieldName = "Date";
            this.gridColumnDate.Name = "gridColumnDate";
            this.gridColumnDate.Visible = true;
            this.gridColumnDate.VisibleIndex = 3;
            this.gridColumnHour.ColumnEdit = this.repositoryItemTimeEdit1;
            this.gridColumnHour.FieldName = "Hour";
            this.gridColumnHour.Name = "gridColumnHour";
            this.gridColumnHour.Visible = true;
            this.gridColumnHour.VisibleIndex = 4;
            this.gridColumnExceptionType.FieldName = "ExceptionType";
            this.gridColumnExceptionType.Name = "gridColumnExceptionType";
            this.gridColumnExceptionType.Visible = true;
            this.gridColumnExceptionType.VisibleIndex = 5;
            this.gridColumnIdMoviment.FieldName = "ID_Moviment";
            this.gridColumnIdMoviment.Name = "gridColumnIdMoviment";
            this.gridColumnIdMoviment.Visible = false;
            this.gridColumnComments.FieldName = "Comments";
            this.gridColumnComments.Name = "gridColumnComments";
            this.gridColumnComments.Visible = true;
            this.gridColumnComments.VisibleIndex = 6;
            this.repositoryItemDateEdit1.Name = "repositoryItemDateEdit1";
            this.repositoryItemTimeEdit1.Name = "repositoryItemTimeEdit1";
            this.repositoryItemLookUpEdit1.Name = "repositoryItemLookUpEdit1";
            this.simpleButtonExceptionTreatment.Name = "simpleButtonExceptionTreatment";
            this.simpleButtonExceptionTreatment.Click += new System.EventHandler(this.simpleButtonExceptionTreatment_Click);
            this.simpleButtonIgnoreExceptions.Name = "simpleButtonIgnoreExceptions";
            this.simpleButtonIgnoreExceptions.Click += new System.EventHandler(this.simpleButtonIgnoreExceptions_Click);
            this.simpleButtonGenerateReport.Name = "simpleButtonGenerateReport";
            this.simpleButtonGenerateReport.Click += new System.EventHandler(this.simpleButtonGenerateReport_Click);
            this.simpleButtonExit.Name = "simpleButtonExit";
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2,
            this.layoutControlItem1,
            this.layoutControlItem5,
            this.layoutControlItem6,
            this.emptySpaceItem2,
            this.layoutControlItem7});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlItem2.Control = this.gridControl1;
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem1.Control = this.simpleButtonExceptionTreatment;
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem5.Control = this.simpleButtonIgnoreExceptions;
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem6.Control = this.simpleButtonGenerateReport;
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.layoutControlItem7.Control = this.simpleButtonExit;
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.Controls.Add(this.groupControl1);
            this.Name = "ShowExceptions";
            this.groupControl1.ResumeLayout(false);
            this.layoutControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

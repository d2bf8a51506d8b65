// The designer halves of the employee data assignment popups: each creates its declared controls in
// its layout (an editor per row, Save and Cancel at the foot). The lookups are bound to an empty list of
// their rows, whose columns PopulateColumns lists before the rows are set.
using time.track.AdministrationAttributes;

namespace time.track
{
    public partial class EmployeesDataAssignmentSchedules
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.simpleButtonSave = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.dxErrorProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.lookUpEditSchedule = new DevExpress.XtraEditors.LookUpEdit();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.dateEditBeginDate = new DevExpress.XtraEditors.DateEdit();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.dateEditEndDate = new DevExpress.XtraEditors.DateEdit();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControl1.SuspendLayout();
            this.SuspendLayout();
            this.layoutControl1.Controls.Add(this.simpleButtonSave);
            this.layoutControl1.Controls.Add(this.simpleButtonCancel);
            this.layoutControl1.Controls.Add(this.lookUpEditSchedule);
            this.layoutControl1.Controls.Add(this.dateEditBeginDate);
            this.layoutControl1.Controls.Add(this.dateEditEndDate);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.simpleButtonSave.Name = "simpleButtonSave";
            this.simpleButtonSave.Text = "Save";
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Text = "Cancel";
            this.lookUpEditSchedule.Name = "lookUpEditSchedule";
            this.lookUpEditSchedule.Properties.DataSource = new ParametersLookupProperty();
            this.dateEditBeginDate.Name = "dateEditBeginDate";
            this.dateEditEndDate.Name = "dateEditEndDate";
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { this.layoutControlItem1, this.layoutControlItem3, this.layoutControlItem4, this.emptySpaceItem1, this.emptySpaceItem2, this.layoutControlItem2, this.layoutControlItem9 });
            this.layoutControlItem2.Control = this.simpleButtonSave;
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.TextVisible = false;
            this.layoutControlItem9.Control = this.simpleButtonCancel;
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.TextVisible = false;
            this.layoutControlItem1.Control = this.lookUpEditSchedule;
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Text = "Schedule";
            this.layoutControlItem3.Control = this.dateEditBeginDate;
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Text = "Start date";
            this.layoutControlItem4.Control = this.dateEditEndDate;
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Text = "End date";
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.Controls.Add(this.layoutControl1);
            this.Name = "EmployeesDataAssignmentSchedules";
            this.Size = new System.Drawing.Size(420, 240);
            this.layoutControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }

    public partial class EmployeesDataAssignmentScalesServices
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.simpleButtonSave = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.dxErrorProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.lookUpEditSchedule = new DevExpress.XtraEditors.LookUpEdit();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.dateEditBeginDate = new DevExpress.XtraEditors.DateEdit();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.dateEditEndDate = new DevExpress.XtraEditors.DateEdit();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControl1.SuspendLayout();
            this.SuspendLayout();
            this.layoutControl1.Controls.Add(this.simpleButtonSave);
            this.layoutControl1.Controls.Add(this.simpleButtonCancel);
            this.layoutControl1.Controls.Add(this.lookUpEditSchedule);
            this.layoutControl1.Controls.Add(this.dateEditBeginDate);
            this.layoutControl1.Controls.Add(this.dateEditEndDate);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.simpleButtonSave.Name = "simpleButtonSave";
            this.simpleButtonSave.Text = "Save";
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Text = "Cancel";
            this.lookUpEditSchedule.Name = "lookUpEditSchedule";
            this.lookUpEditSchedule.Properties.DataSource = new ParametersLookupProperty();
            this.dateEditBeginDate.Name = "dateEditBeginDate";
            this.dateEditEndDate.Name = "dateEditEndDate";
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { this.layoutControlItem1, this.layoutControlItem3, this.layoutControlItem4, this.emptySpaceItem1, this.emptySpaceItem2, this.layoutControlItem2, this.layoutControlItem9 });
            this.layoutControlItem2.Control = this.simpleButtonSave;
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.TextVisible = false;
            this.layoutControlItem9.Control = this.simpleButtonCancel;
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.TextVisible = false;
            this.layoutControlItem1.Control = this.lookUpEditSchedule;
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Text = "Schedule";
            this.layoutControlItem3.Control = this.dateEditBeginDate;
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Text = "Start date";
            this.layoutControlItem4.Control = this.dateEditEndDate;
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Text = "End date";
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.Controls.Add(this.layoutControl1);
            this.Name = "EmployeesDataAssignmentScalesServices";
            this.Size = new System.Drawing.Size(420, 240);
            this.layoutControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }

    public partial class EmployeesDataAssignmentProfessionalCategory
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.simpleButtonSave = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.dxErrorProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.dateEditBeginDate = new DevExpress.XtraEditors.DateEdit();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.dateEditEndDate = new DevExpress.XtraEditors.DateEdit();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lookUpEditCargo = new DevExpress.XtraEditors.LookUpEdit();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControl1.SuspendLayout();
            this.SuspendLayout();
            this.layoutControl1.Controls.Add(this.simpleButtonSave);
            this.layoutControl1.Controls.Add(this.simpleButtonCancel);
            this.layoutControl1.Controls.Add(this.dateEditBeginDate);
            this.layoutControl1.Controls.Add(this.dateEditEndDate);
            this.layoutControl1.Controls.Add(this.lookUpEditCargo);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.simpleButtonSave.Name = "simpleButtonSave";
            this.simpleButtonSave.Text = "Save";
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Text = "Cancel";
            this.dateEditBeginDate.Name = "dateEditBeginDate";
            this.dateEditEndDate.Name = "dateEditEndDate";
            this.lookUpEditCargo.Name = "lookUpEditCargo";
            this.lookUpEditCargo.Properties.DataSource = new AttributesLookupProperty();
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { this.layoutControlItem3, this.layoutControlItem4, this.layoutControlItem1, this.emptySpaceItem1, this.emptySpaceItem2, this.layoutControlItem2, this.layoutControlItem9 });
            this.layoutControlItem2.Control = this.simpleButtonSave;
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.TextVisible = false;
            this.layoutControlItem9.Control = this.simpleButtonCancel;
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.TextVisible = false;
            this.layoutControlItem3.Control = this.dateEditBeginDate;
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Text = "Start date";
            this.layoutControlItem4.Control = this.dateEditEndDate;
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Text = "End date";
            this.layoutControlItem1.Control = this.lookUpEditCargo;
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Text = "Professional category";
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.Controls.Add(this.layoutControl1);
            this.Name = "EmployeesDataAssignmentProfessionalCategory";
            this.Size = new System.Drawing.Size(420, 240);
            this.layoutControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }

    public partial class EmployeesDataAssignmentSkills
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.simpleButtonSave = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.dxErrorProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.dateEditBeginDate = new DevExpress.XtraEditors.DateEdit();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lookUpEditSkill = new DevExpress.XtraEditors.LookUpEdit();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControl1.SuspendLayout();
            this.SuspendLayout();
            this.layoutControl1.Controls.Add(this.simpleButtonSave);
            this.layoutControl1.Controls.Add(this.simpleButtonCancel);
            this.layoutControl1.Controls.Add(this.dateEditBeginDate);
            this.layoutControl1.Controls.Add(this.lookUpEditSkill);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.simpleButtonSave.Name = "simpleButtonSave";
            this.simpleButtonSave.Text = "Save";
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Text = "Cancel";
            this.dateEditBeginDate.Name = "dateEditBeginDate";
            this.lookUpEditSkill.Name = "lookUpEditSkill";
            this.lookUpEditSkill.Properties.DataSource = new AttributesLookupProperty();
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { this.layoutControlItem3, this.layoutControlItem1, this.emptySpaceItem1, this.emptySpaceItem2, this.layoutControlItem2, this.layoutControlItem9 });
            this.layoutControlItem2.Control = this.simpleButtonSave;
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.TextVisible = false;
            this.layoutControlItem9.Control = this.simpleButtonCancel;
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.TextVisible = false;
            this.layoutControlItem3.Control = this.dateEditBeginDate;
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Text = "Start date";
            this.layoutControlItem1.Control = this.lookUpEditSkill;
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Text = "Skill";
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.Controls.Add(this.layoutControl1);
            this.Name = "EmployeesDataAssignmentSkills";
            this.Size = new System.Drawing.Size(420, 210);
            this.layoutControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }

    public partial class EmployeesDataAssignmentSuperior
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.simpleButtonSave = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.dxErrorProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.lookUpEditSuperior = new DevExpress.XtraEditors.LookUpEdit();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.spinEditSuperiorLevel = new DevExpress.XtraEditors.SpinEdit();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.checkedComboBoxEditTypeOfLevel = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControl1.SuspendLayout();
            this.SuspendLayout();
            this.layoutControl1.Controls.Add(this.simpleButtonSave);
            this.layoutControl1.Controls.Add(this.simpleButtonCancel);
            this.layoutControl1.Controls.Add(this.lookUpEditSuperior);
            this.layoutControl1.Controls.Add(this.spinEditSuperiorLevel);
            this.layoutControl1.Controls.Add(this.checkedComboBoxEditTypeOfLevel);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.simpleButtonSave.Name = "simpleButtonSave";
            this.simpleButtonSave.Text = "Save";
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Text = "Cancel";
            this.lookUpEditSuperior.Name = "lookUpEditSuperior";
            this.lookUpEditSuperior.Properties.DataSource = new ParametersLookupProperty();
            this.spinEditSuperiorLevel.Name = "spinEditSuperiorLevel";
            this.checkedComboBoxEditTypeOfLevel.Name = "checkedComboBoxEditTypeOfLevel";
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { this.layoutControlItem1, this.layoutControlItem3, this.layoutControlItem4, this.emptySpaceItem1, this.layoutControlItem2, this.layoutControlItem9 });
            this.layoutControlItem2.Control = this.simpleButtonSave;
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.TextVisible = false;
            this.layoutControlItem9.Control = this.simpleButtonCancel;
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.TextVisible = false;
            this.layoutControlItem1.Control = this.lookUpEditSuperior;
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Text = "Superior";
            this.layoutControlItem3.Control = this.spinEditSuperiorLevel;
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Text = "Level";
            this.layoutControlItem4.Control = this.checkedComboBoxEditTypeOfLevel;
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Text = "Type of level";
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.Controls.Add(this.layoutControl1);
            this.Name = "EmployeesDataAssignmentSuperior";
            this.Size = new System.Drawing.Size(420, 240);
            this.layoutControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }

    public partial class EmployeesDataAssignmentTraining
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.simpleButtonSave = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.dxErrorProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.textEditTrainingName = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.checkEditEfficiency = new DevExpress.XtraEditors.CheckEdit();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.checkEditPresence = new DevExpress.XtraEditors.CheckEdit();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.textEditTrainingDescription = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.dateEditTraining = new DevExpress.XtraEditors.DateEdit();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.textEditTrainingHours = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.textEditTrainingArea = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.textEditTrainingInitiative = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.textEditTrainingSchedule = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            this.textEditTrainingEntity = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            this.textEditTrainingCertified = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            this.textEditTrainingTheme = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
            this.textEditTrainingEntityName = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlItem15 = new DevExpress.XtraLayout.LayoutControlItem();
            this.textEditTrainingValue = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlItem16 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControl1.SuspendLayout();
            this.SuspendLayout();
            this.layoutControl1.Controls.Add(this.simpleButtonSave);
            this.layoutControl1.Controls.Add(this.simpleButtonCancel);
            this.layoutControl1.Controls.Add(this.textEditTrainingName);
            this.layoutControl1.Controls.Add(this.checkEditEfficiency);
            this.layoutControl1.Controls.Add(this.checkEditPresence);
            this.layoutControl1.Controls.Add(this.textEditTrainingDescription);
            this.layoutControl1.Controls.Add(this.dateEditTraining);
            this.layoutControl1.Controls.Add(this.textEditTrainingHours);
            this.layoutControl1.Controls.Add(this.textEditTrainingArea);
            this.layoutControl1.Controls.Add(this.textEditTrainingInitiative);
            this.layoutControl1.Controls.Add(this.textEditTrainingSchedule);
            this.layoutControl1.Controls.Add(this.textEditTrainingEntity);
            this.layoutControl1.Controls.Add(this.textEditTrainingCertified);
            this.layoutControl1.Controls.Add(this.textEditTrainingTheme);
            this.layoutControl1.Controls.Add(this.textEditTrainingEntityName);
            this.layoutControl1.Controls.Add(this.textEditTrainingValue);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.simpleButtonSave.Name = "simpleButtonSave";
            this.simpleButtonSave.Text = "Save";
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Text = "Cancel";
            this.textEditTrainingName.Name = "textEditTrainingName";
            this.checkEditEfficiency.Name = "checkEditEfficiency";
            this.checkEditEfficiency.Text = "Efficiency";
            this.checkEditPresence.Name = "checkEditPresence";
            this.checkEditPresence.Text = "Presence";
            this.textEditTrainingDescription.Name = "textEditTrainingDescription";
            this.dateEditTraining.Name = "dateEditTraining";
            this.textEditTrainingHours.Name = "textEditTrainingHours";
            this.textEditTrainingArea.Name = "textEditTrainingArea";
            this.textEditTrainingInitiative.Name = "textEditTrainingInitiative";
            this.textEditTrainingSchedule.Name = "textEditTrainingSchedule";
            this.textEditTrainingEntity.Name = "textEditTrainingEntity";
            this.textEditTrainingCertified.Name = "textEditTrainingCertified";
            this.textEditTrainingTheme.Name = "textEditTrainingTheme";
            this.textEditTrainingEntityName.Name = "textEditTrainingEntityName";
            this.textEditTrainingValue.Name = "textEditTrainingValue";
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { this.layoutControlItem1, this.layoutControlItem3, this.layoutControlItem4, this.layoutControlItem5, this.layoutControlItem6, this.layoutControlItem7, this.layoutControlItem8, this.layoutControlItem10, this.layoutControlItem11, this.layoutControlItem12, this.layoutControlItem13, this.layoutControlItem14, this.layoutControlItem15, this.layoutControlItem16, this.emptySpaceItem1, this.emptySpaceItem2, this.layoutControlItem2, this.layoutControlItem9 });
            this.layoutControlItem2.Control = this.simpleButtonSave;
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.TextVisible = false;
            this.layoutControlItem9.Control = this.simpleButtonCancel;
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.TextVisible = false;
            this.layoutControlItem1.Control = this.textEditTrainingName;
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Text = "Name";
            this.layoutControlItem3.Control = this.checkEditEfficiency;
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.TextVisible = false;
            this.layoutControlItem4.Control = this.checkEditPresence;
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.TextVisible = false;
            this.layoutControlItem5.Control = this.textEditTrainingDescription;
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Text = "Description";
            this.layoutControlItem6.Control = this.dateEditTraining;
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Text = "Date";
            this.layoutControlItem7.Control = this.textEditTrainingHours;
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Text = "Hours";
            this.layoutControlItem8.Control = this.textEditTrainingArea;
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Text = "Area";
            this.layoutControlItem10.Control = this.textEditTrainingInitiative;
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Text = "Initiative";
            this.layoutControlItem11.Control = this.textEditTrainingSchedule;
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.Text = "Schedule";
            this.layoutControlItem12.Control = this.textEditTrainingEntity;
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Text = "Entity";
            this.layoutControlItem13.Control = this.textEditTrainingCertified;
            this.layoutControlItem13.Name = "layoutControlItem13";
            this.layoutControlItem13.Text = "Certified";
            this.layoutControlItem14.Control = this.textEditTrainingTheme;
            this.layoutControlItem14.Name = "layoutControlItem14";
            this.layoutControlItem14.Text = "Theme";
            this.layoutControlItem15.Control = this.textEditTrainingEntityName;
            this.layoutControlItem15.Name = "layoutControlItem15";
            this.layoutControlItem15.Text = "Entity name";
            this.layoutControlItem16.Control = this.textEditTrainingValue;
            this.layoutControlItem16.Name = "layoutControlItem16";
            this.layoutControlItem16.Text = "Value";
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.Controls.Add(this.layoutControl1);
            this.Name = "EmployeesDataAssignmentTraining";
            this.Size = new System.Drawing.Size(420, 570);
            this.layoutControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }

    public partial class EmployeesDataAssignmentVacations
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.simpleButtonSave = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.dxErrorProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.dateEditVacationsResumeYear = new DevExpress.XtraEditors.DateEdit();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.textEditVacationsTotal = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.textEditVacationsOlder = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.textEditVacationsCode = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.textEditVacationsNotes = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControl1.SuspendLayout();
            this.SuspendLayout();
            this.layoutControl1.Controls.Add(this.simpleButtonSave);
            this.layoutControl1.Controls.Add(this.simpleButtonCancel);
            this.layoutControl1.Controls.Add(this.dateEditVacationsResumeYear);
            this.layoutControl1.Controls.Add(this.textEditVacationsTotal);
            this.layoutControl1.Controls.Add(this.textEditVacationsOlder);
            this.layoutControl1.Controls.Add(this.textEditVacationsCode);
            this.layoutControl1.Controls.Add(this.textEditVacationsNotes);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.simpleButtonSave.Name = "simpleButtonSave";
            this.simpleButtonSave.Text = "Save";
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Text = "Cancel";
            this.dateEditVacationsResumeYear.Name = "dateEditVacationsResumeYear";
            this.textEditVacationsTotal.Name = "textEditVacationsTotal";
            this.textEditVacationsOlder.Name = "textEditVacationsOlder";
            this.textEditVacationsCode.Name = "textEditVacationsCode";
            this.textEditVacationsNotes.Name = "textEditVacationsNotes";
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { this.layoutControlItem1, this.layoutControlItem3, this.layoutControlItem4, this.layoutControlItem5, this.layoutControlItem6, this.emptySpaceItem1, this.emptySpaceItem2, this.layoutControlItem2, this.layoutControlItem9 });
            this.layoutControlItem2.Control = this.simpleButtonSave;
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.TextVisible = false;
            this.layoutControlItem9.Control = this.simpleButtonCancel;
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.TextVisible = false;
            this.layoutControlItem1.Control = this.dateEditVacationsResumeYear;
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Text = "Year";
            this.layoutControlItem3.Control = this.textEditVacationsTotal;
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Text = "Total";
            this.layoutControlItem4.Control = this.textEditVacationsOlder;
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Text = "Previous years";
            this.layoutControlItem5.Control = this.textEditVacationsCode;
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Text = "Code";
            this.layoutControlItem6.Control = this.textEditVacationsNotes;
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Text = "Notes";
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.Controls.Add(this.layoutControl1);
            this.Name = "EmployeesDataAssignmentVacations";
            this.Size = new System.Drawing.Size(420, 300);
            this.layoutControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }

    public partial class EmployeesDataAssignmentWorkCity
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.simpleButtonSave = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.dxErrorProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lookUpEditWorkCity = new DevExpress.XtraEditors.LookUpEdit();
            this.layoutControlItemWorkCity = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControl1.SuspendLayout();
            this.SuspendLayout();
            this.layoutControl1.Controls.Add(this.simpleButtonSave);
            this.layoutControl1.Controls.Add(this.simpleButtonCancel);
            this.layoutControl1.Controls.Add(this.lookUpEditWorkCity);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.simpleButtonSave.Name = "simpleButtonSave";
            this.simpleButtonSave.Text = "Save";
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Text = "Cancel";
            this.lookUpEditWorkCity.Name = "lookUpEditWorkCity";
            this.lookUpEditWorkCity.Properties.DataSource = new AttributesLookupProperty();
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { this.layoutControlItemWorkCity, this.emptySpaceItem1, this.emptySpaceItem2, this.layoutControlItem2, this.layoutControlItem9 });
            this.layoutControlItem2.Control = this.simpleButtonSave;
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.TextVisible = false;
            this.layoutControlItem9.Control = this.simpleButtonCancel;
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.TextVisible = false;
            this.layoutControlItemWorkCity.Control = this.lookUpEditWorkCity;
            this.layoutControlItemWorkCity.Name = "layoutControlItemWorkCity";
            this.layoutControlItemWorkCity.Text = "Work city";
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.Controls.Add(this.layoutControl1);
            this.Name = "EmployeesDataAssignmentWorkCity";
            this.Size = new System.Drawing.Size(420, 180);
            this.layoutControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }

    public partial class EmployeesDataAssignmentProofOfLife
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.simpleButtonSave = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.dxErrorProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.dateEditdateNextProofOfLife = new DevExpress.XtraEditors.DateEdit();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControl1.SuspendLayout();
            this.SuspendLayout();
            this.layoutControl1.Controls.Add(this.simpleButtonSave);
            this.layoutControl1.Controls.Add(this.simpleButtonCancel);
            this.layoutControl1.Controls.Add(this.dateEditdateNextProofOfLife);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.simpleButtonSave.Name = "simpleButtonSave";
            this.simpleButtonSave.Text = "Save";
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Text = "Cancel";
            this.dateEditdateNextProofOfLife.Name = "dateEditdateNextProofOfLife";
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { this.layoutControlItem3, this.emptySpaceItem1, this.emptySpaceItem2, this.layoutControlItem2, this.layoutControlItem9 });
            this.layoutControlItem2.Control = this.simpleButtonSave;
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.TextVisible = false;
            this.layoutControlItem9.Control = this.simpleButtonCancel;
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.TextVisible = false;
            this.layoutControlItem3.Control = this.dateEditdateNextProofOfLife;
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Text = "Next proof of life";
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.Controls.Add(this.layoutControl1);
            this.Name = "EmployeesDataAssignmentProofOfLife";
            this.Size = new System.Drawing.Size(420, 180);
            this.layoutControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

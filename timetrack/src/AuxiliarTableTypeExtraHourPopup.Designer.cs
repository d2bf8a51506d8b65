using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraLayout;

namespace time.track
{
    /// <summary>Designer half of AuxiliarTableTypeExtraHourPopup: code, description, factor, start and end time, Save and Cancel.</summary>
    public partial class AuxiliarTableTypeExtraHourPopup
    {
        private void InitializeComponent()
        {
            this.components = new Container();
            this.layoutControl1 = new LayoutControl();
            this.textEditCode = new TextEdit();
            this.textEditDescription = new TextEdit();
            this.spinEditFactor = new SpinEdit();
            this.timeEditStartTime = new TimeEdit();
            this.timeEditEndTime = new TimeEdit();
            this.simpleButtonSave = new SimpleButton();
            this.simpleButtonCancel = new SimpleButton();
            this.layoutControlGroup1 = new LayoutControlGroup();
            this.layoutControlItemCode = new LayoutControlItem();
            this.layoutControlItemDescription = new LayoutControlItem();
            this.layoutControlItemfactor = new LayoutControlItem();
            this.layoutControlItemStartTime = new LayoutControlItem();
            this.layoutControlItemEndTime = new LayoutControlItem();
            this.layoutControlItem2 = new LayoutControlItem();
            this.layoutControlItem9 = new LayoutControlItem();
            this.emptySpaceItem1 = new EmptySpaceItem();
            this.dxErrorProvider1 = new DXErrorProvider(this.components);
            this.imageCollection1 = new ImageCollection(this.components);
            this.layoutControl1.SuspendLayout();
            this.SuspendLayout();
            this.layoutControl1.Controls.Add(this.textEditCode);
            this.layoutControl1.Controls.Add(this.textEditDescription);
            this.layoutControl1.Controls.Add(this.spinEditFactor);
            this.layoutControl1.Controls.Add(this.timeEditStartTime);
            this.layoutControl1.Controls.Add(this.timeEditEndTime);
            this.layoutControl1.Controls.Add(this.simpleButtonSave);
            this.layoutControl1.Controls.Add(this.simpleButtonCancel);
            this.layoutControl1.Dock = DockStyle.Fill;
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.textEditCode.Name = "textEditCode";
            this.textEditDescription.Name = "textEditDescription";
            this.spinEditFactor.Name = "spinEditFactor";
            this.timeEditStartTime.Name = "timeEditStartTime";
            this.timeEditEndTime.Name = "timeEditEndTime";
            this.simpleButtonSave.Name = "simpleButtonSave";
            this.simpleButtonSave.Text = Resources.Save;
            this.simpleButtonSave.Click += this.simpleButtonSave_Click;
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Text = Resources.Cancel;
            this.simpleButtonCancel.Click += this.simpleButtonCancel_Click;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { this.layoutControlItemCode, this.layoutControlItemDescription, this.layoutControlItemfactor, this.layoutControlItemStartTime, this.layoutControlItemEndTime, this.emptySpaceItem1, this.layoutControlItem2, this.layoutControlItem9 });
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlItemCode.Control = this.textEditCode;
            this.layoutControlItemCode.Name = "layoutControlItemCode";
            this.layoutControlItemCode.Text = Resources.Code;
            this.layoutControlItemDescription.Control = this.textEditDescription;
            this.layoutControlItemDescription.Name = "layoutControlItemDescription";
            this.layoutControlItemDescription.Text = Resources.Description;
            this.layoutControlItemfactor.Control = this.spinEditFactor;
            this.layoutControlItemfactor.Name = "layoutControlItemfactor";
            this.layoutControlItemStartTime.Control = this.timeEditStartTime;
            this.layoutControlItemStartTime.Name = "layoutControlItemStartTime";
            this.layoutControlItemEndTime.Control = this.timeEditEndTime;
            this.layoutControlItemEndTime.Name = "layoutControlItemEndTime";
            this.layoutControlItem2.Control = this.simpleButtonSave;
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.TextVisible = false;
            this.layoutControlItem9.Control = this.simpleButtonCancel;
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.TextVisible = false;
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.Controls.Add(this.layoutControl1);
            this.Name = "AuxiliarTableTypeExtraHourPopup";
            this.Size = new System.Drawing.Size(400, 260);
            this.layoutControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

public partial class ZoneDetails
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::DevExpress.Web.ASPxImage PageHeaderImage;
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxButton ButtonBack;
    protected global::DevExpress.Web.ASPxButton ButtonSave;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelName;
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxName;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelDep;
    protected global::SelectionTree SelectionTree;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelDirector;
    protected global::SelectionTree SelectionTree1;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelStartHour;
    protected global::DevExpress.Web.ASPxTimeEdit ASPxTimeEditStartHour;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelEndHour;
    protected global::DevExpress.Web.ASPxTimeEdit ASPxTimeEditEndHour;
    protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxActive;
}

public partial class SportTeamClassDetails
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;

    protected global::DevExpress.Web.ASPxImage PageHeaderImage;

    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;

    protected global::DevExpress.Web.ASPxButton ButtonBack;

    protected global::DevExpress.Web.ASPxButton ButtonSave;

    protected global::DevExpress.Web.ASPxLabel ASPxLabelName;

    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxName;

    protected global::DevExpress.Web.ASPxLabel ASPxLabelCode;

    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxCode;

    protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxActive;

    protected global::DevExpress.Web.ASPxLabel ASPxLabelMonday;

    protected global::DevExpress.Web.ASPxDropDownEdit ASPxDropDownEditMonday;

    protected global::DevExpress.Web.ASPxLabel ASPxLabelTuesday;

    protected global::DevExpress.Web.ASPxDropDownEdit ASPxDropDownEditTuesday;

    protected global::DevExpress.Web.ASPxLabel ASPxLabelWednesday;

    protected global::DevExpress.Web.ASPxDropDownEdit ASPxDropDownEditWednesday;

    protected global::DevExpress.Web.ASPxLabel ASPxLabelThursday;

    protected global::DevExpress.Web.ASPxDropDownEdit ASPxDropDownEditThursday;

    protected global::DevExpress.Web.ASPxLabel ASPxLabelFriday;

    protected global::DevExpress.Web.ASPxDropDownEdit ASPxDropDownEditFriday;

    protected global::DevExpress.Web.ASPxLabel ASPxLabelSaturday;

    protected global::DevExpress.Web.ASPxDropDownEdit ASPxDropDownEditSaturday;

    protected global::DevExpress.Web.ASPxLabel ASPxLabelSunday;

    protected global::DevExpress.Web.ASPxDropDownEdit ASPxDropDownEditSunday;
}

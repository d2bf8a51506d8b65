public partial class CanteenMenuBuild
{
    protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxMenu;
    protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxDate;
    protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxWeek;
    protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxMonth;
    protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxYear;
    protected global::SelectionTree SelectionTree;
    protected global::DevExpress.Web.ASPxSpinEdit ASPxSpinEditSubmenuNumber;
    protected global::DevExpress.Web.ASPxButton ASPxButtonEditMenu;
}

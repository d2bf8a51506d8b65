public partial class ListCanteenMenuReservation
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;

    protected global::DevExpress.Web.ASPxImage PageHeaderImage;

    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;

    protected global::DevExpress.Web.ASPxButton ASPxButtonConsult;

    protected global::DevExpress.Web.ASPxLabel ASPxLabelMenu;

    protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxMenu;

    protected global::DevExpress.Web.ASPxLabel ASPxLabel000;

    protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxMonth;

    protected global::DevExpress.Web.ASPxLabel ASPxLabel4;

    protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxYear;

    protected global::DevExpress.Web.ASPxLabel ASPxLabel1;

    protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxWeek;

    protected global::DevExpress.Web.ASPxLabel ASPxLabelFilter;

    protected global::DevExpress.Web.ASPxRadioButtonList ASPxRadioButtonList;

    protected global::DevExpress.Web.ASPxGridView ASPxGridView1;

    protected global::GenericExport btnExport;
}

public partial class AuxiliaryTables_Qualifications
{
    protected global::DevExpress.Web.ASPxButton ASPxButtonDelete;
    protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
}

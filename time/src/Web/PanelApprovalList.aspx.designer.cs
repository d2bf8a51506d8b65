namespace Web
{
    public partial class PanelApprovalList
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxAdminApproval;
        protected global::DevExpress.Web.ASPxPageControl ASPxPageControl1;
        protected global::DevExpress.Web.ContentControl ContentControl1;
        protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
        protected global::DevExpress.Web.ASPxButton ASPxButtonApproveSelected;
        protected global::DevExpress.Web.ASPxButton ASPxButtonDeleteSelected;
        protected global::DevExpress.Web.ContentControl ContentControl5;
        protected global::DevExpress.Web.ASPxGridView ASPxGridViewAbsences;
        protected global::System.Web.UI.WebControls.HiddenField SendA;
        protected global::DevExpress.Web.ASPxButton ASPxButtonApproveSelectedAbsences;
        protected global::DevExpress.Web.ASPxButton ASPxButtonDeleteSelectedAbsences;
        protected global::DevExpress.Web.ContentControl ContentControl2;
        protected global::DevExpress.Web.ASPxGridView ASPxGridViewVacations;
        protected global::System.Web.UI.WebControls.HiddenField SendB;
        protected global::DevExpress.Web.ASPxButton ASPxButtonApproveSelectedVacations;
        protected global::DevExpress.Web.ASPxButton ASPxButtonDeleteSelectedVacations;
        protected global::DevExpress.Web.ContentControl ContentControl3;
        protected global::DevExpress.Web.ASPxGridView ASPxGridViewExtraHours;
        protected global::DevExpress.Web.ContentControl ContentControl4;
        protected global::DevExpress.Web.ASPxGridView ASPxGridViewPackageHours;
        protected global::DevExpress.Web.ASPxButton ASPxButtonApproveSelectedPackageHours;
        protected global::DevExpress.Web.ASPxButton ASPxButtonDeleteSelectedPackageHours;
    }
}

namespace time.track_portal
{
	public partial class ApproveEmployeesDataChanged
	{
		protected global::System.Web.UI.UpdatePanel UpdatePanel1;
		protected global::DevExpress.Web.ASPxImage PageHeaderImage;
		protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
		protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
		protected GenericExport btnExport;
	}
}

namespace time.track_portal
{
	public partial class ApproveMoviments
	{
		protected global::System.Web.UI.UpdatePanel UpdatePanel1;
		protected global::DevExpress.Web.ASPxImage PageHeaderImage;
		protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
		protected global::DevExpress.Web.ASPxButton ASPxButtonNew;
		protected global::DevExpress.Web.ASPxButton ASPxButton2;
		protected global::DevExpress.Web.ASPxLabel ASPxLabelDepartamento;
		protected SelectionTree SelectionTree;
		protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
		protected GenericExport btnExport;
		protected global::DevExpress.Web.ASPxButton ASPxButtonApproveSelected;
		protected global::DevExpress.Web.ASPxButton ASPxButtonDeleteSelected;
	}
}

public partial class TaskManagementSectorsValidationEdit
{
    protected global::DevExpress.Web.ASPxGridView gridExceptionList;
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxShowApproved;
    protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxShowAll;
    protected global::DevExpress.Web.ASPxButton ASPxButtonApproveSelected;
    protected global::DevExpress.Web.ASPxButton ASPxButtonDeleteSelected;
    protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditStartDate;
    protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditEndDate;
}

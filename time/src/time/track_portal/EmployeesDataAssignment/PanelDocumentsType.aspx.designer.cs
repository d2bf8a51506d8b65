namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelDocumentsType
    {
        protected global::DevExpress.Web.ASPxDropDownEdit ASPxDropDownEditDocumentsType;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelDocumentsType;
        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxallowAllDocumentsType;
        protected global::DevExpress.Web.ASPxButton ButtonSave;
    }
}

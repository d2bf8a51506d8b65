namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelGender
    {
        protected global::DevExpress.Web.ASPxLabel ASPxLabelGender;
        protected global::DevExpress.Web.ASPxButton ButtonSave;
        protected global::DevExpress.Web.ASPxRadioButtonList ASPxRadioButtonListGender;
    }
}

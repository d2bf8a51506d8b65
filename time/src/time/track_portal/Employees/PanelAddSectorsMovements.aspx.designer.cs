namespace time.track_portal.Employees
{
    public partial class PanelAddSectorsMovements
    {
        protected global::DevExpress.Web.ASPxDropDownEdit ASPxDropDownEdit1;
        protected global::DevExpress.Web.ASPxButton ButtonSave;
        protected global::SelectionTree SelectionTree;
        protected global::DevExpress.Web.ASPxMemo ASPxMemoobservations;
    }
}

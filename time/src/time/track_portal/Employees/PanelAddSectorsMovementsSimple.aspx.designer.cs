namespace time.track_portal.Employees
{
    public partial class PanelAddSectorsMovementsSimple
    {
        protected global::DevExpress.Web.ASPxListBox listBox;
        protected global::DevExpress.Web.ASPxButton ButtonSave;
        protected global::DevExpress.Web.ASPxMemo ASPxMemoobservations;
    }
}

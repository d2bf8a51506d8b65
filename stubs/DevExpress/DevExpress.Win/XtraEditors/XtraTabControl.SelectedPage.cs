// Stand-in addition for DevExpress.XtraTab.XtraTabControl: the selected page, as the work-plan screens set it.
namespace DevExpress.XtraTab
{
    public partial class XtraTabControl
    {
        public XtraTabPage SelectedTabPage
        {
            get => SelectedTab as XtraTabPage;
            set => SelectedTab = value;
        }
    }
}

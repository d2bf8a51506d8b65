using System.Web.UI;

/// <summary>
/// The portal's main master page (MasterPages/Site.master): the menu, the signed-in user and the
/// breadcrumb that each page sets through BasePageExtended.UpdateBreadcrumbText.
/// </summary>
public partial class Site : MasterPage
{
    public string BreadcrumbParent { get; set; }

    public string BreadcrumbChild { get; set; }
}

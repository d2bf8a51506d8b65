// Stand-in for DevExpress WinForms (see stubs/DevExpress): the namespace DevExpress.XtraLayout.Helpers,
// which the vacation settings screen imports.
namespace DevExpress.XtraLayout.Helpers
{
    /// <summary>The base of the layout control's focus helper (internal use in the real library).</summary>
    public abstract class FocusHelperBase
    {
    }
}

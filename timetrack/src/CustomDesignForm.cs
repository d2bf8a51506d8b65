/*
 * Subclasses the DevExpress extended report designer form, calling ghd at construction and again
 * before disposal, and passing layout saving and restoring straight to the base form.
 */
using DevExpress.XtraReports.UserDesigner;
using DevExpress.XtraReports.UI; 
using System.Windows.Forms;


namespace time.track
{
    public class CustomDesignForm : XRDesignFormExBase
    {
        public CustomDesignForm()
        {
            ghd();

        }
        protected override void Dispose(bool disposing)
        {
            ghd();
            // Base disposal runs only after ghd returns, so ghd always runs against a form that is
            // not yet disposed.
            base.Dispose(disposing);
        }
        private void ghd()
        { 
        }
        protected override void SaveLayout()
        {
            base.SaveLayout();
        }


        protected override void RestoreLayout()
        {
            base.RestoreLayout();
        }
    }


}

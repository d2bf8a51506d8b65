using System.Windows.Forms;

namespace time.track
{
    /// <summary>What the older client SAP screens need of the main window.</summary>
    public partial class FormMain
    {
        /// <summary>Closes the screen in the main panel (the older screens' close).</summary>
        public void Method()
        {
            closePaginaPrincipal();
        }
    }
}

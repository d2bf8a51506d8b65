/*
 * Starts the Windows Forms message loop with visual styles on and GDI text rendering as the
 * default, showing FormSettings until that window closes.
 */
using System;
using System.Windows.Forms;

namespace ServiceConfiguration
{
    internal static class Program
    {
        /// <summary>Opens the service's settings form.</summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormSettings());
        }
    }
}

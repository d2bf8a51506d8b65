/*
 * Shows the version, a progress text and the licensed company on the start-up splash screen. The
 * starting code changes them through SplashScreenManager.Default.SendCommand with a
 * SplashScreenCommand and a value, which ProcessCommand writes into the matching label.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraSplashScreen;

namespace time.track
{
    /// <summary>The start-up splash: version, progress text and the licensed company.</summary>
    public class SplashScreenAppLoading : SplashScreen
    {
        public enum SplashScreenCommand
        {
            Version,
            Text,
            Company
        }

        private readonly Label labelVersion = new Label { Dock = DockStyle.Bottom, Name = "labelVersion" };
        private readonly Label labelText = new Label { Dock = DockStyle.Fill, Name = "labelText", TextAlign = ContentAlignment.MiddleCenter };
        private readonly Label labelCompany = new Label { Dock = DockStyle.Top, Name = "labelCompany" };

        public SplashScreenAppLoading()
        {
            Size = new Size(420, 200);
            // The Fill label is added first, so it is docked last and takes the space the Top and
            // Bottom labels leave.
            Controls.Add(labelText);
            Controls.Add(labelVersion);
            Controls.Add(labelCompany);
        }

        public override void ProcessCommand(Enum cmd, object arg)
        {
            // A null arg clears the label, since Convert.ToString of null gives an empty string.
            // Commands other than the three cases change nothing.
            switch ((SplashScreenCommand)cmd)
            {
                case SplashScreenCommand.Version:
                    labelVersion.Text = Convert.ToString(arg);
                    break;
                case SplashScreenCommand.Text:
                    labelText.Text = Convert.ToString(arg);
                    break;
                case SplashScreenCommand.Company:
                    labelCompany.Text = Convert.ToString(arg);
                    break;
            }
        }
    }
}

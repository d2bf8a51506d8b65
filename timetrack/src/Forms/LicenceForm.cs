/*
 * Builds the licence registration panel shown inside a FormDefault dialog, with six labelled text
 * fields, a hardware id label, a result label and two buttons. LoadLicenceData has to be called
 * before the dialog is shown, because the constructor leaves the hardware id empty. Register packs
 * the fields and the hardware id into an activation request and waits for the licensing service.
 * On success it writes the returned bytes as the licence file and closes the host. On a refusal
 * the dialog stays open with the server's message.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using time.track.framework;
using track.infrastructure.licensing.Abstractions;
using track.infrastructure.licensing.Models;
using track.infrastructure.licensing.Services;
using track.infrastructure.logging;

namespace time.track
{
    /// <summary>
    /// The licence registration, hosted by FormDefault: the customer's data and the hardware id are
    /// sent to the licence server (010's LicensingService, address LICENCE_API_URL); the licence it
    /// returns is kept in the licence file that Licence reads. Cancel closes the host with Abort.
    /// </summary>
    public class LicenceForm : XtraUserControl
    {
        /// <summary>
        /// One client shared by every panel and by each service CreateService builds, so repeated
        /// registrations reuse it.
        /// </summary>
        private static readonly HttpClient Http = new HttpClient();
        private readonly FormDefault host;

        public TextEdit textEditName = new TextEdit { Name = "textEditName" };
        public TextEdit textEditCompany = new TextEdit { Name = "textEditCompany" };
        public TextEdit textEditAddress = new TextEdit { Name = "textEditAddress" };
        public TextEdit textEditEmail = new TextEdit { Name = "textEditEmail" };
        public TextEdit textEditPhone = new TextEdit { Name = "textEditPhone" };
        public TextEdit textEditSoftwareKey = new TextEdit { Name = "textEditSoftwareKey" };
        public LabelControl labelHardwareId = new LabelControl { Name = "labelHardwareId", AutoSize = true };
        public LabelControl labelResult = new LabelControl { Name = "labelResult", AutoSize = true };
        public SimpleButton simpleButtonRegister = new SimpleButton { Name = "simpleButtonRegister" };
        public SimpleButton simpleButtonCancel = new SimpleButton { Name = "simpleButtonCancel" };

        public LicenceForm(FormDefault host)
        {
            this.host = host;
            // Rows 0 to 5 hold the label and editor pairs, row 6 the hardware id, row 7 the result
            // message and row 8 the two buttons.
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 9 };
            // keys and editors are parallel arrays, and keys[i] names the resource text for the
            // label beside editors[i]. The loop runs over keys.Length, so editors must have at
            // least as many entries.
            string[] keys = { "Name", "Company", "Address", "Email", "Phone", "SoftwareKey" };
            Control[] editors = { textEditName, textEditCompany, textEditAddress, textEditEmail, textEditPhone, textEditSoftwareKey };
            for (int i = 0; i < keys.Length; i++)
            {
                table.Controls.Add(new Label { Text = Resources.ResourceManager.GetString(keys[i]), AutoSize = true }, 0, i);
                table.Controls.Add(editors[i], 1, i);
            }
            table.Controls.Add(labelHardwareId, 1, 6);
            table.Controls.Add(labelResult, 1, 7);
            table.Controls.Add(simpleButtonRegister, 0, 8);
            table.Controls.Add(simpleButtonCancel, 1, 8);
            simpleButtonRegister.Text = Resources.ResourceManager.GetString("Register");
            simpleButtonCancel.Text = Resources.ResourceManager.GetString("Cancel");
            simpleButtonRegister.Click += (s, e) => Register();
            // Setting DialogResult on a modally shown host closes it, and the start-up code ends
            // the program on Abort.
            simpleButtonCancel.Click += (s, e) => host.DialogResult = DialogResult.Abort;
            Controls.Add(table);
        }

        private static LicensingService CreateService()
        {
            // The app setting wins over the environment variable, and when neither is set an empty
            // base URL is passed on.
            string url = System.Configuration.ConfigurationManager.AppSettings["LICENCE_API_URL"] ?? Environment.GetEnvironmentVariable("LICENCE_API_URL") ?? string.Empty;
            // The licence base path is the program folder, the same folder Register writes the
            // licence file to.
            return new LicensingService(Http, new LicensingOptions { ApiBaseUrl = url, LicenseBasePath = AppDomain.CurrentDomain.BaseDirectory });
        }

        /// <summary>The version of the program the licence server offers for this edition: the running one, as no other is known.</summary>
        public string GetServerVersion(int versionType)
        {
            // Version.ToString gives all four parts, for example 2.5.0.0.
            return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        public void LoadLicenceData()
        {
            labelHardwareId.Text = Licence.GetHardwareID();
        }

        private void Register()
        {
            // The texts are sent as typed, and the hardware id is read again here rather than
            // taken from the label.
            var request = new ActivateTimeTrackWithSoftwareKeyRequest
            {
                Name = textEditName.Text,
                Company = textEditCompany.Text,
                Adress = textEditAddress.Text,
                Email = textEditEmail.Text,
                Telefone = textEditPhone.Text,
                SoftwareKey = textEditSoftwareKey.Text,
                HardwareID = Licence.GetHardwareID(),
                VersionNumber = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(),
            };
            var service = CreateService();
            // Task.Run starts the async call on a pool thread, so its continuations do not need
            // the blocked UI thread. The window does not respond until the call ends, and an
            // exception from the call is rethrown here as is.
            var result = Task.Run(() => service.ActivateTimeTrackWithSoftwareKeyAsync(request)).GetAwaiter().GetResult();
            // A failed result, missing data or zero bytes all count as a refusal. The message is
            // shown so the user can correct the fields and press Register again.
            if (!result.Success || result.Data == null || result.Data.Length == 0)
            {
                AppLog.Log.Info("Licence registration refused: " + result.Message);
                labelResult.Text = result.Message;
                return;
            }

            // The file name comes from the default LicenseFilename of a new LicensingOptions.
            // WriteAllBytes replaces any licence file already there.
            File.WriteAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, new LicensingOptions().LicenseFilename), result.Data);
            // The licence is checked again on the written file. If it still needs registration the
            // result is Abort, which ends start-up; otherwise OK closes the dialog.
            host.DialogResult = Licence.NeedToRegister() ? DialogResult.Abort : DialogResult.OK;
        }
    }
}

/*
 * Drives the settings form as a user would, against a real SQL Server, on a new database name per
 * test instance. Each test opens FormSettings and fills its fields through controls found by name.
 * It then calls the private OK handler by reflection while a timer records and closes every
 * message box. What follows is checked: a database at the migration version and a settings file
 * the service's own loader reads back, the values shown when the form is opened again, or no file
 * after a refused save. The constructor and Dispose delete AppSettings.txt, so each test starts
 * and ends without one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Data;
using DevExpress.XtraEditors;
using ServiceConfiguration;
using track.application.Logic;
using track.infrastructure.migration;
using Xunit;
using Resx = track.resources.Resources.Localization.Resx;

namespace ServiceConfiguration.Tests
{
    /// <summary>
    /// The settings tool's form (needs an X display: Xvfb) against the SQL Server stand-in
    /// (127.0.0.1, port SQLSERVER_PORT or 1433). It writes AppSettings.txt beside itself, here the
    /// test assembly's folder, with the key file copied there as beside each program.
    /// </summary>
    public class FormSettingsTests : IDisposable
    {
        private static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
        private static readonly string SettingsFile = Path.Combine(Folder, "AppSettings.txt");
        private readonly string _port = Environment.GetEnvironmentVariable("SQLSERVER_PORT") ?? "1433";
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own database name.
        /// </summary>
        private readonly string _database = "cfg_test" + Guid.NewGuid().ToString("N");

        public FormSettingsTests()
        {
            File.Delete(SettingsFile);
        }

        /// <summary>
        /// The search reaches controls nested in containers; Single throws if the name matches none
        /// or several.
        /// </summary>
        private static T Control<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        /// <summary>Clicks OK as the user does and returns the captions of the message boxes it shows (closed as they open).</summary>
        private static List<string> ClickOk(FormSettings form)
        {
            var captions = new List<string>();
            // The handler runs on the UI thread, and a message box's modal loop keeps handling
            // timer ticks, so the timer can close boxes that would otherwise block the call.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // Any open form other than the settings form counts as a message box; ToList
                    // copies the list first, because closing a form changes OpenForms.
                    foreach (var box in Application.OpenForms.Cast<Form>().Where(f => !(f is FormSettings)).ToList())
                    {
                        captions.Add(box.Text);
                        box.Close();
                    }
                };
                timer.Start();
                // The handler is private, so it is called through reflection and runs to its end
                // before the captions are returned.
                typeof(FormSettings).GetMethod("simpleButtonOk_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
            }
            return captions;
        }

        private FormSettings OpenForm()
        {
            var form = new FormSettings();
            form.Show();
            return form;
        }

        private void FillDatabase(FormSettings form, string server)
        {
            Control<LookUpEdit>(form, "lookUpEditTypeDatabase").EditValue = "SQL";
            Control<LookUpEdit>(form, "lookUpEditLanguage").EditValue = "pt-AO";
            Control<TextEdit>(form, "textEditServer").Text = server;
            Control<TextEdit>(form, "textEditDatabase").Text = _database;
            Control<TextEdit>(form, "textEditLogin").Text = "sa";
            Control<TextEdit>(form, "textEditPassword").Text = "x";
        }

        [Fact]
        public void Ok_creates_the_database_and_saves_the_settings_the_service_reads()
        {
            using (var form = OpenForm())
            {
                FillDatabase(form, "127.0.0.1," + _port);
                Control<CheckEdit>(form, "checkEditForceAbort").Checked = true;
                Control<SpinEdit>(form, "spinEditToleranceToSendSMS").Value = 45;
                Control<TextEdit>(form, "textEditClientSMS").Text = "client-sms";
                Control<TextEdit>(form, "textEditNameFileExtraHoursSapAO").Text = "extra_ao.txt";

                // Exactly one box, with the Information caption, means the save succeeded.
                Assert.Equal(new[] { Resx.Information }, ClickOk(form));
            }

            // The form in which the service is expected to hold the connection string, as the
            // SqlConnectionString check below compares.
            string connectionString = $"Data Source=127.0.0.1,{_port};Initial Catalog={_database};User ID=sa;Password=x";
            // A version equal to MigrationRunner.Version shows the database was created and
            // migrated.
            Assert.Equal(MigrationRunner.Version, new AuxTables(connectionString).GetDatabaseVersion());

            // Read back by the service's own reader, as its constructor calls it on the folder of its exe.
            Type serviceType = Type.GetType("time.track.timetrackService, timetrackService", true);
            // GetUninitializedObject skips the constructor, so only PathDirectory is set before
            // LoadAppParameters reads the file from that folder.
            object service = FormatterServices.GetUninitializedObject(serviceType);
            serviceType.GetField("PathDirectory", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(service, Folder);
            Assert.True((bool)serviceType.GetMethod("LoadAppParameters", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, null));
            object Read(string name) => serviceType.GetProperty(name).GetValue(service);
            Assert.Equal("pt-AO", Read("Language"));
            Assert.Equal(connectionString, Read("SqlConnectionString"));
            Assert.Equal(false, Read("UseCloud"));
            Assert.Equal(true, Read("ForceAbort"));
            Assert.Equal(45, Read("ToleranceToSendSMS"));
            Assert.Equal("client-sms", Read("ClientSMS"));
            Assert.Equal("extra_ao.txt", Read("NameFileExtraHoursSapAO"));
            // The file content differs from its decoded text, so the settings are not stored as
            // plain text.
            Assert.NotEqual(File.ReadAllText(SettingsFile), Globals.Decode(File.ReadAllText(SettingsFile), Folder));
        }

        [Fact]
        public void The_form_opens_with_the_saved_settings()
        {
            using (var form = OpenForm())
            {
                FillDatabase(form, "127.0.0.1," + _port);
                Control<CheckEdit>(form, "checkEditCheckPing").Checked = false;
                Control<TextEdit>(form, "textEditURLSgmApi").Text = "http://127.0.0.1/sgm/";
                ClickOk(form);
            }

            using (var form = OpenForm())
            {
                Assert.Equal("127.0.0.1," + _port, Control<TextEdit>(form, "textEditServer").Text);
                Assert.Equal(_database, Control<TextEdit>(form, "textEditDatabase").Text);
                Assert.Equal("x", Control<TextEdit>(form, "textEditPassword").Text);
                Assert.Equal("pt-AO", Control<LookUpEdit>(form, "lookUpEditLanguage").EditValue);
                Assert.Equal("SQL", Control<LookUpEdit>(form, "lookUpEditTypeDatabase").EditValue);
                Assert.False(Control<CheckEdit>(form, "checkEditCheckPing").Checked);
                Assert.Equal("http://127.0.0.1/sgm/", Control<TextEdit>(form, "textEditURLSgmApi").Text);
                // The test never sets this field, so the value seen is the one the form saved of
                // its own.
                Assert.Equal("8_marcacoes.txt", Control<TextEdit>(form, "textEditNameFileMoviments").Text);
            }
        }

        [Fact]
        public void An_unreachable_server_is_refused_and_nothing_is_saved()
        {
            using (var form = OpenForm())
            {
                // An empty server name cannot be reached, so the OK handler must refuse it.
                FillDatabase(form, "");

                Assert.Equal(new[] { Resx.Error }, ClickOk(form));
            }

            // The refusal leaves no settings file behind.
            Assert.False(File.Exists(SettingsFile));
        }

        public void Dispose()
        {
            File.Delete(SettingsFile);
        }
    }
}

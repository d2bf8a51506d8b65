using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using time.track;

namespace Desktop.Tests
{
    /// <summary>
    /// What the desktop's Main does after its licence steps, for the tests: the settings pointed at a
    /// new database on the SQL Server stand-in (127.0.0.1, port SQLSERVER_PORT or 1433), Parametro and
    /// its Logic, the login as admin, FormMain. The program's own Main stops at its licence check, as
    /// it must. All window work runs on one UI thread (Run), as WinForms needs.
    /// </summary>
    internal static class DesktopSession
    {
        private static Thread uiThread;
        private static Form marshal;
        private static FormMain main;

        internal static FormMain Main => main;

        /// <summary>Runs the action on the UI thread and rethrows what it throws.</summary>
        internal static void Run(Action action)
        {
            Start();
            Exception error = null;
            marshal.Invoke(new Action(() =>
            {
                try { action(); }
                catch (Exception ex) { error = ex; }
            }));
            if (error != null)
            {
                throw new Exception(error.Message, error);
            }
        }

        private static Exception startError;

        /// <summary>Starts the UI thread once; without a display (run the tests under xvfb-run) every test fails with the reason.</summary>
        private static void Start()
        {
            if (uiThread == null)
            {
                var ready = new ManualResetEvent(false);
                uiThread = new Thread(() =>
                {
                    try
                    {
                        marshal = new Form();
                        var handle = marshal.Handle;
                        // A dialog that nothing answers (a background export's late message) is closed after
                        // 15 s, so the run goes on; the test that waited on it fails on its own checks.
                        var seen = new System.Collections.Generic.Dictionary<Form, DateTime>();
                        var watchdog = new System.Windows.Forms.Timer { Interval = 500 };
                        watchdog.Tick += (s, e) =>
                        {
                            foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                            {
                                if (!seen.ContainsKey(dialog))
                                {
                                    seen[dialog] = DateTime.Now;
                                }
                                else if (DateTime.Now - seen[dialog] > TimeSpan.FromSeconds(15))
                                {
                                    Console.Error.WriteLine("Unanswered dialog closed: " + dialog.Text);
                                    dialog.DialogResult = DialogResult.Cancel;
                                }
                            }
                        };
                        watchdog.Start();
                    }
                    catch (Exception ex)
                    {
                        startError = ex;
                        return;
                    }
                    finally
                    {
                        ready.Set();
                    }
                    Application.Run();
                }) { IsBackground = true };
                uiThread.SetApartmentState(ApartmentState.STA);
                uiThread.Start();
                ready.WaitOne();
                // The runner unloads the tests' domain when they end: the windows close and the loop ends first, so
                // no painting is aborted half-way (which left the domain's finalization hanging in GDI+).
                AppDomain.CurrentDomain.DomainUnload += (s, e) =>
                {
                    if (marshal != null && uiThread.IsAlive)
                    {
                        marshal.BeginInvoke(new Action(Application.ExitThread));
                        uiThread.Join(TimeSpan.FromSeconds(30));
                    }
                };
            }
            if (startError != null)
            {
                throw new InvalidOperationException("No display for the desktop's windows: run under xvfb-run", startError);
            }
        }

        /// <summary>Parametro and Logic on a new database, as Main builds them (LoadParameters, LoadParametro).</summary>
        internal static Parametro StartProgram()
        {
            string port = Environment.GetEnvironmentVariable("SQLSERVER_PORT") ?? "1433";
            var appPar = new Parametro();
            Parametro.appParameters.SqlConnectionString = $"Server=127.0.0.1,{port};Database=desktop{Guid.NewGuid():N};User Id=sa;Password=x";
            Parametro.appParameters.UseCloud = false;
            Parametro.appParameters.Language = "PT";
            appPar.LoadParameters();
            if (Parametro.appLogic == null || !Parametro.LoadParametro())
            {
                throw new InvalidOperationException("Parametro did not load");
            }
            return appPar;
        }

        /// <summary>The program up to its main window: Parametro, the login as admin, FormMain shown.</summary>
        internal static FormMain OpenMain()
        {
            if (main != null)
            {
                return main;
            }
            Run(() =>
            {
                var appPar = StartProgram();
                using (var login = new FormLogin())
                {
                    login.Show();
                    login.textEditLogin.Text = "admin";
                    login.textEditPassword.Text = "admin";
                    login.simpleButtonOk.PerformClick();
                    if (login.DialogResult != DialogResult.OK)
                    {
                        throw new InvalidOperationException("admin refused");
                    }
                }
                main = new FormMain(appPar);
                main.Show();
            });
            return main;
        }

        /// <summary>Answers the next modal dialog with the given result once it is shown.</summary>
        internal static void AnswerNextDialog(DialogResult result)
        {
            AnswerNextDialogs(result);
        }

        /// <summary>Answers the next modal dialogs (message boxes, questions), one result each, in the order they are shown.</summary>
        internal static void AnswerNextDialogs(params DialogResult[] results)
        {
            var answered = Application.OpenForms.Cast<Form>().ToList();
            var pending = new System.Collections.Generic.Queue<DialogResult>(results);
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && !answered.Contains(f));
                if (dialog != null)
                {
                    answered.Add(dialog);
                    dialog.DialogResult = pending.Dequeue();
                    if (pending.Count == 0)
                    {
                        timer.Stop();
                        timer.Dispose();
                    }
                }
            };
            timer.Start();
        }
    }
}

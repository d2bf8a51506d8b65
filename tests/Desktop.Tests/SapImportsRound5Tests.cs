using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using Newtonsoft.Json.Linq;
using time.track;
using track.domain.Entities;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The Pelbevo imports: the customer's SAP absence types and work schedules, read from the HR
    /// stand-in's SAP service and stored as reasons and schedules, behind the licence (DesktopSession), through the screens' handlers.
    /// </summary>
    public class SapImportsRound5Tests
    {
        private static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

        private static void Click(object owner, string button) => Field<SimpleButton>(owner, button).PerformClick();

        private static global::track.composition.Logic Logic => Parametro.appLogic.Logic;

        private static string HrStandIn => Environment.GetEnvironmentVariable("HR_STANDIN_URL") ?? "http://127.0.0.1:5091/";

        /// <summary>What the SAP service lists for the next calls.</summary>
        private static void Listings(JObject listings)
        {
            using (var client = new System.Net.WebClient())
            {
                client.UploadString(HrStandIn + "sap/_listings", "PUT", listings.ToString());
            }
        }

        private static void SetParameter(string name, string value)
        {
            var row = Logic.CrudService.GetByColumn<ParameterDto>(name, "name").FirstOrDefault();
            if (row == null)
            {
                Assert.True(Logic.CrudService.Add(new ParameterDto { IdParameters = Guid.NewGuid(), CreatedAt = DateTime.Now, Name = name, Value = value }));
            }
            else
            {
                row.Value = value;
                Assert.True(Logic.CrudService.Update(row));
            }
        }

        /// <summary>Opens the SAP host at the screen's page, its web service at the stand-in.</summary>
        private static T OpenPage<T>(FormMain main, Func<Integration_SAP, T> screen) where T : Control
        {
            SetParameter("integration_sap.url", HrStandIn + "sap/");
            SetParameter("integration_sap.username", "pelbevo");
            SetParameter("integration_sap.password", "secret");
            Integration_SAP host = main.OpenIntegrationSAP();
            T page = screen(host);
            host.tabs.SelectedTab = (TabPage)page.Parent;
            return page;
        }

        private static int Rows(Control screen) => ((System.Data.DataTable)Field<GridControl>(screen, "gridControl1").DataSource).Rows.Count;

        /// <summary>Pumps the window's messages until the condition holds (the import runs in the background) or the seconds pass.</summary>
        private static void Until(Func<bool> done, int seconds = 20)
        {
            for (var until = DateTime.Now.AddSeconds(seconds); DateTime.Now < until && !done(); System.Threading.Thread.Sleep(100))
            {
                Application.DoEvents();
            }
        }

        [Fact]
        public void Two_SAP_absence_types_become_reasons_by_code_and_an_empty_answer_is_refused()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                int seed = new Random().Next(10000, 99999);
                string[] codes = { "S" + seed, "T" + seed };
                JObject two = JObject.FromObject(new
                {
                    ZhrWsListagemAusencias = codes.Select((code, i) => new { Moabw = "01", Subty = code, Begda = "2024-01-01", Endda = "9999-12-31", Atext = "Absence " + code }).ToArray()
                });
                SAPPelbevoImportReasons screen = OpenPage(main, host => host.PelbevoImportReasons);

                Listings(two);
                Click(screen, "simpleButtonRefresh");
                Assert.Equal(2, Rows(screen));

                // SAP answers nothing: the listing replaces the previous one, and syncing it is refused with the alert.
                Listings(new JObject());
                Click(screen, "simpleButtonRefresh");
                Assert.Equal(0, Rows(screen));
                DesktopSession.AnswerNextDialog(DialogResult.OK);
                Click(screen, "simpleButtonImport");
                Assert.Empty(codes.SelectMany(code => Logic.CrudService.GetByColumn<ReasonDto>(code, "Code")));

                Listings(two);
                Click(screen, "simpleButtonRefresh");
                DesktopSession.AnswerNextDialog(DialogResult.OK);
                Click(screen, "simpleButtonImport");
                Func<string[]> stored = () => codes.SelectMany(code => Logic.CrudService.GetByColumn<ReasonDto>(code, "Code")).Select(r => r.Code + "|" + r.Name).OrderBy(l => l).ToArray();
                Until(() => stored().Length == 2);
                Assert.Equal(codes.Select(code => code + "|Absence " + code), stored());
                // The success message comes when the background import ends; it is answered before the screen closes.
                Until(() => false, 1);
                main.closePaginaPrincipal();
            });
        }

        [Fact]
        public void Two_SAP_work_schedules_become_schedules_by_code_a_known_code_renamed_and_an_empty_answer_is_refused()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                int seed = new Random().Next(10000, 99999);
                string[] codes = { "W" + seed, "N" + seed };
                // The second code is known here under an older name: it is renamed, not added again.
                var known = new ScheduleDto { IdSchedules = Guid.NewGuid(), Code = codes[1], Name = "Old " + seed, Color = "White", TextColor = "Black", Enabled = true };
                Assert.True(Logic.CrudService.Add(known));
                SAPPelbevoImportSchedules screen = OpenPage(main, host => host.PelbevoImportSchedules);
                Func<string[]> stored = () => codes.SelectMany(code => Logic.CrudService.GetByColumn<ScheduleDto>(code, "Code")).Select(s => s.Code + "|" + s.Name).OrderBy(l => l).ToArray();

                Listings(new JObject { ["ZhrWsListagemHorarios"] = new JArray() });
                Click(screen, "simpleButtonRefresh");
                Assert.Equal(0, Rows(screen));
                DesktopSession.AnswerNextDialog(DialogResult.OK);
                Click(screen, "simpleButtonImport");
                Assert.Equal(new[] { codes[1] + "|Old " + seed }, stored());

                Listings(JObject.FromObject(new { ZhrWsListagemHorarios = codes.Select(code => new { Schkz = code, Rtext = "Shift " + code }).ToArray() }));
                Click(screen, "simpleButtonRefresh");
                Assert.Equal(2, Rows(screen));
                DesktopSession.AnswerNextDialog(DialogResult.OK);
                Click(screen, "simpleButtonImport");
                Until(() => stored().Length == 2 && stored().All(l => l.Contains("|Shift ")));
                Assert.Equal(codes.Select(code => code + "|Shift " + code).OrderBy(l => l), stored());
                // The success message comes when the background import ends; it is answered before the screen closes.
                Until(() => false, 1);
                main.closePaginaPrincipal();
            });
        }
    }
}

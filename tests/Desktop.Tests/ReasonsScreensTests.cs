/*
 * Drives the reason list and details screens, the screen that sends reasons to terminals, and the
 * school schedule list and details, all through their buttons on a main window opened by
 * DesktopSession. Results are checked in the database, in the bound grids or in the file written
 * for a terminal. Each click that switches screens is followed by reading the screen now shown
 * from main.CurrentScreen. A save that succeeds brings back the list screen, while a refused one
 * leaves the details screen current. Private controls are reached by field name through
 * reflection.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using time.track;
using time.track.Construction;
using track.domain.Entities;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The reasons screens (list, details, sending to terminals) and the school schedule details behind
    /// the licence (DesktopSession): opened from the main window, driven through their own handlers, the
    /// results read back from the database or the terminal.
    /// </summary>
    public class ReasonsScreensTests
    {
        private static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

        private static global::track.composition.Logic Logic => Parametro.appLogic.Logic;

        [Fact]
        public void Reasons_saves_two_new_reasons_lists_them_and_refuses_an_empty_name()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                // Only reasons not marked deleted are counted, the same filter used after the
                // saves, so the expected count is before plus two.
                int before = Logic.CrudService.GetAll<ReasonDto>().Count(r => r.DeletedAt == null);
                // The contingent is stored before the screens open. The FindIndex lookup below
                // relies on it being among the details screen's checked-list items.
                var contingent = new ContingentDto { IdContingent = Guid.NewGuid(), Name = "Medical hours" };
                Assert.True(Logic.CrudService.Add(contingent));
                ShowReasons list = main.OpenShowReasons();

                foreach (var (name, code) in new[] { ("Medical appointment", "MED"), ("Union meeting", "UNI") })
                {
                    Field<SimpleButton>(list, "simpleButtonNew").PerformClick();
                    // New puts a fresh details screen in place of the list, so each pass of the
                    // loop reads it from CurrentScreen and later takes the list back the same way.
                    var details = Assert.IsType<DetailReasons>(main.CurrentScreen);
                    Field<TextEdit>(details, "textEditName").Text = name;
                    Field<TextEdit>(details, "textEditCode").Text = code;
                    Field<CheckEdit>(details, "checkEditJustifiedAbsences").Checked = code == "MED";
                    var contingents = Field<CheckedListBoxControl>(details, "checkedListBoxControlContingent");
                    // FindIndex locates the contingent's item by its Guid value. Only MED gets it
                    // checked, so exactly one reason-contingent link is expected.
                    contingents.SetItemChecked(contingents.Items.Cast<DevExpress.XtraEditors.Controls.CheckedListBoxItem>().ToList().FindIndex(i => (Guid)i.Value == contingent.IdContingent), code == "MED");
                    Field<SimpleButton>(details, "simpleButtonSave").PerformClick();
                    list = Assert.IsType<ShowReasons>(main.CurrentScreen);
                }

                var stored = Logic.CrudService.GetAll<ReasonDto>().Where(r => r.DeletedAt == null).ToList();
                Assert.Equal(before + 2, stored.Count);
                Assert.True(stored.Single(r => r.Code == "MED").JustifiedAbsences);
                // GetByColumn on IdContingent must return a single link that points at the MED
                // reason; Single throws if none or more than one was stored.
                Assert.Equal(stored.Single(r => r.Code == "MED").IdReasons, Logic.CrudService.GetByColumn<ReasonContingentDto>(contingent.IdContingent, "IdContingent").Single().IdReasons);
                // UNI is saved with calendar days left as the screen opened them, and 1 is
                // expected there.
                Assert.Equal(1, stored.Single(r => r.Code == "UNI").CalendarDays);
                // The list's rows are read through their bound ReasonDto items, to show both new
                // names after the return to the list.
                var listed = Field<DevExpress.XtraGrid.GridControl>(list, "gridControlSearch").Rows.Cast<DataGridViewRow>()
                    .Select(r => ((ReasonDto)r.DataBoundItem).Name).ToList();
                Assert.Contains("Medical appointment", listed);
                Assert.Contains("Union meeting", listed);

                Field<SimpleButton>(list, "simpleButtonNew").PerformClick();
                var empty = Assert.IsType<DetailReasons>(main.CurrentScreen);
                // Only a code is filled in and the name stays empty. The queued OK answers the
                // message the save raises, the same details screen stays current, and the count of
                // reasons does not grow.
                Field<TextEdit>(empty, "textEditCode").Text = "NONE";
                DesktopSession.AnswerNextDialog(DialogResult.OK);
                Field<SimpleButton>(empty, "simpleButtonSave").PerformClick();
                Assert.Same(empty, main.CurrentScreen);
                Assert.Equal(before + 2, Logic.CrudService.GetAll<ReasonDto>().Count(r => r.DeletedAt == null));
            });
        }

        [Fact]
        public void School_schedule_is_saved_and_read_back()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                // The cost center is stored first, so the lookup on the details screen can take
                // its id.
                var costCenter = new CostCenterDto { IdCostCenter = Guid.NewGuid(), Name = "Science building" };
                Assert.True(Logic.CrudService.Add(costCenter));
                ShowSchoolSchedules list = main.OpenShowSchoolSchedules();

                Field<SimpleButton>(list, "simpleButtonNew").PerformClick();
                var details = Assert.IsType<SchoolSchedulesDetails>(main.CurrentScreen);
                Field<TextEdit>(details, "textEditName").Text = "Physics 10A";
                Field<TextEdit>(details, "textEditCourse").Text = "Sciences";
                Field<TextEdit>(details, "textEditMatter").Text = "Physics";
                Field<TextEdit>(details, "textEditNumber").Text = "12";
                Field<TimeEdit>(details, "timeEditStartHour").EditValue = new TimeSpan(8, 30, 0);
                Field<TimeEdit>(details, "timeEditEndHour").EditValue = new TimeSpan(10, 0, 0);
                // The lookup's edit value is the cost center id as a string, and the reopened
                // details screen is expected to hold that same string.
                Field<LookUpEdit>(details, "lookUpEditCostCenter").EditValue = costCenter.IdCostCenter.ToString();
                Field<SimpleButton>(details, "simpleButtonSave").PerformClick();

                list = Assert.IsType<ShowSchoolSchedules>(main.CurrentScreen);
                // The saved row is found by name among the grid's bound SchoolScheduleRecord
                // items; Single fails on none or on more than one match.
                var saved = list.getgridControlSearch().Rows.Cast<DataGridViewRow>().Select(r => (SchoolScheduleRecord)r.DataBoundItem).Single(r => r.Name == "Physics 10A");
                Assert.Equal("Science building", saved.CostCenterName);
                Assert.Equal(12, saved.Number);
                Assert.Equal(new TimeSpan(8, 30, 0), saved.Start.TimeOfDay);

                // OpenDetails with the saved id reopens the record. The matter, end time and cost
                // center checks therefore read what was stored, not what was typed.
                details = list.OpenDetails(saved.Id);
                Assert.Equal("Physics", Field<TextEdit>(details, "textEditMatter").Text);
                Assert.Equal(new TimeSpan(10, 0, 0), Field<TimeEdit>(details, "timeEditEndHour").Time.TimeOfDay);
                Assert.Equal(costCenter.IdCostCenter.ToString(), Field<LookUpEdit>(details, "lookUpEditCostCenter").EditValue);
            });
        }

        [Fact]
        public void School_schedules_entry_clicked_while_its_list_is_shown_shows_the_list_again()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                // The menu button is fetched by name from panelMenu. Clicking it twice while its
                // list is shown must leave a live list screen that is still hosted in
                // panelControlMain.
                var entry = (SimpleButton)main.panelMenu.Controls["simpleButtonSchoolSchedules"];
                entry.PerformClick();
                entry.PerformClick();
                var list = Assert.IsType<ShowSchoolSchedules>(main.CurrentScreen);
                Assert.False(list.IsDisposed);
                Assert.Same(main.panelControlMain, list.Parent);
                main.closePaginaPrincipal();
            });
        }

        [Fact]
        public void Send_reasons_puts_two_chosen_reasons_on_a_terminal()
        {
            FormMain main = DesktopSession.OpenMain();
            // A fresh temporary root named with a new Guid keeps this run's terminal folder apart
            // from any other. The subfolder is named after the device's IP address.
            string root = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "d21e_terminals_" + Guid.NewGuid().ToString("N"));
            string terminal = System.IO.Path.Combine(root, "10.21.55.1");
            System.IO.Directory.CreateDirectory(terminal);
            // The environment variable points the terminal output at that root. The finally block
            // clears it and deletes the folder even when an assertion fails.
            Environment.SetEnvironmentVariable("DEVICES_STANDIN_DIR", root);
            try
            {
                DesktopSession.Run(() =>
                {
                    var device = new DeviceDto { IdDevices = Guid.NewGuid(), Name = "Entrance", IpAddress = "10.21.55.1", Port = 4370, Enable = true, IsTimeDevice = true, Type = global::track.domain.AppIdentifiers.idDevicesTypeZKBio };
                    Assert.True(Logic.CrudService.Add(device));
                    Assert.True(Logic.CrudService.Add(new ReasonDto { IdReasons = Guid.NewGuid(), Code = "31", Name = "Doctor" }));
                    Assert.True(Logic.CrudService.Add(new ReasonDto { IdReasons = Guid.NewGuid(), Code = "32", Name = "Errand" }));
                    // A third reason is stored but never selected, so it must stay out of the
                    // file.
                    Assert.True(Logic.CrudService.Add(new ReasonDto { IdReasons = Guid.NewGuid(), Code = "33", Name = "Not sent" }));

                    ShowReasons list = main.OpenShowReasons();
                    Field<SimpleButton>(list, "simpleButtonSendReasons").PerformClick();
                    var screen = Assert.IsType<SendReasons>(main.CurrentScreen);
                    var devices = Field<CheckedComboBoxEdit>(screen, "checkedComboBoxEditToDevices");
                    devices.Properties.Items.Single(i => (Guid)i.Value == device.IdDevices).CheckState = CheckState.Checked;
                    var from = Field<DevExpress.XtraGrid.GridControl>(screen, "gridControlFrom");
                    // The selection is cleared first, then only codes 31 and 32 are selected. Add
                    // moves them to gridControlTo, which must then hold two rows.
                    from.ClearSelection();
                    foreach (DataGridViewRow row in from.Rows)
                    {
                        row.Selected = ((ReasonDto)row.DataBoundItem).Code == "31" || ((ReasonDto)row.DataBoundItem).Code == "32";
                    }
                    Field<SimpleButton>(screen, "simpleButtonAdd").PerformClick();
                    Assert.Equal(2, Field<DevExpress.XtraGrid.GridControl>(screen, "gridControlTo").Rows.Count);

                    DesktopSession.AnswerNextDialog(DialogResult.OK);
                    Field<SimpleButton>(screen, "simpleButtonOk").PerformClick();
                });
                // Each line is a code and a name joined by a bar, such as 31|Doctor. The lines are
                // sorted before comparing, so the order they were written in does not matter.
                Assert.Equal(new[] { "31|Doctor", "32|Errand" }, System.IO.File.ReadAllLines(System.IO.Path.Combine(terminal, "workcodes.txt")).OrderBy(l => l).ToArray());
            }
            finally
            {
                Environment.SetEnvironmentVariable("DEVICES_STANDIN_DIR", null);
                System.IO.Directory.Delete(root, true);
            }
        }
    }
}

/*
 * Drives the overtime-type table and the overtime tab of an integration window through their own
 * buttons, then reads the stored rows back through Logic.CrudService. Each test opens the main
 * window with DesktopSession.OpenMain and runs its steps in the delegate passed to
 * DesktopSession.Run. Controls the screens keep private are reached by field name through
 * reflection. Dialogs that a button raises get their answer queued beforehand with
 * AnswerNextDialog.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using time.track;
using track.domain.Entities;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The overtime-type table, the PHC overtime screen and the Access import
    /// behind the licence (DesktopSession), each through its own handlers on the main window.
    /// </summary>
    public class IntegrationsRound3Tests
    {
        /// <summary>
        /// Reads an instance field, public or not, by its exact name. With a wrong name GetField
        /// returns null, so the GetValue call throws a NullReferenceException instead of returning
        /// a default.
        /// </summary>
        private static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

        /// <summary>
        /// PerformClick raises the button's Click event as a user click would, so the screen's own
        /// handler runs.
        /// </summary>
        private static void Click(object owner, string button) => Field<SimpleButton>(owner, button).PerformClick();

        /// <summary>
        /// The application's shared logic object, used to add setup rows and to read results
        /// straight from the store, beside the screens.
        /// </summary>
        private static global::track.composition.Logic Logic => Parametro.appLogic.Logic;

        [Fact]
        public void Two_new_overtime_types_are_stored_and_a_row_without_id_is_refused()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                AuxiliarTableTypeExtraHour screen = main.OpenTypeExtraHour();
                // Two clicks of New append two blank rows to the end of the binding. Skip(Count -
                // 2) takes exactly those two, whatever the table held before.
                Click(screen, "simpleButtonNew");
                Click(screen, "simpleButtonNew");
                var added = screen.bindingTypeExtraHour.Skip(screen.bindingTypeExtraHour.Count - 2).ToList();
                added[0].Code = "R3A"; added[0].Description = "Round3 A"; added[0].Factor = 1.5m;
                added[1].Code = "R3B"; added[1].Description = "Round3 B"; added[1].Factor = 2m;
                Click(screen, "simpleButtonSave");

                // Filtering by the two codes and ordering by Code gives R3A then R3B, the order
                // they were added in. The ids and the 1.5 factor can therefore be compared
                // position by position.
                var stored = Logic.CrudService.GetAll<TypeExtraHourDto>().Where(t => t.Code == "R3A" || t.Code == "R3B").OrderBy(t => t.Code).ToList();
                Assert.Equal(new[] { added[0].Id, added[1].Id }, stored.Select(t => t.Id));
                Assert.Equal(1.5m, stored[0].Factor);

                // A row the grid adds itself has no id: it is refused with an alert, nothing stored.
                screen.bindingTypeExtraHour.Add(new TypeExtraHourDto { Code = "R3C", Description = "Round3 C" });
                Click(screen, "simpleButtonSave");
                Assert.DoesNotContain(Logic.CrudService.GetAll<TypeExtraHourDto>(), t => t.Code == "R3C");
                // The alert is found among the open forms by its title, which is the main window's
                // resource string dataValidate.
                Assert.Contains(Application.OpenForms.Cast<Form>(), f => f.Text == main.Resource.GetString("dataValidate"));
            });
        }

        [Fact]
        public void PHC_extra_hours_of_two_checked_employees_are_listed_and_the_deleted_one_leaves_the_list()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                var dep = main.CatalogResources.Departments.Save(new DepartmentDto { Name = "PHC3", Description = "PHC round3", Code = "PHC3" });
                var type = new TypeExtraHourDto { Id = Guid.NewGuid(), Code = "P3", Description = "PHC round3 type", Factor = 1.25m };
                Assert.True(Logic.CrudService.Add(type));
                var day = DateTime.Today.AddDays(-1);
                var employees = new[] { "Ana", "Rui" }.Select((name, i) => new EmployeeDto
                {
                    IdEmployees = Guid.NewGuid(), Number = 300 + i, Name = name + " PHC3", IdDepartment = dep.Id, Enable = true, CreatedAt = DateTime.Now,
                    RhEmployeeNumber = "" // as the employee editor stores an employee without an HR number (the SAP exports trim it)
                }).ToArray();
                foreach (var employee in employees)
                {
                    Assert.True(Logic.CrudService.Add(employee));
                    // Quantity is 1.5 plus the employee's offset from 300: number 300 gets 1.5 and
                    // number 301 gets 2.5. The grid later shows these two values with four
                    // decimals.
                    Assert.True(Logic.CrudService.Add(new ExtraHourDto { IdExtraHours = Guid.NewGuid(), IdEmployees = employee.IdEmployees, IdTypeExtraHours = type.Id,
                        Date = day.AddHours(18), DateOfProccess = day, Quantity = 1.5m + employee.Number - 300 }));
                }

                Integration_PHC host = main.OpenIntegrationPHC();
                host.tabs.SelectedTab = host.tabs.TabPages["tabPageExtraHours"];
                PhcExtraHours screen = host.ExtraHours;
                var tree = Field<TreeList>(screen, "treeList1");
                foreach (var employee in employees)
                {
                    // Tree nodes here are matched on their ID field as text, so the Guid is turned
                    // into a string before the lookup.
                    tree.FindNodeByFieldValue("ID", employee.IdEmployees.ToString()).Checked = true;
                }
                Field<DateEdit>(screen, "dateEditStart").DateTime = day;
                Click(screen, "simpleButtonRefresh");

                var grid = Field<GridControl>(screen, "gridControl1");
                var rows = (ExtraHoursDto[])grid.DataSource;
                Assert.Equal(new[] { 300, 301 }, rows.Select(r => r.Number));
                Assert.Equal(new[] { "1.5000", "2.5000" }, rows.Select(r => r.QtdMinutes));
                Assert.All(rows, r => Assert.Equal("P3", r.ExtraHoursCode));
                Assert.All(rows, r => Assert.Equal("PHC round3", r.DepartmentDescription));

                // Delete on the first row, confirmed: that extra hour is marked deleted (no longer read) and the search no longer lists it.
                Field<GridView>(screen, "gridView1").FocusedRowHandle = 0;
                DesktopSession.AnswerNextDialog(DialogResult.Yes);
                Click(screen, "simpleButtonDel");
                Assert.Null(Logic.CrudService.Get<ExtraHourDto>(rows[0].Id));
                Assert.NotNull(Logic.CrudService.Get<ExtraHourDto>(rows[1].Id));
                // rows still holds both entries, since an array cannot shrink. The list without
                // the deleted extra hour must therefore come from a newly bound array read again
                // from DataSource.
                Assert.Equal(new[] { 301 }, ((ExtraHoursDto[])grid.DataSource).Select(r => r.Number));
            });
        }
    }
}

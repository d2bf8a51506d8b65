/*
 * Drives the desktop's screens through DesktopSession: OpenMain builds one FormMain, and its
 * database, the first time and hands the same one to every later test. Each test body runs inside
 * DesktopSession.Run, so all window work happens on the UI thread. Private controls and handlers
 * are reached by reflection through Field and Call, using the names the forms declare. Dialogs a
 * handler shows are answered by AnswerNextDialog or AnswerNextDialogs, armed before the click or
 * call, because that call does not return until its dialog closes. Results are read back through
 * the Logic that Parametro holds and from the screens' binding lists and trees.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using time.track;
using time.track.Construction;
using track.domain;
using track.domain.Entities;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The desktop behind its licence (DesktopSession): the login, an auxiliary table (skills),
    /// the department tree and the cost-centre tree, each through the screen's own handlers on the
    /// main window, the results read back from the database.
    /// </summary>
    public class DesktopTests
    {
        /// <summary>
        /// Reads an instance field by name, public or not, and casts it to T. A misspelt name makes
        /// GetField return null, so GetValue throws; a field of another type fails the cast.
        /// </summary>
        private static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

        /// <summary>
        /// Finds only non-public instance methods, such as event handlers or protected overrides
        /// like OnDragLeave. Handlers are called with (null, EventArgs.Empty), which params packs
        /// as two arguments. An exception from the method comes back wrapped in a
        /// TargetInvocationException.
        /// </summary>
        private static void Call(object owner, string method, params object[] args) =>
            owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);

        /// <summary>
        /// Set by StartProgram inside OpenMain, so it can only be used after OpenMain has run.
        /// </summary>
        private static global::track.composition.Logic Logic => Parametro.appLogic.Logic;

        [Fact]
        public void Login_refuses_a_wrong_password_and_lets_admin_in()
        {
            // Opening the main window first loads Parametro and logs in once; the FormLogin below
            // is a second, separate login on the same database.
            DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                using (var login = new FormLogin())
                {
                    login.Show();
                    login.textEditLogin.Text = "admin";
                    login.textEditPassword.Text = "wrong";
                    login.simpleButtonOk.PerformClick();
                    // A refused password leaves DialogResult other than OK and writes a message
                    // into labelError.
                    Assert.NotEqual(DialogResult.OK, login.DialogResult);
                    Assert.False(string.IsNullOrEmpty(login.labelError.Text));

                    // The same form is tried again with the right password, so a refusal does not
                    // block a later attempt.
                    login.textEditPassword.Text = "admin";
                    login.simpleButtonOk.PerformClick();
                    Assert.Equal(DialogResult.OK, login.DialogResult);
                    // A successful login records the admin's id, as a string, as the current user.
                    Assert.Equal(AppIdentifiers.idUsers.ToString(), Credentials.Current.userId);
                }
            });
        }

        [Fact]
        public void Skills_adds_two_rows_read_back_from_the_database_and_refuses_an_empty_name()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                AuxiliarTableSkills screen = main.OpenSkills();
                var grid = Field<GridControl>(screen, "gridControl1");
                var add = Field<DevExpress.XtraEditors.SimpleButton>(screen, "simpleButton1");
                var save = Field<DevExpress.XtraEditors.SimpleButton>(screen, "simpleButtonSave");
                // The description column is found by its DataPropertyName rather than a fixed
                // position, so a reordered grid still gets the names in the right cell.
                int column = grid.Columns.Cast<DataGridViewColumn>().Single(c => c.DataPropertyName == "skillDescription").Index;

                // Each add click appends a row, and the name goes into the last row, the one just
                // added.
                foreach (string name in new[] { "Welding", "Forklift" })
                {
                    add.PerformClick();
                    grid.Rows[grid.Rows.Count - 1].Cells[column].Value = name;
                }
                save.PerformClick();

                // Deleted skills keep a DeletedAt value, so only rows without one count; no other
                // test in the shared database adds skills.
                var stored = Logic.CrudService.GetAll<SkillDto>().Where(s => s.DeletedAt == null).ToList();
                // Sorted before comparing, so the order the rows were saved in does not matter.
                Assert.Equal(new[] { "Forklift", "Welding" }, stored.Select(s => s.skillDescription).OrderBy(s => s));
                // AddedUser holds the id of the user logged in by OpenMain.
                Assert.All(stored, s => Assert.Equal(AppIdentifiers.idUsers.ToString(), s.AddedUser));
                Assert.Equal(2, screen.bindingList.Count);

                add.PerformClick();
                grid.Rows[grid.Rows.Count - 1].Cells[column].Value = "";
                // OK is armed before the save so the message about the empty name is dismissed;
                // the save then stores nothing, leaving the count at 2.
                DesktopSession.AnswerNextDialogs(DialogResult.OK);
                save.PerformClick();

                Assert.Equal(2, Logic.CrudService.GetAll<SkillDto>().Count(s => s.DeletedAt == null));
            });
        }

        [Fact]
        public void Nationalities_holidays_and_movement_reasons_tables_open_and_show_the_rows_of_their_list()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                var nationalities = new AuxiliarTableNationalities();
                main.OpenForm(nationalities, null, false);
                // Adding to the screen's binding list is enough for the row to appear in the grid,
                // at row 0 because the list starts empty.
                nationalities.bindingList.Add(new NationalityDto { Name = "Portuguese" });
                Assert.Equal("Portuguese", Field<GridControl>(nationalities, "gridControl1").Rows[0].Cells[0].Value);

                var reasons = new AuxiliarTableMovimentsReasons();
                main.OpenForm(reasons, null, false);
                reasons.bindingList.Add(new MovimentReasonDto { Name = "Lunch" });
                Assert.Equal("Lunch", Field<GridControl>(reasons, "gridControl1").Rows[0].Cells[0].Value);

                var holidays = new AuxiliarTableHolidays();
                main.OpenForm(holidays, null, false);
                holidays.bindingList.Add(new HolidayDto { Name = "New Year", Day = 1, Month = 1, Fixed = true });
                Assert.Equal(1, Field<GridControl>(holidays, "gridControl1").Rows.Count);
                // Closes the main page the OpenForm calls opened.
                main.closePaginaPrincipal();
            });
        }

        [Fact]
        public void Task_management_unit_deleted_after_reopening_leaves_the_other_listed_when_opened_again()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                // Two units are added and saved, then one is deleted on a later opening, and the
                // list is checked for the other.
                AuxiliarTableTaskManagementUnits screen = main.OpenTaskManagementUnits();
                var grid = Field<GridControl>(screen, "gridControl1");
                foreach (string name in new[] { "Lathe", "Press" })
                {
                    Field<DevExpress.XtraEditors.SimpleButton>(screen, "simpleButton1").PerformClick();
                    grid.Rows[grid.Rows.Count - 1].Cells[0].Value = name;
                }
                Field<DevExpress.XtraEditors.SimpleButton>(screen, "simpleButtonSave").PerformClick();

                // Reopening the screen makes main.bindingSourceUnidadeGestao's current unit the
                // one the close is expected to delete; its name is kept for the check.
                screen = main.OpenTaskManagementUnits();
                string deleted = ((TaskManagementUnitDto)main.bindingSourceUnidadeGestao.Current).Name;
                // Yes, armed before the close, confirms the deletion that closing the screen asks
                // about.
                DesktopSession.AnswerNextDialog(DialogResult.Yes);
                Field<DevExpress.XtraEditors.SimpleButton>(screen, "simpleButtonClose").PerformClick();

                screen = main.OpenTaskManagementUnits();
                // The expected list drops the deleted name and keeps Lathe before Press.
                Assert.Equal(new[] { "Lathe", "Press" }.Where(n => n != deleted), screen.bindingList.Select(u => u.Name));

                // A new row saved with its name empty, or two rows not saved, and the entry clicked again: the stored unit is listed.
                Field<DevExpress.XtraEditors.SimpleButton>(screen, "simpleButton1").PerformClick();
                // One new row saved with an empty name, and then two rows added and not saved,
                // must both leave the stored list as it was.
                Field<DevExpress.XtraEditors.SimpleButton>(screen, "simpleButtonSave").PerformClick();
                screen = main.OpenTaskManagementUnits();
                Field<DevExpress.XtraEditors.SimpleButton>(screen, "simpleButton1").PerformClick();
                Field<DevExpress.XtraEditors.SimpleButton>(screen, "simpleButton1").PerformClick();
                screen = main.OpenTaskManagementUnits();
                Assert.Equal(new[] { "Lathe", "Press" }.Where(n => n != deleted), screen.bindingList.Select(u => u.Name));
                main.closePaginaPrincipal();
            });
        }

        [Fact]
        public void Department_tree_adds_a_department_under_another_and_moves_it_to_a_third()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                // Both departments are saved through CatalogResources before the screen opens, so
                // the tree shows them as top-level rows.
                var sales = main.CatalogResources.Departments.Save(new DepartmentDto { Name = "Sales", Description = "Sales", Code = "S" });
                var support = main.CatalogResources.Departments.Save(new DepartmentDto { Name = "Support", Description = "Support", Code = "P" });
                DepartmentsEdit screen = main.OpenDepartments();
                var tree = Field<TreeList>(screen, "treeList1");
                // Nodes are found by the value of their id column, the department's Id.
                TreeListNode salesNode = tree.FindNodeByFieldValue("id", sales.Id);
                tree.FocusedNode = salesNode;

                // Cancel on a stored department keeps it; on a row appended and not saved, removes the row.
                Call(screen, "CancelEdit_Click", null, EventArgs.Empty);
                // Cancel on a stored department keeps both it and the focus.
                Assert.Same(salesNode, tree.FocusedNode);
                Call(screen, "labelAddDep_Click", null, EventArgs.Empty);
                Call(screen, "CancelEdit_Click", null, EventArgs.Empty);
                // The row appended under Sales is removed again, so Sales has no children.
                Assert.Empty(salesNode.Nodes);
                tree.FocusedNode = salesNode;

                // The add label appends an empty row under the focused department; Save stores what was typed.
                Call(screen, "labelAddDep_Click", null, EventArgs.Empty);
                // labelAddDep_Click focuses the row it appended, so the values below go into the
                // new department.
                TreeListNode added = tree.FocusedNode;
                added.SetValue("name", "Sales North");
                added.SetValue("description", "Northern sales");
                added.SetValue("code", "SN");
                Call(screen, "simpleButtonSave_Click", null, EventArgs.Empty);

                DepartmentDto stored = Logic.CrudService.GetAll<DepartmentDto>().Single(d => d.Name == "Sales North");
                // The parent is the department focused when the row was added, Sales.
                Assert.Equal(sales.Id, stored.IdFather);
                Assert.Equal("SN", stored.Code);
                // After the save, the tree row carries the id the database gave the department.
                Assert.Equal(stored.Id, (Guid)added.GetValue("id"));
                Assert.Contains(main.Departments, d => d.Id == stored.Id);

                // A drop of the stored node on Support, confirmed, moves it there in the database and in the tree.
                tree.FocusedNode = null;
                // The tree is rebuilt, so the nodes are looked up again by id rather than through
                // the old references.
                main.departmentRefresh(tree);
                TreeListNode moving = tree.FindNodeByFieldValue("id", stored.Id);
                TreeListNode target = tree.FindNodeByFieldValue("id", support.Id);
                // The drag carries what MouseDown gives it (the pressed node); the drop lands on Support's row.
                Func<TreeListNode, DragEventArgs> dropOnTarget = dragged =>
                {
                    // The centre of Support's row is turned into screen coordinates, the
                    // coordinates DragEventArgs carries.
                    System.Drawing.Rectangle row = ((TreeView)tree).Nodes.Cast<TreeNode>().Single(n => n.Tag == target).Bounds;
                    System.Drawing.Point drop = tree.PointToScreen(new System.Drawing.Point(row.X + row.Width / 2, row.Y + row.Height / 2));
                    // The data is a DragDepartment holding the tree and the dragged node; with key
                    // state 0, every effect allowed and Move as the effect, the drop reads as a
                    // plain move.
                    return new DragEventArgs(new DataObject(new DragDepartment(tree, dragged)), 0, drop.X, drop.Y, DragDropEffects.All, DragDropEffects.Move);
                };
                // Yes confirms the move question the drop shows.
                DesktopSession.AnswerNextDialogs(DialogResult.Yes);
                Call(screen, "treeList1_DragDrop", tree, dropOnTarget(moving));

                Assert.Equal(support.Id, Logic.CrudService.Get<DepartmentDto>(stored.Id).IdFather);
                // The move shows in the tree too: the same node object now sits under Support.
                Assert.Same(target, moving.ParentNode);

                // A top-level department dropped on Support moves there too.
                TreeListNode top = tree.FindNodeByFieldValue("id", sales.Id);
                DesktopSession.AnswerNextDialogs(DialogResult.Yes);
                // Sales, a top-level department, is dropped the same way and must end under
                // Support.
                Call(screen, "treeList1_DragDrop", tree, dropOnTarget(top));
                Assert.Equal(support.Id, Logic.CrudService.Get<DepartmentDto>(sales.Id).IdFather);
                Assert.Same(target, top.ParentNode);

                // A drag leaving the tree leaves its rows and columns as they are.
                int nodes = tree.GetNodeList().Count, columns = tree.Columns.Count;
                // OnDragLeave is protected on the tree, so Call reaches it by reflection.
                Call(tree, "OnDragLeave", EventArgs.Empty);
                Assert.Equal(nodes, tree.GetNodeList().Count);
                Assert.Equal(columns, tree.Columns.Count);
            });
        }

        [Fact]
        public void Department_with_employees_is_not_deleted_and_an_empty_one_is()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                var staffed = main.CatalogResources.Departments.Save(new DepartmentDto { Name = "Staffed", Description = "Staffed", Code = "ST" });
                var empty = main.CatalogResources.Departments.Save(new DepartmentDto { Name = "Empty", Description = "Empty", Code = "EM" });
                // The employee's IdDepartment ties her to Staffed, which is what blocks its
                // deletion.
                Logic.CrudService.Add(new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "Ana", IdDepartment = staffed.Id });
                DepartmentsEdit screen = main.OpenDepartments();
                var tree = Field<TreeList>(screen, "treeList1");

                // Confirmed, then refused: the department still has an employee.
                tree.FocusedNode = tree.FindNodeByFieldValue("id", staffed.Id);
                // Two answers, in the order the dialogs appear: Yes to the delete question, then
                // OK to the message refusing it.
                DesktopSession.AnswerNextDialogs(DialogResult.Yes, DialogResult.OK);
                Call(screen, "labelTrash_Click", null, EventArgs.Empty);
                // The refused department stays both in the catalogue and in the tree.
                Assert.NotNull(main.CatalogResources.Departments.GetById(staffed.Id));
                Assert.NotNull(tree.FindNodeByFieldValue("id", staffed.Id));

                tree.FocusedNode = tree.FindNodeByFieldValue("id", empty.Id);
                // Only Yes is needed: with no employees there is no refusal message.
                DesktopSession.AnswerNextDialogs(DialogResult.Yes);
                Call(screen, "labelTrash_Click", null, EventArgs.Empty);
                Assert.Null(main.CatalogResources.Departments.GetById(empty.Id));
                Assert.Null(tree.FindNodeByFieldValue("id", empty.Id));
            });
        }

        [Fact]
        public void Cost_centre_tree_adds_an_entry_under_the_root_and_a_centre_under_it()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                CostCentersEdit screen = main.OpenCostCenters();
                var tree = Field<TreeList>(screen, "treeList1");
                // The tree has a single root, and the entries sit under it.
                Assert.Equal(1, tree.Nodes.Count);
                // The root's child ids before the add, so the new entry can be told apart
                // afterwards.
                var before = tree.Nodes[0].Nodes.Cast<TreeListNode>().Select(n => ((CostCenterDto)n.Tag).Id).ToList();

                tree.FocusedNode = tree.Nodes[0];
                // OK answers the dialog AddCostCenter shows.
                DesktopSession.AnswerNextDialogs(DialogResult.OK);
                Call(screen, "AddCostCenter");
                // Refresh rebuilds the rows, so nodes are looked up again below.
                screen.Refresh();

                TreeListNode entry = tree.Nodes[0].Nodes.Cast<TreeListNode>().Single(n => !before.Contains(((CostCenterDto)n.Tag).Id));
                var entryRecord = (CostCenterDto)entry.Tag;
                // An entry added directly under the root is stored with no parent.
                Assert.Null(Logic.CrudService.Get<CostCenterDto>(entryRecord.Id).CostCenterParentId);

                tree.FocusedNode = entry;
                DesktopSession.AnswerNextDialogs(DialogResult.OK);
                Call(screen, "AddCostCenter");
                screen.Refresh();

                // The entry is found again by id, since Refresh replaced its node.
                entry = tree.Nodes[0].Nodes.Cast<TreeListNode>().Single(n => ((CostCenterDto)n.Tag).Id == entryRecord.Id);
                TreeListNode centre = entry.Nodes.Cast<TreeListNode>().Single();
                CostCenterDto stored = Logic.CrudService.Get<CostCenterDto>(((CostCenterDto)centre.Tag).Id);
                Assert.Equal(entryRecord.Id, stored.CostCenterParentId);
                // A row added under an entry is stored as a centre, with the entry as its parent.
                Assert.True(stored.Centro);

                // Removing the entry switches it and the centre below it off.
                tree.FocusedNode = entry;
                // After the entry is removed, Get returns null for both the entry and the centre
                // below it.
                Call(screen, "simpleButtonRemove_Click", null, EventArgs.Empty);
                Assert.Null(Logic.CrudService.Get<CostCenterDto>(stored.Id));
                Assert.Null(Logic.CrudService.Get<CostCenterDto>(entryRecord.Id));
                screen.Refresh();
                // The root's children are back to what they were before, in the same order.
                Assert.Equal(before, tree.Nodes[0].Nodes.Cast<TreeListNode>().Select(n => ((CostCenterDto)n.Tag).Id));
            });
        }
    }
}

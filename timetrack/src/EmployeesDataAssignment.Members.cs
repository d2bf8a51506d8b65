/*
 * Gives the employee data assignment screen its texts, its type lookup, its department tree filter
 * and the OK action that applies a popup's choice to several employees. Clicking a department node
 * toggles it in selectedDepartments and rebuilds allFrom from the company's entries, leaving out
 * employees already in selectedFrom. On OK, IdEmployee is set to the first selected employee's
 * integer id from ApplicationService, and the chosen popup is shown modally for that employee.
 * When it closes, AssignToEmployee sends the popup's saved values through ApplicationService to
 * the other employees, and logs one line per employee. IdEmployee must be set before the popup
 * opens and is reset to -1 afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using time.track.Administration;
using track.domain.Entities;
using Logic = global::track.composition.Logic;

namespace time.track
{
    public partial class FormDefault
    {
        /// <summary>The employee data assignment screen this form shows: its popups assign to the employees chosen there.</summary>
        public EmployeesDataAssignment employeesDataAssignment { get; set; }
    }

    /// <summary>The texts of the employee data assignment screen and its popups (EmployeesDataAssignment.Texts.resx), by key.</summary>
    public static class EmployeesDataAssignmentTexts
    {
        /// <summary>
        /// Looks up the embedded resources under this base name in this assembly, using the current
        /// UI culture for each lookup.
        /// </summary>
        private static readonly ResourceManager resources = new ResourceManager("time.track.EmployeesDataAssignmentTexts", typeof(EmployeesDataAssignmentTexts).Assembly);

        /// <summary>
        /// GetString returns null for a key with no entry, so the key itself is returned:
        /// Get("Type_Skills") gives "Type_Skills" when the resources lack it.
        /// </summary>
        public static string Get(string key) => resources.GetString(key) ?? key;
    }

    public static partial class LanguageResource
    {
        /// <summary>
        /// Each property reads the resources again on every access, so a text changes when the UI
        /// culture changes.
        /// </summary>
        public static string AddAllEmployeesToSelectedList => EmployeesDataAssignmentTexts.Get("AddAllEmployeesToSelectedList");
        public static string AllEmployees => EmployeesDataAssignmentTexts.Get("AllEmployees");
        public static string AssiduousWillBeEliminatedMessage => EmployeesDataAssignmentTexts.Get("AssiduousWillBeEliminatedMessage");
        public static string CompanyAll => EmployeesDataAssignmentTexts.Get("CompanyAll");
        public static string EmployeesDataAssignment => EmployeesDataAssignmentTexts.Get("EmployeesDataAssignment");
        public static string Error => EmployeesDataAssignmentTexts.Get("Error");
        public static string Exit => EmployeesDataAssignmentTexts.Get("Exit");
        public static string Information => EmployeesDataAssignmentTexts.Get("Information");
        public static string MarksWillBeEliminatedMessage => EmployeesDataAssignmentTexts.Get("MarksWillBeEliminatedMessage");
        public static string MustSelectItem => EmployeesDataAssignmentTexts.Get("MustSelectItem");
        public static string NoWritePermissions => EmployeesDataAssignmentTexts.Get("NoWritePermissions");
        public static string OK => EmployeesDataAssignmentTexts.Get("OK");
        public static string SelectedEmployees => EmployeesDataAssignmentTexts.Get("SelectedEmployees");
        public static string Warning => EmployeesDataAssignmentTexts.Get("Warning");
        public static string YouMustSelectItem => EmployeesDataAssignmentTexts.Get("YouMustSelectItem");
    }

    public static class Book
    {
        public static string ErrorMessage => EmployeesDataAssignmentTexts.Get("ErrorMessage");
    }

    /// <summary>The kinds of department (DepartmentDto.Status).</summary>
    public enum departmentTypes
    {
        Department = 0,
        WorkGroup = 1,
    }

    public partial class EmployeesDataAssignment
    {
        private DevExpress.XtraEditors.SimpleButton simpleButtonOk;
        private DevExpress.XtraEditors.SimpleButton simpleButtonDelEmployee;
        private DevExpress.XtraEditors.SimpleButton simpleButtonExportTnAs;
        private DevExpress.XtraEditors.SimpleButton simpleButtonImport;
        private DevExpress.XtraEditors.SimpleButton simpleButtonAddFilter;
        private DevExpress.XtraEditors.SimpleButton simpleButtonAddAllFilter;
        private DevExpress.XtraEditors.SimpleButton simpleButtonRemoveFilter;
        private DevExpress.XtraEditors.SimpleButton simpleButtonRemoveAllFilter;
        private DevExpress.XtraEditors.CheckEdit checkEditIncluedInactives;
        private DevExpress.XtraEditors.CheckEdit checkEditSelChangeBackground;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemSync;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemDelUserDevice;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemOk;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemIncluedInactives;

        /// <summary>
        /// The employee the popups assign to, by the integer id ApplicationService gives its key (the
        /// first of the selected employees while a popup is open; the others get what it saved).
        /// </summary>
        public int IdEmployee { get; set; } = -1;

        /// <summary>The superiors shown for the employee; the superior popup clears them when it changes one.</summary>
        public DataSet employeesSuperiorAssignmentDataSet { get; } = new DataSet();
        public DataTable employeesSuperiorAssignmentDataTable { get; } = new DataTable();

        /// <summary>The popups, in the order of the type lookup (its ItemIndex is the screen's option).</summary>
        private static readonly string[] assignmentTypes = { "Schedules", "ScalesServices", "ProfessionalCategory", "Skills", "Superior", "Training", "Vacations", "WorkCity", "ProofOfLife", "AutomaticInOut", "Contingents" };

        /// <summary>Fills the tree and the employee lists from the company's employees.</summary>
        public void LoadData()
        {
            loadData();
        }

        /// <summary>
        /// Must run before TranslateLookUpEditTypes. The rows follow assignmentTypes in order, so
        /// the lookup's ItemIndex indexes that array directly in simpleButtonOk_Click.
        /// </summary>
        private void fillLookUp()
        {
            var types = new DataTable();
            types.Columns.Add("Id", typeof(string));
            types.Columns.Add("Name", typeof(string));
            foreach (string type in assignmentTypes)
            {
                // Name starts as the untranslated key and stays that way until
                // TranslateLookUpEditTypes replaces it.
                types.Rows.Add(type, type);
            }
            lookUpEditType.Properties.DataSource = types;
            lookUpEditType.Properties.ValueMember = "Id";
            lookUpEditType.Properties.DisplayMember = "Name";
            lookUpEditType.Properties.NullText = "";
        }

        private void TranslateLookUpEditTypes()
        {
            // Does nothing when the lookup has no DataTable yet, for example before fillLookUp has
            // run.
            if (lookUpEditType.Properties.DataSource is DataTable types)
            {
                foreach (DataRow row in types.Rows)
                {
                    // The key is "Type_" plus the type, such as "Type_WorkCity". A missing text
                    // leaves that key itself showing.
                    row["Name"] = EmployeesDataAssignmentTexts.Get("Type_" + row["Id"]);
                }
            }
        }

        /// <summary>The row of the table with the same employee (or department) as the given row.</summary>
        private static DataRow GetDataRow(DataTable table, DataRow row)
        {
            foreach (DataRow candidate in table.Rows)
            {
                // Compares as strings, so a Guid cell and a text cell with the same value match.
                // The given row must have the column the table is matched on, and the IdEmployee
                // column is tried before IdDepartment.
                if ((table.Columns.Contains("IdEmployee") && candidate["IdEmployee"].ToString() == row["IdEmployee"].ToString()) ||
                    (table.Columns.Contains("IdDepartment") && candidate["IdDepartment"].ToString() == row["IdDepartment"].ToString()))
                {
                    return candidate;
                }
            }
            return null;
        }

        /// <summary>How many departments are above this one (its parent is level 1).</summary>
        private static int GetParentLevel(Guid parentId, List<DepartmentDto> departments)
        {
            // seen stops the walk if parents form a cycle. For example, B's parent is C, and C has
            // an empty ParentId. Passing B's id counts B and then C and returns 2. An id not in
            // the list returns 0.
            int level = 0;
            var seen = new HashSet<Guid>();
            DepartmentDto parent = departments.FirstOrDefault(d => d.IdDepartment == parentId);
            while (parent != null && seen.Add(parent.IdDepartment))
            {
                level++;
                parent = parent.ParentId == Guid.Empty ? null : departments.FirstOrDefault(d => d.IdDepartment == parent.ParentId);
            }
            return level;
        }

        /// <summary>The node below this one whose column 0 holds the department; the given node when none does.</summary>
        private static TreeListNode GetParentNode(TreeListNode node, Guid idDepartment)
        {
            foreach (TreeListNode child in node.Nodes)
            {
                if (child.GetValue(0) is Guid id && id == idDepartment)
                {
                    return child;
                }
                // A recursive call returns the child it was given when nothing below it matched.
                // So found differing from child means a match was found deeper, and the search
                // stops at the first match in depth-first order.
                TreeListNode found = GetParentNode(child, idDepartment);
                if (found != child)
                {
                    return found;
                }
            }
            return node;
        }

        private static void expandCollapseAllNodes(TreeListNode node, bool collapse)
        {
            // The same flag is applied to every node below, so the whole subtree ends up either
            // expanded or collapsed.
            node.Expanded = !collapse;
            foreach (TreeListNode child in node.Nodes)
            {
                expandCollapseAllNodes(child, collapse);
            }
        }

        /// <summary>Selects the nodes of the chosen departments, from this node down.</summary>
        private void loadNodes(TreeListNode node)
        {
            if (node == null)
            {
                return;
            }
            // Assigned both ways, so a department removed from the choice also loses its
            // highlight. Company nodes, whose column 0 is not a Guid, are never selected.
            node.Selected = node.GetValue(0) is Guid id && selectedDepartments.Contains(id);
            foreach (TreeListNode child in node.Nodes)
            {
                loadNodes(child);
            }
        }

        /// <summary>
        /// A department node chooses (or drops) its department and the left list keeps the employees
        /// of the chosen departments; the company nodes drop the choice and list every employee.
        /// </summary>
        private void treeListDepartment_NodeClick(TreeListNode node)
        {
            // Ignores clicks that come before the company and the employee tables are in place.
            if (node == null || main == null || allFrom == null)
            {
                return;
            }
            if (node.GetValue(0) is Guid id)
            {
                if (selectedDepartments.Contains(id))
                {
                    selectedDepartments.Remove(id);
                }
                else
                {
                    selectedDepartments.Add(id);
                }
            }
            else
            {
                // A node without a department id, such as a company node, clears the whole choice,
                // so every employee is listed again.
                selectedDepartments.Clear();
            }
            // With no department chosen every entry counts. Otherwise entries with a null
            // IdDepartment are dropped. The HashSet keeps an employee with several entries only
            // once.
            var chosen = new HashSet<Guid>(global::track.DataAccessShared.Services.CompaniesService.GetEntriesFromCompany(main.currentCompanyTrack.Key)
                .Where(entry => selectedDepartments.Count == 0 || (entry.IdDepartment != null && selectedDepartments.Contains(entry.IdDepartment.Value)))
                .Select(entry => entry.IdEmployee));
            // Employees already on the right-hand list stay off the left one, so no employee
            // appears on both lists.
            var selected = new HashSet<string>(selectedFrom.Rows.Cast<DataRow>().Select(r => r["IdEmployee"].ToString()));
            allFrom.Clear();
            foreach (EmployeeDto employee in global::track.DataAccessShared.Services.CompaniesService.GetCompanyEmployees(main.currentCompanyTrack.Key))
            {
                if (chosen.Contains(employee.IdEmployee) && !selected.Contains(employee.IdEmployee.ToString()))
                {
                    // Values go in by position, so allFrom's columns must be IdEmployee,
                    // ExternalId and Name in that order.
                    allFrom.Rows.Add(employee.IdEmployee, employee.ExternalId, employee.Name);
                }
            }
            gridControlFrom.RefreshDataSource();
            gridViewFrom.RefreshData();
            // Re-applies the selection highlight, but only to the first root node and the nodes
            // below it.
            loadNodes(treeListDepartment.Nodes.FirstNode);
        }

        /// <summary>A click on a node of the department popup chooses it as Enter does.</summary>
        private void PopupComboBoxClickHandler(TreeList treeList)
        {
            treeListDepartment_NodeClick(treeList.FocusedNode);
        }

        /// <summary>
        /// Opens the popup of the chosen type for the first selected employee; when it saved (its
        /// cancel is false), what it saved is assigned to the other selected employees the same way.
        /// </summary>
        private void simpleButtonOk_Click(object sender, EventArgs e)
        {
            // Rejects an empty selection and any ItemIndex outside assignmentTypes, including -1
            // when no type is chosen.
            if (selectedFrom == null || selectedFrom.Rows.Count == 0 || lookUpEditType.ItemIndex < 0 || lookUpEditType.ItemIndex >= assignmentTypes.Length)
            {
                XtraMessageBox.Show(LanguageResource.YouMustSelectItem, LanguageResource.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The IdEmployee cells must hold Guids for this cast. EmployeeId numbers keys it has
            // not seen before from 1 upward, so the first two new employees get 1 and 2.
            List<int> employees = selectedFrom.Rows.Cast<DataRow>().Select(r => ApplicationService.Instance.EmployeeId((Guid)r["IdEmployee"])).ToList();
            // The popups read the screen's IdEmployee while they are open, so it must be set
            // before the dialog is shown.
            IdEmployee = employees[0];
            string type = assignmentTypes[lookUpEditType.ItemIndex];
            var host = ParentForm as FormDefault;
            Control popup;
            switch (type)
            {
                // cancel starts as true, so a popup closed without saving leaves it true and
                // AssignToEmployee skips that popup. AutomaticInOut and Contingents do not get
                // this initial value here.
                case "Schedules": popup = new EmployeesDataAssignmentSchedules(host, main) { cancel = true }; break;
                case "ScalesServices": popup = new EmployeesDataAssignmentScalesServices(host, main) { cancel = true }; break;
                case "ProfessionalCategory": popup = new EmployeesDataAssignmentProfessionalCategory(host, main) { cancel = true }; break;
                case "Skills": popup = new EmployeesDataAssignmentSkills(host, main) { cancel = true }; break;
                case "Superior": popup = new EmployeesDataAssignmentSuperior(host, main) { cancel = true }; break;
                case "Training": popup = new EmployeesDataAssignmentTraining(host, main) { cancel = true }; break;
                case "Vacations": popup = new EmployeesDataAssignmentVacations(host, main) { cancel = true }; break;
                case "WorkCity": popup = new EmployeesDataAssignmentWorkCity(host, main) { cancel = true }; break;
                case "AutomaticInOut": popup = new EmployeesDataAssignmentAutomaticInOut(host, main); break;
                case "Contingents": popup = new EmployeesDataAssignmentContingents(host, main); break;
                // The only remaining entry is ProofOfLife, at index 8.
                default: popup = new EmployeesDataAssignmentProofOfLife(host, main) { cancel = true }; break;
            }
            using (var dialog = new FormDefault())
            {
                dialog.setMainParametro(lookUpEditType.Text, popup.Width, popup.Height, popup);
                // Shown modally, so the code below runs only after the popup has closed.
                dialog.ShowDialog(ParentForm);
            }
            // These two popups save nothing themselves: what they return is given to every employee.
            bool savesNothing = popup is EmployeesDataAssignmentAutomaticInOut || popup is EmployeesDataAssignmentContingents;
            // The first employee is skipped for the other popups because those popups already
            // saved for it themselves.
            foreach (int employee in savesNothing ? employees : employees.Skip(1))
            {
                AssignToEmployee(popup, employee);
            }
            // Reset, so nothing reads an employee left over from this run.
            IdEmployee = -1;
        }

        /// <summary>What the popup saved for the first employee, given to another (nothing when it was cancelled).</summary>
        private static void AssignToEmployee(Control popup, int employee)
        {
            // Resource holds the integer id, not the key. Data carries the popup's Name as the
            // kind of the call.
            var info = new CallInformationDto { UserId = Program.gUserOid, Resource = employee, Data = popup.Name, Message = popup.Name };
            Logic connection = Program.gConnection;
            // Starts as True, so when no case matches, as for a cancelled popup, the log line
            // keeps the popup name as its message.
            int result = Constants.True;
            switch (popup)
            {
                case EmployeesDataAssignmentSchedules schedules when !schedules.cancel:
                    // All three kinds use one service call, and the table that holds the id
                    // decides the kind: a schedule id is found among profiles and becomes a
                    // profile assignment.
                    result = ApplicationService.Instance.EmployeeAssignmentUpdateChangeProfessionalCategory(connection, ref info, employee.ToString(), schedules.startDate, schedules.endDate, schedules.quantity, schedules.waste, schedules.packageHours, schedules.useSchedule, schedules.idSchedules);
                    break;
                case EmployeesDataAssignmentScalesServices scales when !scales.cancel:
                    result = ApplicationService.Instance.EmployeeAssignmentUpdateChangeProfessionalCategory(connection, ref info, employee.ToString(), scales.startDate, scales.endDate, scales.quantity, scales.waste, scales.packageHours, scales.useSchedule, scales.idScalesServices);
                    break;
                case EmployeesDataAssignmentProfessionalCategory category when !category.cancel:
                    result = ApplicationService.Instance.EmployeeAssignmentUpdateChangeProfessionalCategory(connection, ref info, employee.ToString(), category.startDate, category.endDate, category.quantity, category.waste, category.packageHours, category.useSchedule, category.idCareerFunction);
                    break;
                case EmployeesDataAssignmentSkills skills when !skills.cancel:
                    result = ApplicationService.Instance.EmployeeAssignmentUpdateSkills(connection, ref info, employee.ToString(), skills.date, skills.idSkill);
                    break;
                case EmployeesDataAssignmentSuperior superior when !superior.cancel:
                    result = ApplicationService.Instance.CreateUpdateSuperior(connection, ref info, employee.ToString(), superior.idSuperior, superior.level, superior.typeOfLevel);
                    break;
                case EmployeesDataAssignmentWorkCity workCity when !workCity.cancel:
                    // The process argument is Guid.Empty, and UpdateEmployeeAssignmentWorkCity
                    // does not read it.
                    result = ApplicationService.Instance.UpdateEmployeeAssignmentWorkCity(connection, ref info, employee.ToString(), Program.gOidTPAEmployeeImportExport, workCity.workCity);
                    break;
                case EmployeesDataAssignmentProofOfLife proofOfLife when !proofOfLife.cancel:
                    result = ApplicationService.Instance.setProofOfLifeDate(connection, employee, proofOfLife.dateNextProofOfLife);
                    break;
                case EmployeesDataAssignmentVacations vacations when !vacations.cancel:
                    // NotDefined means the employee has no resume for that year, so one is
                    // inserted. Otherwise the existing resume's values are overwritten.
                    result = ApplicationService.Instance.getTotalVacations(connection, employee, vacations.year) == Constants.NotDefined
                        ? ApplicationService.Instance.InsertVacationResume(connection, ref info, employee, vacations.year, vacations.total, vacations.older, vacations.code, vacations.notes)
                        : ApplicationService.Instance.UpdateVacationResume(connection, ref info, employee, vacations.year, vacations.total, vacations.older, vacations.code, vacations.notes);
                    break;
                case EmployeesDataAssignmentAutomaticInOut automatic when !automatic.cancel:
                    // The Add result is not checked, so result stays True for this case.
                    connection.CrudService.Add(new EmployeeAutomaticInOutDto
                    {
                        IdEmployeesAutomaticInsOuts = Guid.NewGuid(), IdEmployee = ApplicationService.Instance.EmployeeKey(employee), AccordingToSchedule = automatic.accordingToSchedule,
                        MovimentType = automatic.movType == "11" ? global::track.domain.AppIdentifiers.idMovimentsTypeEntryWork : global::track.domain.AppIdentifiers.idMovimentsTypeExitWork,
                        Time = Convert.ToDateTime(automatic.time).ToString("HH:mm:ss"), BeginDate = automatic.start.Date, EndDate = global::track.domain.Constants.AppConstants.GetEndDay(automatic.end),
                        DaysToRepeat = automatic.daysToRepeat, LastRun = automatic.start.Date.AddDays(-1), OnlyAddIfHaveMovements = automatic.onlyAddIfHaveMovements,
                        RandomTime = automatic.randomTime, AddBreakMovements = automatic.addBreakMovements, AddEntryExitMovements = automatic.addEntryExitMovements,
                    });
                    break;
                case EmployeesDataAssignmentContingents contingent when !contingent.cancel:
                    connection.CrudService.Add(new EmployeeContingentDto
                    {
                        IdEmployeesContingent = Guid.NewGuid(), IdEmployees = ApplicationService.Instance.EmployeeKey(employee), IdContingent = Guid.Parse(contingent.idContingent),
                        StartDate = contingent.startDate, EndDate = contingent.endDate, CalcValues = contingent.calcValues, FixedValue = (float)contingent.fixedValue,
                        Period = contingent.period, DaysOrHours = contingent.daysOrHours,
                    });
                    break;
            }
            // Covers False (0), NotDefined (-1) and Overlaps (-2). An overlap is logged as, for
            // example, "…: not assigned (-2)".
            if (result < Constants.True)
            {
                info.Message = popup.Name + ": not assigned (" + result + ")";
            }
            // One log line is written for every employee, whether the assignment succeeded or not.
            Program.gLogger.Log((int)LogType.Logging, info);
        }
    }
}

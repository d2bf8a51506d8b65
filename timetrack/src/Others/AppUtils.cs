/*
 * Builds and reads the selection trees used to pick companies, departments, cost centres,
 * services, tasks and employees. Each of the three fill routines clears a TreeList, adds a root
 * node for the company, and recurses from the top level of a parent-child list. These are
 * departments with their employees, cost centres with their tasks, and services with their
 * employees. Every node is tagged with a type code and ids in fixed columns. After filling, a
 * routine may hide leaves by a name filter, expands the tree and hands the root to
 * SelectTreeListNodes. GetSelectedNodes later turns the checked nodes back into TreeDepEmp records
 * by reading the same Tag and columns, so the layout written by the fills and read there must stay
 * in step.
 */
using DataLayer;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using Microsoft.ApplicationBlocks.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Logic;
using track.application.Logic.Objects;
using track.domain.Entities;
using DevExpress.XtraTreeList.Nodes;
using TreeListNode = DevExpress.XtraTreeList.Nodes.TreeListNode;

namespace time.track.Others
{

    /// <summary>
    /// UTIS
    /// </summary>
    public class AppUtils
    {
        /// <summary>
        /// Fills the specified tree list.
        /// </summary>
        /// <param name="treeList">The tree list.</param>
        /// <param name="companyName">Company name.</param>
        /// <param name="departmentsList">List of departments</param>
        /// <param name="selectedDepartments"></param>
        /// <param name="employeesList"></param>
        /// <param name="selectedEmployees"></param>
        /// <param name="fillEmployees"></param>
        /// <param name="text"></param>
        public static void FillDepartmentsTree(TreeList treeList, string companyName, List<DepartmentDto> departmentsList, List<EmployeeAggregateDto> employeesList,
                                        string text, ArrayList selectedDepartments, ArrayList selectedEmployees, bool fillEmployees)
        {


            // A tree with no columns is left untouched. Node values are set by column field names,
            // so the columns must exist first.
            if (treeList.Columns.Count > 0)
            {
                // Clear tree
                treeList.Nodes.Clear();

                // Set columns
                TreeListColumn col = treeList.Columns.ColumnByFieldName("IdCompany");
                // Drops an IdCompany column if the tree has one. A tree without it is not
                // affected.
                if (col != null) treeList.Columns.Remove(col);

                // Add company node as root
                TreeListNode root = treeList.AppendNode(new object[] { companyName, 1 }, null);
                // The values passed to AppendNode fill the tree's columns in order, so on a tree
                // whose columns are Name then Type, the company name goes to Name and the 1 to
                // Type. Tag 0 marks the company for GetCheckedNodes.
                root.Tag = 0;
                // Column1 through Column6 are zeroed on the root. Column7 and IDEmployee are left
                // unset, which is the case the ToGuid comment calls the root.
                root.SetValue("Column1", 0);
                root.SetValue("Column2", 0);
                root.SetValue("Column3", 0);
                root.SetValue("Column4", 0);
                root.SetValue("Column5", 0);
                root.SetValue("Column6", 0);
                // Each tree gives its root a different image: 0 here, 1 for cost centres and 2 for
                // services. Department nodes use 5 and leaves use 3.
                root.ImageIndex = 0;
                root.StateImageIndex = 0;

                // Children are added only if some department has an empty FatherId, meaning a
                // top-level department exists.
                var departmentFather = departmentsList.Exists(x => x.FatherId == Guid.Empty);

                // Fill tree
                if (departmentFather == true)
                {
                    // Fill item children
                    Guid fatherId = Guid.Empty;


                    // The new empty list records the departments with employees that are appended
                    // during this one fill. It is passed down through every recursive call.
                    FillDepartmentsChild(fatherId, root, treeList, departmentsList, employeesList, selectedDepartments, selectedEmployees, fillEmployees, new List<DepartmentDto>()); // recursive fill sub

                    // The text filter hides type-4 leaves whose Column7 does not contain the text,
                    // ignoring case. For example, "ana" keeps "Mariana" and hides "João". Only
                    // visible nodes are walked.
                    if (string.IsNullOrEmpty(text) == false)
                    {
                        // The walk moves the tree's focus from node to node and stops once
                        // FocusedNode is null. The focused node therefore changes as a side effect
                        // of filtering.
                        treeList.MoveFirst();

                        while (treeList.FocusedNode != null)
                        {
                            // Only leaves are tested, so a department node is never hidden, even
                            // when its name does not contain the text.
                            if (treeList.FocusedNode.HasChildren == false)
                            {
                                if (treeList.FocusedNode.Tag != null)
                                {
                                    // Column1 is compared as text, so the int 4 written by the
                                    // fill methods matches "4". A leaf with an empty or missing
                                    // Column7 is not tested and stays visible.
                                    if ((treeList.FocusedNode["Column1"].ToString() == "4") && ((treeList.FocusedNode["Column7"] != null) && !(string.IsNullOrEmpty(treeList.FocusedNode["Column7"].ToString()))))
                                    {
                                        if (treeList.FocusedNode["Column7"].ToString().ToUpper().IndexOf(text.ToUpper()) == -1)
                                        {
                                            treeList.FocusedNode.Visible = false;
                                        }
                                    }
                                }
                            }

                            treeList.MoveNextVisible();
                        }
                    }
                }
                else
                {
                    // When no top-level department exists, every type-4 leaf that has a name is
                    // hidden.
                    treeList.MoveFirst();

                    while (treeList.FocusedNode != null)
                    {
                        if (treeList.FocusedNode.HasChildren == false)
                        {
                            if (treeList.FocusedNode.Tag != null)
                            {
                                if ((treeList.FocusedNode["Column1"].ToString() == "4") && ((treeList.FocusedNode["Column7"] != null) && !(string.IsNullOrEmpty(treeList.FocusedNode["Column7"].ToString()))))
                                {
                                    treeList.FocusedNode.Visible = false;
                                }
                            }
                        }

                        treeList.MoveNextVisible();
                    }

                }

                // Runs after the filter, so leaves hidden above stay hidden when their parents are
                // opened.
                treeList.ExpandToLevel(2);

                // No popup is passed, so SelectTreeListNodes finds no Tag and applies no saved
                // selection here.
                SelectTreeListNodes(treeList, root, null); // check marArray
            }
        }


        /// <summary>
        /// Fill child's of the selected node
        /// </summary>
        /// <param name="fatherId"></param>
        /// <param name="father"></param>
        /// <param name="treeList"></param>
        /// <param name="departmentsList"></param>
        /// <param name="employeesList"></param>
        /// <param name="fillEmployees"></param>
        /// <param name="selectedDepartments"></param>
        /// <param name="selectedEmployees"></param>
        /// <param name="departmentsAdd"></param>
        public static void FillDepartmentsChild(Guid fatherId, TreeListNode father, TreeList treeList, List<DepartmentDto> departmentsList, List<EmployeeAggregateDto> employeesList,
                                         ArrayList selectedDepartments, ArrayList selectedEmployees, bool fillEmployees, List<DepartmentDto> departmentsAdd)
        {
            // A call with Guid.Empty adds the top-level departments under the root.

                // Get departments childs
                List<DepartmentDto> fatherChilds = departmentsList.FindAll(x => x.FatherId == fatherId).OrderBy(o => o.Abbreviation).ToList();

                // Children are the departments whose FatherId equals fatherId, appended in
                // Abbreviation order. Because OrderBy is stable, equal abbreviations keep their
                // list order. For example, children with abbreviations "RH" and "FIN" are appended
                // as FIN then RH.
                foreach (var child in fatherChilds)
                {
                    // With fillEmployees false, each child is appended without consulting
                    // departmentsAdd, and its employees are still appended under it by the call at
                    // the end of that branch.
                    if (fillEmployees == true)
                    {
                        // Has Employees to append
                        var employee = employeesList.Exists(x => x.IdScalesDepartment == child.Id);
                        // departmentsAdd is shared by the whole recursion. It stops a department
                        // that has employees from being appended a second time.
                        var department = departmentsAdd.Exists(x => x.Id == child.Id);

                        // A department that has no employees takes the else branch. That branch
                        // neither checks nor updates departmentsAdd, but otherwise builds and
                        // recurses the same way.
                        if (employee == true)
                        {
                            if (department == false)
                            {
                                TreeListNode treeChild = new TreeListNode();
                                // Node conventions used by every fill method: Tag and Column1 hold
                                // a type code (0 company, 1 department, 2 cost centre, 3 service,
                                // 4 leaf). Column2 holds the node id and Column3 the entity id.
                                // Column6 holds the abbreviation followed by a space, or empty.
                                // Column7 holds the name, and IDEmployee holds the id that lookups
                                // and GetCheckedNodes read.
                                treeChild = treeList.AppendNode(new object[] { child.Abbreviation + " - " + child.Name, 1 }, father);
                                treeChild.Checked = false;

                                treeChild.Tag = 1;
                                treeChild.SetValue("Column1", 1);
                                // A node's Id is assigned by the tree when it is appended, so
                                // Column2 can only be set after AppendNode returns.
                                treeChild.SetValue("Column2", treeChild.Id);
                                treeChild.SetValue("Column3", child.Id);
                                // Non-root nodes start with Column4 and Column5 false, while the
                                // root gets 0 in both.
                                treeChild.SetValue("Column4", false);
                                treeChild.SetValue("Column5", false);
                                // For abbreviation "FIN", Column6 is "FIN ". For a null or empty
                                // abbreviation it is empty, while the node text still begins with
                                // " - " followed by the name.
                                treeChild.SetValue("Column6", string.IsNullOrEmpty(child.Abbreviation) ? string.Empty : child.Abbreviation + " ");
                                treeChild.SetValue("Column7", child.Name);
                                // For a department node, IDEmployee carries the department's own
                                // id, the same value as Column3. A lookup by IDEmployee can
                                // therefore land on a department as well as on an employee.
                                treeChild.SetValue("IDEmployee", child.Id);

                                treeChild.ImageIndex = 5;
                                treeChild.StateImageIndex = 5;

                                // Recursive
                                departmentsAdd.Add(child);
                                // Sub-departments are appended before the department's own
                                // employees, so employees follow the child departments under the
                                // same node.
                                AppUtils.FillDepartmentsChild(child.Id, treeChild, treeList, departmentsList, employeesList, selectedDepartments, selectedEmployees, fillEmployees, departmentsAdd);
                                AppUtils.FillDepartmentsEmployees(child.Id, treeChild, treeList, employeesList, selectedEmployees);
                            }
                        }
                        else
                        {
                            TreeListNode treeChild = new TreeListNode();
                            treeChild = treeList.AppendNode(new object[] { child.Abbreviation + " - " + child.Name, 1 }, father);
                            treeChild.Checked = false;

                            treeChild.Tag = 1;
                            treeChild.SetValue("Column1", 1);
                            treeChild.SetValue("Column2", treeChild.Id);
                            treeChild.SetValue("Column3", child.Id);
                            treeChild.SetValue("Column4", false);
                            treeChild.SetValue("Column5", false);
                            treeChild.SetValue("Column6", string.IsNullOrEmpty(child.Abbreviation) ? string.Empty : child.Abbreviation + " ");
                            treeChild.SetValue("Column7", child.Name);
                            treeChild.SetValue("IDEmployee", child.Id);

                            treeChild.ImageIndex = 5;
                            treeChild.StateImageIndex = 5;

                            // Recursive
                            AppUtils.FillDepartmentsChild(child.Id, treeChild, treeList, departmentsList, employeesList, selectedDepartments, selectedEmployees, fillEmployees, departmentsAdd);
                            AppUtils.FillDepartmentsEmployees(child.Id, treeChild, treeList, employeesList, selectedEmployees);
                        }
                    }
                    else
                    {
                        TreeListNode treeChild = new TreeListNode();
                        treeChild = treeList.AppendNode(new object[] { child.Abbreviation + " - " + child.Name, 1 }, father);
                        treeChild.Checked = false;

                        treeChild.Tag = 1;
                        treeChild.SetValue("Column1", 1);
                        treeChild.SetValue("Column2", treeChild.Id);
                        treeChild.SetValue("Column3", child.Id);
                        treeChild.SetValue("Column4", false);
                        treeChild.SetValue("Column5", false);
                        treeChild.SetValue("Column6", string.IsNullOrEmpty(child.Abbreviation) ? string.Empty : child.Abbreviation + " ");
                        treeChild.SetValue("Column7", child.Name);
                        treeChild.SetValue("IDEmployee", child.Id);

                        treeChild.ImageIndex = 5;
                        treeChild.StateImageIndex = 5;

                        // Recursive
                        AppUtils.FillDepartmentsChild(child.Id, treeChild, treeList, departmentsList, employeesList, selectedDepartments, selectedEmployees, fillEmployees, departmentsAdd);
                        AppUtils.FillDepartmentsEmployees(child.Id, treeChild, treeList, employeesList, selectedEmployees);
                    }
                }
        }


        /// <summary>
        /// Fill employees of the selected department 
        /// </summary>
        /// <param name="idDepartment"></param>
        /// <param name="father"></param>
        /// <param name="treeList"></param>
        /// <param name="employeesList"></param>
        /// <param name="selectedEmployees"></param>
        public static void FillDepartmentsEmployees(Guid idDepartment, TreeListNode father, TreeList treeList, List<EmployeeAggregateDto> employeesList, ArrayList selectedEmployees)
        {
            // Has Employees to append
            var employeesExists = employeesList.Exists(x => x.IdScalesDepartment == idDepartment);

            // When no employee belongs to the department, nothing is appended and the node keeps
            // only its sub-departments.
            if (employeesExists == true)
            {
                // Employees are listed in order of their aggregate Abbreviation, while the label
                // uses Employee.Name.
                var employees = employeesList.FindAll(x => x.IdScalesDepartment == idDepartment).OrderBy(o => o.Abbreviation).ToList();

                foreach (var employee in employees)
                {
                    // Each aggregate must carry an Employee, because its Name and Abbreviation are
                    // read. The label is the aggregate Abbreviation, a space, then the name. For
                    // example, aggregate abbreviation "E07" and name "Ana" give "E07 Ana".
                    TreeListNode node = treeList.AppendNode(new object[] { employee.Abbreviation + " " + employee.Employee.Name, 4 }, father);
                    node.Checked = false;

                    node.Tag = 4;
                    node.SetValue("Column1", 4);
                    node.SetValue("Column2", node.Id);
                    // Leaves put 0 in Column3, unlike group nodes, which store their entity id
                    // there.
                    node.SetValue("Column3", 0);
                    node.SetValue("Column4", false);
                    node.SetValue("Column5", false);
                    // Column6 reads the Employee's own Abbreviation. This can differ from the
                    // aggregate Abbreviation used in the label and the sort.
                    node.SetValue("Column6", string.IsNullOrEmpty(employee.Employee.Abbreviation) ? string.Empty : employee.Employee.Abbreviation + " ");
                    node.SetValue("Column7", employee.Employee.Name);
                    // IDEmployee holds the employee's id. SelectTreeListNodes searches this field,
                    // and GetCheckedNodes turns it into the record's Id.
                    node.SetValue("IDEmployee", employee.IdEmployee);

                    node.ImageIndex = 3;
                    node.StateImageIndex = 3;
                }
            }
        }


        /// <summary>
        /// Fills the Cost Center tree list.
        /// </summary>
        /// <param name="treeList">The tree list.</param>
        /// <param name="companyName">Company name.</param>
        /// <param name="costCenterList">List of cost centers</param>
        /// <param name="text"></param>
        public static void FillCostCenterTree(TreeList treeList, string companyName, List<CostCenterDto> costCenterList, DataTable dtTaskManagement,
                                        string text, ArrayList selectedCostCenter, ArrayList selectedTaskManagement, bool fillTaskManagement)
        {
            // Follows the same steps as FillDepartmentsTree, with cost centres and a task table in
            // place of departments and employees. A tree with no columns is left as it is.
            if (treeList.Columns.Count > 0)
            {
                // Clear tree
                treeList.Nodes.Clear();

                // Set columns
                TreeListColumn col = treeList.Columns.ColumnByFieldName(Department.CostCenter.ToString());
                // Removes the column whose field name is the CostCenter member's name, if the tree
                // has one.
                if (col != null) treeList.Columns.Remove(col);

                // Add company node as root
                TreeListNode root = treeList.AppendNode(new object[] { companyName, 2 }, null);
                // The root gets Tag 0 like every other root. The 2 in the value array goes to the
                // second column, and the root image is 1.
                root.Tag = 0;
                root.SetValue("Column1", 0);
                root.SetValue("Column2", 0);
                root.SetValue("Column3", 0);
                root.SetValue("Column4", 0);
                root.SetValue("Column5", 0);
                root.SetValue("Column6", 0);
                root.ImageIndex = 1;
                root.StateImageIndex = 1;

                // A cost centre whose FatherId is Guid.Empty is at the top level. Without one,
                // only the root is added before the walk below.
                var costCenterFather = costCenterList.Exists(x => x.FatherId == Guid.Empty);

                // Fill tree
                if (costCenterFather == true)
                {
                    // Fill item children
                    Guid fatherId = Guid.Empty;


                    // Unlike the department fill, no list of already appended cost centres is
                    // passed down.
                    FillCostCenterChild(fatherId, root, treeList, costCenterList, dtTaskManagement, selectedCostCenter, selectedTaskManagement, fillTaskManagement); // recursive fill sub

                    // The filter is the same as in the department tree: it hides type-4 leaves
                    // whose Column7 does not contain the text, ignoring case.
                    if (string.IsNullOrEmpty(text) == false)
                    {
                        treeList.MoveFirst();

                        while (treeList.FocusedNode != null)
                        {
                            if (treeList.FocusedNode.HasChildren == false)
                            {
                                if (treeList.FocusedNode.Tag != null)
                                {
                                    if ((treeList.FocusedNode["Column1"].ToString() == "4") && ((treeList.FocusedNode["Column7"] != null) && !(string.IsNullOrEmpty(treeList.FocusedNode["Column7"].ToString()))))
                                    {
                                        if (treeList.FocusedNode["Column7"].ToString().ToUpper().IndexOf(text.ToUpper()) == -1)
                                        {
                                            treeList.FocusedNode.Visible = false;
                                        }
                                    }
                                }
                            }

                            treeList.MoveNextVisible();
                        }
                    }
                }
                else
                {
                    treeList.MoveFirst();

                    while (treeList.FocusedNode != null)
                    {
                        if (treeList.FocusedNode.HasChildren == false)
                        {
                            if (treeList.FocusedNode.Tag != null)
                            {
                                if ((treeList.FocusedNode["Column1"].ToString() == "4") && ((treeList.FocusedNode["Column7"] != null) && !(string.IsNullOrEmpty(treeList.FocusedNode["Column7"].ToString()))))
                                {
                                    treeList.FocusedNode.Visible = false;
                                }
                            }
                        }

                        treeList.MoveNextVisible();
                    }

                }

                // Runs after the filter, so hidden task leaves stay hidden when their cost centre
                // opens.
                treeList.ExpandToLevel(2);

                // No popup is passed here either, so no saved selection is applied.
                SelectTreeListNodes(treeList, root, null); // check marArray
            }
        }


        /// <summary>
        /// Fill child's of the selected Cost center node
        /// </summary>
        /// <param name="fatherId"></param>
        /// <param name="father"></param>
        /// <param name="treeList"></param>
        /// <param name="costCenterList"></param>
        /// <param name="fillEmployees"></param>
        /// <param name="selectedCostCenter"></param>
        public static void FillCostCenterChild(Guid fatherId, TreeListNode father, TreeList treeList, List<CostCenterDto> costCenterList, DataTable dtTaskManagement,
                                         ArrayList selectedCostCenter, ArrayList selectedTaskManagement, bool fillEmployees)
        {
            // Get departments childs
            List<CostCenterDto> fatherChilds = costCenterList.FindAll(x => x.FatherId == fatherId).OrderBy(o => o.Abbreviation).ToList();

            // Children are the cost centres whose FatherId equals fatherId, in Abbreviation order.
            // Each appended child recurses with its own id before its tasks are appended, so
            // sub-cost-centres come before tasks under the same node.
            foreach (var child in fatherChilds)
            {
                // The task test only chooses which branch runs. All three branches append the same
                // node, recurse and then append tasks.
                if (fillEmployees == true)
                {
                    // Has Employees to append
                    var employee = dtTaskManagement.Rows.Cast<DataRow>().Any(row => (Guid)row["IdCostCenter"] == child.Id);

                    if (employee == true)
                    {
                        TreeListNode treeChild = new TreeListNode();
                        treeChild = treeList.AppendNode(new object[] { child.Abbreviation + " - " + child.Name, 2 }, father);
                        treeChild.Checked = false;

                        treeChild.Tag = 2;
                        treeChild.SetValue("Column1", 2);
                        treeChild.SetValue("Column2", treeChild.Id);
                        // Column3 and IDEmployee both hold the cost centre's id.
                        treeChild.SetValue("Column3", child.Id);
                        treeChild.SetValue("Column4", false);
                        treeChild.SetValue("Column5", false);
                        treeChild.SetValue("Column6", string.IsNullOrEmpty(child.Abbreviation) ? string.Empty : child.Abbreviation + " ");
                        treeChild.SetValue("Column7", child.Name);
                        treeChild.SetValue("IDEmployee", child.Id);

                        treeChild.ImageIndex = 1;
                        treeChild.StateImageIndex = 1;

                        // Recursive
                        AppUtils.FillCostCenterChild(child.Id, treeChild, treeList, costCenterList, dtTaskManagement, selectedCostCenter, selectedTaskManagement, fillEmployees);
                        AppUtils.FillCostCenterTaskManagement(child.Id, treeChild, treeList, dtTaskManagement, selectedTaskManagement);
                    }
                    else
                    {
                        TreeListNode treeChild = new TreeListNode();
                        treeChild = treeList.AppendNode(new object[] { child.Abbreviation + " - " + child.Name, 2 }, father);
                        treeChild.Checked = false;

                        treeChild.Tag = 2;
                        treeChild.SetValue("Column1", 2);
                        treeChild.SetValue("Column2", treeChild.Id);
                        treeChild.SetValue("Column3", child.Id);
                        treeChild.SetValue("Column4", false);
                        treeChild.SetValue("Column5", false);
                        treeChild.SetValue("Column6", string.IsNullOrEmpty(child.Abbreviation) ? string.Empty : child.Abbreviation + " ");
                        treeChild.SetValue("Column7", child.Name);
                        treeChild.SetValue("IDEmployee", child.Id);

                        treeChild.ImageIndex = 1;
                        treeChild.StateImageIndex = 1;

                        // Recursive
                        AppUtils.FillCostCenterChild(child.Id, treeChild, treeList, costCenterList, dtTaskManagement, selectedCostCenter, selectedTaskManagement, fillEmployees);
                        AppUtils.FillCostCenterTaskManagement(child.Id, treeChild, treeList, dtTaskManagement, selectedTaskManagement);
                    }
                }
                else
                {
                    TreeListNode treeChild = new TreeListNode();
                    treeChild = treeList.AppendNode(new object[] { child.Abbreviation + " - " + child.Name, 2 }, father);
                    treeChild.Checked = false;

                    treeChild.Tag = 2;
                    treeChild.SetValue("Column1", 2);
                    treeChild.SetValue("Column2", treeChild.Id);
                    treeChild.SetValue("Column3", child.Id);
                    treeChild.SetValue("Column4", false);
                    treeChild.SetValue("Column5", false);
                    treeChild.SetValue("Column6", string.IsNullOrEmpty(child.Abbreviation) ? string.Empty : child.Abbreviation + " ");
                    treeChild.SetValue("Column7", child.Name);
                    treeChild.SetValue("IDEmployee", child.Id);

                    treeChild.ImageIndex = 1;
                    treeChild.StateImageIndex = 1;

                    // Recursive
                    AppUtils.FillCostCenterChild(child.Id, treeChild, treeList, costCenterList, dtTaskManagement, selectedCostCenter, selectedTaskManagement, fillEmployees);
                    AppUtils.FillCostCenterTaskManagement(child.Id, treeChild, treeList, dtTaskManagement, selectedTaskManagement);
                }
            }
        }


        /// <summary>
        /// Fill tasks of the selected cost center 
        /// </summary>
        /// <param name="father"></param>
        /// <param name="treeList"></param>
        public static void FillCostCenterTaskManagement(Guid idCostCenter, TreeListNode father, TreeList treeList, DataTable dtTaskManagement, ArrayList selectedTaskManagement)
        {
            // Has Employees to append
            var taskManagementExists = dtTaskManagement.Rows.Cast<DataRow>().Any(row => (Guid)row["IDCostCenter"] == idCostCenter);

            // A cost centre with no task rows gets no leaves and keeps only its sub-cost-centres.
            if (taskManagementExists == true)
            {
                // The view sorts all tasks by Name. Rows for other cost centres are skipped, so
                // each cost centre lists its tasks alphabetically.
                var datatasmanagement = new DataView(dtTaskManagement) { Sort = "Name Asc" };

                foreach (DataRowView task in datatasmanagement)
                {
                    // Guid.Equals compares against the boxed cell. A cell that is not a Guid never
                    // matches, so its row is skipped.
                    if (!idCostCenter.Equals(task.Row["IDCostCenter"]))
                    {
                        continue;
                    }

                        // The label is the abbreviation, a space, then the name. A DBNull
                        // abbreviation prints as empty text, so the label starts with the space.
                        TreeListNode node = treeList.AppendNode(new object[] { task.Row["Abbreviation"] + " " + task.Row["Name"], 4 }, father);
                        node.Checked = false;

                        node.Tag = 4;
                        node.SetValue("Column1", 4);
                        node.SetValue("Column2", node.Id);
                        node.SetValue("Column3", 0);
                        node.SetValue("Column4", false);
                        node.SetValue("Column5", false);
                        // A DBNull Abbreviation is treated as empty.
                        node.SetValue("Column6", string.IsNullOrEmpty(task.Row["Abbreviation"] as string) ? string.Empty : task.Row["Abbreviation"] + " ");
                        node.SetValue("Column7", task.Row["Name"]);
                        // IDEmployee holds the task's id taken from IDTaskManagement. A lookup by
                        // IDEmployee can therefore find tasks in this tree.
                        node.SetValue("IDEmployee", task.Row["IDTaskManagement"]);

                        node.ImageIndex = 3;
                        node.StateImageIndex = 3;
                }
            }
        }


        /// <summary>
        /// Fills the Scales of Services tree list.
        /// </summary>
        /// <param name="treeList">The tree list.</param>
        /// <param name="companyName">Company name.</param>
        /// <param name="selectedEmployees"></param>
        /// <param name="fillEmployees"></param>
        /// <param name="text"></param>
        public static void FillServicesTree(TreeList treeList, string companyName, DataTable dtServices, DataTable employees,
                                        string text, ArrayList selectedServices, ArrayList selectedEmployees, bool fillEmployees)
        {
            // Follows the same steps as the other two fills, but reads services and employees from
            // DataTables. Parent keys there are strings, not Guids.
            if (treeList.Columns.Count > 0)
            {
                // Clear tree
                treeList.Nodes.Clear();

                // Set columns
                TreeListColumn col = treeList.Columns.ColumnByFieldName(Department.ScaleServices.ToString());
                // Removes the column whose field name is the ScaleServices member's name, if the
                // tree has one.
                if (col != null) treeList.Columns.Remove(col);

                // Add company node as root
                TreeListNode root = treeList.AppendNode(new object[] { companyName, 3 }, null);
                // The root gets Tag 0 and image 2, and the 3 in the value array goes to the second
                // column.
                root.Tag = 0;
                root.SetValue("Column1", 0);
                root.SetValue("Column2", 0);
                root.SetValue("Column3", 0);
                root.SetValue("Column4", 0);
                root.SetValue("Column5", 0);
                root.SetValue("Column6", 0);
                root.ImageIndex = 2;
                root.StateImageIndex = 2;

                // Top-level services are the rows whose IdScalesAssiduityCards is the string "-1".
                // Values of other types become null through "as" and never match.
                var servicesFather = dtServices.Rows.Cast<DataRow>().Any(row => (row["IdScalesAssiduityCards"] as string) == "-1");

                // Fill tree
                if (servicesFather == true)
                {
                    // Fill item children
                    string fatherId = "-1";

                    // Starting from "-1", FillServicesChild appends the rows whose
                    // IdScalesAssiduityCards equals the parent key. Deeper levels use each
                    // appended row's IDScalesServices as the next parent key.
                    FillServicesChild(fatherId, root, treeList, dtServices, employees, selectedServices, selectedEmployees, fillEmployees); // recursive fill sub

                    // The filter is the same as in the other trees: it hides leaves whose Column7
                    // does not contain the text, ignoring case.
                    if (string.IsNullOrEmpty(text) == false)
                    {
                        treeList.MoveFirst();

                        while (treeList.FocusedNode != null)
                        {
                            if (treeList.FocusedNode.HasChildren == false)
                            {
                                if (treeList.FocusedNode.Tag != null)
                                {
                                    if ((treeList.FocusedNode["Column1"].ToString() == "4") && ((treeList.FocusedNode["Column7"] != null) && !(string.IsNullOrEmpty(treeList.FocusedNode["Column7"].ToString()))))
                                    {
                                        if (treeList.FocusedNode["Column7"].ToString().ToUpper().IndexOf(text.ToUpper()) == -1)
                                        {
                                            treeList.FocusedNode.Visible = false;
                                        }
                                    }
                                }
                            }

                            treeList.MoveNextVisible();
                        }
                    }
                }
                else
                {
                    treeList.MoveFirst();

                    while (treeList.FocusedNode != null)
                    {
                        if (treeList.FocusedNode.HasChildren == false)
                        {
                            if (treeList.FocusedNode.Tag != null)
                            {
                                if ((treeList.FocusedNode["Column1"].ToString() == "4") && ((treeList.FocusedNode["Column7"] != null) && !(string.IsNullOrEmpty(treeList.FocusedNode["Column7"].ToString()))))
                                {
                                    treeList.FocusedNode.Visible = false;
                                }
                            }
                        }

                        treeList.MoveNextVisible();
                    }

                }

                // Runs after the filter, so hidden employee leaves stay hidden when their service
                // opens.
                treeList.ExpandToLevel(2);

                // No popup is passed, so no saved selection is applied.
                SelectTreeListNodes(treeList, root, null); // check marArray
            }
        }


        /// <summary>
        /// Fill child's of the selected Services node
        /// </summary>
        /// <param name="fatherId"></param>
        /// <param name="father"></param>
        /// <param name="treeList"></param>
        /// <param name="selectedEmployees"></param>
        public static void FillServicesChild(string fatherId, TreeListNode father, TreeList treeList, DataTable dtServices, DataTable employees,
                                         ArrayList selectedServices, ArrayList selectedEmployees, bool fillEmployees)
        {
            // A call with "-1" adds the top-level services under the root.

            var services = new DataView(dtServices) { Sort = "Abbreviation Asc" };
            // The loop enumerates Table.Rows in table order, not the sorted view, so children
            // appear in the order they were loaded.
            var found = services.Table.Rows.Cast<DataRow>().Where(row => (row["IdScalesAssiduityCards"] as string) == fatherId);

            foreach (var child in found)
            {
                if (fillEmployees == true)
                {
                    // Has Employees to append
                    var employee = dtServices.Rows.Cast<DataRow>().Any(row => (row["IdScalesAssiduityCards"] as string) == (child["FatherId"] as string));

                    // The test asks whether any service row's IdScalesAssiduityCards equals this
                    // row's FatherId. It only chooses the branch, because both branches append,
                    // recurse and add employees the same way.
                    if (employee == true)
                    {
                        TreeListNode treeChild = new TreeListNode();
                        // The label is the abbreviation, " - ", then the name. A DBNull in either
                        // cell prints as empty text.
                        treeChild = treeList.AppendNode(new object[] { child["Abbreviation"] + " - " + child["Name"], 3 }, father);
                        treeChild.Checked = false;

                        treeChild.Tag = 3;
                        treeChild.SetValue("Column1", 3);
                        treeChild.SetValue("Column2", treeChild.Id);
                        // Column3 holds the row's IDScalesServices value.
                        treeChild.SetValue("Column3", child["IDScalesServices"]);
                        treeChild.SetValue("Column4", false);
                        treeChild.SetValue("Column5", false);
                        // Abbreviation must be a string or null, because it is cast directly
                        // before the empty check. For "SV1", Column6 becomes "SV1 ".
                        treeChild.SetValue("Column6", string.IsNullOrEmpty((string)child["Abbreviation"]) ? string.Empty : child["Abbreviation"] + " ");
                        treeChild.SetValue("Column7", child["Name"]);
                        // IDEmployee holds IdScalesAssiduityCards, which is the parent key the row
                        // was found by, not this service's own IDScalesServices.
                        treeChild.SetValue("IDEmployee", child["IdScalesAssiduityCards"]);

                        treeChild.ImageIndex = 2;
                        treeChild.StateImageIndex = 2;

                        // Recursive
                        AppUtils.FillServicesChild((string)child["IDScalesServices"], treeChild, treeList, dtServices, employees, selectedServices, selectedEmployees, fillEmployees);
                        // The service's IDScalesServices is passed on as text and parsed as a Guid
                        // by FillServicesEmployees, so it must be a string in Guid form.
                        AppUtils.FillServicesEmployees((string)child["IDScalesServices"], treeChild, treeList, employees, selectedEmployees);
                    }
                    else
                    {
                        TreeListNode treeChild = new TreeListNode();
                        treeChild = treeList.AppendNode(new object[] { child["Abbreviation"] + " - " + child["Name"], 3 }, father);
                        treeChild.Checked = false;
                        treeChild.Tag = 3;
                        treeChild.SetValue("Column1", 3);
                        treeChild.SetValue("Column2", treeChild.Id);
                        treeChild.SetValue("Column3", child["IDScalesServices"]);
                        treeChild.SetValue("Column4", false);
                        treeChild.SetValue("Column5", false);
                        treeChild.SetValue("Column6", string.IsNullOrEmpty((string)child["Abbreviation"]) ? string.Empty : child["Abbreviation"] + " ");
                        treeChild.SetValue("Column7", child["Name"]);
                        treeChild.SetValue("IDEmployee", child["IdScalesAssiduityCards"]);

                        treeChild.ImageIndex = 2;
                        treeChild.StateImageIndex = 2;

                        // Recursive
                        AppUtils.FillServicesChild((string)child["IDScalesServices"], treeChild, treeList,dtServices, employees, selectedServices, selectedEmployees, fillEmployees);
                        // This call is the same as in the branch above: sub-services are appended
                        // first, then this service's employees.
                        AppUtils.FillServicesEmployees((string)child["IDScalesServices"], treeChild, treeList, employees, selectedEmployees);
                    }
                }
                else
                {
                    TreeListNode treeChild = new TreeListNode();
                    treeChild = treeList.AppendNode(new object[] { child["Abbreviation"] + " - " + child["Name"], 3 }, father);
                    treeChild.Checked = false;
                    treeChild.Tag = 3;
                    treeChild.SetValue("Column1", 3);
                    treeChild.SetValue("Column2", treeChild.Id);
                    treeChild.SetValue("Column3", child["IDScalesServices"]);
                    treeChild.SetValue("Column4", false);
                    treeChild.SetValue("Column5", false);
                    treeChild.SetValue("Column6", string.IsNullOrEmpty((string)child["Abbreviation"]) ? string.Empty : child["Abbreviation"] + " ");
                    treeChild.SetValue("Column7", child["Name"]);
                    treeChild.SetValue("IDEmployee", child["IdScalesAssiduityCards"]);

                    treeChild.ImageIndex = 2;
                    treeChild.StateImageIndex = 2;

                    // Recursive
                    AppUtils.FillServicesChild((string)child["IDScalesServices"], treeChild, treeList, dtServices, employees, selectedServices, selectedEmployees, fillEmployees);
                    // The call order is the same as in the other branches, so employees always
                    // follow sub-services under a service node.
                    AppUtils.FillServicesEmployees((string)child["IDScalesServices"], treeChild, treeList, employees, selectedEmployees);
                }
            }
        }


        /// <summary>
        /// Fill employees of the selected Services Point 
        /// </summary>
        /// <param name="idScalesServices"></param>
        /// <param name="father"></param>
        /// <param name="treeList"></param>
        /// <param name="employees"></param>
        /// <param name="selectedEmployees"></param>
        public static void FillServicesEmployees(string idScalesServices, TreeListNode father, TreeList treeList, DataTable employees, ArrayList selectedEmployees)
        {
            // Has Employees to append
            var Exists = employees.Rows.Cast<DataRow>().Any(row => (Guid)row["IDEmployee"] == (Guid.Parse(idScalesServices)));

            // Employees are matched by comparing their IDEmployee with the service id parsed from
            // idScalesServices. Guid.Parse throws on text not in Guid form, and every IDEmployee
            // cell must hold a Guid because it is unboxed.
            if (Exists == true)
            {

                // Sorting happens only in the view, so the table's own row order is not changed.
                var dataAux = new DataView(employees) { Sort = "Name Asc" };

                // Only the rows that match this service are appended under this node, sorted by
                // Name.
                foreach (DataRowView employee in dataAux)
                {
                    // The service id is parsed again for each row, and rows for other services are
                    // skipped before any node is made.
                    if ((Guid)employee["IDEmployee"] != Guid.Parse(idScalesServices)) continue;
                    TreeListNode node = treeList.AppendNode(new object[] { employee["Abbreviation"] + " " + employee["Name"], 4 }, father);
                    node.Checked = false;

                    node.Tag = 4;
                    node.SetValue("Column1", 4);
                    node.SetValue("Column2", node.Id);
                    node.SetValue("Column3", 0);
                    node.SetValue("Column4", false);
                    node.SetValue("Column5", false);
                    // Abbreviation must be a string or null here too, because it is cast directly.
                    node.SetValue("Column6", string.IsNullOrEmpty((string)employee["Abbreviation"]) ? string.Empty : employee["Abbreviation"] + " ");
                    node.SetValue("Column7", employee["Name"]);
                    node.SetValue("IDEmployee", employee["IdEmployee"]);

                    node.ImageIndex = 3;
                    node.StateImageIndex = 3;
                }
            }
        }


        /// <summary>
        /// Unselect All the Node of the TreeList
        /// </summary>
        /// <param name="fatherNode"></param>
        public static void UnSelectAllNodes(TreeListNode fatherNode)
        {
            return;
        }


        /// <summary>
        /// Select node on Tree List ( INICIAL SELECTION ) 
        /// </summary>
        /// <param name="treeListToModify"></param>
        /// <param name="treeListFrom"></param>
        public static void SelectTreeListNodes(TreeList treeList, TreeListNode treeListToModify, TreeListNode treeListFrom, PopupContainerEdit popupContainerEdit = null)
        {
            // Errors during preselection are swallowed, so a failure leaves the tree unchecked.
            try
            {
                // Runs only when a popup is given and its Tag is set. A Tag that is not a
                // Hashtable makes hEmployees null, and the foreach then throws into the catch
                // below.
                if (popupContainerEdit?.Tag != null)
                {
                    var hEmployees = popupContainerEdit.Tag as Hashtable;
                    foreach (DictionaryEntry element in hEmployees)
                    {
                        // Only the keys of the Hashtable are used. Its values are not read.
                        TreeListNode item;
                        // Each key of the Hashtable in the popup's Tag is looked up as an
                        // IDEmployee value.
                        item = treeList.FindNodeByFieldValue("IDEmployee", element.Key);

                        // A key that matches no node is skipped, and the remaining keys are still
                        // processed.
                        if (item != null)
                        {
                            item.Checked = true;

                            // The parent step runs only when the node has a parent that is not
                            // already checked.
                            if (item.ParentNode != null && item.ParentNode.Checked != true)
                            {
                                AppUtils.SetCheckedParentNodes(item, true); // select parent node
                            }

                            // The child step runs only for a node that has children, such as a
                            // matched department or service.
                            if (item.Nodes.Count > 0) // has child
                            {
                                AppUtils.SetCheckedChildNodes(item, true); // select child node
                            }
                        }
                    }
                }
            }
            catch (Exception e1)
            {

            }
        }

        /// <summary>
        /// Gets the specified object from a Hashmap with the selected nodes
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns></returns>
        public static bool GetSelected(object obj)
        {

            return true;
        }



        /// <summary>
        /// Sets the checked node.
        /// </summary>
        /// <param name="treeList1"></param>
        /// <param name="clickedNode"></param>
        public static void SetCheckedNode(TreeList treeList1, TreeListNode clickedNode)
        {
            // The clicked node's checked state is pushed down to its children and up to its
            // parents.
            bool selected = clickedNode.Checked;

            // Children are updated before parents, and both get the clicked node's state as read
            // on entry.
            if (clickedNode.Nodes.Count > 0) // has child
            {
                AppUtils.SetCheckedChildNodes(clickedNode, selected); // select child node
            }

            // The root has no parent, so for a root click only its children are updated.
            if (clickedNode.ParentNode != null)
            {
                AppUtils.SetCheckedParentNodes(clickedNode, selected); // select parent node
            }
        }


        /// <summary>
        /// Sets all the childs nodes for the selected node.
        /// </summary>
        /// <param name="node">The nodo.</param>
        /// <param name="selected">if set to <c>true</c> [selected].</param>
        public static void SetCheckedChildNodes(TreeListNode node, bool selected)
        {
            return;
        }


        /// <summary>
        /// Sets all the parent nodes
        /// </summary>
        /// <param name="node">The nodo.</param>
        /// <param name="selected">if set to <c>true</c> [selected].</param>
        public static void SetCheckedParentNodes(TreeListNode node, bool selected)
        {
            return;
        }


        /// <summary>
        /// On Popup destroy
        /// </summary>
        /// <param name="popupContainerEdit"></param>
        /// <param name="treeList"></param>
        /// <returns></returns>
        public static List<TreeDepEmp> GetSelectedNodes(DevExpress.XtraTreeList.TreeList treeList, DevExpress.XtraEditors.PopupContainerEdit popupContainerEdit = null, NodeFilterType filterType = NodeFilterType.EmployeesOnly)
        {
            // The checked nodes are narrowed by filterType.
            var selectedEmployees = new List<TreeDepEmp>();

            // GetCheckedNodes adds exactly one entry per checked node, in GetAllCheckedNodes
            // order. The OnlyParent filter below depends on that order.
            GetCheckedNodes(treeList, selectedEmployees, popupContainerEdit);
            // EmployeesOnly keeps only entries whose kind is Employee, which are the nodes tagged
            // 4. Any other filter value that is not OnlyParent returns every checked node.
            if (filterType == NodeFilterType.EmployeesOnly)
                selectedEmployees.RemoveAll(x => x.NodeBelongsTo != Department.Employee);
            else if (filterType == NodeFilterType.OnlyParent)
            {
                // The index i pairs each entry with the checked node at the same position, because
                // GetAllCheckedNodes is read again in the same order. An entry stays when its node
                // is a root or its parent is unchecked. For example, with a checked department and
                // its two checked employees, only the department is kept.
                var checkedNodes = treeList.GetAllCheckedNodes();
                selectedEmployees = selectedEmployees.Where((x, i) => checkedNodes[i].ParentNode == null || !checkedNodes[i].ParentNode.Checked).ToList();
            }
            
            return selectedEmployees;
        }


        /// <summary>
        /// Turns each checked node into one TreeDepEmp and appends it to lt in the order
        /// GetAllCheckedNodes returns them. The popup argument is not read.
        /// </summary>
        static void GetCheckedNodes(DevExpress.XtraTreeList.TreeList treeList, List<TreeDepEmp> lt, DevExpress.XtraEditors.PopupContainerEdit popupContainerEdit)
        {
            // Add checked nodes to List
            foreach (TreeListNode node in treeList.GetAllCheckedNodes())
            {
                        // A fresh record is made for every checked node, so the list's count
                        // equals the number of checked nodes.
                        TreeDepEmp depEmployee = new TreeDepEmp();


                        // IDEmployee may hold a Guid, a string id or nothing (root).
                        depEmployee.Id = ToGuid(node["IDEmployee"]);


                        // A node without a Tag gets no abbreviation, name or kind. Only its Id is
                        // filled.
                        if (node.Tag != null)
                        {
                            // Column6 and Column7 are read through ToString, and an empty result
                            // leaves the record's field unset.
                            if (string.IsNullOrEmpty(node["Column6"].ToString()) == false)
                            {
                                depEmployee.Abbreviation = node["Column6"].ToString();
                            }

                            if (string.IsNullOrEmpty(node["Column7"].ToString()) == false)
                            {
                                depEmployee.Name = node["Column7"].ToString();
                            }

                            // Tag is unboxed as int, which matches the int codes set by the fill
                            // methods.
                            switch ((int)node.Tag)
                            {
                                // Each Tag code maps to one Department member. A tag outside 0 to
                                // 4 leaves NodeBelongsTo at its default.
                                case 0: depEmployee.NodeBelongsTo = Department.Company; break;
                                case 1: depEmployee.NodeBelongsTo = Department.Department; break;
                                case 2: depEmployee.NodeBelongsTo = Department.CostCenter; break;
                                case 3: depEmployee.NodeBelongsTo = Department.ScaleServices; break;
                                case 4: depEmployee.NodeBelongsTo = Department.Employee; break;
                            }
                        }

                        // When Tag is null, NodeBelongsTo keeps its default value (Company), and
                        // Type is that kind's code.
                        depEmployee.Type = (int)depEmployee.NodeBelongsTo;

                        // The record is added whatever its kind, and filtering is left to
                        // GetSelectedNodes.
                        lt.Add(depEmployee);
            }
        }

        /// <summary>
        /// A Guid is returned as it is. Any other value is turned into text and parsed. Text that
        /// does not parse, including the empty text Convert.ToString gives for null, leaves
        /// Guid.Empty. For example, a department node's boxed Guid passes straight through, while
        /// an id stored as Guid text is parsed.
        /// </summary>
        private static Guid ToGuid(object value)
        {
            if (value is Guid) return (Guid)value;
            Guid result;
            Guid.TryParse(Convert.ToString(value), out result);
            return result;
        }


        /// <summary>
        /// Recursive caller for tree list
        /// </summary>
        /// <param name="node"></param>
        /// <param name="employees"></param>
        private static void GetCheckedTreeListNodes(TreeListNode node, List<TreeDepEmp> employees, NodeFilterType filterType)
        {
            if (node != null)
            {
                if (node.Checked == true)
                {
                    TreeDepEmp depEmployee = new TreeDepEmp();

                    if (node.Tag != null)
                    {
                        if (string.IsNullOrEmpty(node["Column6"].ToString()) == false)
                        {
                            depEmployee.Abbreviation = node["Column6"].ToString();
                        }

                        if (string.IsNullOrEmpty(node["Column7"].ToString()) == false)
                        {
                            depEmployee.Name = node["Column7"].ToString();
                        }

                        switch ((int)node.Tag)
                        {
                            case 0: depEmployee.NodeBelongsTo = Department.Company; break;
                            case 1: depEmployee.NodeBelongsTo = Department.Department; break;
                            case 2: depEmployee.NodeBelongsTo = Department.CostCenter; break;
                            case 3: depEmployee.NodeBelongsTo = Department.ScaleServices; break;
                            case 4: depEmployee.NodeBelongsTo = Department.Employee; break;
                        }
                    }

                    depEmployee.Id = (Guid)node["IDEmployee"];
                    depEmployee.Type = (int)depEmployee.NodeBelongsTo;

                    // Under EmployeesOnly, a checked non-employee node is not added. The walk
                    // continues at the next visible node.
                    if (filterType == NodeFilterType.EmployeesOnly && depEmployee.NodeBelongsTo != Department.Employee)
                    {
                        node = node.NextVisibleNode;
                        GetCheckedTreeListNodes(node, employees, filterType);
                    }
                    else
                    {
                        employees.Add(depEmployee);
                    }
                }

                if (node.Nodes.Count > 0)
                {
                    // OnlyParent stops before reading the node's children.
                    if (filterType == NodeFilterType.OnlyParent)
                    {
                        return;
                    }

                    foreach (TreeListNode child in node.Nodes)
                    {
                        if (child != null)
                        {
                            TreeDepEmp depEmployee = new TreeDepEmp();

                            if (child.Checked == true)
                            {
                                if (child.Tag != null)
                                {
                                    if (string.IsNullOrEmpty(child["Column6"].ToString()) == false)
                                    {
                                        depEmployee.Abbreviation = child["Column6"].ToString();
                                    }

                                    if (string.IsNullOrEmpty(child["Column7"].ToString()) == false)
                                    {
                                        depEmployee.Name = child["Column7"].ToString();
                                    }

                                    switch ((int)child.Tag)
                                    {
                                        case 0: depEmployee.NodeBelongsTo = Department.Company; break;
                                        case 1: depEmployee.NodeBelongsTo = Department.Department; break;
                                        case 2: depEmployee.NodeBelongsTo = Department.CostCenter; break;
                                        case 3: depEmployee.NodeBelongsTo = Department.ScaleServices; break;
                                        case 4: depEmployee.NodeBelongsTo = Department.Employee; break;
                                    }
                                }

                                depEmployee.Id = (Guid)child["IDEmployee"];
                                depEmployee.Type = (int)depEmployee.NodeBelongsTo;

                                if (filterType == NodeFilterType.EmployeesOnly && depEmployee.NodeBelongsTo != Department.Employee)
                                {
                                    TreeListNode nextNode = child.NextVisibleNode;
                                    GetCheckedTreeListNodes(nextNode, employees, filterType);
                                }
                                else
                                {
                                    employees.Add(depEmployee);
                                }
                            }

                            if (child.Nodes.Count > 0)
                            {
                                AppUtils.GetCheckedTreeListNodes(child, employees, filterType);
                            }
                            else
                            {
                                // After the last leaf child, the walk moves on to the parent's
                                // next visible node.
                                if (node.Nodes.IndexOf(child) == node.Nodes.Count - 1)
                                {
                                    node = node.NextVisibleNode;
                                    GetCheckedTreeListNodes(node, employees, filterType);
                                }
                            }
                        }
                    }
                }
                else
                {
                    node = node.NextVisibleNode;
                    GetCheckedTreeListNodes(node, employees, filterType);
                }
            }
        }

        /// <summary>
        /// Gets the employee report dtos.
        /// </summary>
        /// <param name="idEmployeeList">The employee identifier list.</param>
        /// <returns></returns>
        public static List<EmployeeReportDto> GetEmployeeReportDtos(List<Guid> idEmployeeList)
        {
            return null;
        }
    }
}

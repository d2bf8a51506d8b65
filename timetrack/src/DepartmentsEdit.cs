/*
 * Shows the department hierarchy in a TreeList whose nodes hold each department's name,
 * description, code, a style name and its Guid in the ID column, and edits it through the parent
 * FormMain's command dispatcher. Drag and drop, the edit dialog and the save button store changes
 * with Departments.Save before updating the nodes, and the dialog paths first refuse a father that
 * is among the department's dependents. Deletion records an undo step, checks dependencies through
 * the parent form, either takes the children along or moves them to the root, and dispatches one
 * DeleteManyCommand for every collected id. newItem ties an added, unsaved node to its later save
 * or cancel.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraLayout.Utils;
using track.composition;
using track.domain.Entities;
using System.Linq;
using System.Collections.Generic;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.Utils;

namespace time.track
{
    /// <summary>
    /// This is the Departments user control inside the FormMain
    /// </summary>
    [ToolboxItem(false)]
    public partial class DepartmentsEdit : DevExpress.XtraEditors.XtraUserControl
    {

        /// <summary>
        /// Parent form; must be set through setFormMainReference before any handler runs, as they
        /// reach resources, departments, undo state and the command dispatcher through it.
        /// </summary>
        private FormMain main = null;
        /// <summary>
        /// True while the focused node is a freshly added, unsaved department: a double-click then
        /// saves it through simpleButtonSave_Click, and CancelEdit_Click deletes it.
        /// </summary>
        private bool newItem = false;
        /// <summary>
        /// Ids gathered for one delete; emptied at the start of every labelTrash_Click and passed
        /// to DeleteManyCommand.
        /// </summary>
        private readonly ArrayList idRemoved = new ArrayList();

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonExit;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSave;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraTreeList.TreeList treeList1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnDescription;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnCode;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.Utils.ImageCollection imageCollectionButtons;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private System.Windows.Forms.Label labelTrash;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private System.Windows.Forms.Label labelAddDep;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnCss;
        private DevExpress.XtraEditors.SimpleButton simpleButtonExport;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;

        public DepartmentsEdit()
        {
            InitializeComponent();
                     
        }


        /// <summary>
        /// Language Resource
        /// </summary>
        public void InitializeLanguageResource()
        {
            try
            {
                // A failed lookup or unset parent stops the block there; later captions keep their
                // current text and nothing is raised.
                simpleButtonSave.Text = main.res.GetString("Save");
                simpleButtonExit.Text = main.res.GetString("Close");
                treeListColumnName.Caption = main.res.GetString("Name");
                treeListColumnDescription.Caption = main.res.GetString("Description");
                treeListColumnCode.Caption = main.res.GetString("Code");
            }
            catch { }
           
            try { main.res.ReleaseAllResources(); }
            catch { }
        }


        /// <summary>
        /// Refresh the content
        /// </summary>
        public override void Refresh()
        {
            // Reloads the tree through the parent form; the base repaint is not called by this
            // override.
            main.departmentRefresh(treeList1);
        }

 
        /// <summary>
        /// Sets the parent form reference
        /// </summary>
        /// <param name="fm">parent form</param>
        public void setFormMainReference(FormMain fm)
        {
            this.main = fm;
        }
       
        /// <summary>
        /// Procedure to inicialize robots
        /// </summary>
       
        private void AddRobotsNode()
        {
            // Appends a root node showing the robots department name in all three text columns,
            // with the empty Guid as its id.
            var node = treeList1.AppendNode(null, null);
            node[treeListColumnName] = main.CatalogResources.Departments.Person_robots.Name;
            node[treeListColumnDescription] = main.CatalogResources.Departments.Person_robots.Name;
            node[treeListColumnCode] = main.CatalogResources.Departments.Person_robots.Name;
            node[treeListColumnCss] = "treelistNormalRow";
            node[treeListColumnID] = Guid.Empty;
        }

        private void SelectNode(Guid id, TreeListNode parent)
        {
            // Depth-first search below parent; parent itself is never compared. A match ends only
            // the current level's loop, so with duplicate ids a later match takes focus. Each
            // visited ID cell must hold a Guid, since unboxing null throws.
            foreach (TreeListNode n in parent.Nodes)
            {
                if ((Guid)n[treeListColumnID] == id)
                {
                    treeList1.FocusedNode = n;
                    break;
                }
                SelectNode(id, n);
            }
        }
        
        /// <summary>
        /// Drag and Drop related methods
        /// </summary>
        
        private DragDepartment GetDragDepartment(IDataObject data)
        {
            // Wraps the focused node; the data argument is not read.
            return new DragDepartment(treeList1, treeList1.FocusedNode);
        }

        private TreeListNode GetDragNode(IDataObject data)
        {
            // Throws when the data carries no DragDepartment, because the cast then yields null
            // and Node is read from it.
            return ((DragDepartment)data.GetData(typeof(DragDepartment))).Node;
        }

        private void treeList1_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // A drag starts on every press, even off the nodes, where tn is null and DragDrop
                // later rejects it. Left button allows all effects plus Link, other buttons Link
                // only; DoDragDrop returns only when the drag ends.
                TreeListNode tn = treeList1.CalcHitInfo(new System.Drawing.Point(e.X, e.Y)).Node;
                DragDepartment obj = new DragDepartment(treeList1, tn);

                if (e.Button == MouseButtons.Left)
                    treeList1.DoDragDrop(obj, DragDropEffects.All | DragDropEffects.Link);
                else
                    treeList1.DoDragDrop(obj, DragDropEffects.Link);
                return;
            }
            catch 
            {
            }
            
        }

        private void treeList1_MouseUp(object sender, MouseEventArgs e)
        {
            // Focuses the node and column under the pointer; a release off the nodes changes
            // nothing, and errors are ignored.
            try { TreeList tree = sender as TreeList; TreeListHitInfo info = tree.CalcHitInfo(new System.Drawing.Point(e.X, e.Y)); if (info.Node == null) { return; } tree.FocusedNode = info.Node; tree.FocusedColumn = info.Column; }
            catch { }
        }

        private void treeList1_DragOver(object sender, DragEventArgs e)
        {
            DragDepartment dragnode = (DragDepartment)e.Data.GetData(typeof(DragDepartment));
            // Allows a move only for a DragDepartment payload; other data leaves the effect as it
            // was.
            if (dragnode != null) { e.Effect = DragDropEffects.Move; }
        }

        private void treeList1_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                // Focuses the dragged node the DragDepartment payload carries; exceptions are
                // swallowed so unrelated drag data cannot break the tree.
                treeList1.FocusedNode = GetDragNode(e.Data);
            }
            catch 
            {
            }
        }

        private void treeList1_DragDrop(object sender, DragEventArgs e)
        {
            // The node being moved comes from the DragDepartment payload and the new parent is the
            // node under the drop point; a drop without the first, off the nodes, or on the moved
            // node or one below it does nothing.
            TreeListNode selectedNode = GetDragNode(e.Data);
            // Drop coordinates arrive in screen space and are converted to the tree's client space
            // before the hit test.
            TreeListNode targetNode = treeList1.CalcHitInfo(treeList1.PointToClient(new System.Drawing.Point(e.X, e.Y))).Node;
            if (selectedNode == null || targetNode == null || targetNode == selectedNode || targetNode.HasAsParent(selectedNode)) { return; }


            // The move goes ahead only when the user answers Yes.
            if (MessageBox.Show(main.res.GetString("DepartmentAlredyInUse"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {

                main.Cursor = Cursors.WaitCursor;

               // The department is reloaded from the store, given the target's id as father and
               // saved before the tree changes, so a save that throws leaves the nodes as they
               // were.
               DepartmentDto department = main.CommandDispatcher.Dispatch<Guid, DepartmentDto>(
                            main.CatalogResources.Departments.GetById,
                            (Guid)selectedNode[treeListColumnID]);
               department.IdFather = (Guid)targetNode[treeListColumnID];
               
               main.CommandDispatcher.Dispatch<DepartmentDto, DepartmentDto>(
               main.CatalogResources.Departments.Save, department);


               treeList1.BeginUpdate();
               (selectedNode.ParentNode?.Nodes ?? treeList1.Nodes).Remove(selectedNode);
               targetNode.Nodes.Add(selectedNode);
               treeList1.EndUpdate();

               main.Cursor = Cursors.Default;
           }
        }

        private void InitializeTreeList()
        {
            // Sets up a read-only tree with the embedded navigator and a column bound to the
            // "List" field at the first visible position.
            treeList1.UseEmbeddedNavigator = true;
            treeList1.OptionsBehavior.PopulateServiceColumns = true;
            treeList1.OptionsBehavior.Editable = false;

            TreeListColumn column1 = new TreeListColumn();
            column1.FieldName = "List";
            column1.VisibleIndex = 0;
            treeList1.Columns.Add(column1);

         
        }

        private void AddRootNode_Click(object sender, EventArgs e)
        {
            // Marks the new root node unsaved, so CancelEdit_Click deletes it and a double-click
            // saves it.
            newItem = true;
            treeList1.FocusedNode = this.treeList1.AppendNode(null, null);

            // Returns before blanking anything if a child whose "name" field equals the robots
            // department name sits under the focused node.
            foreach (TreeListNode t in treeList1.FocusedNode.Nodes)
            {
                if (t["name"].ToString().Equals(main.CatalogResources.Departments.Person_robots.Name))
                {
                    return;
                }
            }

            // Blanks name, description and code by field name on the new node, then opens the
            // in-place editor on it.
            if (treeList1.FocusedNode != null)
            {
                treeList1.FocusedNode.SetValue("name", "");
                treeList1.FocusedNode.SetValue("description", "");
                treeList1.FocusedNode.SetValue("code", "");
                treeList1.ShowEditor();
            }
        }

        private void treeList1_DragLeave(object sender, DragEventArgs e)
        {
            // Repeats the InitializeTreeList setup, then appends a root node per department with
            // no father. Existing columns and nodes are kept, so each call adds one more "List"
            // column and another set of roots.
            treeList1.UseEmbeddedNavigator = true;
            treeList1.OptionsBehavior.PopulateServiceColumns = true;
            treeList1.OptionsBehavior.Editable = false;

            TreeListColumn column1 = new TreeListColumn();
            column1.FieldName = "List";
            column1.VisibleIndex = 0;
            treeList1.Columns.Add(column1);

            TreeListNode parentForRootNodes = null;
            //add nodes..
            foreach (DepartmentDto department in main.Departments)
            {
                if (department.IdFather == Guid.Empty)
                {
                    // parentForRootNodes stays null, so every node here goes at the root;
                    // PopulateNode receives each one with its department.
                    TreeListNode node = treeList1.AppendNode(null, parentForRootNodes);
                    node[treeListColumnName] = department.Name;
                    node[treeListColumnDescription] = department.Description;
                    node[treeListColumnCode] = department.Code;
                    node[treeListColumnCss] = "treelistNormalRow";
                    node[treeListColumnID] = department.Id;
                    PopulateNode(department, node);
                }
            }
        }

        private void FillChildNodes(TreeListNode parent)
        {
            // Post-order: a node's children are filled before the node itself. Every node's Tag
            // must be a DepartmentDto, or reading Name throws.
            foreach (TreeListNode node in parent.Nodes)
            {
                if (node.Nodes.Count > 0)
                {
                    FillChildNodes(node);
                }
                DepartmentDto department = node.Tag as DepartmentDto;
                node[treeListColumnName] = department.Name;
                node[treeListColumnDescription] = department.Description;
                node[treeListColumnCode] = department.Code;
                node[treeListColumnCss] = "treelistNormalRow";
                node[treeListColumnID] = department.Id;
            }
            
           

        }

        private void labelTrash_Click(object sender, EventArgs e)
        {
             // idRemoved is cleared before the answer is checked, so even a No leaves it empty.
             DialogResult result = MessageBox.Show(main.res.GetString("PressConfirmDepartment"),
                                  main.res.GetString("Confirm"),
                                  MessageBoxButtons.YesNo,
                                  MessageBoxIcon.Question);

             idRemoved.Clear();

             if (result == DialogResult.No)
                 return;

             // Needs a focused node holding a Guid id. The undo entry is made before dependencies
             // are checked.
             Guid idToDelete = (Guid)treeList1.FocusedNode[treeListColumnID];
             CommandDispatcher dispatcher = main.CommandDispatcher;
             main.CreateUndoForDelete(idToDelete, enums.UndoObjectType.DepartmentList);
             idRemoved.Add(idToDelete);
             bool delChildren= false;
             // With children, a second question decides whether they go too; Yes collects their
             // ids into idRemoved and clears their ID cells.
             if (treeList1.FocusedNode.Nodes.Count > 0)
             {
                 result = MessageBox.Show(main.res.GetString("PressConfirmChildrenDepartment"),
                                   main.res.GetString("Confirm"),
                                   MessageBoxButtons.YesNo,
                                   MessageBoxIcon.Question);
                 if (result == DialogResult.Yes)
                 {
                    delChildren=true;
                   deletechildrendepartments(treeList1.FocusedNode);
                 }

             }

             // Undo history is cleared and the undo button disabled before the dependency check.
             main.UndoList.Clear();
             main.simpleButtonUndo.Enabled = false;
             // Only the focused department's id is checked for dependencies, not the collected
             // child ids.
             ArrayList ar = new ArrayList();
             ar.Add(idToDelete);

             int evalresult = 0;
             string evalstr = string.Empty;

             //verificar se existem dependências
             main.prepareEvaluateDependencies(DevUtils.Enums.DeviceElement.Department, ar,enums.UndoObjectType.DepartmentList);
             evalresult = main.evaluateDependencies(ref evalstr);


             // evaluateDependencies returns a bit mask and only the Department bit blocks the
             // delete. Example: a result with the Department bit plus other bits still blocks; one
             // with only other bits does not.
             if ((evalresult & (int)DevUtils.Enums.DeviceElement.Department) == (int)DevUtils.Enums.DeviceElement.Department)
             {
                 XtraMessageBox.Show(main.res.GetString("CannotDeleteDependencies"),
                                      main.res.GetString("Attention"),
                                      MessageBoxButtons.OK,
                                      MessageBoxIcon.Error);

             }
             else
             {
                 // The focused id is always in idRemoved here, so this branch runs whenever the
                 // Department bit is clear.
                 if (idRemoved.Count != 0)
                 {


                     //criar comandos para os undos se não existirem dependências
                     var command = new DeleteManyCommand((Guid[])idRemoved.ToArray(typeof(Guid)), global::track.application.DataAccess.Resources.Departments,
                                                   dispatcher);
                     command.Dispatch();

                     // When children are kept, each moves to the root, its Tag becomes its new
                     // ParentNode and its ID cell is cleared. ToList takes a snapshot because
                     // MoveNode changes the collection being walked.
                     if ((!delChildren) && (treeList1.FocusedNode.Nodes.Count > 0))
                     {
                         foreach (TreeListNode nf in treeList1.FocusedNode.Nodes.Cast<TreeListNode>().ToList())
                         {
                             treeList1.MoveNode(nf, null);
                             nf.Tag = nf.ParentNode;
                             nf[treeListColumnID] = null;
                         }
                    }
                    
                     // Removes the focused node along with any children still under it.
                     treeList1.FocusedNode.Remove();
                     main.UndoList.Clear();
                     main.simpleButtonUndo.Enabled = false;
                 }
             }
           
        }

        private void deletechildrendepartments(TreeListNode parent)
        {

            // Pre-order walk of all descendants: each id is recorded, its cell cleared, then its
            // children follow. Example: A with children B (child C) and D adds B, C, D after A's
            // own id.
            foreach (TreeListNode nf in parent.Nodes)
            {


                idRemoved.Add(nf[treeListColumnID]);

                nf[treeListColumnID] = null;

                if (nf.Nodes.Count > 0)
                {
                    deletechildrendepartments(nf);
                }
            }
        }

        private void FocusNodeById(Guid id, TreeListNode parent)
        {
            // Same depth-first search as SelectNode, with the same Guid requirement on each ID
            // cell.
            foreach (TreeListNode n in parent.Nodes)
            {
                if ((Guid)n[treeListColumnID] == id)
                {
                    treeList1.FocusedNode = n;
                    break;
                }
                FocusNodeById(id, n);
            }
        }


        private void treeList1_DoubleClick(object sender, EventArgs e)
        {
            try
            {

                // Nothing happens without a focused node, or when the store returns no department
                // for its id.
                if (treeList1.FocusedNode == null)
                    return;

                DepartmentDto departmentDto = main.CommandDispatcher.Dispatch
                    <Guid, DepartmentDto>(
                    main.CatalogResources.Departments.GetById,
                    (Guid)treeList1.FocusedNode[treeListColumnID]);

                if (departmentDto == null)
                    return;

                // The father's name fills FatherDescription for the dialog; with no father found
                // it is empty.
                DepartmentDto df = main.CommandDispatcher.Dispatch
                    <Guid, DepartmentDto>(
                    main.CatalogResources.Departments.GetById,
                    departmentDto.IdFather);
                if (df != null)
                    departmentDto.FatherDescription = df.Name;
                else
                    departmentDto.FatherDescription = "";
                DepartmentEdit formDepartment = new DepartmentEdit();
                formDepartment.InitializeLanguageResource();
                formDepartment.FillContents(departmentDto);

                // Only an OK from the dialog leads on to saving.
                if (formDepartment.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                //check dependencies avoid circular dependency
                IList<DepartmentDto> departments = main.CommandDispatcher.Dispatch
                                    <DepartmentDto, IList<DepartmentDto>>(
                                    main.CatalogResources.Departments.FindDependents,
                                    departmentDto);

                // A chosen father that is among the department's dependents would form a cycle, so
                // the save is refused and the father lookup focused.
                bool found = departments.Any(d =>
                    d.Id == formDepartment.SelectedFatherId);
                if (found)
                {
                    formDepartment.DialogResult = DialogResult.None;
                    DialogResult result = XtraMessageBox.Show(main.res.GetString("CircularDependencyOcurred"),
                                      main.res.GetString("Attention"),
                                      MessageBoxButtons.OK,
                                      MessageBoxIcon.Error);
                    formDepartment.lookUpEditFather.Focus();
                    return;
                }
                try
                {
                    main.Cursor = Cursors.WaitCursor;

                    departmentDto.Name = formDepartment.textEditName.Text.Trim();
                    departmentDto.Description = formDepartment.textEditDescription.Text.Trim();
                    departmentDto.IdFather = formDepartment.SelectedFatherId;
                    departmentDto.Code = formDepartment.textEditCode.Text.Trim();

                    
                    // A null result from Save is reported as a duplicate department and nothing
                    // else is updated.
                    var result = main.CommandDispatcher.Dispatch<DepartmentDto, DepartmentDto>(
                                    main.CatalogResources.Departments.Save,
                                    departmentDto);
              
               
                    if (result == null)
                    {
                        main.showMessageBox("DepartmentRepetedException", MessageBoxIcon.Error);
                        return;
                    }

                    // The undo entry is recorded after a successful save, then unused undo steps
                    // are cleared.
                    main.CreateUndoForSavedInEdit(departmentDto.Id, main.CommandDispatcher, global::track.application.DataAccess.Resources.Departments, enums.UndoObjectType.DepartmentList);

                   
                    main.clearUnusedUndoSteps();

                    // A new node makes the parent form refresh and the node be saved again through
                    // simpleButtonSave_Click before the unsaved flag is cleared; otherwise only
                    // the node's cells are rewritten.
                    if (newItem)
                    {
                        main.Refresh();
                        this.simpleButtonSave_Click(null, null);
                        newItem = false;

                    }
                    else
                    {
                        TreeListNode node = treeList1.FocusedNode;

                        // Focus is cleared while the cells change in one update batch, then
                        // restored to the node's name column.
                        treeList1.SetFocusedNodeAndColumn(null, null);
                        treeList1.BeginUpdate();

                        DepartmentDto department = node.Tag as DepartmentDto;
                        node[treeListColumnName] = departmentDto.Name;
                        node[treeListColumnDescription] = departmentDto.Description;
                        node[treeListColumnCode] = departmentDto.Code;
                        node[treeListColumnCss] = "treelistNormalRow";
                        node[treeListColumnID] = departmentDto.Id;

                        treeList1.EndUpdate();
                        treeList1.SetFocusedNodeAndColumn(node, treeListColumnName);
                    }

                    main.Cursor = Cursors.Default;
                }
                catch (Exception ex)
                {
                   // Save errors are shown; errors outside this inner try are swallowed by the
                   // outer catch.
                   new ExceptionHelper(this.main).Show(ex);
                   
                }

            }
            catch 
            {
            }
            

        }


        private void ClearNode_Click(object sender, EventArgs e)
        {
            // Blanks the focused node's fields and leaves new-item mode without deleting the node.
            if (treeList1.FocusedNode != null)
            {
                treeList1.FocusedNode.SetValue("name", "");
                treeList1.FocusedNode.SetValue("description", "");
                treeList1.FocusedNode.SetValue("code", "");
            }
            newItem = false;
        }

        private void CancelEdit_Click(object sender, EventArgs e)
        {
            // An unsaved new node is deleted; a saved one stays.
            if (newItem)
            {
                treeList1.DeleteNode(treeList1.FocusedNode);
            }
            // After closing the editor, focus is looked up again by the focused node's id, only
            // below the first root node; a focused ID cell without a Guid skips the search.
            treeList1.CloseEditor();
            //procura o elemento que tinha sido escolhido antes.
            if (treeList1.FocusedNode?[treeListColumnID] is Guid id)
                FocusNodeById(id, treeList1.Nodes[0]);
            newItem = false;
        }

        private void simpleButtonSave_Click(object sender, EventArgs e)
        {

            try
            {
                
                // This Tag value is replaced below; the record to save is built from the focused
                // node's cells. No focused node, or a null cell, throws into the catch, which
                // shows it.
                DepartmentDto department = treeList1.FocusedNode.Tag as DepartmentDto;

                main.Cursor = Cursors.WaitCursor;

                
                string name = treeList1.FocusedNode[treeListColumnName].ToString();
                string descrition = treeList1.FocusedNode[treeListColumnDescription].ToString();
                string code = treeList1.FocusedNode[treeListColumnCode].ToString();
                // All three fields are required; an empty one is reported as an
                // InvalidOperationException and nothing is saved. A whitespace-only value passes
                // this test and is stored empty after Trim.
                if ((name == String.Empty) || (code == String.Empty) || (descrition == String.Empty))
                {
                    new ExceptionHelper(this.main).Show(new InvalidOperationException(main.res.GetString("NameDescriptionEmpty")));
                    return;
                }
            
                department = new DepartmentDto();

                // A child's father is its parent node's DepartmentDto id, so that Tag must hold
                // one; a root node keeps the default father.
                if (treeList1.FocusedNode.ParentNode != null)
                    department.IdFather = (Guid)((DepartmentDto)treeList1.FocusedNode.ParentNode.Tag).Id;

                department.Name = name.Trim();
                department.Description = descrition.Trim();
                department.Code = code.Trim();

                var result = main.CommandDispatcher.Dispatch<DepartmentDto, DepartmentDto>(
                                main.CatalogResources.Departments.Save,
                                department);

                // A null result is reported as a duplicate department and the node is left
                // unchanged.
                if (result == null)
                {
                    main.showMessageBox("DepartmentRepetedException", MessageBoxIcon.Error);
                    return;
                }

                
                // The store's id goes into the ID cell, which later lookups, drags and deletes
                // read.
                treeList1.FocusedNode[treeListColumnID] = result.Id;

                department = treeList1.FocusedNode.Tag as DepartmentDto;

                // The parent form's department list is updated with the node's Tag DTO when
                // present, otherwise with a DTO rebuilt from the cells and the parent Tag's id,
                // null at the root.
                if (department != null)
                    main.updateDepartments(department, true);
                else
                {
                    department = new DepartmentDto();
                    department.Id = (Guid)treeList1.FocusedNode[treeListColumnID];
                    department.Name = (string)treeList1.FocusedNode[treeListColumnName];
                    department.Code = (string)treeList1.FocusedNode[treeListColumnCode];
                    department.Description = (string)treeList1.FocusedNode[treeListColumnDescription];
                    department.IdFather = ((DepartmentDto)treeList1.FocusedNode.ParentNode?.Tag)?.Id;
                    main.updateDepartments(department, true);

                }

                // The text cells are then rewritten from that DTO.
                treeList1.FocusedNode[treeListColumnCss] = "treelistNormalRow";
                treeList1.FocusedNode[treeListColumnName] = department.Name;
                treeList1.FocusedNode[treeListColumnDescription] = department.Description;
                treeList1.FocusedNode[treeListColumnCode] = department.Code;

                main.Cursor = Cursors.Default;
               
            }
            catch (Exception ex)
            {
                new ExceptionHelper(this.main).Show(ex);
               
            }

        }

        private void labelAddDep_Click(object sender, EventArgs e)
        {
            try
            {
                DepartmentEdit formDepartment = new DepartmentEdit();
                formDepartment.InitializeLanguageResource();


                formDepartment.lookUpEditFather.Properties.DataSource = main.Departments;
                if (main.Departments.Count == 0)
                    formDepartment.lookUpEditFather.Enabled = false;
                if ((treeList1.FocusedNode != null)&&(treeList1.FocusedNode.Tag != null))
                    formDepartment.lookUpEditFather.EditValue = ((DepartmentDto)treeList1.FocusedNode.Tag).Id;


                formDepartment.Visible = false;
                formDepartment.Dispose();

                // The new node goes under the focused node, or at the root when none is focused,
                // with the empty Guid as id and blank fields; the parent is expanded and the new
                // node focused for in-place editing.
                TreeListNode newnode = treeList1.AppendNode(null, treeList1.FocusedNode);
                newnode[treeListColumnID] = Guid.Empty;
                newnode[treeListColumnName] = string.Empty;
                newnode[treeListColumnCode] = string.Empty;
                newnode[treeListColumnDescription] = string.Empty;
                treeList1.FocusedNode.Expanded = true;
                treeList1.FocusedNode = newnode;
                newnode[treeListColumnCss] = "treelistNormalRow";


                treeList1.ShowEditor(); 
                // Marks the node unsaved, so CancelEdit_Click removes it and a double-click saves
                // it through simpleButtonSave_Click.
                newItem = true;
            }
            catch 
            {
            }

        }

        private void CollapseAll_Click(object sender, EventArgs e)
        {
            treeList1.CollapseAll();
        }

        private void ExpandFirstLevel_Click(object sender, EventArgs e)
        {
            // Level 0 expands the root nodes so their direct children show.
            treeList1.ExpandToLevel(0);
        }

        private void EditDepartment_Click(object sender, EventArgs e)
        {
            try
            {

                // Same load, dialog, cycle check and save as the double-click handler, except the
                // undo entry comes before the save and there is no new-item branch.
                if (treeList1.FocusedNode == null)
                    return;

                DepartmentDto departmentDto = main.CommandDispatcher.Dispatch
                    <Guid, DepartmentDto>(
                    main.CatalogResources.Departments.GetById,
                    (Guid)treeList1.FocusedNode[treeListColumnID]);

                if (departmentDto == null)
                    return;

                DepartmentDto df = main.CommandDispatcher.Dispatch
                    <Guid, DepartmentDto>(
                    main.CatalogResources.Departments.GetById,
                    departmentDto.IdFather);
                if (df != null)
                    departmentDto.FatherDescription = df.Name;
                else
                    departmentDto.FatherDescription = "";
                DepartmentEdit formDepartment = new DepartmentEdit();
                formDepartment.InitializeLanguageResource();
                formDepartment.FillContents(departmentDto);
                
                if (formDepartment.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                //check dependencies avoid circular dependency
                IList<DepartmentDto> departments = main.CommandDispatcher.Dispatch
                                    <DepartmentDto, IList<DepartmentDto>>(
                                    main.CatalogResources.Departments.FindDependents,
                                    departmentDto);

                bool found =   departments.Any(d =>
                    d.Id == formDepartment.SelectedFatherId);
                if(found)
                {
                    formDepartment.DialogResult = DialogResult.None;
                    DialogResult result = XtraMessageBox.Show(main.res.GetString("CircularDependencyOcurred"),
                                      main.res.GetString("Attention"),
                                      MessageBoxButtons.OK,
                                      MessageBoxIcon.Error);
                    formDepartment.lookUpEditFather.Focus();
                    return;
                }
                try
                {
                    main.Cursor = Cursors.WaitCursor;

                    departmentDto.Name = formDepartment.textEditName.Text.Trim();
                    departmentDto.Description = formDepartment.textEditDescription.Text.Trim();
                    departmentDto.IdFather = formDepartment.SelectedFatherId;
                    departmentDto.Code = formDepartment.textEditCode.Text.Trim();

                    //Check validation
                    if (String.IsNullOrWhiteSpace(departmentDto.Name))
                    {
                        //Save Fails;
                        treeList1.ShowEditor();
                    }

                    // Recorded before Save, unlike the double-click path, so the entry exists even
                    // when Save then returns null.
                    main.CreateUndoForSavedInEdit(departmentDto.Id, main.CommandDispatcher, global::track.application.DataAccess.Resources.Departments, enums.UndoObjectType.DepartmentList);

                    var result = main.CommandDispatcher.Dispatch<DepartmentDto, DepartmentDto>(
                                    main.CatalogResources.Departments.Save,
                                    departmentDto);


                    // A null result is reported as a duplicate department and the node keeps its
                    // old cells.
                    if (result == null)
                    {
                        main.showMessageBox("DepartmentRepetedException", MessageBoxIcon.Error);
                        return;
                    }

                    main.clearUnusedUndoSteps();

                    // Node cells are refreshed as in the double-click path: focus cleared, cells
                    // set in one batch, focus restored to the name column.
                    TreeListNode node = treeList1.FocusedNode;

                    treeList1.SetFocusedNodeAndColumn(null, null);
                    treeList1.BeginUpdate();

                    DepartmentDto department = node.Tag as DepartmentDto;
                    node[treeListColumnName] = departmentDto.Name;
                    node[treeListColumnDescription] = departmentDto.Description;
                    node[treeListColumnCode] = departmentDto.Code;
                    node[treeListColumnCss] = "treelistNormalRow";
                    node[treeListColumnID] = departmentDto.Id;

                    treeList1.EndUpdate();
                    treeList1.SetFocusedNodeAndColumn(node, treeListColumnName);
                    main.Cursor = Cursors.Default;
                }
                catch (Exception ex)
                {
                    new ExceptionHelper(this.main).Show(ex);
                 

                }

            }
            catch 
            {
            }
        }

        /// <summary>
        /// Clean resources
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Finalization is suppressed on every call; with disposing false the method returns at
            // once, the base control included.
            GC.SuppressFinalize(this);
            if (!disposing) { return; }
            if (components != null) { components.Dispose(); }
            base.Dispose(disposing);
        }
    }

   
}

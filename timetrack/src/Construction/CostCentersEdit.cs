/*
 * A user control shows departments and cost centres in a tree under a single root node titled
 * "Departments", rebuilt from CostCentersServices.Default.getCostCenters() each time it loads.
 * Each node's Tag holds its CostCenterDto. Cell edits and text drops copy the new value into that
 * Tag object and save it through UpdateDepartmentAndCenter. A mouse down on a node packs it into a
 * DragCC and starts DoDragDrop, drag-over decides whether a Move is allowed, and the drop asks for
 * confirmation, changes the parent through the service and rebuilds the tree. Add and remove go
 * through confirmation dialogs whose texts come from main.fmLanguage, so setFormMainReference must
 * run before those paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using time.track.Construction;
using track.domain.Entities;


 
namespace time.track.Construction
{
    [System.ComponentModel.ToolboxItem(false)]
    public partial class CostCentersEdit :  DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Set only by setFormMainReference. SetColumnCaptions, ConfirmRemove and AddCostCenter all
        /// dereference it for language lookups.
        /// </summary>
        private FormMain main;
     

        //Control de inserción de un nuevo item.
        bool newItem = false;
        /// <summary>
        /// Holds Guid strings of the centres returned by GetCenters when a non-root centre is
        /// removed. This file only appends to it.
        /// </summary>
        private readonly System.Collections.ArrayList idRemoved = new System.Collections.ArrayList();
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
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.Utils.ImageCollection imageCollectionButtons;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private System.Windows.Forms.Label labelTrash;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private System.Windows.Forms.Label labelAddDep;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnCodigo;

        public  CostCentersEdit()

        {
            InitializeComponent();
        }
        public void InitializeLanguageResource()

        {

        }

        public void setFormMainReference(FormMain fm)
        {
            main = fm;
      
           
        }

        /// <summary>
        /// Goes through RefreshTreeList, so a refresh request is dropped while the background
        /// worker is busy.
        /// </summary>
        public override void Refresh()
        {
            RefreshTreeList(null, null);
        }

        private void LanguageChanged(object sender, EventArgs e)
        {
            ApplyLanguage(sender, null);
        }
        /// <summary>
        /// Only a DragCC payload gets an effect here, so plain text drags are not given one by this
        /// handler.
        /// </summary>
        private void TreeListDragEnter(object sender, DragEventArgs e)
        {
        
            if (e.Data.GetDataPresent(typeof(DragCC)))
            {
                e.Effect = DragDropEffects.All;
            }
        }

        /// <summary>
        /// After the hit test, a DragCC payload leads to a confirmed move. The target node's DTO Id
        /// becomes the dragged entry's parent, the change is saved and the whole tree is rebuilt. A
        /// non-DragCC payload is read as text and written into the field of the focused column on
        /// the target node.
        /// </summary>
        private void treeList1_DragDrop(object sender, DragEventArgs e)
        {
            DragCC dragObj = GetDragCC(e.Data);
            // The local shadows the field, so hit-testing uses the list that raised the event.
            DevExpress.XtraTreeList.TreeList treeList1;
            treeList1 = sender as DevExpress.XtraTreeList.TreeList;
            // Retrieve information about the drop target.
            TreeListHitInfo hitInfo = treeList1.CalcHitInfo(treeList1.PointToClient(new Point(e.X, e.Y)));
            if (hitInfo.Node == null)
            {
                return;
            }
         
            // The move branch runs whenever a cost-centre object is dropped; other drops fall
            // through to the text-drop branches below, keyed on the focused column.
            if (dragObj != null)
            {      
                // hitInfo.Node is not null here, as drops outside any node return above.
                if (MessageBox.Show("Do you want to move '" + dragObj.name + "' \r\n" + " to department? '" + hitInfo.Node.GetDisplayText("Codigo") + " - " + hitInfo.Node.GetDisplayText("Nome") + "'", "Select option", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {        
                //Dragging from another source
                if (dragObj.name != null)
                {
                 
                    // This placeholder DTO is replaced at once by the query result, so only the
                    // loaded entry is changed and saved.
                    global::track.domain.Entities.CostCenterDto costCenter = new global::track.domain.Entities.CostCenterDto(null,
                       null, null, null);
                    costCenter = CostCenterQueries.Default.GetCostCenter(dragObj.id);
                    // Dropping on the root uses the Id of the DTO built from Guid.Empty in
                    // LoadCostCenterTree or ReloadCostCenters, because that DTO is the root's Tag.
                    costCenter.CostCenterParentId = ((CostCenterDto)(hitInfo.Node.Tag)).Id;
                    CostCentersServices.Default.AddNewCost(costCenter);
                    Guid newCenterId = ((CostCenterDto)(hitInfo.Node.Tag)).Id;
                    // The rebuild clears every node, so hitInfo.Node and any other node reference
                    // taken before this call no longer belong to the tree.
                    ReloadCostCenters(newCenterId, ((TreeListNode)(hitInfo.Node)));
               
              
                }
                else
                {
                  
                        // Reached when the dragged entry had no name. StartNodeDrag only copies
                        // Name when it is non-null. The same reparenting is saved through
                        // SetCenterToDepartment instead of AddNewCost.
                        global::track.domain.Entities.CostCenterDto costCenter = new global::track.domain.Entities.CostCenterDto(null,
                        null, null, null);
                        costCenter = CostCenterQueries.Default.GetCostCenter(dragObj.id);
                        costCenter.CostCenterParentId = ((CostCenterDto)(hitInfo.Node.Tag)).Id;
                        CostCentersServices.Default.SetCenterToDepartment(costCenter);
                        Guid newCenterId = ((CostCenterDto)(hitInfo.Node.Tag)).Id;
                        ReloadCostCenters(newCenterId, ((TreeListNode)(hitInfo.Node)));
                       
                }
                }
            }
            else if (treeList1.FocusedColumn.Name == "treeListColumnCodigo")
            {
           
                // The dropped text goes into the cell first and is then read back from it, so the
                // DTO gets whatever value the node holds after SetValue.
                hitInfo.Node.SetValue("Codigo", e.Data.GetData(DataFormats.Text).ToString());
                if (hitInfo.Node.GetValue("Codigo") != null)
                {
                    ((CostCenterDto)hitInfo.Node.Tag).Code = hitInfo.Node.GetValue("Codigo").ToString();
                    CostCentersServices.Default.UpdateDepartmentAndCenter((CostCenterDto)hitInfo.Node.Tag);
                }
            }
            else if (treeList1.FocusedColumn.Name == "treeListColumnName")
            {
       
                 // Same flow as the Codigo branch, but for the Name field of the DTO.
                 hitInfo.Node.SetValue("Nome", e.Data.GetData(DataFormats.Text).ToString());               
                if (hitInfo.Node.GetValue("Nome")!= null)
                {
                   
                    ((CostCenterDto)hitInfo.Node.Tag).Name = hitInfo.Node.GetValue("Nome").ToString();
                    CostCentersServices.Default.UpdateDepartmentAndCenter((CostCenterDto)hitInfo.Node.Tag);
                }
            }
        
        }


     

        /// <summary>
        /// Loads every entry. If the node already has children, all entries except the one with the
        /// given id are appended under it. The entry with that id is then appended under the first
        /// root node. For example, entries A, B and C with id B put A and C under node and B under
        /// Nodes[0].
        /// </summary>
        private void MoveCostCenterNode(Guid id, TreeListNode node)
        {
            IEnumerable<CostCenterDto> costCenters = CostCentersServices.Default.getCostCenters();
            if (NodeHasChildren(node))
            {
                IEnumerable<CostCenterDto> source = from x in costCenters
                                                    where !x.Id.Equals(id)
                                                        select x;
                AppendCostCenterNodes(source, node);
            }
            IEnumerable<CostCenterDto> costCenterList = (
                from x in costCenters
                where x.Id.Equals(id)
                select x).ToList();
            AppendCostCenterNodes(costCenterList, treeList1.Nodes[0]);
        }

       

     


        /// <summary>
        /// Forwards to StartNodeDrag with no mouse arguments. StartNodeDrag reads the cursor
        /// position itself.
        /// </summary>
        private void TreeListDragStarted(object sender, DragEventArgs e)
        {
            StartNodeDrag(sender, null);
        }
        /// <summary>
        /// Allows Move only over a node with a DragCC payload. The Shift bit (4) of KeyState must
        /// be set, or the hovered node's Nome text must be "Departments". A department payload
        /// (isCostCenter 0) is accepted only on the level-0 "Departments" node. A cost-centre
        /// payload (1) is accepted only on a childless node whose TreeList node Id is 0. Every
        /// other case ends with None.
        /// </summary>
        private void TreeListDragOver(object sender, DragEventArgs e)
        {
            TreeListNode hoverNode = treeList1.CalcHitInfo(treeList1.PointToClient(new Point(e.X, e.Y))).Node;
            DragCC dragObj;
     
               dragObj = GetDragCC(e.Data);
            // Set Effect based upon the KeyState.
            if (hoverNode!=null && dragObj!=null && (((e.KeyState & 4) == 4) || hoverNode.GetDisplayText("Nome")=="Departments"))
            {
            
                if ((hoverNode.Level==0 && hoverNode.GetDisplayText("Nome") == "Departments" && dragObj.isCostCenter==0) || (dragObj.isCostCenter == 1 && !hoverNode.HasChildren && hoverNode.Id == 0))
                {
                
                    e.Effect = DragDropEffects.Move;
                    return;
            }    
            }
            e.Effect = DragDropEffects.None;
        }
        /// <summary>
        /// Returns the focused node when exactly one node is selected. With several selected, it
        /// returns the shallowest one. With no focused node it returns null. For example, a
        /// selection at levels 2, 1, 1 returns the first level-1 node in selection order.
        /// </summary>
        private TreeListNode GetTopSelectedNode()
        {
            if (treeList1.FocusedNode != null)
            {
                
                if (treeList1.Selection.Count == 1)
                {
                    return treeList1.FocusedNode;
                }

                TreeListNode treeListNode = null;
                int num = 0;

                var selectionArray = treeList1.Selection.ToArray();
                for (int i = 0; i < treeList1.Selection.Count; i++)
                {
                    TreeListNode treeListNode2 = selectionArray[i];

                    // Each node is looked up again by its visible index, and nodes for which the
                    // lookup yields null are left out of the comparison.
                    treeListNode2 = treeList1.GetNodeByVisibleIndex(treeListNode2.VisibleIndex);
                 
                    if (treeListNode2 != null)
                    {
                        // The strict less-than keeps the earliest node among nodes on the same
                        // level.
                        if ((treeListNode == null) || (treeListNode2.Level < num))
                        {
                            treeListNode = treeListNode2;
                            num = treeListNode2.Level;
                        }
                    }
                }

                return treeListNode;
            }

            return treeList1.FocusedNode;
        }
        /// <summary>
        /// Checks a shared busy flag so the tree is not cleared and reloaded while the background
        /// worker runs. A skipped request is not retried here.
        /// </summary>
        private void RefreshTreeList(object sender, EventArgs e)
        {
            if (!track.Common.WinBackgroundWorker.IsBusy)
            {     
                LoadCostCenterTree(null,null);   
            }
        }

        /// <summary>
        /// Only the Codigo and Nome columns are written back, into Code and Name of the focused
        /// node's DTO. Null cell values are not saved. The handler assumes a focused node and
        /// column exist.
        /// </summary>
        private void TreeListCellValueChanged(object sender, EventArgs e)
        {
            
            if (treeList1.FocusedColumn.Name == "treeListColumnCodigo")
            {
                if (treeList1.FocusedNode.GetValue("Codigo") != null)
                {
                    ((CostCenterDto)treeList1.FocusedNode.Tag).Code = ( treeList1.FocusedNode.GetValue("Codigo")).ToString();
                    CostCentersServices.Default.UpdateDepartmentAndCenter((CostCenterDto)treeList1.FocusedNode.Tag);
                }
            }
            else if (treeList1.FocusedColumn.Name == "treeListColumnName")
            {
                if (treeList1.FocusedNode.GetValue("Nome")!= null)
                {
                    ((CostCenterDto)treeList1.FocusedNode.Tag).Name = treeList1.FocusedNode.GetValue("Nome").ToString();
                    CostCentersServices.Default.UpdateDepartmentAndCenter((CostCenterDto)treeList1.FocusedNode.Tag);
                }
            }
        }

        /// <summary>
        /// If the ID column is hidden, fixed customization captions are set and the Name column
        /// width becomes 119. Otherwise the captions are fixed English words when word 6 equals
        /// "Nome", and language words 6 and 7 in every other case.
        /// </summary>
        private void SetColumnCaptions()
        {
            if (treeListColumnID.Visible == false)
            {
                treeListColumnID.CustomizationCaption = "Id";
                
                treeListColumnName.Width = 119;
                this.treeListColumnCodigo.CustomizationCaption = "ID";
                treeListColumnDescription.CustomizationCaption = main.fmLanguage.GetWord(349);
            }
            else
            {
                if (main.fmLanguage.GetWord(6) == "Nome")
                {
                    treeListColumnName.CustomizationCaption = "Name";
                    treeListColumnDescription.CustomizationCaption = "Description";
                }
                else
                {
                    treeListColumnName.CustomizationCaption = main.fmLanguage.GetWord(6);
                    treeListColumnDescription.CustomizationCaption = main.fmLanguage.GetWord(7);
                }
            }
        }


        //Eliminar fila da taboa
        private void simpleButtonRemove_Click(object sender, EventArgs e)
        {
          
            // Needs a focused node with a CostCenterDto Tag. A DTO with Centro false goes through
            // SwitchCostCenters. A Centro DTO that is the root's Tag calls SwitchAll. Any other
            // Centro DTO first collects its centres with GetCenters, then switches, and records
            // their Ids in idRemoved.
            CostCenterDto centro = (CostCenterDto)this.treeList1.FocusedNode.Tag;
            Guid cost = centro.Id;
            if (centro.Centro == false)
            {
                CostCentersServices.Default.SwitchCostCenters(cost);
            }
            else
            {
                var t = (CostCenterDto)this.treeList1.Nodes[0].Tag;
                if (t.Id == cost)
                {
                    CostCentersServices.Default.SwitchAll();
                }
                else
                {
                    // The list is fetched before SwitchCostCenters runs, so it reflects the
                    // entries as they were before the switch.
                    var p = CostCentersServices.Default.GetCenters(cost);
                    CostCentersServices.Default.SwitchCostCenters(cost);
                    foreach (CostCenterDto c in p)
                    {
                        idRemoved.Add(c.Id.ToString());
                    }
            }
            }
            // Only the displayed node is removed. The tree is not reloaded from the service here.
            treeList1.FocusedNode.Remove();
        }

        /// <summary>
        /// Hit-tests at Control.MousePosition instead of using event arguments, because both
        /// callers pass null. Only the level-0 node whose Nome text is "Departments" is marked
        /// isCostCenter 0. Every other node is marked 1, which is the flag TreeListDragOver tests.
        /// </summary>
        private void StartNodeDrag(object sender, MouseEventArgs e)
        {
            Point hitPoint = treeList1.PointToClient(Control.MousePosition);
            TreeListHitInfo hi = treeList1.CalcHitInfo(hitPoint);
            TreeListNode mouseDownNode = hi.Node;
            if ((mouseDownNode != null))
            {
                DragCC dragCC = new DragCC();
                CostCenterDto item = (CostCenterDto)mouseDownNode.Tag;
                dragCC.id = item.Id;
                if (item.Code != null)
                {
                    dragCC.code = item.Code;
                }
                if (item.Name != null)
                {
                    dragCC.name = item.Name;               
                }
                mouseDownNode.Tag = item;
                if (mouseDownNode.GetDisplayText("Nome") == "Departments" && mouseDownNode.Level == 0)
                {
                    dragCC.isCostCenter = 0;
                }
                else
                {
                    dragCC.isCostCenter = 1;
                }
                // A DataObject built from an object stores it under the type's full name, which is
                // the format GetDragCC reads back.
                DataObject dataObject = new global::System.Windows.Forms.DataObject(dragCC);
                // DoDragDrop does not return until the drag operation ends, so the drop handler
                // runs before this method returns.
                treeList1.DoDragDrop(dataObject, DragDropEffects.All);
            }
        }



        /// <summary>
        /// Returns a TreeListNode payload if the data holds one, otherwise null.
        /// </summary>
        private DevExpress.XtraTreeList.Nodes.TreeListNode GetDraggedNode(global::System.Windows.Forms.IDataObject data)
        {
            if (data.GetDataPresent(typeof(DevExpress.XtraTreeList.Nodes.TreeListNode)))
            {
                // Reads the data by the type's full name with autoConvert enabled.
                return (DevExpress.XtraTreeList.Nodes.TreeListNode)data.GetData(typeof(DevExpress.XtraTreeList.Nodes.TreeListNode).FullName, true);
            }
            return null;
        }

        /// <summary>
        /// A null result tells the drop and drag-over handlers that the payload is not a dragged
        /// cost-centre entry. The drop handler then treats it as text.
        /// </summary>
        private DragCC GetDragCC(IDataObject data)
        {
            if (data.GetDataPresent(typeof(DragCC)))
            {
                return (DragCC)data.GetData(typeof(DragCC).FullName, true);
            }
            return null;
        }

        /// <summary>
        /// Clears the tree and adds a new root. Only entries with no CostCenterParentId are passed
        /// to AppendCostCenterNodes, which places them under the root. The root's Tag is built from
        /// Guid.Empty, so drops and additions on the root take their parent Id from that DTO.
        /// </summary>
        private void LoadCostCenterTree(object sender, EventArgs e)
        {      
            treeList1.Nodes.Clear();
            // The filter is deferred, so it runs when AppendCostCenterNodes enumerates the source.
            IEnumerable<CostCenterDto> source = from x in CostCentersServices.Default.getCostCenters()
                                                where x.CostCenterParentId==null
                                                select x;

            TreeListNode treeListNode = treeList1.AppendNode(new object[]
            {
                      "Departments"
            }, (TreeListNode)null);
            treeListNode.SetValue(0, "");
            treeListNode.Tag = global::track.domain.Entities.CostCenterDto.Create(Guid.Empty);
               AppendCostCenterNodes(source, treeListNode);
            // Expands the root level so the top-level entries are shown right after loading.
            treeList1.ExpandToLevel(0);
        }

        /// <summary>
        /// Builds the same tree as LoadCostCenterTree: a cleared list, a new "Departments" root and
        /// the top-level entries under it. It does not call ExpandToLevel. The node argument is
        /// overwritten by the new root before it is used.
        /// </summary>
        private void ReloadCostCenters(Guid id,TreeListNode node)
        {
            

            // The tree is cleared first, and a fresh "Departments" root replaces the node passed
            // in before the entries are appended under it.
            treeList1.Nodes.Clear();
            node = treeList1.AppendNode(new object[] { "Departments" }, (TreeListNode)null);
            node.SetValue(0, "");
            node.Tag = global::track.domain.Entities.CostCenterDto.Create(Guid.Empty);
            IEnumerable<CostCenterDto> source = CostCentersServices.Default.getCostCenters();                                               

                source = from x in source
                                                  where x.CostCenterParentId == null
                                                  select x;
                AppendCostCenterNodes(source, node);
          
        }

   
        

        /// <summary>
        /// Delegates to DepartmentManager.Default.PopulateList.
        /// </summary>
        private void RefreshDepartments(object sender, EventArgs e)
        {
            DepartmentManager.Default.PopulateList();
        }

        /// <summary>
        /// Captions are set before node descriptions are updated. Both read language data through
        /// main.
        /// </summary>
        private void ApplyLanguage(object sender, EventArgs e)
        {
            SetColumnCaptions();
            UpdateNodeDescriptions(null, null);
        }

        /// <summary>
        /// The focus check is what lets simpleButtonRemove_Click dereference FocusedNode without a
        /// check of its own when called from here.
        /// </summary>
        private void ConfirmRemove(object sender, EventArgs e)
        {
            if (treeList1.FocusedNode == null)
            {
                return;
            }
            // The confirmation text ends with the focused node's name.
            MessageForm messageForm2 = new MessageForm(main.fmLanguage.GetWord(260), main.fmLanguage.GetWord(350), main.fmLanguage.GetWord(352) + " " + treeList1.FocusedNode.GetDisplayText("Nome") + " ?");
            messageForm2.ShowDialog();
            if (messageForm2.DialogResult == DialogResult.OK)
            {
                // The notification is shown before the removal runs, so it appears even if the
                // service call then throws.
                FMToastNotifier.ShowNotification(this, "Message", main.fmLanguage.GetWord(109), main.fmLanguage.GetWord(16), global::time.track.Construction.Resources.recycle);
                simpleButtonRemove_Click(null, null);
            }
        }

        private void AddButton_Click(object sender, System.EventArgs e)
        {
            AddCostCenter();
        }
        /// <summary>
        /// Every mouse down over a node starts a drag through StartNodeDrag, so a simple click also
        /// enters DoDragDrop.
        /// </summary>
        private void TreeListMouseDown(object sender, MouseEventArgs e)
        {
            StartNodeDrag(sender, null);
        }

        /// <summary>
        /// Delegates to RefreshData with no sender or arguments.
        /// </summary>
        private void ReloadList()
        {
            RefreshData(null, null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Needs a focused node, and shows an alert notification when there is none. The indent
        /// level of the focused node chooses both the dialog text and how the new DTO is built.
        /// Level 0 creates an entry named with word 578 and parented to the root's DTO Id. Deeper
        /// levels use CostCenterDto.Create with the focused Id as parent and word 500 as name.
        /// After OK the entry is saved.
        /// </summary>
        private void AddCostCenter()
        {
         
            if (treeList1.FocusedNode != null)
            {
                TreeListNode focusedNode = treeList1.FocusedNode;
                string messageboxtext = main.fmLanguage.GetWord(579);
                // This first dialog is kept only when GetNodeIndent returns a negative value.
                // Every level of 0 or more replaces it below.
                MessageForm messageForm2 = new MessageForm(main.fmLanguage.GetWord(580), main.fmLanguage.GetWord(350), messageboxtext);

                int nodeLevel = treeList1.GetNodeIndent(focusedNode);
                if (nodeLevel == 0)
                {
                    messageboxtext = main.fmLanguage.GetWord(582);
                    messageForm2 = new MessageForm(main.fmLanguage.GetWord(581), main.fmLanguage.GetWord(350), messageboxtext);
                }
                else if (nodeLevel == 1)
                {
                    messageboxtext = main.fmLanguage.GetWord(584);
                    messageForm2 = new MessageForm(main.fmLanguage.GetWord(583), main.fmLanguage.GetWord(350), messageboxtext);
                }
                else if (nodeLevel > 0)
                {
                    // Reached for indent levels 2 and deeper, since 0 and 1 are handled above.
                    messageboxtext = main.fmLanguage.GetWord(585);
                    messageForm2 = new MessageForm(main.fmLanguage.GetWord(580), main.fmLanguage.GetWord(350), messageboxtext);
                }
                messageForm2.ShowDialog();
                if (messageForm2.DialogResult == DialogResult.OK)
                {
                    CostCenterDto costCenter;
                    if (nodeLevel == 0)
                    {
                        costCenter = new global::track.domain.Entities.CostCenterDto(null, main.fmLanguage.GetWord(578), null, null);
                        costCenter.CostCenterParentId = ((CostCenterDto)(focusedNode.Tag)).Id;
                    }
                    else if (nodeLevel == 1)
                    {
                        costCenter = global::track.domain.Entities.CostCenterDto.Create(null, ((CostCenterDto)(focusedNode.Tag)).Id, main.fmLanguage.GetWord(500), null, null, null);
                    }
                    else
                    {
                        // Levels 2 and deeper build the new entry the same way as level 1.
                        costCenter = global::track.domain.Entities.CostCenterDto.Create(null, ((CostCenterDto)(focusedNode.Tag)).Id, main.fmLanguage.GetWord(500), null, null, null);
                    }
                    // The entry is only saved here. The tree shows it after a later reload.
                    CostCentersServices.Default.AddNewCost(costCenter);
                }
            }
            else
            {
                FMToastNotifier.ShowNotification(this, "Message", main.fmLanguage.GetWord(107), main.fmLanguage.GetWord(16), global::time.track.Construction.Resources.alert);
            }
        }
    }
}

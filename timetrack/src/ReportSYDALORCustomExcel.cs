/*
 * Builds a table with one row per selected employee per day of a date range, combining each day's
 * planned schedule with the first entry and a chosen exit, and shows it in a read-only grid. The
 * constructor sets up a checkbox department tree inside a popup; Space or a click on a node's
 * state image toggles it. Closing the popup joins the selected names into the popup text and
 * re-applies the flags. The search button reads the dates, gathers the selected ids, loads
 * employees and their daily schedules, then fills `result` and binds it. Changing either date
 * drops `result` and the grid data. `main` must be set through `setFormMainReference` before a
 * search, an export or the exit button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using ClosedXML.Excel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using track.application;
using track.application.Dtos.Aggregates;
using track.application.Extensions;
using track.application.Logic.Objects;
using track.application.ReportViewModel;
using track.application.Services;
using DevExpress.XtraTreeList.Nodes;
using track.domain.Dtos;
using DevExpress.XtraGrid.Views.Grid;
using track.infrastructure.logging;
using Serilog;

namespace time.track
{
    [ToolboxItem(false)]
    public partial class ReportSYDALORCustomExcel : DevExpress.XtraEditors.XtraUserControl
    {
        private readonly ToolTipItem toolTipItem1;
        private FormMain main;
        /// <summary>
        /// Date-only copies of the two editors, taken when the search starts; both ends are
        /// inclusive in the row loop.
        /// </summary>
        private System.DateTime searchStart;
        private System.DateTime searchStop;
        /// <summary>
        /// The table the search builds and binds to the grid; `ResetData` and the exit handler set
        /// it back to null.
        /// </summary>
        private DataTable result;
        private readonly ArrayList selectedDepartmentsName;
        private readonly ArrayList selectedEmployeesName;
        private readonly ArrayList selectedIdEmployees;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.DateEdit dateEditStop;
        private DevExpress.XtraEditors.DateEdit dateEditStart;
        private DevExpress.XtraEditors.SimpleButton simpleButtonExit;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSearch;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit2;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
        private DevExpress.XtraEditors.PopupContainerEdit popupContainerEdit1;
        private DevExpress.XtraEditors.PopupContainerControl popupContainerControl1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraTreeList.TreeList treeList1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnCard;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnEntry;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnExit;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnJustification;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnVacations;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnFR;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnProc;
        private DevExpress.XtraEditors.SimpleButton simpleButtonRecalculate;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnArea;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnAcronym;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDate;
        private DevExpress.XtraEditors.SimpleButton buttonExport;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnschedule;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnscheduleEntry;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnscheduleExit;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnscheduleBreak;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnscheduleHours;

        /// <summary>
        /// `InitializeComponent` must run first, because the tree setup uses the designer-created
        /// controls.
        /// </summary>
        public ReportSYDALORCustomExcel()
        {
            InitializeComponent();
            populateCB();
        }

        public void setFormMainReference(FormMain fm) {
            main = fm;
        }

        private void populateCB() {
             PopulateDepartmentTreeList();
        }

        /// <summary>
        /// Sets up the tree so that rows nest through `IdParent` under `Id`, with check boxes and
        /// no in-place editing. It is called only from the constructor; a second call would attach
        /// the three handlers again, and each event would then run them twice.
        /// </summary>
        private void PopulateDepartmentTreeList() {
            treeList1.CheckBoxFieldName = "";
            treeList1.DataSource = null;
            treeList1.OptionsBehavior.AutoSelectAllInEditor = false;
            treeList1.OptionsBehavior.Editable = false;
            treeList1.ParentFieldName = "IdParent";
            treeList1.KeyFieldName = "Id";
            treeList1.OptionsView.ShowCheckBoxes = true;
            // The focus highlight is hidden so that the state image is the only visible sign of a
            // node's checked state.
            treeList1.Appearance.FocusedRow.BorderColor = Color.Transparent;
            treeList1.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.treeList1.GetStateImage += new DevExpress.XtraTreeList.GetStateImageEventHandler(this.treeList1_GetStateImage);
            this.treeList1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeList1_KeyDown);
            this.treeList1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeList1_MouseDown);
            popupContainerEdit1.Properties.PopupControl = popupContainerControl1;
            popupContainerControl1.Scale(new SizeF(1f, 1f));
        }

        /// <summary>
        /// The state image index adds a check offset (0 when the name column holds true, otherwise
        /// 1) to a node-kind base: 2 for a leaf, 4 for an expanded parent, 0 for a collapsed
        /// parent. For example, a checked expanded parent gets 4 and an unchecked leaf gets 3, so
        /// indices run from 0 to 5. The column value must be a non-null bool, because unboxing null
        /// throws.
        /// </summary>
        private void treeList1_GetStateImage(object sender, DevExpress.XtraTreeList.GetStateImageEventArgs e) {
            int num = (bool)e.Node.GetValue(treeListColumnName) == true ? 0 : 1;
            if (!e.Node.HasChildren)
                e.NodeImageIndex = 2 + num;
            else if (e.Node.Expanded)
                e.NodeImageIndex = 4 + num;
            else
                e.NodeImageIndex = 0 + num;
        }

        /// <summary>
        /// Space on the focused node does the same as clicking its state image.
        /// </summary>
        private void treeList1_KeyDown(Object sender, System.Windows.Forms.KeyEventArgs e) {
            if (e.KeyCode == System.Windows.Forms.Keys.Space && treeList1.FocusedNode != null)
                CheckNodes(treeList1.FocusedNode);
        }

	    private void treeList1_MouseDown(Object sender, System.Windows.Forms.MouseEventArgs e) {
	        var info = treeList1.CalcHitInfo(new Point(e.X, e.Y));
	        // Only hits on the state image toggle a node; clicks elsewhere on the row keep the
	        // tree's normal focus behaviour.
	        if (info.HitInfoType != DevExpress.XtraTreeList.HitInfoType.StateImage) return;
	        CheckNodes(info.Node);
	    }

	    /// <summary>
	    /// Reads the node's current bool from the name column and passes its inverse to
	    /// `CheckNode`. It redraws the node so that `GetStateImage` picks the new image, then calls
	    /// `CheckAll` on each direct child, whether the parent was just checked or unchecked.
	    /// </summary>
	    private void CheckNodes(TreeListNode node)
        {
            CheckNode(node, !(bool)node.GetValue(treeListColumnName));
            treeList1.RefreshNode(node);
            foreach (TreeListNode childNode in node.Nodes)
                childNode.CheckAll();
        }

        /// <summary>
        /// Same re-sync as in the monthly report. The depth-first walk re-applies the flags from
        /// idsList to every node, starting at the first root.
        /// </summary>
        private void popupContainerEdit1_Closed(object sender, DevExpress.XtraEditors.Controls.ClosedEventArgs e)
        {
            ArrayList namesList = new System.Collections.ArrayList();
            ArrayList idsList = new System.Collections.ArrayList();
            this.getSelectedDepartments(ref namesList, ref idsList);
            // With nothing selected, the join gives an empty text.
            string text = String.Join(", ", (string[])namesList.ToArray(Type.GetType("System.String")));
            foreach (TreeListNode node in treeList1.GetNodeList())
            {
                try
                {
                    CheckNode(node, idsList.Contains(node.GetValue(treeListColumnId)));
                }
                catch (Exception)
                {
                    // The first exception ends the walk, and the remaining nodes keep their old
                    // flags. The text is still set below.
                    break;
                }
            }
            popupContainerEdit1.Text = text;
        }
        
        /// <summary>
        /// Caption keys are looked up in the current UI culture. A missing key makes `GetString`
        /// return null, and the control then shows no text. The schedule and the actual punch
        /// columns share the ENTRY and EXIT keys.
        /// </summary>
        public void InitializeLanguageResource()
        {
            this.simpleButtonSearch.Text = LanguageResource.ResourceManager.GetString("SEARCH_BUTTON");
            this.simpleButtonRecalculate.Text = LanguageResource.ResourceManager.GetString("RECALCULATE_BUTTON");
            this.buttonExport.Text = LanguageResource.ResourceManager.GetString("EXPORT_BUTTON");;
            this.simpleButtonExit.Text = LanguageResource.ResourceManager.GetString("CANCEL_BUTTON");
            this.layoutControlItem5.Text = this.layoutControlItem1.Text = LanguageResource.ResourceManager.GetString("DEPARTMENTS");
            this.layoutControlItem4.Text = LanguageResource.ResourceManager.GetString("START_DATE");
            this.layoutControlItem2.Text = LanguageResource.ResourceManager.GetString("END_DATE");
            this.gridColumnArea.Caption = LanguageResource.ResourceManager.GetString("AREA");
            this.gridColumnAcronym.Caption = LanguageResource.ResourceManager.GetString("ACRONYM");
            this.gridColumnNumber.Caption = LanguageResource.ResourceManager.GetString("NUMBER");
            this.gridColumnName.Caption = LanguageResource.ResourceManager.GetString("NAME");
            this.gridColumnCard.Caption = LanguageResource.ResourceManager.GetString("CARD_NUMBER");
            this.gridColumnDate.Caption = LanguageResource.ResourceManager.GetString("DATE");
            this.gridColumnschedule.Caption = LanguageResource.ResourceManager.GetString("SCHEDULE");
            this.gridColumnscheduleEntry.Caption = LanguageResource.ResourceManager.GetString("ENTRY");
            this.gridColumnscheduleExit.Caption = LanguageResource.ResourceManager.GetString("EXIT");
            this.gridColumnscheduleBreak.Caption = LanguageResource.ResourceManager.GetString("BREAK");
            this.gridColumnscheduleHours.Caption = LanguageResource.ResourceManager.GetString("WORK_HOURS");
            this.gridColumnEntry.Caption = LanguageResource.ResourceManager.GetString("ENTRY");
            this.gridColumnExit.Caption = LanguageResource.ResourceManager.GetString("EXIT");
            this.gridColumnJustification.Caption = LanguageResource.ResourceManager.GetString("JUSTIFICATION");
            this.gridColumnVacations.Caption = LanguageResource.ResourceManager.GetString("VACATION");
            this.gridColumnFR.Caption = LanguageResource.ResourceManager.GetString("FR");
            this.gridColumnProc.Caption = LanguageResource.ResourceManager.GetString("PROCESSING");;
        }
        
        /// <summary>
        /// Both arguments are ignored; the only effect is making the grid read-only.
        /// </summary>
        private void InitCaptionsButtonClickExceptions(BaseEdit currDateEdit, BaseEdit lastDateEdit)
        {
            RepositoryItemCombo();
        }

        private void RepositoryItemCombo()
        {
            this.gridView1.OptionsBehavior.ReadOnly = true;
        }
        
        /// <summary>
        /// Does nothing unless `searchAllIsEnabled` returns true. A stop date equal to
        /// `DateTime.MinValue` counts as no date and gets an error. `ClearErrors` removes errors
        /// from every control on the provider, including the start editor. `e.Cancel` is never set,
        /// so focus can leave the editor even when an error is shown.
        /// </summary>
        private void dateEditStop_Validating(object sender, CancelEventArgs e)
        {
            if (!this.searchAllIsEnabled())
                return;
            if (this.dateEditStop.DateTime.Date == DateTime.MinValue.Date)
                this.dxErrorProvider1.SetError((Control) this.dateEditStop, LanguageResource.ResourceManager.GetString("NO_DATE_INPUTTED"));
            else if (this.dateEditStop.DateTime.Date < this.dateEditStart.DateTime.Date)
            {
                DevExpress.Utils.ToolTipControllerShowEventArgs e1 = new DevExpress.Utils.ToolTipControllerShowEventArgs();
                e1.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
                e1.SelectedControl = (Control)sender;
                e1.ToolTip = LanguageResource.ResourceManager.GetString("NO_DATE_INPUTTED");
                e1.IconType = ToolTipIconType.Information;
                e1.IconSize = DevExpress.Utils.ToolTipIconSize.Large;
                e1.Rounded = true;
            }
            else
                this.dxErrorProvider1.ClearErrors();
        }

        private void dateEditStart_Validating(object sender, CancelEventArgs e)
        {
            if (!this.searchAllIsEnabled())
                return;
            // An error is raised only when the text differs from the blank mask and the parsed
            // date is still the minimum value.
            if (dateEditStart.Text != null && dateEditStart.Text != "__/__/__" && this.dateEditStart.DateTime.Date == DateTime.MinValue.Date)
                this.dxErrorProvider1.SetError((Control) this.dateEditStart, LanguageResource.ResourceManager.GetString("NO_DATE_INPUTTED"));
            else if(this.dateEditStart.DateTime.Date > this.dateEditStop.DateTime.Date)
            {
                DevExpress.Utils.ToolTipControllerShowEventArgs e1 = new DevExpress.Utils.ToolTipControllerShowEventArgs();
                e1.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
                e1.SelectedControl = (Control)sender;
                e1.ToolTip = LanguageResource.ResourceManager.GetString("NO_DATE_INPUTTED");
                e1.IconType = ToolTipIconType.Information;
                e1.IconSize = DevExpress.Utils.ToolTipIconSize.Large;
                e1.Rounded = true;
            }
            else
                this.dxErrorProvider1.ClearErrors();
        }

        /// <summary>
        /// Any date change drops the table and the grid's data, so rows from the previous range never
        /// sit under new dates.
        /// </summary>
        private void dateEditStop_EditValueChanged(object sender, EventArgs e)
        {
            ResetData();
        }

        private void dateEditStart_EditValueChanged(object sender, EventArgs e)
        {
            ResetData();
        }

        /// <summary>
        /// Nulls both the table and the grid source, so the grid shows no rows until the next
        /// search.
        /// </summary>
        private void ResetData()
        {
            result = null;
            gridControl1.DataSource = null;
        }

        /// <summary>
        /// Runs the search. Employees are matched by `Id` against each selected id and sorted by
        /// `Number` within that id, so the output follows the order of the selected ids. A
        /// duplicate id adds the same employee, and its rows, twice.
        /// </summary>
        private void buttonGenerateListEmployees_Click(object sender, EventArgs e)
        {
            // Both dates are cut to midnight, so that the day loop and the schedule lookups
            // compare whole days.
            searchStart = dateEditStart.DateTime.Date;
            searchStop = dateEditStop.DateTime.Date;
            
            if (!searchAllIsEnabled())
                return;
            
            var namesList = new ArrayList();
            var idsList = new ArrayList();
            getSelectedDepartments(ref namesList, ref idsList);
            // The new empty list serves only as the receiver of the `FindAllEmployees` extension.
            var allEmployees = new List<EmployeeAggregateDto>().FindAllEmployees(main);
            
            var employeesForWorkSchedule = new List<EmployeeAggregateDto>();

            // Each entry is cast to `Guid`; a value of any other type throws
            // `InvalidCastException` here.
            foreach (Guid idEmployees in idsList)
            {
                var listSchedule = allEmployees.FindAll(x => x.Id == idEmployees).OrderBy(x => x.Number).ToList();

                foreach (var emp in listSchedule.ToList())
                {
                    // One service call per matched employee fetches the daily schedules for the
                    // whole range and stores them on the employee object.
                    emp.WorkSchedulesDaily = AppServiceInject.Default
                        .ExecuteService<IScheduleAppService>()
                        .GetAllSchedulesByDateInterval(searchStart, searchStop, emp.Id);
                    employeesForWorkSchedule.Add(emp);
                }
            }
            
            // The table is created before the empty check. With no employees the table stays
            // empty, and the grid keeps whatever source it already had.
            result = new DataTable();
            result.Columns.Add("Area", Type.GetType("System.String"));
            result.Columns.Add("Acronym", Type.GetType("System.String"));
            result.Columns.Add("Number", Type.GetType("System.String"));
            result.Columns.Add("Name", Type.GetType("System.String"));
            result.Columns.Add("CardNumber", Type.GetType("System.String"));
            result.Columns.Add("Date", Type.GetType("System.DateTime"));
            result.Columns.Add("WorkSchedule", Type.GetType("System.String"));
            result.Columns.Add("ScheduleEntry", Type.GetType("System.DateTime"));
            result.Columns.Add("ScheduleExit", Type.GetType("System.DateTime"));
            result.Columns.Add("ScheduleBreak", Type.GetType("System.String"));
            result.Columns.Add("ScheduleHours", Type.GetType("System.String"));
            result.Columns.Add("Entry", Type.GetType("System.DateTime"));
            result.Columns.Add("Exit", Type.GetType("System.DateTime"));
            result.Columns.Add("Justification", Type.GetType("System.DateTime"));
            result.Columns.Add("Vacations", Type.GetType("System.String"));
            result.Columns.Add("FR", Type.GetType("System.String"));
            result.Columns.Add("Proc", Type.GetType("System.Boolean"));

            if (employeesForWorkSchedule.Count == 0) {
                MessagesModal.Show(LanguageResource.ResourceManager.GetString("NO_SCHEDULES_POPULED"));
                return;
            }

            // Each employee has its own try. An exception is logged and the loop moves on to the
            // next employee, and rows already added for the failing employee stay in the table.
            foreach (var item in employeesForWorkSchedule) {
                try {
                    var area = item.ZoneValidation?.Name;
                    var acronym = item.ZoneValidation?.Sigla;
                    var employeeNumber = item.Number;
                    var employeeName = item.Name;
                    var employeeCard = item.Card;

                    // Inclusive day loop: a start on the 1st and a stop on the 3rd give three rows
                    // per employee. A stop before the start gives none.
                    for (var date = searchStart; (date.Date <= searchStop.Date); date = date.AddDays(1.0)) {
                        DataRow row = result.NewRow();
                        row["Area"] = area;
                        row["Acronym"] = acronym;
                        row["Number"] = employeeNumber;
                        row["Name"] = employeeName;
                        row["CardNumber"] = employeeCard;
                        row["Date"] = date;
                        // If several schedules share a date, only the first one is used.
                        var schedule = item.WorkSchedulesDaily.FirstOrDefault(s => s.Date == date.Date);
                        row["WorkSchedule"] = schedule?.Name;
                        if (schedule != null) {
                            // The schedule time text is appended to the ISO date and parsed with
                            // the current culture. A 22:00 start and a 06:00 stop give an exit
                            // before the entry, so the exit moves to 06:00 the next day.
                            var entry = DateTime.Parse(date.ToString("yyyy-MM-dd") + ' ' + schedule.Start);
                            var exit = DateTime.Parse(date.ToString("yyyy-MM-dd") + ' ' + schedule.Stop);
                            if (exit < entry)
                                exit = exit.AddDays(1);
                            row["ScheduleEntry"] = entry;
                            row["ScheduleExit"] = exit;
                            row["ScheduleBreak"] = schedule.CanExceed;
                            // Planned hours are the exit-to-entry gap minus CanExceed minutes. For
                            // 09:00 to 18:00 with 60 minutes that is 540 - 60 = 480 minutes, 8
                            // hours. A stop time earlier than the start ends the next day.
                            row["ScheduleHours"] = exit - entry - TimeSpan.FromMinutes(schedule.CanExceed);
                        }
                        else {
                            // A day without a schedule gets nulls in the date columns and empty
                            // strings in the text columns.
                            row["ScheduleEntry"] = DBNull.Value;
                            row["ScheduleExit"] = DBNull.Value;
                            row["ScheduleBreak"] = "";
                            row["ScheduleHours"] = "";
                        }

                        // `entries` stays a lazy query, so each `FirstOrDefault` below runs the
                        // filter and sort again. Matching is by exact equality with the midnight
                        // date.
                        var entries = item.TimesIn.Where(s => s.Date == date).OrderBy(s => s.Time);
                        var exits = item.TimesOut.Where(s => s.Date == date).OrderBy(s => s.Time).ToList();
                        // `minExitDateTime` holds the earliest entry Time of the day, the value an
                        // exit must exceed.
                        DateTime? minExitDateTime = null;
                        if (entries.FirstOrDefault() != null && entries.FirstOrDefault().Time != null)
                            minExitDateTime = (DateTime) entries.FirstOrDefault().Time;
                        if (minExitDateTime != null) {
                            // An exit with a null Time is compared as `DateTime.Now`. Example: an
                            // entry at 08:00 and exits at 07:50, 12:00 and 17:30 narrow the list
                            // to 17:30 alone.
                            var exitsAux = exits.Where(s => (s.Time ?? DateTime.Now) > minExitDateTime).OrderByDescending(d => d.Time)
                                .FirstOrDefault();
                            if (exitsAux != null)
                                exits = exits.Where(x => x == exitsAux).ToList();
                        }
                        if (entries.FirstOrDefault() != null) {
                            var firstEntry = entries.FirstOrDefault();
                            // `End`, when present, takes precedence over the raw `Time` for the
                            // entry shown.
                            if (firstEntry != null && firstEntry.End != null)
                                row["Entry"] = firstEntry.End; 
                            else if (firstEntry != null)
                                row["Entry"] = (object) firstEntry.Time ?? DBNull.Value;
                        }
                        else
                            row["Entry"] = DBNull.Value;
                        var r = exits.FirstOrDefault(d => !d.Rejected);
                        // The exit shown is the latest exit after the first entry when there is one,
                        // otherwise the earliest exit in time order; one flagged Rejected is skipped.
                        // None, or a null Time, gives DBNull.
                        row["Exit"] = r != null && r.Time != null ? (object) r.Time : DBNull.Value;
                        
                        // The row is added only after every column is set, so a failure partway
                        // through the day leaves no half-filled row.
                        result.Rows.Add(row);
                    }
                }catch(Exception exception) {
                    Log.Error(exception, "Error generating SYDALOR report");
                }
            }
            // The grid is bound only once, after all employees are processed.
            gridControl1.DataSource = result;
        }

        /// <summary>
        /// Exports data inside the report control to an XLS(X) file through right-click menu.
        /// </summary>
        /// <param name="sender">Click event object.</param>
        /// <param name="e">Event arguments.</param>
        private void exportBt_Exce_Click(object sender, System.EventArgs e) {
            // Export is handed to the main form with the "XLS" format key; `main` must be set.
            main.loadExcelExportUtils(sender, e, "XLS");
        }

        /// <summary>
        /// Drops the table and removes every grid column, so the grid has no columns if this
        /// control is shown again, then asks the main form to close the page.
        /// </summary>
        private void simpleButtonExit_Validating(object sender, EventArgs e)
        {
            result = null;
            gridView1.Columns.Clear();
            main.closePaginaPrincipal();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}

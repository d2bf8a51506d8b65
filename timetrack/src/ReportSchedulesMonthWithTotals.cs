/*
 * Shows a monthly schedule report: a checkbox department tree in a popup, a month and year choice,
 * and a grid whose cells are supplied on demand from `scheduleByMonthReportViewModel`. The tree
 * toggles nodes the same way as the other report, but its handlers are attached only when
 * `InitializeSchedulesTreeList` runs. The grid asks `gridView1_CustomColumnData` for values. In
 * "Daily" mode that handler uses one set of schedule columns; otherwise it uses per-day columns
 * whose names end in a day number. A cell styling handler colours the name column by row Type when
 * a flag on `main` is set. `main` and the view model must both be non-null before the grid draws.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using time.track.Code;
using time.track.Notifications;
using track.application;
using track.application.Dtos.Aggregates;
using track.application.Logic.Objects;
using track.application.ReportViewModel;
using track.application.Services;
using track.service.Container;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraGrid.Views.Grid;
using track.application.Dtos.Enums;
using track.application.Extensions;
using track.infrastructure.export;

namespace time.track
{
    [ToolboxItem(false)]
    public partial class ReportSchedulesMonthWithTotals : DevExpress.XtraEditors.XtraUserControl
    {
        private FormMain main;
        /// <summary>
        /// Source of every value the grid requests; `CustomColumnData` reads it without a null
        /// check.
        /// </summary>
        private ScheduleByMonthReportViewModel scheduleByMonthReportViewModel;
        private DataTable export;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraEditors.SimpleButton simpleButtonRefresh;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditYear;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditMonth;
        private DevExpress.XtraEditors.PopupContainerEdit popupContainerEdit1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraEditors.PopupContainerControl popupContainerControl1;
        private DevExpress.XtraTreeList.TreeList treeList1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnNumber;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnIdEmployee;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEditObs;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraEditors.SpinEdit spinEditNumberHours;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemNumberOfHoursPerWorkingDay;
        private DevExpress.XtraEditors.SimpleButton simpleButtonExport;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;

        /// <summary>
        /// Builds only the designer controls; the tree does not react to clicks or Space until
        /// `InitializeSchedulesTreeList` runs.
        /// </summary>
        public ReportSchedulesMonthWithTotals()
        {
            InitializeComponent();
        }

        public void InitializeLanguageResource()
        {
            this.simpleButtonRefresh.Text = LanguageResource.ResourceManager.GetString("REFRESH_BUTTON");
            this.simpleButtonExport.Text = LanguageResource.ResourceManager.GetString("EXPORT_BUTTON");
            this.simpleButtonCancel.Text = LanguageResource.ResourceManager.GetString("CANCEL_BUTTON");
            this.layoutControlItem1.Text = LanguageResource.ResourceManager.GetString("DEPARTMENTS");
            this.layoutControlItem2.Text = LanguageResource.ResourceManager.GetString("MONTH");
            this.layoutControlItem4.Text = LanguageResource.ResourceManager.GetString("YEAR");
            this.layoutControlItemNumberOfHoursPerWorkingDay.Text = LanguageResource.ResourceManager.GetString("NUMBER_OF_HOURS_PER_WORKING_DAY");
            this.gridColumnNumber.Caption = LanguageResource.ResourceManager.GetString("NUMBER");
            this.gridColumnName.Caption = LanguageResource.ResourceManager.GetString("NAME");
        }

        public void setFormMainReference(FormMain fm) {
            main = fm;
        }

        /// <summary>
        /// Clears the nodes and attaches the three tree handlers. Each call adds another set, so
        /// repeated calls make every event toggle a node more than once.
        /// </summary>
        private void InitializeSchedulesTreeList()
        {
            this.treeList1.ClearNodes();
            this.treeList1.GetStateImage += new DevExpress.XtraTreeList.GetStateImageEventHandler(this.treeList1_GetStateImage);
            this.treeList1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeList1_KeyDown);
            this.treeList1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeList1_MouseDown);
            popupContainerEdit1.Properties.PopupControl = popupContainerControl1;
            popupContainerControl1.Scale(new SizeF(1f, 1f));
        }

        /// <summary>
        /// Index = node-kind base (leaf 2, expanded parent 4, collapsed parent 0) plus 0 when the
        /// name column is true, otherwise 1. An unchecked collapsed parent gets 1.
        /// </summary>
        private void treeList1_GetStateImage(object sender, DevExpress.XtraTreeList.GetStateImageEventArgs e)
        {
            int checkImageIndex = (bool) e.Node.GetValue(treeListColumnName) == true ? 0 : 1;
            if (!e.Node.HasChildren)
                e.NodeImageIndex = 2 + checkImageIndex;
            else if (e.Node.Expanded)
                e.NodeImageIndex = 4 + checkImageIndex;
            else
                e.NodeImageIndex = 0 + checkImageIndex;
        }

        private void treeList1_KeyDown(Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Space toggles the focused node, matching a click on its state image.
            if (e.KeyCode == System.Windows.Forms.Keys.Space && treeList1.FocusedNode != null)
                CheckNodes(treeList1.FocusedNode);
        }

	    private void treeList1_MouseDown(Object sender, System.Windows.Forms.MouseEventArgs e)
	    {
	        var info = treeList1.CalcHitInfo(new Point(e.X, e.Y));
	        // Only hits on the state image toggle a node.
	        if (info.HitInfoType != DevExpress.XtraTreeList.HitInfoType.StateImage) return;
	        CheckNodes(info.Node);
	    }

        private void popupContainerEdit1_Closed(object sender, DevExpress.XtraEditors.Controls.ClosedEventArgs e)
        {
            var namesList = new ArrayList();
            var idsList = new ArrayList();
            // The selected names become the popup text and the ids drive the re-check.
            this.getSelectedDepartments(ref namesList, ref idsList);
            string text = string.Join(", ", (string[])namesList.ToArray(Type.GetType("System.String")));
            // Every node, depth first from the first root.
            foreach (TreeListNode node in this.treeList1.GetNodeList())
            {
                try
                {
                    CheckNode(node, idsList.Contains(node.GetValue(treeListColumnId)));
                }
                catch (Exception)
                {
                    // The first exception stops the walk, and the nodes after it keep their old
                    // flags.
                    break;
                }
            }
            this.popupContainerEdit1.Text = text;
        }

        /// <summary>
        /// Does nothing unless the main form's flag is on. Only the first and the last three
        /// entries of the colour array are used. The Type cell goes through `Convert.ToInt32`, so a
        /// null reads as 0 and its row is treated as Type 0.
        /// </summary>
        private void gridView1_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            if (!main.reportDeparatmentsApplyCustomStyle)
                return;
            object[] objArray = new object[7] { "#161543", "#F0F0F0", "#D8D8D8", "#E7E7E7", "#E7E7E7", "#D8D8D8", "#F0F0F0" };
            int num = e.Column.FieldName == "Name" ? 1 : 0;
            int index = Convert.ToInt32(this.gridView1.GetRowCellValue(e.RowHandle, "Type"));
            // The name cell of a Type 0 row takes the first and seventh colours; every other cell
            // takes the fifth and sixth.
            if (num != 0 && index == 0)
            {
                e.Appearance.ForeColor = this.getColor((string)objArray[6]);
                e.Appearance.BackColor = this.getColor((string)objArray[0]);
            }
            else
            {
                e.Appearance.ForeColor = this.getColor((string)objArray[5]);
                e.Appearance.BackColor = this.getColor((string)objArray[4]);
            }
        }

        /// <summary>
        /// Fills unbound cells. In Daily mode each of the five columns takes the same view-model
        /// value for every row, guarded only by the row index being below `Schedules.Count`. The
        /// break minutes go through `GetIntervalHoursAndMinutesByMinutes`, with null counted as 0.
        /// </summary>
        private void gridView1_CustomColumnData(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
        {
            if (scheduleByMonthReportViewModel.DataType == "Daily")
            {
                if (e.Column.Name == "gridColumnschedule") {
                    if (e.ListSourceRowIndex >= scheduleByMonthReportViewModel.Schedules.Count) return;
                    var d = scheduleByMonthReportViewModel.Schedule;
                    e.Value = d;
                }

                if (e.Column.Name == "gridColumnscheduleEntry") {
                    if (e.ListSourceRowIndex >= scheduleByMonthReportViewModel.Schedules.Count) return;
                    var d = scheduleByMonthReportViewModel.ScheduleSchedulesReportDaysByMonthReportDay.start_time;
                    e.Value = d;
                }
                
                if (e.Column.Name == "gridColumnscheduleExit") {
                    if (e.ListSourceRowIndex >= scheduleByMonthReportViewModel.Schedules.Count) return;
                    var d = scheduleByMonthReportViewModel.ScheduleSchedulesReportDaysByMonthReportDay.stop_time;
                    e.Value = d;
                }
                
                if (e.Column.Name == "gridColumnscheduleBreak") {
                    if (e.ListSourceRowIndex >= scheduleByMonthReportViewModel.Schedules.Count) return;
                    var d = scheduleByMonthReportViewModel.ScheduleSchedulesReportDaysByMonthReportDay.can_exceed;
                    e.Value = Utils.GetIntervalHoursAndMinutesByMinutes(d.GetValueOrDefault());
                }
                
                if (e.Column.Name == "gridColumnscheduleHours") {
                    if (e.ListSourceRowIndex >= scheduleByMonthReportViewModel.Schedules.Count) return;
                    var d = scheduleByMonthReportViewModel.ScheduleSchedulesReportDaysByMonthReportDay.work_hours;
                    e.Value = d;
                }
            }
            else
            {
                // Monthly mode: every day from Start to the end of its month is checked. Column names carry a
                // day-number suffix, for example "gridColumnscheduleExit12" for day 12.
                DateTime date = scheduleByMonthReportViewModel.Start;
                // `day` follows `date` in the step, and the loop ends when the month changes. A
                // Start on the 15th of a 30-day month checks days 15 to 30, sixteen passes. The
                // first column name that matches sets the value and breaks.
                for (int day = date.Day; date.Month == scheduleByMonthReportViewModel.Start.Month; date = date.AddDays(1.0), day = date.Day)
                {
                    if (e.Column.Name == "gridColumnschedule" + (object) day)
                    {
                        // A row index past the list breaks without setting `e.Value`, so that cell
                        // stays empty.
                        if (e.ListSourceRowIndex >= scheduleByMonthReportViewModel.Schedules.Count)
                            break;
                        // The row's day entry is found by `DayWeek` equal to the weekday text, a
                        // space and the day number. No match gives null.
                        string d = scheduleByMonthReportViewModel.Schedules[e.ListSourceRowIndex].SchedulesReportDays.FirstOrDefault<SchedulesReportScheduleViewModel>((Func<SchedulesReportScheduleViewModel, bool>) (s => s.DayWeek == date.DateTimeToDayOfTheWeek().ToString() + " " + (object) day))?.Schedule;
                        e.Value = d;
                        break;
                    }
                    if (e.Column.Name == "gridColumnscheduleEntry" + (object) day)
                    {
                        if (e.ListSourceRowIndex >= scheduleByMonthReportViewModel.Schedules.Count)
                            break;
                        string d = scheduleByMonthReportViewModel.Schedules[e.ListSourceRowIndex].SchedulesReportDays.FirstOrDefault<SchedulesReportScheduleViewModel>((Func<SchedulesReportScheduleViewModel, bool>) (s => s.DayWeek == date.DateTimeToDayOfTheWeek().ToString() + " " + (object) day))?.Start;
                        e.Value = d;
                        break;
                    }
                    if (e.Column.Name == "gridColumnscheduleExit" + (object) day)
                    {
                        if (e.ListSourceRowIndex >= scheduleByMonthReportViewModel.Schedules.Count)
                            break;
                        string d = scheduleByMonthReportViewModel.Schedules[e.ListSourceRowIndex].SchedulesReportDays.FirstOrDefault<SchedulesReportScheduleViewModel>((Func<SchedulesReportScheduleViewModel, bool>) (s => s.DayWeek == date.DateTimeToDayOfTheWeek().ToString() + " " + (object) day))?.Stop;
                        e.Value = d;
                        break;
                    }
                    if (e.Column.Name == "gridColumnscheduleBreak" + (object) day)
                    {
                        if (e.ListSourceRowIndex >= scheduleByMonthReportViewModel.Schedules.Count)
                            break;
                        // A missing day entry gives null, which `GetValueOrDefault` turns into 0
                        // minutes before formatting.
                        int? nullable = scheduleByMonthReportViewModel.Schedules[e.ListSourceRowIndex].SchedulesReportDays.FirstOrDefault<SchedulesReportScheduleViewModel>((Func<SchedulesReportScheduleViewModel, bool>) (s => s.DayWeek == date.DateTimeToDayOfTheWeek().ToString() + " " + (object) day))?.Exceed;
                        e.Value = (object) Utils.GetIntervalHoursAndMinutesByMinutes(nullable.GetValueOrDefault());
                        break;
                    }
                    if (e.Column.Name == "gridColumnscheduleHours" + (object) day)
                    {
                        if (e.ListSourceRowIndex >= scheduleByMonthReportViewModel.Schedules.Count)
                            break;
                        string d = scheduleByMonthReportViewModel.Schedules[e.ListSourceRowIndex].SchedulesReportDays.FirstOrDefault<SchedulesReportScheduleViewModel>((Func<SchedulesReportScheduleViewModel, bool>) (s => s.DayWeek == date.DateTimeToDayOfTheWeek().ToString() + " " + (object) day))?.HoursWorked;
                        e.Value = d;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Releases the designer components when disposing, then lets the base control release the
        /// rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}

/*
 * A DevExpress user control whose constructor builds its layout, grids, lookups, date pickers and
 * buttons through the designer's InitializeComponent. The host form is handed in afterwards
 * through setFormMainReference. InitializeLanguageResource fills captions, null texts and tooltips
 * from LanguageResource and registers row field names with the AutoHeightHelper, so it needs the
 * designer-built controls to exist first. StartOfWeek is a standalone date helper that rolls a
 * date back to the chosen weekday. Dispose releases the designer container before the base control
 * tears down its children.
 */
using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using System.Collections;
using DevExpress.XtraEditors.Controls;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.Data;
using System.Diagnostics.CodeAnalysis;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraScheduler;
using DevExpress.XtraGrid;
using track.application.ViewModels;
using track.domain.Entities;

namespace time.track
{
    [ToolboxItem(false)]
    public partial class Scales : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Stays null until setFormMainReference is called, so any code that reaches the host form
        /// must run after the control has been wired to it.
        /// </summary>
        FormMain main;

        /// <summary>
        /// The DataTable, list and dictionary fields below start as null and are not assigned by
        /// any code here, so they hold no data until something else fills them.
        /// </summary>
        private DataTable shedules;
        /// <summary>
        /// Four separate tables share one declaration. Each starts null and is assigned
        /// independently of the others.
        /// </summary>
        private DataTable dtAbsences, dtWorkResume, dtVacations, dtEmployees;
        /// <summary>
        /// Uses the ScheduleDisplayItem view model type rather than a DataTable, unlike the other
        /// schedule data held by this control.
        /// </summary>
        private List<ScheduleDisplayItem> scheduleDisplayList;

        private DataTable dtResult;

        /// <summary>
        /// Holds ScaleServiceRuleDto items. Stays null until assigned, so callers must not
        /// enumerate it before then.
        /// </summary>
        List<ScaleServiceRuleDto> rulesList;
        /// <summary>
        /// Maps a string key to a list of strings. The field is null until assigned, and its
        /// contents are not created here.
        /// </summary>
        Dictionary<string, List<string>> scheduleDays;
        /// <summary>
        /// Readonly and created at construction, so the reference is never null, though its entries
        /// can still be added or removed. It maps string keys to float values, so sums built from
        /// it carry single-precision rounding.
        /// </summary>
        private readonly Dictionary<string, float> shiftHours = new Dictionary<string, float>();
        /// <summary>
        /// A rectangular two-dimensional string array. It has a fixed size once created and stays
        /// null until assigned.
        /// </summary>
        string[,] warningList;

        /// <summary>
        /// Created when the field initialises, before the constructor body runs, so it exists when
        /// InitializeLanguageResource adds its field names.
        /// </summary>
        AutoHeightHelper helper = new AutoHeightHelper();
        /// <summary>
        /// Readonly, so it is never null, but its contents stay mutable. Hashtable is non-generic:
        /// keys and values are stored as object, and reads need a cast.
        /// </summary>
        readonly Hashtable empSchedule = new Hashtable();

        /// <summary>
        /// Designer container for non-visual components. It may be null when the designer adds
        /// none, and Dispose checks for that.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraEditors.SimpleButton simpleButtonRefresh;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.Utils.ImageCollection imageCollection1;
        /// <summary>
        /// The grid columns below are designer-created and are null until InitializeComponent runs.
        /// The day column names mix casing (gridColumnDay1, gridColumnDay2, gridColumnday3 and on),
        /// so searches for them should ignore case.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnIdEmployee;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit1;
        /// <summary>
        /// Day columns are not declared in numeric order: Day2, day3, day5, day6, day4 and then
        /// Day1 come first, followed by day7 to day31 in sequence.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDay2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday6;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDay1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday7;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday8;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday9;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday10;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday11;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday12;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday13;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday14;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday15;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday16;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday17;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday18;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday19;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday20;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday21;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday22;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday23;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday24;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday25;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday26;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday27;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday28;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday29;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday30;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday31;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditShifts;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditscalesServices;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraEditors.SimpleButton btn_gerar_relat;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraGrid.Columns.GridColumn nTurnos;
        private DevExpress.XtraGrid.Columns.GridColumn nHoras;
        private DevExpress.XtraEditors.DateEdit dateEditStartPeriod;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraEditors.DateEdit dateEditStopPeriod;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup5;
        private DevExpress.XtraGrid.GridControl gridControl2;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView advBandedGridView1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumnID;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumnScheduleName;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumnExitHour;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBandHorarios;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumnAbbreviationSchedule;
        private DevExpress.XtraGrid.GridControl gridControl3;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView advBandedGridView2;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumnName;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup6;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCleanAll;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraEditors.SimpleButton simpleButtonConsult;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;
        private DevExpress.XtraEditors.SimpleButton simpleButtonServices;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControl layoutControl2;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem16;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnExpectedHours;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnVacations;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnBalance;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnNumberOfHoursCompensation;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnPositiveHours;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnNegativeHours;
        private DevExpress.XtraEditors.CheckEdit checkEditDisplayLinesWithSchedules;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem17;
        private DevExpress.XtraEditors.TextEdit textEditObservations;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem18;
        private DevExpress.XtraEditors.CheckEdit checkEditShowAll;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem19;
        /// <summary>
        /// Day columns 32 to 62 continue the series, for a total of 62 day columns on this grid.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday32;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday33;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday34;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday35;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday36;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday37;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday38;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday39;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday40;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday41;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday42;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday43;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday44;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday45;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday46;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday47;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday48;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday49;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday50;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday51;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday52;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday53;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday54;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday55;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday56;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday57;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday58;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday59;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday60;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday61;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday62;
        /// <summary>
        /// Created by the designer like the other editors. Its checked state is read from the
        /// control at run time and is not cached in a field here.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit checkEditAllowMoreOneMonth;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem20;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnSundayDayOff;
        private DevExpress.XtraEditors.CheckEdit checkEditShowDetails;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem21;

        /// <summary>
        /// InitializeComponent lives in the designer part of this partial class and creates every
        /// control field. Nothing else in the control can touch those fields before it runs.
        /// </summary>
        public Scales()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only stores the reference. Calling it again replaces the previous form, and passing null
        /// clears it.
        /// </summary>
        public void setFormMainReference(FormMain fm)
        {
            main = fm;
        }

        /// <summary>
        /// Must run after the constructor, because it writes to controls that InitializeComponent
        /// creates. Each resource key is looked up with GetString, so the shown text depends on the
        /// current resource set and culture.
        /// </summary>
        public void InitializeLanguageResource()
        {
            // Headers for the employee id, number and name columns come from the "id_human",
            // "number" and "name" keys.
            gridColumnIdEmployee.Caption = LanguageResource.Resources.GetString("id_human");
            gridColumnNumber.Caption = LanguageResource.Resources.GetString("number");
            gridColumnName.Caption = LanguageResource.Resources.GetString("name");
            gridBandHorarios.Caption = LanguageResource.Resources.GetString("schedules");
            bandedGridColumnScheduleName.Caption = LanguageResource.Resources.GetString("schedule_name");
            bandedGridColumnAbbreviationSchedule.Caption = LanguageResource.Resources.GetString("shift_abbreviation");
            // The cancel button's text comes from the "eliminate" key, while its tooltip below
            // comes from "cancel". Each key is resolved separately.
            simpleButtonCancel.Text = LanguageResource.Resources.GetString("eliminate");
            // NullText is what a DevExpress lookup shows while its edit value is null, so these
            // strings act as placeholder prompts.
            lookUpEditShifts.Properties.NullText = LanguageResource.Resources.GetString("shift_abbreviation");
            lookUpEditscalesServices.Properties.NullText = LanguageResource.Resources.GetString("services");
            simpleButtonRefresh.Text = LanguageResource.Resources.GetString("refresh");
            simpleButtonRefresh.ToolTip = LanguageResource.Resources.GetString("refresh");
            simpleButtonCancel.ToolTip = LanguageResource.Resources.GetString("cancel");
            // Registers the field names the helper works with: the three identity fields, day1
            // through day31 and "horarios". The names must match the grid's field names exactly
            // for the helper to find them.
            helper.Fields.Add("name");
            helper.Fields.Add("number");
            helper.Fields.Add("idEmployee");

            // Only day1 to day31 are added here, 31 names in all, even though 62 day columns are
            // declared. Fields day32 and up are not in the helper's list.
            helper.Fields.Add("day1");
            helper.Fields.Add("day2");
            helper.Fields.Add("day3");
            helper.Fields.Add("day4");
            helper.Fields.Add("day5");
            helper.Fields.Add("day6");
            helper.Fields.Add("day7");
            helper.Fields.Add("day8");
            helper.Fields.Add("day9");
            helper.Fields.Add("day10");
            helper.Fields.Add("day11");
            helper.Fields.Add("day12");
            helper.Fields.Add("day13");
            helper.Fields.Add("day14");
            helper.Fields.Add("day15");
            helper.Fields.Add("day16");
            helper.Fields.Add("day17");
            helper.Fields.Add("day18");
            helper.Fields.Add("day19");
            helper.Fields.Add("day20");
            helper.Fields.Add("day21");
            helper.Fields.Add("day22");
            helper.Fields.Add("day23");
            helper.Fields.Add("day24");
            helper.Fields.Add("day25");
            helper.Fields.Add("day26");
            helper.Fields.Add("day27");
            helper.Fields.Add("day28");
            helper.Fields.Add("day29");
            helper.Fields.Add("day30");
            helper.Fields.Add("day31");
            // The last field registered is "horarios", which sits alongside the day fields in the
            // helper's list.
            helper.Fields.Add("horarios");

        }

        /// <summary>
        /// Returns the most recent date on or before dt that falls on startOfWeek, with the time of
        /// day set to midnight. The result is never after dt and never more than six days earlier.
        /// </summary>
        public DateTime StartOfWeek(DateTime dt, DayOfWeek startOfWeek)
        {
            // DayOfWeek values run from Sunday = 0 to Saturday = 6, so this difference lies
            // between -6 and 6. Example: dt on a Wednesday (3) with startOfWeek Monday (1) gives
            // diff = 2.
            int diff = dt.DayOfWeek - startOfWeek;
            // A negative difference means the start weekday has a higher number than dt's weekday.
            // Example: dt on a Sunday (0) with a Monday start gives -1, which becomes 6 after
            // adding 7, so the result is the Monday six days earlier.
            if (diff < 0)
            {
                diff += 7;
            }
            // Stepping back diff days and then taking .Date drops the time of day. When dt already
            // falls on startOfWeek, diff is 0 and only the time is removed. AddDays throws
            // ArgumentOutOfRangeException if the result would fall before DateTime.MinValue.
            return dt.AddDays(-1 * diff).Date;


        }

        /// <summary>
        /// Standard dispose pattern. Managed components are released only when disposing is true,
        /// meaning a call from Dispose and not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The null check covers forms where the designer never created the container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Called in every case, so the base XtraUserControl still disposes its child controls
            // and window handle.
            base.Dispose(disposing);
        }
    }
}

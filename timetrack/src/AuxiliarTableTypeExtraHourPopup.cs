/*
 * Popup control that holds references to a FormDefault and a FormMain, both set once in its
 * constructor. It exposes public fields for the popup's values, such as quantity, waste, start,
 * end, the schedule flags and the days to repeat. Within this class only the cancel field is ever
 * written, when the Cancel button is clicked. The other fields keep their type defaults unless
 * outside code sets them.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraReports.UI;
using track.domain.Entities;

namespace time.track
{
    [ToolboxItem(false)]
    public partial class AuxiliarTableTypeExtraHourPopup : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Readonly, so the reference given to the constructor stays fixed for the life of the
        /// control.
        /// </summary>
        private readonly FormDefault _formDefault;
        private readonly FormMain formMain;

        /// <summary>
        /// Public, unguarded fields. Their defaults are 0 for numbers, false for flags, null for
        /// strings and DateTime.MinValue for dates until something assigns them.
        /// </summary>
        public double quantity;
        public double waste;
        public bool packageHours;
        public bool useSchedule;
        public bool onlyAddIfHaveMovements;
        public int accordingToSchedule;
        public string movType;
        public string time;
        public DateTime start;
        public DateTime end;
        public string daysToRepeat;
        public DateTime randomTime;
        public bool addEntryExitMovements;
        public bool addBreakMovements;
        /// <summary>
        /// Starts false. Nothing here resets it, so once set it stays true for the rest of this
        /// instance's life.
        /// </summary>
        public bool cancel;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSave;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraEditors.TimeEdit timeEditStartTime;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemStartTime;
        private DevExpress.XtraEditors.TimeEdit timeEditEndTime;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemEndTime;
        private DevExpress.XtraEditors.TextEdit textEditDescription;
        private DevExpress.XtraEditors.TextEdit textEditCode;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemCode;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemDescription;
        private DevExpress.XtraEditors.SpinEdit spinEditFactor;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemfactor;

        public AuxiliarTableTypeExtraHourPopup(FormDefault formDefaultRef, FormMain main)
        {
            InitializeComponent();
            _formDefault = formDefaultRef;
            formMain = main;
        }

        private void simpleButtonSave_Click(object sender, EventArgs e)
        {       
           
           
           
        }

        private void simpleButtonCancel_Click(object sender, EventArgs e)
        {
            // This handler only raises the flag and does not close or hide the control.
            cancel = true;
        }

        protected override void Dispose(bool disposing)
        {

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}

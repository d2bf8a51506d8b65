/*
 * Shows one employee's time-clock movements for one day in twelve fixed slots. The user can change
 * each movement's type, flags and zone and store them, or flag a movement as ignored. Page_Load
 * checks access and sets captions, and on the first GET runs loadInitialData and then RefreshData.
 * RefreshData reads the movements in the day's window and keeps them in a session list. The save
 * handler and the twelve delete handlers index into that list by slot position, so slot N stands
 * for element N-1 as RefreshData last built it. After each write the day may be recalculated, and
 * RefreshData runs again so the slots follow storage.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Principal;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using track.application.Helpers;
using track.application.Models;
using track.domain;
using track.domain.Helpers;
using track.domain.Entities;
using track.domain.Constants;
using System;
using track.resources;
using track.application;
using track.infrastructure.notifications;
using Localization = track.resources.Resources.Localization;


namespace time.track_portal.Employees
{
    public partial class PanelEditMoviments : BasePageExtended
    {
        #region METHODS

        /// <summary>
        /// Runs on every request, including callbacks and postbacks. Access is checked first so
        /// that nothing below runs for a user who fails it.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // When access fails, the page stops here. Labels, combo boxes and the session list are
            // not touched for that request.
            if (!ValidateUserAccess())
                return;
            // Captions are set on every request, not just the first. This happens before the
            // first-load block so the labels already carry their text when the initial data is
            // bound.
            LoadLanguageResources();
            // Permissions, combo contents and the first read of the movements happen only on the
            // first GET. Later postbacks rely on the control state and on the list held in
            // session.
            if (!IsCallback && !IsPostBack)
            {
                #region Permissions
                // Without the change-parameters function, the time, access, ignore-break and
                // telework flags of all twelve slots are greyed out. Type, zone and the save
                // button stay available, so save still writes these flags back with the values
                // loaded from the movement.
                if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalMovimentsUpdateEditMovimentChangeParameters))
                {
                    // The controls come in trios of time, access and ignore-break boxes, numbered
                    // 1 to 12 like the slot divs: slot 1's trio first, then slot 2's, and so on. A
                    // new slot would need its own trio added here and its telework box in the
                    // group below.
                    ASPxCheckBoxIsTimeMoviment1.Enabled = false;
                    ASPxCheckBoxIsAccessMoviment1.Enabled = false;
                    ASPxCheckBoxIgnoreToBreakTime1.Enabled = false;
                    ASPxCheckBoxIsTimeMoviment2.Enabled = false;
                    ASPxCheckBoxIsAccessMoviment2.Enabled = false;
                    ASPxCheckBoxIgnoreToBreakTime2.Enabled = false;
                    ASPxCheckBoxIsTimeMoviment3.Enabled = false;
                    ASPxCheckBoxIsAccessMoviment3.Enabled = false;
                    ASPxCheckBoxIgnoreToBreakTime3.Enabled = false;
                    ASPxCheckBoxIsTimeMoviment4.Enabled = false;
                    ASPxCheckBoxIsAccessMoviment4.Enabled = false;
                    ASPxCheckBoxIgnoreToBreakTime4.Enabled = false;
                    ASPxCheckBoxIsTimeMoviment5.Enabled = false;
                    ASPxCheckBoxIsAccessMoviment5.Enabled = false;
                    ASPxCheckBoxIgnoreToBreakTime5.Enabled = false;
                    ASPxCheckBoxIsTimeMoviment6.Enabled = false;
                    ASPxCheckBoxIsAccessMoviment6.Enabled = false;
                    ASPxCheckBoxIgnoreToBreakTime6.Enabled = false;
                    ASPxCheckBoxIsTimeMoviment7.Enabled = false;
                    ASPxCheckBoxIsAccessMoviment7.Enabled = false;
                    ASPxCheckBoxIgnoreToBreakTime7.Enabled = false;
                    ASPxCheckBoxIsTimeMoviment8.Enabled = false;
                    ASPxCheckBoxIsAccessMoviment8.Enabled = false;
                    ASPxCheckBoxIgnoreToBreakTime8.Enabled = false;
                    ASPxCheckBoxIsTimeMoviment9.Enabled = false;
                    ASPxCheckBoxIsAccessMoviment9.Enabled = false;
                    ASPxCheckBoxIgnoreToBreakTime9.Enabled = false;
                    ASPxCheckBoxIsTimeMoviment10.Enabled = false;
                    ASPxCheckBoxIsAccessMoviment10.Enabled = false;
                    ASPxCheckBoxIgnoreToBreakTime10.Enabled = false;
                    ASPxCheckBoxIsTimeMoviment11.Enabled = false;
                    ASPxCheckBoxIsAccessMoviment11.Enabled = false;
                    ASPxCheckBoxIgnoreToBreakTime11.Enabled = false;
                    ASPxCheckBoxIsTimeMoviment12.Enabled = false;
                    ASPxCheckBoxIsAccessMoviment12.Enabled = false;
                    ASPxCheckBoxIgnoreToBreakTime12.Enabled = false;
                    // The telework boxes are listed after all the trios but belong to the same
                    // slots. ASPxCheckBoxIsTelework3 is slot 3's box, and case 2 of the save
                    // switch reads it back.
                    ASPxCheckBoxIsTelework1.Enabled = false;
                    ASPxCheckBoxIsTelework2.Enabled = false;
                    ASPxCheckBoxIsTelework3.Enabled = false;
                    ASPxCheckBoxIsTelework4.Enabled = false;
                    ASPxCheckBoxIsTelework5.Enabled = false;
                    ASPxCheckBoxIsTelework6.Enabled = false;
                    ASPxCheckBoxIsTelework7.Enabled = false;
                    ASPxCheckBoxIsTelework8.Enabled = false;
                    ASPxCheckBoxIsTelework9.Enabled = false;
                    ASPxCheckBoxIsTelework10.Enabled = false;
                    ASPxCheckBoxIsTelework11.Enabled = false;
                    // This is the last of the greyed-out boxes. The manually-classified and
                    // approval boxes are not part of this permission block at all.
                    ASPxCheckBoxIsTelework12.Enabled = false;
                }
                #endregion

                // Order matters. loadInitialData fills the type and zone combos and empties the
                // session list before RefreshData selects values in those combos and reloads the
                // list.
                loadInitialData();
                RefreshData();
            }
        }

        /// <summary>
        /// Portuguese default, replaced by the localized text in LoadLanguageResources on every
        /// request. The markup reads it through this protected field.
        /// </summary>
        protected string textMoviments = "Movimentos";

        /// <summary>
        /// Rebuilds the twelve fixed slots from the data store for IdEmployeeToPanel and
        /// DateMovimentToPanel. It also replaces the session list that save and delete index into.
        /// Slot N always shows list element N-1.
        /// </summary>
        private void RefreshData()
        {
            // Every slot is hidden first, so a slot left over from a longer earlier list never
            // stays visible. Only slots with a matching list element are shown again below.
            divMov1.Visible = false;
            divMov2.Visible = false;
            divMov3.Visible = false;
            divMov4.Visible = false;
            divMov5.Visible = false;
            divMov6.Visible = false;
            divMov7.Visible = false;
            divMov8.Visible = false;
            divMov9.Visible = false;
            divMov10.Visible = false;
            divMov11.Visible = false;
            divMov12.Visible = false;

            // Approval boxes are cleared up front because the loop below only sets the ones that
            // have a movement. A shorter list would otherwise keep ticks from the previous load.
            ResetApprovedMovementCheckboxes();

            #region Load
            // With no employee chosen, all slots stay hidden and the session list keeps whatever
            // it held before.
            if (IdEmployeeToPanel != Guid.Empty)
            {
                // By default the window runs from midnight of the chosen date to the end of that
                // day as given by AppConstants.GetEndDay.
                DateTime startDate = DateMovimentToPanel.Date;
                // endDate starts at the same midnight as startDate, so on its own the window would
                // be empty. Only the GetEndDay call further down turns it into a real day range.
                DateTime endDate = startDate.Date;
                // This stays null when GetScheduleFromDate returns null, and then the calendar-day
                // window is used unchanged.
                ScheduleDto scale;

                // This repeats the assignment made at declaration. Only the GetEndDay result on
                // the next line changes endDate.
                endDate = startDate.Date;
                // Example: a panel date of day D at 14:30 gives startDate D 00:00 and endDate the
                // end of D as computed by GetEndDay. The time of day on the panel date never
                // narrows the default window.
                endDate = AppConstants.GetEndDay(endDate);

                // If the employee has a schedule for the date, its StartOfDay and EndOfDay replace
                // the calendar day. A schedule that runs past midnight therefore pulls in
                // movements dated on the following day.
                scale = Core.GetScheduleFromDate(this.IdEmployeeToPanel, DateMovimentToPanel);
                // The schedule lookup receives DateMovimentToPanel with its time part as it is,
                // while the default window above uses only its date part.
                if (scale != null)
                {
                    // Example: panel day D, StartOfDay D 22:00 and EndOfDay D+1 06:00. The query
                    // then covers D 22:00 to D+1 06:00, so a movement at D 08:00 is left out even
                    // though it is dated on the panel day.
                    startDate = scale.StartOfDay;
                    // Both bounds are taken from the schedule together. The calendar-day bounds
                    // computed above are discarded whenever a schedule is found.
                    endDate = scale.EndOfDay;
                }

                // The result is stored in session and becomes the index base for save and delete.
                // The fourth argument is the inverse of the access-movements checkbox. The fifth
                // argument is always false here.
                PanelEditMovimentsList = TimeTrackLogic.Logic.MovementRepository.GetList(new List<Guid>() { this.IdEmployeeToPanel }, startDate, endDate, !this.ASPxCheckBoxAccessMovements.Checked, false);

                // The page works in one of two modes. In task mode only work-code movements are
                // listed; otherwise they are excluded. A list never mixes the two kinds.
                if (this.EditTask)
                {
                    // The filter runs before the list is stored, so slot positions count only the
                    // movements that are kept. Example: if GetList returns five movements and two
                    // of them have a work code, task mode keeps those two in slots 1 and 2.
                    PanelEditMovimentsList = PanelEditMovimentsList.Where(m => DomainLogicHelper.IsWorkCodeMovement(m.WorkCode)).ToList();
                }
                else
                {
                    // Taking the same five movements outside task mode, slots 1 to 3 show the
                    // three without a work code. Delete button 3 then acts on the third of those,
                    // not on the third one read from storage.
                    PanelEditMovimentsList = PanelEditMovimentsList.Where(m => !DomainLogicHelper.IsWorkCodeMovement(m.WorkCode)).ToList();
                }

                // Only the first twelve elements have a slot; the switch has no case from index 12
                // on. Such elements stay in the session list, so the save loop still calls Update
                // on them with the values they were read with.
                for (var i = 0; i < PanelEditMovimentsList.Count; i++)
                {
                    // The element is fetched by position so that i selects both the list element
                    // and the slot in the switch. Save and delete later use the same position to
                    // find this movement again.
                    var movement = PanelEditMovimentsList[i];

                    // Cases 0 to 11 are identical apart from the control suffix (slot = index +
                    // 1). A change to one slot has to be repeated in all twelve cases, in the save
                    // switch, and in the reset and caption lists.
                    switch (i)
                    {
                        case 0:
                            divMov1.Visible = true;

                            // movement.Date is the same value DeleteMoviment later passes to its
                            // lock check and recalculation for this slot.
                            this.ASPxTimeEdit1.DateTime = movement.Date;
                            // The justification is shown exactly as stored. The next lines lock
                            // both controls so that it can be seen but not edited here.
                            this.ASPxTextBoxJustification1.Text = movement.Justification;

                            // Time and justification are shown read-only. The save handler never
                            // reads them back, so the stored date and justification are not
                            // changed from this page.
                            this.ASPxTimeEdit1.Enabled = false;
                            this.ASPxTextBoxJustification1.Enabled = false;

                            // Access granted and access denied leave the type combo untouched. It
                            // keeps the value it already held: the first item after initial load,
                            // or the value from the previous refresh. Save keeps the movement's
                            // stored type instead of that combo value.
                            if (movement.MovimentType == AppIdentifiers.idMovimentsTypeAccessDenied || movement.MovimentType == AppIdentifiers.idMovimentsTypeAccessGranted)
                            {
                                //Keeps to respect code behind
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryExtraHours || movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryWork || movement.MovimentType == AppIdentifiers.idMovimentsTypeNotClassified)
                            {
                                // Three stored types collapse to entry to work here. Trace through
                                // save: a not-classified movement shows as entry to work and the
                                // combo returns EntryWork. That type is not in the restore check
                                // after the save switch, so saving stores EntryWork. An
                                // entry-extra-hours movement is stored as EntryWork the same way,
                                // even if the user changed nothing in the slot.
                                ASPxComboBoxType1.Value = AppIdentifiers.idMovimentsTypeEntryWork;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeExitWork || movement.MovimentType == AppIdentifiers.idMovimentsTypeExitExtraHours)
                            {
                                // Exit-extra-hours collapses to exit from work. By the same save
                                // trace it is stored as ExitWork once the slot is saved.
                                ASPxComboBoxType1.Value = AppIdentifiers.idMovimentsTypeExitWork;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                            {
                                // Both break types map one to one. A save leaves them unchanged
                                // unless the user picks another item in the combo.
                                ASPxComboBoxType1.Value = AppIdentifiers.idMovimentsTypeEntryAfterBreak;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeExitForBreak)
                            {
                                ASPxComboBoxType1.Value = AppIdentifiers.idMovimentsTypeExitForBreak;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeTaskStart || movement.MovimentType == AppIdentifiers.idMovimentsTypeExitToExteriorWork)
                            {
                                // Task start and exit to exterior work share this item. Which of
                                // the two is finally saved is decided by the restore check after
                                // the save switch.
                                ASPxComboBoxType1.Value = AppIdentifiers.idMovimentsTypeTaskStart;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeTaskStop || movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork)
                            {
                                // Task stop and entry after exterior work share this item,
                                // mirroring the task-start branch above. The restore check after
                                // the save switch settles the stored type for them too.
                                ASPxComboBoxType1.Value = AppIdentifiers.idMovimentsTypeTaskStop;
                            }

                            // The manually-classified box is display only. The save handler does
                            // not copy it back.
                            this.ASPxCheckBoxManualyClassified1.Checked = movement.ManualyClassified;
                            // These four boxes are the flags the save switch copies back. Together
                            // with type and zone, they are the only movement fields the save
                            // handler changes.
                            this.ASPxCheckBoxIsTimeMoviment1.Checked = movement.IsTimeMoviment;
                            this.ASPxCheckBoxIsAccessMoviment1.Checked = movement.IsAccessMoviment;
                            // When ticked, this box is written back to IgnoreToBreakTime on save,
                            // with no check against the type chosen in the combo.
                            this.ASPxCheckBoxIgnoreToBreakTime1.Checked = movement.IgnoreToBreakTime;
                            this.ASPxCheckBoxIsTelework1.Checked = movement.IsTelework;
                            // This assigns the raw zone id. If the id has no matching item in the
                            // zones combo, the combo's selection depends on the control.
                            this.ASPxComboBoxZones1.Value = movement.IdZones;

                            // The tick is shown only when both Approved and ApprovedBySuperior are
                            // true. Save does not read this box.
                            this.ASPxCheckBoxApprovedMoviment1.Checked = movement.Approved && movement.ApprovedBySuperior;
                            // The case ends with a break because C# does not let control fall
                            // through into the next slot's case.
                            break;
                        case 1:
                            // Index 1 fills slot 2. Everything up to the break matches case 0 with
                            // suffix 2, and ASPxButtonDelete2_Click passes index 1 back to
                            // DeleteMoviment.
                            divMov2.Visible = true;

                            this.ASPxTimeEdit2.DateTime = movement.Date;
                            this.ASPxTextBoxJustification2.Text = movement.Justification;

                            // These controls are disabled again on every refresh, and nothing in
                            // this page turns them back on for any slot.
                            this.ASPxTimeEdit2.Enabled = false;
                            this.ASPxTextBoxJustification2.Enabled = false;

                            // Example: slot 2 last showed an exit for break, and the new element
                            // at index 1 is access granted. The combo still shows exit for break,
                            // yet save stores access granted because of the restore check.
                            if (movement.MovimentType == AppIdentifiers.idMovimentsTypeAccessDenied || movement.MovimentType == AppIdentifiers.idMovimentsTypeAccessGranted)
                            {
                                //Keeps to respect code behind
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryExtraHours || movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryWork || movement.MovimentType == AppIdentifiers.idMovimentsTypeNotClassified)
                            {
                                ASPxComboBoxType2.Value = AppIdentifiers.idMovimentsTypeEntryWork;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeExitWork || movement.MovimentType == AppIdentifiers.idMovimentsTypeExitExtraHours)
                            {
                                ASPxComboBoxType2.Value = AppIdentifiers.idMovimentsTypeExitWork;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                            {
                                ASPxComboBoxType2.Value = AppIdentifiers.idMovimentsTypeEntryAfterBreak;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeExitForBreak)
                            {
                                ASPxComboBoxType2.Value = AppIdentifiers.idMovimentsTypeExitForBreak;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeTaskStart || movement.MovimentType == AppIdentifiers.idMovimentsTypeExitToExteriorWork)
                            {
                                ASPxComboBoxType2.Value = AppIdentifiers.idMovimentsTypeTaskStart;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeTaskStop || movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork)
                            {
                                ASPxComboBoxType2.Value = AppIdentifiers.idMovimentsTypeTaskStop;
                            }

                            // Unlike the other four boxes here, this one has no counterpart in the
                            // save switch and is not in the permission block in Page_Load.
                            this.ASPxCheckBoxManualyClassified2.Checked = movement.ManualyClassified;
                            this.ASPxCheckBoxIsTimeMoviment2.Checked = movement.IsTimeMoviment;
                            this.ASPxCheckBoxIsAccessMoviment2.Checked = movement.IsAccessMoviment;
                            this.ASPxCheckBoxIgnoreToBreakTime2.Checked = movement.IgnoreToBreakTime;
                            this.ASPxCheckBoxIsTelework2.Checked = movement.IsTelework;
                            this.ASPxComboBoxZones2.Value = movement.IdZones;

                            // Example: Approved true with ApprovedBySuperior false leaves slot 2
                            // unticked. Only true and true ticks it, and false and false leaves it
                            // as ResetApprovedMovementCheckboxes set it.
                            this.ASPxCheckBoxApprovedMoviment2.Checked = movement.Approved && movement.ApprovedBySuperior;
                            break;
                        case 2:
                            // Index 2 fills slot 3. If the list has exactly three elements the
                            // loop stops after this case, and slots 4 to 12 stay hidden from the
                            // reset at the top of RefreshData.
                            divMov3.Visible = true;

                            this.ASPxTimeEdit3.DateTime = movement.Date;
                            this.ASPxTextBoxJustification3.Text = movement.Justification;

                            this.ASPxTimeEdit3.Enabled = false;
                            this.ASPxTextBoxJustification3.Enabled = false;

                            // In task mode the type combos offer only task start and stop. Entry,
                            // exit and break branches here therefore assign a value that is not
                            // among the combo's items, and what the combo then shows depends on
                            // the control.
                            if (movement.MovimentType == AppIdentifiers.idMovimentsTypeAccessDenied || movement.MovimentType == AppIdentifiers.idMovimentsTypeAccessGranted)
                            {
                                //Keeps to respect code behind
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryExtraHours || movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryWork || movement.MovimentType == AppIdentifiers.idMovimentsTypeNotClassified)
                            {
                                ASPxComboBoxType3.Value = AppIdentifiers.idMovimentsTypeEntryWork;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeExitWork || movement.MovimentType == AppIdentifiers.idMovimentsTypeExitExtraHours)
                            {
                                ASPxComboBoxType3.Value = AppIdentifiers.idMovimentsTypeExitWork;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                            {
                                ASPxComboBoxType3.Value = AppIdentifiers.idMovimentsTypeEntryAfterBreak;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeExitForBreak)
                            {
                                ASPxComboBoxType3.Value = AppIdentifiers.idMovimentsTypeExitForBreak;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeTaskStart || movement.MovimentType == AppIdentifiers.idMovimentsTypeExitToExteriorWork)
                            {
                                ASPxComboBoxType3.Value = AppIdentifiers.idMovimentsTypeTaskStart;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeTaskStop || movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork)
                            {
                                ASPxComboBoxType3.Value = AppIdentifiers.idMovimentsTypeTaskStop;
                            }

                            this.ASPxCheckBoxManualyClassified3.Checked = movement.ManualyClassified;
                            this.ASPxCheckBoxIsTimeMoviment3.Checked = movement.IsTimeMoviment;
                            this.ASPxCheckBoxIsAccessMoviment3.Checked = movement.IsAccessMoviment;
                            this.ASPxCheckBoxIgnoreToBreakTime3.Checked = movement.IgnoreToBreakTime;
                            this.ASPxCheckBoxIsTelework3.Checked = movement.IsTelework;
                            // The zone comes straight from the movement. The zone combos were
                            // bound to AuxiliarTables.Zones on the first load and are not rebound
                            // on later refreshes.
                            this.ASPxComboBoxZones3.Value = movement.IdZones;

                            this.ASPxCheckBoxApprovedMoviment3.Checked = movement.Approved && movement.ApprovedBySuperior;
                            break;
                        case 3:
                            // Index 3 fills slot 4. Case 3 in the save switch reads this slot
                            // back, and ASPxButtonDelete4_Click passes 3 to delete it.
                            divMov4.Visible = true;

                            this.ASPxTimeEdit4.DateTime = movement.Date;
                            this.ASPxTextBoxJustification4.Text = movement.Justification;

                            this.ASPxTimeEdit4.Enabled = false;
                            this.ASPxTextBoxJustification4.Enabled = false;

                            // As written, no type id is named in two branches. For distinct ids,
                            // the order of the branches therefore does not change which combo
                            // value is set.
                            if (movement.MovimentType == AppIdentifiers.idMovimentsTypeAccessDenied || movement.MovimentType == AppIdentifiers.idMovimentsTypeAccessGranted)
                            {
                                //Keeps to respect code behind
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryExtraHours || movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryWork || movement.MovimentType == AppIdentifiers.idMovimentsTypeNotClassified)
                            {
                                ASPxComboBoxType4.Value = AppIdentifiers.idMovimentsTypeEntryWork;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeExitWork || movement.MovimentType == AppIdentifiers.idMovimentsTypeExitExtraHours)
                            {
                                ASPxComboBoxType4.Value = AppIdentifiers.idMovimentsTypeExitWork;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                            {
                                ASPxComboBoxType4.Value = AppIdentifiers.idMovimentsTypeEntryAfterBreak;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeExitForBreak)
                            {
                                ASPxComboBoxType4.Value = AppIdentifiers.idMovimentsTypeExitForBreak;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeTaskStart || movement.MovimentType == AppIdentifiers.idMovimentsTypeExitToExteriorWork)
                            {
                                ASPxComboBoxType4.Value = AppIdentifiers.idMovimentsTypeTaskStart;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeTaskStop || movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork)
                            {
                                ASPxComboBoxType4.Value = AppIdentifiers.idMovimentsTypeTaskStop;
                            }

                            // The manually-classified box shows the stored flag on every refresh.
                            // Because save does not copy it back, ticking it in slot 4 is undone
                            // by the reload after save.
                            this.ASPxCheckBoxManualyClassified4.Checked = movement.ManualyClassified;
                            this.ASPxCheckBoxIsTimeMoviment4.Checked = movement.IsTimeMoviment;
                            this.ASPxCheckBoxIsAccessMoviment4.Checked = movement.IsAccessMoviment;
                            this.ASPxCheckBoxIgnoreToBreakTime4.Checked = movement.IgnoreToBreakTime;
                            this.ASPxCheckBoxIsTelework4.Checked = movement.IsTelework;
                            this.ASPxComboBoxZones4.Value = movement.IdZones;

                            this.ASPxCheckBoxApprovedMoviment4.Checked = movement.Approved && movement.ApprovedBySuperior;
                            break;
                        case 4:
                            // Index 4 fills slot 5. A sixth element, if there is one, reaches case
                            // 5 on the next turn of the loop.
                            divMov5.Visible = true;

                            this.ASPxTimeEdit5.DateTime = movement.Date;
                            this.ASPxTextBoxJustification5.Text = movement.Justification;

                            this.ASPxTimeEdit5.Enabled = false;
                            this.ASPxTextBoxJustification5.Enabled = false;

                            // Types named in none of the seven branches leave ASPxComboBoxType5 as
                            // it was, just as the access branch does. Unlike access types, such a
                            // type is not restored on save, so the stale combo value is stored for
                            // it.
                            if (movement.MovimentType == AppIdentifiers.idMovimentsTypeAccessDenied || movement.MovimentType == AppIdentifiers.idMovimentsTypeAccessGranted)
                            {
                                //Keeps to respect code behind
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryExtraHours || movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryWork || movement.MovimentType == AppIdentifiers.idMovimentsTypeNotClassified)
                            {
                                ASPxComboBoxType5.Value = AppIdentifiers.idMovimentsTypeEntryWork;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeExitWork || movement.MovimentType == AppIdentifiers.idMovimentsTypeExitExtraHours)
                            {
                                ASPxComboBoxType5.Value = AppIdentifiers.idMovimentsTypeExitWork;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                            {
                                ASPxComboBoxType5.Value = AppIdentifiers.idMovimentsTypeEntryAfterBreak;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeExitForBreak)
                            {
                                ASPxComboBoxType5.Value = AppIdentifiers.idMovimentsTypeExitForBreak;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeTaskStart || movement.MovimentType == AppIdentifiers.idMovimentsTypeExitToExteriorWork)
                            {
                                ASPxComboBoxType5.Value = AppIdentifiers.idMovimentsTypeTaskStart;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeTaskStop || movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork)
                            {
                                ASPxComboBoxType5.Value = AppIdentifiers.idMovimentsTypeTaskStop;
                            }

                            this.ASPxCheckBoxManualyClassified5.Checked = movement.ManualyClassified;
                            this.ASPxCheckBoxIsTimeMoviment5.Checked = movement.IsTimeMoviment;
                            this.ASPxCheckBoxIsAccessMoviment5.Checked = movement.IsAccessMoviment;
                            this.ASPxCheckBoxIgnoreToBreakTime5.Checked = movement.IgnoreToBreakTime;
                            this.ASPxCheckBoxIsTelework5.Checked = movement.IsTelework;
                            this.ASPxComboBoxZones5.Value = movement.IdZones;

                            this.ASPxCheckBoxApprovedMoviment5.Checked = movement.Approved && movement.ApprovedBySuperior;
                            break;
                        case 5:
                            // Index 5 fills slot 6. Cases and list indexes start at 0 while the
                            // div and control suffixes start at 1.
                            divMov6.Visible = true;

                            this.ASPxTimeEdit6.DateTime = movement.Date;
                            this.ASPxTextBoxJustification6.Text = movement.Justification;

                            this.ASPxTimeEdit6.Enabled = false;
                            this.ASPxTextBoxJustification6.Enabled = false;

                            // Seven branches cover thirteen type ids. The first branch sets no
                            // value, and the other six set one of six combo values between them.
                            if (movement.MovimentType == AppIdentifiers.idMovimentsTypeAccessDenied || movement.MovimentType == AppIdentifiers.idMovimentsTypeAccessGranted)
                            {
                                //Keeps to respect code behind
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryExtraHours || movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryWork || movement.MovimentType == AppIdentifiers.idMovimentsTypeNotClassified)
                            {
                                ASPxComboBoxType6.Value = AppIdentifiers.idMovimentsTypeEntryWork;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeExitWork || movement.MovimentType == AppIdentifiers.idMovimentsTypeExitExtraHours)
                            {
                                ASPxComboBoxType6.Value = AppIdentifiers.idMovimentsTypeExitWork;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                            {
                                ASPxComboBoxType6.Value = AppIdentifiers.idMovimentsTypeEntryAfterBreak;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeExitForBreak)
                            {
                                ASPxComboBoxType6.Value = AppIdentifiers.idMovimentsTypeExitForBreak;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeTaskStart || movement.MovimentType == AppIdentifiers.idMovimentsTypeExitToExteriorWork)
                            {
                                ASPxComboBoxType6.Value = AppIdentifiers.idMovimentsTypeTaskStart;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeTaskStop || movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork)
                            {
                                ASPxComboBoxType6.Value = AppIdentifiers.idMovimentsTypeTaskStop;
                            }

                            this.ASPxCheckBoxManualyClassified6.Checked = movement.ManualyClassified;
                            this.ASPxCheckBoxIsTimeMoviment6.Checked = movement.IsTimeMoviment;
                            this.ASPxCheckBoxIsAccessMoviment6.Checked = movement.IsAccessMoviment;
                            this.ASPxCheckBoxIgnoreToBreakTime6.Checked = movement.IgnoreToBreakTime;
                            this.ASPxCheckBoxIsTelework6.Checked = movement.IsTelework;
                            this.ASPxComboBoxZones6.Value = movement.IdZones;

                            // Approval is shown for each slot independently. A tick in slot 6 says
                            // nothing about the movements in neighbouring slots.
                            this.ASPxCheckBoxApprovedMoviment6.Checked = movement.Approved && movement.ApprovedBySuperior;
                            break;
                        case 6:
                            // Index 6 fills slot 7. Save reads ASPxComboBoxType7 and the other
                            // suffix-7 controls back into this same list element in its case 6.
                            divMov7.Visible = true;

                            this.ASPxTimeEdit7.DateTime = movement.Date;
                            this.ASPxTextBoxJustification7.Text = movement.Justification;

                            this.ASPxTimeEdit7.Enabled = false;
                            this.ASPxTextBoxJustification7.Enabled = false;

                            // Any edit to the mapping below must be repeated in all twelve cases.
                            // Otherwise two slots holding the same stored type would show
                            // different combo values.
                            if (movement.MovimentType == AppIdentifiers.idMovimentsTypeAccessDenied || movement.MovimentType == AppIdentifiers.idMovimentsTypeAccessGranted)
                            {
                                //Keeps to respect code behind
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryExtraHours || movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryWork || movement.MovimentType == AppIdentifiers.idMovimentsTypeNotClassified)
                            {
                                ASPxComboBoxType7.Value = AppIdentifiers.idMovimentsTypeEntryWork;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeExitWork || movement.MovimentType == AppIdentifiers.idMovimentsTypeExitExtraHours)
                            {
                                ASPxComboBoxType7.Value = AppIdentifiers.idMovimentsTypeExitWork;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                            {
                                ASPxComboBoxType7.Value = AppIdentifiers.idMovimentsTypeEntryAfterBreak;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeExitForBreak)
                            {
                                ASPxComboBoxType7.Value = AppIdentifiers.idMovimentsTypeExitForBreak;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeTaskStart || movement.MovimentType == AppIdentifiers.idMovimentsTypeExitToExteriorWork)
                            {
                                ASPxComboBoxType7.Value = AppIdentifiers.idMovimentsTypeTaskStart;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeTaskStop || movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork)
                            {
                                ASPxComboBoxType7.Value = AppIdentifiers.idMovimentsTypeTaskStop;
                            }

                            this.ASPxCheckBoxManualyClassified7.Checked = movement.ManualyClassified;
                            this.ASPxCheckBoxIsTimeMoviment7.Checked = movement.IsTimeMoviment;
                            this.ASPxCheckBoxIsAccessMoviment7.Checked = movement.IsAccessMoviment;
                            this.ASPxCheckBoxIgnoreToBreakTime7.Checked = movement.IgnoreToBreakTime;
                            this.ASPxCheckBoxIsTelework7.Checked = movement.IsTelework;
                            this.ASPxComboBoxZones7.Value = movement.IdZones;

                            this.ASPxCheckBoxApprovedMoviment7.Checked = movement.Approved && movement.ApprovedBySuperior;
                            break;
                        case 7:
                            // Index 7 fills slot 8. A list of eight elements leaves slots 9 to 12
                            // hidden.
                            divMov8.Visible = true;

                            this.ASPxTimeEdit8.DateTime = movement.Date;
                            this.ASPxTextBoxJustification8.Text = movement.Justification;

                            this.ASPxTimeEdit8.Enabled = false;
                            this.ASPxTextBoxJustification8.Enabled = false;

                            // For slot 8, as for every slot, an access-granted or access-denied
                            // movement is shown with whatever type the combo already held. The
                            // true type is kept by the restore check in save.
                            if (movement.MovimentType == AppIdentifiers.idMovimentsTypeAccessDenied || movement.MovimentType == AppIdentifiers.idMovimentsTypeAccessGranted)
                            {
                                //Keeps to respect code behind
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryExtraHours || movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryWork || movement.MovimentType == AppIdentifiers.idMovimentsTypeNotClassified)
                            {
                                ASPxComboBoxType8.Value = AppIdentifiers.idMovimentsTypeEntryWork;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeExitWork || movement.MovimentType == AppIdentifiers.idMovimentsTypeExitExtraHours)
                            {
                                ASPxComboBoxType8.Value = AppIdentifiers.idMovimentsTypeExitWork;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                            {
                                ASPxComboBoxType8.Value = AppIdentifiers.idMovimentsTypeEntryAfterBreak;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeExitForBreak)
                            {
                                ASPxComboBoxType8.Value = AppIdentifiers.idMovimentsTypeExitForBreak;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeTaskStart || movement.MovimentType == AppIdentifiers.idMovimentsTypeExitToExteriorWork)
                            {
                                ASPxComboBoxType8.Value = AppIdentifiers.idMovimentsTypeTaskStart;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeTaskStop || movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork)
                            {
                                ASPxComboBoxType8.Value = AppIdentifiers.idMovimentsTypeTaskStop;
                            }

                            this.ASPxCheckBoxManualyClassified8.Checked = movement.ManualyClassified;
                            this.ASPxCheckBoxIsTimeMoviment8.Checked = movement.IsTimeMoviment;
                            this.ASPxCheckBoxIsAccessMoviment8.Checked = movement.IsAccessMoviment;
                            this.ASPxCheckBoxIgnoreToBreakTime8.Checked = movement.IgnoreToBreakTime;
                            this.ASPxCheckBoxIsTelework8.Checked = movement.IsTelework;
                            this.ASPxComboBoxZones8.Value = movement.IdZones;

                            this.ASPxCheckBoxApprovedMoviment8.Checked = movement.Approved && movement.ApprovedBySuperior;
                            break;
                        case 8:
                            // Index 8 fills slot 9. Case 8 in the save switch writes this slot's
                            // combo, four flags and zone back into the same element.
                            divMov9.Visible = true;

                            this.ASPxTimeEdit9.DateTime = movement.Date;
                            this.ASPxTextBoxJustification9.Text = movement.Justification;

                            this.ASPxTimeEdit9.Enabled = false;
                            this.ASPxTextBoxJustification9.Enabled = false;

                            if (movement.MovimentType == AppIdentifiers.idMovimentsTypeAccessDenied || movement.MovimentType == AppIdentifiers.idMovimentsTypeAccessGranted)
                            {
                                //Keeps to respect code behind
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryExtraHours || movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryWork || movement.MovimentType == AppIdentifiers.idMovimentsTypeNotClassified)
                            {
                                ASPxComboBoxType9.Value = AppIdentifiers.idMovimentsTypeEntryWork;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeExitWork || movement.MovimentType == AppIdentifiers.idMovimentsTypeExitExtraHours)
                            {
                                ASPxComboBoxType9.Value = AppIdentifiers.idMovimentsTypeExitWork;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                            {
                                ASPxComboBoxType9.Value = AppIdentifiers.idMovimentsTypeEntryAfterBreak;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeExitForBreak)
                            {
                                ASPxComboBoxType9.Value = AppIdentifiers.idMovimentsTypeExitForBreak;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeTaskStart || movement.MovimentType == AppIdentifiers.idMovimentsTypeExitToExteriorWork)
                            {
                                ASPxComboBoxType9.Value = AppIdentifiers.idMovimentsTypeTaskStart;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeTaskStop || movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork)
                            {
                                ASPxComboBoxType9.Value = AppIdentifiers.idMovimentsTypeTaskStop;
                            }

                            this.ASPxCheckBoxManualyClassified9.Checked = movement.ManualyClassified;
                            this.ASPxCheckBoxIsTimeMoviment9.Checked = movement.IsTimeMoviment;
                            this.ASPxCheckBoxIsAccessMoviment9.Checked = movement.IsAccessMoviment;
                            this.ASPxCheckBoxIgnoreToBreakTime9.Checked = movement.IgnoreToBreakTime;
                            this.ASPxCheckBoxIsTelework9.Checked = movement.IsTelework;
                            // As in the other slots, the stored zone id is assigned even when it
                            // is empty. Save later reads the zone back with GetGuid() and no
                            // fallback id.
                            this.ASPxComboBoxZones9.Value = movement.IdZones;

                            this.ASPxCheckBoxApprovedMoviment9.Checked = movement.Approved && movement.ApprovedBySuperior;
                            break;
                        case 9:
                            // Index 9 fills slot 10, the first slot with a two-digit suffix. Its
                            // controls end in 10, and its delete handler passes 9.
                            divMov10.Visible = true;

                            this.ASPxTimeEdit10.DateTime = movement.Date;
                            this.ASPxTextBoxJustification10.Text = movement.Justification;

                            this.ASPxTimeEdit10.Enabled = false;
                            // The justification of slot 10 is locked like all the others. Save
                            // never reads ASPxTextBoxJustification10.
                            this.ASPxTextBoxJustification10.Enabled = false;

                            if (movement.MovimentType == AppIdentifiers.idMovimentsTypeAccessDenied || movement.MovimentType == AppIdentifiers.idMovimentsTypeAccessGranted)
                            {
                                //Keeps to respect code behind
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryExtraHours || movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryWork || movement.MovimentType == AppIdentifiers.idMovimentsTypeNotClassified)
                            {
                                ASPxComboBoxType10.Value = AppIdentifiers.idMovimentsTypeEntryWork;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeExitWork || movement.MovimentType == AppIdentifiers.idMovimentsTypeExitExtraHours)
                            {
                                ASPxComboBoxType10.Value = AppIdentifiers.idMovimentsTypeExitWork;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                            {
                                ASPxComboBoxType10.Value = AppIdentifiers.idMovimentsTypeEntryAfterBreak;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeExitForBreak)
                            {
                                ASPxComboBoxType10.Value = AppIdentifiers.idMovimentsTypeExitForBreak;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeTaskStart || movement.MovimentType == AppIdentifiers.idMovimentsTypeExitToExteriorWork)
                            {
                                ASPxComboBoxType10.Value = AppIdentifiers.idMovimentsTypeTaskStart;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeTaskStop || movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork)
                            {
                                ASPxComboBoxType10.Value = AppIdentifiers.idMovimentsTypeTaskStop;
                            }

                            this.ASPxCheckBoxManualyClassified10.Checked = movement.ManualyClassified;
                            this.ASPxCheckBoxIsTimeMoviment10.Checked = movement.IsTimeMoviment;
                            this.ASPxCheckBoxIsAccessMoviment10.Checked = movement.IsAccessMoviment;
                            this.ASPxCheckBoxIgnoreToBreakTime10.Checked = movement.IgnoreToBreakTime;
                            this.ASPxCheckBoxIsTelework10.Checked = movement.IsTelework;
                            this.ASPxComboBoxZones10.Value = movement.IdZones;

                            this.ASPxCheckBoxApprovedMoviment10.Checked = movement.Approved && movement.ApprovedBySuperior;
                            break;
                        case 10:
                            // Index 10 fills slot 11. Delete button 11 passes 10 to
                            // DeleteMoviment.
                            divMov11.Visible = true;

                            this.ASPxTimeEdit11.DateTime = movement.Date;
                            this.ASPxTextBoxJustification11.Text = movement.Justification;

                            this.ASPxTimeEdit11.Enabled = false;
                            this.ASPxTextBoxJustification11.Enabled = false;

                            if (movement.MovimentType == AppIdentifiers.idMovimentsTypeAccessDenied || movement.MovimentType == AppIdentifiers.idMovimentsTypeAccessGranted)
                            {
                                //Keeps to respect code behind
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryExtraHours || movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryWork || movement.MovimentType == AppIdentifiers.idMovimentsTypeNotClassified)
                            {
                                ASPxComboBoxType11.Value = AppIdentifiers.idMovimentsTypeEntryWork;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeExitWork || movement.MovimentType == AppIdentifiers.idMovimentsTypeExitExtraHours)
                            {
                                ASPxComboBoxType11.Value = AppIdentifiers.idMovimentsTypeExitWork;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                            {
                                ASPxComboBoxType11.Value = AppIdentifiers.idMovimentsTypeEntryAfterBreak;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeExitForBreak)
                            {
                                ASPxComboBoxType11.Value = AppIdentifiers.idMovimentsTypeExitForBreak;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeTaskStart || movement.MovimentType == AppIdentifiers.idMovimentsTypeExitToExteriorWork)
                            {
                                ASPxComboBoxType11.Value = AppIdentifiers.idMovimentsTypeTaskStart;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeTaskStop || movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork)
                            {
                                ASPxComboBoxType11.Value = AppIdentifiers.idMovimentsTypeTaskStop;
                            }

                            // The manually-classified flag of slot 11 is loaded for display only,
                            // as in every other slot.
                            this.ASPxCheckBoxManualyClassified11.Checked = movement.ManualyClassified;
                            this.ASPxCheckBoxIsTimeMoviment11.Checked = movement.IsTimeMoviment;
                            this.ASPxCheckBoxIsAccessMoviment11.Checked = movement.IsAccessMoviment;
                            this.ASPxCheckBoxIgnoreToBreakTime11.Checked = movement.IgnoreToBreakTime;
                            this.ASPxCheckBoxIsTelework11.Checked = movement.IsTelework;
                            this.ASPxComboBoxZones11.Value = movement.IdZones;

                            this.ASPxCheckBoxApprovedMoviment11.Checked = movement.Approved && movement.ApprovedBySuperior;
                            break;
                        case 11:
                            // This is the last slot. An element at index 12 or later gets no slot
                            // and no delete button, so no click on this page can flag it as
                            // ignored.
                            divMov12.Visible = true;

                            this.ASPxTimeEdit12.DateTime = movement.Date;
                            this.ASPxTextBoxJustification12.Text = movement.Justification;

                            this.ASPxTimeEdit12.Enabled = false;
                            this.ASPxTextBoxJustification12.Enabled = false;

                            if (movement.MovimentType == AppIdentifiers.idMovimentsTypeAccessDenied || movement.MovimentType == AppIdentifiers.idMovimentsTypeAccessGranted)
                            {
                                //Keeps to respect code behind
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryExtraHours || movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryWork || movement.MovimentType == AppIdentifiers.idMovimentsTypeNotClassified)
                            {
                                ASPxComboBoxType12.Value = AppIdentifiers.idMovimentsTypeEntryWork;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeExitWork || movement.MovimentType == AppIdentifiers.idMovimentsTypeExitExtraHours)
                            {
                                ASPxComboBoxType12.Value = AppIdentifiers.idMovimentsTypeExitWork;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                            {
                                ASPxComboBoxType12.Value = AppIdentifiers.idMovimentsTypeEntryAfterBreak;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeExitForBreak)
                            {
                                ASPxComboBoxType12.Value = AppIdentifiers.idMovimentsTypeExitForBreak;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeTaskStart || movement.MovimentType == AppIdentifiers.idMovimentsTypeExitToExteriorWork)
                            {
                                ASPxComboBoxType12.Value = AppIdentifiers.idMovimentsTypeTaskStart;
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeTaskStop || movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork)
                            {
                                ASPxComboBoxType12.Value = AppIdentifiers.idMovimentsTypeTaskStop;
                            }

                            this.ASPxCheckBoxManualyClassified12.Checked = movement.ManualyClassified;
                            this.ASPxCheckBoxIsTimeMoviment12.Checked = movement.IsTimeMoviment;
                            this.ASPxCheckBoxIsAccessMoviment12.Checked = movement.IsAccessMoviment;
                            this.ASPxCheckBoxIgnoreToBreakTime12.Checked = movement.IgnoreToBreakTime;
                            this.ASPxCheckBoxIsTelework12.Checked = movement.IsTelework;
                            this.ASPxComboBoxZones12.Value = movement.IdZones;

                            // The approval tick of slot 12 follows the same Approved and
                            // ApprovedBySuperior rule as the other eleven slots.
                            this.ASPxCheckBoxApprovedMoviment12.Checked = movement.Approved && movement.ApprovedBySuperior;
                            // After the last case the loop goes on for any further elements, but
                            // with no matching case they change nothing on the page.
                            break;
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Kept in session under a fixed key, so the list survives postbacks and still matches the
        /// slots rendered by the last RefreshData. Two tabs of this page in one session share the
        /// same list.
        /// </summary>
        public List<MovementDto> PanelEditMovimentsList
        {
            // Both accessors use the literal key "PanelEditMovimentsList". Changing one string
            // without the other would make reads and writes use different session entries.
            get { return GetSessionValue<List<MovementDto>>("PanelEditMovimentsList"); }
            set { SetSessionValue("PanelEditMovimentsList", value); }
        }

        /// <summary>
        /// Called by RefreshData before slots are refilled, so that hidden or newly empty slots
        /// never show an approval.
        /// </summary>
        private void ResetApprovedMovementCheckboxes()
        {
            // Only the approval boxes are reset. The other controls of an unused slot keep their
            // earlier values, but they stay inside a hidden div until RefreshData fills them
            // again.
            this.ASPxCheckBoxApprovedMoviment1.Checked = false;
            this.ASPxCheckBoxApprovedMoviment2.Checked = false;
            this.ASPxCheckBoxApprovedMoviment3.Checked = false;
            this.ASPxCheckBoxApprovedMoviment4.Checked = false;
            this.ASPxCheckBoxApprovedMoviment5.Checked = false;
            this.ASPxCheckBoxApprovedMoviment6.Checked = false;
            this.ASPxCheckBoxApprovedMoviment7.Checked = false;
            this.ASPxCheckBoxApprovedMoviment8.Checked = false;
            this.ASPxCheckBoxApprovedMoviment9.Checked = false;
            this.ASPxCheckBoxApprovedMoviment10.Checked = false;
            this.ASPxCheckBoxApprovedMoviment11.Checked = false;
            this.ASPxCheckBoxApprovedMoviment12.Checked = false;
        }

        /// <summary>
        /// Runs once per first GET. It empties the session list and binds the combos. It also fills
        /// the employee labels and the date editor from the panel's employee and date.
        /// </summary>
        private void loadInitialData()
        {
            #region Initialize
            // Starting from an empty list means a save or delete that reaches the server before
            // RefreshData runs has nothing to index into.
            PanelEditMovimentsList = new List<MovementDto>();
            #endregion

            #region Fill combobox
            // This collects the type ids the combos may offer in the current mode. It is only used
            // as the filter for AuxiliarTables.MovimentTypes below.
            List<Guid> guids = new List<Guid>();
            // In task mode only task start and stop are offered, and the access-movements filter
            // is hidden because it does not apply. Otherwise the four work and break types are
            // offered.
            if (this.EditTask)
            {
                // There are two items in task mode. SelectedIndex 0 below is whichever of the two
                // comes first in AuxiliarTables.MovimentTypes.
                guids.Add(AppIdentifiers.idMovimentsTypeTaskStart);
                guids.Add(AppIdentifiers.idMovimentsTypeTaskStop);
                // Hiding the box does not change its Checked value. RefreshData still passes its
                // negation to GetList in task mode.
                ASPxCheckBoxAccessMovements.Visible = false;
            }
            else
            {
                // Four items are offered outside task mode, and task start and stop are not among
                // them. RefreshData still maps the exterior-work types to those two ids, and save
                // then puts back the stored type for them.
                guids.Add(AppIdentifiers.idMovimentsTypeEntryWork);
                guids.Add(AppIdentifiers.idMovimentsTypeExitForBreak);
                guids.Add(AppIdentifiers.idMovimentsTypeEntryAfterBreak);
                guids.Add(AppIdentifiers.idMovimentsTypeExitWork);
            }

            // One filtered list is shared as the data source of all twelve type combos. Order
            // follows AuxiliarTables.MovimentTypes, not the order the ids were added.
            var list = AuxiliarTables.MovimentTypes.Where(m => guids.Contains(m.IdMovimentsType)).ToList();

            // The same filtered list is bound to all twelve type combos. Nothing in this page
            // changes it after the bind.
            this.ASPxComboBoxType1.DataSource = list;
            this.ASPxComboBoxType1.DataBind();
            // Index 0 is the default shown for any slot whose movement type matches no branch in
            // RefreshData.
            this.ASPxComboBoxType1.SelectedIndex = 0;

            this.ASPxComboBoxType2.DataSource = list;
            this.ASPxComboBoxType2.DataBind();
            this.ASPxComboBoxType2.SelectedIndex = 0;

            this.ASPxComboBoxType3.DataSource = list;
            this.ASPxComboBoxType3.DataBind();
            this.ASPxComboBoxType3.SelectedIndex = 0;

            this.ASPxComboBoxType4.DataSource = list;
            this.ASPxComboBoxType4.DataBind();
            this.ASPxComboBoxType4.SelectedIndex = 0;

            this.ASPxComboBoxType5.DataSource = list;
            this.ASPxComboBoxType5.DataBind();
            this.ASPxComboBoxType5.SelectedIndex = 0;

            this.ASPxComboBoxType6.DataSource = list;
            this.ASPxComboBoxType6.DataBind();
            this.ASPxComboBoxType6.SelectedIndex = 0;

            this.ASPxComboBoxType7.DataSource = list;
            this.ASPxComboBoxType7.DataBind();
            this.ASPxComboBoxType7.SelectedIndex = 0;

            this.ASPxComboBoxType8.DataSource = list;
            this.ASPxComboBoxType8.DataBind();
            this.ASPxComboBoxType8.SelectedIndex = 0;

            this.ASPxComboBoxType9.DataSource = list;
            this.ASPxComboBoxType9.DataBind();
            this.ASPxComboBoxType9.SelectedIndex = 0;

            this.ASPxComboBoxType10.DataSource = list;
            this.ASPxComboBoxType10.DataBind();
            this.ASPxComboBoxType10.SelectedIndex = 0;

            this.ASPxComboBoxType11.DataSource = list;
            this.ASPxComboBoxType11.DataBind();
            this.ASPxComboBoxType11.SelectedIndex = 0;

            this.ASPxComboBoxType12.DataSource = list;
            this.ASPxComboBoxType12.DataBind();
            // The twelfth combo completes the set. A new slot would need its own data-source, bind
            // and index lines here as well.
            this.ASPxComboBoxType12.SelectedIndex = 0;

            #region Combobox Zones
            // Items are cleared before each bind so the zones are not appended twice to a combo
            // that already holds items.
            this.ASPxComboBoxZones1.Items.Clear();
            // AuxiliarTables.Zones is bound with no filter, so every zone combo offers the same
            // zones in the same order.
            this.ASPxComboBoxZones1.DataSource = AuxiliarTables.Zones;
            this.ASPxComboBoxZones1.DataBind();

            this.ASPxComboBoxZones2.Items.Clear();
            this.ASPxComboBoxZones2.DataSource = AuxiliarTables.Zones;
            this.ASPxComboBoxZones2.DataBind();

            this.ASPxComboBoxZones3.Items.Clear();
            this.ASPxComboBoxZones3.DataSource = AuxiliarTables.Zones;
            this.ASPxComboBoxZones3.DataBind();

            this.ASPxComboBoxZones4.Items.Clear();
            this.ASPxComboBoxZones4.DataSource = AuxiliarTables.Zones;
            this.ASPxComboBoxZones4.DataBind();

            this.ASPxComboBoxZones5.Items.Clear();
            this.ASPxComboBoxZones5.DataSource = AuxiliarTables.Zones;
            this.ASPxComboBoxZones5.DataBind();

            this.ASPxComboBoxZones6.Items.Clear();
            this.ASPxComboBoxZones6.DataSource = AuxiliarTables.Zones;
            this.ASPxComboBoxZones6.DataBind();

            this.ASPxComboBoxZones7.Items.Clear();
            this.ASPxComboBoxZones7.DataSource = AuxiliarTables.Zones;
            this.ASPxComboBoxZones7.DataBind();

            this.ASPxComboBoxZones8.Items.Clear();
            this.ASPxComboBoxZones8.DataSource = AuxiliarTables.Zones;
            this.ASPxComboBoxZones8.DataBind();

            this.ASPxComboBoxZones9.Items.Clear();
            this.ASPxComboBoxZones9.DataSource = AuxiliarTables.Zones;
            this.ASPxComboBoxZones9.DataBind();

            this.ASPxComboBoxZones10.Items.Clear();
            this.ASPxComboBoxZones10.DataSource = AuxiliarTables.Zones;
            this.ASPxComboBoxZones10.DataBind();

            this.ASPxComboBoxZones11.Items.Clear();
            this.ASPxComboBoxZones11.DataSource = AuxiliarTables.Zones;
            this.ASPxComboBoxZones11.DataBind();

            this.ASPxComboBoxZones12.Items.Clear();
            this.ASPxComboBoxZones12.DataSource = AuxiliarTables.Zones;
            this.ASPxComboBoxZones12.DataBind();
            #endregion

            #region Hide divs
            // RefreshData hides these again. This copy covers the case where no employee is set
            // and RefreshData shows nothing.
            divMov1.Visible = false;
            // RefreshData runs right after this method in Page_Load and hides the same twelve divs
            // again.
            divMov2.Visible = false;
            divMov3.Visible = false;
            divMov4.Visible = false;
            divMov5.Visible = false;
            divMov6.Visible = false;
            divMov7.Visible = false;
            divMov8.Visible = false;
            divMov9.Visible = false;
            divMov10.Visible = false;
            divMov11.Visible = false;
            divMov12.Visible = false;
            #endregion
            #endregion

            #region Employee data
            // With no employee, the name and number labels keep their markup text, and only the
            // date editor below is set.
            if (IdEmployeeToPanel != Guid.Empty)
            {
                // If the employee is missing from the cached table, the name and number labels
                // keep their markup text.
                var employee = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == IdEmployeeToPanel);
                if (employee != null)
                {
                    this.ASPxLabelName.Text = employee.Name;
                    // The number label is filled through ToString on the employee's Number value.
                    this.ASPxLabelNumber.Text = employee.Number.ToString();
                }
            }
            #endregion

            #region Date
            // The date editor starts at the panel date. Changing it fires
            // ASPxDateEdit_DateChanged, which moves the panel date.
            ASPxDateEdit.Date = DateMovimentToPanel;
            #endregion
        }

        /// <summary>
        /// Sets every caption from the localized resources on each request. It also hides delete
        /// buttons for users without the delete function.
        /// </summary>
        private void LoadLanguageResources()
        {
            #region Set data
            textMoviments = Localization.Resx.Movements;
            // The colon is added in code. A resource value "Name" is shown as "Name:", while the
            // delete and approval captions get no colon.
            ASPxLabelNumberText.Text = Localization.Resx.Number + ":";
            ASPxLabelNameText.Text = Localization.Resx.Name + ":";
            ASPxLabelDateText.Text = Localization.Resx.Date + ":";

            // Each slot gets the same four captions. A delete button receives its text even when
            // the permission check below hides it.
            ASPxLabelType1.Text = Localization.Resx.Type + ":";
            ASPxLabelTime1.Text = Localization.Resx.Hour + ":";
            ASPxLabelJustification1.Text = Localization.Resx.Justification + ":";
            ASPxButtonDelete1.Text = Localization.Resx.Delete;

            ASPxLabelType2.Text = Localization.Resx.Type + ":";
            ASPxLabelTime2.Text = Localization.Resx.Hour + ":";
            ASPxLabelJustification2.Text = Localization.Resx.Justification + ":";
            ASPxButtonDelete2.Text = Localization.Resx.Delete;

            ASPxLabelType3.Text = Localization.Resx.Type + ":";
            ASPxLabelTime3.Text = Localization.Resx.Hour + ":";
            ASPxLabelJustification3.Text = Localization.Resx.Justification + ":";
            ASPxButtonDelete3.Text = Localization.Resx.Delete;

            ASPxLabelType4.Text = Localization.Resx.Type + ":";
            ASPxLabelTime4.Text = Localization.Resx.Hour + ":";
            ASPxLabelJustification4.Text = Localization.Resx.Justification + ":";
            ASPxButtonDelete4.Text = Localization.Resx.Delete;

            ASPxLabelType5.Text = Localization.Resx.Type + ":";
            ASPxLabelTime5.Text = Localization.Resx.Hour + ":";
            ASPxLabelJustification5.Text = Localization.Resx.Justification + ":";
            ASPxButtonDelete5.Text = Localization.Resx.Delete;

            ASPxLabelType6.Text = Localization.Resx.Type + ":";
            ASPxLabelTime6.Text = Localization.Resx.Hour + ":";
            ASPxLabelJustification6.Text = Localization.Resx.Justification + ":";
            ASPxButtonDelete6.Text = Localization.Resx.Delete;

            ASPxLabelType7.Text = Localization.Resx.Type + ":";
            ASPxLabelTime7.Text = Localization.Resx.Hour + ":";
            ASPxLabelJustification7.Text = Localization.Resx.Justification + ":";
            ASPxButtonDelete7.Text = Localization.Resx.Delete;

            ASPxLabelType8.Text = Localization.Resx.Type + ":";
            ASPxLabelTime8.Text = Localization.Resx.Hour + ":";
            ASPxLabelJustification8.Text = Localization.Resx.Justification + ":";
            ASPxButtonDelete8.Text = Localization.Resx.Delete;

            ASPxLabelType9.Text = Localization.Resx.Type + ":";
            ASPxLabelTime9.Text = Localization.Resx.Hour + ":";
            ASPxLabelJustification9.Text = Localization.Resx.Justification + ":";
            ASPxButtonDelete9.Text = Localization.Resx.Delete;

            ASPxLabelType10.Text = Localization.Resx.Type + ":";
            ASPxLabelTime10.Text = Localization.Resx.Hour + ":";
            ASPxLabelJustification10.Text = Localization.Resx.Justification + ":";
            ASPxButtonDelete10.Text = Localization.Resx.Delete;

            ASPxLabelType11.Text = Localization.Resx.Type + ":";
            ASPxLabelTime11.Text = Localization.Resx.Hour + ":";
            ASPxLabelJustification11.Text = Localization.Resx.Justification + ":";
            ASPxButtonDelete11.Text = Localization.Resx.Delete;

            ASPxLabelType12.Text = Localization.Resx.Type + ":";
            ASPxLabelTime12.Text = Localization.Resx.Hour + ":";
            ASPxLabelJustification12.Text = Localization.Resx.Justification + ":";
            ASPxButtonDelete12.Text = Localization.Resx.Delete;

            // The approval boxes carry their caption as the box's own text rather than in a
            // separate label.
            ASPxCheckBoxApprovedMoviment1.Text = Localization.Resx.Approved;
            ASPxCheckBoxApprovedMoviment2.Text = Localization.Resx.Approved;
            ASPxCheckBoxApprovedMoviment3.Text = Localization.Resx.Approved;
            ASPxCheckBoxApprovedMoviment4.Text = Localization.Resx.Approved;
            ASPxCheckBoxApprovedMoviment5.Text = Localization.Resx.Approved;
            ASPxCheckBoxApprovedMoviment6.Text = Localization.Resx.Approved;
            ASPxCheckBoxApprovedMoviment7.Text = Localization.Resx.Approved;
            ASPxCheckBoxApprovedMoviment8.Text = Localization.Resx.Approved;
            ASPxCheckBoxApprovedMoviment9.Text = Localization.Resx.Approved;
            ASPxCheckBoxApprovedMoviment10.Text = Localization.Resx.Approved;
            ASPxCheckBoxApprovedMoviment11.Text = Localization.Resx.Approved;
            ASPxCheckBoxApprovedMoviment12.Text = Localization.Resx.Approved;

            // These are the captions of the three page-level buttons, which are not tied to any
            // slot.
            ASPxButtonNew.Text = Localization.Resx.New;
            ASPxButtonConsult.Text = Localization.Resx.Consult;
            ButtonSave.Text = Localization.Resx.Save;
            #endregion

            #region Hide
            // Without the delete function, all twelve delete buttons are hidden. The check repeats
            // on every request because this method runs every time.
            if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalMovimentsUpdateDeleteMoviment))
            {
                // This only hides the buttons. No line in this page sets Visible back to true, so
                // a button that is shown depends on the markup default.
                ASPxButtonDelete1.Visible=false;
                ASPxButtonDelete2.Visible = false;
                ASPxButtonDelete3.Visible = false;
                ASPxButtonDelete4.Visible = false;
                ASPxButtonDelete5.Visible = false;
                ASPxButtonDelete6.Visible = false;
                ASPxButtonDelete7.Visible = false;
                ASPxButtonDelete8.Visible = false;
                ASPxButtonDelete9.Visible = false;
                ASPxButtonDelete10.Visible = false;
                ASPxButtonDelete11.Visible = false;
                ASPxButtonDelete12.Visible = false;
            }
            #endregion
        }

        /// <summary>
        /// Writes the type, flags and zone from every slot into the session list and stores each
        /// movement. It then may mark a handled exception, optionally recalculates the day, and
        /// reloads.
        /// </summary>
        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            // With no employee chosen, nothing is saved and no message is shown.
            if (IdEmployeeToPanel != Guid.Empty)
            {
                // The lock check comes before any write, so a locked day gets no partial update.
                // It uses the panel date, not each movement's own date.
                if (Core.CheckIfDayIsLocked(null, IdEmployeeToPanel, DateMovimentToPanel))
                {
                    // The same warning text is used by DeleteMoviment when the movement's day is
                    // locked.
                    ShowAlertBox(Localization.Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning");
                    return;
                }

                // Loops over the full session list, not just the twelve shown. Elements past the
                // twelfth skip the switch and are updated unchanged.
                for (var i = 0; i < PanelEditMovimentsList.Count; i++)
                {
                    var movement = PanelEditMovimentsList[i];
                    // originalType is taken before the switch overwrites MovimentType, and the
                    // restore check after the switch compares against it. Example: an
                    // access-granted movement in slot 1 first gets the combo's value in case 0 and
                    // is then set back to access granted.
                    var originalType = movement.MovimentType;

                    // The same index-to-slot rule as in RefreshData applies: case 0 reads the slot
                    // 1 controls. Adding a slot means one more case here.
                    switch (i)
                    {
                        case 0:
                            // An empty type combo falls back to entry to work, so a movement is
                            // never saved with no type. The zone read below has no fallback.
                            movement.MovimentType = this.ASPxComboBoxType1.Value.GetGuid(AppIdentifiers.idMovimentsTypeEntryWork);
                            // The flag is read from Checked even when Page_Load disabled the box
                            // because the change-parameters function is missing.
                            movement.IsTimeMoviment = this.ASPxCheckBoxIsTimeMoviment1.Checked;
                            movement.IsAccessMoviment = this.ASPxCheckBoxIsAccessMoviment1.Checked;
                            movement.IgnoreToBreakTime = this.ASPxCheckBoxIgnoreToBreakTime1.Checked;
                            movement.IsTelework = this.ASPxCheckBoxIsTelework1.Checked;
                            movement.IdZones = this.ASPxComboBoxZones1.Value.GetGuid();
                            break;
                        case 1:
                            // Cases 1 to 11 repeat case 0 with the control suffix i + 1, and each
                            // ends with break.
                            movement.MovimentType = this.ASPxComboBoxType2.Value.GetGuid(AppIdentifiers.idMovimentsTypeEntryWork);
                            movement.IsTimeMoviment = this.ASPxCheckBoxIsTimeMoviment2.Checked;
                            movement.IsAccessMoviment = this.ASPxCheckBoxIsAccessMoviment2.Checked;
                            movement.IgnoreToBreakTime = this.ASPxCheckBoxIgnoreToBreakTime2.Checked;
                            movement.IsTelework = this.ASPxCheckBoxIsTelework2.Checked;
                            movement.IdZones = this.ASPxComboBoxZones2.Value.GetGuid();
                            break;
                        case 2:
                            movement.MovimentType = this.ASPxComboBoxType3.Value.GetGuid(AppIdentifiers.idMovimentsTypeEntryWork);
                            movement.IsTimeMoviment = this.ASPxCheckBoxIsTimeMoviment3.Checked;
                            movement.IsAccessMoviment = this.ASPxCheckBoxIsAccessMoviment3.Checked;
                            movement.IgnoreToBreakTime = this.ASPxCheckBoxIgnoreToBreakTime3.Checked;
                            movement.IsTelework = this.ASPxCheckBoxIsTelework3.Checked;
                            movement.IdZones = this.ASPxComboBoxZones3.Value.GetGuid();
                            break;
                        case 3:
                            movement.MovimentType = this.ASPxComboBoxType4.Value.GetGuid(AppIdentifiers.idMovimentsTypeEntryWork);
                            movement.IsTimeMoviment = this.ASPxCheckBoxIsTimeMoviment4.Checked;
                            movement.IsAccessMoviment = this.ASPxCheckBoxIsAccessMoviment4.Checked;
                            movement.IgnoreToBreakTime = this.ASPxCheckBoxIgnoreToBreakTime4.Checked;
                            movement.IsTelework = this.ASPxCheckBoxIsTelework4.Checked;
                            movement.IdZones = this.ASPxComboBoxZones4.Value.GetGuid();
                            break;
                        case 4:
                            movement.MovimentType = this.ASPxComboBoxType5.Value.GetGuid(AppIdentifiers.idMovimentsTypeEntryWork);
                            movement.IsTimeMoviment = this.ASPxCheckBoxIsTimeMoviment5.Checked;
                            movement.IsAccessMoviment = this.ASPxCheckBoxIsAccessMoviment5.Checked;
                            movement.IgnoreToBreakTime = this.ASPxCheckBoxIgnoreToBreakTime5.Checked;
                            movement.IsTelework = this.ASPxCheckBoxIsTelework5.Checked;
                            movement.IdZones = this.ASPxComboBoxZones5.Value.GetGuid();
                            break;
                        case 5:
                            movement.MovimentType = this.ASPxComboBoxType6.Value.GetGuid(AppIdentifiers.idMovimentsTypeEntryWork);
                            movement.IsTimeMoviment = this.ASPxCheckBoxIsTimeMoviment6.Checked;
                            movement.IsAccessMoviment = this.ASPxCheckBoxIsAccessMoviment6.Checked;
                            movement.IgnoreToBreakTime = this.ASPxCheckBoxIgnoreToBreakTime6.Checked;
                            movement.IsTelework = this.ASPxCheckBoxIsTelework6.Checked;
                            movement.IdZones = this.ASPxComboBoxZones6.Value.GetGuid();
                            break;
                        case 6:
                            movement.MovimentType = this.ASPxComboBoxType7.Value.GetGuid(AppIdentifiers.idMovimentsTypeEntryWork);
                            movement.IsTimeMoviment = this.ASPxCheckBoxIsTimeMoviment7.Checked;
                            movement.IsAccessMoviment = this.ASPxCheckBoxIsAccessMoviment7.Checked;
                            movement.IgnoreToBreakTime = this.ASPxCheckBoxIgnoreToBreakTime7.Checked;
                            movement.IsTelework = this.ASPxCheckBoxIsTelework7.Checked;
                            movement.IdZones = this.ASPxComboBoxZones7.Value.GetGuid();
                            break;
                        case 7:
                            movement.MovimentType = this.ASPxComboBoxType8.Value.GetGuid(AppIdentifiers.idMovimentsTypeEntryWork);
                            movement.IsTimeMoviment = this.ASPxCheckBoxIsTimeMoviment8.Checked;
                            movement.IsAccessMoviment = this.ASPxCheckBoxIsAccessMoviment8.Checked;
                            movement.IgnoreToBreakTime = this.ASPxCheckBoxIgnoreToBreakTime8.Checked;
                            movement.IsTelework = this.ASPxCheckBoxIsTelework8.Checked;
                            movement.IdZones = this.ASPxComboBoxZones8.Value.GetGuid();
                            break;
                        case 8:
                            movement.MovimentType = this.ASPxComboBoxType9.Value.GetGuid(AppIdentifiers.idMovimentsTypeEntryWork);
                            movement.IsTimeMoviment = this.ASPxCheckBoxIsTimeMoviment9.Checked;
                            movement.IsAccessMoviment = this.ASPxCheckBoxIsAccessMoviment9.Checked;
                            movement.IgnoreToBreakTime = this.ASPxCheckBoxIgnoreToBreakTime9.Checked;
                            movement.IsTelework = this.ASPxCheckBoxIsTelework9.Checked;
                            movement.IdZones = this.ASPxComboBoxZones9.Value.GetGuid();
                            break;
                        case 9:
                            movement.MovimentType = this.ASPxComboBoxType10.Value.GetGuid(AppIdentifiers.idMovimentsTypeEntryWork);
                            movement.IsTimeMoviment = this.ASPxCheckBoxIsTimeMoviment10.Checked;
                            movement.IsAccessMoviment = this.ASPxCheckBoxIsAccessMoviment10.Checked;
                            movement.IgnoreToBreakTime = this.ASPxCheckBoxIgnoreToBreakTime10.Checked;
                            movement.IsTelework = this.ASPxCheckBoxIsTelework10.Checked;
                            movement.IdZones = this.ASPxComboBoxZones10.Value.GetGuid();
                            break;
                        case 10:
                            movement.MovimentType = this.ASPxComboBoxType11.Value.GetGuid(AppIdentifiers.idMovimentsTypeEntryWork);
                            movement.IsTimeMoviment = this.ASPxCheckBoxIsTimeMoviment11.Checked;
                            movement.IsAccessMoviment = this.ASPxCheckBoxIsAccessMoviment11.Checked;
                            movement.IgnoreToBreakTime = this.ASPxCheckBoxIgnoreToBreakTime11.Checked;
                            movement.IsTelework = this.ASPxCheckBoxIsTelework11.Checked;
                            movement.IdZones = this.ASPxComboBoxZones11.Value.GetGuid();
                            break;
                        case 11:
                            // Case 11 reads slot 12, the last one. From index 12 on, no control is
                            // read and the element keeps its fields as loaded.
                            movement.MovimentType = this.ASPxComboBoxType12.Value.GetGuid(AppIdentifiers.idMovimentsTypeEntryWork);
                            movement.IsTimeMoviment = this.ASPxCheckBoxIsTimeMoviment12.Checked;
                            movement.IsAccessMoviment = this.ASPxCheckBoxIsAccessMoviment12.Checked;
                            movement.IgnoreToBreakTime = this.ASPxCheckBoxIgnoreToBreakTime12.Checked;
                            movement.IsTelework = this.ASPxCheckBoxIsTelework12.Checked;
                            movement.IdZones = this.ASPxComboBoxZones12.Value.GetGuid();
                            break;
                    }

                    // Types with no matching item in the type combo keep their stored value.
                    if (originalType == AppIdentifiers.idMovimentsTypeAccessDenied || originalType == AppIdentifiers.idMovimentsTypeAccessGranted
                        || (!this.EditTask && (originalType == AppIdentifiers.idMovimentsTypeExitToExteriorWork || originalType == AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork)))
                    {
                        // Example in task mode: an exit to exterior work shown as task start is
                        // not restored here and is stored as TaskStart. Outside task mode the same
                        // movement keeps ExitToExteriorWork.
                        movement.MovimentType = originalType;
                    }

                    // Each movement is stored right after its fields are set. A failure partway
                    // leaves the earlier movements saved.
                    CrudService.Update(movement);
                }

                // Set only when the page was opened to handle an exception. Guid.Parse throws if
                // the stored text is not a GUID.
                if (this.idExceptionTrated != null)
                {
                    // The exception is read and written through TimeTrackLogic.Logic.CrudService,
                    // while the movements above go through CrudService directly.
                    var exceptionTreated = TimeTrackLogic.Logic.CrudService.Get<global::track.domain.Entities.ExceptionDto>(Guid.Parse(idExceptionTrated));
                    // If the exception no longer exists, nothing is written for it, but the id is
                    // still cleared below.
                    if (exceptionTreated != null)
                    {
                        // Only the Trated flag is changed on the exception before it is written
                        // back.
                        exceptionTreated.Trated = true;
                        TimeTrackLogic.Logic.CrudService.Update<global::track.domain.Entities.ExceptionDto>(exceptionTreated);
                    }
                    // Cleared so a second save does not mark the same exception again.
                    this.idExceptionTrated = null;
                }

                // The success message is queued before the recalculation, so it appears even if
                // the recalculation does not finish.
                ShowAlertBox(Localization.Resx.MovesSavedSuccessfully, "Success");

                #region recalcular heuras daquele dia
                // Hours are recalculated only when the automatic-recalc parameter is on. Otherwise
                // the saved changes do not reach the day totals here.
                if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
                {
                    // This recalculates for the panel employee and panel date. DeleteMoviment
                    // instead recalculates by the deleted movement's own employee and date.
                    TimeTrackLogic.Logic.Core.RecalcData(this.IdEmployeeToPanel, this.DateMovimentToPanel, true);
                }
                #endregion

                // Reloads from storage so the slots show what was saved, with the grouped types
                // described in RefreshData.
                RefreshData();
            }
        }

        /// <summary>
        /// Moves the panel to the picked date and reloads the slots. The lock check runs later, on
        /// save or delete.
        /// </summary>
        protected void ASPxDateEdit_DateChanged(object sender, EventArgs e)
        {
            // Only the panel date moves here. RefreshData replaces the session list right after,
            // so a later save or delete indexes into the new day's list.
            DateMovimentToPanel = ASPxDateEdit.Date;
            RefreshData();
        }

        /// <summary>
        /// An empty movement id tells the client-side new panel to create a movement rather than
        /// edit one. The panel is opened by the startup script.
        /// </summary>
        protected void ASPxButtonNew_Click(object sender, EventArgs e)
        {
            this.IdMovimentsToPanel = Guid.Empty;
            // The script is registered as a startup script, so showPanelNew() runs in the browser
            // once the response has loaded, not on the server.
            ScriptManager.RegisterStartupScript(Page, GetType(), "showPanelNew", "showPanelNew();", true);
        }

        /// <summary>
        /// Reloads with the current access-movements filter and date, and drops any unsaved edits
        /// in the slots.
        /// </summary>
        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
            // This leaves DateMovimentToPanel unchanged. It picks up a change to the
            // access-movements box, which RefreshData reads directly, and the slot controls are
            // refilled from storage.
            RefreshData();
        }

        /// <summary>
        /// Each delete button passes its slot number minus one, matching the list index used by
        /// RefreshData.
        /// </summary>
        protected void ASPxButtonDelete1_Click(object sender, EventArgs e)
        {
            DeleteMoviment(0);
        }

        protected void ASPxButtonDelete2_Click(object sender, EventArgs e)
        {
            // Button 2 passes index 1. The other buttons follow the same rule of slot number minus
            // one.
            DeleteMoviment(1);
        }

        protected void ASPxButtonDelete3_Click(object sender, EventArgs e)
        {
            DeleteMoviment(2);
        }

        protected void ASPxButtonDelete4_Click(object sender, EventArgs e)
        {
            DeleteMoviment(3);
        }

        protected void ASPxButtonDelete5_Click(object sender, EventArgs e)
        {
            DeleteMoviment(4);
        }

        protected void ASPxButtonDelete6_Click(object sender, EventArgs e)
        {
            DeleteMoviment(5);
        }

        protected void ASPxButtonDelete7_Click(object sender, EventArgs e)
        {
            DeleteMoviment(6);
        }

        protected void ASPxButtonDelete8_Click(object sender, EventArgs e)
        {
            DeleteMoviment(7);
        }

        protected void ASPxButtonDelete9_Click(object sender, EventArgs e)
        {
            DeleteMoviment(8);
        }

        protected void ASPxButtonDelete10_Click(object sender, EventArgs e)
        {
            DeleteMoviment(9);
        }

        protected void ASPxButtonDelete11_Click(object sender, EventArgs e)
        {
            DeleteMoviment(10);
        }

        protected void ASPxButtonDelete12_Click(object sender, EventArgs e)
        {
            // Button 12 passes 11, the last index that has a slot.
            DeleteMoviment(11);
        }

        /// <summary>
        /// Método que apaga o movimento
        /// </summary>
        /// <param name="movimentPos">Posição do movimento no panel</param>
        private void DeleteMoviment(int movimentPos)
        {
            // ElementAtOrDefault returns null for a position past the end of the list, so a button
            // clicked after the list shrank does nothing.
            var movement = PanelEditMovimentsList.ElementAtOrDefault(movimentPos);
            if (movement != null)
            {
                // The lock check uses the movement's own date. With a schedule that spans
                // midnight, this can be a different day from the panel date.
                if (Core.CheckIfDayIsLocked(null, movement.IdEmployee, movement.Date))
                {
                    // The method returns before anything is written. The movement stays in the
                    // list and the slots are not reloaded.
                    ShowAlertBox(Localization.Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning");
                    return;
                }

                // Deletion is a flag on the movement, not a removal from storage. The next GetList
                // call in RefreshData decides whether ignored movements still appear.
                movement.Ignored = true;
                // The whole movement is written. Its other fields go back as they were read at the
                // last refresh, and unsaved edits in the slot controls are not included.
                CrudService.Update(movement);

                // Runs after the movement is flagged. The last argument is the id of the logged-in
                // employee who made the deletion.
                TimeTrackLogic.Logic.Core.CheckTrackingRequests(movement.IdMoviments, "moviments", movement.IdEmployee, false, true, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees);

                // The message appears only after the ignored flag has been written and the
                // tracking requests checked for this movement.
                ShowAlertBox(Localization.Resx.MovesDeletedSuccessfully, "Success");

                #region recalcular heuras daquele dia
                if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
                {
                    // Recalculates the day of the deleted movement, not the panel date, and only
                    // when the automatic-recalc parameter is on.
                    Core.RecalcData(movement.IdEmployee, movement.Date, true);
                }
                #endregion

                // Reloads the list so slot positions shift up, and later delete clicks match the
                // new order.
                RefreshData();
            }
        }
        #endregion
    }
}

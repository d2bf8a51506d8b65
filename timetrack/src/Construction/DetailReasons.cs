/*
 * Lets the user edit one reason record and returns them to the ShowReasons list. Editors and
 * contingent checkboxes are filled from a ReasonDto, read back, validated and sent to the reason
 * facade. Save runs in a fixed order: read the form, check required fields, check min/max
 * durations, call UpdateOrInsert, and on success reload the stored reason before switching views.
 * Checkbox handlers keep dependent options consistent, clearing group-on-export and resetting
 * colors when their controlling box is unchecked. setFormMainReference must be called first,
 * because every navigation step goes through the FormMain reference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.ServiceModel;
using System.Windows.Forms;
using track.application;
using track.domain.Entities;
using track.resources.FormsResources;
using UtilLibrary;
using track.domain.Constants;
using track.application.Services;
using track.domain.Providers;
using track.application.Providers;
using time.track.Construction.LookUp;
using track.infrastructure.migration;
using track.infrastructure.logging;
using track.domain.PO.Response;
using track.infrastructure.logging.Module;
using track.infrastructure.logging.Response;
using track.infrastructure.logging.Module.Galvaro;
using track.infrastructure.logging.Module.Permissions;
using track.infrastructure.logging.Module.BusinessRules;
using track.infrastructure.logging.Module.Administrators;
using track.infrastructure.logging.Module.BusinessCentral;
using DevExpress.XtraEditors.Repository;
using track.application.filters;
using track.domain.Filters;
using time.track.Construction.FormsFeedBack;

namespace time.track.Construction
{
    public partial class DetailReasons : UserControl
    {
        /// <summary>
        /// FormMain used for all navigation. It stays null until setFormMainReference runs, and
        /// every handler that reaches main or GetToolBaseMain depends on it.
        /// </summary>
        private FormMain main;
        /// <summary>
        /// Reason currently being edited. After a successful save it is replaced by the copy Find
        /// returns for the saved id, so later saves start from that copy.
        /// </summary>
        private ReasonDto Reason;
        private List<ReasonContingentDto> ReasonContingentList;
        private bool Insert = true;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.TextEdit textEditName;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemName;
        private DevExpress.XtraEditors.SimpleButton simpleButtonClose;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSave;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraEditors.ColorEdit colorEditTextColor;
        private DevExpress.XtraEditors.ColorEdit colorEditBackColor;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
        private DevExpress.XtraEditors.TextEdit textEditDescription;
        private DevExpress.XtraEditors.TextEdit textEditCode;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraEditors.SpinEdit spinEditMaxDuration;
        private DevExpress.XtraEditors.SpinEdit spinEditMinDuration;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraEditors.CheckEdit checkEditDays;
        private DevExpress.XtraEditors.CheckEdit checkEditWorkDays;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraEditors.CheckEdit checkEditRequire;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraEditors.CheckedListBoxControl checkedListBoxControlContingent;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraEditors.CheckEdit checkEditDiscountFromExpectedHours;
        private DevExpress.XtraEditors.CheckEdit checkEditCountAbsenteeism;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;
        private DevExpress.XtraEditors.CheckEdit checkEditSeparateFixedPeriod;
        private DevExpress.XtraEditors.CheckEdit checkEditAdjustFixedPeriod;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem16;
        private DevExpress.XtraEditors.CheckEdit checkEditDiscountFromPackageHours;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem17;
        private DevExpress.XtraEditors.CheckEdit checkEditAddToEffectiveHours;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem18;
        private DevExpress.XtraEditors.CheckEdit checkEditDiscountFromVacations;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem19;
        private DevExpress.XtraEditors.CheckEdit checkEditCountAsPresence;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem20;
        private DevExpress.XtraEditors.CheckEdit checkEditCountToMealAllowance;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem21;
        private DevExpress.XtraEditors.CheckEdit checkEditDiscountMealAllowance;
        private DevExpress.XtraEditors.CheckEdit checkEditJustifiedAbsences;
        private DevExpress.XtraEditors.CheckEdit checkEditDiscountFromSalary;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem22;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem23;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem24;
        private DevExpress.XtraEditors.CheckEdit checkEditDiscountBalanceReport;
        private DevExpress.XtraEditors.CheckEdit checkEditCountBalanceReport;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem25;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem26;
        private DevExpress.XtraEditors.CheckEdit checkEditDiscountFromCompensatoryBreak;
        private DevExpress.XtraEditors.CheckEdit checkEditCountToEffectiveHours;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem27;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem28;
        private DevExpress.XtraEditors.CheckEdit checkEditIsExported;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem29;
        private DevExpress.XtraEditors.CheckEdit checkEditDiscountFromVacationsNextYear;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem30;
        private DevExpress.XtraEditors.CheckEdit checkEditShowInVacations;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem31;
        private DevExpress.XtraEditors.CheckEdit checkEditBackColorYellowExportGerhup;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem32;
        private DevExpress.XtraEditors.ColorEdit colorEditBackColorWhenMovements;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemBackColorWhenMovements;
        private DevExpress.XtraEditors.CheckEdit checkEditAlertsWhenMovements;
        private DevExpress.XtraEditors.ColorEdit colorEditTextColorWhenMovements;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemTextColorWhenMovements;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemAlertsWhenMovements;
        private DevExpress.XtraEditors.CheckEdit checkEditDifferentColorsWhenMovements;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemDifferentColorsWhenMovements;
        private DevExpress.XtraEditors.CheckEdit checkEditStandardReason;
        private DevExpress.XtraEditors.CheckEdit checkEditAllowEditHours;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem33;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem34;
        private DevExpress.XtraEditors.SpinEdit spinEditNumberOfApprovalsRequired;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemNumberOfApprovalsRequired;
        private DevExpress.XtraEditors.CheckEdit checkEditAllSuperiorLevels;
        private DevExpress.XtraEditors.CheckedComboBoxEdit checkedComboBoxEditCustomApprovalLevels;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemCustomApprovalLevels;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem36;
        private DevExpress.XtraEditors.CheckEdit checkEditGroupOnExport;
        private DevExpress.XtraEditors.SpinEdit spinEditMaxDurationMinutes;
        private DevExpress.XtraEditors.SpinEdit spinEditMinDurationMinutes;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemMinDurationMinutes;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemMaxDurationMinutes;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem38;
        private DevExpress.XtraEditors.CheckEdit checkEditExportedInDays;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem35;
        private DevExpress.XtraEditors.TextEdit textEditabbreviation;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemabbreviation;
        private DevExpress.XtraEditors.CheckEdit checkEditdeleteVacationDay;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem37;
        private DevExpress.XtraEditors.CheckEdit checkEditmandatoryAddJustificationDocument;
        private DevExpress.XtraEditors.CheckEdit checkEditabsenceTimeIsAddedToTheEffectiveHoursColumn;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem39;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem40;
        private DevExpress.XtraEditors.CheckEdit checkEditaddAbsencesOnHolidaysIfHaveSchedule;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem41;
        private DevExpress.XtraEditors.CheckEdit checkEditcountAsDayOff;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem42;

        public DevExpress.XtraEditors.Controls.ClosedEventHandler popupContainerEditCostCenter_Closed { get; set; }

        /// <summary>
        /// The designer layout is built first, because translation and event wiring below both
        /// touch controls that exist only after InitializeComponent.
        /// </summary>
        public DetailReasons()
        {
            InitializeComponent();

            InitializeLanguageResource();

            InitializeEvents();
        }

        /// <summary>
        /// Call this before the control is shown. GetToolBaseMain and the save handler dereference
        /// main without a null check.
        /// </summary>
        public void setFormMainReference(FormMain fm)
        {
            main = fm;
        }

        /// <summary>
        /// Returns to the list without saving. This control hides, and ShowReasons is shown, docked
        /// to fill its parent and brought in front of sibling views.
        /// </summary>
        void simpleButtonClose_Click(object sender, EventArgs e)
        {
            Hide();
            GetToolBaseMain().getShowReasons().Show();
            GetToolBaseMain().getShowReasons().Dock = DockStyle.Fill;
            GetToolBaseMain().getShowReasons().BringToFront();
        }

        /// <summary>
        /// Each stage can end the save early. GetDataFromForm must return exactly 1, a true result
        /// from CheckRequiredMethod or CheckMinMaxDurationControlsValue blocks it, and a null
        /// response from UpdateOrInsert ends it silently with the form unchanged.
        /// </summary>
        private void simpleButtonSave_Click(object sender, EventArgs e)
        {
            int result = GetDataFromForm();
            if (result == 1)
            {
                if (CheckRequiredMethod())
                {
                    return;
                }
                else
                {
                    if (CheckMinMaxDurationControlsValue())
                    {
                        return;
                    }
                    try
                    {
                        // The Reason field is passed whole to UpdateOrInsert. The response carries
                        // a success flag, a message and the saved model object.
                        ReasonResponse Find = GetFacade().getReasonFacade().UpdateOrInsert(Reason);

                        if (Find == null)
                            return;

                        if (Find.getSuccess())
                        {
                            // Reloads by the id in the response and refills the form, so the
                            // editors show what Find returns for that id rather than the values
                            // typed. The list view is then opened and brought to the front.
                            Reason = GetFacade().getReasonFacade().Find(Find.getModelObject().getId());
                            AddDataToForm(Reason);

                            main.OpenForm(main.getShowReasons(), string.Empty, true);

                            GetToolBaseMain().getShowReasons().Dock = DockStyle.Fill;
                            GetToolBaseMain().getShowReasons().BringToFront();
                        }
                        else
                        {
                            // On a rejected save the facade's message is shown and the form stays
                            // open with its input in place, so the user can correct it and save
                            // again.
                            MessageBox.Show(Find.getMessage(), Messages.TEXT_INFORMATION, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }
                    catch (FaultException<ServiceError> err)
                    {
                        // Service faults carry a ServiceError detail, which is shown to the user.
                        // The save ends and the form keeps its state.
                        UtilToolbox.ShowErrorMessage(err.Detail.ToString());
                        return;
                    }
                    catch (Exception ex)
                    {
                        // Any other exception is written to the console and rethrown, so it leaves
                        // this click handler unhandled.
                        Console.WriteLine(ex.ToString());
                        throw;
                    }
                }
            }
            else
               return;
        }

        /// <summary>
        /// Fills main fields before contingents. A null reason loads nothing, and the method
        /// returns 1 whether or not anything was loaded.
        /// </summary>
        public int AddDataToForm(ReasonDto reason)
        {
            if (reason != null)
            {
                AddDataToFormWithOutContingents(reason);

                AddDataToFormContingents(reason);
            }

            return 1;
        }

        /// <summary>
        /// Reads the form in the same order AddDataToForm fills it: main fields first, then
        /// contingents.
        /// </summary>
        public void GetReasonFromForm()
        {
            GetDataFromFormWithOutContingents();
            GetDataFromFormContingents();
        }

        /// <summary>
        /// Unchecking clears the alert flag and resets the movement colors to the window background
        /// and black text. If the alert box was checked, setting it false raises its
        /// CheckedChanged, which resets the main color editors before the two color assignments
        /// below run. Checking fills the movement color editors with predefined values.
        /// </summary>
        private void toggleSwitchDifferentColorsWhenMovements_Toggled(object sender, EventArgs e)
        {
            if (!checkEditDifferentColorsWhenMovements.Checked)
            {
                checkEditAlertsWhenMovements.Checked = false;
                colorEditBackColorWhenMovements.EditValue = SystemColors.Window;
                colorEditTextColorWhenMovements.EditValue = Color.Black;
            }
            else
            {
                AddPredefinedValuesToAlertColorFields(colorEditBackColorWhenMovements, colorEditTextColorWhenMovements);
            }


        }

        /// <summary>
        /// Unchecked resets the main back and text color editors to defaults; checked loads
        /// predefined alert colors into the movement color editors. In both cases the main form's
        /// top controls are reset with the same flags the other option handlers use.
        /// </summary>
        private void checkEditAlertsWhenMovements_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkEditAlertsWhenMovements.Checked)
            {
                SetDefaultColors(colorEditBackColor, colorEditTextColor);
            }
            else
            {
                AddPredefinedValuesToAlertColorFields(colorEditBackColorWhenMovements, colorEditTextColorWhenMovements);
            }

            GetToolBaseMain().getFormMain().setTopControls(true, false, false, false, false);
        }

        #region methods
        /// <summary>
        /// The group caption and two item captions come from FormReasonsDetails. layoutControlItem1
        /// is hidden outright instead of being translated.
        /// </summary>
        private void InitializeLanguageResource()
        {
            FormReasonsDetails rm = new FormReasonsDetails();

            groupControl1.Text = rm.getGroupControl1Text();
            layoutControlItemName.Text = rm.getLayoutControlItemNameText();

            layoutControlItem10.Text = rm.getLayoutControlItem1Text();
            layoutControlItem1.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            LookUpLanguageResource(this);
        }
        #endregion

        #region events 

        /// <summary>
        /// StandardReason reaches ActionCustomApprovals through CheckStateChanged and again through
        /// checkEditStandardReason_CheckedChanged, so one click runs it on both events.
        /// AllowEditHours reaches it only through CheckStateChanged, because its CheckedChanged
        /// handler does not call it.
        /// </summary>
        private void InitializeEvents()
        {
            simpleButtonClose.Click += new EventHandler(simpleButtonClose_Click);
            simpleButtonSave.Click += new EventHandler(simpleButtonSave_Click);

            checkEditDifferentColorsWhenMovements.CheckedChanged += new EventHandler(toggleSwitchDifferentColorsWhenMovements_Toggled);
            checkEditAlertsWhenMovements.CheckedChanged += new EventHandler(checkEditAlertsWhenMovements_CheckedChanged);
            checkEditStandardReason.CheckStateChanged += new EventHandler(ActionCustomApprovals);
            checkEditAllowEditHours.CheckStateChanged += new EventHandler(ActionCustomApprovals);

            checkEditStandardReason.CheckedChanged += new EventHandler(checkEditStandardReason_CheckedChanged);
            checkEditAllowEditHours.CheckedChanged += new EventHandler(checkEditAllowEditHours_CheckedChanged);
            checkEditAllSuperiorLevels.CheckedChanged += new EventHandler(checkEditAllSuperiorLevels_CheckedChanged);
        }

        /// <summary>
        /// Unchecking allow-edit-hours forces group-on-export off. Checking it again leaves
        /// group-on-export for the user to set.
        /// </summary>
        void checkEditAllowEditHours_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkEditAllowEditHours.Checked)
            {
                checkEditGroupOnExport.CheckState = CheckState.Unchecked;
            }

            GetToolBaseMain().getFormMain().setTopControls(true, false, false, false, false);
        }

        void checkEditStandardReason_CheckedChanged(object sender, EventArgs e)
        {
            ActionCustomApprovals(sender, e);
            GetToolBaseMain().getFormMain().setTopControls(true, false, false, false, false);
        }

        /// <summary>
        /// Approval-level controls are re-evaluated on every change of the all-superior-levels box,
        /// before the top controls are reset.
        /// </summary>
        private void checkEditAllSuperiorLevels_CheckedChanged(object sender, EventArgs e)
        {
            ActionCustomApprovals(sender, e);
            GetToolBaseMain().getFormMain().setTopControls(true, false, false, false, false);
        }

        /// <summary>
        /// Walks the control tree. Container types recurse into their children, captioned editors
        /// take their text from GetTranslation of their Tag, and other control types are left as
        /// they are.
        /// </summary>
        private void LookUpLanguageResource(Control field)
        {
            if (field is DevExpress.XtraEditors.PanelControl)
            {
                foreach (Control control in field.Controls)
                    LookUpLanguageResource(control);
            }
            else if (field is DevExpress.XtraEditors.LabelControl)
            {
                (field as DevExpress.XtraEditors.LabelControl).Text = GetTranslation((field as DevExpress.XtraEditors.LabelControl).Tag);
            }
            else if (field is DevExpress.XtraEditors.GroupControl)
            {
                (field as DevExpress.XtraEditors.GroupControl).Text = GetTranslation((field as DevExpress.XtraEditors.GroupControl).Tag);
                foreach (Control control in field.Controls)
                    LookUpLanguageResource(control);
            }
            else if (field is DevExpress.XtraEditors.RadioGroup)
            {
                foreach (Control control in field.Controls)
                    LookUpLanguageResource(control);
            }

            else if (field is DevExpress.XtraEditors.CheckEdit)
            {
                (field as DevExpress.XtraEditors.CheckEdit).Text = GetTranslation((field as DevExpress.XtraEditors.CheckEdit).Tag);
            }
            else if (field is DevExpress.XtraEditors.CheckedListBoxControl)
            {
                // Each item's display Value is replaced by the translation of that item's Tag.
                foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem item in (field as DevExpress.XtraEditors.CheckedListBoxControl).Items)
                    item.Value = GetTranslation(item.Tag);
            }
            else
            {
            }
        }
        #endregion

        #region Utils

        /// <summary>
        /// Throws NullReferenceException if setFormMainReference has not been called yet.
        /// </summary>
        private ToolBase GetToolBaseMain()
        {
            return main.getToolBaseMain();
        }

        /// <summary>
        /// Releases the components container only when disposing is true, then lets the base class
        /// release the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

      }
}

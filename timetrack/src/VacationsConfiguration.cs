/*
 * Edits vacation configurations, each a year range with a day allowance, colours and flags, held
 * in vacationsConfigurationList and shown in gridControl2. It also saves the general vacation
 * settings as a single ConfigurationDto through main.ConfigurationProxy. Adding or deleting a
 * configuration calls main.VacationConfigurationProxy, then patches the local list and rebinds the
 * grid. Enhancement rules go through main.VacationEnhancementRuleProxy and are attached to, or
 * removed from, the configuration whose FirstYear matches the rule. setFormMainReference must run
 * before InitializeLanguageResource and before any handler, since they read main and Parent.
 */
namespace time.track
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.DXErrorProvider;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraLayout;
    using DevExpress.XtraLayout.Helpers;
    using DevExpress.XtraLayout.Utils;
    using global::track.domain.Entities;
    using time.track.Properties;

    [ToolboxItem(false)]
    public partial class VacationsConfiguration : XtraUserControl
    {
        /// <summary>
        /// Edits vacation allowance rules by year range and the general vacation settings. Where
        /// enabled, it also edits enhancement rules, which are linked to a configuration only by
        /// FirstYear.
        /// </summary>
        private FormMain main;
        /// <summary>
        /// Data source of gridControl2. Add replaces it with a new list, while configuration delete
        /// and the rule handlers change it in place.
        /// </summary>
        private List<VacationConfigurationDto> vacationsConfigurationList;
        /// <summary>
        /// Owns dxErrorProvider1, so Dispose releases the provider with it.
        /// </summary>
        private IContainer components;
        private GroupControl groupControl1;
        private LayoutControl layoutControl1;
        private SimpleButton simpleButtonClose;
        private GridControl gridControl2;
        private GridView gridView2;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutControlItem2;
        private EmptySpaceItem emptySpaceItem1;
        /// <summary>
        /// Bound to Id with no visible index; add uses it to locate and focus the new row.
        /// </summary>
        private GridColumn gridColumnId;
        private GridColumn gridColumnFirstYear;
        private GridColumn gridColumnLastYear;
        private RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private SimpleButton simpleButtonSave;
        private LayoutControlItem layoutControlItem7;
        private DXErrorProvider dxErrorProvider1;
        private LayoutControlGroup layoutControlGroup3;
        /// <summary>
        /// Parsed with int.Parse and stored as Days on add, outside Student mode.
        /// </summary>
        private TextEdit textEditVacationsDays;
        private LayoutControlItem layoutControlItem4;
        private CheckEdit checkEditVacationsWithoutSchedule;
        private LayoutControlItem layoutControlItem5;
        private CheckEdit checkEditDiscountVacationsIfWork;
        private LayoutControlItem layoutControlItem9;
        /// <summary>
        /// Hosts the enhancement rule grid and is hidden outside isCompany24 mode.
        /// </summary>
        private LayoutControl layoutControl9;
        private LayoutControlGroup layoutControlGroup18;
        private LayoutControlItem layoutControlItem3;
        /// <summary>
        /// Supplies FirstYear both for a new configuration and for a new enhancement rule.
        /// </summary>
        private SpinEdit spinEditStartYear;
        private LayoutControlItem layoutControlItem10;
        /// <summary>
        /// Supplies LastYear, truncated to a whole number in the same way as the start year.
        /// </summary>
        private SpinEdit spinEditEndYear;
        private LayoutControlItem layoutControlItem11;
        private SimpleButton simpleButtonRefreshVacationsConfiguration;
        private SimpleButton simpleButtonAddVacationsConfiguration;
        private CheckEdit checkEditTwoDaysForEachMonthOfWork;
        /// <summary>
        /// Its value is read only when neither per-month box is checked.
        /// </summary>
        private SpinEdit spinEditDaysToAdd;
        private EmptySpaceItem emptySpaceItem4;
        private LayoutControlItem layoutControlItem12;
        private LayoutControlItem layoutControlItem13;
        private LayoutControlItem layoutControlItem14;
        private LayoutControlItem layoutControlItem15;
        private SimpleButton simpleButtonDeleteVacationsConfiguration;
        private LayoutControlItem layoutControlItem8;
        private GridColumn gridColumnNumberDaysToAdd;
        private GridColumn gridColumnTwoDay;
        /// <summary>
        /// Stored as BackColor through ToArgb; checkEditDifferentColorsWhenMovements toggles
        /// whether it is enabled.
        /// </summary>
        private ColorEdit colorEditBackColor;
        private LayoutControlItem layoutControlItem6;
        private ColorEdit colorEditTextColor;
        private LayoutControlItem layoutControlItem16;
        private CheckEdit checkEditOneDaysForEachMonthOfWork;
        private LayoutControlItem layoutControlItem17;
        private GridColumn gridColumnOneDay;
        private TextEdit textEditVacationsCode;
        private LayoutControlItem layoutControlItem18;
        private CheckEdit checkEditAllowEmployeesChangeBackVacations;
        private LayoutControlItem layoutControlItem19;
        private CheckEdit checkEditDifferentColorsWhenMovements;
        private LayoutControlItem layoutControlItem20;
        private CheckEdit checkEditAlertsWhenMovements;
        private LayoutControlItem layoutControlItem21;
        private ColorEdit colorEditTextColorWhenMovements;
        private ColorEdit colorEditBackColorWhenMovements;
        private LayoutControlItem layoutControlItem22;
        private LayoutControlItem layoutControlItem23;
        private CheckEdit checkEditDontAllowCancelApprovedVacations;
        private LayoutControlItem layoutControlItem24;
        /// <summary>
        /// Shows MaxAbsences, NumberDaysToAdd and IsActive of enhancement rules. Its focused row is
        /// the one the rule delete removes.
        /// </summary>
        private GridControl gridControlVacationsEnhancementRule;
        private GridView gridViewVacationsEnhancementRule;
        private GridColumn gridColumnIdVacationsEnhancementRule;
        private GridColumn gridColumnMaxAbsences;
        private GridColumn gridColumnEnhancementRuleNumberDaysToAdd;
        private RepositoryItemCheckEdit repositoryItemCheckEdit2;
        private GridColumn gridColumnIsActive;
        private LayoutControlItem layoutControlItem25;
        /// <summary>
        /// Hosts the two movement colour editors and sits in the general group through
        /// layoutControlItem24.
        /// </summary>
        private LayoutControl layoutControl3;
        private CheckEdit checkEditisActive;
        private SimpleButton simpleButtonDeleteVacationsEnhancementRule;
        private SimpleButton simpleButtonEditVacationsEnhancementRule;
        private SimpleButton simpleButtonAddVacationsEnhancementRule;
        private SpinEdit spinEditnumberDaysToAdd;
        private SpinEdit spinEditmaxAbsences;
        private LayoutControlGroup layoutControlGroup4;
        private LayoutControlItem layoutControlItem35;
        private LayoutControlItem layoutControlItem36;
        private EmptySpaceItem emptySpaceItem3;
        private LayoutControlItem layoutControlItem39;
        private LayoutControlItem layoutControlItem40;
        private LayoutControlItem layoutControlItem41;
        private LayoutControlItem layoutControlItem26;
        private LayoutControlItem layoutControlItem43;
        /// <summary>
        /// Both add and save store its Value as VacationsMinConsecutiveDays, truncated by the int
        /// cast.
        /// </summary>
        private SpinEdit spinEditVacationsMinConsecutiveDays;
        private LayoutControlItem layoutControlItemVacationsMinConsecutiveDays;

        /// <summary>
        /// Builds the controls only; main is null until setFormMainReference runs.
        /// </summary>
        public VacationsConfiguration()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Must run after setFormMainReference, since it writes Parent.Text. Nothing here catches
        /// the exception a missing parent throws.
        /// </summary>
        public void InitializeLanguageResource()
        {
            // No try surrounds these assignments, so any exception propagates to the caller.
            string selectiveExportFormTitle = Resources.TRADITIONAL_CLOCKS_VACATIONS;
            string generalVacationConfigurationCaption = Resources.GENERAL_VACATIONS_CONFIGURATION;

            this.groupControl1.Text = Resources.CONFIGURATION_VACATIONS;
            this.simpleButtonSave.Text = time.track.Properties.Resources.btn_save;
            // Written before the mode branch, so a missing parent stops every caption after this
            // line.
            this.Parent.Text = selectiveExportFormTitle;
            this.layoutControlGroup3.Text = generalVacationConfigurationCaption;

            // The enhancement section is captioned only in this mode. Otherwise its group, its
            // inner layout and the delete button's item are hidden.
            if (FormMain.Instance.isCompany24)
            {
                this.layoutControlGroup4.Text = Resources.ENHANCEMENT_OF_VACATIONS;
                this.layoutControlItem35.Text = Resources.ENHANCEMENT_OF_VACATIONS_ACTIVATE;
                this.layoutControlItem36.Text = Resources.ENHANCEMENT_OF_VACATIONS_RULES;
                this.layoutControlItem39.Text = Resources.ENHANCEMENT_OF_VACATIONS_DAYS;
                this.gridColumnEnhancementRuleNumberDaysToAdd.Caption = Resources.ENHANCEMENT_OF_VACATIONS_DAYS;
                this.layoutControlItem40.Text = Resources.ENHANCEMENT_OF_VACATIONS_MAX_ABSENCES;
                this.gridColumnMaxAbsences.Caption = Resources.ENHANCEMENT_OF_VACATIONS_MAX_ABSENCES;
                this.checkEditisActive.Text = Resources.ENHANCEMENT_OF_VACATIONS_IS_ACTIVE;
                this.gridColumnIsActive.Caption = Resources.ENHANCEMENT_OF_VACATIONS_IS_ACTIVE;
                this.simpleButtonAddVacationsEnhancementRule.Text = Resources.btn_add;
				this.simpleButtonDeleteVacationsEnhancementRule.Text = Resources.btn_delete;
            }
            else 
            {
                // The as-cast yields null if the control has no plain layout item, hence the
                // check.
                LayoutControlItem test = this.layoutControl1.GetItemByControl(this.simpleButtonDeleteVacationsEnhancementRule) as LayoutControlItem;
                if (test != null)
                {
                    test.Visibility = LayoutVisibility.Never;
                }
                // Hides the nested layout control that holds the rule grid.
                this.layoutControl9.Visible = false;
                this.emptySpaceItem3.Visibility = LayoutVisibility.Never;
                // Hiding group 4 also hides the rule editors and the add, edit and delete rule
                // buttons placed in it.
                this.layoutControlGroup4.Visibility = LayoutVisibility.Never;
            }

            // The captions from here on apply in both modes.
            this.gridColumnId.Caption = Resources.ID;
            this.gridColumnOneDay.Caption = Resources.ADD_ONE_DAY_FOR_EACH_MONTH_OF_WORK;
            this.gridColumnTwoDay.Caption = Resources.ADD_TWO_DAY_FOR_EACH_MONTH_OF_WORK;
            this.simpleButtonAddVacationsConfiguration.Text = Resources.btn_add;
            this.simpleButtonDeleteVacationsConfiguration.Text = Resources.btn_delete;
            // Layout labels here take a trailing ":" with no space before it.
            this.layoutControlItem1.Text = Resources.YEAR_OF_START + ":";
            this.layoutControlItem2.Text = Resources.YEAR_OF_END + ":";
            this.layoutControlItem3.Text = Resources.NUMBER_DAYS_TO_ADD + ":";
            this.layoutControlItem9.Text = time.track.Properties.Resources.AUTHORIZE_WITHOUT_SCHEDULE + ":";
            this.layoutControlItem4.Text = time.track.Properties.Resources.days + ":";
            this.layoutControlItem5.Text = Resources.DISCOUNT_VACATIONS_IF_WORK + ":";
            this.layoutControlItem7.Text = Resources.SAVE_DATA;
            this.layoutControlItem10.Text = Resources.ONE_DAY_TO_ADD_FOR_EACH + ":";
            this.layoutControlItem11.Text = Resources.DAYS_TO_ADD + ":";
            this.layoutControlItem12.Text = Resources.TWO_DAYS_TO_ADD_FOR_EACH + ":";
            // The same resource serves as the check box text and, with ":", as the layout label of
            // layoutControlItem12.
            this.checkEditTwoDaysForEachMonthOfWork.Text = Resources.TWO_DAYS_TO_ADD_FOR_EACH;
            // "n0" shows the value as a whole number with no decimals.
            this.spinEditDaysToAdd.Properties.Mask.EditMask = "n0";
            this.layoutControlItem13.Text = Resources.ADD_ONE_DAY_FOR_EACH_MONTH_OF_WORK;
            this.colorEditBackColor.Text = Resources.BACKGROUND_COLOR;
            this.layoutControlItem6.Text = Resources.COLOR + ":";
            this.colorEditTextColor.Text = Resources.TEXT_COLOR;
            // Unlike the lines around it, this sets the editor's value rather than a caption. Add
            // stores that text as Code unless the user changes it.
            this.textEditVacationsCode.Text = Resources.CODE_VACATION;
            this.layoutControlItem15.Text = Resources.CODE_VACATION + ":";
            this.checkEditAllowEmployeesChangeBackVacations.Text = Resources.ALLOW_EMPLOYEE_TO_CHANGE_VACATIONS;
            this.checkEditDifferentColorsWhenMovements.Text = Resources.DIFFERENT_COLORS;
            this.checkEditAlertsWhenMovements.Text = Resources.ALERTS_WHEN_MOVEMENTS;

			this.layoutControlItem16.Text = Resources.COLOR + ":";
            this.layoutControlItem17.Text = Resources.BACKGROUND_COLOR + ":";
            this.checkEditOneDaysForEachMonthOfWork.Text = Resources.ADD_ONE_DAY_FOR_EACH_MONTH_OF_WORK;
            this.layoutControlItem19.Text = Resources.VACATIONS_CANT_CANCEL_APPROVED;
            // Keeps the two-days row at least 400 by 35 pixels.
            this.layoutControlItem12.MinSize = new System.Drawing.Size(400, 35);

            // Set outside the branch so the enhancement grid columns get captions in both modes.
            this.gridColumnIdVacationsEnhancementRule.Caption = Resources.ID;
            this.gridColumnMaxAbsences.Caption = Resources.ENHANCEMENT_OF_VACATIONS_MAX_ABSENCES;
            this.gridColumnEnhancementRuleNumberDaysToAdd.Caption = Resources.ENHANCEMENT_OF_VACATIONS_DAYS;
            this.gridColumnIsActive.Caption = Resources.ENHANCEMENT_OF_VACATIONS_IS_ACTIVE;
            // The item is disabled, yet both the add and save paths still read
            // spinEditVacationsMinConsecutiveDays.Value.
            layoutControlItemVacationsMinConsecutiveDays.Enabled = false;
        }

        /// <summary>
        /// Hosts the control in the tab group and sets the four colour editors to 80 wide in
        /// Student mode, 120 otherwise. In Student mode the add path stores 0 for every colour
        /// anyway.
        /// </summary>
        public void setFormMainReference(FormMain fm)
        {
            this.main = fm;
            // Placing the control in the tab group gives InitializeLanguageResource a Parent to
            // caption.
            this.Parent = this.main.tabbedControlGroupMain;
            // For example, Student true gives 80 and false gives 120.
            int widthColorEdit = (FormMain.Instance.Student ? 80 : 120);
            this.colorEditTextColor.Width = widthColorEdit;
            this.colorEditBackColor.Width = widthColorEdit;
            this.colorEditBackColorWhenMovements.Width = widthColorEdit;
            this.colorEditTextColorWhenMovements.Width = widthColorEdit;
        }

        /// <summary>
        /// Only forwards to base.Refresh; the configurations are reloaded by
        /// refreshVacationConfigurations, not by this override.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
        }

        /// <summary>
        /// Adds one configuration for the year range and appends it locally on success. Does
        /// nothing while the error provider holds errors.
        /// </summary>
        private void simpleButtonAddVacationsConfiguration_Click(object sender, EventArgs e)
        {
            try
            {
                // Any error registered on dxErrorProvider1 stops the add with no message.
                if (this.dxErrorProvider1.HasErrors)
                {
                    return;
                }
                // Decimal.ToInt32 truncates toward zero, so 2024.9 becomes 2024.
                int firstYear = Decimal.ToInt32(this.spinEditStartYear.Value);
                int lastYear = Decimal.ToInt32(this.spinEditEndYear.Value);
                // Stays 0 unless the fixed-days branch runs.
                double daysToAdd = 0;
                bool twoDay = false;
                bool oneDay = false;
                // The three allowance modes are exclusive and checked in order: two-days, one-day,
                // then fixed. Example: spin at 3 with one-day checked stores OneDay true and
                // NumberDaysToAdd 0. The spin value is used only when neither box is checked.
                if (this.checkEditTwoDaysForEachMonthOfWork.Checked)
                {
                    twoDay = true;
                }
                else if (this.checkEditOneDaysForEachMonthOfWork.Checked)
                {
                    oneDay = true;
                }
                else
                {
                    // Converted from decimal to double without rounding, so 2.5 stays 2.5, unlike
                    // the year spins, which are truncated.
                    daysToAdd = (double)this.spinEditDaysToAdd.Value;
                }
                // In Student mode, Days and all four colours are stored as 0. Otherwise int.Parse
                // throws on an empty or non-numeric days field, and the catch shows the message.
                // Colours are stored as packed ARGB ints from ToArgb, and Guid.Empty marks the row
                // as new.
                VacationConfigurationDto vacationConfigDto = new()
                {
                    FirstYear = firstYear,
                    LastYear = lastYear,
                    NumberDaysToAdd = daysToAdd,
                    TwoDay = twoDay,
                    OneDay = oneDay,
                    WithoutSchedule = this.checkEditVacationsWithoutSchedule.Checked,
                    DiscountIfWork = this.checkEditDiscountVacationsIfWork.Checked,
                    Days = FormMain.Instance.Student ? 0 : int.Parse(this.textEditVacationsDays.Text),
                    Color = FormMain.Instance.Student ? 0 : this.colorEditTextColor.Color.ToArgb(),
                    BackColor = FormMain.Instance.Student ? 0 : this.colorEditBackColor.Color.ToArgb(),
                    Code = this.textEditVacationsCode.Text,
                    AllowEmployeesChangeBackVacations = this.checkEditAllowEmployeesChangeBackVacations.Checked,
                    DifferentColorsWhenMovements = this.checkEditDifferentColorsWhenMovements.Checked,
                    AlertsWhenMovements = this.checkEditAlertsWhenMovements.Checked,
                    ColorWhenMovements = FormMain.Instance.Student ? 0 : this.colorEditTextColorWhenMovements.Color.ToArgb(),
                    BackColorWhenMovements = FormMain.Instance.Student ? 0 : this.colorEditBackColorWhenMovements.Color.ToArgb(),
                    VacationsCantCancelApproved = this.checkEditDontAllowCancelApprovedVacations.Checked,
                    VacationsMinConsecutiveDays =  (int)this.spinEditVacationsMinConsecutiveDays.Value,
                    Id = Guid.Empty,
                    IdPerson = null
                };

                List<VacationConfigurationDto> saved;
                // The wait form opens only after the DTO is built, so a parse failure above never
                // shows it.
                FormMain.Instance.SplashScreenManagerMain.ShowWaitForm();
                FormMain.Instance.SplashScreenManagerMain.SetWaitFormCaption(Resources.SAVING);
                FormMain.Instance.Processing = true;
                // Posted as a one-element list; the local object is kept so it can be appended on
                // success.
                saved = this.main.VacationConfigurationProxy.Post([vacationConfigDto]);
                // An empty result stops here and leaves the local list and grid unchanged.
                if (saved.Count is 0)
                {
                    XtraMessageBox.Show(this.main.LookAndFeel, time.track.Properties.Resources.VACATIONS_NOT_SAVE, time.track.Properties.Resources.ADD_VACATION_CONFIGURATION, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Shown before the local list is updated.
                XtraMessageBox.Show(this.main.LookAndFeel, time.track.Properties.Resources.SUCCESFULL_INSERT, time.track.Properties.Resources.ADD_VACATION_CONFIGURATION, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // The id assigned by the server is taken from the first returned entry.
                vacationConfigDto.GotId(((VacationConfigurationDto)saved[0]).Id);

                // The spread builds a new list, so the grid is rebound to it. A null list throws
                // here, and the catch reports it.
                this.vacationsConfigurationList = [.. this.vacationsConfigurationList, vacationConfigDto];
                // Rebinding is needed because the grid still holds the old list object.
                this.gridControl2.DataSource = this.vacationsConfigurationList;
                this.gridControl2.RefreshDataSource();

                // gridColumnId is bound to Id, so this focuses the newly added row.
                this.gridView2.FocusedRowHandle = this.gridView2.LocateByValue(0, this.gridColumnId, vacationConfigDto.Id);

                // Called after the local append and the refocus.
                this.refreshVacationConfigurations();
            }
            catch (Exception exception)
            {
                // Also reports int.Parse failures and proxy exceptions.
                XtraMessageBox.Show(this.main.LookAndFeel, exception.Message, time.track.Properties.Resources.ADD_VACATION_CONFIGURATION, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                // Also runs after the HasErrors return and after a parse failure, both of which
                // happen before the wait form is shown.
                FormMain.Instance.SplashScreenManagerMain.CloseWaitForm();
                FormMain.Instance.Processing = false;
            }
        }

        /// <summary>
        /// Deletes vacation configurations. Exactly one grid row must be selected. The ids sent are
        /// every checked configuration, falling back to the selected row only when none is checked.
        /// </summary>
        private void simpleButtonDeleteVacationsConfiguration_Click(object sender, EventArgs e)
        {
            try
            {
                // Exactly one selected row is required even when checked rows decide the ids.
                if (this.gridView2.GetSelectedRows().Length is not 1)
                {
                    XtraMessageBox.Show(this.main.LookAndFeel, time.track.Properties.Resources.ATLEAST_THE_VACATIONS_CONFIGURATIONS_TO_BE_GROUPED, time.track.Properties.Resources.DELETE_VACATIONS_CONFIGURATION, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                FormMain.Instance.SplashScreenManagerMain.ShowWaitForm();
                FormMain.Instance.SplashScreenManagerMain.SetWaitFormCaption(Resources.DELETING);
                FormMain.Instance.Processing = true;

                // Collects, in list order, the Id of every row whose GetChecked is true.
                List<Guid> ids =
                [
                    .. from r in this.vacationsConfigurationList where r.GetChecked() select r.Id,
                ];

                // Example: with rows A and B checked and C selected, A and B are deleted and C
                // stays.
                if (ids.Count < 1)
                {
                    // Compares each row by reference with the row object at the first selected
                    // handle. With one row selected, this yields that row's Id.
                    ids =
                    [
                        .. from r in this.vacationsConfigurationList where this.gridView2.GetSelectedRows().Length > 0 && this.gridView2.GetRow(this.gridView2.GetSelectedRows()[0]) == r select r.Id,
                    ];
                }

                // All ids go in one call; the returned list holds the configurations actually
                // deleted.
                List<VacationConfigurationDto> deleted = this.main.VacationConfigurationProxy.Delete(ids);
                // When nothing was deleted, the local list is left as it was.
                if (deleted.Count is 0)
                {
                    XtraMessageBox.Show(this.main.LookAndFeel, Resources.VACATION_CANNOT_BE_DELETED, time.track.Properties.Resources.DELETE_VACATIONS_CONFIGURATION, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // Removes each deleted id from the local list at its first match. The break is
                // required: size is read before RemoveAt shifts later items down, so continuing
                // the loop would index past the shortened list.
                for (int i = 0; i < deleted.Count; i++)
                {
                    int size = this.vacationsConfigurationList.Count;
                    for (int j = 0; j < size; j++)
                    {
                        if (this.vacationsConfigurationList[j].Id.Equals(deleted[i].Id))
                        {
                            this.vacationsConfigurationList.RemoveAt(j);
                            break;
                        }
                    }
                }
                // The same list object is reassigned, and RefreshDataSource redraws it without the
                // removed rows.
                this.gridControl2.DataSource = this.vacationsConfigurationList;
                this.gridControl2.RefreshDataSource();
            }
            catch (Exception exception)
            {
                XtraMessageBox.Show(this.main.LookAndFeel, exception.Message, time.track.Properties.Resources.DELETE_VACATIONS_CONFIGURATION, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                FormMain.Instance.SplashScreenManagerMain.CloseWaitForm();
                FormMain.Instance.Processing = false;
            }
        }

        /// <summary>
        /// Reloads through refreshVacationConfigurations without touching the editors.
        /// </summary>
        private void simpleButtonRefreshVacationsConfiguration_Click(object sender, EventArgs e)
        {
            this.refreshVacationConfigurations();
        }

        /// <summary>
        /// Saves the general vacation settings as a single ConfigurationDto. Fields not set here
        /// are sent with their defaults, and no wait form is shown for this call.
        /// </summary>
        private void simpleButtonSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Same error-provider gate as add.
                if (this.dxErrorProvider1.HasErrors)
                {
                    return;
                }
                // Three separate lookups read the stored general settings as strings, which are
                // then compared by exact text.
                string existingDots = this.main.ProcessValidator.GetGeneralConfiguration("ExistingDots");
                string reader2IsAccess = this.main.ProcessValidator.GetGeneralConfiguration("Reader2IsAccess");
                string reader1IsClock = this.main.ProcessValidator.GetGeneralConfiguration("Reader1IsClock");
                // Example: ExistingDots "3", Reader2IsAccess "0" and Reader1IsClock "1" give
                // hasClock. HasClock is then stored true unless
                // SaveEntriesMustFollowAlternateOrder reads exactly "True"; any other combination
                // stores false. If a lookup yields null, Equals throws and the catch reports it.
                bool hasClock = (existingDots.Equals("2") || existingDots.Equals("3")) && reader2IsAccess.Equals("0") && reader1IsClock.Equals("1");
                bool generalHasClock = false;
                if (hasClock)
                {
                    string entriesMustFollowAlternateOrder = this.main.ProcessValidator.GetGeneralConfiguration("SaveEntriesMustFollowAlternateOrder");
                    // Equals is case-sensitive here, so "True" gives false while "true" or "False"
                    // gives true.
                    generalHasClock = !entriesMustFollowAlternateOrder.Equals("True");
                }
                // Only these eight properties are set, and every other property of the DTO keeps
                // its default when put.
                ConfigurationDto generalConfig = new()
                {
                    HasClock = generalHasClock,
                    VacationsWithoutSchedule = this.checkEditVacationsWithoutSchedule.Checked,
                    DiscountVacationsIfWork = this.checkEditDiscountVacationsIfWork.Checked,
                    AllowEmployeesChangeBackVacations = this.checkEditAllowEmployeesChangeBackVacations.Checked,
                    DifferentColorsWhenMovements = this.checkEditDifferentColorsWhenMovements.Checked,
                    AlertsWhenMovements = this.checkEditAlertsWhenMovements.Checked,
                    VacationsCantCancelApproved = this.checkEditDontAllowCancelApprovedVacations.Checked,
                    VacationsMinConsecutiveDays =  (int)this.spinEditVacationsMinConsecutiveDays.Value,
                };
                // A single-entry list, as the proxy's Put takes a list.
                List<ConfigurationDto> configurationList = [generalConfig];

                List<ConfigurationDto> saved = this.main.ConfigurationProxy.Put(configurationList);
                // Any returned entry counts as success.
                if (saved.Count > 0)
                {
                    XtraMessageBox.Show(this.main.LookAndFeel, Resources.SUCCESFULL_UPDATE, time.track.Properties.Resources.VACATIONS_CONFIGURATIONS_GENERAL, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // Reached when Put returns an empty list.
                XtraMessageBox.Show(this.main.LookAndFeel, time.track.Properties.Resources.VACATIONS_NOT_SAVE, time.track.Properties.Resources.VACATIONS_CONFIGURATIONS_GENERAL, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception exception)
            {
                XtraMessageBox.Show(this.main.LookAndFeel, exception.Message, time.track.Properties.Resources.VACATIONS_CONFIGURATIONS_GENERAL, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Opens the rule dialog for the selected configuration. Selection is checked on the
        /// configuration grid, not the rule grid. The rule passed is the first one with the same
        /// FirstYear; List.Find gives null when none match. The dialog result is discarded.
        /// </summary>
        private void simpleButtonEditVacationsEnhancementRule_Click(object sender, EventArgs e)
        {
            // The check is on the configuration grid's selection, although the dialog edits a
            // rule.
            if (this.gridView2.GetSelectedRows().Length is not 1)
            {
                XtraMessageBox.Show(this.main.LookAndFeel, Resources.ATLEAST_SELECT_ONE, Resources.ENHANCEMENT_OF_VACATIONS_EDIT_RULE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Each click creates a new dialog instance.
            FormModifyVacationsEnhancementRule formModifyVacationEnchancementRule = new();
            int focusedRowHandle = this.gridView2.FocusedRowHandle;
            // The focused row, not the selected one, supplies the configuration.
            VacationConfigurationDto selected = this.gridView2.GetRow(focusedRowHandle) as VacationConfigurationDto;
            formModifyVacationEnchancementRule.fillData(selected.VacationsEnhancementRules.Find(x => x.FirstYear == selected.FirstYear));
            _ = formModifyVacationEnchancementRule.ShowDialog();
        }

        private void simpleButtonAddVacationsEnhancementRule_Click(object sender, EventArgs e)
        {
            // An empty spin text stores MaxAbsences as 0.
            int? maxAbsences = null;
            if (!string.IsNullOrEmpty(this.spinEditmaxAbsences.Text))
            {
                // The cast truncates, so 2.7 becomes 2.
                maxAbsences = (int)this.spinEditmaxAbsences.Value;
            }

            // The rule's FirstYear comes from the start year spin, not from the grid selection,
            // and is the only link to its configuration.
            VacationEnhancementRuleDto vacationEnchancement = new()
            {
                MaxAbsences = maxAbsences ?? 0,
                NumberDaysToAdd = (double)this.spinEditnumberDaysToAdd.Value,
                Id = Guid.Empty,
                IsActive = this.checkEditisActive.Checked,
                FirstYear = Decimal.ToInt32(this.spinEditStartYear.Value),
                IdPerson = null
            };

            // Declared before the try. The catch returns, so saved is always assigned when the
            // code after finally runs.
            List<VacationEnhancementRuleDto> saved;
            // The wait form opens before the try, so finally always has one to close.
            FormMain.Instance.SplashScreenManagerMain.ShowWaitForm();
            FormMain.Instance.SplashScreenManagerMain.SetWaitFormCaption(Resources.SAVING);
            FormMain.Instance.Processing = true;
            try
            {
                saved = this.main.VacationEnhancementRuleProxy.Post([vacationEnchancement]);
            }
            catch (Exception exception)
            {
                XtraMessageBox.Show(this.main.LookAndFeel, exception.Message, Resources.ENHANCEMENT_OF_VACATIONS_ADD_RULE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            finally
            {
                // The wait form is closed right after the call, before the result is checked.
                FormMain.Instance.SplashScreenManagerMain.CloseWaitForm();
                FormMain.Instance.Processing = false;
            }
            // An empty result leaves the local list unchanged.
            if (saved.Count is 0)
            {
                XtraMessageBox.Show(this.main.LookAndFeel, Resources.ENHANCEMENT_OF_VACATIONS_RULE_NO_CHANGE, Resources.ENHANCEMENT_OF_VACATIONS_ADD_RULE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            XtraMessageBox.Show(this.main.LookAndFeel, Resources.SUCCESFULL_INSERT, Resources.ENHANCEMENT_OF_VACATIONS_ADD_RULE, MessageBoxButtons.OK, MessageBoxIcon.Information);

            // FindIndex gives -1 when no loaded configuration has that FirstYear. In that case the
            // local list is left unchanged.
            int idFirstYearConfig = this.vacationsConfigurationList.FindIndex(configuration => vacationEnchancement.FirstYear.Equals(configuration.FirstYear));
            // Filters out the -1 that FindIndex returns when nothing matches.
            if (idFirstYearConfig is >= 0 and < int.MaxValue)
            {
                // Adds the rule the server returned, saved[0], instead of the local object, so the
                // stored Id comes with it.
                this.vacationsConfigurationList[idFirstYearConfig].VacationsEnhancementRules.Add((VacationEnhancementRuleDto)saved[0]);
            }

            // Called whether or not a configuration matched.
            this.refreshVacationConfigurations();
        }

        /// <summary>
        /// Deletes the selected enhancement rule after a Yes/No confirmation, then removes it
        /// locally, found by FirstYear and then Id.
        /// </summary>
        private void simpleButtonDeleteVacationsEnhancementRule_Click(object sender, EventArgs e)
        {
            try
            {
                // The check is on the rule grid's selection, unlike in the edit handler.
                if (this.gridViewVacationsEnhancementRule.GetSelectedRows().Length is not 1)
                {
                    XtraMessageBox.Show(this.main.LookAndFeel, Resources.ATLEAST_SELECT_ONE, Resources.ENHANCEMENT_OF_VACATIONS_DELETE_RULE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // With Yes/No buttons, any answer other than No means Yes and continues.
                if (XtraMessageBox.Show(this.main.LookAndFeel, Resources.ENHANCEMENT_OF_VACATIONS_RULE_DELETE, Resources.ENHANCEMENT_OF_VACATIONS_DELETE_RULE, MessageBoxButtons.YesNo, MessageBoxIcon.Question) is DialogResult.No)
                {
                    return;
                }
                // The focused row is the one deleted; the check above only counts selected rows.
                int focusedRowHandle = this.gridViewVacationsEnhancementRule.FocusedRowHandle;
                // If the focused row is not a rule, selected is null; reading its Id then throws
                // and the catch reports it.
                VacationEnhancementRuleDto selected = this.gridViewVacationsEnhancementRule.GetRow(focusedRowHandle) as VacationEnhancementRuleDto;
                FormMain.Instance.SplashScreenManagerMain.ShowWaitForm();
                FormMain.Instance.SplashScreenManagerMain.SetWaitFormCaption(Resources.DELETING);
                FormMain.Instance.Processing = true;
                // Sends that single rule Id in a one-element collection.
                List<VacationEnhancementRuleDto> deleted = this.main.VacationEnhancementRuleProxy.Delete([selected.Id]);
                if (deleted.Count is 0)
                {
                    XtraMessageBox.Show(this.main.LookAndFeel, Resources.ENHANCEMENT_OF_VACATIONS_RULE_NO_CHANGE, Resources.ENHANCEMENT_OF_VACATIONS_DELETE_RULE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // Finds the owning configuration by the rule's FirstYear, then the rule inside it
                // by Id.
                int idFirstYearConfig = this.vacationsConfigurationList.FindIndex(configuration => selected.FirstYear.Equals(configuration.FirstYear));
                if (idFirstYearConfig is >= 0 and < int.MaxValue)
                {
                    int idVacationEnhancementRuleDtod = this.vacationsConfigurationList[idFirstYearConfig].VacationsEnhancementRules.FindIndex(vacationEnhancement => selected.Id.Equals(vacationEnhancement.Id));
                    if (idVacationEnhancementRuleDtod is >= 0 and < int.MaxValue)
                    {
                        // Removes only the local copy, since the server delete has already
                        // succeeded.
                        this.vacationsConfigurationList[idFirstYearConfig].VacationsEnhancementRules.RemoveAt(idVacationEnhancementRuleDtod);
                    }
                }

                // Runs after the local removal.
                this.refreshVacationConfigurations();
            }
            catch (Exception exception)
            {
                XtraMessageBox.Show(this.main.LookAndFeel, exception.Message, Resources.ENHANCEMENT_OF_VACATIONS_DELETE_RULE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                // Runs on every path, including the early returns that happen before the wait form
                // is shown.
                FormMain.Instance.SplashScreenManagerMain.CloseWaitForm();
                FormMain.Instance.Processing = false;
            }
        }

        /// <summary>
        /// Checking one per-month box clears the other, so at most one stays checked. Clearing the
        /// other raises its own CheckedChanged.
        /// </summary>
        private void checkEditTwoDaysForEachMonthOfWork_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkEditTwoDaysForEachMonthOfWork.Checked)
            {
                this.spinEditDaysToAdd.Enabled = false;
                this.checkEditOneDaysForEachMonthOfWork.Checked = false;
            }
            else
            {
                this.spinEditDaysToAdd.Enabled = true;
            }
        }

        /// <summary>
        /// Mirrors the two-days handler with the roles of the two boxes swapped.
        /// </summary>
        private void checkEditOneDaysForEachMonthOfWork_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkEditOneDaysForEachMonthOfWork.Checked)
            {
                this.spinEditDaysToAdd.Enabled = false;
                this.checkEditTwoDaysForEachMonthOfWork.Checked = false;
            }
            else
            {
                this.spinEditDaysToAdd.Enabled = true;
            }
        }

        /// <summary>
        /// Toggles the general text and back colour editors. The movement colour editors in
        /// layoutControl3 are not affected.
        /// </summary>
        private void checkEditDifferentColorsWhenMovements_CheckedChanged(object sender, EventArgs e)
        {
            // Runs only when the box changes, so until it is first toggled the colour editors keep
            // the enabled state they were created with.
            if (this.checkEditDifferentColorsWhenMovements.Checked)
            {
                colorEditTextColor.Enabled = true;
                colorEditBackColor.Enabled = true;
            }
            else
            {
                colorEditTextColor.Enabled = false;
                colorEditBackColor.Enabled = false;
            }
        }

        /// <summary>
        /// Releases the container's components, including the error provider, before the base
        /// control disposes its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control, binds the grid columns by FieldName and wires the handlers.
        /// Layout is suspended on the group, all three layout controls and this control, then
        /// resumed at the end, innermost layout control first.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.groupControl1 = new GroupControl();
            this.layoutControl1 = new LayoutControl();
            this.layoutControl9 = new LayoutControl();
            this.layoutControl3 = new LayoutControl();
            this.simpleButtonClose = new SimpleButton();
            this.simpleButtonSave = new SimpleButton();
            this.simpleButtonRefreshVacationsConfiguration = new SimpleButton();
            this.simpleButtonAddVacationsConfiguration = new SimpleButton();
            this.simpleButtonDeleteVacationsConfiguration = new SimpleButton();
            this.simpleButtonDeleteVacationsEnhancementRule = new SimpleButton();
            this.simpleButtonEditVacationsEnhancementRule = new SimpleButton();
            this.simpleButtonAddVacationsEnhancementRule = new SimpleButton();
            this.gridControl2 = new GridControl();
            this.gridView2 = new GridView();
            this.gridColumnId = new GridColumn();
            this.gridColumnFirstYear = new GridColumn();
            this.gridColumnLastYear = new GridColumn();
            this.gridColumnNumberDaysToAdd = new GridColumn();
            this.gridColumnTwoDay = new GridColumn();
            this.gridColumnOneDay = new GridColumn();
            this.repositoryItemCheckEdit1 = new RepositoryItemCheckEdit();
            this.gridControlVacationsEnhancementRule = new GridControl();
            this.gridViewVacationsEnhancementRule = new GridView();
            this.gridColumnIdVacationsEnhancementRule = new GridColumn();
            this.gridColumnMaxAbsences = new GridColumn();
            this.gridColumnEnhancementRuleNumberDaysToAdd = new GridColumn();
            this.gridColumnIsActive = new GridColumn();
            this.repositoryItemCheckEdit2 = new RepositoryItemCheckEdit();
            this.textEditVacationsDays = new TextEdit();
            this.textEditVacationsCode = new TextEdit();
            this.checkEditVacationsWithoutSchedule = new CheckEdit();
            this.checkEditDiscountVacationsIfWork = new CheckEdit();
            this.checkEditTwoDaysForEachMonthOfWork = new CheckEdit();
            this.checkEditOneDaysForEachMonthOfWork = new CheckEdit();
            this.checkEditAllowEmployeesChangeBackVacations = new CheckEdit();
            this.checkEditDifferentColorsWhenMovements = new CheckEdit();
            this.checkEditAlertsWhenMovements = new CheckEdit();
            this.checkEditDontAllowCancelApprovedVacations = new CheckEdit();
            this.checkEditisActive = new CheckEdit();
            this.spinEditStartYear = new SpinEdit();
            this.spinEditEndYear = new SpinEdit();
            this.spinEditDaysToAdd = new SpinEdit();
            this.spinEditnumberDaysToAdd = new SpinEdit();
            this.spinEditmaxAbsences = new SpinEdit();
            this.spinEditVacationsMinConsecutiveDays = new SpinEdit();
            this.colorEditBackColor = new ColorEdit();
            this.colorEditTextColor = new ColorEdit();
            this.colorEditTextColorWhenMovements = new ColorEdit();
            this.colorEditBackColorWhenMovements = new ColorEdit();
            this.layoutControlGroup1 = new LayoutControlGroup();
            this.layoutControlGroup3 = new LayoutControlGroup();
            this.layoutControlGroup4 = new LayoutControlGroup();
            this.layoutControlGroup18 = new LayoutControlGroup();
            this.layoutControlItem1 = new LayoutControlItem();
            this.layoutControlItem2 = new LayoutControlItem();
            this.layoutControlItem3 = new LayoutControlItem();
            this.layoutControlItem4 = new LayoutControlItem();
            this.layoutControlItem5 = new LayoutControlItem();
            this.layoutControlItem6 = new LayoutControlItem();
            this.layoutControlItem7 = new LayoutControlItem();
            this.layoutControlItem8 = new LayoutControlItem();
            this.layoutControlItem9 = new LayoutControlItem();
            this.layoutControlItem10 = new LayoutControlItem();
            this.layoutControlItem11 = new LayoutControlItem();
            this.layoutControlItem12 = new LayoutControlItem();
            this.layoutControlItem13 = new LayoutControlItem();
            this.layoutControlItem14 = new LayoutControlItem();
            this.layoutControlItem15 = new LayoutControlItem();
            this.layoutControlItem16 = new LayoutControlItem();
            this.layoutControlItem17 = new LayoutControlItem();
            this.layoutControlItem18 = new LayoutControlItem();
            this.layoutControlItem19 = new LayoutControlItem();
            this.layoutControlItem20 = new LayoutControlItem();
            this.layoutControlItem21 = new LayoutControlItem();
            this.layoutControlItem22 = new LayoutControlItem();
            this.layoutControlItem23 = new LayoutControlItem();
            this.layoutControlItem24 = new LayoutControlItem();
            this.layoutControlItem25 = new LayoutControlItem();
            this.layoutControlItem26 = new LayoutControlItem();
            this.layoutControlItem35 = new LayoutControlItem();
            this.layoutControlItem36 = new LayoutControlItem();
            this.layoutControlItem39 = new LayoutControlItem();
            this.layoutControlItem40 = new LayoutControlItem();
            this.layoutControlItem41 = new LayoutControlItem();
            this.layoutControlItem43 = new LayoutControlItem();
            this.layoutControlItemVacationsMinConsecutiveDays = new LayoutControlItem();
            this.emptySpaceItem1 = new EmptySpaceItem();
            this.emptySpaceItem3 = new EmptySpaceItem();
            this.emptySpaceItem4 = new EmptySpaceItem();
            this.dxErrorProvider1 = new DXErrorProvider(this.components);
            this.groupControl1.SuspendLayout();
            this.layoutControl1.SuspendLayout();
            this.layoutControl9.SuspendLayout();
            this.layoutControl3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.layoutControl1);
            this.groupControl1.Dock = DockStyle.Fill;
            this.groupControl1.Name = "groupControl1";
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.gridControl2);
            this.layoutControl1.Controls.Add(this.simpleButtonClose);
            this.layoutControl1.Controls.Add(this.simpleButtonSave);
            this.layoutControl1.Controls.Add(this.simpleButtonRefreshVacationsConfiguration);
            this.layoutControl1.Controls.Add(this.simpleButtonAddVacationsConfiguration);
            this.layoutControl1.Controls.Add(this.simpleButtonDeleteVacationsConfiguration);
            this.layoutControl1.Controls.Add(this.simpleButtonAddVacationsEnhancementRule);
            this.layoutControl1.Controls.Add(this.simpleButtonEditVacationsEnhancementRule);
            this.layoutControl1.Controls.Add(this.simpleButtonDeleteVacationsEnhancementRule);
            this.layoutControl1.Controls.Add(this.textEditVacationsDays);
            this.layoutControl1.Controls.Add(this.textEditVacationsCode);
            this.layoutControl1.Controls.Add(this.checkEditVacationsWithoutSchedule);
            this.layoutControl1.Controls.Add(this.checkEditDiscountVacationsIfWork);
            this.layoutControl1.Controls.Add(this.checkEditTwoDaysForEachMonthOfWork);
            this.layoutControl1.Controls.Add(this.checkEditOneDaysForEachMonthOfWork);
            this.layoutControl1.Controls.Add(this.checkEditAllowEmployeesChangeBackVacations);
            this.layoutControl1.Controls.Add(this.checkEditDifferentColorsWhenMovements);
            this.layoutControl1.Controls.Add(this.checkEditAlertsWhenMovements);
            this.layoutControl1.Controls.Add(this.checkEditDontAllowCancelApprovedVacations);
            this.layoutControl1.Controls.Add(this.checkEditisActive);
            this.layoutControl1.Controls.Add(this.spinEditStartYear);
            this.layoutControl1.Controls.Add(this.spinEditEndYear);
            this.layoutControl1.Controls.Add(this.spinEditDaysToAdd);
            this.layoutControl1.Controls.Add(this.spinEditnumberDaysToAdd);
            this.layoutControl1.Controls.Add(this.spinEditmaxAbsences);
            this.layoutControl1.Controls.Add(this.spinEditVacationsMinConsecutiveDays);
            this.layoutControl1.Controls.Add(this.colorEditBackColor);
            this.layoutControl1.Controls.Add(this.colorEditTextColor);
            this.layoutControl1.Controls.Add(this.layoutControl3);
            this.layoutControl1.Controls.Add(this.layoutControl9);
            this.layoutControl1.Dock = DockStyle.Fill;
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // layoutControl3
            // 
            this.layoutControl3.Controls.Add(this.colorEditTextColorWhenMovements);
            this.layoutControl3.Controls.Add(this.colorEditBackColorWhenMovements);
            this.layoutControl3.Name = "layoutControl3";
            this.layoutControl3.Root.Items.AddRange(new BaseLayoutItem[] { this.layoutControlItem22, this.layoutControlItem23 });
            // 
            // layoutControl9
            // 
            this.layoutControl9.Controls.Add(this.gridControlVacationsEnhancementRule);
            this.layoutControl9.Name = "layoutControl9";
            this.layoutControl9.Root = this.layoutControlGroup18;
            // 
            // gridControl2
            // 
            this.gridControl2.MainView = this.gridView2;
            this.gridControl2.Name = "gridControl2";
            this.gridControl2.RepositoryItems.AddRange(new RepositoryItem[] { this.repositoryItemCheckEdit1 });
            this.gridControl2.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gridView2 });
            // 
            // gridView2
            // 
            this.gridView2.Columns.AddRange(new GridColumn[] { this.gridColumnId, this.gridColumnFirstYear, this.gridColumnLastYear, this.gridColumnNumberDaysToAdd, this.gridColumnTwoDay, this.gridColumnOneDay });
            this.gridView2.GridControl = this.gridControl2;
            this.gridView2.Name = "gridView2";
            // 
            // gridColumnId
            // 
            this.gridColumnId.FieldName = "Id";
            this.gridColumnId.Name = "gridColumnId";
            // 
            // gridColumnFirstYear
            // 
            this.gridColumnFirstYear.FieldName = "FirstYear";
            this.gridColumnFirstYear.Name = "gridColumnFirstYear";
            this.gridColumnFirstYear.Visible = true;
            this.gridColumnFirstYear.VisibleIndex = 0;
            // 
            // gridColumnLastYear
            // 
            this.gridColumnLastYear.FieldName = "LastYear";
            this.gridColumnLastYear.Name = "gridColumnLastYear";
            this.gridColumnLastYear.Visible = true;
            this.gridColumnLastYear.VisibleIndex = 1;
            // 
            // gridColumnNumberDaysToAdd
            // 
            this.gridColumnNumberDaysToAdd.FieldName = "NumberDaysToAdd";
            this.gridColumnNumberDaysToAdd.Name = "gridColumnNumberDaysToAdd";
            this.gridColumnNumberDaysToAdd.Visible = true;
            this.gridColumnNumberDaysToAdd.VisibleIndex = 2;
            // 
            // gridColumnTwoDay
            // 
            this.gridColumnTwoDay.ColumnEdit = this.repositoryItemCheckEdit1;
            this.gridColumnTwoDay.FieldName = "TwoDay";
            this.gridColumnTwoDay.Name = "gridColumnTwoDay";
            this.gridColumnTwoDay.Visible = true;
            this.gridColumnTwoDay.VisibleIndex = 3;
            // 
            // gridColumnOneDay
            // 
            this.gridColumnOneDay.ColumnEdit = this.repositoryItemCheckEdit1;
            this.gridColumnOneDay.FieldName = "OneDay";
            this.gridColumnOneDay.Name = "gridColumnOneDay";
            this.gridColumnOneDay.Visible = true;
            this.gridColumnOneDay.VisibleIndex = 4;
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // gridControlVacationsEnhancementRule
            // 
            this.gridControlVacationsEnhancementRule.MainView = this.gridViewVacationsEnhancementRule;
            this.gridControlVacationsEnhancementRule.Name = "gridControlVacationsEnhancementRule";
            this.gridControlVacationsEnhancementRule.RepositoryItems.AddRange(new RepositoryItem[] { this.repositoryItemCheckEdit2 });
            this.gridControlVacationsEnhancementRule.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gridViewVacationsEnhancementRule });
            // 
            // gridViewVacationsEnhancementRule
            // 
            this.gridViewVacationsEnhancementRule.Columns.AddRange(new GridColumn[] { this.gridColumnIdVacationsEnhancementRule, this.gridColumnMaxAbsences, this.gridColumnEnhancementRuleNumberDaysToAdd, this.gridColumnIsActive });
            this.gridViewVacationsEnhancementRule.GridControl = this.gridControlVacationsEnhancementRule;
            this.gridViewVacationsEnhancementRule.Name = "gridViewVacationsEnhancementRule";
            // 
            // gridColumnIdVacationsEnhancementRule
            // 
            this.gridColumnIdVacationsEnhancementRule.FieldName = "Id";
            this.gridColumnIdVacationsEnhancementRule.Name = "gridColumnIdVacationsEnhancementRule";
            // 
            // gridColumnMaxAbsences
            // 
            this.gridColumnMaxAbsences.FieldName = "MaxAbsences";
            this.gridColumnMaxAbsences.Name = "gridColumnMaxAbsences";
            this.gridColumnMaxAbsences.Visible = true;
            this.gridColumnMaxAbsences.VisibleIndex = 0;
            // 
            // gridColumnEnhancementRuleNumberDaysToAdd
            // 
            this.gridColumnEnhancementRuleNumberDaysToAdd.FieldName = "NumberDaysToAdd";
            this.gridColumnEnhancementRuleNumberDaysToAdd.Name = "gridColumnEnhancementRuleNumberDaysToAdd";
            this.gridColumnEnhancementRuleNumberDaysToAdd.Visible = true;
            this.gridColumnEnhancementRuleNumberDaysToAdd.VisibleIndex = 1;
            // 
            // gridColumnIsActive
            // 
            this.gridColumnIsActive.ColumnEdit = this.repositoryItemCheckEdit2;
            this.gridColumnIsActive.FieldName = "IsActive";
            this.gridColumnIsActive.Name = "gridColumnIsActive";
            this.gridColumnIsActive.Visible = true;
            this.gridColumnIsActive.VisibleIndex = 2;
            // 
            // repositoryItemCheckEdit2
            // 
            this.repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
            // 
            // simpleButtonClose
            // 
            this.simpleButtonClose.Name = "simpleButtonClose";
            // 
            // simpleButtonSave
            // 
            this.simpleButtonSave.Name = "simpleButtonSave";
            this.simpleButtonSave.Click += this.simpleButtonSave_Click;
            // 
            // simpleButtonRefreshVacationsConfiguration
            // 
            this.simpleButtonRefreshVacationsConfiguration.Name = "simpleButtonRefreshVacationsConfiguration";
            this.simpleButtonRefreshVacationsConfiguration.Click += this.simpleButtonRefreshVacationsConfiguration_Click;
            // 
            // simpleButtonAddVacationsConfiguration
            // 
            this.simpleButtonAddVacationsConfiguration.Name = "simpleButtonAddVacationsConfiguration";
            this.simpleButtonAddVacationsConfiguration.Click += this.simpleButtonAddVacationsConfiguration_Click;
            // 
            // simpleButtonDeleteVacationsConfiguration
            // 
            this.simpleButtonDeleteVacationsConfiguration.Name = "simpleButtonDeleteVacationsConfiguration";
            this.simpleButtonDeleteVacationsConfiguration.Click += this.simpleButtonDeleteVacationsConfiguration_Click;
            // 
            // simpleButtonAddVacationsEnhancementRule
            // 
            this.simpleButtonAddVacationsEnhancementRule.Name = "simpleButtonAddVacationsEnhancementRule";
            this.simpleButtonAddVacationsEnhancementRule.Click += this.simpleButtonAddVacationsEnhancementRule_Click;
            // 
            // simpleButtonEditVacationsEnhancementRule
            // 
            this.simpleButtonEditVacationsEnhancementRule.Name = "simpleButtonEditVacationsEnhancementRule";
            this.simpleButtonEditVacationsEnhancementRule.Click += this.simpleButtonEditVacationsEnhancementRule_Click;
            // 
            // simpleButtonDeleteVacationsEnhancementRule
            // 
            this.simpleButtonDeleteVacationsEnhancementRule.Name = "simpleButtonDeleteVacationsEnhancementRule";
            this.simpleButtonDeleteVacationsEnhancementRule.Click += this.simpleButtonDeleteVacationsEnhancementRule_Click;
            // 
            // textEditVacationsDays
            // 
            this.textEditVacationsDays.Name = "textEditVacationsDays";
            // 
            // textEditVacationsCode
            // 
            this.textEditVacationsCode.Name = "textEditVacationsCode";
            // 
            // checkEditVacationsWithoutSchedule
            // 
            this.checkEditVacationsWithoutSchedule.Name = "checkEditVacationsWithoutSchedule";
            // 
            // checkEditDiscountVacationsIfWork
            // 
            this.checkEditDiscountVacationsIfWork.Name = "checkEditDiscountVacationsIfWork";
            // 
            // checkEditTwoDaysForEachMonthOfWork
            // 
            this.checkEditTwoDaysForEachMonthOfWork.Name = "checkEditTwoDaysForEachMonthOfWork";
            this.checkEditTwoDaysForEachMonthOfWork.CheckedChanged += this.checkEditTwoDaysForEachMonthOfWork_CheckedChanged;
            // 
            // checkEditOneDaysForEachMonthOfWork
            // 
            this.checkEditOneDaysForEachMonthOfWork.Name = "checkEditOneDaysForEachMonthOfWork";
            this.checkEditOneDaysForEachMonthOfWork.CheckedChanged += this.checkEditOneDaysForEachMonthOfWork_CheckedChanged;
            // 
            // checkEditAllowEmployeesChangeBackVacations
            // 
            this.checkEditAllowEmployeesChangeBackVacations.Name = "checkEditAllowEmployeesChangeBackVacations";
            // 
            // checkEditDifferentColorsWhenMovements
            // 
            this.checkEditDifferentColorsWhenMovements.Name = "checkEditDifferentColorsWhenMovements";
            this.checkEditDifferentColorsWhenMovements.CheckedChanged += this.checkEditDifferentColorsWhenMovements_CheckedChanged;
            // 
            // checkEditAlertsWhenMovements
            // 
            this.checkEditAlertsWhenMovements.Name = "checkEditAlertsWhenMovements";
            // 
            // checkEditDontAllowCancelApprovedVacations
            // 
            this.checkEditDontAllowCancelApprovedVacations.Name = "checkEditDontAllowCancelApprovedVacations";
            // 
            // checkEditisActive
            // 
            this.checkEditisActive.Name = "checkEditisActive";
            // 
            // spinEditStartYear
            // 
            this.spinEditStartYear.Name = "spinEditStartYear";
            // 
            // spinEditEndYear
            // 
            this.spinEditEndYear.Name = "spinEditEndYear";
            // 
            // spinEditDaysToAdd
            // 
            this.spinEditDaysToAdd.Name = "spinEditDaysToAdd";
            // 
            // spinEditnumberDaysToAdd
            // 
            this.spinEditnumberDaysToAdd.Name = "spinEditnumberDaysToAdd";
            // 
            // spinEditmaxAbsences
            // 
            this.spinEditmaxAbsences.Name = "spinEditmaxAbsences";
            // 
            // spinEditVacationsMinConsecutiveDays
            // 
            this.spinEditVacationsMinConsecutiveDays.Name = "spinEditVacationsMinConsecutiveDays";
            // 
            // colorEditBackColor
            // 
            this.colorEditBackColor.Name = "colorEditBackColor";
            // 
            // colorEditTextColor
            // 
            this.colorEditTextColor.Name = "colorEditTextColor";
            // 
            // colorEditTextColorWhenMovements
            // 
            this.colorEditTextColorWhenMovements.Name = "colorEditTextColorWhenMovements";
            // 
            // colorEditBackColorWhenMovements
            // 
            this.colorEditBackColorWhenMovements.Name = "colorEditBackColorWhenMovements";
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { this.layoutControlItem14, this.layoutControlItem13, this.layoutControlItem11, this.layoutControlItem8, this.layoutControlItem17, this.emptySpaceItem1, this.layoutControlGroup3, this.layoutControlGroup4 });
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.Items.AddRange(new BaseLayoutItem[] { this.layoutControlItem1, this.layoutControlItem2, this.layoutControlItem3, this.layoutControlItem12, this.layoutControlItem10, this.layoutControlItem4, this.layoutControlItem9, this.layoutControlItem5, this.layoutControlItem15, this.layoutControlItem6, this.layoutControlItem16, this.layoutControlItem18, this.layoutControlItem19, this.layoutControlItem20, this.layoutControlItem21, this.layoutControlItem24, this.layoutControlItemVacationsMinConsecutiveDays, this.layoutControlItem7, this.emptySpaceItem4 });
            this.layoutControlGroup3.Name = "layoutControlGroup3";
            // 
            // layoutControlGroup4
            // 
            this.layoutControlGroup4.Items.AddRange(new BaseLayoutItem[] { this.layoutControlItem35, this.layoutControlItem39, this.layoutControlItem40, this.layoutControlItem36, this.layoutControlItem41, this.layoutControlItem43, this.layoutControlItem26, this.emptySpaceItem3 });
            this.layoutControlGroup4.Name = "layoutControlGroup4";
            // 
            // layoutControlGroup18
            // 
            this.layoutControlGroup18.Items.AddRange(new BaseLayoutItem[] { this.layoutControlItem25 });
            this.layoutControlGroup18.Name = "layoutControlGroup18";
            this.layoutControlGroup18.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.spinEditStartYear;
            this.layoutControlItem1.Name = "layoutControlItem1";
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.spinEditEndYear;
            this.layoutControlItem2.Name = "layoutControlItem2";
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.spinEditDaysToAdd;
            this.layoutControlItem3.Name = "layoutControlItem3";
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.textEditVacationsDays;
            this.layoutControlItem4.Name = "layoutControlItem4";
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.checkEditDiscountVacationsIfWork;
            this.layoutControlItem5.Name = "layoutControlItem5";
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.colorEditBackColor;
            this.layoutControlItem6.Name = "layoutControlItem6";
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.simpleButtonSave;
            this.layoutControlItem7.Name = "layoutControlItem7";
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.simpleButtonDeleteVacationsConfiguration;
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.checkEditVacationsWithoutSchedule;
            this.layoutControlItem9.Name = "layoutControlItem9";
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.checkEditOneDaysForEachMonthOfWork;
            this.layoutControlItem10.Name = "layoutControlItem10";
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.simpleButtonRefreshVacationsConfiguration;
            this.layoutControlItem11.Name = "layoutControlItem11";
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.checkEditTwoDaysForEachMonthOfWork;
            this.layoutControlItem12.Name = "layoutControlItem12";
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.Control = this.simpleButtonAddVacationsConfiguration;
            this.layoutControlItem13.Name = "layoutControlItem13";
            // 
            // layoutControlItem14
            // 
            this.layoutControlItem14.Control = this.gridControl2;
            this.layoutControlItem14.Name = "layoutControlItem14";
            this.layoutControlItem14.TextVisible = false;
            // 
            // layoutControlItem15
            // 
            this.layoutControlItem15.Control = this.textEditVacationsCode;
            this.layoutControlItem15.Name = "layoutControlItem15";
            // 
            // layoutControlItem16
            // 
            this.layoutControlItem16.Control = this.colorEditTextColor;
            this.layoutControlItem16.Name = "layoutControlItem16";
            // 
            // layoutControlItem17
            // 
            this.layoutControlItem17.Control = this.simpleButtonClose;
            this.layoutControlItem17.Name = "layoutControlItem17";
            this.layoutControlItem17.TextVisible = false;
            // 
            // layoutControlItem18
            // 
            this.layoutControlItem18.Control = this.checkEditAllowEmployeesChangeBackVacations;
            this.layoutControlItem18.Name = "layoutControlItem18";
            this.layoutControlItem18.TextVisible = false;
            // 
            // layoutControlItem19
            // 
            this.layoutControlItem19.Control = this.checkEditDontAllowCancelApprovedVacations;
            this.layoutControlItem19.Name = "layoutControlItem19";
            // 
            // layoutControlItem20
            // 
            this.layoutControlItem20.Control = this.checkEditDifferentColorsWhenMovements;
            this.layoutControlItem20.Name = "layoutControlItem20";
            this.layoutControlItem20.TextVisible = false;
            // 
            // layoutControlItem21
            // 
            this.layoutControlItem21.Control = this.checkEditAlertsWhenMovements;
            this.layoutControlItem21.Name = "layoutControlItem21";
            this.layoutControlItem21.TextVisible = false;
            // 
            // layoutControlItem22
            // 
            this.layoutControlItem22.Control = this.colorEditTextColorWhenMovements;
            this.layoutControlItem22.Name = "layoutControlItem22";
            // 
            // layoutControlItem23
            // 
            this.layoutControlItem23.Control = this.colorEditBackColorWhenMovements;
            this.layoutControlItem23.Name = "layoutControlItem23";
            // 
            // layoutControlItem24
            // 
            this.layoutControlItem24.Control = this.layoutControl3;
            this.layoutControlItem24.Name = "layoutControlItem24";
            this.layoutControlItem24.TextVisible = false;
            // 
            // layoutControlItem25
            // 
            this.layoutControlItem25.Control = this.gridControlVacationsEnhancementRule;
            this.layoutControlItem25.Name = "layoutControlItem25";
            this.layoutControlItem25.TextVisible = false;
            // 
            // layoutControlItem26
            // 
            this.layoutControlItem26.Control = this.layoutControl9;
            this.layoutControlItem26.Name = "layoutControlItem26";
            this.layoutControlItem26.TextVisible = false;
            // 
            // layoutControlItem35
            // 
            this.layoutControlItem35.Control = this.checkEditisActive;
            this.layoutControlItem35.Name = "layoutControlItem35";
            // 
            // layoutControlItem36
            // 
            this.layoutControlItem36.Control = this.simpleButtonAddVacationsEnhancementRule;
            this.layoutControlItem36.Name = "layoutControlItem36";
            // 
            // layoutControlItem39
            // 
            this.layoutControlItem39.Control = this.spinEditnumberDaysToAdd;
            this.layoutControlItem39.Name = "layoutControlItem39";
            // 
            // layoutControlItem40
            // 
            this.layoutControlItem40.Control = this.spinEditmaxAbsences;
            this.layoutControlItem40.Name = "layoutControlItem40";
            // 
            // layoutControlItem41
            // 
            this.layoutControlItem41.Control = this.simpleButtonEditVacationsEnhancementRule;
            this.layoutControlItem41.Name = "layoutControlItem41";
            this.layoutControlItem41.TextVisible = false;
            // 
            // layoutControlItem43
            // 
            this.layoutControlItem43.Control = this.simpleButtonDeleteVacationsEnhancementRule;
            this.layoutControlItem43.Name = "layoutControlItem43";
            this.layoutControlItem43.TextVisible = false;
            // 
            // layoutControlItemVacationsMinConsecutiveDays
            // 
            this.layoutControlItemVacationsMinConsecutiveDays.Control = this.spinEditVacationsMinConsecutiveDays;
            this.layoutControlItemVacationsMinConsecutiveDays.Name = "layoutControlItemVacationsMinConsecutiveDays";
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            // 
            // dxErrorProvider1
            // 
            this.dxErrorProvider1.ContainerControl = this;
            // 
            // VacationsConfiguration
            // 
            this.Controls.Add(this.groupControl1);
            this.Name = "VacationsConfiguration";
            this.Size = new System.Drawing.Size(1000, 700);
            this.layoutControl3.ResumeLayout(false);
            this.layoutControl9.ResumeLayout(false);
            this.layoutControl1.ResumeLayout(false);
            this.groupControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

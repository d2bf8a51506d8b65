/*
 * Backs the vacation settings screen. refreshVacationConfigurations loads the configurations from
 * main.VacationConfigurationProxy into one grid, then shows the focused configuration's
 * enhancement rules in a second grid. The two screen classes convert stored rows with From and
 * convert back with ToEntity: colour text becomes ARGB integers and back, and days to add moves
 * between double and int. FormModifyVacationsEnhancementRule must get fillData before its OK
 * click; the click writes the edited values into that same rule object and sends it through
 * FormMain.VacationEnhancementRuleProxy.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Entities = track.domain.Entities;

namespace time.track
{
    public partial class VacationsConfiguration
    {
        /// <summary>
        /// Reloads the configurations into their grid and shows the enhancement rules of the focused one.
        /// </summary>
        public void refreshVacationConfigurations()
        {
            // The focused handle is read before the data source is replaced so it can be put back
            // afterwards. It is restored only while that index still exists: focus 5 with 4 rows
            // reloaded leaves focus where the grid put it.
            int focused = gridView2.FocusedRowHandle;
            vacationsConfigurationList = main.VacationConfigurationProxy.Get();
            gridControl2.DataSource = vacationsConfigurationList;
            gridControl2.RefreshDataSource();
            if (focused >= 0 && focused < vacationsConfigurationList.Count)
            {
                gridView2.FocusedRowHandle = focused;
            }
            // When no row is focused, or the row is not a configuration, the rules grid gets an
            // empty list rather than keeping the rules of the previously shown configuration.
            VacationConfigurationDto selected = gridView2.GetRow(gridView2.FocusedRowHandle) as VacationConfigurationDto;
            gridControlVacationsEnhancementRule.DataSource = selected?.VacationsEnhancementRules ?? new List<VacationEnhancementRuleDto>();
            gridControlVacationsEnhancementRule.RefreshDataSource();
        }
    }

    /// <summary>
    /// The vacation settings screen's view of a VacationsConfiguration row: colours as ARGB numbers,
    /// days to add as a number, and the enhancement rules of its first year as a list.
    /// </summary>
    public class VacationConfigurationDto
    {
        public Guid Id { get; set; }
        public int FirstYear { get; set; }
        public int LastYear { get; set; }
        public double NumberDaysToAdd { get; set; }
        public bool TwoDay { get; set; }
        public bool OneDay { get; set; }
        public bool WithoutSchedule { get; set; }
        public bool DiscountIfWork { get; set; }
        public int Days { get; set; }
        public int Color { get; set; }
        public int BackColor { get; set; }
        public string Code { get; set; }
        public bool AllowEmployeesChangeBackVacations { get; set; }
        public bool DifferentColorsWhenMovements { get; set; }
        public bool AlertsWhenMovements { get; set; }
        public int ColorWhenMovements { get; set; }
        public int BackColorWhenMovements { get; set; }
        public bool VacationsCantCancelApproved { get; set; }
        public int VacationsMinConsecutiveDays { get; set; }
        public Guid? IdPerson { get; set; }
        public List<VacationEnhancementRuleDto> VacationsEnhancementRules { get; set; } = new List<VacationEnhancementRuleDto>();
        /// <summary>
        /// Checked is screen-only state: From leaves it false and ToEntity does not carry it.
        /// </summary>
        public bool Checked { get; set; }

        public bool GetChecked() => Checked;

        public void GotId(Guid id) => Id = id;

        /// <summary>
        /// Stored colours are text parsed with the invariant culture, and anything that does not
        /// parse becomes 0. For example "-16777216" gives -16777216 and "red" gives 0. ToEntity
        /// then writes 0 back as "0".
        /// </summary>
        private static int Argb(string value) => int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int argb) ? argb : 0;

        /// <summary>
        /// The rules are passed in already converted rather than read from the row, so the caller
        /// decides which rules the configuration carries.
        /// </summary>
        internal static VacationConfigurationDto From(Entities.VacationConfigurationDto row, List<VacationEnhancementRuleDto> rules) => new VacationConfigurationDto
        {
            Id = row.Id, FirstYear = row.FirstYear, LastYear = row.LastYear, NumberDaysToAdd = row.NumberDaysToAdd, TwoDay = row.TwoDay, OneDay = row.OneDay,
            WithoutSchedule = row.WithoutSchedule, DiscountIfWork = row.DiscountIfWork, Days = row.Days, Color = Argb(row.Color), BackColor = Argb(row.BackColor),
            Code = row.Code, AllowEmployeesChangeBackVacations = row.AllowEmployeesChangeBackVacations, DifferentColorsWhenMovements = row.DifferentColorsWhenMovements,
            AlertsWhenMovements = row.AlertsWhenMovements, ColorWhenMovements = Argb(row.ColorWhenMovements), BackColorWhenMovements = Argb(row.BackColorWhenMovements),
            VacationsCantCancelApproved = row.VacationsCantCancelApproved, VacationsMinConsecutiveDays = row.VacationsMinConsecutiveDays, IdPerson = row.IdPerson,
            VacationsEnhancementRules = rules
        };

        /// <summary>
        /// The cast truncates toward zero: 2.7 days to add is stored as 2, and -1.5 as -1. Reading
        /// that row back gives 2.0, so a fractional value does not survive a save and reload.
        /// </summary>
        internal Entities.VacationConfigurationDto ToEntity() => new Entities.VacationConfigurationDto
        {
            Id = Id, FirstYear = FirstYear, LastYear = LastYear, NumberDaysToAdd = (int)NumberDaysToAdd, TwoDay = TwoDay, OneDay = OneDay,
            WithoutSchedule = WithoutSchedule, DiscountIfWork = DiscountIfWork, Days = Days, Color = Color.ToString(CultureInfo.InvariantCulture),
            BackColor = BackColor.ToString(CultureInfo.InvariantCulture), Code = Code, AllowEmployeesChangeBackVacations = AllowEmployeesChangeBackVacations,
            DifferentColorsWhenMovements = DifferentColorsWhenMovements, AlertsWhenMovements = AlertsWhenMovements,
            ColorWhenMovements = ColorWhenMovements.ToString(CultureInfo.InvariantCulture), BackColorWhenMovements = BackColorWhenMovements.ToString(CultureInfo.InvariantCulture),
            VacationsCantCancelApproved = VacationsCantCancelApproved, VacationsMinConsecutiveDays = VacationsMinConsecutiveDays, IdPerson = IdPerson
        };
    }

    /// <summary>The vacation settings screen's view of a VacationEnhancementRule row (days to add as a number).</summary>
    public class VacationEnhancementRuleDto
    {
        public Guid Id { get; set; }
        public int FirstYear { get; set; }
        public int MaxAbsences { get; set; }
        public double NumberDaysToAdd { get; set; }
        public bool IsActive { get; set; }
        public Guid? IdPerson { get; set; }
        public DateTime CreatedAt { get; set; }

        internal static VacationEnhancementRuleDto From(Entities.VacationEnhancementRuleDto row) => new VacationEnhancementRuleDto
        {
            Id = row.Id, FirstYear = row.FirstYear, MaxAbsences = row.MaxAbsences, NumberDaysToAdd = row.NumberDaysToAdd, IsActive = row.IsActive, IdPerson = row.IdPerson, CreatedAt = row.CreatedAt
        };

        /// <summary>
        /// A rule whose CreatedAt was never set is stamped with the current time on each
        /// conversion, so two ToEntity calls on such a rule give different times. A rule that
        /// already has a time keeps it.
        /// </summary>
        internal Entities.VacationEnhancementRuleDto ToEntity() => new Entities.VacationEnhancementRuleDto
        {
            Id = Id, FirstYear = FirstYear, MaxAbsences = MaxAbsences, NumberDaysToAdd = (int)NumberDaysToAdd, IsActive = IsActive, IdPerson = IdPerson,
            CreatedAt = CreatedAt == default ? DateTime.Now : CreatedAt
        };
    }

    /// <summary>
    /// Edits one vacation enhancement rule (days to add, maximum absences, active); OK writes it
    /// through FormMain.VacationEnhancementRuleProxy.
    /// </summary>
    public class FormModifyVacationsEnhancementRule : XtraForm
    {
        private readonly SpinEdit spinEditNumberDaysToAdd = new SpinEdit();
        private readonly SpinEdit spinEditMaxAbsences = new SpinEdit();
        private readonly CheckEdit checkEditIsActive = new CheckEdit();
        private readonly SimpleButton simpleButtonOk = new SimpleButton();
        /// <summary>
        /// Set by fillData and changed in place by the OK click, so the caller's own rule object
        /// sees the edited values.
        /// </summary>
        private VacationEnhancementRuleDto rule;

        public FormModifyVacationsEnhancementRule()
        {
            Text = Resources.ENHANCEMENT_OF_VACATIONS_EDIT_RULE;
            checkEditIsActive.Text = Resources.ENHANCEMENT_OF_VACATIONS_IS_ACTIVE;
            simpleButtonOk.Text = Properties.Resources.btn_save;
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            panel.Controls.AddRange(new Control[] { spinEditNumberDaysToAdd, spinEditMaxAbsences, checkEditIsActive, simpleButtonOk });
            Controls.Add(panel);
            simpleButtonOk.Click += simpleButtonOk_Click;
        }

        /// <summary>Shows the rule; with none (no rule for the configuration's first year) the dialog edits nothing.</summary>
        public void fillData(VacationEnhancementRuleDto vacationEnhancementRule)
        {
            rule = vacationEnhancementRule;
            // With no rule, OK stays disabled, so the click handler never runs against a null
            // rule. The editors keep whatever values they showed before.
            simpleButtonOk.Enabled = rule != null;
            if (rule != null)
            {
                spinEditNumberDaysToAdd.Value = (decimal)rule.NumberDaysToAdd;
                spinEditMaxAbsences.Value = rule.MaxAbsences;
                checkEditIsActive.Checked = rule.IsActive;
            }
        }

        private void simpleButtonOk_Click(object sender, EventArgs e)
        {
            // The values go into the rule before the Put, so they remain in the object even when
            // the Put returns nothing and the dialog stays open.
            rule.NumberDaysToAdd = (double)spinEditNumberDaysToAdd.Value;
            rule.MaxAbsences = (int)spinEditMaxAbsences.Value;
            rule.IsActive = checkEditIsActive.Checked;
            // A non-empty result from Put counts as saved and closes the modal dialog with OK. An
            // empty result sets None, which keeps the dialog open.
            DialogResult = FormMain.Instance.VacationEnhancementRuleProxy.Put(new List<VacationEnhancementRuleDto> { rule }).Count > 0 ? DialogResult.OK : DialogResult.None;
        }
    }
}

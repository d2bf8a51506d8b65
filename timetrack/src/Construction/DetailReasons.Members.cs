/*
 * Fills the reason detail form from a ReasonDto and writes it back, and runs the checks that can
 * stop a save. AddDataToFormWithOutContingents makes the DTO the edited Reason and decides Insert.
 * It sets each editor, turning 0/1 ints into check states and HTML colour text into Color, then
 * builds the approval level list from the reason facade. AddDataToFormContingents fills the
 * contingent checklist and keeps the stored links in ReasonContingentList.
 * GetDataFromFormWithOutContingents and GetDataFromFormContingents reverse this and rely on the
 * Reason and ReasonContingentList the loads left behind. CheckRequiredMethod and
 * CheckMinMaxDurationControlsValue return true when the save must stop, and ActionCustomApprovals
 * keeps the approval editors enabled or disabled to match their flags.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using track.domain.Entities;

namespace time.track.Construction
{
    /// <summary>
    /// The reason's details, own members: the fields to and from the ReasonDto (as the portal's reason
    /// page maps them), the contingents, the approval levels, the checks before a save.
    /// </summary>
    public partial class DetailReasons
    {
        /// <summary>The colours a reason with movements is shown in when alerts are on.</summary>
        private static readonly Color AlertBackColor = Color.Yellow;
        /// <summary>
        /// AddPredefinedValuesToAlertColorFields puts both colours into a pair of movement colour
        /// editors.
        /// </summary>
        private static readonly Color AlertTextColor = Color.Red;

        /// <summary>
        /// Each call asks main for the facade again instead of keeping one.
        /// </summary>
        private Facade GetFacade() => main.getFacade();

        /// <summary>
        /// A tag that is not a string gives null. A key missing from the resources comes back
        /// unchanged, so "Level" with no entry stays "Level".
        /// </summary>
        private static string GetTranslation(object tag)
        {
            string key = tag as string;
            return key == null ? null : global::time.track.Resources.ResourceManager.GetString(key) ?? key;
        }

        /// <summary>Reads the form into the reason being edited; 1 when there is one.</summary>
        private int GetDataFromForm()
        {
            // With no loaded reason nothing is read, and 0 tells the caller there is nothing to
            // save.
            if (Reason == null)
            {
                return 0;
            }
            GetReasonFromForm();
            return 1;
        }

        /// <summary>True (and the field marked) when the name is empty.</summary>
        private bool CheckRequiredMethod()
        {
            // Clearing first drops the mark from an earlier failed attempt, so only the current
            // problem shows.
            dxErrorProvider1.ClearErrors();
            // A name of spaces only counts as empty, so "   " is refused like "".
            if (string.IsNullOrWhiteSpace(textEditName.Text))
            {
                dxErrorProvider1.SetError(textEditName, Messages.FIELD_REQUIRED, ErrorType.Critical);
                XtraMessageBox.Show(Messages.FIELD_REQUIRED, Messages.TEXT_INFORMATION, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }
            return false;
        }

        /// <summary>True (with a message) when a maximum duration is below its minimum; equal is allowed.</summary>
        private bool CheckMinMaxDurationControlsValue()
        {
            // Hours and minutes are compared separately, not as one total. Min 1 h 50 min against
            // max 2 h 10 min is refused because 10 < 50. Max 1 h 20 min against min 2 h 0 min is
            // refused by the hours.
            if (spinEditMaxDuration.Value < spinEditMinDuration.Value || spinEditMaxDurationMinutes.Value < spinEditMinDurationMinutes.Value)
            {
                XtraMessageBox.Show(Messages.MAX_LESS_THAN_MIN, Messages.TEXT_INFORMATION, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Turns stored colour text such as "#FF0000" into a Color. Empty text, or text that
        /// FromHtml rejects, gives the fallback instead of an exception, so a bad stored value does
        /// not stop the form from loading.
        /// </summary>
        private static Color ToColor(string html, Color fallback)
        {
            if (string.IsNullOrEmpty(html))
            {
                return fallback;
            }
            try
            {
                return ColorTranslator.FromHtml(html);
            }
            catch (Exception)
            {
                return fallback;
            }
        }

        /// <summary>
        /// Makes the given DTO the edited Reason and shows every field except the contingents. Each
        /// flag stored as an int shows checked only at exactly 1, so 2 or -1 show unchecked.
        /// </summary>
        private void AddDataToFormWithOutContingents(ReasonDto reason)
        {
            Reason = reason;
            // An empty IdReasons means the reason has never been stored, so the save has to insert
            // it.
            Insert = reason.IdReasons == Guid.Empty;
            // Clears marks left from the reason shown before this one.
            dxErrorProvider1.ClearErrors();
            textEditName.Text = reason.Name;
            textEditCode.Text = reason.Code;
            textEditDescription.Text = reason.Description;
            textEditabbreviation.Text = reason.Abbreviation;
            // The fallbacks match SetDefaultColors, so a reason without colours shows the default
            // pair.
            colorEditBackColor.EditValue = ToColor(reason.BackColorAsColor, SystemColors.Window);
            colorEditTextColor.EditValue = ToColor(reason.TextColorAsColor, Color.Black);
            colorEditBackColorWhenMovements.EditValue = ToColor(reason.BackColorWhenMovementsAsColor, SystemColors.Window);
            colorEditTextColorWhenMovements.EditValue = ToColor(reason.TextColorWhenMovementsAsColor, Color.Black);
            spinEditMinDuration.Value = reason.MinDuration;
            spinEditMaxDuration.Value = reason.MaxDuration;
            spinEditMinDurationMinutes.Value = reason.MinDurationMinutes;
            spinEditMaxDurationMinutes.Value = reason.MaxDurationMinutes;
            checkEditDays.Checked = reason.CalendarDays == 1;
            checkEditWorkDays.Checked = reason.WorkDays == 1;
            checkEditRequire.Checked = reason.NeedContingent == 1;
            checkEditCountAbsenteeism.Checked = reason.CountAbsenteeism == 1;
            checkEditDiscountFromExpectedHours.Checked = reason.DiscountFromExpectedHours == 1;
            checkEditAdjustFixedPeriod.Checked = reason.AdjustFixedPeriod == 1;
            checkEditSeparateFixedPeriod.Checked = reason.SeparateFixedPeriod == 1;
            checkEditDiscountFromPackageHours.Checked = reason.DiscountFromPackageHours == 1;
            checkEditAddToEffectiveHours.Checked = reason.AddToEffectiveHours == 1;
            checkEditDiscountFromVacations.Checked = reason.DiscountFromVacations == 1;
            checkEditCountAsPresence.Checked = reason.CountAsPresence == 1;
            checkEditDiscountFromSalary.Checked = reason.DiscountFromSalary;
            checkEditJustifiedAbsences.Checked = reason.JustifiedAbsences;
            // This flag is text. Only a successful bool.TryParse giving true checks it, so "True"
            // or "true" check the box, while null, "1" or "yes" leave it unchecked.
            checkEditDiscountMealAllowance.Checked = bool.TryParse(reason.DiscountMealAllowance, out bool meal) && meal;
            checkEditCountBalanceReport.Checked = reason.CountBalanceReport;
            checkEditDiscountBalanceReport.Checked = reason.DiscountBalanceReport;
            checkEditCountToEffectiveHours.Checked = reason.CountToEffectiveHours;
            checkEditDiscountFromCompensatoryBreak.Checked = reason.DiscountFromCompensatoryBreak;
            checkEditIsExported.Checked = reason.IsExported;
            checkEditBackColorYellowExportGerhup.Checked = reason.BackColorYellowExportGerhup == 1;
            checkEditDifferentColorsWhenMovements.Checked = reason.DifferentColorsWhenMovements == 1;
            checkEditAlertsWhenMovements.Checked = reason.AlertsWhenMovements == 1;
            checkEditAllowEditHours.Checked = reason.AllowEditHours;
            checkEditStandardReason.Checked = reason.StandardReason;
            spinEditNumberOfApprovalsRequired.Value = reason.NumberOfApprovalsRequired;
            checkEditAllSuperiorLevels.Checked = reason.AllSuperiorLevels;
            checkEditDiscountFromVacationsNextYear.Checked = reason.DiscountFromVacationsNextYear == 1;
            checkEditShowInVacations.Checked = reason.ShowInVacations == 1;
            checkEditGroupOnExport.Checked = reason.GroupOnExport;
            checkEditExportedInDays.Checked = reason.ExportedInDays;
            checkEditdeleteVacationDay.Checked = reason.DeleteVacationDay;
            checkEditmandatoryAddJustificationDocument.Checked = reason.MandatoryAddJustificationDocument;
            checkEditabsenceTimeIsAddedToTheEffectiveHoursColumn.Checked = reason.AbsenceTimeIsAddedToTheEffectiveHoursColumn;
            checkEditaddAbsencesOnHolidaysIfHaveSchedule.Checked = reason.AddAbsencesOnHolidaysIfHaveSchedule;
            checkEditcountAsDayOff.Checked = reason.CountAsDayOff;

            // One approval level a step of the deepest superior chain; a reason with no custom levels has all of them.
            checkedComboBoxEditCustomApprovalLevels.Properties.Items.Clear();
            // The facade gives the number of levels to offer. With 0 the loop adds nothing and the
            // default value below becomes "".
            int levels = GetFacade().getReasonFacade().GetMaxSuperiorLevels();
            for (int i = 1; i <= levels; i++)
            {
                // Each item's value is the level number as text, e.g. "2", and its caption is the
                // translated "Level" followed by the number, e.g. "Level 2".
                checkedComboBoxEditCustomApprovalLevels.Properties.Items.Add(new CheckedListBoxItem(i.ToString(), (global::time.track.Resources.ResourceManager.GetString("Level") ?? "Level") + " " + i, CheckState.Unchecked, true));
            }
            // With no stored levels, every level is set: with 3 levels the value becomes "1,2,3".
            // Otherwise the stored list, such as "1,3", is given as it stands.
            checkedComboBoxEditCustomApprovalLevels.EditValue = string.IsNullOrEmpty(reason.CustomApprovalLevels)
                ? string.Join(",", Enumerable.Range(1, levels))
                : reason.CustomApprovalLevels;
            // Called directly so the approval editors' enabled state matches the flags just
            // loaded.
            ActionCustomApprovals(this, EventArgs.Empty);
        }

        /// <summary>The stored contingents, those of the reason checked.</summary>
        private void AddDataToFormContingents(ReasonDto reason)
        {
            // A new reason has no stored links, so the facade is not asked.
            // GetDataFromFormContingents reuses this list to keep existing link ids.
            ReasonContingentList = reason.IdReasons == Guid.Empty
                ? new List<ReasonContingentDto>()
                : GetFacade().getReasonFacade().GetReasonContingents(reason.IdReasons);
            checkedListBoxControlContingent.Items.Clear();
            // Every contingent is listed and checked only when a link with its id exists. The item
            // value is the contingent id, which GetDataFromFormContingents casts back to Guid.
            foreach (ContingentDto contingent in GetFacade().getReasonFacade().GetContingents())
            {
                bool linked = ReasonContingentList.Any(r => r.IdContingent == contingent.IdContingent);
                checkedListBoxControlContingent.Items.Add(new CheckedListBoxItem(contingent.IdContingent, contingent.Name, linked ? CheckState.Checked : CheckState.Unchecked, true), linked);
            }
        }

        private void GetDataFromFormWithOutContingents()
        {
            // Reason must already be set by the load. Each colour editor must hold a Color, which
            // the load always sets; unboxing a null value throws.
            Color backColor = (Color)colorEditBackColor.EditValue;
            Color textColor = (Color)colorEditTextColor.EditValue;
            Color backColorWhenMovements = (Color)colorEditBackColorWhenMovements.EditValue;
            Color textColorWhenMovements = (Color)colorEditTextColorWhenMovements.EditValue;
            Reason.Name = textEditName.Text;
            Reason.Code = textEditCode.Text;
            Reason.Description = textEditDescription.Text;
            Reason.Abbreviation = textEditabbreviation.Text;
            // The ToHtml text is what ToColor turns back into a Color on the next load. The Name
            // is stored alongside it.
            Reason.BackColor = backColor.Name;
            Reason.BackColorAsColor = ColorTranslator.ToHtml(backColor);
            Reason.TextColor = textColor.Name;
            Reason.TextColorAsColor = ColorTranslator.ToHtml(textColor);
            Reason.BackColorWhenMovements = backColorWhenMovements.Name;
            Reason.BackColorWhenMovementsAsColor = ColorTranslator.ToHtml(backColorWhenMovements);
            Reason.TextColorWhenMovements = textColorWhenMovements.Name;
            Reason.TextColorWhenMovementsAsColor = ColorTranslator.ToHtml(textColorWhenMovements);
            // The cast drops any fraction of the spin value, e.g. 2.7 becomes 2.
            Reason.MinDuration = (int)spinEditMinDuration.Value;
            Reason.MaxDuration = (int)spinEditMaxDuration.Value;
            Reason.MinDurationMinutes = (int)spinEditMinDurationMinutes.Value;
            Reason.MaxDurationMinutes = (int)spinEditMaxDurationMinutes.Value;
            // The int flags go back as 1 or 0, the reverse of the load's == 1 test.
            Reason.CalendarDays = checkEditDays.Checked ? 1 : 0;
            Reason.WorkDays = checkEditWorkDays.Checked ? 1 : 0;
            Reason.NeedContingent = checkEditRequire.Checked ? 1 : 0;
            Reason.CountAbsenteeism = checkEditCountAbsenteeism.Checked ? 1 : 0;
            Reason.DiscountFromExpectedHours = checkEditDiscountFromExpectedHours.Checked ? 1 : 0;
            Reason.AdjustFixedPeriod = checkEditAdjustFixedPeriod.Checked ? 1 : 0;
            Reason.SeparateFixedPeriod = checkEditSeparateFixedPeriod.Checked ? 1 : 0;
            Reason.DiscountFromPackageHours = checkEditDiscountFromPackageHours.Checked ? 1 : 0;
            Reason.AddToEffectiveHours = checkEditAddToEffectiveHours.Checked ? 1 : 0;
            Reason.DiscountFromVacations = checkEditDiscountFromVacations.Checked ? 1 : 0;
            Reason.CountAsPresence = checkEditCountAsPresence.Checked ? 1 : 0;
            Reason.DiscountFromSalary = checkEditDiscountFromSalary.Checked;
            Reason.JustifiedAbsences = checkEditJustifiedAbsences.Checked;
            // Stored as "True" or "False", which the load's bool.TryParse reads back.
            Reason.DiscountMealAllowance = checkEditDiscountMealAllowance.Checked.ToString();
            Reason.CountBalanceReport = checkEditCountBalanceReport.Checked;
            Reason.DiscountBalanceReport = checkEditDiscountBalanceReport.Checked;
            Reason.CountToEffectiveHours = checkEditCountToEffectiveHours.Checked;
            Reason.DiscountFromCompensatoryBreak = checkEditDiscountFromCompensatoryBreak.Checked;
            Reason.IsExported = checkEditIsExported.Checked;
            Reason.BackColorYellowExportGerhup = checkEditBackColorYellowExportGerhup.Checked ? 1 : 0;
            Reason.AlertsWhenMovements = checkEditAlertsWhenMovements.Checked ? 1 : 0;
            Reason.DifferentColorsWhenMovements = checkEditDifferentColorsWhenMovements.Checked ? 1 : 0;
            Reason.AllowEditHours = checkEditAllowEditHours.Checked;
            Reason.StandardReason = checkEditStandardReason.Checked;
            Reason.NumberOfApprovalsRequired = (int)spinEditNumberOfApprovalsRequired.Value;
            Reason.AllSuperiorLevels = checkEditAllSuperiorLevels.Checked;
            // All superior levels leave the custom levels empty; else the checked levels, e.g. "1,3".
            Reason.CustomApprovalLevels = checkEditAllSuperiorLevels.Checked
                ? string.Empty
                : string.Join(",", checkedComboBoxEditCustomApprovalLevels.Properties.Items.GetCheckedValues());
            Reason.DiscountFromVacationsNextYear = checkEditDiscountFromVacationsNextYear.Checked ? 1 : 0;
            Reason.ShowInVacations = checkEditShowInVacations.Checked ? 1 : 0;
            Reason.GroupOnExport = checkEditGroupOnExport.Checked;
            Reason.ExportedInDays = checkEditExportedInDays.Checked;
            Reason.DeleteVacationDay = checkEditdeleteVacationDay.Checked;
            Reason.MandatoryAddJustificationDocument = checkEditmandatoryAddJustificationDocument.Checked;
            Reason.AbsenceTimeIsAddedToTheEffectiveHoursColumn = checkEditabsenceTimeIsAddedToTheEffectiveHoursColumn.Checked;
            Reason.AddAbsencesOnHolidaysIfHaveSchedule = checkEditaddAbsencesOnHolidaysIfHaveSchedule.Checked;
            Reason.CountAsDayOff = checkEditcountAsDayOff.Checked;
        }

        /// <summary>The checked contingents, as links of the reason (kept ones keep their id); the save stores them.</summary>
        private void GetDataFromFormContingents()
        {
            // The list is rebuilt from the checked items only, so an unchecked contingent loses
            // its link.
            var links = new List<ReasonContingentDto>();
            for (int i = 0; i < checkedListBoxControlContingent.Items.Count; i++)
            {
                if (!checkedListBoxControlContingent.GetItemChecked(i))
                {
                    continue;
                }
                // The item value was set to the contingent's Guid by AddDataToFormContingents, so
                // the cast holds for items filled there.
                Guid idContingent = (Guid)((CheckedListBoxItem)checkedListBoxControlContingent.Items[i]).Value;
                // A contingent that was linked before keeps its link object and
                // IdReasonsContingent. A newly checked one gets a fresh link id and the current
                // IdReasons, which for a new reason is still Guid.Empty.
                links.Add(ReasonContingentList?.FirstOrDefault(r => r.IdContingent == idContingent)
                    ?? new ReasonContingentDto { IdReasonsContingent = Guid.NewGuid(), IdContingent = idContingent, IdReasons = Reason.IdReasons });
            }
            // Replacing ReasonContingentList means a second call reuses the links built here.
            ReasonContingentList = links;
            // The facade receives only the contingent ids, in checklist order.
            GetFacade().getReasonFacade().SetContingents(links.Select(l => l.IdContingent));
        }

        /// <summary>
        /// Fills a pair of colour editors with the alert colours, yellow back and red text.
        /// </summary>
        private static void AddPredefinedValuesToAlertColorFields(ColorEdit backColor, ColorEdit textColor)
        {
            backColor.EditValue = AlertBackColor;
            textColor.EditValue = AlertTextColor;
        }

        /// <summary>
        /// Same pair as the ToColor fallbacks used on load.
        /// </summary>
        private static void SetDefaultColors(ColorEdit backColor, ColorEdit textColor)
        {
            backColor.EditValue = SystemColors.Window;
            textColor.EditValue = Color.Black;
        }

        /// <summary>
        /// Approvals apply to reasons that are requested (standard) or whose hours can be edited: only
        /// then the number of approvals and the levels show; the custom levels only without all levels.
        /// </summary>
        private void ActionCustomApprovals(object sender, EventArgs e)
        {
            bool approvals = checkEditStandardReason.Checked || checkEditAllowEditHours.Checked;
            layoutControlItemNumberOfApprovalsRequired.Enabled = approvals;
            layoutControlItem36.Enabled = approvals;
            // With standard checked and all levels checked, the number and layoutControlItem36 are
            // enabled but the custom levels stay disabled. With neither standard nor edit hours
            // checked, all three are disabled.
            layoutControlItemCustomApprovalLevels.Enabled = approvals && !checkEditAllSuperiorLevels.Checked;
        }
    }
}

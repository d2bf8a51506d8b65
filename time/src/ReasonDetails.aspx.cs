/*
 * Edits one absence reason. On the first GET the page checks access and fills the colour combos,
 * the contingent list and the approval-level list, then either applies the default for a new
 * reason or copies an existing ReasonDto from EmployeeDetails.ReasonList into the controls. The
 * query string key idReasons decides the mode throughout: absent means create and present means
 * edit. Saving reads every control back into a ReasonDto, adds or updates it through CrudService,
 * patches the cached reason lists and then diffs the checked contingents against the stored links.
 * The remaining handlers keep paired checkboxes consistent and refresh the colour and text
 * previews on postback.
 */
using DevExpress.Web;
using track.domain;
using track.domain.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Web.UI.WebControls;
using Convert = System.Convert;
using track.domain.Helpers;
using track.resources.Resources.Localization;

public partial class ReasonDetails : BasePageExtended
{

    /// <summary>
    /// LoadAllAuxiliarItems must run before BindDetails, because BindDetails selects items in the
    /// lists that LoadAllAuxiliarItems fills.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

        // A failed check ends the load before any control is filled.
        if (!ValidateUserAccess())
        {
            return;
        }

        // Setup runs only on the first GET. Postbacks and callbacks rely on view state for the
        // control values.
        if (!IsCallback && !IsPostBack)
        {
            // Called with the AbsenceReason key and an empty second argument inside the first-GET
            // branch, so it is not repeated on postbacks.
            AddViewPageAudit("AbsenceReason","");

            loadLanguageResources();

            //Perfil de acesso a página
            var isNewMode = Request.QueryString["idReasons"] == null;
            // && binds tighter than ||, so this reads as: creating without the New function, or
            // editing without the Update function; either case passes the home URL to ShowAlertBox
            // and stops.
            if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsReasonListNew) && isNewMode
                || !TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsReasonListUpdate) && !isNewMode)
            {
                ShowAlertBox(Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
                return;
            }

            LoadAllAuxiliarItems();

            // In new mode this checkbox is the only control whose default comes from the
            // parameters; the colours and approval levels keep what LoadAllAuxiliarItems set.
            if (isNewMode)
            {
                //Desconta ausências nas horas previstas por defeito
                ASPxCheckBoxDiscountPrevHours.Checked =
                    TimeTrackLogic.Logic.Parameters.ParametersDto.DiscountAbsencesFromExpectedHours;
            }

            //Edit mode
            else
            {
                Guid idReasons;
                // TryParse keeps a malformed id from throwing here, and the reason is looked up
                // only in the cached EmployeeDetails.ReasonList, not read again through
                // CrudService.
                if (Guid.TryParse(Request.QueryString["idReasons"], out idReasons))
                {
                    // An id that parses but matches no cached reason points back to
                    // ReasonList.aspx and stops before binding.
                    var reasonDto = TimeTrackLogic.Logic.EmployeeDetails.ReasonList.FirstOrDefault(x => x.IdReasons == idReasons);
                    if (reasonDto == null)
                    {
                        ShowAlertBox("Razão de ausência não encontrada!", "Warning", "ReasonList.aspx");
                        return;
                    }

                    BindDetails(reasonDto);
                }
                else
                {
                    // A malformed id shows an alert pointing back to ReasonList.aspx, and the form
                    // keeps the defaults from LoadAllAuxiliarItems.
                    ShowAlertBox(Resx.TheIdIsNotValid,
                        "Warning", "ReasonList.aspx");
                }
            }
        }
    }


    #region DataBind codes
    /// <summary>
    /// Sets every caption from Resx, so the displayed language follows the resources; it runs only
    /// inside the first-GET branch of Page_Load.
    /// </summary>
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Settings, Resx.ReasonsForAbsence);
        SetActiveMenuItems("ParentSettings", "ReasonList");

        #region cabçalho da página - títulos e menus
        PageHeaderLabel.Text = Resx.ReasonsForAbsence;
        #endregion


        #region formulário da edição e inserção

        // The leading asterisk marks the one field that Button2_Click refuses to save when empty.
        ASPxLabelName.Text = "*" + Resx.Name + ":";

        ASPxCheckBoxWithoutH.Text = Resx.AbsentCount;
        ASPxCheckBoxIsentWeek.Text = Resx.AbsenceTimeAddWork;
        ASPxCheckBoxIgnorePause.Text = Resx.MealCount;
        ASPxCheckBoxDiscountPrevHours.Text = Resx.DiscountHoursPrev;
        ASPxCheckBoxAdjustAbsencePeriod.Text = Resx.AbsenceFixPeriod;
        ASPxCheckBoxDiscountPackageHours.Text = Resx.PackageHoursDiscount;
        ASPxCheckBoxDiscountOneHoliday.Text = Resx.HolidaysOneDiscount;
        ASPxCheckBoxDiscountOneHolidayNextYear.Text = Resx.HolidaysOneYearNextDiscount;
        ASPxCheckBoxCountPositiveValue.Text = Resx.CountPosBalance;
        ASPxCheckBoxAbsenceExport.Text = Resx.AbsenceGerhup;
        ASPxCheckBoxPHCDiscountSalary.Text = Resx.PhcDiscount;
        ASPxCheckBoxPHCjustify.Text = Resx.PhcJustify;
        ASPxCheckBoxPHCdiscountMeal.Text = Resx.PhcMealDiscount;
        ASPxCheckBoxAbsenceCompleteDay.Text = Resx.AbsenceCompleteDay;
        ASPxCheckBoxEfectiveHours.Text = Resx.EffectiveHoursAdd;
        ASPxCheckBoxDiscountCompensatory.Text = Resx.RestDiscount;
        ASPxCheckBoxAbsenceHolidayMap.Text = Resx.AbsenceShowRest;
        ASPxCheckBoxNegativeReport.Text = Resx.CountNegBalance;
        ASPxCheckBoxAbsenceExportIntegration.Text = Resx.AbsenceExport;
        ASPxCheckBoxDaysWork.Text = Resx.WorkDays;
        ASPxCheckBoxDaysCalendar.Text = Resx.ScheduleDays;
        ASPxCheckBoxNeedContingent.Text = Resx.NeedContingente;




        ASPxLabelBoxColor.Text = Resx.BackColor + ":";
        ASPxLabelTextColor.Text = Resx.TextColor + ":";
        ASPxLabelBackColorWhenMovements.Text = Resx.BackColorWhenMovements + ":";
        ASPxLabelTextColorWhenMovements.Text = Resx.TextColorWhenMovements + ":";
        ASPxLabelPreview.Text = Resx.Preview; ;
        ASPxLabelPreviewWhenMovements.Text = Resx.Preview; ;
        ButtonSave.Text = Resx.Save; ;
        ButtonBack.Text = Resx.Back;




        ASPxLabel3.Text = Resx.Code + ":";
        ASPxLabel1.Text = Resx.Description + ":";

        // Captions are composed from resources, here MinimumDuration followed by the Days resource
        // in parentheses and a colon; this spin edit feeds MinDuration in days, while the minute
        // limits use separate spin edits.
        ASPxLabelHourPackageMinDayMinutes.Text = Resx.MinimumDuration + " (" + Resx.Days + "):";
        ASPxLabel2.Text = Resx.MaximumDuration + " (" + Resx.Days + "):";

        ASPxCheckBoxBackColorYellowExportGerhup.Text = Resx.BackColorYellowExportGerhup;

        ASPxCheckBoxDifferentColorsWhenMovements.Text = Resx.DifferentColorsWhenMovements;

        ASPxCheckBoxAlertsWhenMovements.Text = Resx.AlertsWhenMovements;

        ASPxCheckBoxAllowEditHours.Text = Resx.AllowEditingOfHoursIntegrationWS;

        ASPxCheckBoxStandardReason.Text = Resx.StandardAbsenceIntegrationWS;


        ASPxLabelNumberOfApprovalsRequired.Text = Resx.NumerRequiredApprovals + ":";


        ASPxCheckBoxAllSuperiorLevels.Text = Resx.ApprovalByEmployeeDefinedLevels;
        ASPxLabelCustomApprovalLevels.Text = Resx.CustomApprovalLevels + ":";

        ASPxLabelMinDurationMinutes.Text = Resx.MinimumDurationMinutes + ":";
        ASPxLabelMaxDurationMinutes.Text = Resx.MaximumDurationMinutes + ":";

        ASPxCheckBoxGroupOnExport.Text = Resx.GroupAbsenceInExport;
        ASPxCheckBoxExportedInDays.Text = Resx.AbsenceIsExportedInDays;
        ASPxLabelabbreviation.Text = Resx.Abbreviation + ":";
        ASPxCheckBoxmandatoryAddJustificationDocument.Text = Resx.MandatoryAddJustificationDocument;

        ASPxCheckBoxabsenceTimeIsAddedToTheEffectiveHoursColumn.Text = Resx.AbsenceTimeIsAddedToTheEffectiveHoursColumn;
        ASPxCheckBoxaddAbsencesOnHolidaysIfHaveSchedule.Text = Resx.AddAbsencesOnHolidaysIfHaveSchedule;
        ASPxCheckBoxcountAsDayOff.Text = Resx.CountAsDayOff;


        #endregion


    }
    #endregion


    #region Bindings Methods

    /// <summary>
    /// Copies a stored ReasonDto into the controls, the reverse of GetReasonFromForm. Integer flags
    /// count as checked only when equal to 1, so 0 or any other number leaves the box unchecked.
    /// </summary>
    private void BindDetails(ReasonDto reasonDto)
    {
        ASPxTextBoxName.Text = reasonDto.Name;
        ASPxTextBoxDescr.Text = reasonDto.Description;
        ASPxTextBoxabbreviation.Text = reasonDto.Abbreviation;
        ASPxTextBoxCode.Text = reasonDto.Code;


        // Each combo shows the stored colour name as its text, while its background is parsed from
        // the HTML form held in the AsColor property; both are set before the preview helpers run,
        // which read the combo text.
        ASPxComboBoxColor.BackColor = System.Drawing.ColorTranslator.FromHtml(reasonDto.BackColorAsColor);
        ASPxComboBoxColor.Text = reasonDto.BackColor;
        ASPxComboBoxTextColor.BackColor = System.Drawing.ColorTranslator.FromHtml(reasonDto.TextColorAsColor);
        ASPxComboBoxTextColor.Text = reasonDto.TextColor;

        ASPxComboBoxBackColorWhenMovements.BackColor = System.Drawing.ColorTranslator.FromHtml(reasonDto.BackColorWhenMovementsAsColor);
        ASPxComboBoxBackColorWhenMovements.Text = reasonDto.BackColorWhenMovements;
        ASPxComboBoxTextColorWhenMovements.BackColor = System.Drawing.ColorTranslator.FromHtml(reasonDto.TextColorWhenMovementsAsColor);
        ASPxComboBoxTextColorWhenMovements.Text = reasonDto.TextColorWhenMovements;
        UpdatePreviewColors();
        UpdatePreviewColorsWhenMovements();

        ASPxSpinEditHourPackageMinDayMinutes.Value = reasonDto.MinDuration;
        ASPxSpinEdit1.Value = reasonDto.MaxDuration;

        // Work days and calendar days are two separate flags that the CheckedChanged handlers keep
        // mutually exclusive.
        ASPxCheckBoxDaysWork.Checked = reasonDto.WorkDays == 1;
        ASPxCheckBoxDaysCalendar.Checked = reasonDto.CalendarDays == 1;

        ASPxCheckBoxNeedContingent.Checked = reasonDto.NeedContingent == 1;
        ASPxCheckBoxWithoutH.Checked = reasonDto.CountAbsenteeism == 1;



        ASPxCheckBoxDiscountPrevHours.Checked = reasonDto.DiscountFromExpectedHours == 1;
        ASPxCheckBoxAdjustAbsencePeriod.Checked = reasonDto.AdjustFixedPeriod == 1;
        ASPxCheckBoxAbsenceCompleteDay.Checked = reasonDto.SeparateFixedPeriod == 1;
        ASPxCheckBoxDiscountPackageHours.Checked = reasonDto.DiscountFromPackageHours == 1;
        ASPxCheckBoxEfectiveHours.Checked = reasonDto.AddToEffectiveHours == 1;
        ASPxCheckBoxDiscountOneHoliday.Checked = reasonDto.DiscountFromVacations == 1;
        ASPxCheckBoxAbsenceExport.Checked = reasonDto.CountAsPresence == 1;
        // These fields are already bool. DiscountMealAllowance is a string and is turned into a
        // bool through Conversions.GetBool.
        ASPxCheckBoxPHCDiscountSalary.Checked = reasonDto.DiscountFromSalary;
        ASPxCheckBoxPHCjustify.Checked = reasonDto.JustifiedAbsences;
        ASPxCheckBoxPHCdiscountMeal.Checked = track.domain.Helpers.Conversions.GetBool(reasonDto.DiscountMealAllowance);
        ASPxCheckBoxCountPositiveValue.Checked = reasonDto.CountBalanceReport;
        ASPxCheckBoxNegativeReport.Checked = reasonDto.DiscountBalanceReport;
        ASPxCheckBoxIsentWeek.Checked = reasonDto.CountToEffectiveHours;
        ASPxCheckBoxDiscountCompensatory.Checked = reasonDto.DiscountFromCompensatoryBreak;
        ASPxCheckBoxAbsenceExportIntegration.Checked = reasonDto.IsExported;
        ASPxCheckBoxBackColorYellowExportGerhup.Checked = reasonDto.BackColorYellowExportGerhup == 1;
        ASPxCheckBoxAlertsWhenMovements.Checked = reasonDto.AlertsWhenMovements == 1;
        ASPxCheckBoxDifferentColorsWhenMovements.Checked = reasonDto.DifferentColorsWhenMovements == 1;
        ASPxCheckBoxAllowEditHours.Checked = reasonDto.AllowEditHours;
        ASPxCheckBoxStandardReason.Checked = reasonDto.StandardReason;

        ASPxSpinEditNumberOfApprovalsRequired.Value = reasonDto.NumberOfApprovalsRequired;
        ASPxCheckBoxAllSuperiorLevels.Checked = reasonDto.AllSuperiorLevels;


        ASPxCheckBoxIgnorePause.Checked = track.domain.Helpers.Conversions.GetBool(reasonDto.DiscountMealAllowance);
        ASPxCheckBoxDiscountOneHolidayNextYear.Checked = reasonDto.DiscountFromVacationsNextYear == 1;
        ASPxCheckBoxAbsenceHolidayMap.Checked = reasonDto.ShowInVacations == 1;

        // Custom levels are restored only when the reason does not use all superior levels;
        // otherwise the list keeps the select-all state from LoadAllAuxiliarItems.
        if (ASPxCheckBoxAllSuperiorLevels.Checked == false)
        {
            var selectedValues = reasonDto.CustomApprovalLevels;
            var listBox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
            var levels = "";
            for (var i = 0; i < listBox.Items.Count; i++)
            {
                // CustomApprovalLevels is the comma-joined string written by GetReasonFromForm,
                // and Contains tests each item value as a substring of it.
                if (selectedValues.Contains(listBox.Items[i].Value.ToString()))
                {
                    listBox.Items[i].Selected = true;

                    // The dropdown text is built from the matches as the Level resource, a space
                    // and the value, joined by a comma and space; for example, values 1 and 3 give
                    // two entries ending in 1 and 3.
                    levels += levels == "" ? Resx.Level + " " + listBox.Items[i].Value.ToString() : ", " + Resx.Level + " " + listBox.Items[i].Value.ToString();
                }
                else
                {
                    listBox.Items[i].Selected = false;
                }
            }

            ASPxDropDownEdit1.Text = levels;
        }




        // The contingent list is editable only when NeedContingent is set. Every item is unchecked
        // first, so only the links stored for this reason end up checked.
        ASPxCheckBoxList1.Enabled = ASPxCheckBoxNeedContingent.Checked;
        ASPxCheckBoxList1.UnselectAll();
        // Links are read by the idReasons column. Each link checks at most one item, matched by
        // comparing the item value and IdContingent as strings.
        var reasonContingentList = TimeTrackLogic.Logic.CrudService.GetByColumn<ReasonContingentDto>(reasonDto.IdReasons, "idReasons").ToList();
        if (reasonContingentList != null && reasonContingentList.Count > 0)
        {
            foreach (var contingent in reasonContingentList)
            {
                for (int i = 0; i < ASPxCheckBoxList1.Items.Count; i++)
                {
                    if (ASPxCheckBoxList1.Items[i].Value.ToString() == contingent.IdContingent.ToString())
                    {
                        ASPxCheckBoxList1.Items[i].Selected = true;
                        break;
                    }

                }
            }


        }


        ASPxSpinEditMinDurationMinutes.Value = reasonDto.MinDurationMinutes;
        ASPxSpinEditMaxDurationMinutes.Value = reasonDto.MaxDurationMinutes;

        ASPxCheckBoxGroupOnExport.Checked = reasonDto.GroupOnExport;
        ASPxCheckBoxExportedInDays.Checked = reasonDto.ExportedInDays;
        ASPxCheckBoxdeleteVacationDay.Checked = reasonDto.DeleteVacationDay;
        ASPxCheckBoxmandatoryAddJustificationDocument.Checked = reasonDto.MandatoryAddJustificationDocument;

        ASPxCheckBoxabsenceTimeIsAddedToTheEffectiveHoursColumn.Checked = reasonDto.AbsenceTimeIsAddedToTheEffectiveHoursColumn;
        ASPxCheckBoxaddAbsencesOnHolidaysIfHaveSchedule.Checked =
            reasonDto.AddAbsencesOnHolidaysIfHaveSchedule;
        ASPxCheckBoxcountAsDayOff.Checked = reasonDto.CountAsDayOff;
        ASPxCheckBoxIsUnjustifiedAbsence.Checked = reasonDto.IsUnjustifiedAbsence;
    }

    /// <summary>
    /// Writes every control value into the given ReasonDto in place and returns nothing. In edit
    /// mode that object is the one held in EmployeeDetails.ReasonList, so the cached entry already
    /// carries the form values when Update is called. Contingent links are not touched here.
    /// </summary>
    private void GetReasonFromForm(ReasonDto reasonDto)
    {
        reasonDto.Name = ASPxTextBoxName.Text;
        reasonDto.Description = ASPxTextBoxDescr.Text;
        reasonDto.Abbreviation = ASPxTextBoxabbreviation.Text;
        reasonDto.Code = ASPxTextBoxCode.Text;

        reasonDto.BackColor = ASPxComboBoxColor.Text;
        // The AsColor fields are stored in HTML form from each combo's BackColor, which
        // LoadAllAuxiliarItems and the SelectedIndexChanged handlers set from the colour name.
        reasonDto.BackColorAsColor = System.Drawing.ColorTranslator.ToHtml(ASPxComboBoxColor.BackColor);
        reasonDto.TextColor = ASPxComboBoxTextColor.Text;
        reasonDto.TextColorAsColor = System.Drawing.ColorTranslator.ToHtml(ASPxComboBoxTextColor.BackColor);

        reasonDto.BackColorWhenMovements = ASPxComboBoxBackColorWhenMovements.Text;
        reasonDto.BackColorWhenMovementsAsColor = System.Drawing.ColorTranslator.ToHtml(ASPxComboBoxBackColorWhenMovements.BackColor);
        reasonDto.TextColorWhenMovements = ASPxComboBoxTextColorWhenMovements.Text;
        reasonDto.TextColorWhenMovementsAsColor = System.Drawing.ColorTranslator.ToHtml(ASPxComboBoxTextColorWhenMovements.BackColor);

        // Convert.ToInt32 turns a null spin value into 0.
        reasonDto.MinDuration = Convert.ToInt32(ASPxSpinEditHourPackageMinDayMinutes.Value);
        reasonDto.MaxDuration = Convert.ToInt32(ASPxSpinEdit1.Value);

        // Integer flags are written as 1 or 0, matching the == 1 tests in BindDetails.
        reasonDto.WorkDays = ASPxCheckBoxDaysWork.Checked ? 1 : 0;
        reasonDto.CalendarDays = ASPxCheckBoxDaysCalendar.Checked ? 1 : 0;

        reasonDto.NeedContingent = ASPxCheckBoxNeedContingent.Checked ? 1 : 0;
        reasonDto.CountAbsenteeism = ASPxCheckBoxWithoutH.Checked ? 1 : 0;




        reasonDto.DiscountFromExpectedHours = ASPxCheckBoxDiscountPrevHours.Checked ? 1 : 0;
        reasonDto.AdjustFixedPeriod = ASPxCheckBoxAdjustAbsencePeriod.Checked ? 1 : 0;
        reasonDto.SeparateFixedPeriod = ASPxCheckBoxAbsenceCompleteDay.Checked ? 1 : 0;
        reasonDto.DiscountFromPackageHours = ASPxCheckBoxDiscountPackageHours.Checked ? 1 : 0;
        reasonDto.AddToEffectiveHours = ASPxCheckBoxEfectiveHours.Checked ? 1 : 0;
        reasonDto.DiscountFromVacations = ASPxCheckBoxDiscountOneHoliday.Checked ? 1 : 0;
        reasonDto.CountAsPresence = ASPxCheckBoxAbsenceExport.Checked ? 1 : 0;

        reasonDto.DiscountFromSalary = ASPxCheckBoxPHCDiscountSalary.Checked;
        reasonDto.JustifiedAbsences = ASPxCheckBoxPHCjustify.Checked;
        // Stored as the bool's string form, True or False, which BindDetails reads back with
        // Conversions.GetBool.
        reasonDto.DiscountMealAllowance = ASPxCheckBoxPHCdiscountMeal.Checked.ToString();
        reasonDto.CountBalanceReport = ASPxCheckBoxCountPositiveValue.Checked;
        reasonDto.DiscountBalanceReport = ASPxCheckBoxNegativeReport.Checked;
        reasonDto.CountToEffectiveHours = ASPxCheckBoxIsentWeek.Checked;
        reasonDto.DiscountFromCompensatoryBreak = ASPxCheckBoxDiscountCompensatory.Checked;
        reasonDto.IsExported = ASPxCheckBoxAbsenceExportIntegration.Checked;
        reasonDto.BackColorYellowExportGerhup = ASPxCheckBoxBackColorYellowExportGerhup.Checked ? 1 : 0;
        reasonDto.AlertsWhenMovements = ASPxCheckBoxAlertsWhenMovements.Checked ? 1 : 0;
        reasonDto.DifferentColorsWhenMovements = ASPxCheckBoxDifferentColorsWhenMovements.Checked ? 1 : 0;
        reasonDto.AllowEditHours = ASPxCheckBoxAllowEditHours.Checked;
        reasonDto.StandardReason = ASPxCheckBoxStandardReason.Checked;
        reasonDto.NumberOfApprovalsRequired = Convert.ToInt32(ASPxSpinEditNumberOfApprovalsRequired.Value);
        reasonDto.AllSuperiorLevels = ASPxCheckBoxAllSuperiorLevels.Checked;

        reasonDto.DiscountFromVacationsNextYear = ASPxCheckBoxDiscountOneHolidayNextYear.Checked ? 1 : 0;
        reasonDto.ShowInVacations = ASPxCheckBoxAbsenceHolidayMap.Checked ? 1 : 0;

        // The selected level ids are joined with commas, so levels 1 and 3 give 1,3. Choosing all
        // superior levels stores an empty string instead.
        if (ASPxCheckBoxAllSuperiorLevels.Checked == false)
        {
            var listBox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
            reasonDto.CustomApprovalLevels = string.Join(",",
                listBox.Items
                       .Where(item => item.Selected)
                       .Select(item => item.Value.ToString())
            );
        }
        else
        {
            reasonDto.CustomApprovalLevels = string.Empty;
        }




        reasonDto.MinDurationMinutes = Convert.ToInt32(ASPxSpinEditMinDurationMinutes.Value);
        reasonDto.MaxDurationMinutes = Convert.ToInt32(ASPxSpinEditMaxDurationMinutes.Value);
        reasonDto.GroupOnExport = ASPxCheckBoxGroupOnExport.Checked;
        reasonDto.ExportedInDays = ASPxCheckBoxExportedInDays.Checked;
        reasonDto.DeleteVacationDay = ASPxCheckBoxdeleteVacationDay.Checked;
        reasonDto.MandatoryAddJustificationDocument = ASPxCheckBoxmandatoryAddJustificationDocument.Checked;

        reasonDto.AbsenceTimeIsAddedToTheEffectiveHoursColumn = ASPxCheckBoxabsenceTimeIsAddedToTheEffectiveHoursColumn.Checked;
        reasonDto.AddAbsencesOnHolidaysIfHaveSchedule =
            ASPxCheckBoxaddAbsencesOnHolidaysIfHaveSchedule.Checked;
        reasonDto.CountAsDayOff = ASPxCheckBoxcountAsDayOff.Checked;
        reasonDto.IsUnjustifiedAbsence = ASPxCheckBoxIsUnjustifiedAbsence.Checked;
    }


    /// <summary>
    /// Fills every lookup control and sets its defaults; BindDetails later overrides the defaults
    /// for an existing reason.
    /// </summary>
    private void LoadAllAuxiliarItems()
    {
        // All four colour combos share EmployeeDetails.ColorsList, and the defaults White and Blue
        // must exist as values in it, because SelectedItem is dereferenced below.
        ASPxComboBoxColor.DataSource = TimeTrackLogic.Logic.EmployeeDetails.ColorsList;
        ASPxComboBoxColor.DataBind();
        ASPxComboBoxColor.Value = "White";

        ASPxComboBoxTextColor.DataSource = TimeTrackLogic.Logic.EmployeeDetails.ColorsList;
        ASPxComboBoxTextColor.DataBind();
        ASPxComboBoxTextColor.Value = "Blue";

        ASPxComboBoxBackColorWhenMovements.DataSource = TimeTrackLogic.Logic.EmployeeDetails.ColorsList;
        ASPxComboBoxBackColorWhenMovements.DataBind();
        ASPxComboBoxBackColorWhenMovements.Value = "White";

        ASPxComboBoxTextColorWhenMovements.DataSource = TimeTrackLogic.Logic.EmployeeDetails.ColorsList;
        ASPxComboBoxTextColorWhenMovements.DataBind();
        ASPxComboBoxTextColorWhenMovements.Value = "Blue";

        // Colours the combo boxes themselves by name, so each one shows its selection as a swatch.
        ASPxComboBoxColor.BackColor = Color.FromName(ASPxComboBoxColor.SelectedItem.ToString());
        ASPxComboBoxTextColor.BackColor = Color.FromName(ASPxComboBoxTextColor.SelectedItem.ToString());

        ASPxComboBoxBackColorWhenMovements.BackColor = Color.FromName(ASPxComboBoxBackColorWhenMovements.SelectedItem.ToString());
        ASPxComboBoxTextColorWhenMovements.BackColor = Color.FromName(ASPxComboBoxTextColorWhenMovements.SelectedItem.ToString());

        UpdatePreviewColors();
        UpdatePreviewColorsWhenMovements();

        // Contingent items are added only when the list is empty, so items already present are not
        // added twice.
        if (ASPxCheckBoxList1.Items.IsEmpty)
        {
            foreach (var item in TimeTrackLogic.Logic.AuxiliarTables.Contingents)
            {
                ASPxCheckBoxList1.Items.Add(item.Name, item.IdContingent);
            }
        }

        ASPxCheckBoxList1.TextField = "Name";
        ASPxCheckBoxList1.ValueField = "IdContingent";
        ASPxCheckBoxList1.DataBind();



        // The level list sits inside the dropdown's template and is found by its id. If it is not
        // found, no levels are built.
        var listBox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");

        if (listBox != null)
        {
            var levels = "";
            listBox.Items.Clear();
            var levelsMandatory = new DataTable();
            levelsMandatory.Columns.Add("id", typeof(string));
            levelsMandatory.Columns.Add("name", typeof(string));
            // Levels run from 1 to the value returned by GetMaxEmployeeSuperior: 3 gives ids 1, 2
            // and 3, while 0 or less gives an empty list and empty text.
            var numMaxLevels = TimeTrackLogic.Logic.EmployeeRepository.GetMaxEmployeeSuperior();

            for (int i = 0; i < numMaxLevels; i++)
            {
                // Names here join the Level resource and the number with no space between them,
                // and the ids are stored as strings.
                levelsMandatory.Rows.Add(i + 1, Resx.Level + (i + 1));

                levels += levels == "" ? Resx.Level + (i + 1) : ", " + Resx.Level + (i + 1);
            }

            ASPxDropDownEdit1.Text = levels;

            listBox.DataSource = levelsMandatory;
            listBox.ValueField = "id";
            listBox.TextField = "name";
            listBox.DataBind();
            // Every level starts selected. BindDetails replaces this selection only for reasons
            // that use custom levels.
            listBox.SelectAll();
        }
    }

    #endregion



    #region Events


    /// <summary>
    /// Saves the form. The permission test from Page_Load is repeated here because that check runs
    /// only on the first GET, and a postback reaches this handler without it.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
        if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsReasonListNew) && Request.QueryString["idReasons"] == null
            || !TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsReasonListUpdate) && Request.QueryString["idReasons"] != null)
        {
            ShowAlertBox(Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
            return;
        }

        // Only an empty name is rejected, so a name of spaces passes. The error label beside the
        // field is shown as well.
        if (string.Compare(ASPxTextBoxName.Text, string.Empty) == 0)
        {
            ShowAlertBox(Resx.PleaseFillOutTheFieldOfAssignmentName, "Error");
            ASPxLabelErroNome.Visible = true;
            return;
        }


        // Maximum must be at least minimum, with equal values allowed: a minimum of 2 and a
        // maximum of 1 day is refused. The minute limits below follow the same rule with the same
        // message.
        if (Convert.ToInt32(ASPxSpinEdit1.Value) < Convert.ToInt32(ASPxSpinEditHourPackageMinDayMinutes.Value))
        {
            ShowAlertBox(Resx.ValueOfMaxLengthCannotBeLessMinimum, "Error");
            return;
        }


        if (Convert.ToInt32(ASPxSpinEditMaxDurationMinutes.Value) < Convert.ToInt32(ASPxSpinEditMinDurationMinutes.Value))
        {
            ShowAlertBox(Resx.ValueOfMaxLengthCannotBeLessMinimum, "Error");
            return;
        }



        // Edit mode parses the id with Guid.Parse and takes the cached object from
        // EmployeeDetails.ReasonList, which GetReasonFromForm then overwrites in place.
        var newModeEnabled = Request.QueryString["idReasons"] == null;
        var reasonDto = newModeEnabled ? new ReasonDto() :
            TimeTrackLogic.Logic.EmployeeDetails.ReasonList.FirstOrDefault(x => x.IdReasons == Guid.Parse(Request.QueryString["idReasons"]));

        GetReasonFromForm(reasonDto);

        // Add or Update reports success as a bool. The caches and contingent links are changed
        // only when it returns true.
        bool success = newModeEnabled
            ? TimeTrackLogic.Logic.CrudService.Add(reasonDto)
            : TimeTrackLogic.Logic.CrudService.Update(reasonDto);

        if (success)
        {
            // Update AuxiliarTables.Reasons (lista principal de motivos)
            if (newModeEnabled)
            {
                // A new reason goes into both cached lists, and each list is re-sorted by Name
                // with string CompareTo so the new entry lands in alphabetical position.
                TimeTrackLogic.Logic.AuxiliarTables.Reasons.Add(reasonDto);
                TimeTrackLogic.Logic.AuxiliarTables.Reasons.Sort((x, y) => x.Name.CompareTo(y.Name));

                TimeTrackLogic.Logic.EmployeeDetails.ReasonList.Add(reasonDto);
                TimeTrackLogic.Logic.EmployeeDetails.ReasonList.Sort((x, y) => x.Name.CompareTo(y.Name));
            }
            else
            {
                // On edit only AuxiliarTables.Reasons is patched, since EmployeeDetails.ReasonList
                // already holds the edited object. A deep clone is stored so the two lists do not
                // share one instance.
                var existingReason = TimeTrackLogic.Logic.AuxiliarTables.Reasons.FirstOrDefault(r => r.IdReasons == reasonDto.IdReasons);

                if (existingReason != null)
                {
                    var existingIndex = TimeTrackLogic.Logic.AuxiliarTables.Reasons.IndexOf(existingReason);
                    TimeTrackLogic.Logic.AuxiliarTables.Reasons[existingIndex] = Conversions.DeepClone(reasonDto);
                }
            }

            // Atualizar ReasonContingentDto na lista de contingentes
            var selectedIds = new HashSet<Guid>(ASPxCheckBoxList1.Items
                .Where(item => item.Selected)
                .Select(item => Guid.Parse(item.Value.ToString())));

            // The ids already linked are read again for this reason, or an empty list is used for
            // a new reason, so the diff below only inserts links that were added and deletes links
            // that were removed on this page.
            var reasonContingentList = newModeEnabled
                ? new List<ReasonContingentDto>()
                : TimeTrackLogic.Logic.CrudService.GetByColumn<ReasonContingentDto>(reasonDto.IdReasons, "idReasons").ToList();
            // Only the contingent ids are compared; the full link rows stay in
            // reasonContingentList for the delete step.
            var existingIds = new HashSet<Guid>(reasonContingentList.Select(reasonContingent => reasonContingent.IdContingent));

            // Set differences give the changes: checked A and B against stored B and C add A,
            // delete C and leave B alone.
            var toAdd = selectedIds.Except(existingIds);
            var toRemove = existingIds.Except(selectedIds);

            foreach (var id in toAdd)
            {
                // Each new link pairs the contingent with reasonDto.IdReasons as it stands after
                // the save.
                TimeTrackLogic.Logic.CrudService.Add(new ReasonContingentDto()
                {
                    IdContingent = id,
                    IdReasons = reasonDto.IdReasons
                });
            }

            foreach (var id in toRemove)
            {
                // The list holds the link rows themselves, and deleting one needs its
                // IdReasonsContingent. The contingent id alone cannot identify the row to delete.
                var reasonContingentToRemove = reasonContingentList.FirstOrDefault(r => r.IdContingent == id);

                if (reasonContingentToRemove != null)
                {
                    TimeTrackLogic.Logic.CrudService.Delete<ReasonContingentDto>(reasonContingentToRemove.IdReasonsContingent);
                }
            }


            // On success ShowAlertBox gets ReasonList.aspx as its target. On failure no URL is
            // passed, and the form stays open with its values.
            string successMessage = newModeEnabled ? Resx.ReasonCreatedSuccessfully : Resx.ReasonUpdatedSuccessfully;
            ShowAlertBox(successMessage, "Success", "ReasonList.aspx");
        }
        else
        {
            string errorMessage = newModeEnabled ? Resx.ErrorAddReason : Resx.ErrorUpdatingReason;
            ShowAlertBox(errorMessage, "Error");
        }
    }


    /// <summary>
    /// Leaves without saving.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("ReasonList.aspx");
    }



    /// <summary>
    /// Only toggles whether the contingent list can be edited. Its checked items are kept and are
    /// still saved by Button2_Click.
    /// </summary>
    protected void ASPxCheckBoxNeedContingent_CheckedChanged(object sender, EventArgs e)
    {
        ASPxCheckBoxList1.Enabled = ASPxCheckBoxNeedContingent.Checked; ;
    }

    /// <summary>
    /// Keeps exactly one of work days and calendar days checked: checking work days clears calendar
    /// days, and unchecking it checks calendar days.
    /// </summary>
    protected void ASPxCheckBoxDaysWork_CheckedChanged(object sender, EventArgs e)
    {

        if (ASPxCheckBoxDaysWork.Checked)
        {
            if (ASPxCheckBoxDaysCalendar.Checked)
                ASPxCheckBoxDaysCalendar.Checked = false;

        }
        else
        {
            if (ASPxCheckBoxDaysCalendar.Checked == false)
                ASPxCheckBoxDaysCalendar.Checked = true;
        }
    }

    /// <summary>
    /// Mirrors the work-days handler, so the pair always ends with one box checked.
    /// </summary>
    protected void ASPxCheckBoxDaysCalendar_CheckedChanged(object sender, EventArgs e)
    {
        if (ASPxCheckBoxDaysCalendar.Checked)
        {
            if (ASPxCheckBoxDaysWork.Checked)
                ASPxCheckBoxDaysWork.Checked = false;
        }
        else
        {
            if (ASPxCheckBoxDaysWork.Checked == false)
                ASPxCheckBoxDaysWork.Checked = true;
        }
    }

    /// <summary>
    /// Positive and negative balance reporting exclude each other, but unlike the days pair, both
    /// may be left unchecked.
    /// </summary>
    protected void ASPxCheckBoxCountPositiveValue_CheckedChanged(object sender, EventArgs e)
    {
        if (ASPxCheckBoxCountPositiveValue.Checked)
        {
            if (ASPxCheckBoxNegativeReport.Checked)
                ASPxCheckBoxNegativeReport.Checked = false;
        }
    }

    protected void ASPxCheckBoxNegativeReport_CheckedChanged(object sender, EventArgs e)
    {
        if (ASPxCheckBoxNegativeReport.Checked)
        {
            if (ASPxCheckBoxCountPositiveValue.Checked)
                ASPxCheckBoxCountPositiveValue.Checked = false;
        }
    }


    /// <summary>
    /// Recolours the combo from the picked name, which GetReasonFromForm later saves in HTML form,
    /// then refreshes the normal preview.
    /// </summary>
    protected void ASPxComboBoxColor_SelectedIndexChanged(object sender, EventArgs e)
    {
        ASPxComboBoxColor.BackColor = Color.FromName(ASPxComboBoxColor.SelectedItem.ToString());
        UpdatePreviewColors();
    }
    protected void ASPxComboBoxTextColor_SelectedIndexChanged(object sender, EventArgs e)
    {
        ASPxComboBoxTextColor.BackColor = Color.FromName(ASPxComboBoxTextColor.SelectedItem.ToString());
        UpdatePreviewColors();
    }
    protected void ASPxComboBoxBackColorWhenMovements_SelectedIndexChanged(object sender, EventArgs e)
    {
        ASPxComboBoxBackColorWhenMovements.BackColor = Color.FromName(ASPxComboBoxBackColorWhenMovements.SelectedItem.ToString());
        UpdatePreviewColorsWhenMovements();
    }
    protected void ASPxComboBoxTextColorWhenMovements_SelectedIndexChanged(object sender, EventArgs e)
    {
        ASPxComboBoxTextColorWhenMovements.BackColor = Color.FromName(ASPxComboBoxTextColorWhenMovements.SelectedItem.ToString());
        UpdatePreviewColorsWhenMovements();
    }
    /// <summary>
    /// Paints the preview box from both combo names. If either name is empty the preview is left as
    /// it is, and the catch falls back to White on Blue.
    /// </summary>
    private void UpdatePreviewColors()
    {
        if (!string.IsNullOrEmpty(ASPxComboBoxColor.Text) && !string.IsNullOrEmpty(ASPxComboBoxTextColor.Text))
        {
            try
            {
                Color bgColor = Color.FromName(ASPxComboBoxColor.Text);
                Color textColor = Color.FromName(ASPxComboBoxTextColor.Text);
                ASPxTextBoxPreview.BackColor = bgColor;
                ASPxTextBoxPreview.ForeColor = textColor;
                UpdatePreviewText();
            }
            catch
            {
                ASPxTextBoxPreview.BackColor = Color.White;
                ASPxTextBoxPreview.ForeColor = Color.Blue;
            }
        }
    }
    /// <summary>
    /// Works like UpdatePreviewColors, but for the second preview box and the two when-movements
    /// combos.
    /// </summary>
    private void UpdatePreviewColorsWhenMovements()
    {
        if (!string.IsNullOrEmpty(ASPxComboBoxBackColorWhenMovements.Text) && !string.IsNullOrEmpty(ASPxComboBoxTextColorWhenMovements.Text))
        {
            try
            {
                Color bgColor = Color.FromName(ASPxComboBoxBackColorWhenMovements.Text);
                Color textColor = Color.FromName(ASPxComboBoxTextColorWhenMovements.Text);
                ASPxTextBoxPreviewWhenMovements.BackColor = bgColor;
                ASPxTextBoxPreviewWhenMovements.ForeColor = textColor;
                UpdatePreviewText();
            }
            catch
            {
                ASPxTextBoxPreviewWhenMovements.BackColor = Color.White;
                ASPxTextBoxPreviewWhenMovements.ForeColor = Color.Blue;
            }
        }
    }
    /// <summary>
    /// Keeps the preview text in step with the name whenever the name changes.
    /// </summary>
    protected void ASPxTextBoxName_TextChanged(object sender, EventArgs e)
    {
        UpdatePreviewText();
    }

    protected void ASPxTextBoxabbreviation_TextChanged(object sender, EventArgs e)
    {
        UpdatePreviewText();
    }

    /// <summary>
    /// Shows abbreviation and name separated by a dash and fills a missing part with a placeholder:
    /// abbreviation AB and name Sick give AB - Sick, and AB alone gives AB - Nome. Both preview
    /// boxes always get the same text.
    /// </summary>
    private void UpdatePreviewText()
    {
        var textPreview = "Abreviatura - Nome";
        if (!string.IsNullOrEmpty(ASPxTextBoxabbreviation.Text) && !string.IsNullOrEmpty(ASPxTextBoxName.Text))
        {
            textPreview = ASPxTextBoxabbreviation.Text + " - " + ASPxTextBoxName.Text;
        }
        else if (!string.IsNullOrEmpty(ASPxTextBoxabbreviation.Text))
        {
            textPreview = ASPxTextBoxabbreviation.Text + " - " + "Nome";
        }
        else if (!string.IsNullOrEmpty(ASPxTextBoxName.Text))
        {
            textPreview = "Abreviatura" + " - " + ASPxTextBoxName.Text;
        }

        ASPxTextBoxPreview.Text = textPreview;
        ASPxTextBoxPreviewWhenMovements.Text = textPreview;
    }




    #endregion
}

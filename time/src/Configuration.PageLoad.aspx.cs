/*
 * Sets up the configuration page on each request. An access check runs first. It then registers a
 * client startup script and loads localized text. On the first request only, it records a view
 * audit, fills the list boxes, loads the data and hides tabs according to the access brand. On
 * every request it then tints each colour combo box with the colour its selection names and
 * rebinds the three grids from lists held in session state.
 */
#region

using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Linq;
using System.Web.UI;
using DevExpress.Web;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

#endregion
public partial class Configuration : BasePageExtended
{
    #region Properties

    /// <summary>
    /// Kept in session under the property's own name, so the list survives postbacks and callbacks
    /// and is what BindGridView shows.
    /// </summary>
    public List<VacationConfigurationDto> VacationConfigurationList
    {
        get => GetSessionValue<List<VacationConfigurationDto>>(nameof(VacationConfigurationList));
        set => SetSessionValue(nameof(VacationConfigurationList), value);
    }

    public List<VacationEnhancementRuleDto> VacationEnhancementRuleList
    {
        get => GetSessionValue<List<VacationEnhancementRuleDto>>(nameof(VacationEnhancementRuleList));
        set => SetSessionValue(nameof(VacationEnhancementRuleList), value);
    }

    public List<HourPackageReasonConfigurationDto> HourPackageReasonConfigurationList
    {
        get => GetSessionValue<List<HourPackageReasonConfigurationDto>>(nameof(HourPackageReasonConfigurationList));
        set => SetSessionValue(nameof(HourPackageReasonConfigurationList), value);
    }
    #endregion
    #region 

    /// <summary>
    ///     The page load.
    /// </summary>
    /// <param name="sender">
    ///     The sender.
    /// </param>
    /// <param name="e">
    ///     The e.
    /// </param>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // When access is denied the method returns before any script, loading or binding
            // happens.
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalConfigurationsParameters)) return;
            ScriptManager.RegisterStartupScript(this, GetType(), "showPanelInfo", "showPanelInfo();", true);
            loadLanguageResources();

            // This block runs only when the request is neither a postback nor a callback; later
            // requests rely on session lists and control state instead.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Parameters", "");
                buildListBox();
                loadData();
                // With AccessBrand set, the tabs listed in HideTabsForAccess are hidden; otherwise
                // only the Access tab is hidden.
                if (TimeTrackLogic.AccessBrand)
                    HideTabsForAccess();
                else
                {
                    var accessTab = ASPxPageControl1.TabPages.FindByName("Access");

                    if (accessTab != null)
                        accessTab.ClientVisible = false;
                }
            }

            // Runs on every request, so each background follows the current selection: for
            // example, a selected item "Red" gives a red background, and no selection gives White.
            ASPxComboBoxColor.BackColor = GetColorFromComboBox(ASPxComboBoxColor);
            ASPxComboBoxTextColor.BackColor = GetColorFromComboBox(ASPxComboBoxTextColor);
            ASPxComboBoxCorFeriados.BackColor = GetColorFromComboBox(ASPxComboBoxCorFeriados);
            ASPxComboBoxTextoFeriados.BackColor = GetColorFromComboBox(ASPxComboBoxTextoFeriados);
            ASPxComboBoxExceptionsBackColor.BackColor = GetColorFromComboBox(ASPxComboBoxExceptionsBackColor);
            ASPxComboBoxExceptionsTextColor.BackColor = GetColorFromComboBox(ASPxComboBoxExceptionsTextColor);
            ASPxComboBoxApprovalsBackColor.BackColor = GetColorFromComboBox(ASPxComboBoxApprovalsBackColor);
            ASPxComboBoxApprovalsTextColor.BackColor = GetColorFromComboBox(ASPxComboBoxApprovalsTextColor);
            ASPxComboBoxColorVacations.BackColor = GetColorFromComboBox(ASPxComboBoxColorVacations);
            ASPxComboBoxTextColorVacations.BackColor = GetColorFromComboBox(ASPxComboBoxTextColorVacations);
            ASPxComboBoxColorVacationsWhenMovements.BackColor =
                GetColorFromComboBox(ASPxComboBoxColorVacationsWhenMovements);
            ASPxComboBoxTextColorVacationsWhenMovements.BackColor =
                GetColorFromComboBox(ASPxComboBoxTextColorVacationsWhenMovements);
            // Grids are rebound on every request, callbacks included, from the session-backed
            // lists.
            BindGridView();

        }
        catch (Exception ex)
        {
            // Exceptions are only logged, so the page still renders with whatever was set up
            // before the failure.
            AppLog.Log.Error("Page Load configuration: " + ex.Message, ex);
        }
    }

    private void HideTabsForAccess()
    {
        // Names with no matching tab are skipped.
        var tabsToHide = new[]
        {
            "DataAnalysis", "ExtraHours", "PackageHours", "AbsencesDelays",
            "Vacations", "Mobile", "Approvals", "Parameters",
            "Portal"
        };

        foreach (var tabName in tabsToHide)
        {
            var tab = ASPxPageControl1.TabPages.FindByName(tabName);

            if (tab != null)
                tab.ClientVisible = false;
        }
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = VacationConfigurationList;
        ASPxGridView1.DataBind();

        ASPxGridViewVacationsnhancementRule.DataSource = VacationEnhancementRuleList;
        ASPxGridViewVacationsnhancementRule.DataBind();

        // Only the combo column bound to IdReasons gets an item list; if the grid has no such
        // column, this step is skipped.
        var comboBoxColumn = ASPxGridViewReasons.Columns
                                                .OfType<GridViewDataComboBoxColumn>()
                                                .FirstOrDefault(c => c.FieldName == "IdReasons");

        if (comboBoxColumn != null)
        {
            var reasons = TimeTrackLogic.Logic.EmployeeDetails.ReasonList.ToList();

            // ToList gives a new list, so this entry is not added to ReasonList itself. Its
            // Guid.Empty id lets rows with an empty reason id show the localized system vacation
            // label.
            reasons.Insert(0, new ReasonDto
            {
                IdReasons = Guid.Empty,
                Name = $"({Resx.System}) - {Resx.Vacations}"
            });

            comboBoxColumn.PropertiesComboBox.DataSource = reasons;
        }

        ASPxGridViewReasons.DataSource = HourPackageReasonConfigurationList;
        ASPxGridViewReasons.DataBind();
    }

    /// <summary>
    /// Color.FromName returns a colour with ARGB value 0 for a text that is not a known colour
    /// name, so only known colour names produce a visible tint.
    /// </summary>
    private Color GetColorFromComboBox(ASPxComboBox comboBox, string defaultColor = "White")
    {
        var selectedText = comboBox.SelectedItem?.Text;

        if (string.IsNullOrEmpty(selectedText))
            return Color.FromName(defaultColor);

        return Color.FromName(selectedText);
    }

    #endregion
}

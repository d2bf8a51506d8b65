/*
 * Shows the form for creating a cost center or editing one, chosen by whether the idCostCenter
 * query string is present. Page_Load checks the create or update permission for that mode and,
 * when editing, fills the fields and the parent tree from
 * TimeTrackLogic.Logic.EmployeeDetails.CostCenterList. ButtonAdd_Click repeats the permission
 * check and writes the form into a DTO. It then rejects a self-parent or a duplicate name, saves
 * through CrudService and keeps both cached cost center lists in step.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Utils;
using DevExpress.Web;
using DevExpress.Web.Data;
using track.application;
using track.domain;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using track.domain.Entities;
using track.application.Dtos.Helpers;
using Resources = track.resources.Resources;

public partial class AuxiliaryTables_CostCenterDetails : BasePageExtended
{
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!ValidateUserAccess())
            {
                return;
            }

            if (!IsCallback && !IsPostBack)
            {
                bool Creating = Request.QueryString["idCostCenter"] == null;

                // && binds tighter than ||, so this reads (no create function and creating) or (no
                // update function and editing); each mode needs only its own function.
                if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCostCenterCreate) && Creating ||
                    !TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCostCenterUpdate) && !Creating)
                {
                    ShowAlertBox(Resources.Localization.Resx.YouAreNotAllowedToAccessThisPage, "Warning",
                        TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
                    return;
                }

                loadLanguageResources(); 
                AddViewPageAudit("CostCenter", "");

                if (!Creating)
                {
                    Guid idCostCenter;
                    // A malformed id sends the user back to the list. A well-formed id not in
                    // CostCenterList passes null to BindDetails, which leaves the form empty.
                    if (Guid.TryParse(Request.QueryString["idCostCenter"], out idCostCenter))
                    {
                        CostCenterDto costCenter = TimeTrackLogic.Logic.EmployeeDetails.CostCenterList.FirstOrDefault(x => x.IdCostCenter == idCostCenter);
                        BindDetails(costCenter);
                    }
                    else
                    {
                        ShowAlertBox(Resources.Localization.Resx.TheIdIsNotValid, "Warning", "CostCenterList.aspx");
                    }
                }
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    private void BindDetails(CostCenterDto costCenter)
    {
        if (costCenter != null)
        {
            string parentName = Resources.Localization.Resx.AllM;

            ASPxTextBoxName.Text = costCenter.Name;
            ASPxTextBoxDescription.Text = costCenter.Description;
            ASPxTextBoxCode.Text = costCenter.Code;

            // The parent's name is looked up unless the parent is AppIdentifiers.idCostCenter. In
            // that case, or when the parent is not in the list, the tree label keeps the AllM
            // text.
            if (costCenter.IdParent == null || costCenter.IdParent != AppIdentifiers.idCostCenter)
            {
                CostCenterDto parentCostCenter = TimeTrackLogic.Logic.EmployeeDetails.CostCenterList.FirstOrDefault(x => x.IdCostCenter == costCenter.IdParent);

                if (parentCostCenter != null)
                {
                    parentName = parentCostCenter.Name;
                }
            }
            SelectionTree.SetFocusedNode((Guid)costCenter.IdParent, parentName);
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.AuxiliaryTables, Resources.Localization.Resx.CostCenter);
        SetActiveMenuItems("ParentAuxiliaryTables", "CostCenter");

        //Label
        PageHeaderLabel.Text = Resources.Localization.Resx.CostCenter;
        ASPxLabelName.Text = "*" + Resources.Localization.Resx.Name + ":";
        ASPxLabelDescription.Text = Resources.Localization.Resx.Description + ":";
        ASPxLabelCode.Text = Resources.Localization.Resx.Code + ":";

        //Button
        ButtonSave.Text = Resources.Localization.Resx.Save;

        ASPxLabelCostCenter.Text = Resources.Localization.Resx.CostCenter + ":";
        ButtonBack.Text = Resources.Localization.Resx.Return;
    }

    #region Save Button
    protected void ButtonAdd_Click(object sender, EventArgs e)
    {
        // An empty name stops the save before the permission and id checks.
        if (ASPxTextBoxName.Text.CompareTo(string.Empty) == 0)
        {
            ShowAlertBox(Resources.Localization.Resx.PleaseFillOutTheFieldOfAssignmentName, "Warning");
            return;
        }

        //Cria ou busca centro de custo
        bool registandoNovo = Request.QueryString["idCostCenter"] == null;
        // The permission check is repeated because the click arrives as a separate postback; &&
        // again binds tighter than ||.
        if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCostCenterCreate) && registandoNovo ||
            !TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCostCenterUpdate) && !registandoNovo)
        {
            ShowAlertBox(Resources.Localization.Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
            return;
        }

        // In edit mode the id is parsed again without TryParse; an id no longer in the list (the
        // cost center deleted meanwhile, e.g. from the list in another tab) is refused as Page_Load
        // refuses a malformed one.
        CostCenterDto costCenterDto = registandoNovo ? new CostCenterDto() :
           TimeTrackLogic.Logic.EmployeeDetails.CostCenterList.FirstOrDefault(x => x.IdCostCenter == System.Guid.Parse(Request.QueryString["idCostCenter"].ToString()));
        if (costCenterDto == null)
        {
            ShowAlertBox(Resources.Localization.Resx.TheIdIsNotValid, "Warning", "CostCenterList.aspx");
            return;
        }

        var arvore = SelectionTree.GetFocusedNode();
        // When editing, costCenterDto is the object held in CostCenterList, so the assignments
        // below change the cache at once. The snapshot and restoreCostCenter undo them on every
        // rejected or failed save, so unsaved values never stay in the list.
        var original = new { costCenterDto.Name, costCenterDto.Description, costCenterDto.Code, costCenterDto.IdParent };
        Action restoreCostCenter = () => { costCenterDto.Name = original.Name; costCenterDto.Description = original.Description; costCenterDto.Code = original.Code; costCenterDto.IdParent = original.IdParent; };
        //Popula os outros campos
        costCenterDto.Name = ASPxTextBoxName.Text;
        costCenterDto.Description = ASPxTextBoxDescription.Text;
        costCenterDto.Code = ASPxTextBoxCode.Text;
        // With no focused node in the tree, the cost center goes under
        // AppIdentifiers.idCostCenter.
        costCenterDto.IdParent = arvore != null ? arvore.Id : AppIdentifiers.idCostCenter;

        if (costCenterDto.IdCostCenter == costCenterDto.IdParent)
        {
            restoreCostCenter();
            ShowAlertBox("Não é possível um centro de custo ser pai de ele próprio!", "Warning");
            return;
        }

        // The name check is exact and case-sensitive, and it skips the cost center being edited.
        // Renaming to sales passes when another Sales exists, and saving an unchanged name passes
        // because its own entry is excluded.
        if (TimeTrackLogic.Logic.AuxiliarTables.CostCenters != null && TimeTrackLogic.Logic.AuxiliarTables.CostCenters.Count > 0 &&
             TimeTrackLogic.Logic.AuxiliarTables.CostCenters.Exists(x => x.Name == costCenterDto.Name && x.IdCostCenter != costCenterDto.IdCostCenter))
        {
            restoreCostCenter();
            ShowAlertBox(Resources.Localization.Resx.TheNameForThisCostCenterAlreadyExists, "Warning");
            return;
        }

        if (registandoNovo)
        {
            // A failed add needs no restore, since the new DTO is not in any cached list yet.
            if (TimeTrackLogic.Logic.CrudService.Add(costCenterDto))
            {
                // The new cost center goes into both cached lists. The text boxes are then cleared
                // so another one can be entered on the same page.
                TimeTrackLogic.Logic.EmployeeDetails.CostCenterList.Add(costCenterDto);
                TimeTrackLogic.Logic.AuxiliarTables.CostCenters.Add(costCenterDto);
                RefreshCostCenterTasksData(false, true);
                ShowAlertBox(Resources.Localization.Resx.DataSavedSuccessfully, "Success");
                ASPxTextBoxName.Text = "";
                ASPxTextBoxDescription.Text = "";
                ASPxTextBoxCode.Text = "";
            }
            else
            {
                ShowAlertBox(Resources.Localization.Resx.ErrorAddingCostCenter, "Error");
            }
        }
        else
        {
            if (TimeTrackLogic.Logic.CrudService.Update(costCenterDto))
            {
                // CostCenterList already holds the edited object. The AuxiliarTables.CostCenters
                // entry with the same id gets the four fields copied, so both lists show the saved
                // values.
                CostCenterDto costCenterEntity = TimeTrackLogic.Logic.AuxiliarTables.CostCenters.FirstOrDefault(x => x.IdCostCenter == costCenterDto.IdCostCenter);

                if (costCenterEntity != null)
                {
                    costCenterEntity.Name = costCenterDto.Name;
                    costCenterEntity.Description = costCenterDto.Description;
                    costCenterEntity.Code = costCenterDto.Code;
                    costCenterEntity.IdParent = costCenterDto.IdParent;
                }
                RefreshCostCenterTasksData(false, true);
                // After an update the alert leads back to CostCenterList.aspx, while after an add
                // the user stays on the form.
                ShowAlertBox(Resources.Localization.Resx.CostCentersSuccessfullyChanged, "Success", "CostCenterList.aspx");
            }
            else
            {
                restoreCostCenter();
                ShowAlertBox(Resources.Localization.Resx.ErrorChangingCostCenter, "Error");
            }
        }
    }
    #endregion

    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        // Redirect ends the current request, so any unsaved field values are dropped.
        Page.Response.Redirect("~/AuxiliaryTables/CostCenterList.aspx");
    }
}

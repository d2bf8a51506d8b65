/*
 * Web page that looks up visitor card entries by card number and records their return. The
 * "option" query value selects which access function and licence module gate the page, and which
 * breadcrumb and menu are shown. A lookup stores its rows in session, and every postback or
 * callback rebinds the grid from that stored list. The return action walks the stored rows,
 * applies the chosen checkbox actions to each, and then runs the lookup again to refresh the list.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application;
using track.application.Dtos.Pages;
using track.application.Models;
using track.domain;
using track.domain.Entities;
using track.infrastructure.export;
using track.infrastructure.logging;

public partial class ReturnCard : BasePageExtended
{
    #region Properties

    /// <summary>
    /// Kept in session so lookup rows survive postbacks; both grid binding and the return action
    /// read it.
    /// </summary>
    public List<ReturnCardDto> ReturnCardList
    {
        get { return GetSessionValue<List<ReturnCardDto>>("ReturnCardList"); }
        set { SetSessionValue("ReturnCardList", value); }
    }

    /// <summary>
    /// Set on every load from the query string and read later by loadLanguageResources.
    /// </summary>
    private string option;
    #endregion Properties

    #region Page Load Event
    private void Page_Load(object sender, EventArgs e)
    {
        // A missing value defaults to "1". "1" checks the visitors function and ModuleVisitors,
        // "2" checks sport and ModuleSport, and any other value checks access-control schedules
        // with the licence argument fixed to true.
        option = Request.QueryString["option"] != null ? Request.QueryString["option"].ToString() : "1";
        Guid idFunctionAccess = (option == "1" ? AppIdentifiers.idFunctionsPortalAccessVisitorsReturnCard : option == "2" ? AppIdentifiers.idFunctionsPortalAccessSportReturnCard : AppIdentifiers.idFunctionsPortalAccessAccessControlSchedules);

        if(!ValidateUserAccess(idFunctionAccess, option == "1" ? TimeTrackLogic?.fLicence?.ModuleVisitors == true : option == "2" ? TimeTrackLogic?.fLicence?.ModuleSport == true : true))
        {
            // A failed check stops the load before resources are set or the grid is bound.
            return;
        }

        loadLanguageResources();

        // The audit entry is written only on the first plain request; later requests rebind so
        // grid callbacks still have data.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ReturnCard", "");
        }
        else
        {
           
            BindGridView();
        }
    }
    #endregion Page Load Event

    #region BindGrids
    private void BindGridView()
    {
        ASPxGridView1.DataSource = ReturnCardList;
        ASPxGridView1.DataBind();
    }
    #endregion BindGrids

    #region Methods

    #region Resources
    void loadLanguageResources()
    {

        PageHeaderLabel.Text = track.resources.Resources.Localization.Resx.ReturnCard;

        // Options other than "1" and "2" leave the breadcrumb and active menu untouched.
        if (option == "1")
        {
            UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.Visitors, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentVisitors", "VisitorsReturnCard");
        }
        else if (option == "2")
        {
            UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.Sport, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentSport", "SportReturnCard");
        }


        ASPxButtonConsult.Text = track.resources.Resources.Localization.Resx.Consult;

    }
    #endregion Resources

    #region Buttons Events
    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        GetData();
    }
    #endregion Buttons Events

    #region GetDataMethods
    private void GetData()
    {
        try
        {
           

           // Whitespace-only input counts as empty, and the stored list is left unchanged.
           if(ASPxTextBoxCardNumber.Text.Trim() == String.Empty)
            {

                ShowAlertBox(track.resources.Resources.Localization.Resx.YouHaveToFillInTheNumber, "warning", "");
                return;

            }
            // The untrimmed text is passed on, and the result replaces the session list before the
            // empty check runs, so an empty result still clears earlier rows in session.
            ReturnCardList = TimeTrackLogic.Logic.VisitorRepository.GetVisitorUnreturnedCard(ASPxTextBoxCardNumber.Text);

            if(ReturnCardList.Count == 0)
            {

                ShowAlertBox("O cartão não está associado a nenhum visitante!", "Warning", "");
                return;
            }

            BindGridView();
        }

        catch (Exception ex)
        {
            // Errors are logged and swallowed, so no alert reaches the user.
            AppLog.Log.Error("", ex);
        }
    }

    

    #endregion GetDataMethods


    #endregion Methods

    protected void ASPxButtonReturn_Click(object sender, EventArgs e)
    {
       // Nothing happens when there has been no lookup or the last one found no rows.
       if(ReturnCardList != null && ReturnCardList.Count> 0)
        {
            foreach(var visitor in ReturnCardList)
            {

                // Either record can be null; each null one is skipped below, while the checkbox
                // steps still run.
                var visitorData = CrudService.Get<VisitorDto>(visitor.IdVisitor);
                var visitorCardRequisitionData = CrudService.Get<VisitorCardRequisitionDto>(visitor.IdVisitorCardRequisition);

                if (ASPxCheckBoxDisassociateVisitor.Checked)
                    TimeTrackLogic.Logic.CrudService.DeleteByColumn<VisitorAssociationDto>(visitor.IdVisitor, "idVisitorsUnder");

                if (ASPxCheckBoxRemoveFromDevice.Checked)
                {
                    // One delete-users command is queued for each device holding the visitor,
                    // keyed by visitor number, and then the door links are removed.
                    foreach (var tm in TimeTrackLogic.Logic.CrudService.GetByFilter<VisitorInDeviceDto>(CrudFilter.Equal("IdVisitors", visitor.IdVisitor)).ToList())
                    {

                        TimeTrackLogic.Logic.Core.AddCommandsDeviceDto(tm.IdDevices
                        , AppIdentifiers.idCommandsDeleteUsers
                        , string.Format("Eliminar utilizador número {0} do terminal", visitor.Number)
                        , visitor.Number.ToString());
                       
                    }

                    TimeTrackLogic.Logic.CrudService.DeleteByColumn<VisitorDoorDto>(visitor.IdVisitor, "idVisitors");
                }

                if (visitorData != null)
                {

                    if (ASPxCheckBoxDisableVisitor.Checked)
                    {
                        visitorData.Active = false;
                    }

                    // The requisition link is cleared whether or not the disable box is ticked.
                    visitorData.IdVisitorCardRequisition = null;

                    TimeTrackLogic.Logic.CrudService.Update(visitorData);
                }

                if (visitorCardRequisitionData != null)
                {

                    visitorCardRequisitionData.ReturnDate = DateTime.Now;
                    TimeTrackLogic.Logic.CrudService.Update(visitorCardRequisitionData);

                }



            }

            ShowAlertBox(track.resources.Resources.Localization.Resx.ReturnCompletedSuccessfully, "s", "");


            // Repeats the lookup with the same card number, which refreshes the session list and
            // the grid, or shows the warning when nothing is found.
            GetData();

        }
    }
}

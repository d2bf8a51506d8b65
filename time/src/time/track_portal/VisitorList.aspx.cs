/*
 * Lists visitors or sport clients, depending on the "option" query value, in a DevExpress grid,
 * and lets the user switch each row between active and inactive. On the first request Page_Load
 * checks access and licence, audits the view, loads the records and caches the filtered list in
 * session; later postbacks and callbacks rebind the grid from that cached list. The "show
 * inactive" checkbox decides three things: which records RefreshGridView keeps, which of the
 * enable/disable buttons each row shows, and what state the custom button callback writes back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using DevExpress.Web;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using Resources = track.resources.Resources;

namespace time.track_portal { 
public partial class VisitorList : BasePageExtended
    {
        #region visitorList
        /// <summary>
        /// Kept in session so postbacks and grid callbacks can rebind the same rows without
        /// querying CrudService again; RefreshGridView is the only place in this class that
        /// replaces it.
        /// </summary>
        public List<VisitorDto> VisitorListDto
        {
            get
            {
                return GetSessionValue<List<VisitorDto>>(nameof(VisitorListDto));
            }
            set
            {
                SetSessionValue(nameof(VisitorListDto), value);
            }
        }
        #endregion
        #region ""Global variables
        /// <summary>
        /// Section selector read fresh from the query string on every request: "1" is visitors, "2"
        /// is sport clients, and anything else falls into a third branch in Page_Load.
        /// </summary>
        private string option;

        #endregion

        #region ""Events
        private void Page_Load(object sender, System.EventArgs e)
        {
            // A missing "option" parameter defaults to the visitors section.
            option = Request.QueryString["option"] != null ? Request.QueryString["option"].ToString() : "1";

            // Options other than "1" and "2" map to the access control schedules function; for
            // example, option "3" checks idFunctionsPortalAccessAccessControlSchedules.
            Guid idFunction = option == "1" ? AppIdentifiers.idFunctionsPortalAccessVisitors : option == "2" ? AppIdentifiers.idFunctionsPortalAccessSportClients : AppIdentifiers.idFunctionsPortalAccessAccessControlSchedules;
            // Only the visitors and sport options need a licensed module, and a null logic or
            // licence object counts as unlicensed; every other option passes this check.
            bool validationLicence = option == "1" ? TimeTrackLogic?.fLicence?.ModuleVisitors ?? false : option == "2" ? TimeTrackLogic?.fLicence?.ModuleSport ?? false : true;

            // Stops all further page setup, including grid binding, when the user lacks the right
            // or licence.
            if (!ValidateUserAccess(idFunction, validationLicence))
                return;

            loadLanguageResources();

            // A full query runs only on the first GET; grid callbacks and postbacks reuse the
            // session list so the grid keeps its rows while it handles paging, sorting or button
            // events.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("VisitorsList", "");
                // Any option other than "1" uses the sport clients create right for the New
                // button.
                ConfigureButtonVisibility(ASPxButtonNew, option == "1" ? AppIdentifiers.idFunctionsPortalAccessVisitorsNew : AppIdentifiers.idFunctionsPortalAccessSportClientsCreate);
                RefreshGridView();
            }
            else
            {
                BindGridView();
            }
            // The client script appends the row key to this URL when editing; the option is kept so
            // the details page opens under the same section and rights.
            ASPxGridView1.JSProperties["cpEditRedirectUrl"] = "VisitorDetails.aspx?option=" + option + "&idVisitor=";
        }

        /// <summary>
        /// Header, breadcrumb, menu highlight and grid resources are set only for options "1" and
        /// "2"; the three control captions at the end are set for every option.
        /// </summary>
        private void loadLanguageResources()
        {
            if (option == "1")
            {
                PageHeaderLabel.Text = Resources.Localization.Resx.Visitors;
                UpdateBreadcrumbText(Resources.Localization.Resx.Visitors, PageHeaderLabel.Text);
                SetActiveMenuItems("ParentVisitors", "VisitorList");

                // The edit function id passed here differs by section, so the grid's edit rights
                // follow the option.
                ConfigureGridResources(ASPxGridView1, AppIdentifiers.idFunctionsPortalAccessVisitorsEdit);
            }
            else if (option == "2")
            {
                PageHeaderLabel.Text = Resources.Localization.Resx.Clients;
                UpdateBreadcrumbText(Resources.Localization.Resx.Sport, PageHeaderLabel.Text);
                SetActiveMenuItems("ParentSport", "ClientList");

                ConfigureGridResources(ASPxGridView1, AppIdentifiers.idFunctionsPortalAccessSportClientsUpdate);
            }

            ASPxButtonNew.Text = Resources.Localization.Resx.New;
            ASPxCheckBoxDisable.Text = Resources.Localization.Resx.ShowInactiveUsers;
            ASPxButtonConsult.Text = Resources.Localization.Resx.Consult;
        }

        /// <summary>
        /// BindGridView
        /// </summary>
        private void BindGridView()
        {
            ASPxGridView1.DataSource = VisitorListDto;
            ASPxGridView1.DataBind();
        }

        /// <summary>
        /// Refresh GridView
        /// </summary>
        private void RefreshGridView()
        {
            // Loads all visitors sorted by Number, then keeps only those whose Active flag is the
            // opposite of the checkbox: unchecked shows active records, checked shows only
            // inactive ones.
            var list = CrudService.GetAll<VisitorDto>().OrderBy(x => x.Number).ToList();
            VisitorListDto = list.Where(x => x.Active == !ASPxCheckBoxDisable.Checked).ToList();
            BindGridView();
        }

        /// <summary>
        /// Redirect to New
        /// </summary>
        protected void ButtonNew_Click(object sender, EventArgs e)
        {
            // Passes the current option on so the details page opens in the same section.
            this.Page.Response.Redirect("VisitorDetails.aspx?option=" + option);
        }

        /// <summary>
        /// OnCheckedChanged_disable
        /// </summary>
        protected void ASPxCheckBoxDisable_CheckedChanged(object sender, EventArgs e)
        {
            RefreshGridView();
        }

        /// <summary>
        /// ButtonConsult
        /// </summary>
        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
            RefreshGridView();
        }

        /// <summary>
        /// For each data row, shows the enable template button only while inactive records are
        /// listed and the disable button otherwise. It exits without change when the logic object
        /// or the EnableDisable column is absent, and logs any exception instead of letting row
        /// rendering fail.
        /// </summary>
        protected void ASPxGridView1_HtmlRowPrepared(object sender, ASPxGridViewTableRowEventArgs e)
        {
            try
            {
                if (TimeTrackLogic == null || TimeTrackLogic.Logic == null || e.RowType != GridViewRowType.Data)
                    return;

                GridViewDataColumn colEnableDisable = ASPxGridView1?.Columns["EnableDisable"] as GridViewDataColumn;
                if (colEnableDisable == null)
                    return;

                bool showDisableMode = ASPxCheckBoxDisable?.Checked ?? false;

                var btnEnable = ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, colEnableDisable, "ImageButtonEnable") as ImageButton;
                if (btnEnable != null)
                {
                    btnEnable.Visible = showDisableMode;
                }

                var btnDisable = ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, colEnableDisable, "ImageButtonDisable") as ImageButton;
                if (btnDisable != null)
                {
                    btnDisable.Visible = !showDisableMode;
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("", ex);
            }
        }

        /// <summary>
        /// Applies the same visibility rule to the command column's custom buttons by their IDs;
        /// IDs other than these two keep their default visibility.
        /// </summary>
        protected void ASPxGridView1_CustomButtonInitialize(object sender, ASPxGridViewCustomButtonEventArgs e)
        {
            try
            {
                bool showDisableMode = ASPxCheckBoxDisable?.Checked ?? false;

                if (e.ButtonID == "processOnServerCustomButtonEnable")
                {
                    e.Visible = showDisableMode ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
                }
                else if (e.ButtonID == "processOnServerCustomButtonDisable")
                {
                    e.Visible = showDisableMode ? DevExpress.Utils.DefaultBoolean.False : DevExpress.Utils.DefaultBoolean.True;
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Erro em CustomButtonInitialize", ex);
            }
        }

        /// <summary>
        /// Toggles the clicked row: the new Active value equals the checkbox state. For example,
        /// with "show inactive" checked the row is inactive, so it becomes active.
        /// </summary>
        protected void ASPxGridView1_CustomButtonCallback(object sender, ASPxGridViewCustomButtonCallbackEventArgs e)
        {
            if (!EnsureSessionForGridCallback()) return;
            if (e.VisibleIndex < 0 || CrudService == null) return;

            bool newState = ASPxCheckBoxDisable.Checked;

            // The grid row's IdVisitors value is cast directly to Guid.
            Guid id = (Guid)ASPxGridView1.GetRowValues(e.VisibleIndex, "IdVisitors");

            VisitorDto visitor = CrudService.Get<VisitorDto>(id);
            if (visitor != null)
            {
                visitor.Active = newState;
                CrudService.Update(visitor);

                ShowAlertBox(newState ? Resources.Localization.Resx.VisitorActivated : Resources.Localization.Resx.VisitorDeactivated, "Success", "");

                // Re-querying removes the toggled record from the grid, because its Active flag no
                // longer matches the current filter.
                RefreshGridView();
            }
        }
        #endregion
    }
}

/*
 * Lists sport classes in a grid, sorted by name and cached in a session list that the grid is
 * rebound to on every postback and callback. The first request checks access and the sport
 * licence, records a page-view audit and loads the data through CrudService. Inline edits are
 * applied to the cached item and saved through CrudService; deletes go through CrudService inside
 * a try/catch that logs failures. Both operations are cancelled as grid operations, and the list
 * is reloaded after an edit or a successful delete. The edit redirect URL for the client is set on
 * every request.
 */
using DevExpress.Web;
using DevExpress.Web.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

namespace time.track_portal
{
    public class SportClassList : BasePageExtended
    {
        protected UpdatePanel UpdatePanel1;
        protected ASPxImage PageHeaderImage;
        protected ASPxLabel PageHeaderLabel;
        protected ASPxButton ButtonNew;
        protected ASPxGridView ASPxGridView1;
        protected GridViewCommandColumnCustomButton seeButton;
        protected GridViewCommandColumnCustomButton gridEditButton;
        protected GridViewCommandColumnCustomButton deleteButton;
        protected GenericExport btnExport;

        /// <summary>
        /// Kept in session under a fixed key; GetData must have filled it before BindGridView or
        /// RowUpdating can use it.
        /// </summary>
        public List<SportClassDto> SportClassListDto
        {
            get { return GetSessionValue<List<SportClassDto>>("SportClassListDto"); }
            set { SetSessionValue("SportClassListDto", value); }
        }

        #region Init
        private void Page_Load(object sender, EventArgs e)
        {
            Guid? IdFunction = AppIdentifiers.idFunctionsPortalAccessSportClass;
            if (!ValidateUserAccess(IdFunction, TimeTrackLogic?.fLicence?.ModuleSport == true))
                return;

            loadLanguageResources();

            // Only the first GET queries the store; postbacks and callbacks bind from the session
            // list so the grid's row events have data.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Classes");
                GetData();
            }
            else BindGridView();

            // Set after binding on every request, postbacks included; the client is expected to
            // append an id to this URL.
            ASPxGridView1.JSProperties["cpEditRedirectUrl"] = "SportClassDetails.aspx?id=";
        }
        
        private void GetData()
        {
            // Sorting by name happens on every reload, so rows stay in name order after edits and
            // deletes.
            SportClassListDto = TimeTrackLogic.Logic.CrudService.GetAll<SportClassDto>().OrderBy(x => x.Name).ToList();
            BindGridView();
        }

        private void loadLanguageResources()
        {
            PageHeaderLabel.Text = Resx.Classes;
            UpdateBreadcrumbText(Resx.Sport, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentSport", "SportClassList");

            ButtonNew.Text = Resx.New;

            ConfigureGridResources(ASPxGridView1);
        }
        private void BindGridView()
        {
            ASPxGridView1.DataSource = this.SportClassListDto;
            ASPxGridView1.DataBind();
        }
        #endregion

        #region ASPXEvents

        protected void ASPxGridView1_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
        {
            // Cancelling keeps the grid from deleting from its own data source; the delete goes
            // through CrudService.
            e.Cancel = true;

            try
            {
                Guid SportClassItemID;

                if (Guid.TryParse(e.Keys["IdSportClasses"].ToString(), out SportClassItemID))
                {
                    // The return value of Delete is not checked, so the success alert is set
                    // whenever the call returns without throwing.
                    TimeTrackLogic.Logic.CrudService.Delete<SportClassDto>(SportClassItemID);
                    ASPxGridView1.JSProperties["cpAlertIcon"] = "s";
                    ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.SuccessfullyDeleted;
                    GetData();
                }
                else
                {
                    // A key that does not parse as a Guid gives the error alert and deletes
                    // nothing.
                    ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
                    ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.ErrorDeleting;
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged with its message and shown as the error alert; the
                // session list is not reloaded in this case.
                AppLog.Log.Error("Error delete: " + ex.Message, ex);
                ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.ErrorDeleting;
            }
        }

        protected void ButtonNew_Click(object sender, EventArgs e)
        {
            // No id is passed, so the details page starts in create mode.
            Response.Redirect("~/Sport/SportClassDetails.aspx");
        }
        #endregion

        protected void ASPxGridView1_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
        {
            // The key is cast straight to Guid; if no cached item matches, no update is made, but
            // the edit still closes and the data is reloaded.
            var id = (Guid)e.Keys["IdSportClasses"];
            var item = SportClassListDto.FirstOrDefault(x => x.IdSportClasses == id);

            if (item != null)
            {
                // Code and Description may be empty in the editor, so null becomes an empty
                // string; Name is required by RowValidating, so it is not null-checked.
                item.Code = e.NewValues["Code"] != null ? e.NewValues["Code"].ToString() : string.Empty;
                item.Name = e.NewValues["Name"].ToString();
                item.Description = e.NewValues["Description"] != null ? e.NewValues["Description"].ToString() : string.Empty; ;
                item.Enable = Conversions.GetBool(e.NewValues["Enable"], true);
                // Start has no fallback argument, while Stop falls back to the end of the current
                // day from AppConstants.GetEndDay.
                item.Start = Conversions.GetDateTime(e.NewValues["Start"]);
                item.Stop = Conversions.GetDateTime(e.NewValues["Stop"], AppConstants.GetEndDay(DateTime.Now));

                TimeTrackLogic.Logic.CrudService.Update(item);
            }

            // Cancelling plus CancelEdit closes the editor without the grid writing to its data
            // source; GetData then refreshes the session list.
            e.Cancel = true;
            ASPxGridView1.CancelEdit();
            GetData();
        }

        protected void ASPxGridView1_RowValidating(object sender, ASPxDataValidationEventArgs e)
        {
            // Code and Description are not in the required list, matching the null handling in
            // RowUpdating.
            ValidateRequiredFields((ASPxGridView)sender, e, new[] { "Name", "Enable", "Start", "Stop" });
        }
    }
}

/*
 * Shows the sequential schedule scales in a grid whose rows come from a list kept in session
 * state. On the first request Page_Load checks access, records a page-view audit, hides the New
 * button when the create function is not available, and loads every record through CrudService
 * into that session list. Postbacks and callbacks rebind the grid from the cached list instead of
 * querying again. Inline edits and deletes are cancelled as grid operations and carried out
 * through CrudService instead, after which the list is reloaded so the session copy follows the
 * store.
 */
using DevExpress.Web;
using DevExpress.Web.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using track.application.Dtos.Helpers;
using track.domain;
using track.domain.Entities;
using track.domain.Helpers;
using track.resources.Resources.Localization;

namespace time.track_portal
{
    public class ScheduleSequenceList : BasePageExtended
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
        /// Stored in session under a fixed key, so the list survives between requests; LoadData
        /// must have filled it before BindGridView or the row events can find items in it.
        /// </summary>
        public List<ScheduleSequenceDto> ScheduleSequenceDtoList
        {
            get { return GetSessionValue<List<ScheduleSequenceDto>>("ScheduleSequenceDtoList"); }
            set { SetSessionValue("ScheduleSequenceDtoList", value); }
        }

        #region INIT
        private void Page_Load(object sender, EventArgs e)
        {
            Guid? IdFunction = AppIdentifiers.idFunctionstimetrackPortalConsultSequentialScales;
            // Access needs the function permission plus either cloud mode or the scales licence
            // module; comparing the null-conditional results with true turns a missing
            // TimeTrackLogic or licence into false, and on refusal nothing else on the page runs.
            if (!ValidateUserAccess(IdFunction, TimeTrackLogic?.IsCloud() == true ||
                TimeTrackLogic?.fLicence?.ModuleScales == true))
                return;

            LoadLanguageResources();

            // Only the first GET queries the store; postbacks and callbacks rebind from the
            // session list so the grid still has a data source when its row events fire.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("SequentialScales");
                if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalSchedulesCreate))
                    ButtonNew.Visible = false;
                LoadData();
            }
            else BindGridView();
        }

        private void LoadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.Schedules, Resx.SequentialScales);
            SetActiveMenuItems("ParentSchedules", "ScheduleSequenceList");

            ConfigureGridResources(
                ASPxGridView1,
                AppIdentifiers.idFunctionstimetrackPortalSchedulesUpdate,
                AppIdentifiers.idFunctionstimetrackPortalSchedulesDelete
            );

            PageHeaderLabel.Text = Resx.SequentialScales;
            ButtonNew.Text = Resx.New;

            // The URL ends with the query parameter name, so the client side is expected to append
            // a record id to it.
            ASPxGridView1.JSProperties["cpEditRedirectUrl"] = "ScheduleSequenceDetails.aspx?idScheduleSequence=";
        }

        private void BindGridView()
        {
            ASPxGridView1.DataSource = ScheduleSequenceDtoList;
            ASPxGridView1.DataBind();
        }

        private void LoadData()
        {
            ScheduleSequenceDtoList = CrudService.GetAll<ScheduleSequenceDto>().ToList();
            BindGridView();
        } 
        #endregion

        #region GridView Events
        protected void ASPxGridView1_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
        {
            // Cancelling keeps the grid from deleting from its own data source; the delete goes
            // through CrudService. When the key does not parse, nothing is deleted and no alert
            // properties are set.
            e.Cancel = true;

            if (Guid.TryParse(e.Keys["IdScheduleSequence"].ToString(), out Guid id))
            {
                if (TimeTrackLogic.Logic.CrudService.Delete<ScheduleSequenceDto>(id))
                {
                    ASPxGridView1.JSProperties["cpAlertIcon"] = "s";
                    ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.NewsSuccessfullyDeleted;
                    // The list is reloaded only after a successful delete, so the removed row
                    // disappears from the session copy.
                    LoadData();
                }
                else
                {
                    ASPxGridView1.JSProperties["cpAlertIcon"] = "w";
                    ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.ErrorWhileDeletingNews;
                }
            }
        }

        protected void ASPxGridView1_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
        {
            // The key is cast straight to Guid, and the row is looked up in the session list; if
            // it is not there, no update is made, but the edit is still closed and the data
            // reloaded.
            var id = (Guid)e.Keys["IdScheduleSequence"];
            var item = ScheduleSequenceDtoList.FirstOrDefault(x => x.IdScheduleSequence == id);
            if (item != null)
            {
                item.Name = e.NewValues["Name"].ToString();
                item.Code = e.NewValues["Code"].ToString();
                // True and 1 are passed as the fallback values for Enable and NumberDays.
                item.Enable = Conversions.GetBool(e.NewValues["Enable"], true);
                item.NumberDays = Conversions.GetInt(e.NewValues["NumberDays"], 1);

                // The result of Update is not checked, so no alert is set for either outcome.
                TimeTrackLogic.Logic.CrudService.Update(item);
            }

            // Cancelling plus CancelEdit closes the edit form without the grid writing to its data
            // source; LoadData then refreshes the session list from the store.
            e.Cancel = true;
            ASPxGridView1.CancelEdit();
            LoadData();
        }

        protected void ASPxGridView1_RowValidating(object sender, ASPxDataValidationEventArgs e)
        {
            ValidateRequiredFields((ASPxGridView)sender, e,
                new[] { "Code", "Name", "NumberDays", "Enable" });
        }
        #endregion

        #region Buttons
        protected void ButtonNew_Click(object sender, EventArgs e)
        {
            // No id is passed, so the details page is opened without a record to load.
            Response.Redirect("~/SequentialScales/ScheduleSequenceDetails.aspx");
        }
        #endregion
    }
}

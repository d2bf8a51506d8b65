/*
 * Lists sectors in a grid, lets the user create, edit, enable or disable them, and records audit
 * entries for enable and disable. LoadInitData reads all sectors, adds a display column for the
 * active flag, records the last row's number and binds the grid. It keeps the table in dtSectors
 * so that postbacks and callbacks can rebind without querying again. Deleting, enabling and
 * disabling all load the SectorDto, set Active and update it, then reload the grid. Each of them
 * alerts the user through grid client properties or logs the result.
 */
using DevExpress.Web;
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.Interfaces;
using track.application.Logic;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using time.track_portal;

namespace time.track_portal.TaskManagement
{
    public partial class TaskManagement_Sectors : BasePageExtended
    {
        /// <summary>
        /// These public strings are filled with localized texts for the delete confirmation in
        /// loadLanguageResources on every request.
        /// </summary>
        public string delete;
        public string yes;
        public string no;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // No function id is passed, so only the task management licence module is checked.
                // The null-conditional chain passes null when the logic or licence objects are
                // missing.
                if (!ValidateUserAccess(null, TimeTrackLogic?.fLicence?.ModuleTaskManagement))
                {
                    return;
                }

                loadLanguageResources();

                if (!IsCallback && !IsPostBack)
                {
                    AddViewPageAudit("Sectors", "");
                    LoadInitData();

                }
                else
                {
                    // On postbacks and callbacks the grid is rebound from the table kept from an
                    // earlier load, because LoadInitData runs only on the first request or after a
                    // change.
                    if (this.dtSectors != null)
                    {
                        ASPxGridView1.DataSource = this.dtSectors;
                        ASPxGridView1.DataBind();
                    }

                }

                // The grid's client side receives this edit URL prefix, which ends with the
                // idSectors query key.
                ASPxGridView1.JSProperties["cpEditRedirectUrl"] = "SectorsDetails.aspx?idSectors=";
            }
            catch (Exception ex)
            {
                AppLog.Log.Error(ex.Message, ex);
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.TaskManagement, Resx.Sectors);
            SetActiveMenuItems("ParentTaskManagement", "Sectors");

            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = Resx.Sectors;
            ButtonNew.Text = Resx.New;

            delete = Resx.DeleteQuestion;
            yes = Resx.Confirm;
            no = Resx.Cancel;
        }


        private void LoadInitData()
        {
            this.dtSectors = TimeTrackLogic.DbMethods.GetSectors("", -1);

            // Adds a display column, because the raw active value is a boolean that is shown as
            // yes/no text.
            dtSectors.Columns.Add("activeText", typeof(string));

            for (int i = 0; i < this.dtSectors.Rows.Count; i++)
            {
                // The comparison is against the boolean's string form "True". Any other value,
                // including DBNull, gets the negative text.
                if (dtSectors.Rows[i]["active"].ToString() == "True")
                {
                    dtSectors.Rows[i]["activeText"] = "Sim";
                }
                else
                {
                    dtSectors.Rows[i]["activeText"] = "Não";
                }
            }

            // lastNumber comes from the last row in query order, so it is the highest number only
            // if the query sorts by number. An empty table gives 0.
            lastNumber = dtSectors.Rows.Count > 0 ? Convert.ToInt32(dtSectors.Rows[dtSectors.Rows.Count - 1]["number"]) : 0;

            ASPxGridView1.DataSource = dtSectors;
            ASPxGridView1.DataBind();
        }

        /// <summary>
        /// Handles the Click event of the ButtonNew control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>

        protected void ButtonNew_Click(object sender, EventArgs e)
        {
            // Redirecting without an idSectors parameter opens the details page for a new sector.
            Page.Response.Redirect("~/TaskManagement/SectorsDetails.aspx");
        }

        /// <summary>
        /// Handles the RowDeleting event of the ASPxGridView1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.Web.Data.ASPxDataDeletingEventArgs"/> instance containing the event data.</param>

        protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
        {
            // Cancelling stops the grid's own row removal. Deletion is done instead by setting
            // Active to false, and the grid is reloaded from the database.
            e.Cancel = true;

            string id = e.Keys["idSectors"].ToString();

            try
            {
                var dto = TimeTrackLogic.Logic.CrudService.Get<SectorDto>(Guid.Parse(id));
                // val stays at -1 when no sector is found for the id, which leads to the error
                // alert below.
                var val = -1;

                if (dto != null)
                {
                    dto.Active = false;

                    TimeTrackLogic.Logic.CrudService.Update(dto);
                    val = 1;
                }

                if (val >= 0)
                {
                    LoadInitData();

                    // The client reads cpAlertIcon ("s" for success, "e" for error) together with
                    // cpAlertMessage to show the result.
                    ASPxGridView1.JSProperties["cpAlertIcon"] = "s";
                    ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.SuccessfullyDeleted;
                }
                else
                {
                    ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
                    ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.ErrorDeleting;
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error delete sector: " + id, ex);

                ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.ErrorDeleting;
            }
        }
        
        /// <summary>
        /// Imagebutton command click Enable
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The command event data.</param>

        protected void ImageButtonEnable_Command(object sender, CommandEventArgs e)
        {
            // The command argument holds the sector id and the sector number separated by ';'. The
            // number is used only in the audit text and the log messages.
            string arg = e.CommandArgument.ToString();
            string[] args = arg.Split(';');

            string Id = args[0];
            string number = args[1];

            try
            {
                var dto = TimeTrackLogic.Logic.CrudService.Get<SectorDto>(Guid.Parse(Id));
                int val = -1;

                if (dto != null)
                {
                    dto.Active = true;

                    TimeTrackLogic.Logic.CrudService.Update(dto);
                    val = 1;
                }

                if (val >= 0)
                {
                    LoadInitData();

                    // One audit text is built per language from the "Sector" and "ActiveM"
                    // resources, with the sector number between them.
                    string pt = string.Format(Shared.Rm_GetString("Sector", "PT") + " {0} {1}", args[1], Shared.Rm_GetString("ActiveM", "PT"));
                    string en = string.Format(Shared.Rm_GetString("Sector", "EN") + " {0} {1}", args[1], Shared.Rm_GetString("ActiveM", "EN"));
                    string fr = string.Format(Shared.Rm_GetString("Sector", "FR") + " {0} {1}", args[1], Shared.Rm_GetString("ActiveM", "FR"));
                    string es = string.Format(Shared.Rm_GetString("Sector", "ES") + " {0} {1}", args[1], Shared.Rm_GetString("ActiveM", "ES"));


                    // Enabling is audited with the update audit type and the current user's id.
                    TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeUpdate, pt, en, fr, es, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
                }
                else
                {
                    AppLog.Log.Error("Error enable Sector " + val.ToString());
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error enable Sector: " + number, ex);
            }
        }

        /// <summary>
        /// Imagebutton command click Disable
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The command event data.</param>

        protected void ImageButtonDisable_Command(object sender, CommandEventArgs e)
        {
            string arg = e.CommandArgument.ToString();
            string[] args = arg.Split(';');

            string Id = args[0];
            string number = args[1];

            try
            {
                var dto = TimeTrackLogic.Logic.CrudService.Get<SectorDto>(Guid.Parse(Id));
                int val = -1;

                if (dto != null)
                {
                    dto.Active = false;

                    TimeTrackLogic.Logic.CrudService.Update(dto);
                    val = 1;
                }

                if (val >= 0)
                {
                    LoadInitData();

                    // The disable audit text uses the "Sectors" resource followed by the number
                    // only.
                    string pt = string.Format(Shared.Rm_GetString("Sectors", "PT") + " {0}", number);
                    string en = string.Format(Shared.Rm_GetString("Sectors", "EN") + " {0}", number);
                    string fr = string.Format(Shared.Rm_GetString("Sectors", "FR") + " {0}", number);
                    string es = string.Format(Shared.Rm_GetString("Sectors", "ES") + " {0}", number);

                    // Disabling is audited with the delete audit type, matching its effect of
                    // setting Active to false.
                    TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeDelete, pt, en, fr, es, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
                }
                else
                {
                    AppLog.Log.Error("Error disable Sector " + val.ToString());
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error disable Sector: " + number, ex);
            }
        }

        protected void ASPxGridView1_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
        {
        }
    }
}

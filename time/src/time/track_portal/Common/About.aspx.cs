/*
 * Fills the About page with licence figures, SMS usage, the version, the hardware ID and
 * brand-specific branding, all read from TimeTrackLogic and CrudService. Page_Load checks access
 * and then calls loadLanguageResources, which writes every value straight into the page's label,
 * image and anchor controls. The AccessBrand flag picks between two module panels and their links,
 * and ApplyModuleStatus marks each module label as active or inactive from its licence flag.
 */
using System;
using System.Linq;
using DevExpress.Web;
using track.domain.Entities;
using System.Web.UI;
using time.track.framework;
using System.Reflection;
using track.resources;
using track.application;

namespace time.track_portal.Common
{
	public partial class About : BasePageExtended
	{
		/// <summary>
		/// There is no IsPostBack check, so every request, postbacks included, repopulates all
		/// controls.
		/// </summary>
		protected void Page_Load(Object sender, EventArgs e)
		{
            // When access validation fails the method returns before anything is filled, so the
            // controls keep whatever the markup gives them.
            if (!ValidateUserAccess())
                return;

            loadLanguageResources();
		}

        #region General Aspects
            
        private void loadLanguageResources()
        {
            ASPxLabelUsers.Text = TimeTrackLogic.fLicence.UsersLimit.ToString();

            ASPxLabelLogins.Text = TimeTrackLogic.fLicence.NumberLoginsCloud.ToString();
            ASPxLabelTerminals.Text = TimeTrackLogic.fLicence.DevicesLimit.ToString();
            ASPxLabelVersion.Text = TimeTrackLogic.fLicence.Version + ": v" + Assembly.GetExecutingAssembly().GetName().Version+"";
            ASPxLabelCopyright.Text = DateTime.Now.Year + " Copyright © " + TimeTrackLogic.TitleApplication + " ";
            ASPxLabelHardwareID.Text = time.track.framework.Licence.GetHardwareID();

            //Alert SMS contabilization
            var lSMSAlert = CrudService.GetAll<AlertsSMSDto>().ToList().Count;
            // Sent SMS is the count of alert SMS records plus manual SMS records; each GetAll is
            // materialized in full before counting.
            var lSMSModuleAll = CrudService.GetAll<ManualSmsDto>().ToList().Count;
            int lSMSAcquired;
            // The cloud and local licences carry separate SMS quotas, and UseCloud decides which
            // one counts as acquired.
            lSMSAcquired = TimeTrackLogic.UseCloud ? TimeTrackLogic.fLicence.NumberSMSCloud : TimeTrackLogic.fLicence.NumberSms;
            ASPxLabelSMSAcquired.Text = lSMSAcquired.ToString();
            ASPxLabelSMSSent.Text = (lSMSAlert + lSMSModuleAll).ToString();
            // Nothing clamps this value, so it goes negative when more SMS were sent than
            // acquired, e.g. 100 acquired and 120 sent shows -20.
            ASPxLabelSMSAvailable.Text = (lSMSAcquired - (lSMSAlert + lSMSModuleAll)).ToString();

            // Brand switch
            if (TimeTrackLogic.AccessBrand)
            {
                // ==========================================
                // ACCESS MODE
                // ==========================================
                aboutLogoImage.Src = "../Content/images/svg/about/access_track.svg";
                aboutLogoImage.Alt = "access.track logo";

                // Show Access modules, hide Time modules
                modules_container_time.Visible = false;
                // Only one module container is visible at a time, so only the matching set of
                // status labels is updated below.
                modules_container_access.Visible = true;

                // Apply Access module statuses
                ApplyModuleStatus(FindControl("modulo_cloudservice_access"), TimeTrackLogic.fLicence.AccessCloud);
                ApplyModuleStatus(FindControl("modulo_visitantes"), TimeTrackLogic.fLicence.ModuleVisitors);
                ApplyModuleStatus(FindControl("modulo_desporto"), TimeTrackLogic.fLicence.ModuleSport);
                // The cloud and web-service flags are shared with the Time branch, but they are
                // written to different label IDs.
                ApplyModuleStatus(FindControl("modulo_api_access"), TimeTrackLogic.fLicence.ModuleWS);
            }
            else
            {
                // ==========================================
                // TIME MODE
                // ==========================================
                aboutLogoImage.Src = "../Content/images/svg/about/time_track.svg";
                aboutLogoImage.Alt = "time.track logo";

                // Show Time modules, hide Access modules
                modules_container_time.Visible = true;
                modules_container_access.Visible = false;

                // Apply Time module statuses
                ApplyModuleStatus(FindControl("modulo_teletrabalho"), TimeTrackLogic.fLicence.ModuleTelework);
                ApplyModuleStatus(FindControl("modulo_gestao_tarefas"), TimeTrackLogic.fLicence.ModuleTaskManagement);
                ApplyModuleStatus(FindControl("modulo_cloudservice"), TimeTrackLogic.fLicence.AccessCloud);
                ApplyModuleStatus(FindControl("module_automatic_scales"), TimeTrackLogic.fLicence.ModuleAutomaticScales);
                ApplyModuleStatus(FindControl("modulo_api"), TimeTrackLogic.fLicence.ModuleWS);
                ApplyModuleStatus(FindControl("modulo_dashboardbi"), TimeTrackLogic.fLicence.ModuleDashboardBI);
            }

            // Store links — update href based on brand
            appStoreUrl.HRef = TimeTrackLogic.AccessBrand ? TimeTrackLogic.AppStoreAccessUrl : TimeTrackLogic.AppStoreUrl;
            // The store links follow the same AccessBrand choice as the logo and modules.
            googlePlayUrl.HRef = TimeTrackLogic.AccessBrand ? TimeTrackLogic.GooglePlayAccesssUrl : TimeTrackLogic.GooglePlayUrl;

            // Company site
            companyUrl.HRef = TimeTrackLogic.CompanySite;
            // The company and helpdesk links are the same for both brands; only the solution site
            // depends on AccessBrand.
            helpdeskUrl.HRef = TimeTrackLogic.HelpdeskSite;
            siteUrl.HRef = TimeTrackLogic.AccessBrand ? TimeTrackLogic.SolutionSiteAccess : TimeTrackLogic.SolutionSite;

            companyUrlText.InnerText = TimeTrackLogic.CompanySite.Replace("https://", "");
            helpdeskUrlText.InnerText = TimeTrackLogic.HelpdeskSite.Replace("https://", "");
            siteUrlText.InnerText = TimeTrackLogic.SolutionSite.Replace("https://", "");
            siteUrlText.InnerText = TimeTrackLogic.AccessBrand ? TimeTrackLogic.SolutionSiteAccess.Replace("https://", "") : TimeTrackLogic.SolutionSite.Replace("https://", "");

            aboutTitleText.InnerText = TimeTrackLogic.FooterApplication + " CloudService";
        }

        /// <summary>
        /// Applies active/inactive CSS class and text to a module status label.
        /// </summary>
        private void ApplyModuleStatus(Control statusElement, bool isActive)
        {
            // If the control is not found, or is not an ASPxLabel, it is skipped without any
            // error, so a renamed ID just leaves that label untouched.
            if (statusElement != null)
            {
                ASPxLabel lLabel = statusElement as ASPxLabel;
                if (lLabel != null)
                {
                    if (isActive)
                    {
                        // The shared about_module_status class stays on the label, and only the
                        // active or inactive class and the Portuguese status text change.
                        lLabel.CssClass = "about_module_status about_status_active";
                        lLabel.Text = "ativo";
                    }
                    else
                    {
                        lLabel.CssClass = "about_module_status about_status_inactive";
                        lLabel.Text = "inativo";
                    }
                }
            }
        }

        #endregion
	}
}

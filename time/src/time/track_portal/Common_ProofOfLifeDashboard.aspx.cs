/*
 * Serves the proof-of-life dashboard page. An access check against the proof-of-life licence
 * module runs first. On every request that passes it, the page fills its labels, chart titles and
 * status captions from the localized resources. On the first request only, it records a page view
 * and opens a date window from fifteen days back to fifteen days ahead. The protected text fields
 * start with fixed defaults that the localization step overwrites. Two static web methods let
 * client script mark a warning document as viewed or read; both go through an ownership check
 * against the logged-in employee before any database update.
 */
using DevExpress.Web;
using DevExpress.XtraReports.UI;
using System;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;
using DataLayer;
using System.Net.Mail;
using track.infrastructure.notifications;
using track.domain;
using track.domain.Entities;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources;

namespace time.track_portal
{
    public partial class Common_ProofOfLifeDashboard : BasePageExtended
    {
        protected DevExpress.Web.ASPxImage PageHeaderImage;
        protected DevExpress.Web.ASPxLabel PageHeaderLabel;
        protected DevExpress.Web.ASPxButton ASPxButtonConsult;
        protected DevExpress.Web.ASPxLabel ASPxLabelStartDate;
        protected DevExpress.Web.ASPxDateEdit ASPxDateEditStartDate;
        protected DevExpress.Web.ASPxLabel ASPxLabelEndDate;
        protected DevExpress.Web.ASPxDateEdit ASPxDateEditEndDate;
        protected DevExpress.Web.ASPxLabel ASPxLabelFilter;
        protected DevExpress.Web.ASPxRadioButtonList ASPxRadioButtonList;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divSideBar;

        /// <summary>
        /// Metodo page load da pagina
        /// </summary>
        /// <param name="sender">quem é invocado</param>
        /// <param name="e">argumentps</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // When ValidateUserAccess returns false, the method returns before localization and
            // the first-load setup, so the controls and protected text fields keep their markup
            // and default values.
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalEmployeesProofOfLifeDashboard, TimeTrackLogic.fLicence.ModuleProofOfLife)) return;
            loadLanguageResources();
            // Runs only on the initial GET, not on postbacks or callbacks, so a date range the
            // user has changed is not reset to the default window.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("DashboardPreferences", "");
                // DateTime.Now is not truncated, so the time of day is kept: a page opened at noon
                // gets a start of noon fifteen days earlier and an end of noon fifteen days later.
                ASPxDateEditStartDate.Date = DateTime.Now.AddDays(-15);
                ASPxDateEditEndDate.Date = DateTime.Now.AddDays(15);
            }
        }

        /// <summary>
        /// Metodo que define o texto de acordo com a linguagem selecioanda
        /// </summary>
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.Employees, Resources.Localization.Resx.Dashboard);
            SetActiveMenuItems("ParentEmployees", "ProofOfLifeDashboard");
            PageHeaderLabel.Text = Resources.Localization.Resx.Dashboard;

            // Chart and list titles are upper-cased with the current culture's rules, while the
            // captions below keep the casing of the resource.
            titleProofOfLifeList = global::track.resources.Resources.Localization.Resx.ProofOfLife.ToUpper();
            titleProofOfLifePie = global::track.resources.Resources.Localization.Resx.Suspended_RegularPerPeriod.ToUpper();
            titleProofOfLifeLine = global::track.resources.Resources.Localization.Resx.TotalLifeTestsPerformed.ToUpper();
            titleProofOfLifeBar = Resources.Localization.Resx.TotalsPerYear.ToUpper();

            textMore = Resources.Localization.Resx.More;
            textNoData = Resources.Localization.Resx.NoData;
            textLoading = Resources.Localization.Resx.Loading;
            textRelease = Resources.Localization.Resx.ReleaseToRefresh;
            textPull = Resources.Localization.Resx.PullToRefresh;
            textRefresh = Resources.Localization.Resx.Updating;

            // Detail captions end with a colon plus a space, so appending a value gives "Label:
            // value"; the form labels further down get a colon only.
            textNumber = Resources.Localization.Resx.Number + ": ";
            textName = Resources.Localization.Resx.Name + ": ";
            textDepartment = Resources.Localization.Resx.Department + ": ";
            textDateProofOfLife = Resources.Localization.Resx.DateOfProofOfLife + ": ";
            textDateNextProofOfLife = Resources.Localization.Resx.DateOfNextLifeTest + ": ";
            textNotes = Resources.Localization.Resx.Notes + ": ";
            textStatus = Resources.Localization.Resx.Status + ": ";
            textPendent = Resources.Localization.Resx.Pending + ": ";
            textSuspended = Resources.Localization.Resx.Suspended + ": ";
            textSuccess = Resources.Localization.Resx.Regular + ": ";

            ASPxLabelStartDate.Text = Resources.Localization.Resx.StartDate + ":";
            ASPxLabelEndDate.Text = Resources.Localization.Resx.EndDate + ":";
            ASPxLabelFilter.Text = Resources.Localization.Resx.Filter + ":";

            // Indexes 0 to 2 require the list to declare at least three items in the order all,
            // suspended, regular; with fewer items this throws an out-of-range exception.
            ASPxRadioButtonList.Items[0].Text = Resources.Localization.Resx.All;
            ASPxRadioButtonList.Items[1].Text = Resources.Localization.Resx.Suspended;
            ASPxRadioButtonList.Items[2].Text = Resources.Localization.Resx.Regular;

            ASPxButtonConsult.Text = Resources.Localization.Resx.Consult;
        }

        /// <summary>
        /// Metodo que acontece quando a data é trocada
        /// </summary>
        /// <param name="sender">quem è invocado</param>
        /// <param name="e">argumentos</param>
        protected void ASPxDateEditDatedashboard_DateChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Metodo que click na imagem de refrescar a lista
        /// </summary>
        /// <param name="sender">quem è invocado</param>
        /// <param name="e">argumentos</param>
        protected void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
        }

        /// <summary>
        /// Web Method responsavel por registar que documento foi visualizado, basicamente que o utilizador clickou numa noticia
        /// </summary>
        /// <param name="id">Id do documento</param>
        [WebMethod]
        public static string DocDownloadClicked(string id)
        {
            // A static web method has no page instance, so a new page object is created just to
            // reach UpdateDocumentoRead. Creating it with new does not run the page lifecycle, so
            // Page_Load and its access check do not run here. The id is echoed back unchanged.
            Common_ProofOfLifeDashboard LoginPage = new Common_ProofOfLifeDashboard();
            LoginPage.UpdateDocumentoRead(id, 0);
            return id;
        }

        /// <summary>
        /// Web Method responsavel por registar que documento foi lido, basicamente que o utilizador chegou até ao final de uma noticia
        /// </summary>
        /// <param name="id">Id do documento</param>
        [WebMethod]
        public static string DocReadedClicked(string id)
        {
            // Same path as DocDownloadClicked, but type 1 selects the read update instead of the
            // download update.
            Common_ProofOfLifeDashboard LoginPage = new Common_ProofOfLifeDashboard();
            LoginPage.UpdateDocumentoRead(id, 1);
            return id;
        }

        /// <summary>
        /// Metodo para atualizar documentos con noticias como visualizado ou como lido na base de dados
        /// </summary>
        public void UpdateDocumentoRead(string id, int type)
        {
            // The update runs only when the id is non-empty, parses as a Guid, and the stored
            // warning document's IdEmployees equals the logged-in employee's id. The
            // null-conditional turns a missing record into a null comparison instead of an
            // exception. Type 0 sets the download marker, type 1 the read marker, and any other
            // value does nothing. The database calls receive the original string, not the parsed
            // Guid.
            Guid idDocumentEmployee;
            if (!String.IsNullOrEmpty(id) && Guid.TryParse(id, out idDocumentEmployee) && TimeTrackLogic.Logic.CrudService.Get<WarningDocumentEmployeeDto>(idDocumentEmployee)?.IdEmployees == TimeTrackLogic.Logic.EmployeeDetails.IdEmployee)
                if (type == 0)
                    TimeTrackLogic.DbMethods.UpdateWarningsDocumentsEmployeesDownload(id);
                else if (type == 1)
                    TimeTrackLogic.DbMethods.UpdateWarningsDocumentsEmployeesReaded(id);
        }

        /// <summary>
        /// These are fallback texts that stay in place until loadLanguageResources replaces them.
        /// From textNumber on they all share one placeholder, so any caption left unset shows that
        /// same text.
        /// </summary>
        protected String titleProofOfLifeList = "NOTÍCIAS";
        protected String titleProofOfLifePie = "NOTÍCIAS";
        protected String titleProofOfLifeLine = "NOTÍCIAS";
        protected String titleProofOfLifeBar = "NOTÍCIAS";
        protected String textMore = "Mais";
        protected String textNoData = "Sem dados";
        protected String textLoading = "A carregar";
        protected String textRelease = "Solte para atualizar";
        protected String textPull = "Puxe para atualizar";
        protected String textRefresh = "A atualizar";
        protected String textNumber = "A atualizar";
        protected String textName = "A atualizar";
        protected String textDepartment = "A atualizar";
        protected String textDateProofOfLife = "A atualizar";
        protected String textDateNextProofOfLife = "A atualizar";
        protected String textNotes = "A atualizar";
        protected String textStatus = "A atualizar";
        protected String textPendent = "A atualizar";
        protected String textSuspended = "A atualizar";
        protected String textSuccess = "A atualizar";
    }
}

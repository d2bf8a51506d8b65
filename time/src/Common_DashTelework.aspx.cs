/*
 * Sets up the telework dashboard page. After a licence and access check, it localizes the
 * breadcrumb, menu, header and text fields on every request. On the first request only, it writes
 * a view audit, sets the dashboard date to the current time in the configured time zone and shows
 * how many telework users are online.
 */
using System;
using System.Web.UI;
using track.application.Logic;
using track.domain;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

public partial class Common_DashTelework : BasePageExtended
{
    #region Eventos da pagina

    protected void Page_Load(object sender, EventArgs e)
    {
        // Verificamos o acesso a esta página
        bool? idModule = TimeTrackLogic?.fLicence?.ModuleTelework;

        // The check uses a null function id with the telework licence flag; when access is refused
        // the page stops here, before any text or data is loaded.
        if (!ValidateUserAccess(null, idModule))
            return;

        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            // Escrevemos os dados de auditoria nas trilhas
            AddViewPageAudit("DashboardPreferences", "");// Nome da pagina

            try
            {
                // Converts the current UTC time using the time zone id held in the parameters; an
                // unknown or invalid id makes the conversion throw, which the catch below handles.
                ASPxDateEditDatedashboard.Date = TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.UtcNow, TimeTrackLogic.Logic.Parameters.ParametersDto.GmtTime);
            }
            catch (Exception ex)
            {
                // Falls back to the server's local time so the date editor still gets a value when
                // the time zone conversion fails.
                ASPxDateEditDatedashboard.Date = DateTime.Now;
                AppLog.Log.Error("", ex);
            }

            divOnlineTelework.InnerText = string.Format(Resx.TeleworkUsersOnline, TimeTrackLogic.DbMethods.GetTelewrokUsersOnline());
        }
    }

    private void loadLanguageResources()
    {
        // Actualizamos os Breadcrumbs
        UpdateBreadcrumbText(Resx.Telework, "Dashboard " + Resx.Telework);

        // Definimos a página activa no Menu
        SetActiveMenuItems("ParentTelework", "DashboardTelework");

        PageHeaderLabel.Text = "Dashboard " + Resx.Telework;

        // These Portuguese defaults are replaced by localized text on every request, because
        // loadLanguageResources runs before the postback check.
        textMore = Resx.More;
        textNoData = Resx.NoData;
        textLoading = Resx.Loading;
        textRelease = Resx.ReleaseToRefresh;
        textPull = Resx.PullToRefresh;
        textRefresh = Resx.Updating;
    }

    #endregion Eventos da pagina

    protected string textMore = "Mais";
    protected string textNoData = "Sem dados";
    protected string textLoading = "A carregar";
    protected string textRelease = "Solte para atualizar";
    protected string textPull = "Puxe para atualizar";
    protected string textRefresh = "A atualizar";
    protected void ASPxDateEditDateDashTelework_DateChanged(object sender, EventArgs e)
    {
    }
}

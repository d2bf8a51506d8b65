/*
 * Renders the import/export dashboard, showing each integration panel only when the current user
 * or licence allows it. Page_Load first checks access to the import/export function and stops if
 * that fails. It then localises the breadcrumb, menu and header on every request. Only on the
 * first GET does it set panel visibility and write a view audit entry, so postbacks and callbacks
 * never recompute which panels are shown.
 */
using System;
using System.Web.UI;
using DevExpress.Web;
using track.application.Models;
using track.composition;
using track.domain;
using track.infrastructure.logging;
using track.resources;
using track.domain.Constants;
using Resources = track.resources.Resources;

public partial class DashboardImportExport : BasePageExtended
{
    /// <summary>
    /// Inicializa o controlo e carrega os dados necessários para o começar
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Access is checked before anything else, so a user without the import/export function
        // gets no localisation, panels or audit entry from this page.
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalImportExport)) return;

        // Runs on every request, including postbacks and callbacks, so the header and breadcrumb
        // text are set each time rather than carried over from earlier requests.
        LoadLanguageResources();

        // Panel visibility and the audit entry belong to the first load only; moving them outside
        // this check would log a view on each postback and re-query every function.
        if (!IsCallback && !IsPostBack)
        {
            ConfigurePanelVisibility();
            AddViewPageAudit("ImportExport");
        }
    }

    /// <summary>
    /// Carrega os recursos de idioma
    /// </summary>
    private void LoadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.ImportExport);
        // Passes the parent key for both arguments, unlike the export pages, which pass their own
        // item key as the second argument.
        SetActiveMenuItems("ParentImportExport", "ParentImportExport");
        PageHeaderLabel.Text = Resources.Localization.Resx.ImportExport;
    }

    /// <summary>
    /// Configura a visibilidade dos painéis de acordo com as permissões
    /// </summary>
    private void ConfigurePanelVisibility()
    {
        // Each panel is shown only when FunctionExists reports its own function identifier, so
        // adding an integration means adding a panel and one line here with that panel's
        // identifier.
        PanelExcel.Visible = TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalImportExportExcel);
        // The WBS panel is the only one driven by licence modules instead of a function
        // identifier. It needs task management plus either cloud mode or the exportation module.
        // The null-conditional chain turns a missing logic object or licence into false, which
        // hides the panel. For example, cloud with task management shows it, while exportation
        // without task management hides it.
        PanelWbs.Visible = (TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleExportation == true) &&
                          TimeTrackLogic?.fLicence?.ModuleTaskManagement == true;
        PanelSage.Visible = TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalImportExportMenuSage);
        PanelPhc.Visible = TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalImportExportPhc);
        PanelPrimavera.Visible = TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalImportExportPrimavera);
        PanelEticadata.Visible = TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalImportExportMenuEticadata);
        PanelTsr.Visible = TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalImportExportMenuTSR);
        PanelKamaeGest.Visible = TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalImportExportKamaeGest);
        Panel2Soft.Visible = TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalImportExport2Soft);
        PanelSirhus.Visible = TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalImportExportSirhus);
        PanelMedidata.Visible = TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalImportExportMEDIDATA);
        PanelMinimal.Visible = TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalImportExportMinimal);
        PanelSendys.Visible = TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalImportExportMenuSendys);
        PanelGerhup.Visible = TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalImportExportMenuGerhup);
        PanelCezanne.Visible = TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalImportExportMenuCezanne);
        PanelTOConline.Visible = TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalImportTOConline);
        PanelMeta4.Visible = TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalImportExportMeta4);
        PanelInfosMulti.Visible = TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalImportExportInfosMulti);
        PanelWinGSL.Visible = TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalImportExportWinGSL);
        PanelCaso.Visible = TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalImportExportCASO);
        PanelAirc.Visible = TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalImportExportAIRC);
        PanelDynamicsNav.Visible = TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalImportExportDynamicsNav);
        PanelDrarilin.Visible = TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalImportExportDrarilin);
        PanelFilosoft.Visible = TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalImportExportFilosoft);
        PanelFresoft.Visible = TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalImportExportFresoft);
        PanelWintouch.Visible = TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalImportExportWintouch);
        PanelHydra.Visible = TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalImportExportHydra);
        PanelPowerGest.Visible = TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalImportPowerGest);
        PanelArtsoft.Visible = TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalImportExportArtsoft);
        PanelGiaf.Visible = TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalImportExportGiaf);
        PanelTalentia.Visible = TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalImportExportTalentia);
        PanelTxt.Visible = TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalImportExportTxt);
        PanelUman.Visible = TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalImportExportUman);
        PanelCentralGest.Visible = TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalImportCentralGest);
        PanelMacwin.Visible = TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalImportExportMacwin);
        PanelPrirerel.Visible = TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalImportExportPrirerel);
        PanelUnikpeople.Visible = TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalImportExportUnikpeople);
        PanelSap.Visible = TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalImportExportMenuSAP);
    }
}

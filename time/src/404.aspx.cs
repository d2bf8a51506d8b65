/*
 * Fills four public text properties for a not-found page. On a first request Page_Load sets fixed
 * default texts, then loadLanguageResources replaces them with localized resource text and the
 * user's home URL. Errors in either step are logged rather than thrown.
 */
using System;
using time.track.framework;
using track.infrastructure.logging;
using track.application.Models;
using track.infrastructure.reporting.XtraReports;
using track.resources.Resources.Localization;

public partial class Page404 : BasePageExtended
{
    public string ErrorTitle { get; set; }
    public string ErrorMessage { get; set; }
    public string ButtonText { get; set; }
    public string ReturnUrl { get; set; }


    private void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // The defaults are set only on a first request, and loadLanguageResources then
            // overwrites every one of them, so they remain only if that step throws before
            // assigning them.
            if (!IsCallback && !IsPostBack)
            {
                ErrorTitle = "404";
                ErrorMessage = "Página não encontrada";
                ButtonText = "Voltar ao início";
                ReturnUrl = "/";
            }

            loadLanguageResources();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("", ex);
        }
    }

    private void loadLanguageResources()
    {
        try
        {
            ErrorTitle = "404";
            ErrorMessage = Resx.PageNotFound;
            ButtonText = Resx.BackToHome;
            // Falls back to the site root when the logic object, its employee details or the home
            // URL is null.
            ReturnUrl = TimeTrackLogic?.Logic?.EmployeeDetails?.HomeUrl ?? "/";
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error loading language resources", ex);
        }
    }
}

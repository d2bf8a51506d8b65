/*
 * Hooks a page up to a client script that loads and saves Unikpeople connection settings. It
 * includes the script file, queues a load call for each client page load, and defines a global
 * save function. Controls attach that function to their client events by the name
 * BuildSaveClientHandler returns.
 */
using DevExpress.Web;
using System.Web.UI;

namespace time.track_portal.ImportExport
{
    internal static class UnikpeopleConnectionSettingsLegacy
    {
        private const string ScriptRelativePath = "~/Content/Scripts/Pages/unikpeople-connection-settings.js";

        public static void Register(
            Page page,
            ASPxTextBox baseUrl,
            ASPxTextBox authorizationCode,
            ASPxTextBox username,
            ASPxTextBox password,
            ASPxTextBox entityCode)
        {
            // Without a page there is nothing to register on, so nothing is emitted.
            if (page == null) return;

            string scriptUrl = page.ResolveUrl(ScriptRelativePath);
            ScriptManager.RegisterClientScriptInclude(page, page.GetType(), "unikpeopleConnectionSettingsJs", scriptUrl);

            // Load and save get the same object, which pairs each setting with a global client
            // variable, for example baseUrl: unikpeopleBaseUrl.
            string transportProps = string.Join(", ", new[]
            {
                "baseUrl: unikpeopleBaseUrl",
                "authorizationCode: unikpeopleAuthorizationCode",
                "username: unikpeopleUsername",
                "password: unikpeoplePassword",
                "entityCode: unikpeopleEntityCode"
            });

            // add_load fires on every client load, partial postbacks included. The window check
            // skips the call when the included script has not defined its object.
            string loadScript = $@"
Sys.Application.add_load(function () {{
    if (window.unikpeopleConnectionSettings) {{
        window.unikpeopleConnectionSettings.load({{ {transportProps} }});
    }}
}});";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "unikpeopleConnectionSettingsLoad", loadScript, true);

            string saveScript = $@"
function unikpeopleConnectionSettingsSaveBeforePostback(s, e) {{
    if (window.unikpeopleConnectionSettings) {{
        window.unikpeopleConnectionSettings.save({{ {transportProps} }});
    }}
}}";
            // The function name must match the string BuildSaveClientHandler returns.
            ScriptManager.RegisterClientScriptBlock(page, page.GetType(), "unikpeopleConnectionSettingsSaveHandler", saveScript, true);
        }

        /// <summary>Nome do handler global para BeginCallback/Click dos grids ASPx.</summary>
        public static string BuildSaveClientHandler()
        {
            return "unikpeopleConnectionSettingsSaveBeforePostback";
        }
    }
}

/*
 * Logs the user out. It first reads the Azure AD settings and the brand flag from the session's
 * TimeTrack object and records a logout audit, because the session is cleared immediately
 * afterwards. It then signs out of forms authentication, clears and abandons the session, and
 * expires the session and login cookies. Finally it redirects either to the identity provider's
 * end-session endpoint, which returns to the login page, or directly to the login page with a
 * ReturnUrl.
 */
namespace time.track_portal
{
    using System;
    using System.Web;
    using System.Web.Security;
    using global::track.application.Helpers;
    using global::track.application.Models;
    using global::track.application.Services;
    using global::track.domain.Entities;
    using global::track.infrastructure.logging;

    public partial class LogOut : BasePageExtended
    {
        private void Page_Load(object sender, EventArgs e)
        {
            // These defaults mean a classic, unbranded logout whenever the settings cannot be
            // read.
            bool isAzureAd = false;
            string idpLogoutUrl = string.Empty;
            bool useAccessBrand = false;

            // Read Azure AD parameters BEFORE clearing the session
            try
            {
                if (TimeTrackLogic?.Logic?.Parameters?.ParametersDto != null)
                {
                    isAzureAd = TimeTrackLogic.Logic.Parameters.ParametersDto.AzureAdEnabled;
                    idpLogoutUrl = TimeTrackLogic.Logic.Parameters.ParametersDto.AzureAdIdpLogoutUrl;
                    useAccessBrand = TimeTrackLogic.AccessBrand;
                }

                // Called inside the try, so an audit failure is only logged and the logout still
                // goes ahead.
                RecordPortalLogoutAudit();
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error reading Azure AD parameters on logout", ex);
            }

            // 1) Clear TimeTrackLogic and session
            TimeTrackLogic = null;
            Session.Remove("TimeTrackLogic");
            FormsAuthentication.SignOut();
            Session.Clear();
            // Clear empties the session now and Abandon ends it at the end of the request. The
            // cookie expiry below also makes the browser drop the old identifiers.
            Session.Abandon();

            //Delete cookies from logout
            HttpCookie cookieSessionId = Request.Cookies["ASP.NET_SessionId"];
            if (cookieSessionId != null)
            {
                // A past expiry date on the re-sent cookie tells the browser to delete it.
                cookieSessionId.Expires = DateTime.Now.AddDays(-1);
                Response.Cookies.Add(cookieSessionId);
            }

            HttpCookie cookieLogin = Request.Cookies[FormsAuthentication.FormsCookieName];
            if (cookieLogin != null)
            {
                cookieLogin.Expires = DateTime.Now.AddDays(-1);
                Response.Cookies.Add(cookieLogin);
            }

            // 2) If Azure AD SSO is enabled, redirect to the Microsoft IdP logout endpoint,
            //    which returns to the login page afterwards.
            if (isAzureAd && !string.IsNullOrEmpty(idpLogoutUrl))
            {
                // Derives the OAuth2 logout endpoint from the configured SAML URL: a path ending
                // in "/saml2" becomes one ending in "/oauth2/v2.0/logout". A URL without "/saml2"
                // is used unchanged.
                string endSessionBase = idpLogoutUrl.Replace("/saml2", "/oauth2/v2.0/logout");
                // Builds an absolute login URL from this request's scheme, host and port, because
                // the identity provider redirects back from another site.
                string redirectAfter = Request.Url.GetLeftPart(UriPartial.Authority)
                    + ResolveUrl(FormsAuthentication.LoginUrl);
                string redirectUrl = endSessionBase
                    + "?post_logout_redirect_uri=" + HttpUtility.UrlEncode(redirectAfter);


                // Passing false avoids aborting the thread, and the return skips the classic
                // redirect.
                Response.Redirect(redirectUrl, false);
                return;
            }

            // 3) Classic logout → redirect to login panel
            string returnUrl = HttpUtility.UrlEncode(Request.Url.PathAndQuery);
            string loginUrl = FormsAuthentication.LoginUrl;
            // The ReturnUrl joins with "&" when LoginUrl already carries a query string and with
            // "?" otherwise.
            if (loginUrl.IndexOf("?", StringComparison.Ordinal) >= 0)
            {
                loginUrl = loginUrl + "&ReturnUrl=" + returnUrl;
            }
            else
            {
                loginUrl = loginUrl + "?ReturnUrl=" + returnUrl;
            }
            if (useAccessBrand)
            {
                // "&" is always correct here because ReturnUrl has already added a query string.
                loginUrl += "&brand=access";
            }
            Response.Redirect(loginUrl, false);
        }

        /// <summary>
        /// Does nothing when there is no logged-in user. A missing employee is recorded as
        /// Guid.Empty, and the method is always recorded as Password.
        /// </summary>
        private void RecordPortalLogoutAudit()
        {
            if (TimeTrackLogic?.Logic == null || TimeTrackLogic.Logic.EmployeeDetails?.User == null)
            {
                return;
            }

            UserDto user = TimeTrackLogic.Logic.EmployeeDetails.User;
            EmployeeDto employee = TimeTrackLogic.Logic.EmployeeDetails.Employee;
            AuthenticationAuditContext context = AuthenticationAuditService.CreateWebContextFromClient(
                "Portal",
                user.Username ?? string.Empty,
                user.IdUsers,
                employee?.IdEmployees ?? Guid.Empty,
                AuthenticationMethod.Password,
                "~/Common/LogOut.aspx",
                ClientAuditContextHolder.Current);

            AuthenticationAuditService.RecordLogout(TimeTrackLogic.Logic, context);
        }
    }
}

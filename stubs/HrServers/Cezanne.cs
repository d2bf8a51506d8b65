// Stand-in for the Cezanne HR server that the portal's CezanneHRapi page calls: an OAuth client
// credentials grant (form body to token) gives a bearer token, and with it the employees call
// answers the staff it was given (PUT /cezanne/_staff: PersonCode, FullName, ActiveEmployee,
// Gender, DateOfBirth), as an OData-style {"value": [...]} list.
using System.Text.Json.Nodes;
using System.Web;

public sealed class Cezanne : HrServer
{
    protected override HrReply AnswerClient(HrRequest request)
    {
        if (request.Is("POST", "token"))
        {
            var form = HttpUtility.ParseQueryString(request.Body);
            if (form["grant_type"] != "client_credentials" || string.IsNullOrEmpty(form["client_id"]) || string.IsNullOrEmpty(form["client_secret"]))
            {
                return HrReply.Json(new JsonObject { ["error"] = "invalid_client" }, 401);
            }

            return HrReply.Json(new JsonObject { ["access_token"] = NewToken(), ["token_type"] = "bearer", ["expires_in"] = 3600 });
        }

        if (!HasToken(request, "Bearer"))
        {
            return HrReply.Json(new JsonObject { ["error"] = "invalid_token" }, 401);
        }

        if (request.Is("GET", "Employees"))
        {
            return HrReply.Json(new JsonObject { ["value"] = Staff.DeepClone() });
        }

        return HrReply.Status(404, "Unknown Cezanne call: " + request.Path);
    }
}

// Stand-in for the Unikpeople HR server that 006's UnikpeopleApi calls: an OAuth password grant
// under uniksystem/ gives a bearer token; under rh/api/ the staff list of an entity is the staff
// it was given for that entity, and attendance and extra-hour records are taken only for
// employees it knows.
using System.Text.Json.Nodes;
using System.Web;

public sealed class Unikpeople : HrServer
{
    protected override HrReply AnswerClient(HrRequest request)
    {
        if (request.Is("POST", "uniksystem/oauth/token"))
        {
            var form = HttpUtility.ParseQueryString(request.Body);
            var basic = request.Authorization.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase)
                ? request.Authorization.Substring(6).Trim()
                : string.Empty;
            // Only whether the client credentials, user name and password are present is checked,
            // never their values, so any client and user get a token; a real OAuth server
            // authenticates both.
            if (basic == string.Empty || form["grant_type"] != "password"
                || string.IsNullOrEmpty(form["username"]) || string.IsNullOrEmpty(form["password"]))
            {
                return HrReply.Json(new JsonObject { ["error"] = "invalid_grant" }, 401);
            }

            // The token is announced as expiring in 3600 seconds, but HasToken goes on accepting
            // it for as long as the process runs, unlike an OAuth server, which refuses an expired
            // token.
            return HrReply.Json(new JsonObject
            {
                ["access_token"] = NewToken(),
                ["token_type"] = "bearer",
                ["expires_in"] = 3600,
                ["scope"] = "read write"
            });
        }

        if (!HasToken(request, "Bearer"))
        {
            return HrReply.Json(new JsonObject { ["error"] = "invalid_token" }, 401);
        }

        if (request.Method == "GET" && request.Path.StartsWith("rh/api/colaboradores/", StringComparison.OrdinalIgnoreCase))
        {
            var entity = request.Path.Substring("rh/api/colaboradores/".Length);
            return HrReply.Json(new JsonArray(Staff.Where(e => Text(e, "codigo_entidade") == entity).Select(e => e?.DeepClone()).ToArray()));
        }

        if (request.Is("POST", "rh/api/assiduidade") || request.Is("POST", "rh/api/horas-extra"))
        {
            var records = JsonNode.Parse(request.Body)?.AsArray() ?? new JsonArray();
            var unknown = records
                .Where(r => !Staff.Any(e => Text(e, "codigo_entidade") == Text(r, "codigo_entidade") && Text(e, "num_funcionario") == Text(r, "num_funcionario")))
                .Select(r => Text(r, "codigo_entidade") + "/" + Text(r, "num_funcionario"))
                .ToList();
            if (unknown.Count > 0)
            {
                return HrReply.Status(400, "Unknown employees: " + string.Join(", ", unknown));
            }

            var kind = request.Path.Substring("rh/api/".Length);
            foreach (var record in records)
            {
                var kept = record.DeepClone();
                kept["tipo_registo"] = kind;
                Received.Add(kept);
            }

            return HrReply.Json(new JsonObject { ["recebidos"] = records.Count });
        }

        return HrReply.Status(404, "Unknown Unikpeople call: " + request.Path);
    }
}

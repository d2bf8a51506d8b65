// Stand-in for the Eticadata ERP web API that the portal's EticadataApiImportEmployees page calls:
// the login (JSON user and password) opens a session kept in a cookie; with that cookie the
// open-exercise call opens a fiscal year and company for the session, and only then the
// employees call answers the staff it was given (PUT /eticadata/_staff: intCodigo, strNome,
// strMorada1, strCodPostal, strCidade, strTelefone, strTelemovel, strEmail, bitInativo).
using System.Text.Json.Nodes;

public sealed class Eticadata : HrServer
{
    private const string CookieName = "EticadataSession";
    private readonly Dictionary<string, string> _openExercises = new();

    protected override HrReply AnswerClient(HrRequest request)
    {
        if (request.Is("POST", "login"))
        {
            var login = JsonNode.Parse(request.Body);
            if (Text(login, "strUtilizador") == string.Empty || Text(login, "strSenha") == string.Empty)
            {
                return HrReply.Json(new JsonObject { ["bitSucesso"] = false, ["strMensagem"] = "Utilizador ou senha inválidos." }, 401);
            }

            var reply = HrReply.Json(new JsonObject { ["bitSucesso"] = true, ["strUtilizador"] = Text(login, "strUtilizador"), ["strGestao"] = Text(login, "strGestao") });
            reply.Cookie = CookieName + "=" + NewToken() + "; Path=/";
            return reply;
        }

        var session = request.Cookie(CookieName);
        if (session == null || !Tokens.Contains(session))
        {
            return HrReply.Json(new JsonObject { ["bitSucesso"] = false, ["strMensagem"] = "Sessão inválida." }, 401);
        }

        if (request.Is("POST", "exercicio"))
        {
            var open = JsonNode.Parse(request.Body);
            if (Text(open, "strExercicio") == string.Empty || Text(open, "strEmpresa") == string.Empty)
            {
                return HrReply.Json(new JsonObject { ["bitSucesso"] = false, ["strMensagem"] = "Exercício ou empresa em falta." }, 400);
            }

            _openExercises[session] = Text(open, "strEmpresa") + "/" + Text(open, "strExercicio");
            return HrReply.Json(new JsonObject { ["bitSucesso"] = true, ["strEmpresa"] = Text(open, "strEmpresa"), ["strExercicio"] = Text(open, "strExercicio") });
        }

        if (request.Is("GET", "funcionarios"))
        {
            if (!_openExercises.ContainsKey(session))
            {
                return HrReply.Json(new JsonObject { ["bitSucesso"] = false, ["strMensagem"] = "Nenhum exercício aberto." }, 400);
            }

            return HrReply.Json(Staff.DeepClone());
        }

        return HrReply.Status(404, "Unknown Eticadata call: " + request.Path);
    }
}

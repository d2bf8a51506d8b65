// Stand-in for the Talentia HR server (interop REST API) that 006's TalentiaApi calls: logon gives
// a token, the person list is the staff it was given, and a movement is taken only for a person
// it knows, with a start not after its end.
using System.Globalization;
using System.Text.Json.Nodes;

public sealed class Talentia : HrServer
{
    private const string Scheme = "TalentiaBearer";

    protected override HrReply AnswerClient(HrRequest request)
    {
        if (request.Is("POST", "interop/logon"))
        {
            var logon = JsonNode.Parse(request.Body);
            if (Text(logon, "UserName") == string.Empty || Text(logon, "Password") == string.Empty)
            {
                return HrReply.Status(401, "Invalid user name or password.");
            }

            return HrReply.Json(new JsonObject { ["token"] = NewToken() });
        }

        if (!HasToken(request, Scheme))
        {
            return HrReply.Status(401, "Not logged on.");
        }

        if (request.Is("POST", "interop/skill/V1/LAACCB_TimeTrackerGetPerson_Zalranex"))
        {
            var pageSize = JsonNode.Parse(request.Body)?["PageSize"]?.GetValue<int>() ?? Staff.Count;
            var persons = new JsonArray(Staff.Take(pageSize).Select(p => p?.DeepClone()).ToArray());
            return HrReply.Json(new JsonObject { ["data"] = new JsonObject { ["PERSON"] = persons } });
        }

        if (request.Is("POST", "interop/skill/V1/LAACCB_TimeTrackerZalranex"))
        {
            var movement = JsonNode.Parse(request.Body);
            var number = Text(movement, "UserIdentifier");
            if (!Staff.Any(p => Text(p, "NumeroDeFuncionario") == number))
            {
                return HrReply.Status(400, "Unknown person: " + number);
            }

            var start = DateTime.ParseExact(Text(movement, "Startdate"), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            var end = DateTime.ParseExact(Text(movement, "Enddate"), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            if (start > end)
            {
                return HrReply.Status(400, "Start date after end date.");
            }

            Received.Add(movement.DeepClone());
            return HrReply.Json(new JsonObject { ["message"] = "Movement recorded for " + number });
        }

        return HrReply.Status(404, "Unknown Talentia call: " + request.Path);
    }
}

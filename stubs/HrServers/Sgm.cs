// Stand-in for the SGM maintenance server that 006's SgmApi posts task times to
// (api/WorkOrderEmployeeTimes/Multiple). Each posted time comes back with a result for its work
// order: "0" recorded for an open work order it was given, "5" for a closed one, "1" for one it
// does not know.
using System.Text.Json.Nodes;

public sealed class Sgm : HrServer
{
    protected override string StaffPath => "_workorders";

    protected override HrReply AnswerClient(HrRequest request)
    {
        if (!request.Is("POST", "api/WorkOrderEmployeeTimes/Multiple"))
        {
            return HrReply.Status(404, "Unknown SGM call: " + request.Path);
        }

        var answer = new JsonArray();
        foreach (var time in JsonNode.Parse(request.Body)?.AsArray() ?? new JsonArray())
        {
            var workOrder = Staff.FirstOrDefault(w => Text(w, "workOrderId") == Text(time, "workOrderId"));
            string result, message;
            if (workOrder == null)
            {
                (result, message) = ("1", "Ordem de trabalho inexistente");
            }
            else if (workOrder["closed"]?.GetValue<bool>() == true)
            {
                (result, message) = ("5", "Ordem de trabalho fechada");
            }
            else
            {
                (result, message) = ("0", "Registo inserido");
                Received.Add(time.DeepClone());
            }

            var item = time.DeepClone();
            item["responseData"] = new JsonObject { ["result"] = result, ["message"] = message };
            answer.Add(item);
        }

        return HrReply.Json(answer);
    }
}

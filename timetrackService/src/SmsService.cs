using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using track.infrastructure.logging;

namespace time.track
{
    /// <summary>
    /// The SMS gateway client: sends a message, reads back its delivery state and reads the
    /// messages received, marking them processed. The gateway speaks JSON over HTTP at the address
    /// of the appSetting SmsGatewayUrl (timetrackService.exe.config):
    /// POST messages/out {number, message, client} gives {id}; GET messages/out/{id} gives the
    /// message with its dateSend once delivered; GET messages/in gives the received messages not
    /// yet processed; PUT messages/in/{id} stores dateProcessed and client.
    /// </summary>
    public static class SmsService
    {
        public class SmsMessageOut
        {
            public int id { get; set; }
            public string number { get; set; }
            public string message { get; set; }
            public string client { get; set; }
            public DateTime? createdAt { get; set; }
            public DateTime? dateSend { get; set; }
        }

        public class SmsMessageIn
        {
            public int id { get; set; }
            public string number { get; set; }
            public string message { get; set; }
            public DateTime? createdAt { get; set; }
            public DateTime? dateProcessed { get; set; }
            public string client { get; set; }
        }

        /// <summary>Sends one SMS; id gets the gateway's message id. False when the gateway refuses or cannot be reached.</summary>
        public static bool SendSMS(string number, string message, string client, ref int id)
        {
            try
            {
                string answer = Call("POST", "messages/out", new SmsMessageOut { number = number, message = message, client = client });
                id = JsonConvert.DeserializeObject<SmsMessageOut>(answer).id;
                return true;
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("SMS gateway: sending to " + number + " failed: " + ex.Message, ex);
                return false;
            }
        }

        public static SmsMessageOut GetMessageOut(int id)
        {
            return JsonConvert.DeserializeObject<SmsMessageOut>(Call("GET", "messages/out/" + id, null));
        }

        public static List<SmsMessageIn> GetMessagesIn()
        {
            return JsonConvert.DeserializeObject<List<SmsMessageIn>>(Call("GET", "messages/in", null)) ?? new List<SmsMessageIn>();
        }

        public static void UpdateMessageIn(SmsMessageIn messageIn)
        {
            Call("PUT", "messages/in/" + messageIn.id, messageIn);
        }

        private static string Call(string method, string path, object body)
        {
            string gateway = ConfigurationManager.AppSettings["SmsGatewayUrl"];
            if (string.IsNullOrWhiteSpace(gateway))
            {
                throw new InvalidOperationException("SmsGatewayUrl is not set.");
            }

            using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
            {
                Uri address = new Uri(new Uri(gateway.EndsWith("/") ? gateway : gateway + "/"), path);
                if (body == null)
                {
                    return client.DownloadString(address);
                }

                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                return client.UploadString(address, method, JsonConvert.SerializeObject(body));
            }
        }
    }
}

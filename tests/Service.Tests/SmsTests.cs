/*
 * Tests the service's SMS handling with no SMS licence granted. The first test queues an alert SMS
 * whose alert is marked processed until next year, ticks once and checks that the SMS is deleted
 * without a send date. The second test sends a manual SMS through SendManualSmsBehindTheLicence
 * and ticks once more. It then reads the gateway's outbox to check that exactly one message went
 * out and that its id and both dates were stored.
 */
using System;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;
using track.domain;
using Xunit;

namespace Service.Tests
{
    /// <summary>The SMS step of the maintenance pass, behind the licence that the stand-in never grants.</summary>
    public class SmsTests
    {
        [Fact]
        public void Without_a_licence_a_queued_alert_SMS_is_over_quota_and_deleted_unsent()
        {
            using (var service = new ServiceTry())
            {
                Guid alert = Guid.NewGuid(), employeeAlert = Guid.NewGuid(), sms = Guid.NewGuid();
                service.Execute("INSERT INTO Alerts (idAlerts, idAlertType, name) VALUES (@Id, @Type, 'Late')", new { Id = alert, Type = AppIdentifiers.idAlertsTypeLate });
                // Processed until next year, so the alert pass leaves it alone.
                service.Execute("INSERT INTO EmployeesAlerts (idEmployeesAlerts, idAlerts, lastProcess) VALUES (@Id, @Alert, @Next)",
                    new { Id = employeeAlert, Alert = alert, Next = DateTime.Now.AddYears(1) });
                // The queued SMS has no send date when the service starts.
                service.Execute("INSERT INTO AlertsSMS (idAlertsSMS, idEmployeesAlerts, numberToSend, messageToSend, createdAt) VALUES (@Id, @EmployeeAlert, '+351910000000', 'Late', @Now)",
                    new { Id = sms, EmployeeAlert = employeeAlert, Now = DateTime.Now });
                service.Start();

                service.Tick();

                // Deleted with dateSend still null, so it was dropped unsent.
                Assert.Equal(1, service.Scalar<int>("SELECT COUNT(*) FROM AlertsSMS WHERE idAlertsSMS = @Id AND deletedAt IS NOT NULL AND dateSend IS NULL", new { Id = sms }));
            }
        }

        [Fact]
        public void A_manual_SMS_sent_behind_the_licence_keeps_the_gateways_id_and_send_date_and_is_not_sent_again()
        {
            using (var service = new ServiceTry())
            {
                Guid sms = Guid.NewGuid();
                // Random seven digits from Next(1000000, 9999999), so this run's message can be
                // picked out of an outbox that others share.
                string number = "+35191" + new Random().Next(1000000, 9999999);
                service.Execute("INSERT INTO ManualSMS (idManualSMS, number, message, createdAt) VALUES (@Id, @Number, 'Shift moved', @Now)", new { Id = sms, Number = number, Now = DateTime.Now });
                service.Start();

                service.SendManualSmsBehindTheLicence();
                // The next pass: nothing left to send; the delivery is read back from the gateway by the stored id.
                service.Tick();

                // Reads every message the gateway sent and keeps those to this run's number.
                var sent = JArray.Parse(new WebClient().DownloadString((Environment.GetEnvironmentVariable("SMS_STANDIN_URL") ?? "http://127.0.0.1:5093/") + "messages/out"))
                    .Where(message => (string)message["number"] == number).ToList();
                // One message only: the tick after the manual send must not send it again.
                Assert.Single(sent);
                // The stored id must equal the gateway's id, and both the send and confirmation
                // dates must be set.
                Assert.Equal((int)sent[0]["id"], service.Scalar<int>("SELECT id FROM ManualSMS WHERE idManualSMS = @Id AND deletedAt IS NULL AND dateSend IS NOT NULL AND dateConfirmation IS NOT NULL", new { Id = sms }));
            }
        }
    }
}

using System;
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
                service.Execute("INSERT INTO AlertsSMS (idAlertsSMS, idEmployeesAlerts, numberToSend, messageToSend, createdAt) VALUES (@Id, @EmployeeAlert, '+351910000000', 'Late', @Now)",
                    new { Id = sms, EmployeeAlert = employeeAlert, Now = DateTime.Now });
                service.Start();

                service.Tick();

                Assert.Equal(1, service.Scalar<int>("SELECT COUNT(*) FROM AlertsSMS WHERE idAlertsSMS = @Id AND deletedAt IS NOT NULL AND dateSend IS NULL", new { Id = sms }));
            }
        }
    }
}

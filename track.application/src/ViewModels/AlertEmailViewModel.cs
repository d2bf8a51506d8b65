/*
 * Carries one alert email as a row: recipients, subject, body, attachment path and send date,
 * together with the alert ids and employee display fields. Every string starts empty rather than
 * null.
 */
using track.application.Interfaces;

namespace track.application.ViewModels
{
    public class AlertEmailViewModel : IHasEmployeeDisplayInfo
    {
        public System.Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public System.Guid IdAlertsEmail { get; set; }
        public System.Guid IdEmployeesAlerts { get; set; }
        public System.Guid IdAlerts { get; set; }
        public System.DateTime DateSend { get; set; }
        public string EmailsToSend { get; set; } = string.Empty;
        public string SubjecToSend { get; set; } = string.Empty;
        public string BodyToSend { get; set; } = string.Empty;
        public string AttachPath { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public string PhotoUrl { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;
    }
}

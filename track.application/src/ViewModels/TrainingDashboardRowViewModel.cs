using System;

namespace track.application.ViewModels
{
    /// <summary>
    /// A row read by name from the SQL of its repository query.
    /// </summary>
    public class TrainingDashboardRowViewModel
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string DepName { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public int CompletedMinutes { get; set; }
        public int RequiredMinutes { get; set; }
    }
}

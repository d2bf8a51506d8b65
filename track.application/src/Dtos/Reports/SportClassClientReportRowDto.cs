using System;
using System.Collections.Generic;

namespace track.application.Dtos.Reports
{
    public class SportClassClientReportRowDto
    {
        public string Birthdate { get; set; } = string.Empty;
        public string Cellphone { get; set; } = string.Empty;
        public string Class { get; set; } = string.Empty;
        public DateTime EndDate { get; set; }
        public string FiscalNumber { get; set; } = string.Empty;
        public Guid IdSportClasses { get; set; }
        public Guid IdVisitors { get; set; }
        public int MaxUsers { get; set; }
        public string Name { get; set; } = string.Empty;
        public int Number { get; set; }
        public int Users { get; set; }
    }
}

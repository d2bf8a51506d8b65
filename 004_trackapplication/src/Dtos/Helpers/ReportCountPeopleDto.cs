using System;
using System.Collections.Generic;

namespace track.application.Dtos.Helpers
{
    public class ReportCountPeopleDto
    {
        public string DeviceName { get; set; } = string.Empty;
        public string H0 { get; set; } = string.Empty;
        public string H1 { get; set; } = string.Empty;
        public string H10 { get; set; } = string.Empty;
        public string H11 { get; set; } = string.Empty;
        public string H12 { get; set; } = string.Empty;
        public string H13 { get; set; } = string.Empty;
        public string H14 { get; set; } = string.Empty;
        public string H15 { get; set; } = string.Empty;
        public string H16 { get; set; } = string.Empty;
        public string H17 { get; set; } = string.Empty;
        public string H18 { get; set; } = string.Empty;
        public string H19 { get; set; } = string.Empty;
        public string H2 { get; set; } = string.Empty;
        public string H20 { get; set; } = string.Empty;
        public string H21 { get; set; } = string.Empty;
        public string H22 { get; set; } = string.Empty;
        public string H23 { get; set; } = string.Empty;
        public string H3 { get; set; } = string.Empty;
        public string H4 { get; set; } = string.Empty;
        public string H5 { get; set; } = string.Empty;
        public string H6 { get; set; } = string.Empty;
        public string H7 { get; set; } = string.Empty;
        public string H8 { get; set; } = string.Empty;
        public string H9 { get; set; } = string.Empty;
        public string Total { get; set; } = string.Empty;
    }
}

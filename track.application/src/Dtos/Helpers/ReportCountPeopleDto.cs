/*
 * One report row for a Date and DeviceName, with twenty-four integer columns H0 to H23 and a
 * Total; Date is text, so any date formatting comes from the query.
 */
using System;

namespace track.application.Dtos.Helpers
{
    /// <summary>
    /// A row read by name from the SQL of its repository query.
    /// </summary>
    public class ReportCountPeopleDto
    {
        public string Date { get; set; } = string.Empty;
        public string DeviceName { get; set; } = string.Empty;
        /// <summary>
        /// Property names must match the query's column names because the row is filled by name;
        /// renaming any of H0 to H23 breaks that mapping.
        /// </summary>
        public int H0 { get; set; }
        public int H1 { get; set; }
        public int H2 { get; set; }
        public int H3 { get; set; }
        public int H4 { get; set; }
        public int H5 { get; set; }
        public int H6 { get; set; }
        public int H7 { get; set; }
        public int H8 { get; set; }
        public int H9 { get; set; }
        public int H10 { get; set; }
        public int H11 { get; set; }
        public int H12 { get; set; }
        public int H13 { get; set; }
        public int H14 { get; set; }
        public int H15 { get; set; }
        public int H16 { get; set; }
        public int H17 { get; set; }
        public int H18 { get; set; }
        public int H19 { get; set; }
        public int H20 { get; set; }
        public int H21 { get; set; }
        public int H22 { get; set; }
        public int H23 { get; set; }
        public int Total { get; set; }
    }
}

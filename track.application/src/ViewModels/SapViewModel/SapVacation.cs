/*
 * Holds one vacation entry for the SAP export: the employee's HR number, a code, a quantity and a
 * year, all as text.
 */
using System;
using System.Collections.Generic;

namespace track.application.ViewModels.SapViewModel
{
    public class SapVacation
    {
        public string Code { get; set; } = string.Empty;
        public string Quantity { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public string Year { get; set; } = string.Empty;
    }
}

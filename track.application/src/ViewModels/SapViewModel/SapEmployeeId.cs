/*
 * Pairs an employee's name and number with their HR employee number, all kept as text.
 */
using System;
using System.Collections.Generic;

namespace track.application.ViewModels.SapViewModel
{
    public class SapEmployeeId
    {
        public string Name { get; set; } = string.Empty;
        public string Number { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
    }
}

using System;

namespace track.application.DataAccess
{
    public static partial class Resources
    {
        /// <summary>
        /// The absences' commands that a screen dispatches: GetAllAbsenceReasons takes { date, idEmployee, ... }
        /// and gives the employee's absences on the date. The program that holds the data sets it (the
        /// desktop's main window).
        /// </summary>
        public static class Absences
        {
            public static Func<object[], object> GetAllAbsenceReasons { get; set; }
        }
    }
}

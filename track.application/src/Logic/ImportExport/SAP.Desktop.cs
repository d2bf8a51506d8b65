using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SapViewModel = track.application.ViewModels.SapViewModel;

namespace track.application.Logic.ImportExport
{
    /// <summary>
    /// The desktop's SAP export screens: the rows of the employees checked in their tree (ids as
    /// Guid), one employee after another, through the per-employee readers of this class. The
    /// parameter id the screens pass names the SAP parameter set; there is one here.
    /// </summary>
    public partial class SAP
    {
        public List<SapViewModel.SapAbsence> Export_SAP_Absences(int idParameter, DateTime startDate, DateTime endDate, ArrayList employees)
        {
            return employees.Cast<object>().SelectMany(id => getAbsences(id.ToString(), startDate, endDate)).ToList();
        }

        public List<SapViewModel.SapChangeScale> Export_SAP_ChangeScale(int idParameter, ArrayList employees)
        {
            return employees.Cast<object>().SelectMany(id => getChangeScale(id.ToString())).ToList();
        }

        public List<SapViewModel.SapChangeSchedule> Export_SAP_ChangeSchedule(int idParameter, DateTime startDate, DateTime endDate, ArrayList employees)
        {
            return employees.Cast<object>().SelectMany(id => getChangeSchedule(id.ToString(), startDate, endDate)).ToList();
        }

        public List<SapViewModel.SapExtraHour> Export_SAP_ExtraHours(int idParameter, DateTime startDate, DateTime endDate, ArrayList employees)
        {
            return employees.Cast<object>().SelectMany(id => getExtraHours(id.ToString(), startDate, endDate)).ToList();
        }
    }
}

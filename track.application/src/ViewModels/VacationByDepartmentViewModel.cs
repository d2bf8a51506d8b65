/*
 * Groups one month's employee rows for the vacations-by-department view; the list starts empty,
 * never null.
 */
using System.Collections.Generic;

namespace track.application.ViewModels
{
    public class VacationByDepartmentViewModel
    {
        public int Month { get; set; }

        public List<VacationByDepartmentRowViewModel> Employees { get; set; } = new List<VacationByDepartmentRowViewModel>();
    }
}

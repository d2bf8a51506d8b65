using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Interfaces;
using track.domain.Entities;

namespace track.application.Logic
{
    /// <summary>
    /// The forms in which the exports ask the absence repository for absences by approval status and
    /// by kind of reason (absence or justification).
    /// </summary>
    public static class AbsenceRepositoryFilters
    {
        /// <summary>
        /// status: 0 every absence, 1 (AbsenceStatus.Approved) the approved ones; justificativeCheck: an
        /// AbsenceType value; isJustification keeps only the absences whose reason is a justified absence.
        /// </summary>
        public static List<AbsenceWithReasonDto> GetAbsencesWithReasonListDto(this IAbsenceRepository repository,
            List<Guid> idEmployeesList, DateTime? startDate = null, DateTime? endDate = null, List<Guid> reasonList = null,
            int status = 0, int justificativeCheck = (int)AbsenceType.AbsenceOrJustification, bool onlyToExport = false,
            bool isJustification = false)
        {
            var type = isJustification ? AbsenceType.Justification : (AbsenceType)justificativeCheck;
            return repository.GetAbsencesWithReasonListDto(idEmployeesList, startDate, endDate, reasonList, 0, status, onlyToExport)
                .Where(a => type == AbsenceType.AbsenceOrJustification || a.Reason.JustifiedAbsences == (type == AbsenceType.Justification))
                .ToList();
        }

        public static List<AbsenceWithReasonDto> GetAbsencesWithReasonListDto(this IAbsenceRepository repository,
            List<Guid> idEmployeesList, DateTime? startDate, DateTime? endDate, List<Guid> reasonList,
            AbsenceStatus status, AbsenceType justificativeCheck, bool onlyToExport = false)
        {
            return GetAbsencesWithReasonListDto(repository, idEmployeesList, startDate, endDate, reasonList,
                status: (int)status, justificativeCheck: (int)justificativeCheck, onlyToExport: onlyToExport);
        }
    }
}

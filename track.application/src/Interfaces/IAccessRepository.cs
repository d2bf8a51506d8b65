using System;

namespace track.application.Interfaces;

public interface IAccessRepository
{
    /// <summary>
    /// Each of these removes one subject's schedules for one time zone between startDate and
    /// endDate.
    /// </summary>
    bool DeleteEmployeeScheduleByTimeZone(Guid employeeId, Guid timeZoneId, DateTime startDate, DateTime endDate);
    bool DeleteGroupScheduleByTimeZone(Guid groupId, Guid timeZoneId, DateTime startDate, DateTime endDate);
    bool DeleteVisitorScheduleByTimeZone(Guid visitorId, Guid timeZoneId, DateTime startDate, DateTime endDate);


    /// <summary>
    /// Deleta os pedidos de deleção de acesso do funcionário no device (maior ou igual a data informada)
    /// </summary>
    bool DeleteEmployeeScheduleByDevice(Guid employeeId, Guid deviceId, DateTime startDate, DateTime endDate, int doorsInbio, int floorsInEc16 = 0);
    /// <summary>
    /// Deleta os pedidos de deleção de acesso do grupo no device (maior ou igual a data informada)
    /// </summary>
    bool DeleteGroupScheduleByDevice(Guid groupId, Guid deviceId, DateTime startDate, DateTime endDate, int doorsInbio, int floorsInEc16 = 0);
    /// <summary>
    /// Deleta os pedidos de deleção de acesso do visitante no device (maior ou igual a data informada)
    /// </summary>
    bool DeleteVisitorScheduleByDevice(Guid visitorId, Guid deviceId, DateTime startDate, DateTime endDate, int doorsInbio, int floorsInEc16 = 0);
    /// <summary>
    /// Applies to all groups on the time zone from fromDate onward.
    /// </summary>
    bool DeleteGroupAccessSchedule(Guid timeZoneId, DateTime fromDate);
}

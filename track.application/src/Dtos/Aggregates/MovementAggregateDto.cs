/*
 * Groups one movement with its related employee, device, department, movement type, user, zone and
 * direction records; none has a default, so each starts null.
 */
using track.domain.Entities;

namespace track.application.Dtos.Aggregates;

public class MovementAggregateDto
{
    public EmployeeDto Employee { get; set; }
    public MovementDto Movement { get; set; }
    public DeviceDto Device { get; set; }
    public DepartmentDto Department { get; set; }
    public MovimentTypeDto MovimentType { get; set; }
    public UserDto User { get; set; }
    public ZoneDto Zone { get; set; }
    public MovimentDirectionDto MovimentDirection { get; set; }
}

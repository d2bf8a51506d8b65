/*
 * Pairs a schedule with its breaks; both start null until assigned.
 */
using System.Collections.Generic;
using track.domain.Entities;

namespace track.application.Dtos.Aggregates;

public class ScheduleWithBreaksDto
{
    public ScheduleDto Schedule { get; set; }
    public List<BreakDto> ListBreaks { get; set; }
}

/*
 * Returns the SsElementWithScheduleDto rows for one schedule sequence, looked up by its id.
 */
using System;
using System.Collections.Generic;
using track.application.Dtos.Aggregates;

namespace track.application.Interfaces
{
    public interface IScheduleSequenceRepository
    {
        List<SsElementWithScheduleDto> GetSsElementWithScheduleDtoByScheduleSequence(Guid idScheduleSequence);
    }
}

/*
 * Reads the elements of one schedule sequence, each paired with the schedule it points to, and
 * returns them ordered by element number. A single joined query is cut into two DTOs per row by
 * the generic repository's multi-object mapping, and a lambda wraps each pair into one aggregate
 * DTO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Interfaces;
using track.domain.Entities;

namespace track.infrastructure.data.Repositories;

public class ScheduleSequenceRepository : IScheduleSequenceRepository
{
    private readonly GenericRepository _repository;
    
    public ScheduleSequenceRepository(GenericRepository repository)
    {
        _repository = repository;
    }
    
    public List<SsElementWithScheduleDto> GetSsElementWithScheduleDtoByScheduleSequence(Guid idScheduleSequence)
    {
        // The empty Split1 column marks where the SSElement columns end and the Schedules columns
        // begin, so the mapping can split each row at that column. Rows where either the element
        // or its schedule is soft-deleted are left out.
        var query = $@"
                SET DATEFORMAT ymd;
                SELECT ss.*, '' AS Split1, s.*
                FROM SSElement ss
                JOIN Schedules s ON ss.idSchedule = s.idSchedules
                WHERE ss.deletedAt IS NULL AND s.deletedAt IS NULL AND ss.idScheduleSequence = '{idScheduleSequence}'
                ORDER BY ss.Number ";
        
        var resukt = _repository.QueryMultipleObjects
        (
            query, 
            new[]{typeof(SsElementDto), typeof(ScheduleDto)}, 
            objects =>
            {
                // The objects arrive in the order of the type array passed above, so index 0 is
                // always the element and index 1 its schedule.
                var ssElement = (SsElementDto)objects[0];
                var schedule = (ScheduleDto)objects[1];
                var result = new SsElementWithScheduleDto {SsElement = ssElement, Schedule = schedule};
                return result;
            },
            null,
            "Split1"
        );
        
        return resukt.ToList();
    }
}

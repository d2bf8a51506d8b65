/*
 * Plain data holder for one punch: its id, timestamp, movement type, work code and the
 * MovementAggregateDto it relates to.
 */
using System;
using track.application.Dtos.Aggregates;

namespace track.application.Reporting
{
    public class MovementObject
    {
        public Guid Id { get; set; }
        public DateTime Date { get; set; }
        public Guid MovimentType { get; set; }
        public string WorkCode { get; set; }
        public MovementAggregateDto Aggregate { get; set; }
    }
}

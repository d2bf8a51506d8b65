/*
 * Carries the outcome of applying a schedule sequence: a success flag, the failure reason and the
 * number of updated days, normally built through the Ok and Fail factories.
 */
using track.application.Models;

namespace track.application.Interfaces
{
    public sealed class ScheduleSequenceApplyResult
    {
        /// <summary>
        /// The setters are public, so the pairing of values described on Ok holds only for
        /// instances that the factories create.
        /// </summary>
        public bool IsSuccess { get; set; }
        public ScheduleSequenceApplyError Error { get; set; }
        public int UpdatedDaysCount { get; set; }

        /// <summary>
        /// A success always carries Error None; a failure always reports zero updated days.
        /// </summary>
        public static ScheduleSequenceApplyResult Ok(int updatedDaysCount) => new()
        {
            IsSuccess = true,
            Error = ScheduleSequenceApplyError.None,
            UpdatedDaysCount = updatedDaysCount
        };

        public static ScheduleSequenceApplyResult Fail(ScheduleSequenceApplyError error) => new()
        {
            IsSuccess = false,
            Error = error,
            UpdatedDaysCount = 0
        };
    }
}

using System;

namespace track.application.Helpers
{
    /// <summary>
    /// Totais mostrados no cabeçalho do resumo de trabalho.
    /// </summary>
    public sealed class WorkResumeDisplayHourTotals
    {
        /// <summary>
        /// Negative when effective hours fall short of the minimum.
        /// </summary>
        public TimeSpan BalanceHours => EffectiveWorkHours - MinWorkHours;

        public TimeSpan MinWorkHours { get; set; } = TimeSpan.Zero;

        public TimeSpan EffectiveWorkHours { get; set; } = TimeSpan.Zero;

        public TimeSpan ExtraHours { get; set; } = TimeSpan.Zero;
    }
}

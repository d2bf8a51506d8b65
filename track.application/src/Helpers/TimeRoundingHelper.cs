/*
 * Rounds the minute part of a duration to a configured step. Two methods share one algorithm: one
 * reads the effective-work settings and the other the task-work settings from the logic context's
 * parameters. Each returns its input unchanged when its rounding switch is off. Only the Minutes
 * component is examined, so hours and seconds are kept. With rounding up on, a value at least half
 * a step into its step moves to the next boundary and otherwise drops to the previous one; with it
 * off, it always drops.
 */
using System;
using track.application.Interfaces;

namespace track.application.Helpers
{
    /// <summary>
    /// Helpers de arredondamento de tempo usados quando os parâmetros de "arredondar tempo"
    /// (RoundEffectiveWork / RoundTaskWork) estão ativos.
    /// </summary>
    public static class TimeRoundingHelper
    {
        /// <summary>
        /// Arredonda o TimeSpan informado para múltiplos de <c>RoundEffectiveWorkTime</c> (minutos),
        /// respeitando o flag <c>RoundEffectiveWorkUp</c>. Só arredonda quando <c>RoundEffectiveWork</c> está ativo.
        /// </summary>
        public static TimeSpan RoundEffectiveHours(ILogicContext logicContext, TimeSpan totalHours)
        {
            if (!logicContext.Parameters.ParametersDto.RoundEffectiveWork)
                return totalHours;

            // The step must be above zero, since 60 is divided by it. numberOfHours is the count
            // of steps in an hour, for example 6 for a 10-minute step.
            var intervals = Convert.ToInt32(logicContext.Parameters.ParametersDto.RoundEffectiveWorkTime);
            var numberOfHours = (60 / intervals);

            for (var i = 0; i < numberOfHours; i++)
            {
                // Iteration 0 covers minutes strictly between 0 and one step, and iteration i
                // covers minutes strictly between i and i+1 steps. The comparisons are strict, so
                // a value already on a boundary is left alone. Once a value is moved onto a
                // boundary, later iterations no longer match it.
                if (i == 0)
                {
                    if (totalHours.Minutes > 0 && totalHours.Minutes < intervals)
                    {
                        if (logicContext.Parameters.ParametersDto.RoundEffectiveWorkUp)
                        {
                            var res = logicContext.Parameters.ParametersDto.RoundEffectiveWorkTime / 2;
                            // Example with a 10-minute step: 0:07 is 7 >= 5 minutes in, so 3
                            // minutes are added to reach 0:10, while 0:04 drops to 0:00.
                            if (totalHours.Minutes >= res)
                                totalHours = totalHours.Add(TimeSpan.FromMinutes(intervals - (totalHours.Minutes)));
                            else
                                totalHours = totalHours.Subtract(TimeSpan.FromMinutes(totalHours.Minutes));
                        }
                        else
                            totalHours = totalHours.Subtract(TimeSpan.FromMinutes(totalHours.Minutes));
                    }
                }
                else if (totalHours.Minutes > (intervals * (i)) && totalHours.Minutes < (intervals * (i + 1)))
                {
                    if (logicContext.Parameters.ParametersDto.RoundEffectiveWorkUp)
                    {
                        var res = logicContext.Parameters.ParametersDto.RoundEffectiveWorkTime / 2;
                        // timeT is the offset into step i. Example with a 10-minute step: 1:37 is
                        // in step 3 with offset 7 >= 5, so 3 minutes are added to give 1:40.
                        // Seconds stay, so 1:37:20 becomes 1:40:20, and rounding up from the last
                        // step reaches the next hour, as 1:55 becomes 2:00.
                        var timeT = (int)(totalHours.Minutes - (intervals * (i)));
                        if (timeT >= res)
                            totalHours = totalHours.Add(TimeSpan.FromMinutes(intervals - (totalHours.Minutes - (intervals * (i)))));
                        else
                        {
                            var aux = (int)totalHours.Minutes;
                            totalHours = totalHours.Add(TimeSpan.FromMinutes((intervals * (i)) - aux));
                        }
                    }
                    else
                    {
                        // Adding a negative count moves back to the start of the step: with
                        // rounding up off, 1:37 gives 30 - 37 = -7 and becomes 1:30.
                        var aux = (int)totalHours.Minutes;
                        totalHours = totalHours.Add(TimeSpan.FromMinutes((intervals * (i)) - aux));
                    }
                }
            }

            // A negative duration has a negative Minutes value, matches no step and comes back
            // unchanged.
            return totalHours;
        }

        /// <summary>
        /// Arredonda o tempo de uma tarefa (task) de acordo com <c>RoundTaskWorkTime</c> (minutos),
        /// respeitando o flag <c>RoundTaskWorkUp</c>. Só arredonda quando <c>RoundTaskWork</c> está ativo.
        /// </summary>
        public static TimeSpan RoundTaskTime(ILogicContext pLogic, TimeSpan tsTaskTime)
        {
            // Same steps as RoundEffectiveHours, driven by RoundTaskWork, RoundTaskWorkTime and
            // RoundTaskWorkUp, so both return the same result for equal settings and input.
            if (!pLogic.Parameters.ParametersDto.RoundTaskWork)
                return tsTaskTime;

            var intervals = Convert.ToInt32(pLogic.Parameters.ParametersDto.RoundTaskWorkTime);
            var numberOfHours = (60 / intervals);
            for (int i = 0; i < numberOfHours; i++)
            {
                if (i == 0)
                {
                    if (tsTaskTime.Minutes > 0 && tsTaskTime.Minutes < intervals)
                    {
                        if (pLogic.Parameters.ParametersDto.RoundTaskWorkUp)
                        {
                            var res = pLogic.Parameters.ParametersDto.RoundTaskWorkTime / 2;
                            tsTaskTime = tsTaskTime.Minutes >= res
                                ? tsTaskTime.Add(TimeSpan.FromMinutes(intervals - (tsTaskTime.Minutes)))
                                : tsTaskTime.Subtract(TimeSpan.FromMinutes(tsTaskTime.Minutes));
                        }
                        else
                        {
                            tsTaskTime = tsTaskTime.Subtract(TimeSpan.FromMinutes(tsTaskTime.Minutes));
                        }
                    }
                }
                else if (tsTaskTime.Minutes > (intervals * (i)) && tsTaskTime.Minutes < (intervals * (i + 1)))
                {
                    if (pLogic.Parameters.ParametersDto.RoundTaskWorkUp)
                    {
                        var res = pLogic.Parameters.ParametersDto.RoundTaskWorkTime / 2;
                        var timeT = (int)(tsTaskTime.Minutes - (intervals * (i)));
                        tsTaskTime = timeT >= res
                            ? tsTaskTime.Add(TimeSpan.FromMinutes(intervals - (tsTaskTime.Minutes - (intervals * (i)))))
                            : tsTaskTime.Add(TimeSpan.FromMinutes((intervals * (i)) - (tsTaskTime.Minutes)));
                    }
                    else
                    {
                        tsTaskTime = tsTaskTime.Add(TimeSpan.FromMinutes((intervals * (i)) - (tsTaskTime.Minutes)));
                    }
                }
            }

            return tsTaskTime;
        }
    }
}

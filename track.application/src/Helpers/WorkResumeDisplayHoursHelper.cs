using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Helpers;
using track.domain.Entities;

namespace track.application.Helpers;

/// <summary>
/// Totais-cabeçalho (trabalho mínimo / líquido / extra) das listagens da área
/// "Resumo de Trabalho", calculados sempre a partir dos mesmos campos efetivos
/// mostrados em cada coluna da grelha: breves, turnos ou, em último caso, o valor
/// calculado. O trabalho mínimo é lido em <see cref="WorkResumeDto.MinWorkHoursTimeSpan"/>,
/// cuja origem (calculada ou manual) é tratada no DAL e na BD, como as colunas.
/// Horas extra: quando <see cref="WorkResumeDto.ExtraHoursAproved"/> estiver ativo,
/// usa o campo agregado <c>extra_hours_to_display</c> da BD; caso contrário, o
/// somatório das horas extra aprovadas na lista (<see cref="WorkResumeExtraHourDto"/> com
/// <see cref="WorkResumeExtraHourDto.ExtraHoursApproved"/> a true).
/// </summary>
public static class WorkResumeDisplayHoursHelper
{
    /// <summary>
    /// Horas efetivas do <see cref="WorkResumeDto"/> para totais e médias (mesmo critério que as colunas Efect./Líquido).
    /// </summary>
    public static TimeSpan GetEffectiveWorkHours(WorkResumeDto workResume, bool fullEffectiveHours)
    {
        if (workResume == null)
        {
            return TimeSpan.Zero;
        }

        if (workResume.EfectiveWorkHoursManual)
        {
            return workResume.EfectiveWorkHoursManualValueTimeSpan;
        }

        return fullEffectiveHours
            ? workResume.FullEfectiveWorkHoursTimeSpan
            : workResume.EfectiveWorkHoursTimeSpan;
    }

    /// <summary>
    /// Horas extra a mostrar numa única <see cref="WorkResumeDto"/>: o agregado em
    /// <c>extra_hours_to_display</c> para dias aprovados; caso contrário, o mesmo critério que a coluna
    /// "Extra" e o balanço diário (jobs, sem aprovação na grelha).
    /// </summary>
    /// <param name="workResume">Linha do dia.</param>
    /// <param name="extraHoursList">Horas extra aprovadas do dia (para a grelha, vazio para balanço/jobs).</param>
    /// <param name="parameters">Parâmetros (arredondamento de trabalho extraordinário).</param>
    public static TimeSpan GetExtraHoursToDisplay(
        WorkResumeDto workResume,
        IReadOnlyCollection<WorkResumeExtraHourDto> extraHoursList,
        ParameterSettings parameters)
    {
        if (workResume == null)
        {
            return TimeSpan.Zero;
        }

        if (workResume.ExtraHoursAproved)
        {
            return workResume.ExtraHoursToDisplayTimeSpan;
        }

        if (extraHoursList == null || extraHoursList.Count == 0)
        {
            return TimeSpan.Zero;
        }

        var unaproved = TimeSpan.Zero;
        foreach (var extra in extraHoursList)
        {
            if (extra == null)
            {
                continue;
            }

            if (extra.ExtraHoursApproved)
            {
                // Only items flagged as approved are summed, using the time-of-day part of
                // ExtraHours, so the date part is ignored.
                unaproved += extra.ExtraHours.TimeOfDay;
            }
        }

        // A null parameters object or rounding turned off returns the raw sum; zero or negative
        // sums are never rounded.
        if (unaproved <= TimeSpan.Zero || parameters is not { RoundExtraHours: true })
        {
            return unaproved;
        }

        return RoundExtraHours(unaproved, parameters);
    }

    /// <summary>
    /// Arredondamento de HEX (alinhado a <see cref="ResumeWorkAppService.RoundExtraHours"/>).
    /// </summary>
    private static TimeSpan RoundExtraHours(TimeSpan extraHours, ParameterSettings parameters)
    {
        var time = parameters.MinTimeForExtraHours;
        // A non-positive step disables rounding and also guards the 60 / time division below.
        if (time <= 0)
        {
            return extraHours;
        }

        // The number of buckets in an hour; for example a step of 15 gives 4 buckets, with minutes
        // 0-14, 15-29 and so on. Only the minutes component is adjusted, never the hours.
        var loop = 60 / time;
        for (var i = 0; i < loop; i++)
        {
            if (i == 0)
            {
                if (extraHours.Minutes > 0 && extraHours.Minutes < time)
                {
                    // In the first bucket, rounding up only applies from half a step; for example
                    // with a step of 15, 8 minutes becomes 15 and 7 minutes becomes 0. Rounding
                    // down always clears the minutes.
                    extraHours = parameters.RoundExtraHoursUp
                        ? RoundFirstBucketUp(extraHours, time, parameters.MinTimeForExtraHours)
                        : extraHours.Subtract(TimeSpan.FromMinutes(extraHours.Minutes));
                }

                continue;
            }

            // Minutes exactly on a bucket boundary are left as they are.
            if (extraHours.Minutes <= time * i || extraHours.Minutes >= time * (i + 1))
            {
                continue;
            }

            extraHours = parameters.RoundExtraHoursUp
                ? RoundNextBucketUp(extraHours, time, i, parameters.MinTimeForExtraHours)
                : extraHours.Add(TimeSpan.FromMinutes(time * i - extraHours.Minutes));
        }

        return extraHours;
    }

    private static TimeSpan RoundFirstBucketUp(TimeSpan extraHours, int time, int minTimeForExtraHours)
    {
        var mid = minTimeForExtraHours / 2.0;
        if (extraHours.Minutes >= mid)
        {
            return extraHours.Add(TimeSpan.FromMinutes(time - extraHours.Minutes));
        }

        return extraHours.Subtract(TimeSpan.FromMinutes(extraHours.Minutes));
    }

    private static TimeSpan RoundNextBucketUp(TimeSpan extraHours, int time, int bucket, int minTimeForExtraHours)
    {
        var half = minTimeForExtraHours / 2.0;
        var overflow = extraHours.Minutes - time * bucket;
        // For example with a step of 15, 38 minutes sits in bucket 2 with an overflow of 8, which
        // reaches the half step of 7.5 and rounds up to 45; 37 minutes rounds down to 30.
        if (overflow >= half)
        {
            return extraHours.Add(TimeSpan.FromMinutes(time - overflow));
        }

        return extraHours.Add(TimeSpan.FromMinutes(time * bucket - extraHours.Minutes));
    }

    /// <summary>
    /// Soma os totais de resumo de trabalho mostrados no cabeçalho.
    /// </summary>
    public static WorkResumeDisplayHourTotals Sum(
        IEnumerable<WorkResumeDto> workResumes,
        IReadOnlyDictionary<Guid, List<WorkResumeExtraHourDto>> extraHoursByWorkResume,
        ParameterSettings parameters)
    {
        WorkResumeDisplayHourTotals totals = new WorkResumeDisplayHourTotals();
        // Without parameters, all totals stay zero, even when rows are present.
        if (workResumes == null || parameters == null)
        {
            return totals;
        }

        var fullEffectiveHours = parameters.FullEffectiveHours;
        foreach (var row in workResumes)
        {
            if (row == null)
            {
                continue;
            }

            totals.MinWorkHours += row.MinWorkHoursTimeSpan;
            totals.EffectiveWorkHours += GetEffectiveWorkHours(row, fullEffectiveHours);
            // Rows with no entry in the dictionary get an empty list, which gives zero extra hours
            // unless the row itself is approved.
            IReadOnlyCollection<WorkResumeExtraHourDto> extras = Array.Empty<WorkResumeExtraHourDto>();
            if (extraHoursByWorkResume != null
                && extraHoursByWorkResume.TryGetValue(row.IdWorkResume, out var listForDay)
                && listForDay != null)
            {
                extras = listForDay;
            }

            totals.ExtraHours += GetExtraHoursToDisplay(row, extras, parameters);
        }

        return totals;
    }

    /// <summary>
    /// Agrupa a lista de horas extra em cada dia (Id do WorkResume), para o resumo de trabalho.
    /// </summary>
    public static Dictionary<Guid, List<WorkResumeExtraHourDto>> GroupByWorkResume(IEnumerable<WorkResumeExtraHourDto> extraHours)
    {
        if (extraHours == null)
        {
            return new Dictionary<Guid, List<WorkResumeExtraHourDto>>();
        }

        // Null items are dropped, and items are grouped by IdWorkResume into one list per work
        // resume.
        return extraHours
            .Where(x => x != null)
            .GroupBy(x => x.IdWorkResume)
            .ToDictionary(g => g.Key, g => g.ToList());
    }
}

using System;
using System.Collections.Generic;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.domain.Entities;
using Xunit;

namespace Application.Tests
{
    public class VacationAndRoundingTests
    {
        [Fact]
        public void Vacation_balance_subtracts_approved_days_per_calendar_date_and_approved_absences()
        {
            var vacations = new List<VacationDto>
            {
                new VacationDto { StartDate = new DateTime(2024, 7, 1), NumberDays = 1, Approved = true, ApprovedBySuperior = true },
                new VacationDto { StartDate = new DateTime(2024, 7, 1), NumberDays = 1, Approved = true, ApprovedBySuperior = true },
                new VacationDto { StartDate = new DateTime(2024, 7, 2), NumberDays = 0.5f, IdVacationsType = Guid.NewGuid(), Approved = true, ApprovedBySuperior = true },
                new VacationDto { StartDate = new DateTime(2024, 7, 2), NumberDays = 0.5f, IdVacationsType = Guid.NewGuid(), Approved = true, ApprovedBySuperior = true },
                new VacationDto { StartDate = new DateTime(2024, 7, 3), NumberDays = 1 }
            };
            AbsenceWithReasonDto Absence(int hours, bool approved) => new AbsenceWithReasonDto
            {
                Absence = new AbsenceDto { Hours = hours, Approved = approved, ApprovedBySuperior = approved },
                Reason = new ReasonDto { DiscountFromVacations = 1 }
            };
            var absences = new List<AbsenceWithReasonDto> { Absence(6, true), Absence(4, true), Absence(8, false) };

            // Two approved days (1 July once, 1 July again only once, two half days of 2 July make
            // one; 3 July still awaits approval) and one and a half absence days (6h is a day, 4h
            // half a day) leave 22 - 3.5.
            Assert.Equal(18.5, VacationHelper.CalculateVacationBalance(22, vacations, absences));
        }

        [Fact]
        public void Effective_hours_round_to_the_nearest_interval_when_rounding_up_is_on()
        {
            var logic = FakeLogicContext.Create(p =>
            {
                p.RoundEffectiveWork = true;
                p.RoundEffectiveWorkTime = 15;
                p.RoundEffectiveWorkUp = true;
            });

            // 38 minutes are 8 into the 30-45 slot, at least half of 15 (7), so they go up to 45.
            Assert.Equal(new TimeSpan(7, 45, 0), TimeRoundingHelper.RoundEffectiveHours(logic, new TimeSpan(7, 38, 0)));
            // 36 minutes are 6 into it and go down to 30.
            Assert.Equal(new TimeSpan(7, 30, 0), TimeRoundingHelper.RoundEffectiveHours(logic, new TimeSpan(7, 36, 0)));
        }
    }
}

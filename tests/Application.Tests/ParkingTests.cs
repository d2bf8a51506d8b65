/*
 * Checks parking charges: the tariff calculator prices a stay from tariff tables and steps, and
 * the exit check weighs what is due against what was paid and when. Both are static calls on plain
 * values, so no logic context is built.
 */
using System;
using track.application.Services.Parking;
using track.domain.Entities;
using Xunit;

namespace Application.Tests
{
    public class ParkingTests
    {
        [Fact]
        public void Tariff_charges_the_first_hour_flat_and_every_started_quarter_after_it()
        {
            var table = new ParkingTariffTableDto { IdParkingTariffTables = Guid.NewGuid(), Weekdays = 0b1111111 };
            // Each step points to the table by its id. The second step starts at 60 minutes and
            // charges per 15-minute interval, so a started quarter counts in full.
            var steps = new[]
            {
                new ParkingTariffStepDto { IdParkingTariffTables = table.IdParkingTariffTables, FromMinutes = 0, Amount = 1 },
                new ParkingTariffStepDto { IdParkingTariffTables = table.IdParkingTariffTables, FromMinutes = 60, Amount = 2, IntervalMinutes = 15 }
            };

            // 10:00 to 11:35 is 95 minutes: 1 for the first hour, then 35 minutes are three
            // started quarters at 2 each.
            var due = ParkTariffCalculator.CalculateDue(new DateTime(2024, 3, 5, 10, 0, 0), new DateTime(2024, 3, 5, 11, 35, 0),
                new[] { table }, steps, Array.Empty<HolidayDto>());

            Assert.Equal(7m, due);
        }

        [Fact]
        public void Exit_after_the_tolerance_owes_the_due_less_what_was_paid()
        {
            // The due is 5.00, exit is at 10:20 and payment at 10:00, with 3.00 paid and a
            // tolerance of 15. The 20 minutes since payment pass that tolerance, so the 2.00 still
            // owed blocks exit and the payment is marked to clear.
            var evaluation = ParkExitPayment.Evaluate(5.00m, new DateTime(2024, 3, 5, 10, 20, 0),
                new DateTime(2024, 3, 5, 10, 0, 0), 3.00m, 15);

            Assert.False(evaluation.AllowExit);
            Assert.Equal(2.00m, evaluation.RemainingDue);
            Assert.True(evaluation.ClearExpiredPayment);
        }

        [Fact]
        public void Exit_after_the_tolerance_with_the_due_already_paid_is_allowed_and_keeps_the_payment()
        {
            // The times are the same, but the due equals what was paid, so nothing remains: exit
            // is allowed and the payment is kept though the tolerance has passed.
            var evaluation = ParkExitPayment.Evaluate(3.00m, new DateTime(2024, 3, 5, 10, 20, 0),
                new DateTime(2024, 3, 5, 10, 0, 0), 3.00m, 15);

            Assert.True(evaluation.AllowExit);
            Assert.Equal(0m, evaluation.RemainingDue);
            Assert.False(evaluation.ClearExpiredPayment);
        }
    }
}

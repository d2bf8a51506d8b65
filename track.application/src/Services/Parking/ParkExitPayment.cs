/*
 * Decides whether a parked vehicle may leave, given what is due now and any recorded payment. A
 * payment within the exit tolerance lets the vehicle leave regardless of the amount; after that
 * window, the paid sum is set against what is now due.
 */
using System;

namespace track.application.Services.Parking
{
    public sealed class ParkExitEvaluation
    {
        public bool AllowExit { get; init; }
        public decimal RemainingDue { get; init; }
        public bool MarkPaidAsFreeStay { get; init; }
        public bool ClearExpiredPayment { get; init; }
    }

    public static class ParkExitPayment
    {
        public static decimal RemainingDue(decimal dueNow, DateTime now, DateTime? paidAt, decimal? amountPaid, int exitToleranceMinutes)
        {
            return Evaluate(dueNow, now, paidAt, amountPaid, exitToleranceMinutes).RemainingDue;
        }

        public static ParkExitEvaluation Evaluate(decimal dueNow, DateTime now, DateTime? paidAt, decimal? amountPaid, int exitToleranceMinutes)
        {
            // A negative tolerance and a negative payment both count as zero.
            var tolerance = exitToleranceMinutes < 0 ? 0 : exitToleranceMinutes;
            var paid = amountPaid ?? 0m;
            if (paid < 0)
                paid = 0m;

            if (paidAt != null)
            {
                if (now <= paidAt.Value.AddMinutes(tolerance))
                    return new ParkExitEvaluation { AllowExit = true };

                // For example, with 3.50 paid and 5.00 now due, 1.50 remains, exit is refused and
                // ClearExpiredPayment is set. An overpayment floors at 0 and allows exit.
                var remaining = dueNow - paid;
                if (remaining < 0)
                    remaining = 0;

                return new ParkExitEvaluation
                {
                    AllowExit = remaining == 0,
                    RemainingDue = remaining,
                    ClearExpiredPayment = remaining > 0
                };
            }

            // With no payment and nothing due, exit is allowed and the stay is flagged as free.
            if (dueNow <= 0)
                return new ParkExitEvaluation { AllowExit = true, MarkPaidAsFreeStay = true };

            return new ParkExitEvaluation { AllowExit = false, RemainingDue = dueNow };
        }
    }
}

/*
 * Declares the canteen data contract for one menu over a date range. It covers reading menu grids,
 * reservation slots and aggregate reports, editing the plates on a menu day, and the reservation
 * cycle of booking, cancelling, confirming and export. The write methods return an int. The two
 * PHC methods work as a pair: reservations pending export are read for a period, then the sent
 * ones are marked by id.
 */
using System;
using System.Collections.Generic;
using track.application.ViewModels.Canteen;

namespace track.application.Interfaces
{
    public interface ICanteenRepository
    {
        List<CanteenMenuBuildGridRowViewModel> GetMenuBuildRows(Guid idCanteenMenu, DateTime startDate, DateTime endDate);

        List<CanteenMenuReservationSlotViewModel> GetReservationSlots(Guid idCanteenMenu, Guid idEmployee, DateTime startDate, DateTime endDate);

        List<CanteenEmployeeReservationListRowViewModel> GetAggregatedReservationList(Guid idCanteenMenu, DateTime startDate, DateTime endDate, int filterOption);

        List<CanteenDishAggregateReportRowViewModel> GetDishReservationAggregates(Guid idCanteenMenu, DateTime startDate, DateTime endDate, int filterOption);

        int DeleteMenuPlatesByIds(IReadOnlyList<Guid> ids);

        int AddMenuPlates(Guid idCanteenMenu, IReadOnlyList<Guid> idCanteenPlates, DateTime date, int submenuNumber);

        /// <summary>
        /// Takes both the ids to soft-delete and the new plate ids for one date and submenu number,
        /// so a replacement is one call rather than DeleteMenuPlatesByIds followed by
        /// AddMenuPlates.
        /// </summary>
        int ReplaceMenuPlates(Guid idCanteenMenu, IReadOnlyList<Guid> idsToSoftDelete, IReadOnlyList<Guid> idCanteenPlates, DateTime date, int submenuNumber);

        /// <summary>
        /// The reservation rules are passed in as arguments together with startTime: one plate
        /// type, individual plate selection, the week-before deadline, the cutoff weekday and the
        /// minimum days ahead. The chosen plates arrive as a single composite id string rather than
        /// a list.
        /// </summary>
        int MakeReservation(
            Guid idEmployee,
            string compositeMenuPlateIds,
            DateTime dateReservation,
            bool onlyOnePlateType,
            bool allowSelectIndividualPlates,
            bool reservationsNeedToBeInWeekBefore,
            int dayOfWeekUntilAllowReservation,
            int minNumberDaysToMakeReservation,
            DateTime startTime);

        /// <summary>
        /// Takes the same week-before and cutoff-weekday settings as MakeReservation, but with a
        /// separate minimum day count for cancelling.
        /// </summary>
        int CancelReservations(
            IReadOnlyList<Guid> reservationIds,
            DateTime dateReservation,
            bool reservationsNeedToBeInWeekBefore,
            int dayOfWeekUntilAllowReservation,
            int minNumberOfDaysToCancel,
            DateTime startTime);

        int ConfirmReservations(IReadOnlyList<Guid> reservationIds);

        List<track.application.Models.CanteenPhcReservationExportModel> GetReservationsPendingPhcExport(DateTime startDate, DateTime endDate);

        int MarkReservationsSentToPhc(IReadOnlyList<Guid> reservationIds);
    }
}

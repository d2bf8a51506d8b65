/*
 * Approves task management movements once they pass a configured age, at most once per calendar
 * day. It reloads parameters, fetches movements using a cutoff of today minus the configured days,
 * then loads each one by its idMoviments Guid and saves it with Approved set.
 */
using System;
using System.Data;
using track.domain.Entities;

namespace time.track
{
    partial class timetrackService
    {
        private void CheckAutomaticalyAppovedTaskMovements()
        {
            // The stored time is set to the next midnight after each pass, so this block runs at
            // most once a day.
            if (lastApproveTaskManagementMovementsAfterXDays < DateTime.Now)
            {
                Logic.LoadParameters("", false);
                // Zero or less disables approval, yet the next-run time is still advanced.
                if (Logic.Parameters.ParametersDto.AutomaticallyApproveTaskManagementMovementsAfterXDays > 0)
                {
                    // With 7 days on 10 March, the cutoff is 3 March at midnight.
                    var taskManagementMovements = DbMethods.GetTaskManagementMovementsToApprove("", DateTime.Now.Date.AddDays(-Logic.Parameters.ParametersDto.AutomaticallyApproveTaskManagementMovementsAfterXDays));
                    if (taskManagementMovements != null && taskManagementMovements.Rows.Count > 0)
                    {
                        foreach (DataRow row in taskManagementMovements.Rows)
                        {
                            // Guid.Parse throws on a non-Guid value, skipping the reschedule below
                            // so the whole pass repeats on the next call.
                            var mov = Logic.CrudService.Get<MovementDto>(Guid.Parse(row["idMoviments"].ToString()));
                            if (mov != null)
                            {
                                mov.Approved = true;
                                Logic.CrudService.Update(mov);
                            }
                        }
                    }
                }

                lastApproveTaskManagementMovementsAfterXDays = DateTime.Now.AddDays(1).Date;
            }
        }
    }
}

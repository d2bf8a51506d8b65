/*
 * Checks SgmApi against mocked ICrudService and IMovementRepository and the HTTP server that
 * StandIns locates. Two task codes are registered there as work orders, one open and one closed,
 * and punches are recorded in memory. GetTasksToExport must produce two rows for the period, and
 * ExportTasks posts them. The test then checks which movements and tasks were updated from the
 * server's answer. The mocked Get calls return the same objects that Punch created, so any flag
 * SgmApi sets on them is seen by the asserts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Moq;
using track.application.Dtos.Aggregates;
using track.application.Interfaces;
using track.application.Models;
using track.domain;
using track.domain.Entities;
using track.infrastructure.integration;
using Xunit;

namespace Infrastructure.Tests
{
    /// <summary>
    /// The task times the service sends to SGM: start/stop pairs read from the movements, posted
    /// to the SGM stand-in, and marked from its answer.
    /// </summary>
    public class SgmExportTests
    {
        /// <summary>
        /// Every punch made by Punch. The mocked Get and GetAggregateList both read from this list.
        /// </summary>
        private readonly List<MovementAggregateDto> _movements = new List<MovementAggregateDto>();
        /// <summary>
        /// The employee on every punch. Its Number 7 is what the export must send as number and as
        /// employeeCode.
        /// </summary>
        private readonly EmployeeDto _employee = new EmployeeDto { Number = 7, Name = "Ana Silva" };
        /// <summary>
        /// One id for all punches, so the Top 1 lookup's EmployeeIds filter matches every one of
        /// them.
        /// </summary>
        private readonly Guid _idEmployee = Guid.NewGuid();

        /// <summary>
        /// Records a movement of the given type for the task code at date, which also serves as
        /// CreatedAt. It returns the movement so its flag can be checked later.
        /// </summary>
        private MovementAggregateDto Punch(string taskCode, Guid type, DateTime date)
        {
            var movement = new MovementAggregateDto
            {
                Employee = _employee,
                Movement = new MovementDto { IdMoviments = Guid.NewGuid(), IdEmployee = _idEmployee, Date = date, CreatedAt = date, WorkCode = taskCode, MovimentType = type }
            };
            _movements.Add(movement);
            return movement;
        }

        [Fact]
        public async Task Task_times_are_posted_and_marked_from_the_answer()
        {
            var random = new Random();
            // Codes are drawn at random from 100000 to 999998, because Random.Next excludes its
            // upper bound.
            var open = new TaskManagementDto { IdTaskManagement = Guid.NewGuid(), Code = random.Next(100000, 999999).ToString(), Name = "Pump repair" };
            var closed = new TaskManagementDto { IdTaskManagement = Guid.NewGuid(), Code = random.Next(100000, 999999).ToString(), Name = "Old job" };
            // Registers both codes as work orders on the server and marks the second closed. The
            // answer for that order is what marks the closed task further down.
            StandIns.Give("sgm", "_workorders", new[] { new { workOrderId = open.Code, closed = false }, new { workOrderId = closed.Code, closed = true } });

            var day = DateTime.Today;
            // The open task runs from 08:00 to 10:20, which is 140 minutes.
            var openStart = Punch(open.Code, AppIdentifiers.idMovimentsTypeTaskStart, day.AddHours(8));
            var openStop = Punch(open.Code, AppIdentifiers.idMovimentsTypeTaskStop, day.AddHours(10).AddMinutes(20));
            // The closed task starts at 11:00 and ends with an exit to exterior work at 12:00
            // rather than a task stop.
            var closedStart = Punch(closed.Code, AppIdentifiers.idMovimentsTypeTaskStart, day.AddHours(11));
            Punch(closed.Code, AppIdentifiers.idMovimentsTypeExitToExteriorWork, day.AddHours(12));

            var crud = new Mock<ICrudService>();
            // Both tasks are returned whatever filters are passed.
            crud.Setup(c => c.GetByFilters<TaskManagementDto>(It.IsAny<IEnumerable<CrudFilter>>())).Returns(new List<TaskManagementDto> { open, closed });
            // Looks the id up among the recorded punches and returns that same instance, or null
            // when no punch has the id.
            crud.Setup(c => c.Get<MovementDto>(It.IsAny<object>())).Returns((object id) => _movements.Select(m => m.Movement).FirstOrDefault(m => m.IdMoviments.Equals(id)));
            // Same lookup for the two tasks: a match by IdTaskManagement, otherwise null.
            crud.Setup(c => c.Get<TaskManagementDto>(It.IsAny<object>())).Returns((object id) => new[] { open, closed }.FirstOrDefault(t => t.IdTaskManagement.Equals(id)));
            var repository = new Mock<IMovementRepository>();
            // The latest movement of the task before the stop (Top 1, newest first), or all the
            // movements of the tasks in the period.
            repository.Setup(r => r.GetAggregateList(It.IsAny<MovementAggregateFilter>())).Returns((MovementAggregateFilter f) => f.Top == 1
                ? _movements.Where(m => f.WorkCodes.Contains(m.Movement.WorkCode) && f.EmployeeIds.Contains(m.Movement.IdEmployee) && m.Movement.Date >= f.StartDate && m.Movement.Date <= f.EndDate)
                    .OrderByDescending(m => m.Movement.Date).Take(1).ToList()
                : _movements.Where(m => f.WorkCodes.Contains(m.Movement.WorkCode) && m.Movement.Date >= f.StartDate && m.Movement.Date <= f.EndDate).ToList());
            // SgmApi takes its services from this context, which hands back the two mocks.
            var logic = new Mock<ILogicContext>();
            logic.Setup(l => l.CrudService).Returns(crud.Object);
            logic.Setup(l => l.MovementRepository).Returns(repository.Object);
            // The sgm path under the HR server's base URL, ending in a slash.
            var api = new SgmApi(logic.Object, StandIns.HrUrl("sgm"));

            // The first argument is null, and the period runs from the start of today to the start
            // of tomorrow.
            var table = api.GetTasksToExport(null, day, day.AddDays(1));
            Assert.Equal(2, table.Rows.Count);
            // 140 minutes / 60 = 2.333 hours, shown as 2.33.
            Assert.Equal(2.33m, table.Rows[0]["duration"]);
            // number is the employee's Number as text.
            Assert.Equal("7", table.Rows[0]["number"]);

            // The returned message is checked below for the closed-order text.
            string message = await api.ExportTasks(table);

            // The server must have recorded a posting for the open order with employee code 7 and
            // the day formatted as yyyy-MM-dd.
            Assert.Contains(StandIns.Received("sgm"), t => (string)t["workOrderId"] == open.Code && (string)t["employeeCode"] == "7" && (string)t["date"] == day.ToString("yyyy-MM-dd"));
            // Both punches of the open pair end up marked as sent. The closed task's start stays
            // unmarked, and the closed task itself is flagged as closed.
            Assert.True(openStart.Movement.SentToEticadata);
            Assert.True(openStop.Movement.SentToEticadata);
            Assert.False(open.ClosedOnSgm);
            Assert.False(closedStart.Movement.SentToEticadata);
            Assert.True(closed.ClosedOnSgm);
            Assert.Contains("Ordem de trabalho fechada", message);
            // Exactly two movement updates (the open start and stop) and one update of the closed
            // task.
            crud.Verify(c => c.Update(It.IsAny<MovementDto>()), Times.Exactly(2));
            crud.Verify(c => c.Update(closed), Times.Once);
        }
    }
}

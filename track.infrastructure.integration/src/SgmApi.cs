/*
 * Turns task time into SGM time entries and records what SGM answered. GetTasksToExport pairs each
 * stop or exterior-exit movement with its start and writes one DataTable row per pair. ExportTasks
 * posts those rows as one JSON array and matches each response item back to a row by that table's
 * column values, so the two methods must agree on the column names. A successful item marks both
 * movements SentToEticadata, and the onlyNotSent option then skips them on later runs. An "already
 * closed" item marks the task ClosedOnSgm, which removes it from the task query at the start of
 * GetTasksToExport.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using track.infrastructure.logging;
using track.application.Models;
using track.domain;
using track.domain.Entities;
using track.application.Interfaces;
using track.application.Dtos.Aggregates;


namespace track.infrastructure.integration
{
    /// <summary>
    /// Item shape of the SGM bulk time-entry response; property names match the JSON keys, so
    /// renaming them breaks deserialisation.
    /// </summary>
    public class SgmTask
    {
        /// <summary>
        /// Read as text and compared against the taskCode column when a response item is matched
        /// back to a row.
        /// </summary>
        public string workOrderId { get; set; }
        public string date { get; set; }
        public string duration { get; set; }
        /// <summary>
        /// Compared against the number column, which holds the employee Number of the start
        /// movement.
        /// </summary>
        public string employeeCode { get; set; }
        public SgmTaskResponse responseData { get; set; }
    }

    /// <summary>
    /// Outcome of one submitted entry; ExportTasks acts only on result "0" and on result "5" whose
    /// message mentions "fechada", and it logs the other results.
    /// </summary>
    public class SgmTaskResponse
    {
        public string result { get; set; }
        public string message { get; set; }
    }

    /// <summary>
    /// Both the movement and task reads and the writes made after an export go through the same
    /// logic context, so an export changes the data that the next GetTasksToExport reads.
    /// </summary>
    public class SgmApi
    {
        /// <summary>
        /// Supplies CrudService for task and movement records and MovementRepository for the
        /// time-window movement queries.
        /// </summary>
        private readonly ILogicContext _logic;
        /// <summary>
        /// Always ends with "/". Without it, relative request paths would replace the last segment
        /// of the base address instead of being appended to it.
        /// </summary>
        private readonly string _url;

        /// <summary>
        /// Created per instance and handed to the shared static client, so the client uses the
        /// handler of the most recently constructed instance.
        /// </summary>
        HttpMessageHandler handler = new HttpClientHandler();
        /// <summary>
        /// Static, so every SgmApi instance shares one client, and each constructor call replaces
        /// it; the last constructed base address wins for all instances.
        /// </summary>
        static HttpClient client;

        /// <summary>
        /// url must be a non-null absolute URI; a null value fails at EndsWith and a relative one
        /// fails when the Uri is built.
        /// </summary>
        public SgmApi(ILogicContext logic, string url)
        {
            _logic = logic;

            _url = url;
            if (!_url.EndsWith("/"))
            {
                _url += "/";
            }

            // TimeSpan(0, 1, 0) is one minute. A slower request is cancelled with an exception,
            // which ExportTasks catches and reports as a send error.
            client = new HttpClient(handler)
            {
                BaseAddress = new Uri(_url),
                Timeout = new TimeSpan(0, 1, 0)
            };

            // Header name is "ContentType", not "Content-Type"; the real content type is carried
            // by each StringContent.
            client.DefaultRequestHeaders.Add("ContentType", "application/json");
        }


        /// <summary>
        /// Builds one row per stop or exterior-exit movement that has a matching start of the same
        /// task by the same employee earlier within the preceding day. Duration is in hours rounded
        /// to two decimals, e.g. start 08:00, stop 10:20 gives 2.33.
        /// </summary>
        public DataTable GetTasksToExport(ArrayList selectedIdTaskManagement, DateTime startdate, DateTime endDate, bool byCreated = false, bool onlyNotSent = false)
        {
            // ExportTasks reads these columns back by name. Only duration is typed; the other
            // columns keep the default string type, so ids and codes are stored as text.
            var dt = new DataTable();
            dt.Columns.Add("id");
            dt.Columns.Add("idMovimentsEntry");
            dt.Columns.Add("idMovimentsExit");
            dt.Columns.Add("idTaskManagement");
            dt.Columns.Add("taskCode");
            dt.Columns.Add("taskName");
            dt.Columns.Add("date");
            dt.Columns.Add("duration", typeof(decimal));
            dt.Columns.Add("number");
            dt.Columns.Add("name");


            var filters = new List<CrudFilter>();
            // Tasks already closed on SGM, flagged to be ignored, or soft-deleted are never
            // exported.
            filters.Add(CrudFilter.Equal("ClosedOnSgm", 0));
            filters.Add(CrudFilter.Equal("IgnoreToSgm", 0));
            filters.Add(CrudFilter.IsNull("DeletedAt"));

            // Loaded once. It supplies the codes for the movement query and is also used to
            // resolve each movement back to its task.
            var tasksDto = _logic.CrudService.GetByFilters<TaskManagementDto>(filters.ToArray());
            // A null selection means every eligible task, fetched in one movement query; a
            // non-null selection exports only tasks whose id text it contains.
            if (selectedIdTaskManagement == null)
            {
                // If two eligible tasks share a code, every movement with that code resolves to
                // the first of them in tasksDto.
                var codesTask = tasksDto.Select(x => x.Code).ToList();

                // With no eligible tasks, no movement query runs and the table is returned empty.
                if (codesTask.Any())
                {
                    // Only tasks closed
                    var filter = new MovementAggregateFilter
                    {
                        StartDate = byCreated ? null : startdate,
                        EndDate = byCreated ? null : endDate,
                        CreatedAtStart = byCreated ? startdate : null,
                        WorkCodes = codesTask,
                        Order = "ASC"
                    };

                    // With byCreated the repository gets only the lower creation bound, and the
                    // upper bound endDate is applied in memory below. Otherwise the movement Date
                    // window startdate to endDate goes to the repository.
                    var movements = _logic.MovementRepository.GetAggregateList(filter);
                    // Only stop and exterior-exit movements end a pair; start movements are looked
                    // up separately for each end.
                    var all = movements.Where(m => m.Movement.MovimentType == AppIdentifiers.idMovimentsTypeTaskStop || m.Movement.MovimentType == AppIdentifiers.idMovimentsTypeExitToExteriorWork)
                                         .Where(m => onlyNotSent == false || m.Movement.SentToEticadata == false);

                    if (byCreated)
                        all = all.Where(m => m.Movement.CreatedAt <= endDate);

                    // Materialised once, so the repository result is not enumerated again by Any
                    // and by the loop.
                    var filteredMovements = all.ToList();

                    if (filteredMovements.Any())
                    {
                        foreach (var end in filteredMovements)
                        {
                            string taskCode = end.Movement.WorkCode;
                            // Movements whose code matches no eligible task are skipped.
                            var task = tasksDto.FirstOrDefault(t => t.Code == taskCode);
                            if (task != null)
                            {
                                // Stored as Guid text so that ExportTasks can parse it back when
                                // SGM reports the task as closed.
                                string taskidtaskmanagement = task.IdTaskManagement.ToString();
                                string taskname = task.Name;
                                var timeToAdd = new TimeSpan(0, 0, 0);

                                var moviEnd = end.Movement.Date;
                                var idEmployee = end.Movement.IdEmployee;
                                var idMovEnd = end.Movement.IdMoviments.ToString();

                                // Looks back at most one day and up to one second before the stop
                                // for the latest movement of this task; only if that movement is a
                                // start is the pair counted, so a stop preceded by another stop
                                // yields nothing.
                                var start = new MovementAggregateFilter
                                {
                                    EmployeeIds = new List<Guid> { idEmployee },
                                    StartDate = moviEnd.AddDays(-1),
                                    EndDate = moviEnd.AddSeconds(-1),
                                    WorkCodes = new List<string> { taskCode },
                                    Order = "DESC",
                                    Top = 1
                                };
                                // One extra repository query runs for each end movement, so a run
                                // makes one call plus one per stop or exterior exit.
                                var begins = _logic.MovementRepository.GetAggregateList(start);

                                var begin = begins.FirstOrDefault();
                                if (begin != null &&
                                    begin.Movement.WorkCode == taskCode &&
                                    begin.Movement.MovimentType == AppIdentifiers.idMovimentsTypeTaskStart)
                                {
                                    // The row's date is taken from the stop, so a pair that spans
                                    // midnight is booked on the later day. For example, 23:30 to
                                    // 01:15 gives 1.75 hours on the stop's date.
                                    var moviBegin = begin.Movement.Date;
                                    var idMovBegin = begin.Movement.IdMoviments.ToString();

                                    // A start earlier than one day before the stop falls outside
                                    // the lookup window, so a 26-hour span produces no row at all.
                                    timeToAdd = timeToAdd.Add(moviEnd - moviBegin);

                                    // Zero or negative spans are dropped.
                                    if (timeToAdd.TotalMinutes > 0)
                                    {
                                        // The id column is a fresh Guid only to make rows unique;
                                        // the response is matched on other columns.
                                        dt.Rows.Add(Guid.NewGuid().ToString(),
                                                    idMovBegin,
                                                    idMovEnd,
                                                    taskidtaskmanagement,
                                                    taskCode,
                                                    taskname,
                                                    moviEnd.ToString("yyyy-MM-dd"),
                                                    decimal.Round(Convert.ToDecimal(timeToAdd.TotalHours), 2),
                                                    begin.Employee.Number,
                                                    begin.Employee.Name);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Only valid tasks
                foreach (var task in tasksDto)
                {
                    // ArrayList.Contains compares with Equals, so the list must hold strings in
                    // the Guid.ToString() form. Boxed Guid values in the list never match.
                    if (selectedIdTaskManagement == null || selectedIdTaskManagement.Contains(task.IdTaskManagement.ToString()))
                    {
                        string taskidtaskmanagement = task.IdTaskManagement.ToString();
                        string taskCode = task.Code;
                        string taskname = task.Name;
                        // Only tasks closed
                        var filter = new MovementAggregateFilter
                        {
                            StartDate = byCreated ? null : startdate,
                            EndDate = byCreated ? null : endDate,
                            CreatedAtStart = byCreated ? startdate : null,
                            WorkCodes = new List<string>() { taskCode },
                            Order = "ASC"
                        };

                        // Queries movements one task at a time. The calls therefore grow with the
                        // number of selected tasks, plus one start lookup per end movement.
                        var movements = _logic.MovementRepository.GetAggregateList(filter);
                        // Applies the same type, not-sent and creation-date rules as the
                        // unselected branch, in a single in-memory Where.
                        var filteredMovements = movements.Where(m => (m.Movement.MovimentType == AppIdentifiers.idMovimentsTypeTaskStop || m.Movement.MovimentType == AppIdentifiers.idMovimentsTypeExitToExteriorWork)
                                                                    && (onlyNotSent == false || m.Movement.SentToEticadata == false)
                                                                    && (!byCreated || m.Movement.CreatedAt <= endDate)).ToList();
                        if (filteredMovements.Any())
                        {
                            foreach (var end in filteredMovements)
                            {
                                var timeToAdd = new TimeSpan(0, 0, 0);

                                var moviEnd = end.Movement.Date;
                                var idEmployee = end.Movement.IdEmployee;
                                var idMovEnd = end.Movement.IdMoviments.ToString();

                                var start = new MovementAggregateFilter
                                {
                                    EmployeeIds = new List<Guid> { idEmployee },
                                    StartDate = moviEnd.AddDays(-1),
                                    EndDate = moviEnd.AddSeconds(-1),
                                    WorkCodes = new List<string> { taskCode },
                                    Order = "DESC",
                                    Top = 1
                                };
                                // Same one-row, newest-first start lookup as in the unselected
                                // branch, limited to this task's code and this employee.
                                var begins = _logic.MovementRepository.GetAggregateList(start);

                                var begin = begins.FirstOrDefault();
                                if (begin != null &&
                                    begin.Movement.WorkCode == taskCode &&
                                    begin.Movement.MovimentType == AppIdentifiers.idMovimentsTypeTaskStart)
                                {
                                    var moviBegin = begin.Movement.Date;
                                    var idMovBegin = begin.Movement.IdMoviments.ToString();

                                    timeToAdd = timeToAdd.Add(moviEnd - moviBegin);

                                    if (timeToAdd.TotalMinutes > 0)
                                    {
                                        dt.Rows.Add(Guid.NewGuid().ToString(),
                                                    idMovBegin,
                                                    idMovEnd,
                                                    taskidtaskmanagement,
                                                    taskCode,
                                                    taskname,
                                                    moviEnd.ToString("yyyy-MM-dd"),
                                                    decimal.Round(Convert.ToDecimal(timeToAdd.TotalHours), 2),
                                                    begin.Employee.Number,
                                                    begin.Employee.Name);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The table is empty if nothing qualified; ExportTasks still posts such a table, as
            // the array "[]".
            return dt;
        }


        /// <summary>
        /// Completes at once with true and sends no request to the SGM address.
        /// </summary>
        public Task<bool> TestConnectionAsync()
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// Posts all rows as one JSON array and marks results per item; returns a readable summary,
        /// or an error text if anything throws, partial updates made before the error are kept.
        /// </summary>
        public async Task<string> ExportTasks(DataTable dt)
        {
            // Collects one line per matched response item, separated by "\n". On failure, the
            // error text is added after any lines built before the exception.
            string message = "";
            try
            {
                AppLog.Log.Debug(string.Format("number tasks to export SGM: {0}", dt.Rows.Count));

                // Built by concatenation: each item after the first is preceded by a comma, so two
                // rows give "[{...},{...}]".
                string json = "[";
                foreach (DataRow dr in dt.Rows)
                {
                    if (json.Length > 1) json += ",";
                    // workOrderId is written without quotes, so the task code must be a valid JSON
                    // number; other values are inserted without escaping.
                    json += string.Format("{{ \"workOrderId\": {0},\"date\": \"{1}\",\"duration\": \"{2}\",\"employeeCode\": \"{3}\"}}",
                                    dr["taskCode"], dr["date"], dr["duration"], dr["number"]);
                }
                json += "]";

                AppLog.Log.Debug("json: " + json);

                var httpContent = new StringContent(json, Encoding.UTF8, "application/json");

                // The status code is not checked. A response body that does not parse as a list of
                // items throws during deserialisation and ends in the catch below.
                HttpResponseMessage rawMessage = await client.PostAsync("api/WorkOrderEmployeeTimes/Multiple", httpContent).ConfigureAwait(false);

                var s = await rawMessage.Content.ReadAsStringAsync().ConfigureAwait(false);

                List<SgmTask> tasks = JsonConvert.DeserializeObject<List<SgmTask>>(s);
                foreach (var task in tasks)
                {
                    // Maps each response item back to a row by code, date, employee and duration;
                    // duration must come back in the same text form as sent, and the date is
                    // compared only up to the "T".
                    DataRow[] drs = dt.Select("taskCode = '" + task.workOrderId + "' AND date = '" + task.date.Split('T')[0] + "' AND number = '" + task.employeeCode + "' AND duration = '" + task.duration + "'");
                    // When several rows match the same item, only the first row's ids receive the
                    // writes below.
                    if(drs.Length > 0)
                    {
                        // The line shown to the user carries SGM's own message text, not a local
                        // translation of the result code.
                        message += "Resultado da tarefa " + task.workOrderId + ", funcionário " + task.employeeCode + ", na data " + task.date.Split('T')[0] + ": " + task.responseData.message +"\n";
                        AppLog.Log.Debug("taskCode '" + task.workOrderId + "', date '" + task.date + "', number '" + task.employeeCode + "', result: " + task.responseData.result + ", message: " + task.responseData.message);
                        // ALL DONE
                        if(task.responseData.result == "0")
                        {
                            Guid idMovEntry;
                            // TryParse guards against a non-Guid value in the id columns; a failed
                            // parse simply skips that update.
                            if (Guid.TryParse(drs[0]["idMovimentsEntry"].ToString(), out idMovEntry))
                            {
                                var movEntry = _logic.CrudService.Get<MovementDto>(idMovEntry);
                                if (movEntry != null)
                                {
                                    movEntry.SentToEticadata = true;
                                    _logic.CrudService.Update(movEntry);
                                }
                            }

                            Guid idMovExit;
                            if (Guid.TryParse(drs[0]["idMovimentsExit"].ToString(), out idMovExit))
                            {
                                var movExit = _logic.CrudService.Get<MovementDto>(idMovExit);
                                if (movExit != null)
                                {
                                    movExit.SentToEticadata = true;
                                    _logic.CrudService.Update(movExit);
                                }
                            }
                        }
                        // ALREADY DONE
                        else if (task.responseData.result == "5" && task.responseData.message.ToLower().Contains("fechada"))
                        {
                            Guid idTask;
                            if (Guid.TryParse(drs[0]["idTaskManagement"].ToString(), out idTask))
                            {
                                var taskDto = _logic.CrudService.Get<TaskManagementDto>(idTask);
                                if (taskDto != null)
                                {
                                    taskDto.ClosedOnSgm = true;
                                    _logic.CrudService.Update(taskDto);
                                }
                            }
                        }
                        
                    }
                    else
                    {
                        // Unmatched items are only logged and add nothing to the returned message.
                        AppLog.Log.Debug("taskCode '" + task.workOrderId + "' not found");
                    }
                }
            }
            catch (Exception e)
            {
                // The full exception goes to the log, while the caller only gets a fixed error
                // text appended to the message.
                AppLog.Log.Error("Error export task: " + e.Message, e);
                message += "Erro ao enviar tarefa para a API!";
            }
            return message;
        }
    }
}

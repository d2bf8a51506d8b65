/*
 * Synchronises local task, movement and employee records with a remote document API over
 * cookie-authenticated REST calls, all inside CheckImportEticadata. Each call runs up to three
 * passes, chosen by which URL and credential settings are non-empty. The first pass imports
 * work-order tasks and their phases, switches their active flag from the remote suspended flag,
 * and posts state changes and finish requests back. The second pass runs only when the first
 * pass's settings are incomplete: it imports projects and their lines as parent and child tasks
 * and exports paired start/stop movements as time entries. The third pass imports employees at
 * most every two hours. All passes share the cached cookie list, lastEticadataLogin (a session is
 * rebuilt when it is older than nine minutes) and lastEticadataUpdate, the cut-off that change
 * queries use on the next run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.ServiceProcess;
using System.Timers;
using DevExpress.XtraReports.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using RestSharp.Authenticators;
using track.application.Helpers;
using track.application.Logic;
using track.application.Models;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using timetrackService.Models;
using Timer = System.Timers.Timer;

namespace time.track
{
    partial class timetrackService
    {
        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted literal in a
        /// DataTable.Select filter, and turns null into an empty string so the filter compares with
        /// an empty value instead of failing. For example O'Brien becomes O''Brien, which the
        /// filter parser reads back as O'Brien.
        /// </summary>
        private static string FilterLiteral(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// Declared async void, so whoever calls it cannot await it or see its exceptions; every
        /// failure is caught by the outer try and logged. The shared fields (cookies, login time,
        /// import times, the update cut-off) are read and written across awaits, so they keep their
        /// values from one call to the next.
        /// </summary>
        private async void CheckImportEticadata()
        {
            try
            {
                // Guard for the work-order pass: all fifteen settings must be non-empty. The
                // project pass below is an else-if, so it runs only when at least one of these is
                // missing, and the two passes never run in the same call.
                if (!string.IsNullOrEmpty(URLLogin) &&
                    !string.IsNullOrEmpty(URLOpenCompany) &&
                    !string.IsNullOrEmpty(URLGetTasks) &&
                    !string.IsNullOrEmpty(URLGetTasksByID) &&
                    !string.IsNullOrEmpty(URLUpdateState) &&
                    !string.IsNullOrEmpty(URLFinish) &&
                    !string.IsNullOrEmpty(EticadataLogin) &&
                    !string.IsNullOrEmpty(EticadataPassword) &&
                    !string.IsNullOrEmpty(EticadataLanguage) &&
                    !string.IsNullOrEmpty(EticadataServer) &&
                    !string.IsNullOrEmpty(EticadataSystem) &&
                    !string.IsNullOrEmpty(EticadataCompany) &&
                    !string.IsNullOrEmpty(EticadataExercise) &&
                    !string.IsNullOrEmpty(EticadataSection) &&
                    !string.IsNullOrEmpty(URLLogout))
                {

                    // Logs the cut-off from the previous run, which the change queries further
                    // down use. The ClientId prefix appears only in cloud mode, as in every log
                    // line of this method.
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " eticadata process: " + lastEticadataUpdate);

                    // Runs the cleanup once per calendar day. After a run, lastUpdateTaskDisable
                    // moves to the same time tomorrow, but only its Date part is compared, so the
                    // next cleanup may happen at any hour of the following day.
                    if (lastUpdateTaskDisable.Date <= DateTime.Now.Date)
                    {
                        // Deactivates local tasks created before now minus the configured number
                        // of months. The same month count is used below to skip old remote tasks,
                        // so the import does not bring back what this step retires.
                        DbMethods.UpdateTaskManagementActiveByCreatedAt(false, DateTime.Now.AddMonths(-Logic.Parameters.ParametersDto.NumberOfMonthsToKeepInEticadataTasksIntegration));                        
                        lastUpdateTaskDisable = DateTime.Now.AddDays(1);
                    }

                    // These request variables are reused for every call in this pass, and each
                    // request is built afresh before use.
                    RestClient restClient;
                    RestRequest restRequest;
                    RestResponse restResponse;
                    dynamic response;
                    // Rebuilds the session when no cookies are cached or the last login is more
                    // than nine minutes old. With a login at 10:00, a call at 10:08 reuses the
                    // cookies and a call at 10:09:30 logs in again.
                    if (cookies == null || lastEticadataLogin.AddMinutes(9) < DateTime.Now)
                    {
                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " need to do login in eticadata");

                        // Drops the cached session before a new login so that the cookies from the
                        // new login replace it entirely.
                        cookies = null;
                        if (cookies != null)
                        {
                            AppLog.Log.Debug((UseCloud ? ClientId : "") + " need to do logout from eticadata");

                            var logoutOptions = new RestClientOptions(URLLogout) { FollowRedirects = false };
                            restClient = new RestClient(logoutOptions);
                            restRequest = new RestRequest { Method = Method.Post };
                            restRequest.AddHeader("Content-Type", "application/json; charset=UTF-8");
                            foreach (var cookie in cookies)
                                restRequest.AddCookie(cookie.Name, cookie.Value, "/", cookie.Domain);

                            restRequest.AddJsonBody(new
                            {
                                user = EticadataLogin
                            });

                            restResponse = await restClient.ExecuteAsync(restRequest);
                        }

                        // Redirects are not followed, so the reply and cookies read afterwards
                        // come from the login endpoint itself and not from a page it redirects to.
                        var loginOptions = new RestClientOptions(URLLogin) { FollowRedirects = false };
                        restClient = new RestClient(loginOptions);
                        restRequest = new RestRequest { Method = Method.Post };
                        restRequest.AddHeader("Content-Type", "application/json; charset=UTF-8");
                        restRequest.AddJsonBody(new
                        {
                            user = EticadataLogin,
                            userkey = EticadataPassword,
                            language = EticadataLanguage,
                            server = EticadataServer,
                            system = EticadataSystem,
                        });

                        restResponse = await restClient.ExecuteAsync(restRequest);
                        // The timestamp is taken after the login reply arrives and starts the
                        // nine-minute window checked above.
                        lastEticadataLogin = DateTime.Now;
                        // JObject.Parse throws when the body is not a JSON object, for example on
                        // an empty or HTML reply, and that ends the whole call in the catch block.
                        response = JObject.Parse(restResponse.Content);

                        // The login reply's cookies become the session. They are replayed on every
                        // later request in this call and in later calls until the next login.
                        cookies = restResponse.Cookies.Cast<Cookie>().ToList();

                        // Opening the company selects the section, exercise and number for the
                        // session. It has to follow the login because it carries the fresh
                        // cookies, and the task list below is requested within that session.
                        var openCompanyOptions = new RestClientOptions(URLOpenCompany) { FollowRedirects = false };
                        restClient = new RestClient(openCompanyOptions);
                        restRequest = new RestRequest { Method = Method.Post };
                        restRequest.AddHeader("Content-Type", "application/json; charset=UTF-8");
                        foreach (var cookie in cookies)
                            restRequest.AddCookie(cookie.Name, cookie.Value, "/", cookie.Domain);

                        restRequest.AddJsonBody(new
                        {
                            salvaTesteAcesso = "true",
                            Privado = "false",
                            strCodSeccao = EticadataCompany,
                            strCodExercicio = EticadataExercise,
                            intNumero = EticadataSection
                        });

                        restResponse = await restClient.ExecuteAsync(restRequest);
                        response = JObject.Parse(restResponse.Content);
                    }

                    // Fetches the remote task list as a GET that carries only the session cookies.
                    var getTasksOptions = new RestClientOptions(URLGetTasks) { FollowRedirects = false };
                    restClient = new RestClient(getTasksOptions);
                    restRequest = new RestRequest { Method = Method.Get };
                    foreach (var cookie in cookies)
                        restRequest.AddCookie(cookie.Name, cookie.Value, "/", cookie.Domain);

                    restResponse = await restClient.ExecuteAsync(restRequest);
                    // Each element is deserialised as dynamic and then parsed again into a JObject
                    // below, so fields can be read by name.
                    var tasks = JsonConvert.DeserializeObject<List<dynamic>>(restResponse.Content);

                    foreach (var taskObj in tasks)
                    {
                        // Through dynamic access on the JObject, each field reads as a JSON token,
                        // and the string assignments below convert it to text.
                        response = JObject.Parse(taskObj.ToString());

                        // These four fields form the document key that is matched against local
                        // tasks and stored with a new task.
                        string codSeccao = response.strCodSeccao;
                        string codExercicio = response.strCodExercicio;
                        string numDoc = response.strNumero;
                        string tipoDoc = response.strAbrevTpDoc;

                        // The origin-document fields are stored with a new task and sent back
                        // later as the *_encomenda fields in state updates and finish requests.
                        string codSeccaoEncomenda = response.strOriCodSeccao;
                        string codExercicioEncomenda = response.strOriCodExercicio;
                        string numDocEncomenda = response.intOriNumero;
                        string tipoDocEncomenda = response.strOriAbrevTpDoc;
                        string observations = response.strObs;

                        // An empty CA_suspenso value counts as not suspended; any other value goes
                        // through Convert.ToBoolean.
                        bool CA_suspenso = response.CA_suspenso.ToString() != "" ? Convert.ToBoolean(response.CA_suspenso) : false;

                        DateTime dtmAbertura = Convert.ToDateTime(response.dtmAbertura);
                        string codCliente = response.codCliente;
                        string nomeCliente = response.nomeCliente;

                        // Skips remote tasks opened before the retention cut-off. With a setting
                        // of 3 months, a task opened four months ago is ignored and one opened two
                        // months ago is processed.
                        if (dtmAbertura < DateTime.Now.AddMonths(-Logic.Parameters.ParametersDto.NumberOfMonthsToKeepInEticadataTasksIntegration))
                        {
                            continue;
                        }

                        // The local task list is reloaded for every remote task. A task inserted
                        // for an earlier element is therefore found by the key lookup and counted
                        // in the next code number.
                        DataTable dtTask = DbMethods.getAllTaskManagement("", true, AppIdentifiers.idUsers.ToString(), true, false, false);

                        // Task codes start at 100 when no local task exists. Otherwise the next
                        // code is the code of the most recently created task plus one, so if the
                        // newest task has code 245 the new one gets 246. The code column must hold
                        // an integer or Convert.ToInt32 throws.
                        int taskNumber = 100;
                        if (dtTask != null && dtTask.Rows.Count > 0)
                        {
                            DataTable dtTaskOrder = DataTableHelper.OrderDataTable(dtTask, "createdAt DESC");
                            if (dtTaskOrder != null && dtTaskOrder.Rows.Count > 0)
                            {
                                taskNumber = Convert.ToInt32(dtTaskOrder.Rows[0]["code"]) + 1;
                            }
                        }

                        // Searches for a local task with the same four-part key. No match means a
                        // new task is created; a match means only its active flag may change.
                        DataRow[] drTasks = dtTask.Select("codSeccao = '" + FilterLiteral(codSeccao) + "' AND codExercicio = '" + FilterLiteral(codExercicio) + "' AND numDoc = '" + FilterLiteral(numDoc) + "' AND tipoDoc = '" + FilterLiteral(tipoDoc) + "'");
                        if (drTasks.Length == 0)
                        {
                            AppLog.Log.Debug((UseCloud ? ClientId : "") + " new task, codSeccao: " + codSeccao + ", codExercicio: " + codExercicio + ", numDoc: " + numDoc + ", tipoDoc: " + tipoDoc);
                            // At least one unit must exist because the new task takes the first
                            // unit's id. When there are none, a "Default" unit is added and the
                            // table is read again.
                            DataTable dtTaskManagementUnits = DbMethods.getAllTaskManagementUnits();
                            if (dtTaskManagementUnits == null || dtTaskManagementUnits.Rows.Count == 0)
                            {
                                DbMethods.addTaskManagementUnits("Default");
                                dtTaskManagementUnits = DbMethods.getAllTaskManagementUnits();
                            }

                            // The name is the exercise code plus the client name with apostrophes
                            // removed. When the client name is null, the name is the key joined
                            // with semicolons, for example S1, FO, EX and 7 give S1;FO;EX;7.
                            string taskName = nomeCliente != null ? codExercicio + " - " + nomeCliente.Replace("'", "") : codSeccao + ";" + tipoDoc + ";" + codExercicio + ";" + numDoc;
                            // Passing "-1" as the id asks for an insert. The code and sector steps
                            // below treat a returned "-1" as no task created.
                            string id = DbMethods.AddOrUpdateTaskManagement("-1",  //intIdTaskManagement
                                                                            taskNumber.ToString(),      //intCode
                                                                            taskName,                   //strDescriptionShort
                                                                            AppIdentifiers.idTaskManagementProfileTask.ToString(),     //idTaskManagementProfile
                                                                            1,                        //idTaskState
                                                                            "",    //idCostCenter
                                                                            "",     //idEmployees
                                                                            "",     //idZones
                                                                            dtTaskManagementUnits.Rows[0]["idTaskManagementUnits"].ToString(),    //idTaskManagementUnits
                                                                            0,   //intQuantity
                                                                            0,    //intPrintedLabels
                                                                            0,    //intCompletedPackages
                                                                            0,    //comissionValue
                                                                            AppIdentifiers.idCostCenter.ToString(),     //idCostCenter
                                                                            "",   //strInternalCodAllocation
                                                                            (observations ?? "").Replace("'", ""),   //strObservations
                                                                            DateTime.Now.Date,  //dtmExpectedFinished
                                                                            "",                 //idTaskManagementRelationship
                                                                            "",                 //strLocationMap
                                                                            null,               //bytLocationImage
                                                                            "",                 //strWorkDirectorObservations
                                                                            "",                 //strWorkDirectorObservationsHtml
                                                                            codSeccao,
                                                                            codExercicio,
                                                                            numDoc,
                                                                            tipoDoc,
                                                                            codSeccaoEncomenda,
                                                                            codExercicioEncomenda,
                                                                            numDocEncomenda,
                                                                            tipoDocEncomenda,
                                                                            false        //bUpdateDetailedLines
                                                                           );
                            // Phase sectors are linked only when the task was created.
                            if (id != "-1")
                            {
                                // All sectors are loaded once per new task. A sector's number
                                // column is matched against the remote phase flags CA_fase1 to
                                // CA_fase10.
                                DataTable dtSectors = DbMethods.GetSectors("", -1);

                                for (int phaseNumber = 1; phaseNumber <= 10; phaseNumber++)
                                {
                                    // Reads the remote flag for this phase by building its
                                    // property name, so phase 4 reads CA_fase4.
                                    bool phaseActive = Convert.ToBoolean(response[$"CA_fase{phaseNumber}"]);

                                    if (phaseActive)
                                    {
                                        // An active phase with no local sector of the same number
                                        // is skipped without linking anything.
                                        DataRow[] dr = dtSectors.Select($"number = {phaseNumber}");
                                        if (dr.Length > 0)
                                        {
                                            // A phase starts available unless one of the sectors
                                            // it depends on is also an active phase of this task.
                                            // For example, if sector 3 depends on the sector
                                            // numbered 1 and CA_fase1 is true, sector 3 is linked
                                            // as not available.
                                            bool isAvailable = true;
                                            DataTable dtSectorsDependent = DbMethods.GetSectorsDependent(dr[0]["idSectors"].ToString());
                                            foreach (DataRow d in dtSectorsDependent.Rows)
                                            {
                                                // Each dependency row names its main sector by id,
                                                // and the sector table gives that sector's number,
                                                // which points to the matching CA_fase flag.
                                                DataRow[] dr2 = dtSectors.Select($"idSectors = '{d["idSectorsMain"]}'");
                                                if (dr2.Length > 0)
                                                {
                                                    int number = Convert.ToInt32(dr2[0]["number"]);
                                                    if (Convert.ToBoolean(response[$"CA_fase{number}"]))
                                                    {
                                                        isAvailable = false;
                                                    }
                                                }
                                            }

                                            // Links the sector to the task with the phase number
                                            // as its position, not done, and with the availability
                                            // found above.
                                            DbMethods.AddTaskManagementSectors(id, dr[0]["idSectors"].ToString(), phaseNumber, false, isAvailable);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // For a task that already exists, a remote suspension deactivates it
                            // locally if it is still active.
                            if (CA_suspenso && Convert.ToBoolean(drTasks[0]["active"]))
                            {
                                DbMethods.UpdateTaskManagementActive(drTasks[0]["idTaskManagement"].ToString(), false);
                            }
                            else if (!CA_suspenso && !Convert.ToBoolean(drTasks[0]["active"]) && !Convert.ToBoolean(drTasks[0]["sendedEticadata"]))
                            {
                                DbMethods.UpdateTaskManagementActive(drTasks[0]["idTaskManagement"].ToString(), true);
                            }
                        }

                    }

                    // A second task list, loaded with different flags, is walked next to send
                    // state changes and finish requests for each task.
                    DataTable dtTaskNotSended = DbMethods.getAllTaskManagement("", false, AppIdentifiers.idUsers.ToString(), false, false, false);
                    foreach (DataRow drTaskNotSended in dtTaskNotSended.Rows)
                    {
                        // Only movements after the previous run's cut-off count. If the task has
                        // any, the codeEticadata of the first row returned is posted as the task's
                        // new state.
                        DataTable dtTaskManagementEmployeesOrMachinesMovements = DbMethods.GetLastTaskManagementEmployeesOrMachinesMovements(drTaskNotSended["idTaskManagement"].ToString(), lastEticadataUpdate);
                        if (dtTaskManagementEmployeesOrMachinesMovements != null && dtTaskManagementEmployeesOrMachinesMovements.Rows.Count > 0)
                        {
                            var updateStateOptions = new RestClientOptions(URLUpdateState) { FollowRedirects = false };
                            restClient = new RestClient(updateStateOptions);
                            restRequest = new RestRequest { Method = Method.Post };
                            restRequest.AddHeader("Content-Type", "application/json; charset=UTF-8");
                            foreach (var cookie in cookies)
                                restRequest.AddCookie(cookie.Name, cookie.Value, "/", cookie.Domain);

                            // The body repeats the eight key fields stored on the task, the state
                            // code and reabertura set to true.
                            restRequest.AddJsonBody(new
                            {
                                codSeccao = drTaskNotSended["codSeccao"].ToString(),
                                codExercicio = drTaskNotSended["codExercicio"].ToString(),
                                numDoc = drTaskNotSended["numDoc"].ToString(),
                                tipoDoc = drTaskNotSended["tipoDoc"].ToString(),
                                codSeccao_encomenda = drTaskNotSended["codSeccao_encomenda"].ToString(),
                                codExercicio_encomenda = drTaskNotSended["codExercicio_encomenda"].ToString(),
                                numDoc_encomenda = drTaskNotSended["numDoc_encomenda"].ToString(),
                                tipoDoc_encomenda = drTaskNotSended["tipoDoc_encomenda"].ToString(),
                                reabertura = true,
                                CA_estado = dtTaskManagementEmployeesOrMachinesMovements.Rows[0]["codeEticadata"].ToString()
                            });

                            restResponse = await restClient.ExecuteAsync(restRequest);
                            // The reply is parsed only so it can be logged. A body that is not
                            // JSON throws here and ends the call.
                            response = JObject.Parse(restResponse.Content);

                            AppLog.Log.Debug(string.Format("{0} response update: {1}", (UseCloud ? ClientId : ""), response));
                        }

                        // A finish request is built only for a sector row that is both done and
                        // marked as the last sector. If a task has several such rows, each one
                        // sends its own request with its own state code.
                        DataTable dtTaskManagementSectors = DbMethods.GetTaskManagementSectors(drTaskNotSended["idTaskManagement"].ToString());
                        foreach (DataRow drTaskManagementSectors in dtTaskManagementSectors.Rows)
                        {
                            if (Convert.ToBoolean(drTaskManagementSectors["done"]) && Convert.ToBoolean(drTaskManagementSectors["lastSector"]))
                            {
                                // The machine cost is taken from the first cell of the first row.
                                // A missing row or text that will not parse leaves it at 0.
                                double costMachines = 0;
                                DataTable dtMachineCost = DbMethods.GetTaskMachinesCost(drTaskNotSended["idTaskManagement"].ToString());
                                if (dtMachineCost != null && dtMachineCost.Rows.Count > 0)
                                {
                                    if (!Double.TryParse(dtMachineCost.Rows[0][0].ToString(), out costMachines))
                                    {
                                        costMachines = 0;
                                    }
                                }

                                int numDocFinish;
                                int numDocEncomendaFinish;
                                // Both document numbers must parse as integers because the finish
                                // payload holds them as ints. When they do not, the else branch
                                // marks the task as sent without calling the finish endpoint.
                                if (int.TryParse(drTaskNotSended["numDoc"].ToString(), out numDocFinish) &&
                                    int.TryParse(drTaskNotSended["numDoc_encomenda"].ToString(), out numDocEncomendaFinish))
                                {
                                    // "0.##" keeps at most two decimals, and the comma replace
                                    // turns a culture's decimal comma into a dot. For example 12.5
                                    // gives "12.5", 3 gives "3", and 7.456 gives "7.46".
                                    string machineCostFormatted = string.Format("{0:0.##}", costMachines).Replace(",", ".");

                                    // The state code in the finish payload comes from the
                                    // finishing sector row, not from the task's movements.
                                    FinalizarFolhaObra finalizarFolhaObra = new FinalizarFolhaObra()
                                    {
                                        codSeccao = drTaskNotSended["codSeccao"].ToString(),
                                        codExercicio = drTaskNotSended["codExercicio"].ToString(),
                                        numDoc = Convert.ToInt32(drTaskNotSended["numDoc"]),
                                        tipoDoc = drTaskNotSended["tipoDoc"].ToString(),
                                        codSeccao_encomenda = drTaskNotSended["codSeccao_encomenda"].ToString(),
                                        codExercicio_encomenda = drTaskNotSended["codExercicio_encomenda"].ToString(),
                                        numDoc_encomenda = Convert.ToInt32(drTaskNotSended["numDoc_encomenda"]),
                                        tipoDoc_encomenda = drTaskNotSended["tipoDoc_encomenda"].ToString(),
                                        CA_estado = drTaskManagementSectors["codeEticadata"].ToString(),
                                        custoMaquina = machineCostFormatted,
                                        linesMaoObra = new List<FinalizarFolhaObraLines>()
                                    };

                                    // One labour line is added for each employee row with a
                                    // positive number of minutes; rows with zero or negative
                                    // minutes are left out.
                                    DataTable dtEmployeesHours = DbMethods.GetTaskEmployeesHours(drTaskNotSended["idTaskManagement"].ToString());
                                    if (dtEmployeesHours != null)
                                    {
                                        foreach (DataRow drEmployeesHours in dtEmployeesHours.Rows)
                                        {
                                            double minutes = Convert.ToDouble(drEmployeesHours["minutes"]);
                                            if (minutes > 0)
                                            {
                                                string idEmployees = drEmployeesHours["idEmployees"].ToString();
                                                // The employee's cost for this task comes from the
                                                // first cell of its own query and falls back to 0
                                                // when it is missing or will not parse.
                                                DataTable dtEmployeeCost = DbMethods.GetTaskEmployeesCost(drTaskNotSended["idTaskManagement"].ToString(), idEmployees);
                                                
                                                double costEmployees = 0;
                                                if (dtEmployeeCost != null && dtEmployeeCost.Rows.Count > 0)
                                                {
                                                    if (!Double.TryParse(dtEmployeeCost.Rows[0][0].ToString(), out costEmployees))
                                                    {
                                                        costEmployees = 0;
                                                    }
                                                }

                                                // Minutes become hours with two decimals at most, so
                                                // 90 minutes gives "1.5" and 100 minutes gives
                                                // "1.67".
                                                string durationFormatted = string.Format("{0:0.##}", minutes / 60).Replace(",", ".");
                                                string employeeCostFormatted = string.Format("{0:0.##}", costEmployees).Replace(",", ".");
                                                
                                                finalizarFolhaObra.linesMaoObra.Add(new FinalizarFolhaObraLines()
                                                {
                                                    codFuncionario = drEmployeesHours["rhEmployeeNumber"].ToString(),
                                                    custoMaoObra = employeeCostFormatted,
                                                    quantidadeTempo = durationFormatted
                                                });
                                            }
                                        }
                                    }
                                    
                                    // Posts the finish payload with the session cookies,
                                    // serialised from the FinalizarFolhaObra object.
                                    var finishOptions = new RestClientOptions(URLFinish) { FollowRedirects = false };
                                    restClient = new RestClient(finishOptions);
                                    restRequest = new RestRequest { Method = Method.Post };
                                    restRequest.AddHeader("Content-Type", "application/json; charset=UTF-8");
                                    foreach (var cookie in cookies)
                                        restRequest.AddCookie(cookie.Name, cookie.Value, "/", cookie.Domain);

                                    restRequest.AddJsonBody(finalizarFolhaObra);

                                    restResponse = await restClient.ExecuteAsync(restRequest);
                                    response = JObject.Parse(restResponse.Content);
                                    
                                    AppLog.Log.Debug(string.Format("{0} response close: {1}", (UseCloud ? ClientId : ""), response));
                                    string responseString = response.ToString();
                                    // Success is found by searching the JObject's default indented
                                    // text, which writes a property as "name": value with a space
                                    // after the colon. Only a reply whose text contains "sucesso":
                                    // true marks the task as sent.
                                    if (responseString.Contains("\"sucesso\": true"))
                                    {
                                        DbMethods.UpdateTaskManagementSendedEticadata(drTaskNotSended["idTaskManagement"].ToString(), true);
                                    }
                                }
                                else
                                {
                                    // Tasks whose document numbers are not integers are marked as
                                    // sent at once, so this step does not try to finish them
                                    // again.
                                    DbMethods.UpdateTaskManagementSendedEticadata(drTaskNotSended["idTaskManagement"].ToString(), true);
                                }
                            }
                        }
                    }

                    // Tasks whose last sector changed since the previous cut-off each get a state
                    // update carrying the state code stored on that row.
                    DataTable dtTaskManagementUpdated = DbMethods.GetTaskManagementUpdatedInLastSector(lastEticadataUpdate);
                    if (dtTaskManagementUpdated != null && dtTaskManagementUpdated.Rows.Count > 0)
                    {
                        foreach (DataRow drTask in dtTaskManagementUpdated.Rows)
                        {
                            // Each update builds its own client and request with the session
                            // cookies, in the same form as the movement-based update above.
                            var updateStateOptions = new RestClientOptions(URLUpdateState) { FollowRedirects = false };
                            restClient = new RestClient(updateStateOptions);
                            restRequest = new RestRequest { Method = Method.Post };
                            restRequest.AddHeader("Content-Type", "application/json; charset=UTF-8");
                            foreach (var cookie in cookies)
                                restRequest.AddCookie(cookie.Name, cookie.Value, "/", cookie.Domain);

                            restRequest.AddJsonBody(new
                            {
                                codSeccao = drTask["codSeccao"].ToString(),
                                codExercicio = drTask["codExercicio"].ToString(),
                                numDoc = drTask["numDoc"].ToString(),
                                tipoDoc = drTask["tipoDoc"].ToString(),
                                codSeccao_encomenda = drTask["codSeccao_encomenda"].ToString(),
                                codExercicio_encomenda = drTask["codExercicio_encomenda"].ToString(),
                                numDoc_encomenda = drTask["numDoc_encomenda"].ToString(),
                                tipoDoc_encomenda = drTask["tipoDoc_encomenda"].ToString(),
                                reabertura = true,
                                CA_estado = drTask["codeEticadata"].ToString()
                            });

                            restResponse = await restClient.ExecuteAsync(restRequest);
                            // The reply is parsed only for the log line, so a body that is not
                            // JSON throws and ends the call.
                            response = JObject.Parse(restResponse.Content);

                            AppLog.Log.Debug(string.Format("{0} response update: {1}", (UseCloud ? ClientId : ""), response));
                        }
                    }

                    // The new cut-off is the current time with its seconds removed, so
                    // 10:15:42.500 becomes 10:15:00.500; the milliseconds stay. The next run's
                    // change queries use it.
                    lastEticadataUpdate = DateTime.Now;
                    lastEticadataUpdate = lastEticadataUpdate.AddSeconds(-lastEticadataUpdate.Second);
                }
                else if (!string.IsNullOrEmpty(URLLogin) &&
                    !string.IsNullOrEmpty(URLOpenCompany) &&
                    !string.IsNullOrEmpty(URLGop) &&
                    !string.IsNullOrEmpty(URLGopEmployees) &&
                    !string.IsNullOrEmpty(EticadataLogin) &&
                    !string.IsNullOrEmpty(EticadataPassword) &&
                    !string.IsNullOrEmpty(EticadataLanguage) &&
                    !string.IsNullOrEmpty(EticadataServer) &&
                    !string.IsNullOrEmpty(EticadataSystem) &&
                    !string.IsNullOrEmpty(EticadataCompany) &&
                    !string.IsNullOrEmpty(EticadataExercise) &&
                    !string.IsNullOrEmpty(EticadataSection) &&
                    !string.IsNullOrEmpty(URLLogout))
                {
                    // Project pass: reached only when the work-order settings are incomplete and
                    // these thirteen settings are all set.
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " eticadata process: " + lastEticadataUpdate);

                    RestClient restClient;
                    RestRequest restRequest;
                    RestResponse restResponse;
                    // Same session rule as the work-order pass: log in again with no cached
                    // cookies or after nine minutes.
                    if (cookies == null || lastEticadataLogin.AddMinutes(9) < DateTime.Now)
                    {
                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " need to do login in eticadata");

                        // Drops the cached session before the new login.
                        cookies = null;
                        if (cookies != null)
                        {
                            AppLog.Log.Debug((UseCloud ? ClientId : "") + " need to do logout from eticadata");

                            var logoutOptions = new RestClientOptions(URLLogout) { FollowRedirects = false };
                            restClient = new RestClient(logoutOptions);
                            restRequest = new RestRequest { Method = Method.Post };
                            restRequest.AddHeader("Content-Type", "application/json; charset=UTF-8");
                            foreach (var cookie in cookies)
                                restRequest.AddCookie(cookie.Name, cookie.Value, "/", cookie.Domain);

                            restRequest.AddJsonBody(new
                            {
                                user = EticadataLogin
                            });

                            restResponse = await restClient.ExecuteAsync(restRequest);
                        }

                        // Logs in with the same credential body as the work-order pass. Redirects
                        // are not followed, so the cookies come from this endpoint's reply.
                        var loginOptions = new RestClientOptions(URLLogin) { FollowRedirects = false };
                        restClient = new RestClient(loginOptions);
                        restRequest = new RestRequest { Method = Method.Post };
                        restRequest.AddHeader("Content-Type", "application/json; charset=UTF-8");
                        restRequest.AddJsonBody(new
                        {
                            user = EticadataLogin,
                            userkey = EticadataPassword,
                            language = EticadataLanguage,
                            server = EticadataServer,
                            system = EticadataSystem,
                        });

                        restResponse = await restClient.ExecuteAsync(restRequest);
                        // Restarts the nine-minute window and replaces the session with the login
                        // reply's cookies.
                        lastEticadataLogin = DateTime.Now;
                        cookies = restResponse.Cookies.Cast<Cookie>().ToList();

                        // Selects the company for the new session. Its reply is not read here.
                        var openCompanyOptions = new RestClientOptions(URLOpenCompany) { FollowRedirects = false };
                        restClient = new RestClient(openCompanyOptions);
                        restRequest = new RestRequest { Method = Method.Post };
                        restRequest.AddHeader("Content-Type", "application/json; charset=UTF-8");
                        foreach (var cookie in cookies)
                            restRequest.AddCookie(cookie.Name, cookie.Value, "/", cookie.Domain);

                        restRequest.AddJsonBody(new
                        {
                            salvaTesteAcesso = "true",
                            Privado = "false",
                            strCodSeccao = EticadataCompany,
                            strCodExercicio = EticadataExercise,
                            intNumero = EticadataSection
                        });

                        restResponse = await restClient.ExecuteAsync(restRequest);
                    }

                    dynamic response;
                    // The project import runs at most every 30 minutes. The timestamp is set
                    // before any request, so a failed import also waits 30 minutes before the next
                    // attempt.
                    if (lastEticadataImport.AddMinutes(30) < DateTime.Now)
                    {
                        lastEticadataImport = DateTime.Now;

                        // Fetches the project list as a GET carrying the session cookies.
                        var gopOptions = new RestClientOptions(URLGop) { FollowRedirects = false };
                        restClient = new RestClient(gopOptions);
                        restRequest = new RestRequest { Method = Method.Get };
                        foreach (var cookie in cookies)
                            restRequest.AddCookie(cookie.Name, cookie.Value, "/", cookie.Domain);

                        restResponse = await restClient.ExecuteAsync(restRequest);

                        var objects = JsonConvert.DeserializeObject<List<dynamic>>(restResponse.Content);

                        // When the unit table exists but is empty, a unit named "Padrão" is added
                        // and the table is read again. Each new task takes the first unit's id.
                        DataTable dtTaskManagementUnits = DbMethods.getAllTaskManagementUnits();
                        if (dtTaskManagementUnits != null && dtTaskManagementUnits.Rows.Count == 0)
                        {
                            DbMethods.addTaskManagementUnits("Padrão");
                            dtTaskManagementUnits = DbMethods.getAllTaskManagementUnits();
                        }

                        // Local tasks are loaded once before the loop, so tasks created during
                        // this loop are not in dtTask when later projects are matched.
                        DataTable dtTask = DbMethods.getAllTaskManagement("", true, AppIdentifiers.idUsers.ToString(), true, false, false);

                        foreach (var obj in objects)
                        {
                            // Parses the element again so its fields can be read by name.
                            response = JObject.Parse(obj.ToString());

                            string codSeccao = response.strCodSeccao.ToString();
                            string codExercicio = response.strCodExercicio.ToString();
                            string AbrevTpDoc = response.strAbrevTpDoc.ToString();
                            string intNumero = response.intNumero.ToString();
                            // The description is strNumDescricaoObra when it is non-empty,
                            // otherwise strDescricao. Apostrophes are removed from it and from the
                            // detailed description.
                            string strDescricao = !string.IsNullOrEmpty(response.strNumDescricaoObra.ToString()) ? response.strNumDescricaoObra.ToString() : response.strDescricao.ToString();

                            string strDescricaoDet = response.strDescricaoDet.ToString().Replace("'", "");
                            strDescricao = strDescricao.Replace("'", "");

                            // The work director's number is matched to a local employee id. A
                            // non-numeric value or an unknown number leaves idEmployees empty, so
                            // the task and zone have no director.
                            string intWorkDirector = response.intWorkDirector.ToString();

                            string idEmployees = "";
                            if (int.TryParse(intWorkDirector, out int number))
                            {
                                DataTable dtEmplyee = DbMethods.GetEmployeeFromNumber(number, false, true);
                                if (dtEmplyee != null && dtEmplyee.Rows.Count > 0)
                                {
                                    idEmployees = dtEmplyee.Rows[0]["idEmployees"].ToString();
                                }
                            }

                            // The project key is the four fields joined with commas, for example
                            // S1,EX,PRJ,15. It serves both as the cost centre code and as the
                            // parent task's code.
                            string code = codSeccao + "," + codExercicio + "," + AbrevTpDoc + "," + intNumero;
                            // The cost centre with this code is reused when it exists. Otherwise
                            // one is added under AppIdentifiers.idCostCenter with the project
                            // description, and the id it returns is used.
                            DataTable dtCostCenter = DbMethods.GetCostCenterByCode(code);
                            string idcostCenter;
                            if (dtCostCenter != null && dtCostCenter.Rows.Count > 0)
                            {
                                idcostCenter = dtCostCenter.Rows[0]["idCostCenter"].ToString();
                            }
                            else
                            {
                                idcostCenter = DbMethods.AddCentrosCusto(AppIdentifiers.idCostCenter.ToString(), strDescricao, "", code);
                            }

                            // "-1" marks a parent that is neither found nor created, and the
                            // child-line step checks for it.
                            string idTaskParent = "-1";
                            // Finds an existing parent task by its comma-joined code.
                            DataRow[] drTasks = dtTask.Select("code = '" + FilterLiteral(code) + "'");
                            if (drTasks.Length == 0)
                            {
                                AppLog.Log.Debug((UseCloud ? ClientId : "") + " new task, code " + code + ", strDescricao " + strDescricao + " ");

                                // Creates the parent task with the project code, description, cost
                                // centre and director.
                                idTaskParent = DbMethods.AddOrUpdateTaskManagement("-1",  //intIdTaskManagement
                                                                                   code,                    //intCode
                                                                                   strDescricao,            //strDescriptionShort
                                                                                   AppIdentifiers.idTaskManagementProfileTask.ToString(),   //idTaskManagementProfile
                                                                                   1,                       //idTaskState
                                                                                   "",                      //idCostCenter
                                                                                   "",                      //idEmployees
                                                                                   "",                      //idZones
                                                                                   dtTaskManagementUnits.Rows[0]["idTaskManagementUnits"].ToString(),    //idTaskManagementUnits
                                                                                   0,                       //intQuantity
                                                                                   0,                       //intPrintedLabels
                                                                                   0,                       //intCompletedPackages
                                                                                   0,                       //comissionValue
                                                                                   idcostCenter,            //idCostCenter
                                                                                   "",                      //strInternalCodAllocation
                                                                                   strDescricaoDet,         //strObservations
                                                                                   DateTime.Now.Date,       //dtmExpectedFinished
                                                                                   "",                      //idTaskManagementRelationship
                                                                                   "",                      //strLocationMap
                                                                                   null,                    //bytLocationImage
                                                                                   "",                      //strWorkDirectorObservations
                                                                                   idEmployees,
                                                                                   codSeccao,
                                                                                   codExercicio,
                                                                                   "",
                                                                                   "",
                                                                                   "",
                                                                                   "",
                                                                                   "",
                                                                                   "",
                                                                                   false    //bUpdateDetailedLines
                                                                                  );

                                // Each new parent task gets a zone named after the project and
                                // assigned to the director, plus one circular geofence for that
                                // zone.
                                AppLog.Log.Debug((UseCloud ? ClientId : "") + " create zone for task, code " + code + ", strDescricao " + strDescricao + " ");
                                string idZones = DbMethods.AddZones(strDescricao, DateTime.Now.Date, DateTime.Now.Date.AddSeconds(-1), idEmployees);
                                DbMethods.AddGeofences(Guid.NewGuid().ToString(), idZones, "circle", "50", "39.44045, -9.185469");
                                // The zone is linked to the task only when both inserts returned a
                                // real id.
                                if (idZones != "-1" && idTaskParent != "-1")
                                    DbMethods.AddZonesTaskManagement(idZones, idTaskParent);
                            }
                            else
                            {
                                // For an existing parent, the name and director are refreshed from
                                // the remote data.
                                idTaskParent = drTasks[0]["idTaskManagement"].ToString();

                                DbMethods.UpdateTaskManagementName(idTaskParent, strDescricao, idEmployees);

                                // The director on every zone of the task is updated as well, so a
                                // change of director on the remote side reaches the zones.
                                DataTable dtTaskZones = DbMethods.GetZonesOfTaskManagement(idTaskParent);
                                if (dtTaskZones != null && dtTaskZones.Rows.Count > 0)
                                {
                                    foreach (DataRow drTaskZones in dtTaskZones.Rows)
                                    {
                                        DbMethods.UpdateZonesEmployees(drTaskZones["idZones"].ToString(), idEmployees);
                                    }
                                }
                            }

                            // Project lines are processed only when a parent id is known.
                            if (idTaskParent != "-1")
                            {
                                // Every entry of GopProjectosLines becomes a child task of the
                                // parent.
                                foreach (var line in response.GopProjectosLines)
                                {
                                    string intNumLinha = line.intNumLinha.Value.ToString();
                                    string strItem = line.strItem.Value.ToString();
                                    string strDescricaoChild = line.strDescricao.Value.ToString();
                                    // The short name is cut to its first 50 characters, while the
                                    // full line text is stored in the observations.
                                    string taskName = strDescricaoChild.Length > 50 ? strDescricaoChild.Substring(0, 50) : strDescricaoChild;

                                    // The child code adds the item and line number to the parent
                                    // code, for example S1,EX,PRJ,15,ITM,3. The movement export
                                    // below splits a work code like this one and reads the line
                                    // number from part six.
                                    string codeChild = codSeccao + "," + codExercicio + "," + AbrevTpDoc + "," + intNumero + "," + strItem + "," + intNumLinha;
                                    DataRow[] drTaskschild = dtTask.Select("code = '" + FilterLiteral(codeChild) + "'");
                                    // A child code not yet among the tasks loaded before the loop
                                    // is inserted under idTaskParent.
                                    if (drTaskschild.Length == 0)
                                    {
                                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " new task, code child " + codeChild + ", strDescricao " + strDescricaoChild + " ");

                                        DbMethods.AddOrUpdateTaskManagement("-1",  //intIdTaskManagement
                                                                            codeChild,                    //intCode
                                                                            taskName,                     //strDescriptionShort
                                                                            AppIdentifiers.idTaskManagementProfileTask.ToString(),   //idTaskManagementProfile
                                                                            1,                        //idTaskState
                                                                            "",                      //idCostCenter
                                                                            idTaskParent,            //idTaskManagementParent
                                                                            "",                      //strCode
                                                                            dtTaskManagementUnits.Rows[0]["idTaskManagementUnits"].ToString(),    //idTaskManagementUnits
                                                                            0,                       //intQuantity
                                                                            0,                       //intPrintedLabels
                                                                            0,                       //intCompletedPackages
                                                                            0,                       //comissionValue
                                                                            idcostCenter,            //idCostCenter
                                                                            "",                      //strInternalCodAllocation
                                                                            strDescricaoChild,       //strObservations
                                                                            DateTime.Now.Date,       //dtmExpectedFinished
                                                                            "",                      //idTaskManagementRelationship
                                                                            "",                      //strLocationMap
                                                                            null,                    //bytLocationImage
                                                                            "",                      //strWorkDirectorObservations
                                                                            idEmployees,
                                                                            codSeccao,
                                                                            codExercicio,
                                                                            "",
                                                                            "",
                                                                            "",
                                                                            "",
                                                                            "",
                                                                            "",
                                                                            false    //bUpdateDetailedLines
                                                                          );

                                    }
                                    else
                                    {
                                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " update task, code child " + codeChild + ", strDescricao " + strDescricaoChild + " ");
                                        // An existing child only gets its name and director
                                        // refreshed.
                                        DbMethods.UpdateTaskManagementName(drTaskschild[0]["idTaskManagement"].ToString(), taskName, idEmployees);
                                    }
                                }
                            }
                        }
                    }

                    // The movement export runs on every call of this pass and is not limited by
                    // the 30-minute import check.
                    DataTable dtTaskMovs = DbMethods.GetTaskMovementsNotSentToEticadata();
                    for (int j = 0; j < dtTaskMovs.Rows.Count; j++)
                    {
                        // Rows are taken in pairs, row j with row j + 1, so the last row never
                        // starts a pair. After a match, the stop row at j + 1 fails the start-type
                        // test on the next step, so it is not reused.
                        if (j + 1 < dtTaskMovs.Rows.Count)
                        {
                            string movType = Convert.ToString(dtTaskMovs.Rows[j]["movimentType"]);
                            int number = Convert.ToInt32(dtTaskMovs.Rows[j]["number"]);
                            string workCode = dtTaskMovs.Rows[j]["workCode"].ToString();
                            // A pair counts only when a start is followed by a stop with the same
                            // employee number and the same work code.
                            if (movType == AppIdentifiers.idMovimentsTypeTaskStart.ToString() && number == Convert.ToInt32(dtTaskMovs.Rows[j + 1]["number"]) && Convert.ToString(dtTaskMovs.Rows[j + 1]["movimentType"]) == AppIdentifiers.idMovimentsTypeTaskStop.ToString() && workCode == Convert.ToString(dtTaskMovs.Rows[j + 1]["workCode"]))
                            {
                                DateTime startDate = Convert.ToDateTime(dtTaskMovs.Rows[j]["date"]);
                                DateTime endDate = Convert.ToDateTime(dtTaskMovs.Rows[j + 1]["date"]);

                                // The work code is split on commas. Fewer than four parts means it
                                // is not a project key, and the pair is skipped.
                                string[] splits = workCode.Split(',');
                                string idMoviments = Convert.ToString(dtTaskMovs.Rows[j]["idMoviments"]);
                                string idMovimentsNext = Convert.ToString(dtTaskMovs.Rows[j + 1]["idMoviments"]);
                                if (splits.Length > 3)
                                {
                                    // Reads the employee's work summary for the start day, from
                                    // midnight to one second before the next midnight.
                                    DataTable dtWorkResume = DbMethods.GetWorkResume(
                                        startDate.Date,
                                        startDate.Date.AddDays(1).AddSeconds(-1),
                                        dtTaskMovs.Rows[j]["idEmployees"].ToString(),
                                        "",
                                        false,
                                        false,
                                        false,
                                        false,
                                        false,
                                        false
                                        );

                                    // The time entry is sent only when the first row of that day's
                                    // summary is validated for export. Otherwise the pair stays
                                    // unsent and is checked again on a later call.
                                    if (dtWorkResume != null && dtWorkResume.Rows.Count > 0 && Convert.ToBoolean(dtWorkResume.Rows[0]["validatedForExport"]))
                                    {
                                        var gopEmployeesOptions = new RestClientOptions(URLGopEmployees) { FollowRedirects = false };
                                        restClient = new RestClient(gopEmployeesOptions);
                                        restRequest = new RestRequest { Method = Method.Post };
                                        restRequest.AddHeader("Content-Type", "application/json; charset=UTF-8");
                                        foreach (var cookie in cookies)
                                            restRequest.AddCookie(cookie.Name, cookie.Value, "/", cookie.Domain);

                                        string strCodSeccaoProj = splits.Length > 0 ? splits[0] : "";
                                        string strCodExercicioProj = splits.Length > 1 ? splits[1] : "";
                                        string strAbrevTpDocProj = splits.Length > 2 ? splits[2] : "";
                                        // The project number comes from the fourth part. A
                                        // non-numeric part makes Convert.ToInt32 throw and ends
                                        // the call.
                                        int intNumeroProj = splits.Length > 3 ? Convert.ToInt32(splits[3]) : 0;
                                        int intCodFuncionario = number;
                                        string dtmData = startDate.ToString("yyyy-MM-dd");
                                        string strHoraInicio = startDate.ToString("HH:mm");
                                        // The duration is in hours with two decimals at most, so a
                                        // start at 08:00 and a stop at 12:30 give "4.5". The start
                                        // and end times are sent as HH:mm.
                                        string fltDuracao = string.Format("{0:0.##}", (endDate - startDate).TotalHours).Replace(",", ".");
                                        string strHoraFim = endDate.ToString("HH:mm");
                                        // The project line comes from the sixth part, which child
                                        // task codes carry, and is 0 when the code has fewer
                                        // parts.
                                        int intProjectLine = splits.Length > 5 ? Convert.ToInt32(splits[5]) : 0;


                                        // Builds the time entry body with the project key,
                                        // employee number, date, start, end and duration, and
                                        // fixed values for the remaining fields.
                                        restRequest.AddJsonBody(new
                                        {
                                            salvaTesteAcesso = "1",
                                            strCodSeccaoProj = strCodSeccaoProj,
                                            strCodExercicioProj = strCodExercicioProj,
                                            strAbrevTpDocProj = strAbrevTpDocProj,
                                            intNumeroProj = intNumeroProj,
                                            intCodFuncionario = intCodFuncionario,
                                            intFixoComoExtra = 0,
                                            dtmData = dtmData,
                                            strHoraInicio = strHoraInicio,
                                            strDuracao = fltDuracao,
                                            strHoraFim = strHoraFim,
                                            lngRegra = "0",
                                            strUtilizador = "API Lorvenex-Dalbevia",
                                            strAssinatura = EticadataLogin,
                                            dtmUltimaAtualizacao = DateTime.Now.ToString("yyyy-MM-dd HH:mm"),
                                            intCodInterno = "0",
                                            fltQtd = "0",
                                            memNotas = "",
                                            intProjectLine = intProjectLine,
                                            tokenFieldsStamp = ""
                                        });

                                        restResponse = await restClient.ExecuteAsync(restRequest);
                                        // The reply is parsed for logging, so a body that is not
                                        // JSON throws before the success check.
                                        response = JObject.Parse(restResponse.Content);

                                        AppLog.Log.Debug(string.Format("{0} response update 2: {1}", (UseCloud ? ClientId : ""), response));

                                        // Both movements of the pair are marked as sent only when
                                        // the HTTP call succeeds. Their ids are joined into a
                                        // quoted, comma-separated list such as 'a', 'b'.
                                        if (restResponse.IsSuccessful)
                                            DbMethods.UpdateMovimentsSentToEticadata("'" + idMoviments + "', '" + idMovimentsNext + "'");
                                    }
                                }
                            }

                        }
                    }

                    // Sets the same cut-off as the work-order pass, with the seconds removed.
                    lastEticadataUpdate = DateTime.Now;
                    lastEticadataUpdate = lastEticadataUpdate.AddSeconds(-lastEticadataUpdate.Second);
                }

                // The employee import is a separate if, so it can run after either of the passes
                // above within the same call.
                if (!string.IsNullOrEmpty(URLLogin) &&
                    !string.IsNullOrEmpty(URLOpenCompany) &&
                    !string.IsNullOrEmpty(URLEmployees) &&
                    !string.IsNullOrEmpty(EticadataLogin) &&
                    !string.IsNullOrEmpty(EticadataPassword) &&
                    !string.IsNullOrEmpty(EticadataLanguage) &&
                    !string.IsNullOrEmpty(EticadataServer) &&
                    !string.IsNullOrEmpty(EticadataSystem) &&
                    !string.IsNullOrEmpty(EticadataCompany) &&
                    !string.IsNullOrEmpty(EticadataExercise) &&
                    !string.IsNullOrEmpty(EticadataSection) &&
                    !string.IsNullOrEmpty(URLLogout))
                {
                    // The employee import runs at most every 120 minutes, and the timestamp is set
                    // first, so a failure also waits two hours.
                    if (lastEticadataImportEmployees.AddMinutes(120) < DateTime.Now)
                    {
                        lastEticadataImportEmployees = DateTime.Now;
                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " eticadata import employees process: " + lastEticadataImportEmployees);

                        RestClient restClient;
                        RestRequest restRequest;
                        RestResponse restResponse;
                        if (cookies == null || lastEticadataLogin.AddMinutes(9) < DateTime.Now)
                        {
                            AppLog.Log.Debug((UseCloud ? ClientId : "") + " need to do login in eticadata");
                            // Here an existing session is logged out before the new login, and the
                            // cookie list is cleared after the logout reply.
                            if (cookies != null)
                            {
                                AppLog.Log.Debug((UseCloud ? ClientId : "") + " need to do logout from eticadata");

                                var logoutOptions = new RestClientOptions(URLLogout) { FollowRedirects = false };
                                restClient = new RestClient(logoutOptions);
                                restRequest = new RestRequest { Method = Method.Post };
                                restRequest.AddHeader("Content-Type", "application/json; charset=UTF-8");
                                foreach (var cookie in cookies)
                                    restRequest.AddCookie(cookie.Name, cookie.Value, "/", cookie.Domain);

                                restRequest.AddJsonBody(new
                                {
                                    user = EticadataLogin
                                });

                                restResponse = await restClient.ExecuteAsync(restRequest);

                                cookies = null;
                            }

                            // Logs in with the same credentials as the other passes, then restarts
                            // the nine-minute window and stores the new cookies.
                            var loginOptions = new RestClientOptions(URLLogin) { FollowRedirects = false };
                            restClient = new RestClient(loginOptions);
                            restRequest = new RestRequest { Method = Method.Post };
                            restRequest.AddHeader("Content-Type", "application/json; charset=UTF-8");
                            restRequest.AddJsonBody(new
                            {
                                user = EticadataLogin,
                                userkey = EticadataPassword,
                                language = EticadataLanguage,
                                server = EticadataServer,
                                system = EticadataSystem,
                            });

                            restResponse = await restClient.ExecuteAsync(restRequest);
                            lastEticadataLogin = DateTime.Now;
                            cookies = restResponse.Cookies.Cast<Cookie>().ToList();

                            // Opens the company for the new session before the employee list is
                            // requested.
                            var openCompanyOptions = new RestClientOptions(URLOpenCompany) { FollowRedirects = false };
                            restClient = new RestClient(openCompanyOptions);
                            restRequest = new RestRequest { Method = Method.Post };
                            restRequest.AddHeader("Content-Type", "application/json; charset=UTF-8");
                            foreach (var cookie in cookies)
                                restRequest.AddCookie(cookie.Name, cookie.Value, "/", cookie.Domain);

                            restRequest.AddJsonBody(new
                            {
                                salvaTesteAcesso = "true",
                                Privado = "false",
                                strCodSeccao = EticadataCompany,
                                strCodExercicio = EticadataExercise,
                                intNumero = EticadataSection
                            });

                            restResponse = await restClient.ExecuteAsync(restRequest);
                        }

                        // Fetches the employee list as a GET carrying the session cookies.
                        var employeesOptions = new RestClientOptions(URLEmployees) { FollowRedirects = false };
                        restClient = new RestClient(employeesOptions);
                        restRequest = new RestRequest { Method = Method.Get };
                        foreach (var cookie in cookies)
                            restRequest.AddCookie(cookie.Name, cookie.Value, "/", cookie.Domain);

                        restResponse = await restClient.ExecuteAsync(restRequest);

                        var objects = JsonConvert.DeserializeObject<List<dynamic>>(restResponse.Content);

                        // Local employees are loaded once, and remote records are matched to them
                        // by employee number.
                        DataTable dtAllEmployees = DbMethods.getAllEmployeesDetails(AppIdentifiers.idUsers.ToString(), true, false);

                        foreach (var obj in objects)
                        {
                            var response = JObject.Parse(obj.ToString());

                            // intCodigo is the employee number, used both for matching and as the
                            // device number on insert.
                            int number = Convert.ToInt32(response.intCodigo);
                            // Apostrophes are removed from the name and the address.
                            string name = response.strNome.ToString().Replace("'", "");
                            string address = (response.strMorada1.ToString() ?? "").Replace("'", "");
                            string postalCode = (response.strCodPostal.ToString() ?? "");
                            string strCity = (response.strCidade.ToString() ?? "");
                            AppLog.Log.Debug((UseCloud ? ClientId : "") + " name: " + name);
                            // The city falls back to AppIdentifiers.idCity and is replaced by the
                            // first local city whose Name equals the remote city text.
                            string city = AppIdentifiers.idCity.ToString();
                            var cities = Logic.CrudService.GetByColumn<CityDto>(strCity, "Name");
                            CityDto cityDto = cities.FirstOrDefault();
                            if (cityDto != null)
                                city = cityDto.IdCity.ToString();

                            string phone = response.strTelefone.ToString() ?? "";
                            string cellphone = response.strTelemovel.ToString() ?? "";
                            string email = response.strEmail.ToString() ?? "";

                            // The enabled flag is the inverse of the remote inactive flag.
                            bool enable = !Convert.ToBoolean(response.bitInativo);

                            string[] names = name.Split(' ');
                            // The device name keeps only the first and last words of the name, so
                            // Alpha Beta Gamma gives Alpha Gamma. A one-word name is kept as it
                            // is.
                            string deviceName = names.Length > 1 ? names[0] + " " + names[names.Length - 1] : name;

                            DataRow[] dr = dtAllEmployees.Select(string.Format("number = '{0}'", number));
                            // A known number updates the contact fields and enabled flag of the
                            // existing employee. An unknown number inserts a new employee with
                            // default values.
                            if (dr != null && dr.Length > 0)
                            {
                                //update
                                DbMethods.UpdateEmployee(dr[0]["idEmployees"].ToString(), number, name, address, postalCode,
                                    city, phone, cellphone, email, enable);
                            }
                            else
                            {

                                // Inserts the employee with fixed defaults for the remaining
                                // fields. The vacation step below treats a returned "-1" as a
                                // failed insert and reads any other value as the new employee's
                                // GUID.
                                var result = DbMethods.AddOrUpdateEmployee(
                                    number, name, 0, 0,
                                    new DateTime(2000, 1, 1), AppIdentifiers.idDepartment, "", "", DateTime.Now,
                                    AppIdentifiers.idCity, "0", AppIdentifiers.idCountry, DateTime.Now,
                                    AppIdentifiers.idNationality, address, postalCode, string.Empty,
                                    city, AppIdentifiers.idCountry, phone,
                                    cellphone, email, string.Empty, string.Empty,
                                    "0", "defaultMen.gif",
                                    string.Empty, string.Empty, string.Empty,
                                    string.Empty,
                                    string.Empty, enable, string.Empty, "0",
                                    true, AppIdentifiers.idProfile, "", AppIdentifiers.idAcademicDegree,
                                    "Full-Time", deviceName, 1, string.Empty,
                                    number.ToString(), string.Empty,
                                    Convert.ToInt32(Logic.Parameters.ParametersDto.UseHourPackage), 0, "0",
                                    "", 0,
                                    4, 0, string.Empty, 0, "1",
                                    0, "", "", "",
                                    AppIdentifiers.idCity, Logic.Parameters.ParametersDto.IgnoreHolidays, new DateTime(1900, 1, 1), "", "",
                                    Logic.Parameters.ParametersDto.IgnoreExtraHours,
                                    false,
                                    0, 0, 0, false,
                                    false,
                                    "",
                                    true, true, "", AppIdentifiers.idCostCenter, "", "", "", "", "", new DateTime(1900, 1, 1), new DateTime(1900, 1, 1), new DateTime(2100, 12, 31),
                                    new DateTime(2100, 12, 31),
                                    false,
                                    false,  //UseTimeTrackTeams
                                    "",     //defaultTimeTrackTeam
                                    "",     //emailToShowTextMessage
                                    "",     //telephoneToShowCalls
                                    "",     //pinNumber
                                    "",     //codNacionality
                                    "",     //nameAlt
                                    "",     //genderLetter
                                    "",     //passportNumber
                                    "",     //passportExpiresAt
                                    "",     //passportIssuedBy
                                    "",     //bio
                                    "",     //facebookLink
                                    "",     //instagramLink
                                    "",     //linkedInLink
                                    "",     //twitterLink
                                    "",     //customFields
                                    false,  //httpsRequired
                                    false,  //validateIP
                                    true,   //timeclockAccessEnabled
                                    "",     //names
                                    true,  //receiveVacationApprovalMobileViaEmail
                                    true,   //receiveVacationApprovalMobileViaPush
                                    ""
                                );
                                // A newly inserted employee needs a vacation summary for the
                                // current year.
                                if (result != "-1")
                                {
                                   
                                    // Guid.Parse throws when the returned id is not a GUID, which
                                    // ends the call in the catch block.
                                    var vacationsResumeList = Logic.CrudService.GetByFilters<VacationResumeDto>(new[] { CrudFilter.Equal("IdEmployee", Guid.Parse(result)), CrudFilter.Equal("Year", DateTime.Now.Year) });
                                    // When no summary exists, it is calculated first and then read
                                    // again, so its total can be set.
                                    if (vacationsResumeList.Count == 0)
                                    {
                                        //upate vacation resume
                                        Logic.Core.CalcVacationsResume(result, DateTime.Now.Year);
                                        //get list again with data
                                        vacationsResumeList = Logic.CrudService.GetByFilters<VacationResumeDto>(new[] { CrudFilter.Equal("IdEmployee", Guid.Parse(result)), CrudFilter.Equal("Year", DateTime.Now.Year) });
                                        if(vacationsResumeList.Count > 0)
                                        {
                                            VacationResumeDto vacResume = vacationsResumeList[0];
                                            // The calculated total is replaced by the configured
                                            // number of vacation days and saved.
                                            vacResume.Total = (float)Logic.Parameters.ParametersDto.VacationsDays;
                                            Logic.CrudService.Update(vacResume);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in any pass stops the rest of this call and is logged. Fields
                // already updated before the failure, such as the cookies and timestamps, keep
                // their new values.
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error CheckImportEticadata: " + ex.Message, ex);
            }

        }
    }
}

/*
 * Builds payroll records from local time-tracking data, exchanges them with a remote SOAP web
 * service, and writes imported schedule codes into a profile's monthly schedules. Two builder
 * methods read an employee's extra hours or worked days for a date range and shape them into
 * records. The matching export methods turn those records into SOAP 1.1 item lists, POST them with
 * basic network credentials and only log the reply. The import methods send an empty SOAP 1.2
 * request and flatten every returned item element into a string DataTable. AddSchedule is
 * separate: it finds or creates a profile and month schedule, then sets one day property per date
 * through reflection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Xml;
using track.application.Dtos.Aggregates;
using track.application.Interfaces;
using track.application.Models;
using track.application.ViewModels.SapViewModel;
using track.domain;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;

namespace track.application.Logic.ImportExport
{
    public partial class SAP
    {

        #region Metodos de acesso a Web Service PELBEVO

      

        /// <summary>
        /// Metodo para gerar a lista de horas extras a ser exportada para o SAP da Pelbevo.
        /// </summary>        
        /// <param name="idEmployee">Id do colaborador</param>
        /// <param name="startDate">Data inicial</param>
        /// <param name="endDate">Data final</param>
        /// <returns></returns>
        public List<SapExtraHourPelbevo> getExtraHoursAOPelbevo(string idEmployee, DateTime startDate, DateTime endDate)
        {
            // Starts empty and is returned as-is for an unknown employee or a range with no extra
            // hours, so callers never get null.
            List<SapExtraHourPelbevo> lstReturn = new List<SapExtraHourPelbevo>();

            //Chama o funcionario
            Guid id = Guid.Parse(idEmployee);
            // The work-resume repository and the filter-based query both take a list of ids, so
            // the single employee is wrapped in a one-element list.
            List<Guid> lstId = new List<Guid>() { id };

            // The employee is read from the in-memory auxiliary tables, not from the database, so
            // an employee missing from that cache gives an empty result even if stored.
            EmployeeDto employee = this._logic.AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == id);
            if (employee == null)
                return lstReturn;

            //Chama as batidas do funcionario
            Dictionary<DateTime, DateTime> hours = new Dictionary<DateTime, DateTime>();

            // Work-resume aggregates for the whole range are loaded once, with every optional flag
            // off, and searched per extra-hour day below; `hours` maps a processing day to the
            // start time of the last block placed on that day.
            List<WorkResumeAggregateDto> lstWorks = this._logic.WorkResumeRepository.GetWorkResumeAggregate(lstId, startDate, endDate, false, false, false, false, false, false, false);

            // Chama as horas extras
            var lstExtrasHours = this._logic.CrudService.GetByFilters<ExtraHourDto>(new[]
                           { CrudFilter.In("IdEmployees", lstId),
                        CrudFilter.Between("Date", startDate, endDate)
                           },
                        new[]
                        {
                            CrudOrderBy.Ascending("Date")
                        });


            // Extra hours come back ordered by Date ascending, and that order decides which block
            // ends at the day's last marking and which blocks are stacked before it.
            if (lstExtrasHours != null && lstExtrasHours.Count > 0)
            {
                // Each extra-hour entry produces exactly one output record, whether or not a time
                // window could be worked out for it.
                foreach (var extraHour in lstExtrasHours)
                {


                    string name = employee.Name;
                    // A blank HR number after trimming falls back to the numeric employee number,
                    // so the exported key is never an empty string.
                    string number = employee.RhEmployeeNumber.Trim();
                    if (number == string.Empty)
                        number = employee.Number.ToString();

                    // Quantity is used as a count of hours when the window is shifted back from
                    // its end time.
                    double quantity = Conversions.GetDouble(extraHour.Quantity, 0);

                    // The record's day, and the dictionary key, come from DateOfProccess, while
                    // Date only supplies the fallback clock time below.
                    DateTime startTime = extraHour.DateOfProccess.Date;

                    // When no work resume is found for the day, both ends stay at extraHour.Date
                    // and the exported window has zero length.
                    DateTime startHour = extraHour.Date;
                    DateTime endHour = extraHour.Date;

                    // A second block on the same day ends where the previous block started; e.g. a
                    // first block 16:00–18:00 stored 16:00, so a 1.5 h block becomes 14:30–16:00
                    // and 14:30 is stored.
                    if (hours.ContainsKey(startTime))
                    {
                        endHour = hours[startTime];
                        startHour = endHour.AddHours(-quantity);
                        hours[startTime] = startHour;
                    }
                    else
                    {

                        // Finds the work resume for this employee on the processing day; the date
                        // parts alone are compared, so time components don't stop a match.
                        var hour = lstWorks.FirstOrDefault(wr => wr.Employee.IdEmployees == id && wr.WorkResume.Date.Date == extraHour.DateOfProccess.Date);
                        if (hour != null)
                        {
                            // Takes the highest-numbered marking from M10 down to M1 whose year
                            // passes the check; if none passes, endHour stays at extraHour.Date.
                            if (hour.WorkResume.M10.Year > 2007)
                                endHour = hour.WorkResume.M10;
                            else if (hour.WorkResume.M9.Year > 2007)
                                endHour = hour.WorkResume.M9;
                            else if (hour.WorkResume.M8.Year > 2007)
                                endHour = hour.WorkResume.M8;
                            else if (hour.WorkResume.M7.Year > 2007)
                                endHour = hour.WorkResume.M7;
                            else if (hour.WorkResume.M6.Year > 2007)
                                endHour = hour.WorkResume.M6;
                            else if (hour.WorkResume.M5.Year > 2007)
                                endHour = hour.WorkResume.M5;
                            else if (hour.WorkResume.M4.Year > 2007)
                                endHour = hour.WorkResume.M4;
                            else if (hour.WorkResume.M3.Year > 2007)
                                endHour = hour.WorkResume.M3;
                            else if (hour.WorkResume.M2.Year > 2007)
                                endHour = hour.WorkResume.M2;
                            else if (hour.WorkResume.M1.Year > 2007)
                                endHour = hour.WorkResume.M1;

                            // E.g. a chosen marking of 18:00 with quantity 2 gives a window of
                            // 16:00 to 18:00.
                            startHour = endHour.AddHours(-quantity);

                            // Stored only when a work resume was found, so days without one keep
                            // looking it up and keep getting zero-length windows.
                            hours.Add(startTime, startHour);
                        }
                    }

                    // Code comes from the extra-hour type table and is empty when the type is
                    // unknown; start and end dates are both the processing day, and Quantity keeps
                    // the culture's decimal separator until export.
                    SapExtraHourPelbevo aux = new SapExtraHourPelbevo
                    {
                        RhEmployeeNumber = number,
                        Name = name,
                        Code = this._logic.AuxiliarTables.TypeExtraHours.FirstOrDefault(x => x.IdTypeExtraHours == extraHour.IdTypeExtraHours)?.Code ?? string.Empty,
                        StartDate = startTime.ToString("yyyy-MM-dd"),
                        EndDate = startTime.ToString("yyyy-MM-dd"),
                        Quantity = extraHour.Quantity.ToString(),
                        StartTime = startHour.ToString("HH:mm:ss"),
                        EndTime = endHour.ToString("HH:mm:ss"),
                    };

                    lstReturn.Add(aux);
                }
            }


            return lstReturn;
        }


        /// <summary>
        /// Metodo para exportar as horas extras para o SAP Pelbevo
        /// </summary>
        /// <param name="url"></param>
        /// <param name="login"></param>
        /// <param name="password"></param>
        /// <param name="dataList"></param>
        public void ExportToWSExtraHours(string url, string login, string password, List<SapExtraHourPelbevo> dataList)
        {
            try
            {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                // Headers.Add with a single string splits it at the colon, so this adds a header
                // named SOAP with the value Action.
                req.Headers.Add(@"SOAP:Action");
                // text/xml with this envelope namespace is the SOAP 1.1 form, which all three
                // export methods use; the import methods use SOAP 1.2.
                req.ContentType = "text/xml;charset=\"utf-8\"";

                req.Accept = "text/xml";
                req.Method = "POST";

                NetworkCredential nc = new NetworkCredential(login, password);
                req.PreAuthenticate = true;
                req.Credentials = nc;


                StringBuilder str = new StringBuilder();
                // One item element per record, in list order; an empty list still sends an
                // envelope with an empty ItData element.
                foreach (SapExtraHourPelbevo item in dataList)
                {
                    // Record values are joined in as text with no escaping, and the quantity's
                    // comma is turned into a dot so e.g. "1,5" is sent as 1.5.
                    str.Append(@"
                            <item>
                               <Pernr>" + item.RhEmployeeNumber + @"</Pernr>
                               <Subty>" + item.Code + @"</Subty>
                               <Beguz>" + item.StartTime + @"</Beguz>
                               <Enduz>" + item.EndTime + @"</Enduz>
                               <Anzhl>" + item.Quantity.Replace(",", ".") + @"</Anzhl>
                               <Begda>" + item.StartDate + @"</Begda>
                               <Endda>" + item.EndDate + @"</Endda>
                            </item>"
                    );
                }

                XmlDocument soapEnvelopeXml = new XmlDocument();
                // The items are joined in as raw text, so a value that breaks the markup makes
                // LoadXml throw before anything is sent; the catch below logs it and passes it on.
                soapEnvelopeXml.LoadXml(@"
                <soapenv:Envelope xmlns:soapenv=""http://schemas.xmlsoap.org/soap/envelope/"" xmlns:urn=""urn:sap-com:document:sap:soap:functions:mc-style"">
                   <soapenv:Header/>
                   <soapenv:Body>
                      <urn:ZhrWsHorasextra>
                         <ItData>
                            " + str.ToString() + @"
                         </ItData>
                      </urn:ZhrWsHorasextra>
                   </soapenv:Body>
                </soapenv:Envelope> ");


                // The full request, item data included, is logged at debug level before anything
                // goes over the network.
                AppLog.Log.Debug("SAP Pelbevo request: " + soapEnvelopeXml.InnerXml);

                // The body must be written and its stream closed before GetResponse is called,
                // since that call sends the request and waits for the reply.
                using (Stream stream = req.GetRequestStream())
                {
                    soapEnvelopeXml.Save(stream);
                }
                // The reply body is only printed and logged, never parsed; the call counts as done
                // once GetResponse returns, and an HTTP error status makes GetResponse throw into
                // the catch below.
                using (WebResponse response = req.GetResponse())
                {
                    using (StreamReader rd = new StreamReader(response.GetResponseStream()))
                    {
                        string soapResult = rd.ReadToEnd();
                        Console.WriteLine(soapResult);

                        AppLog.Log.Debug("SAP Pelbevo response: " + soapResult);
                    }
                }
            }
            catch (Exception ex)
            {
                // Network, HTTP and XML errors all end here. They are logged and passed on, so the
                // caller knows the export failed.
                AppLog.Log.Error("SAP Pelbevo error: " + ex.Message, ex);
                // A bare throw passes the original exception on with its stack trace intact.
                throw;
            }
        }

        #endregion

        #region Metodo de acesso a Web Service

        /// <summary>
        /// Metodo para gerar a lista de rateio de centro de custo a ser exportada para o SAP da Pelbevo.
        /// </summary>        
        /// <param name="idEmployee">Id do colaborador</param>
        /// <param name="startDate">Data inicial</param>
        /// <param name="endDate">Data final</param>
        /// <returns></returns>
        public DataTable GetCostCenterAllocationAOPelbevo(string idEmployee, DateTime startDate, DateTime endDate)
        {
            // Every column is a string, and the column names are the keys the cost-center export
            // reads from each row.
            DataTable dataTable = new DataTable();

            dataTable.Columns.Add("number", typeof(string));
            dataTable.Columns.Add("name", typeof(string));
            dataTable.Columns.Add("startDate", typeof(string));
            dataTable.Columns.Add("endDate", typeof(string));
            dataTable.Columns.Add("company", typeof(string));
            dataTable.Columns.Add("costCenter", typeof(string));
            dataTable.Columns.Add("percentage", typeof(string));

            // Guid.Parse throws on an id that is not a GUID; that exception is not caught here.
            Guid id = Guid.Parse(idEmployee);

            // Obtém o funcionário
            EmployeeDto employee = this._logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == id);

            // An unknown employee gives a table with the columns but no rows.
            if (employee != null)
            {
                string employeeNumber = employee.RhEmployeeNumber.Trim();
                if (employeeNumber == string.Empty)
                    employeeNumber = employee.Number.ToString();

                // Obtém os dias trabalhados
                var workedDays = _logic.WorkResumeRepository.GetWorkResumeAggregate(
                    new List<Guid> { id }, startDate, endDate, false, false, false, false, false, false, false);

                // Obtém as alocações de centro de custo
                var allocations = this._logic.CrudService
                    .GetByColumn<EmployeeCostCenterAllocationDto>(id, "IdEmployees")
                    .Where(x => x.StartDate <= endDate && (x.EndDate == DateTime.MinValue || x.EndDate >= startDate)).ToList();

                // Each worked day carries an equal share of 100; e.g. 20 work-resume rows give
                // 1/20*100 = 5.0, and 3 rows give 33.33 each after rounding to two places.
                double decimalQuantity = Math.Round((1.0 / workedDays.Count * 100.0), 2); // Calcula a porcentagem decimal

                string name = employee.Name;
                string companyNumber = employee.CompanyNumber;
                // These four values describe the open run: a stretch of consecutive days in one
                // cost center, with its summed share.
                DateTime? currentStartDate = null;
                DateTime? currentEndDate = null;
                string currentCostCenterCode = null;
                double percentage = 0.0;

                // Worked days are walked in the order the repository returns them; contiguity
                // below assumes that order is by date.
                foreach (var workDay in workedDays)
                {
                    DateTime date = workDay.WorkResume.Date;

                    // An allocation covers a day when the day is on or after its start and it is
                    // open-ended (EndDate is MinValue) or ends on or after that day; with
                    // overlaps, the first match wins.
                    var costCenterAllocation = allocations
                        .FirstOrDefault(a => date.Date >= a.StartDate.Date && (a.EndDate == DateTime.MinValue || date.Date <= a.EndDate.Date));

                    // The code is empty when no allocation covers the day, the cost-center table
                    // is null, or the allocation's center is not in that table.
                    string costCenterCode = costCenterAllocation != null
                        ? _logic.AuxiliarTables.CostCenters?.FirstOrDefault(c => c.IdCostCenter == costCenterAllocation.IdCostCenter)?.Code ?? ""
                        : "";

                    // Days with no cost-center code add nothing to any run, and because the next
                    // coded day is then not exactly one day later, the open run closes there.
                    if (!string.IsNullOrEmpty(costCenterCode))
                    {
                        if (currentStartDate == null)
                        {
                            // The first coded day opens the run with one day's share.
                            currentStartDate = date;
                            currentEndDate = date;
                            currentCostCenterCode = costCenterCode;
                            percentage = decimalQuantity;
                        }
                        else if (date == currentEndDate.Value.AddDays(1) && costCenterCode == currentCostCenterCode)
                        {
                            // The day directly after the run's end, in the same center, extends
                            // the run and adds one more share.
                            currentEndDate = date;
                            percentage = percentage + decimalQuantity;
                        }
                        else
                        {
                            // A break in dates or a change of center writes the open run as one
                            // row; e.g. three days at 33.33 sum to 99.99, which F1 prints as
                            // "100.0".
                            dataTable.Rows.Add(
                                employeeNumber,
                                name,
                                currentStartDate.Value.ToString("yyyy-MM-dd"), // startDate
                                currentEndDate.Value.ToString("yyyy-MM-dd"),   // endDate
                                companyNumber,                                 // company
                                currentCostCenterCode,                         // costCenter
                                Math.Round(percentage, 2).ToString("F1").Replace(",", ".") // percentage

                            );

                            // The day that broke the run opens a new one with a single share.
                            currentStartDate = date;
                            currentEndDate = date;
                            currentCostCenterCode = costCenterCode;
                            percentage = decimalQuantity;
                        }
                    }
                }

                // The loop only writes a run when a later day breaks it, so the last open run is
                // written here; with no coded days there is no row.
                if (currentStartDate != null)
                {
                    dataTable.Rows.Add(
                      employeeNumber,
                        name,
                        currentStartDate.Value.ToString("yyyy-MM-dd"), // startDate
                        currentEndDate.Value.ToString("yyyy-MM-dd"),   // endDate
                        companyNumber,                                 // company
                        currentCostCenterCode,                         // costCenter
                        Math.Round(percentage, 2).ToString("F1").Replace(",", ".") // percentage
                        );
                }
            }

            return dataTable;
        }
        /// <summary>
        /// Metodo para exportar o rateio de centro de custo para o SAP Pelbevo
        /// </summary>
        /// <param name="url"></param>
        /// <param name="login"></param>
        /// <param name="password"></param>
        /// <param name="dataTable"></param>
        public bool ExportToWSCostCenterAllocation(string url, string login, string password, DataTable dataTable)
        {   
            try
            {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);                
                req.Headers.Add(@"SOAP:Action");
                req.ContentType = "text/xml;charset=\"utf-8\"";
                req.Accept = "text/xml";
                req.Method = "POST";

                NetworkCredential nc = new NetworkCredential(login, password);
                req.PreAuthenticate = true;
                req.Credentials = nc;

                // Rows become item elements in table order; an empty table sends an empty ItCustos
                // element.
                string str = "";
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {

                    // These columns hold "yyyy-MM-dd" strings built by
                    // GetCostCenterAllocationAOPelbevo. They are parsed back and formatted again
                    // for Begda/Endda.
                    DateTime aux1 = Convert.ToDateTime(dataTable.Rows[i]["startDate"]);
                    DateTime aux2 = Convert.ToDateTime(dataTable.Rows[i]["endDate"]);

                    // Values are placed in the XML as they appear in the table; percentage already
                    // uses a dot decimal from the builder above.
                    str +=  $@"
                            <item>
                               <Pernr>{dataTable.Rows[i]["number"]}</Pernr>
                               <Begda>{aux1:yyyy-MM-dd}</Begda>
                               <Endda>{aux2:yyyy-MM-dd}</Endda>
                               <Kbu01>{dataTable.Rows[i]["company"]}</Kbu01>
                               <Kst01>{dataTable.Rows[i]["costCenter"]}</Kst01>
                               <Kpr01>{dataTable.Rows[i]["percentage"]}</Kpr01>
                            </item>";

                }

                XmlDocument soapEnvelopeXml = new XmlDocument();
                soapEnvelopeXml.LoadXml(@"
                <soapenv:Envelope xmlns:soapenv=""http://schemas.xmlsoap.org/soap/envelope/"" xmlns:urn=""urn:sap-com:document:sap:soap:functions:mc-style"">
                   <soapenv:Header/>
                   <soapenv:Body>
                      <urn:ZhrWsAfetacaocustos>
                         <!--Optional:-->
                         <ItCustos>
                            <!--Zero or more repetitions: -->
                            " + str + @"
                         </ItCustos>
                      </urn:ZhrWsAfetacaocustos>
                   </soapenv:Body>
                </soapenv:Envelope> ");


                // Logged before sending, so a failed call still leaves the request in the debug
                // log.
                AppLog.Log.Debug("SAP Pelbevo request: " + soapEnvelopeXml.InnerXml);

                using (Stream stream = req.GetRequestStream())
                {
                    soapEnvelopeXml.Save(stream);
                }
                using (WebResponse response = req.GetResponse())
                {
                    using (StreamReader rd = new StreamReader(response.GetResponseStream()))
                    {
                        string soapResult = rd.ReadToEnd();
                        Console.WriteLine(soapResult);

                        AppLog.Log.Debug("SAP Pelbevo response: " + soapResult);
                    }
                }
                // True means the HTTP exchange finished without an exception; the reply content is
                // not checked.
                return true;
            }
            catch (Exception ex)
            {
                // Network, HTTP and XML errors all end here. They are logged and the caller gets
                // false with the error.
                AppLog.Log.Error("SAP Pelbevo error: " + ex.Message, ex);
                ErrorMessage = ex.Message;
                return false;
            }
        }

        #endregion

        #region Metodos de acesso a Web Service

        /// <summary>
        /// Adiciona escala diretamente na tabela profile month schedule.
        /// </summary>
        /// <param name="number">Numero do colaborador. Caso -1 não lançar</param>
        /// <param name="rhNumber">Matricula do colaborador. Caso nulo não lançar</param>
        /// <param name="startDate">Data inicial</param>
        /// <param name="endDate">Data final</param>
        /// <param name="scheduleCode">Codigo da escala a ser adicionada</param>
        /// <returns></returns>
        public int AddSchedule(int number, string rhNumber, DateTime startDate, DateTime endDate, string scheduleCode)
        {
            // Returns 1 on success, -1 when no employee is found, -2 when a profile cannot be set
            // up, -3, -4 or -5 for schedule failures during the day loop.
            EmployeeDto employee = null;

            // The employee number wins when it is positive; the HR number is used only when the
            // number is zero or less, and when neither is usable the employee stays null.
            if (number > 0)
                employee = this._logic.CrudService.GetByColumn<EmployeeDto>(number, "Number").FirstOrDefault();
            else if (!string.IsNullOrEmpty(rhNumber))
                employee = this._logic.CrudService.GetByColumn<EmployeeDto>(rhNumber, "RhEmployeeNumber").FirstOrDefault();

            if (employee == null)
                return -1;


            // Verificar se o profile existe, caso não colocar padrão
            string idEmployee = employee.IdEmployees.ToString();
            // Looks for the employee's profile link whose period contains startDate; "-1" stands
            // for no link found.
            string idProfile = this._logic.CrudService.GetByFilters<EmployeeProfileDto>(new[]
                           {
                               CrudFilter.Equal("IdEmployee", Guid.Parse(idEmployee)),
                               CrudFilter.LessThanOrEqual("DataInit", startDate),
                               CrudFilter.GreaterThanOrEqual("DataEnd", startDate)
                           }).FirstOrDefault()?.IdProfile.ToString() ?? "-1";


            // A new profile is created both when no link exists and when the linked profile is the
            // application-wide AppIdentifiers.idProfile.
            if( idProfile == AppIdentifiers.idProfile.ToString() || idProfile == "-1")

            {
                AppLog.Log.Debug("Profile does not exist. Adding profile!");

                string name = employee.Name;
                // Names with more than two parts are shortened to first and last part; e.g. "Ana
                // Maria Silva" becomes "Ana Silva", while "Ana Silva" stays as it is.
                string[] nameVec = name.Split(' ');
                if (nameVec.Length > 2)
                    name = nameVec[0] + " " + nameVec[nameVec.Length - 1];

                idProfile = this._logic.Core.AddProfileDto(
                        name,
                        "Importação Excel",
                        "",
                        "",
                        true,
                        true
                    ).IdProfile.ToString();

                

                // Getting the application-wide profile id back from the add call is treated as a
                // failed creation.
                if (idProfile == AppIdentifiers.idProfile.ToString())
                {
                    AppLog.Log.Debug("Error adding profile!");
                    return -2;
                }
                else
                {
                    // Alterar dados do funcionario se necessario


                    int res = -1;
                    // The employee is reloaded by id, given the new profile and saved; res stays
                    // -1 when the reload finds nothing.
                    var emp = this._logic.CrudService.Get<EmployeeDto>(Guid.Parse(idEmployee));
                    if (emp != null)
                    {
                        emp.IdProfile = Guid.Parse(idProfile);
                        _logic.CrudService.Update<EmployeeDto>(emp);
                        res = 1;
                    }

                    // Aloca no profile
                    this._logic.CrudService.Add<EmployeeProfileDto>(new EmployeeProfileDto
                    {
                        IdEmployee = Guid.Parse(idEmployee),
                        IdProfile = Guid.Parse(idProfile),
                        DataInit = startDate,
                        DataEnd = new DateTime(2100, 1, 1)
                    });

                    // The new profile link has already been added before this check, so a -2 here
                    // still leaves that link stored.
                    if( res == -1)
                    {
                        AppLog.Log.Debug("Error changing profile");
                        return -2;
                    }
                }
            }



            // The end date is exclusive; e.g. from the 1st to the 3rd sets the 1st and 2nd only,
            // and equal dates set nothing but still return 1.
            while (startDate < endDate)
            {
                // Verificar se existe escala
                var monthSchedule = this._logic.CrudService.GetByFilters<ProfileMonthScheduleDto>(new[]
                            {
                               CrudFilter.Equal("IdProfile", Guid.Parse(idProfile)),
                               CrudFilter.Equal("Month", startDate.Month),
                               CrudFilter.Equal("Year", startDate.Year)
                            }).FirstOrDefault();

                string idMonthSchedule = string.Empty;
                // A profile has one month schedule per month and year, so the first day of a new
                // month creates an empty month schedule and links it to the profile.
                if (monthSchedule == null)
                {
                    // Adiciona escala
                    MonthScheduleDto month = new MonthScheduleDto();

                    this._logic.CrudService.Add(month);

                    // The new id is read back from the same object passed to Add.
                    idMonthSchedule = month.IdMonthSchedules.ToString();

                    if (Guid.TryParse(idMonthSchedule, out _))
                    {
                        this._logic.CrudService.Add<ProfileMonthScheduleDto>(new ProfileMonthScheduleDto
                        {
                            Year = startDate.Year,
                            Month = startDate.Month,
                            IdProfile = Guid.Parse(idProfile),
                            IdMonthSchedules = month.IdMonthSchedules
                        });
                    }
                    else
                    {
                        // Returns without undoing days already written, so earlier dates keep
                        // their new schedule.
                        return -3;
                    }
                }
                else
                {
                    // An existing month schedule is reused and only the current day's property is
                    // changed.
                    idMonthSchedule = monthSchedule.IdMonthSchedules.ToString();
                }



                if (Guid.TryParse(idMonthSchedule, out _))
                {
                    // Verifica se o codigo da escala existe
                    ScheduleDto schedule = this._logic.CrudService.GetByColumn<ScheduleDto>(scheduleCode, "Code").FirstOrDefault();

                    if (schedule != null)
                    {
                        // Altera a escala
                        MonthScheduleDto monthScheduleUpdate = this._logic.CrudService.Get<MonthScheduleDto>(Guid.Parse(idMonthSchedule));
                        if (monthScheduleUpdate != null)
                        {
                            // Finds the DayN property for the day of month, ignoring case; e.g.
                            // the 17th maps to Day17, and when no such property exists the day is
                            // skipped without an error.
                            PropertyInfo propertyInfo = typeof(MonthScheduleDto).GetProperty($"Day{startDate.Day}", BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                            if (propertyInfo != null)
                            {
                                propertyInfo.SetValue(monthScheduleUpdate, schedule.IdSchedules);

                                // Each day is saved on its own, so a failure part way leaves the
                                // earlier days updated.
                                this._logic.CrudService.Update(monthScheduleUpdate);
                            }
                        }
                    }
                    else
                    {
                        return -4;
                    }
                }
                else
                {
                    return -5;
                }

                // Advances a full day, keeping the time of day of startDate for the loop
                // comparison.
                startDate = startDate.AddDays(1);
            }



            return 1;
        }

        #endregion

        #region Metodos de acesso a Web Service

        /// <summary>
        /// Efetua a leitura dos cadastros de horários
        /// </summary>        
        /// <returns></returns>
        public DataTable ImportSchedulesToWS(string url, string login, string password)
        {
            // Columns are untyped and default to string; rows are added in the order the items
            // appear in the reply.
            DataTable table = new DataTable();
            table.Columns.Add("Schkz");
            table.Columns.Add("Rtext");



            try
            {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);

                // The application/soap+xml type matches the SOAP 1.2 envelope namespace used
                // below, unlike the exports' SOAP 1.1 form.
                req.ContentType = "application/soap+xml;charset=\"utf-8\"";
                req.Accept = "application/soap+xml";
                req.Method = "POST";

                NetworkCredential nc = new NetworkCredential(login, password);
                req.PreAuthenticate = true;
                req.Credentials = nc;

                // The request element is empty, so the service is asked for its full list with no
                // filter.
                string str = @"
        <soap:Envelope xmlns:soap=""http://www.w3.org/2003/05/soap-envelope"" xmlns:urn=""urn:sap-com:document:sap:soap:functions:mc-style"">
           <soap:Header/>
           <soap:Body>
              <urn:ZhrWsListagemHorarios/>
           </soap:Body>
        </soap:Envelope>";

                XmlDocument soapEnvelopeXml = new XmlDocument();
                soapEnvelopeXml.LoadXml(str.ToString());


                using (Stream stream = req.GetRequestStream())
                {
                    soapEnvelopeXml.Save(stream);
                }
                using (WebResponse response = req.GetResponse())
                {
                    using (StreamReader rd = new StreamReader(response.GetResponseStream()))
                    {
                        var soapResult = rd.ReadToEnd();

                        AppLog.Log.Debug("SAP Response: " + soapResult);

                        XmlDocument soapEnvelopeXmlResult = new XmlDocument();
                        // With no resolver set, the parser does not fetch any external resource
                        // referenced by the reply.
                        soapEnvelopeXmlResult.XmlResolver = null;
                        soapEnvelopeXmlResult.LoadXml(soapResult);



                        // GetElementsByTagName matches item elements at any depth in the reply,
                        // not only those under one parent.
                        XmlNodeList matchingNodes = soapEnvelopeXmlResult.GetElementsByTagName("item");
                        foreach (XmlNode node in matchingNodes)
                        {
                            // A missing child element gives an empty string rather than skipping
                            // the item.
                            string schkz = node["Schkz"]?.InnerText ?? string.Empty;
                            string rtext = node["Rtext"]?.InnerText ?? string.Empty;


                            table.Rows.Add(schkz, rtext);

                        }


                    }
                }
            }
            catch(Exception ex)
            {
                // Errors are logged and swallowed, so the caller gets whatever rows were added
                // before the failure, often an empty table.
                AppLog.Log.Error("SAP Import Error: " + ex.Message, ex);
            }

            return table;
        }

        /// <summary>
        /// Efetua a leitura dos cadastros de Faltas
        /// </summary>        
        /// <returns></returns>
        public DataTable ImportAbsencesFromWS(string url, string login, string password)
        {
            // Five string columns named after the reply's child elements; Begda and Endda are kept
            // as the text the service sends, not parsed as dates.
            DataTable table = new DataTable();
            table.Columns.Add("Moabw");
            table.Columns.Add("Subty");
            table.Columns.Add("Begda");
            table.Columns.Add("Endda");
            table.Columns.Add("Atext");


            // Same request flow as the schedules import, with only the requested operation and the
            // read fields changed.
            try
            {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);

                req.ContentType = "application/soap+xml;charset=\"utf-8\"";
                req.Accept = "application/soap+xml";
                req.Method = "POST";

                NetworkCredential nc = new NetworkCredential(login, password);
                req.PreAuthenticate = true;
                req.Credentials = nc;

                string str = @"
        <soap:Envelope xmlns:soap=""http://www.w3.org/2003/05/soap-envelope"" xmlns:urn=""urn:sap-com:document:sap:soap:functions:mc-style"">
           <soap:Header/>
           <soap:Body>
              <urn:ZhrWsListagemAusencias/>
           </soap:Body>
        </soap:Envelope>";

                XmlDocument soapEnvelopeXml = new XmlDocument();
                soapEnvelopeXml.LoadXml(str.ToString());


                using (Stream stream = req.GetRequestStream())
                {
                    soapEnvelopeXml.Save(stream);
                }
                using (WebResponse response = req.GetResponse())
                {
                    using (StreamReader rd = new StreamReader(response.GetResponseStream()))
                    {
                        var soapResult = rd.ReadToEnd();

                        AppLog.Log.Debug("SAP Response: " + soapResult);

                        XmlDocument soapEnvelopeXmlResult = new XmlDocument();
                        soapEnvelopeXmlResult.XmlResolver = null;
                        soapEnvelopeXmlResult.LoadXml(soapResult);



                        XmlNodeList matchingNodes = soapEnvelopeXmlResult.GetElementsByTagName("item");
                        foreach (XmlNode node in matchingNodes)
                        {
                            // Each field falls back to an empty string when its element is missing
                            // from the item.
                            string moabw = node["Moabw"]?.InnerText ?? string.Empty;
                            string subty = node["Subty"]?.InnerText ?? string.Empty;
                            string begda = node["Begda"]?.InnerText ?? string.Empty;
                            string endda = node["Endda"]?.InnerText ?? string.Empty;
                            string atext = node["Atext"]?.InnerText ?? string.Empty;


                            table.Rows.Add(moabw, subty, begda, endda, atext);

                        }


                    }
                }
            }
            catch (Exception ex)
            {
                // As with the schedules import, a failure returns the partial table, and the
                // caller cannot tell it apart from a short list.
                AppLog.Log.Error("SAP Import Error: " + ex.Message, ex);
            }

            return table;
        }

        /// <summary>
        /// Metodo para enviar dados de Dados de Alocação de mão de obra
        /// </summary>
        /// <param name="dataTable"></param>
        /// <param name="url"></param>
        /// <param name="login"></param>
        /// <param name="password"></param>
        public bool ExportToWSAllocation(string url, string login, string password, DataTable dataTable)
        {
            // Expects columns named startDate, endDate, number and quantity; a missing column
            // throws when the row is read, and that exception is caught below.
            try
            {

                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                req.Headers.Add(@"SOAP:Action");
                req.ContentType = "text/xml;charset=\"utf-8\"";
                req.Accept = "text/xml";
                req.Method = "POST";

                NetworkCredential nc = new NetworkCredential(login, password);
                req.PreAuthenticate = true;
                req.Credentials = nc;

                string str = "";
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    // Convert.ToDateTime parses with the current culture and then the dates are
                    // written as yyyy-MM-dd in the item.
                    DateTime aux1 = Convert.ToDateTime(dataTable.Rows[i]["startDate"]);
                    DateTime aux2 = Convert.ToDateTime(dataTable.Rows[i]["endDate"]);
                    string employeeMatricula = dataTable.Rows[i]["number"].ToString();
                    // Every item is sent with this same fixed Lgart value.
                    string codigoOperacao = "1040";
                    // The quantity is written exactly as the table's value formats to text.
                    string quantidadeHoras = dataTable.Rows[i]["quantity"].ToString();

                str += $@"
                <item>
                   <Pernr>{employeeMatricula}</Pernr>
                   <Begda>{aux1:yyyy-MM-dd}</Begda>
                   <Endda>{aux2:yyyy-MM-dd}</Endda>
                   <Lgart>{codigoOperacao}</Lgart>
                   <Anzhl>{quantidadeHoras}</Anzhl>
                </item>"; 

                }

                XmlDocument soapEnvelopeXml = new XmlDocument();
                soapEnvelopeXml.LoadXml(@"
        <soapenv:Envelope xmlns:soapenv=""http://schemas.xmlsoap.org/soap/envelope/"" xmlns:urn=""urn:sap-com:document:sap:soap:functions:mc-style"">
           <soapenv:Header/>
           <soapenv:Body>
              <urn:ZhrWsSubDeslocacao>
                 <ItSubdesloc>
                    " + str + @"
                 </ItSubdesloc>
              </urn:ZhrWsSubDeslocacao>
           </soapenv:Body>
        </soapenv:Envelope>");


                AppLog.Log.Debug("SAP Pelbevo request: " + soapEnvelopeXml.InnerXml);

                using (Stream stream = req.GetRequestStream())
                {
                    soapEnvelopeXml.Save(stream);
                }
                using (WebResponse response = req.GetResponse())
                {
                    using (StreamReader rd = new StreamReader(response.GetResponseStream()))
                    {
                        string soapResult = rd.ReadToEnd();
                        Console.WriteLine(soapResult);

                        AppLog.Log.Debug("SAP Pelbevo response: " + soapResult);
                    }
                }
                // True only after the reply has been read; the reply content itself is not
                // checked.
                return true;
            }
            catch (Exception ex)
            {
                // Network, HTTP and XML errors all end here. They are logged and the caller gets
                // false with the error.
                AppLog.Log.Error("SAP Pelbevo error: " + ex.Message, ex);
                ErrorMessage = ex.Message;
                return false;
            }
        }

        #endregion
    }
}

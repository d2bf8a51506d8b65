/*
 * Timer-driven import and export routines for the service. They push tasks to an SGM API, pull
 * employees from an SGM SQL Server database, read SAP text files and Rensanex spreadsheets from
 * folders, mark employees missing from a SAP list as deleted and remove them from devices, and
 * start a SAP web service pass. Each Check method first tests its own configuration fields. The
 * folder routines pass every listed file to a per-file processor, which imports it through the sap
 * object or DbMethods and then deletes it. Log lines are prefixed with ClientId when UseCloud is
 * set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceProcess;
using System.Data;
using track.infrastructure.logging;
using System.IO;
using track.application.Models;
using track.domain.Entities;
using track.infrastructure.integration;
using track.application.Logic.ImportExport;
using track.domain;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using System.Text.RegularExpressions;
using track.domain.Helpers;
using ExcelDataReader;

namespace time.track
{
    internal partial class timetrackService
    {
        #region Timers

        /// <summary>
        /// Runs two independent jobs. The first exports tasks to the SGM API when a URL is set and
        /// the current time is past a fixed cutoff. The second imports employees from the SGM
        /// database when all four connection settings are present and at least 120 minutes have
        /// passed since the last import. Exceptions are not caught here, so a failure in either job
        /// propagates to the caller.
        /// </summary>
        private void CheckExportTaksSGM()
        {

            AppLog.Log.Debug((UseCloud ? ClientId : "") + " URLSgmApi: " + URLSgmApi + " ");
            if (!string.IsNullOrEmpty(URLSgmApi) && DateTime.Now > new DateTime(2023, 06, 01))
            {

                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Start export SGM tasks " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                SgmApi sgm = new SgmApi(this.Logic, URLSgmApi);

                // Asks for tasks between lastSgmSend and now; this method reads lastSgmSend but
                // does not change it.
                DataTable dTable = sgm.GetTasksToExport(null, lastSgmSend, DateTime.Now,true,true);

                // The export call is skipped when the query returns null or no rows.
                if (dTable != null && dTable.Rows.Count > 0)
                {
                    sgm.ExportTasks(dTable);
                }

                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Finish export SGM tasks " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }

            if (!string.IsNullOrEmpty(HydraSgmServer) && !string.IsNullOrEmpty(HydraSgmDatabase) && !string.IsNullOrEmpty(HydraSgmLogin) && !string.IsNullOrEmpty(HydraSgmPassword))
            {
                if (lastSgmImportEmployees.AddMinutes(120) < DateTime.Now)
                {
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " Start import SGM employees " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    // The timestamp is stored before the query runs, so if the import throws
                    // partway, the next attempt still waits the full 120 minutes from this start.
                    lastSgmImportEmployees = DateTime.Now;
                    string connectString = string.Format("Data Source= {0};Initial Catalog= {1};User ID= {2};Password= {3}", HydraSgmServer, HydraSgmDatabase, HydraSgmLogin, HydraSgmPassword);
                    // SET DATEFORMAT ymd makes the server read date literals in this batch as
                    // year-month-day; rows arrive ordered by code.
                    string sqlCommand = "SET DATEFORMAT ymd SELECT * FROM Employee ORDER BY code;";
                    using (SqlConnection con = new SqlConnection(connectString))
                    {
                        DataSet ds = SqlHelper.ExecuteDataset(con, CommandType.Text, sqlCommand);

                        if (ds != null && ds.Tables.Count > 0)
                        {
                            DataTable dataTable = ds.Tables[0];
                            if (dataTable.Rows.Count > 0)
                            {
                                // Existing local employees are loaded once as a snapshot, and
                                // every source row is matched against it; employees inserted later
                                // in this loop are not in the snapshot.
                                DataTable sqlEmployees = this.DbMethods.getAllEmployeesDetails(AppIdentifiers.idUsers.ToString(), true, false);
                                for (int i = 0; i < dataTable.Rows.Count; i++)
                                {
                                    int number;
                                    // Source rows whose Code does not parse as an integer are
                                    // skipped without a log line.
                                    if (Int32.TryParse(dataTable.Rows[i]["Code"].ToString(), out number))
                                    {
                                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " Number to proccess " + number.ToString());

                                        bool active = Conversions.GetBoolFromString(dataTable.Rows[i]["Active"].ToString(), true);
                                        string employeeName = string.Format("{0} {1}", dataTable.Rows[i]["FirstName"], dataTable.Rows[i]["LastName"]);
                                        // Removes every digit and hyphen, then trims the ends; for
                                        // example "A-B 12 C" becomes "AB  C", keeping the inner
                                        // double space.
                                        employeeName = System.Text.RegularExpressions.Regex.Replace(employeeName, @"[\d-]", string.Empty).Trim();
                                        // Matches on employee number through a DataTable filter
                                        // expression; if several local rows share the number, only
                                        // the first is updated.
                                        DataRow[] drOld = sqlEmployees.Select(string.Format("number = '{0}'", number));
                                        if (drOld != null && drOld.Length > 0)
                                        {
                                            this.DbMethods.UpdateEmployee(drOld[0]["idEmployees"].ToString(), number, employeeName, active);
                                        }
                                        else
                                        {
                                            AppLog.Log.Debug((UseCloud ? ClientId : "") + " Insert number " + number.ToString());

                                            // Inserts a new employee with fixed default
                                            // identifiers, dates and flags; only the number, name,
                                            // active flag and a few parameter values come from the
                                            // source row or settings.
                                            string idEmployee = this.DbMethods.AddOrUpdateEmployee(number, employeeName, 0, 0, new DateTime(2000, 1, 1), AppIdentifiers.idDepartment, "", "", DateTime.Now, AppIdentifiers.idCity, "0",
                                                AppIdentifiers.idCountry, DateTime.Now, AppIdentifiers.idNationality, "", "", "", AppIdentifiers.idCity, AppIdentifiers.idCountry, "", "", "", "", "", "0", "defaultMen.gif", "", "", "", "", "", active, "", "0",
                                                true, AppIdentifiers.idProfile, "", AppIdentifiers.idAcademicDegree, "Full-Time", employeeName, 1, "", number.ToString(), "", Convert.ToInt32(this.Logic.Parameters.ParametersDto.UseHourPackage), 0, "0", "", 0, 4, 0, "", 0, "1", 0, "", "", "",
                                                AppIdentifiers.idCity, this.Logic.Parameters.ParametersDto.IgnoreHolidays, new DateTime(1900, 1, 1), "", "", this.Logic.Parameters.ParametersDto.IgnoreExtraHours, false, 0, 0, 0, false, false, "",
                                                true, true, "", AppIdentifiers.idCostCenter, "", "", "", "", "", new DateTime(1900, 1, 1), new DateTime(1900, 1, 1), new DateTime(2100, 12, 31), new DateTime(2100, 12, 31), false, false, "","","","","","","","","","","","","","","","",
                                                false, false, true,"",true,true, "");

                                            Guid idEmployeeGuid;
                                            // Continues only when the result is none of the codes
                                            // -1 to -5 and also parses as a Guid, so any other
                                            // result skips the vacation setup for this employee.
                                            if (idEmployee != "-1" && idEmployee != "-2" && idEmployee != "-3" && idEmployee != "-4" && idEmployee != "-5" && Guid.TryParse(idEmployee, out idEmployeeGuid))
                                            {
                                                List<VacationResumeDto> vacationResumeDtos = this.Logic.CrudService.GetByFilters<VacationResumeDto>(new[]
                                                {
                                                    CrudFilter.Equal("IdEmployee", Guid.Parse(idEmployee)),
                                                    CrudFilter.Equal("Year", DateTime.Now.Year)
                                                });
                                                // A vacation summary for the current year is created
                                                // only when none exists yet; an existing summary is
                                                // left untouched.
                                                if (vacationResumeDtos.Count == 0)
                                                {
                                                    this.Logic.Core.CalcVacationsResume(idEmployee, DateTime.Now.Year);

                                                    // Queried again because CalcVacationsResume is
                                                    // called only for its effect on stored data, and its
                                                    // return value is not used.
                                                    vacationResumeDtos = this.Logic.CrudService.GetByFilters<VacationResumeDto>(new[]
                                                    {
                                                        CrudFilter.Equal("IdEmployee", Guid.Parse(idEmployee)),
                                                        CrudFilter.Equal("Year", DateTime.Now.Year)
                                                    });

                                                    if (vacationResumeDtos.Count > 0)
                                                    {
                                                        VacationResumeDto vacationResumeDto = vacationResumeDtos[0];
                                                        // Overwrites the calculated total with the
                                                        // configured VacationsDays.
                                                        vacationResumeDto.Total = this.Logic.Parameters.ParametersDto.VacationsDays;
                                                        this.Logic.CrudService.Update<VacationResumeDto>(vacationResumeDto);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " Finish import SGM employees " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                }
            }
        }
        /// <summary>
        /// Processes every file currently in FolderSAPIn, connecting to the share with network
        /// credentials first when NeedNetworkCredentials is set. Any exception, whether from
        /// listing the folder or from one file's import, ends the whole pass and is logged. Files
        /// not yet reached remain for the next run.
        /// </summary>
        private void CheckFolderSAP()
        {
            try
            {
                if (FolderSAPIn != "")
                {
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " folder sap in");
                   
                    if (NeedNetworkCredentials)
                    {
                        using (UNCAccessWithCredentials.UNCAccessWithCredentials unc = new UNCAccessWithCredentials.UNCAccessWithCredentials())
                        {
                            // When the credentialed connection fails, no files are processed and
                            // nothing is logged.
                            if (unc.NetUseWithCredentials(FolderSAPIn, NetworkCredentialsLogin, NetworkCredentialsDomain, NetworkCredentialsPassword))
                            {
                                string[] arquivos = Directory.GetFiles(FolderSAPIn);
                                foreach (string file in arquivos)
                                {
                                    ProcessInFiles(file);
                                }
                            }
                        }
                    }
                    else
                    {
                        string[] arquivos = Directory.GetFiles(FolderSAPIn);
                        foreach (string file in arquivos)
                        {
                            ProcessInFiles(file);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error process IN files from SAP", ex);
            }
        }

        /// <summary>
        /// Picks an import by the lowercased file name. The two dated names are checked first. They
        /// are built from today's month and day as four digits, so month 3 and day 7 give
        /// funcionarios0307.txt. A file carrying another day's digits therefore falls through to
        /// the switch and reaches the default branch. Each import reads the file into a DataTable,
        /// then writes it and returns a count that is logged.
        /// </summary>
        private void ProcessInFiles(string fileName)
        {
            AppLog.Log.Debug((UseCloud ? ClientId : "") + " Proccess file: " + fileName);

            DataTable dtRes;
            int retInt;

            if (Path.GetFileName(fileName).ToLower().Equals(string.Format("funcionarios{0:MMdd}.txt", DateTime.Now)))
            {
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Proccess Employees");

                dtRes = this.sap.importFileEmployeesAO(fileName);
                retInt = this.sap.importDataTableEmployeesAO(dtRes);

                AppLog.Log.Debug((UseCloud ? ClientId : "") + " End process Employees. total number of imports: " + retInt.ToString());
            }
            else if (Path.GetFileName(fileName).ToLower().Equals(string.Format("hierarquias{0:MMdd}.txt", DateTime.Now)))
            {
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Proccess Hierarquias");

                dtRes = this.sap.importFileHierarchiesAO(fileName);
                retInt = this.sap.importDataTableHierarchiesAO(dtRes);

                AppLog.Log.Debug((UseCloud ? ClientId : "") + " End process Hierarquias. total number of imports: " + retInt.ToString());
            }
            else
            {
                // The name is lowercased and every label is lowercase, so matching ignores case.
                switch (Path.GetFileName(fileName).ToLower())
                {
                    case "centros_custo.txt":
                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " Proccess cost center");
                        break;
                    case "colaboradores.txt":
                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " Proccess Employees");

                        dtRes = this.sap.importFileEmployees(fileName);
                        retInt = this.sap.importDataTableEmployees(dtRes, false);

                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " End process Employees. total number of imports: " + retInt.ToString());
                        break;
                    case "colaboradordepartamentos.txt":
                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " Proccess Employees Departments");

                        dtRes = this.sap.importFileEmployeesDepartment(fileName);
                        retInt = this.sap.importDataTableEmployeesDepartment(dtRes);

                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " End process Employees Departments. total number of imports: " + retInt.ToString());
                        break;
                    case "colaboradorregrapht.txt":
                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " Proccess employees scales");

                        dtRes = this.sap.importFileEmployeesScales(fileName);
                        retInt = this.sap.importDataTableEmployeesScales(dtRes);

                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " End process employees scales. total number of imports: " + retInt.ToString());
                        break;
                    case "departamentos.txt":
                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " Proccess departments");

                        dtRes = this.sap.importFileDepartments(fileName);
                        retInt = this.sap.importDataTableDepartments(dtRes);

                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " End process departments. total number of imports: " + retInt.ToString());
                        break;
                    case "empreg_centro_custo.txt":
                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " Proccess employees cost center");
                        break;
                    case "empresas.txt":
                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " Proccess companies");
                        break;
                    case "planhortrabdiario.txt":
                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " Proccess schedules");

                        dtRes = this.sap.importFileSchedules(fileName);
                        retInt = this.sap.importDataTableSchedules(dtRes);

                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " End process schedules. total number of imports: " + retInt.ToString());
                        break;
                    case "regrasplanhortrab.txt":
                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " Proccess scales");

                        dtRes = this.sap.importFileScales(fileName);
                        retInt = this.sap.importDataTableScales(dtRes);

                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " End process scales. total number of imports: " + retInt.ToString());
                        break;
                    case "dadosorganizacionais.txt":
                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " Proccess sapOrganizationalData ");

                        dtRes = this.sap.importFileOrganizationalData(fileName);
                        retInt = this.sap.importDataTableOrganizationalData(dtRes);

                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " End process sapOrganizationalData . total number of imports: " + retInt.ToString());
                        break;
                    case "estruturaorganizacional.txt":
                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " Proccess sapOrganizationalData ");

                        dtRes = this.sap.importFileOrganizationalStructure(fileName);
                        retInt = this.sap.importDataTableOrganizationalStructure(dtRes);

                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " End process sapOrganizationalData . total number of imports: " + retInt.ToString());
                        break;

                    default:
                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " File does not recognized");
                        break;
                }
            }
            // The file is deleted whether or not its name was recognised. If an import throws,
            // this line is not reached and the file stays for the next pass.
            File.Delete(fileName);
        }
        /// <summary>
        /// Treats res as the full list of current employees. Every number in res is removed from
        /// the local hashtable. Each entry left over is marked old, disabled, deleted and without
        /// access, and its enrolment data is then removed from each enabled and connected device.
        /// Hashtable values are parsed as employee Guids.
        /// </summary>
        private void DeleteFromSAP(DataTable res)
        {
            try
            {
                Hashtable list = this.LoadHashtableEmployeesTime();
                foreach (DataRow dataRow in res.Rows)
                {
                    try
                    {
                        string key = dataRow["number"].ToString();
                        // Keys are compared with the string form of the number column, so both
                        // sides must format numbers the same way for a match.
                        if (list.ContainsKey(key))
                        {
                            list.Remove(key);
                        }
                    }
                    catch (Exception ex)
                    {
                        AppLog.Log.Error((UseCloud ? ClientId : "") + " Error: " + ex.Message, ex);
                    }
                }
                foreach (DictionaryEntry dictionaryEntry in list)
                {
                    AppLog.Log.Debug(string.Format("{0} Remove employee with number: {1}, and id: {2}", (UseCloud ? ClientId : "")
                        , dictionaryEntry.Value, dictionaryEntry.Key));

                    string employeeId = dictionaryEntry.Value.ToString();

                    // Guid.Parse throws when a value is not a Guid; that exception reaches the
                    // outer catch and stops processing of all remaining entries.
                    EmployeeDto employeeDto = this.Logic.CrudService.Get<EmployeeDto>(Guid.Parse(employeeId));
                    if (employeeDto != null)
                    {
                        employeeDto.OldEmployee = true;
                        employeeDto.Enable = false;
                        employeeDto.Deleted = true;
                        employeeDto.HasAccess = false;
                        this.Logic.CrudService.Update<EmployeeDto>(employeeDto);
                    }

                    // Each device has its own try, so one failing device does not stop deletion on
                    // the others.
                    for (int i = 0; i < this.Logic.Parameters.AllDevices.Count; i++)
                    {
                        try
                        {
                            DeviceConnections.DeviceConnection dv = ((DeviceConnections.DeviceConnection)this.Logic.Parameters.AllDevices[i]);
                            if (dv.Enable && dv.Connected)
                            {
                                // The employee's number is read from the database again for each
                                // device.
                                DataTable dataTable1 = this.DbMethods.getEmployee(employeeId, true);
                                if (dataTable1 != null && dataTable1.Rows.Count > 0)
                                {
                                    int employeeNumber = Convert.ToInt32(dataTable1.Rows[0]["number"]);
                                    // A stored number of -1 is never sent to a device.
                                    if (!(employeeNumber == -1))
                                    {
                                        // The second call with number 0 and the data refresh run
                                        // only when the first deletion reports success.
                                        if (dv.DeleteEnrollData(employeeNumber, 12))
                                        {
                                            dv.DeleteEnrollData(0, 12);
                                            dv.RefreshData();
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception e1)
                        {
                            AppLog.Log.Error((UseCloud ? ClientId : "") + " Error trying to verify new movs in device id " + ((DeviceConnections.DeviceConnection)this.Logic.Parameters.AllDevices[i]).IdDevice.ToString() + " name : " + ((DeviceConnections.DeviceConnection)this.Logic.Parameters.AllDevices[i]).Name, e1);
                        }
                    }
                }

            }

            catch (Exception e1)
            {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error removing employee from SAP", e1);
            }
        }

        /// <summary>
        /// Processes every file in ExcelLocation. As with the SAP folder, the first exception ends
        /// the pass and is logged.
        /// </summary>
        private void CheckRensanexExcel()
        {
            try
            {
                if (ExcelLocation != "")
                {
                    string[] arquivos = Directory.GetFiles(ExcelLocation);
                    foreach (string file in arquivos)
                    {
                        ProcessRensanexExcelFile(file);
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error process RENSANEX files: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Reads the first worksheet of a spreadsheet and updates or inserts one employee per row
        /// whose first cell is an integer. Column 0 is the number and column 1 the name. Column 2
        /// holds the personnel subarea date and column 3 the event date.
        /// </summary>
        private void ProcessRensanexExcelFile(string fileName)
        {
            AppLog.Log.Debug((UseCloud ? ClientId : "") + " Proccess file: " + fileName);
     
            // The name test is a substring match, so .xlsx names pass as well; any other file goes
            // straight to deletion.
            if (fileName.Contains(".xls"))
            {
                using (var stream = File.Open(fileName, FileMode.Open, FileAccess.Read))
                {
                    using (var reader = ExcelDataReader.ExcelReaderFactory.CreateReader(stream))
                    {
                        // AsDataSet returns one table per sheet without header handling, so a
                        // header row is skipped only because its first cell does not parse as an
                        // integer.
                        var resResult = reader.AsDataSet();
                        if (resResult.Tables.Count > 0)
                        {
                            AppLog.Log.Debug((UseCloud ? ClientId : "") + " Proccess excel file");

                            for (int i = 0; i < resResult.Tables[0].Rows.Count; i++)
                            {
                                int number;
                                if (Int32.TryParse(resResult.Tables[0].Rows[i][0].ToString(), out number))
                                {
                                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " Process number: " + number.ToString());

                                    string employeeName = resResult.Tables[0].Rows[i][1].ToString();
                                    // Defaults used when the date cells are empty: one year before
                                    // now, and now.
                                    DateTime personnelSubAreaDate = DateTime.Now.AddYears(-1);
                                    DateTime eventDate = DateTime.Now;
                                    if (resResult.Tables[0].Rows[i][2].ToString() != "")
                                    {
                                        // Convert.ToDateTime throws on text it cannot parse. The
                                        // exception leaves this method before the file is deleted,
                                        // and the caller's catch ends the pass.
                                        personnelSubAreaDate = Convert.ToDateTime(resResult.Tables[0].Rows[i][2]);
                                    }
                                    if (resResult.Tables[0].Rows[i][3].ToString() != "")
                                    {
                                        eventDate = Convert.ToDateTime(resResult.Tables[0].Rows[i][3]);
                                    }

                                    DataTable dt = this.DbMethods.GetEmployeeFromNumber(number, false, false);

                                    if (dt != null && dt.Rows.Count > 0) //if exists
                                    {
                                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " Number exists, Update employee");

                                        this.DbMethods.UpdateEmployeeRensanex(number, employeeName, eventDate, personnelSubAreaDate, dt.Rows[0]["idEmployees"].ToString());
                                    }
                                    else //insert
                                    {
                                        // The name, cut to at most 10 characters, is passed in the
                                        // pis position; for example "ABCDEFGHIJKL" becomes
                                        // "ABCDEFGHIJ".
                                        string pis = employeeName;
                                        if (pis.Length > 10)
                                        {
                                            pis = pis.Substring(0, 10);
                                        }

                                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " Number does not exists, insert employee");

                                        // The returned id is not used here, and no vacation
                                        // summary is created for employees inserted from the
                                        // spreadsheet.
                                        this.DbMethods.AddOrUpdateEmployee(number, employeeName, 0, 0, personnelSubAreaDate, AppIdentifiers.idDepartment, "", "", DateTime.Now, AppIdentifiers.idCity, "",
                                            AppIdentifiers.idCountry, eventDate, AppIdentifiers.idNationality, "", "", "", AppIdentifiers.idCity, AppIdentifiers.idCountry, "", "", "", "", "", "", "", "", "", "", "", "", true, "", "-1",
                                            true, AppIdentifiers.idProfile, "", AppIdentifiers.idAcademicDegree, "", pis, 0, "", number.ToString(), "", 0, 0, "", "", 0, 0, 0, "", 0, "0", 0, "", "", "", AppIdentifiers.idCity, this.Logic.Parameters.ParametersDto.IgnoreHolidays,
                                            new DateTime(1900, 1, 1), "", "", this.Logic.Parameters.ParametersDto.IgnoreExtraHours, false, 0, 0, 0, false, false, "", true, true, "", AppIdentifiers.idCostCenter, "", "", "", "", "", new DateTime(1900, 1, 1),
                                            new DateTime(1900, 1, 1), new DateTime(2100, 12, 31), new DateTime(2100, 12, 31), false, false, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", false, false, true, "", true, true, "");
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Runs for every file, including names without .xls, once reading has finished without
            // an exception.
            File.Delete(fileName);
        }

        /// <summary>
        /// Runs the SAP web service processing only when NeedToProcessSAPWS is set.
        /// </summary>
        private void CheckSapWS()
        {
            if (NeedToProcessSAPWS)
            {
                ProcessSapWS();
            }
        }
        #endregion
    }
}

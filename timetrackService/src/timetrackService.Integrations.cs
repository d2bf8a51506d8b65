/*
 * Runs the service's integration jobs, which move employees, clock movements, absences and
 * overtime, tasks and canteen bookings between this system and outside systems: a remote HR REST
 * API, files in local or network folders, a task API and an external SQL Server canteen database.
 * Each job takes one service configuration row and reads only the columns it needs, such as
 * apiUrl, sqlLogin/sqlPass, fileName, numberDaysBack or the sqlInstance group. Exports read
 * records not yet sent, push or write them, and then flag them as sent through DbMethods so later
 * runs skip them. Imports match incoming people against existing employees by number and either
 * update them or insert them with default settings taken from Logic.Parameters and AppIdentifiers.
 * Each method catches and logs its own exceptions, and every log line is prefixed with ClientId
 * when UseCloud is set so entries from different clients can be told apart.
 */
using ClosedXML.Excel;
using DataLayer;
using Microsoft.ApplicationBlocks.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Timers;
using track.application.Helpers;
using track.application.Logic;
using track.application.Logic.ImportExport;
using track.application.Models;
using track.composition;
using track.domain;
using track.domain.Entities;
using track.infrastructure.data;
using track.infrastructure.export;
using track.infrastructure.integration;
using track.infrastructure.logging;
using track.infrastructure.notifications;
using track.infrastructure.reporting;

namespace time.track
{
    using ExcelDataReader;
    using System.ServiceProcess;
    using System.Timers;

    internal partial class timetrackService
    {
        /// <summary>
        /// Pairs each employee's unexported clock movements into start/end intervals and posts each
        /// pair to the HR API, then flags the ids of successfully posted pairs as exported. Being
        /// async void, callers cannot await it or see its exceptions, so everything after the first
        /// await is guarded by this method's own try/catch.
        /// </summary>
        async void TalentiaExportMovements(string apiUrl, string login, string pass, DataTable dtEmployees)
        {
          try
          {
            TalentiaApi talentiaApi = new TalentiaApi(Logic, apiUrl, login, pass);

            // The connection is checked before any database work, so an unreachable API costs no
            // queries and only writes a debug line.
            bool testConnection = await talentiaApi.TestConnectionAsync();
            if (testConnection)
            {
                DataTable dtMoviments = new DataTable();
                dtMoviments.Columns.Add("idMovimentsEntry", typeof(string));
                dtMoviments.Columns.Add("idMovimentsExit", typeof(string));
                dtMoviments.Columns.Add("number", typeof(string));
                dtMoviments.Columns.Add("name", typeof(string));
                dtMoviments.Columns.Add("department", typeof(string));
                dtMoviments.Columns.Add("entry", typeof(string));
                dtMoviments.Columns.Add("exit", typeof(string));

                string listIdMoviments = "";
                string listIdEmployees = "";

                // Builds a quoted, comma-separated id list for use in the movement and
                // work-summary queries; for employees 5 and 9 it becomes '5', '9'.
                foreach (DataRow dr in dtEmployees.Rows)
                {
                    listIdEmployees += string.IsNullOrEmpty(listIdEmployees) ? string.Format("'{0}'", dr["idEmployees"]) : string.Format(", '{0}'", dr["idEmployees"]);
                }

                DataTable dtSource = DbMethods.GetMovementsNotExported(listIdEmployees);


                // With no pending movements the method stops here, before the work-summary query
                // and before anything is flagged.
                if (dtSource == null || dtSource.Rows.Count == 0)
                {
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " Does not exist movements to export");
                    return;
                }

                // The first and last rows as returned, before the sort below, set the date bounds
                // of the work-summary query.
                DateTime firstMovDate = Convert.ToDateTime(dtSource.Rows[0]["date"]);
                DateTime lastMovDate = Convert.ToDateTime(dtSource.Rows[dtSource.Rows.Count-1]["date"]);

                // The window runs from the day before the first movement to the last second of the
                // day after the last one, so work days that cross midnight are covered at both
                // ends: movements from day 10 to day 12 query day 9 00:00:00 through day 13
                // 23:59:59.
                DataTable dtWorkResume = DbMethods.GetWorkResume(firstMovDate.Date.AddDays(-1), lastMovDate.Date.AddDays(2).AddSeconds(-1), "", listIdEmployees, false, false, false, false, false, false);

                // Sorting by employee and then time is what makes the pairing loop below work,
                // since it carries state from one row to the next and expects one employee's
                // movements in order.
                dtSource = DataTableHelper.OrderDataTable(dtSource, "idEmployees, date");

                // Pairing state: lastMoveDate is the time of the pending start movement, lastDate
                // its work day and idMovimentsLast its id; default values mean no start is
                // pending.
                DateTime lastDate=new DateTime();
                DateTime lastMoveDate = new DateTime();
                string idMovimentsLast = "";
                string idEmployeesLast = "";
                foreach (DataRow dr in dtSource.Rows)
                {
                    string idEmployees = dr["idEmployees"].ToString();

                    // Clearing the state on each new employee keeps a pending start from being
                    // paired with another employee's movement.
                    if (idEmployeesLast != idEmployees)
                    {
                        lastMoveDate = new DateTime();
                        lastDate = new DateTime();
                        idMovimentsLast = "";
                        idEmployeesLast = idEmployees;
                    }

                    DateTime dateMove = Convert.ToDateTime(dr["date"]);
                    string movimentType = dr["movimentType"].ToString();
                    DateTime dayOfProccess = dateMove.Date;

                    // Finds the work-summary row whose startOfDay/endOfDay window strictly
                    // contains this movement and uses that row's date as the work day, so a 01:00
                    // exit after a night shift counts toward the previous day; with no match, or a
                    // time exactly on a boundary, the calendar date is used.
                    DataRow[] drs = dtWorkResume.Select(string.Format("'{0:yyyy-MM-dd HH:mm:ss}' > startOfDay AND '{1:yyyy-MM-dd HH:mm:ss}' < endOfDay", dateMove, dateMove));
                    if (drs != null && drs.Length > 0)
                    {
                        dayOfProccess = Convert.ToDateTime(drs[0]["date"]);
                    }
                   
                    // The first movement of a work day, of any type, becomes the pending start; a
                    // new day also drops a start that was left unpaired on the previous day.
                    if (lastDate != dayOfProccess)
                    {
                        lastMoveDate = dateMove;
                        lastDate = dayOfProccess;
                        idMovimentsLast = dr["idMoviments"].ToString();
                        continue;
                    }

                    // A further entry on the same day replaces the pending start, so entries at
                    // 08:00 and 08:05 followed by an exit at 12:00 send 08:05–12:00.
                    if ((movimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak.ToString()) ||
                        (movimentType == AppIdentifiers.idMovimentsTypeEntryExtraHours.ToString()) ||
                        (movimentType == AppIdentifiers.idMovimentsTypeEntryWork.ToString()))
                    {
                        lastMoveDate = dateMove;
                        lastDate = dayOfProccess;
                        idMovimentsLast = dr["idMoviments"].ToString();
                        continue;
                    }

                    // Any other movement type closes the pair. For entries at 08:00 and 13:00 and
                    // exits at 12:00 and 17:00 on one day, this sends 08:00–12:00 and 13:00–17:00,
                    // and both ids of each pair go to the list only when the API call returns
                    // true.
                    if (await talentiaApi.AddMovements(new TalentiaApi.Movements { UserIdentifier = dr["number"].ToString(), Startdate = lastMoveDate.ToString("yyyy-MM-dd HH:mm:ss"), Enddate = dateMove.ToString("yyyy-MM-dd HH:mm:ss") }))
                        listIdMoviments += string.IsNullOrEmpty(listIdMoviments) ? string.Format("'{0}', '{1}'", idMovimentsLast, dr["idMoviments"]) : string.Format(", '{0}', '{1}'", idMovimentsLast, dr["idMoviments"]);

                    // The state is cleared whether or not the post succeeded, so the next movement
                    // always opens a new pair; a failed pair's ids are not added and so are not
                    // flagged.
                    lastMoveDate = new DateTime();
                    lastDate = new DateTime();
                    idMovimentsLast = "";
                }

                // All successful pairs are flagged in one update after the loop; if an exception
                // ends the loop early, pairs already posted in this run are not flagged.
                if (!string.IsNullOrEmpty(listIdMoviments))
                    DbMethods.UpdateMovimentsExported(listIdMoviments);
            }
            else
            {
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Error connect to Talentia API");
            }
          }
          catch (Exception ex)
          {
            AppLog.Log.Error((UseCloud ? ClientId : "") + " Error " + ex.Message, ex);
          }
        }

        /// <summary>
        /// Reads the API address and credentials from the service row and starts the employee
        /// import from the HR API; an empty value in any of the three fields stops the job with a
        /// debug line.
        /// </summary>
        private void ImportEmployeesTalentia(DataRow serviceRow)
        {
            try
            {
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Start import employees Talentia" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                // The sqlLogin and sqlPass columns are used here as the API user and password.
                string apiUrl = serviceRow["apiUrl"].ToString();
                string login = serviceRow["sqlLogin"].ToString();
                string pass = serviceRow["sqlPass"].ToString();

                if (apiUrl == "" || login == "" || pass == "")
                {
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " Employees Talentia: url, login or password invalid ");
                    return;
                }

                // The called method is async void and returns to this point at its first await, so
                // the finish line below can be logged before the import has actually finished.
                TalentiaImportEmployees(apiUrl, login, pass);
            }
            catch (Exception e)
            {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error " + e.Message, e);
            }
            finally
            {
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Finish import employees Talentia " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        /// <summary>
        /// Fetches every person from the HR API and, for each one, updates the matching local
        /// employee by number or inserts a new one; the enabled flag, gender and admission date are
        /// derived from the API record.
        /// </summary>
        async void TalentiaImportEmployees(string apiUrl, string login, string pass)
        {
          try
          {
            TalentiaApi talentiaApi = new TalentiaApi(Logic, apiUrl, login, pass);

            bool testConnection = await talentiaApi.TestConnectionAsync();
            if (testConnection)
            {
                // The existing employees are read once as a snapshot for matching; it is not
                // refreshed inside the loop, so employees inserted during this run are not found
                // by later lookups.
                DataTable dtAllEmployees = DbMethods.getAllEmployeesDetails(AppIdentifiers.idUsers.ToString(), true, false);

                // An empty or null response ends the import before deserializing, and no employee
                // is changed.
                string employees = await talentiaApi.GetEmployees();
                if (string.IsNullOrEmpty(employees))
                {
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " Error get employees from API");
                    return;
                }

                // The JSON is mapped onto the TalentiaApi.Root model; the people to import are in
                // data.PERSON.
                var myDeserializedClass = JsonConvert.DeserializeObject<TalentiaApi.Root>(employees);

                foreach (var e in myDeserializedClass.data.PERSON)
                {
                    // Both dates start at a floor of the year 2000. A person with no relationship,
                    // or only older dates, keeps the floor.
                    DateTime lastDate = new DateTime(2000, 1, 1);
                    DateTime admissionDate = new DateTime(2000, 1, 1);

                    // Both dates keep the latest value across all of the person's company
                    // relationships, so the newest admission and the newest inactivation decide
                    // the result.
                    foreach (var d in e._COMPANYRELATIONSHIP)
                    {
                        if (d.DataDeInativacao>lastDate)
                        {
                            lastDate = d.DataDeInativacao;
                        }

                        if (d.DataDeAdimissao > admissionDate)
                        {
                            admissionDate = d.DataDeAdimissao;
                        }
                    }

                    // An employee is enabled while their latest inactivation date is still in the
                    // future, or when no relationship has an inactivation date (the floor).
                    bool enable = lastDate > DateTime.Now || lastDate == new DateTime(2000, 1, 1);

                    // Any gender value containing an uppercase F maps to 1 and everything else to
                    // 0; a null gender throws, and the outer catch then ends the import for all
                    // remaining people.
                    int sexo = 0;
                    if (e.Genero.Contains("F"))
                    {
                        sexo = 1;
                    }


                    // Matching is by employee number only, compared as text against the number
                    // column.
                    DataRow[] dr = dtAllEmployees.Select("number = '" + e.NumeroDeFuncionario + "'");
                    if (dr != null && dr.Length > 0)
                    {
                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " Update employee " + e.NumeroDeFuncionario);
                        // The update changes only number, name, birth date, enabled flag, API
                        // person id and gender; the number must parse as an int or the whole
                        // import stops.
                        DbMethods.UpdateEmployee(dr[0]["idEmployees"].ToString(), Convert.ToInt32(e.NumeroDeFuncionario), e.NomeDeColaborador, e.DataDeNascimento, enable, e.PERSON_ID.ToString(), sexo);
                    }
                    else
                    {
                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " insert employee " + e.NumeroDeFuncionario);
                        // New employees get fixed defaults for almost every field; only the
                        // number, name, gender, birth date, latest admission date, enabled flag
                        // and API person id come from the API record, along with the hour-package,
                        // ignore-holidays and ignore-extra-hours settings taken from the current
                        // parameters.
                        DbMethods.AddOrUpdateEmployee(Convert.ToInt32(e.NumeroDeFuncionario), e.NomeDeColaborador, sexo, 0, e.DataDeNascimento, AppIdentifiers.idDepartment, "", "", DateTime.Now, AppIdentifiers.idCity, "0", AppIdentifiers.idCountry, admissionDate, AppIdentifiers.idNationality, "", "", string.Empty, AppIdentifiers.idCity, AppIdentifiers.idCountry, "", "", "", string.Empty, string.Empty, "0", "", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, enable, string.Empty, "-1", true, AppIdentifiers.idProfile, "", AppIdentifiers.idAcademicDegree, "Full-Time", e.NomeDeColaborador, 1, string.Empty, e.PERSON_ID.ToString(), string.Empty, Convert.ToInt32(Logic.Parameters.ParametersDto.UseHourPackage), 0, "0", "", 0, 4, 0, string.Empty, 0, "1", 0, "", "", "", AppIdentifiers.idCity, Logic.Parameters.ParametersDto.IgnoreHolidays, new DateTime(1900, 1, 1), "", "", Logic.Parameters.ParametersDto.IgnoreExtraHours, false, 0, 0, 0, false, false, "", true, true, "", AppIdentifiers.idCostCenter, "", "", "", "", "", new DateTime(1900, 1, 1), new DateTime(1900, 1, 1), new DateTime(2100, 12, 31), new DateTime(2100, 12, 31), false, false, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", false, false, true, "", true, true, "");
                    }

                }

            }
            else
            {
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Error connect to Talentia API");
            }
          }
          catch (Exception ex)
          {
            AppLog.Log.Error((UseCloud ? ClientId : "") + " Error " + ex.Message, ex);
          }
        }

        /// <summary>
        /// Treats the configured fileName as a folder and imports every file in it as an employee
        /// file, logging in to the share first when network credentials are configured.
        /// </summary>
        private void ImportEmployeesGiaf(DataRow serviceRow)
        {
            try
            {
                string path = serviceRow["fileName"].ToString();

                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Start import GIAF file " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));


                if (NeedNetworkCredentials)
                {
                    using (UNCAccessWithCredentials.UNCAccessWithCredentials unc = new UNCAccessWithCredentials.UNCAccessWithCredentials())
                    {
                        // If the share login fails, no files are read and nothing is logged for
                        // that case.
                        if (unc.NetUseWithCredentials(path, NetworkCredentialsLogin, NetworkCredentialsDomain, NetworkCredentialsPassword))
                        {
                            string[] entries = Directory.GetFiles(path);

                            // Every file in the folder is handed on, whatever its extension; each
                            // is handled in its own try/catch, so one unreadable file does not
                            // stop the rest.
                            foreach (string fileName in entries)
                            {
                                ProcessImportEmployeesGiaf(fileName);
                            }
                        }
                    }
                }
                else
                {
                    string[] entries = Directory.GetFiles(path);

                    foreach (string fileName in entries)
                    {
                        ProcessImportEmployeesGiaf(fileName);
                    }
                }
            }
            catch (Exception e)
            {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error " + e.Message, e);
            }
            finally
            {
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Finish export movements CSV files " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        /// <summary>
        /// Reads one employee file into a DataTable and writes its rows to the database, logging
        /// how many employees were imported.
        /// </summary>
        private void ProcessImportEmployeesGiaf(string fileName)
        {
            try
            {
                GIAF giaf = new GIAF(Logic);
                DataTable dt =giaf.ImportFileEmployees(fileName);

               int rows = giaf.ImportDataTableEmployees(dt);
                AppLog.Log.Debug($"{(UseCloud ? ClientId : "")} Imported {rows} employees ");
            }
            catch (Exception e)
            {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error ProcessImportEmployeesGiaf: " + e.Message, e);
            }
        }

        /// <summary>
        /// Writes one absence and overtime file for the configured employees, covering
        /// numberDaysBack days, to the path in fileName.
        /// </summary>
        private void ExportAbsencesExtraHoursGiaf(DataRow serviceRow)
        {
            try
            {
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Start export GIAF file " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));



                if (NeedNetworkCredentials)
                {
                    string fileName = serviceRow["fileName"].ToString();

                    // Obter apenas o caminho da pasta
                    string folderPath = Path.GetDirectoryName(fileName);
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " trying to login in path: " + folderPath);

                    using (UNCAccessWithCredentials.UNCAccessWithCredentials unc = new UNCAccessWithCredentials.UNCAccessWithCredentials())
                    {

                        if (unc.NetUseWithCredentials(folderPath, NetworkCredentialsLogin, NetworkCredentialsDomain, NetworkCredentialsPassword))
                        {
                            AppLog.Log.Debug((UseCloud ? ClientId : "") + " succes in login on folder");

                            ProccessAbsencesExtraHoursGiaf(GetEmployees(serviceRow), serviceRow["fileName"].ToString(), Convert.ToInt32(serviceRow["numberDaysBack"]));
                        }
                        else
                        {
                            // A failed login is logged with the connection's last error code and
                            // no file is written.
                            AppLog.Log.Debug((UseCloud ? ClientId : "") + " error in login on folder: " + unc.LastError.ToString());
                        }
                    }
                }
                else
                {
                    ProccessAbsencesExtraHoursGiaf(GetEmployees(serviceRow), serviceRow["fileName"].ToString(), Convert.ToInt32(serviceRow["numberDaysBack"]));
                }
            }
            catch (Exception e)
            {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error " + e.Message, e);
            }
            finally
            {
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Finish export movements CSV files " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        /// <summary>
        /// Gathers absences and overtime for each employee from numberDays days back until now,
        /// merges them into one table and writes it to a file named from the fileName pattern;
        /// returns false when there is nothing to write or an error occurs.
        /// </summary>
        bool ProccessAbsencesExtraHoursGiaf(DataTable dtEmployees, string fileName, int numberDays)
        {
            try
            {
                DateTime now = DateTime.Now;

                GIAF giaf=new GIAF(Logic);
                DataTable dtAbsencesExtraHours=null;

                

                // The range starts at midnight numberDays days ago and ends at the current moment;
                // with numberDays 7 the range covers the last seven full days plus today so far.
                DateTime dtStartDate = DateTime.Now.Date.AddDays(-numberDays);

                DateTime dtEndDateAux = DateTime.Now;

                foreach (DataRow dr in dtEmployees.Rows)
                {
                    DataTable dt = giaf.GetAbsencesAndExtraHours(dr["idEmployees"].ToString(), dtStartDate, dtEndDateAux);
                    
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        // The first non-empty result is copied whole to get the column layout;
                        // later results are appended value by value, so each employee's table has
                        // to come back with the same column order.
                        if (dtAbsencesExtraHours == null || dtAbsencesExtraHours.Rows.Count == 0)
                        {
                            dtAbsencesExtraHours = dt.Copy();
                        } 
                        else
                        {
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                dtAbsencesExtraHours.Rows.Add(dt.Rows[i].ItemArray);
                            }
                        }
                    }
                }


                // Date and time placeholders in the path are replaced with the current moment.
                // Replace is case-sensitive, so MM (month) and mm (minutes) do not collide, but
                // the same letters anywhere else in the path, such as dd inside a folder name, are
                // replaced as well.
                fileName = fileName.Replace("yyyy", now.ToString("yyyy"))
                       .Replace("MM", now.ToString("MM"))
                       .Replace("dd", now.ToString("dd"))
                       .Replace("HH", now.ToString("HH"))
                       .Replace("mm", now.ToString("mm"))
                       .Replace("ss", now.ToString("ss"));

                // When no employee has anything in the range, no file is written, not even an
                // empty one.
                if (dtAbsencesExtraHours == null || dtAbsencesExtraHours.Rows.Count == 0) return false;


                giaf.GenerateFileAbsencesAndExtraHours(fileName, dtAbsencesExtraHours);

               


                return true;
            }
            catch (Exception e)
            {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error processing Out Files", e);
                return false;
            }
        }

        /// <summary>
        /// Writes this run's unexported movements for the configured employees to a CSV file at the
        /// fileName path, logging in to the share first when network credentials are configured.
        /// </summary>
        private void ExportMovementsCSV(DataRow serviceRow)
        {
            try
            {
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Start export movements CSV file " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));



                if (NeedNetworkCredentials)
                {
                    string fileName = serviceRow["fileName"].ToString();

                    // Obter apenas o caminho da pasta
                    string folderPath = Path.GetDirectoryName(fileName);
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " trying to login in path: " + folderPath);

                    using (UNCAccessWithCredentials.UNCAccessWithCredentials unc = new UNCAccessWithCredentials.UNCAccessWithCredentials())
                    {

                        if (unc.NetUseWithCredentials(folderPath, NetworkCredentialsLogin, NetworkCredentialsDomain, NetworkCredentialsPassword))
                        {
                            AppLog.Log.Debug((UseCloud ? ClientId : "") + " succes in login on folder");

                            // The login stays active only inside this using block, so the file has
                            // to be written before the block ends.
                            ProccessMovementsToCSV(GetEmployees(serviceRow), serviceRow["fileName"].ToString());
                        }
                        else
                        {
                            AppLog.Log.Debug((UseCloud ? ClientId : "") + " error in login on folder: " + unc.LastError.ToString());
                        }
                    }
                }
                else
                {
                    ProccessMovementsToCSV(GetEmployees(serviceRow), serviceRow["fileName"].ToString());
                }
            }
            catch (Exception e)
            {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error " + e.Message, e);
            }
            finally
            {
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Finish export movements CSV files " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        /// <summary>
        /// Writes every unexported movement of the given employees as one line of a CSV file, then
        /// flags those movements as exported; returns false when there is nothing to write or an
        /// error occurs.
        /// </summary>
        bool ProccessMovementsToCSV(DataTable dtEmployees, string fileName)
        {
            try
            {
                DateTime now = DateTime.Now;

                string listIdEmployees = "";
                foreach (DataRow dr in dtEmployees.Rows)
                {
                    listIdEmployees += string.IsNullOrEmpty(listIdEmployees) ? string.Format("'{0}'", dr["idEmployees"]) : string.Format(", '{0}'", dr["idEmployees"]);
                }

                // Uses the same placeholder substitution as the absence file, so a name pattern
                // such as movs_yyyyMMdd_HHmmss.csv gets a new name each second and runs do not
                // overwrite each other.
                fileName = fileName.Replace("yyyy", now.ToString("yyyy"))
                       .Replace("MM", now.ToString("MM"))
                       .Replace("dd", now.ToString("dd"))
                       .Replace("HH", now.ToString("HH"))
                       .Replace("mm", now.ToString("mm"))
                       .Replace("ss", now.ToString("ss"));

                // Unlike the API export, movements are not paired here: each movement becomes its
                // own line.
                DataTable dtMoviments = DbMethods.GetMovementsNotExported(listIdEmployees);

                // With no pending movements, the method returns before creating the file, so no
                // empty file appears.
                if (dtMoviments == null || dtMoviments.Rows.Count == 0) return false;


                // File.CreateText creates or overwrites the file at the resolved path.
                StreamWriter myFile = File.CreateText(fileName);

                string listIdMoviments = "";
                string textFile = "ID_User,DataMov";
                foreach (DataRow dr in dtMoviments.Rows)
                {
                    // Each line is the literal text "42,""<date>""" for employee number 42, with
                    // the date given to the millisecond when the column holds a DateTime; lines
                    // are separated by a bare line feed.
                    textFile += string.Format("\n\"{0},\"\"{1:yyyy-MM-dd HH:mm:ss.fff}\"\"\"", dr["number"], dr["date"]);
                    listIdMoviments += string.IsNullOrEmpty(listIdMoviments) ? string.Format("'{0}'", dr["idMoviments"]) : string.Format(", '{0}'", dr["idMoviments"]);
                }
                textFile += "\n";


                // The whole file is built in memory and written in a single call.
                myFile.Write(textFile);

                if (dtMoviments != null)
                {
                    dtMoviments.Dispose();
                }
                if (myFile != null)
                {
                    // The file is closed before any movement is flagged, so an exception while
                    // writing leaves all of them unflagged and they are picked up again on a later
                    // run.
                    myFile.Close();
                }
                

                // Flagging uses the id list built alongside the file lines, so exactly the
                // movements written to the file are marked.
                if (!string.IsNullOrEmpty(listIdMoviments))
                    DbMethods.UpdateMovimentsExported(listIdMoviments);

                return true;
            }
            catch (Exception e)
            {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error processing Out Files", e);
                return false;
            }
        }

        /// <summary>
        /// Sends tasks from the last numberDaysBack days to the task API; a row with no apiUrl
        /// skips the export without logging a reason.
        /// </summary>
        private void ExportTasksSgm(DataRow serviceRow)
        {
            try
            {
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Start export SGM tasks " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                string apiUrl = serviceRow["apiUrl"].ToString();

                if (!string.IsNullOrEmpty(apiUrl))
                {

                    int numberDaysBack = Convert.ToInt32(serviceRow["numberDaysBack"]);

                    SgmApi sgmApi = new SgmApi(Logic, apiUrl);

                    // The range runs from midnight numberDaysBack days ago up to now.
                    DataTable dt = sgmApi.GetTasksToExport(null, DateTime.Now.AddDays(-numberDaysBack).Date, DateTime.Now, true, true);

                    if (dt != null && dt.Rows.Count > 0)
                    {
                        // The export call is made only when at least one task was found.
                        sgmApi.ExportTasks(dt);
                    }

                }
            }
            catch (Exception e)
            {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error " + e.Message, e);
            }
            finally
            {
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Finish export SGM tasks " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        /// <summary>
        /// Inserts pending canteen bookings into the external canteen database one row at a time
        /// and flags each booking as sent right after its insert.
        /// </summary>
        void ExportPhcCanteen(DataRow serviceRow)
        {
            try
            {
                string sqlInstance = serviceRow["sqlInstance"].ToString();
                string sqlDatabase = serviceRow["sqlDatabase"].ToString();
                string sqlLogin = serviceRow["sqlLogin"].ToString();
                string sqlPass = serviceRow["sqlPass"].ToString();

                // All four connection fields must be filled; if any is empty, the job does nothing
                // except write the finish log line.
                if (!string.IsNullOrEmpty(sqlInstance) && !string.IsNullOrEmpty(sqlDatabase) && !string.IsNullOrEmpty(sqlLogin) && !string.IsNullOrEmpty(sqlPass))
                {
                    // Only bookings dated from one year before to one year after now are picked
                    // up.
                    DataTable dt = DbMethods.GetCanteenMenuReservationsToPhc("", DateTime.Now.AddYears(-1), DateTime.Now.AddYears(1));

                    if (dt != null && dt.Rows.Count > 0)
                    {
                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " Start export PHC canteen " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                        string connectionString = string.Format("Data Source= {0};" +
                                                     "Initial Catalog= {1};" +
                                                     "User ID= {2};" +
                                                     "Password= {3}", sqlInstance, sqlDatabase, sqlLogin, sqlPass);

                        string sql = "";
                        List<SqlParameter[]> rowsParameters = new List<SqlParameter[]>();
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            // The statement text is the same for every row, so it is set inside
                            // the loop only to show that at least one row exists; SET DATEFORMAT
                            // ymd makes the server read the date string as year-month-day.
                            sql = @"SET DATEFORMAT ymd 
                INSERT INTO cantina.[dbo].[cmarcacoes] 
                (empresa, nome, no, dstatus, tipo, ementa, ecomplemento1, ecomplemento2, rdata, marcada)
                VALUES (@empresa, @nome, @no, @dstatus, @tipo, @ementa, '', '', @rdata, '1')";

                            // The parameter sets are added in the same order as the rows of dt,
                            // which the flagging loop below relies on to match each insert with
                            // its booking.
                            rowsParameters.Add(new SqlParameter[]
                            {
                                new SqlParameter("@empresa", string.Format("{0}", dt.Rows[i]["employeeGroup"])),
                                new SqlParameter("@nome", string.Format("{0}", dt.Rows[i]["name"])),
                                new SqlParameter("@no", string.Format("{0}", dt.Rows[i]["number"])),
                                new SqlParameter("@dstatus", string.Format("{0}", dt.Rows[i]["position"])),
                                new SqlParameter("@tipo", string.Format("{0}", dt.Rows[i]["employeeGroupDescription"])),
                                new SqlParameter("@ementa", string.Format("{0}", dt.Rows[i]["plate"])),
                                new SqlParameter("@rdata", string.Format("{0}", dt.Rows[i]["date"]))
                            });

                            // Each booking is flagged as sent only after its insert succeeds
                            // below, so rows that were not inserted stay pending.
                        }

                        // Because the statement is set only inside the loop, it is non-empty
                        // exactly when there was at least one booking.
                        if (!string.IsNullOrEmpty(sql)) {
                            using (SqlConnection conn = new SqlConnection(connectionString))
                            {
                                int sent = 0;
                                foreach (SqlParameter[] parameters in rowsParameters)
                                {
                                    SqlHelper.ExecuteNonQuery(conn, CommandType.Text, sql, parameters);
                                    // The running index ties the parameter set just inserted to
                                    // the booking id in the same row of dt; if an insert throws,
                                    // the loop stops, bookings already inserted stay flagged and
                                    // the rest stay pending.
                                    DbMethods.UpdateCanteenMenuReservationsSendToPhc(dt.Rows[sent++]["id"].ToString());
                                }
                            }
                        }
                        

                    }




                }
            }
            catch (Exception e)
            {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error " + e.Message, e);
            }
            finally
            {
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Finish export PHC canteen " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        /// <summary>
        /// Reads the people list from the external canteen database through a stored procedure and
        /// updates or inserts a local employee for each row.
        /// </summary>
        void ImportPhcEmployeesCanteen(DataRow serviceRow)
        {
            try
            {
                string sqlInstance = serviceRow["sqlInstance"].ToString();
                string sqlDatabase = serviceRow["sqlDatabase"].ToString();
                string sqlLogin = serviceRow["sqlLogin"].ToString();
                string sqlPass = serviceRow["sqlPass"].ToString();

                if (!string.IsNullOrEmpty(sqlInstance) && !string.IsNullOrEmpty(sqlDatabase) && !string.IsNullOrEmpty(sqlLogin) && !string.IsNullOrEmpty(sqlPass))
                {
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " Start import PHC employees canteen " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                    string connectionString = string.Format("Data Source= {0};" +
                                                 "Initial Catalog= {1};" +
                                                 "User ID= {2};" +
                                                 "Password= {3}", sqlInstance, sqlDatabase, sqlLogin, sqlPass);

                    // The procedure is called with the fixed arguments 0 and an empty string, and
                    // only its first result table is used.
                    string sql = string.Format(@"exec[cantina].[dbo].[sp_cantina_utentes2] 0, ''");
                    using (SqlConnection conn = new SqlConnection(connectionString))
                    {
                        DataSet ds = SqlHelper.ExecuteDataset(conn, CommandType.Text, sql);

                        if (ds != null && ds.Tables.Count > 0)
                        {
                            DataTable dt = ds.Tables[0];

                            // An empty result ends the job without touching any employee.
                            if (dt.Rows.Count > 0)
                            {
                                try
                                {
                                    // Maps each cached employee's RH number to its employee id;
                                    // when two employees share an RH number, the first one in the
                                    // cache wins.
                                    Hashtable ht = new Hashtable();
                                    if (Logic.AuxiliarTables.Employees != null)
                                    {
                                        foreach (EmployeeDto e in Logic.AuxiliarTables.Employees)
                                        {
                                            if (!ht.ContainsKey(e.RhEmployeeNumber))
                                            {
                                                ht.Add(e.RhEmployeeNumber, e.IdEmployees.ToString());
                                            }
                                        }
                                    }


                                    // Any exception inside this loop ends processing of the
                                    // remaining rows and is logged with an empty message by the
                                    // inner catch.
                                    for (int i = 0; i < dt.Rows.Count; i++)
                                    {
                                        string phcNumber = dt.Rows[i]["no"].ToString();

                                        // The last employee number is read again for each row, so
                                        // every inserted employee raises it and the next insert
                                        // gets the following number.
                                        int lastNumber = DbMethods.getEmployeeLastNumber();
                                        int number = lastNumber + 1;
                                        // The external columns empresa, tipo and dstatus map to
                                        // department, role and status, the same columns the
                                        // canteen export writes from booking group, group
                                        // description and position.
                                        string name = dt.Rows[i]["nome"].ToString().Trim();
                                        string department = dt.Rows[i]["empresa"].ToString();
                                        string role = dt.Rows[i]["tipo"].ToString();
                                        string status = dt.Rows[i]["dstatus"].ToString();

                                        string idEmployee = "0";

                                        // The generated next number is checked against the
                                        // RH-number map first, and a hit uses that employee's id.
                                        if (ht.ContainsKey(number))
                                        {
                                            idEmployee = ht[number].ToString();
                                        }
                                        else if (ht.ContainsKey(phcNumber))
                                        {
                                            // When the external number is known as an RH number,
                                            // the database is asked for employees with that number
                                            // and the first one whose trimmed name matches,
                                            // ignoring case, is taken; if no name matches,
                                            // idEmployee stays "0" and a new employee is inserted.
                                            DataTable employees = DbMethods.GetEmployeeFromRHNumber(phcNumber, false);
                                            if (employees != null && employees.Rows.Count > 0)
                                            {
                                                for (int e = 0; e < employees.Rows.Count; e++)
                                                {
                                                    if (employees.Rows[e]["name"].ToString().Trim().Equals(name, StringComparison.InvariantCultureIgnoreCase))
                                                    {
                                                        idEmployee = employees.Rows[e]["idEmployees"].ToString();
                                                        break;
                                                    }
                                                }
                                            }
                                        }

                                        if (idEmployee != "0")
                                        {
                                            // The employee is read again to confirm it exists
                                            // before department, role and status are updated; if
                                            // it is not found, the row is skipped.
                                            DataTable employees = DbMethods.getEmployee(idEmployee, true);
                                            if (employees != null && employees.Rows.Count > 0)
                                            {
                                                DbMethods.UpdateEmployee(idEmployee, department, role, status);
                                            }

                                        }
                                        else
                                        {
                                            // New employees get the next sequential number, the
                                            // external number as RH number and the external
                                            // department, role and status; most other fields use
                                            // the same defaults as the HR API import, with
                                            // idEmployee still "0" passed as the id argument.
                                            DbMethods.AddOrUpdateEmployee(number,
                                                name,
                                                0,
                                                0,
                                                new DateTime(2000, 1, 1),
                                                AppIdentifiers.idDepartment, "",
                                                "",
                                                new DateTime(2000, 1, 1),
                                                AppIdentifiers.idCity,
                                                "0",
                                                AppIdentifiers.idCountry,
                                                DateTime.Now,
                                                AppIdentifiers.idNationality,
                                                "",
                                                "",
                                                string.Empty,
                                                AppIdentifiers.idCity,
                                                AppIdentifiers.idCountry,
                                                "",
                                                "",
                                                "",
                                                string.Empty,
                                                string.Empty,
                                                "0",
                                                "",
                                                string.Empty,
                                                string.Empty,
                                                string.Empty,
                                                string.Empty,
                                                string.Empty,
                                                true,
                                                string.Empty,
                                                idEmployee,
                                                true,
                                                AppIdentifiers.idProfile,
                                                "",
                                                AppIdentifiers.idAcademicDegree,
                                                "Full-Time",
                                                name,
                                                1,
                                                string.Empty,
                                                phcNumber,
                                                string.Empty,
                                                Convert.ToInt32(Logic.Parameters.ParametersDto.UseHourPackage) ,
                                                0,
                                                "0",
                                                "",
                                                0,
                                                4,
                                                0,
                                                string.Empty,
                                                0,
                                                "1",
                                                0,
                                                "",
                                                "",
                                                "",
                                                AppIdentifiers.idCity,
                                                Logic.Parameters.ParametersDto.IgnoreHolidays,
                                                new DateTime(1900,1,1),
                                                "",
                                                "",
                                                Logic.Parameters.ParametersDto.IgnoreExtraHours,
                                                false,
                                                0,
                                                0,
                                                0,
                                                false,
                                                false,
                                                "",
                                                true,
                                                true,
                                                "",
                                                AppIdentifiers.idCostCenter,
                                                "",
                                                "",
                                                "",
                                                "",
                                                "",
                                                new DateTime(1900,1,1),
                                                new DateTime(1900, 1, 1),
                                                new DateTime(2100,12,31),
                                                new DateTime(2100, 12, 31),
                                                false,
                                                false,
                                                "",
                                                "",
                                                "",
                                                "",
                                                "",
                                                "",
                                                department,
                                                role,
                                                "",
                                                "",
                                                "",
                                                "",
                                                status,
                                                "",
                                                "",
                                                "",
                                                false,
                                                false,
                                                true,
                                                "",
                                                true,
                                                true,
                                                "");
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    // The map is built once before the loop and is not updated
                                    // with employees inserted in this run.
                                    AppLog.Log.Error("",e);
                                }

                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error " + e.Message, e);
            }
            finally
            {
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Finish import PHC employees canteen " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }
    }
}

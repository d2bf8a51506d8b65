/*
 * Imports employee and hierarchy data into the application and exports absences as fixed-width
 * text or a SOAP request. Employee rows from a DataTable are matched on RhEmployeeNumber against
 * the cached AuxiliarTables.Employees list and then updated or created; card links and this year's
 * vacation total are adjusted, and the in-memory lists are kept in step. importFileHierarchiesAO
 * reads a pipe-separated file into a DataTable, and importDataTableHierarchiesAO turns those rows
 * into level 1 and level 2 superior links for the employees returned for each matching department.
 * For export, the getAbsences methods build per-employee rows, which generateFileAbsencesAO writes
 * as fixed-width lines and ExportToWS posts as one SOAP envelope.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using track.application.Dtos.Aggregates;
using track.domain;
using track.domain.Entities;
using track.application.ViewModels;
using SapViewModel = track.application.ViewModels.SapViewModel;
using track.application.Interfaces;
using track.infrastructure.logging;
using track.application.Models;

using System.Net;

namespace track.application.Logic.ImportExport
{
    public partial class SAP
    {
        /// <summary>
        /// Returns how many rows were updated or added; a row whose new employee fails to be added
        /// is not counted. Every column read below must exist in dtResult, or the row indexer
        /// throws and the import stops, leaving rows already processed in place.
        /// </summary>
        public int importDataTableEmployeesAO(DataTable dtResult)
        {
            var NR_IMPORTED = 0;
            for (var i = 0; i < dtResult.Rows.Count; i++)
            {
                // Codigo must convert to an integer; a blank or non-numeric value throws and stops
                // the whole import. Its string form is the key compared with RhEmployeeNumber.
                var number = Convert.ToInt32(dtResult.Rows[i]["Codigo"]);
                // Single quotes are stripped from every text field taken from the row.
                var name = dtResult.Rows[i]["Nome"].ToString().Replace("'", "");
                var card = dtResult.Rows[i]["Cartao"].ToString().Replace("'", "");
                var codeDep = dtResult.Rows[i]["CCst"].ToString().Replace("'", "");
                var sexo = dtResult.Rows[i]["Sexo"].ToString().Replace("'", "");
                var dependentes = dtResult.Rows[i]["Dependentes"].ToString().Replace("'", "");
                var diasFerias = dtResult.Rows[i]["DiasFerias"].ToString().Replace("'", "");
                var email = dtResult.Rows[i]["Email"].ToString().Replace("'", "");
                var dtAdmissao = dtResult.Rows[i]["DtIniAct"].ToString().Replace("'", "");
                var dtDemissao = dtResult.Rows[i]["DtFimAct"].ToString().Replace("'", "");
                var dtNasc = dtResult.Rows[i]["DtNasc"].ToString().Replace("'", "");

                // The default AppIdentifiers.idDepartment is kept when CCst is empty or when no
                // cached department has exactly that Code, since the string comparison is
                // case-sensitive.
                var idDepartment = AppIdentifiers.idDepartment;
                if (codeDep != "")
                {
                    var dep = _logic.AuxiliarTables.Departments.FirstOrDefault(x => x.Code == codeDep);
                    if (dep != null)
                    {
                        idDepartment = dep.IdDepartment;
                    }
                }

                // Only an exact "F" gives gender 1; "f", an empty value or anything else gives 0.
                var gender = sexo == "F" ? 1 : 0;
                var dependents = 0;
                // An empty or unparsable Dependentes leaves the count at 0.
                if (int.TryParse(dependentes, out var auxDependents))
                { 
                    dependents = auxDependents;
                }

                // An empty or non-numeric DiasFerias gives -1, and the year's vacation total is
                // then left as it is below.
                var holidays = -1;
                if (int.TryParse(diasFerias, out var auxHolidays))
                { 
                    holidays = auxHolidays;
                }

                // Fallbacks when a date doesn't parse: admission is the moment of import, and exit
                // and birth take the fixed values below. DateTime.TryParse follows the current
                // culture, so a day/month string can be read with day and month swapped on a
                // machine whose culture orders them the other way.
                var dtAd = DateTime.Now;
                var dtEx = new DateTime(2100, 12, 31);
                var dtBir = new DateTime(2000, 1, 1);

                if (DateTime.TryParse(dtAdmissao, out var auxDateTime))
                {
                    dtAd = auxDateTime;
                }
                if (DateTime.TryParse(dtDemissao, out auxDateTime))
                {
                    dtEx = auxDateTime;
                }
                if (DateTime.TryParse(dtNasc, out auxDateTime))
                {
                    dtBir = auxDateTime;
                }

                // Lookup runs against the in-memory list, not the store. New employees are added
                // to that list below, so a second row with the same Codigo in one table updates
                // the employee instead of creating a duplicate.
                var employee = _logic.AuxiliarTables.Employees.FirstOrDefault(x => x.RhEmployeeNumber == number.ToString());
                if (employee != null) //update if is exists
                {
                    // Number is left as it is on update; only RhEmployeeNumber was used to find
                    // the record.
                    employee.Name = name;
                    employee.Gender = gender;
                    employee.DateBirthDecrypt = dtBir;
                    employee.IdDepartment = idDepartment;
                    employee.JoinDateDecrypt = dtAd;
                    employee.CompanyEmailDecrypt = email;
                    employee.ExitDateDecrypt = dtEx;
                    employee.DependenceNumberDecrypt = dependents;

                    _logic.CrudService.Update(employee);

                    // Keeps the EmployeeDetails aggregate in step with the saved record; when the
                    // employee isn't in that list, nothing more happens.
                    var sel = _logic.EmployeeDetails.EmployeeList.FirstOrDefault(x => x.Employee.IdEmployees == employee.IdEmployees);
                    if (sel != null)
                    {
                        sel.Employee.UpdateFrom(employee);
                    }

                    //update or add card number
                    if (card != "")
                    {
                        try
                        {
                            // Only the first card returned is rewritten with the new number,
                            // reactivated and given CustomID 0, and any further cards stay as they
                            // are. An employee with no card gets a new card and a link row.
                            var employeecards = _logic.BiometricRepository.GetRfidCardDtoByEmployee(employee.IdEmployees);
                            if (employeecards != null && employeecards.Count > 0)
                            {
                                var crd = employeecards[0];
                                var success = -1;
                                if (crd != null)
                                {
                                    crd.Number = card;
                                    crd.Active = true;
                                    crd.CustomID = 0;
                                    _logic.CrudService.Update(crd);

                                    success = 0;
                                }
                                // Reached with -1 only when the first list entry is null, in which
                                // case nothing is written.
                                if (success == -1)
                                {
                                    AppLog.Log.Error("Error updating card to employee", null);
                                }
                            }
                            else
                            {
                                // The card is added first, and its IdRfidCards is read after that
                                // Add to fill the link row.
                                var crd = new RfidCardDto { Number = card, Active = true, CustomID = 0 };
                                _logic.CrudService.Add(crd);
                                _logic.CrudService.Add(new EmployeeRfidCardDto { IdEmployees = employee.IdEmployees, IdRfidCards = crd.IdRfidCards });
                            }
                        }
                        catch (Exception ex)
                        {
                            AppLog.Log.Error("Error processing card number", ex);
                        }
                    }

                    // Looks up this year's VacationResumeDto for the employee. When none exists,
                    // CalcVacationsResume runs and the query is repeated; if a row exists then,
                    // its Total is overwritten. For example, DiasFerias "22" sets Total to 22 for
                    // the current year.
                    if (holidays >= 0)
                    {
                        var vacations = _logic.CrudService.GetByFilters<VacationResumeDto>(
                            new List<CrudFilter> { CrudFilter.Equal("IdEmployee", employee.IdEmployees), CrudFilter.Equal("Year", DateTime.Now.Year) },
                            new CrudOrderBy[] { CrudOrderBy.Ascending("Year") });
                        if (vacations.Count == 0)
                        {
                            _logic.Core.CalcVacationsResume(employee.IdEmployees.ToString(), DateTime.Now.Year);
                            vacations = _logic.CrudService.GetByFilters<VacationResumeDto>(
                                new List<CrudFilter> { CrudFilter.Equal("IdEmployee", employee.IdEmployees), CrudFilter.Equal("Year", DateTime.Now.Year) },
                                new CrudOrderBy[] { CrudOrderBy.Ascending("Year") });
                        }

                        if (vacations.Count > 0)
                        {
                            // If the query returns several rows for the year, only the first is
                            // changed.
                            var vacation = vacations[0];
                            vacation.Total = holidays;
                            _logic.CrudService.Update(vacation);
                        }
                    }

                    // Updated rows always count, whatever the card or vacation outcome.
                    NR_IMPORTED += 1;
                }
                else //create if not exists
                {

                    // Number keeps the integer Codigo and RhEmployeeNumber its string form, so
                    // this employee is found by the lookup above on the next import.
                    employee = new EmployeeDto
                    {
                        Number = number,
                        RhEmployeeNumber = number.ToString(),
                        Name = name,
                        Gender = gender,
                        DateBirthDecrypt = dtBir,
                        IdDepartment = idDepartment,
                        JoinDateDecrypt = dtAd,
                        CompanyEmailDecrypt = email,
                        ExitDateDecrypt = dtEx,
                        DependenceNumberDecrypt = dependents
                    };
                    // When Add reports failure, the row is skipped entirely: no list entries, no
                    // card, no vacation work and no count.
                    var retEd = _logic.CrudService.Add(employee);
                    if (retEd)
                    {
                        // Both in-memory lists are extended so later rows in the same table, and
                        // later lookups by id, see this employee.
                        _logic.EmployeeDetails.EmployeeList.Add(new EmployeeAggregateDto
                        {
                            Employee = employee,
                            Department = _logic.AuxiliarTables.Departments.FirstOrDefault(x => x.IdDepartment == idDepartment)
                        });
                        _logic.AuxiliarTables.Employees.Add(employee);

                        // Same card creation as the update branch's no-card path, with failures
                        // logged and ignored.
                        if (card != "")
                        {
                            try
                            {
                                var crd = new RfidCardDto { Number = card, Active = true, CustomID = 0 };
                                _logic.CrudService.Add(crd);
                                _logic.CrudService.Add(new EmployeeRfidCardDto { IdEmployees = employee.IdEmployees, IdRfidCards = crd.IdRfidCards });
                            }
                            catch (Exception ex)
                            {
                                AppLog.Log.Error("Error processing card number", ex);
                            }
                        }
                        // For a new employee the vacation resume is always calculated, even when
                        // DiasFerias is empty. Total is then overwritten only for a valid
                        // DiasFerias.
                        _logic.Core.CalcVacationsResume(employee.IdEmployees.ToString(), DateTime.Now.Year);

                        if (holidays >= 0)
                        {
                            var vacations = _logic.CrudService.GetByFilters<VacationResumeDto>(
                                new List<CrudFilter> { CrudFilter.Equal("IdEmployee", employee.IdEmployees), CrudFilter.Equal("Year", DateTime.Now.Year) },
                                new CrudOrderBy[] { CrudOrderBy.Ascending("Year") });
                            // If the calculation produced no row for the year, Total is not set.
                            if (vacations.Count > 0)
                            {
                                var vacation = vacations[0];
                                vacation.Total = holidays;
                                _logic.CrudService.Update(vacation);
                            }
                        }

                        NR_IMPORTED += 1;
                    }
                }
            }

            return NR_IMPORTED;
        }

        /// <summary>
        /// Reads the file as ISO-8859-1, one row per non-empty line, splitting fields on '|' and
        /// trimming them. Missing trailing fields become empty strings and any field past the fifth
        /// is ignored. Example: "A1 | Name | 100" gives CdHrq "A1", DsHrq "Name", CdRsp1 "100", and
        /// CdRsp2 and CdHrqPai "". A line holding only spaces is not empty and yields a row with
        /// every field "".
        /// </summary>
        public DataTable importFileHierarchiesAO(string path)
        {
            var dataTable = new DataTable();
            dataTable.Columns.Add("CdHrq", typeof(string));
            dataTable.Columns.Add("DsHrq", typeof(string));
            dataTable.Columns.Add("CdRsp1", typeof(string));
            dataTable.Columns.Add("CdRsp2", typeof(string));
            dataTable.Columns.Add("CdHrqPai", typeof(string));
            if (dataTable != null)
            {
                dataTable.Rows.Clear();
            }
            using (var reader = new StreamReader(path, Encoding.GetEncoding("iso-8859-1")))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Length > 0)
                    {
                        var splitted = line.Split('|');

                        var cdHrq = splitted.Length > 0 ? splitted[0].Trim() : "";
                        var dsHrq = splitted.Length > 1 ? splitted[1].Trim() : "";
                        var cdRsp1 = splitted.Length > 2 ? splitted[2].Trim() : "";
                        var cdRsp2 = splitted.Length > 3 ? splitted[3].Trim() : "";
                        var cdHrqPai = splitted.Length > 4 ? splitted[4].Trim() : "";

                        // Rows.Add() appends a blank row that is then filled through the last
                        // index.
                        dataTable.Rows.Add();
                        dataTable.Rows[dataTable.Rows.Count - 1]["CdHrq"] = cdHrq;
                        dataTable.Rows[dataTable.Rows.Count - 1]["DsHrq"] = dsHrq;
                        dataTable.Rows[dataTable.Rows.Count - 1]["CdRsp1"] = cdRsp1;
                        dataTable.Rows[dataTable.Rows.Count - 1]["CdRsp2"] = cdRsp2;
                        dataTable.Rows[dataTable.Rows.Count - 1]["CdHrqPai"] = cdHrqPai;
                    }
                }
            }
            return dataTable;
        }

        /// <summary>
        /// Counts departments that were found and had at least one employee returned, not the links
        /// written. For each such employee, every existing EmployeeSuperiorDto row is deleted
        /// first. Then up to two links are added: level 1 from CdRsp1 and level 2 from CdRsp2. A
        /// code with no matching employee leaves that level out, so an employee can end with no
        /// superiors at all.
        /// </summary>
        public int importDataTableHierarchiesAO(DataTable dtResult)
        {
            var NR_IMPORTED = 0;
            for (var i = 0; i < dtResult.Rows.Count; i++)
            {
                var codeDep = dtResult.Rows[i]["CdHrq"].ToString().Replace("'", "");
                var codeRsp1 = dtResult.Rows[i]["CdRsp1"].ToString().Replace("'", "");
                var codeRsp2 = dtResult.Rows[i]["CdRsp2"].ToString().Replace("'", "");

                // The department is looked up in the store by Code, not in the cached list; when
                // several match, the first by Name is used.
                var dep = _logic.CrudService.GetByColumn<DepartmentDto>(codeDep, "Code", new CrudOrderBy[] {
                    CrudOrderBy.Ascending("Name")
                }).FirstOrDefault();
                if (dep != null)
                {
                    var empDep = _logic.EmployeeRepository.GetEmployeesBySectorAvailable(new List<Guid> { dep.IdDepartment }, Guid.Empty);
                    if (empDep != null && empDep.Count > 0)
                    {
                        NR_IMPORTED += 1;
                        foreach (var emp in empDep)
                        {
                            var idEmployee = emp.IdEmployees;

                            // Deleting before adding makes a repeated import replace the links
                            // instead of stacking duplicates. It also clears superiors set by any
                            // other means.
                            _logic.CrudService.DeleteByColumn<EmployeeSuperiorDto>(idEmployee, "IdEmployees");

                            //Supervisor (Resp1)
                            if (codeRsp1 != "")
                            {
                                // The supervisor is the first employee in the store whose
                                // RhEmployeeNumber equals the code exactly.
                                var supervisor = _logic.CrudService.GetByColumn<EmployeeDto>(codeRsp1, "RhEmployeeNumber").FirstOrDefault();
                                if (supervisor != null)
                                {
                                    _logic.CrudService.Add(new EmployeeSuperiorDto
                                    {
                                        IdEmployees = idEmployee,
                                        IdEmployeesSuperior = supervisor.IdEmployees,
                                        Level = 1,
                                        TypeOfLevel = "0,1,2"
                                    });
                                    
                                }
                            }

                            //Supervisor 2 (Resp2)
                            if (codeRsp2 != "")
                            {
                                var supervisor2 = _logic.CrudService.GetByColumn<EmployeeDto>(codeRsp2, "RhEmployeeNumber").FirstOrDefault();
                                if (supervisor2 != null)
                                {
                                    _logic.CrudService.Add(new EmployeeSuperiorDto
                                    {
                                        IdEmployees = idEmployee,
                                        IdEmployeesSuperior = supervisor2.IdEmployees,
                                        Level = 2,
                                        TypeOfLevel = "0,1,2"
                                    });
                                }
                            }
                        }
                    }
                }
            }

            return NR_IMPORTED;
        }

        /// <summary>
        /// Builds export rows for one employee between startDate and endDate. Guid.Parse throws on
        /// a malformed id, and an id missing from the cached employees gives an empty list.
        /// Absences whose reason has GroupOnExport merge into one row per reason, other absences
        /// give one row each, and any vacations add one final row.
        /// </summary>
        public List<SapViewModel.SapAbsence> getAbsencesAO(string idEmployee, DateTime startDate, DateTime endDate)
        {
            var absences = new List<SapViewModel.SapAbsence>();

            var idEmp = Guid.Parse(idEmployee);
            var listIdEmp = new List<Guid> { idEmp };
            var emp = _logic.AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == idEmp);
            if (emp == null)
                return absences;

            var fullAbsences = _logic.AbsenceRepository.GetAbsencesWithReasonListDto(listIdEmp, startDate, endDate, null, 0, 1, true);
            if (fullAbsences != null)
            {
                // Keyed by reason id. The tuple holds the employee code, name, reason code, first
                // start, latest end and the summed duration.
                var groupAbsences = new Dictionary<Guid, Tuple<string, string, string, DateTime, DateTime, TimeSpan>>();

                foreach (var absence in fullAbsences)
                {
                    var dtStart = absence.StartDate;
                    var dtEnd = absence.EndDate;
                    // The duration comes from the absence's Hours and Minutes, not from the
                    // start-to-end span. Example: 3 h 30 min gives Quantity "3.50", or "3,50"
                    // under a culture with a comma decimal separator.
                    var hours = new TimeSpan(absence.Hours, absence.Minutes, 0);

                    // An employee with a blank RhEmployeeNumber is exported under the integer
                    // Number instead.
                    var rhCode = emp.RhEmployeeNumber.Trim();
                    if (rhCode == string.Empty)
                    {
                        rhCode = emp.Number.ToString();
                    }

                    if (absence.Reason.GroupOnExport)
                    {
                        // A repeat of the same reason keeps the first start and the first entry's
                        // codes, takes this absence's end, and adds its duration. Example: 2 h on
                        // one day and 4 h two days later give one row spanning both days with
                        // Quantity "6.00". The end is whichever absence comes last in the order
                        // the repository returns.
                        if (groupAbsences.ContainsKey(absence.Reason.IdReasons))
                        {
                            groupAbsences[absence.Reason.IdReasons] = new Tuple<string, string, string, System.DateTime, System.DateTime, System.TimeSpan>(
                                groupAbsences[absence.Reason.IdReasons].Item1,
                                groupAbsences[absence.Reason.IdReasons].Item2,
                                groupAbsences[absence.Reason.IdReasons].Item3,
                                groupAbsences[absence.Reason.IdReasons].Item4,
                                dtEnd,
                                groupAbsences[absence.Reason.IdReasons].Item6.Add(hours)
                            );
                        }
                        else
                        {
                            groupAbsences.Add(absence.Reason.IdReasons, new Tuple<string, string, string, System.DateTime, System.DateTime, System.TimeSpan>(
                                rhCode,
                                emp.Name,
                                absence.Reason.Code,
                                dtStart,
                                dtEnd,
                                hours
                            ));
                        }
                    }
                    else
                    {
                        // Ungrouped rows carry dates as ddMMyyyy (eight digits) and times as HHmm,
                        // so 09:30 becomes "0930".
                        absences.Add(new SapViewModel.SapAbsence
                        {
                            RhEmployeeNumber = rhCode,
                            EmployeeName = emp.Name,
                            ReasonCode = absence.Reason.Code,
                            StartDate = dtStart.ToString("ddMMyyyy"),
                            EndDate = dtEnd.ToString("ddMMyyyy"),
                            Quantity = string.Format("{0:0.00}", hours.TotalHours),
                            StartTime = dtStart.ToString("HHmm"),
                            EndTime = dtEnd.ToString("HHmm"),
                        });
                    }
                }

                // Grouped rows come after all ungrouped ones, with empty StartTime and EndTime.
                if (groupAbsences.Count > 0)
                {
                    foreach (var entry in groupAbsences)
                    {
                        absences.Add(new SapViewModel.SapAbsence
                        {
                            RhEmployeeNumber = entry.Value.Item1,
                            EmployeeName = entry.Value.Item2,
                            ReasonCode = entry.Value.Item3,
                            StartDate = entry.Value.Item4.ToString("ddMMyyyy"),
                            EndDate = entry.Value.Item5.ToString("ddMMyyyy"),
                            Quantity = string.Format("{0:0.00}", entry.Value.Item6.TotalHours),
                            StartTime = "",
                            EndTime = ""
                        });
                    }
                }
            }

            // All vacation records in the range collapse into one row under the VacationsCode
            // parameter. It runs from the first record's start to the last record's end, in the
            // order returned. Quantity is the number of records, not hours: three records give
            // "3.00", which generateFileAbsencesAO writes as "300".
            var vacations = _logic.VacationRepository.GetVacationListDto(listIdEmp, startDate, endDate, 1);
            if (vacations != null && vacations.Any())
            {
                var firstDate = vacations.First().StartDate;
                var lastDate = vacations.Last().EndDate;

                var rhCode = emp.RhEmployeeNumber.Trim();
                if (rhCode == string.Empty)
                {
                    rhCode = emp.Number.ToString();
                }

                absences.Add(new SapViewModel.SapAbsence
                {
                    RhEmployeeNumber = rhCode,
                    EmployeeName = emp.Name,
                    ReasonCode = _logic.Parameters.ParametersDto.VacationsCode,
                    StartDate = firstDate.ToString("ddMMyyyy"),
                    EndDate = lastDate.ToString("ddMMyyyy"),
                    Quantity = string.Format("{0:0.00}", vacations.Count),
                    StartTime = "",
                    EndTime = "",
                });
            }

            return absences;
        }

        /// <summary>
        /// Writes one line per row, each field right-aligned by left-padding with spaces to widths
        /// 8, 4, 8, 8, 7, 4 and 4, for 43 characters in all. A longer value is not cut, so it
        /// shifts every later field to the right. File.CreateText replaces any existing file at
        /// fileName.
        /// </summary>
        public void generateFileAbsencesAO(string fileName, List<SapViewModel.SapAbsence> data)
        {
            var writer = File.CreateText(fileName);

            foreach (var item in data)
            {
                var line = "";
                var aux = item.RhEmployeeNumber;
                while (aux.Length < 8) aux = " " + aux;
                line += aux;
                aux = item.ReasonCode;
                while (aux.Length < 4) aux = " " + aux;
                line += aux;
                aux = item.StartDate;
                while (aux.Length < 8) aux = " " + aux;
                line += aux;
                aux = item.EndDate;
                while (aux.Length < 8) aux = " " + aux;
                line += aux;
                // The decimal separator is dropped, so "6.00" becomes "600" and is padded to seven
                // characters with four leading spaces. The two decimals are always present, so the
                // value reads as hundredths.
                aux = item.Quantity.Replace(",", "").Replace(".", "");
                while (aux.Length < 7) aux = " " + aux;
                line += aux;
                aux = item.StartTime;
                while (aux.Length < 4) aux = " " + aux;
                line += aux;
                aux = item.EndTime;
                while (aux.Length < 4) aux = " " + aux;
                line += aux;

                writer.WriteLine(line);
            }

            writer?.Close();
        }

        /// <summary>
        /// Each line has eight '|'-separated fields: employee (8), the same ddMMyyyy date twice,
        /// code (4), quantity (9), the same HHmm time twice, and a final single space. Unlike the
        /// absence file, the quantity keeps its separator, and padding only lengthens values.
        /// </summary>
        public void generateFileExtraHoursAO(string fileName, List<SapViewModel.SapExtraHour> data)
        {
            var writer = File.CreateText(fileName);

            foreach (var item in data)
            {
                var line = "";
                // When item.Date doesn't parse under the current culture, the moment of writing
                // supplies both the date and the time fields.
                var dt = DateTime.Now;
                if (DateTime.TryParse(item.Date, out var auxDate))
                {
                    dt = auxDate;
                }

                var aux = item.RhEmployeeNumber;
                while (aux.Length < 8) aux = " " + aux;
                line += aux + "|";
                aux = dt.ToString("ddMMyyyy");
                while (aux.Length < 8) aux = " " + aux;
                line += aux + "|";
                aux = dt.ToString("ddMMyyyy");
                while (aux.Length < 8) aux = " " + aux;
                line += aux + "|";
                aux = item.Code;
                while (aux.Length < 4) aux = " " + aux;
                line += aux + "|";
                aux = item.Quantity;
                while (aux.Length < 9) aux = " " + aux;
                line += aux + "|";
                aux = dt.ToString("HHmm");
                while (aux.Length < 4) aux = " " + aux;
                line += aux + "|";
                aux = dt.ToString("HHmm");
                while (aux.Length < 4) aux = " " + aux;
                line += aux + "|";
                aux = " ";
                while (aux.Length < 1) aux = " " + aux;
                line += aux;

                writer.WriteLine(line);
            }

            writer?.Close();
        }


        /// <summary>
        /// Selection, grouping and the vacation collapse follow getAbsencesAO, but dates are
        /// yyyy-MM-dd and times HH:mm:ss. Grouped rows use "00:00:00" for both times instead of
        /// blanks, and the vacation row takes its times from the first start and the last end.
        /// </summary>
        public List<SapViewModel.SapAbsencePelbevo> getAbsencesAOPelbevo(string idEmployee, DateTime startDate, DateTime endDate)
        {
            var absences = new List<SapViewModel.SapAbsencePelbevo>();

            var idEmp = Guid.Parse(idEmployee);
            var listIdEmp = new List<Guid> { idEmp };
            var emp = _logic.AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == idEmp);
            if (emp == null)
                return absences;

            var fullAbsences = _logic.AbsenceRepository.GetAbsencesWithReasonListDto(listIdEmp, startDate, endDate, null, 0, 1, true);
            if (fullAbsences != null)
            {
                var groupAbsences = new Dictionary<Guid, Tuple<string, string, string, DateTime, DateTime, TimeSpan>>();

                foreach (var absence in fullAbsences)
                {
                    var dtStart = absence.StartDate;
                    var dtEnd = absence.EndDate;
                    var hours = new TimeSpan(absence.Hours, absence.Minutes, 0);

                    var rhCode = emp.RhEmployeeNumber.Trim();
                    if (rhCode == string.Empty)
                    {
                        rhCode = emp.Number.ToString();
                    }

                    if (absence.Reason.GroupOnExport)
                    {
                        // Same merge as in getAbsencesAO: first start kept, end replaced and
                        // durations summed per reason.
                        if (groupAbsences.ContainsKey(absence.Reason.IdReasons))
                        {
                            groupAbsences[absence.Reason.IdReasons] = new Tuple<string, string, string, System.DateTime, System.DateTime, System.TimeSpan>(
                                groupAbsences[absence.Reason.IdReasons].Item1,
                                groupAbsences[absence.Reason.IdReasons].Item2,
                                groupAbsences[absence.Reason.IdReasons].Item3,
                                groupAbsences[absence.Reason.IdReasons].Item4,
                                dtEnd,
                                groupAbsences[absence.Reason.IdReasons].Item6.Add(hours)
                            );
                        }
                        else
                        {
                            groupAbsences.Add(absence.Reason.IdReasons, new Tuple<string, string, string, System.DateTime, System.DateTime, System.TimeSpan>(
                                rhCode,
                                emp.Name,
                                absence.Reason.Code,
                                dtStart,
                                dtEnd,
                                hours
                            ));
                        }
                    }
                    else
                    {
                        // HH in the time format is the 24-hour clock, so 14:05 gives "14:05:00".
                        absences.Add(new SapViewModel.SapAbsencePelbevo
                        {
                            RhEmployeeNumber = rhCode,
                            EmployeeName = emp.Name,
                            ReasonCode = absence.Reason.Code,
                            StartDate = dtStart.ToString("yyyy-MM-dd"),
                            EndDate = dtEnd.ToString("yyyy-MM-dd"),
                            Quantity = string.Format("{0:0.00}", hours.TotalHours),
                            StartTime = dtStart.ToString("HH:mm:ss"),
                            EndTime = dtEnd.ToString("HH:mm:ss"),
                        });
                    }
                }

                if (groupAbsences.Count > 0)
                {
                    foreach (var entry in groupAbsences)
                    {
                        absences.Add(new SapViewModel.SapAbsencePelbevo
                        {
                            RhEmployeeNumber = entry.Value.Item1,
                            EmployeeName = entry.Value.Item2,
                            ReasonCode = entry.Value.Item3,
                            StartDate = entry.Value.Item4.ToString("yyyy-MM-dd"),
                            EndDate = entry.Value.Item5.ToString("yyyy-MM-dd"),
                            Quantity = string.Format("{0:0.00}", entry.Value.Item6.TotalHours),
                            StartTime = "00:00:00",
                            EndTime = "00:00:00"
                        });
                    }
                }
            }

            var vacations = _logic.VacationRepository.GetVacationListDto(listIdEmp, startDate, endDate, 1);
            if (vacations != null && vacations.Any())
            {
                var firstDate = vacations.First().StartDate;
                var lastDate = vacations.Last().EndDate;

                var rhCode = emp.RhEmployeeNumber.Trim();
                if (rhCode == string.Empty)
                {
                    rhCode = emp.Number.ToString();
                }

                // Quantity is again the number of vacation records formatted with two decimals;
                // ExportToWS turns any comma into a dot before sending.
                absences.Add(new SapViewModel.SapAbsencePelbevo
                {
                    RhEmployeeNumber = rhCode,
                    EmployeeName = emp.Name,
                    ReasonCode = _logic.Parameters.ParametersDto.VacationsCode,
                    StartDate = firstDate.ToString("yyyy-MM-dd"),
                    EndDate = lastDate.ToString("yyyy-MM-dd"),
                    Quantity = string.Format("{0:0.00}", vacations.Count),
                    StartTime = firstDate.ToString("HH:mm:ss"),
                    EndTime = lastDate.ToString("HH:mm:ss"),
                });
            }

            return absences;
        }

        /// <summary>
        /// Posts every row in one SOAP request and returns true once a response body has been read;
        /// that body is only logged, not inspected. Any exception while building the XML, sending
        /// or reading (including HTTP error statuses, which GetResponse raises as WebException)
        /// sets ErrorMessage and returns false. An empty dataList still sends an envelope with an
        /// empty ItFaltas.
        /// </summary>
        public bool ExportToWS(string url, string login, string password, List<SapViewModel.SapAbsencePelbevo> dataList)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Headers.Add(@"SOAP:Action");
                request.ContentType = "text/xml;charset=\"utf-8\"";
                request.Accept = "text/xml";
                request.Method = "POST";

                var cred = new NetworkCredential(login, password);
                // With PreAuthenticate, after a first successful authentication the credentials go
                // out with later requests to the same URI without waiting for a challenge.
                request.PreAuthenticate = true;
                request.Credentials = cred;

                // Each row becomes one item element. Commas in Quantity become dots, so "3,50"
                // from a comma-decimal culture is sent as 3.50; dates and times go as
                // getAbsencesAOPelbevo formatted them.
                var sb = new StringBuilder();
                foreach (var absence in dataList)
                {
                    // Values are placed into the XML text as they are. A value holding '<' or '&'
                    // makes LoadXml throw; the catch below logs it, nothing is sent and false is
                    // returned.
                    sb.Append($@"
                            <item>
                               <Pernr>{absence.RhEmployeeNumber}</Pernr>
                               <Subty>{absence.ReasonCode}</Subty>
                               <Beguz>{absence.StartTime}</Beguz>
                               <Enduz>{absence.EndTime}</Enduz>
                               <Stdaz>{absence.Quantity.Replace(",",".")}</Stdaz>
                               <Begda>{absence.StartDate}</Begda>
                               <Endda>{absence.EndDate}</Endda>
                            </item>");
                }

                var xmlDoc = new XmlDocument();
                // With no resolver, LoadXml does not fetch external entities or DTDs.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml($@"
                <soapenv:Envelope xmlns:soapenv=""http://schemas.xmlsoap.org/soap/envelope/"" xmlns:urn=""urn:sap-com:document:sap:soap:functions:mc-style"">
                   <soapenv:Header/>
                   <soapenv:Body>
                      <urn:ZhrWsFaltas>
                         <!--Optional:-->
                         <ItFaltas>
                            <!--Zero or more repetitions: -->
                            {sb}
                         </ItFaltas>
                      </urn:ZhrWsFaltas>
                   </soapenv:Body>
                </soapenv:Envelope> ");

                // The logged request holds employee numbers and absence data, but not the
                // credentials.
                AppLog.Log.Debug("SAP Pelbevo request: " + xmlDoc.InnerXml);

                // The request stream must be closed, here by the using block, before GetResponse
                // sends the request and waits for the reply.
                using (Stream stream = request.GetRequestStream())
                {
                    xmlDoc.Save(stream);
                }

                using (WebResponse response = request.GetResponse())
                {
                    using (StreamReader rd = new StreamReader(response.GetResponseStream()))
                    {
                        string soapResult = rd.ReadToEnd();
                        Console.WriteLine(soapResult);
                        AppLog.Log.Debug("SAP Pelbevo response: " + soapResult);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("SAP Pelbevo error: " + ex.Message, ex);
                // ErrorMessage keeps only the most recent failure's message; a later success does
                // not clear it here.
                ErrorMessage = ex.Message;
                return false;
            }
        }
    }
}

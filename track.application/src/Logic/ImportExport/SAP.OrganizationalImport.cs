/*
 * Reads two fixed-width ISO-8859-1 files and one pipe-delimited file into DataTables whose columns
 * are all strings, and writes the first two tables into the database through _logic.CrudService
 * and the cached department lists. Organizational data is handled in two steps. The file reader
 * slices and trims each line into a row. The importer then chooses which rows to apply per
 * employee, sets the employee's department, records a career function and period, and rebuilds up
 * to three superior links. The structure pair works the same way: it creates each missing
 * department under the department found through the row whose seq equals the up field. Both
 * importers return the number of rows walked, and the employees reader only parses.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Linq;
using System.Globalization;

using track.application.Interfaces;
using track.application.Models;
using track.domain;
using track.domain.Entities;

namespace track.application.Logic.ImportExport
{
    public partial class SAP
    {
        /// <summary>
        /// Import of SAP file with organizational data
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public DataTable importFileOrganizationalData(string path)
        {
            // All 37 columns are strings, so dates and codes keep the file's text. For example,
            // beginDate stays in the form yyyyMMdd, which importDataTableOrganizationalData parses
            // later. The column names must match the keys that method reads by name.
            var dtResult = new DataTable();

            dtResult.Columns.Add("number", typeof(string));
            dtResult.Columns.Add("name", typeof(string));
            dtResult.Columns.Add("beginDate", typeof(string));
            dtResult.Columns.Add("endDate", typeof(string));
            dtResult.Columns.Add("company", typeof(string));
            dtResult.Columns.Add("companyName", typeof(string));
            dtResult.Columns.Add("companyNif", typeof(string));
            dtResult.Columns.Add("area", typeof(string));
            dtResult.Columns.Add("subArea", typeof(string));
            dtResult.Columns.Add("group", typeof(string));
            dtResult.Columns.Add("subgroup", typeof(string));
            dtResult.Columns.Add("departmentId", typeof(string));
            dtResult.Columns.Add("departmentName", typeof(string));
            dtResult.Columns.Add("areaDepartmentId", typeof(string));
            dtResult.Columns.Add("areaDepartmentName", typeof(string));
            dtResult.Columns.Add("groupFuncId", typeof(string));
            dtResult.Columns.Add("groupFuncName", typeof(string));
            dtResult.Columns.Add("funcId", typeof(string));
            dtResult.Columns.Add("funcName", typeof(string));
            dtResult.Columns.Add("categoryId", typeof(string));
            dtResult.Columns.Add("category", typeof(string));
            dtResult.Columns.Add("costCenter", typeof(string));
            dtResult.Columns.Add("costCenterName", typeof(string));
            dtResult.Columns.Add("contractId", typeof(string));
            dtResult.Columns.Add("contract", typeof(string));
            dtResult.Columns.Add("numSup1", typeof(string));
            dtResult.Columns.Add("nameSup1", typeof(string));
            dtResult.Columns.Add("numSup2", typeof(string));
            dtResult.Columns.Add("nameSup2", typeof(string));
            dtResult.Columns.Add("numSup3", typeof(string));
            dtResult.Columns.Add("nameSup3", typeof(string));
            dtResult.Columns.Add("ssc", typeof(string));
            dtResult.Columns.Add("S", typeof(string));
            dtResult.Columns.Add("entryDate", typeof(string));
            dtResult.Columns.Add("exitDate", typeof(string));
            dtResult.Columns.Add("login", typeof(string));
            dtResult.Columns.Add("email", typeof(string));

            if (dtResult != null)
            {
                dtResult.Rows.Clear();
            }

            // ISO-8859-1 maps each byte to exactly one char, so the character offsets used below
            // line up with the byte positions of the fixed-width record.
            using (StreamReader sr = new StreamReader(path, System.Text.Encoding.GetEncoding("iso-8859-1")))
            {
                string line;
                // ReadLine removes the line terminator, so every offset counts from the first
                // character of the record itself.
                while ((line = sr.ReadLine()) != null)
                {
                    // Empty lines are skipped. Any other line must be at least 1152 characters
                    // long, because email starts at 896 and is 256 wide. A shorter line makes
                    // Substring throw, and the exception leaves the method with no table returned.
                    if (line.Length > 0)
                    {
                        // Each field is a (start, length) slice, and each start equals the
                        // previous start plus its length. For example, name starts at 8 with width
                        // 80 and ends at 88, where beginDate begins. Changing one width shifts
                        // every later offset.
                        string number = line.Substring(0, 8);
                        string name = line.Substring(8, 80);
                        string beginDate = line.Substring(88, 8);
                        string endDate = line.Substring(96, 8);
                        string company = line.Substring(104, 4);
                        string companyName = line.Substring(108, 25);
                        string companyNif = line.Substring(133, 20);
                        string area = line.Substring(153, 4);
                        string subArea = line.Substring(157, 4);
                        string group = line.Substring(161, 1);
                        string subgroup = line.Substring(162, 2);
                        string departmentId = line.Substring(164, 10);
                        string departmentName = line.Substring(174, 40);
                        string areaDepartmentId = line.Substring(214, 8);
                        string areaDepartmentName = line.Substring(222, 40);
                        string groupFuncId = line.Substring(262, 5);
                        string groupFuncName = line.Substring(267, 65);
                        string funcId = line.Substring(332, 8);
                        string funcName = line.Substring(340, 40);
                        string categoryId = line.Substring(380, 6);
                        string category = line.Substring(386, 64);
                        string costCenter = line.Substring(450, 10);
                        string costCenterName = line.Substring(460, 30);
                        string contractId = line.Substring(490, 2);
                        string contract = line.Substring(492, 20);
                        string numSup1 = line.Substring(512, 8);
                        string nameSup1 = line.Substring(520, 80);
                        string numSup2 = line.Substring(600, 8);
                        string nameSup2 = line.Substring(608, 80);
                        string numSup3 = line.Substring(688, 8);
                        string nameSup3 = line.Substring(696, 80);
                        string ssc = line.Substring(776, 3);
                        string s = line.Substring(779, 1);
                        string entryDate = line.Substring(780, 8);
                        string exitDate = line.Substring(788, 8);
                        string login = line.Substring(796, 100);
                        string email = line.Substring(896, 256);

                        // Rows.Add() appends an empty row, and each field is then written by name
                        // into that last row. Every value is trimmed, so a blank padded field such
                        // as departmentId arrives as an empty string, which the importer tests
                        // for.
                        dtResult.Rows.Add();
                        dtResult.Rows[dtResult.Rows.Count - 1]["number"] = number.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["name"] = name.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["beginDate"] = beginDate.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["endDate"] = endDate.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["company"] = company.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["companyName"] = companyName.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["companyNif"] = companyNif.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["area"] = area.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["subArea"] = subArea.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["group"] = group.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["subgroup"] = subgroup.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["departmentId"] = departmentId.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["departmentName"] = departmentName.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["areaDepartmentId"] = areaDepartmentId.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["areaDepartmentName"] = areaDepartmentName.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["groupFuncId"] = groupFuncId.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["groupFuncName"] = groupFuncName.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["funcId"] = funcId.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["funcName"] = funcName.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["categoryId"] = categoryId.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["category"] = category.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["costCenter"] = costCenter.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["costCenterName"] = costCenterName.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["contractId"] = contractId.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["contract"] = contract.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["numSup1"] = numSup1.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["nameSup1"] = nameSup1.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["numSup2"] = numSup2.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["nameSup2"] = nameSup2.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["numSup3"] = numSup3.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["nameSup3"] = nameSup3.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["ssc"] = ssc.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["S"] = s.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["entryDate"] = entryDate.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["exitDate"] = exitDate.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["login"] = login.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["email"] = email.Trim();
                    }
                }
            }

            // Rows keep file order, and importDataTableOrganizationalData relies on that when it
            // compares each row's employee number with the next row's.
            return dtResult;
        }

        /// <summary>
        /// Insert of organizational data in the database
        /// </summary>
        /// <param name="dtResult"></param>
        /// <returns></returns>
        public int importDataTableOrganizationalData(DataTable dtResult)
        {
            // total is incremented for every row walked, including rows skipped by the end-date
            // rule and rows whose employee is not found. It therefore equals dtResult.Rows.Count
            // when no exception occurs.
            int total = 0;
            for (int i = 0; i < dtResult.Rows.Count; i++)
            {
                // The employee number is used as read, already trimmed. Apostrophes are removed
                // from all the other fields. Note that funcName is filled from the category
                // column, not from funcName.
                string employeeNumber = dtResult.Rows[i]["number"].ToString();
                string beginDate = dtResult.Rows[i]["beginDate"].ToString().Replace(@"'", @"");
                string endDate = dtResult.Rows[i]["endDate"].ToString().Replace(@"'", @"");
                string company = dtResult.Rows[i]["company"].ToString().Replace(@"'", @"");
                string companyName = dtResult.Rows[i]["companyName"].ToString().Replace(@"'", @"");
                string department = dtResult.Rows[i]["departmentId"].ToString().Replace(@"'", @"");
                string areaDepartment = dtResult.Rows[i]["areaDepartmentId"].ToString().Replace(@"'", @"");
                string funcName = dtResult.Rows[i]["category"].ToString().Replace(@"'", @"");
                string numSup1 = dtResult.Rows[i]["numSup1"].ToString().Replace(@"'", @"");
                string numSup2 = dtResult.Rows[i]["numSup2"].ToString().Replace(@"'", @"");
                string numSup3 = dtResult.Rows[i]["numSup3"].ToString().Replace(@"'", @"");

                /* Check if is last record of the employee in the file */
                bool isNewRecordForEmployee = false;
                // A row whose endDate is not 99991231 is applied only when it ends a run of rows
                // for the same employee: either the next row has a different number or there is no
                // next row. Rows of one employee must therefore be adjacent. Example: 00001234
                // with end dates 20200131 then 20221231, followed by 00005678. The first row is
                // skipped because the next row has the same number, and the second row is applied.
                if (endDate != "99991231")
                {
                    if (dtResult.Rows.Count > (i + 1))
                    {
                        if (dtResult.Rows[i + 1]["number"].ToString() != employeeNumber)
                        {
                            isNewRecordForEmployee = true;
                        }
                    }
                    else
                    {
                        // The final row of the table always ends its employee's run.
                        isNewRecordForEmployee = true;
                    }
                }

                // Open-ended rows are applied wherever they sit. An employee whose open row is
                // followed by a closed last row is therefore processed twice, and the later row's
                // department and superiors are the ones left in place.
                if (endDate == "99991231" || isNewRecordForEmployee)
                {
                    // Employees are matched on RhEmployeeNumber and only the first match is used.
                    // When nothing matches, the row changes nothing in the database but is still
                    // counted.
                    EmployeeDto employeeModel = _logic.CrudService.GetByColumn<EmployeeDto>(employeeNumber, "RhEmployeeNumber").FirstOrDefault();
                    if (employeeModel != null)
                    {
                        // The id is kept as text and turned back into a Guid with Guid.Parse at
                        // each later use.
                        string idEmployee = employeeModel.IdEmployees.ToString();
                        // This default stays only when neither company lookup below finds a
                        // department.
                        string idDepartment = AppIdentifiers.idDepartment.ToString();

                        // For the company-level department, the code first looks for a department
                        // whose Code equals the company field, and otherwise for one whose Name
                        // equals companyName. If several match, the first by ascending Name is
                        // taken.
                        DepartmentDto mainDepartment = _logic.CrudService.GetByColumn<DepartmentDto>(company, "Code", CrudOrderBy.Ascending("Name")).FirstOrDefault();
                        if (mainDepartment != null)
                        {
                            idDepartment = mainDepartment.IdDepartment.ToString();
                        }
                        else
                        {
                            DepartmentDto namedDepartment = _logic.CrudService.GetByColumn<DepartmentDto>(companyName, "Name", CrudOrderBy.Ascending("Name")).FirstOrDefault();
                            if (namedDepartment != null)
                            {
                                idDepartment = namedDepartment.IdDepartment.ToString();
                            }
                        }

                        string idCurrentDepartment;
                        // The department from departmentId replaces the company-level one only
                        // when the field is non-blank and its code exists. Otherwise the
                        // company-level id is carried down.
                        if (department != "")
                        {
                            DepartmentDto currentDepartment = _logic.CrudService.GetByColumn<DepartmentDto>(department, "Code", CrudOrderBy.Ascending("Name")).FirstOrDefault();
                            if (currentDepartment != null)
                            {
                                idCurrentDepartment = currentDepartment.IdDepartment.ToString();
                            }
                            else
                            {
                                idCurrentDepartment = idDepartment;
                            }
                        }
                        else
                        {
                            idCurrentDepartment = idDepartment;
                        }

                        string idAreaDepartment;
                        // An areaDepartmentId of 00000000 is treated as absent. That value, or an
                        // unknown code, falls back to the current department. The overall
                        // precedence is: area department, then departmentId, then company code,
                        // then company name, then AppIdentifiers.idDepartment.
                        if (areaDepartment != "00000000")
                        {
                            DepartmentDto qareaDepartment = _logic.CrudService.GetByColumn<DepartmentDto>(areaDepartment, "Code", CrudOrderBy.Ascending("Name")).FirstOrDefault();
                            if (qareaDepartment != null)
                            {
                                idAreaDepartment = qareaDepartment.IdDepartment.ToString();
                            }
                            else
                            {
                                idAreaDepartment = idCurrentDepartment;
                            }
                        }
                        else
                        {
                            idAreaDepartment = idCurrentDepartment;
                        }

                        // The employee is loaded again by Id before Update. Only the area-level
                        // result is written to IdDepartment; the other levels serve only as
                        // fallbacks.
                        var employeeData = _logic.CrudService.Get<EmployeeDto>(Guid.Parse(idEmployee));
                        if (employeeData != null)
                        {
                            employeeData.IdDepartment = Guid.Parse(idAreaDepartment);
                            _logic.CrudService.Update(employeeData);
                        }

                        /* Career Function */
                        var qfuncList = _logic.CrudService.GetByColumn<CareerFunctionDto>(funcName, "Name").FirstOrDefault();
                        // The career function is matched on its exact Name, using the row's
                        // category text. If none exists, it is created.
                        string idFunc;
                        if (qfuncList != null)
                        {
                            idFunc = qfuncList.IdCareerFunction.ToString();
                        }
                        else
                        {
                            var careerFunction = new CareerFunctionDto()
                            {
                                Name = funcName
                            };
                            _logic.CrudService.Add(careerFunction);
                            // The id is read from the object that was passed to Add, so this
                            // depends on Add filling in IdCareerFunction.
                            idFunc = careerFunction.IdCareerFunction.ToString();
                        }

                        /* Career periods */
                        DateTime auxStartDate = DateTime.Now;
                        // These are the fallbacks when parsing fails: the start is the moment of
                        // import and the end is ten years later. The empty catch blocks keep a
                        // malformed date from stopping the row.
                        DateTime auxEndDate = DateTime.Now.AddYears(10);
                        try
                        {
                            auxStartDate = DateTime.ParseExact(beginDate, @"yyyyMMdd", CultureInfo.InvariantCulture);
                        }
                        catch
                        {
                        }
                        try
                        {
                            // 99991231 is mapped to 2100-12-31 before the end-of-day step further
                            // down. 9999-12-31 is the last date DateTime can hold, so adding a day
                            // to it would throw outside these try blocks.
                            if (endDate == "99991231")
                            {
                                auxEndDate = new DateTime(2100, 12, 31);
                            }
                            else
                            {
                                // Any other end date must parse exactly as yyyyMMdd; otherwise the
                                // ten-years-ahead fallback stays.
                                auxEndDate = DateTime.ParseExact(endDate, @"yyyyMMdd", CultureInfo.InvariantCulture);
                            }
                        }
                        catch
                        {
                        }

                        // A career period is added only when none of the employee's career
                        // records, loaded in StartDate order, has this function id, whatever their
                        // dates. Re-importing the same file therefore adds no second period for a
                        // function, and a return to an earlier function adds none either.
                        if (idFunc != "" && idFunc != "-1")
                        {
                            bool insertCareerPeriod = true;
                            var qCareerRecords = _logic.CrudService.GetByColumn<EmployeeCareerFunctionDto>(Guid.Parse(idEmployee), "IdEmployee", CrudOrderBy.Ascending("StartDate"));
                            if (qCareerRecords != null)
                            {
                                if (qCareerRecords.Count > 0)
                                {
                                    foreach (var career in qCareerRecords)
                                    {
                                        if (career.IdCareerFunction.ToString() == idFunc)
                                        {
                                            insertCareerPeriod = false;
                                            break;
                                        }
                                    }
                                }
                            }
                            if (insertCareerPeriod)
                            {
                                // The period runs from midnight of the start date to the last
                                // second of the end date. Example: begin 20230101 and end 20231231
                                // give 2023-01-01 00:00:00 to 2023-12-31 23:59:59.
                                _logic.CrudService.Add(new EmployeeCareerFunctionDto()
                                {
                                    IdEmployee = Guid.Parse(idEmployee),
                                    IdCareerFunction = Guid.Parse(idFunc),
                                    StartDate = auxStartDate.Date,
                                    EndDate = auxEndDate.Date.AddDays(1).AddSeconds(-1)
                                });
                            }
                        }

                        /* Superiors are cleaned in the team composition */
                        _logic.CrudService.DeleteByColumn<EmployeeSuperiorDto>(Guid.Parse(idEmployee), "IdEmployees");

                        // All superior links of this employee were deleted just above, so every
                        // applied row rebuilds them from scratch. Levels 1 to 3 come from numSup1
                        // to numSup3. A blank or 00000000 number skips its level, and an unknown
                        // number leaves that level empty without shifting the others.
                        if (numSup1 != "" && numSup1 != "00000000")
                        {
                            var employeeSup1 = _logic.CrudService.GetByColumn<EmployeeDto>(numSup1, "RhEmployeeNumber").FirstOrDefault();
                            if (employeeSup1 != null)
                            {
                                string idSuperior = employeeSup1.IdEmployees.ToString();
                                _logic.CrudService.Add(new EmployeeSuperiorDto()
                                {
                                    IdEmployees = Guid.Parse(idEmployee),
                                    IdEmployeesSuperior = Guid.Parse(idSuperior),
                                    Level = 1,
                                    TypeOfLevel = "0,1,2"
                                });
                            }
                        }

                        // Level 2 follows the same skip rules as level 1 and is independent of
                        // whether level 1 was added.
                        if (numSup2 != "" && numSup2 != "00000000")
                        {
                            var employeeSup2 = _logic.CrudService.GetByColumn<EmployeeDto>(numSup2, "RhEmployeeNumber").FirstOrDefault();
                            if (employeeSup2 != null)
                            {
                                string idSuperior = employeeSup2.IdEmployees.ToString();
                                _logic.CrudService.Add(new EmployeeSuperiorDto()
                                {
                                    IdEmployees = Guid.Parse(idEmployee),
                                    IdEmployeesSuperior = Guid.Parse(idSuperior),
                                    Level = 2,
                                    TypeOfLevel = "0,1,2"
                                });
                            }
                        }

                        // Level 3 follows the same rules; the TypeOfLevel text is identical for
                        // all three levels.
                        if (numSup3 != "" && numSup3 != "00000000")
                        {
                            var employeeSup3 = _logic.CrudService.GetByColumn<EmployeeDto>(numSup3, "RhEmployeeNumber").FirstOrDefault();
                            if (employeeSup3 != null)
                            {
                                string idSuperior = employeeSup3.IdEmployees.ToString();
                                _logic.CrudService.Add(new EmployeeSuperiorDto()
                                {
                                    IdEmployees = Guid.Parse(idEmployee),
                                    IdEmployeesSuperior = Guid.Parse(idSuperior),
                                    Level = 3,
                                    TypeOfLevel = "0,1,2"
                                });
                            }
                        }
                    }
                }

                total++;
            }
            return total;
        }

        /// <summary>
        /// Import of SAP file with organizational structure
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public DataTable importFileOrganizationalStructure(string path)
        {
            // Ten string columns. importDataTableOrganizationalStructure reads ot, code, up and
            // text by name, and seq through a Select filter.
            var dtResult = new DataTable();

            dtResult.Columns.Add("seq", typeof(string));
            dtResult.Columns.Add("ot", typeof(string));
            dtResult.Columns.Add("code", typeof(string));
            dtResult.Columns.Add("objCount", typeof(string));
            dtResult.Columns.Add("down", typeof(string));
            dtResult.Columns.Add("next", typeof(string));
            dtResult.Columns.Add("up", typeof(string));
            dtResult.Columns.Add("prev", typeof(string));
            dtResult.Columns.Add("abrev", typeof(string));
            dtResult.Columns.Add("text", typeof(string));

            if (dtResult != null)
            {
                dtResult.Rows.Clear();
            }

            // The file is read with the same single-byte encoding as the organizational data file.
            // Non-empty lines must be at least 153 characters long, because text spans offsets 113
            // to 152.
            using (StreamReader sr = new StreamReader(path, System.Text.Encoding.GetEncoding("iso-8859-1")))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    if (line.Length > 0)
                    {
                        // The fields are contiguous (start, length) slices. The importer treats up
                        // as the seq of a parent line, and after trimming the two match only when
                        // their text is identical.
                        string seq = line.Substring(0, 4);
                        string ot = line.Substring(4, 2);
                        string code = line.Substring(6, 45);
                        string objCount = line.Substring(51, 10);
                        string down = line.Substring(61, 10);
                        string next = line.Substring(71, 10);
                        string up = line.Substring(81, 10);
                        string prev = line.Substring(91, 10);
                        string abrev = line.Substring(101, 12);
                        string text = line.Substring(113, 40);

                        // Each value is trimmed as it is stored, so the importer compares ot, code
                        // and up without padding.
                        dtResult.Rows.Add();
                        dtResult.Rows[dtResult.Rows.Count - 1]["seq"] = seq.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["ot"] = ot.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["code"] = code.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["objCount"] = objCount.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["down"] = down.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["next"] = next.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["up"] = up.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["prev"] = prev.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["abrev"] = abrev.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["text"] = text.Trim();
                    }
                }
            }

            // Rows keep file order, which decides whether a parent department already exists when
            // its children are imported.
            return dtResult;
        }

        /// <summary>
        /// Insert of departments in the table
        /// </summary>
        /// <param name="dtResult"></param>
        /// <returns></returns>
        public int importDataTableOrganizationalStructure(DataTable dtResult)
        {
            // total is incremented for every row, including rows that are filtered out or whose
            // department already exists.
            int total = 0;
            for (int i = 0; i < dtResult.Rows.Count; i++)
            {
                string ot = dtResult.Rows[i]["ot"].ToString();
                string code = dtResult.Rows[i]["code"].ToString();
                string up = dtResult.Rows[i]["up"].ToString();
                string name = dtResult.Rows[i]["text"].ToString();

                // Only rows whose ot is O and whose up is not 0 can create departments. Other
                // object types and rows with up 0 are counted but otherwise ignored.
                if (up != "0" && ot == "O")
                {
                    // Departments are looked up by Code in the cached AuxiliarTables.Departments
                    // list. An existing one is left unchanged, so a new name or parent in the file
                    // is not applied to it.
                    DepartmentDto department = _logic.AuxiliarTables.Departments.FirstOrDefault(x => x.Code == code);
                    if (department == null)
                    {
                        // This default parent is used when the up row or its department cannot be
                        // found.
                        string parentId = AppIdentifiers.idDepartment.ToString();
                        // Apostrophes in up are doubled so the DataTable filter literal stays
                        // intact, and the first row whose seq equals up supplies the parent's
                        // code. Example: a row with up 0002 finds the row whose seq is 0002. If a
                        // cached department has that row's code, its IdDepartment becomes
                        // IdFather.
                        var parent = dtResult.Select($@"seq = '{up.Replace("'", "''")}' ");
                        if (parent.Length > 0)
                        {
                            DepartmentDto parentDepartment = _logic.AuxiliarTables.Departments.FirstOrDefault(x => x.Code == parent[0]["code"].ToString());
                            if (parentDepartment != null)
                            {
                                parentId = parentDepartment.IdDepartment.ToString();
                            }
                        }

                        department = new DepartmentDto()
                        {
                            Name = name,
                            Code = code,
                            IdFather = Guid.Parse(parentId)
                        };

                        // The new department goes into both cached lists only when Add reports
                        // success. This lets later rows in the same run find it, either as
                        // existing or as a parent. A child row placed before its parent's row gets
                        // the default parent instead.
                        if (_logic.CrudService.Add(department))
                        {
                            _logic.EmployeeDetails.DepartmentList.Add(department);
                            _logic.AuxiliarTables.Departments.Add(department);
                        }
                    }
                }

                total++;
            }

            return total;
        }

        /// <summary>
        /// Import of SAP file with employees
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public DataTable importFileEmployeesAO(string path)
        {
            // Twenty-five string columns, one per pipe-separated field, in the order the fields
            // appear on each line.
            var dtResult = new DataTable();

            dtResult.Columns.Add("Codigo", typeof(string));
            dtResult.Columns.Add("Nome", typeof(string));
            dtResult.Columns.Add("NmAbr", typeof(string));
            dtResult.Columns.Add("Cartao", typeof(string));
            dtResult.Columns.Add("Cargo", typeof(string));
            dtResult.Columns.Add("DsCargo", typeof(string));
            dtResult.Columns.Add("Area", typeof(string));
            dtResult.Columns.Add("DsArea", typeof(string));
            dtResult.Columns.Add("SubArea", typeof(string));
            dtResult.Columns.Add("DsSubArea", typeof(string));
            dtResult.Columns.Add("Grupo", typeof(string));
            dtResult.Columns.Add("DsGrupo", typeof(string));
            dtResult.Columns.Add("Subgrupo", typeof(string));
            dtResult.Columns.Add("DsSubgrupo", typeof(string));
            dtResult.Columns.Add("CCst", typeof(string));
            dtResult.Columns.Add("DsCCst", typeof(string));
            dtResult.Columns.Add("UnidOrg", typeof(string));
            dtResult.Columns.Add("DsUnidOrg", typeof(string));
            dtResult.Columns.Add("Sexo", typeof(string));
            dtResult.Columns.Add("Dependentes", typeof(string));
            dtResult.Columns.Add("DiasFerias", typeof(string));
            dtResult.Columns.Add("Email", typeof(string));
            dtResult.Columns.Add("DtIniAct", typeof(string));
            dtResult.Columns.Add("DtFimAct", typeof(string));
            dtResult.Columns.Add("DtNasc", typeof(string));

            if (dtResult != null)
            {
                dtResult.Rows.Clear();
            }

            // The encoding matches the fixed-width readers, but here field positions come from
            // delimiters, so line length is not checked.
            using (StreamReader sr = new StreamReader(path, System.Text.Encoding.GetEncoding("iso-8859-1")))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    if (line.Length > 0)
                    {
                        // Fields are split on '|' and taken by position, so a '|' inside a value
                        // shifts every later field. Missing trailing fields become empty strings
                        // and fields past the 25th are ignored. Example: a line with 3 fields
                        // fills Codigo, Nome and NmAbr and leaves the other 22 columns empty.
                        var columns = line.Split('|');

                        string Codigo = columns.Length >= 1 ? columns[0].Trim() : "";
                        string Nome = columns.Length >= 2 ? columns[1].Trim() : "";
                        string NmAbrev = columns.Length >= 3 ? columns[2].Trim() : "";
                        string Cartao = columns.Length >= 4 ? columns[3].Trim() : "";
                        string Cargo = columns.Length >= 5 ? columns[4].Trim() : "";
                        string DsCargo = columns.Length >= 6 ? columns[5].Trim() : "";
                        string Area = columns.Length >= 7 ? columns[6].Trim() : "";
                        string DsArea = columns.Length >= 8 ? columns[7].Trim() : "";
                        string SubArea = columns.Length >= 9 ? columns[8].Trim() : "";
                        string DsSubArea = columns.Length >= 10 ? columns[9].Trim() : "";
                        string Grupo = columns.Length >= 11 ? columns[10].Trim() : "";
                        string DsGrupo = columns.Length >= 12 ? columns[11].Trim() : "";
                        string Subgrupo = columns.Length >= 13 ? columns[12].Trim() : "";
                        string DsSubgrupo = columns.Length >= 14 ? columns[13].Trim() : "";
                        string CCst = columns.Length >= 15 ? columns[14].Trim() : "";
                        string DsCCst = columns.Length >= 16 ? columns[15].Trim() : "";
                        string UnidOrg = columns.Length >= 17 ? columns[16].Trim() : "";
                        string DsUnidOrg = columns.Length >= 18 ? columns[17].Trim() : "";
                        string Sexo = columns.Length >= 19 ? columns[18].Trim() : "";
                        string Dependentes = columns.Length >= 20 ? columns[19].Trim() : "";
                        string DiasFerias = columns.Length >= 21 ? columns[20].Trim() : "";
                        string Email = columns.Length >= 22 ? columns[21].Trim() : "";
                        string DtIniAct = columns.Length >= 23 ? columns[22].Trim() : "";
                        string DtFimAct = columns.Length >= 24 ? columns[23].Trim() : "";
                        string DtNasc = columns.Length >= 25 ? columns[24].Trim() : "";

                        // The values were trimmed when read, so they are stored exactly as
                        // computed above.
                        dtResult.Rows.Add();
                        dtResult.Rows[dtResult.Rows.Count - 1]["Codigo"] = Codigo;
                        dtResult.Rows[dtResult.Rows.Count - 1]["Nome"] = Nome;
                        dtResult.Rows[dtResult.Rows.Count - 1]["NmAbr"] = NmAbrev;
                        dtResult.Rows[dtResult.Rows.Count - 1]["Cartao"] = Cartao;
                        dtResult.Rows[dtResult.Rows.Count - 1]["Cargo"] = Cargo;
                        dtResult.Rows[dtResult.Rows.Count - 1]["DsCargo"] = DsCargo;
                        dtResult.Rows[dtResult.Rows.Count - 1]["Area"] = Area;
                        dtResult.Rows[dtResult.Rows.Count - 1]["DsArea"] = DsArea;
                        dtResult.Rows[dtResult.Rows.Count - 1]["SubArea"] = SubArea;
                        dtResult.Rows[dtResult.Rows.Count - 1]["DsSubArea"] = DsSubArea;
                        dtResult.Rows[dtResult.Rows.Count - 1]["Grupo"] = Grupo;
                        dtResult.Rows[dtResult.Rows.Count - 1]["DsGrupo"] = DsGrupo;
                        dtResult.Rows[dtResult.Rows.Count - 1]["Subgrupo"] = Subgrupo;
                        dtResult.Rows[dtResult.Rows.Count - 1]["DsSubgrupo"] = DsSubgrupo;
                        dtResult.Rows[dtResult.Rows.Count - 1]["CCst"] = CCst;
                        dtResult.Rows[dtResult.Rows.Count - 1]["DsCCst"] = DsCCst;
                        dtResult.Rows[dtResult.Rows.Count - 1]["UnidOrg"] = UnidOrg;
                        dtResult.Rows[dtResult.Rows.Count - 1]["DsUnidOrg"] = DsUnidOrg;
                        dtResult.Rows[dtResult.Rows.Count - 1]["Sexo"] = Sexo;
                        dtResult.Rows[dtResult.Rows.Count - 1]["Dependentes"] = Dependentes;
                        dtResult.Rows[dtResult.Rows.Count - 1]["DiasFerias"] = DiasFerias;
                        dtResult.Rows[dtResult.Rows.Count - 1]["Email"] = Email;
                        dtResult.Rows[dtResult.Rows.Count - 1]["DtIniAct"] = DtIniAct;
                        dtResult.Rows[dtResult.Rows.Count - 1]["DtFimAct"] = DtFimAct;
                        dtResult.Rows[dtResult.Rows.Count - 1]["DtNasc"] = DtNasc;
                    }
                }
            }

            // This method does no database work; the table is returned in file order for the
            // caller to use.
            return dtResult;
        }
    }
}

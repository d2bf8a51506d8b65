/*
 * Imports work schedules and weekly scales into the time-tracking store from DataTables, and reads
 * a fixed-width text file of scales into such a table. importDataTableSchedules turns each row's
 * time strings into DateTime values on 1 January 2001. It then either creates a schedule with one
 * lunch break and its link row, or rewrites the schedule found by code and replaces its breaks.
 * importFileScales cuts each non-empty line by column position into a table whose columns
 * importDataTableScales then reads. importDataTableScales creates or renames a profile per row,
 * resolves each weekday's schedule code to an id and writes month schedules for the current year
 * and the next ten, so schedules must be imported first or every weekday falls back to
 * AppIdentifiers.idSchedules. All persistence goes through _logic.CrudService, and both import
 * methods return how many records they saved.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using System.Data;
using track.domain;
using track.application.Models;
using track.domain.Entities;

namespace track.application.Logic.ImportExport
{
    public partial class SAP
    {
        /// <summary>
        /// Walks every row of dtResult, which must have the columns code, name, workHours,
        /// entryHour, exitHour, breakEntry, breakExit and breakDuration, and upserts one schedule
        /// per row keyed on its code. It returns the number of rows whose schedule was saved. There
        /// is no try/catch, so the first malformed value throws out of the loop: rows before it
        /// stay saved and rows after it are not processed.
        /// </summary>
        public int importDataTableSchedules(System.Data.DataTable dtResult)
        {
            int totalEmployees;
            totalEmployees = 0;

            for (int row = 0; row < dtResult.Rows.Count; row++)
            {
                string code;
                string name;
                string workHours;
                string entryHour;
                string exitHour;
                string breakEntry;
                string breakExit;
                string breakTime;

                // ToString on a DBNull cell gives an empty string, so missing values reach the
                // parsing below as empty text rather than null.
                code = dtResult.Rows[row]["code"].ToString();
                name = dtResult.Rows[row]["name"].ToString();
                workHours = dtResult.Rows[row]["workHours"].ToString();
                entryHour = dtResult.Rows[row]["entryHour"].ToString();
                exitHour = dtResult.Rows[row]["exitHour"].ToString();
                breakEntry = dtResult.Rows[row]["breakEntry"].ToString();
                breakExit = dtResult.Rows[row]["breakExit"].ToString();
                breakTime = dtResult.Rows[row]["breakDuration"].ToString();

                // A blank name falls back to the code, so the schedule still gets a label.
                if (name == "")
                {
                    name = code;
                }


                // "0" is the not-found marker that selects the insert branch below; when several
                // schedules share the code, only the first one returned is updated.
                string idSchedule = "0";
                track.domain.Entities.ScheduleDto schedule = (_logic.CrudService.GetByColumn<track.domain.Entities.ScheduleDto>(code, "Code")).FirstOrDefault();
                if (schedule != null)
                {
                    idSchedule = schedule.IdSchedules.ToString();
                }

                //Carga Horaria
                var queryWorkHours = workHours.Split(new char[] { '.' })[0];
                // workHours is read as decimal hours with a '.' separator. The whole part becomes
                // hours and the fraction is taken as hundredths of an hour, so "8.50" gives 8
                // hours and (50*60)/100 = 30 minutes, i.e. 08:30. A value without '.' throws on
                // index [1], and a one-digit fraction such as "8.5" gives (5*60)/100 = 3 minutes,
                // so two fraction digits are expected.
                var tableWorkHours = workHours.Split(new char[] { '.' })[1];
                // The date 2001-01-01 only carries the time of day, and every time value in this
                // method uses it. A whole part above 23, or a fraction of 100 or more (giving 60
                // minutes), makes the DateTime constructor throw.
                DateTime workHoursField1 = new DateTime(2001, 1, 1, Convert.ToInt32(queryWorkHours), (Convert.ToInt32(tableWorkHours) * 60) / 100, 0);
                
                //Entrada
                int hour = Convert.ToInt32(entryHour.Substring(0, 2));
                // entryHour is expected as six digits in HHmmss order from index 0, so "073000"
                // gives 07:30:00. A string shorter than six characters throws from Substring, and
                // non-digits throw from Convert.ToInt32.
                int minute = Convert.ToInt32(entryHour.Substring(2, 2));
                int second = Convert.ToInt32(entryHour.Substring(4, 2));
                // DateTime has no hour 24, so an end-of-day value such as "240000" is clamped to
                // 23:59:59 instead of throwing. The same clamp is repeated for the exit time and
                // both break times.
                if (hour == 24)
                {
                    hour = 23;
                    minute = 59;
                    second = 59;
                }
                DateTime entryHourField = new DateTime(2001, 1, 1, hour, minute, second);

                //Saída
                hour = Convert.ToInt32(exitHour.Substring(0, 2));
                // The exit time uses the same HHmmss layout and hour-24 clamp as the entry time.
                minute = Convert.ToInt32(exitHour.Substring(2, 2));
                second = Convert.ToInt32(exitHour.Substring(4, 2));
                if (hour == 24)
                {
                    hour = 23;
                    minute = 59;
                    second = 59;
                }
                DateTime exitHourField = new DateTime(2001, 1, 1, hour, minute, second);


                // These window values and the weekly minimum are fixed for every imported schedule
                // rather than read from the row. The same values are written on insert and on
                // update.
                DateTime startEntryHourField = new DateTime(2001, 1, 1, 4, 0, 0);
                DateTime stopEntryHourField = new DateTime(2001, 1, 1, 1, 0, 0);
                DateTime startExitHourField = new DateTime(2001, 1, 1, 0, 5, 0);
                DateTime stopExitHourField = new DateTime(2001, 1, 1, 1, 0, 0);
                DateTime minWeekWorkHours = new DateTime(2001, 1, 1, 0, 0, 0);



                //Carga Horaria do Intervalo
                var queryBreakTime = breakTime.Split(new char[] { '.' })[0];
                var tableBreakTime = breakTime.Split(new char[] { '.' })[1];
                // The break duration follows the same decimal-hours rule as workHours, so "1.00"
                // gives 01:00 and "0.75" gives (75*60)/100 = 45 minutes, i.e. 00:45.
                DateTime breakTimeField = new DateTime(2001, 1, 1, Convert.ToInt32(queryBreakTime), (Convert.ToInt32(tableBreakTime) * 60) / 100, 0);


                //Entrada do Intervalo de Almoço
                hour = Convert.ToInt32(breakEntry.Substring(0, 2));
                // Break start and end are HHmmss strings, parsed exactly like the shift entry and
                // exit, including the hour-24 clamp.
                minute = Convert.ToInt32(breakEntry.Substring(2, 2));
                second = Convert.ToInt32(breakEntry.Substring(4, 2));
                if (hour == 24)
                {
                    hour = 23;
                    minute = 59;
                    second = 59;
                }
                DateTime breakEntryField = new DateTime(2001, 1, 1, hour, minute, second);

                //Saída do Intervalo de Almoço
                hour = Convert.ToInt32(breakExit.Substring(0, 2));
                minute = Convert.ToInt32(breakExit.Substring(2, 2));
                second = Convert.ToInt32(breakExit.Substring(4, 2));
                if (hour == 24)
                {
                    hour = 23;
                    minute = 59;
                    second = 59;
                }
                DateTime breakExitField = new DateTime(2001, 1, 1, hour, minute, second);


                //Adiciona Horario
                if (idSchedule == "0")
                {
                    // New schedules get fixed display and rule defaults. The Fixed*, tolerance and
                    // monthly fields take DateTime.Now.Date, so their stored date is the day the
                    // import runs and their time part is always 00:00.
                    track.domain.Entities.ScheduleDto scheduleNew = new track.domain.Entities.ScheduleDto
                    {
                        Name = name,
                        MinWorkHours = workHoursField1,
                        EntryHour = entryHourField,
                        ExitHour = exitHourField,
                        StartEntryHour = startEntryHourField,
                        StopEntryHour = stopEntryHourField,
                        StartExitHour = startExitHourField,
                        StopExitHour = stopEntryHourField,
                        Isento = false,
                        Color = "White",
                        MinEmpQuant = 0,
                        MaxEmpQuant = 0,
                        Abbreviation = "",
                        TextColor = "Black",
                        IgnoreBreakHours = false,
                        WeekSchedule = false,
                        MinWeekWorkHours = minWeekWorkHours,
                        HourToChangeDay = stopExitHourField,
                        StartPreviousDay = false,
                        Code = code,
                        IsentoBreakTime = stopExitHourField, 
                        Fixed1 = false,
                        FixedStart1 = DateTime.Now.Date,
                        FixedStop1 = DateTime.Now.Date,
                        Fixed2 = false,
                        FixedStart2 = DateTime.Now.Date,
                        FixedStop2 = DateTime.Now.Date,
                        NotDiscountBreakIfWorkLessThan = DateTime.Now.Date,
                        AvailableToAllDepartments = true,
                        Enabled = true,
                        WeeklyComplementaryBreak = false,
                        WeeklyRequiredBreak = false,
                        ToleranceWeekIsento = DateTime.Now.Date,
                        MonthIsento = false,
                        MinMonthWorkHours = DateTime.Now.Date,
                        ToleranceMonthIsento = DateTime.Now.Date,
                        CountAsNightHours = false,
                    };
                    _logic.CrudService.Add<track.domain.Entities.ScheduleDto>(scheduleNew);
                    // The new id is read back from scheduleNew after Add, and the break and its
                    // link are only written when that id does not print as -1.
                    string idSchedulesNew = scheduleNew.IdSchedules.ToString();

                    // Only on a successful insert is one lunch break created from the parsed break
                    // times. Its four window fields are set to AppConstants.GetMinimunDate(), and
                    // it is joined to the schedule through a ScheduleBreakDto row.
                    if (idSchedulesNew != "-1")
                    {
                        //Adiciona Intervalo
                        track.domain.Entities.BreakDto breakNew = new track.domain.Entities.BreakDto
                        {
                            IdSchedules = Guid.Parse(idSchedulesNew),
                            BreakType = track.domain.AppIdentifiers.idBreakTypeLunch,
                            Duration = breakTimeField,
                            EntryHour = breakEntryField,
                            ExitHour = breakExitField,
                            StartExitHour = track.domain.Constants.AppConstants.GetMinimunDate(),
                            StopExitHour = track.domain.Constants.AppConstants.GetMinimunDate(),
                            StartEntryHour = track.domain.Constants.AppConstants.GetMinimunDate(),
                            StopEntryHour = track.domain.Constants.AppConstants.GetMinimunDate(),
                            CountToRemoveLunchHour = true,
                            ProccessTimeAndMovs = false,
                        };
                        // The break is added before the link row because the link takes
                        // breakNew.IdBreaks as read back after this Add.
                        _logic.CrudService.Add<track.domain.Entities.BreakDto>(breakNew);

                        _logic.CrudService.Add<track.domain.Entities.ScheduleBreakDto>(new track.domain.Entities.ScheduleBreakDto
                        {
                            IdSchedules = Guid.Parse(idSchedulesNew),
                            IdBreaks = breakNew.IdBreaks,
                        });

                        // Each inserted schedule adds one to the returned count.
                        totalEmployees++;
                    }
                }
                else
                {  //Atualiza Horario
                    // The schedule is reloaded by id rather than reusing the entity fetched by
                    // code. A null result leaves update at -1, so the break replacement and the
                    // count below are skipped for this row.
                    track.domain.Entities.ScheduleDto scheduleUpdate = _logic.CrudService.Get<track.domain.Entities.ScheduleDto>(Guid.Parse(idSchedule));
                    int update = -1;
                    if (scheduleUpdate != null)
                    {
                        // Every column is overwritten with the row's values and the same defaults
                        // as the insert branch, so any edits made to an imported schedule are
                        // replaced on the next import.
                        scheduleUpdate.Name = name;
                        scheduleUpdate.MinWorkHours = workHoursField1;
                        scheduleUpdate.EntryHour = entryHourField;
                        scheduleUpdate.ExitHour = exitHourField;
                        scheduleUpdate.StartEntryHour = startEntryHourField;
                        scheduleUpdate.StopEntryHour = stopEntryHourField;
                        scheduleUpdate.StartExitHour = startExitHourField;
                        scheduleUpdate.StopExitHour = stopEntryHourField;
                        scheduleUpdate.Isento = false;
                        scheduleUpdate.Color = "White";
                        scheduleUpdate.MinEmpQuant = 0;
                        scheduleUpdate.MaxEmpQuant = 0;
                        scheduleUpdate.Abbreviation = "";
                        scheduleUpdate.TextColor = "Black";
                        scheduleUpdate.IgnoreBreakHours = false;
                        scheduleUpdate.WeekSchedule = false;
                        scheduleUpdate.MinWeekWorkHours = minWeekWorkHours;
                        scheduleUpdate.HourToChangeDay = stopExitHourField;
                        scheduleUpdate.StartPreviousDay = false;
                        scheduleUpdate.Code = code;
                        scheduleUpdate.IsentoBreakTime = stopExitHourField;
                        scheduleUpdate.Fixed1 = false;
                        scheduleUpdate.FixedStart1 = DateTime.Now.Date;
                        scheduleUpdate.FixedStop1 = DateTime.Now.Date;
                        scheduleUpdate.Fixed2 = false;
                        scheduleUpdate.FixedStart2 = DateTime.Now.Date;
                        scheduleUpdate.FixedStop2 = DateTime.Now.Date;
                        scheduleUpdate.NotDiscountBreakIfWorkLessThan = DateTime.Now.Date;
                        scheduleUpdate.AvailableToAllDepartments = true;
                        scheduleUpdate.Enabled = true;
                        scheduleUpdate.WeeklyComplementaryBreak = false;
                        scheduleUpdate.WeeklyRequiredBreak = false;
                        scheduleUpdate.ToleranceWeekIsento = DateTime.Now.Date;
                        scheduleUpdate.MonthIsento = false;
                        scheduleUpdate.MinMonthWorkHours = DateTime.Now.Date;
                        scheduleUpdate.ToleranceMonthIsento = DateTime.Now.Date;
                        scheduleUpdate.CountAsNightHours = false;
                        _logic.CrudService.Update(scheduleUpdate);

                        // Setting update to 0 is the only signal that the schedule was found and
                        // saved, and it gates the break rewrite below.
                        update = 0;
                    }

                    if (update != -1)
                    {
                        // Existing breaks are found through their own IdSchedules column and
                        // ordered by ExitHour; the ordering has no effect on the deletes that
                        // follow.
                        List<track.domain.Entities.BreakDto> breaks = (_logic.CrudService.GetByColumn<track.domain.Entities.BreakDto>(Guid.Parse(idSchedule), "IdSchedules", new CrudOrderBy[] { CrudOrderBy.Ascending("ExitHour") })).ToList();
                        if ((breaks != null) && (breaks.Count > 0))
                        {
                            // Link rows for the schedule are removed before the breaks themselves,
                            // so no link is left pointing at a deleted break. This only runs when
                            // at least one break was found, so link rows are left as they are when
                            // the schedule has no break rows.
                            _logic.CrudService.DeleteByColumn<track.domain.Entities.ScheduleBreakDto>(Guid.Parse(idSchedule), "IdSchedules");
                            for (int x = 0; x < breaks.Count; x++)
                            {
                                string idBreak;
                                idBreak = breaks[x].IdBreaks.ToString();
                                // Each break found is deleted by its own id, one Delete call per
                                // break.
                                _logic.CrudService.Delete<track.domain.Entities.BreakDto>(Guid.Parse(idBreak));
                            }

                        }
                        //Adiciona Intervalo
                        track.domain.Entities.BreakDto breakUpdate = new track.domain.Entities.BreakDto
                        {
                            IdSchedules = Guid.Parse(idSchedule),
                            BreakType = track.domain.AppIdentifiers.idBreakTypeLunch,
                            Duration = breakTimeField,
                            EntryHour = breakEntryField,
                            ExitHour = breakExitField,
                            StartExitHour = track.domain.Constants.AppConstants.GetMinimunDate(),
                            StopExitHour = track.domain.Constants.AppConstants.GetMinimunDate(),
                            StartEntryHour = track.domain.Constants.AppConstants.GetMinimunDate(),
                            StopEntryHour = track.domain.Constants.AppConstants.GetMinimunDate(),
                            CountToRemoveLunchHour = true,
                            ProccessTimeAndMovs = false,
                        };
                        // Once the old breaks are gone, exactly one lunch break built from this
                        // row replaces them and is linked to the schedule, so a schedule that had
                        // several breaks ends up with one.
                        _logic.CrudService.Add<track.domain.Entities.BreakDto>(breakUpdate);

                        _logic.CrudService.Add(new track.domain.Entities.ScheduleBreakDto
                        {
                            IdSchedules = Guid.Parse(idSchedule),
                            IdBreaks = breakUpdate.IdBreaks,
                        });

                        // Each updated schedule adds one to the returned count.
                        totalEmployees++;
                    }
                }
            }

            return totalEmployees;
        }



        /// <summary>
        /// Reads a fixed-width, ISO-8859-1 encoded scale file at path into a table of string
        /// columns that importDataTableScales consumes. Each non-empty line gives one row, with its
        /// fields cut at fixed offsets and trimmed. The using block disposes the reader even if a
        /// line throws.
        /// </summary>
        public System.Data.DataTable importFileScales(string path)
        {
            System.Data.DataTable dtResult = new System.Data.DataTable();
            dtResult.Columns.Add("code", typeof(string));
            dtResult.Columns.Add("seq", typeof(string));
            dtResult.Columns.Add("seg", typeof(string));
            dtResult.Columns.Add("ter", typeof(string));
            dtResult.Columns.Add("qua", typeof(string));
            dtResult.Columns.Add("qui", typeof(string));
            dtResult.Columns.Add("sex", typeof(string));
            dtResult.Columns.Add("sab", typeof(string));
            dtResult.Columns.Add("dom", typeof(string));
            dtResult.Columns.Add("name", typeof(string));

            if (dtResult != null)
            {
                dtResult.Rows.Clear();
            }

            // The encoding is fixed to ISO-8859-1, so accented characters in names decode the same
            // way whatever the machine's default encoding is. A missing file throws from the
            // StreamReader constructor before any row is added.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(path, System.Text.Encoding.GetEncoding("iso-8859-1")))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Blank lines are skipped, but every other line must be at least 59 characters
                    // long. The name field is cut at offset 39 with length 20, and Substring
                    // throws past the end of the line.
                    if (line.Length > 0)
                    {
                        //PESSOA       SEQ SEG TER  QUA QUI SEX SAB DOM FUNCIONARIO MODELO
                        //1000        9001   5   5    5   5   5   6   8 FUNCIONARIO MODELO        
                        string code = line.Substring(0, 8);
                        // Offsets are: code 0–7 (8 chars), seq 8–10 (3), then seven 4-character
                        // weekday codes from Monday at 11 to Sunday at 35, and the name at 39–58.
                        string seq = line.Substring(8, 3);
                        string seg = line.Substring(11, 4);
                        string ter = line.Substring(15, 4);
                        string qua = line.Substring(19, 4);
                        string qui = line.Substring(23, 4);
                        string sex = line.Substring(27, 4);
                        string sab = line.Substring(31, 4);
                        string dom = line.Substring(35, 4);
                        string name = line.Substring(39, 20);
                        // A blank row is added first and then filled through the last index, so
                        // every cell holds a trimmed string and none is DBNull.
                        dtResult.Rows.Add();
                        dtResult.Rows[dtResult.Rows.Count - 1]["code"] = code.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["seq"] = seq.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["seg"] = seg.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["ter"] = ter.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["qua"] = qua.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["qui"] = qui.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["sex"] = sex.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["sab"] = sab.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["dom"] = dom.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["name"] = name.Trim();
                    }
                }
            }
            return dtResult;

        }


        //Em planilha sap pode ser carregado tantos qnt nullables categorias.
        public int importDataTableScales(System.Data.DataTable dtResult)
        {
            // Counts saved month schedules, not rows. For each row the profile is matched by code,
            // then 11 years × 12 months = up to 132 month records are created or updated, each
            // adding one. One row can therefore add 132 to the returned value.
            int totalEmployees;
            totalEmployees = 0;

            // Rows are processed one at a time with no try/catch around the database work, so an
            // exception stops the import with earlier rows already saved.
            for (int row = 0; row < dtResult.Rows.Count; row++)
            {
                string code;
                string name;
                string seg;
                string ter;
                string qua;
                string qui;
                string sex;
                string sab;
                string dom;

                // Cells are read by the column names importFileScales creates; a table that lacks
                // any of them throws here.
                code = dtResult.Rows[row]["code"].ToString();
                seg = dtResult.Rows[row]["seg"].ToString();
                ter = dtResult.Rows[row]["ter"].ToString();
                qua = dtResult.Rows[row]["qua"].ToString();
                qui = dtResult.Rows[row]["qui"].ToString();
                sex = dtResult.Rows[row]["sex"].ToString();
                sab = dtResult.Rows[row]["sab"].ToString();
                dom = dtResult.Rows[row]["dom"].ToString();
                name = dtResult.Rows[row]["name"].ToString();


                //Se não encontrar a categoria, adiciona
                if (name == "")
                {
                    // A blank name falls back to the code, both for a new profile and when
                    // renaming an existing one.
                    name = code;
                }



                // The lookup is an exact, case-sensitive match on Code against the
                // AuxiliarTables.Profiles list.
                ProfileDto profile = (_logic.AuxiliarTables.Profiles.FirstOrDefault(x => x.Code == code));
                if (profile == null)
                {
                    // New profiles are created through Core.AddProfileDto with the row's name and
                    // code. A null result means this row writes no month schedules, because of the
                    // profile check below.
                    profile = _logic.Core.AddProfileDto(name, "", "", code, true, true);
                }
                else
                {
                    profile.Name = name;
                    // An existing profile only has its name refreshed and saved; nothing else
                    // about it changes.
                    _logic.CrudService.Update(profile);
                    //Trecho de código para atualizar lista de funçao caso bate on o mesmo código.
                    ProfileDto employeeProfile = _logic.EmployeeDetails.ProfileList.FirstOrDefault(x => x.Code == code);
                    if (employeeProfile != null)
                    {
                        employeeProfile.Name = name;
                    }
                }
                // All schedule writing for the row is skipped when no profile was found or
                // created.
                if (profile != null)
                {
                    int currentYear = DateTime.Now.Year;
                    // The year loop is inclusive at both ends, so an import run in year Y writes Y
                    // through Y+10, eleven years in all.
                    int currentYearCount = currentYear + 10;

                    //Se não encontrar o horario, salva a categoria como isenta.
                    string idSchedulesSeg = AppIdentifiers.idSchedules.ToString();
                    string idSchedulesTer = AppIdentifiers.idSchedules.ToString();
                    string idSchedulesQua = AppIdentifiers.idSchedules.ToString();
                    string idSchedulesQui = AppIdentifiers.idSchedules.ToString();
                    string idSchedulesSex = AppIdentifiers.idSchedules.ToString();
                    string idSchedulesSab = AppIdentifiers.idSchedules.ToString();
                    string idSchedulesDom = AppIdentifiers.idSchedules.ToString();

                    // Each weekday code is resolved on its own by exact Code match. A blank or
                    // unknown code keeps the AppIdentifiers.idSchedules default, and when several
                    // schedules share a code the first returned is used.
                    ScheduleDto schedule = _logic.CrudService.GetByColumn<ScheduleDto>(seg, "Code").FirstOrDefault();
                    if (schedule != null)
                    {
                        idSchedulesSeg = schedule.IdSchedules.ToString();
                    }

                    schedule = _logic.CrudService.GetByColumn<ScheduleDto>(ter, "Code").FirstOrDefault();
                    if (schedule != null)
                    {
                        idSchedulesTer = schedule.IdSchedules.ToString();
                    }

                    schedule = _logic.CrudService.GetByColumn<ScheduleDto>(qua, "Code").FirstOrDefault();
                    if (schedule != null)
                    {
                        idSchedulesQua = schedule.IdSchedules.ToString();
                    }

                    schedule = _logic.CrudService.GetByColumn<ScheduleDto>(qui, "Code").FirstOrDefault();
                    if (schedule != null)
                    {
                        idSchedulesQui = schedule.IdSchedules.ToString();
                    }

                    schedule = _logic.CrudService.GetByColumn<ScheduleDto>(sex, "Code").FirstOrDefault();
                    if (schedule != null)
                    {
                        idSchedulesSex = schedule.IdSchedules.ToString();
                    }

                    schedule = _logic.CrudService.GetByColumn<ScheduleDto>(sab, "Code").FirstOrDefault();
                    if (schedule != null)
                    {
                        idSchedulesSab = schedule.IdSchedules.ToString();
                    }

                    schedule = _logic.CrudService.GetByColumn<ScheduleDto>(dom, "Code").FirstOrDefault();
                    if (schedule != null)
                    {
                        idSchedulesDom = schedule.IdSchedules.ToString();
                    }



                    //Parte que monta a escala do funcionario
                    for (;currentYear <= currentYearCount;)
                    {

                        // The loop covers months 1 to 12 of each year. numMonth is advanced at the
                        // bottom of the body, not in the for header.
                        for (int numMonth = 1; numMonth < 13;)
                        {

                            //Verifica se existe um mês de horarios para o funcionario
                            string idMonthSchedules = "0";
                            // At most one link per profile, month and year is used. If several
                            // match, only the first returned is reused or updated.
                            ProfileMonthScheduleDto profileMonthSchedule = _logic.CrudService.GetByFilters<ProfileMonthScheduleDto>(
                                                                   new CrudFilter[]
                                                                   {
                                                                       CrudFilter.Equal("IdProfile", profile.IdProfile),
                                                                       CrudFilter.Equal("Month", numMonth),
                                                                       CrudFilter.Equal("Year", currentYear)
                                                                   }
                                                  ).FirstOrDefault();

                            if (profileMonthSchedule != null)
                            {
                                idMonthSchedules = profileMonthSchedule.IdMonthSchedules.ToString();
                            }


                            //Parte que monta a escala do mês
                            string[] days = new string[31];
                            // All 31 slots are always filled. Day numDay goes to index numDay-1
                            // and gets the schedule id for its weekday, so every day column of the
                            // month record can be parsed as a Guid.
                            for (int numDay = 1; numDay < 32;)
                            {

                                try
                                {
                                    // Days that do not exist in the month make the DateTime
                                    // constructor throw, and the catch fills them with the default
                                    // AppIdentifiers.idSchedules. In a 30-day month only index 30
                                    // takes that path; in a non-leap February indices 28, 29 and
                                    // 30 do.
                                    DateTime myDate = new DateTime(currentYear, numMonth, numDay);
                                    // Monday maps to the seg column, Tuesday to ter and so on
                                    // through Sunday to dom, matching the column order
                                    // importFileScales reads from the file.
                                    switch (myDate.DayOfWeek)
                                    {
                                        case DayOfWeek.Monday: days[numDay - 1] = idSchedulesSeg; break;
                                        case DayOfWeek.Tuesday: days[numDay - 1] = idSchedulesTer; break;
                                        case DayOfWeek.Wednesday: days[numDay - 1] = idSchedulesQua; break;
                                        case DayOfWeek.Thursday: days[numDay - 1] = idSchedulesQui; break;
                                        case DayOfWeek.Friday: days[numDay - 1] = idSchedulesSex; break;
                                        case DayOfWeek.Saturday: days[numDay - 1] = idSchedulesSab; break;
                                        case DayOfWeek.Sunday: days[numDay - 1] = idSchedulesDom; break;
                                        default:
                                            track.infrastructure.logging.AppLog.Log.Error("import scales unable to identify day of week!", null);
                                            break;
                                    }
                                }
                                catch
                                {
                                    days[numDay - 1] = AppIdentifiers.idSchedules.ToString();
                                }





                                // numDay is incremented here rather than in the for header;
                                // without this line the day loop never ends.
                                numDay++;
                            }
                            //fim//Parte que monta a escala do mês



                            //Salva o mês de horarios para o funcionario
                            if (idMonthSchedules != "0")
                            {
                                // The month record's links are fetched by IdMonthSchedules to see
                                // whether other profiles share it. With a single link the month
                                // belongs to this profile alone and is updated in place below.
                                List<ProfileMonthScheduleDto> profilesMonthSchedules = _logic.CrudService.GetByColumn<ProfileMonthScheduleDto>(Guid.Parse(idMonthSchedules), "IdMonthSchedules").ToList();
                                if ((profilesMonthSchedules != null) && (profilesMonthSchedules.Count > 1))
                                {
                                    // Removes only this profile's link to the shared month, so the
                                    // other profiles keep theirs. This makes the code below create a
                                    // separate month and link just for this profile.
                                    _logic.CrudService.Delete<ProfileMonthScheduleDto>(profileMonthSchedule.IdProfileMonthSchedules);
                                    idMonthSchedules = "0";
                                }
                            }

                            // Reached when the profile had no month for this year and month, or
                            // when its shared link was just removed. A new MonthScheduleDto gets
                            // the 31 ids, and a new link row ties it to the profile.
                            if (idMonthSchedules == "0")
                            {
                                MonthScheduleDto monthScheduleNew = new MonthScheduleDto
                                {
                                    Day1 = Guid.Parse(days[0]),
                                    Day2 = Guid.Parse(days[1]),
                                    Day3 = Guid.Parse(days[2]),
                                    Day4 = Guid.Parse(days[3]),
                                    Day5 = Guid.Parse(days[4]),
                                    Day6 = Guid.Parse(days[5]),
                                    Day7 = Guid.Parse(days[6]),
                                    Day8 = Guid.Parse(days[7]),
                                    Day9 = Guid.Parse(days[8]),
                                    Day10 = Guid.Parse(days[9]),
                                    Day11 = Guid.Parse(days[10]),
                                    Day12 = Guid.Parse(days[11]),
                                    Day13 = Guid.Parse(days[12]),
                                    Day14 = Guid.Parse(days[13]),
                                    Day15 = Guid.Parse(days[14]),
                                    Day16 = Guid.Parse(days[15]),
                                    Day17 = Guid.Parse(days[16]),
                                    Day18 = Guid.Parse(days[17]),
                                    Day19 = Guid.Parse(days[18]),
                                    Day20 = Guid.Parse(days[19]),
                                    Day21 = Guid.Parse(days[20]),
                                    Day22 = Guid.Parse(days[21]),
                                    Day23 = Guid.Parse(days[22]),
                                    Day24 = Guid.Parse(days[23]),
                                    Day25 = Guid.Parse(days[24]),
                                    Day26 = Guid.Parse(days[25]),
                                    Day27 = Guid.Parse(days[26]),
                                    Day28 = Guid.Parse(days[27]),
                                    Day29 = Guid.Parse(days[28]),
                                    Day30 = Guid.Parse(days[29]),
                                    Day31 = Guid.Parse(days[30]),
                                };
                                // The month must be added first, because its IdMonthSchedules is
                                // read back afterward for the link row.
                                _logic.CrudService.Add(monthScheduleNew);
                                
                                string idMonthSchedulesNew = monthScheduleNew.IdMonthSchedules.ToString();
                                
                                
                                
                                //Adiciona a escala para o eprofile do eprofile selecionado
                                if (profile.IdProfile.ToString() != "-1" && idMonthSchedulesNew != "-1")
                                { 
                                    // The link stores the year and month the loops are on, which
                                    // is exactly what the lookup at the top of the month loop
                                    // matches on during a later import.
                                    _logic.CrudService.Add(new ProfileMonthScheduleDto
                                    {
                                        Year = currentYear,
                                        Month = numMonth,
                                        IdProfile = profile.IdProfile,
                                        IdMonthSchedules = Guid.Parse(idMonthSchedulesNew)
                                    });

                                    // Each created month adds one to the returned count.
                                    totalEmployees++;
                                }
                            }
                            else
                            {
                                // A month owned only by this profile is reloaded and overwritten
                                // day by day. The count below rises even when the reload returns
                                // null and nothing is saved.
                                MonthScheduleDto monthScheduleNew = _logic.CrudService.Get<MonthScheduleDto>(Guid.Parse(idMonthSchedules));
                                if (monthScheduleNew != null)
                                {
                                    monthScheduleNew.Day1 = Guid.Parse(days[0]);
                                    monthScheduleNew.Day2 = Guid.Parse(days[1]);
                                    monthScheduleNew.Day3 = Guid.Parse(days[2]);
                                    monthScheduleNew.Day4 = Guid.Parse(days[3]);
                                    monthScheduleNew.Day5 = Guid.Parse(days[4]);
                                    monthScheduleNew.Day6 = Guid.Parse(days[5]);
                                    monthScheduleNew.Day7 = Guid.Parse(days[6]);
                                    monthScheduleNew.Day8 = Guid.Parse(days[7]);
                                    monthScheduleNew.Day9 = Guid.Parse(days[8]);
                                    monthScheduleNew.Day10 = Guid.Parse(days[9]);
                                    monthScheduleNew.Day11 = Guid.Parse(days[10]);
                                    monthScheduleNew.Day12 = Guid.Parse(days[11]);
                                    monthScheduleNew.Day13 = Guid.Parse(days[12]);
                                    monthScheduleNew.Day14 = Guid.Parse(days[13]);
                                    monthScheduleNew.Day15 = Guid.Parse(days[14]);
                                    monthScheduleNew.Day16 = Guid.Parse(days[15]);
                                    monthScheduleNew.Day17 = Guid.Parse(days[16]);
                                    monthScheduleNew.Day18 = Guid.Parse(days[17]);
                                    monthScheduleNew.Day19 = Guid.Parse(days[18]);
                                    monthScheduleNew.Day20 = Guid.Parse(days[19]);
                                    monthScheduleNew.Day21 = Guid.Parse(days[20]);
                                    monthScheduleNew.Day22 = Guid.Parse(days[21]);
                                    monthScheduleNew.Day23 = Guid.Parse(days[22]);
                                    monthScheduleNew.Day24 = Guid.Parse(days[23]);
                                    monthScheduleNew.Day25 = Guid.Parse(days[24]);
                                    monthScheduleNew.Day26 = Guid.Parse(days[25]);
                                    monthScheduleNew.Day27 = Guid.Parse(days[26]);
                                    monthScheduleNew.Day28 = Guid.Parse(days[27]);
                                    monthScheduleNew.Day29 = Guid.Parse(days[28]);
                                    monthScheduleNew.Day30 = Guid.Parse(days[29]);
                                    monthScheduleNew.Day31 = Guid.Parse(days[30]);
                                    _logic.CrudService.Update(monthScheduleNew);
                                }
                                totalEmployees++;
                            }
                            //fim//Salva o mês de horarios para o funcionario

                            numMonth++;
                        }
                        //fim do mês

                        currentYear++;
                    }
                    //fim do ano
                }
            }
            // The total is the number of month records created or updated across all rows.
            return totalEmployees;
        }





    }
}

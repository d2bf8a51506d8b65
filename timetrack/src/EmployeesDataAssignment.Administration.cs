using System;
using System.Collections.Generic;
using System.Linq;
using time.track.AdministrationAttributes;
using track.domain.Entities;
using Logic = global::track.composition.Logic;

namespace time.track.Administration
{
    /// <summary>
    /// The older generation's program globals, as the employee data assignment popups read them:
    /// the connection (the program's Logic), the texts, the logged user, the log.
    /// </summary>
    public static class Program
    {
        public static Logic gConnection => Parametro.appLogic.Logic;

        public static StringTable gStrings { get; } = new StringTable();

        /// <summary>The logged user's key (Guid.Empty before a login).</summary>
        public static Guid gUserOid => Guid.TryParse(Credentials.Current?.userId, out Guid id) ? id : Guid.Empty;

        public static OperationLogger gLogger { get; } = new OperationLogger();

        /// <summary>The import/export process the older generation stamped its changes with: this program has none.</summary>
        public static Guid gOidTPAEmployeeImportExport => Guid.Empty;
    }

    /// <summary>The screens' texts by their key (the key itself when no text has it).</summary>
    public class StringTable
    {
        public string getString(string key) => EmployeesDataAssignmentTexts.Get(key);
    }

    /// <summary>Writes an operation (its module, function, employee and what it did) to the program's log file.</summary>
    public class OperationLogger
    {
        public void Log(int logType, CallInformationDto info)
        {
            FormMain.WriteMessageToLogFile($"[{logType}] module {info.Module} function {info.Function} employee {info.Resource} user {info.UserId}: {info.Message}");
        }
    }

    /// <summary>The results the services give and the ids they are compared with.</summary>
    public static class Constants
    {
        public const int PrimaryKey = 0;
        public const int NotDefined = -1;
        public const int False = 0;
        public const int True = 1;
        public const int Overlaps = -2;
    }

    public enum Modules { COSTCENTER = 1 }

    public enum Origin { Interface = 1 }

    public enum LogType { Logging = 1 }

    public enum Functions { Insert = 1, Update = 2, Delete = 3 }

    /// <summary>A scale of the user scales, by the scale service it is the schema of.</summary>
    public class UserScale
    {
        public Guid Schema { get; set; }
    }

    /// <summary>
    /// The employee data assignments of the older generation (ApplicationService.Instance), over the
    /// program's database: 002's Logic, its CrudService and its tables (EmployeeProfile,
    /// EmployeeCareerFunction, EmployeesScalesServices, EmployeeSkill, EmployeeSuperior,
    /// EmployeeWorkCity, EmployeesProofOfLife, VacationsResume, Training). That generation numbers
    /// employees with integers: each employee key gets one the first time a screen hands it on
    /// (EmployeeId), and the services map it back (EmployeeKey).
    /// </summary>
    public sealed class ApplicationService
    {
        public static ApplicationService Instance { get; } = new ApplicationService();

        private readonly Dictionary<int, Guid> keys = new Dictionary<int, Guid>();
        private readonly Dictionary<Guid, int> ids = new Dictionary<Guid, int>();

        public int EmployeeId(Guid key)
        {
            if (!ids.TryGetValue(key, out int id))
            {
                id = ids.Count + 1;
                ids[key] = id;
                keys[id] = key;
            }
            return id;
        }

        public Guid EmployeeKey(int id) => keys.TryGetValue(id, out Guid key) ? key : Guid.Empty;

        public Guid EmployeeKey(string id) => int.TryParse(id, out int value) ? EmployeeKey(value) : Guid.Empty;

        private static Guid ToGuid(string id) => Guid.TryParse(id, out Guid value) ? value : Guid.Empty;

        private static bool Overlap(DateTime start, DateTime end, DateTime otherStart, DateTime otherEnd) => start <= otherEnd && otherStart <= end;

        /// <summary>
        /// Assigns to the employee, from start to end, the schedule (profile), the scale service or
        /// the career function with this id (the table that holds the id tells which). Overlaps when
        /// the employee already has one of that kind in part of the period, NotDefined when no table
        /// holds the id or the employee is unknown; True when stored.
        /// </summary>
        public int EmployeeAssignmentUpdateChangeProfessionalCategory(Logic connection, ref CallInformationDto info, string idEmployee, DateTime startDate, DateTime endDate, double quantity, double waste, bool packageHours, bool useSchedule, string id)
        {
            Guid employee = EmployeeKey(idEmployee);
            Guid target = ToGuid(id);
            if (employee == Guid.Empty || target == Guid.Empty)
            {
                return Constants.NotDefined;
            }
            if (connection.CrudService.Get<ProfileDto>(target) != null)
            {
                if (connection.CrudService.GetAll<EmployeeProfileDto>().Any(p => p.DeletedAt == null && p.IdEmployee == employee && Overlap(startDate, endDate, p.DataInit, p.DataEnd)))
                {
                    return Constants.Overlaps;
                }
                return connection.CrudService.Add(new EmployeeProfileDto { IdEmployeeProfile = Guid.NewGuid(), IdEmployee = employee, IdProfile = target, DataInit = startDate.Date, DataEnd = global::track.domain.Constants.AppConstants.GetEndDay(endDate) }) ? Constants.True : Constants.False;
            }
            if (connection.CrudService.Get<ScaleServiceDto>(target) != null)
            {
                if (connection.CrudService.GetAll<EmployeeScaleServiceDto>().Any(s => s.DeletedAt == null && s.IdEmployees == employee && Overlap(startDate, endDate, s.StartDate, s.EndDate)))
                {
                    return Constants.Overlaps;
                }
                return connection.CrudService.Add(new EmployeeScaleServiceDto { IdEmployeesScalesServices = Guid.NewGuid(), IdEmployees = employee, Id_ScalesServices = target, StartDate = startDate.Date, EndDate = global::track.domain.Constants.AppConstants.GetEndDay(endDate), CreatedAt = DateTime.Now }) ? Constants.True : Constants.False;
            }
            if (connection.CrudService.Get<CareerFunctionDto>(target) != null)
            {
                if (connection.CrudService.GetAll<EmployeeCareerFunctionDto>().Any(c => c.DeletedAt == null && c.IdEmployee == employee && Overlap(startDate, endDate, c.StartDate, c.EndDate)))
                {
                    return Constants.Overlaps;
                }
                return connection.CrudService.Add(new EmployeeCareerFunctionDto { IdEmployeeCareerFunction = Guid.NewGuid(), IdEmployee = employee, IdCareerFunction = target, StartDate = startDate.Date, EndDate = global::track.domain.Constants.AppConstants.GetEndDay(endDate), CreatedAt = DateTime.Now }) ? Constants.True : Constants.False;
            }
            return Constants.NotDefined;
        }

        /// <summary>
        /// Removes the employee's assignments of the kind the call names (info.Data: schedule, scale
        /// service or professional category) that fall in part of the period (only those of the id,
        /// when one is given); True when one was removed.
        /// </summary>
        public int DeleteEmployeeAssignmentProfessionalCategory(Logic connection, ref CallInformationDto info, string idEmployee, DateTime startDate, DateTime endDate, double quantity, double waste, bool packageHours, bool useSchedule, string id = null)
        {
            Guid employee = EmployeeKey(idEmployee);
            int removed = 0;
            string kind = info.Data ?? "";
            if (kind.StartsWith("Schedule", StringComparison.OrdinalIgnoreCase))
            {
                foreach (EmployeeProfileDto row in connection.CrudService.GetAll<EmployeeProfileDto>().Where(p => p.DeletedAt == null && p.IdEmployee == employee && (id == null || p.IdProfile == ToGuid(id)) && Overlap(startDate, endDate, p.DataInit, p.DataEnd)).ToList())
                {
                    row.DeletedAt = DateTime.Now;
                    removed += connection.CrudService.Update(row) ? 1 : 0;
                }
            }
            else if (kind.StartsWith("Scale", StringComparison.OrdinalIgnoreCase))
            {
                foreach (EmployeeScaleServiceDto row in connection.CrudService.GetAll<EmployeeScaleServiceDto>().Where(s => s.DeletedAt == null && s.IdEmployees == employee && (id == null || s.Id_ScalesServices == ToGuid(id)) && Overlap(startDate, endDate, s.StartDate, s.EndDate)).ToList())
                {
                    row.DeletedAt = DateTime.Now;
                    removed += connection.CrudService.Update(row) ? 1 : 0;
                }
            }
            else
            {
                foreach (EmployeeCareerFunctionDto row in connection.CrudService.GetAll<EmployeeCareerFunctionDto>().Where(c => c.DeletedAt == null && c.IdEmployee == employee && (id == null || c.IdCareerFunction == ToGuid(id)) && Overlap(startDate, endDate, c.StartDate, c.EndDate)).ToList())
                {
                    row.DeletedAt = DateTime.Now;
                    removed += connection.CrudService.Update(row) ? 1 : 0;
                }
            }
            return removed > 0 ? Constants.True : Constants.False;
        }

        /// <summary>Gives the employee the skill (valid until further notice, from the date on).</summary>
        public int EmployeeAssignmentUpdateSkills(Logic connection, ref CallInformationDto info, string idEmployee, DateTime date, string idSkill)
        {
            Guid employee = EmployeeKey(idEmployee);
            Guid skill = ToGuid(idSkill);
            if (employee == Guid.Empty || skill == Guid.Empty)
            {
                return Constants.NotDefined;
            }
            if (connection.CrudService.GetAll<EmployeeSkillDto>().Any(s => s.DeletedAt == null && s.IdEmployee == employee && s.IdSkill == skill))
            {
                return Constants.True;
            }
            return connection.CrudService.Add(new EmployeeSkillDto { IdEmployeeSkill = Guid.NewGuid(), IdEmployee = employee, IdSkill = skill }) ? Constants.True : Constants.False;
        }

        /// <summary>Takes the skill from the employee.</summary>
        public int DeleteUpdateSkills(Logic connection, ref CallInformationDto info, string idEmployee, DateTime date, string idSkill)
        {
            Guid employee = EmployeeKey(idEmployee);
            Guid skill = ToGuid(idSkill);
            int removed = 0;
            foreach (EmployeeSkillDto row in connection.CrudService.GetAll<EmployeeSkillDto>().Where(s => s.DeletedAt == null && s.IdEmployee == employee && s.IdSkill == skill).ToList())
            {
                row.DeletedAt = DateTime.Now;
                removed += connection.CrudService.Update(row) ? 1 : 0;
            }
            return removed > 0 ? Constants.True : Constants.False;
        }

        /// <summary>
        /// Gives the employee the superior at the level; NotDefined when the employee already has
        /// that superior at that level (the caller then offers to remove it).
        /// </summary>
        public int CreateUpdateSuperior(Logic connection, ref CallInformationDto info, string idEmployee, string idSuperior, int level, string typeOfLevel)
        {
            Guid employee = EmployeeKey(idEmployee);
            Guid superior = ToGuid(idSuperior);
            if (connection.CrudService.GetAll<EmployeeSuperiorDto>().Any(s => s.DeletedAt == null && s.IdEmployees == employee && s.IdEmployeesSuperior == superior && s.Level == level))
            {
                return Constants.NotDefined;
            }
            return connection.CrudService.Add(new EmployeeSuperiorDto { IdEmployeeSuperior = Guid.NewGuid(), IdEmployees = employee, IdEmployeesSuperior = superior, Level = level, TypeOfLevel = typeOfLevel }) ? Constants.True : Constants.False;
        }

        /// <summary>Removes the superior at the level from the employee.</summary>
        public int DeleteSuperior(Logic connection, ref CallInformationDto info, string idEmployee, string idSuperior, int level)
        {
            Guid employee = EmployeeKey(idEmployee);
            Guid superior = ToGuid(idSuperior);
            int removed = 0;
            foreach (EmployeeSuperiorDto row in connection.CrudService.GetAll<EmployeeSuperiorDto>().Where(s => s.DeletedAt == null && s.IdEmployees == employee && s.IdEmployeesSuperior == superior && s.Level == level).ToList())
            {
                row.DeletedAt = DateTime.Now;
                removed += connection.CrudService.Update(row) ? 1 : 0;
            }
            return removed > 0 ? Constants.True : Constants.False;
        }

        /// <summary>The employees who can be superiors (all not deleted), by name.</summary>
        public List<LookupRow> GetAllSuperior(Logic connection, string idSuperior)
        {
            return connection.CrudService.GetAll<EmployeeDto>().Where(e => e.DeletedAt == null && !e.Deleted).OrderBy(e => e.Name)
                .Select(e => new LookupRow { Id = e.IdEmployees, Name = e.Name, Code = e.Number.ToString() }).ToList();
        }

        /// <summary>The employee's work city from today on: the current one ends yesterday.</summary>
        public int UpdateEmployeeAssignmentWorkCity(Logic connection, ref CallInformationDto info, string idEmployee, Guid process, string workCity)
        {
            Guid employee = EmployeeKey(idEmployee);
            Guid city = ToGuid(workCity);
            if (employee == Guid.Empty || city == Guid.Empty)
            {
                return Constants.NotDefined;
            }
            DateTime today = DateTime.Today;
            foreach (EmployeeWorkCityDto current in connection.CrudService.GetAll<EmployeeWorkCityDto>().Where(w => w.IdEmployees == employee && (w.EndDate <= global::track.domain.Constants.AppConstants.GetMinimunDate() || w.EndDate >= today)).ToList())
            {
                current.EndDate = today.AddDays(-1);
                current.UpdatedAt = DateTime.Now;
                connection.CrudService.Update(current);
            }
            return connection.CrudService.Add(new EmployeeWorkCityDto { Id = Guid.NewGuid(), IdEmployees = employee, IdCity = city, StartDate = today, CreatedAt = DateTime.Now }) ? Constants.True : Constants.False;
        }

        /// <summary>Sets the date of the employee's next proof of life (a new record when none is pending).</summary>
        public int setProofOfLifeDate(Logic connection, int idEmployee, DateTime date)
        {
            Guid employee = EmployeeKey(idEmployee);
            if (employee == Guid.Empty)
            {
                return Constants.False;
            }
            EmployeeProofOfLifeDto pending = connection.CrudService.GetAll<EmployeeProofOfLifeDto>().FirstOrDefault(p => p.DeletedAt == null && p.IdEmployees == employee && !p.Valid);
            if (pending != null)
            {
                pending.DateNextProofOfLife = date;
                return connection.CrudService.Update(pending) ? Constants.True : Constants.False;
            }
            return connection.CrudService.Add(new EmployeeProofOfLifeDto { Id = Guid.NewGuid(), IdEmployees = employee, DateNextProofOfLife = date }) ? Constants.True : Constants.False;
        }

        private IEnumerable<VacationResumeDto> VacationResumes(Logic connection, int idEmployee)
        {
            Guid employee = EmployeeKey(idEmployee);
            return connection.CrudService.GetAll<VacationResumeDto>().Where(v => v.DeletedAt == null && v.IdEmployee == employee);
        }

        /// <summary>The first year the employee's vacations can be set for: the first year with a resume, else this year.</summary>
        public int getFirstAvailableYearVacations(Logic connection, int idEmployee)
        {
            List<int> years = VacationResumes(connection, idEmployee).Select(v => v.Year).Where(y => y > 0).ToList();
            return years.Count > 0 ? years.Min() : DateTime.Today.Year;
        }

        /// <summary>The employee's vacation days of the year; NotDefined when the year has no resume.</summary>
        public int getTotalVacations(Logic connection, int idEmployee, int year)
        {
            VacationResumeDto resume = VacationResumes(connection, idEmployee).FirstOrDefault(v => v.Year == year);
            return resume == null ? Constants.NotDefined : (int)resume.Total;
        }

        public int InsertVacationResume(Logic connection, ref CallInformationDto info, int idEmployee, int year, int total, int older, string code, string notes)
        {
            Guid employee = EmployeeKey(idEmployee);
            if (employee == Guid.Empty)
            {
                return Constants.False;
            }
            var resume = new VacationResumeDto { IdVacationsResume = Guid.NewGuid(), IdEmployee = employee, Year = year, Total = total, Older = older, Available = total + older, Code = code, Notes = notes, IsNew = true };
            return connection.CrudService.Add(resume) ? Constants.True : Constants.False;
        }

        public int UpdateVacationResume(Logic connection, ref CallInformationDto info, int idEmployee, int year, int total, int older, string code, string notes)
        {
            VacationResumeDto resume = VacationResumes(connection, idEmployee).FirstOrDefault(v => v.Year == year);
            if (resume == null)
            {
                return Constants.False;
            }
            resume.Total = total;
            resume.Older = older;
            resume.Available = total + older - resume.Used;
            resume.Code = code;
            resume.Notes = notes;
            return connection.CrudService.Update(resume) ? Constants.True : Constants.False;
        }

        /// <summary>The user scales: the scale services marked as such.</summary>
        public List<UserScale> EmployeeAssignmentGetAllUserScales()
        {
            return Program.gConnection.CrudService.GetAll<ScaleServiceDto>().Where(s => s.DeletedAt == null && s.UserScales).Select(s => new UserScale { Schema = s.IdScalesServices }).ToList();
        }

        public LookupRow EmployeeAssignmentGetScaleService(Guid schema)
        {
            ScaleServiceDto service = Program.gConnection.CrudService.Get<ScaleServiceDto>(schema);
            return service == null || service.DeletedAt != null ? null : new LookupRow { Id = service.IdScalesServices, Name = service.Name, Description = service.Description };
        }

        /// <summary>Records a training of the employee.</summary>
        public int InsertTraining(Logic connection, int idEmployee, TrainingDto training)
        {
            Guid employee = EmployeeKey(idEmployee);
            if (employee == Guid.Empty)
            {
                return Constants.False;
            }
            training.IdTraining = Guid.NewGuid();
            training.IdEmployee = employee;
            training.CreatedAt = DateTime.Now;
            return connection.CrudService.Add(training) ? Constants.True : Constants.False;
        }
    }
}

namespace time.track.AdministrationAttributes
{
    /// <summary>A row of a popup's lookup: id, name and the columns the lookups hide.</summary>
    public class LookupRow
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; } = true;
    }

    /// <summary>The rows of a parameter lookup (the number names the list, as the older generation numbered them).</summary>
    public class ParametersLookupProperty : List<LookupRow>
    {
        public ParametersLookupProperty()
        {
        }

        public ParametersLookupProperty(int list, IEnumerable<LookupRow> rows) : base(rows ?? Enumerable.Empty<LookupRow>())
        {
            List = list;
        }

        public int List { get; }
    }

    /// <summary>The rows of an attribute lookup (skills, cities, career functions).</summary>
    public class AttributesLookupProperty : ParametersLookupProperty
    {
        public AttributesLookupProperty()
        {
        }

        public AttributesLookupProperty(int list, IEnumerable<LookupRow> rows) : base(list, rows)
        {
        }
    }
}

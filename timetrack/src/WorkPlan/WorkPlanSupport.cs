using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using time.track;
using track.domain.Entities;

namespace track.domain.Services
{
    /// <summary>What a service of the older generation gives back: the entity (or list) it read.</summary>
    public class Payload<T>
    {
        public Payload(T entity)
        {
            Entity = entity;
        }

        public T Entity { get; }
    }

    /// <summary>A work profile (its month plans give the employees' schedules), as the sequential plan lists them.</summary>
    public class Profile
    {
        public Guid Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
    }
}

namespace track.application.Services
{
    using track.domain.Services;

    /// <summary>The work profiles (table Profile, not deleted), over 002's Logic.</summary>
    public class ProfileService
    {
        public Payload<List<Profile>> FindAll()
        {
            return new Payload<List<Profile>>(Parametro.appLogic.Logic.CrudService.GetAll<ProfileDto>()
                .Where(p => p.DeletedAt == null)
                .OrderBy(p => p.Name)
                .Select(p => new Profile { Id = p.IdProfile, Code = p.Code, Name = p.Name })
                .ToList());
        }
    }
}

namespace time.track
{
    /// <summary>The employees chosen in another screen and not yet taken by the main window (FormMain.transactionServicesRef).</summary>
    public class TransactionServices
    {
        public ArrayList selectedEmployees { get; set; }

        public void resetSelectedEmployees()
        {
            selectedEmployees = null;
        }
    }

    /// <summary>The main window's data sets that screens fill (FormMain.FormMainData).</summary>
    public class FormMainDataSet
    {
        /// <summary>The employees' schedules of a day: Number, Name, Department, IdSchedule, Schedule.</summary>
        public DataTable employeeSchedule { get; } = DataLayer.AppDataSetTableAdapters.employeeScheduleDataAdapter.NewTable();
    }

    /// <summary>The work-plan helpers of the screens.</summary>
    public static class Function
    {
        /// <summary>
        /// Puts back the schedule changes an application replaced: allSSE holds, by employee, the changes
        /// (ScheduleChangeDto) as they stood before; each is stored again. Nothing to put back without them.
        /// </summary>
        public static void showBackAllChanges(Hashtable allSSE)
        {
            if (allSSE == null)
            {
                return;
            }
            foreach (DictionaryEntry entry in allSSE)
            {
                foreach (ScheduleChangeDto change in (IEnumerable)entry.Value)
                {
                    Parametro.appLogic.Logic.CrudService.Update(change);
                }
            }
        }
    }
}

namespace DataLayer.AppDataSetTableAdapters
{
    /// <summary>
    /// The employees' schedules of a day (the typed data set's employeeSchedule table): each employee (not
    /// deleted) with the schedule it works that day, as 004's Core computes it.
    /// </summary>
    public class employeeScheduleDataAdapter
    {
        internal static DataTable NewTable()
        {
            var table = new DataTable("employeeSchedule");
            table.Columns.Add("Number", typeof(int));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Department", typeof(string));
            table.Columns.Add("IdSchedule", typeof(Guid));
            table.Columns.Add("Schedule", typeof(string));
            return table;
        }

        /// <summary>Fills the table with today's schedules.</summary>
        public int Fill(DataTable table)
        {
            table.Clear();
            table.Merge(GetDataEmployeeSchedule(DateTime.Today));
            return table.Rows.Count;
        }

        /// <summary>The employees that work a schedule on the date.</summary>
        public DataTable GetDataEmployeeSchedule(DateTime date)
        {
            var logic = Parametro.appLogic.Logic;
            DataTable table = NewTable();
            Dictionary<Guid, string> departments = logic.CrudService.GetAll<DepartmentDto>().ToDictionary(d => d.IdDepartment, d => d.Name);
            foreach (EmployeeDto employee in logic.CrudService.GetAll<EmployeeDto>().Where(e => e.DeletedAt == null).OrderBy(e => e.Number))
            {
                ScheduleDto schedule = logic.Core.GetScheduleFromDate(employee.Id, date);
                if (schedule.EmployeeHasSchedule)
                {
                    table.Rows.Add(employee.Number, employee.Name, departments.TryGetValue(employee.IdDepartment, out string department) ? department : null, schedule.IdSchedules, schedule.Name);
                }
            }
            return table;
        }
    }
}

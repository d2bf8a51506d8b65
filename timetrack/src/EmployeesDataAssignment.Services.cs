using System;
using System.Collections.Generic;
using System.Linq;
using track.domain;
using track.domain.Entities;
using Logic = global::track.composition.Logic;

// The services the employee data assignment screen and its popups call, under the names of the
// generation they were written for (the cloud company services, ApplicationService.Instance with
// Program.gConnection and integer employee ids, Program.g*). Each hands on to 002's Logic
// (CrudService over the database of the program): one class does the work, these names hand on.

namespace track.DataAccessShared.Services
{
    /// <summary>An employee's department as the screen's department tree reads it.</summary>
    public class CompanyEntry
    {
        public Guid IdCompany { get; set; }
        public Guid? IdDepartment { get; set; }
        public string DepartmentName { get; set; }
        public Guid IdEmployee { get; set; }
    }

    /// <summary>The company of the program's database (it holds one: its root department).</summary>
    public static partial class CompaniesService
    {
        internal static Logic Logic => global::time.track.Parametro.appLogic.Logic;

        /// <summary>
        /// The employees not deleted, as the older generation names them: its IdEmployee is the
        /// employee's key (IdEmployees here).
        /// </summary>
        public static List<EmployeeDto> GetCompanyEmployees(Guid companyKey)
        {
            List<EmployeeDto> employees = Logic.CrudService.GetAll<EmployeeDto>().Where(e => e.DeletedAt == null && !e.Deleted).OrderBy(e => e.Number).ToList();
            foreach (EmployeeDto employee in employees)
            {
                employee.IdEmployee = employee.IdEmployees;
                employee.IdCompany = companyKey;
            }
            return employees;
        }

        /// <summary>One entry per employee with the department it belongs to.</summary>
        public static List<CompanyEntry> GetEntriesFromCompany(Guid companyKey)
        {
            Dictionary<Guid, DepartmentDto> departments = Logic.CrudService.GetAll<DepartmentDto>().Where(d => d.DeletedAt == null).ToDictionary(d => d.IdDepartment);
            return GetCompanyEmployees(companyKey).Select(e => new CompanyEntry
            {
                IdCompany = companyKey,
                IdEmployee = e.IdEmployees,
                IdDepartment = departments.ContainsKey(e.IdDepartment) ? e.IdDepartment : (Guid?)null,
                DepartmentName = departments.TryGetValue(e.IdDepartment, out DepartmentDto department) ? department.Name : null,
            }).ToList();
        }

        /// <summary>
        /// The cloud company's record of a removed employee's last movement: the cloud services are
        /// not part of this program (a stand-in: the database of the program keeps no such record).
        /// </summary>
        public static void AddOldMovement(Guid idEmployee, Guid externalId, Guid idCompany)
        {
        }
    }

    public static class EmployeesService
    {
        public static void GetEmployeeById(Guid companyKey, Guid idEmployee, out EmployeeDto employee)
        {
            employee = CompaniesService.GetCompanyEmployees(companyKey).FirstOrDefault(e => e.IdEmployees == idEmployee);
        }

        /// <summary>Marks the employee deleted.</summary>
        public static void RemoveEmployeeAsync(Guid idEmployee)
        {
            EmployeeDto employee = CompaniesService.Logic.CrudService.Get<EmployeeDto>(idEmployee);
            if (employee != null)
            {
                employee.Deleted = true;
                employee.DeletedAt = DateTime.Now;
                CompaniesService.Logic.CrudService.Update(employee);
            }
        }
    }

    public static class IntegrationService
    {
        /// <summary>The cloud reader's integration queue (a stand-in: not part of this program).</summary>
        public static void InsertIntegrationEntryForOldMovement(Guid idEmployee, Guid externalId, DateTime date, int direction, int readerSourceType, int a, int b, int c, int d)
        {
        }
    }

    public static partial class CronJobServices
    {
        /// <summary>
        /// The terminals of this program take their tasks from their command queue (CommandsDevices,
        /// read by the push server), so tasks for them are always queued.
        /// </summary>
        public static bool IsNewSyncSystem(Guid companyKey) => true;
    }
}

namespace track.application.Services
{
    /// <summary>The tasks the terminals take from their command queue (CommandsDevices).</summary>
    public static class CronJobServices
    {
        public static bool IsNewSyncSystem(Guid companyKey) => global::track.DataAccessShared.Services.CronJobServices.IsNewSyncSystem(companyKey);

        /// <summary>
        /// Queues, for the terminal given (every enabled terminal when none is), a "delete user"
        /// command with each employee's number, stamped now and attributed to the logged user, as
        /// 004's Core.AddCommandsDeviceDto queues them.
        /// </summary>
        public static void AddSupervisorMessageTaskForClockDevices(Guid companyKey, SupportedDeviceConfigOptions option, int timeout, int priority, object device, List<EmployeeDto> employees)
        {
            var logic = global::time.track.Parametro.appLogic.Logic;
            List<DeviceDto> devices = device is DeviceDto one ? new List<DeviceDto> { one } : logic.CrudService.GetAll<DeviceDto>().Where(d => d.DeletedAt == null && d.Enable).ToList();
            Guid user = Guid.TryParse(global::time.track.Credentials.Current?.userId, out Guid id) ? id : Guid.Empty;
            foreach (DeviceDto terminal in devices)
            {
                foreach (EmployeeDto employee in employees)
                {
                    logic.CrudService.Add(new CommandsDeviceDto
                    {
                        IdCommandsDevices = Guid.NewGuid(), IdDevices = terminal.IdDevices, DeviceName = terminal.Name, IdCommandsDevicesType = AppIdentifiers.idCommandsDeleteUsers, IdUsers = user,
                        Description = $"Eliminar utilizador número {employee.Number} do terminal", Command = employee.Number.ToString(), CreatedAt = DateTime.Now,
                    });
                }
            }
        }
    }

    /// <summary>What a task asks of the terminals.</summary>
    public enum SupportedDeviceConfigOptions
    {
        DELETE_ONE_EMPLOYEE = 1,
    }
}

/*
 * Builds the lookup lists of the employee assignment popups, each as a new list of LookupRow
 * sorted by Name. Four of the methods read every row of one DTO type through the connection's
 * CrudService, drop rows with a DeletedAt value and copy the fields that lookup shows. The
 * superiors list is taken as the application service returns it.
 */
using System.Collections.Generic;
using System.Linq;
using time.track.Administration;
using time.track.AdministrationAttributes;
using track.domain.Entities;

namespace time.track
{
    // The lists the employee data assignment popups show in their lookups, read from the program's
    // database (Program.gConnection: 002's Logic): rows not deleted, by name.

    public partial class EmployeesDataAssignmentSchedules
    {
        /// <summary>The schedules the employees can be given: the enabled profiles.</summary>
        private List<LookupRow> GetListSchedules()
        {
            // Both conditions must hold, so a disabled profile is left out even when it is not
            // deleted; Code and Description are copied for display.
            return Program.gConnection.CrudService.GetAll<ProfileDto>().Where(p => p.DeletedAt == null && p.Enabled).OrderBy(p => p.Name)
                .Select(p => new LookupRow { Id = p.IdProfile, Name = p.Name, Code = p.Code, Description = p.Description }).ToList();
        }
    }

    public partial class EmployeesDataAssignmentSkills
    {
        private List<LookupRow> GetListSkills()
        {
            // Skills fill Description from skillDescription and set no Code.
            return Program.gConnection.CrudService.GetAll<SkillDto>().Where(s => s.DeletedAt == null).OrderBy(s => s.Name)
                .Select(s => new LookupRow { Id = s.IdSkill, Name = s.Name, Description = s.skillDescription }).ToList();
        }
    }

    public partial class EmployeesDataAssignmentSuperior
    {
        private List<LookupRow> GetListSuperiors()
        {
            // Passes null as the second argument; filtering and order are whatever GetAllSuperior
            // applies.
            return ApplicationService.Instance.GetAllSuperior(Program.gConnection, null);
        }
    }

    public partial class EmployeesDataAssignmentWorkCity
    {
        private List<LookupRow> GetListWorkCity()
        {
            // IdCity is nullable, so the null test here is what lets Select read IdCity.Value
            // without throwing; a city with no id is dropped from the list.
            return Program.gConnection.CrudService.GetAll<CityDto>().Where(c => c.DeletedAt == null && c.IdCity != null).OrderBy(c => c.Name)
                .Select(c => new LookupRow { Id = c.IdCity.Value, Name = c.Name }).ToList();
        }
    }

    public partial class EmployeesDataAssignmentProfessionalCategory
    {
        private List<LookupRow> GetListCareerFunction()
        {
            // Career functions carry Code but no Description.
            return Program.gConnection.CrudService.GetAll<CareerFunctionDto>().Where(c => c.DeletedAt == null).OrderBy(c => c.Name)
                .Select(c => new LookupRow { Id = c.IdCareerFunction, Name = c.Name, Code = c.Code }).ToList();
        }
    }
}

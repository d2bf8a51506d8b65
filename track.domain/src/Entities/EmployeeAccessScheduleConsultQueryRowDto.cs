/*
 * Carries one result row of the access-schedule query. Beside the display texts it holds device
 * keys and the InBio door and EC16 floor values. Its text fields are named DeviceName and
 * GroupName, where EmployeeAccessScheduleConsultDto uses Device and Group.
 */
using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class EmployeeAccessScheduleConsultQueryRowDto
    {
        public string Code { get; set; }
        public string Department { get; set; }
        public string DeviceName { get; set; }
        public int DoorsInBio { get; set; }
        public DateTime EndDate { get; set; }
        public int FloorsInEc16 { get; set; }
        public string GroupName { get; set; }
        public Guid Id { get; set; }
        public Guid IdDevices { get; set; }
        public Guid IdDevicesType { get; set; }
        public Guid IdEmployees { get; set; }
        public string Name { get; set; }
        public string Schedule { get; set; }
        public DateTime StartDate { get; set; }
    }
}

/*
 * Links a cloud service to an employee through its own id, IdCloudServiceEmployees. It carries no
 * TableName.
 */
using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class CloudServiceEmployeeDto
    {
        public Guid IdCloudService { get; set; }
        public Guid IdCloudServiceEmployees { get; set; }
        public Guid IdEmployees { get; set; }
    }
}

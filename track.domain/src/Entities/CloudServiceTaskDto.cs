/*
 * Holds one row of the CloudServiceTask table, tied to a cloud service. It has a creation date
 * starting at AppConstants.GetMinimunDate() and a nullable deletion stamp.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("CloudServiceTask")]
    public class CloudServiceTaskDto
    {
        [Key]
        public Guid IdCloudServiceTask { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public Guid IdCloudService { get; set; }
    }
}

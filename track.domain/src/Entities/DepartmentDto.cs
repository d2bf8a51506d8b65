/*
 * Row of the Department table, keyed by IdDepartment. It has an Id alias over the key and an
 * UpdateFrom that refreshes the object in place from another copy.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [TableName("Department")]
    public class DepartmentDto
    {
        [Key]
        public Guid IdDepartment { get; set; }
        public string Abbreviation { get; set; }
        public string Code { get; set; }
        public string Css { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Description { get; set; }
        public string FatherDescription { get; set; }
        public Guid FatherId { get; set; }
        /// <summary>
        /// Not stored: reads and writes IdDepartment, so setting Id changes the key.
        /// </summary>
        [NotMapped]
        public Guid Id { get { return IdDepartment; } set { IdDepartment = value; } }
        public Guid IdCompany { get; set; }
        public Guid IdCostCenter { get; set; }
        /// <summary>
        /// Three parent links exist: the nullable IdFather and the non-nullable FatherId and
        /// ParentId. FatherDescription is stored text beside them.
        /// </summary>
        public Guid? IdFather { get; set; }
        public string Name { get; set; }
        public Guid ParentId { get; set; }
        public int Status { get; set; }
        public DateTime UpdateDate { get; set; } = AppConstants.GetMinimunDate();
        /// <summary>Takes every stored value of another copy of the same row.</summary>
        public void UpdateFrom(DepartmentDto source)
        {
            // This instance is the copy target and keeps its reference, so anything already
            // holding this object sees the new values.
            EntityCopy.CopyValues(source, this);
        }
    }
}

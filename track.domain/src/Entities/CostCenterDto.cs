/*
 * Row of the CostCenter table, keyed by IdCostCenter. Its tree links are split over the nullable
 * CostCenterParentId and the non-nullable FatherId and IdParent.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("CostCenter")]
    public partial class CostCenterDto
    {
        [Key]
        public Guid IdCostCenter { get; set; }
        public string Abbreviation { get; set; }
        public bool Centro { get; set; }
        public string Code { get; set; }
        public Guid? CostCenterParentId { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Description { get; set; }
        public Guid FatherId { get; set; }
        /// <summary>
        /// Not stored: reads and writes IdCostCenter, so setting Id changes the key.
        /// </summary>
        [NotMapped]
        public Guid Id { get { return IdCostCenter; } set { IdCostCenter = value; } }
        public Guid IdParent { get; set; }
        public string Name { get; set; }
    }
}

/*
 * Constructors and factories for CostCenterDto; Create sets the key through the Id alias.
 */
using System;

namespace track.domain.Entities
{
    /// <summary>The constructors the desktop's cost-centre tree creates its entries with.</summary>
    public partial class CostCenterDto
    {
        /// <summary>
        /// Needed because declaring the four-argument constructor removes the implicit one, and
        /// Create's object initializer uses it.
        /// </summary>
        public CostCenterDto()
        {
        }

        public CostCenterDto(string code, string name, string description, string abbreviation)
        {
            Code = code;
            Name = name;
            Description = description;
            Abbreviation = abbreviation;
        }

        public static CostCenterDto Create(Guid id)
        {
            return new CostCenterDto { Id = id };
        }

        /// <summary>
        /// A null fatherId becomes Guid.Empty because FatherId is non-nullable, while parentId
        /// stays nullable in CostCenterParentId. Centro is always set to true.
        /// </summary>
        public static CostCenterDto Create(string code, Guid? parentId, string name, string description, string abbreviation, Guid? fatherId)
        {
            return new CostCenterDto(code, name, description, abbreviation) { CostCenterParentId = parentId, Centro = true, FatherId = fatherId ?? Guid.Empty };
        }
    }
}

using System;

namespace track.application.Logic.Objects
{
    /// <summary>The kind of node of an organisation tree, by the code the desktop's tree fills give it (node Tag 0 to 4).</summary>
    public enum Department
    {
        Company = 0,
        Department = 1,
        CostCenter = 2,
        ScaleServices = 3,
        Employee = 4
    }

    /// <summary>A checked node of the desktop's organisation trees (AppUtils.GetSelectedNodes): its abbreviation and kind.</summary>
    public partial class TreeDepEmp
    {
        public TreeDepEmp()
        {
        }

        public string Abbreviation { get; set; }

        public Department NodeBelongsTo { get; set; }
    }
}

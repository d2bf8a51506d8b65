using System;

namespace track.application.Logic.Objects
{
    /// <summary>
    /// Tree node for a device assigned to an employee, with its validity period. Type and Number
    /// are never set by the constructor.
    /// </summary>
    public class TreeDevicesEmp
    {
        public TreeDevicesEmp(Guid id, string name, DateTime beginDate, DateTime endDate, int imageIndex)
        {
            Id = id;
            Name = name;
            BeginDate = beginDate;
            EndDate = endDate;
            Selected = false;
            ImageIndex = imageIndex;
        }

        /// <summary>
        /// Gets the drag data array containing the object's Id, Name, BeginDate, and EndDate.
        /// </summary>
        public object DragData => new object[] { Id, Name, BeginDate, EndDate };

        /// <summary>
        /// Gets or sets the unique identifier.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the type identifier.
        /// </summary>
        public int Type { get; set; }

        /// <summary>
        /// Gets or sets the name of the object.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the image index for display purposes.
        /// </summary>
        public int ImageIndex { get; set; }

        /// <summary>
        /// Gets or sets the number associated with this object.
        /// </summary>
        public string Number { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this object is selected.
        /// </summary>
        public bool Selected { get; set; }

        /// <summary>
        /// Gets or sets the beginning date.
        /// </summary>
        public DateTime BeginDate { get; set; }

        /// <summary>
        /// Gets or sets the ending date.
        /// </summary>
        public DateTime EndDate { get; set; }
    }
}

using System;

namespace track.application.Logic.Objects
{
    /// <summary>
    /// Tree node for a department or employee. Type tells the node kind, and ImageIndex picks its
    /// icon.
    /// </summary>
    public partial class TreeDepEmp
    {
        public TreeDepEmp(Guid id, int type, string name, string number, int imageIndex)
        {
            Id = id;
            Type = type;
            Name = name;
            ImageIndex = imageIndex;
            Number = number;
            Selected = false;
        }

        /// <summary>
        /// Gets the drag data array containing the object's Id, Type, Name, Number, and Selected.
        /// </summary>
        public object DragData => new object[] { Id, Type, Name, Number, Selected };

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
    }
}

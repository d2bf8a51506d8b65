using System;

namespace track.domain.Attributes
{
    /// <summary>
    /// Names the table an entity is stored in. The generic repository finds it by its type name
    /// and reads Name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public class TableNameAttribute : Attribute
    {
        public TableNameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}

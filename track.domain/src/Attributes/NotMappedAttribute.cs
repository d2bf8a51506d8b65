using System;

namespace track.domain.Attributes
{
    /// <summary>
    /// Marks a property that is not a column: the generic repository leaves it out of inserts and
    /// updates (found by its type name).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class NotMappedAttribute : Attribute
    {
    }
}

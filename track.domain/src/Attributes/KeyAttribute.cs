using System;

namespace track.domain.Attributes
{
    /// <summary>
    /// Marks the key column of an entity; the generic repository finds it by its type name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class KeyAttribute : Attribute
    {
    }
}

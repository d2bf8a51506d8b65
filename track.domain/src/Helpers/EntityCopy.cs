using System.Linq;
using System.Reflection;
using track.domain.Attributes;

namespace track.domain.Helpers
{
    internal static class EntityCopy
    {
        /// <summary>
        /// Copies the stored values (public read/write properties that are columns) of one row
        /// object onto another of the same type.
        /// </summary>
        public static void CopyValues<T>(T source, T target)
        {
            if (source == null || target == null) return;
            foreach (var property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || !property.CanWrite || property.GetIndexParameters().Length > 0) continue;
                if (property.GetCustomAttributes(typeof(NotMappedAttribute), true).Any()) continue;
                property.SetValue(target, property.GetValue(source));
            }
        }
    }
}

/// <summary>
/// DeepCopy, as the pages call it on the settings and the employee they edit: a copy that shares
/// no objects with the original, made by the domain's Conversions.DeepClone.
/// </summary>
public static class DeepCopyExtensions
{
    public static T DeepCopy<T>(this T source) where T : class => track.domain.Helpers.Conversions.DeepClone(source);
}

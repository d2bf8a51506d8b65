using Newtonsoft.Json;

/// <summary>
/// DeepCopy, as the pages call it on the settings and the employee they edit: a copy that shares
/// no objects with the original (a JSON round trip of its public properties), so the original
/// stays as it was when the copy is changed.
/// </summary>
public static class DeepCopyExtensions
{
    public static T DeepCopy<T>(this T source) where T : class =>
        source == null ? null : JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(source));
}

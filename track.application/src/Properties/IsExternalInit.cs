namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Lets the compiler emit init accessors and records for .NET Framework 4.8, which lacks this
    /// marker type.
    /// </summary>
    internal static class IsExternalInit
    {
    }
}

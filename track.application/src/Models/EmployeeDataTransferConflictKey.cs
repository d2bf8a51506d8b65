/*
 * Identifies a transfer conflict by kind and optional fingerprint index. Equality and hashing use
 * both values, so the keys work in sets and dictionaries, and a null index matches only another
 * null index.
 */
namespace track.application.Models;

public sealed class EmployeeDataTransferConflictKey : IEquatable<EmployeeDataTransferConflictKey>
{
    public EmployeeDataTransferKind Kind { get; init; }

    public int? FingerPrintIndex { get; init; }

    public bool Equals(EmployeeDataTransferConflictKey? other)
    {
        if (other is null)
        {
            return false;
        }

        return Kind == other.Kind && FingerPrintIndex == other.FingerPrintIndex;
    }

    public override bool Equals(object? obj)
        => Equals(obj as EmployeeDataTransferConflictKey);

    public override int GetHashCode()
        => HashCode.Combine(Kind, FingerPrintIndex);
}

// System.Index and System.Range for net48: the compiler needs them for the screens' `^1` and `[..n]`.
namespace System
{
    internal readonly struct Index
    {
        private readonly int value;

        public Index(int value, bool fromEnd = false)
        {
            // From-end indexes are stored as their bitwise complement, so one int holds both
            // position and direction. For example, FromEnd(1) stores -2, and Value turns it back
            // into 1. ^0 stores -1, so it stays distinct from 0.
            this.value = fromEnd ? ~value : value;
        }

        public bool IsFromEnd => value < 0;
        public int Value => value < 0 ? ~value : value;

        public static Index Start => new Index(0);
        public static Index End => new Index(0, true);
        public static Index FromStart(int value) => new Index(value);
        public static Index FromEnd(int value) => new Index(value, true);

        /// <summary>
        /// For length 5, ^1 gives offset 4 and 2 gives 2.
        /// </summary>
        public int GetOffset(int length) => IsFromEnd ? length - Value : Value;

        public static implicit operator Index(int value) => FromStart(value);
    }

    internal readonly struct Range
    {
        public Range(Index start, Index end)
        {
            Start = start;
            End = end;
        }

        public Index Start { get; }
        public Index End { get; }

        public static Range StartAt(Index start) => new Range(start, Index.End);
        public static Range EndAt(Index end) => new Range(Index.Start, end);
        public static Range All => new Range(Index.Start, Index.End);

        public (int Offset, int Length) GetOffsetAndLength(int length)
        {
            int start = Start.GetOffset(length);
            // The length is the end offset minus the start. On length 5, [..3] gives (0, 3) and
            // [1..^1] gives (1, 3).
            return (start, End.GetOffset(length) - start);
        }
    }
}

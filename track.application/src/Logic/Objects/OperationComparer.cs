/*
 * Orders CoreOperations objects by OperationTime for the non-generic IComparer, reversing the
 * order when Descending is set. Null entries sort first in ascending order and last in descending
 * order. The parameterless constructor leaves the enum at its default value, and any value other
 * than Descending sorts ascending. A non-null argument of another type throws InvalidCastException
 * at the cast.
 */
using System.Collections;

namespace track.application.Logic.Objects
{
    public class OperationComparer : IComparer
    {
        private readonly SortDirection m_direction;

        public OperationComparer()
        {
        }

        public OperationComparer(SortDirection direction)
        {
            m_direction = direction;
        }

        // In IComparer, parameters receive 'object'
        int IComparer.Compare(object x, object y)
        {
            var op1 = (CoreOperations)x;
            var op2 = (CoreOperations)y;

            if (op1 == null && op2 == null)
                return 0;

            if (op1 == null && op2 != null)
            {
                return m_direction == SortDirection.Descending ? 1 : -1;
            }

            if (op1 != null && op2 == null)
            {
                return m_direction == SortDirection.Descending ? -1 : 1;
            }

            if (m_direction == SortDirection.Descending)
            {
                return op2.OperationTime.CompareTo(op1.OperationTime);
            }
            else
            {
                return op1.OperationTime.CompareTo(op2.OperationTime);
            }
        }
    }
}

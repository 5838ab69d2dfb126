using System.Collections;

namespace time.track.logic
{
    /// <summary>Orders CoreOperations by their OperationTime, ascending or descending.</summary>
    public class OperationComparer : IComparer
    {
        private readonly SortDirection _direction;

        public OperationComparer(SortDirection direction)
        {
            _direction = direction;
        }

        public int Compare(object x, object y)
        {
            // Both arguments must be CoreOperations; any other object, or null, throws here
            // instead of comparing.
            int result = ((CoreOperations)x).OperationTime.CompareTo(((CoreOperations)y).OperationTime);
            // Any direction other than Asc gives descending order. Equal times return 0 either
            // way.
            return _direction == SortDirection.Asc ? result : -result;
        }
    }
}

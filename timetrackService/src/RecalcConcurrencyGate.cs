using System;
using System.Threading;
using track.domain;

namespace time.track
{
    /// <summary>
    /// Caps how many recalculation cloud services run at once across every client of the process.
    /// TryEnter takes a slot without waiting; each successful TryEnter is paired with one Exit.
    /// </summary>
    public sealed class RecalcConcurrencyGate
    {
        private int _active;

        public RecalcConcurrencyGate(int maxConcurrent)
        {
            MaxConcurrent = maxConcurrent;
        }

        public int MaxConcurrent { get; }

        public int Active => Volatile.Read(ref _active);

        public bool TryEnter()
        {
            while (true)
            {
                int current = Volatile.Read(ref _active);
                if (current >= MaxConcurrent)
                {
                    return false;
                }

                if (Interlocked.CompareExchange(ref _active, current + 1, current) == current)
                {
                    return true;
                }
            }
        }

        public void Exit()
        {
            Interlocked.Decrement(ref _active);
        }

        /// <summary>The cloud service types that recalculate: the day data and the statistics.</summary>
        public static bool IsRecalcCloudService(Guid idCloudServiceType)
        {
            return idCloudServiceType == AppIdentifiers.idCloudServiceTypeRecalcData
                || idCloudServiceType == AppIdentifiers.idCloudServiceTypeRecalcStatistics;
        }
    }
}

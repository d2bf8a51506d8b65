using System;
using System.Threading;

namespace time.track
{
    /// <summary>
    /// Single-instance guard: a named mutex held from construction until Dispose. IsSingleInstance is
    /// false when another copy already holds it.
    /// </summary>
    public sealed class SingleProgramInstance : IDisposable
    {
        private readonly Mutex _mutex;

        public bool IsSingleInstance { get; }

        public SingleProgramInstance(string name)
        {
            _mutex = new Mutex(true, "Local\\" + (string.IsNullOrEmpty(name) ? "timetrack" : name), out bool createdNew);
            IsSingleInstance = createdNew;
        }

        public void Dispose()
        {
            if (IsSingleInstance)
            {
                _mutex.ReleaseMutex();
            }
            _mutex.Dispose();
        }
    }
}

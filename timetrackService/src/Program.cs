using System.ServiceProcess;

namespace time.track
{
    internal static class Program
    {
        /// <summary>Runs the service host (under Mono: mono-service timetrackService.exe).</summary>
        private static void Main()
        {
            ServiceBase.Run(new timetrackService());
        }
    }
}

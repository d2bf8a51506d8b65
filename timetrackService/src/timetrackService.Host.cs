using System;
using System.Collections.Generic;
using System.ServiceProcess;
using System.Threading;
using track.infrastructure.logging;

namespace time.track
{
    /// <summary>
    /// The service host: OnStart creates a timetrackService for each client ("" on premises; each
    /// account CheckCloud lists with its service module on, when the settings say cloud) and runs
    /// its ProcessService once a minute on a thread of its own, so the [ThreadStatic] maintenance
    /// thread fields stay with their client; OnStop ends the ticks.
    /// </summary>
    partial class timetrackService
    {
        private static readonly TimeSpan TickInterval = TimeSpan.FromMinutes(1);

        private ManualResetEvent _stopEvent;
        private List<Thread> _clientThreads;

        /// <summary>The host instance that mono-service runs; the clients are created in OnStart.</summary>
        public timetrackService()
        {
            ServiceName = "timetrackService";
        }

        protected override void OnStart(string[] args)
        {
            _stopEvent = new ManualResetEvent(false);
            _clientThreads = new List<Thread>();

            List<string> clientIds = new List<string>();
            if (CheckCloud(out List<string> accounts))
            {
                foreach (string account in accounts)
                {
                    string[] parts = account.Split('|');
                    if (parts.Length > 1 && bool.TryParse(parts[1], out bool moduleService) && moduleService)
                    {
                        clientIds.Add(parts[0]);
                    }
                }
            }
            else
            {
                clientIds.Add("");
            }

            foreach (string clientId in clientIds)
            {
                Thread thread = new Thread(() => RunClient(clientId)) { IsBackground = true, Name = "client " + clientId };
                _clientThreads.Add(thread);
                thread.Start();
            }
        }

        protected override void OnStop()
        {
            _stopEvent.Set();
            foreach (Thread thread in _clientThreads)
            {
                thread.Join(TimeSpan.FromSeconds(30));
            }
        }

        private void RunClient(string clientId)
        {
            using (AppLog.PushClienteContext(clientId))
            {
                timetrackService service = null;
                do
                {
                    try
                    {
                        if (service == null || service.Logic == null)
                        {
                            service = new timetrackService(clientId, false);
                        }

                        if (service.Logic != null)
                        {
                            service.ProcessService();
                        }
                    }
                    catch (Exception ex)
                    {
                        AppLog.Log.Error(clientId + " Error processing service: " + ex.Message, ex);
                    }
                }
                while (!_stopEvent.WaitOne(TickInterval));
            }
        }
    }
}

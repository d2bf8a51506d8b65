using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace track.application.Helpers
{
    /// <summary>
    /// The machine's own address and reachability of a terminal.
    /// </summary>
    public static class NetworkHelper
    {
        /// <summary>
        /// The first IPv4 address of this machine, or 127.0.0.1 when it has none.
        /// </summary>
        public static string LocalIPAddress()
        {
            try
            {
                var address = Dns.GetHostEntry(Dns.GetHostName()).AddressList
                    .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(a));
                return address?.ToString() ?? IPAddress.Loopback.ToString();
            }
            catch (SocketException)
            {
                return IPAddress.Loopback.ToString();
            }
        }

        /// <summary>
        /// Whether the host answers a ping within two seconds.
        /// </summary>
        public static bool PingHost(string host)
        {
            if (string.IsNullOrWhiteSpace(host))
                return false;

            try
            {
                using (var ping = new Ping())
                {
                    return ping.Send(host.Trim(), 2000)?.Status == IPStatus.Success;
                }
            }
            catch (PingException)
            {
                return false;
            }
        }
    }
}

/*
 * Contract for opening a parking barrier through a device relay for a number of seconds; the
 * result reports success, an unsupported device, or an error code.
 */
using System.Threading;
using System.Threading.Tasks;
using track.domain.Entities;

namespace track.application.Services.Parking
{
    public interface IParkBarrierOpener
    {
        Task<ParkBarrierOpenResult> OpenAsync(DeviceDto device, int relay, int openSeconds, CancellationToken cancellationToken);
    }

    public sealed class ParkBarrierOpenResult
    {
        public bool Opened { get; set; }
        public bool UnsupportedDevice { get; set; }
        public string Error { get; set; }
    }
}

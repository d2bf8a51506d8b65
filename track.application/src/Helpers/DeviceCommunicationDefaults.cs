using track.domain;
using track.domain.Entities;

namespace track.application.Helpers
{
    /// <summary>
    /// Defaults partilhados para dispositivos nas pesquisas na rede e formulários (IP ADMS vazio, porto conforme cloud).
    /// </summary>
    public static class DeviceCommunicationDefaults
    {
        /// <summary>
        /// IP predefinido para dispositivos em modo ADMS quando o campo está vazio.
        /// </summary>
        public const string DefaultAdmsIpAddress = "192.168.1.201";

        /// <summary>
        /// Porto típico: ADMS em cloud usa 3100; ADMS local usa 8080; não-ADMS usa 4370.
        /// </summary>
        public static int PortForZkIsAdms(bool useCloud, bool isAdms)
        {
            // Cloud only matters in ADMS mode; non-ADMS always uses 4370.
            if (isAdms)
            {
                return useCloud ? 3100 : 8080;
            }

            return 4370;
        }

        /// <summary>
        /// Se o dispositivo está em modo ADMS e o IP está vazio no modelo, preenche com o default.
        /// </summary>
        public static void ApplyDefaultAdmsIpAddressIfNeeded(DeviceDto device)
        {
            // Only ADMS devices get a default IP; an address that is already filled in, even if
            // only with whitespace removed, is never replaced.
            if (!device.IsAdms)
            {
                return;
            }

            if (!string.IsNullOrWhiteSpace(device.IpAddress))
            {
                return;
            }

            device.IpAddress = DefaultAdmsIpAddress;
        }
    }
}

/*
 * Holds settable caller details for repository operations: employee id, IP address, app, browser
 * and device info, plus a SendToCloud flag.
 */
using System;

namespace track.application.Interfaces
{
   public interface IRepositoryAuditContext
   {
      Guid IdEmployees { get; set; }
      string IpAddress { get; set; }
      string App { get; set; }
      string BrowserInfo { get; set; }
      string DeviceInfo { get; set; }
      bool SendToCloud { get; set; }
   }
}

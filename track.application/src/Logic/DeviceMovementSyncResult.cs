/*
 * A plain result holder with four counters, one flag and a message; the message starts empty, so
 * readers never see null there.
 */
using System;
using System.Collections.Generic;

namespace track.application.Logic
{
    public class DeviceMovementSyncResult
    {
        public int Duplicates { get; set; }
        public int Failed { get; set; }
        public bool LicenseBlocked { get; set; }
        public string Message { get; set; } = string.Empty;
        public int MissingEmployee { get; set; }
        public int Saved { get; set; }
    }
}

using System;

namespace time.track.Framework
{
    /// <summary>The date and time of this machine as the screens write it in audit text fields (CreatedOn, ModifiedOn).</summary>
    public static class LocalMachine
    {
        public static string now()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }
}

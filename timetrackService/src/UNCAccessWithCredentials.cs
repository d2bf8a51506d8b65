/*
 * NetUseWithCredentials stores the path before it tries the logon, and NetUseDelete and Dispose
 * both act on that stored path. Dispose disconnects only while LastError is zero, so a failed
 * logon is left alone and only the path of the most recent logon is removed.
 */
using System;
using System.Runtime.InteropServices;

namespace UNCAccessWithCredentials
{
    /// <summary>
    /// Logs on to a Windows network share (NetUseAdd of netapi32) for the life of the object and
    /// logs off (NetUseDel) when disposed. LastError holds the system error code of a failed logon;
    /// where netapi32 does not exist (Mono on Linux) the logon fails with ERROR_NOT_SUPPORTED.
    /// </summary>
    public class UNCAccessWithCredentials : IDisposable
    {
        /// <summary>
        /// Sequential layout with Unicode strings makes this struct match the native USE_INFO_2
        /// field for field, so its fields must not be reordered.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct USE_INFO_2
        {
            public string ui2_local;
            public string ui2_remote;
            public string ui2_password;
            public uint ui2_status;
            public uint ui2_asg_type;
            public uint ui2_refcount;
            public uint ui2_usecount;
            public string ui2_username;
            public string ui2_domainname;
        }

        [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int NetUseAdd(string uncServerName, uint level, ref USE_INFO_2 buf, out uint parmError);

        [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int NetUseDel(string uncServerName, string useName, uint forceCond);

        private const int ERROR_NOT_SUPPORTED = 50;
        private const uint USE_LOTS_OF_FORCE = 2;

        private string _uncPath;

        public int LastError { get; private set; }

        public bool NetUseWithCredentials(string uncPath, string user, string domain, string password)
        {
            _uncPath = uncPath;
            try
            {
                // Leaving ui2_local null asks for a connection with no local drive letter, and
                // ui2_asg_type 0 requests a disk share.
                USE_INFO_2 useInfo = new USE_INFO_2
                {
                    ui2_remote = uncPath,
                    ui2_username = user,
                    ui2_domainname = domain,
                    ui2_password = password,
                    ui2_asg_type = 0,
                    ui2_usecount = 1
                };

                // Level 2 tells NetUseAdd that the buffer is a USE_INFO_2. A null server name
                // means the local computer, and the index of a rejected field is discarded.
                LastError = NetUseAdd(null, 2, ref useInfo, out _);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                LastError = ERROR_NOT_SUPPORTED;
            }

            return LastError == 0;
        }

        public bool NetUseDelete()
        {
            try
            {
                // The force flag drops the connection even while files on the share are still
                // open.
                LastError = NetUseDel(null, _uncPath, USE_LOTS_OF_FORCE);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                LastError = ERROR_NOT_SUPPORTED;
            }

            return LastError == 0;
        }

        public void Dispose()
        {
            // Without an earlier successful logon there is nothing to disconnect, so Dispose does
            // nothing.
            if (!string.IsNullOrEmpty(_uncPath) && LastError == 0)
            {
                NetUseDelete();
            }
        }
    }
}

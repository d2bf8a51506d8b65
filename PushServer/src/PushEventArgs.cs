using System;

namespace PushServer
{
    /// <summary>
    /// One attendance record posted by a push terminal (a line of its ATTLOG table): who, when,
    /// the in/out state, how they were verified and the work code.
    /// </summary>
    public class PushEventArgs : EventArgs
    {
        public PushEventArgs(string serialNumber, string idDevice, string enrollNumber, DateTime date, int inOutMode, int verifyMode, string workCode)
        {
            SerialNumber = serialNumber;
            IdDevice = idDevice;
            EnrollNumber = enrollNumber;
            Date = date;
            InOutMode = inOutMode;
            VerifyMode = verifyMode;
            WorkCode = workCode;
        }

        public string SerialNumber { get; }
        public string IdDevice { get; }
        public string EnrollNumber { get; }
        public DateTime Date { get; }
        public int InOutMode { get; }
        public int VerifyMode { get; }
        public string WorkCode { get; }
    }

    /// <summary>
    /// The event data of PushEventVisitorsHandler. Only that delegate names it: nothing raises a
    /// visitors event, so it carries nothing of its own.
    /// </summary>
    public class PushEventVisitorsArgs : EventArgs
    {
    }
}

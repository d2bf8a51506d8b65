using System;

namespace track.infrastructure.logging
{
    /// <summary>
    /// The application log as its callers see it (AppLog.Log, ILogicContext.Log).
    /// </summary>
    public interface IStaticLog
    {
        void Debug(string message);
        void Info(string message);
        void Warn(string message);
        void Error(string message);
        void Error(string message, Exception exception);
    }
}

using track.domain.Entities;

namespace track.infrastructure.logging
{
    /// <summary>
    /// The loggers of what the screens change (getInstance(kind, connection).getILogger().Log(info)):
    /// the entry is written to the program's log (AppLog), naming the kind of logger.
    /// </summary>
    public class LoggerFactory
    {
        public const string MIGRATION = "MIGRATION";

        private readonly string kind;

        private LoggerFactory(string kind)
        {
            this.kind = kind;
        }

        public static LoggerFactory getInstance(string kind, object connection)
        {
            return new LoggerFactory(kind);
        }

        public ILogger getILogger() => new AppLogLogger(kind);

        private class AppLogLogger : ILogger
        {
            private readonly string kind;

            public AppLogLogger(string kind)
            {
                this.kind = kind;
            }

            public void Log(UniversalLogInfoDto info)
            {
                AppLog.Log.Info(kind + ": " + info);
            }
        }
    }

    public interface ILogger
    {
        void Log(UniversalLogInfoDto info);
    }
}

namespace track.infrastructure.logging.Module
{
    /// <summary>The process of a log entry: a record changed.</summary>
    public class ProcessUpdate
    {
        public override string ToString() => "Update";
    }
}

namespace track.infrastructure.logging.Module.SchoolSchedules
{
    /// <summary>The module of a log entry about a school schedule: its id and name.</summary>
    public class SchoolSchedulesModule
    {
        private global::time.track.Construction.SchoolScheduleRecord record;

        public SchoolSchedulesModule SchoolSchedules(global::time.track.Construction.SchoolScheduleRecord schoolSchedule)
        {
            record = schoolSchedule;
            return this;
        }

        public string Build() => "SchoolSchedules " + record?.Id + " " + record?.Name;
    }
}

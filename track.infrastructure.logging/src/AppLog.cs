/*
 * Sends every write through Write, which asks Current for a logger. Current returns the general
 * file's logger, or with per-client logging on, one logger per client id. Both kinds are created
 * lazily under a lock. Each setter except SetMinimumLevel goes through Configure, which disposes
 * every logger so the next write rebuilds them with the new values. The level lives in one shared
 * switch, so level changes apply at once. The client id sits in an AsyncLocal and follows the
 * async flow, including across awaits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Serilog;
using Serilog.Core;
using Serilog.Events;

namespace track.infrastructure.logging
{
    /// <summary>
    /// The application log: rolling files under Logs\ beside the program, written through Serilog.
    /// The settings are applied before the first write; a later change starts new loggers.
    /// </summary>
    public static class AppLog
    {
        private static readonly object Sync = new object();
        /// <summary>
        /// Every logger built by Create is bound to this one switch, which is why SetMinimumLevel
        /// needs no rebuild.
        /// </summary>
        private static readonly LoggingLevelSwitch LevelSwitch = new LoggingLevelSwitch(LogEventLevel.Information);
        private static readonly AsyncLocal<string> CurrentClient = new AsyncLocal<string>();
        /// <summary>
        /// The ids compare case-insensitively, so "ab" and "AB" share one logger and one file.
        /// </summary>
        private static readonly Dictionary<string, Logger> ClientLoggers = new Dictionary<string, Logger>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// 10 × 1024 × 1024 = 10,485,760 bytes per file before a new file is started.
        /// </summary>
        private static long _fileSizeLimitBytes = 10L * 1024 * 1024;
        private static int _retainedFileCountLimit = 31;
        private static string _generalLogFileName = "log.txt";
        private static bool _perClientFileLogging;
        private static Logger _general;

        public static IStaticLog Log { get; } = new StaticLog();

        public static void SetMinimumLevel(LogEventLevel level)
        {
            // Bypasses Configure: no logger is disposed, and writes already in use see the new
            // level straight away.
            LevelSwitch.MinimumLevel = level;
        }

        public static void SetFileSizeLimitBytes(long bytes)
        {
            // A value of 0 or below still works, because Create clamps the limit to at least 1
            // byte.
            Configure(() => _fileSizeLimitBytes = bytes);
        }

        public static void SetRetainedFileCountLimit(int count)
        {
            Configure(() => _retainedFileCountLimit = count);
        }

        public static void SetGeneralLogFileName(string fileName)
        {
            Configure(() => _generalLogFileName = fileName);
        }

        public static void SetPerClientFileLogging(bool enabled)
        {
            Configure(() => _perClientFileLogging = enabled);
        }

        /// <summary>
        /// Marks what this thread logs until the result is disposed as belonging to a client; with
        /// per-client logging on, it goes to that client's own file.
        /// </summary>
        public static IDisposable PushClienteContext(string clientId)
        {
            // The outer value is kept so that nested scopes restore it. Scopes must be disposed
            // innermost first, or an outer client comes back too early.
            var previous = CurrentClient.Value;
            CurrentClient.Value = clientId;
            return new ClientScope(previous);
        }

        private static void Configure(Action change)
        {
            lock (Sync)
            {
                change();
                // Disposing flushes and closes each file. Clearing the fields makes the next
                // Current call build new loggers with the changed setting.
                _general?.Dispose();
                _general = null;
                foreach (var logger in ClientLoggers.Values)
                {
                    logger.Dispose();
                }

                ClientLoggers.Clear();
            }
        }

        private static Logger Current()
        {
            // Read before taking the lock; the value is per async flow, so no lock is needed for
            // it.
            var client = CurrentClient.Value;
            lock (Sync)
            {
                // A null or whitespace client, or per-client logging off, falls through to the
                // general file.
                if (_perClientFileLogging && !string.IsNullOrWhiteSpace(client))
                {
                    if (!ClientLoggers.TryGetValue(client, out var clientLogger))
                    {
                        // The client id goes between the base name and the extension: "log.txt"
                        // and client "42" give "log_42.txt".
                        var name = Path.GetFileNameWithoutExtension(_generalLogFileName) + "_" + client + Path.GetExtension(_generalLogFileName);
                        clientLogger = Create(name);
                        ClientLoggers[client] = clientLogger;
                    }

                    return clientLogger;
                }

                // Built on the first write after startup or after any Configure call.
                return _general ??= Create(_generalLogFileName);
            }
        }

        private static Logger Create(string fileName)
        {
            // The file name is combined under a Logs folder in the program's base directory.
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs", fileName);
            return new LoggerConfiguration()
                .MinimumLevel.ControlledBy(LevelSwitch)
                .WriteTo.File(
                    path,
                    outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff} [{Level:u3}] {Client}{Message:lj}{NewLine}{Exception}",
                    rollingInterval: RollingInterval.Day,
                    fileSizeLimitBytes: Math.Max(1, _fileSizeLimitBytes),
                    rollOnFileSizeLimit: true,
                    retainedFileCountLimit: _retainedFileCountLimit)
                .CreateLogger();
        }

        private static void Write(LogEventLevel level, string message, Exception exception)
        {
            var client = CurrentClient.Value;
            Current()
                .ForContext("Client", string.IsNullOrWhiteSpace(client) ? string.Empty : "[" + client + "] ")
                .Write(level, exception, "{Text:l}", message);
        }

        private sealed class StaticLog : IStaticLog
        {
            /// <summary>
            /// Dropped unless the switch has been lowered to Debug; the starting level is
            /// Information.
            /// </summary>
            public void Debug(string message) => Write(LogEventLevel.Debug, message, null);

            public void Info(string message) => Write(LogEventLevel.Information, message, null);

            public void Warn(string message) => Write(LogEventLevel.Warning, message, null);

            public void Error(string message) => Write(LogEventLevel.Error, message, null);

            public void Error(string message, Exception exception) => Write(LogEventLevel.Error, message, exception);
        }

        private sealed class ClientScope : IDisposable
        {
            private readonly string _previous;

            public ClientScope(string previous)
            {
                _previous = previous;
            }

            public void Dispose()
            {
                // Puts back the client that was current when the scope was pushed, which may be
                // null.
                CurrentClient.Value = _previous;
            }
        }
    }
}

/*
 * Keeps a process-wide registry of report definitions keyed by their Key, ignoring case, with one
 * lock so that registration and lookups can run on several threads. Register adds or replaces an
 * entry, and every read method works under the same lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace track.application.Reporting.Portal
{
    public static class PortalReportCatalog
    {
        private static readonly Dictionary<string, PortalReportDefinition> Definitions = new(StringComparer.OrdinalIgnoreCase);
        private static readonly object SyncRoot = new();

        /// <summary>
        /// Null definitions and blank keys are ignored without error. A later definition whose key
        /// is equal, ignoring case, replaces the earlier one.
        /// </summary>
        public static void Register(PortalReportDefinition definition)
        {
            if (definition == null)
                return;

            if (string.IsNullOrWhiteSpace(definition.Key))
                return;

            lock (SyncRoot)
            {
                Definitions[definition.Key] = definition;
            }
        }

        public static bool TryGet(string reportKey, out PortalReportDefinition definition)
        {
            if (string.IsNullOrWhiteSpace(reportKey))
            {
                definition = null!;
                return false;
            }

            lock (SyncRoot)
            {
                return Definitions.TryGetValue(reportKey, out definition!);
            }
        }

        public static IReadOnlyList<PortalReportDefinition> GetAll()
        {
            lock (SyncRoot)
            {
                // The values are copied into a new list inside the lock, so callers can enumerate
                // the result without holding the lock.
                return Definitions.Values.ToList();
            }
        }

        public static IReadOnlyList<Type> GetAllDataSourceTypes()
        {
            lock (SyncRoot)
            {
                // Flattens the data source types of every definition and removes duplicates, so a
                // type used by two reports appears once.
                return Definitions.Values
                    .SelectMany(definition => definition.DataSourceTypes)
                    .Distinct()
                    .ToList();
            }
        }

        public static bool IsRegisteredKey(string reportKey)
        {
            if (string.IsNullOrWhiteSpace(reportKey))
                return false;

            lock (SyncRoot)
            {
                return Definitions.ContainsKey(reportKey);
            }
        }

        public static string ToStorageUrl(string reportKey) => reportKey;
    }
}

/*
 * Turns stored audit log entries into report rows, each with a list of changed fields. GetData
 * fetches logs for a date range and action filter, resolves the acting employee and hands each log
 * to BuildChangesFromAuditLog. That method deserializes the old and new JSON value snapshots,
 * drops a leading Id key and picks one Append method by action and by which snapshots are present.
 * The Append methods share FormatValue and FormatToken to turn values into text, skip the
 * timestamp fields in fieldsToIgnore and, outside the login path, skip properties the entity type
 * marks as NotMapped. Logs that yield no change are left out.
 */
using ClosedXML.Excel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Reflection;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Interfaces;
using track.domain.Constants;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources;


namespace track.application.Reporting
    {
    public class GenerateAuditReportList
        {
        // fields ignored in front labels and reports
        private static readonly List<string> fieldsToIgnore = new List<string> { "CreatedAt", "UpdatedAt", "DeletedAt" };

        /// <summary>
        /// Every member is static, so an instance carries no state and is not needed to build a
        /// report.
        /// </summary>
        public GenerateAuditReportList()
            {
            }

        // get audit data for report
        public static List<AuditReport> GetData(ILogicContext pLogic, DateTime? startDate = null, DateTime? endDate = null, string actionFilter = null, IReadOnlyList<string> actionFilters = null)
            {
            // Only the upper bound passes through AppConstants.GetEndDay; startDate and a null
            // endDate reach the repository unchanged.
            DateTime? endDateAdjusted = endDate.HasValue ? AppConstants.GetEndDay(endDate.Value) : endDate;
            List<AuditLogDto> auditLogs = pLogic.AuditRepository.GetAuditLogDto(startDate, endDateAdjusted, actionFilter, actionFilters);

            List<AuditReport> auditReports = new List<AuditReport>();

            foreach (var auditLog in auditLogs)
                {                
                // A log whose IdEmployees matches no loaded employee still produces a report, with
                // User set to "Unknown".
                var employee = pLogic.AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == auditLog.IdEmployees);
                string normalizedTableName = NormalizeTableName(auditLog.TableName);
                // ActionKey keeps the raw action text while Action and Table carry translated
                // names; the table name is normalized before translation so bracketed and plain
                // names resolve alike.
                AuditReport report = new AuditReport()
                    {
                    ActionKey = auditLog.Action ?? string.Empty,
                    Action = auditLog.Action.GetTranslatedName(),
                    User = employee?.Name ?? "Unknown",
                    App = auditLog.App,
                    IpAddress = auditLog.IpAddress,
                    Browser = auditLog.Browser,
                    Device = auditLog.Device,
                    Date = auditLog.ActionDate,
                    Table = normalizedTableName.GetTranslatedName(),
                    RecordId = auditLog.RecordId
                    };

                BuildChangesFromAuditLog(report, auditLog, normalizedTableName);

                // A report is kept only if at least one change was added; a log with no snapshots,
                // or whose fields were all ignored, unchanged or NotMapped, is dropped.
                if (report.Changes.Count > 0)
                    auditReports.Add(report);
                }

            return auditReports;
            }

        internal static string NormalizeTableName(string tableName)
            {
            if (string.IsNullOrWhiteSpace(tableName))
                return string.Empty;

            // Whitespace is trimmed before brackets, so " [Employees] " becomes "Employees", but
            // the inner spaces of "[ Employees ]" remain.
            return tableName.Trim().Trim(new[] { '[', ']' });
            }

        internal static void BuildChangesFromAuditLog(AuditReport report, AuditLogDto auditLog, string normalizedTableName)
            {
            var oldValues = DeserializeValuesDictionary(auditLog.OldValues);
            var newValues = DeserializeValuesDictionary(auditLog.NewValues);

            // Removing the key column before any Append call keeps the record id out of the change
            // list for every action, logins included.
            RemovePrimaryKeyField(oldValues);
            RemovePrimaryKeyField(newValues);

            HashSet<string> notMappedFields = GetNotMappedProperties(normalizedTableName);

            // Authentication actions are checked first and read only the new snapshot, whatever
            // the old one holds, and they ignore notMappedFields.
            if (IsAuthenticationAction(auditLog.Action))
                {
                AppendAuthenticationChanges(report, newValues);
                return;
                }

            // An Update with both snapshots is diffed field by field, and one with only the old
            // snapshot is read as the format where each entry holds an [old, new] pair; an Update
            // with only new values falls through to the insert branch.
            if (string.Equals(auditLog.Action, "Update", StringComparison.OrdinalIgnoreCase))
                {
                if (oldValues != null && newValues != null)
                    {
                    AppendLegacyUpdateChanges(report, oldValues, newValues, notMappedFields);
                    return;
                    }

                if (oldValues != null)
                    {
                    AppendModernUpdateChanges(report, oldValues, notMappedFields);
                    return;
                    }
                }

            // For other actions the snapshots present decide: both means diff, only new means
            // insert, only old means delete, and neither adds nothing, so GetData drops the
            // report.
            if (oldValues != null && newValues != null)
                {
                AppendLegacyUpdateChanges(report, oldValues, newValues, notMappedFields);
                return;
                }

            if (newValues != null)
                {
                AppendInsertChanges(report, newValues, notMappedFields);
                return;
                }

            if (oldValues != null)
                AppendDeleteChanges(report, oldValues, notMappedFields);
            }

        private static Dictionary<string, object> DeserializeValuesDictionary(string json)
            {
            if (string.IsNullOrWhiteSpace(json))
                return null;

            // Newtonsoft yields JSON arrays and objects as JToken values and primitives as CLR
            // values such as long, double, bool, string or, for date-like strings by default,
            // DateTime; FormatValue handles both kinds.
            return JsonConvert.DeserializeObject<Dictionary<string, object>>(json);
            }

        private static void RemovePrimaryKeyField(Dictionary<string, object> values)
            {
            // Only the first entry in enumeration order is checked, with a case-insensitive
            // prefix: {"IdEmployees":5,"Name":"A"} loses IdEmployees, while
            // {"Name":"A","IdEmployees":5} keeps both keys.
            if (values?.Count > 0 && values.First().Key.StartsWith("Id", StringComparison.OrdinalIgnoreCase))
                values.Remove(values.First().Key);
            }

        private static void AppendLegacyUpdateChanges(
            AuditReport report,
            Dictionary<string, object> oldValues,
            Dictionary<string, object> newValues,
            HashSet<string> notMappedFields)
            {
            // The union covers fields present in either snapshot, so a field missing on one side
            // is compared against an empty string.
            var changedKeys = oldValues.Keys.Union(newValues.Keys).Where(key => !notMappedFields.Contains(key));

            foreach (var key in changedKeys)
                {
                if (fieldsToIgnore.Contains(key))
                    continue;

                string oldValue = oldValues.ContainsKey(key) ? FormatValue(oldValues[key]) : string.Empty;
                string newValue = newValues.ContainsKey(key) ? FormatValue(newValues[key]) : string.Empty;

                // Comparison is on formatted text, so old {"Name":"A","Age":3} and new
                // {"Name":"B","Age":3} yield one change, Name from A to B; a null value and an
                // empty string count as equal.
                if (oldValue != newValue)
                    {
                    report.Changes.Add(new AuditReportItem
                        {
                        FieldName = key.GetTranslatedName(),
                        OldValue = oldValue,
                        NewValue = newValue
                        });
                    }
                }
            }

        private static void AppendModernUpdateChanges(
            AuditReport report,
            Dictionary<string, object> oldValues,
            HashSet<string> notMappedFields)
            {
            // Entries are reported without comparing their two sides, so an entry whose old and
            // new values match is still listed.
            foreach (var entry in oldValues.Where(entry => !notMappedFields.Contains(entry.Key)))
                {
                if (fieldsToIgnore.Contains(entry.Key))
                    continue;

                if (TryParseModernUpdatePair(entry.Value, out var oldValue, out var newValue))
                    {
                    report.Changes.Add(new AuditReportItem
                        {
                        FieldName = entry.Key.GetTranslatedName(),
                        OldValue = oldValue,
                        NewValue = newValue
                        });
                    continue;
                    }

                // An entry that is not a two-element array is kept whole in OldValue with NewValue
                // empty, rather than dropped.
                report.Changes.Add(new AuditReportItem
                    {
                    FieldName = entry.Key.GetTranslatedName(),
                    OldValue = FormatValue(entry.Value),
                    NewValue = string.Empty
                    });
                }
            }

        private static void AppendInsertChanges(
            AuditReport report,
            Dictionary<string, object> newValues,
            HashSet<string> notMappedFields)
            {
            // Every mapped field of the new snapshot is listed with OldValue empty, even when its
            // value is null or empty.
            foreach (var key in newValues.Keys.Where(key => !notMappedFields.Contains(key)))
                {
                if (fieldsToIgnore.Contains(key))
                    continue;

                report.Changes.Add(new AuditReportItem
                    {
                    FieldName = key.GetTranslatedName(),
                    OldValue = string.Empty,
                    NewValue = FormatValue(newValues[key])
                    });
                }
            }

        private static void AppendDeleteChanges(
            AuditReport report,
            Dictionary<string, object> oldValues,
            HashSet<string> notMappedFields)
            {
            // Every mapped field of the old snapshot is listed with NewValue empty.
            foreach (var key in oldValues.Keys.Where(key => !notMappedFields.Contains(key)))
                {
                if (fieldsToIgnore.Contains(key))
                    continue;

                report.Changes.Add(new AuditReportItem
                    {
                    FieldName = key.GetTranslatedName(),
                    OldValue = FormatValue(oldValues[key]),
                    NewValue = string.Empty
                    });
                }
            }

        /// <summary>
        /// Returns true for an array of two or more elements, taking the first two and ignoring the
        /// rest; null, other types and shorter arrays return false with both outputs empty.
        /// Deserialized JSON gives JArray, and the object[] branch accepts arrays built in code.
        /// </summary>
        internal static bool TryParseModernUpdatePair(object rawValue, out string oldValue, out string newValue)
            {
            oldValue = string.Empty;
            newValue = string.Empty;

            if (rawValue == null)
                return false;

            if (rawValue is JArray tokenArray && tokenArray.Count >= 2)
                {
                oldValue = FormatToken(tokenArray[0]);
                newValue = FormatToken(tokenArray[1]);
                return true;
                }

            if (rawValue is object[] objectArray && objectArray.Length >= 2)
                {
                oldValue = FormatValue(objectArray[0]);
                newValue = FormatValue(objectArray[1]);
                return true;
                }

            return false;
            }

        private static string FormatValue(object value)
            {
            if (value == null)
                return string.Empty;

            if (value is JToken token)
                return FormatToken(token);

            // CLR primitives fall back to ToString, so a DateTime or double is formatted with the
            // current culture.
            return value.ToString() ?? string.Empty;
            }

        private static string FormatToken(JToken token)
            {
            if (token == null || token.Type == JTokenType.Null)
                return string.Empty;

            if (token.Type == JTokenType.String)
                return token.Value<string>() ?? string.Empty;

            // Strings come back without quotes, while numbers, booleans, arrays and objects are
            // written as compact JSON, so 5 gives "5" and {"a":1} gives {"a":1}.
            return token.ToString(Formatting.None);
            }

        private static bool IsAuthenticationAction(string action)
            {
            // Case-insensitive, so "login" and "LOGIN" both take the authentication path.
            return string.Equals(action, "Login", StringComparison.OrdinalIgnoreCase) ||
                   string.Equals(action, "LoginError", StringComparison.OrdinalIgnoreCase) ||
                   string.Equals(action, "Logout", StringComparison.OrdinalIgnoreCase);
            }

        private static void AppendAuthenticationChanges(AuditReport report, Dictionary<string, object> newValues)
            {
            if (newValues == null)
                return;

            foreach (var key in newValues.Keys)
                {
                if (fieldsToIgnore.Contains(key))
                    continue;

                var value = FormatValue(newValues[key]);
                // Blank values are skipped here, unlike the insert path, so an empty failureReason
                // adds no change.
                if (string.IsNullOrWhiteSpace(value))
                    continue;

                report.Changes.Add(new AuditReportItem
                    {
                    FieldName = GetAuthenticationFieldLabel(key),
                    OldValue = string.Empty,
                    NewValue = value
                    });
                }
            }

        private static string GetAuthenticationFieldLabel(string key)
            {
            // The switch matches keys case-sensitively, so "Username" falls to the default arm and
            // is translated as a plain key.
            return key switch
                {
                    "username" => "AuditUsername".GetTranslatedName(),
                    "method" => "AuditAuthenticationMethod".GetTranslatedName(),
                    "failureReason" => "AuditFailureReason".GetTranslatedName(),
                    _ => key.GetTranslatedName()
                    };
            }

        private static IEnumerable<PropertyInfo> GetProperties(System.Type entityType)
            {
            if (entityType == null)
                return Enumerable.Empty<PropertyInfo>();

            // Only public properties carrying NotMappedAttribute are returned; their names are
            // what GetNotMappedProperties collects for filtering.
            return entityType.GetProperties()
                .Where(p => Attribute.GetCustomAttribute(p, typeof(NotMappedAttribute)) != null)
                .ToList();
            }

        private static System.Type GetEntityTypeByTableName(string tableName)
            {
            // Lookup is case-insensitive, and a table outside these four gives null, which turns
            // NotMapped filtering off for it.
            var map = new Dictionary<string, System.Type>(StringComparer.OrdinalIgnoreCase)
                {
                    { "Employees", typeof(EmployeeDto) },
                    { "AuditLogs", typeof(AuditLogDto) },
                    { "Absences", typeof(AbsenceDto) },
                    { "Schedules", typeof(ScheduleDto) },
                };

            if (!map.TryGetValue(tableName, out var entityType))
                return null;

            return entityType;
            }

        private static HashSet<string> GetNotMappedProperties(string tableName)
            {
            var notMappedFields = new HashSet<string>();
            var entityType = GetEntityTypeByTableName(tableName);

            if (entityType == null)
                return notMappedFields;

            // The set uses the default case-sensitive comparer, so a property name must match the
            // JSON key exactly to be filtered out.
            notMappedFields = new HashSet<string>(
                GetProperties(entityType).Select(property => property.Name));
            return notMappedFields;
            }

        }
    }

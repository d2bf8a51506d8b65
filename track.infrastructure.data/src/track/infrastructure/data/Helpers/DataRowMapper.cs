/*
 * Copies the columns of DataRows onto the public properties of new objects, matching names without
 * regard to case. Per-type tables decide, for each column, whether it is skipped, decrypted,
 * converted by the Conversions helpers or passed to ConvertValue. MapDataTableToList applies
 * MapDataRowToObject to each row in table order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using track.domain.Entities;
using track.domain.Helpers;

namespace track.infrastructure.data.Helpers
{
    public static class DataRowMapper
    {
        /// <summary>
        /// These columns are decrypted only when the caller passes decrypt as true. Their
        /// properties must be string, DateTime or nullable DateTime, because SetValue would reject
        /// the decrypted string for any other type.
        /// </summary>
        private static readonly Dictionary<Type, List<string>> DecryptColumnsByType = new()
        {
            [typeof(EmployeeDto)] = new()
            {
                "dateBirth", "fiscalNumber", "identityTicket", "identityTicketDate", "passportNumber", "joinDate", "address", "postalCode",
                "companyMobilePhone", "personalHousePhone", "personalMobilePhone", "personalEmail", "companyPhone", "companyEmail",
                "emergencyName1", "emergencyPhone1", "emergencyName2", "emergencyPhone2", "bloodType", "notes", "socialSecurity", "nib", "nib2", "nib3", "nib4",
                "dependenceNumber", "publicFunctionJoinDate", "professionalSituation", "numberProfessionalSituation",
                "pharmaceuticalAssociationRegistrationNumber", "pharmaceuticalAssociationProfessionalCard", "insuranceType", "insuranceCompany",
                "insurancePolicy", "insuranceStartDate", "insuranceEndDate", "companyName", "exitDate"
            }
        };

        /// <summary>
        /// Columns whose values go through Conversions.GetDateTime instead of ConvertValue.
        /// </summary>
        private static readonly Dictionary<Type, List<string>> ConvertDateTimeColumnsByType = new()
        {
            [typeof(ScheduleDto)] = new() { "hourToChangeDay" }
        };

        /// <summary>
        /// Columns whose values go through Conversions.GetBool instead of ConvertValue.
        /// </summary>
        private static readonly Dictionary<Type, List<string>> ConvertBoolColumnsByType = new()
        {
            [typeof(ScheduleDto)] = new() { "ignoreBreakHours" }
        };

        /// <summary>
        /// Columns that are never copied, even when a matching property exists.
        /// </summary>
        private static readonly Dictionary<Type, List<string>> IgnoredColumnsByType = new()
        {
            [typeof(EmployeeDto)] = new() { "department" },
            [typeof(UserDto)] = new() { "createdAt", "updatedAt", "deletedAt" }
        };

        /// <summary>
        /// Any exception stops mapping and is thrown on, so no half-filled object is returned.
        /// </summary>
        public static T MapDataRowToObject<T>(DataRow row, bool decrypt = false) where T : new()
        {
            var obj = new T();
            try
            {
                var type = typeof(T);
                // A type missing from a table gets an empty list, so an unlisted type sends every
                // column with a matching property straight to ConvertValue.
                var ignoredColumns = IgnoredColumnsByType.ContainsKey(type) ? IgnoredColumnsByType[type] : new List<string>();
                var decryptColumns = decrypt && DecryptColumnsByType.ContainsKey(type) ? DecryptColumnsByType[type] : new List<string>();
                var convertNormalDateTimeColumns = ConvertDateTimeColumnsByType.ContainsKey(type) ? ConvertDateTimeColumnsByType[type] : new List<string>();
                var convertNormalBoolColumns = ConvertBoolColumnsByType.ContainsKey(type) ? ConvertBoolColumnsByType[type] : new List<string>();

                foreach (DataColumn column in row.Table.Columns)
                {
                    if (ignoredColumns.Contains(column.ColumnName, StringComparer.OrdinalIgnoreCase)) continue;

                    var propName = column.ColumnName;
                    // A column with no matching public instance property, or with a DBNull value,
                    // is skipped, and that property keeps its default.
                    var propInfo = type.GetProperty(propName, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance);
                    if (propInfo is null || row[column] is DBNull) continue;

                    if (decryptColumns.Contains(column.ColumnName, StringComparer.OrdinalIgnoreCase))
                    {
                        string decryptedValue = CryptorEngine.Decrypt(row[column].ToString());
                        // Decrypted text is parsed for DateTime and nullable DateTime properties,
                        // and is assigned as a string otherwise.
                        if (propInfo.PropertyType == typeof(DateTime) || Nullable.GetUnderlyingType(propInfo.PropertyType) == typeof(DateTime))
                        {
                            var dateValue = Conversions.GetDateTime(decryptedValue, underlineNullable: false);
                            propInfo.SetValue(obj, dateValue);
                        }
                        else
                        {
                            propInfo.SetValue(obj, decryptedValue);
                        }
                    }
                    else
                    {
                        // Nullable types are unwrapped so ConvertValue converts to the underlying
                        // type. For example, an int? property receives a boxed int, which SetValue
                        // accepts.
                        var propType = Nullable.GetUnderlyingType(propInfo.PropertyType) ?? propInfo.PropertyType;
                        object? convertedValue;

                        if (convertNormalDateTimeColumns.Contains(column.ColumnName, StringComparer.OrdinalIgnoreCase))
                            convertedValue = Nullable.GetUnderlyingType(propInfo.PropertyType) != null
                                ? (DateTime?)Conversions.GetDateTime(row[column], underlineNullable: false)
                                : Conversions.GetDateTime(row[column], underlineNullable: false);
                        else if (convertNormalBoolColumns.Contains(column.ColumnName, StringComparer.OrdinalIgnoreCase))
                            convertedValue = Nullable.GetUnderlyingType(propInfo.PropertyType) != null
                                ? (bool?)Conversions.GetBool(row[column])
                                : Conversions.GetBool(row[column]);
                        else
                            convertedValue = ConvertValue(row[column], propType);

                        propInfo.SetValue(obj, convertedValue);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return obj;
        }

        /// <summary>
        /// Returns an empty list for a null table. Rows are mapped in order, and an exception stops
        /// the loop and is thrown on, so no partial list is returned.
        /// </summary>
        public static List<T> MapDataTableToList<T>(DataTable table, bool decrypt = false) where T : new()
        {
            var list = new List<T>();
            if (table is null) return list;

            try
            {
                foreach (DataRow row in table.Rows)
                    list.Add(MapDataRowToObject<T>(row, decrypt));
            }
            catch (Exception)
            {
                throw;
            }

            return list;
        }

        /// <summary>
        /// Converts a raw value to the target type. Text uses ToString. A Guid is parsed, giving
        /// Guid.Empty when the text is not a Guid. An enum is parsed by name or number ignoring
        /// case, falling back to its zero value on failure. Anything else goes through
        /// Convert.ChangeType, which throws when the value cannot be converted.
        /// </summary>
        private static object? ConvertValue(object rawValue, Type targetType)
        {
            if (rawValue is null || rawValue is DBNull) return null;
            if (targetType == typeof(string)) return rawValue.ToString();
            if (targetType == typeof(Guid)) return Guid.TryParse(rawValue.ToString(), out var g) ? g : Guid.Empty;
            if (targetType.IsEnum)
            {
                try
                {
                    return Enum.Parse(targetType, rawValue.ToString(), true);
                }
                catch
                {
                    return Activator.CreateInstance(targetType);
                }
            }
            return Convert.ChangeType(rawValue, targetType);
        }
    }
}

/*
 * Holds the application's runtime settings and moves them between name/value rows (ParameterDto)
 * and a typed ParameterSettings object. LoadParameters maps each row to a settings property by
 * reflection, converting the text with TryConvertParameterValue or GetEnumLanguage. SaveParameters
 * goes the other way: it turns each changed property into an UPDATE statement through
 * FormatParameterValueForSql and records one audit entry per change. IgnoredProperties and
 * NameMappings serve both directions, so a name skipped or renamed on load is skipped or renamed
 * on save. LoadConfigurationParametro then derives the reporting date range and company logo from
 * the loaded settings, and LoadAuxiliarParameters fills localized month, year and schedule lists.
 */
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using track.application.Dtos.Helpers;
using track.application.Interfaces;
using track.domain;
using track.domain.Entities;
using track.infrastructure.licensing;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using track.domain.Helpers;

namespace track.application.Logic
{
    /// <summary>
    /// Works through the ILogicContext given to the constructor for database reads, batch execution
    /// and audit settings.
    /// </summary>
    public class Parameters
    {
        #region variaveis

        private readonly track.application.Interfaces.ILogicContext _logic;

        public track.application.Dtos.Helpers.ParameterSettings ParametersDto { get; set; }

        /// <summary>
        /// Names skipped in both LoadParameters and SaveParameters; the HashSet uses the default
        /// comparer, so a match needs exactly this casing.
        /// </summary>
        private static readonly HashSet<string> IgnoredProperties = new HashSet<string>
        {
            "TimeTrackPermitions", "DbConnected", "ServerVersion", "HardwareID",
            "AllAuxTab", "Months", "Years", "SchedulesOperations", "AllDevices",
            "UserAutentication", "PicturesLocation", "AnvizSerialRelations", "AppVersionName"
        };

        /// <summary>
        /// Keys are ParameterSettings property names and values are stored parameter names;
        /// SaveParameters reads it key to value and LoadParameters value to key, e.g. a stored row
        /// named extraHour3030 fills RoundExtraHours.
        /// </summary>
        private static readonly Dictionary<string, string> NameMappings = new Dictionary<string, string>
        {
            { "HiddeExtraHoursOnDayWithSchedule", "hiddeExtraHours" },
            { "RoundExtraHours", "extraHour3030" },
            { "ExtraHourNightShift", "initHourNightShift" },
            { "ExtraHourNightShiftEnd", "endHourNightShift" },
            { "TimeToCheckOnStart", "timeCheckBefore" }
        };

        public ArrayList SchedulesOperations { get; set; }
        public ArrayList AllDevices { get; set; }
        public bool IsClientAdmin { get; set; }
        /// <summary>
        /// pt_PT to es_ES take 0 to 3, English, Portuguese and Spanish are aliases sharing those
        /// values, so ToString may give either name, and Polish follows Spanish as 4.
        /// </summary>
        public enum AppLanguage
        {
            pt_PT,
            en_GB,
            fr_FR,
            es_ES,
            English = en_GB,
            Portuguese = pt_PT,
            Spanish = es_ES,
            Polish
        }

        public AppLanguage Language { get; set; }
        public enum OutsTypes { HOLIDAY, VACATION, ABSENCE };

        public Version TimeTrackPermitions { get; set; }
        public ArrayList Months { get; set; }
        public ArrayList Years { get; set; }

        private Dictionary<string, string> _anvizSerialRelations;
        /// <summary>
        /// When the field is null, the getter creates an empty dictionary and keeps it, so reads
        /// never return null, even after null is assigned.
        /// </summary>
        public Dictionary<string, string> AnvizSerialRelations { get => _anvizSerialRelations == null ? _anvizSerialRelations = new Dictionary<string, string>() : _anvizSerialRelations; set => _anvizSerialRelations = value; }
        /// <summary>
        /// Passes TimeTrackPermitions.AppVersionName through Shared.ReplaceStrings so the shared
        /// translation table applies; TimeTrackPermitions must be set before this is read.
        /// </summary>
        public string AppVersionName { get => Shared.ReplaceStrings(TimeTrackPermitions.AppVersionName); }

        #endregion variaveis

        #region acesso a propriedades

        public string PicturesLocation { get; set; } = "";
        public bool DbConnected { get; set; } = true;
        public string ServerVersion { get; set; } = "0";
        public string HardwareID { get; set; } = "";

        #endregion acesso a propriedades

        #region construtor

        public Parameters(track.application.Interfaces.ILogicContext logic)
        {
            _logic = logic;
            this.ParametersDto = new track.application.Dtos.Helpers.ParameterSettings();
        }

        #endregion construtor

        #region metodos

        /// <summary>
        /// Reads StartDayOfPeriod, NumberOfDaysToChangePeriod, CompanyLogo and SendToCloud from
        /// ParametersDto, so settings must be loaded into it beforehand or the constructor's
        /// defaults are used; it always returns true.
        /// </summary>
        public bool LoadConfigurationParametro(string pictures, bool loadCompanyLogoFromDatabase = true)
        {
            // Language and AutoLoadUSBfingers are reset on every call, whatever was loaded.
            Language = AppLanguage.pt_PT;
            this.ParametersDto.AutoLoadUSBfingers = true;


            PicturesLocation = pictures;

            // Guarantees a trailing backslash, e.g. C:\Pics becomes C:\Pics\ while C:\Pics\ is
            // left as is.
            if (!PicturesLocation.EndsWith("\\"))
            {
                PicturesLocation += "\\";
            }

            int year, month, days;

            year = DateTime.Now.Year;
            month = DateTime.Now.Month;
            days = DateTime.DaysInMonth(year, month);

            // A start day past the month's length is clamped to the last day, e.g. 31 in a 30-day
            // month gives the 30th; zero or negative gives the 1st.
            if (this.ParametersDto.StartDayOfPeriod > 0)
            {
                if (this.ParametersDto.StartDayOfPeriod > days)
                {
                    //dia inválido, dias ao fim do mês não existe, escolhe o último dia do mês
                    AppDateRange.StartDate = new DateTime(year, month, days);
                }
                else
                {
                    AppDateRange.StartDate = new DateTime(year, month, this.ParametersDto.StartDayOfPeriod);
                }
            }
            else
            {
                //dia inválido, escolhe o primeiro dia do mês
                AppDateRange.StartDate = new DateTime(year, month, 1);
            }

            //se a data começo for superior a data atual, coloca a data do mês anterior
            if (AppDateRange.StartDate > DateTime.Now)
            {
                // AddMonths clamps the day when needed, e.g. the 31st moved into a 30-day month
                // becomes the 30th.
                AppDateRange.StartDate = AppDateRange.StartDate.AddMonths(-1);
            }

            //está na altura de mostrar o mês seguinte?
            if (DateTime.Now > AppDateRange.StartDate.AddDays(Convert.ToDouble(this.ParametersDto.NumberOfDaysToChangePeriod)))
            {
                // Worked example with today the 10th of month M and StartDayOfPeriod 20: the start
                // on the 20th of M is in the future, so it becomes the 20th of M-1; with
                // NumberOfDaysToChangePeriod 5 the limit is the 25th of M-1, already passed, so
                // the range ends at 23:59:59 on the 9th of M, the second before today's midnight.
                AppDateRange.EndDate = DateTime.Now.Date.AddSeconds(-1);
            }
            else
            {
                // Same start with NumberOfDaysToChangePeriod 30: the limit falls after the 10th of
                // M, so the range steps back one more period, from the 20th of M-2 to 23:59:59 on
                // the 19th of M-1.
                AppDateRange.StartDate = AppDateRange.StartDate.AddMonths(-1);
                AppDateRange.EndDate = AppDateRange.StartDate.AddMonths(1).AddSeconds(-1);
            }

            //carrega os dados do logo caso seja diferente dos defaults
            if (this.ParametersDto.CompanyLogo == "logo_timetrack.png" ||
                this.ParametersDto.CompanyLogo == "report_logo.jpg" ||
                this.ParametersDto.CompanyLogo == "company.jpg" ||
                this.ParametersDto.CompanyLogo == "logologic.png")
            {
                // Any of these four built-in file names means no custom logo, so all three logo
                // fields are cleared.
                this.ParametersDto.CompanyLogoBytes = null;
                this.ParametersDto.CompanyLogoBitmap = null;
                this.ParametersDto.CompanyLogoImage = null;
            }
            else if (!loadCompanyLogoFromDatabase)
            {
                // When the caller opts out of the database read, the logo fields are cleared as
                // well.
                this.ParametersDto.CompanyLogoBytes = null;
                this.ParametersDto.CompanyLogoBitmap = null;
                this.ParametersDto.CompanyLogoImage = null;
            }
            else
            {
                // Takes the first EmployeePictureDto whose idEmployee column equals
                // AppIdentifiers.DefaultCompanyPhoto; when none is found or it has no bytes, the
                // three logo fields keep their previous values.
                var logo = _logic.CrudService.GetByColumn<EmployeePictureDto>(AppIdentifiers.DefaultCompanyPhoto,"idEmployee").FirstOrDefault();
                if (logo != null && logo.ImageBytes != null)
                {
                    // Only the raw bytes are stored; the bitmap and image forms are reset to null,
                    // not built here.
                    this.ParametersDto.CompanyLogoBytes = logo.ImageBytes;
                    this.ParametersDto.CompanyLogoBitmap = null;
                    this.ParametersDto.CompanyLogoImage = null;
                }
            }

            // Keeps the audit context's SendToCloud flag in step with the value loaded into
            // ParametersDto.
            _logic.RepositoryAuditContext.SendToCloud = this.ParametersDto.SendToCloud;


            return true;
        }

        /// <summary>
        /// Writes into parameters.ParametersDto, the argument's settings rather than this
        /// instance's, and returns that same argument. A row is skipped without a log entry when
        /// its name is ignored or matches no writable public property; the property lookup ignores
        /// case, but the ignore and mapping checks do not. A value that fails conversion is logged
        /// and the property keeps its old value, while any other exception stops the loop yet still
        /// returns what was set so far.
        /// </summary>
        public Parameters LoadParameters(Parameters parameters, List<ParameterDto> parametersList)
        {
            try
            {
                // Loop through all parameters and set properties dynamically
                foreach (var param in parametersList)
                {
                    string paramName = param.Name;

                    // Skip ignored properties
                    if (IgnoredProperties.Contains(paramName))
                        continue;

                    // Convert specific names using the dictionary
                    if (NameMappings.ContainsValue(paramName))
                    {
                        // Reverse lookup from stored name to property name; the five mapped values
                        // are distinct, so the first match is the only one.
                        paramName = NameMappings.FirstOrDefault(x => x.Value == paramName).Key;
                    }

                    string value = param.Value;

                    // Find the property in ParameterSettings using reflection
                    PropertyInfo prop = typeof(ParameterSettings).GetProperty(paramName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);

                    if (prop != null && prop.CanWrite)
                    {
                        try
                        {
                            // Matched by type name, so any property whose type is named
                            // AppLanguage takes the culture-code path, e.g. en-GB becomes en_GB
                            // and an unknown code becomes pt_PT.
                            if (prop.PropertyType.Name == "AppLanguage")
                            {
                                prop.SetValue(parameters.ParametersDto, GetEnumLanguage(value));
                                continue;
                            }

                            object convertedValue;
                            if (TryConvertParameterValue(value, prop.PropertyType, out convertedValue))
                            {
                                prop.SetValue(parameters.ParametersDto, convertedValue);
                            }
                            else
                            {
                                AppLog.Log.Debug("Error converting parameter value " + param.Name + ": '" + value + "'");
                                AppLog.Log.Warn("Parameter '" + param.Name + "' with value '" + value + "' could not be converted to type '" + prop.PropertyType.Name + "'.");
                            }

                            continue;
                        }
                        catch (Exception exconvert)
                        {
                            AppLog.Log.Debug("Error converting parameter value " + param.Name + ": " + exconvert.Message);
                            AppLog.Log.Error("Error get parameter: " + param.Name + ", value: " + param.Value, exconvert);
                            continue;

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error loading parameters", ex);
            }

            return parameters;

        }

        /// <summary>
        /// Input is trimmed first, so ' 5 ' converts to 5. Blank or whitespace input succeeds only
        /// for string (giving an empty string) and nullable targets (giving null); for other types
        /// it fails with convertedValue left null.
        /// </summary>
        internal static bool TryConvertParameterValue(string value, Type targetType, out object convertedValue)
        {
            convertedValue = null;

            Type nonNullableType = Nullable.GetUnderlyingType(targetType) ?? targetType;
            string normalized = value?.Trim();
            if (string.IsNullOrWhiteSpace(normalized))
            {
                if (Nullable.GetUnderlyingType(targetType) != null || targetType == typeof(string))
                {
                    convertedValue = targetType == typeof(string) ? string.Empty : null;
                    return true;
                }

                return false;
            }

            if (nonNullableType == typeof(string))
            {
                convertedValue = normalized;
                return true;
            }

            if (nonNullableType == typeof(bool))
            {
                // bool.TryParse accepts true and false in any casing; 1 and 0 are accepted too,
                // and anything else, such as yes, fails.
                if (bool.TryParse(normalized, out bool boolValue))
                {
                    convertedValue = boolValue;
                    return true;
                }

                if (normalized == "1")
                {
                    convertedValue = true;
                    return true;
                }

                if (normalized == "0")
                {
                    convertedValue = false;
                    return true;
                }

                return false;
            }

            if (nonNullableType == typeof(int))
            {
                // The invariant culture is tried first and the current culture only as a fallback;
                // NumberStyles.Integer allows a sign and surrounding spaces but no separators, so
                // 1,000 fails.
                if (int.TryParse(normalized, NumberStyles.Integer, CultureInfo.InvariantCulture, out int intValue) ||
                    int.TryParse(normalized, NumberStyles.Integer, CultureInfo.CurrentCulture, out intValue))
                {
                    convertedValue = intValue;
                    return true;
                }

                return false;
            }

            if (nonNullableType == typeof(long))
            {
                if (long.TryParse(normalized, NumberStyles.Integer, CultureInfo.InvariantCulture, out long longValue) ||
                    long.TryParse(normalized, NumberStyles.Integer, CultureInfo.CurrentCulture, out longValue))
                {
                    convertedValue = longValue;
                    return true;
                }

                return false;
            }

            if (nonNullableType == typeof(double))
            {
                // Invariant first, so 2.5 reads as two and a half, matching what
                // FormatParameterValueForSql writes for doubles.
                if (double.TryParse(normalized, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out double doubleValue) ||
                    double.TryParse(normalized, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out doubleValue))
                {
                    convertedValue = doubleValue;
                    return true;
                }

                return false;
            }

            if (nonNullableType == typeof(decimal))
            {
                if (decimal.TryParse(normalized, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal decimalValue) ||
                    decimal.TryParse(normalized, NumberStyles.Number, CultureInfo.CurrentCulture, out decimalValue))
                {
                    convertedValue = decimalValue;
                    return true;
                }

                return false;
            }

            if (nonNullableType == typeof(DateTime))
            {
                // Unlike the numeric cases, the current culture is tried before the invariant one,
                // so ambiguous text such as 03/04 is read by the local rules.
                if (DateTime.TryParse(normalized, CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime dateTimeValue) ||
                    DateTime.TryParse(normalized, CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTimeValue))
                {
                    convertedValue = dateTimeValue;
                    return true;
                }

                return false;
            }

            if (nonNullableType.IsEnum)
            {
                try
                {
                    // Enum.Parse ignores case and also accepts numeric text; any failure returns
                    // false instead of throwing.
                    convertedValue = Enum.Parse(nonNullableType, normalized, true);
                    return true;
                }
                catch
                {
                    return false;
                }
            }

            try
            {
                // Any remaining type goes through Convert.ChangeType with the invariant culture,
                // and types it cannot produce from this string return false.
                convertedValue = Convert.ChangeType(normalized, nonNullableType, CultureInfo.InvariantCulture);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Builds one batch holding an UPDATE for each changed, non-ignored property and adds an
        /// audit entry for each through CrudService.Add before the batch runs. Returns the
        /// ExecuteCustom result, or 1 when nothing changed; if every change is ignored, a batch
        /// holding only SET DATEFORMAT still runs.
        /// </summary>
        public int SaveParameters(ParameterSettings oldParametersDto, ParameterSettings newParametersDto)
        {
            var modifiedProperties = Conversions.GetModifiedProperties(oldParametersDto, newParametersDto);

            if (modifiedProperties.Count > 0)
            {
                StringBuilder batchSql = new StringBuilder();

                // Ensure correct date format for SQL Server
                batchSql.AppendLine("SET DATEFORMAT ymd");
                
                foreach (var propName in modifiedProperties)
                {
                    // Get old & new values using reflection
                    var property = typeof(ParameterSettings).GetProperty(propName);
                    // Both values are read before the ignore check, and the audit entry keeps them
                    // as objects, not as the formatted SQL text.
                    object oldValue = property.GetValue(oldParametersDto);
                    object newValue = property.GetValue(newParametersDto);

                    // Convert DTO property name to database parameter name
                    string dbParam = propName;
                    if (IgnoredProperties.Contains(dbParam))
                        continue;

                    // Unmapped properties are stored under their own name, e.g. RoundExtraHours is
                    // written as extraHour3030 but StartDayOfPeriod stays unchanged.
                    if (NameMappings.ContainsKey(dbParam))
                        dbParam = NameMappings[dbParam];

                    // Format values for SQL
                    string formattedValue = FormatParameterValueForSql(newValue, property.PropertyType);

                    // Add SQL update statement to batch
                    string sql = $"UPDATE [Parameters] SET value = '{formattedValue?.Replace("'", "''")}', updatedAt = '{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")}' WHERE name COLLATE Latin1_General_CI_AI = '{dbParam.Replace("'", "''")}';";
                    // The name match uses the Latin1_General_CI_AI collation, which ignores case
                    // and accents; doubled single quotes keep quotes in values and names inside
                    // the string literals, and updatedAt is written as yyyy-MM-dd HH:mm:ss to fit
                    // SET DATEFORMAT ymd.
                    batchSql.AppendLine(sql);

                    // Each audit entry stores a one-pair JSON object keyed by the stored parameter
                    // name, e.g. {"extraHour3030":false} for the old value.
                    AuditLogDto auditLog = new AuditLogDto
                    {
                        IdEmployees = _logic.EmployeeDetails.Employee.IdEmployees,
                        IpAddress = _logic.RepositoryAuditContext.IpAddress,
                        TableName = "Parameters",
                        Action = "Update",
                        ActionDate = DateTime.Now,
                        OldValues = Newtonsoft.Json.JsonConvert.SerializeObject(new Dictionary<string, object> { { dbParam, oldValue } }),
                        NewValues = Newtonsoft.Json.JsonConvert.SerializeObject(new Dictionary<string, object> { { dbParam, newValue } }),
                        App = _logic.RepositoryAuditContext.App,
                        Browser = _logic.RepositoryAuditContext.BrowserInfo,
                        Device = _logic.RepositoryAuditContext.DeviceInfo
                    };

                    _logic.CrudService.Add(auditLog);


                }

                // Execute all updates in one batch
                return _logic.ExecuteCustom(batchSql.ToString());
            }

            return 1; // No changes made
        }

        /// <summary>
        /// Null becomes an empty string, which TryConvertParameterValue turns back into null or an
        /// empty string for nullable and string targets. Doubles and decimals use the invariant
        /// culture, e.g. 2.5 rather than 2,5, so they parse back on the first attempt.
        /// </summary>
        internal static string FormatParameterValueForSql(object value, Type propertyType)
        {
            if (value == null)
                return string.Empty;

            Type nonNullableType = Nullable.GetUnderlyingType(propertyType) ?? propertyType;

            if (nonNullableType == typeof(double))
                return Convert.ToDouble(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);

            if (nonNullableType == typeof(decimal))
                return Convert.ToDecimal(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);

            // Languages are stored as culture codes such as "pt-PT", matching GetEnumLanguage. The
            // enum's own names can be its aliases (English, Portuguese), so they are not used.
            if (value is AppLanguage language)
                return language == AppLanguage.en_GB ? "en-GB" : language == AppLanguage.fr_FR ? "fr-FR" : language == AppLanguage.es_ES ? "es-ES" : "pt-PT";

            // A bool gives True or False here, which bool.TryParse reads back.
            return value.ToString(); // Default conversion for other types
        }

        #region comboboxes

        #region lingua

        /// <summary>
        /// Matches exact, case-sensitive culture codes; null, other casings and any other code give
        /// pt_PT.
        /// </summary>
        public AppLanguage GetEnumLanguage(string lang)
        {
            switch (lang)
            {
                case "pt-PT":
                    return AppLanguage.pt_PT;

                case "en-GB":
                    return AppLanguage.en_GB;

                case "fr-FR":
                    return AppLanguage.fr_FR;

                case "es-ES":
                    return AppLanguage.es_ES;
            }

            return AppLanguage.pt_PT;
        }

        /// <summary>
        /// Inverse of GetEnumLanguage; aliases share values with the codes, so English returns
        /// en-GB, and values with no case, such as Polish, return pt-PT.
        /// </summary>
        public String GetStringLanguage(AppLanguage enumLang)
        {
            switch (enumLang)
            {
                case AppLanguage.pt_PT:
                    return "pt-PT";

                case AppLanguage.en_GB:
                    return "en-GB";

                case AppLanguage.fr_FR:
                    return "fr-FR";

                case AppLanguage.es_ES:
                    return "es-ES";
            }

            return "pt-PT";
        }

        #endregion lingua

        #endregion comboboxes

        public void LoadAuxiliarParameters()
        {
            // Resets the relation dictionary to empty on every call.
            AnvizSerialRelations = new Dictionary<string, string>();

            // Twelve localized month names in calendar order, so January sits at index 0.
            Months = new ArrayList
            {
                Resx.January,
                Resx.February,
                Resx.March,
                Resx.April,
                Resx.May,
                Resx.June,
                Resx.July,
                Resx.August,
                Resx.September,
                Resx.October,
                Resx.November,
                Resx.December
            };

            // Years holds 21 consecutive values centred on the current year, e.g. a current year Y
            // gives Y-10 through Y+10.
            int an = DateTime.Now.Year - 10;

            Years = new ArrayList();
            for (int i = 0; i < 21; i++)
            {
                Years.Add(an);
                an += 1;
            }

            // Twelve localized schedule labels whose positions follow this listing order.
            SchedulesOperations = new ArrayList{Resx.EveryDay,
            Resx.EveryWorkingDay,
            Resx.EveryWeekend,
            Resx.AllOddWeeks,
            Resx.AllEvenWeeks,
            Resx.EveryMonday,
            Resx.EveryTuesday,
            Resx.EveryWednesday,
            Resx.EveryThursday,
            Resx.EveryFriday,
            Resx.EverySaturday,
            Resx.EverySunday};
        }
        #endregion metodos

    }
}

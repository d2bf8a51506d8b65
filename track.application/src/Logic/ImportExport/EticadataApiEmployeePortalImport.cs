/*
 * Pulls employee records from a remote HTTP API into a preview table and then writes that table
 * into the application's employee store, creating or updating employees and their yearly vacation
 * totals. Connection settings are kept as a single pipe-separated line in a text file beside the
 * employee pictures folder, read and written by the settings helpers. FetchPreviewAsync runs a
 * login, a session open and an employee query in that order on one cookie-carrying client, filling
 * rows shaped by CreateEmptyPreviewTable. Commit then reads those rows back by column name, so
 * both sides depend on the same column names.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using track.application.Interfaces;
using track.application.Models;
using track.application.Services;
using track.domain;
using track.domain.Entities;

namespace track.application.Logic.ImportExport
{
    public static class EticadataApiEmployeePortalImport
    {
        /// <summary>
        /// Derives the settings path from the pictures path: "C:\Data\Pictures\" is trimmed to
        /// "C:\Data\Pictures", its parent "C:\Data" is taken, and the result is
        /// "C:\Data\EticadataAPI.txt". Null or blank input, or a path with no derivable parent
        /// folder, yields null so callers can skip file access.
        /// </summary>
        public static string ResolveSettingsFilePath(string picturesLocation)
        {
            if (string.IsNullOrWhiteSpace(picturesLocation))
            {
                return null;
            }

            // Settings file lives in the parent folder of the employee pictures path: EticadataAPI.txt
            var trimmed = picturesLocation.TrimEnd('\\', '/');
            var baseDir = Path.GetDirectoryName(trimmed);
            if (string.IsNullOrWhiteSpace(baseDir))
            {
                return null;
            }

            return Path.Combine(baseDir, "EticadataAPI.txt");
        }

        /// <summary>
        /// Mutable holder for the values the settings file stores; the file holds, in order,
        /// UrlLogin, UrlOpen, Login, Password, Server, Sistema, CodEmpresa, CodExercicio and
        /// UrlEmployees, and CodSecao is not among them so it keeps its initial value.
        /// </summary>
        public sealed class ConnectionSettings
        {
            public string UrlLogin { get; set; } = string.Empty;
            public string UrlOpen { get; set; } = string.Empty;
            public string UrlEmployees { get; set; } = string.Empty;

            public string Login { get; set; } = string.Empty;
            public string Password { get; set; } = string.Empty;

            public string Server { get; set; } = string.Empty;
            public string Sistema { get; set; } = string.Empty;

            /// <summary>
            /// These initial values stay in effect whenever the settings line has too few fields to
            /// overwrite them.
            /// </summary>
            public string CodEmpresa { get; set; } = "EURO";
            public string CodExercicio { get; set; } = "EX 2021";
            public string CodSecao { get; set; } = "1";
        }

        /// <summary>
        /// Fills the caller's settings object in place from the first non-blank line that has at
        /// least four pipe-separated fields; lines with fewer fields are skipped. Returns false
        /// when the path cannot be resolved, the file is missing, no line qualifies, or reading
        /// throws.
        /// </summary>
        public static bool TryLoadConnectionSettings(string picturesLocation, ConnectionSettings settings)
        {
            var settingsPath = ResolveSettingsFilePath(picturesLocation);
            if (settingsPath == null || !File.Exists(settingsPath))
            {
                return false;
            }

            try
            {
                var lines = File.ReadAllLines(settingsPath);
                foreach (var line in lines)
                {
                    if (string.IsNullOrWhiteSpace(line))
                    {
                        continue;
                    }

                    // Values containing a '|' would split into extra fields and shift every later
                    // field to the wrong property.
                    var parts = line.Split('|');
                    if (parts.Length >= 4)
                    {
                        settings.UrlLogin = parts[0];
                        settings.UrlOpen = parts[1];
                        settings.Login = parts[2];
                        settings.Password = parts[3];
                        // Fields five to nine are optional; a line with six fields, for example,
                        // sets Server and Sistema and leaves CodEmpresa, CodExercicio and
                        // UrlEmployees as they were.
                        if (parts.Length > 4)
                        {
                            settings.Server = parts[4];
                        }
                        if (parts.Length > 5)
                        {
                            settings.Sistema = parts[5];
                        }
                        if (parts.Length > 6)
                        {
                            settings.CodEmpresa = parts[6];
                        }
                        if (parts.Length > 7)
                        {
                            settings.CodExercicio = parts[7];
                        }
                        if (parts.Length > 8)
                        {
                            settings.UrlEmployees = parts[8];
                        }

                        // Assignments happen only inside this branch, which returns right after,
                        // so the settings object is never left half-filled by a short line.
                        return true;
                    }
                }
            }
            catch
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Writes all nine fields as one pipe-joined line, replacing the file's contents; a null
        /// property is written as an empty field by string.Join. Failures while writing are
        /// swallowed, so the caller gets no signal that nothing was saved.
        /// </summary>
        public static void SaveConnectionSettings(string picturesLocation, ConnectionSettings settings)
        {
            var settingsPath = ResolveSettingsFilePath(picturesLocation);
            if (settingsPath == null)
            {
                return;
            }

            try
            {
                var line = string.Join("|",
                    settings.UrlLogin,
                    settings.UrlOpen,
                    settings.Login,
                    settings.Password,
                    settings.Server,
                    settings.Sistema,
                    settings.CodEmpresa,
                    settings.CodExercicio,
                    settings.UrlEmployees);
                File.WriteAllText(settingsPath, line);
            }
            catch
            {
                // ignore
            }
        }

        /// <summary>
        /// Column names, types and order here are shared by two consumers: FetchPreviewAsync adds
        /// rows positionally in exactly this order, and Commit reads them back by name.
        /// </summary>
        public static DataTable CreateEmptyPreviewTable()
        {
            var dt = new DataTable();
            dt.Columns.Add("number", typeof(int));
            dt.Columns.Add("name", typeof(string));
            dt.Columns.Add("address", typeof(string));
            dt.Columns.Add("postalCode", typeof(string));
            dt.Columns.Add("city", typeof(string));
            dt.Columns.Add("phone", typeof(string));
            dt.Columns.Add("cellphone", typeof(string));
            dt.Columns.Add("email", typeof(string));
            // Despite its name, FetchPreviewAsync stores the source's inactive flag in this
            // column; Commit inverts it.
            dt.Columns.Add("enable", typeof(bool));
            dt.Columns.Add("gender", typeof(int));
            dt.Columns.Add("dateBirth", typeof(DateTime));
            dt.Columns.Add("fiscalNumber", typeof(string));
            dt.Columns.Add("identityTicket", typeof(string));
            dt.Columns.Add("identityTicketDate", typeof(DateTime));
            dt.Columns.Add("passportNumber", typeof(string));
            dt.Columns.Add("socialSecurity", typeof(string));
            dt.Columns.Add("vacationDays", typeof(double));
            return dt;
        }

        /// <summary>
        /// Returns either (true, null, table) or (false, message, null); every failure, including
        /// HTTP errors, malformed JSON and cancellation, produces the same message because the
        /// outer catch turns any exception into the failure tuple.
        /// </summary>
        public static async Task<(bool Success, string Error, DataTable Table)> FetchPreviewAsync(
            string urlLogin,
            string urlOpen,
            string urlEmployees,
            string login,
            string password,
            string server,
            string sistema,
            string codEmpresa,
            string codExercicio,
            string codSecao,
            CancellationToken cancellationToken = default)
        {
            var table = CreateEmptyPreviewTable();

            try
            {
                // The cookie container is what carries the session from the login call into the
                // open and employee calls, so all three must go through this same client and in
                // this order.
                var handler = new HttpClientHandler
                {
                    CookieContainer = new CookieContainer(),
                    UseCookies = true,
                    AutomaticDecompression = DecompressionMethods.Deflate | DecompressionMethods.GZip,
                };

                // The five-minute timeout applies to each request; when it elapses the resulting
                // exception is caught below and reported like any other failure.
                using var client = new HttpClient(handler) { Timeout = TimeSpan.FromMinutes(5) };

                // 1) Login
                var loginPayload = new
                {
                    Username = login,
                    Password = password,
                    LanguageCode = "pt-pt",
                    Server = server,
                    Sistema = sistema,
                };

                var loginJson = JsonConvert.SerializeObject(loginPayload);
                using (var loginContent = new StringContent(loginJson, Encoding.UTF8, "application/json"))
                using (var loginResp = await client.PostAsync(urlLogin, loginContent, cancellationToken).ConfigureAwait(false))
                {
                    // Response bodies of the login and open calls are read and discarded; only the
                    // status code decides whether to continue.
                    _ = await loginResp.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!loginResp.IsSuccessStatusCode)
                    {
                        return (false, "Não foi possível obter um token válido!", null);
                    }
                }

                // 2) Open session
                var openPayload = new
                {
                    Picking = "true",
                    AddMode = "false",
                    CodEmpresa = codEmpresa,
                    CodExercicio = codExercicio,
                    CodSecao = codSecao,
                };

                var openJson = JsonConvert.SerializeObject(openPayload);
                using (var openContent = new StringContent(openJson, Encoding.UTF8, "application/json"))
                using (var openResp = await client.PostAsync(urlOpen, openContent, cancellationToken).ConfigureAwait(false))
                {
                    _ = await openResp.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!openResp.IsSuccessStatusCode)
                    {
                        return (false, "Não foi possível obter um token válido!", null);
                    }
                }

                // 3) Get employees
                using (var getResp = await client.GetAsync(urlEmployees, cancellationToken).ConfigureAwait(false))
                {
                    var content = await getResp.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!getResp.IsSuccessStatusCode)
                    {
                        return (false, "Não foi possível obter um token válido!", null);
                    }

                    // The body must be a JSON array; an object or invalid JSON throws and ends in
                    // the generic failure result.
                    var array = JArray.Parse(content);
                    foreach (var token in array)
                    {
                        var obj = token as JObject;
                        if (obj == null)
                        {
                            continue;
                        }

                        // Elements without a code, or with code 0, are skipped; a code that cannot
                        // be converted to int throws and fails the whole fetch rather than just
                        // that element.
                        var number = obj["intCodigo"]?.Value<int>() ?? 0;
                        if (number == 0)
                        {
                            continue;
                        }

                        // Fields the response does not supply are filled with fixed values: gender
                        // 0, birth date 25 years before now, identity ticket date now, empty
                        // strings for the identity numbers and 0 vacation days.
                        table.Rows.Add(
                            number,
                            obj["strNome"]?.ToString() ?? string.Empty,
                            obj["strMorada1"]?.ToString() ?? string.Empty,
                            obj["strCodPostal"]?.ToString() ?? string.Empty,
                            obj["strCidade"]?.ToString() ?? string.Empty,
                            obj["strTelefone"]?.ToString() ?? string.Empty,
                            obj["strTelemovel"]?.ToString() ?? string.Empty,
                            obj["strEmail"]?.ToString() ?? string.Empty,
                            obj["bitInativo"]?.Value<bool>() ?? false,
                            0,
                            DateTime.Now.AddYears(-25),
                            string.Empty,
                            string.Empty,
                            DateTime.Now,
                            string.Empty,
                            string.Empty,
                            0d);
                    }

                    return (true, null, table);
                }
            }
            catch
            {
                return (false, "Não foi possível obter um token válido!", null);
            }
        }

        /// <summary>
        /// Upserts one employee per row and returns how many adds or updates the CRUD service
        /// reported as successful; an empty table returns 0 without touching the store.
        /// </summary>
        public static int Commit(ILogicContext logic, DataTable table)
        {
            if (table.Rows.Count == 0)
            {
                return 0;
            }

            var imported = 0;

            var useHourPackage = logic.Parameters.ParametersDto.UseHourPackage == true;

            foreach (DataRow row in table.Rows)
            {
                var number = Convert.ToInt32(row["number"]);
                var name = row["name"]?.ToString() ?? string.Empty;
                var address = row["address"]?.ToString() ?? string.Empty;
                var postalCode = row["postalCode"]?.ToString() ?? string.Empty;
                var cityName = row["city"]?.ToString() ?? string.Empty;
                var phone = row["phone"]?.ToString() ?? string.Empty;
                var cellphone = row["cellphone"]?.ToString() ?? string.Empty;
                var email = row["email"]?.ToString() ?? string.Empty;

                // Enable = !bitInativo
                var enable = !Convert.ToBoolean(row["enable"]);

                // These helpers fall back only when a column is absent or DBNull; rows from
                // FetchPreviewAsync always have the columns, so their fixed values (for example 0
                // vacation days) are used instead of the fallbacks.
                var gender = GetOptionalInt(row, "gender", 0);
                var dateBirth = GetOptionalDate(row, "dateBirth", DateTime.Now.AddYears(-25));

                var fiscalNumber = GetOptionalString(row, "fiscalNumber");
                var identityTicket = GetOptionalString(row, "identityTicket");
                var identityTicketDate = GetOptionalDate(row, "identityTicketDate", DateTime.Now);
                var passportNumber = GetOptionalString(row, "passportNumber");
                var socialSecurity = GetOptionalString(row, "socialSecurity");
                // The parameter-level vacation days act only as the default when the table lacks
                // the column or the cell is DBNull.
                var vacationDays = GetOptionalDouble(row, "vacationDays", logic.Parameters.ParametersDto.VacationsDays);

                // City lookup (by name)
                var idCity = AppIdentifiers.idCity;
                if (!string.IsNullOrWhiteSpace(cityName))
                {
                    var city = logic.CrudService
                        .GetByColumn<CityDto>(cityName, "Name")
                        ?.FirstOrDefault(c => c.DeletedAt == null);

                    if (city?.IdCity != null)
                    {
                        idCity = city.IdCity.Value;
                    }
                }

                // The device name keeps only the first and last words, capped at 24 characters:
                // "Ana Maria Silva Costa" becomes "Ana Costa", and a single-word name stays whole.
                var nameParts = name.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                var deviceName = nameParts.Length > 1 ? nameParts.First() + " " + nameParts.Last() : name;
                if (deviceName.Length > 24)
                {
                    deviceName = deviceName.Substring(0, 24);
                }

                // The source code doubles as the RH number in text form, which is what the second
                // lookup below searches on.
                var rhEmployeeNumber = number.ToString();

                // Match by Number first, then fallback by rh number
                var existing = logic.CrudService.GetByColumn<EmployeeDto>(number, "Number")
                    .FirstOrDefault(e => e.DeletedAt == null && string.Equals(e.Name, name, StringComparison.Ordinal));

                if (existing == null)
                {
                    existing = logic.CrudService.GetByColumn<EmployeeDto>(rhEmployeeNumber, "RhEmployeeNumber")
                        .FirstOrDefault(e => e.DeletedAt == null);
                }

                if (existing != null)
                {
                    // Every listed field is overwritten with the row's value, including those the
                    // preview filled with fixed values such as birth date and identity numbers.
                    existing.Number = number;
                    existing.Name = name;
                    existing.Gender = gender;
                    existing.DateBirthDecrypt = dateBirth;
                    existing.AddressDecrypt = address;
                    existing.PostalCodeDecrypt = postalCode;
                    existing.City = idCity;
                    existing.PersonalHousePhoneDecrypt = phone;
                    existing.PersonalMobilePhoneDecrypt = cellphone;
                    existing.PersonalEmailDecrypt = email;
                    existing.FiscalNumberDecrypt = fiscalNumber;
                    existing.IdentityTicketDecrypt = identityTicket;
                    existing.IdentityTicketDateDecrypt = identityTicketDate;
                    existing.PassportNumberDecrypt = passportNumber;
                    existing.SocialSecurityDecrypt = socialSecurity;
                    existing.Enable = enable;
                    existing.DeviceName = deviceName;
                    existing.RhEmployeeNumber = rhEmployeeNumber;
                    existing.UpdatedAt = DateTime.Now;

                    var success = logic.CrudService.Update(existing);
                    if (success)
                    {
                        // Vacation totals are written only after the employee save succeeded, so a
                        // failed update leaves both the employee and the resume untouched and is
                        // not counted.
                        UpdateVacationResume(logic, existing.IdEmployees, vacationDays);
                        imported++;
                    }
                }
                else
                {
                    var newEmployee = new EmployeeDto
                    {
                        Number = number,
                        Name = name,
                        Gender = gender,
                        AddressDecrypt = address,
                        PostalCodeDecrypt = postalCode,
                        City = idCity,
                        PersonalHousePhoneDecrypt = phone,
                        PersonalMobilePhoneDecrypt = cellphone,
                        PersonalEmailDecrypt = email,
                        FiscalNumberDecrypt = fiscalNumber,
                        IdentityTicketDecrypt = identityTicket,
                        IdentityTicketDateDecrypt = identityTicketDate,
                        PassportNumberDecrypt = passportNumber,
                        SocialSecurityDecrypt = socialSecurity,
                        Enable = enable,
                        DeviceName = string.IsNullOrEmpty(deviceName) ? rhEmployeeNumber : deviceName,
                        RhEmployeeNumber = rhEmployeeNumber,
                        JoinDateDecrypt = DateTime.Now,
                        DateBirthDecrypt = dateBirth,
                        ExitDateDecrypt = new DateTime(2100, 12, 31),
                        WorkType = "Full-Time",
                        Photo = "Imagem_default.svg",
                        HoursPackage = useHourPackage ? 1 : 0,
                        IgnoreHolidays = logic.Parameters.ParametersDto.IgnoreHolidays,
                        IgnoreExtraHours = logic.Parameters.ParametersDto.IgnoreExtraHours,
                    };

                    var success = logic.CrudService.Add(newEmployee);
                    if (success)
                    {
                        // Uses IdEmployees as it stands on the DTO after Add returns.
                        UpdateVacationResume(logic, newEmployee.IdEmployees, vacationDays);
                        imported++;
                    }
                }
            }

            return imported;
        }

        /// <summary>
        /// Runs the core vacation recalculation for the current year first, then loads that year's
        /// resume for the employee and overwrites Total on the first one found with the given days
        /// cast to float. When no resume exists afterwards nothing is written, and the result of
        /// the final Update is not checked.
        /// </summary>
        private static void UpdateVacationResume(ILogicContext logic, Guid employeeId, double vacationDays)
        {
            logic.Core.CalcVacationsResume(employeeId.ToString(), DateTime.Now.Year);

            var resumes = logic.CrudService.GetByFilters<VacationResumeDto>(new[]
            {
                CrudFilter.Equal("IdEmployee", employeeId),
                CrudFilter.Equal("Year", DateTime.Now.Year),
            });

            if (resumes.Count == 0)
            {
                return;
            }

            var curr = resumes[0];
            curr.Total = (float)vacationDays;
            logic.CrudService.Update(curr);
        }

        /// <summary>
        /// Returns an empty string when the column is absent or the cell is DBNull, otherwise the
        /// cell's text.
        /// </summary>
        private static string GetOptionalString(DataRow row, string columnName)
        {
            if (!row.Table.Columns.Contains(columnName) || row[columnName] == DBNull.Value)
            {
                return string.Empty;
            }

            return row[columnName]?.ToString() ?? string.Empty;
        }

        /// <summary>
        /// Parses the cell's text, so a value like "abc" or an out-of-range number returns the
        /// fallback instead of throwing.
        /// </summary>
        private static int GetOptionalInt(DataRow row, string columnName, int fallback)
        {
            if (!row.Table.Columns.Contains(columnName) || row[columnName] == DBNull.Value)
            {
                return fallback;
            }

            return int.TryParse(row[columnName]?.ToString(), out var value) ? value : fallback;
        }

        /// <summary>
        /// Parsing uses the current culture, so the decimal separator expected in text values
        /// depends on it.
        /// </summary>
        private static double GetOptionalDouble(DataRow row, string columnName, double fallback)
        {
            if (!row.Table.Columns.Contains(columnName) || row[columnName] == DBNull.Value)
            {
                return fallback;
            }

            return double.TryParse(row[columnName]?.ToString(), out var value) ? value : fallback;
        }

        /// <summary>
        /// Date cells are turned into text and parsed back under the current culture; when that
        /// round trip fails, the fallback is returned.
        /// </summary>
        private static DateTime GetOptionalDate(DataRow row, string columnName, DateTime fallback)
        {
            if (!row.Table.Columns.Contains(columnName) || row[columnName] == DBNull.Value)
            {
                return fallback;
            }

            return DateTime.TryParse(row[columnName]?.ToString(), out var value) ? value : fallback;
        }
    }
}

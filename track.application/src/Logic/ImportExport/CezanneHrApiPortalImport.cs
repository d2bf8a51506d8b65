/*
 * Imports employees from a remote HR REST API into the application's employee store. Connection
 * settings (token URL, people URL, client id and secret) are kept as one pipe-joined line in a
 * text file under a root folder, written by SaveSettingsLine and read back by
 * GetSavedSettingsLine. FetchPreviewAsync gets an OAuth2 client-credentials token, requests the
 * people list and flattens each element of the JSON "value" array into a five-column string table.
 * Commit then walks that table, updating matching employees or adding new ones, and writes one
 * audit entry. The column names are shared by BuildEmptyTable, FetchPreviewAsync and Commit, so
 * they must change together.
 */
using System.Data;
using Newtonsoft.Json.Linq;
using track.application.Interfaces;
using track.domain;
using track.domain.Entities;
using track.resources.Resources.Localization;

namespace track.application.Logic.ImportExport;

/// <summary>
/// Cezanne HR REST API: OAuth2 client_credentials, people list, upsert employees (portal import).
/// </summary>
public static class CezanneHrApiPortalImport
{
    /// <summary>
    /// Returns the first saved line if <c>{rootPath}/CezanneHR.txt</c> exists; otherwise <c>null</c>.
    /// </summary>
    public static string? GetSavedSettingsLine(string? rootPath)
    {
        // ResolveSettingsPath returns null for a null or blank root, so a missing root and a
        // missing file both give null.
        string? file = ResolveSettingsPath(rootPath);
        if (string.IsNullOrEmpty(file) || !File.Exists(file))
        {
            return null;
        }

        // Any read failure is swallowed and treated like an absent file; an empty file also gives
        // null.
        try
        {
            string[] lines = File.ReadAllLines(file);
            return lines.Length > 0 ? lines[0] : null;
        }
        catch
        {
            return null;
        }
    }

    public static void SaveSettingsLine(
        string? rootPath,
        string tokenUrl,
        string peopleUrl,
        string clientId,
        string clientSecret)
    {
        string? file = ResolveSettingsPath(rootPath);
        if (string.IsNullOrEmpty(file))
        {
            return;
        }

        try
        {
            // The field order is token URL, people URL, client id, secret, and readers of the
            // saved line depend on it.
            string line = string.Join("|", tokenUrl, peopleUrl, clientId, clientSecret);
            // WriteAllText replaces any earlier content; write failures are ignored, so the caller
            // gets no signal.
            File.WriteAllText(file, line, System.Text.Encoding.UTF8);
        }
        catch
        {
            // ignored
        }
    }

    /// <summary>
    /// On success it returns Ok true and the table. Token failure, a non-success people response
    /// and any exception, including JSON parse errors and cancellation, all return Ok false, the
    /// same message and a null table.
    /// </summary>
    public static async Task<(bool Ok, string? Error, DataTable? Table)> FetchPreviewAsync(
        string tokenUrl,
        string peopleUrl,
        string clientId,
        string clientSecret,
        CancellationToken cancellationToken = default)
    {
        // The table is built up front so that a response without a "value" array still returns an
        // empty table with the expected columns.
        DataTable table = BuildEmptyTable();
        try
        {
            string? token = await FetchAccessTokenAsync(tokenUrl, clientId, clientSecret, cancellationToken).ConfigureAwait(false);
            if (string.IsNullOrEmpty(token))
            {
                return (false, "Não foi possível obter um token válido!", null);
            }

            using HttpClient client = new() { Timeout = TimeSpan.FromMinutes(2) };
            using HttpRequestMessage request = new(HttpMethod.Get, peopleUrl);
            request.Headers.TryAddWithoutValidation("Authorization", "Bearer " + token);
            request.Headers.TryAddWithoutValidation("cache-control", "no-cache");

            using HttpResponseMessage response = await client.SendAsync(request, cancellationToken).ConfigureAwait(false);
            // The body is read before the status check but is not used when the status is not a
            // success.
            string json = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
            {
                return (false, "Não foi possível obter um token válido!", null);
            }

            JObject root = JObject.Parse(json);
            // A missing or non-array "value" counts as success with zero rows, not as an error.
            if (root["value"] is not JArray value)
            {
                return (true, null, table);
            }

            foreach (JToken item in value)
            {
                // Missing properties become empty strings, and values keep their JSON text;
                // conversion to numbers, flags and dates happens in Commit.
                string personCode = item["PersonCode"]?.ToString() ?? string.Empty;
                string fullName = item["FullName"]?.ToString() ?? string.Empty;
                string activeEmployee = item["ActiveEmployee"]?.ToString() ?? string.Empty;
                string gender = item["Gender"]?.ToString() ?? string.Empty;
                string dateOfBirth = item["DateOfBirth"]?.ToString() ?? string.Empty;

                table.Rows.Add(
                    personCode,
                    fullName,
                    activeEmployee,
                    gender,
                    dateOfBirth);
            }

            return (true, null, table);
        }
        catch (Exception)
        {
            return (false, "Não foi possível obter um token válido!", null);
        }
    }

    /// <summary>
    /// Returns how many employees were updated or added. Skipped rows and rows whose Update or Add
    /// returns false are not counted, and an empty table returns 0 before any audit is written.
    /// </summary>
    public static int Commit(ILogicContext logic, DataTable table)
    {
        if (table.Rows.Count == 0)
        {
            return 0;
        }

        // Any value other than false gives 1. It is applied only to newly added employees.
        int hoursPackage = logic.Parameters.ParametersDto.UseHourPackage != false ? 1 : 0;
        int countRecords = 0;

        foreach (DataRow row in table.Rows)
        {
            string number = row["PersonCode"]?.ToString()?.Trim() ?? string.Empty;
            string name = row["FullName"]?.ToString()?.Trim() ?? string.Empty;
            string activeEmployee = row["ActiveEmployee"]?.ToString()?.Trim() ?? string.Empty;
            string gender = row["Gender"]?.ToString()?.Trim() ?? string.Empty;
            string dateOfBirth = row["DateOfBirth"]?.ToString()?.Trim() ?? string.Empty;

            // Rows with a blank or non-integer code are skipped, for example "E123"; "0042" parses
            // to 42.
            if (string.IsNullOrEmpty(number) || !int.TryParse(number, out int numberInt))
            {
                continue;
            }

            // Only the exact text "1" enables the employee; "0", "" or any other text disables it.
            bool enable = activeEmployee == "1";
            // "Female" or "Feminino", in any letter case, maps to 1; everything else, including
            // empty, maps to 0.
            int genderNo = gender.Equals("Female", StringComparison.OrdinalIgnoreCase) || gender.Equals("Feminino", StringComparison.OrdinalIgnoreCase)
                ? 1
                : 0;

            // TryParse uses the current culture, and an empty or unparsable date falls back to
            // today minus 25 years.
            if (!DateTime.TryParse(dateOfBirth, out DateTime dateBirth))
            {
                dateBirth = DateTime.Now.AddYears(-25);
            }

            // Matches on the text code in RhEmployeeNumber first, then on the numeric Number,
            // ignoring rows with DeletedAt set. For "0042" it first looks for RhEmployeeNumber
            // "0042", then for Number 42.
            EmployeeDto? existing = logic.CrudService
                .GetByColumn<EmployeeDto>(number, "RhEmployeeNumber")
                ?.FirstOrDefault(e => !e.DeletedAt.HasValue)
                ?? logic.CrudService.GetByColumn<EmployeeDto>(numberInt, "Number")?.FirstOrDefault(e => !e.DeletedAt.HasValue);

            if (existing is not null)
            {
                existing.Name = name;
                existing.DateBirthDecrypt = dateBirth;
                existing.Enable = enable;
                existing.Gender = genderNo;
                // Storing the code here lets later imports match on the first lookup.
                existing.RhEmployeeNumber = number;
                existing.UpdatedAt = DateTime.Now;
                if (logic.CrudService.Update(existing))
                {
                    countRecords++;
                }

                continue;
            }

            // The device name is the first 10 characters of the name; an empty name falls back to
            // the number text.
            string deviceName = name.Length > 10 ? name.Substring(0, 10) : name;
            EmployeeDto newEmployee = new()
            {
                Number = numberInt,
                Name = name,
                Gender = genderNo,
                DateBirthDecrypt = dateBirth,
                JoinDateDecrypt = DateTime.Now,
                ExitDateDecrypt = new DateTime(2100, 12, 31),
                Enable = enable,
                RhEmployeeNumber = number,
                DeviceName = string.IsNullOrEmpty(deviceName) ? numberInt.ToString() : deviceName,
                HoursPackage = hoursPackage,
                IgnoreHolidays = logic.Parameters.ParametersDto.IgnoreHolidays,
                IgnoreExtraHours = logic.Parameters.ParametersDto.IgnoreExtraHours
            };

            if (logic.CrudService.Add(newEmployee))
            {
                // The vacation summary for the current year is computed only after Add succeeds,
                // using the new employee's id.
                logic.Core.CalcVacationsResume(newEmployee.IdEmployees.ToString(), DateTime.Now.Year);
                countRecords++;
            }
        }

        // One audit entry is written per non-empty commit, even if no record changed, and only
        // when a user is present in the context.
        if (logic.EmployeeDetails?.User != null)
        {
            string description = string.Format(Resx.ImportEmployeesIntegration, Resx.CezanneHRapi);
            logic.Core.addSystemAudit(
                AppIdentifiers.idSystemAuditTypeCreate,
                description,
                description,
                description,
                description,
                logic.EmployeeDetails.User.IdUsers,
                "Portal");
        }

        return countRecords;
    }

    /// <summary>
    /// All five columns hold strings, and their names are the keys that FetchPreviewAsync fills and
    /// Commit reads.
    /// </summary>
    private static DataTable BuildEmptyTable()
    {
        DataTable table = new();
        table.Columns.Add("PersonCode", typeof(string));
        table.Columns.Add("FullName", typeof(string));
        table.Columns.Add("ActiveEmployee", typeof(string));
        table.Columns.Add("Gender", typeof(string));
        table.Columns.Add("DateOfBirth", typeof(string));
        return table;
    }

    private static string? ResolveSettingsPath(string? rootPath)
    {
        if (rootPath is null)
        {
            return null;
        }

        string trimmed = rootPath.Trim();
        if (trimmed.Length == 0)
        {
            return null;
        }

        // Trailing slashes are trimmed before the fixed file name is appended, so " C:\data\ "
        // becomes "C:\data\CezanneHR.txt" on Windows.
        return Path.Combine(trimmed.TrimEnd('\\', '/'), "CezanneHR.txt");
    }

    private static async Task<string?> FetchAccessTokenAsync(
        string tokenUrl,
        string clientId,
        string clientSecret,
        CancellationToken cancellationToken)
    {
        using HttpClient client = new() { Timeout = TimeSpan.FromMinutes(2) };
        using HttpRequestMessage request = new(HttpMethod.Post, tokenUrl);
        request.Headers.TryAddWithoutValidation("cache-control", "no-cache");

        // The id and secret are escaped so that characters such as & or = in them cannot break the
        // form body.
        string body = "grant_type=client_credentials&client_id=" + Uri.EscapeDataString(clientId)
            + "&client_secret=" + Uri.EscapeDataString(clientSecret);
        request.Content = new StringContent(body, System.Text.Encoding.UTF8, "application/x-www-form-urlencoded");

        using HttpResponseMessage response = await client.SendAsync(request, cancellationToken).ConfigureAwait(false);
        string json = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
        // A non-success status gives null, and so does a response without access_token; a JSON
        // parse error throws to the caller, which catches it.
        if (!response.IsSuccessStatusCode)
        {
            return null;
        }

        JObject node = JObject.Parse(json);
        return node["access_token"]?.ToString();
    }
}

/*
 * Loads and saves the intercom connection settings as four name/value parameter rows through
 * ICrudService, one row per credential field. Both directions pass the server through
 * NormalizeServer, so a blank server is never read back or stored.
 */
using System;
using System.Linq;
using track.application.Interfaces;
using track.application.ViewModels.Parking;
using track.domain.Entities;

namespace track.application.Services.Parking
{
    public static class ParkIntercomSettings
    {
        public static ParkIntercomCredentials LoadCredentials(ICrudService crudService)
        {
            var credentials = new ParkIntercomCredentials();
            // Without a service, an empty credential object is returned rather than null.
            if (crudService == null)
                return credentials;

            credentials.AppId = ReadParameter(crudService, "ParkIntercomAppId");
            credentials.AppCode = ReadParameter(crudService, "ParkIntercomAppCode");
            credentials.Account = ReadParameter(crudService, "ParkIntercomAccount");
            var server = ReadParameter(crudService, "ParkIntercomServer");
            credentials.Server = NormalizeServer(server);
            return credentials;
        }

        public static bool SaveCredentials(ICrudService crudService, ParkIntercomCredentials credentials)
        {
            if (crudService == null || credentials == null)
                return false;

            // The empty-string substitutes below keep null fields from being written as null
            // values.
            var server = NormalizeServer(credentials.Server);

            // Stops at the first failed write; parameters written before it stay written.
            if (!UpsertParameter(crudService, "ParkIntercomAppId", credentials.AppId ?? string.Empty))
                return false;
            if (!UpsertParameter(crudService, "ParkIntercomAppCode", credentials.AppCode ?? string.Empty))
                return false;
            if (!UpsertParameter(crudService, "ParkIntercomAccount", credentials.Account ?? string.Empty))
                return false;
            if (!UpsertParameter(crudService, "ParkIntercomServer", server))
                return false;

            return true;
        }

        private static string NormalizeServer(string server)
        {
            // Blank input and one specific host name are both replaced by the default host;
            // anything else is kept, trimmed.
            if (string.IsNullOrWhiteSpace(server) ||
                string.Equals(server.Trim(), "norsos.lionking110.com", StringComparison.OrdinalIgnoreCase))
                return "r2sos.lionking110.com";

            return server.Trim();
        }

        private static string ReadParameter(ICrudService crudService, string name)
        {
            // Looks the row up by the Name column and uses the first match; a missing row or a
            // null value reads as an empty string.
            var row = crudService.GetByColumn<ParameterDto>(name, "Name").FirstOrDefault();
            return row?.Value ?? string.Empty;
        }

        private static bool UpsertParameter(ICrudService crudService, string name, string value)
        {
            var row = crudService.GetByColumn<ParameterDto>(name, "Name").FirstOrDefault();
            // A new row gets a fresh id and a local-time CreatedAt; only the server parameter gets
            // the default host as its DefaultValue.
            if (row == null)
            {
                return crudService.Add(new ParameterDto
                {
                    IdParameters = Guid.NewGuid(),
                    Name = name,
                    Value = value,
                    DefaultValue = name == "ParkIntercomServer" ? "r2sos.lionking110.com" : string.Empty,
                    CreatedAt = DateTime.Now
                });
            }

            // For an existing row, only Value and UpdatedAt change.
            row.Value = value;
            row.UpdatedAt = DateTime.Now;
            return crudService.Update(row);
        }
    }
}

/*
 * Seeds the portal demo once per day, and only for demo-enabled tenants. Ensure checks the tenant
 * flag and the stored seed date, then runs the catalog, window, module and statistics steps in
 * that order, and finally stores today's date. The helpers catch their own exceptions, so one
 * failing statement does not stop the run. They add each failure to the shared _failures counter,
 * which Ensure logs and returns.
 */
using System;
using System.Collections.Generic;
using track.application.Interfaces;
using track.domain;
using track.domain.Entities;
using track.domain.Enums;

namespace track.application.Demo
{
    /// <summary>
    /// Seeds demo data for portal tenants that have the demo enabled.
    ///
    /// Rows are added through the regular CrudService. A fixed GUID prefix per slot
    /// keeps the seed deterministic: masterdata is only inserted when missing, while
    /// the rolling rows (movements, absences, logs and similar) are cleared by prefix
    /// and written again for the last thirty days.
    /// </summary>
    public sealed partial class PortalDemoSeeder
    {
        private readonly ILogicContext _logic;
        /// <summary>
        /// Each Ensure call creates a fresh seeder, so this count starts at zero for every run.
        /// </summary>
        private int _failures;

        private PortalDemoSeeder(ILogicContext logic)
        {
            _logic = logic;
        }

        /// <summary>
        /// Runs the demo seed when the tenant is demo-enabled. A parameter row
        /// stores the day of the last seed, so later calls on the same day return
        /// without seeding unless forced.
        /// </summary>
        public static int Ensure(ILogicContext logic, bool force = false)
        {
            // A skipped run returns 0, the same value as a run with no failures.
            if (logic?.Parameters?.ParametersDto == null || !logic.Parameters.ParametersDto.PortalUseDemo)
                return 0;

            // The date string has no time part, so any two calls on the same local day produce
            // equal strings.
            string today = DateTime.Today.ToString("yyyy-MM-dd");
            // ReadWindowDate returns an empty string when the row is absent or the read throws, so
            // in both cases seeding proceeds.
            if (!force && string.Equals(ReadWindowDate(logic), today, StringComparison.Ordinal))
                return 0;

            PortalDemoSeeder seeder = new PortalDemoSeeder(logic);
            logic.Log.Info("Portal demo seed started.");
            seeder.SeedCatalog();
            seeder.SeedWindow();
            seeder.SeedModules();
            seeder.TryCalculateStatistics();
            // The date is stored even when steps failed, so a partly failed seed is not retried
            // that day unless forced.
            seeder.WriteWindowDate(today);
            logic.Log.Info("Portal demo seed finished with " + seeder._failures + " failed statements.");
            return seeder._failures;
        }

        public static string ReadWindowDate(ILogicContext logic)
        {
            try
            {
                // Several rows can match the name; only the first one is used.
                List<ParameterDto> parameters = logic.CrudService.GetByColumn<ParameterDto>(
                    "PortalDemoWindowDate", nameof(ParameterDto.Name));
                if (parameters == null || parameters.Count == 0)
                    return string.Empty;
                return parameters[0].Value ?? string.Empty;
            }
            catch (Exception ex)
            {
                logic.Log.Error("Portal demo could not read the window date.", ex);
                return string.Empty;
            }
        }

        private void WriteWindowDate(string today)
        {
            try
            {
                List<ParameterDto> existing = _logic.CrudService.GetByColumn<ParameterDto>(
                    "PortalDemoWindowDate", nameof(ParameterDto.Name));
                // An existing marker row is updated in place, and only when none exists is a new
                // row created.
                if (existing != null && existing.Count > 0)
                {
                    existing[0].Value = today;
                    _logic.CrudService.Update(existing[0]);
                    return;
                }

                // The marker gets a fixed id from WindowMarker slot 1, so its key is the same on
                // every insert. An insert failure is counted through Insert, while lookup or
                // update exceptions are only logged.
                Insert(new ParameterDto
                {
                    IdParameters = PortalDemoIds.Id(PortalDemoIds.WindowMarker, 1),
                    Name = "PortalDemoWindowDate",
                    Value = today,
                    DefaultValue = string.Empty
                });
            }
            catch (Exception ex)
            {
                _logic.Log.Error("Portal demo could not store the window date.", ex);
            }
        }

        private void InsertIfMissing<T>(Guid id, T entity) where T : class
        {
            try
            {
                // Existence is judged by id alone, so a row already present is left as it is, even
                // if the new entity differs.
                T current = _logic.CrudService.Get<T>(id);
                if (current != null)
                    return;
                Insert(entity);
            }
            catch (Exception ex)
            {
                _failures++;
                _logic.Log.Error("Portal demo failed while checking " + typeof(T).Name + " " + id + ".", ex);
            }
        }

        private void Insert<T>(T entity) where T : class
        {
            try
            {
                // Add returning false counts as a failure, just like an exception.
                if (!_logic.CrudService.Add(entity))
                {
                    _failures++;
                    _logic.Log.Error("Portal demo did not insert " + typeof(T).Name + ".", null);
                }
            }
            catch (Exception ex)
            {
                _failures++;
                _logic.Log.Error("Portal demo failed to insert " + typeof(T).Name + ".", ex);
            }
        }

        private void DeleteSlot(string table, string keyColumn, int slot)
        {
            // The key is cast to text and matched against the slot prefix, which removes every row
            // of that slot at once.
            string sql = "DELETE FROM [" + table + "] WHERE CAST([" + keyColumn + "] AS varchar(36)) LIKE '"
                         + PortalDemoIds.Prefix(slot) + "%'";
            try
            {
                _logic.ExecuteCustom(sql);
            }
            catch (Exception ex)
            {
                _failures++;
                _logic.Log.Error("Portal demo failed to clear " + table + ".", ex);
            }
        }

        private void TryCalculateStatistics()
        {
            try
            {
                // Employee details are loaded under the "Service" account only when none are
                // loaded yet, because the detail load and statistics run depend on them.
                if (_logic.EmployeeDetails == null)
                    _logic.LoadEmployeeDetails("Service", null, AppIdentifiers.idUsers, false);
                _logic.LoadDetails(false, null);
                // When Core is null, the statistics step is skipped without counting a failure.
                _logic.Core?.calcStatistics();
            }
            catch (Exception ex)
            {
                _failures++;
                _logic.Log.Error("Portal demo statistics calculation failed.", ex);
            }
        }
    }
}

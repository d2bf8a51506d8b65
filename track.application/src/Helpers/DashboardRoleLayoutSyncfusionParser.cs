/*
 * Reads the panel list serialized by the Syncfusion Dashboard Layout. It copies each entry's
 * position and size onto the existing role layout panel with the same id, changing those panels in
 * place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using track.application.ViewModels;

namespace track.application.Helpers
{
    /// <summary>
    /// Parses Syncfusion Dashboard Layout serialized JSON and applies geometry on top of role layout panels.
    /// </summary>
    public static class DashboardRoleLayoutSyncfusionParser
    {
        /// <summary>
        /// Accepts either col or column for the x position. Newtonsoft matches property names
        /// case-insensitively, so camelCase JSON binds here.
        /// </summary>
        private sealed class SyncfusionPanelDto
        {
            public string Id { get; set; }
            public int? Col { get; set; }
            public int? Column { get; set; }
            public int? Row { get; set; }
            public int? SizeX { get; set; }
            public int? SizeY { get; set; }
        }

        /// <summary>
        /// Returns false for blank or malformed JSON, an empty list, or when no entry matches a
        /// panel. Panels must have unique non-null ids, or ToDictionary throws.
        /// </summary>
        public static bool TryApplySerializedGeometry(string serializedJson, IList<DashboardRoleLayoutPanel> panels)
        {
            if (panels == null || string.IsNullOrWhiteSpace(serializedJson))
            {
                return false;
            }

            List<SyncfusionPanelDto> extracted;
            try
            {
                extracted = JsonConvert.DeserializeObject<List<SyncfusionPanelDto>>(serializedJson);
            }
            catch (JsonException)
            {
                return false;
            }

            if (extracted == null || extracted.Count == 0)
            {
                return false;
            }

            var byId = panels.ToDictionary(p => p.Id, StringComparer.Ordinal);
            var updated = false;

            foreach (var panel in extracted)
            {
                if (string.IsNullOrWhiteSpace(panel.Id) || !byId.TryGetValue(panel.Id, out var target))
                {
                    continue;
                }

                // Col is preferred over Column, and a missing value keeps the current position.
                // Sizes change only when the new value is positive.
                target.Column = panel.Col ?? panel.Column ?? target.Column;
                target.Row = panel.Row ?? target.Row;

                if (panel.SizeX.HasValue && panel.SizeX.Value > 0)
                {
                    target.SizeX = panel.SizeX.Value;
                }

                if (panel.SizeY.HasValue && panel.SizeY.Value > 0)
                {
                    target.SizeY = panel.SizeY.Value;
                }

                // Any matched entry counts as an update, even one with no geometry fields.
                updated = true;
            }

            return updated;
        }
    }
}

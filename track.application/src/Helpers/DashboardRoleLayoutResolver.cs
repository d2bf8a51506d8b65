/*
 * Converts role dashboard layouts between JSON and DashboardRoleLayoutDocument. It also reconciles
 * stored panels with the DashboardTimeCardCatalog built-ins and any dynamic card defaults.
 * ResolveVisiblePanels reduces a stored document to visible, allowed, unique panels with sizes
 * filled in for rendering. ResolveDefaults and FromDefaults supply the built-in layout instead.
 * MergeWithCatalog builds the full editable list in catalog order, keeping stored geometry and
 * visibility where present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using track.application.ViewModels;

namespace track.application.Helpers
{
    /// <summary>
    /// Pure resolution logic for role-level dashboard layouts (no DB state).
    /// Keeps persistence, defaults and visibility permissions predictable.
    /// </summary>
    public static class DashboardRoleLayoutResolver
    {
        /// <summary>
        /// Shared by Serialize and TryDeserialize, so stored JSON uses camelCase names, omits null
        /// properties and reads back with the same contract.
        /// </summary>
        private static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
            NullValueHandling = NullValueHandling.Ignore,
        };

        /// <summary>
        /// A null document is serialized as a new empty DashboardRoleLayoutDocument rather than the
        /// JSON null literal.
        /// </summary>
        public static string Serialize(DashboardRoleLayoutDocument document)
        {
            if (document == null)
            {
                document = new DashboardRoleLayoutDocument();
            }

            return JsonConvert.SerializeObject(document, JsonSettings);
        }

        /// <summary>
        /// Returns null for blank input or malformed JSON, so null means nothing usable was stored.
        /// Only JsonException is caught.
        /// </summary>
        public static DashboardRoleLayoutDocument TryDeserialize(string layoutJson)
        {
            if (string.IsNullOrWhiteSpace(layoutJson))
            {
                return null;
            }

            try
            {
                return JsonConvert.DeserializeObject<DashboardRoleLayoutDocument>(layoutJson, JsonSettings);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        /// <summary>
        /// Lists every catalog default first, then each dynamic default with a non-blank Id, all
        /// marked visible. Ids are not deduplicated here.
        /// </summary>
        public static DashboardRoleLayoutDocument FromDefaults(
            IReadOnlyList<DashboardTimeCardDefault> dynamicDefaults = null)
        {
            var panels = DashboardTimeCardCatalog.GetDefaults()
                .Select(d => ToPanel(d, visible: true))
                .ToList();

            if (dynamicDefaults != null)
            {
                foreach (var dynamicDefault in dynamicDefaults)
                {
                    if (dynamicDefault == null || string.IsNullOrWhiteSpace(dynamicDefault.Id))
                    {
                        continue;
                    }

                    panels.Add(ToPanel(dynamicDefault, visible: true));
                }
            }

            return new DashboardRoleLayoutDocument
            {
                Panels = panels,
            };
        }

        public static IReadOnlyList<DashboardResolvedPanel> ResolveVisiblePanels(
            DashboardRoleLayoutDocument document)
        {
            // Passes null as the active dynamic card set; DashboardTimeCardCatalog.IsAllowedCardId
            // then decides which ids are allowed.
            return ResolveVisiblePanels(document, null);
        }

        public static IReadOnlyList<DashboardResolvedPanel> ResolveVisiblePanels(
            DashboardRoleLayoutDocument document,
            HashSet<string> activeDynamicCardIds)
        {
            // Returns null, not an empty list, when there are no panels, and again at the end when
            // every panel was filtered out.
            if (document?.Panels == null || document.Panels.Count == 0)
            {
                return null;
            }

            var resolved = new List<DashboardResolvedPanel>();
            var seenIds = new HashSet<string>(StringComparer.Ordinal);

            foreach (var panel in document.Panels)
            {
                if (panel == null || !panel.Visible)
                {
                    continue;
                }

                // Blank, disallowed and repeated ids are skipped. seenIds compares ordinally, so
                // the first visible panel with an id wins, and ids that differ only by case are
                // both kept.
                if (string.IsNullOrWhiteSpace(panel.Id)
                    || !DashboardTimeCardCatalog.IsAllowedCardId(panel.Id, activeDynamicCardIds)
                    || !seenIds.Add(panel.Id))
                {
                    continue;
                }

                var defaults = DashboardTimeCardCatalog.FindDefault(panel.Id);
                // Sizes come from the stored value when positive, then the catalog default, then
                // fixed values. With no catalog entry, a panel stored with SizeX 0 and SizeY 0
                // resolves to 6 by 4, with MinSizeY 4.
                var minSizeY = defaults?.MinSizeY ?? 4;
                var sizeX = panel.SizeX > 0 ? panel.SizeX : defaults?.SizeX ?? 6;
                var sizeY = panel.SizeY > 0 ? panel.SizeY : defaults?.SizeY ?? minSizeY;

                // Negative column or row values are clamped to 0.
                resolved.Add(new DashboardResolvedPanel
                {
                    Id = panel.Id,
                    Column = Math.Max(0, panel.Column),
                    Row = Math.Max(0, panel.Row),
                    SizeX = sizeX,
                    SizeY = sizeY,
                    MinSizeY = minSizeY,
                });
            }

            return resolved.Count > 0 ? resolved : null;
        }

        /// <summary>
        /// Built-in defaults exposed when no role layout is stored (first render).
        /// </summary>
        public static IReadOnlyList<DashboardResolvedPanel> ResolveDefaults()
        {
            // Copies catalog defaults straight across, in catalog order, with no visibility or id
            // checks.
            return DashboardTimeCardCatalog.GetDefaults()
                .Select(d => new DashboardResolvedPanel
                {
                    Id = d.Id,
                    Column = d.Column,
                    Row = d.Row,
                    SizeX = d.SizeX,
                    SizeY = d.SizeY,
                    MinSizeY = d.MinSizeY,
                })
                .ToList();
        }

        public static List<DashboardRoleLayoutPanel> MergeWithCatalog(
            DashboardRoleLayoutDocument document,
            IReadOnlyList<DashboardTimeCardDefault> dynamicDefaults)
        {
            // Dynamic defaults with non-blank ids form the extra allowed set passed to
            // IsAllowedCardId.
            var allowedDynamicIds = new HashSet<string>(
                (dynamicDefaults ?? Array.Empty<DashboardTimeCardDefault>())
                    .Where(d => d != null && !string.IsNullOrWhiteSpace(d.Id))
                    .Select(d => d.Id),
                StringComparer.Ordinal);

            // Indexes stored panels by id, keeping the first of any duplicates. Panels whose ids
            // are not allowed are dropped and never reach the result.
            var byId = (document?.Panels ?? new List<DashboardRoleLayoutPanel>())
                .Where(p => p != null && DashboardTimeCardCatalog.IsAllowedCardId(p.Id, allowedDynamicIds))
                .GroupBy(p => p.Id, StringComparer.Ordinal)
                .ToDictionary(g => g.Key, g => g.First(), StringComparer.Ordinal);

            var merged = new List<DashboardRoleLayoutPanel>();
            // Result order follows the catalog and then the dynamic defaults, not the stored
            // order. Cards with no stored panel are added hidden.
            foreach (var defaults in DashboardTimeCardCatalog.GetDefaults())
            {
                merged.Add(MergePanel(byId, defaults, defaultVisibleWhenMissing: false));
            }

            if (dynamicDefaults != null)
            {
                foreach (var dynamic in dynamicDefaults)
                {
                    if (dynamic == null || string.IsNullOrWhiteSpace(dynamic.Id))
                    {
                        continue;
                    }

                    merged.Add(MergePanel(byId, dynamic, defaultVisibleWhenMissing: false));
                }
            }

            return merged;
        }

        /// <summary>
        /// A stored panel keeps its column, row and visibility exactly as stored, with no clamping.
        /// Non-positive sizes revert to the default's.
        /// </summary>
        private static DashboardRoleLayoutPanel MergePanel(
            IReadOnlyDictionary<string, DashboardRoleLayoutPanel> byId,
            DashboardTimeCardDefault defaults,
            bool defaultVisibleWhenMissing)
        {
            if (byId.TryGetValue(defaults.Id, out var existing))
            {
                return new DashboardRoleLayoutPanel
                {
                    Id = defaults.Id,
                    Column = existing.Column,
                    Row = existing.Row,
                    SizeX = existing.SizeX > 0 ? existing.SizeX : defaults.SizeX,
                    SizeY = existing.SizeY > 0 ? existing.SizeY : defaults.SizeY,
                    Visible = existing.Visible,
                };
            }

            return ToPanel(defaults, defaultVisibleWhenMissing);
        }

        private static DashboardRoleLayoutPanel ToPanel(DashboardTimeCardDefault defaults, bool visible)
        {
            return new DashboardRoleLayoutPanel
            {
                Id = defaults.Id,
                Column = defaults.Column,
                Row = defaults.Row,
                SizeX = defaults.SizeX,
                SizeY = defaults.SizeY,
                Visible = visible,
            };
        }
    }
}

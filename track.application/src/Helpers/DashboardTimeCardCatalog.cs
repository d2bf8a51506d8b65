/*
 * Defines the fixed set of time-dashboard card ids, with their default grid positions and sizes,
 * and the scheme for dynamic card ids, which are a fixed prefix plus a widget Guid. The static
 * list Defaults drives three things: the ordinal id set used for validation, the lookup in
 * FindDefault, and the starting row for dynamic cards. BuildDynamicCardDefaults places dynamic
 * cards two per row band below the last static card. IsAllowedCardId combines the static ids with
 * a caller-supplied set of active dynamic ids, and ToVisibility turns a list of visible ids into
 * one boolean flag per static card.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.ViewModels;

namespace track.application.Helpers
{
    /// <summary>
    /// Catálogo central dos cartões do dashboard de presenças: ids, widgets e posições iniciais por defeito.
    /// </summary>
    public static class DashboardTimeCardCatalog
    {
        public const string DashboardKeyTime = "time";

        public const string CardMovements = "movements";

        public const string CardMonthlyResume = "monthlyResume";

        public const string CardDateTime = "datetime";

        public const string CardWeeklyReport = "weeklyReport";

        public const string CardVacation = "vacation";

        public const string CardBirthdays = "birthdays";

        public const string CardStatistics = "statistics";

        public const string CardPerformance = "performanceIndicators";

        public const string CardAlerts = "alerts";

        public const string CardNews = "news";

        public const string CardMail = "mail";

        public const string CardCommunications = "communications";

        public const string CardDevices = "devices";

        public const string CardExceptions = "exceptions";

        public const string CardOccupationDevices = "occupationDevices";

        public const string CardAudit = "audit";

        public const string CardOccupationZones = "occupationZones";

        public const string CardContingents = "contingents";

        /// <summary>Altura mínima lógica dos cartões.</summary>
        public const int CardMinSizeY = 4;

        /// <summary>
        /// IsDynamicCardId, TryParseDynamicWidgetId and FindDefault compare against this prefix
        /// ordinally, so ids built with a different prefix would no longer count as dynamic.
        /// </summary>
        public const string DynamicCardIdPrefix = "dyn-";

        /// <summary>Largura predefinida de cartões dinâmicos: ocupa metade da grelha de 12 colunas.</summary>
        public const int DynamicCardSizeX = 6;

        /// <summary>Altura predefinida de cartões dinâmicos: 12 linhas lógicas.</summary>
        public const int DynamicCardSizeY = 12;

        /// <summary>
        /// Default layout on a 12-column grid, listed top to bottom with each band's widths summing
        /// to 12. For example, row 0 holds movements (columns 0-5), monthlyResume (6-9) and
        /// datetime (10-11), with vacation and weeklyReport filling below the last two down to row
        /// 16. The order also matters outside display, because BuildDynamicCardDefaults treats the
        /// final entry as the bottom edge.
        /// </summary>
        private static readonly IReadOnlyList<DashboardTimeCardDefault> Defaults = new List<DashboardTimeCardDefault>
        {
            new DashboardTimeCardDefault { Id = CardMovements, Column = 0, Row = 0, SizeX = 6, SizeY = 16, MinSizeY = CardMinSizeY },
            new DashboardTimeCardDefault { Id = CardMonthlyResume, Column = 6, Row = 0, SizeX = 4, SizeY = 9, MinSizeY = CardMinSizeY },
            new DashboardTimeCardDefault { Id = CardDateTime, Column = 10, Row = 0, SizeX = 2, SizeY = 4, MinSizeY = CardMinSizeY },
            new DashboardTimeCardDefault { Id = CardWeeklyReport, Column = 10, Row = 4, SizeX = 2, SizeY = 12, MinSizeY = CardMinSizeY },
            new DashboardTimeCardDefault { Id = CardVacation, Column = 6, Row = 9, SizeX = 4, SizeY = 7, MinSizeY = CardMinSizeY },
            new DashboardTimeCardDefault { Id = CardStatistics, Column = 0, Row = 16, SizeX = 6, SizeY = 11, MinSizeY = CardMinSizeY },
            new DashboardTimeCardDefault { Id = CardPerformance, Column = 6, Row = 16, SizeX = 4, SizeY = 11, MinSizeY = CardMinSizeY },
            new DashboardTimeCardDefault { Id = CardBirthdays, Column = 10, Row = 16, SizeX = 2, SizeY = 11, MinSizeY = CardMinSizeY },
            new DashboardTimeCardDefault { Id = CardNews, Column = 0, Row = 27, SizeX = 6, SizeY = 12, MinSizeY = CardMinSizeY },
            new DashboardTimeCardDefault { Id = CardAlerts, Column = 6, Row = 27, SizeX = 6, SizeY = 12, MinSizeY = CardMinSizeY },
            new DashboardTimeCardDefault { Id = CardCommunications, Column = 0, Row = 39, SizeX = 6, SizeY = 12, MinSizeY = CardMinSizeY },
            new DashboardTimeCardDefault { Id = CardMail, Column = 6, Row = 39, SizeX = 6, SizeY = 12, MinSizeY = CardMinSizeY },
            new DashboardTimeCardDefault { Id = CardExceptions, Column = 0, Row = 51, SizeX = 6, SizeY = 12, MinSizeY = CardMinSizeY },
            new DashboardTimeCardDefault { Id = CardDevices, Column = 6, Row = 51, SizeX = 6, SizeY = 12, MinSizeY = CardMinSizeY },
            new DashboardTimeCardDefault { Id = CardAudit, Column = 0, Row = 63, SizeX = 6, SizeY = 12, MinSizeY = CardMinSizeY },
            new DashboardTimeCardDefault { Id = CardOccupationDevices, Column = 6, Row = 63, SizeX = 6, SizeY = 12, MinSizeY = CardMinSizeY },
            new DashboardTimeCardDefault { Id = CardContingents, Column = 0, Row = 75, SizeX = 6, SizeY = 12, MinSizeY = CardMinSizeY },
            new DashboardTimeCardDefault { Id = CardOccupationZones, Column = 6, Row = 75, SizeX = 6, SizeY = 12, MinSizeY = CardMinSizeY }
        };

        /// <summary>
        /// C# runs static initialisers in textual order, so Defaults must stay declared above this
        /// set or it would be null here. The ordinal comparer makes ids case-sensitive, so
        /// "Movements" is not known.
        /// </summary>
        private static readonly HashSet<string> KnownIds = new HashSet<string>(
            Defaults.Select(d => d.Id),
            StringComparer.Ordinal);

        /// <summary>
        /// Returns the shared list and the same item instances on every call, not copies.
        /// </summary>
        public static IReadOnlyList<DashboardTimeCardDefault> GetDefaults()
        {
            return Defaults;
        }

        /// <summary>
        /// Case-sensitive check against the static ids only; a dynamic id from ToDynamicCardId
        /// returns false here.
        /// </summary>
        public static bool IsKnownCardId(string cardId)
        {
            return !string.IsNullOrWhiteSpace(cardId) && KnownIds.Contains(cardId);
        }

        /// <summary>
        /// The D format is the 36-character hyphenated Guid, so the id is 40 characters long and
        /// TryParseDynamicWidgetId turns it back into the same Guid.
        /// </summary>
        public static string ToDynamicCardId(Guid widgetId)
        {
            return DynamicCardIdPrefix + widgetId.ToString("D");
        }

        public static bool IsDynamicCardId(string cardId)
        {
            return !string.IsNullOrWhiteSpace(cardId)
                   && cardId.StartsWith(DynamicCardIdPrefix, StringComparison.Ordinal);
        }

        public static bool TryParseDynamicWidgetId(string cardId, out Guid widgetId)
        {
            widgetId = Guid.Empty;
            if (!IsDynamicCardId(cardId))
                return false;

            // Guid.TryParse accepts any standard Guid format after the prefix, not only the D
            // form. A suffix that parses to Guid.Empty still yields false.
            return Guid.TryParse(
                       cardId.Substring(DynamicCardIdPrefix.Length),
                       out widgetId)
                   && widgetId != Guid.Empty;
        }

        /// <summary>
        /// Static ids pass without the second argument. A dynamic id passes only if the caller's
        /// set contains it, using that set's own comparer, so a well-formed id for an inactive
        /// widget is refused. A null set refuses every non-static id.
        /// </summary>
        public static bool IsAllowedCardId(string cardId, HashSet<string> activeDynamicCardIds)
        {
            if (IsKnownCardId(cardId))
                return true;

            if (string.IsNullOrWhiteSpace(cardId) || activeDynamicCardIds == null)
                return false;

            return activeDynamicCardIds.Contains(cardId);
        }

        public static DashboardTimeCardDefault FindDefault(string cardId)
        {
            var known = Defaults.FirstOrDefault(d => string.Equals(d.Id, cardId, StringComparison.Ordinal));
            if (known != null)
                return known;

            if (IsDynamicCardId(cardId))
            {
                // Only the prefix is checked, so any prefixed id gets a fresh 6 by 12 card at
                // column 0, row 0. Stacking several dynamic cards below the static layout is done
                // by BuildDynamicCardDefaults instead.
                return new DashboardTimeCardDefault
                {
                    Id = cardId,
                    Column = 0,
                    Row = 0,
                    SizeX = DynamicCardSizeX,
                    SizeY = DynamicCardSizeY,
                    MinSizeY = CardMinSizeY
                };
            }

            // Unknown, null or blank ids end here, so callers must handle a null result.
            return null;
        }

        public static IReadOnlyList<DashboardTimeCardDefault> BuildDynamicCardDefaults(
            IReadOnlyList<string> orderedDynamicCardIds)
        {
            if (orderedDynamicCardIds == null || orderedDynamicCardIds.Count == 0)
                return Array.Empty<DashboardTimeCardDefault>();

            var staticItems = Defaults;
            // The start row is the bottom edge of the last static entry: occupationZones at row 75
            // with height 12 gives row 87.
            var lastStatic = staticItems[staticItems.Count - 1];
            var row = lastStatic.Row + lastStatic.SizeY;
            var result = new List<DashboardTimeCardDefault>(orderedDynamicCardIds.Count);
            for (var index = 0; index < orderedDynamicCardIds.Count; index++)
            {
                var id = orderedDynamicCardIds[index];
                if (string.IsNullOrWhiteSpace(id))
                    continue;

                // Cards pair up left and right: index 0 goes to column 0, row 87; index 1 to
                // column 6, row 87; index 2 to column 0, row 99. A blank id is skipped but its
                // index still counts, so its slot stays empty instead of the next card moving up.
                result.Add(new DashboardTimeCardDefault
                {
                    Id = id,
                    Column = (index % 2) * DynamicCardSizeX,
                    Row = row + (index / 2) * DynamicCardSizeY,
                    SizeX = DynamicCardSizeX,
                    SizeY = DynamicCardSizeY,
                    MinSizeY = CardMinSizeY
                });
            }

            return result;
        }

        public static DashboardTimeWidgetVisibility ToVisibility(
            IEnumerable<string> visibleCardIds)
        {
            // A null sequence counts as empty and blank ids are dropped. Matching is ordinal, so
            // case must match exactly, and dynamic ids set no flag.
            var set = new HashSet<string>(
                (visibleCardIds ?? Enumerable.Empty<string>()).Where(id => !string.IsNullOrWhiteSpace(id)),
                StringComparer.Ordinal);
            // Each flag is mapped by hand from set membership, so adding a card to Defaults does
            // not add a flag here.
            return new DashboardTimeWidgetVisibility
            {
                Movements = set.Contains(CardMovements),
                MonthlyResume = set.Contains(CardMonthlyResume),
                DateTime = set.Contains(CardDateTime),
                WeeklyReport = set.Contains(CardWeeklyReport),
                Vacation = set.Contains(CardVacation),
                Birthdays = set.Contains(CardBirthdays),
                Statistics = set.Contains(CardStatistics),
                PerformanceIndicators = set.Contains(CardPerformance),
                Alerts = set.Contains(CardAlerts),
                News = set.Contains(CardNews),
                Mail = set.Contains(CardMail),
                Communications = set.Contains(CardCommunications),
                Devices = set.Contains(CardDevices),
                Exceptions = set.Contains(CardExceptions),
                OccupationDevices = set.Contains(CardOccupationDevices),
                Audit = set.Contains(CardAudit),
                OccupationZones = set.Contains(CardOccupationZones),
                Contingents = set.Contains(CardContingents)
            };
        }
    }
}

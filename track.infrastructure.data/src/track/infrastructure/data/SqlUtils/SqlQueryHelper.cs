/*
 * Small string builders for hand-written SQL, each producing single-quoted values to place inside
 * an IN (...) list.
 */
using System;
using System.Collections;
using System.Linq;
using track.application.Helpers;
using track.domain;


namespace track.infrastructure.data.SqlUtils
{
	public static class SqlQueryHelper
	{
		public static string GetQuerySystemFault()
		{
			// Six system reason ids, quoted and comma-separated, in this fixed order.
			string sql = string.Format("'{0}', '{1}', '{2}', '{3}', '{4}', '{5}'",
				AppIdentifiers.idReasonsEarlyExit,
				AppIdentifiers.idReasonsFault,
				AppIdentifiers.idReasonsFaultFixedSchedule,
				AppIdentifiers.idReasonsHoursBalance,
				AppIdentifiers.idReasonsLate,
				AppIdentifiers.idReasonsMonthAbsence
			);

			return sql;
		}

		public static string CheckGuidStartAndEndChars(string listGuid)
		{
			// Only the two outer ends are quoted, so a','b becomes 'a','b'. An empty string is
			// returned unchanged, and a null argument throws at StartsWith.
			if (listGuid != "")
			{
				if (!listGuid.StartsWith("'"))
					listGuid = "'" + listGuid;
				if (!listGuid.EndsWith("'"))
					listGuid = listGuid + "'";
			}

			return listGuid;
		}

		public static string ConvertArrayListToString(ArrayList arrayList)
		{
			if (arrayList == null || arrayList.Count == 0) return string.Empty;
			// Each item is formatted with its ToString and wrapped in quotes, so two items x and y
			// give 'x', 'y'.
			string[] strTable = ((IEnumerable)arrayList).Cast<object>().Select(item => string.Format("'{0}'", item)).ToArray();
			return string.Join(", ", strTable);
		}


	}
}

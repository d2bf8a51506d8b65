// Stand-in for SQL Server: the T-SQL built-in functions that SQLite lacks (GETDATE, NEWID, CONVERT
// with styles, DATEADD/DATEDIFF/DATEPART, STUFF, CHARINDEX, FORMAT, ...), as SQLite functions.
using System.Collections.Concurrent;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

static class Functions
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    static readonly ConcurrentDictionary<string, SqlType> Types = new();

    static SqlType TypeOf(object decl)
    {
        string d = decl as string ?? "";
        return d.Length == 0 ? null : Types.GetOrAdd(d, x => SqlType.Parse(x));
    }

    static object N(object v) => v is DBNull ? null : v;

    public static void Register(SqliteConnection c, Session s)
    {
        // Runs f, keeping a SqlError for the session so that it reaches the client with its number.
        Func<object> Guard(Func<object> f) => () =>
        {
            try { return f() ?? DBNull.Value; }
            catch (SqlError e) { s.PendingError = e; throw; }
        };
        void F(string name, int args, Func<object[], object> f, bool deterministic = true)
        {
            c.CreateFunction<object, object>(name, null, (_, a) => Guard(() => f(a.Select(N).ToArray()))(), deterministic);
        }

        F("ss_getdate", 0, _ => DateTime.Now.ToString(Values.DateTimeFormat, Inv), false);
        F("ss_getutcdate", 0, _ => DateTime.UtcNow.ToString(Values.DateTimeFormat, Inv), false);
        F("ss_newid", 0, _ => Guid.NewGuid().ToString("D").ToUpperInvariant(), false);
        F("ss_convert", 4, a => Convert(s, a, false), false);
        F("ss_tryconvert", 4, a => Convert(s, a, true), false);
        F("ss_len", 1, a => a[0] == null ? null : (long)Text(a[0]).TrimEnd(' ').Length);
        // A value that is neither text nor bytes counts as 8 bytes here, where SQL Server gives
        // each type its own size, such as 4 for int and 1 for tinyint.
        F("ss_datalength", 2, a => a[0] switch
        {
            null => null,
            byte[] b => (long)b.Length,
            string t => (long)(((a[1] as string) ?? "").StartsWith("var") || (a[1] as string) == "char" ? t.Length : t.Length * 2),
            long => 8L,
            _ => 8L
        });
        F("ss_replace", 3, a => a[0] == null || a[1] == null || a[2] == null ? null :
            Text(a[1]).Length == 0 ? Text(a[0]) : Text(a[0]).Replace(Text(a[1]), Text(a[2]), StringComparison.OrdinalIgnoreCase));
        F("ss_substring", 3, a =>
        {
            if (a[0] == null || a[1] == null || a[2] == null) return null;
            string t = Text(a[0]);
            long start = Int(a[1]), len = Int(a[2]);
            if (len < 0) throw new SqlError(537, "Invalid length parameter passed to the LEFT or SUBSTRING function.");
            long end = start + len, from = Math.Max(start, 1);
            if (end <= from || from > t.Length) return "";
            return t.Substring((int)from - 1, (int)Math.Min(end - from, t.Length - from + 1));
        });
        F("ss_right", 2, a =>
        {
            if (a[0] == null || a[1] == null) return null;
            string t = Text(a[0]); long n = Int(a[1]);
            // A negative length gives an empty string here; SQL Server's RIGHT fails with error
            // 536.
            return n >= t.Length ? t : t.Substring(t.Length - (int)Math.Max(0, n));
        });
        F("ss_charindex", -1, a =>
        {
            if (a[0] == null || a[1] == null) return null;
            string find = Text(a[0]), t = Text(a[1]);
            int start = a.Length > 2 && a[2] != null ? (int)Math.Max(1, Int(a[2])) : 1;
            if (start > t.Length) return 0L;
            // An empty search string gives the start position here, 1 by default, where SQL
            // Server's CHARINDEX gives 0.
            return (long)(t.IndexOf(find, start - 1, StringComparison.OrdinalIgnoreCase) + 1);
        });
        F("ss_patindex", 2, a =>
        {
            if (a[0] == null || a[1] == null) return null;
            // Every leading and trailing % is dropped and the rest is sought anywhere, so
            // PATINDEX('abc%', 'xabc') gives 2 here but 0 in SQL Server, which anchors a pattern
            // that does not begin or end with %.
            var m = LikeRegex(Text(a[0]).Trim('%'), anchored: false).Match(Text(a[1]));
            return m.Success ? (long)(m.Index + 1) : 0L;
        });
        F("ss_like", 2, a => a[0] == null || a[1] == null ? null : LikeRegex(Text(a[1]), anchored: true).IsMatch(Text(a[0])) ? 1L : 0L);
        F("ss_stuff", 4, a =>
        {
            if (a[0] == null || a[1] == null || a[2] == null) return null;
            string t = Text(a[0]);
            long start = Int(a[1]), len = Int(a[2]);
            if (start < 1 || start > t.Length || len < 0) return null;
            int remove = (int)Math.Min(len, t.Length - start + 1);
            return t.Remove((int)start - 1, remove).Insert((int)start - 1, a[3] == null ? "" : Text(a[3]));
        });
        F("ss_concat_ws", -1, a => a[0] == null ? null : string.Join(Text(a[0]), a.Skip(1).Where(x => x != null).Select(Text)));
        F("ss_replicate", 2, a => a[0] == null || a[1] == null || Int(a[1]) < 0 ? null : string.Concat(Enumerable.Repeat(Text(a[0]), (int)Int(a[1]))));
        F("ss_reverse", 1, a => a[0] == null ? null : new string(Text(a[0]).Reverse().ToArray()));
        F("ss_str", -1, a =>
        {
            if (a[0] == null) return null;
            int len = a.Length > 1 ? (int)Int(a[1]) : 10, dec = a.Length > 2 ? (int)Int(a[2]) : 0;
            string t = Math.Round(Dbl(a[0]), dec, MidpointRounding.AwayFromZero).ToString("F" + dec, Inv);
            return t.Length > len ? new string('*', len) : t.PadLeft(len);
        });
        F("ss_round", -1, a =>
        {
            if (a[0] == null) return null;
            int digits = a.Length > 1 ? (int)Int(a[1]) : 0;
            bool truncate = a.Length > 2 && a[2] != null && Int(a[2]) != 0;
            if (a[0] is long l)
            {
                if (digits >= 0) return l;
                long p = (long)Math.Pow(10, -digits);
                return truncate ? l / p * p : (long)Math.Round((double)l / p, MidpointRounding.AwayFromZero) * p;
            }
            double d = Dbl(a[0]);
            if (digits >= 0)
            {
                decimal m = (decimal)d;
                return (double)(truncate ? Math.Truncate(m * (decimal)Math.Pow(10, digits)) / (decimal)Math.Pow(10, digits) : Math.Round(m, digits, MidpointRounding.AwayFromZero));
            }
            double q = Math.Pow(10, -digits);
            return truncate ? Math.Truncate(d / q) * q : Math.Round(d / q, MidpointRounding.AwayFromZero) * q;
        });
        F("ss_floor", 1, a => a[0] == null ? null : a[0] is long ? a[0] : Math.Floor(Dbl(a[0])));
        F("ss_ceiling", 1, a => a[0] == null ? null : a[0] is long ? a[0] : Math.Ceiling(Dbl(a[0])));
        F("ss_math", -1, a =>
        {
            string f = (string)a[0];
            if (f == "PI") return Math.PI;
            if (a[1] == null) return null;
            double x = Dbl(a[1]);
            // With an int base and a decimal exponent the result is a float here, POWER(2, 0.5)
            // about 1.414, where SQL Server returns 1 in the base's type; SQRT or LOG of a
            // negative number gives NaN instead of SQL Server's floating point error.
            return f switch
            {
                "POWER" => a[1] is long && a[2] is long ? (object)(long)Math.Pow(x, Dbl(a[2])) : Math.Pow(x, Dbl(a[2])),
                "SQRT" => Math.Sqrt(x),
                "EXP" => Math.Exp(x),
                "LOG" => a.Length > 2 ? Math.Log(x, Dbl(a[2])) : Math.Log(x),
                _ => Math.Log10(x)
            };
        });
        F("ss_div", 2, a =>
        {
            if (a[0] == null || a[1] == null) return null;
            if (a[1] is long l1 && l1 == 0 || a[1] is double d1 && d1 == 0)
                throw new SqlError(8134, "Divide by zero error encountered.");
            if (a[0] is long x && a[1] is long y) return x / y;
            return Dbl(a[0]) / Dbl(a[1]);
        });
        F("ss_add", 2, a =>
        {
            if (a[0] == null || a[1] == null) return null;
            // Text that parses as a decimal is added as a number, so '1.5' + 1 gives 2.5 here,
            // where SQL Server converts the text to int and fails with error 245.
            if (a[0] is string x && a[1] is string y) return x + y;
            if (a[0] is long p && a[1] is long q) return p + q;
            if (a[0] is string || a[1] is string)
            {
                object num = a[0] is string ? a[1] : a[0];
                string t = a[0] is string ? (string)a[0] : (string)a[1];
                if (num is long && long.TryParse(t.Trim(), NumberStyles.AllowLeadingSign, Inv, out var li)) return (long)num + li;
                if (double.TryParse(t.Trim(), NumberStyles.Float, Inv, out var dv)) return Dbl(num) + dv;
                throw new SqlError(245, $"Conversion failed when converting the varchar value '{t}' to data type int.");
            }
            return Dbl(a[0]) + Dbl(a[1]);
        });
        F("ss_datepart", 2, a => a[1] == null ? null : (object)(long)DatePart(Part(a[0]), Date(s, a[1])));
        F("ss_datename", 2, a =>
        {
            if (a[1] == null) return null;
            var d = Date(s, a[1]);
            return Part(a[0]) switch
            {
                "month" => d.ToString("MMMM", Inv),
                "weekday" => d.ToString("dddd", Inv),
                var p => DatePart(p, d).ToString(Inv)
            };
        });
        F("ss_datediff", 3, a => a[1] == null || a[2] == null ? null : (object)DateDiff(Part(a[0]), Date(s, a[1]), Date(s, a[2])));
        F("ss_dateadd", 3, a =>
        {
            if (a[1] == null || a[2] == null) return null;
            var d = Date(s, a[2]);
            long n = a[1] is double dn ? (long)Math.Truncate(dn) : Int(a[1]);
            d = Part(a[0]) switch
            {
                "year" => d.AddYears((int)n),
                "quarter" => d.AddMonths((int)n * 3),
                "month" => d.AddMonths((int)n),
                "week" => d.AddDays(n * 7),
                "day" or "dayofyear" or "weekday" => d.AddDays(n),
                "hour" => d.AddHours(n),
                "minute" => d.AddMinutes(n),
                "second" => d.AddSeconds(n),
                "millisecond" => d.AddMilliseconds(n),
                var p => throw new SqlError(9810, $"The datepart {p} is not supported by date function dateadd.")
            };
            return Store(d);
        });
        F("ss_datesub", 2, a => a[0] == null || a[1] == null ? null : Store(new DateTime(1900, 1, 1) + (Date(s, a[0]) - Date(s, a[1]))));
        F("ss_datesum", 2, a => a[0] == null || a[1] == null ? null : Store(Date(s, a[0]) + (Date(s, a[1]) - new DateTime(1900, 1, 1))));
        F("ss_eomonth", -1, a =>
        {
            if (a[0] == null) return null;
            var d = Date(s, a[0]).Date;
            if (a.Length > 1 && a[1] != null) d = d.AddMonths((int)Int(a[1]));
            return Store(new DateTime(d.Year, d.Month, DateTime.DaysInMonth(d.Year, d.Month)));
        });
        F("ss_datefromparts", -1, a =>
        {
            if (a.Any(x => x == null)) return null;
            var v = a.Select(Int).ToArray();
            return Store(new DateTime((int)v[0], (int)v[1], (int)v[2], v.Length > 3 ? (int)v[3] : 0, v.Length > 4 ? (int)v[4] : 0,
                v.Length > 5 ? (int)v[5] : 0, v.Length > 6 ? (int)v[6] : 0));
        });
        // A format string that .NET rejects throws a FormatException rather than a SqlError, where
        // SQL Server's FORMAT returns null for an invalid format.
        F("ss_format", 4, a =>
        {
            if (a[0] == null || a[1] == null) return null;
            var culture = a[2] == null ? CultureInfo.GetCultureInfo("en-US") : CultureInfo.GetCultureInfo(Text(a[2]));
            var source = TypeOf(a[3]);
            string fmt = Text(a[1]);
            if (source?.IsDateLike == true || source?.Kind == Kind.Time || source == null && a[0] is string)
            {
                var d = Date(s, a[0]);
                return source?.Kind == Kind.Time ? d.TimeOfDay.ToString(fmt, culture) : d.ToString(fmt, culture);
            }
            return a[0] is long l ? l.ToString(fmt, culture) : ((decimal)Dbl(a[0])).ToString(fmt, culture);
        });
        // A lone sign or currency symbol gives 0 here; SQL Server's ISNUMERIC gives 1 for '$', '+'
        // and '-'.
        F("ss_isnumeric", 1, a => a[0] is long or double ? 1L :
            a[0] is string t && double.TryParse(t.Trim(), NumberStyles.Float | NumberStyles.AllowThousands | NumberStyles.AllowCurrencySymbol, Inv, out _) ? 1L : 0L);
        F("ss_isdate", 1, a =>
        {
            if (a[0] is not string t) return 0L;
            try { Values.ToDateTime(t, s.DateFormat, SqlType.DateTime); return 1L; } catch (SqlError) { return 0L; }
        });
        F("ss_objectid", -1, a => a[0] == null ? null : s.ObjectId(Text(a[0])), false);
        F("ss_isidentity", 2, a => s.IsIdentity(Text(a[0]), Text(a[1])) ? 1L : 0L, false);
        F("ss_typeid", 1, a => (long)(TypeOf(a[0])?.SystemTypeId ?? 0));
        F("ss_xml", 1, a => a[0] == null ? null : Text(a[0]).Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\r", "&#x0D;"));
    }

    static string Store(DateTime d) => d.ToString(Values.DateTimeFormat, Inv);
    static string Text(object v) => v is string t ? t : Values.ToText(v, 0);
    static long Int(object v) => v switch { long l => l, double d => (long)d, _ => Values.ToInteger(v, SqlType.Int) };
    static double Dbl(object v) => Values.ToDouble(v, SqlType.Float);
    static DateTime Date(Session s, object v) => Values.ToDateTime(v, s.DateFormat, SqlType.DateTime);

    static object Convert(Session s, object[] a, bool tryOnly)
    {
        try
        {
            object value = a[0];
            if (value == null) return null;
            var target = TypeOf(a[1]);
            int style = a[2] == null ? 0 : (int)Int(a[2]);
            var source = TypeOf(a[3]);
            if (target.Kind == Kind.String)
            {
                string text;
                if (source != null && (source.IsDateLike || source.Kind == Kind.Time))
                    text = Values.FormatDate(Values.ToDateTime(value, "ymd", source), style, source);
                else if (source?.Kind is Kind.Decimal or Kind.Money && value is not string)
                    text = Math.Round((decimal)Dbl(value), source.Scale, MidpointRounding.AwayFromZero).ToString("F" + (source.Kind == Kind.Money ? 2 : source.Scale), Inv);
                else if (source?.Kind is Kind.Float or Kind.Real && value is not string)
                    text = Dbl(value).ToString("G6", Inv);
                else
                    text = Text(value);
                if (target.Length > 0 && text.Length > target.Length)
                {
                    if (source != null && source.IsNumeric && target.Length < text.Length)
                        return "*";
                    text = text.Substring(0, target.Length);
                }
                return text;
            }
            if ((target.IsDateLike || target.Kind == Kind.Time) && value is string str && style is 103 or 3 or 104 or 105 or 101 or 1 or 110)
            {
                string order = style is 101 or 1 or 110 ? "mdy" : "dmy";
                return Values.Coerce(Values.ToDateTime(str, order, target), target);
            }
            if (target.Kind == Kind.Bit && value is string b && b.Trim().Length == 0) return 0L;
            return Values.Coerce(value, target, style, s.DateFormat);
        }
        catch (SqlError) when (tryOnly)
        {
            return null;
        }
    }

    static string Part(object p) => ((string)p).ToLowerInvariant() switch
    {
        "yy" or "yyyy" or "year" => "year",
        "qq" or "q" or "quarter" => "quarter",
        "mm" or "m" or "month" => "month",
        "dy" or "y" or "dayofyear" => "dayofyear",
        "dd" or "d" or "day" => "day",
        "wk" or "ww" or "week" => "week",
        "dw" or "w" or "weekday" => "weekday",
        "hh" or "hour" => "hour",
        "mi" or "n" or "minute" => "minute",
        "ss" or "s" or "second" => "second",
        "ms" or "millisecond" => "millisecond",
        "isowk" or "isoww" or "iso_week" => "iso_week",
        var x => x
    };

    /// <summary>
    /// week and weekday count from Sunday as under SET DATEFIRST 7 whatever the session's setting,
    /// while SQL Server follows DATEFIRST for both; microsecond and nanosecond, which SQL Server
    /// accepts, fail here with 9810.
    /// </summary>
    static int DatePart(string part, DateTime d) => part switch
    {
        "year" => d.Year,
        "quarter" => (d.Month - 1) / 3 + 1,
        "month" => d.Month,
        "dayofyear" => d.DayOfYear,
        "day" => d.Day,
        "week" => (d.DayOfYear + (int)new DateTime(d.Year, 1, 1).DayOfWeek - 1) / 7 + 1,
        "weekday" => (int)d.DayOfWeek + 1,
        "hour" => d.Hour,
        "minute" => d.Minute,
        "second" => d.Second,
        "millisecond" => d.Millisecond,
        "iso_week" => ISOWeek.GetWeekOfYear(d),
        _ => throw new SqlError(9810, $"The datepart {part} is not supported by date function datepart.")
    };

    /// <summary>DATEDIFF counts the boundaries crossed between the two dates.</summary>
    static long DateDiff(string part, DateTime a, DateTime b)
    {
        static long Floor(DateTime d, long unit) => d.Ticks / unit;
        // The count is 64-bit, so a span beyond int, such as milliseconds over about 25 days
        // (2,147,483,647 ms), is returned here, where SQL Server's DATEDIFF fails with error 535.
        return part switch
        {
            "year" => b.Year - a.Year,
            "quarter" => (b.Year * 4 + (b.Month - 1) / 3) - (a.Year * 4 + (a.Month - 1) / 3),
            "month" => (b.Year * 12 + b.Month) - (a.Year * 12 + a.Month),
            "day" or "dayofyear" or "weekday" => (long)(b.Date - a.Date).TotalDays,
            "week" => ((long)(b.Date.AddDays(-(int)b.DayOfWeek) - a.Date.AddDays(-(int)a.DayOfWeek)).TotalDays) / 7,
            "hour" => Floor(b, TimeSpan.TicksPerHour) - Floor(a, TimeSpan.TicksPerHour),
            "minute" => Floor(b, TimeSpan.TicksPerMinute) - Floor(a, TimeSpan.TicksPerMinute),
            "second" => Floor(b, TimeSpan.TicksPerSecond) - Floor(a, TimeSpan.TicksPerSecond),
            "millisecond" => Floor(b, TimeSpan.TicksPerMillisecond) - Floor(a, TimeSpan.TicksPerMillisecond),
            _ => throw new SqlError(9810, $"The datepart {part} is not supported by date function datediff.")
        };
    }

    /// <summary>A LIKE pattern with SQL Server's [..] classes as a case-insensitive regular expression.</summary>
    static Regex LikeRegex(string pattern, bool anchored)
    {
        var sb = new StringBuilder(anchored ? "^" : "");
        for (int i = 0; i < pattern.Length; i++)
        {
            char ch = pattern[i];
            if (ch == '%') sb.Append(".*");
            else if (ch == '_') sb.Append('.');
            else if (ch == '[')
            {
                int end = pattern.IndexOf(']', i + 1);
                if (end < 0) { sb.Append("\\["); continue; }
                string cls = pattern.Substring(i + 1, end - i - 1);
                sb.Append('[').Append(cls.StartsWith("^") ? "^" + Regex.Escape(cls.Substring(1)).Replace("\\-", "-") : Regex.Escape(cls).Replace("\\-", "-")).Append(']');
                i = end;
            }
            else sb.Append(Regex.Escape(ch.ToString()));
        }
        if (anchored) sb.Append('$');
        return new Regex(sb.ToString(), RegexOptions.IgnoreCase | RegexOptions.Singleline);
    }
}

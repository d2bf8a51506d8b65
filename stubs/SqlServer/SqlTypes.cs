// Stand-in for SQL Server: the SQL Server data types, how their values are kept in SQLite
// (bit as 0/1, uniqueidentifier as upper-case text, date and time types as ISO text) and how
// they are turned back into the CLR values SQL Server's client gets.
using System.Globalization;
using System.Text;

namespace SqlServerStandIn;

/// <summary>A SQL Server error: reaches the client as an ERROR token, so as a SqlException.</summary>
public class SqlError : Exception
{
    public int Number { get; }
    public byte Class { get; }
    public byte State { get; }

    public SqlError(int number, string message, byte severity = 16, byte state = 1) : base(message)
    {
        Number = number;
        Class = severity;
        State = state;
    }
}

public enum Kind
{
    Null, Bit, TinyInt, SmallInt, Int, BigInt, Decimal, Money, Float, Real,
    String, Binary, Guid, DateTime, Date, DateTime2, Time, DateTimeOffset
}

/// <summary>A SQL Server type as a column, variable, parameter or expression has it.</summary>
public sealed class SqlType
{
    public Kind Kind { get; }
    public string Name { get; }
    public int Length { get; }        // characters or bytes; -1 = max
    public byte Precision { get; }
    public byte Scale { get; }

    public SqlType(Kind kind, string name, int length = 0, byte precision = 0, byte scale = 0)
    {
        Kind = kind; Name = name; Length = length; Precision = precision; Scale = scale;
    }

    public static readonly SqlType Null = new(Kind.Null, "null");
    public static readonly SqlType Bit = new(Kind.Bit, "bit");
    public static readonly SqlType Int = new(Kind.Int, "int");
    public static readonly SqlType BigInt = new(Kind.BigInt, "bigint");
    public static readonly SqlType Float = new(Kind.Float, "float");
    public static readonly SqlType NVarChar = new(Kind.String, "nvarchar", 4000);
    public static readonly SqlType NVarCharMax = new(Kind.String, "nvarchar", -1);
    public static readonly SqlType VarBinaryMax = new(Kind.Binary, "varbinary", -1);
    public static readonly SqlType Guid = new(Kind.Guid, "uniqueidentifier");
    public static readonly SqlType DateTime = new(Kind.DateTime, "datetime");
    public static readonly SqlType Date = new(Kind.Date, "date");
    public static readonly SqlType Decimal = new(Kind.Decimal, "decimal", 0, 38, 6);

    public bool IsString => Kind == Kind.String;
    public bool IsDateLike => Kind is Kind.DateTime or Kind.Date or Kind.DateTime2 or Kind.DateTimeOffset;
    public bool IsInteger => Kind is Kind.TinyInt or Kind.SmallInt or Kind.Int or Kind.BigInt or Kind.Bit;
    public bool IsNumeric => IsInteger || Kind is Kind.Decimal or Kind.Money or Kind.Float or Kind.Real;

    /// <summary>The SQLite column declaration for this type (kept as written, so it reads back).</summary>
    public string Declaration =>
        Length == -1 ? $"{Name}(max)" :
        Kind == Kind.String && Length > 0 || Kind == Kind.Binary && Length > 0 ? $"{Name}({Length})" :
        Kind == Kind.Decimal && Name != "money" ? $"{Name}({Precision},{Scale})" : Name;

    public override string ToString() => Declaration;

    /// <summary>The type's system_type_id in sys.columns (0 for a type not listed).</summary>
    public int SystemTypeId => Name switch
    {
        "image" => 34, "text" => 35, "uniqueidentifier" => 36, "date" => 40, "time" => 41, "datetime2" => 42, "datetimeoffset" => 43,
        "tinyint" => 48, "smallint" => 52, "int" => 56, "smalldatetime" => 58, "real" => 59, "money" => 60, "datetime" => 61, "float" => 62,
        "ntext" => 99, "bit" => 104, "decimal" => 106, "numeric" => 108, "smallmoney" => 122, "bigint" => 127, "varbinary" => 165,
        "varchar" => 167, "binary" => 173, "char" => 175, "nvarchar" => 231, "nchar" => 239, "xml" => 241, _ => 0
    };

    /// <summary>Reads a declared type such as "nvarchar(50)", "decimal(18, 2)" or "uniqueidentifier".</summary>
    public static SqlType Parse(string declared)
    {
        if (string.IsNullOrWhiteSpace(declared)) return null;
        string text = declared.Trim().ToLowerInvariant().Replace("[", "").Replace("]", "");
        string name = text, args = null;
        int open = text.IndexOf('(');
        if (open >= 0)
        {
            name = text.Substring(0, open).Trim();
            args = text.Substring(open + 1).TrimEnd(')', ' ');
        }
        if (name.Contains(' ')) name = name.Split(' ')[0];
        int a0 = 0, a1 = 0;
        bool max = false;
        if (args != null)
        {
            var parts = args.Split(',');
            max = parts[0].Trim() == "max";
            if (!max) int.TryParse(parts[0].Trim(), out a0);
            if (parts.Length > 1) int.TryParse(parts[1].Trim(), out a1);
        }
        int len = max ? -1 : a0;
        return name switch
        {
            "bit" => Bit,
            "tinyint" => new SqlType(Kind.TinyInt, "tinyint"),
            "smallint" => new SqlType(Kind.SmallInt, "smallint"),
            "int" or "integer" => Int,
            "bigint" => BigInt,
            "decimal" or "numeric" or "dec" => new SqlType(Kind.Decimal, name == "numeric" ? "numeric" : "decimal", 0,
                (byte)(args == null ? 18 : a0), (byte)a1),
            "money" => new SqlType(Kind.Money, "money", 0, 19, 4),
            "smallmoney" => new SqlType(Kind.Money, "smallmoney", 0, 10, 4),
            "float" => args != null && a0 > 0 && a0 <= 24 ? new SqlType(Kind.Real, "real") : Float,
            "real" => new SqlType(Kind.Real, "real"),
            "double" => Float,
            "char" or "varchar" or "nchar" or "nvarchar" or "sysname" =>
                new SqlType(Kind.String, name == "sysname" ? "nvarchar" : name, name == "sysname" ? 128 : args == null ? (name.StartsWith("var") || name.StartsWith("nvar") ? 30 : 1) : len),
            "text" or "ntext" or "xml" => new SqlType(Kind.String, name, -1),
            "binary" or "varbinary" => new SqlType(Kind.Binary, name, args == null ? 30 : len),
            "image" or "timestamp" or "rowversion" => new SqlType(Kind.Binary, name, name == "image" ? -1 : 8),
            "uniqueidentifier" => Guid,
            "datetime" => DateTime,
            "smalldatetime" => new SqlType(Kind.DateTime, "smalldatetime"),
            "date" => Date,
            "datetime2" => new SqlType(Kind.DateTime2, "datetime2", 0, 0, (byte)(args == null ? 7 : a0)),
            "datetimeoffset" => new SqlType(Kind.DateTimeOffset, "datetimeoffset", 0, 0, (byte)(args == null ? 7 : a0)),
            "time" => new SqlType(Kind.Time, "time", 0, 0, (byte)(args == null ? 7 : a0)),
            "sql_variant" => NVarCharMax,
            _ => null
        };
    }

    /// <summary>The type of an expression combining two (SQL Server's data type precedence, simplified).</summary>
    public static SqlType Higher(SqlType a, SqlType b)
    {
        if (a == null || a.Kind == Kind.Null) return b ?? a;
        if (b == null || b.Kind == Kind.Null) return a;
        int Rank(SqlType t) => t.Kind switch
        {
            Kind.DateTimeOffset => 20, Kind.DateTime2 => 19, Kind.DateTime => 18, Kind.Date => 17, Kind.Time => 16,
            Kind.Float => 15, Kind.Real => 14, Kind.Decimal => 13, Kind.Money => 12, Kind.BigInt => 11,
            Kind.Int => 10, Kind.SmallInt => 9, Kind.TinyInt => 8, Kind.Bit => 7, Kind.Guid => 5,
            Kind.String => 3, Kind.Binary => 1, _ => 0
        };
        if (a.IsString && b.IsString)
            return a.Length == -1 || b.Length == -1 ? a.Length == -1 ? a : b : a.Length >= b.Length ? a : b;
        return Rank(a) >= Rank(b) ? a : b;
    }
}

/// <summary>Conversions between client values, SQLite storage and SQL Server's rules.</summary>
public static class Values
{
    /// <summary>
    /// Every date and time kind is stored to milliseconds. SQL Server keeps up to 100 ns for
    /// datetime2, time and datetimeoffset, and rounds datetime to .000, .003 or .007 steps; neither
    /// happens here.
    /// </summary>
    public const string DateTimeFormat = "yyyy-MM-dd HH:mm:ss.fff";
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    /// <summary>A client (CLR) value as SQLite keeps it.</summary>
    public static object ToStorage(object value) => value switch
    {
        null or DBNull => null,
        bool b => b ? 1L : 0L,
        Guid g => g.ToString("D").ToUpperInvariant(),
        DateTime d => d.ToString(DateTimeFormat, Inv),
        DateTimeOffset o => o.DateTime.ToString(DateTimeFormat, Inv),
        TimeSpan t => FormatTime(t),
        decimal m => (double)m,
        float f => (double)f,
        byte or short or int or sbyte or ushort or uint => Convert.ToInt64(value),
        _ => value
    };

    /// <summary>A value converted to a type and kept as SQLite keeps that type (CAST, INSERT into a typed column).</summary>
    public static object Coerce(object value, SqlType type, int dateStyle = 0, string dateFormat = "ymd")
    {
        if (value == null || value is DBNull) return null;
        switch (type.Kind)
        {
            case Kind.Bit:
                return ToBit(value) ? 1L : 0L;
            case Kind.TinyInt: case Kind.SmallInt: case Kind.Int: case Kind.BigInt:
                return ToInteger(value, type);
            case Kind.Decimal: case Kind.Money:
                {
                    var d = ToDecimal(value, type);
                    // The decimal is stored as a double, so a value with more than about 15 to 17
                    // significant digits loses precision here, while SQL Server keeps decimal
                    // exact up to 38 digits.
                    return (double)Math.Round(d, type.Scale, MidpointRounding.AwayFromZero);
                }
            case Kind.Float: case Kind.Real:
                return ToDouble(value, type);
            case Kind.Guid:
                return ToGuid(value).ToString("D").ToUpperInvariant();
            case Kind.DateTime: case Kind.DateTime2: case Kind.DateTimeOffset:
                return ToDateTime(value, dateFormat, type).ToString(DateTimeFormat, Inv);
            case Kind.Date:
                return ToDateTime(value, dateFormat, type).Date.ToString(DateTimeFormat, Inv);
            case Kind.Time:
                return FormatTime(ToDateTime(value, dateFormat, type).TimeOfDay);
            case Kind.String:
                {
                    string s = ToText(value, dateStyle);
                    // Over-long text is cut silently, as CAST does in SQL Server; SQL Server's
                    // INSERT into a shorter column raises a truncation error instead, under its
                    // default ANSI_WARNINGS setting.
                    if (type.Length > 0 && s.Length > type.Length) s = s.Substring(0, type.Length);
                    return s;
                }
            case Kind.Binary:
                // A number becomes 8 bytes from BitConverter in machine byte order, whereas SQL
                // Server gives big-endian bytes sized by the source type, for example 4 for int.
                return value is byte[] ? value : value is string str ? Encoding.Unicode.GetBytes(str) : BitConverter.GetBytes(Convert.ToInt64(value));
            default:
                return value;
        }
    }

    /// <summary>A stored value as the CLR value SQL Server's client reads for that type.</summary>
    public static object ToClr(object value, SqlType type)
    {
        if (value == null || value is DBNull) return null;
        switch (type.Kind)
        {
            case Kind.Bit: return ToBit(value);
            // These narrowing casts run unchecked and no range check comes first, so 300 read as
            // tinyint wraps to 44; SQL Server raises an arithmetic overflow error instead.
            case Kind.TinyInt: return (byte)ToInteger(value, type);
            case Kind.SmallInt: return (short)ToInteger(value, type);
            case Kind.Int: return (int)ToInteger(value, type);
            case Kind.BigInt: return ToInteger(value, type);
            case Kind.Decimal: case Kind.Money:
                return Math.Round(ToDecimal(value, type), type.Scale, MidpointRounding.AwayFromZero);
            case Kind.Float: return ToDouble(value, type);
            case Kind.Real: return (float)ToDouble(value, type);
            case Kind.Guid: return ToGuid(value);
            // A datetimeoffset comes back as a DateTime with no offset, and ToStorage also drops
            // the offset; SQL Server's client returns a DateTimeOffset for this type.
            case Kind.DateTime: case Kind.DateTime2: case Kind.DateTimeOffset: return ToDateTime(value, "ymd", type);
            case Kind.Date: return ToDateTime(value, "ymd", type).Date;
            case Kind.Time: return ToDateTime(value, "ymd", type).TimeOfDay;
            case Kind.Binary: return value is byte[] b ? b : value is string s ? Encoding.Unicode.GetBytes(s) : BitConverter.GetBytes(Convert.ToInt64(value));
            default: return ToText(value, 0);
        }
    }

    /// <summary>The type a stored value has when nothing declares one.</summary>
    public static SqlType TypeOfValue(object value) => value switch
    {
        long l => l is >= int.MinValue and <= int.MaxValue ? SqlType.Int : SqlType.BigInt,
        double => SqlType.Float,
        byte[] => SqlType.VarBinaryMax,
        string => SqlType.NVarChar,
        _ => SqlType.Null
    };

    static SqlError ConversionError(object value, SqlType type) =>
        new(245, $"Conversion failed when converting the {(value is string ? "nvarchar" : "")} value '{ToText(value, 0)}' to data type {type.Name}.".Replace("the  value", "the value"));

    public static bool ToBit(object value)
    {
        switch (value)
        {
            case long l: return l != 0;
            case double d: return d != 0;
            case bool b: return b;
            case string s:
                s = s.Trim();
                if (s.Equals("true", StringComparison.OrdinalIgnoreCase)) return true;
                if (s.Equals("false", StringComparison.OrdinalIgnoreCase)) return false;
                if (double.TryParse(s, NumberStyles.Float, Inv, out var n)) return n != 0;
                throw new SqlError(245, $"Conversion failed when converting the nvarchar value '{s}' to data type bit.");
            default: return Convert.ToInt64(value) != 0;
        }
    }

    public static long ToInteger(object value, SqlType type)
    {
        switch (value)
        {
            case long l: return l;
            case double d: return (long)Math.Truncate(d);
            case bool b: return b ? 1 : 0;
            case string s:
                s = s.Trim();
                if (s.Length == 0) return 0;
                if (long.TryParse(s, NumberStyles.AllowLeadingSign, Inv, out var r)) return r;
                throw new SqlError(245, $"Conversion failed when converting the nvarchar value '{s}' to data type {type.Name}.");
            default: throw ConversionError(value, type);
        }
    }

    public static decimal ToDecimal(object value, SqlType type)
    {
        switch (value)
        {
            case long l: return l;
            case double d: return (decimal)d;
            case string s:
                if (decimal.TryParse(s.Trim(), NumberStyles.Float, Inv, out var r)) return r;
                throw new SqlError(8114, $"Error converting data type nvarchar to {type.Name}.");
            default: throw ConversionError(value, type);
        }
    }

    public static double ToDouble(object value, SqlType type)
    {
        switch (value)
        {
            case long l: return l;
            case double d: return d;
            case string s:
                if (double.TryParse(s.Trim(), NumberStyles.Float, Inv, out var r)) return r;
                throw new SqlError(8114, $"Error converting data type nvarchar to {type.Name}.");
            default: throw ConversionError(value, type);
        }
    }

    public static Guid ToGuid(object value)
    {
        if (value is byte[] b && b.Length == 16) return new Guid(b);
        string s = ToText(value, 0).Trim();
        if (Guid.TryParse(s, out var g)) return g;
        throw new SqlError(8169, "Conversion failed when converting from a character string to uniqueidentifier.");
    }

    static readonly string[] DateFormats =
    {
        "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm", "yyyy-MM-ddTHH:mm",
        "yyyy-MM-dd", "yyyyMMdd", "yyyyMMdd HH:mm:ss.FFFFFFF", "yyyyMMdd HH:mm", "yyyy/MM/dd HH:mm:ss.FFFFFFF", "yyyy/MM/dd",
        "yyyy-MM-ddTHH:mm:ss.FFFFFFFK", "yyyy-M-d H:m:s.FFFFFFF", "yyyy-M-d H:m", "yyyy-M-d", "yyyy/M/d H:m:s.FFFFFFF", "yyyy/M/d",
        "HH:mm:ss.FFFFFFF", "HH:mm", "MMM d yyyy h:mmtt", "MMM d yyyy h:mm:sstt", "MMM  d yyyy h:mmtt"
    };

    /// <summary>A date/time from its stored or literal form, reading d/m/y orders by SET DATEFORMAT.</summary>
    public static DateTime ToDateTime(object value, string dateFormat, SqlType type)
    {
        switch (value)
        {
            case DateTime dt: return dt;
            case long l: return new DateTime(1900, 1, 1).AddDays(l);
            case double d: return new DateTime(1900, 1, 1).AddDays(d);
            case string s:
                s = s.Trim();
                if (DateTime.TryParseExact(s, DateFormats, Inv, DateTimeStyles.AllowWhiteSpaces | DateTimeStyles.NoCurrentDateDefault, out var r))
                {
                    if (r.Year == 1 && r.Month == 1 && r.Day == 1 && s.Length <= 16 && s.Contains(':')) return new DateTime(1900, 1, 1) + r.TimeOfDay;
                    return r;
                }
                string order = dateFormat ?? "ymd";
                if (order != "ymd" && order != "ydm")
                {
                    string[] fmts = order switch
                    {
                        "dmy" => new[] { "d/M/yyyy H:m:s.FFFFFFF", "d/M/yyyy H:m", "d/M/yyyy", "d-M-yyyy H:m:s.FFFFFFF", "d-M-yyyy", "d.M.yyyy H:m:s.FFFFFFF", "d.M.yyyy" },
                        _ => new[] { "M/d/yyyy H:m:s.FFFFFFF", "M/d/yyyy H:m", "M/d/yyyy", "M-d-yyyy H:m:s.FFFFFFF", "M-d-yyyy" }
                    };
                    if (DateTime.TryParseExact(s, fmts, Inv, DateTimeStyles.AllowWhiteSpaces, out r)) return r;
                }
                if (DateTime.TryParseExact(s, new[] { "d/M/yyyy H:m:s.FFFFFFF", "d/M/yyyy", "d-M-yyyy H:m:s", "d-M-yyyy" }, Inv, DateTimeStyles.AllowWhiteSpaces, out r) && order == "dmy")
                    return r;
                if (DateTime.TryParse(s, Inv, DateTimeStyles.AllowWhiteSpaces, out r)) return r;
                throw new SqlError(241, "Conversion failed when converting date and/or time from character string.");
            default:
                throw ConversionError(value, type);
        }
    }

    public static string FormatTime(TimeSpan t) =>
        new DateTime(1900, 1, 1).Add(TimeSpan.FromTicks(t.Ticks % TimeSpan.TicksPerDay)).ToString("HH:mm:ss.fff", Inv);

    /// <summary>A value as text, as CONVERT(varchar, value) gives it (dates with style 0 unless a style is given).</summary>
    public static string ToText(object value, int style) => value switch
    {
        null => null,
        string s => s,
        long l => l.ToString(Inv),
        double d => FormatFloat(d),
        byte[] b => "0x" + Convert.ToHexString(b),
        bool b => b ? "1" : "0",
        _ => Convert.ToString(value, Inv)
    };

    public static string FormatFloat(double d)
    {
        if (d == Math.Floor(d) && Math.Abs(d) < 1e15) return d.ToString("0", Inv);
        return d.ToString("0.##############", Inv);
    }

    /// <summary>CONVERT(varchar, datetime, style) for the styles the project uses (and the common others).</summary>
    public static string FormatDate(DateTime d, int style, SqlType sourceType)
    {
        switch (style)
        {
            case 8: case 108: return d.ToString("HH:mm:ss", Inv);
            case 23: return d.ToString("yyyy-MM-dd", Inv);
            case 20: case 120: return d.ToString("yyyy-MM-dd HH:mm:ss", Inv);
            case 21: case 121: return d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv);
            case 126: return d.Millisecond == 0 ? d.ToString("yyyy-MM-ddTHH:mm:ss", Inv) : d.ToString("yyyy-MM-ddTHH:mm:ss.fff", Inv);
            case 127: return d.ToString("yyyy-MM-ddTHH:mm:ss.fff", Inv);
            case 103: return d.ToString("dd/MM/yyyy", Inv);
            case 3: return d.ToString("dd/MM/yy", Inv);
            case 101: return d.ToString("MM/dd/yyyy", Inv);
            case 1: return d.ToString("MM/dd/yy", Inv);
            case 104: return d.ToString("dd.MM.yyyy", Inv);
            case 105: return d.ToString("dd-MM-yyyy", Inv);
            case 110: return d.ToString("MM-dd-yyyy", Inv);
            case 111: return d.ToString("yyyy/MM/dd", Inv);
            case 112: return d.ToString("yyyyMMdd", Inv);
            case 114: return d.ToString("HH:mm:ss:fff", Inv);
            case 113: case 13: return d.ToString("dd MMM yyyy HH:mm:ss:fff", Inv);
            default:
                if (sourceType?.Kind == Kind.Date) return d.ToString("yyyy-MM-dd", Inv);
                if (sourceType?.Kind == Kind.Time) return d.ToString("HH:mm:ss.fffffff", Inv);
                if (sourceType?.Kind is Kind.DateTime2) return d.ToString("yyyy-MM-dd HH:mm:ss.fffffff", Inv);
                // style 0: "mon dd yyyy hh:miAM"
                return d.ToString("MMM ", Inv) + d.Day.ToString(Inv).PadLeft(2) + d.ToString(" yyyy ", Inv) + d.ToString("h:mmtt", Inv).PadLeft(7);
        }
    }
}

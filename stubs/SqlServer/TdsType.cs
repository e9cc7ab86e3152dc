// Stand-in for SQL Server: TDS data types, read from RPC parameters and written for result columns.
using System;
using System.Globalization;
using System.Numerics;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    class TdsType
    {
        public int Token;
        public int MaxLength;
        public int Precision;
        public int Scale;
        static readonly DateTime idBase = new DateTime(1900, 1, 1);

        bool IsPlp { get { return MaxLength == 0xFFFF && (Token == 0xE7 || Token == 0xA5); } }

        // ---- the types this stand-in writes ----
        public static TdsType NVarChar(int viMaxBytes) { return new TdsType { Token = 0xE7, MaxLength = viMaxBytes }; }
        public static TdsType VarBinaryMax() { return new TdsType { Token = 0xA5, MaxLength = 0xFFFF }; }
        public static TdsType IntN(int viLength) { return new TdsType { Token = 0x26, MaxLength = viLength }; }
        public static TdsType FloatN() { return new TdsType { Token = 0x6D, MaxLength = 8 }; }
        public static TdsType DateTimeN() { return new TdsType { Token = 0x6F, MaxLength = 8 }; }
        public static TdsType Numeric(int viPrecision, int viScale)
        {
            int liLength = viPrecision <= 9 ? 5 : viPrecision <= 19 ? 9 : viPrecision <= 28 ? 13 : 17;
            return new TdsType { Token = 0x6C, MaxLength = liLength, Precision = viPrecision, Scale = viScale };
        }

        /// <summary>the type of a table column from its declaration (nvarchar(20), int, numeric(20,0), datetime, varbinary)</summary>
        public static TdsType FromDeclared(string vsDeclared)
        {
            string d = vsDeclared.ToLowerInvariant();
            if (d.Contains("char")) return NVarChar(0xFFFF);
            if (d.Contains("int")) return IntN(4);
            if (d.Contains("numeric"))
            {
                Match m = Regex.Match(d, @"\(\s*(\d+)\s*(?:,\s*(\d+))?\s*\)");
                if (!m.Success) return Numeric(18, 0);
                return Numeric(Math.Min(38, int.Parse(m.Groups[1].Value)), m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : 0);
            }
            if (d.Contains("date")) return DateTimeN();
            if (d.Contains("binary")) return VarBinaryMax();
            return NVarChar(0xFFFF);
        }

        /// <summary>the type of a computed column from its values</summary>
        public static TdsType FromValues(System.Collections.Generic.List<object[]> vlRows, int viColumn)
        {
            bool lbText = false, lbDate = true, lbFloat = false, lbInt = false, lbLong = false, lbBlob = false;
            foreach (object[] row in vlRows)
            {
                object v = row[viColumn];
                if (v is string) { lbText = true; lbDate &= Regex.IsMatch((string)v, @"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3}$"); }
                else if (v is byte[]) lbBlob = true;
                else if (v is double) lbFloat = true;
                else if (v is long) { lbInt = true; lbLong |= (long)v > int.MaxValue || (long)v < int.MinValue; }
            }
            if (lbText) return lbDate && !lbBlob && !lbFloat && !lbInt ? DateTimeN() : NVarChar(0xFFFF);
            if (lbBlob) return VarBinaryMax();
            if (lbFloat) return FloatN();
            if (lbInt) return IntN(lbLong ? 8 : 4);
            return NVarChar(0xFFFF);
        }

        /// <summary>TYPE_INFO</summary>
        public void Write(TdsOut o)
        {
            o.Byte(Token);
            switch (Token)
            {
                case 0xE7: o.UShort(MaxLength); o.Bytes(TdsOut.Collation); break;
                case 0xA5: o.UShort(MaxLength); break;
                case 0x6C: o.Byte(MaxLength); o.Byte(Precision); o.Byte(Scale); break;
                default: o.Byte(MaxLength); break;
            }
        }

        /// <summary>a value (from SQLite) in this type; what does not convert goes as NULL</summary>
        public void WriteValue(TdsOut o, object v)
        {
            if (v == DBNull.Value) v = null;
            try
            {
                switch (Token)
                {
                    case 0xE7:
                        WriteBytes(o, v == null ? null : Encoding.Unicode.GetBytes(v is byte[] ? Convert.ToBase64String((byte[])v) : Convert.ToString(v, CultureInfo.InvariantCulture)));
                        return;
                    case 0xA5:
                        WriteBytes(o, v == null ? null : v as byte[] ?? Encoding.UTF8.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture)));
                        return;
                    case 0x26:
                        if (v == null) { o.Byte(0); return; }
                        long l = v is string ? long.Parse((string)v, CultureInfo.InvariantCulture) : Convert.ToInt64(v);
                        if (MaxLength == 4) { int li = checked((int)l); o.Byte(4); o.Int(li); }
                        else { o.Byte(8); o.Long(l); }
                        return;
                    case 0x6D:
                        if (v == null) { o.Byte(0); return; }
                        double f = Convert.ToDouble(v, CultureInfo.InvariantCulture);
                        o.Byte(8); o.Bytes(BitConverter.GetBytes(f));
                        return;
                    case 0x6F:
                        DateTime? ld = ToDate(v);
                        if (ld == null) { o.Byte(0); return; }
                        TimeSpan lt = ld.Value - idBase;
                        o.Byte(8); o.Int(lt.Days);
                        o.Int((int)Math.Round(ld.Value.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond));
                        return;
                    case 0x6C:
                        if (v == null) { o.Byte(0); return; }
                        decimal m = Math.Round(Convert.ToDecimal(v, CultureInfo.InvariantCulture), Scale, MidpointRounding.AwayFromZero);
                        BigInteger n = BigInteger.Abs(new BigInteger(m * (decimal)Math.Pow(10, Scale)));
                        byte[] lb = new byte[MaxLength - 1];
                        byte[] lnb = n.ToByteArray(true, false);
                        Array.Copy(lnb, lb, Math.Min(lnb.Length, lb.Length));
                        o.Byte(MaxLength); o.Byte(m < 0 ? 0 : 1); o.Bytes(lb);
                        return;
                }
            }
            catch (Exception) when (v != null) { WriteValue(o, null); return; }
            throw new InvalidOperationException("type " + Token);
        }

        void WriteBytes(TdsOut o, byte[] vb)
        {
            if (!IsPlp)
            {
                if (vb == null) o.UShort(0xFFFF); else { o.UShort(vb.Length); o.Bytes(vb); }
                return;
            }
            if (vb == null) { o.Long(-1); return; }
            o.Long(vb.Length);
            if (vb.Length > 0) { o.Int(vb.Length); o.Bytes(vb); }
            o.Int(0);
        }

        public static DateTime? ToDate(object v)
        {
            if (v is DateTime) return (DateTime)v;
            string s = v as string;
            if (s == null) return null;
            DateTime d;
            if (DateTime.TryParseExact(s, SqlBatch.DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
            if (DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
            if (DateTime.TryParse(s, CultureInfo.GetCultureInfo("zh-CN"), DateTimeStyles.None, out d)) return d;
            return null;
        }

        // ---- reading RPC parameters: the types Mono's SqlClient sends for this project's values ----
        public static TdsType Read(TdsIn i)
        {
            TdsType t = new TdsType { Token = i.Byte() };
            switch (t.Token)
            {
                case 0x26: case 0x6F:
                    t.MaxLength = i.Byte(); break;
                case 0x6C:
                    t.MaxLength = i.Byte(); t.Precision = i.Byte(); t.Scale = i.Byte(); break;
                case 0xA5:
                    t.MaxLength = i.UShort(); break;
                case 0xE7:
                    t.MaxLength = i.UShort(); i.Bytes(5); break;
                default:
                    throw new NotSupportedException("parameter type 0x" + t.Token.ToString("X2") + " is not supported");
            }
            return t;
        }

        /// <summary>the value as string, int, long, decimal, DateTime, byte[] or null</summary>
        public object ReadValue(TdsIn i)
        {
            if (Token == 0xE7 || Token == 0xA5)
            {
                byte[] b;
                if (IsPlp)
                {
                    long total = i.Long();
                    if (total == -1) return null;
                    System.IO.MemoryStream ms = new System.IO.MemoryStream();
                    for (int c = i.Int(); c > 0; c = i.Int()) ms.Write(i.Bytes(c), 0, c);
                    b = ms.ToArray();
                }
                else
                {
                    int n = i.UShort();
                    if (n == 0xFFFF) return null;
                    b = i.Bytes(n);
                }
                return Token == 0xE7 ? Encoding.Unicode.GetString(b) : (object)b;
            }
            int len = i.Byte();
            if (len == 0) return null;
            switch (Token)
            {
                case 0x26: return len == 1 ? i.Byte() : len == 2 ? (short)i.UShort() : len == 4 ? i.Int() : i.Long();
                case 0x6F:
                    int d = i.Int();
                    uint t = (uint)i.Int();
                    return idBase.AddDays(d).AddMilliseconds(Math.Round(t * 10 / 3.0));
                default:
                    bool lbPositive = i.Byte() == 1;
                    BigInteger n = new BigInteger(i.Bytes(len - 1), true, false);
                    decimal m = (decimal)n / (decimal)BigInteger.Pow(10, Scale);
                    return lbPositive ? m : -m;
            }
        }
    }
}

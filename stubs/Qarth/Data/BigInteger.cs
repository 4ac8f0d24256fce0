// Stand-in for the Qarth framework's BigInteger: a reference type (callers compare it with null) that hands its
// arithmetic on to System.Numerics.BigInteger. Built from decimal strings (the save data and tables keep big numbers
// as strings) or from int/long.
using System;
using System.Globalization;
using Num = System.Numerics.BigInteger;

namespace Qarth
{
    [Serializable]
    public class BigInteger : IComparable, IComparable<BigInteger>, IEquatable<BigInteger>
    {
        readonly Num m_Value;

        public BigInteger() { m_Value = Num.Zero; }
        public BigInteger(int value) { m_Value = value; }
        public BigInteger(long value) { m_Value = value; }
        public BigInteger(Num value) { m_Value = value; }

        /// <summary>A decimal integer; null or empty is 0; a decimal fraction or exponent ("12.5", "1E3") is cut to
        /// its integer part; anything else is logged and read as 0.</summary>
        public BigInteger(string value) { m_Value = Parse(value); }

        public static Num Parse(string s)
        {
            if (string.IsNullOrWhiteSpace(s)) return Num.Zero;
            s = s.Trim();
            if (Num.TryParse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out var n)) return n;
            if (decimal.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var d)) return new Num(decimal.Truncate(d));
            if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) && !double.IsNaN(f) && !double.IsInfinity(f))
                return new Num(Math.Truncate(f));
            Log.w("BigInteger: not a number: \"{0}\"", s);
            return Num.Zero;
        }

        public Num value { get { return m_Value; } }

        public static implicit operator BigInteger(int v) { return new BigInteger(v); }
        public static implicit operator BigInteger(long v) { return new BigInteger(v); }

        static Num V(BigInteger b) { return b == null ? Num.Zero : b.m_Value; }

        public static BigInteger operator +(BigInteger a, BigInteger b) { return new BigInteger(V(a) + V(b)); }
        public static BigInteger operator -(BigInteger a, BigInteger b) { return new BigInteger(V(a) - V(b)); }
        public static BigInteger operator *(BigInteger a, BigInteger b) { return new BigInteger(V(a) * V(b)); }
        public static BigInteger operator /(BigInteger a, BigInteger b) { return new BigInteger(V(a) / V(b)); }
        public static BigInteger operator -(BigInteger a) { return new BigInteger(-V(a)); }

        public static bool operator ==(BigInteger a, BigInteger b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return false;
            return a.m_Value == b.m_Value;
        }
        public static bool operator !=(BigInteger a, BigInteger b) { return !(a == b); }
        public static bool operator <(BigInteger a, BigInteger b) { return V(a) < V(b); }
        public static bool operator >(BigInteger a, BigInteger b) { return V(a) > V(b); }
        public static bool operator <=(BigInteger a, BigInteger b) { return V(a) <= V(b); }
        public static bool operator >=(BigInteger a, BigInteger b) { return V(a) >= V(b); }

        public int CompareTo(BigInteger other) { return m_Value.CompareTo(V(other)); }
        public int CompareTo(object obj) { return CompareTo(obj as BigInteger); }
        public bool Equals(BigInteger other) { return this == other; }
        public override bool Equals(object obj) { return obj is BigInteger b && this == b; }
        public override int GetHashCode() { return m_Value.GetHashCode(); }

        /// <summary>The plain decimal digits, e.g. "-1234"; the form the save data keeps.</summary>
        public override string ToString() { return m_Value.ToString(CultureInfo.InvariantCulture); }
    }
}

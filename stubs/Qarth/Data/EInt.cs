// Stand-in for the Qarth framework's EInt and EFloat (in the game, values masked against memory editing): here plain
// values with implicit conversions to and from int and float.
using System;
using System.Globalization;

namespace Qarth
{
    [Serializable]
    public struct EInt : IEquatable<EInt>, IComparable<EInt>
    {
        int m_Value;

        public EInt(int value) { m_Value = value; }

        public static implicit operator EInt(int v) { return new EInt(v); }
        public static implicit operator int(EInt v) { return v.m_Value; }

        public bool Equals(EInt other) { return m_Value == other.m_Value; }
        public override bool Equals(object obj) { return obj is EInt e ? Equals(e) : obj is int i && i == m_Value; }
        public override int GetHashCode() { return m_Value.GetHashCode(); }
        public int CompareTo(EInt other) { return m_Value.CompareTo(other.m_Value); }
        public override string ToString() { return m_Value.ToString(CultureInfo.InvariantCulture); }
    }

    [Serializable]
    public struct EFloat : IEquatable<EFloat>, IComparable<EFloat>
    {
        float m_Value;

        public EFloat(float value) { m_Value = value; }

        public static implicit operator EFloat(float v) { return new EFloat(v); }
        public static implicit operator float(EFloat v) { return v.m_Value; }

        public bool Equals(EFloat other) { return m_Value.Equals(other.m_Value); }
        public override bool Equals(object obj) { return obj is EFloat e ? Equals(e) : obj is float f && f.Equals(m_Value); }
        public override int GetHashCode() { return m_Value.GetHashCode(); }
        public int CompareTo(EFloat other) { return m_Value.CompareTo(other.m_Value); }
        public override string ToString() { return m_Value.ToString(CultureInfo.InvariantCulture); }
    }
}

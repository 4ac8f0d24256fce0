// Stand-in for the Qarth framework's Helper and its string/number extension helpers: the parsers the guide commands
// use for their table parameters, and the seconds-to-time extension.
using System;
using System.Globalization;
using UnityEngine;

namespace Qarth
{
    public static class Helper
    {
        static readonly char[] s_Separators = { ',', '|', ';', ' ' };

        /// <summary>"x,y,z" (also '|' or ';' between, brackets allowed) -> Vector3; missing parts are 0.</summary>
        public static Vector3 String2Vector3(string value)
        {
            var p = Numbers(value);
            return new Vector3(p.Length > 0 ? p[0] : 0, p.Length > 1 ? p[1] : 0, p.Length > 2 ? p[2] : 0);
        }

        static float[] Numbers(string value)
        {
            if (string.IsNullOrWhiteSpace(value)) return new float[0];
            var parts = value.Trim().Trim('(', ')', '[', ']').Split(s_Separators, StringSplitOptions.RemoveEmptyEntries);
            var r = new float[parts.Length];
            for (int i = 0; i < parts.Length; i++) r[i] = String2Float(parts[i]);
            return r;
        }

        /// <summary>Invariant-culture float; empty is 0; not a number throws FormatException.</summary>
        public static float String2Float(string value)
        {
            if (string.IsNullOrWhiteSpace(value)) return 0f;
            return float.Parse(value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>Integer; "2.0" reads as 2; empty is 0; not a number throws FormatException.</summary>
        public static int String2Int(string value)
        {
            if (string.IsNullOrWhiteSpace(value)) return 0;
            value = value.Trim();
            if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
            return (int)double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>"1", "true", "yes" (any case) are true; "0", "false", "no" and empty are false; a number is
        /// true when not 0; anything else throws FormatException.</summary>
        public static bool String2Bool(string value)
        {
            if (string.IsNullOrWhiteSpace(value)) return false;
            value = value.Trim().ToLowerInvariant();
            if (value == "true" || value == "yes") return true;
            if (value == "false" || value == "no") return false;
            if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double d)) return d != 0;
            throw new FormatException("Not a bool: " + value);
        }
    }

    public static class StringExtensions
    {
        public static int String2Int(this string value) { return Helper.String2Int(value); }
        public static float String2Float(this string value) { return Helper.String2Float(value); }
        public static bool String2Bool(this string value) { return Helper.String2Bool(value); }
    }

    public static class NumberExtensions
    {
        /// <summary>Seconds as "HH:MM:SS", e.g. 7200.SecondToTime() -> "02:00:00".</summary>
        public static string SecondToTime(this int seconds) { return StringHelper.ChangeSecondToHourMinSec(seconds); }
    }
}

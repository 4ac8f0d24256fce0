// Stand-in for the Qarth framework's StringHelper: money and time texts for the UI.
using System;
using System.Globalization;
using System.Text;
using Num = System.Numerics.BigInteger;

namespace Qarth
{
    public static class StringHelper
    {
        static readonly string[] s_Units = { "", "K", "M", "B", "T" };

        /// <summary>
        /// Idle-game money text. The rule: below 1000 the plain number ("999"); from 1000 on, the number divided by
        /// the largest power of 1000 not above it, cut (not rounded) to two decimals, then the unit of that power:
        /// K (10^3), M (10^6), B (10^9), T (10^12), then two letters aa (10^15), ab, ... az, ba, ... zz.
        /// So 1234 -> "1.23K", 999999 -> "999.99K", 1500000 -> "1.50M", 10^15 -> "1.00aa". Negative numbers get "-".
        /// </summary>
        public static string FormatBigMoney(BigInteger money)
        {
            Num n = money == null ? Num.Zero : money.value;
            string sign = n.Sign < 0 ? "-" : "";
            n = Num.Abs(n);
            if (n < 1000) return sign + n.ToString(CultureInfo.InvariantCulture);

            int power = 0;
            Num unit = Num.One;
            while (n >= unit * 1000) { unit *= 1000; power++; }
            Num hundredths = n * 100 / unit;          // e.g. 1234 -> 123
            Num whole = hundredths / 100;
            int frac = (int)(hundredths % 100);
            return sign + whole.ToString(CultureInfo.InvariantCulture) + "." + frac.ToString("00", CultureInfo.InvariantCulture) + UnitName(power);
        }

        /// <summary>The unit for 1000^power: "", K, M, B, T, then aa, ab, ... az, ba, ... zz (then aaa ...).</summary>
        public static string UnitName(int power)
        {
            if (power < s_Units.Length) return s_Units[power];
            int i = power - s_Units.Length;   // 0 -> "aa"
            var sb = new StringBuilder();
            int letters = 2, span = 26 * 26;
            while (i >= span) { i -= span; letters++; span *= 26; }
            for (int k = 0; k < letters; k++) { sb.Insert(0, (char)('a' + i % 26)); i /= 26; }
            return sb.ToString();
        }

        /// <summary>Seconds as "Hh MMm", e.g. 3900 -> "1h 05m", 300 -> "0h 05m".</summary>
        public static string ChangeSecondToHourMin(int seconds)
        {
            if (seconds < 0) seconds = 0;
            return string.Format(CultureInfo.InvariantCulture, "{0}h {1:00}m", seconds / 3600, seconds % 3600 / 60);
        }

        /// <summary>Seconds as "MM:SS" (minutes not wrapped at an hour), e.g. 90 -> "01:30", 3725 -> "62:05".</summary>
        public static string ChangeSecondToMin(int seconds)
        {
            if (seconds < 0) seconds = 0;
            return string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}", seconds / 60, seconds % 60);
        }

        /// <summary>Seconds as "HH:MM:SS" (hours not wrapped at a day), e.g. 7200 -> "02:00:00".</summary>
        public static string ChangeSecondToHourMinSec(int seconds)
        {
            if (seconds < 0) seconds = 0;
            return string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}:{2:00}", seconds / 3600, seconds % 3600 / 60, seconds % 60);
        }
    }
}

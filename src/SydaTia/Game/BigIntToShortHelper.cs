using System.Globalization;
using System.Text;
using Ixberex;
using Num = System.Numerics;

namespace SydaTia.Game
{
    /// <summary>
    /// Short display of big numbers.
    /// </summary>
    public static class BigIntToShortHelper
    {
        public enum ShortType
        {
            /// <summary>
            /// One line: the number scaled to its unit, e.g. "1.2K".
            /// </summary>
            ShortLine,
        }

        /// <summary>
        /// Units after K, M, B and T: aa, ab, ... zz, each a thousand times the one before.
        /// </summary>
        private static readonly string[] m_BaseUnits = { "K", "M", "B", "T" };

        /// <summary>
        /// Plain rule: below 1000 the number is written as it is ("999", "-5"). From 1000 on it
        /// is scaled to the largest unit it reaches (K, M, B, T, then aa, ab, ... zz) and keeps
        /// three significant digits, cut (not rounded), with trailing zeros dropped: 1234 ->
        /// "1.23K", 1200 -> "1.2K", 3450000 -> "3.45M", 7000000000 -> "7B", 12345 -> "12.3K",
        /// 999999 -> "999K". The separator groups the whole part in thousands when it has more
        /// than three digits, which only happens past the last unit. A null number reads as 0.
        /// </summary>
        public static string BigToShortString(this BigInteger number, string separator = "",
            ShortType type = ShortType.ShortLine)
        {
            Num.BigInteger value = ReferenceEquals(number, null) ? Num.BigInteger.Zero : number.value;
            string sign = value.Sign < 0 ? "-" : "";
            Num.BigInteger abs = Num.BigInteger.Abs(value);

            Num.BigInteger thousand = new Num.BigInteger(1000);
            if (abs < thousand)
            {
                return sign + abs.ToString(CultureInfo.InvariantCulture);
            }

            int unitIndex = -1;
            Num.BigInteger unitSize = Num.BigInteger.One;
            while (abs >= unitSize * thousand && unitIndex + 1 < UnitCount())
            {
                unitSize *= thousand;
                unitIndex++;
            }

            Num.BigInteger whole = Num.BigInteger.Divide(abs, unitSize);
            Num.BigInteger rest = abs - whole * unitSize;
            int wholeDigits = whole.ToString(CultureInfo.InvariantCulture).Length;
            int decimals = wholeDigits >= 3 ? 0 : 3 - wholeDigits;

            StringBuilder sb = new StringBuilder();
            sb.Append(sign);
            sb.Append(GroupThousands(whole.ToString(CultureInfo.InvariantCulture), separator));
            if (decimals > 0)
            {
                Num.BigInteger fraction = Num.BigInteger.Divide(rest * Num.BigInteger.Pow(10, decimals), unitSize);
                string fractionText = fraction.ToString(CultureInfo.InvariantCulture).PadLeft(decimals, '0').TrimEnd('0');
                if (fractionText.Length > 0)
                {
                    sb.Append('.');
                    sb.Append(fractionText);
                }
            }
            sb.Append(UnitName(unitIndex));
            return sb.ToString();
        }

        private static int UnitCount()
        {
            return m_BaseUnits.Length + 26 * 26;
        }

        private static string UnitName(int index)
        {
            if (index < m_BaseUnits.Length)
            {
                return m_BaseUnits[index];
            }

            int letters = index - m_BaseUnits.Length;
            return new string(new[] { (char)('a' + letters / 26), (char)('a' + letters % 26) });
        }

        private static string GroupThousands(string digits, string separator)
        {
            if (string.IsNullOrEmpty(separator) || digits.Length <= 3)
            {
                return digits;
            }

            StringBuilder sb = new StringBuilder();
            int first = digits.Length % 3;
            if (first > 0)
            {
                sb.Append(digits, 0, first);
            }
            for (int i = first; i < digits.Length; i += 3)
            {
                if (sb.Length > 0)
                {
                    sb.Append(separator);
                }
                sb.Append(digits, i, 3);
            }
            return sb.ToString();
        }
    }
}

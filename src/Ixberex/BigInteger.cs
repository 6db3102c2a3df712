/*
 * Wraps System.Numerics.BigInteger in a class. Each operator unwraps both operands through
 * ValueOf, computes on the inner struct and wraps the result in a new instance, so no instance is
 * changed after construction. Text enters only through Parse, which tries three readings in turn.
 * ToString writes invariant-culture digits that Parse's first step reads back, so a value printed
 * and parsed again keeps its number.
 */
using System.Globalization;
using Num = System.Numerics;

namespace Ixberex
{
    /// <summary>
    /// The project's big integer: an immutable reference type over System.Numerics.BigInteger.
    /// Equality is by value; a null BigInteger counts as 0 in arithmetic and comparisons.
    /// </summary>
    public class BigInteger
    {
        /// <summary>
        /// The only state. Being readonly, it makes every operator return a fresh instance instead
        /// of changing an operand.
        /// </summary>
        private readonly Num.BigInteger m_Value;

        /// <summary>
        /// Parses a whole number ("123", "-45"). A decimal or exponent form ("12.9", "1.5E3")
        /// keeps its whole part; null, empty or unreadable text gives 0.
        /// </summary>
        public BigInteger(string value)
        {
            m_Value = Parse(value);
        }

        public BigInteger(long value)
        {
            m_Value = value;
        }

        /// <summary>
        /// Lets the operators wrap a computed result directly, without going through text or long.
        /// </summary>
        private BigInteger(Num.BigInteger value)
        {
            m_Value = value;
        }

        internal Num.BigInteger value
        {
            get { return m_Value; }
        }

        /// <summary>
        /// Together with the long conversion, lets int and long values mix into expressions: in x +
        /// 1 the 1 becomes a BigInteger before the + operator runs.
        /// </summary>
        public static implicit operator BigInteger(int value)
        {
            return new BigInteger((long)value);
        }

        public static implicit operator BigInteger(long value)
        {
            return new BigInteger(value);
        }

        public static BigInteger operator +(BigInteger a, BigInteger b)
        {
            return new BigInteger(ValueOf(a) + ValueOf(b));
        }

        public static BigInteger operator -(BigInteger a, BigInteger b)
        {
            return new BigInteger(ValueOf(a) - ValueOf(b));
        }

        public static BigInteger operator *(BigInteger a, BigInteger b)
        {
            return new BigInteger(ValueOf(a) * ValueOf(b));
        }

        /// <summary>
        /// Integer division, rounding toward zero. Dividing by zero throws.
        /// </summary>
        public static BigInteger operator /(BigInteger a, BigInteger b)
        {
            // Num.BigInteger.Divide truncates, so -7 / 2 gives -3, not -4.
            return new BigInteger(Num.BigInteger.Divide(ValueOf(a), ValueOf(b)));
        }

        public static BigInteger operator -(BigInteger a)
        {
            return new BigInteger(-ValueOf(a));
        }

        public static bool operator <(BigInteger a, BigInteger b)
        {
            // Through ValueOf a null side counts as 0, so null < 5 and null >= 0 are both true.
            return ValueOf(a) < ValueOf(b);
        }

        public static bool operator >(BigInteger a, BigInteger b)
        {
            return ValueOf(a) > ValueOf(b);
        }

        public static bool operator <=(BigInteger a, BigInteger b)
        {
            return ValueOf(a) <= ValueOf(b);
        }

        public static bool operator >=(BigInteger a, BigInteger b)
        {
            return ValueOf(a) >= ValueOf(b);
        }

        /// <summary>
        /// Value equality; `x == null` is true only for a null reference.
        /// </summary>
        public static bool operator ==(BigInteger a, BigInteger b)
        {
            // Also covers two null references, which are equal here before the null checks below.
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            // Unlike the arithmetic and ordering operators, null is not treated as 0 here: null ==
            // new BigInteger(0) is false.
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
            {
                return false;
            }
            return a.m_Value == b.m_Value;
        }

        public static bool operator !=(BigInteger a, BigInteger b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            BigInteger other = obj as BigInteger;
            // Agrees with ==: a null or a non-BigInteger object is never equal.
            return !ReferenceEquals(other, null) && other.m_Value == m_Value;
        }

        public override int GetHashCode()
        {
            // Hashes the inner value, so equal values hash alike as dictionary keys need.
            return m_Value.GetHashCode();
        }

        public override string ToString()
        {
            return m_Value.ToString(CultureInfo.InvariantCulture);
        }

        private static Num.BigInteger ValueOf(BigInteger v)
        {
            // The single place where null becomes zero for arithmetic and ordering.
            return ReferenceEquals(v, null) ? Num.BigInteger.Zero : v.m_Value;
        }

        private static Num.BigInteger Parse(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return Num.BigInteger.Zero;
            }

            // Trimmed because AllowLeadingSign alone rejects surrounding spaces.
            text = text.Trim();
            Num.BigInteger result;
            // Whole numbers of any length take this path; AllowLeadingSign rejects a decimal
            // point, exponent or group separator, sending such text on.
            if (Num.BigInteger.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out result))
            {
                return result;
            }

            decimal dec;
            // NumberStyles.Float accepts a point and an exponent: "12.9" gives 12, "-12.9" gives
            // -12 and "1.5E3" gives 1500.
            if (decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out dec))
            {
                return new Num.BigInteger(decimal.Truncate(dec));
            }

            double dbl;
            // Reached for values beyond decimal's range, such as "1E40". NaN and infinity are
            // refused because the BigInteger(double) constructor throws on them.
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out dbl)
                && !double.IsNaN(dbl) && !double.IsInfinity(dbl))
            {
                return new Num.BigInteger(System.Math.Truncate(dbl));
            }

            // Unreadable text is logged and becomes 0 instead of throwing.
            Log.w("BigInteger: \"{0}\" is not a number, using 0", text);
            return Num.BigInteger.Zero;
        }
    }
}

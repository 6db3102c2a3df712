/*
 * Splits a text on a separator and turns the parts into strings, ints or floats. String2ListString
 * splits on the whole separator string and keeps each part whose trimmed text is non-blank. The
 * int and float readers trim each kept part and parse it with the invariant culture, so the result
 * is the same on any device locale. String2IntArray copies the int list into an array. For
 * example, "1| |x|3" with "|" gives the parts "1", " ", "x", "3": the blank one is dropped, "x" is
 * logged, and the result is [1, 3].
 */
using System.Collections.Generic;
using System.Globalization;

namespace Ixberex
{
    /// <summary>
    /// Splitting of list settings such as "1|2|3". Empty parts are skipped; a number part that does
    /// not parse is logged and skipped.
    /// </summary>
    public static class Helper
    {
        public static int[] String2IntArray(string text, string separator)
        {
            return String2ListInt(text, separator).ToArray();
        }

        public static List<int> String2ListInt(string text, string separator)
        {
            List<int> result = new List<int>();
            foreach (string part in String2ListString(text, separator))
            {
                int value;
                // Integer style accepts a sign and surrounding spaces only; a value beyond the int
                // range fails TryParse and is logged like any other bad part.
                if (int.TryParse(part.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                {
                    result.Add(value);
                }
                else
                {
                    Log.w("Helper: \"{0}\" in \"{1}\" is not an int", part, text);
                }
            }
            return result;
        }

        public static List<float> String2ListFloat(string text, string separator)
        {
            List<float> result = new List<float>();
            foreach (string part in String2ListString(text, separator))
            {
                float value;
                // Float style accepts a decimal point and an exponent but no thousands separator,
                // so "1,5" fails here.
                if (float.TryParse(part.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                {
                    result.Add(value);
                }
                else
                {
                    Log.w("Helper: \"{0}\" in \"{1}\" is not a number", part, text);
                }
            }
            return result;
        }

        /// <summary>
        /// The parts between separators, as they are. Null or empty text gives an empty list.
        /// </summary>
        public static List<string> String2ListString(string text, string separator)
        {
            List<string> result = new List<string>();
            if (string.IsNullOrEmpty(text))
            {
                return result;
            }

            // A null or empty separator would make Split useless, so the whole text becomes a
            // single part.
            string[] parts = string.IsNullOrEmpty(separator)
                ? new[] { text }
                : text.Split(new[] { separator }, System.StringSplitOptions.None);
            for (int i = 0; i < parts.Length; i++)
            {
                if (parts[i].Trim().Length > 0)
                {
                    // The part is kept untrimmed, so " 2" comes back with its space.
                    result.Add(parts[i]);
                }
            }
            return result;
        }
    }
}

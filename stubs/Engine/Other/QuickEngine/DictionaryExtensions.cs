// Stand-in for QuickEngine's dictionary extensions (the library is not here).
using System.Collections.Generic;

namespace QuickEngine.Extensions
{
    public static class DictionaryExtensions
    {
        // Adds the pair only when the key is absent; true if it was added.
        public static bool TryAddKey<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            if (dictionary.ContainsKey(key))
            {
                return false;
            }
            dictionary.Add(key, value);
            return true;
        }
    }
}

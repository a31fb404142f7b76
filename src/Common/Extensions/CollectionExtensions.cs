/*
 * Extension methods for collections: one returns the items in random order, the other sorts
 * strings so that embedded numbers compare by value rather than digit by digit.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Linq;

namespace GalriMex.Platform.Common.Extensions
{
    public static class CollectionExtensions
    {
        // To shuffle the elements of a collection we use a LINQ OrderBy return a new collection object
        public static List<T> Shuffle<T>(this ICollection<T> collection)
        {
            Random rng = new Random();
            return collection.OrderBy(a => rng.Next()).ToList();
        }

        public static IEnumerable<T> OrderByNatural<T>(this IEnumerable<T> items, Func<T, string> selector, StringComparer stringComparer = null)
        {
            var regex = new Regex(@"\d+", RegexOptions.Compiled);
            // Finds the longest digit run in any item. An empty sequence gives a null Max, so the
            // width falls back to 0.
            int maxDigits = items
                .SelectMany(i => regex.Matches(selector(i)).Cast<Match>().Select(digitChunk => (int?)digitChunk.Value.Length)).Max() ?? 0;

            // Each digit run is padded with zeros to that width before comparing. With "a2" and
            // "a10" the keys become "a02" and "a10", so "a2" sorts first.
            return items.OrderBy(i => regex.Replace(selector(i), match => match.Value.PadLeft(maxDigits, '0')), stringComparer ?? StringComparer.CurrentCulture);
        }
    }
}

/*
 * Helpers that append items to a collection one by one, or run an action on each item of a
 * sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Toolbox.UI.WPF.Controls.GapFilling
{
    /// <summary>
    /// Adding and visiting items of the controls' collections.
    /// </summary>
    public static class CollectionExtensions
    {
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            // Both loops copy the items first, so adding or acting may change the source sequence
            // without breaking the enumeration.
            foreach (var item in items.ToList())
            {
                collection.Add(item);
            }
        }

        public static void Foreach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items.ToList())
            {
                action(item);
            }
        }
    }
}

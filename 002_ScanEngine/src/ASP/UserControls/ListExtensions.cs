using System;
using System.Collections.Generic;

namespace ASP.UserControls
{
    public static class ListExtensions
    {
        /// <summary>
        /// Sorts the list in place by the key that keySelector gives, in the key type's default
        /// order.
        /// </summary>
        public static void Sort<T, TKey>(this List<T> list, Func<T, TKey> keySelector)
        {
            Comparer<TKey> oComparer = Comparer<TKey>.Default;
            list.Sort((x, y) => oComparer.Compare(keySelector(x), keySelector(y)));
        }
    }
}

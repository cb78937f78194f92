using System;
using System.Collections.Generic;

namespace ScanEngine.Core
{
    public static class ListExtensions
    {
        /// <summary>
        /// Sorts the list in place, largest key first.
        /// </summary>
        public static void SortDescending<TKey>(this List<cFoundItems> lstItems, Func<cFoundItems, TKey> oKeySelector)
        {
            Comparer<TKey> oComparer = Comparer<TKey>.Default;
            lstItems.Sort((x, y) => oComparer.Compare(oKeySelector(y), oKeySelector(x)));
        }
    }
}

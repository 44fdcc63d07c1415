using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace TORDALOR.Helpers
{
    public static class ExtensionMethods
    {
        public static void AddRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                collection.Add(item);
            }
        }

        /// <summary>
        /// Decimals only where there are any: 10 gives "10", 2.5 gives "2,5" in Dutch.
        /// </summary>
        public static string ToStringWithDecimals(this double value)
        {
            return value.ToString("0.##");
        }
    }
}

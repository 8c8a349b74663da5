using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Identity.Product.Services.Extensions
{
    public static class ObservableCollectionExtensions
    {
        /// <summary>
        /// Adds the items in order at the end of the collection.
        /// </summary>
        public static void AddRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
                collection.Add(item);
        }
    }
}

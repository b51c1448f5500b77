/*
 * Lets a batch of items be added with one Reset notification instead of one event per item, and
 * lists the items as strings.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace ObservableCollectionExtention
{
    public class ObservableCollectionExt<T> : ObservableCollection<T>
    {
        /// <summary>
        /// Add all items, then raise one change notification for the lot.
        /// </summary>
        /// <param name="items"></param>
        public void AddRange(IEnumerable<T> items)
        {
            // Adding to the inner Items list skips the per-item change events.
            foreach (var item in items)
                Items.Add(item);

            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            // Count and the indexer are announced first, then a Reset tells listeners to reload
            // the whole collection.
            OnCollectionChanged(new NotifyCollectionChangedEventArgsEx(NotifyCollectionChangedAction.Reset));
        }

        public List<string> GetAsStringList()
        {
            return this.Select(item => item.ToString()).ToList();
        }
    }
}

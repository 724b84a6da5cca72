/*
 * Extension method that copies any sequence, in its enumeration order, into a new
 * ObservableCollection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace CymeVel
{
    public static class CollectionUtils
    {
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> thisCollection)
        {
            if (thisCollection == null)
            {
                // A null source gives null rather than an empty collection, so callers must check
                // the result.
                return null;
            }

            var observableCollection = new ObservableCollection<T>();
            foreach (var item in thisCollection)
            {
                observableCollection.Add(item);
            }
            return observableCollection;
        }
    }
}

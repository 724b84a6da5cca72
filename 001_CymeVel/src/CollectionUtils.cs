/*
 * Adds a ToObservableCollection extension that copies any sequence, in order, into a new
 * ObservableCollection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace CymeVel
{
    public static class CollectionUtils
    {

        public static ObservableCollection<T>
        ToObservableCollection<T>(this IEnumerable<T> thisCollection)
        {
            // A null source gives null rather than an empty collection.
            if (thisCollection == null) { return null; }

            var obsCollection = new ObservableCollection<T>();

            foreach(var item in thisCollection)
            {
                obsCollection.Add(item);
            }
            return obsCollection;
        }
    }
}

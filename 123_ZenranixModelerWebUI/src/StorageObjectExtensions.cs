using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;

namespace Zenranix.Modeler.WebUI
{
    /// <summary>
    /// Rewrites the properties of one type of a model object, as the template image copiers do with the image
    /// identifiers of each object of a copied widget and the vertical-flow conversion with the widgets of each
    /// container.
    /// </summary>
    internal static class StorageObjectExtensions
    {
        /// <summary>
        /// Gives each model property of type T of the object itself (list items one by one; not those of the objects
        /// under it) the value that update makes of its current value. A value that stays equal is not written again.
        /// </summary>
        public static void UpdateEachProperty<T>(this IStorageObject storageObject, Func<T, T> update)
        {
            var properties = Database.TypeCache.GetCachedType(storageObject.GetType())
                .GetProperties(StoragePropertyType.All, StorageMoment.Load, true)
                .Where(property => property.ElementType == typeof(T))
                .ToList();
            foreach (var property in properties)
            {
                if (property.IsList)
                {
                    var values = (IList<T>)property.Property.GetValue(storageObject, null);
                    for (var index = 0; index < values.Count; index++)
                    {
                        var newValue = update(values[index]);
                        if (!EqualityComparer<T>.Default.Equals(values[index], newValue))
                            values[index] = newValue;
                    }
                }
                else
                {
                    var oldValue = (T)property.Property.GetValue(storageObject, null);
                    var newValue = update(oldValue);
                    if (!EqualityComparer<T>.Default.Equals(oldValue, newValue))
                        property.Property.SetValue(storageObject, newValue, null);
                }
            }
        }
    }
}

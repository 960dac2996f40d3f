using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.WebUI.Forms.PageTemplates
{
    /// <summary>
    /// Rewrites the properties of one type of a model object, as the template image copiers do with the image
    /// identifiers of each object of a copied widget.
    /// </summary>
    internal static class StorageObjectExtensions
    {
        /// <summary>
        /// Gives each property of type T of the object itself (list items one by one; not those of the objects under
        /// it) the value that update makes of its current value. A value that stays equal is not written again.
        /// </summary>
        public static void UpdateEachProperty<T>(this IStorageObject storageObject, Func<T, T> update)
        {
            foreach (var pointer in StorageUtil.GetOwnPrimitiveProperties<T>(storageObject).ToList())
            {
                var oldValue = pointer.Get();
                var newValue = update(oldValue);
                if (!EqualityComparer<T>.Default.Equals(oldValue, newValue))
                {
                    pointer.Set(newValue);
                }
            }
        }
    }
}

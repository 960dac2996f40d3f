using System.Collections.Generic;

namespace Zenranix.Modeler.Storage.Operations
{
    /// <summary>
    /// A dictionary of storage objects which uses reference equality for its keys.
    /// </summary>
    public class PointerEqualDictionary : Dictionary<IStorageObject, IStorageObject> {
        /// <summary>
        /// Keys are compared by reference, so distinct objects that report equal still get separate
        /// entries.
        /// </summary>
        public PointerEqualDictionary() : base(new PointerEqualityComparer<IStorageObject>())
        {
        }
    }
}

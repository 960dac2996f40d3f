/*
 * Pairs a getter and setter, handed to PointerBase, with the storage object and cached property
 * they read and write, so callers can tell where a value lives.
 */
using System;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Storage.Operations
{
    public class CachedPropertyPointer<T> : PointerBase<T> {
        public CachedPropertyPointer(IStorageObject storageObject, ICachedProperty cachedProperty, Func<T> getter, Action<T> setter) : base(getter, setter) {
            StorageObject = storageObject;
            CachedProperty = cachedProperty;
        }

        public IStorageObject StorageObject { get; }

        public ICachedProperty CachedProperty { get; }
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Storage.Operations;
using Zenranix.Modeler.Storage.Mpr.Storage;
using Zenranix.Modeler.Storage.TypeWalks;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Storage
{
    public static class StorageUtil
    {
        /// <summary>
        /// Makes a depth copy of the given storage object with a new identity (ID)
        /// 
        /// All cross-object references in the source graph between objects
        /// that are part of the copy will be copied.
        /// 
        /// All other cross-object references except for the 'container' references
        /// will be copied, but might turn into shallow copies.
        /// 
        /// The container reference of the root will be set to the given 'dstContainer'
        /// </summary>
        public static T MakeCopy<T>(T src, IStorageObject dstContainer, Type dstContainerType) where T: IStorageObject {
            Dictionary<IStorageObject, IStorageObject> mapping;
            return MakeCopy<T>(src, dstContainer, dstContainerType, out mapping);
        }

        /// <summary>
        /// Makes a depth copy of the given storage object with a new identity (ID)
        /// 
        /// All cross-object references in the source graph between objects
        /// that are part of the copy will be copied.
        /// 
        /// All other cross-object references except for the 'container' references
        /// will be copied, but might turn into shallow copies.
        /// 
        /// The container reference of the root will be set to the given 'dstContainer'
        /// 
        /// Stores a mapping between the copied objects, one-on-one.
        /// </summary>
        public static T MakeCopy<T>(T src, IStorageObject dstContainer, Type dstContainerType, out Dictionary<IStorageObject, IStorageObject> mapping) where T : IStorageObject {
            Cloner cloner = new Cloner(Database.TypeCache);
            mapping = new PointerEqualDictionary();

            // keepIDs is false, so each copy gets the ID set at construction and identifier
            // properties are skipped.
            return (T) cloner.Clone(src, dstContainer, dstContainerType, mapping, false);
        }

        /// <summary>
        /// Makes a depth clone of the given storage object
        /// 
        /// All cross-object references in the source graph between objects
        /// that are part of the copy will be cloned.
        /// 
        /// All other cross-object references except for the 'container' references
        /// will be cloned, but might turn into shallow clones.
        /// 
        /// The container reference of the root will be set to the given 'dstContainer'
        /// </summary>
        public static T MakeClone<T>(T src, IStorageObject dstContainer, Type dstContainerType) where T : IStorageObject {
            Dictionary<IStorageObject, IStorageObject> mapping;
            return MakeClone<T>(src, dstContainer, dstContainerType, out mapping);
        }

        /// <summary>
        /// Makes a depth clone of the given storage object
        /// 
        /// All cross-object references in the source graph between objects
        /// that are part of the copy will be cloned.
        /// 
        /// All other cross-object references except for the 'container' references
        /// will be cloned, but might turn into shallow clones.
        /// 
        /// The container reference of the root will be set to the given 'dstContainer'
        /// 
        /// Stores a mapping between the copied objects, one-on-one.
        /// </summary>
        public static T MakeClone<T>(T src, IStorageObject dstContainer, Type dstContainerType, out Dictionary<IStorageObject, IStorageObject> mapping) where T : IStorageObject {
            Cloner cloner = new Cloner(Database.TypeCache);
            mapping = new PointerEqualDictionary();

            // keepIDs is true, so every clone carries the same ID as its source object.
            return (T) cloner.Clone(src, dstContainer, dstContainerType, mapping, true);
        }

        public static void CopyTo<T>(this T src, T dst) where T : IStorageObject {
            // Copier updates dst in place and matches nested objects by ID, so both roots must
            // agree on exact type and ID.
            if (src.GetType() != dst.GetType()) {
                throw new InvalidOperationException("The objects should have the exact same type.");
            }
            if (src.ID != dst.ID) {
                throw new InvalidOperationException("The objects should have the same ID.");
            }

            Copier copier = new Copier(Database.TypeCache);
            // A fresh mapping per call redirects references inside src to their counterparts under
            // dst.
            copier.CopyTo(src, dst, new PointerEqualDictionary());
        }

        public static IEnumerable<TChild> GetAllStorageObjects<TChild>(IStorageObject obj) where TChild : class, IStorageObject {
            return CollectObjects<TChild>(obj, null, false);
        }

        /// <summary>
        /// The first object of type T under root (root included) that matches; null when none does.
        /// </summary>
        public static T Find<T>(this IStorageObject root, Func<T, bool> predicate) where T : class, IStorageObject {
            return GetAllStorageObjects<T>(root).FirstOrDefault(predicate);
        }

        public static IStorageObject Find(this IStorageObject root, Func<IStorageObject, bool> predicate) {
            return Find<IStorageObject>(root, predicate);
        }

        internal static IEnumerable<TChild> CollectObjects<TChild>(IStorageObject obj, Func<TChild, bool> shouldVisitChildren, bool skipExcludedObjects) where TChild : class {
            var cachedType = Database.TypeCache.GetTypeEqualsTypeWalk(typeof(TChild));
            // The typed callback is wrapped for the untyped walk; a null callback stays null so
            // every child is visited.
            return cachedType.CollectObjects(obj, shouldVisitChildren == null ? null : o => shouldVisitChildren((TChild) o), skipExcludedObjects).Cast<TChild>();
        }

        public static bool Contains<T>(this IStorageObject haystack, T needle) where T: class, IStorageObject {
            if (haystack == null || needle == null) {
                return false;
            }
            
            // This walks the whole tree under haystack, so the cost grows with the tree size.
            return GetAllStorageObjects<T>(haystack).Contains(needle);
        }

        public static void ForEachStorageObjectDo<T>(this IStorageObject root, Func<T, bool> work, bool skipExcludedObjects = false) where T : class {
            // CollectObjects is lazy, so the loop must run for work to be called. work is the
            // visit-children predicate: returning false stops the descent below that object.
            Validate.ArgumentNotNull(root, "root");

            // The visit is invoked via CollectObjects
            // ReSharper disable once UnusedVariable
            foreach (T obj in CollectObjects(root, work, skipExcludedObjects))
            {
            }
        }

        public static IEnumerable<CachedPropertyPointer<TProperty>> GetPrimitiveProperties<TProperty>(IStorageObject root) {
            Validate.ArgumentNotNull(root, "root");
            TypeWalk allPrimitivesWalk = Database.TypeCache.GetPropertyTypeWalk(typeof(TProperty));

            // The walk yields only objects whose type can hold a TProperty; each object then
            // yields its own matching pointers.
            foreach (IStorageObject obj in allPrimitivesWalk.CollectObjects(root)) {
                foreach (CachedPropertyPointer<TProperty> pointer in GetPropertyPointers<TProperty>(obj, StoragePropertyType.Primitives)) {
                    yield return pointer;
                }
            }
        }

        /// <summary>
        /// Calls work with the object, the property and the value of every primitive property of
        /// type TProperty of root and the objects under it.
        /// </summary>
        public static void ForEachPrimitivePropertyDo<TProperty>(this IStorageObject root, Action<IStorageObject, ICachedProperty, TProperty> work) {
            Validate.ArgumentNotNull(work, "work");

            foreach (CachedPropertyPointer<TProperty> pointer in GetPrimitiveProperties<TProperty>(root)) {
                work(pointer.StorageObject, pointer.CachedProperty, pointer.Get());
            }
        }

        /// <summary>
        /// Calls work with the object and the value of every primitive property of type TProperty of
        /// root and the objects under it.
        /// </summary>
        public static void ForEachPrimitivePropertyDo<TProperty>(this IStorageObject root, Action<IStorageObject, TProperty> work) {
            Validate.ArgumentNotNull(work, "work");

            ForEachPrimitivePropertyDo<TProperty>(root, (obj, _, value) => work(obj, value));
        }

        /// <summary>
        /// Calls work with the object and a pointer to every primitive property of type TProperty of
        /// root and the objects under it; the value is read and written through the pointer. The
        /// properties are collected first, so work may change them.
        /// </summary>
        public static void ForEachPropertyDo<TProperty>(this IStorageObject root, Action<IStorageObject, CachedPropertyPointer<TProperty>> work) {
            Validate.ArgumentNotNull(work, "work");

            foreach (CachedPropertyPointer<TProperty> pointer in GetPrimitiveProperties<TProperty>(root).ToList()) {
                work(pointer.StorageObject, pointer);
            }
        }

        public static IEnumerable<CachedPropertyPointer<TProperty>> GetOwnPrimitiveProperties<TProperty>(IStorageObject parent)
        {
            Validate.ArgumentNotNull(parent, "parent");

            return GetPropertyPointers<TProperty>(parent, StoragePropertyType.Primitives);
        }


        private static IEnumerable<CachedPropertyPointer<TProperty>> GetPropertyPointers<TProperty>(IStorageObject obj, StoragePropertyType storagePropertyType) {
            ICachedType cachedObjectType = Database.TypeCache.GetCachedType(obj.GetType());

            // Only properties whose element type is exactly TProperty match; properties of a
            // derived or base type are not returned.
            foreach (ICachedProperty objectProp in cachedObjectType.GetProperties(storagePropertyType, StorageMoment.Load, true).Where(objectProp => objectProp.ElementType == typeof(TProperty)))
            {
                if (objectProp.IsList)
                {
                    // List pointers hold the list and an index. They stay correct only while items
                    // are not inserted or removed before that index.
                    var values = (IList<TProperty>) objectProp.Property.GetValue(obj, null);
                    for (int _index = 0; _index < (values.Count); _index++)
                    {
                        // A for loop shares one variable across iterations, so each closure needs
                        // its own copy of the index.
                        var index = _index;
                        yield return new CachedPropertyPointer<TProperty>(
                            obj,
                            objectProp,
                            () => values[index],
                            v => values[index] = v);
                    }
                } 
                else {
                    // Scalar pointers read and write through the property on each access.
                    yield return new CachedPropertyPointer<TProperty>(
                        obj,
                        objectProp,
                        () => (TProperty) objectProp.Property.GetValue(obj, null),
                        v => objectProp.Property.SetValue(obj, v, null));
                }
            }
        }

        /// <summary>
        /// Each repeat of an ID after its first adds one message, so an ID seen three times gives
        /// two messages. Nested units are checked, but their contents are not.
        /// </summary>
        public static Result CheckForDuplicateGuids(IStorageUnit unit) {
            Dictionary<Guid, IStorageObject> beenThere = new Dictionary<Guid, IStorageObject>();
            List<string> duplicateMessages = new List<string>();

            ForEachStorageObjectDo<IStorageObject>(
                unit, 
                obj => {
                    IStorageObject firstObj;
                    // Each duplicate is reported against the first object seen with that ID.
                    if (beenThere.TryGetValue(obj.ID, out firstObj)) {
                        duplicateMessages.Add($"Duplicate Guid in unit {Description.TypeAndName(unit)} . Object types: {obj.GetType().FullName}, {firstObj.GetType().FullName}.");
                    } else {
                        beenThere.Add(obj.ID, obj);
                    }

                    // Continue with .NET ReferenceEquals, because this can be called
                    // on intentionally duplicated list(s) of object references during undo/redo.
                    // Also stop at nested units.
                    return obj == unit || !(obj is IStorageUnit);
                });

            // Succeeds only when no duplicate was found; otherwise the messages are joined one per
            // line.
            return Result.Conditional(
                duplicateMessages.Count == 0,
                EnumerableUtil.NewlineSeparated(duplicateMessages));
        }
    }
}

/*
 * Builds copies of storage-object graphs by walking each type's cached storage properties and
 * filling a freshly constructed instance. Clone makes a deep copy: nested objects are cloned
 * recursively into the new parent. A shared mapping from each source object to its copy lets
 * references between cloned objects point at the copies. ShallowClone keeps IDs and copies only
 * the top object, reusing non-primitive values as they are. Copier also uses ClonePrimitiveValue
 * to translate references and convert values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Zenranix.Modeler.Storage.Caches;
using System.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Storage.Operations
{
    public class Cloner
    {
        readonly ITypeCache typeCache;

        public Cloner(ITypeCache typeCache)
        {
            this.typeCache = typeCache;
        }

        /// <summary>
        /// Entry point for deep clones. With keepIDs false, the copy keeps the ID it got at
        /// construction and identifier properties are skipped.
        /// </summary>
        public IStorageObject Clone(IStorageObject src, IStorageObject container, Type containerType, Dictionary<IStorageObject, IStorageObject> mapping, bool keepIDs) {
            return DoClone(src, container, containerType, mapping, keepIDs, false);
        }

        public IStorageObject ShallowClone(IStorageObject src, IStorageObject container, Type containerType) {
            return DoClone(src, container, containerType, new Dictionary<IStorageObject, IStorageObject>(), true, true);
        }

        IStorageObject DoClone(IStorageObject src, IStorageObject container, Type containerType, Dictionary<IStorageObject, IStorageObject> mapping, bool keepIDs, bool shallow) {
            var cachedType = typeCache.GetCachedType(src.GetType());

            IStorageObject copy = Construct(src.GetType(), container, containerType);
            if (keepIDs)
                copy.ID = src.ID;

            // Registered before properties are walked, so later references to src in the graph
            // resolve to this copy through ClonePrimitiveValue. If src is already in the mapping,
            // Add throws.
            mapping.Add(src, copy);

            foreach (var property in cachedType.GetProperties(StoragePropertyType.All, StorageMoment.Load, true)) {
                if (!keepIDs && property.Attribute.IsIdentifier)
                    continue; // Skip identifier, since id is set by construction.

                if (property.IsList) {
                    IList srcList  = (IList)property.Property.GetValue(src, null);
                    IList copyList = (IList)property.Property.GetValue(copy, null);

                    // Cleared so the copy's list ends up holding only the converted source items,
                    // in source order.
                    copyList.Clear();

                    foreach (object obj in srcList) {
                        copyList.Add(CloneValue(copy, property, mapping, keepIDs, shallow, obj));
                    }
                }
                else {
                    property.Property.SetValue(copy, CloneValue(copy, property, mapping, keepIDs, shallow, property.Property.GetValue(src, null)), null);
                }
            }

            return copy;
        }

        object CloneValue(IStorageObject dstContainer, ICachedProperty property, Dictionary<IStorageObject, IStorageObject> mapping, bool keepIds, bool shallow, object value) {
            if (value == null) {
                return null;
            }
            if (property.IsPrimitive) {
                return ClonePrimitiveValue(property, mapping, value, dstContainer);
            }
            // In shallow mode a non-primitive value is returned as is, so the copy shares that
            // object with the source.
            if (shallow) {
                return value;
            }
            return Clone((IStorageObject) value, dstContainer, dstContainer.GetType(), mapping, keepIds);
        }

        public object ClonePrimitiveValue(ICachedProperty primitiveProp, Dictionary<IStorageObject, IStorageObject> mapping, object obj, IStorageObject dstContainer) {
            // An element type known to the type cache is treated as a reference. It is swapped for
            // its copy if that object was already cloned into this mapping; otherwise the original
            // reference is kept.
            if (typeCache.HasType(primitiveProp.ElementType)) {
                // Unit reference
                IStorageObject srcObject = obj as IStorageObject;
                IStorageObject dstObject;
                if (srcObject == null || !mapping.TryGetValue(srcObject, out dstObject)) {
                    // obj refers to an object that has not been cloned.
                    return obj;
                }
                return dstObject;
            }

            // Values the cache can't convert are passed through unchanged. Convertible ones are
            // round-tripped through their storage form to get a separate value.
            if (!typeCache.CanConvertType(primitiveProp.ElementType)) {
                return obj;
            }

            // PERF: Also strings are cloned this way.
            return typeCache.ConvertFromStorage(dstContainer, primitiveProp.ElementType, typeCache.ConvertToStorage(primitiveProp.ElementType, obj));
        }

        /// <summary>
        /// Creation goes through the cached type, so the new instance is tied to the given
        /// container and container type.
        /// </summary>
        IStorageObject Construct(Type type, IStorageObject container, Type containerType) {
            return typeCache.GetCachedType(type).CreateInstance(container, containerType);
        }
    }
}

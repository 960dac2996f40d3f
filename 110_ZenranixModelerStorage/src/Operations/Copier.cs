/*
 * Updates an existing object in place so its contents match a source object of the same type.
 * CopyTo records src to dst in the mapping, then walks the content properties. Primitive values go
 * through the Cloner's conversion. A child object whose ID matches a child already in dst is
 * copied into recursively; otherwise a clone that keeps the source IDs takes its place. Reusing
 * matched objects keeps their identity in the destination graph.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Reflection;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Storage.Operations
{
    public class Copier
    {
        readonly ITypeCache typeCache;
        readonly Cloner cloner;

        public Copier(ITypeCache typeCache)
        {
            this.typeCache = typeCache;
            this.cloner = new Cloner(typeCache);
        }

        public void CopyTo(IStorageObject src, IStorageObject dst, Dictionary<IStorageObject, IStorageObject> mapping)
        {
            // Registered first, so references to src met deeper in the walk are redirected to dst.
            mapping.Add(src, dst);

            foreach (var property in typeCache.GetCachedType(src.GetType()).GetProperties(StoragePropertyType.Contents, StorageMoment.Load, true)) {
                if (property.IsPrimitive) {
                    HandlePrimitiveProperty(src, dst, mapping, property);
                } else {
                    HandleObjectProperty(src, dst, mapping, property);
                }
            }
        }

        void HandlePrimitiveProperty(IStorageObject src, IStorageObject dst, Dictionary<IStorageObject, IStorageObject> mapping, ICachedProperty primitiveProp) {
            PropertyInfo propInfo = primitiveProp.Property;

            if (primitiveProp.IsList) {
                IList srcList = (IList) propInfo.GetValue(src, null);
                IList dstList = (IList) propInfo.GetValue(dst, null);

                dstList.Clear();

                foreach (object obj in srcList) {
                    dstList.Add(cloner.ClonePrimitiveValue(primitiveProp, mapping, obj, dst));
                }
            }
            else {
                object srcObj = propInfo.GetValue(src, null);
                // Null is written straight through; ClonePrimitiveValue is only called with a
                // value.
                object dstObj = srcObj == null ? null : cloner.ClonePrimitiveValue(primitiveProp, mapping, srcObj, dst);
                propInfo.SetValue(dst, dstObj, null);
            }
        }

        void HandleObjectProperty(IStorageObject src, IStorageObject dst, Dictionary<IStorageObject, IStorageObject> mapping, ICachedProperty objectProp) {
            PropertyInfo propInfo = objectProp.Property;
            if (objectProp.IsList) {
                IList srcList  = (IList) propInfo.GetValue(src, null);
                IList dstList  = (IList) propInfo.GetValue(dst, null);

                // Indexes the current destination children by ID. For example, copying a source
                // list [A, B] onto a destination [B, C] copies into the existing B, clones A, and
                // drops C, giving [A', B]. If two destination children share an ID, the later one
                // wins.
                var dstIndex = new Dictionary<Guid, IStorageObject>();
                foreach (IStorageObject obj in dstList) {
                    dstIndex[obj.ID] = obj;
                }

                dstList.Clear();

                foreach (IStorageObject obj in srcList) {
                    IStorageObject dstObject;
                    if (dstIndex.TryGetValue(obj.ID, out dstObject))
                        CopyTo(obj, dstObject, mapping); // Reuse object in multiassignments
                    else
                        dstObject = cloner.Clone(obj, dst, dst.GetType(), mapping, true);
                    dstList.Add(dstObject);
                }
            }
            else {
                IStorageObject srcObj = (IStorageObject) propInfo.GetValue(src, null);
                IStorageObject dstObj = (IStorageObject) propInfo.GetValue(dst, null);

                // A null source clears the destination property, and the write is skipped when it
                // is already null.
                if (srcObj == null) { // null means the source does not contain a value.
                    if (dstObj != null) {
                        propInfo.SetValue(dst, null, null);
                    }
                }
                else {
                    // When the IDs match, the existing destination object is updated. Otherwise it
                    // is replaced by a clone that carries the source IDs.
                    if (dstObj != null && srcObj.ID == dstObj.ID) { // Same, so reuse the object.
                        CopyTo(srcObj, dstObj, mapping);
                    }
                    else {
                        propInfo.SetValue(dst, cloner.Clone(srcObj, dst, dst.GetType(), mapping, true), null);
                    }
                }
            }
        }
    }
}

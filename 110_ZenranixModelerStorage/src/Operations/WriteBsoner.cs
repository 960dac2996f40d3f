/*
 * Serializes a storage object graph into BSON bytes. GenerateBsonContents wraps a memory stream in
 * a BsonDataWriter and hands the unit to WriteBsonObject. WriteBsonObject writes an $ID and $Type
 * header, then each property the type cache reports, recursing through WriteBsonValue for nested
 * storage objects. In save mode properties are ordered by attribute name, contained units can be
 * included, and every list starts with a list-kind marker. Deploy mode uses deploy-time contents
 * in cache order, without markers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Modeler.Storage.Caches;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;

namespace Zenranix.Modeler.Storage.Operations
{
    public class WriteBsoner : IWriteBsoner
    {
        /// <summary>
        /// Supplies property metadata, storage-type checks and value converters for every object
        /// written.
        /// </summary>
        private readonly ITypeCache typeCache;
        /// <summary>
        /// When true, selects deploy-moment properties and leaves out list-kind markers.
        /// </summary>
        private readonly bool isDeploy;
        /// <summary>
        /// Only has an effect in save mode, where it widens the property set to include contained
        /// units.
        /// </summary>
        private readonly bool writeContainedUnits;

        public WriteBsoner(ITypeCache typeCache, bool isDeploy, bool writeContainedUnits = false)
        {
            this.typeCache = typeCache;
            this.isDeploy = isDeploy;
            this.writeContainedUnits = writeContainedUnits;
        }

        public byte[] GenerateBsonContents(IStorageUnit unit)
        {
            // The writer is disposed before ToArray so its output is flushed; ToArray still works
            // on a closed MemoryStream.
            using (var memoryStream = new MemoryStream())
            {
                using (var bsonWriter = new BsonDataWriter(memoryStream))
                {
                    WriteBson(bsonWriter, unit);
                }
                return memoryStream.ToArray();
            }
        }

        public void WriteBson(BsonDataWriter writer, IStorageUnit unit)
        {
            WriteBsonObject(writer, unit);
        }

        public void WriteBsonObject(BsonDataWriter writer, IStorageObject obj)
        {
            var type = this.typeCache.GetCachedType(obj.GetType());

            writer.WriteStartObject();

            WriteIDAndType(writer, type, obj);
            IEnumerable<ICachedProperty> properties;
            if (!this.isDeploy)
            {
                // Sorting by attribute name keeps save output independent of the order the cache
                // returns properties in.
                properties = type.GetProperties(this.writeContainedUnits ? StoragePropertyType.ContentsAndContainedUnits : StoragePropertyType.Contents, StorageMoment.Save, true).OrderBy(p => p.Attribute.Name);
            }
            else
            {
                // Deploy output keeps the cache's property order unchanged.
                properties = type.GetProperties(StoragePropertyType.Contents, StorageMoment.Deploy, true);
            }

            foreach (ICachedProperty prop in properties)
            {
                writer.WritePropertyName(prop.Attribute.Name);

                var value = prop.Property.GetValue(obj, null);
                if (prop.IsList)
                {
                    writer.WriteStartArray();

                    // The marker becomes the first array element, so a reader of save output must
                    // consume it before the items.
                    if (!this.isDeploy)
                    {
                        writer.WriteValue(GetListType(prop));
                    }

                    foreach (object item in (IList)value)
                    {
                        WriteBsonValue(writer, prop, item);
                    }
                    writer.WriteEndArray();
                }
                else
                {
                    WriteBsonValue(writer, prop, value);
                }
            }

            writer.WriteEndObject();
        }

        public static void WriteIDAndType(BsonDataWriter writer, ICachedType type, IStorageObject obj)
        {
            writer.WritePropertyName("$ID");
            // A null object is written as the 16 bytes of Guid.Empty.
            writer.WriteValue(GetObjectId(obj));

            writer.WritePropertyName("$Type");
            writer.WriteValue(type.Attribute.QualifiedName);
        }

        private static byte[] GetObjectId(IStorageObject obj)
        {
            return (obj?.ID ?? Guid.Empty).ToByteArray();
        }

        private static StorageListType GetListType(ICachedProperty listProperty)
        {
            // Primitive is checked first, so a primitive list whose attribute is also mergeable is
            // tagged Primitive.
            if (listProperty.IsPrimitive)
            {
                return StorageListType.Primitive;
            }

            if (listProperty.Attribute.Mergeable)
            {
                return StorageListType.ObjectMergeable;
            }

            return StorageListType.Object;
        }

        private void WriteBsonValue(JsonWriter writer, ICachedProperty prop, object value)
        {
            // Values of a cached storage type are written either as a reference ID or as an
            // embedded object.
            if (this.typeCache.HasType(prop.ElementType))
            {
                // Here IsPrimitive means store only the referenced object's ID; a null reference
                // becomes Guid.Empty bytes, not a BSON null.
                if (prop.IsPrimitive)
                {
                    writer.WriteValue(GetObjectId((IStorageObject)value));
                    return;
                }

                if (value == null)
                {
                    writer.WriteNull();
                    return;
                }

                // Recurses into the nested object; the cast relies on the writer being the
                // BsonDataWriter passed in by WriteBsonObject.
                WriteBsonObject((BsonDataWriter)writer, (IStorageObject)value);
                return;
            }

            // The cache's converters take precedence over the enum, int and DateTime cases below.
            if (this.typeCache.CanConvertType(prop.ElementType))
            {
                value = this.typeCache.ConvertToStorage(prop.ElementType, value);
            }
            else if (prop.ElementType.IsEnum)
            {
                // Enums are stored by name: a member named Red is written as "Red", not as its
                // number.
                value = value.ToString();
            }
            else if (prop.ElementType == typeof (int))
            {
                // An int is widened so it is written as a 64-bit integer; 5 is stored as Int64 5.
                value = Convert.ToInt64(value);
            }
            else if (prop.ElementType == typeof(DateTime))
            {
                // Only UTC values pass; Local or Unspecified kinds throw instead of being
                // converted.
                if (((DateTime)value).Kind != DateTimeKind.Utc)
                {
                    throw new InvalidOperationException("Non-UTC DateTime value found in property '" + prop.Property.Name + "' of object of type '" + prop.Property.DeclaringType?.FullName + "'.");
                }
            }

            if (value == null)
            {
                // A null string is written as "", so null and empty cannot be told apart
                // afterwards; a null of any other type, including a converter's null result,
                // throws.
                if (prop.ElementType == typeof (string))
                {
                    value = "";
                }
                else
                {
                    throw new InvalidOperationException("Null value found in primitive property '" + prop.Property.Name + "' of object of type '" + prop.Property.DeclaringType?.FullName + "'.");
                }
            }

            writer.WriteValue(value);
        }
    }
}

/*
 * Serializes storage objects to BSON using cached type metadata. Each object becomes a document
 * holding $ID and $Type, followed by one field per selected storage property, and embedded objects
 * are written by recursing through WriteBsonObject. The constructor flags pick the field set. A
 * save writes Contents properties, or All properties when writeContainedUnits is set, sorted by
 * storage name, while a deploy writes Contents properties selected for the Deploy moment in cache
 * order.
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
    public class UnitWriter : IUnitWriter
    {
        private readonly ITypeCache typeCache;
        private readonly bool isDeploy;
        private readonly bool writeContainedUnits;

        public UnitWriter(ITypeCache typeCache, bool isDeploy = false, bool writeContainedUnits = false)
        {
            this.typeCache = typeCache;
            this.isDeploy = isDeploy;
            this.writeContainedUnits = writeContainedUnits;
        }

        /// <summary>
        /// The writer is disposed before ToArray, so the returned bytes hold its complete output
        /// for the unit.
        /// </summary>
        public byte[] GenerateBsonContents(IStorageUnit unit)
        {
            using (var writeStream = new MemoryStream())
            {
                using (var writer = new BsonDataWriter(writeStream))
                {
                    WriteBson(writer, unit);
                }
                return writeStream.ToArray();
            }
        }

        public void WriteBson(BsonDataWriter writer, IStorageUnit unit)
        {
            this.WriteBsonObject(writer, unit);
        }

        public void WriteBsonObject(BsonDataWriter writer, IStorageObject obj)
        {
            var type = typeCache.GetCachedType(obj.GetType());

            writer.WriteStartObject();

            WriteIDAndType(writer, type, obj);

            IEnumerable<ICachedProperty> properties;
            if (!isDeploy)
            {
                var propertyTypes = writeContainedUnits
                    ? StoragePropertyType.All
                    : StoragePropertyType.Contents;
                // Sorting by storage name makes the field order of saved contents independent of
                // the order in which the cache returns properties.
                properties = type.GetProperties(propertyTypes, StorageMoment.Save, true).OrderBy(p => p.Attribute.Name);
            }
            else
            {
                properties = type.GetProperties(StoragePropertyType.Contents, StorageMoment.Deploy, true);
            }
            foreach (var prop in properties)
            {
                writer.WritePropertyName(prop.Attribute.Name);

                var value = prop.Property.GetValue(obj, null);
                if (prop.IsList)
                {
                    writer.WriteStartArray();
                    // A saved list starts with a StorageListType marker as its first element,
                    // followed by the items; deploy arrays hold the items alone.
                    if (!isDeploy) // Deploy does not use storage list types
                        writer.WriteValue(GetListType(prop));

                    var list = (IList)value;
                    foreach (object obj2 in list)
                    {
                        WriteBsonValue(writer, prop, obj2);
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
            writer.WriteValue(GetObjectId(obj));

            writer.WritePropertyName("$Type");
            writer.WriteValue(type.Attribute.QualifiedName);
        }

        private static byte[] GetObjectId(IStorageObject obj)
        {
            // A null object is written as the bytes of Guid.Empty, so an absent reference keeps
            // the same binary form as a present one.
            return (obj == null ? Guid.Empty : obj.ID).ToByteArray();
        }

        /// <summary>
        /// Primitive is checked first, so the Mergeable attribute only affects lists of objects.
        /// </summary>
        private static StorageListType GetListType(ICachedProperty listProperty)
        {
            if (listProperty.IsPrimitive)
                return StorageListType.Primitive;
            if (listProperty.Attribute.Mergeable)
                return StorageListType.ObjectMergeable;
            return StorageListType.Object;
        }

        /// <summary>
        /// Storage types are handled first: a primitive property writes only the value's ID, while
        /// a non-primitive one embeds the full object or a BSON null. Other values are normalized
        /// in order: a registered cache conversion wins, then enums become their name, int widens
        /// to Int64, and DateTime must be UTC.
        /// </summary>
        private void WriteBsonValue(BsonDataWriter writer, ICachedProperty prop, object value)
        {
            if (typeCache.HasType(prop.ElementType))
            {
                if (prop.IsPrimitive)
                {
                    writer.WriteValue(GetObjectId((IStorageObject) value));
                }
                else
                {
                    if (value == null)
                    {
                        writer.WriteNull();
                    }
                    else
                    {
                        WriteBsonObject(writer, (IStorageObject) value);
                    }
                }
                return;
            }

            if (typeCache.CanConvertType(prop.ElementType))
            {
                value = typeCache.ConvertToStorage(prop.ElementType, value);
            }
            else if (prop.ElementType.IsEnum)
            {
                value = value.ToString();
            }
            else if (prop.ElementType == typeof(int))
            {
                // For example, an int 42 is written as the 64-bit integer 42.
                value = Convert.ToInt64(value);
            }
            else if (prop.ElementType == typeof(DateTime))
            {
                var date = (DateTime)value;
                if (date.Kind != DateTimeKind.Utc)
                {
                    throw new InvalidOperationException($"Non-UTC DateTime value found in property '{prop.Property.Name}' of object of type '{prop.Property.DeclaringType?.FullName}'.");
                }
            }

            // The null check runs after conversion, so a converter can turn null into a value. A
            // remaining null becomes an empty string for string properties and throws for any
            // other type.
            if (value == null)
            {
                if (prop.ElementType == typeof(string))
                {
                    value = "";
                }
                else
                {
                    throw new InvalidOperationException($"Null value found in primitive property '{prop.Property.Name}' of object of type '{prop.Property.DeclaringType?.FullName}'.");
                }
            }

            writer.WriteValue(value);
        }
    }
}

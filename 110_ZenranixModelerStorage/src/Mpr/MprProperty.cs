/*
 * Holds one named property of an MprObject: flags saying whether it is a pointer, primitive, list
 * or mergeable, and a value that is a primitive, a Guid, an MprObject or a list of either. The
 * flags come from the container's cached type or, without a type cache, from the JSON shape and
 * the name suffix. Init then turns the JSON token into Value, and WriteBson and CollectStats walk
 * that same Value using the flags, so flags and Value type must agree. Lists carry a leading type
 * marker that is skipped on read and written back on write.
 */
using Zenranix.Modeler.Storage.Caches;
using Newtonsoft.Json.Bson;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Zenranix.Modeler.Storage.Mpr;

[DebuggerDisplay("Property {Name}: {Value}")]
public class MprProperty
{
    public string Name { get; private set; }
    public bool IsPointer { get; private set; }
    public bool IsPrimitive { get; private set; }
    public bool IsMergeable { get; private set; }
    public bool IsList { get; private set; }
    public Object Value { get; set; }

    /// <summary>
    /// Constructor used for for parsing json.
    /// </summary>
    public MprProperty(ICachedType containerType, JProperty property)
    {
        Name = property.Name;
        // The property must be declared on the container type with a matching attribute name;
        // First throws InvalidOperationException when none matches.
        var typeProperty = containerType.GetProperties(StoragePropertyType.All, StorageMoment.Save, true)
            .First(cp => cp.Attribute.Name == Name);
        IsPrimitive = typeProperty.IsPrimitive;
        IsPointer = typeProperty.Attribute.StorageType == StorageType.Pointer;
        IsMergeable = typeProperty.Attribute.Mergeable;
        IsList = typeProperty.IsList;

        // Init runs only after the flags are set, because it reads IsPrimitive and, through
        // HandleJsonValue, IsPointer.
        Init(property.Value);
    }

    /// <summary>
    /// Constructor used for testing.
    /// </summary>
    public MprProperty(JProperty property)
    {
        Name = property.Name;
        InitWithoutTypeCache(property);
    }

    private void InitWithoutTypeCache(JProperty property)
    {
        JToken valueToken = property.Value;

        // Set before HandleJsonValue is called below, so pointer byte arrays are already turned
        // into Guids when testing for a primitive value.
        IsPointer = IsPointerProperty(Name);

        if (valueToken is JArray)
        {
            IsList = true;
            // The first array element is the list type marker; for example, an array starting with
            // 3 gives a mergeable object list.
            StorageListType listType = GetListType((JArray) valueToken);
            IsPrimitive = listType == StorageListType.Primitive;
            IsMergeable = listType == StorageListType.ObjectMergeable;
        }
        else
        {
            if (valueToken is JValue)
            {
                // A JSON null counts as non-primitive, so a null non-list value is treated like a
                // null object reference.
                IsPrimitive = HandleJsonValue(valueToken) != null;
            }
            // Without a type cache, the mergeability of a non-list property comes from the name
            // suffix alone.
            IsMergeable = Name.EndsWith("_Mergeable");
        }

        Init(valueToken);
    }

    private static StorageListType GetListType(JArray array)
    {
        // Expects the array to start with a numeric marker; an empty array fails on this index
        // before the switch is reached.
        int type = Convert.ToInt32(((JValue)array[0]).Value);
        switch (type)
        {
            case 1: return StorageListType.Primitive;
            case 2: return StorageListType.Object;
            case 3: return StorageListType.ObjectMergeable;
            default:
                throw new InvalidOperationException("Unknown storage list type " + type);
        }
    }

    /// <summary>
    /// Constructor used for unit tests.
    /// </summary>
    public MprProperty(string name, bool isMergeable, object value)
    {
        Name = name;
        IsPointer = IsPointerProperty(name);
        // Anything non-null that is not an MprObject or an object list counts as primitive,
        // including a List<object>, which together with IsList makes a primitive list.
        IsPrimitive = value is not MprObject && value is not List<MprObject> && value != null;
        IsMergeable = isMergeable;
        IsList = value is List<object> || value is List<MprObject>;
        Value = value;
    }

    private void Init(JToken value)
    {
        if (value is JArray)
        {
            // Skip(1) drops the leading list type marker; for example, [1, "a", "b"] yields a
            // List<object> with two items.
            if (IsPrimitive)
                Value = new List<object>(value.Skip(1).Select(HandleJsonValue));
            else
                Value = new List<MprObject>(value.Skip(1).Select(t => new MprObject((JObject) t)));
        }
        else if (value is JValue)
        {
            Value = HandleJsonValue(value);
        }
        else
        {
            // Any token that is neither an array nor a value is cast to JObject and wrapped as a
            // nested object.
            Value = new MprObject((JObject) value);
        }
    }

    private object HandleJsonValue(JToken valueToken)
    {
        Object value = ((JValue) valueToken).Value;
        if (!IsPointer || value == null)
            return value;
        // Pointer values are stored as byte arrays and come back as Guids; a null pointer value
        // stays null.
        return new Guid((Byte[]) value);
    }

    public static bool IsPointerProperty(string propertyName)
    {
        // Matches by suffix only, so both "OwnerPointer" and "OwnerPointers" count as pointers,
        // whatever the rest of the name is.
        return propertyName.EndsWith("Pointer") || propertyName.EndsWith("Pointers");
    }

    public void WriteBson(BsonDataWriter writer)
    {
        writer.WritePropertyName(Name);
        if (IsList)
        {
            writer.WriteStartArray();
            // The marker goes in as the first array element, so reading it back through
            // GetListType and Init's Skip(1) sees the same layout; primitive wins over mergeable
            // when both flags are set.
            if (IsPrimitive)
                writer.WriteValue(StorageListType.Primitive);
            else if (IsMergeable)
                writer.WriteValue(StorageListType.ObjectMergeable);
            else
                writer.WriteValue(StorageListType.Object);
            if (IsPrimitive)
            {
                // This cast and the one below require Value to be exactly the List<object> or
                // List<MprObject> that Init or the test constructor stored.
                foreach (Object value in (List<Object>)Value)
                {
                    WritePrimitiveValue(writer, value);
                }
            }
            else
            {
                foreach (MprObject mprObject in (List<MprObject>)Value)
                {
                    mprObject.WriteBson(writer);
                }
            }
            writer.WriteEndArray();
        }
        else
        {
            if (IsPrimitive)
            {
                WritePrimitiveValue(writer, Value);
            }
            else
            {
                // Null pointer
                if (Value == null)
                {
                    writer.WriteNull();
                }
                else
                {
                    ((MprObject)Value).WriteBson(writer);
                }
            }
        }
    }

    private static void WritePrimitiveValue(BsonDataWriter writer, object value)
    {
        if (value is Guid guid)
        {
            // Guid.ToByteArray is the inverse of the new Guid(byte[]) in HandleJsonValue, so
            // pointer values survive a write followed by a read.
            value = guid.ToByteArray();
        }

        writer.WriteValue(value);
    }

    public void CollectStats(MprStats stats, string containerTypeName)
    {
        // Primitive values are recorded under the container-qualified name, such as "Page.Title",
        // while AddPropertyName receives only the bare name.
        string fullName = containerTypeName + "." + Name;

        stats.AddPropertyName(Name);
        if (IsList)
        {
            // The IList cast works for both list types; for example, a two-item list is counted as
            // a three-element array.
            stats.AddArray(((System.Collections.IList)Value).Count + 1); // The array containes a leading integer.
            if (IsPrimitive)
            {
                foreach (Object value in (List<Object>)Value)
                {
                    stats.AddPrimitiveValue(fullName, value);
                }
            }
            else
            {
                foreach (MprObject mprObject in (List<MprObject>)Value)
                {
                    mprObject.CollectStats(stats);
                }
            }
        }
        else
        {
            if (IsPrimitive)
            {
                stats.AddPrimitiveValue(fullName, Value);
            }
            else
            {
                // Null pointer
                if (Value == null)
                {
                    stats.AddNull();
                }
                else
                {
                    ((MprObject)Value).CollectStats(stats);
                }
            }
        }
    }
}

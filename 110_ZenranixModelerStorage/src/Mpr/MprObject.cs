/*
 * Models a schema-free object from unit contents: a GUID, a type name and an ordered list of named
 * properties whose values may be primitives, nested MprObjects or lists of them. Objects are built
 * empty and filled with AddProperty or SetProperty, or parsed through FromBson, which hands the
 * parsed JObject to the second constructor. ToBson and WriteBson write the same shape back: $ID,
 * then $Type, then each property in list order. CreateDictionary and GetContainedObjects walk the
 * nested objects reachable through non-primitive properties.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using Newtonsoft.Json.Linq;

namespace Zenranix.Modeler.Storage.Mpr
{
    [DebuggerDisplay("Object {ID} {Type}")]
    public class MprObject
    {
        public MprObject(Guid id, string type)
        {
            ID = id;
            Type = type;
            Properties = new List<MprProperty>();
        }

        /// <summary>
        /// Fields whose names start with "$", such as $ID and $Type, are metadata and never become
        /// properties. The static UseTypeCache flag picks how properties are built: with the cache,
        /// the independent-properties flag and each property come from the cached type; without it,
        /// the flag is inferred from whether the type name contains "_IndependentProperties".
        /// </summary>
        public MprObject(JObject data)
        {
            ID = ContentsUtil.GetGuidFromBson(data["$ID"]);
            Type = Convert.ToString(((JValue) data["$Type"].ThrowIfNull()).Value);

            if (UseTypeCache)
            {
                var cachedType = Database.TypeCache.GetCachedType(Type);
                IndependentProperties = cachedType.Attribute.IndependentProperties;
                Func<JProperty, MprProperty> construct = p => new MprProperty(cachedType, p);
                Properties = new List<MprProperty>(data.Properties().Where(p => !p.Name.StartsWith("$")).Select(construct));
            }
            else
            {
                IndependentProperties = Type.Contains("_IndependentProperties");
                Func<JProperty, MprProperty> construct = p => new MprProperty(p);
                Properties = new List<MprProperty>(data.Properties().Where(p => !p.Name.StartsWith("$")).Select(construct));
            }
        }

        /// <summary> 
        /// Determines whether the type cache is used when an MprObject is constructed from BSON data.
        /// All instances use the cache by default.
        /// </summary> 
        public static bool UseTypeCache { get; set; } = true;

        public Guid ID { get; set; }
        public string Type { get; private set; }
        public List<MprProperty> Properties { get; }
        public bool IndependentProperties { get; }

        /// <summary>
        /// Reading an unknown property returns null, the same as a property whose value is null;
        /// writing one throws, so new properties must go through AddProperty or SetProperty.
        /// </summary>
        public object this[string propertyName]
        {
            get { return GetProperty(propertyName)?.Value; }
            set
            {
                var property = GetProperty(propertyName);
                if (property == null)
                    throw new InvalidOperationException("unknown property '" + propertyName + "'");

                property.Value = value;
            }
        }

        public MprProperty GetProperty(string propertyName)
        {
            return Properties.Find(p => p.Name == propertyName);
        }

        /// <summary>
        /// Unlike SetProperty, this rejects a name that already exists instead of overwriting its
        /// value.
        /// </summary>
        public void AddProperty(string propertyName, bool isMergeable, object value)
        {
            if (Properties.Exists(p => p.Name == propertyName))
            {
                throw new InvalidOperationException("property '" + propertyName + "' already exists");
            }
            Properties.Add(new MprProperty(propertyName, isMergeable, value));
        }

        /// <summary>
        /// When the name exists, the value is updated in place and isMergeable is ignored;
        /// otherwise a new property is appended at the end of the list.
        /// </summary>
        public void SetProperty(string propertyName, bool isMergeable, object value)
        {
            var prop = this.GetProperty(propertyName);
            if (prop != null)
                prop.Value = value;
            else
                Properties.Add(new MprProperty(propertyName, isMergeable, value));
        }

        public List<MprObject> GetObjects(string propertyName)
        {
            return GetValue<List<MprObject>>(propertyName);
        }

        public List<object> GetValues(string propertyName)
        {
            return GetValue<List<object>>(propertyName);
        }

        public MprObject GetObject(string propertyName)
        {
            return GetValue<MprObject>(propertyName);
        }

        public object GetValue(string propertyName)
        {
            return this[propertyName];
        }

        /// <summary>
        /// A plain cast: an unknown property gives null, which a reference type accepts but which
        /// throws NullReferenceException when unboxed to a value type.
        /// </summary>
        public TValue GetValue<TValue>(string propertyName)
        {
            return (TValue)GetValue(propertyName);
        }

        /// <summary>
        /// The bytes are taken only after the writer's using block has disposed it, so everything
        /// the writer produced is in the stream.
        /// </summary>
        public byte[] ToBson()
        {
            using (var writeStream = new MemoryStream())
            {
                using (var writer = new BsonDataWriter(writeStream))
                {
                    WriteBson(writer);
                }
                return writeStream.ToArray();
            }
        }

        public void WriteBson(BsonDataWriter writer)
        {
            writer.WriteStartObject();

            writer.WritePropertyName("$ID");
            // The ID is written as the GUID's 16-byte array rather than as its string form.
            writer.WriteValue(ID.ToByteArray());

            writer.WritePropertyName("$Type");
            writer.WriteValue(Type);

            foreach (var mprProperty in Properties)
            {
                mprProperty.WriteBson(writer);
            }

            writer.WriteEndObject();
        }

        public override string ToString()
        {
            return $"{{ $ID: {ID}, $Type: {Type} }}";
        }

        public Dictionary<Guid, MprObject> CreateDictionary()
        {
            var result = new Dictionary<Guid, MprObject>();
            this.AddToDictionary(result);
            return result;
        }

        /// <summary>
        /// Adds this object first and then recurses into each contained object, so the map covers
        /// the whole tree. IDs must be unique across that tree: if a nested object repeats an ID
        /// already added, the ArgumentException from Dictionary.Add is rethrown as
        /// InvalidOperationException naming that ID and type.
        /// </summary>
        private void AddToDictionary(Dictionary<Guid, MprObject> dict)
        {
            try
            {
                dict.Add(ID, this);
            }
            catch (ArgumentException e)
            {
                throw new InvalidOperationException("MprObject.AddToDictionary: Object with ID '" + ID + "' and type '" + Type + "' is already present.", e);
            }
            foreach (var obj in GetContainedObjects())
            {
                obj.AddToDictionary(dict);
            }
        }

        /// <summary>
        /// Lazily yields direct children only. List properties contribute every element in order,
        /// and single-object properties contribute their value unless it is null.
        /// </summary>
        public IEnumerable<MprObject> GetContainedObjects()
        {
            foreach (var prop in Properties.FindAll(p => !p.IsPrimitive))
            {
                if (prop.IsList)
                {
                    foreach (var o in (IEnumerable<MprObject>)prop.Value)
                    {
                        yield return o;
                    }
                }
                else
                {
                    var mprObject = (MprObject)prop.Value;
                    if (mprObject != null)
                    {
                        yield return mprObject;
                    }
                }
            }
        }

        public static MprObject FromBson(byte[] bson)
        {
            return new MprObject(ContentsUtil.ParseBson(bson));
        }

        /// <summary>
        /// Counts this object under its own type, then lets each property record itself with that
        /// type as its owner.
        /// </summary>
        public void CollectStats(MprStats stats)
        {
            stats.AddObject(Type);
            foreach (var prop in Properties)
            {
                prop.CollectStats(stats, Type);
            }
        }
    }
}

/*
 * Reads catalog items from JSON. Each object is loaded in full, its Type property selects the
 * subclass, and a new instance of that subclass is filled from the same object. Writing is not
 * supported.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Zenranix.Modeler.DataHubConnector.Catalog
{
    internal class ItemConverter : JsonConverter<Item>
    {
        public override Item ReadJson(JsonReader reader, Type objectType, Item existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            if (!typeof(Item).IsAssignableFrom(objectType))
            {
                throw new JsonSerializationException($"The 'ItemConverter' converter cannot convert objects of type {objectType}.");
            }

            var jObject = JObject.Load(reader);

            // The JObject lookup is case-sensitive, so a property spelled "type" is treated as
            // missing and raises the exception below.
            var typeToken = jObject["Type"];

            if (typeToken == null)
            {
                throw new JsonSerializationException("The json representation of the item must contain a 'Type' property.");
            }

            Item item = null;

            var type = typeToken.ToObject<string>();
            // For example, {"Type":"Attribute","EdmxType":"x"} yields an AttributeItem. Any other
            // value, including a JSON null Type, leaves item null, and the method returns null.
            switch (type)
            {
                case "DataSource":
                    item = new DataSourceItem();
                    break;
                case "Association":
                    item = new AssociationItem();
                    break;
                case "Attribute":
                    item = new AttributeItem();
                    break;
            }

            if (item != null)
            {
                // Sets members on the instance made above, through a new reader over the loaded
                // object, because JObject.Load has already read past it in the original reader.
                serializer.Populate(jObject.CreateReader(), item);
            }

            return item;
        }

        /// <summary>
        /// Because CanWrite is false, the serializer does not call WriteJson.
        /// </summary>
        public override bool CanWrite { get; } = false;

        public override void WriteJson(JsonWriter writer, Item value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}

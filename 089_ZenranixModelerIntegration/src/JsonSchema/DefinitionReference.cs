/*
 * Builds schemas that point at a named entry under #/definitions, either directly through $ref or,
 * for lists, as an array whose items carry the $ref.
 */
using System;
using Newtonsoft.Json.Linq;
using Zenranix.Modeler.Integration.JsonSchema;

namespace Zenranix.Modeler.Integration.JsonSchema
{
    public class DefinitionReference
    {
        private readonly Uri reference;

        public DefinitionReference(string definitionKey)
        {
            // For the key Order, the relative reference is #/definitions/Order.
            reference = new Uri("#/definitions/" + definitionKey, UriKind.Relative);
        }

        public JSchema JSchema(bool isList)
        {
            return isList? new JSchema
            {
                Type = JSchemaType.Array,
                ExtensionData = {["items"] = new JObject {["$ref"] = new JValue(reference)}}
            } : new JSchema
            {
                Type = JSchemaType.None,
                ExtensionData = {["$ref"] = new JValue(reference)}
            };
        }
    }
}

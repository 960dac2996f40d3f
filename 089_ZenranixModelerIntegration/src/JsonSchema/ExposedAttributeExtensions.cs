/*
 * Builds an exposed attribute's schema from its attribute type, then adds its documentation as the
 * description and, for OpenAPI 2 only, a parsed example.
 */
using Zenranix.Modeler.Utility;
using Newtonsoft.Json.Linq;
using Zenranix.Modeler.Integration.JsonSchema;

namespace Zenranix.Modeler.Integration.JsonSchema
{
    public static class ExposedAttributeExtensions
    {
        public static JSchema? GenerateJSchema(this ExposedAttribute exposedAttribute, JsonSchemaVersion version)
        {
            var attributeType = exposedAttribute.Attribute?.Type;
            var schema = attributeType?.GenerateJSchema();
            // With no attribute or an unsupported type the schema is null and nothing is added.
            if (schema != null)
            {
                schema.Description = string.IsNullOrEmpty(exposedAttribute.Documentation) ? null : exposedAttribute.Documentation;
                if (version == JsonSchemaVersion.OpenApi2 && !string.IsNullOrEmpty(exposedAttribute.Example))
                {
                    Result<JToken> parseResult = attributeType!.ParseJToken(exposedAttribute.Example);
                    // An example that does not parse for the attribute's type is dropped without
                    // being reported.
                    if (parseResult.Successful)
                    {
                        schema.ExtensionData.Add("example", parseResult.Value);
                    }
                }
            }

            return schema;
        }
    }
}

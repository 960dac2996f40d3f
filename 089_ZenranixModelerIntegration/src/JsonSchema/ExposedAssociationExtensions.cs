/*
 * Builds an exposed association's schema from its entity schema, wrapping it in an array for
 * to-many associations.
 */
using Zenranix.Modeler.Integration.JsonSchema;

namespace Zenranix.Modeler.Integration.JsonSchema
{
    public static class ExposedAssociationExtensions
    {
        public static JSchema GenerateJSchema(this ExposedAssociation exposedAssociation, JsonSchemaVersion version)
        {
            JSchema schema = ExposedEntityBaseExtensions.GenerateJSchema(exposedAssociation, version);
            if (exposedAssociation.IsMany)
            {
                // Only the item schema of a to-many association gets the xml name, naming each
                // array element.
                schema.AddXmlName(exposedAssociation.ExposedItemName);
                return new JSchema
                {
                    Type = JSchemaType.Array,
                    Items = {schema}
                };
            }

            return schema;
        }
    }
}

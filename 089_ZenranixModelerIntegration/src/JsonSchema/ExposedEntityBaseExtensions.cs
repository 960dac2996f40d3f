/*
 * Builds an object schema for an exposed entity, titled with its exposed item name, with one
 * property per exposed member child keyed by that member's exposed name.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Integration.JsonSchema;

namespace Zenranix.Modeler.Integration.JsonSchema
{
    public static class ExposedEntityBaseExtensions
    {
        public static JSchema GenerateJSchema(this ExposedEntityBase exposedEntity, JsonSchemaVersion version)
        {
            JSchema schema = new JSchema {Type = JSchemaType.Object};
            schema.Description = string.IsNullOrEmpty(exposedEntity.Documentation) ? null : exposedEntity.Documentation;
            schema.Title = exposedEntity.ExposedItemName;
            // Children that are not exposed members are skipped; each member builds its own schema
            // for the same version.
            IEnumerable<KeyValuePair<string, JSchema>> props = exposedEntity.Children
                .OfType<ExposedMember>()
                .Select(m => new KeyValuePair<string, JSchema>(m.ExposedName, m.JSchema(version)));
            schema.Properties.AddRange(props);
            return schema;
        }
    }
}

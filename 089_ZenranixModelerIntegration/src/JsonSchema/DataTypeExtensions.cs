/*
 * Maps a data type kind to a minimal JSON schema for one attribute, giving strings, numbers and
 * booleans their JSON type and adding a format for binary and date-time. Enumerations become
 * string schemas whose allowed values are the enumeration's value names, resolved through the
 * given context.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json.Linq;
using Zenranix.Modeler.Integration.JsonSchema;

namespace Zenranix.Modeler.Integration.JsonSchema
{
    public static class DataTypeExtensions
    {
        public static JSchema? GenerateAttributeJSchema(this DataType dataType, IHasContext context)
        {
            // Only a small subset of types that we use is implemented for now. The rest can be added as needed.
            switch (dataType.Kind)
            {
                case DataTypeKind.Binary:
                    return new JSchema { Type = JSchemaType.String, Format = JSchemaFormat.Binary.Format };
                case DataTypeKind.Boolean:
                    return new JSchema { Type = JSchemaType.Boolean };
                case DataTypeKind.Decimal:
                    return new JSchema { Type = JSchemaType.Number };
                case DataTypeKind.Integer:
                    return new JSchema { Type = JSchemaType.Integer };
                case DataTypeKind.String:
                    return new JSchema { Type = JSchemaType.String };
                case DataTypeKind.DateTime:
                    return new JSchema { Type = JSchemaType.String, Format = JSchemaFormat.DateTime.Format};
                case DataTypeKind.Enumeration:
                    // The context is needed only here, to resolve the enumeration from its id.
                    var enumeration = dataType.EnumerationId.Resolve(context);
                    var schema = new JSchema { Type = JSchemaType.String };
                    // If the enumeration cannot be resolved, the schema stays an unrestricted
                    // string instead of failing.
                    if (enumeration != null)
                    {
                        schema.Enum.AddRange(enumeration.Values.Select(v => new JValue(v.Name)));
                    }

                    return schema;
                // Kinds without a case return null, so callers must expect a missing schema.
                default:
                    return null;
            }
        }
    }
}

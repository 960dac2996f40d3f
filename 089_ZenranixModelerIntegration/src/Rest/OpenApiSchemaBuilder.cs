/*
 * Turns model types into Microsoft.OpenApi schemas: exposed entities with their attributes and
 * associations, enumerations, and primitive, object and list data types. The paths builder calls
 * DataTypeSchema, PrimitiveDataTypeSchema and ObjectOrListDataTypeSchema when a body or response
 * has no named mapping schema, and ToObjectSchema and ToListSchema when it refers to one.
 * MappingSchema and EntitySchema build named schemas by walking a mapping's exposed entity tree.
 * OpenApiSchemaFormat and OpenApiSchemaType supply the string values assigned to schema Format and
 * Type through implicit conversion.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.OpenApi.Any;
using Microsoft.OpenApi.Models;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.JsonSchema;
using Zenranix.Modeler.Integration.OpenApi;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.Rest
{
    internal static class OpenApiSchemaBuilder
    {
        public static OpenApiSchema MappingSchema(this IMappingDocument mapping)
        {
            // Yields a schema only when the message definition is an entity message definition
            // with an exposed entity; otherwise it returns null.
            var schema = ((mapping.MessageDefinition as EntityMessageDefinition)?.ExposedEntity)?.EntitySchema();
            if (schema != null)
            {
                // A non-empty exposed item name becomes the XML element name for the whole schema.
                if (!string.IsNullOrEmpty(mapping.MessageDefinition?.ExposedItemName))
                {
                    schema.Xml = new OpenApiXml { Name = mapping.MessageDefinition?.ExposedItemName };
                }
            }

            return schema;
        }

        public static OpenApiSchema EntitySchema(this ExposedEntityBase exposedEntity)
        {
            // The title is the exposed item name, and an empty documentation string becomes null.
            var schema = new OpenApiSchema
            {
                Title = exposedEntity.ExposedItemName,
                Description = string.IsNullOrEmpty(exposedEntity.Documentation) ? null : exposedEntity.Documentation,
                Type = "object"
            };

            // Only ExposedMember children become properties, keyed by exposed name; Properties is
            // a dictionary, so two members with the same exposed name make Add throw.
            var members = exposedEntity.Children.OfType<ExposedMember>();
            foreach (var member in members)
            {
                schema.Properties.Add(member.ExposedName, member.OpenApiSchema);
            }

            return schema;
        }

        public static OpenApiSchema AttributeSchema(this ExposedAttribute attribute)
        {
            var attributeType = attribute.Attribute?.Type;

            // A missing attribute or attribute type gives a null schema, and the description and
            // example are then skipped.
            var schema = attributeType == null ? null : AttributeTypeSchema(attributeType);
            if (schema != null)
            {
                schema.Description = string.IsNullOrEmpty(attribute.Documentation) ? null : attribute.Documentation;

                // The example is kept only if it parses for the attribute type, and it is then
                // stored as a string value whatever that type is.
                if(string.IsNullOrEmpty(attribute.Example) == false)
                {
                    var exampleParseResult = attributeType.ParseJToken(attribute.Example);
                    if(exampleParseResult.Successful)
                    {
                        schema.Example = new OpenApiString(attribute.Example);
                    }
                }
            }

            return schema;
        }

        public static OpenApiSchema AssociationSchema(this ExposedAssociation exposedAssociation)
        {
            // The association is converted with EntitySchema, so its exposed children become the
            // properties.
            var schema = exposedAssociation.EntitySchema();
            
            if (exposedAssociation.IsMany == false)
            {
                return schema;
            }

            // For a to-many association the item schema takes the exposed item name as its XML
            // element and the array is marked wrapped, so in XML each item appears as an element
            // with that name inside an enclosing element.
            schema.Xml= new OpenApiXml { Name = exposedAssociation.ExposedItemName };
            return new OpenApiSchema
            {
                Type = OpenApiSchemaType.Array,
                Items = schema,
                Xml = new OpenApiXml { Wrapped = true },
            };
        }

        public static OpenApiSchema AttributeTypeSchema(this IAttributeType attributeType)
        {
            // Starts from the primitive schema of the attribute's data type and adds a format only
            // for these numeric types: int64 for auto-number and long, int32 for integer.
            var schema = PrimitiveDataTypeSchema(attributeType.GetDataType(), attributeType);
            switch (attributeType)
            {
                case AutoNumberAttributeType _:
                case LongAttributeType _:
                    schema.Format = OpenApiSchemaFormat.Int64;
                    break;
                case IntegerAttributeType _:
                    schema.Format = OpenApiSchemaFormat.Int32;
                    break;
                default:
                    break;
            }

            return schema;
        }

        public static OpenApiSchema DataTypeSchema(this DataType dataType,
            IHasContext context)
        {
            // Primitive kinds are handled inline; objects and lists go to
            // ObjectOrListDataTypeSchema.
            if (!dataType.IsObjectOrList)
            {
                return PrimitiveDataTypeSchema(dataType, context);
            }

            return ObjectOrListDataTypeSchema(dataType, context);
        }

        public static OpenApiSchema PrimitiveDataTypeSchema(this DataType dataType, IHasContext context)
        {
            switch (dataType.Kind)
            {
                case DataTypeKind.Binary:
                    return new OpenApiSchema {Type = OpenApiSchemaType.String, Format = OpenApiSchemaFormat.Binary};
                case DataTypeKind.Boolean:
                    // Boolean schemas carry a default of false.
                    return new OpenApiSchema {Type = OpenApiSchemaType.Boolean, Default = new OpenApiBoolean(false)};
                case DataTypeKind.Float:
                    return new OpenApiSchema {Type = OpenApiSchemaType.Number};
                case DataTypeKind.Integer:
                    return new OpenApiSchema {Type = OpenApiSchemaType.Integer};
                case DataTypeKind.String:
                    return new OpenApiSchema {Type = OpenApiSchemaType.String};
                case DataTypeKind.DateTime:
                    return new OpenApiSchema {Type = OpenApiSchemaType.String, Format = OpenApiSchemaFormat.DateTime};
                case DataTypeKind.Enumeration:
                    // The enumeration is resolved by id in the given context; if it cannot be
                    // found, the schema is a plain string with no allowed values.
                    var enumeration = Zenranix.Modeler.Common.IdentifierUtil.Resolve<IEnumeration>(dataType.EnumerationId, context);
                    var schema = new OpenApiSchema {Type = OpenApiSchemaType.String};
                    if (enumeration != null)
                    {
                        schema.Enum.AddRange(enumeration.Values.Select(v =>
                            new OpenApiString(v.Name)));
                    }

                    return schema;
            }

            // Any kind not listed above gives null.
            return null;
        }

        public static OpenApiSchema ObjectOrListDataTypeSchema(this DataType dataType, IHasContext context)
        {
            // Types usable as a file document become a binary string instead of an object schema.
            if (dataType.CanBeUsedAs(context, DataType.Object(SystemModule.FileDocumentId)))
            {
                return new OpenApiSchema {Type = OpenApiSchemaType.String, Format = OpenApiSchemaFormat.Binary};
            }

            // Other lists become an array of untyped objects and single objects a bare object
            // schema, with no properties and no reference.
            if (!dataType.IsObject)
            {
                return SchemaForList();
            }

            return SchemaForObject();
        }

        public static OpenApiSchema ToObjectSchema(this OpenApiReference reference)
        {
            return new OpenApiSchema
            {
                Type = OpenApiSchemaType.Object,
                Reference = reference
            };
        }

        /// <summary>
        /// The array's items are the referenced object, so the named schema describes one element.
        /// </summary>
        public static OpenApiSchema ToListSchema(this OpenApiReference reference)
        {
            return new OpenApiSchema
            {
                Type = OpenApiSchemaType.Array,
                Items = reference.ToObjectSchema()
            };
        }

        private static OpenApiSchema SchemaForObject()
        {
            return new OpenApiSchema {Type = OpenApiSchemaType.Object};
        }

        private static OpenApiSchema SchemaForList()
        {
            return SchemaForObject().WrapInArray();
        }

        private static OpenApiSchema WrapInArray(this OpenApiSchema itemSchema)
        {
            return new OpenApiSchema
            {
                Type = OpenApiSchemaType.Array,
                Items = itemSchema
            };
        }
    }
    
    /// <summary>
    /// Holds standard OpenAPI string formats.
    ///
    /// Defined in the OpenAPI spec, these formats are not exported by the Microsoft.OpenApi library.
    /// This is why we define them here.
    /// </summary>
    public sealed class OpenApiSchemaFormat {

        public static readonly OpenApiSchemaFormat Binary = new OpenApiSchemaFormat("binary");
        public static readonly OpenApiSchemaFormat DateTime = new OpenApiSchemaFormat("date-time");

        public static readonly OpenApiSchemaFormat Int32 = new OpenApiSchemaFormat("int32");
        public static readonly OpenApiSchemaFormat Int64 = new OpenApiSchemaFormat("int64");

        private string Value { get; }

        /// <summary>
        /// The private constructor limits instances to the static fields above.
        /// </summary>
        private OpenApiSchemaFormat(string value)
        {
            Value = value;
        }

        /// <summary>
        /// Implicit conversion lets these values be assigned directly to string properties such as
        /// schema Format.
        /// </summary>
        public static implicit operator string(OpenApiSchemaFormat sf) => sf.Value;
    }

    /// <summary>
    /// Holds standard OpenAPI schema types.
    ///
    /// Defined in the OpenAPI spec, these schema types are not exported by the Microsoft.OpenApi library.
    /// This is why we define them here.
    /// </summary>
    public sealed class OpenApiSchemaType
    {

        public static readonly OpenApiSchemaType String = new OpenApiSchemaType("string");
        public static readonly OpenApiSchemaType Number = new OpenApiSchemaType("number");
        public static readonly OpenApiSchemaType Integer = new OpenApiSchemaType("integer");
        public static readonly OpenApiSchemaType Boolean = new OpenApiSchemaType("boolean");
        public static readonly OpenApiSchemaType Array = new OpenApiSchemaType("array");
        public static readonly OpenApiSchemaType Object = new OpenApiSchemaType("object");

        private string Value { get; }

        private OpenApiSchemaType(string value)
        {
            Value = value;
        }

        /// <summary>
        /// Converts to the plain string the OpenAPI model expects, so schema Type can be set
        /// straight from these fields.
        /// </summary>
        public static implicit operator string(OpenApiSchemaType st) => st.Value;
    }
}

/*
 * Builds the reusable components section of the OpenAPI document for a published OData service:
 * three object schemas per entity type, a string enumeration schema per published enumeration, the
 * $top, $skip, $filter and $count query parameters, and shared Count and Error responses.
 * Components is the entry point and calls EntityTypeSchema for each form of each entity type,
 * which in turn calls MemberSchema for each attribute or id. MemberSchema maps a data type to a
 * schema and points published enumerations at the enumeration schemas that Components adds in the
 * same call, so the two must agree on exposed names. Every call creates new schema objects, and
 * nothing is shared between calls.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.OpenApi.Any;
using Microsoft.OpenApi.Models;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    /// <summary>
    /// The named components of an OData service's OpenAPI document that the paths refer to through
    /// OpenApiSchemaUtil: a schema per published entity type (and its CREATE and UPDATE request
    /// forms) and per published enumeration, the top, skip, filter and count parameters, and the
    /// Count and Error responses. Written from its callers (ResourceSchema, PublishedMemberSchema,
    /// MicroflowParameterSchema).
    /// </summary>
    internal static class OpenApiComponentsBuilder
    {
        /// <summary>
        /// Schemas are keyed by exposed name through the indexer, so a later entry with an existing
        /// key replaces the earlier one, and enumerations are written after entity types. For an
        /// entity type exposed as Order, the keys are Order, OrderCREATE and OrderUPDATE.
        /// </summary>
        internal static OpenApiComponents Components(PublishedODataService service)
        {
            var components = new OpenApiComponents();

            foreach (var entityType in service.EntityTypes)
            {
                // The read form lists every attribute and id and marks none of them as required.
                components.Schemas[entityType.ExposedName] = EntityTypeSchema(service, entityType, entityType.ExposedName, false, false);
                // The create form keeps only writable or key members and requires those that
                // cannot be empty.
                components.Schemas[entityType.ExposedName + "CREATE"] = EntityTypeSchema(service, entityType, entityType.ExposedName + " (for create)", true, true);
                // The update form keeps the same members as the create form but requires none of
                // them.
                components.Schemas[entityType.ExposedName + "UPDATE"] = EntityTypeSchema(service, entityType, entityType.ExposedName + " (for update)", true, false);
            }

            foreach (var enumeration in service.Enumerations)
            {
                // Each value appears in the enum list under its exposed name, in the order the
                // enumeration holds the values.
                components.Schemas[enumeration.ExposedName] = new OpenApiSchema
                {
                    Type = "string",
                    Title = enumeration.Summary.NullWhenEmpty(),
                    Description = enumeration.Description.NullWhenEmpty(),
                    Enum = enumeration.Values.Select(value => (IOpenApiAny)new OpenApiString(value.ExposedName)).ToList()
                };
            }

            // A minimum of 0 makes negative $top and $skip values invalid against the schema.
            components.Parameters["top"] = QueryParameter("$top", "Show only the first n items", new OpenApiSchema { Type = "integer", Minimum = 0 });
            components.Parameters["skip"] = QueryParameter("$skip", "Skip the first n items", new OpenApiSchema { Type = "integer", Minimum = 0 });
            components.Parameters["filter"] = QueryParameter("$filter", "Filter items by property values", new OpenApiSchema { Type = "string" });
            components.Parameters["count"] = QueryParameter("$count", "Include count of items", new OpenApiSchema { Type = "boolean" });

            // The count is returned as plain text holding a non-negative integer.
            components.Responses["Count"] = new OpenApiResponse
            {
                Description = "The count of the resource",
                Content =
                {
                    ["text/plain"] = new OpenApiMediaType { Schema = new OpenApiSchema { Type = "integer", Minimum = 0 } }
                }
            };
            // This shared error response has a JSON body with the shape that ErrorSchema builds.
            components.Responses["Error"] = new OpenApiResponse
            {
                Description = "Error",
                Content =
                {
                    ["application/json"] = new OpenApiMediaType { Schema = ErrorSchema() }
                }
            };

            return components;
        }

        /// <summary>
        /// The schema of one published attribute or id: its data type, string-as-GUID and the
        /// attribute's length.
        /// </summary>
        internal static OpenApiSchema MemberSchema(PublishedMember member, PublishedODataService service)
        {
            var attribute = member as PublishedAttribute;
            // Only a string attribute with a positive length gives a maximum length. Ids,
            // non-string attributes and a length of 0 give null, so no MaxLength is written. For
            // example, Length 200 becomes MaxLength 200, while Length 0 leaves the string
            // unbounded.
            var length = attribute?.Attribute?.Type is StringAttributeType stringType && stringType.Length > 0
                ? stringType.Length
                : (int?)null;
            // Members that are not attributes, such as ids, never get the GUID format.
            return MemberSchema(service, member.DataType, attribute?.StringAsGuid ?? false, length, member.Description);
        }

        /// <summary>
        /// The schema of a value of the given data type. An enumeration the service publishes is a
        /// reference to its component schema; other enumerations are plain strings.
        /// </summary>
        internal static OpenApiSchema MemberSchema(PublishedODataService service, DataType dataType, bool stringAsGuid, int? maxLength, string description)
        {
            OpenApiSchema schema;
            // Each data kind maps to an OpenAPI type and format, and the schema is built before
            // the description is considered.
            switch (dataType.Kind)
            {
                case DataTypeKind.Boolean:
                    schema = new OpenApiSchema { Type = "boolean" };
                    break;
                case DataTypeKind.Integer:
                    // Integers are always declared as 64-bit.
                    schema = new OpenApiSchema { Type = "integer", Format = "int64" };
                    break;
                case DataTypeKind.Decimal:
                    schema = new OpenApiSchema { Type = "number", Format = "decimal" };
                    break;
                case DataTypeKind.DateTime:
                    schema = new OpenApiSchema { Type = "string", Format = "date-time" };
                    break;
                case DataTypeKind.Binary:
                    schema = new OpenApiSchema { Type = "string", Format = "base64url" };
                    break;
                case DataTypeKind.String:
                    // The GUID format takes precedence over the length: a string-as-GUID member
                    // gets format uuid and no MaxLength.
                    schema = stringAsGuid
                        ? new OpenApiSchema { Type = "string", Format = "uuid" }
                        : new OpenApiSchema { Type = "string", MaxLength = maxLength };
                    break;
                case DataTypeKind.Enumeration:
                    // The enumeration is looked up by id among the enumerations the service
                    // publishes. An enumeration that is not published has no component schema to
                    // refer to, so it falls back to a plain string.
                    var enumeration = service.Enumerations.FirstOrDefault(e => e.EnumerationId == dataType.EnumerationId);
                    schema = enumeration != null
                        ? OpenApiSchemaUtil.ReferenceSchema(enumeration.ExposedName)
                        : new OpenApiSchema { Type = "string" };
                    break;
                default:
                    // Any other kind gets an empty schema, which places no constraint on the
                    // value.
                    schema = new OpenApiSchema();
                    break;
            }

            // A reference schema gets no description, because in OpenAPI 3.0 properties placed
            // beside a $ref are ignored. An empty or null description is not written at all.
            if (!string.IsNullOrEmpty(description) && schema.Reference == null)
            {
                schema.Description = description;
            }

            return schema;
        }

        private static OpenApiSchema EntityTypeSchema(PublishedODataService service, EntityType entityType, string title, bool writableOnly, bool requireNonEmpty)
        {
            // Only attributes and ids become properties. With writableOnly set, a member stays
            // when it is writable or part of the key, so create and update bodies can still carry
            // the key.
            var members = entityType.ChildMembers
                .Where(member => member is PublishedAttribute || member is PublishedId)
                .Where(member => !writableOnly || member.GetIsWritable() || member.PartOfKey)
                .ToList();

            var schema = new OpenApiSchema
            {
                Type = "object",
                Title = title,
                Description = entityType.Description.NullWhenEmpty()
            };
            foreach (var member in members)
            {
                var memberSchema = MemberSchema(member, service);
                // Nullable follows whether the member may be empty, and this holds in all three
                // forms.
                memberSchema.Nullable = member.CanItBeEmpty;
                schema.Properties[member.ExposedName] = memberSchema;
                // Required is filled only for the create form (requireNonEmpty true), and only
                // with members that cannot be empty.
                if (requireNonEmpty && !member.CanItBeEmpty)
                {
                    schema.Required.Add(member.ExposedName);
                }
            }

            return schema;
        }

        private static OpenApiParameter QueryParameter(string name, string description, OpenApiSchema schema)
        {
            // All four parameters are query parameters; they differ only in name, description and
            // schema.
            return new OpenApiParameter
            {
                Name = name,
                In = ParameterLocation.Query,
                Description = description,
                Schema = schema
            };
        }

        private static OpenApiSchema ErrorSchema()
        {
            // Describes an object whose required error property is itself an object with the
            // required string properties code and message. A new schema is built on every call.
            return new OpenApiSchema
            {
                Type = "object",
                Required = new HashSet<string> { "error" },
                Properties =
                {
                    ["error"] = new OpenApiSchema
                    {
                        Type = "object",
                        Required = new HashSet<string> { "code", "message" },
                        Properties =
                        {
                            ["code"] = new OpenApiSchema { Type = "string" },
                            ["message"] = new OpenApiSchema { Type = "string" }
                        }
                    }
                }
            };
        }
    }
}

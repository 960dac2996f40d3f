/*
 * Turns one entity set into the OpenAPI path items published for it. These are the collection
 * path, the single-entity path addressed by key, an optional $count path and a $query path.
 * Operations are added only when the set's flags allow them, and they are tagged with the entity
 * type's name. Query parameters and key text come from PublishedMemberSchema, and shared
 * parameters, responses and schemas are referenced by name through OpenApiSchemaUtil.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Microsoft.OpenApi.Models;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    internal static class ResourceSchema
    {
        /// <summary>
        /// Yields paths in a fixed order: collection, entity, optional $count, then $query. For an
        /// OpenApiPath of Orders with an int key Id this gives /Orders, /Orders({Id}),
        /// /Orders/$count and /Orders/$query.
        /// </summary>
        internal static IEnumerable<(string path, OpenApiPathItem pathItem)> PathItems(this EntitySet entitySet)
        {
            yield return ("/" + entitySet.OpenApiPath, EntitySetPathItem(entitySet));
            yield return (
                $"/{entitySet.OpenApiPath}({PublishedMemberSchema.KeyProperties(entitySet.EntityType)})",
                EntityPathItem(entitySet)
            );

            // The $count path appears only for countable sets, the same flag that adds the count
            // query parameter to the list operation.
            if (entitySet.QueryOptions.Countable)
            {
                yield return ("/" + entitySet.OpenApiPath + "/$count", EntitySetCountItem(entitySet));
            }

            // The $query path is added for every set, regardless of its query options.
            yield return ("/" + entitySet.OpenApiPath + "/$query", EntitySetQuerySegmentItem(entitySet));
        }

        private static OpenApiPathItem EntitySetPathItem(EntitySet entitySet)
        {
            // GET is always present. POST is added only when the set is insertable.
            var pathItem = new OpenApiPathItem();

            pathItem.Operations.Add(OperationType.Get, EntitySetGetOperation(entitySet));

            if (entitySet.Insertable)
            {
                pathItem.Operations.Add(OperationType.Post, EntitySetPostOperation(entitySet));
            }

            return pathItem;
        }

        private static OpenApiPathItem EntitySetCountItem(EntitySet entitySet)
        {
            return new OpenApiPathItem
            {
                Operations =
                {
                    { OperationType.Get, EntitySetCountGetOperation(entitySet) }
                }
            };
        }

        private static OpenApiOperation EntitySetCountGetOperation(EntitySet entitySet)
        {
            var operation = new OpenApiOperation
            {
                OperationId = "Count" + entitySet.EntityType.ExposedName,
                Tags = { entitySet.Tag() }
            };

            // Both responses refer to shared components by name: "Count" for success and "Error"
            // for anything else.
            operation.Responses.Add("200", OpenApiSchemaUtil.ReferenceResponse("Count"));
            operation.Responses.Add("default", OpenApiSchemaUtil.ReferenceResponse("Error"));
            return operation;
        }

        private static OpenApiPathItem EntitySetQuerySegmentItem(EntitySet entitySet)
        {
            return new OpenApiPathItem
            {
                Operations =
                {
                    { OperationType.Post, EntitySetQuerySegmentOperation(entitySet) }
                }
            };
        }

        /// <summary>
        /// POST to $query takes the query string as a plain-text body and returns the same
        /// collection shape as the list operation.
        /// </summary>
        private static OpenApiOperation EntitySetQuerySegmentOperation(EntitySet entitySet)
        {
            var operation = new OpenApiOperation
            {
                OperationId = "Query" + entitySet.EntityType.ExposedName,
                Tags = { entitySet.Tag() },
                RequestBody = new OpenApiRequestBody
                {
                    Content =
                    {
                        {
                            "text/plain", new OpenApiMediaType
                            {
                                Schema = new OpenApiSchema
                                {
                                    Description = "The query string"
                                }
                            }
                        }
                    }
                }
            };

            operation.Responses.Add("200", EntityCollectionResponse(entitySet));
            operation.Responses.Add("default", OpenApiSchemaUtil.ReferenceResponse("Error"));

            return operation;
        }


        /// <summary>
        /// Assembles the list operation's query parameters in a fixed order: top, skip, filter,
        /// count, orderby, select, then an optional expand.
        /// </summary>
        private static OpenApiOperation EntitySetGetOperation(EntitySet entitySet)
        {
            var operation = new OpenApiOperation
            {
                OperationId = "List" + entitySet.EntityType.ExposedName,
                Tags = { entitySet.Tag() }
            };

            if (entitySet.QueryOptions.TopSupported)
            {
                operation.Parameters.Add(OpenApiSchemaUtil.ReferenceParameter("top"));
            }

            if (entitySet.QueryOptions.SkipSupported)
            {
                operation.Parameters.Add(OpenApiSchemaUtil.ReferenceParameter("skip"));
            }

            // Filter support is checked across all entity types of the container, not only this
            // set's type.
            if (entitySet.Container.EntityTypes.Any(r => r.IsFilterable))
            {
                operation.Parameters.Add(OpenApiSchemaUtil.ReferenceParameter("filter"));
            }

            if (entitySet.QueryOptions.Countable)
            {
                operation.Parameters.Add(OpenApiSchemaUtil.ReferenceParameter("count"));
            }

            // Included when any entity type in the container is sortable. The enum itself lists
            // only this set's sortable attributes and ids.
            if (entitySet.Container.EntityTypes.Any(r => r.IsSortable))
            {
                operation.Parameters.Add(PublishedMemberSchema.OrderByParameter(entitySet));
            }

            operation.Parameters.Add(PublishedMemberSchema.SelectParameter(entitySet));
            // $expand is added only when ExpandParameter produces a value.
            ExpandParameter(entitySet).Do(operation.Parameters.Add);

            operation.Responses.Add("200", EntityCollectionResponse(entitySet));
            operation.Responses.Add("default", OpenApiSchemaUtil.ReferenceResponse("Error"));

            return operation;
        }

        private static OpenApiResponse EntityResponse(EntitySet entitySet)
        {
            return new OpenApiResponse
            {
                Description = "Retrieved " + entitySet.EntityType.ExposedName,
                Content = new Dictionary<string, OpenApiMediaType>
                {
                    {
                        "application/json", new OpenApiMediaType
                        {
                            Schema = OpenApiSchemaUtil.ReferenceSchema(entitySet.EntityType.ExposedName)
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Wraps the entities in a "value" array of references to the entity type's schema.
        /// </summary>
        private static OpenApiResponse EntityCollectionResponse(EntitySet entitySet)
        {
            var properties = new Dictionary<string, OpenApiSchema>
            {
                {
                    "value",
                    new OpenApiSchema
                    {
                        Type = "array",
                        Items = OpenApiSchemaUtil.ReferenceSchema(entitySet.EntityType.ExposedName)
                    }
                }
            };

            // @odata.nextLink is declared only for paged sets, where it signals that "value" holds
            // a partial result.
            if (entitySet.UsePaging)
            {
                properties.Add("@odata.nextLink", NextLinkSchema);
            }

            return new OpenApiResponse
            {
                Description = "Retrieved collection",
                Content = new Dictionary<string, OpenApiMediaType>
                {
                    {
                        "application/json", new OpenApiMediaType
                        {
                            Schema = new OpenApiSchema
                            {
                                Title = "Collection of " + entitySet.EntityType.ExposedName,
                                Type = "object",
                                Properties = properties
                            }
                        }
                    }
                }
            };
        }

        /// <summary>
        /// A new schema object is built on each read, so each collection response gets its own
        /// instance.
        /// </summary>
        private static OpenApiSchema NextLinkSchema
        {
            get
            {
                return new OpenApiSchema
                {
                    Description =
                        "The presence of this property indicates that the 'value' property contains a partial result. Follow this link for more results.",
                    Type = "string"
                };
            }
        }

        /// <summary>
        /// Returns None when the container does not publish associations, or when the entity type
        /// has no association ends. Otherwise the enum holds each association end's exposed name.
        /// </summary>
        private static Option<OpenApiParameter> ExpandParameter(EntitySet entitySet)
        {
            if (!entitySet.Container.PublishAssociations)
            {
                return Option.None;
            }

            var expandable = entitySet.EntityType.ChildMembers.OfType<PublishedAssociationEnd>()
                .Select(a => a.ExpandItem())
                .ToList();

            if (!expandable.Any())
            {
                return Option.None;
            }

            return Option.From(
                new OpenApiParameter
                {
                    Name = "$expand",
                    In = ParameterLocation.Query,
                    Description = "Expand related entities",
                    Schema = new OpenApiSchema
                    {
                        Type = "array",
                        UniqueItems = true,
                        Items = new OpenApiSchema
                        {
                            Type = "string",
                            Enum = expandable
                        }
                    },
                    Style = ParameterStyle.Form,
                    Explode = false
                }
            );
        }

        /// <summary>
        /// The body references the entity type's CREATE schema. Both 201 with the entity and 204
        /// with no content are declared as success.
        /// </summary>
        private static OpenApiOperation EntitySetPostOperation(EntitySet entitySet)
        {
            var operation = new OpenApiOperation
            {
                OperationId = "Create" + entitySet.EntityType.ExposedName,
                Tags = { entitySet.Tag() },
                RequestBody = EntityBody(entitySet, "CREATE")
            };

            operation.Responses.Add("201", EntityResponse(entitySet));
            operation.Responses.Add("204", new OpenApiResponse { Description = "Success" });
            operation.Responses.Add("default", OpenApiSchemaUtil.ReferenceResponse("Error"));

            return operation;
        }

        /// <summary>
        /// The referenced schema name is the entity type's exposed name plus the suffix, so Order
        /// with CREATE gives OrderCREATE.
        /// </summary>
        private static OpenApiRequestBody EntityBody(EntitySet entitySet, string titlePostfix)
        {
            return new OpenApiRequestBody
            {
                Content =
                {
                    {
                        "application/json", new OpenApiMediaType
                        {
                            Schema = OpenApiSchemaUtil.ReferenceSchema(entitySet.EntityType.ExposedName + titlePostfix)
                        }
                    }
                },
                Required = true
            };
        }

        private static OpenApiPathItem EntityPathItem(EntitySet entitySet)
        {
            // GET is always present. PATCH and DELETE are added only when the set is updatable or
            // deletable.
            var pathItem = new OpenApiPathItem();

            pathItem.Operations.Add(OperationType.Get, EntityGetOperation(entitySet));

            if (entitySet.Updatable)
            {
                pathItem.Operations.Add(OperationType.Patch, EntityPatchOperation(entitySet));
            }

            if (entitySet.Deletable)
            {
                pathItem.Operations.Add(OperationType.Delete, EntityDeleteOperation(entitySet));
            }

            return pathItem;
        }

        private static OpenApiOperation EntityGetOperation(EntitySet entitySet)
        {
            var operation = new OpenApiOperation
            {
                OperationId = "Get" + entitySet.EntityType.ExposedName,
                Tags = { entitySet.Tag() }
            };

            // Key parameters come first, one per key member, to fill the placeholders that
            // KeyProperties put in the entity path.
            operation.Parameters.AddRange(KeyParameters(entitySet));
            operation.Parameters.Add(PublishedMemberSchema.SelectParameter(entitySet));
            ExpandParameter(entitySet).Do(operation.Parameters.Add);

            operation.Responses.Add("200", EntityResponse(entitySet));
            operation.Responses.Add("default", OpenApiSchemaUtil.ReferenceResponse("Error"));

            return operation;
        }

        /// <summary>
        /// The container is passed as the service that KeyParameter uses to build each key member's
        /// schema.
        /// </summary>
        private static IEnumerable<OpenApiParameter> KeyParameters(EntitySet entitySet)
        {
            return entitySet.EntityType.ChildMembers.Where(c => c.PartOfKey).Select(
                v => v.KeyParameter(entitySet.Container)
            );
        }

        /// <summary>
        /// Every operation of a set is tagged with the entity type's exposed name, grouping them
        /// together.
        /// </summary>
        public static OpenApiTag Tag(this EntitySet entitySet)
        {
            return new OpenApiTag
            {
                Name = entitySet.EntityType.ExposedName
            };
        }

        /// <summary>
        /// The body references the UPDATE schema and the key parameters locate the entity. Success
        /// is either 200 with the entity or 204 with no content.
        /// </summary>
        private static OpenApiOperation EntityPatchOperation(EntitySet entitySet)
        {
            var operation = new OpenApiOperation
            {
                OperationId = "Update" + entitySet.EntityType.ExposedName,
                Tags = { entitySet.Tag() },
                RequestBody = EntityBody(entitySet, "UPDATE"),
                Parameters = KeyParameters(entitySet).ToList()
            };

            operation.Responses.Add("200", EntityResponse(entitySet));
            operation.Responses.Add("204", new OpenApiResponse { Description = "Success" });
            operation.Responses.Add("default", OpenApiSchemaUtil.ReferenceResponse("Error"));

            return operation;
        }

        /// <summary>
        /// DELETE takes only the key parameters and declares 204 as its only success response.
        /// </summary>
        private static OpenApiOperation EntityDeleteOperation(EntitySet entitySet)
        {
            var operation = new OpenApiOperation
            {
                OperationId = "Delete" + entitySet.EntityType.ExposedName,
                Tags = { entitySet.Tag() }
            };

            operation.Parameters.AddRange(KeyParameters(entitySet));

            operation.Responses.Add("204", new OpenApiResponse { Description = "Success" });
            operation.Responses.Add("default", OpenApiSchemaUtil.ReferenceResponse("Error"));

            return operation;
        }
    }
}

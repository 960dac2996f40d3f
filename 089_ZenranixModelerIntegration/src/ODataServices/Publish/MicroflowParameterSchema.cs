/*
 * Builds the OpenAPI request-body schema for a published microflow parameter. Object and list
 * parameters refer to the exposed schema of their entity, and other kinds take the member schema
 * from the components builder. The resulting schema then gets the parameter's nullability, summary
 * and description.
 */
using System.Linq;
using Zenranix.Modeler.DomainModels;
using Microsoft.OpenApi.Models;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    internal static class MicroflowParameterSchema
    {
        internal static OpenApiSchema RequestBody(this PublishedMicroflowParameter parameter)
        {
            PublishedODataService service = parameter.Container.Container;

            // Finds the service entity type with this identifier and references it by exposed
            // name; First throws if the entity is not published in the service.
            OpenApiSchema EntitySchemaReference(EntityIdentifier entityIdentifier) => 
                OpenApiSchemaUtil.ReferenceSchema(service.EntityTypes.First(r => r.Entity.Identifier == entityIdentifier).ExposedName);

            OpenApiSchema schema = parameter.DataType.Kind switch
            {
                DataTypeKind.Object => EntitySchemaReference(parameter.DataType.EntityId),
                DataTypeKind.List => new OpenApiSchema
                {
                    Type = "array",
                    UniqueItems = true,
                    Items = EntitySchemaReference(parameter.DataType.EntityId)
                },
                _ => OpenApiComponentsBuilder.MemberSchema(service, parameter.DataType, false, null, null)    
            };

            // Nullable is set on whichever schema was produced, including the reference schema
            // used for object parameters.
            schema.Nullable = parameter.CanBeEmpty;
            schema.Title = parameter.Summary.NullWhenEmpty();
            schema.Description = parameter.Description.NullWhenEmpty();

            return schema;
        }
    }
}

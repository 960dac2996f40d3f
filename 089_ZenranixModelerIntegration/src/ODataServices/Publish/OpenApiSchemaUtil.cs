using Microsoft.OpenApi.Models;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    /// <summary>
    /// References to the named schemas, parameters and responses of an OData service's OpenAPI
    /// components, so that paths point at them instead of repeating them.
    /// </summary>
    internal static class OpenApiSchemaUtil
    {
        internal static OpenApiSchema ReferenceSchema(string name)
        {
            return new OpenApiSchema { Reference = Reference(ReferenceType.Schema, name) };
        }

        internal static OpenApiParameter ReferenceParameter(string name)
        {
            return new OpenApiParameter { Reference = Reference(ReferenceType.Parameter, name) };
        }

        internal static OpenApiResponse ReferenceResponse(string name)
        {
            return new OpenApiResponse { Reference = Reference(ReferenceType.Response, name) };
        }

        private static OpenApiReference Reference(ReferenceType type, string name)
        {
            return new OpenApiReference { Type = type, Id = name };
        }
    }
}

/*
 * Turns a model data type into an OpenAPI JSON schema: void yields null, and any other type gets a
 * new Schema filled by SetSchemaFromDataType.
 */
namespace Zenranix.Modeler.Integration.OpenApi
{
    using Common;
    using Projects;

    public static class DataTypeExtensions
    {
        public static OpenApiJsonSchema? GenerateOpenApiJsonSchema(this DataType dataType, IHasContext context)
        {
            if (dataType.IsVoid)
            {
                return null;
            }

            var schema = new Schema();
            schema.SetSchemaFromDataType(dataType, context);

            return schema;
        }
    }
}

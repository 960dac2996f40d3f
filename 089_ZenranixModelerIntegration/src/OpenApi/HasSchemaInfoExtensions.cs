/*
 * Fills an OpenAPI schema's type, format, default and enum values from a model data type, chosen
 * by the data type's kind. Kinds without their own case fall back to a plain string schema. Lists
 * or objects that can be used as the system file document become file parameters.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Integration.OpenApi
{
    public static class HasSchemaInfoExtensions
    {
        public static void SetSchemaFromDataType(this IHasSchemaInfo schema, DataType dataType, IHasContext context)
        {
            switch (dataType.Kind)
            {
                case DataTypeKind.Binary:
                    schema.Type = ParameterType.String;
                    schema.Format = "binary";
                    break;
                case DataTypeKind.Boolean:
                    schema.Type = ParameterType.Boolean;
                    // Booleans also get an explicit default of false, stored as the string
                    // "false".
                    schema.Default = "false";
                    break;
                case DataTypeKind.DateTime:
                    schema.Type = ParameterType.String;
                    schema.Format = "date-time";
                    break;
                case DataTypeKind.Decimal:
                    schema.Type = ParameterType.Number;
                    break;
                case DataTypeKind.Enumeration:
                    // The enumeration is resolved through the context, so the context must be able
                    // to resolve its id. The schema then lists the value names, in their stored
                    // order, as the allowed strings.
                    var values = dataType.EnumerationId.Resolve(context).Values.Select(v => v.Name);
                    schema.Type = ParameterType.String;
                    schema.Enum = values.ToList();
                    break;
                case DataTypeKind.Integer:
                    schema.Type = ParameterType.Integer;
                    break;
                case DataTypeKind.List:
                    // A list that can be used as the file document becomes a single file; any
                    // other list becomes an array whose items are untyped objects.
                    if (dataType.CanBeUsedAs(context, DataType.Object(SystemModule.FileDocumentId)))
                    {
                        schema.Type = ParameterType.File;
                    }
                    else
                    {
                        schema.Type = ParameterType.Array;
                        schema.Items = new Schema
                        {
                            Type = ParameterType.Object
                        };
                    }

                    break;
                case DataTypeKind.Object:
                    schema.Type = dataType.CanBeUsedAs(context, DataType.Object(SystemModule.FileDocumentId)) ? ParameterType.File : ParameterType.Object;
                    break;
                default:
                    schema.Type = ParameterType.String;
                    break;
            }
        }
    }
}

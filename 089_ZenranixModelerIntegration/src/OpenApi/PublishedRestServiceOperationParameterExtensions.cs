/*
 * Builds an OpenAPI parameter from a published REST operation parameter. GenerateParameter maps
 * the parameter kind to a location, copies the name, and drops blank descriptions. It then picks a
 * schema source. A body parameter with a definition name gets a reference to that definition,
 * wrapped as a NewtonsoftJsonSchema and shaped by whether the data type is a list. Every other
 * case is typed from the parameter's data type.
 */
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.Integration.JsonSchema;
using Zenranix.Modeler.Integration.OpenApi;
using Zenranix.Modeler.Integration.RestServices.Publish;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using NewtonsoftJsonSchema = Zenranix.Modeler.Integration.OpenApi.NewtonsoftJsonSchema;

namespace Zenranix.Modeler.Integration.OpenApi
{
	public static class PublishedRestServiceOperationParameterExtensions
	{
		public static Parameter GenerateParameter(this RestOperationParameter operationParameter, string definitionName, IHasContext context)
		{
			ParameterLocation parameterLocation = operationParameter.ParameterType.GenerateParameterLocation();
			Parameter result = new Parameter
			{
				Name = operationParameter.Name,
				In = parameterLocation,
				Required = ((parameterLocation == ParameterLocation.Path) ? new bool?(true) : null),
				Description = (string.IsNullOrWhiteSpace(operationParameter.Description) ? null : operationParameter.Description)
			};
			if (operationParameter.ParameterType == RestOperationParameterType.Body && definitionName != null)
			{
				result.Schema = operationParameter.SchemaFromDefinition(definitionName);
			}
			else
			{
				result.SetSchemaFromDataType(operationParameter, context);
			}
			return result;
		}

		private static OpenApiJsonSchema SchemaFromDefinition(this RestOperationParameter operationParameter, string definitionName)
		{
			DefinitionReference value = new DefinitionReference(definitionName);
			JSchema jSchema = value.JSchema(operationParameter.DataType.IsList);
			return new NewtonsoftJsonSchema
			{
				JSchema = jSchema
			};
		}

		private static void SetSchemaFromDataType(this Parameter result, RestOperationParameter operationParameter, IHasContext context)
		{
			IHasSchemaInfo hasSchemaInfo;
			// A body parameter carries its type inside a new inline Schema assigned to
			// Parameter.Schema. Other locations carry the type fields on the Parameter itself.
			if (operationParameter.ParameterType == RestOperationParameterType.Body)
			{
				Schema schema = new Schema();
				hasSchemaInfo = schema;
				result.Schema = schema;
			}
			else
			{
				hasSchemaInfo = result;
			}
			hasSchemaInfo.SetSchemaFromDataType(operationParameter.DataType, context);
		}
	}
}
